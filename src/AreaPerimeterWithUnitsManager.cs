/*
 * Runs an area and perimeter exercise on a 7 by 12 grid of unit squares. Picking a cell selects
 * the rectangle from the top-left corner to that cell, and animations measure it and build an
 * equation whose result is checked against the question. InitGameVariables generates all question
 * numbers up front into parallel lists read at m_currentTest, and BuildSectionUI clones off-screen
 * template objects to lay out the targets, the grid and a one-metre legend. MouseActions routes
 * hover and click events, with a confirm button on tablets, into MouseEnter, MouseDown and the
 * MoveCube and MoveWire coroutines. m_duringAnimation locks input from a click until NewTest or a
 * mid-question reset, and PassTrouble, Failing and Finish record the result and advance the
 * progress bar.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;


/// <summary>
/// Supplies the SectionManager overrides LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest, and uses the base's p_ fields for the asset bundle, player, beacon,
/// redo and confirm buttons and status bar.
/// </summary>
public class AreaPerimeterWithUnitsManager : SectionManager
{
	//UI装饰
	GameObject m_bj;	//背景
	//第一关
	GameObject m_cube;	//绿色的方块 用于拖动的
	GameObject m_bluebd;	//蓝色的墙
	//第二关
	GameObject m_pole;
	//动态创建的
	GameObject m_text;	//用于输出显示的字
	GameObject m_wire;	//用于在拖动时候的横线
	GameObject m_number;
	GameObject m_bd;	//做变的
	GameObject m_meter;	//单位

	float m_wirew;	//横线的size
	float m_cubeW;	//长方形的长
	float m_cubeH;	//长方形的高

	/// <summary>
	/// Counts committed clicks within one question and is reset to 0 by NewTest; 1 makes the
	/// animations target the first column of labels, 2 the second.
	/// </summary>
	int m_click;
	/// <summary>
	/// Area k * h of the last MoveCube selection; m_wireDown below holds the perimeter (k + h) * 2
	/// of the last MoveWire selection; NewTest resets both to 0.
	/// </summary>
	int m_cubeDown;
	int m_wireDown;

	/// <summary>
	/// Filled row by row by InitTopicCube, so the cell in row r and column c sits at index r * 12 +
	/// c, which MouseEnter, MouseDown and MoveCube rely on.
	/// </summary>
	List<GameObject> m_listTopicCube = new List<GameObject>();//动态生成的可以移动的方块
	List<GameObject> m_listTopicWire = new List<GameObject>();//动态生成的可以移动的横线
	/// <summary>
	/// Cells cloned by InitCube.
	/// </summary>
	List<GameObject> m_listCubeY = new List<GameObject>();
	/// <summary>
	/// Labels in the order InitWord adds them: even indices are captions, odd indices are values,
	/// with 1 the first area, 3 the first perimeter, 5 the second area and 7 the second perimeter.
	/// </summary>
	List<GameObject> m_listText = new List<GameObject>();
	/// <summary>
	/// Wires cloned by InitWire; each InitWire call destroys the previous set first.
	/// </summary>
	List<GameObject> m_listWire = new List<GameObject>();
	/// <summary>
	/// Poles from InitPole; index 0 is the one-metre legend placed by BuildSectionUI.
	/// </summary>
	List<GameObject> m_listPole = new List<GameObject>();
	/// <summary>
	/// Equation pieces built by MoveCube and MoveWire, kept so they can be destroyed together.
	/// </summary>
	List<GameObject> m_listText1 = new List<GameObject>();

	 
	/// <summary>
	/// On a tablet it is set for any sender other than the confirm button, on desktop only on an
	/// "enter" over a grid cell.
	/// </summary>
	GameObject m_obj;//选中的方块 
	/// <summary>
	/// The cell a confirm press or click commits; its name decides the rectangle's size.
	/// </summary>
	GameObject m_obj2;//拖动放下以后的这个对象

	/// <summary>
	/// Index into m_listcubeA, m_listcubeP1 and m_listcubeP2; Finish advances it only on a correct
	/// answer.
	/// </summary>
	int m_currentTest;
	bool m_currentTestIsCorrect;// check if we pass the current trouble


	// during animation, disable all the clicks
	bool m_duringAnimation = false;

	/// <summary>
	/// Areas, one per generated row, paired index for index with m_listcubeP1 and m_listcubeP2.
	/// </summary>
	List<int> m_listcubeA = new List<int>();//每一列数目
	/// <summary>
	/// Perimeter 2 × (X + Y) of the drawn sizes for each row.
	/// </summary>
	List<int> m_listcubeP1 = new List<int>();//每一行数目
	/// <summary>
	/// Perimeter of the other factor pair with the same area; only filled when m_currentLevel is
	/// above 0.
	/// </summary>
	List<int> m_listcubeP2 = new List<int>();//每一行数目
	/// <summary>
	/// Correct answers needed to fill the progress bar, and the number of InitCubeCount calls made
	/// up front.
	/// </summary>
	int m_maxTest = 7;//要完成的关卡

	/// <summary>
	/// Level 0 checks the area in MoveCube and then the perimeter in MoveWire for one rectangle;
	/// level 1 runs only MoveWire, checking the first and then the second perimeter over two
	/// clicks; level 2 runs MoveCube then MoveWire on each of two clicks.
	/// </summary>
	int m_currentLevel;	//0代表第一关；1代表第二关；2代表第三关

	//预制
	GameObject m_bjPrefabs;
	/// <summary>
	/// Prefabs from LoadAssetBundle; BuildSectionUI clones them into the off-screen templates
	/// above, and InitAllfont edits m_textPrefabs in place.
	/// </summary>
	GameObject m_cubePrefabs;
	GameObject m_bluebdPrefabs;
	GameObject m_polePrefabs;
	GameObject m_textPrefabs;
	GameObject m_wirePrefabs;
	GameObject m_numberPrefabs;
	GameObject m_bdPrefabs;
	GameObject m_meterPrefabs;

	//在外面定义的
	int m_cubeCountX;
	/// <summary>
	/// The previous draws start at 0 and carry across calls, so consecutive InitCubeCount draws
	/// never repeat a width or a height.
	/// </summary>
	int m_previousCubeCountX;
	int m_cubeCountY;
	int m_previousCubeCountY;
	/// <summary>
	/// The drawn area X × Y, which the divisor search in InitCubeCount splits into other factor
	/// pairs.
	/// </summary>
	int m_cubeCount;

	/// <summary>
	/// Line end points, paired by index with m_listvecStart; MoveCube and MoveWire fill both and
	/// clear them after drawing.
	/// </summary>
	List<Vector2> m_listvecStop = new List<Vector2>();
	/// <summary>
	/// Line start points on the edges of the selected cells or wires.
	/// </summary>
	List<Vector2> m_listvecStart = new List<Vector2>();

	/// <summary>
	/// Lines currently on screen; drawBundleLines replaces them and the coroutines destroy them
	/// once their labels are placed.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	List<VectorLine> ListParatline = new List<VectorLine>();
	/// <summary>
	/// Two-slot buffer that drawBundleLines overwrites for each line it creates.
	/// </summary>
	Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
	private VectorLine line;
	/// <summary>
	/// True once the VectorCanvas has been configured; callers clear it before drawBundleLines so
	/// the setup is applied again.
	/// </summary>
	bool draw;


	/// <summary>
	/// The order matters: the prefabs must be loaded before InitAllfont edits the text prefab, and
	/// the question lists must exist before BuildSectionUI reads index m_currentTest.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		// Set after InitGameVariables and before BuildSectionUI, so the first screen shows row 0
		// of the generated lists.
		m_currentTest=0;
		InitAllfont();
		BuildSectionUI();
	}


	void Update()
	{

	}


	/// 获取地图
	protected override void LoadAssetBundle()
	{
		// Each name must exist in p_assetBundle; BuildSectionUI clones every one of these fields.
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject> ("BG_section1_bj");
		m_cubePrefabs = p_assetBundle.LoadAsset<GameObject> ("section1_cube");
		m_bluebdPrefabs = p_assetBundle.LoadAsset<GameObject> ("section1_bluebd");
		m_polePrefabs = p_assetBundle.LoadAsset<GameObject> ("section1_pole");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject> ("section1_text");
		m_wirePrefabs = p_assetBundle.LoadAsset<GameObject> ("section1_wire");
		m_numberPrefabs = p_assetBundle.LoadAsset<GameObject> ("section1_number");
		m_bdPrefabs = p_assetBundle.LoadAsset<GameObject> ("section1_bd");
		m_meterPrefabs = p_assetBundle.LoadAsset<GameObject> ("section1_meter");
	}

	/// <summary>
	/// Init game variables
	/// 游戏初始化是用的
	/// </summary>
	protected override void InitGameVariables()
	{
		// The level is read first because InitCubeCount picks its ranges and fills P2 based on it.
		m_currentLevel = GameController.Instance.currentLevel;
		// Generation happens once per scene; NewTest rebuilds the screen but reuses these lists,
		// so a redo shows the same numbers.
		for (int i = 0; i < m_maxTest; i++) 
		{
			InitCubeCount ();
		}
	}
	//初始化cube个数
	private void InitCubeCount()
	{
		// Levels above 0 need an area with two different rectangles, so sizes are drawn until such
		// a second split exists.
		if (m_currentLevel > 0) {
			int k = 0;//防止数字出来后没有1和负数
			// m_previousCubeCountX and m_previousCubeCountY keep the previous draw, so two questions in a row never reuse the same
			// a or the same b.
			do {
				do {
					// Random.Range with int bounds excludes the maximum, so both sizes fall in 2
					// to 9.
					m_cubeCountX = UnityEngine.Random.Range (2, 10);
				} while (m_cubeCountX == m_previousCubeCountX);
				m_previousCubeCountX = m_cubeCountX;
				do {
					m_cubeCountY = UnityEngine.Random.Range (2, 10);
				} while (m_cubeCountY == m_previousCubeCountY);
				m_previousCubeCountY = m_cubeCountY;
				m_cubeCount = m_cubeCountX * m_cubeCountY;//唯一的数
				// Areas of 9 or less skip the search and force a redraw; so does 2 × 5 = 10, whose
				// only split d = 2 gives 10 / 2 = Y and is rejected.
				if (m_cubeCount > 9) {
					// Keeps a divisor d when d × (count / d) is a different rectangle with both
					// sides under 10 and a different perimeter; every passing d appends a row.
					// Example: X 3, Y 4 gives 12; d = 2 pairs with 6, sums 8 against 7, so the row
					// is A 12, P1 14, P2 16; d = 3 fails because 12 / 3 equals Y, and d = 4 fails
					// because 4 + 3 equals 3 + 4.
					for (int d = 2; d < m_cubeCount / 2; d++) {
						if (m_cubeCount % d == 0 && m_cubeCount / d != m_cubeCountY && d != m_cubeCountX && d < 10 && m_cubeCount / d < 10 && m_cubeCountX + m_cubeCountY != m_cubeCount / d + d) {
							// Any value other than 50 keeps the outer loop drawing; only a passing
							// divisor ends it.
							k = 50;
							m_listcubeA.Add (m_cubeCount);
							m_listcubeP1.Add ((m_cubeCountX + m_cubeCountY) * 2);
							m_listcubeP2.Add ((d + m_cubeCount / d) * 2);
						}
					}
				}
			} while(k != 50);
		} else {
			// Level 0 needs no second rectangle: X falls in 1 to 6 and Y in 2 to 11, both within
			// the 7 by 12 grid. Example: 3 and 5 give A 15 and P1 16.
			do {
				m_cubeCountX = UnityEngine.Random.Range (1, 7);
			} while (m_cubeCountX == m_previousCubeCountX);
			m_previousCubeCountX = m_cubeCountX;
			do {
				m_cubeCountY = UnityEngine.Random.Range (2, 12);
			} while (m_cubeCountY == m_previousCubeCountY);
			m_previousCubeCountY = m_cubeCountY;
			m_cubeCount = m_cubeCountX * m_cubeCountY;//唯一的数
			m_listcubeA.Add (m_cubeCount);
			m_listcubeP1.Add ((m_cubeCountX + m_cubeCountY) * 2);
		}
	}

	//初始化绿色的cube用于拖动的
	private void InitCube(int a, int b)
	{
		// Clones a × b cells with every child sprite hidden, laid out 15 per row from the top
		// left, then builds wires for one split of the area.
		int c = a * b;
		for (int i = 0; i < a * b; i++) 
		{
			GameObject m_cube1 = Instantiate (m_cube);
			m_cube1.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			m_cube1.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
			m_cube1.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
			// Levels 0 and 2 use the same grid layout; level 1 leaves the clones where the
			// template sits.
			switch (m_currentLevel) 
			{
			case 0:
				m_cube1.transform.position = new Vector2 (-4.96f + m_cubeW * (i % 15), 4.66f - m_cubeH * (i / 15));
				break;
			case 2:
				m_cube1.transform.position = new Vector2 (-4.96f + m_cubeW * (i % 15), 4.66f - m_cubeH * (i / 15));
				break;
			}
			m_listCubeY.Add (m_cube1);
		}
		// InitWire clears the previous wires, so only the last call's set remains: below 20 the
		// split with the largest of 1, 2 or 3 rows that divides c wins, and c = 12 ends with
		// InitWire(3, 4) and 14 wires; from 20 up it is always 4 rows.
		if (c <20) {
			if (c % 1 == 0) {
				InitWire (1, c);
			}
			if (c % 2 == 0) {
				InitWire (2, c / 2);
			}
			if (c % 3 == 0) {
				InitWire (3, c / 3);
			}
		} else {
			InitWire(4,c / 4);
		}
	}

	//初始化可以拖出来的横线
	private void InitWire(int a, int b)
	{
		// Earlier wires are destroyed first, so consecutive calls replace rather than add.
		DesstroyList (m_listWire);
		int c = a * b;//长方形的面积
		// One wire per unit of perimeter: (a + b) × 2, for example 14 wires for 3 by 4.
		for (int i = 0; i < (a + b) * 2; i++) 
		{
			GameObject m_wire1 = Instantiate (m_wire);
			m_wire1.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
			m_wire1.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			m_listWire.Add (m_wire1);
		}
		for (int i = 0; i < m_listWire.Count; i++) 
		{
			// Wires are laid out 15 per row, 0.3 apart vertically, at a height that depends on the
			// level; level 0 leaves them at the template position.
			if (m_currentLevel == 1) {
				m_listWire [i].transform.position = new Vector2 (-4.96f - m_cubeW / 2 + m_cubeW * (i % 15), 3.8f - 0.3f * (i / 15));
			} else if (m_currentLevel == 2) {
				m_listWire [i].transform.position = new Vector2 (-4.96f - m_cubeW / 2 + m_cubeW * (i % 15), 1.66f - 0.3f * (i / 15));
			}
		}
	}

	//初始化动态生成的wire、蓝色的壁和用于移动的cube的位置
	private void WirePosition(int a, int b)
	{
		// Puts the hidden blue board's top-left corner on the top-left corner of grid cell 0 and
		// scales it b wide and a high, so its bounds frame the selected rectangle.
		m_bluebd.transform.position = new Vector2 (m_listTopicCube[0].transform.position.x - m_cubeW / 2, m_listTopicCube[0].transform.position.y + m_cubeH / 2);
		m_bluebd.transform.localScale = new Vector2 (b, a);
		m_bluebd.GetComponent<SpriteRenderer> ().enabled = false;
		// The list is split into four runs going round the board: a wires down the left side, b
		// along the bottom, a up the right side and b back along the top, each rotated to face
		// outward. With a = 2 and b = 3, indices 0–1 are left, 2–4 bottom, 5–6 right and 7–9 top.
		// The list must hold exactly these 2(a + b) wires.
		for (int i = 0; i < m_listTopicWire.Count; i++) 
		{
			if(i < m_listTopicWire.Count / 2)
			{
				if(i < a)
				{
					m_listTopicWire[i].transform.position = new Vector2 (m_bluebd.transform.position.x - 0.3f, m_bluebd.transform.position.y - m_cubeH * i);
					m_listTopicWire [i].transform.rotation = Quaternion.Euler (0, 0, -90);
				}else
				{
					m_listTopicWire[i].transform.position = new Vector2(m_bluebd.transform.position.x + ((i - a) * m_cubeW), m_bluebd.transform.position.y - m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y - 0.3f);
					m_listTopicWire [i].transform.rotation = Quaternion.Euler (0, 0, 0);
				}
			}
			else if(i < a + m_listTopicWire.Count / 2)
			{
				m_listTopicWire[i].transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x + 0.3f, m_bluebd.transform.position.y - m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y + (m_cubeH * (i - m_listTopicWire.Count / 2)));
				m_listTopicWire [i].transform.rotation = Quaternion.Euler (0, 0, 90);
			}else
			{
				m_listTopicWire[i].transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x - (i - m_listTopicWire.Count / 2 - a) * m_cubeW, m_bluebd.transform.position.y + 0.3f);
				m_listTopicWire [i].transform.rotation = Quaternion.Euler (0, 0, 180);
			}
			// Every wire starts at zero scale so MoveWire can grow it into view.
			m_listTopicWire [i].transform.localScale = new Vector2 (0, 0);
		}
	}

	//初始化能拖动的cube
	private void  InitTopicCube(Vector2 vec)
	{
		// Builds 84 clickable cells, 7 rows by 12 columns, from vec downward and rightward, each
		// showing only its middle child sprite.
		for (int i = 0; i < 7; i++) //7行
		{			
			for (int j = 0; j < 12; j++) //12列
			{
				GameObject m_TopicCube = Instantiate (m_cube);
				m_TopicCube.GetComponent<BoxCollider2D> ().enabled = true;
				m_TopicCube.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				m_TopicCube.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
				m_TopicCube.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
				// The name encodes the position: row 3, column 10 gives "CC310". The "CC" prefix
				// marks grid cells for the mouse handlers, and since rows stay below 10 the row is
				// always the single character after it.
				m_TopicCube.name = "CC" + i + "" + j + "";
				// Depends on m_cubeW and m_cubeH being measured already, which BuildSectionUI does
				// before calling this.
				m_TopicCube.transform.position = new Vector2 (vec.x + m_cubeW * j, vec.y - m_cubeH * i);				
				m_listTopicCube.Add (m_TopicCube);
			}
		}		
	}

	//生成所需的两根横线动态生成
	private void InitTopicWire(int a, int b)
	{
		// Creates one perimeter wire per unit edge of an a by b rectangle, showing the child
		// sprite InitWire hides, and positions them with WirePosition, which expects
		// m_listTopicWire to be empty beforehand.
		for (int i = 0; i < (a + b) * 2; i++) 
		{
			GameObject m_TopicWire = Instantiate (m_wire);
			m_TopicWire.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
			m_TopicWire.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
			m_listTopicWire.Add (m_TopicWire);
		}
		WirePosition (a, b);
	}

	//第二关需要的杆
	private void InitPole(float a)
	{
		// The bar child is stretched to length a and the label child is moved right by the bar's
		// width so it sits at the bar's end.
		GameObject m_pole1 = Instantiate (m_pole);
		m_pole1.transform.GetChild (1).transform.localScale = new Vector2 (a, 1);//杆的长
		m_pole1.transform.GetChild (2).transform.position = new Vector2 (m_pole1.transform.GetChild (2).transform.position.x + m_pole1.transform.GetChild (1).GetComponent<SpriteRenderer>().bounds.size.x, m_pole1.transform.GetChild (2).transform.position.y);//杆上面的字的位置
		m_listPole.Add (m_pole1);//把杆加入到list
	}

	/// <summary>
	/// Build game section UI
	/// 各小节游戏UI不同的放在这边
	/// </summary>
	protected override void BuildSectionUI()
	{
		//UI
		p_beaconMiddle.transform.localScale=new Vector2(0.1f,12);
		p_player.transform.position=new Vector2(-9,-4.3f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder=20;
		//init section UI gameobject here
		m_bj = Instantiate (m_bjPrefabs,new Vector2(100f,100f),Quaternion.identity);
		//创建的GameObject也要Bg.GetComponent... 因为ui动画问题 之前的思路不错 就是Background的Sprite要替换到 上面创建的方法中 而不是替换上面方法中的有个隐性引用。。。地图Background的sprite会直接删掉UI画的Sprite...	
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_bj.GetComponent<SpriteRenderer>().sprite;

		// Templates are cloned far off-screen at (100, 100) and only serve as sources for
		// Instantiate; m_cube is later moved on screen as a legend.
		m_cube = Instantiate (m_cubePrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_bluebd = Instantiate (m_bluebdPrefabs, new Vector2(100f,100f), Quaternion.identity);

		m_pole = Instantiate (m_polePrefabs, new Vector2(100f,100f), Quaternion.identity);

		m_text = Instantiate (m_textPrefabs, new Vector2(100f,100f), Quaternion.identity);
		m_wire = Instantiate (m_wirePrefabs, new Vector2(100f,100f), Quaternion.identity);
		m_number = Instantiate (m_numberPrefabs, new Vector2(100f,100f), Quaternion.identity);
		m_meter = Instantiate (m_meterPrefabs, new Vector2(100f,100f), Quaternion.identity);
		m_bd = Instantiate (m_bdPrefabs, new Vector2 (0, 0), Quaternion.identity);
		// The three children are placed at fixed world heights -1.4, -5.5 and 3.18 while the
		// parent stays at the origin.
		m_bd.transform.GetChild (0).transform.position = new Vector2 (0, -1.4f);
		m_bd.transform.GetChild (1).transform.position = new Vector2 (0, -5.5f);
		m_bd.transform.GetChild (2).transform.position = new Vector2 (0, 3.18f);
		// Grid spacing comes from the cube's first child sprite, so InitTopicCube and every
		// position built from m_cubeW or m_cubeH follow the sprite's size.
		m_cubeW = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
		m_cubeH = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y;
		m_wirew = m_wire.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.y / 2;
		// Level 0 adds four labels, so only indices 0 to 3 exist; other levels add eight, with the
		// second column holding the same area and the second perimeter.
		if (m_currentLevel == 0) 	//第一关
		{
			InitWord ("面积=", new Vector2 (-1.71f, 4.95f));
			InitWord (m_listcubeA [m_currentTest] + "", new Vector2 (-0.24f, 4.95f));
			InitWord ("周长=", new Vector2 (-1.71f, 4.14f));
			InitWord (m_listcubeP1 [m_currentTest] + "", new Vector2 (-0.24f, 4.14f));
		} else 		//第二关
		{
			InitWord ("面积=", new Vector2 (-5.27f, 4.95f));
			InitWord (m_listcubeA [m_currentTest] + "", new Vector2 (-3.79f, 4.95f));
			InitWord ("周长=", new Vector2 (-5.27f, 4.14f));
			InitWord (m_listcubeP1 [m_currentTest] + "", new Vector2 (-3.79f, 4.14f));
			InitWord ("面积=", new Vector2 (1.75f, 4.95f));
			InitWord (m_listcubeA [m_currentTest] + "", new Vector2 (3.21f, 4.95f));
			InitWord ("周长=", new Vector2 (1.75f, 4.14f));
			InitWord (m_listcubeP2 [m_currentTest] + "", new Vector2 (3.21f, 4.14f));
		}
		//单位
		for (int i = 1; i < m_listText.Count; i += 2) 
		{
			// The loop visits odd indices only, the value labels, and attaches a greyed unit to
			// each.
			GameObject m_metre = Instantiate (m_meter);
			// A one-character value puts its unit 0.16 closer than a two-character one; other
			// lengths leave the unit at the template position.
			if (m_listText [i].GetComponent<TextMesh> ().text.Length == 1) {
				m_metre.transform.position = new Vector2 (m_listText [i].transform.position.x + 0.62f - 0.16f, m_listText [i].transform.position.y - 0.16f);
			} else if (m_listText [i].GetComponent<TextMesh> ().text.Length == 2) {
				m_metre.transform.position = new Vector2 (m_listText [i].transform.position.x + 0.62f, m_listText [i].transform.position.y - 0.16f);
			}
			m_metre.GetComponent<TextMesh> ().color = new Color32(147,147,147,255);
			m_metre.transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32(147,147,147,255);
			m_metre.transform.parent = m_listText [i].transform;
			m_listText [i].GetComponent<TextMesh> ().color = new Color32(147,147,147,255);
			// For odd i, (i + 1) % 2 is always 0, so the test reduces to (i + 1) % 4 != 0: i = 1
			// and i = 5, the areas, get the superscript "2", while i = 3 and i = 7 do not.
			if ((i + 1) % 2 == 0 && (i + 1) % 4 != 0) 
			{
				m_listText [i].transform.GetChild (0).GetChild (0).GetComponent<TextMesh> ().text = "2";
			}
		}
		//初始化12*7的cube
		InitTopicCube(new Vector2(-4.86f,1.25f));
		//第二关的东西程序写
		m_cube.transform.position = new Vector2 (7.32f, 1.79f);
		// After the grid is cloned, the template cube itself is shown beside the pole as a
		// one-square legend.
		m_cube.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
		m_cube.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;//高亮的绿色板
		// InitPole(1) gives a bar one unit long, and the "m" label is parented to it.
		InitPole (1);
		m_listPole[0].transform.position = new Vector2(6.93f, 1.16f);
		GameObject m_text2 = Instantiate (m_text);
		m_text2.GetComponent<TextMesh> ().text = "m";
		m_text2.transform.position = new Vector2 (7.35f, 1.22f);
		m_text2.transform.parent = m_listPole [0].transform;
	}

	//初始化创建的文本
	private void InitWord(string str, Vector2 vec)
	{
		// The order of calls fixes each label's index in m_listText, which the animations use to
		// find their targets.
		GameObject m_text1 = Instantiate (m_text);
		m_text1.GetComponent<TextMesh> ().text = str;
		m_text1.transform.position = vec;
		m_listText.Add (m_text1);
	}
		
	//当cube拖动的时候显示长和宽的文本 用不上了
	private void Inittext()
	{
		// Shows the board's localScale.x below its bottom edge and localScale.y beside its right
		// edge; the labels are not added to any list.
		GameObject m_textA = Instantiate (m_text);
		m_textA.GetComponent<TextMesh> ().text = m_bluebd.transform.localScale.x + "";
		m_textA.transform.position = new Vector2 (m_bluebd.transform.position.x + (m_bluebd.GetComponent<SpriteRenderer> ().bounds.size.x) / 2, m_bluebd.transform.position.y - m_bluebd.GetComponent<SpriteRenderer> ().bounds.size.y - 0.5f);
		GameObject m_textP = Instantiate (m_text);
		m_textP.GetComponent<TextMesh> ().text = m_bluebd.transform.localScale.y + "";
		m_textP.transform.position = new Vector2 (m_bluebd.transform.position.x + m_bluebd.GetComponent<SpriteRenderer> ().bounds.size.x + 0.8f, m_bluebd.transform.position.y - m_bluebd.GetComponent<SpriteRenderer> ().bounds.size.y / 2 + 0.3f);
	}
		
	/// 重做当前题目
	private void RedoCurrentTest()
	{
		// NewTest rebuilds the screen without touching m_currentTest, so the same question comes
		// back.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Mouse Actions for IOS interface
	/// IOS ipad action in this area
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="eventString">Event string.</param>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		// Tablets give no exit events and need a confirmation: an "enter" on a cell previews it,
		// and a "down" on the confirm button commits the last previewed cell in m_obj2.
		if (sender != p_iOSConfirmButton)//鼠标对象不等iOS的确认键
		{
			m_obj = sender;
		}
		// Substring(0, 2) throws for names shorter than two characters, so every sender that
		// reaches here must have at least two.
		string str = sender.name.Substring (0, 2);
		if (sender != p_iOSConfirmButton) //判断对象不等于ios的确认键
		{
			if (str == "CC") //进入  离开的时候没有这个动作，所有用移开的方块失去点亮状态
			{
				if (eventString == "enter") //进入
				{
					// MouseExit runs before MouseEnter so the previous preview is cleared before
					// the new one is lit.
					ChangeiOSConfirmButton (true);
					MouseExit ();
					m_obj = sender;
					MouseEnter (m_obj);
					m_obj2 = m_obj;
				}
			}
		} else //当对象等于ios的确认键
		{
			// m_obj2 must have been set by an earlier "enter" on a cell before the confirm button
			// is pressed.
			str = m_obj2.name.Substring (0, 2);
			if (str == "CC") 
			{
				if (eventString == "down") //按下
				{
					// Input is locked before the coroutines start so no further presses reach them
					// mid-animation.
					m_duringAnimation = true; 
					ChangeiOSConfirmButton (false);
					m_click++;
					MouseDown (m_obj2);
					if (m_currentLevel == 0) 
					{
						StartCoroutine (MoveCube (m_obj2));
					}
					if (m_currentLevel == 1) 
					{
						StartCoroutine (MoveWire (m_obj2));
					}
					if (m_currentLevel == 2) 
					{
						StartCoroutine (MoveCube (m_obj2));
					}
				}
			}
		}
	}

	//大体的动作都查不多，都是鼠标点击和移开之类的事件
	protected override void MouseActions(GameObject sender, string eventString) 
	{
		// Every event is dropped while locked, including redo, so a running animation always
		// finishes.
		if (m_duringAnimation) 
		{
			return; // during animation, block everything
		}
		base.MouseActions(sender, eventString);

		// if player is performing action says
		if (p_blocked) 
		{
			return;
		}

		// check for redo action
		if (sender == p_redo && eventString == "down" && !m_duringAnimation) 
		{
			// Redo rebuilds the current question and hides the tablet confirm button.
			RedoCurrentTest();
			ChangeiOSConfirmButton (false);
		} 

		// check for the sender from the status bar
		if (sender.transform.parent == p_statusBar.transform)//条件判断语句 判断鼠标事件是否是动画进度条
		{
			return;
		}
		// Tablets take their own path and never reach the desktop handling below.
		if (ResourceManager.Instance.isTablet) // handle ios action，判断是不是iOS
		{
			iOSMouseActions (sender, eventString);
			return;
		}
		// Same two-character name rule as the tablet path.
		string str = sender.name.Substring (0, 2);
		//电脑操作系统
		if (str == "CC") //进入  离开的时候没有这个动作，所有用移开的方块失去点亮状态
		{
			if (eventString == "enter") //进入
			{
				// Desktop hover only adds highlighting; the "exit" branch below removes it.
				m_obj = sender;
				MouseEnter (m_obj);
				m_obj2 = m_obj;
			} 
			if (eventString == "down") //按下
			{
				// The click counter decides which label pair the animations target, so it is
				// raised before the coroutines start.
				m_click++;
				m_duringAnimation = true; //按下的时候会有动画效果产生
				m_obj2 = sender;
				MouseDown (m_obj2);
				if (m_currentLevel == 0) 
				{
					StartCoroutine (MoveCube (m_obj2));
				}
				if (m_currentLevel == 1) 
				{
					StartCoroutine (MoveWire (m_obj2));
				}
				if (m_currentLevel == 2) 
				{
					StartCoroutine (MoveCube (m_obj2));
				}
			}
			// MouseExit only resets cells whose colliders are still enabled, so after a click it
			// leaves the committed shape alone.
			if(eventString == "exit")
			{
				MouseExit();
			}
		}
	}

	//鼠标进入事件对这些方块进行点亮效果显示
	private void MouseEnter(GameObject gameobj)
	{
		// The row digit and column number in the name, plus one, give the rectangle's size:
		// "CC310" gives k = 4 rows and h = 11 columns, lighting cells i * 12 + j up to index 46.
		int k = int.Parse (gameobj.name.Substring (2, 1)) + 1;
		int h = int.Parse (gameobj.name.Substring (3, gameobj.name.Length - 3)) + 1;
		for (int i = 0; i < k; i++) 
		{
			for (int j = 0; j < h; j++) 
			{
				m_listTopicCube [i * 12 + j].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				m_listTopicCube [i * 12 + j].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
				m_listTopicCube [i * 12 + j].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
			} 
		} 
	}

	//鼠标按下时候的事件
	private void MouseDown(GameObject gameobj)
	{
		// Shows the first child sprite across the selected k by h block.
		int k = int.Parse (gameobj.name.Substring (2, 1)) + 1;
		int h = int.Parse (gameobj.name.Substring (3, gameobj.name.Length - 3)) + 1;
		for (int i = 0; i < k; i++) 
		{
			for (int j = 0; j < h; j++) 
			{
				m_listTopicCube [i * 12 + j].transform.GetChild (0).GetComponent<SpriteRenderer>().enabled = true;
				m_listTopicCube [i * 12 + j].transform.GetChild (1).GetComponent<SpriteRenderer>().enabled = false;
				m_listTopicCube [i * 12 + j].transform.GetChild (2).GetComponent<SpriteRenderer>().enabled = false;
			} 
		} 
		// Then every cell's collider is disabled and its second and third sprites hidden, so only
		// the committed block stays visible and the grid stops producing hover events.
		for (int i = 0; i < m_listTopicCube.Count; i++) 
		{
			m_listTopicCube[i].GetComponent<BoxCollider2D>().enabled=false;	//碰撞开关 鼠标点上去 cube会影响， 造成需要创建的方块有阴影
			m_listTopicCube [i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
			m_listTopicCube [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
		}
	}
	//鼠标移开的事件
	private void MouseExit()
	{
		// Restores the default look of every cell that is still clickable.
		for (int i = 0; i < m_listTopicCube.Count; i++) 
		{
			if (m_listTopicCube[i].GetComponent<BoxCollider2D>().enabled) 
			{
				m_listTopicCube [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				m_listTopicCube [i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
				m_listTopicCube [i].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
			}
		}
	}

	//第一关移动事件的 动画
	IEnumerator MoveCube(GameObject gameobj)
	{
		// The same name parsing as MouseEnter gives k rows and h columns.
		int k = int.Parse (gameobj.name.Substring (2, 1)) + 1;//长
		int h = int.Parse (gameobj.name.Substring (3, gameobj.name.Length - 3)) + 1;//宽
		m_cubeDown = k * h;
		yield return new WaitForSeconds (0.1f);
		//设置坐标
		for (int i = 0; i < k; i++) 
		{
			// One start point per row at the right edge of that row's last selected cell, index 12
			// * i + h - 1; for k = 2 and h = 3 these are cells 2 and 14.
			m_listvecStart.Add (new Vector2 (m_listTopicCube [12 * i + h - 1].transform.position.x + m_cubeW / 2, m_listTopicCube [12 * i + h - 1].transform.position.y));
		}
		// Runs over the list's current length, k, adding k copies of one point one unit right of
		// the rows, midway between the first and last row, so the row lines converge like a
		// bracket.
		for (int j = 0; j < m_listvecStart.Count; j++) 
		{
			m_listvecStop.Add (new Vector2 (m_listvecStart[0].x + 1, (m_listvecStart[0].y + m_listvecStart[m_listvecStart.Count - 1].y) / 2));
		}
		for (int i = 0; i < h; i++) 
		{
			// One start point per column on the bottom edge of the last selected row, index 12 *
			// (k - 1) + i.
			m_listvecStart.Add (new Vector2 (m_listTopicCube [12 * (k - 1) + i].transform.position.x, m_listTopicCube [12 * (k - 1) + i].transform.position.y - m_cubeH / 2));
		}
		// The list now holds k + h starts, so this adds k + h copies of one point 0.5 below the
		// columns' midpoint. drawBundleLines pairs starts and stops by index, so rows join the
		// side point and columns the bottom point.
		for (int j = 0; j < m_listvecStart.Count; j++) 
		{
			m_listvecStop.Add (new Vector2 ((m_listvecStart[k].x + m_listvecStart[m_listvecStart.Count - 1].x) / 2, m_listvecStart[m_listvecStart.Count - 1].y - 0.5f));
		}

		yield return new WaitForSeconds (0.1f);
		//画线 调用方法画相应的线
		draw = false;
		// draw is cleared so drawBundleLines configures the vector canvas again.
		drawBundleLines();
		yield return new WaitForSeconds (0.2f);
		//生成相应的方块值在底部显示
		GameObject m_textL = Instantiate (m_text);
		m_textL.GetComponent<TextMesh> ().text = k + "";
		m_textL.transform.position = new Vector2 (m_listvecStop[0].x + 0.5f, m_listvecStop[0].y + 0.3f);
		GameObject m_meterL = Instantiate (m_meter);
		// Single-digit values put the unit 0.16 closer, matching the label layout in
		// BuildSectionUI.
		if (k < 10) 
		{
			m_meterL.transform.position = new Vector2 (m_textL.transform.position.x + 0.62f - 0.16f, m_textL.transform.position.y - 0.16f);
		} else 
		{
			m_meterL.transform.position = new Vector2 (m_textL.transform.position.x + 0.62f, m_textL.transform.position.y - 0.16f);
		}
		m_meterL.transform.parent = m_textL.transform;
		m_listText1.Add (m_textL);
		GameObject m_textR = Instantiate (m_text);
		m_textR.GetComponent<TextMesh> ().text = h + "";
		m_textR.transform.position = new Vector2 (m_listvecStop[m_listvecStop.Count - 1].x, m_listvecStop[m_listvecStop.Count - 1].y - 0.5f);
		GameObject m_meterR = Instantiate (m_meter);
		if (h < 10) 
		{
			m_meterR.transform.position = new Vector2 (m_textR.transform.position.x + 0.62f - 0.16f, m_textR.transform.position.y - 0.16f);
		} else 
		{
			m_meterR.transform.position = new Vector2 (m_textR.transform.position.x + 0.62f, m_textR.transform.position.y - 0.16f);
		}
		m_meterR.transform.parent = m_textR.transform;
		yield return new WaitForSeconds (0.3f);
		//将所有东西移动至方程式下方
		m_listvecStart.Clear ();
		m_listvecStop.Clear ();
		for (int i = 0; i < ListLines.Count; i++) 
		{
			VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();
		// Moves the two sizes onto the equation row at y = -5.15, at x = -3.25 and -1.08.
		iTween.MoveTo (m_textL, iTween.Hash ("x", -3.25f, "y", -5.15f, "time", 0.9f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (m_textR, iTween.Hash ("x", -1.08f, "y", -5.15f, "time", 0.7f, "easetype", iTween.EaseType.linear));
		//dm_textl*dm_textr = ?
		yield return new WaitForSeconds (0.95f);
		// The × sits at -2.165, midway between the two sizes at -3.25 and -1.08.
		GameObject m_word = Instantiate (m_text);
		m_word.GetComponent<TextMesh> ().text = "×";
		m_word.transform.position = new Vector2 (-2.165f, -5.15f);
		yield return new WaitForSeconds (0.1f);
		GameObject m_word1 = Instantiate (m_text);
		m_word1.GetComponent<TextMesh> ().text = "=";
		// The = sits at -0.035, midway between -1.08 and the product at 1.01.
		m_word1.transform.position = new Vector2 (-0.035000026f, -5.15f);
		GameObject m_textD = Instantiate (m_text);
		m_textD.GetComponent<TextMesh> ().text = (k * h) + "";
		m_textD.transform.position = new Vector2 (1.01f, -5.15f);
		GameObject m_metreD = Instantiate (m_meter);
		// The product's unit gets the superscript "2" because it is an area.
		m_metreD.transform.GetChild (0).GetComponent<TextMesh> ().text = "2";
		if (k * h < 10) 
		{
			m_metreD.transform.position = new Vector2 (m_textD.transform.position.x + 0.62f - 0.16f, m_textD.transform.position.y - 0.16f);
		} else 
		{
			m_metreD.transform.position = new Vector2 (m_textD.transform.position.x + 0.62f, m_textD.transform.position.y - 0.16f);
		}
		m_metreD.transform.parent = m_textD.transform; 
		yield return new WaitForSeconds (0.4f);
		// The product flies to just below the first area (index 1) on click 1 or the second area
		// (index 5) on click 2.
		if (m_click == 1) 
		{
			iTween.MoveTo (m_textD, iTween.Hash ("x", m_listText[1].transform.position.x, "y",  m_listText[1].transform.position.y - 0.5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
		} else if (m_click == 2) 
		{
			iTween.MoveTo (m_textD, iTween.Hash ("x", m_listText[5].transform.position.x, "y",  m_listText[5].transform.position.y - 0.5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
		}
		// The rest of the equation shrinks away while the product moves.
		iTween.ScaleTo (m_textL,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo (m_textR,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo (m_word,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo (m_word1,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));

		yield return new WaitForSeconds (1.55f);
		// The pieces are recorded for cleanup by DesstroyList in MoveWire or NewTest.
		m_listText1.Add (m_textL); 
		m_listText1.Add (m_textR); 
		m_listText1.Add (m_word);
		m_listText1.Add (m_word1); 
		m_listText1.Add (m_textD); 
		// The check compares with the generated area for the current question; both clicks compare
		// with the same area.
		if (k * h == m_listcubeA[m_currentTest]) 
		{
			iTween.MoveTo (m_textD, iTween.Hash ("y", m_listText[1].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
			if (m_click == 1) 
			{
				yield return new WaitForSeconds (0.49f);
				// The product is parked off-screen and the target label, its unit and superscript
				// turn dark to mark it solved.
				m_textD.transform.position = new Vector2 (100,100);
				m_listText [1].GetComponent<TextMesh> ().color = new Color32(41,41,41,255);
				m_listText [1].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32(41,41,41,255);
				m_listText [1].transform.GetChild (0).GetChild (0).GetComponent<TextMesh> ().color = new Color32(41,41,41,255);
				yield return new WaitForSeconds (0.5f);
				// A correct area chains into MoveWire for the same cell, so the perimeter of the
				// same rectangle is checked next.
				StartCoroutine (MoveWire (gameobj));
			} else if (m_click == 2) 
			{
				yield return new WaitForSeconds (0.49f);
				m_textD.transform.position = new Vector2(100,100);
				m_listText [5].GetComponent<TextMesh> ().color = new Color32(41,41,41,255);
				m_listText [5].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32(41,41,41,255);
				m_listText [5].transform.GetChild (0).GetChild (0).GetComponent<TextMesh> ().color = new Color32(41,41,41,255);
				yield return new WaitForSeconds (0.5f);
				StartCoroutine (MoveWire (gameobj));
			}
		} else 
		{
			// A wrong product turns red, returns to the equation row, and the beacon is placed
			// under it before Failing.
			m_textD.GetComponent<TextMesh> ().color = Color.red;
			m_textD.transform.GetChild (0).GetComponent<TextMesh> ().color = Color.red;
			m_textD.transform.GetChild (0).GetChild (0).GetComponent<TextMesh> ().color = Color.red;
			iTween.MoveTo (m_textD, iTween.Hash ("y", -5.15f, "time", 2f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (2.05f);
			p_beaconMiddle.transform.position = new Vector2 (m_textD.transform.position.x - 0.3f, 0);
			Failing ();
		}
	}

	//后面的关卡的方法
	IEnumerator MoveWire(GameObject gameobj)
	{
		// Same name parsing as MoveCube; InitTopicWire then builds one wire per unit edge around
		// the k by h rectangle.
		int k = int.Parse (gameobj.name.Substring (2, 1)) + 1;//长
		int h = int.Parse (gameobj.name.Substring (3, gameobj.name.Length - 3)) + 1;//宽
		m_wireDown = (k + h) * 2;
		InitTopicWire (k, h);
		yield return new WaitForSeconds (0.1f);
		for (int i = 0; i < m_listTopicWire.Count; i++) 
		{
			// Wires grow from zero scale with an overshoot ease over 0.5 s; the 0.6 s wait lets
			// them finish before points are read.
			iTween.ScaleTo (m_listTopicWire [i].gameObject, iTween.Hash ("x", 1f, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
		}
		yield return new WaitForSeconds (0.6f);		
		// One start point per wire, nudged 0.1 outward and centred on its row or column, following
		// the four runs set by WirePosition.
		for (int i = 0; i < m_listTopicWire.Count; i++) 
		{
			if(i < m_listTopicWire.Count / 2)
			{
				if (i< k) 
				{
					m_listvecStart.Add (new Vector2 (m_listTopicWire [i].transform.position.x - 0.1f, m_listTopicWire [i].transform.position.y - m_cubeH / 2));
				} else 
				{
					m_listvecStart.Add (new Vector2 (m_listTopicWire [i].transform.position.x + m_cubeW / 2, m_listTopicWire [i].transform.position.y - 0.1f));
				}
			}
			else if(i < k + m_listTopicWire.Count / 2)
			{
				m_listvecStart.Add (new Vector2 (m_listTopicWire [i].transform.position.x + 0.1f, m_listTopicWire [i].transform.position.y + m_cubeH / 2));
			}else
			{
				m_listvecStart.Add (new Vector2 (m_listTopicWire [i].transform.position.x - m_cubeW / 2, m_listTopicWire [i].transform.position.y + 0.1f));
			}
		}
		// Each run gets one shared stop 0.5 outside its middle, giving four brackets. With k = 2
		// and h = 3, left uses starts 0 and 1, bottom 2 and 4, right 5 and 6, top 7 and 9.
		for (int j = 0; j < m_listvecStart.Count; j++) 
		{
			if(j < m_listvecStart.Count / 2)
			{
				if (j< k) 
				{
					m_listvecStop.Add (new Vector2 (m_listvecStart [0].x - 0.5f, (m_listvecStart [0].y + m_listvecStart [k - 1].y) / 2));
				} else 
				{
					m_listvecStop.Add (new Vector2 ((m_listvecStart [k].x + m_listvecStart [m_listvecStart.Count / 2 - 1].x) / 2, m_listvecStart [j].y - 0.5f));
				}
			}
			else if(j < k + m_listvecStart.Count / 2)
			{
				m_listvecStop.Add (new Vector2 (m_listvecStart [m_listvecStart.Count / 2].x  + 0.5f, (m_listvecStart [m_listvecStart.Count / 2].y + m_listvecStart [k + m_listvecStart.Count / 2 - 1].y) / 2));
			}else
			{
				m_listvecStop.Add (new Vector2 ((m_listvecStart [k + m_listvecStart.Count / 2].x + m_listvecStart [m_listvecStart.Count - 1].x) / 2, m_listvecStart [j].y + 0.5f));
			}
		}
		yield return new WaitForSeconds (0.1f);
		draw = false;
		drawBundleLines();
		yield return new WaitForSeconds (0.2f);
		// Labels: k at the left bracket, h at the bottom bracket (stop index k), k at the right
		// bracket (index half the count) and h at the top bracket (last index).
		GameObject m_textL = Instantiate (m_text);
		m_textL.GetComponent<TextMesh> ().text = k + "";
		m_textL.transform.position = new Vector2 (m_listvecStop[0].x - 0.8f, m_listvecStop[0].y + 0.2f);
		GameObject m_meterL = Instantiate (m_meter);
		if (k < 10) 
		{
			m_meterL.transform.position = new Vector2 (m_textL.transform.position.x + 0.62f - 0.16f, m_textL.transform.position.y - 0.16f);
		} else 
		{
			m_meterL.transform.position = new Vector2 (m_textL.transform.position.x + 0.62f, m_textL.transform.position.y - 0.16f);
		}
		m_meterL.transform.parent = m_textL.transform;
		m_listText1.Add (m_textL);
		GameObject m_textR = Instantiate (m_text);
		m_textR.GetComponent<TextMesh> ().text = h + "";
		m_textR.transform.position = new Vector2 (m_listvecStop[k].x , m_listvecStop[k].y - 0.3f);
		GameObject m_meterR = Instantiate (m_meter);
		if (h < 10) 
		{
			m_meterR.transform.position = new Vector2 (m_textR.transform.position.x + 0.62f - 0.16f, m_textR.transform.position.y - 0.16f);
		} else 
		{
			m_meterR.transform.position = new Vector2 (m_textR.transform.position.x + 0.62f, m_textR.transform.position.y - 0.16f);
		}
		m_meterR.transform.parent = m_textR.transform;
		// The right side shows k again because it has as many wires as the left.
		GameObject m_texth = Instantiate (m_text);
		m_texth.GetComponent<TextMesh> ().text = k + "";
		m_texth.transform.position = new Vector2 (m_listvecStop [m_listvecStop.Count / 2].x + 0.5f, m_listvecStop [m_listvecStop.Count / 2].y + 0.2f);
		GameObject m_metreh = Instantiate (m_meter);
		if (k < 10) 
		{
			m_metreh.transform.position = new Vector2(m_texth.transform.position.x + 0.62f - 0.16f, m_texth.transform.position.y - 0.16f);
		} else 
		{
			m_metreh.transform.position = new Vector2(m_texth.transform.position.x + 0.62f, m_texth.transform.position.y - 0.16f);
		}
		m_metreh.transform.parent = m_texth.transform;

		GameObject m_textw = Instantiate (m_text);
		m_textw.GetComponent<TextMesh> ().text = h + "";
		m_textw.transform.position = new Vector2 (m_listvecStop[m_listvecStop.Count - 1].x, m_listvecStop[m_listvecStop.Count - 1].y   + 0.7f);
		GameObject m_metrew = Instantiate (m_meter);
		if (h < 10) 
		{
			m_metrew.transform.position = new Vector2(m_textw.transform.position.x + 0.62f - 0.16f, m_textw.transform.position.y - 0.16f);
		} else 
		{
			m_metrew.transform.position = new Vector2(m_textw.transform.position.x + 0.62f, m_textw.transform.position.y - 0.16f);
		}
		m_metrew.transform.parent = m_textw.transform;
		yield return new WaitForSeconds (0.3f);
		m_listvecStart.Clear ();
		m_listvecStop.Clear ();
		for (int i = 0; i < ListLines.Count; i++) 
		{
			VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();
		// The four sides line up at x = -5.46, -3.25, -1.08 and 1.01 on the equation row.
		iTween.MoveTo (m_textL, iTween.Hash ("x", -5.46f, "y", -5.15f, "time", 0.9f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (m_textR, iTween.Hash ("x", -3.25f, "y", -5.15f, "time", 0.9f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (m_texth, iTween.Hash ("x", -1.08f, "y", -5.15f, "time", 0.9f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (m_textw, iTween.Hash ("x", 1.01f, "y", -5.15f, "time", 0.9f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.95f);
		// Each + sits midway between neighbours: (-5.46 + -3.25) / 2 = -4.355, then -2.165 and
		// -0.035.
		GameObject m_word = Instantiate (m_text);
		m_word.GetComponent<TextMesh> ().text = "+";
		m_word.transform.position = new Vector2 (-4.355f, -5.15f);
		GameObject m_word2 = Instantiate (m_text);
		m_word2.GetComponent<TextMesh> ().text = "+";
		m_word2.transform.position = new Vector2 (-2.165f, -5.15f);
		GameObject m_word3 = Instantiate (m_text);
		m_word3.GetComponent<TextMesh> ().text = "+";
		m_word3.transform.position = new Vector2 (-0.035000026f, -5.15f);
		yield return new WaitForSeconds (0.1f);
		// The = at 2.125 is midway between the last side at 1.01 and the total at 3.24.
		GameObject m_word1 = Instantiate (m_text);
		m_word1.GetComponent<TextMesh> ().text = "=";
		m_word1.transform.position = new Vector2 (2.125f, -5.15f);
		GameObject m_textD = Instantiate (m_text);
		// The total is 2 × (k + h); for 3 by 4 the row reads 3 + 4 + 3 + 4 = 14. Its unit has no
		// superscript.
		m_textD.GetComponent<TextMesh> ().text = ( 2 * (k + h)) + "";
		m_textD.transform.position = new Vector2 (3.24f, -5.15f);
		GameObject m_metfeD = Instantiate (m_meter);

		if ((k + h) * 2 < 10) 
		{
			m_metfeD.transform.position = new Vector2(m_textD.transform.position.x + 0.62f - 0.16f, m_textD.transform.position.y - 0.16f);
		} else 
		{
			m_metfeD.transform.position = new Vector2(m_textD.transform.position.x + 0.62f, m_textD.transform.position.y - 0.16f);
		}
		m_metfeD.transform.parent = m_textD.transform;
		yield return new WaitForSeconds (0.4f);
		// The total targets the first perimeter (index 3) on click 1 or the second (index 7) on
		// click 2.
		if (m_click == 1) 
		{
			iTween.MoveTo (m_textD, iTween.Hash ("x", m_listText[3].transform.position.x, "y",  m_listText[3].transform.position.y - 0.5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
		} else if (m_click == 2) 
		{
			iTween.MoveTo (m_textD, iTween.Hash ("x", m_listText[7].transform.position.x, "y",  m_listText[7].transform.position.y - 0.5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
		}
		iTween.ScaleTo (m_textL,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo (m_textR,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo (m_texth,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo (m_textw,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo (m_word,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo (m_word2,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo (m_word3,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo (m_word1,iTween.Hash("x",0,"y",0,"time",0.3f,"easetype",iTween.EaseType.linear));

		yield return new WaitForSeconds (1.55f);
		m_listText1.Add (m_textL); 
		m_listText1.Add (m_textR); 
		m_listText1.Add (m_texth); 
		m_listText1.Add (m_textw); 
		m_listText1.Add (m_word);
		m_listText1.Add (m_word2); 
		m_listText1.Add (m_word3); 
		m_listText1.Add (m_word1); 
		m_listText1.Add (m_textD); 
		// Click 1 checks m_listcubeP1 and click 2 checks m_listcubeP2 for the current question.
		if (m_click == 1) 
		{
			if (2 * (k + h) == m_listcubeP1 [m_currentTest]) 
			{
				iTween.MoveTo (m_textD, iTween.Hash ("y", m_listText[3].transform.position.y,"time", 0.5f,"easetype",iTween.EaseType.linear));
				yield return new WaitForSeconds (0.49f);
				m_textD.transform.position = new Vector2(100,100);
				m_listText[3].GetComponent<TextMesh> ().color = new Color32(41,41,41,255);
				m_listText [3].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32(41,41,41,255);
				m_listText [3].transform.GetChild (0).GetChild (0).GetComponent<TextMesh> ().color = new Color32(41,41,41,255);
				yield return new WaitForSeconds (0.2f);
				// Level 0 has one rectangle per question, so a correct perimeter finishes it.
				if (m_currentLevel == 0) 
				{
					PassTrouble ();
				} else 
				{
					// Other levels need a second rectangle: everything from this attempt is
					// cleared, input is unlocked and a fresh grid is built, with m_click left at 1
					// so the next click counts as 2.
					m_listvecStart.Clear ();
					m_listvecStop.Clear ();
					DesstroyList (m_listTopicCube);
					DesstroyList (m_listTopicWire);
					DesstroyList (m_listText1);
					for (int i = 0; i < ListLines.Count; i++) 
					{
						VectorLine.Destroy (ListLines);
					}
					ListLines.Clear ();					
					yield return new WaitForSeconds (0.1f);
					m_duringAnimation = false;
					InitTopicCube (new Vector2 (-4.86f, 1.25f));
				}
			} else 
			{
				m_textD.GetComponent<TextMesh> ().color = Color.red;
				m_textD.transform.GetChild (0).GetComponent<TextMesh> ().color = Color.red;
				m_textD.transform.GetChild (0).GetChild (0).GetComponent<TextMesh> ().color = Color.red;
				iTween.MoveTo (m_textD, iTween.Hash ("y", -5.15f, "time", 2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (2.05f);
				p_beaconMiddle.transform.position = new Vector2 (m_textD.transform.position.x - 0.3f, 0);
				Failing ();
			}
		} else if (m_click == 2) 
		{
			if (2 * (k + h) == m_listcubeP2 [m_currentTest]) 
			{
				iTween.MoveTo (m_textD, iTween.Hash ("y", m_listText[7].transform.position.y,"time", 0.5f,"easetype",iTween.EaseType.linear));
				yield return new WaitForSeconds (0.49f);
				m_textD.transform.position = new Vector2(100,100);
				m_listText [7].GetComponent<TextMesh> ().color = new Color32(41,41,41,255);
				m_listText [7].transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32(41,41,41,255);
				m_listText [7].transform.GetChild (0).GetChild (0).GetComponent<TextMesh> ().color = new Color32(41,41,41,255);
				yield return new WaitForSeconds (0.2f);
				// Input stays locked through PassTrouble until NewTest unlocks it.
				m_duringAnimation = true;
				PassTrouble ();
			} else 
			{
				m_textD.GetComponent<TextMesh> ().color = Color.red;
				m_textD.transform.GetChild (0).GetComponent<TextMesh> ().color = Color.red;
				m_textD.transform.GetChild (0).GetChild (0).GetComponent<TextMesh> ().color = Color.red;
				iTween.MoveTo (m_textD, iTween.Hash ("y", -5.15f, "time", 2f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (2.05f);
				p_beaconMiddle.transform.position = new Vector2 (m_textD.transform.position.x - 0.3f, 0);
				Failing ();
			}
		}
	}

	/// 正确关卡执行的方法
	void PassTrouble()
	{
		// Both outcomes lock input before Finish, so no click lands while the base class reacts.
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish();
	}
	/// 失败执行的方法
	void Failing()
	{
		// m_currentTestIsCorrect false makes Finish keep m_currentTest, so the same question is
		// asked again.
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		Finish ();
	}
	//对字体的操作
	private void InitAllfont()
	{
		// Edits the prefab before BuildSectionUI clones m_text from it, so every label clone uses
		// the default Chinese font and its material.
		m_textPrefabs.GetComponent<TextMesh>().font=ResourceManager.Instance.defaultChineseFont;		
		m_textPrefabs.GetComponent<MeshRenderer>().material=ResourceManager.Instance.defaultChineseFont.material;
	}
	/// <summary>
	/// new test 
	/// new trouble动作
	/// </summary>
	protected override void NewTest()
	{
		//删除每个对象
		DesstroyList (m_listTopicCube);
		// Every tracked list is emptied and each template destroyed, since BuildSectionUI clones
		// fresh templates from the prefabs.
		DesstroyList (m_listTopicWire);
		DesstroyList (m_listCubeY);
		DesstroyList (m_listText);
		DesstroyList (m_listWire);
		DesstroyList (m_listPole);
		DesstroyList (m_listText1);
		Destroy (m_bj);
		Destroy (m_cube);
		Destroy (m_bluebd);
		Destroy (m_pole);
		Destroy (m_text);
		Destroy (m_wire);
		Destroy (m_number);
		Destroy (m_bd);
		Destroy (m_meter);
		//对创建的方法进行初始化
		m_wirew = 0;
		m_cubeW = 0;
		m_cubeH = 0;
		// Resetting the click count makes the next click count as 1 again.
		m_click = 0;
		m_cubeDown = 0;
		m_wireDown = 0;
		// Unlocking here ends the lock set by a click, PassTrouble or Failing.
		m_duringAnimation = false;
		// Builds the screen for m_currentTest, which Finish has already advanced if the last
		// answer was correct.
		BuildSectionUI();
		ChangeiOSConfirmButton (false);
	}

	//删除传进来List的对象
	private void DesstroyList(List<GameObject> list)
	{
		// Destroys each object and then empties the list so it can be refilled from index 0.
		for (int i = 0; i < list.Count; i++) 
		{
			Destroy (list [i]);
		}
		list.Clear ();
	}

	//失败以后的事件
	private void UpdatePlayerOnFailure() 
	{
		// Forwards to the base class so Finish can call it like the other base updates.
		base.UpdatePlayerOnFailure();
	}

	private void StartAnimation()
	{

	}


	/// check if we pass the current trouble
	/// update the player and status bar accordingly
	private void Finish() 
	{
		if(m_currentTestIsCorrect)
		{
			// The index advances before progress is computed, so the third correct answer reports
			// 3 / 7, about 0.43.
			m_currentTest++;
			//判断进度条数据
			float progress=(float)m_currentTest/(float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			// A failure leaves m_currentTest unchanged.
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	IEnumerator WaitOnFailure()
	{
		// Waits one second before telling the base class the test is over.
		yield return new WaitForSeconds(1);
		base.OnTestFinished();
	}
	private void drawBundleLines()
	{
		// Lines from an earlier call are destroyed first.
		for (int i = 0; i < ListLines.Count; i++) 
		{
			VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();
		// One line per start point from m_listvecStart[i] to m_listvecStop[i], 0.05 wide and dark
		// grey, so the stop list must hold at least as many points as the start list.
		for (int i = 0; i < m_listvecStart.Count; i++) 
		{
			linePoints [0] = m_listvecStart [i];
			linePoints [1] = m_listvecStop [i];
			line = new VectorLine ("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(new Color32(43,42,42,255));
			line.Draw();
			ListLines.Add (line);
		}
		// Runs only when an object named VectorCanvas exists and draw is false; it switches that
		// canvas to world space with sorting order 10, while BuildSectionUI gives the player
		// sprite 20.
		if(GameObject.Find("VectorCanvas") && !draw) //单例模式
		{
			draw=true;
			GameObject canvas=GameObject.Find("VectorCanvas");
			canvas.GetComponent<Canvas>().renderMode=RenderMode.WorldSpace;
			canvas.GetComponent<Canvas>().sortingOrder=10;
		}
	}
}
