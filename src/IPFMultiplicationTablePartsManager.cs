/*
 * Runs a multiplication-table puzzle on a 10×10 grid of product cells with a header row and
 * column. Topic cubes show what the player must find: a target number (level 0), two adjacent
 * products (level 1) or a spaced vertical run of products (level 2). Start generates seven
 * questions, then BuildSectionUI builds the grid and topics for m_currentTest. MouseActions or
 * iOSMouseActions highlight the cells a pick would cover, and a pick starts MoveCubeCur0, 1 or 2,
 * which animate, place flags or bombs and end in PassTrouble or Failing. NewTest destroys every
 * spawned object and rebuilds from the same lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Relies on SectionManager for the asset bundle, the shared UI objects (player, beacons, redo
/// button, status bar, iOS confirm button), the p_blocked gate and the success and failure
/// reporting calls. It overrides LoadAssetBundle, InitGameVariables, BuildSectionUI, MouseActions
/// and NewTest.
/// </summary>
public class IPFMultiplicationTablePartsManager : SectionManager 
{
	/// <summary>
	/// Grid cell last hovered, pressed or picked. Every coroutine reads its name to recover the row
	/// and column it stands for, so it must not change while an animation runs.
	/// </summary>
	private GameObject m_obj;
	/// <summary>
	/// Scene copy of the background prefab, parked at (100,100); only its sprite is used.
	/// </summary>
	private GameObject m_bj;
	/// <summary>
	/// Frame whose position anchors the layout of all 121 grid cells in InitInterface.
	/// </summary>
	private GameObject m_cube_border;
	private GameObject m_table;
	private GameObject m_closebuilt;
	/// <summary>
	/// Off-screen copy of the cube prefab. It is the template for every grid and topic cube, and
	/// its child 0 sprite gives the cell size.
	/// </summary>
	private GameObject m_cube;
	/// <summary>
	/// Off-screen bomb instance. Level 0 moves this very object onto a wrong cell, while levels 1
	/// and 2 instantiate copies of it into m_listbomb.
	/// </summary>
	private GameObject m_bomb;
	private GameObject m_empty;
	/// <summary>
	/// Off-screen text template with font size 40, copied for every flying number or symbol.
	/// </summary>
	private GameObject m_text;
	/// <summary>
	/// Visible flag near the top right whose children 0 and 1 are swapped on success. It is also
	/// the template for the flags dropped on cells, so each copy takes whatever child state it has
	/// at the moment it is cloned.
	/// </summary>
	private GameObject m_flag;
	/// <summary>
	/// Width and height of one grid cell, measured from sprite bounds in BuildSectionUI; used for
	/// grid layout, flag offsets and topic spacing.
	/// </summary>
	private float m_cubelengthX;
	private float m_cubelengthY;
	/// <summary>
	/// Scratch values for question generation; the kept results go into m_listx, m_listy and
	/// m_listxy.
	/// </summary>
	private int m_x;
	private int m_y;
	private int m_xy;
	/// <summary>
	/// Length of the level 2 run (2..10). m_cubecount1 keeps the previous test's length so that two
	/// consecutive tests never get the same one.
	/// </summary>
	private int m_cubecount;
	private int m_cubecount1;
	/// <summary>
	/// Highest grid row left clickable in a level 2 question, chosen so that a run started on it
	/// still ends on row 10 or above.
	/// </summary>
	private int m_cubeboxcollider;
	/// <summary>
	/// Level 0 only: ExtracePass sets it to false while some still-clickable cell shows the target
	/// product.
	/// </summary>
	private bool m_pass = true;
	/// <summary>
	/// Tablet only: true between a press on a cell and its release, and cleared when the pointer
	/// leaves. A release commits the pick only while it is set.
	/// </summary>
	private bool m_enter;
	/// <summary>
	/// Number of questions generated, and the denominator of the progress fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;				
	private int m_currentTest;				//当前的Trouble
	/// <summary>
	/// Read by Finish to choose between the success and failure reports.
	/// </summary>
	private bool m_currentTestIsCorrect;	//当前的TestIsCorrect
	/// <summary>
	/// Checked first in MouseActions, so every event is dropped while it is set. PassTrouble and
	/// Failing leave it set until NewTest clears it.
	/// </summary>
	private bool m_duringAnimation;			//是否正在动画
	/// <summary>
	/// Difficulty read from GameController: 0 finds one product, 1 an adjacent pair, 2 a spaced run
	/// down one column.
	/// </summary>
	private int m_currentLevel;				//当前的level
	
	/// <summary>
	/// Prefab assets loaded by LoadAssetBundle; BuildSectionUI instantiates scene copies of each
	/// into the fields above.
	/// </summary>
	private GameObject m_bjPrefabs;
	private GameObject m_cube_borderPrefabs;
	private GameObject m_tablePrefabs;
	private GameObject m_closebuiltPrefabs;
	private GameObject m_cubePrefabs;					
	private GameObject m_bombPrefabs;					
	private GameObject m_emptyPrefabs;					
	private GameObject m_textPrefabs;					
	private GameObject m_flagPrefabs;					

	/// <summary>
	/// All 121 cells, headers included, in row-major order. Cell (row i, column k) is at i*11 + k,
	/// so header cell (i,0) is at i*11 and header cell (0,k) is at k.
	/// </summary>
	private List<GameObject> m_listCubeMatrix = new List<GameObject>();	// 正方形列表
	/// <summary>
	/// Only the 100 product cells, in row-major order, so the cell named C&lt;i&gt;&lt;k&gt; is at
	/// (i-1)*10 + (k-1). Every name-to-index formula in this class relies on this order.
	/// </summary>
	private List<GameObject> m_listCube = new List<GameObject>();	// 正方形列表
	/// <summary>
	/// Topic cubes showing the number or numbers to find. Index 0 is always compared with the
	/// picked cell, and index 1 with the partner cell at levels 1 and 2.
	/// </summary>
	private List<GameObject> m_listtCubeTopic = new List<GameObject>();	// 正方形列表
	/// <summary>
	/// Level 2 clones of the topic cubes, which MoveCubeTopic spreads out in the row spacing of the
	/// answer run.
	/// </summary>
	private List<GameObject> m_listCubeTopic2 = new List<GameObject>();	// 正方形列表
	/// <summary>
	/// Flying text objects of the current animation, emptied with DesstroyList before reuse and
	/// after each result.
	/// </summary>
	private List<GameObject> m_listCubeText = new List<GameObject>();	// 正方形列表
	private List<GameObject> m_listFlag = new List<GameObject>();	// 正方形列表
	private List<GameObject> m_listbomb = new List<GameObject>();	// 正方形列表
	/// <summary>
	/// Target product per test index; at levels 1 and 2 it equals the first topic value.
	/// </summary>
	private List<int> m_listxy = new List<int>();
	/// <summary>
	/// Factors per test index, filled only for levels 1 and 2; topic values are built from them.
	/// </summary>
	private List<int> m_listx = new List<int>();
	private List<int> m_listy = new List<int>();
	/// <summary>
	/// Level 2 run length per test index.
	/// </summary>
	private List<int> m_listcubetopiccount = new List<int>();
	/// <summary>
	/// Level 2 highest clickable row per test index, applied in InitInterface.
	/// </summary>
	private List<int> m_listboxcollidercount = new List<int>();

	void Start()
	{
		// LoadAssetBundle must come before InitAllfont and BuildSectionUI, which use the loaded
		// prefabs. InitGameVariables must come before BuildSectionUI, which indexes the question
		// lists with m_currentTest.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		// The test index starts at 0. It indexes every per-test list and changes only in Finish,
		// on success.
		m_currentTest = 0;

		// This changes the text prefab asset itself. Only objects instantiated from it afterwards
		// pick up the font, which means the copies made by BuildSectionUI and by later NewTest
		// rebuilds.
		InitAllfont();
		BuildSectionUI();
	}
	void Update()
	{
		// Level 0 keeps several picks on screen. A picked cell loses its OnMouseAction, and each
		// frame this loop re-shows the child 5 highlight on those cells, undoing the blanket reset
		// that an exit event applies to every cell.
		if(m_currentLevel == 0 && !p_blocked)
		{
			for(int i = 0; i < m_listCube.Count;i++)
			{
				if(m_listCube[i].GetComponent<OnMouseAction>() == null)
				{
					m_listCube[i].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
					m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				}
			}
		}	
	}
	
	/// <summary>
	/// Loads the nine prefabs by name. The as cast leaves a field null when the asset is missing or
	/// is not a GameObject.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_bjPrefabs = p_assetBundle.LoadAsset("BG_section2_bj")as GameObject;
		m_cube_borderPrefabs = p_assetBundle.LoadAsset("section2_cube_border") as GameObject;
		m_tablePrefabs = p_assetBundle.LoadAsset("section2_table") as GameObject;
		m_closebuiltPrefabs = p_assetBundle.LoadAsset("section2_closebuilt") as GameObject;
		m_cubePrefabs = p_assetBundle.LoadAsset("section2_cube") as GameObject;
		m_bombPrefabs = p_assetBundle.LoadAsset("section2_bomb") as GameObject;
		m_emptyPrefabs = p_assetBundle.LoadAsset("section2_empty") as GameObject;
		m_textPrefabs = p_assetBundle.LoadAsset("section2_text") as GameObject;
		m_flagPrefabs = p_assetBundle.LoadAsset("section2_flag") as GameObject;

	}
	// 初始化公共变量
	protected override void InitGameVariables()
	{
		// Builds all seven questions up front, so a redo through NewTest replays the same numbers
		// for the same test index. Random.Range with int arguments excludes the upper bound, so
		// Range(1,11) yields 1..10.
		m_currentLevel = GameController.Instance.currentLevel;

		// 有规律的随机数列
		for( int j = 0; j < m_maxTest;j++)
		{
			// Level 0 accepts any product of two factors 1..10; for example 3 and 7 give the
			// target 21.
			if(m_currentLevel == 0)
			{
				m_x = Random.Range(1,11);
				m_y = Random.Range(1,11);
				m_xy = m_x * m_y;
				
				m_listxy.Add(m_xy);
			}
			else if(m_currentLevel == 1)
			{
				// Level 1 alternates. Even tests keep x at most 9 because the second topic is
				// (x+1)*y, and odd tests keep y at most 9 because it is x*(y+1), so the neighbour
				// product still lies inside the 10×10 table.
				if(j % 2 == 0)
				{
					m_x = Random.Range(1,10);
					m_y = Random.Range(1,11);
					
					m_listx.Add(m_x);
					m_listy.Add(m_y);
					
					m_xy = m_x * m_y;
					m_listxy.Add(m_xy);
				}
				else
				{
					m_x = Random.Range(1,11);
					m_y = Random.Range(1,10);
					
					m_listx.Add(m_x);
					m_listy.Add(m_y);
					
					m_xy = m_x * m_y;
					m_listxy.Add(m_xy);
				}
			}
			else if(m_currentLevel == 2)
			{
				// Level 2 uses x as the column factor (2..10) and y as the starting row. The run
				// length is redrawn until it differs from the previous test's.
				m_x = Random.Range(2,11);

				do
				{
					// m_cubecount1 starts at 0, so the first draw is accepted at once.
					m_cubecount = Random.Range(2,11);
				}
				while(m_cubecount1 == m_cubecount);
				m_cubecount1 = m_cubecount;

				
				// Runs of 6..10 use consecutive rows. For example, length 6 gives y in 1..4 and
				// clickable rows 1..5, and a run from row 5 covers rows 5..10.
				if(m_cubecount > 5)
				{
					m_cubeboxcollider = 11-m_cubecount;
					m_y = Random.Range(1,11-m_cubecount);
				}
				else if(m_cubecount > 3 && m_cubecount < 6)
				{
					// Runs of 4 or 5 step two rows and span 2*(n-1) rows. Length 4 gives y in 1..3
					// and clickable rows 1..4, since a run from row 4 visits 4, 6, 8 and 10.
					m_y = Random.Range(1,11-m_cubecount*2+1);

					m_cubeboxcollider = 11-m_cubecount*2+1;
				}
				else if(m_cubecount > 1 && m_cubecount <4)
				{
					// Runs of 2 or 3 step three rows. Length 3 gives y in 1..3 and clickable rows
					// 1..4 (a run from row 4 visits 4, 7, 10); length 2 gives y in 1..6 and rows
					// 1..7.
					m_y = Random.Range(1,11-m_cubecount*3+2);

					m_cubeboxcollider = 11-m_cubecount*3+2;
				}

				// The three branches cover every length from 2 to 10, so both per-test lists get
				// one entry per test.
				m_listboxcollidercount.Add(m_cubeboxcollider);
				m_listcubetopiccount.Add(m_cubecount);

				m_listx.Add (m_x);
				m_listy.Add (m_y);

				m_xy = m_x * m_y;
				m_listxy.Add(m_xy);
			}
		}
	}
	// 将子对象加入到list
	private void Extract(GameObject obj,List<GameObject>list)
	{
		// Appends every direct child of obj to list in child order, without clearing the list
		// first.
		for (int i = 0; i < obj.transform.childCount; i++) 
		{
			list.Add (obj.transform.GetChild(i).gameObject);
		}
	}
	// 初始化界面
	private void InitInterface()
	{
		// Builds the 11×11 board row by row, with i as the row and k as the column; row 0 and
		// column 0 are header cells. Each cell centre sits (k+0.5) cell widths right of, and
		// (i+0.5) cell heights below, the frame position, plus a 0.25 margin on each axis.
		for(int i = 0; i < 11; i++)
		{
			for(int k = 0; k < 11; k++)
			{
				// Copies the on-scene template m_cube rather than the prefab.
				GameObject obj = Instantiate(m_cube);
				obj.transform.position = new Vector2(m_cube_border.transform.position.x+0.25f+(k+0.5f)*m_cubelengthX, m_cube_border.transform.position.y-(i+0.5f)*m_cubelengthY-0.25f);

				if(i > 0 && k > 0)
				{
					// Names join the factors without a separator: row 3, column 7 gives C37, row
					// 10, column 4 gives C104, and row 10, column 10 gives C1010. The handlers
					// split them by length and by whether the two characters after C are 10.
					obj.name = "C" + i + "" + k + "";
					obj.GetComponent<BoxCollider2D>().enabled = true;
					// Product cells start with child 1 shown and child 0 hidden. Their product
					// text in child 6 is filled in but stays hidden until an animation reveals it.
					obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					obj.transform.GetChild(6).GetComponent<MeshRenderer>().enabled = false;
					// The product i*k is stored only as text, and every correctness check later
					// compares these strings.
					obj.transform.GetChild(6).GetComponent<TextMesh>().text = (i*k)+"";
					m_listCube.Add(obj);

					obj.transform.GetChild(6).GetComponent<TextMesh>().fontSize = 40;
					// Lowers the text by 0.07 after enlarging it; topic texts get the same shift,
					// so the numbers line up.
					obj.transform.GetChild(6).transform.position = new Vector2(obj.transform.GetChild(6).transform.position.x,obj.transform.GetChild(6).transform.position.y-0.07f);
				}
				// The header row shows the column factor, the header column the row factor, and
				// the corner the times sign.
				if(i == 0 && k != 0)
				{
					obj.transform.GetChild(6).GetComponent<TextMesh>().text = k+"";
				}
				if(i != 0 && k == 0)
				{
					obj.transform.GetChild(6).GetComponent<TextMesh>().text = i+"";
				}
				if(i == 0 && k == 0)
				{
					obj.transform.GetChild(6).GetComponent<TextMesh>().text = "×";
				}

				// 根据不同的难度 使可点击区域不同
				if(m_currentLevel == 1)
				{
					// Level 1 even tests pair a cell with its right neighbour, so column 10 is
					// made unclickable. Odd tests pair it with the cell below, so row 10 is made
					// unclickable instead.
					if(m_currentTest % 2 == 0)
					{
						if(k == 10)
						{
							obj.GetComponent<BoxCollider2D>().enabled = false;
							Destroy(obj.GetComponent<OnMouseAction>());
						}
					}
					else
					{
						if(i == 10)
						{
							obj.GetComponent<BoxCollider2D>().enabled = false;
							Destroy(obj.GetComponent<OnMouseAction>());
						}
					}
				}
				else if(m_currentLevel == 2)
				{
					// At level 2, rows with an index above this test's limit are disabled, so any
					// start row still clickable leaves room for the whole run.
					if(i > m_listboxcollidercount[m_currentTest])
					{
						obj.GetComponent<BoxCollider2D>().enabled = false;
						Destroy(obj.GetComponent<OnMouseAction>());
					}
				}

				// Added for every cell, headers included, which gives the row-major order
				// described at m_listCubeMatrix.
				m_listCubeMatrix.Add(obj);
			}
		}
	}
	// 初始化topic
	private void InitTopic()
	{
		// Creates the topic cubes for the current test from m_cube. Their child 6 texts hold the
		// values that the picked cells must match.
		if(m_currentLevel == 0)
		{
			GameObject obj = Instantiate(m_cube);
			obj.transform.position = new Vector2(4.03f, 2.77f);
			obj.name = "topic";
			m_listtCubeTopic.Add(obj);
			
			// Level 0 has a single topic cube showing the target product.
			m_listtCubeTopic[0].transform.GetChild(6).GetComponent<TextMesh>().text = m_listxy[m_currentTest]+"";
			
			for(int i =0; i < m_listtCubeTopic.Count;i++)
			{
				m_listtCubeTopic[i].transform.GetChild(6).GetComponent<TextMesh>().fontSize = 40;
				m_listtCubeTopic[i].transform.GetChild(6).transform.position = new Vector2(m_listtCubeTopic[i].transform.GetChild(6).transform.position.x,m_listtCubeTopic[i].transform.GetChild(6).transform.position.y-0.07f);
			}
		}
		else if(m_currentLevel == 1)
		{
			// Level 1 even test: two cubes side by side hold x*y and (x+1)*y. For example, x=4 and
			// y=6 show 24 and 30, which the player finds as cells C64 and C65.
			if(m_currentTest % 2 == 0)
			{
				GameObject obj = Instantiate(m_cube);
				obj.transform.position = new Vector2(3.71f, 2.77f);
				obj.name = "topic";

				GameObject obj1 = Instantiate(m_cube);
				obj1.transform.position = new Vector2(4.369f, 2.77f);
				obj1.name = "topic1";

				m_listtCubeTopic.Add(obj);
				m_listtCubeTopic.Add(obj1);
				
				for(int i = 0; i < m_listtCubeTopic.Count;i++)
				{
					// i is 0 or 1 here, giving x*y and (x+1)*y.
					m_listtCubeTopic[i].transform.GetChild(6).GetComponent<TextMesh>().text = ((i+m_listx[m_currentTest]) * m_listy[m_currentTest])+"";
				}
			}
			else
			{
				// Odd test: the two cubes are stacked one cell height apart and hold x*y and
				// x*(y+1), matching a cell and the cell below it.
				GameObject obj = Instantiate(m_cube);
				obj.transform.position = new Vector2(4.03f, 2.77f);
				obj.name = "topic";
				
				GameObject obj1 = Instantiate(m_cube);
				obj1.transform.position = new Vector2(4.03f, 2.115f);
				obj1.name = "topic1";
				
				m_listtCubeTopic.Add(obj);
				m_listtCubeTopic.Add(obj1);

				for(int i = 0; i < m_listtCubeTopic.Count;i++)
				{
					m_listtCubeTopic[i].transform.GetChild(6).GetComponent<TextMesh>().text = (m_listx[m_currentTest]*(i+m_listy[m_currentTest]))+"";
				}
			}
			// All topic texts get size 40 and the same 0.07 downward shift as the grid texts.
			for(int i =0; i < m_listtCubeTopic.Count;i++)
			{
				m_listtCubeTopic[i].transform.GetChild(6).GetComponent<TextMesh>().fontSize = 40;
				m_listtCubeTopic[i].transform.GetChild(6).transform.position = new Vector2(m_listtCubeTopic[i].transform.GetChild(6).transform.position.x,m_listtCubeTopic[i].transform.GetChild(6).transform.position.y-0.07f);
			}
		}
		else if(m_currentLevel == 2)
		{
			// Level 2 creates one topic cube per run element.
			for(int i = 0; i <  m_listcubetopiccount[m_currentTest];i++)
			{
				GameObject obj = Instantiate(m_cube);
				m_listtCubeTopic.Add(obj);
			}

			for(int i = 0; i < m_listtCubeTopic.Count;i++)
			{
				// Runs longer than 5 are drawn at half scale and stacked at half a cell height,
				// starting half a cell higher; shorter runs are stacked at full cell height
				// downward from y 2.77.
				if(m_listcubetopiccount[m_currentTest] > 5)
				{
					// 从上到下过渡 缩放的逻辑最简单
					m_listtCubeTopic[i].transform.localScale = new Vector2(0.5f,0.5f);

					m_listtCubeTopic[i].transform.position = new Vector2(4.03f, 2.77f - m_cubelengthY*i*0.5f + m_cubelengthY*0.5f);
				}
				else
				{
					m_listtCubeTopic[i].transform.position = new Vector2(4.03f, 2.77f - m_cubelengthY*i);
				}
				
				if(m_listcubetopiccount[m_currentTest] > 5)
				{
					// Topic i holds x*(y + i*step), where step is 1, 2 or 3 depending on run
					// length, as in InitGameVariables. For example, x=7, y=2 and length 4 give 14,
					// 28, 42, 56.
					m_listtCubeTopic[i].transform.GetChild(6).GetComponent<TextMesh>().text = (m_listx[m_currentTest]*(m_listy[m_currentTest]+i))+"";
				}
				else if(m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
				{
					m_listtCubeTopic[i].transform.GetChild(6).GetComponent<TextMesh>().text = (m_listx[m_currentTest]*(m_listy[m_currentTest]+i*2))+"";
				}
				else if(m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
				{
					m_listtCubeTopic[i].transform.GetChild(6).GetComponent<TextMesh>().text = (m_listx[m_currentTest]*(m_listy[m_currentTest]+i*3))+"";
				}			
			}

			for(int i =0; i < m_listtCubeTopic.Count;i++)
			{
				m_listtCubeTopic[i].transform.GetChild(6).GetComponent<TextMesh>().fontSize = 40;
				m_listtCubeTopic[i].transform.GetChild(6).transform.position = new Vector2(m_listtCubeTopic[i].transform.GetChild(6).transform.position.x,m_listtCubeTopic[i].transform.GetChild(6).transform.position.y-0.07f);
			}
		}
	}
	/// <summary>
	/// Creates every scene object for one test. It positions the shared UI, instantiates the prefab
	/// copies, measures the cell size from the cube template, then builds the grid and topics.
	/// Start calls it once, and NewTest calls it again after destroying everything.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// 部分公共UI的位置
		p_player.transform.position = new Vector2(-9.0f, -4.0f);
		p_beaconRight.transform.position = new Vector2(10.0f, 0.0f);
		p_beaconLeft.transform.position = new Vector2(-11.0f, 0.0f);
		p_beaconMiddle.transform.localScale = new Vector2(0.1f,12.0f);
		
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		
		// 实例化gameObject
		m_bj = Instantiate(m_bjPrefabs, new Vector2(100f,100f), Quaternion.identity);
		// Only the background's sprite is taken; the m_bj instance itself stays parked at
		// (100,100).
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;

		m_cube_border = Instantiate(m_cube_borderPrefabs, new Vector2(-7.67f, 4.55f), Quaternion.identity);
		m_table = Instantiate(m_tablePrefabs, new Vector2(4.92f, -2.62f), Quaternion.identity);
		m_closebuilt = Instantiate(m_closebuiltPrefabs, new Vector2(3.731f, 3.6f), Quaternion.identity);
		m_cube = Instantiate(m_cubePrefabs, new Vector2(100, 100),Quaternion.identity);
		// The cell size must be known before InitInterface and InitTopic, which lay cells out with
		// it.
		m_cubelengthX = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
		m_cubelengthY = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y;

		m_bomb = Instantiate(m_bombPrefabs, new Vector2(100,100),Quaternion.identity);
		m_empty = Instantiate(m_emptyPrefabs, new Vector2(100,100),Quaternion.identity);
		m_text = Instantiate(m_textPrefabs, new Vector2(100,100),Quaternion.identity);

		// Setting the size on the template means every text copy made from it later starts at 40.
		m_text.GetComponent<TextMesh>().fontSize = 40;

		// Unlike the other templates, the flag is placed on screen, where it also serves as the
		// progress marker.
		m_flag = Instantiate(m_flagPrefabs, new Vector2(5.692f, 2.961f),Quaternion.identity);

		// The grid is built first, then the topics. Level 2 then spreads copies of the topics with
		// MoveCubeTopic, which needs them to exist.
		InitInterface();
		InitTopic();

		if(m_currentLevel == 2)
		{
			StartCoroutine(MoveCubeTopic());
		}
	}
	// 第三种模式下topic的移动方式
	private IEnumerator MoveCubeTopic()
	{
		// Clones each level 2 topic cube and animates the clones to full size at x 2, spacing them
		// 1, 2 or 3 cell heights apart to show the row spacing of the run. Input is blocked from
		// the start until just after the move ends.
		m_duringAnimation = true;
		
		for(int i = 0; i < m_listtCubeTopic.Count;i++)
		{
			// Clones copy the current scale, so clones of a run longer than 5 start at 0.5 and
			// grow to 1.
			m_listCubeTopic2.Add(Instantiate(m_listtCubeTopic[i].gameObject));
		}

		for(int i =0; i < m_listCubeTopic2.Count;i++)
		{
			if(m_listcubetopiccount[m_currentTest] > 5)
			{
				// Moves take 0.3 s and scaling takes 0.5 s, while the coroutine waits 0.31 s, so
				// scaling can still be running when input resumes.
				iTween.ScaleTo(m_listCubeTopic2[i].gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
				iTween.MoveTo(m_listCubeTopic2[i].gameObject,iTween.Hash("x",2f,"y",3.71f - m_cubelengthY*i,"time",0.3f,"easetype",iTween.EaseType.easeInOutExpo));
			}
			else if(m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
			{
				iTween.ScaleTo(m_listCubeTopic2[i].gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
				iTween.MoveTo(m_listCubeTopic2[i].gameObject,iTween.Hash("x",2f,"y",3.71f - m_cubelengthY*i*2,"time",0.3f,"easetype",iTween.EaseType.easeInOutExpo));
			}
			else if(m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
			{
				iTween.ScaleTo(m_listCubeTopic2[i].gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
				iTween.MoveTo(m_listCubeTopic2[i].gameObject,iTween.Hash("x",2,"y",3.71f - m_cubelengthY*i*3,"time",0.3f,"easetype",iTween.EaseType.easeInOutExpo));
			}
		}
		yield return new WaitForSeconds(0.31f);
		m_duringAnimation = false;
	}
	// Redo当前Trouble
	private void RedoCurrentTest()
	{
		// m_currentTest is left unchanged, so NewTest rebuilds the same question.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	// ios上的点击事件
	private void iOSMouseActions(GameObject sender,string eventString)
	{
		// ios下更改obj位置
		if(sender != p_iOSConfirmButton)
		{
			// Remembers every pressed object except the confirm button, so pressing confirm does
			// not replace the current pick.
			m_obj = sender;
		}

		// Tablet flow for cells: a press highlights the cells that the pick would cover and sets
		// m_enter. A release while m_enter is set commits the pick, as a desktop click does.
		// Leaving a cell clears m_enter and all highlights, which cancels the pick.
		string name = sender.name.Substring(0,1);
		if(name == "C")
		{
			if(eventString == "down")
			{
				m_obj = sender;
				m_enter = true;
				if(m_currentLevel == 0)
				{
					// Showing child 5 and hiding child 1 marks a cell as highlighted; every
					// handler swaps the two together.
					m_obj.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				}
				else if(m_currentLevel == 1)
				{
					m_obj.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

					if(m_currentTest % 2 == 0)
					{
						// A level 1 even test also highlights the right neighbour. For a name of
						// length 3, C37 maps to index (3-1)*10 + 7 = 27, which is cell C38.
						if(m_obj.name.Length == 3)
						{
							m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,1))].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
							m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,1))].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						}
						else if(m_obj.name.Length == 4)
						{
							// Four-character names are either row 10 (C10k) or column 10 (Cr10).
							// The two characters after C tell them apart, because a product cell's
							// column is never 0.
							if(m_obj.name.Substring(1,2) == "10")
							{
								m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1) *10 + int.Parse(m_obj.name.Substring(3,1))].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
								m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1) *10 + int.Parse(m_obj.name.Substring(3,1))].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							}
							else if(m_obj.name.Substring(1,2) != "10")
							{
								m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,2))].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
								m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,2))].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							}
						}
					}
					else
					{
						// On odd tests the partner is the cell below, at index row*10 +
						// (column-1); C37 gives 30 + 6 = 36, which is C47.
						if(m_obj.name.Length == 3)
						{
							m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
							m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						}
						else if(m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
								m_listCube[int.Parse(m_obj.name.Substring(1,2))*10 +(int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
								m_listCube[int.Parse(m_obj.name.Substring(1,2))*10 +(int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							}
							else if(m_obj.name.Substring(1,2) != "10" )
							{
								m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
								m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							}
						}
					}
				}
				else if(m_currentLevel == 2)
				{
					// Level 2 highlights the whole run downward from the pressed cell. Element i
					// is row r + i*step in the same column, at index (r-1+i*step)*10 + (c-1); for
					// example C25 with length 3 lights C25, C55 and C85.
					for(int i = 0 ;i < m_listcubetopiccount[m_currentTest]; i++)
					{
						if(m_listcubetopiccount[m_currentTest] > 5)
						{
							if(m_obj.name.Length == 3)
							{
								m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1 + i) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
								m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1 + i) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							}
							else if(m_obj.name.Length == 4)
							{
								if(m_obj.name.Substring(1,2) == "10")
								{
									m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+ i) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
									m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+ i) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								}
								else if(m_obj.name.Substring(1,2) != "10")
								{
									m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+ i) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
									m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+ i) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								}
							}
						}
						else if(m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
						{
							if(m_obj.name.Length == 3)
							{
								m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
								m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							}
							else if(m_obj.name.Length == 4)
							{
								if(m_obj.name.Substring(1,2) == "10")
								{
									m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
									m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								}
								else if(m_obj.name.Substring(1,2) != "10")
								{
									m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
									m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								}
							}
						}
						else if(m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
						{
							if(m_obj.name.Length == 3)
							{
								m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
								m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							}
							else if(m_obj.name.Length == 4)
							{
								if(m_obj.name.Substring(1,2) == "10")
								{
									m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
									m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								}
								else if(m_obj.name.Substring(1,2) != "10")
								{
									m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
									m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								}
							}
						}
					}
				}
			}
			
			// Committing depends on the level. Level 0 retires only the picked cell, so more cells
			// can be picked. Levels 1 and 2 disable every product cell, leaving a single attempt
			// until NewTest rebuilds the board.
			if(eventString == "up" && m_enter)
			{
				if(m_currentLevel == 0)
				{
					// Level 0 commit: disabling the collider excludes the cell from ExtracePass,
					// and removing OnMouseAction lets Update keep it highlighted.
					m_obj.GetComponent<BoxCollider2D>().enabled = false;
					m_obj.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					Destroy(m_obj.GetComponent<OnMouseAction>());
					StartCoroutine(MoveCubeCur0());
				}
				else if(m_currentLevel == 1)
				{
					// Closes every product cell to further picks before the animation starts.
					for(int i = 0; i < m_listCube.Count;i++)
					{
						m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
					}
					m_obj.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

					StartCoroutine(MoveCubeCur1());
				}
				else if(m_currentLevel == 2)
				{
					for(int i = 0; i < m_listCube.Count;i++)
					{
						m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
					}
					m_obj.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					
					StartCoroutine(MoveCubeCur2());
				}
				
			}
			
			// Clearing m_enter here means a later release on another cell commits nothing until a
			// new press is seen.
			if(eventString == "exit")
			{
				m_enter = false;
				for(int i = 0; i <  m_listCube.Count;i++)
				{
					m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					m_listCube[i].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Drops every event during animations. It then passes the event to the base handler and stops
	/// if p_blocked is set afterwards.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if(m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);
		if(p_blocked)
		{
			return;
		}
		
		// Redo rebuilds the current test and resets the iOS confirm button; the event then
		// continues through the checks below.
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}
		// Events from status-bar items stop here, before any cell-name parsing.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		// Tablets use the press-and-release flow; other platforms use the hover-and-click flow
		// below.
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
		}
		else
		{
			// Desktop flow: hovering highlights the cells a pick would cover, a click commits the
			// pick, and leaving a cell resets all highlights.
			string name = sender.name.Substring(0,1);
			
			if(name == "C")
			{
				// Uses the same highlight indices as the tablet press branch, keyed on hover
				// instead of press.
				if(eventString == "enter")
				{
					m_obj = sender;
					
					if(m_currentLevel == 0)
					{
						m_obj.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
						m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
					else if(m_currentLevel == 1)
					{
						m_obj.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
						m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						
						if(m_currentTest % 2 == 0)
						{
							if(m_obj.name.Length == 3)
							{
								m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,1))].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
								m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,1))].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							}
							else if(m_obj.name.Length == 4)
							{
								if(m_obj.name.Substring(1,2) == "10")
								{
									m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1) *10 + int.Parse(m_obj.name.Substring(3,1))].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
									m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1) *10 + int.Parse(m_obj.name.Substring(3,1))].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								}
								else if(m_obj.name.Substring(1,2) != "10")
								{
									m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,2))].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
									m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,2))].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								}
							}
						}
						else
						{
							if(m_obj.name.Length == 3)
							{
								m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
								m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							}
							else if(m_obj.name.Length == 4)
							{
								if(m_obj.name.Substring(1,2) == "10")
								{
									m_listCube[int.Parse(m_obj.name.Substring(1,2))*10 +(int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
									m_listCube[int.Parse(m_obj.name.Substring(1,2))*10 +(int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								}
								else if(m_obj.name.Substring(1,2) != "10" )
								{
									m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
									m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								}
							}
						}
					}
					else if(m_currentLevel == 2)
					{
						for(int i = 0 ;i < m_listcubetopiccount[m_currentTest]; i++)
						{
							if(m_listcubetopiccount[m_currentTest] > 5)
							{
								if(m_obj.name.Length == 3)
								{
									m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1 + i) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
									m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1 + i) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								}
								else if(m_obj.name.Length == 4)
								{
									if(m_obj.name.Substring(1,2) == "10")
									{
										m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+ i) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
										m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+ i) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
									}
									else if(m_obj.name.Substring(1,2) != "10")
									{
										m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+ i) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
										m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+ i) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
									}
								}
							}
							else if(m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
							{
								if(m_obj.name.Length == 3)
								{
									m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
									m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								}
								else if(m_obj.name.Length == 4)
								{
									if(m_obj.name.Substring(1,2) == "10")
									{
										m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
										m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
									}
									else if(m_obj.name.Substring(1,2) != "10")
									{
										m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
										m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
									}
								}
							}
							else if(m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
							{
								if(m_obj.name.Length == 3)
								{
									m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
									m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								}
								else if(m_obj.name.Length == 4)
								{
									if(m_obj.name.Substring(1,2) == "10")
									{
										m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
										m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
									}
									else if(m_obj.name.Substring(1,2) != "10")
									{
										m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
										m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
									}
								}
							}
						}
					}
				}
				
				// A click commits at once; unlike the tablet flow, there is no separate release
				// step.
				if(eventString == "down")
				{
					m_obj = sender;

					if(m_currentLevel == 0)
					{
						// Level 0 disables only this cell's collider and removes its
						// OnMouseAction. ExtracePass and Update use these two marks to tell picked
						// cells apart.
						m_obj.GetComponent<BoxCollider2D>().enabled = false;
						m_obj.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
						m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						Destroy(m_obj.GetComponent<OnMouseAction>());
						StartCoroutine(MoveCubeCur0());
					}
					else if(m_currentLevel == 1)
					{
						// Levels 1 and 2 close every product cell, so only this one attempt is
						// evaluated.
						for(int i = 0; i < m_listCube.Count;i++)
						{
							m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
						}
						m_obj.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
						m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						
						StartCoroutine(MoveCubeCur1());
					}
					else if(m_currentLevel == 2)
					{
						for(int i = 0; i < m_listCube.Count;i++)
						{
							m_listCube[i].GetComponent<BoxCollider2D>().enabled = false;
						}
						m_obj.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
						m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						
						StartCoroutine(MoveCubeCur2());
					}
				}
				
				// Resets every product cell, picked ones included; at level 0, Update restores the
				// highlight on picked cells in the next frame.
				if(eventString == "exit")
				{
					for(int i = 0; i <  m_listCube.Count;i++)
					{
						m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						m_listCube[i].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = false;
					}
				}
			}
	    }
	}
	// 第一种模式下 m_obj飞向topic
	private IEnumerator MoveCubeCur0()
	{
		// Level 0 pick animation: it builds the equation "product = row × column" beside the
		// picked cell, flies the target number next to it and compares the texts. A match plants a
		// flag and, once no clickable cell shows the target, passes the test. A mismatch places
		// the bomb on the cell and fails the test.
		m_duringAnimation = true;

		// Clears texts left over from an earlier pick in the same test.
		DesstroyList (m_listCubeText);
		
		// obj carries the target number from topic 0, starting at the topic's text position.
		GameObject obj = Instantiate(m_text);
		obj.GetComponent<TextMesh>().text = m_listtCubeTopic[0].transform.GetChild(6).GetComponent<TextMesh>().text;
		obj.transform.position = m_listtCubeTopic[0].transform.GetChild(6).transform.position;
		// Starts at scale 0 so that it grows in during its tween.
		obj.transform.localScale = new Vector2(0,0);
	
		
		//-----------------文字演示----------
		for(int i = 0; i < 4; i++)
		{
			// Four texts are created: index 0 becomes =, 1 the row factor, 2 the times sign and 3
			// the column factor. All start invisible at scale 0.
			GameObject obj1 =Instantiate(m_text);
			obj1.transform.localScale = new Vector2(0, 0);

			m_listCubeText.Add(obj1);
		}
		
		// × starts on the corner header cell, index 0 of m_listCubeMatrix.
		m_listCubeText[2].transform.position = m_listCubeMatrix[0].transform.position;
		m_listCubeText[2].GetComponent<TextMesh>().text = "×";

		// For length-3 names, marks the cells left of the pick in its row with child 3 and the
		// cells above it in its column with child 4. For C37 that is C31..C36 and C17, C27.
		if(m_obj.name.Length == 3)
		{
			for(int i = 0 ;i < int.Parse(m_obj.name.Substring(2,1))-1; i++)
			{
				m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
				m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			}
			
			for(int i = 0 ;i < int.Parse(m_obj.name.Substring(1,1))-1; i++)
			{
				m_listCube[i*10 + int.Parse(m_obj.name.Substring(2,1))-1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
				m_listCube[i*10 + int.Parse(m_obj.name.Substring(2,1))-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			}

			// The factor texts start on header cells of m_listCubeMatrix and fly into the equation
			// later.
			m_listCubeText[1].GetComponent<TextMesh>().text = m_obj.name.Substring(1,1);
			m_listCubeText[1].transform.position = m_listCubeMatrix[int.Parse(m_obj.name.Substring(1,1)) * 11].transform.position;

			m_listCubeText[3].GetComponent<TextMesh>().text = m_obj.name.Substring(2,1);
			m_listCubeText[3].transform.position = m_listCubeMatrix[int.Parse(m_obj.name.Substring(1,1))].transform.position;

		}
		else if(m_obj.name.Length == 4)
		{
			// A name of length 4 is either row 10 (C10k) or column 10 (Cr10), as in the highlight
			// code.
			if(m_obj.name.Substring(1,2) == "10")
			{
				for(int i = 0 ;i < int.Parse(m_obj.name.Substring(3,1))-1; i++)
				{
					m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1) *10 + i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
					m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1) *10 + i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
				for(int i = 0 ;i < int.Parse(m_obj.name.Substring(1,2))-1; i++)
				{
					m_listCube[i*10 + int.Parse(m_obj.name.Substring(3,1))-1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
					m_listCube[i*10 + int.Parse(m_obj.name.Substring(3,1))-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}

				m_listCubeText[1].GetComponent<TextMesh>().text = m_obj.name.Substring(1,2);
				m_listCubeText[1].transform.position = m_listCubeMatrix[int.Parse(m_obj.name.Substring(1,2))].transform.position;

				m_listCubeText[3].GetComponent<TextMesh>().text = m_obj.name.Substring(3,1);
				m_listCubeText[3].transform.position = m_listCubeMatrix[int.Parse(m_obj.name.Substring(3,1))].transform.position;
			}
			else if(m_obj.name.Substring(1,2) != "10")
			{
				for(int i = 0 ;i < int.Parse(m_obj.name.Substring(2,2))-1; i++)
				{
					m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
					m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
				for(int i = 0 ;i < int.Parse(m_obj.name.Substring(1,1))-1; i++)
				{
					m_listCube[i*10 + int.Parse(m_obj.name.Substring(2,2))-1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
					m_listCube[i*10 + int.Parse(m_obj.name.Substring(2,2))-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
				m_listCubeText[1].GetComponent<TextMesh>().text = m_obj.name.Substring(1,1);
				m_listCubeText[1].transform.position = m_listCubeMatrix[int.Parse(m_obj.name.Substring(1,1))].transform.position;

				m_listCubeText[3].GetComponent<TextMesh>().text = m_obj.name.Substring(2,2);
				m_listCubeText[3].transform.position = m_listCubeMatrix[int.Parse(m_obj.name.Substring(2,2))].transform.position;
			}
		}
		else if(m_obj.name.Length == 5)
		{
			for(int i = 0 ;i < int.Parse(m_obj.name.Substring(3,2))-1; i++)
			{
				m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1) *10 + i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
				m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1) *10 + i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			}
			for(int i = 0 ;i < int.Parse(m_obj.name.Substring(1,2))-1; i++)
			{
				m_listCube[i*10 + int.Parse(m_obj.name.Substring(3,2))-1].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
				m_listCube[i*10 + int.Parse(m_obj.name.Substring(3,2))-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			}

			m_listCubeText[1].GetComponent<TextMesh>().text = m_obj.name.Substring(1,2);
			m_listCubeText[3].transform.position = m_listCubeMatrix[int.Parse(m_obj.name.Substring(1,2))].transform.position;
			m_listCubeText[3].GetComponent<TextMesh>().text = m_obj.name.Substring(3,2);
			m_listCubeText[3].transform.position = m_listCubeMatrix[int.Parse(m_obj.name.Substring(3,2))].transform.position;
		}
		// × and = are set after the branches, so every name length gets them.
		m_listCubeText[2].GetComponent<TextMesh>().text = "×";
		m_listCubeText[0].GetComponent<TextMesh>().text = "=";
		
		yield return new WaitForSeconds(0.5f);

		// Skips index 0, the = sign, and places text i at x+1+i from the cell's number: row factor
		// at +2, × at +3, column factor at +4. Since = is set at +1 below, the line reads, for
		// example, 21 = 3 × 7.
		for(int i = 1; i < m_listCubeText.Count;i++)
		{
			iTween.ScaleTo(m_listCubeText[i],iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
			iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_obj.transform.GetChild(6).transform.position.x+1+1*i,"y",m_obj.transform.GetChild(6).transform.position.y,"time",1f,"easetype",iTween.EaseType.easeInOutExpo));
		}
		yield return new WaitForSeconds(1.1f);
		// The cell's product is shown only now, after the factor texts have arrived.
		m_obj.transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
		m_listCubeText[0].transform.localScale = new Vector2(1,1);
		m_listCubeText[0].transform.position = new Vector2(m_obj.transform.GetChild(6).transform.position.x+1,m_obj.transform.GetChild(6).transform.position.y);
		
		iTween.ScaleTo(obj,iTween.Hash("x",1,"y",1,"time",1f,"easetype",iTween.EaseType.easeInOutExpo));
		// The target flies to one unit under the cell, so both numbers can be compared on screen.
		iTween.MoveTo(obj,iTween.Hash("x",m_obj.transform.position.x,"y",m_obj.transform.position.y-1,"time",1f,"easetype",iTween.EaseType.easeInOutExpo));
		yield return new WaitForSeconds(1.1f);
		// test正确
		if(m_obj.transform.GetChild(6).GetComponent<TextMesh>().text == m_listtCubeTopic[0].transform.GetChild(6).GetComponent<TextMesh>().text)
		{
			// On a match, the target slides onto the cell, and a flag copy is left there once the
			// texts are gone.
			iTween.MoveTo(obj,iTween.Hash("x",m_obj.transform.position.x,"y",m_obj.transform.position.y,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
			yield return new WaitForSeconds(0.51f);
			Destroy(obj);
			DesstroyList(m_listCubeText);
			m_obj.transform.GetChild(6).GetComponent<MeshRenderer>().enabled = false;
			GameObject obj2 = Instantiate(m_flag,m_obj.transform.position,Quaternion.identity);
			m_listFlag.Add(obj2);
			
			// Recomputes m_pass. This cell's collider was disabled when it was picked, so the cell
			// no longer counts.
			ExtracePass();

			yield return new WaitForSeconds(0.1f);
			// Input is re-enabled before the pass check, so that while other cells still carry the
			// target, the player can keep picking.
			m_duringAnimation = false;
			// Passing needs every cell with the target value to be found; for example, target 12
			// needs C26, C34, C43 and C62 before PassTrouble runs.
			if(m_pass)
			{
				m_flag.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				m_flag.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				
				// A badge copy at (4.2, 3.5) shows only child 2.
				GameObject obj3 = Instantiate(m_flag,new Vector2(4.2f,3.5f),Quaternion.identity);
				obj3.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				obj3.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				obj3.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
				m_listFlag.Add(obj3);
				// Resets the sprites of cells still clickable and re-marks the picked ones,
				// clearing the row and column marks left by the animation.
				for(int i = 0; i < m_listCube.Count; i++)
				{
					if(m_listCube[i].GetComponent<BoxCollider2D>().enabled)
					{
						m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						m_listCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = false;
					}
					if(m_listCube[i].GetComponent<OnMouseAction>() == null)
					{
						m_listCube[i].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
						m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
				}
				// Closing all colliders and setting m_duringAnimation again keeps the finished
				// board from taking more input.
				for(int i = 0; i < m_listCubeMatrix.Count; i++)
				{
					m_listCubeMatrix[i].GetComponent<BoxCollider2D>().enabled = false;
				}
				
				m_duringAnimation = true;
				PassTrouble();
			}
			else
			{
				// Not passed yet: only the cell sprites are reset, and input stays open for the
				// next pick.
				for(int i = 0; i < m_listCube.Count; i++)
				{
					if(m_listCube[i].GetComponent<BoxCollider2D>().enabled)
					{
						m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						m_listCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = false;
					}
					if(m_listCube[i].GetComponent<OnMouseAction>() == null)
					{
						m_listCube[i].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
						m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
				}
			}
		}
		// test错误
		else
		{
			// On a mismatch, the target flies back to its topic cube before the bomb appears.
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(obj,iTween.Hash("x",m_listtCubeTopic[0].transform.GetChild(6).transform.position.x,"y",m_listtCubeTopic[0].transform.GetChild(6).transform.position.y,"time",1f,"easetype",iTween.EaseType.easeInOutExpo));

			yield return new WaitForSeconds(1.1f);
			Destroy(obj);
			DesstroyList(m_listCubeText);

			// The single m_bomb instance is moved here rather than copied, so level 0 shows one
			// bomb.
			m_bomb.transform.position = m_obj.transform.position;
			m_bomb.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;


			for(int i = 0; i < m_listCube.Count; i++)
			{
				if(m_listCube[i].GetComponent<BoxCollider2D>().enabled)
				{
					m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					m_listCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					m_listCube[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
					m_listCube[i].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = false;
					m_listCube[i].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = false;
				}
				if(m_listCube[i].GetComponent<OnMouseAction>() == null)
				{
					m_listCube[i].transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
					m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				}
			}
			
			// The pause separates the sprite reset from the bomb and topic animations.
			yield return new WaitForSeconds(0.2f);

			for(int i = 0; i < m_listtCubeTopic.Count;i++)
			{
				m_listtCubeTopic[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				m_listtCubeTopic[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
			}
			// Level 0 has only topic 0; it drops to y -5.13 at speed 4 while the bomb's child 1
			// grows from scale 0.
			iTween.MoveTo(m_listtCubeTopic[0],iTween.Hash("y",-5.13f,"speed",4f,"easetype",iTween.EaseType.easeInOutExpo));



			m_obj.transform.GetChild(6).GetComponent<MeshRenderer>().enabled = false;
			m_bomb.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_bomb.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			m_bomb.transform.GetChild(1).transform.localScale = new Vector2(0,0);
			iTween.ScaleTo(m_bomb.transform.GetChild(1).gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));

			yield return new WaitForSeconds(1f);
			// Input stays closed and all colliders are disabled before the failure is reported.
			m_duringAnimation = true;
			for(int i = 0; i < m_listCubeMatrix.Count; i++)
			{
				m_listCubeMatrix[i].GetComponent<BoxCollider2D>().enabled = false;
			}
			Failing();
		}
	}
	// 对两个值进行比较
	private void ExtracePass()
	{
		// Sets m_pass to false when any still-clickable product cell shows the same text as the
		// target; picked cells had their collider disabled, so they never count. The comparison is
		// by text, so every cell with an equal product counts, whatever its factors.
		m_pass = true;
		for(int i = 0; i < m_listCube.Count;i++)
		{
			if(m_listCube[i].GetComponent<BoxCollider2D>().enabled && m_listCube[i].transform.GetChild(6).GetComponent<TextMesh>().text == m_listtCubeTopic[0].transform.GetChild(6).GetComponent<TextMesh>().text)
			{
				m_pass = false;
			}
		}
	}
	// 第二中模式下 m_obj飞向topic
	private IEnumerator MoveCubeCur1()
	{
		// Level 1 pick animation: both topic numbers fly beside the picked cell and its partner
		// (the right neighbour on even tests, the cell below on odd ones). The pair is then
		// checked against topic 0 and topic 1, in that order. A match flags both cells and passes;
		// otherwise the numbers return, bombs appear on both cells, the topics drop and the test
		// fails.
		m_duringAnimation = true;

		// obj and obj1 carry the topic 0 and topic 1 texts, starting invisible at their topic
		// cubes.
		GameObject obj = Instantiate(m_text);
		obj.GetComponent<TextMesh>().text = m_listtCubeTopic[0].transform.GetChild(6).GetComponent<TextMesh>().text;
		obj.transform.localScale = new Vector2(0,0);
		obj.transform.position = m_listtCubeTopic[0].transform.GetChild(6).transform.position;

		GameObject obj1 = Instantiate(m_text);
		obj1.GetComponent<TextMesh>().text = m_listtCubeTopic[1].transform.GetChild(6).GetComponent<TextMesh>().text;
		obj1.transform.localScale = new Vector2(0,0);
		obj1.transform.position = m_listtCubeTopic[1].transform.GetChild(6).transform.position;

		// Reveals the picked cell's product; the branches below reveal the partner's.
		m_obj.transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
		if(m_currentTest % 2 == 0)
		{

			// Even tests line the numbers up one unit under the two cells; odd tests place them
			// one unit to the right of each cell.
			iTween.MoveTo(obj,iTween.Hash("x",m_obj.transform.position.x,"y",m_obj.transform.position.y-1,"time",1f,"easetype",iTween.EaseType.easeInOutExpo));

			if(m_obj.name.Length == 3)
			{
				m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,1))].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
				iTween.MoveTo(obj1,iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,1))].transform.GetChild(6).transform.position.x,"y",m_obj.transform.position.y-1,"time",1f,"easetype",iTween.EaseType.easeInOutExpo));
			}
			else if(m_obj.name.Length == 4)
			{
				if(m_obj.name.Substring(1,2) == "10")
				{
					m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1) *10 + int.Parse(m_obj.name.Substring(3,1))].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
					iTween.MoveTo(obj1,iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1) *10 + int.Parse(m_obj.name.Substring(3,1))].transform.GetChild(6).transform.position.x,"y",m_obj.transform.position.y-1,"time",1f,"easetype",iTween.EaseType.easeInOutExpo));
				}
				else if(m_obj.name.Substring(1,2) != "10")
				{
					m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,2))].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
					iTween.MoveTo(obj1,iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,2))].transform.GetChild(6).transform.position.x,"y",m_obj.transform.position.y-1,"time",1f,"easetype",iTween.EaseType.easeInOutExpo));
				}
			}
		}
		else
		{
			iTween.MoveTo(obj,iTween.Hash("x",m_obj.transform.position.x+1,"y",m_obj.transform.GetChild(6).transform.position.y,"time",1f,"easetype",iTween.EaseType.easeInOutExpo));

			if(m_obj.name.Length == 3)
			{
				m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
				iTween.MoveTo(obj1,iTween.Hash("x",m_obj.transform.position.x+1,"y",m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).transform.position.y,"time",1f,"easetype",iTween.EaseType.easeInOutExpo));
			}
			else if(m_obj.name.Length == 4)
			{
				if(m_obj.name.Substring(1,2) == "10")
				{
					m_listCube[int.Parse(m_obj.name.Substring(1,2))*10 +(int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
					iTween.MoveTo(obj1,iTween.Hash("x",m_obj.transform.position.x+1,"y",m_listCube[int.Parse(m_obj.name.Substring(1,2))*10 +(int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).transform.position.y,"time",1f,"easetype",iTween.EaseType.easeInOutExpo));
				}
				else if(m_obj.name.Substring(1,2) != "10" )
				{
					m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
					iTween.MoveTo(obj1,iTween.Hash("x",m_obj.transform.position.x+1,"y",m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).transform.position.y,"time",1f,"easetype",iTween.EaseType.easeInOutExpo));
				}
			}
		}
		// Both texts grow over 0.7 s while moving for 1 s; the check starts once the 1 s wait
		// ends.
		iTween.ScaleTo(obj,iTween.Hash("x",1,"y",1,"time",0.7f,"easetype",iTween.EaseType.easeInOutExpo));
		iTween.ScaleTo(obj1,iTween.Hash("x",1,"y",1,"time",0.7f,"easetype",iTween.EaseType.easeInOutExpo));
		yield return new WaitForSeconds(1f);
		// Topic 0 must equal the picked cell and topic 1 its partner. Picking the second cell of a
		// matching pair therefore fails, because its own value differs from topic 0.
		if(m_obj.transform.GetChild(6).GetComponent<TextMesh>().text == m_listtCubeTopic[0].transform.GetChild(6).GetComponent<TextMesh>().text)
		{
			// Each alternative covers one test parity and one name length, and compares topic 1
			// with the partner cell's text.
			if((m_currentTest % 2 == 0 && m_obj.name.Length != 4 && m_listtCubeTopic[1].transform.GetChild(6).GetComponent<TextMesh>().text == m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,1))].transform.GetChild(6).GetComponent<TextMesh>().text ) || (m_currentTest % 2 == 0 && m_obj.name.Length == 4 && m_listtCubeTopic[1].transform.GetChild(6).GetComponent<TextMesh>().text == m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1) *10 + int.Parse(m_obj.name.Substring(3,1))].transform.GetChild(6).GetComponent<TextMesh>().text  )|| (m_currentTest % 2 == 1 && m_obj.name.Length != 4 && m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).GetComponent<TextMesh>().text == m_listtCubeTopic[1].transform.GetChild(6).GetComponent<TextMesh>().text)||(m_currentTest % 2 == 1 && m_obj.name.Length == 4 && m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).GetComponent<TextMesh>().text == m_listtCubeTopic[1].transform.GetChild(6).GetComponent<TextMesh>().text))
			{
				iTween.MoveTo(obj,iTween.Hash("x",m_obj.transform.GetChild(6).transform.position.x,"y",m_obj.transform.GetChild(6).transform.position.y,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
				if(m_currentTest % 2 == 0)
				{
					if(m_obj.name.Length == 3)
					{
						iTween.MoveTo(obj1,iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,1))].transform.GetChild(6).transform.position.x,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,1))].transform.GetChild(6).transform.position.y,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
					}
					else if(m_obj.name.Length == 4)
					{
						if(m_obj.name.Substring(1,2) == "10")
						{
							iTween.MoveTo(obj1,iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1) *10 + int.Parse(m_obj.name.Substring(3,1))].transform.GetChild(6).transform.position.x,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1) *10 + int.Parse(m_obj.name.Substring(3,1))].transform.GetChild(6).transform.position.y,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
						}
						else if(m_obj.name.Substring(1,2) != "10")
						{
							iTween.MoveTo(obj1,iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,2))].transform.GetChild(6).transform.position.x,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,2))].transform.GetChild(6).transform.position.y,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
						}
					}
				}
				else
				{
					if(m_obj.name.Length == 3)
					{
						iTween.MoveTo(obj1,iTween.Hash("x",m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +int.Parse(m_obj.name.Substring(2,1))-1].transform.GetChild(6).transform.position.x,"y",m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +int.Parse(m_obj.name.Substring(2,1))-1].transform.GetChild(6).transform.position.y,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
					}
					else if(m_obj.name.Length == 4)
					{
						
						if(m_obj.name.Substring(1,2) == "10")
						{
							iTween.MoveTo(obj1,iTween.Hash("x",m_listCube[int.Parse(m_obj.name.Substring(1,2))*10 +int.Parse(m_obj.name.Substring(3,1))-1].transform.GetChild(6).transform.position.x,"y",m_listCube[int.Parse(m_obj.name.Substring(1,2))*10 +int.Parse(m_obj.name.Substring(3,1))-1].transform.GetChild(6).transform.position.y,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
						}
						else if(m_obj.name.Substring(1,2) != "10")
						{
							iTween.MoveTo(obj1,iTween.Hash("x",m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +int.Parse(m_obj.name.Substring(2,2))-1].transform.GetChild(6).transform.position.x,"y",m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +int.Parse(m_obj.name.Substring(2,2))-1].transform.GetChild(6).transform.position.y,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
						}
					}
				}
				// Waits out the 0.5 s tweens before hiding every product and replacing the texts
				// with flags.
				yield return new WaitForSeconds(0.51f);
				for(int i = 0; i < m_listCube.Count; i++)
				{
					m_listCube[i].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = false;
				}
				Destroy(obj);
				Destroy(obj1);
				
				GameObject obj2 = Instantiate(m_flag,m_obj.transform.position,Quaternion.identity);
				m_listFlag.Add(obj2);

				// The second flag goes one cell width to the right, or on odd tests is moved one
				// cell height down instead, matching the partner cell.
				GameObject obj4 = Instantiate(m_flag,new Vector2(m_obj.transform.position.x+m_cubelengthX,m_obj.transform.position.y),Quaternion.identity);
				m_listFlag.Add(obj4);
				if(m_currentTest % 2 == 1)
				{
					obj4.transform.position = new Vector2(m_obj.transform.position.x,m_obj.transform.position.y-m_cubelengthY);
				}

				// The progress flag swaps children 0 and 1 before it is cloned as the badge, so
				// the badge copy starts from that state.
				m_flag.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				m_flag.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

				GameObject obj3 = Instantiate(m_flag,new Vector2(4.2f,3.5f),Quaternion.identity);
				obj3.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				obj3.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				obj3.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;

				m_listFlag.Add(obj3);
				for(int i = 0; i < m_listCubeMatrix.Count; i++)
				{
					m_listCubeMatrix[i].GetComponent<BoxCollider2D>().enabled = false;
				}
				m_duringAnimation = true;
				PassTrouble();
				// Ends the coroutine, so the failure path below never runs after a pass.
				yield break;
			}
		}
		// Failure path, reached when either comparison above fails.
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(obj,iTween.Hash("x",m_listtCubeTopic[0].transform.GetChild(6).transform.position.x,"y",m_listtCubeTopic[0].transform.GetChild(6).transform.position.y,"time",1f,"easetype",iTween.EaseType.easeInOutExpo));
		iTween.MoveTo(obj1,iTween.Hash("x",m_listtCubeTopic[1].transform.GetChild(6).transform.position.x,"y",m_listtCubeTopic[1].transform.GetChild(6).transform.position.y,"time",1f,"easetype",iTween.EaseType.easeInOutExpo));
		
		yield return new WaitForSeconds(1f);
		Destroy(obj);
		Destroy(obj1);
		
		for(int i = 0; i < m_listCube.Count; i++)
		{
			m_listCube[i].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = false;
		}

		// Bombs here are copies kept in m_listbomb. Index 0 is on the picked cell and index 1 on
		// its partner, and the explosion step below relies on those two indices.
		GameObject obj6 = Instantiate(m_bomb,m_obj.transform.position,Quaternion.identity);
		m_listbomb.Add(obj6);
		if(m_currentTest % 2 == 0)
		{
			if(m_obj.name.Length == 3)
			{
				GameObject obj7 = Instantiate(m_bomb,m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,1))].transform.position,Quaternion.identity);
				m_listbomb.Add(obj7);
			}
			else if(m_obj.name.Length == 4)
			{
				if(m_obj.name.Substring(1,2) == "10")
				{
					GameObject obj7 = Instantiate(m_bomb,m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1) *10 + int.Parse(m_obj.name.Substring(3,1))].transform.position,Quaternion.identity);
					m_listbomb.Add(obj7);
				}
				else if(m_obj.name.Substring(1,2) != "10")
				{
					m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,2))].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;

					GameObject obj7 = Instantiate(m_bomb,m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1) *10 + int.Parse(m_obj.name.Substring(2,2))].transform.position,Quaternion.identity);
					m_listbomb.Add(obj7);
				}
			}
		}
		else
		{
			if(m_obj.name.Length == 3)
			{
				GameObject obj7 = Instantiate(m_bomb,m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,1))-1)].transform.position,Quaternion.identity);
				m_listbomb.Add(obj7);
			}
			else if(m_obj.name.Length == 4)
			{
				if(m_obj.name.Substring(1,2) == "10")
				{
					GameObject obj7 = Instantiate(m_bomb,m_listCube[int.Parse(m_obj.name.Substring(1,2))*10 +(int.Parse(m_obj.name.Substring(3,1))-1)].transform.position,Quaternion.identity);
					m_listbomb.Add(obj7);
				}
				else if(m_obj.name.Substring(1,2) != "10" )
				{
					GameObject obj7 = Instantiate(m_bomb,m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +(int.Parse(m_obj.name.Substring(2,2))-1)].transform.position,Quaternion.identity);
					m_listbomb.Add(obj7);
				}
			}
		}

		// Short pause between placing the bombs and starting the drop and explosion animations.
		yield return new WaitForSeconds(0.2f);

		for(int i = 0; i < m_listtCubeTopic.Count;i++)
		{
			m_listtCubeTopic[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_listtCubeTopic[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
		}
		// On odd tests the topics were stacked, so topic 0 stops one cell height above where topic
		// 1 lands, keeping the stack shape.
		if(m_currentTest % 2 == 0)
		{
			iTween.MoveTo(m_listtCubeTopic[0],iTween.Hash("y",-5.13f,"speed",4f,"easetype",iTween.EaseType.easeInOutExpo));
			iTween.MoveTo(m_listtCubeTopic[1],iTween.Hash("y",-5.13f,"speed",4f,"easetype",iTween.EaseType.easeInOutExpo));
		}
		else
		{
			iTween.MoveTo(m_listtCubeTopic[1],iTween.Hash("y",-5.13f,"speed",4f,"easetype",iTween.EaseType.easeInOutExpo));
			iTween.MoveTo(m_listtCubeTopic[0],iTween.Hash("y",-5.13f+m_cubelengthY,"speed",4f,"easetype",iTween.EaseType.easeInOutExpo));
		}
		// Explodes both bombs by hiding child 0 and growing child 1 from scale 0 over 0.5 s; the
		// coroutine waits 0.55 s before Failing.
		m_listbomb[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		m_listbomb[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
		m_listbomb[0].transform.GetChild(1).transform.localScale = new Vector2(0,0);
		iTween.ScaleTo(m_listbomb[0].transform.GetChild(1).gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));

		m_listbomb[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		m_listbomb[1].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
		m_listbomb[1].transform.GetChild(1).transform.localScale = new Vector2(0,0);
		iTween.ScaleTo(m_listbomb[1].transform.GetChild(1).gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));

		yield return new WaitForSeconds(0.55f);
		Failing();
	}
	// 第三种模式下 m_obj飞向topic
	private IEnumerator MoveCubeCur2()
	{
		// Level 2 pick animation: a copy of each spread topic number flies to the right of its run
		// cell. The first two run cells are checked against the first two topics, and then either
		// flags or bombs are placed on every run cell.
		m_duringAnimation = true;

		// One text per topic clone, starting invisible at the clone's number.
		for(int i = 0; i < m_listCubeTopic2.Count;i++)
		{
			// ---总的文字类---
			GameObject obj = Instantiate(m_text, m_listCubeTopic2[i].transform.GetChild(6).transform.position, Quaternion.identity);
			
			obj.transform.localScale = new Vector2(0,0);
			obj.GetComponent<TextMesh>().text = m_listCubeTopic2[i].transform.GetChild(6).GetComponent<TextMesh>().text;
			m_listCubeText.Add(obj);
		}

		// Run element i uses the same row arithmetic as the highlight code: row r + i*step in the
		// picked column.
		for(int i = 0; i < m_listCubeTopic2.Count;i++)
		{

			if(m_listcubetopiccount[m_currentTest] > 5)
			{
				if(m_obj.name.Length == 3)
				{
					m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1 +i) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
					iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1 +i) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).transform.position.x+1,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1 +i) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
				}
				else if(m_obj.name.Length == 4)
				{
					if(m_obj.name.Substring(1,2) == "10")
					{
						m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
						iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).transform.position.x+1,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
					}
					else if(m_obj.name.Substring(1,2) != "10")
					{
						m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
						iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).transform.position.x+1,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
					}
				}
			}
			else if(m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
			{
				if(m_obj.name.Length == 3)
				{
					m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
					iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).transform.position.x+1,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
				}
				else if(m_obj.name.Length == 4)
				{
					if(m_obj.name.Substring(1,2) == "10")
					{
						m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
						iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).transform.position.x+1,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
					}
					else if(m_obj.name.Substring(1,2) != "10")
					{
						m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
						iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).transform.position.x+1,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
					}
				}
			}
			else if(m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
			{
				if(m_obj.name.Length == 3)
				{
					m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
					iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).transform.position.x+1,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
				}
				else if(m_obj.name.Length == 4)
				{
					if(m_obj.name.Substring(1,2) == "10")
					{
						m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
						iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).transform.position.x+1,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
					}
					else if(m_obj.name.Substring(1,2) != "10")
					{
						m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = true;
						iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).transform.position.x+1,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
					}
				}
			}
			// Texts grow over 0.5 s while moving for 0.8 s; the check waits 0.81 s.
			iTween.ScaleTo(m_listCubeText[i],iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
		}
		yield return new WaitForSeconds(0.81f);
		// Only the first two run cells are compared. If row r in column c shows x*y and row r+s
		// shows x*(y+s), then s*c = s*x, so c = x and r = y, and every later element matches too.
		if(m_obj.transform.GetChild(6).GetComponent<TextMesh>().text == m_listtCubeTopic[0].transform.GetChild(6).GetComponent<TextMesh>().text)
		{
			// Each alternative handles one name length and one step size. The second cell is row
			// r+1, r+2 or r+3 in the picked column, at index (r-1+step)*10 + c-1.
			if((m_obj.name.Length == 3 && m_listcubetopiccount[m_currentTest] > 5 && m_listtCubeTopic[1].transform.GetChild(6).GetComponent<TextMesh>().text == m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +int.Parse(m_obj.name.Substring(2,1))-1].transform.GetChild(6).GetComponent<TextMesh>().text) || (m_obj.name.Length == 3 && m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6 &&  m_listtCubeTopic[1].transform.GetChild(6).GetComponent<TextMesh>().text == m_listCube[(int.Parse(m_obj.name.Substring(1,1))+1)*10 +int.Parse(m_obj.name.Substring(2,1))-1].transform.GetChild(6).GetComponent<TextMesh>().text) ||(m_obj.name.Length == 3 && m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4 && m_listtCubeTopic[1].transform.GetChild(6).GetComponent<TextMesh>().text == m_listCube[(int.Parse(m_obj.name.Substring(1,1))+2)*10 +int.Parse(m_obj.name.Substring(2,1))-1].transform.GetChild(6).GetComponent<TextMesh>().text) || (m_obj.name.Length == 4 && m_listcubetopiccount[m_currentTest] > 5 && m_listtCubeTopic[1].transform.GetChild(6).GetComponent<TextMesh>().text == m_listCube[int.Parse(m_obj.name.Substring(1,1))*10 +int.Parse(m_obj.name.Substring(2,2))-1].transform.GetChild(6).GetComponent<TextMesh>().text) || (m_obj.name.Length == 4 && m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6 && m_listtCubeTopic[1].transform.GetChild(6).GetComponent<TextMesh>().text == m_listCube[(int.Parse(m_obj.name.Substring(1,1))+1)*10 +int.Parse(m_obj.name.Substring(2,2))-1].transform.GetChild(6).GetComponent<TextMesh>().text) || (m_obj.name.Length == 4 && m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4 && m_listtCubeTopic[1].transform.GetChild(6).GetComponent<TextMesh>().text == m_listCube[(int.Parse(m_obj.name.Substring(1,1))+2)*10 +int.Parse(m_obj.name.Substring(2,2))-1].transform.GetChild(6).GetComponent<TextMesh>().text))
			{
				for(int i = 0; i < m_listCubeTopic2.Count;i++)
				{
					if(m_listcubetopiccount[m_currentTest] > 5)
					{
						if(m_obj.name.Length == 3)
						{
							iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1 +i) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).transform.position.x,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1 +i) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
						}
						else if(m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
								iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).transform.position.x,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
							}
							else if(m_obj.name.Substring(1,2) != "10")
							{
								iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).transform.position.x,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
							}
						}
					}
					else if(m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
					{
						if(m_obj.name.Length == 3)
						{
							iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).transform.position.x,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
						}
						else if(m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
								iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).transform.position.x,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
							}
							else if(m_obj.name.Substring(1,2) != "10")
							{
								iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).transform.position.x,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
							}
						}
					}
					else if(m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
					{
						if(m_obj.name.Length == 3)
						{
							iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).transform.position.x,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
						}
						else if(m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
								iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).transform.position.x,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
							}
							else if(m_obj.name.Substring(1,2) != "10")
							{
								iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).transform.position.x,"y",m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
							}
						}
					}
					iTween.ScaleTo(m_listCubeTopic2[i],iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
				}
				// Waits out the 0.8 s tweens before destroying texts and clones.
				yield return new WaitForSeconds(0.81f);

				DesstroyList(m_listCubeText);
				DesstroyList(m_listCubeTopic2);
				
				// One flag per run cell, at the same indices used by the highlight code.
				for(int i =0;i < m_listtCubeTopic.Count;i++)
				{
					if(m_listcubetopiccount[m_currentTest] > 5)
					{
						if(m_obj.name.Length == 3)
						{
							GameObject obj = Instantiate(m_flag,m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.position,Quaternion.identity);
							m_listFlag.Add(obj);
						}
						else if(m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
								GameObject obj = Instantiate(m_flag,m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.position,Quaternion.identity);
								m_listFlag.Add(obj);
							}
							else if(m_obj.name.Substring(1,2) != "10")
							{
								GameObject obj = Instantiate(m_flag,m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.position,Quaternion.identity);
								m_listFlag.Add(obj);
							}
						}
					}
					else if(m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
					{
						if(m_obj.name.Length == 3)
						{
							GameObject obj = Instantiate(m_flag,m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.position,Quaternion.identity);
							m_listFlag.Add(obj);
						}
						else if(m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
								GameObject obj = Instantiate(m_flag,m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.position,Quaternion.identity);
								m_listFlag.Add(obj);
							}
							else if(m_obj.name.Substring(1,2) != "10")
							{
								GameObject obj = Instantiate(m_flag,m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.position,Quaternion.identity);
								m_listFlag.Add(obj);
							}
						}
					}
					else if(m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
					{
						if(m_obj.name.Length == 3)
						{
							GameObject obj = Instantiate(m_flag,m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.position,Quaternion.identity);
							m_listFlag.Add(obj);
						}
						else if(m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
								GameObject obj = Instantiate(m_flag,m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.position,Quaternion.identity);
								m_listFlag.Add(obj);
							}
							else if(m_obj.name.Substring(1,2) != "10")
							{
								GameObject obj = Instantiate(m_flag,m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.position,Quaternion.identity);
								m_listFlag.Add(obj);
							}
						}
					}
				}
				// Badge copy at (4.2, 3.5) showing only child 2; it is cloned before the progress
				// flag's children are changed below.
				GameObject obj3 = Instantiate(m_flag,new Vector2(4.2f,3.5f),Quaternion.identity);
				obj3.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				obj3.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				obj3.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
				
				m_listFlag.Add(obj3);
				
				// Progress flag state after a pass: child 0 shown, children 1 and 2 hidden.
				m_flag.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				m_flag.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				m_flag.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;

				// Closing all colliders keeps the finished board from taking input until NewTest.
				for(int i = 0; i < m_listCubeMatrix.Count; i++)
				{
					m_listCubeMatrix[i].GetComponent<BoxCollider2D>().enabled = false;
				}


				for(int i = 0; i < m_listCube.Count; i++)
				{
					m_listCube[i].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = false;
				}
				
				m_duringAnimation = true;
				PassTrouble();
				yield break;
			}
		}

		// On a mismatch, the texts return to their clones, and both are destroyed after the tween.
		for(int i = 0; i < m_listCubeTopic2.Count;i++)
		{
			iTween.MoveTo(m_listCubeText[i],iTween.Hash("x",m_listCubeTopic2[i].transform.GetChild(6).transform.position.x,"y",m_listCubeTopic2[i].transform.GetChild(6).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.easeInOutExpo));
		}

		yield return new WaitForSeconds(0.8f);
		
		DesstroyList (m_listCubeText);
		DesstroyList (m_listCubeTopic2);
		
		// Hides every product revealed during the animation.
		for(int i = 0; i < m_listCube.Count; i++)
		{
			m_listCube[i].transform.GetChild(6).GetComponent<MeshRenderer>().enabled = false;
		}
		
		// Places a bomb copy on every run cell from the picked one, whether or not those cells
		// matched.
		for(int i = 0; i < m_listtCubeTopic.Count;i++)
		{
			if(m_listcubetopiccount[m_currentTest] > 5)
			{
				if(m_obj.name.Length == 3)
				{
					GameObject obj = Instantiate(m_bomb, m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.position, Quaternion.identity);
					m_listbomb.Add(obj);
				}
				else if(m_obj.name.Length == 4)
				{
					if(m_obj.name.Substring(1,2) == "10")
					{
						GameObject obj = Instantiate(m_bomb, m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.position, Quaternion.identity);
						m_listbomb.Add(obj);
					}
					else if(m_obj.name.Substring(1,2) != "10")
					{
						GameObject obj = Instantiate(m_bomb, m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.position, Quaternion.identity);
						m_listbomb.Add(obj);
					}
				}
			}
			else if(m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
			{
				if(m_obj.name.Length == 3)
				{
					GameObject obj = Instantiate(m_bomb, m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.position, Quaternion.identity);
					m_listbomb.Add(obj);
				}
				else if(m_obj.name.Length == 4)
				{
					if(m_obj.name.Substring(1,2) == "10")
					{
						GameObject obj = Instantiate(m_bomb, m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.position, Quaternion.identity);
						m_listbomb.Add(obj);
					}
					else if(m_obj.name.Substring(1,2) != "10")
					{
						GameObject obj = Instantiate(m_bomb, m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*2) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.position, Quaternion.identity);
						m_listbomb.Add(obj);
					}
				}
			}
			else if(m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
			{
				if(m_obj.name.Length == 3)
				{
					GameObject obj = Instantiate(m_bomb, m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,1))-1)].transform.position, Quaternion.identity);
					m_listbomb.Add(obj);
				}
				else if(m_obj.name.Length == 4)
				{
					if(m_obj.name.Substring(1,2) == "10")
					{
						GameObject obj = Instantiate(m_bomb, m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(3,1))-1)].transform.position, Quaternion.identity);
						m_listbomb.Add(obj);
					}
					else if(m_obj.name.Substring(1,2) != "10")
					{
						GameObject obj = Instantiate(m_bomb, m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1+i*3) *10 + (int.Parse(m_obj.name.Substring(2,2))-1)].transform.position, Quaternion.identity);
						m_listbomb.Add(obj);
					}
				}
			}
		}
		// Every topic cube swaps child 0 for child 2, the same change that levels 0 and 1 make on
		// failure.
		for(int i = 0; i < m_listtCubeTopic.Count;i++)
		{
			m_listtCubeTopic[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_listtCubeTopic[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
		}

		yield return new WaitForSeconds(0.2f);

		for(int i = 0; i < m_listbomb.Count; i++)
		{
			m_listbomb[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_listbomb[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			m_listbomb[i].transform.GetChild(1).transform.localScale = new Vector2(0,0);
			iTween.ScaleTo(m_listbomb[i].transform.GetChild(1).gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
		}
		
		// Drops the topics from last to first, stacking them upward from y -5.1 so that the last
		// topic lands lowest. Long runs keep their half-height spacing and half-cell offset.
		for(int i = m_listtCubeTopic.Count-1;i > -1; i--)
		{
			if(m_listcubetopiccount[m_currentTest] > 5)
			{
				iTween.MoveTo(m_listtCubeTopic[i],iTween.Hash("y",-5.1f+m_cubelengthY*(m_listtCubeTopic.Count-1-i)*0.5f+m_cubelengthY*0.5f,"speed",4f,"easetype",iTween.EaseType.easeInOutExpo));
			}
			else
			{
				iTween.MoveTo(m_listtCubeTopic[i],iTween.Hash("y",-5.1f+m_cubelengthY*(m_listtCubeTopic.Count-1-i),"speed",4f,"easetype",iTween.EaseType.easeInOutExpo));
			}
		}

		yield return new WaitForSeconds(0.55f);
		Failing();
	}
	// PASS
	private void PassTrouble()
	{
		// Marks the test as passed and reports it through Finish. m_duringAnimation stays set, so
		// the board takes no input until NewTest.
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish();
	}
	// FAIL
	private void Failing()
	{
		// Moves the middle beacon to x 3.43, then reports the failure through Finish;
		// m_duringAnimation stays set until NewTest.
		p_beaconMiddle.transform.position = new Vector2(3.43f, 0.0f);
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		Finish();
	}
	// 初始化中文字体
	private void InitAllfont()
	{
		// Font and material are set together, because a TextMesh draws with its MeshRenderer's
		// material, which must come from the same font.
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	// 当前Trouble
	protected override void NewTest()
	{
		// Destroys every spawned object, both the tracked lists and the single templates and frame
		// pieces, so BuildSectionUI can recreate them for the current m_currentTest. The question
		// lists are kept, so the numbers stay the same.
		DesstroyList (m_listCubeMatrix);
		DesstroyList (m_listCube);
		DesstroyList (m_listtCubeTopic);
		DesstroyList (m_listCubeTopic2);
		DesstroyList (m_listCubeText);
		DesstroyList (m_listFlag);
		DesstroyList (m_listbomb);
		Destroy (m_bj);
		Destroy (m_cube_border);
		Destroy (m_table);
		Destroy (m_closebuilt);
		Destroy (m_cube);
		Destroy (m_bomb);
		Destroy (m_empty);
		Destroy (m_text);
		Destroy (m_flag);
		// These resets are needed because PassTrouble and Failing leave m_duringAnimation set and
		// ExtracePass may have cleared m_pass.
		m_duringAnimation = false;
		m_pass = true;
		// With m_enter true, a tablet release on a cell commits even if no press has been seen
		// since the rebuild.
		m_enter = true;
		
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}
	/// <summary>
	/// Destroys every object in list and empties it. Unity destroys objects at the end of the
	/// frame, but the list is cleared at once so it can be refilled in the same frame.
	/// </summary>
	private void DesstroyList(List<GameObject> list)
	{
		for(int i = 0; i < list.Count;i++)
		{
			Destroy (list[i]);
		}
		list.Clear();
	}
	/// <summary>
	/// Forwards to the base implementation; Finish calls it on failure.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	private void StartAnimation()
	{
	}
	// 结束之后的逻辑判断
	private void Finish()
	{
		// On success, advances m_currentTest and reports progress as tests passed over m_maxTest;
		// on failure, the index stays, so a redo replays the same question.
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Float division is needed for a fraction; for example, 3 passed tests out of 7 give
			// about 0.43.
			float percentComplete = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentComplete);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	/// <summary>
	/// Waits one second, then calls the base OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
}
