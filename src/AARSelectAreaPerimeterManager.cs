/*
 * Runs one area-and-perimeter counting exercise. InitGameVariables draws seven width/height pairs
 * up front. BuildSectionUI lays out the current pair as a grid of squares inside m_bluebd, with
 * two dimension poles, plus, depending on m_currentLevel, a row of 45 pickable squares, 45
 * pickable edge wires, or both. An "enter" event previews the first N items; a click (or, on
 * tablets, the confirm button) commits that count, locks the row and starts MoveCube or MoveWire,
 * which fly the chosen items onto the grid or its outline. Surplus or missing pieces drop away
 * before Failing, while an exact match reaches PassTrouble; both report through Finish. NewTest
 * destroys everything and rebuilds from m_currentTest, and m_duringAnimation blocks input from
 * commit until that rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class AARSelectAreaPerimeterManager : SectionManager
{
	//正方形阵列的宽度  高度
	private float m_cubeW;
	/// <summary>
	/// Width and height of one grid cell, measured from the first child sprite of the cube
	/// template. Every grid, wire and answer-row offset is a multiple of these, so they must be set
	/// before any layout call.
	/// </summary>
	private float m_cubeH;
	/// <summary>
	/// Half the height of the wire template's first child sprite; NewTest resets it to 0 and
	/// BuildSectionUI measures it again.
	/// </summary>
	private float m_wirew;
	//记录点击的次数
	private int m_click = 0;

	//当前方块的数量
	private int m_cubeDown = 0;
	//当前导线的数量
	private int m_wireDown = 0;

	//鼠标进入的物体
	private GameObject m_obj;
	/// <summary>
	/// The last hovered answer item; on tablets, the confirm button commits the count taken from
	/// this object's name.
	/// </summary>
	private GameObject m_obj2;

	//面积/周长的Prefabs
	private GameObject m_bj;
	/// <summary>
	/// These are scene instances made from the prefabs in BuildSectionUI and parked at (100,100);
	/// all later clones are copied from these instances, and NewTest destroys and recreates them
	/// for every question.
	/// </summary>
	private GameObject m_cube;
	private GameObject m_bluebd;
	private GameObject m_pole;
	private GameObject m_text;
	private GameObject m_wire;
	private GameObject m_number;
	private GameObject m_bd;

	//方块坐标列表(考题)
	private List<GameObject> m_listTopicCube = new List<GameObject>();
	/// <summary>
	/// Answer row of 45 wires named WW0 to WW44; the item at index i stands for an answer of i + 1.
	/// </summary>
	private List<GameObject> m_listTopicWire = new List<GameObject>();

	//正方形阵列
	private List<GameObject> m_listCubeB = new List<GameObject>();

	//文本列表  可以通过下标找到是谁的文字
	private List<GameObject> m_listText = new List<GameObject>();

	//导线表
	private List<GameObject> m_listWire = new List<GameObject>();

	//标杆
	private List<GameObject> m_listPole = new List<GameObject>();

	//记录阵列的长和高
	private List<int> m_listcubecountX = new List<int>();
	/// <summary>
	/// One entry per question, appended in InitGameVariables and read with m_currentTest as the
	/// index, so both lists hold m_maxTest values.
	/// </summary>
	private List<int> m_listcubecountY = new List<int>();

	/// <summary>
	/// Index of the current question; Finish advances it only on a correct answer, so a failed
	/// question is rebuilt with the same size.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions returns at once; it is set at commit, stays set after the result,
	/// and only NewTest clears it.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Chooses the question type in BuildSectionUI: 0 shows the area row only, 1 the perimeter row
	/// only, 2 both.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// Number of questions drawn in advance and the denominator of the progress value in Finish.
	/// </summary>
	private int m_maxTest = 7;

	//面积/周长的Prefabs
	private GameObject m_bjPrefabs;
	/// <summary>
	/// Loaded assets, not instances; InitAllfont changes m_textPrefabs itself, so the font carries
	/// over into every copy.
	/// </summary>
	private GameObject m_cubePrefabs;
	private GameObject m_bluebdPrefabs;
	private GameObject m_polePrefabs;
	private GameObject m_textPrefabs;
	private GameObject m_wirePrefabs;
	private GameObject m_numberPrefabs;
	private GameObject m_bdPrefabs;

    /// <summary>
    /// Order matters: the prefabs must be loaded before InitAllfont and BuildSectionUI read them,
    /// and the size lists must be filled before BuildSectionUI indexes them with m_currentTest.
    /// </summary>
    private void Start()
    {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		// This runs before the first BuildSectionUI, so m_text and the text objects created from it
		// pick up the font assigned to the prefab.
		InitAllfont();
		BuildSectionUI();
    }

	private void Update()
	{
	}

	//记录a横  b竖
	private int m_cubeCountX;
	/// <summary>
	/// The last accepted width and height draws. They persist across InitCubeCount calls, so each
	/// question differs from the previous one in both dimensions.
	/// </summary>
	private int m_previousCubeCountX;
	private int m_cubeCountY;
	private int m_previousCubeCountY;
	private int m_cubeCount;

	//资源包加载
	protected override void LoadAssetBundle()
	{
		// Each name must match an asset in p_assetBundle; the "as GameObject" cast yields null for
		// a missing or differently typed asset.
		m_bjPrefabs = p_assetBundle.LoadAsset("BG_section1_bj") as GameObject;
		m_cubePrefabs = p_assetBundle.LoadAsset("section1_cube") as GameObject;
		m_bluebdPrefabs = p_assetBundle.LoadAsset("section1_bluebd") as GameObject;
		m_polePrefabs = p_assetBundle.LoadAsset("section1_pole") as GameObject;
		m_textPrefabs = p_assetBundle.LoadAsset("section1_text") as GameObject;
		m_wirePrefabs = p_assetBundle.LoadAsset("section1_wire") as GameObject;
		m_numberPrefabs = p_assetBundle.LoadAsset("section1_number") as GameObject;
		m_bdPrefabs = p_assetBundle.LoadAsset("section1_bd") as GameObject;
	}
	//当前难度
	protected override void InitGameVariables()
	{
		// Draws all m_maxTest sizes now, so redoing a question keeps its size.
		m_currentLevel = GameController.Instance.currentLevel;

		for (int i = 0; i < m_maxTest; i++)
		{
			InitCubeCount();
		}
	}
	//初始化面积 周长
	private void InitCubeCount()
	{
		// Width ranges over 1 to 4 and height over 1 to 11 (Random.Range excludes the upper int
		// bound). A pair is kept when its product is at most 20 or divisible by 4. For example, 3
		// x 7 = 21 is redrawn, 4 x 6 = 24 is kept, and 2 x 10 = 20 is kept. The largest possible
		// product is 4 x 11 = 44.
		do
		{
			// Never repeats the previous a, so consecutive questions differ in width. m_previousCubeCountX starts
			// at 0, which is outside the range, so the first draw is not constrained.
			do
			{
				m_cubeCountX = UnityEngine.Random.Range(1, 5);
			} while (m_cubeCountX == m_previousCubeCountX);
			// This update sits inside the outer loop, so a redraw after a rejected product must
			// also differ from the rejected value.
			m_previousCubeCountX = m_cubeCountX;
			do
			{
				m_cubeCountY = UnityEngine.Random.Range(1, 12);
			} while (m_cubeCountY == m_previousCubeCountY);
			m_previousCubeCountY = m_cubeCountY;
			m_cubeCount = m_cubeCountX * m_cubeCountY;
		} while (m_cubeCount > 20 && m_cubeCount % 4 != 0);
		m_listcubecountX.Add(m_cubeCountX);
		m_listcubecountY.Add(m_cubeCountY);
	}

	//初始化方块和边框
	//a为横 b为竖 m_listcubeB.Count个数  根据个数改动边框size
	private void InitCube(int a, int b)
	{
		// Only the product a * b is used for layout. The row count is chosen from divisibility, so
		// 2 x 3 and 3 x 2 produce the same grid.
		int count = a * b;
		for (int i = 0; i < a * b; i++)
		{
			GameObject cube = Instantiate(m_cube);
			// The grid cells start with all three child sprites hidden; MouseDown later shows
			// child 1 on each cell as the target frame.
			cube.transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = false;
			cube.transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = false;
			cube.transform.GetChild(2).GetComponent <SpriteRenderer>().enabled = false;
			m_listCubeB.Add(cube);
		}


		// The branches run in sequence, and each later matching branch overwrites the previous
		// layout. For count 6, the 1-row, 2-row and 3-row branches all run, and 3 rows by 2
		// columns remains. For 8, the result is 2 rows by 4 columns. For 7 or 11, only the single
		// row applies.
		if(count<20)
		{
			// Every count is divisible by 1, so each count below 20 is first laid out as a single
			// row.
			if (count % 1 == 0)
			{
				m_bluebd.transform.position = new Vector2(-4.58f, 3.19f);
				m_bluebd.transform.localScale = new Vector2(1 * count, 1);
				for (int i = 0; i < count; i++)
				{
					// m_bluebd's position is treated as the grid's top-left corner. Cell i goes to
					// column i / rows and row i % rows, so cells fill each column top to bottom.
					// With 3 rows, cell 4 lands one cell right and one cell down from the first.
					m_listCubeB[i].transform.position = new Vector2(m_bluebd.transform.position.x + (m_cubeW / 2) + (m_cubeW * (i / 1)), m_bluebd.transform.position.y - (m_cubeH / 2) - (m_cubeH * (i % 1)));
				}

				// Every branch rebuilds the outline wires, so only the wires from the last
				// matching branch survive.
				InitWire(1, count);
			}
			if (count % 2 == 0)
			{
				m_bluebd.transform.position = new Vector2(-4.58f, 3.69f);
				m_bluebd.transform.localScale = new Vector2(1 * (count / 2), 2);
				for (int i = 0; i < count; i++)
				{
					m_listCubeB[i].transform.position = new Vector2(m_bluebd.transform.position.x + (m_cubeW / 2) + (m_cubeW * (i / 2)), m_bluebd.transform.position.y - (m_cubeH / 2) - (m_cubeH * (i % 2)));
				}

				InitWire(2, count / 2);
			}
			if(count % 3 == 0)
			{
				m_bluebd.transform.position = new Vector2(-4.58f, 4.19f);
				m_bluebd.transform.localScale = new Vector2(1 * (count / 3), 3);
				for (int i = 0; i < count; i++)
				{
					m_listCubeB[i].transform.position = new Vector2(m_bluebd.transform.position.x + (m_cubeW / 2) + (m_cubeW * (i / 3)), m_bluebd.transform.position.y - (m_cubeH / 2) - (m_cubeH * (i % 3)));
				}

				InitWire(3, count / 3);
			}
		}
		else
		{
			// Products of 20 or more are multiples of 4, so they always use 4 rows, e.g. 20 gives
			// 4 x 5 and 44 gives 4 x 11. The frame moves up 0.5 for each row beyond the first.
			m_bluebd.transform.position = new Vector2(-4.58f, 4.69f);
			m_bluebd.transform.localScale = new Vector2(1 * (count / 4), 4);
			for (int i = 0; i < count; i++)
			{
				m_listCubeB[i].transform.position = new Vector2(m_bluebd.transform.position.x + (m_cubeW / 2) + (m_cubeW * (i / 4)), m_bluebd.transform.position.y - (m_cubeH / 2) - (m_cubeH * (i % 4)));
			}

			InitWire(4, count / 4);
			
		}
	}

	//初始化导线
	//a为横 b为竖 m_listCubeB.Count个数  根据个数改动边框size 同时改动导线宽度
	private void InitWire(int a,int b)
	{

		// Destroys the wires left by an earlier call, because InitCube may call this up to three
		// times for one grid.
		DesstroyList(m_listWire);
		int count = a * b;
		// One segment per unit edge of the outline, 2 * (rows + columns); 3 rows by 2 columns
		// needs 10 segments.
		for (int i = 0; i < (a + b) * 2; i++)
		{
			GameObject wire = Instantiate(m_wire);
			wire.transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = true;
			wire.transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = false;
			m_listWire.Add(wire);
		}

		//4位置计算
		if (count < 20)
		{
			if (count % 1 == 0)
			{
				WirePosition(1);
			}
			if(count%2 == 0)
			{
				WirePosition(2);
			}
			if(count % 3 == 0)
			{
				WirePosition(3);
			}
		}
		else
		{
			WirePosition(4);
		}
	}
	
	/// <summary>
	/// a is the row count. The segments go around the outline: indices 0 to a-1 run down the left
	/// side, the rest of the first half runs right along the bottom, the next a run up the right
	/// side, and the remainder run left along the top. With 3 rows and 2 columns: 0-2 left, 3-4
	/// bottom, 5-7 right, 8-9 top.
	/// </summary>
	private void WirePosition(int a)
	{
		for(int i = 0; i < m_listWire.Count; i++)
		{
			if(i < m_listWire.Count / 2)
			{
				if(i < a)
				{
					m_listWire[i].transform.position = new Vector2(m_bluebd.transform.position.x - 0.3f,m_bluebd.transform.position.y - m_cubeH * i);
					m_listWire[i].transform.rotation = Quaternion.Euler(0, 0, -90);
				}
				else
				{
					// Bottom and right positions use m_bluebd's rendered bounds, so m_bluebd must
					// already have its final scale and position.
					m_listWire[i].transform.position = new Vector2(m_bluebd.transform.position.x + ((i - a) * m_cubeW), m_bluebd.transform.position.y - m_bluebd.GetComponent <SpriteRenderer>().bounds.size.y - 0.3f);
					m_listWire[i].transform.rotation = Quaternion.Euler(0, 0, 0);
				}
			}
			else if(i < a + m_listWire.Count / 2)
			{
				m_listWire[i].transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent <SpriteRenderer>().bounds.size.x + 0.3f,m_bluebd.transform.position.y - m_bluebd.GetComponent <SpriteRenderer>().bounds.size.y + (m_cubeH * (i - (m_listWire.Count / 2))));
				m_listWire[i].transform.rotation = Quaternion.Euler(0, 0, 90);
			}
			else
			{
				m_listWire[i].transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent <SpriteRenderer>().bounds.size.x - ((i - (m_listWire.Count / 2 + a)) * m_cubeW), m_bluebd.transform.position.y + 0.3f);
				m_listWire[i].transform.rotation = Quaternion.Euler(0, 0, 180);
			}
			// Zero scale hides every outline segment until MoveWire scales it to 1.
			m_listWire[i].transform.localScale = new Vector2(0, 0);
		}
	}


	//方块和导线(考题)
	private void InitTopicCube(Vector2 vec)
	{
		// 45 answer squares in 3 rows of 15, enough to cover the largest grid of 44 cells.
		for (int i = 0; i < 45; i++)
		{
			GameObject cube = Instantiate(m_cube);
			cube.GetComponent <BoxCollider2D>().enabled = true;
			cube.transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = false;
			cube.transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = false;
			cube.transform.GetChild(2).GetComponent <SpriteRenderer>().enabled = true;
			// The numeric suffix is later parsed back; the item at index i counts as an answer of
			// i + 1.
			cube.name = "CC" + i + "";
			// Rows are spaced an extra 0.2 apart; the answer wires below use plain cell height.
			cube.transform.position = new Vector2(vec.x + (m_cubeW * (i % 15)), vec.y - (0.2f + m_cubeH) * (i / 15));
			m_listTopicCube.Add(cube);
		}
	}

	private void InitTopicWire(Vector2 vec)
	{
		for (int i = 0; i < 45; i++)
		{
			GameObject wire = Instantiate(m_wire);
			wire.GetComponent <BoxCollider2D>().enabled = true;
			wire.transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = true;
			wire.transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = false;
			wire.name = "WW" + i + "";
			wire.transform.position = new Vector2(vec.x + (m_cubeW * (i % 15)), vec.y - (m_cubeH) * (i / 15));
			m_listTopicWire.Add(wire);
		}
	}
	//标杆
	private void InitPole(float a)
	{
		// Stretches child 1 horizontally by the grid dimension and moves child 2 right by child
		// 1's new width, so that end of the pole moves with the length.
		GameObject pole = Instantiate(m_pole);
		pole.transform.GetChild(1).transform.localScale = new Vector2(a, 1);
		pole.transform.GetChild(2).transform.position = new Vector2(pole.transform.GetChild(2).transform.position.x + pole.transform.GetChild(1).GetComponent <SpriteRenderer>().bounds.size.x, pole.transform.GetChild(2).transform.position.y);
		m_listPole.Add(pole);
	}

	protected override void BuildSectionUI()
	{
		// Rebuilds the whole scene for question m_currentTest; NewTest calls it again after
		// destroying the previous objects.
		p_beaconMiddle.transform.localScale = new Vector3(0.1f, 12f);
		//玩家初始化位置
		p_player.transform.position = new Vector2(-9f, -4.3f);
		p_player.GetComponent <SpriteRenderer>().sortingOrder = 20;
		//实例化面积/周长的prefab
		m_bj = Instantiate(m_bjPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		GameObject.Find("Background").GetComponent <SpriteRenderer>().sprite = m_bj.GetComponent <SpriteRenderer>().sprite;
		m_cube = Instantiate(m_cubePrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_bluebd = Instantiate(m_bluebdPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_pole = Instantiate(m_polePrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_text = Instantiate(m_textPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_wire = Instantiate(m_wirePrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_number = Instantiate(m_numberPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_bd = Instantiate(m_bdPrefabs, new Vector2(0f, 0f), Quaternion.identity);
		// Measured before InitCube and the answer rows, which all depend on these sizes.
		m_cubeW = m_cube.transform.GetChild(0).GetComponent <SpriteRenderer>().bounds.size.x;
		m_cubeH = m_cube.transform.GetChild(0).GetComponent <SpriteRenderer>().bounds.size.y;

		//wire的SpriteRender组件大小
		m_wirew = m_wire.transform.GetChild(0).GetComponent <SpriteRenderer>().bounds.size.y / 2;



		//初始化游戏时初始化面积/周长阵列
		InitCube(m_listcubecountX[m_currentTest], m_listcubecountY[m_currentTest]);

		//初始化框上的标杆数量
		InitPole(m_bluebd.transform.localScale.x);
		// Pole 0 gets the column count and pole 1 the row count, read back from m_bluebd's scale
		// after InitCube.
		InitPole(m_bluebd.transform.localScale.y);

		//初始化标杆位置
		m_listPole[0].transform.position = new Vector2(m_bluebd.transform.position.x, m_bluebd.transform.position.y - m_bluebd.GetComponent <SpriteRenderer>().bounds.size.y - 0.5f);
		// Pole 0 sits under the grid; pole 1 sits right of it and is rotated to run downward.
		m_listPole[1].transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent <SpriteRenderer>().bounds.size.x + 0.5f, m_bluebd.transform.position.y);
		m_listPole[1].transform.rotation = Quaternion.Euler(0, 0, -90);

		//放置提示
		Inittext();

		// The label strings read "area=" and "perimeter="; level 2 stacks both answer rows, with
		// area above perimeter.
		switch(m_currentLevel)
		{
			case 0:
				InitTopicCube(new Vector2(-4.96f ,-1.98f));
				InitWord("面积=",new Vector2(-6.82f,-2.63f));
				break;

			case 1:
				InitTopicWire(new Vector2(-4.96f - (m_cubeW / 2) ,-2.38f));
				InitWord("周长=",new Vector2(-6.82f,-2.86f));
				break;

			case 2:
				InitTopicCube(new Vector2(-4.96f, -0.8f));
				InitTopicWire(new Vector2(-4.96f - (m_cubeW / 2), -3.6800003f));
				InitWord("面积=", new Vector2(-6.82f, -1.5f));
				InitWord("周长=", new Vector2(-6.82f, -4f));
				break;
		}
	}

	//设置提示文字的List 和 位置
	private void InitWord(string str, Vector2 vec)
	{
		// m_listText keeps the labels in creation order. Level 0 and level 1 hold one label, and
		// level 2 holds area then perimeter, which is why the coroutines hide the last or
		// second-to-last entry.
		GameObject word = Instantiate(m_text);
		word.GetComponent <TextMesh>().text = str;
		word.transform.position = vec;
		m_listText.Add(word);
	}

	//设置长宽提示文字的位置 并放到标杆上
	private void Inittext()
	{
		// The dimension numbers are parented to the poles rather than added to m_listText, so they
		// follow the poles off screen in MouseDown and are destroyed with them.
		GameObject text1 = Instantiate(m_text);
		text1.GetComponent <TextMesh>().text = "" + m_bluebd.transform.localScale.x + "";
		text1.transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent <SpriteRenderer>().bounds.size.x / 2,m_bluebd.transform.position.y - m_bluebd.GetComponent <SpriteRenderer>().bounds.size.y - 0.5f);
		text1.transform.parent = m_listPole[0].transform;

		GameObject text2 = Instantiate(m_text);
		text2.GetComponent <TextMesh>().text = "" + m_bluebd.transform.localScale.y + "";
		text2.transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent <SpriteRenderer>().bounds.size.x + 0.8f,m_bluebd.transform.position.y - m_bluebd.GetComponent <SpriteRenderer>().bounds.size.y / 2+0.3f);
		text2.transform.parent = m_listPole[1].transform;
	}

	//重做当前的考题
	private void RedoCurrentTest()
	{
		// The same question is rebuilt, because m_currentTest advances only in Finish on success.
		m_currentTestIsCorrect = false;
        NewTest();
	}
	//ipad的鼠标操作上下判断事件
	private void iOSMouseActions(GameObject sender, string eventString)
	{

		// Tablet flow: an "enter" on an answer item previews it and arms the confirm button; a
		// "down" on the confirm button commits the previewed item.
		if ((sender) != p_iOSConfirmButton)
		{
			//进入到考题面积或者周长鼠标判断
			m_obj = sender;
		}

		// The first two characters of the name, "CC" or "WW", tell the two answer rows apart.
		string str = sender.name.Substring(0, 2);
		if ((sender) != p_iOSConfirmButton)
		{
			if (str == "CC" && eventString == "enter")
			{
				ChangeiOSConfirmButton(true);
				MouseExitCC();
				MouseExitWW();
				m_obj = sender;
				MouseEnter(m_obj);
				m_obj2 = m_obj;
			}

			if (str == "WW" && eventString == "enter")
			{
				ChangeiOSConfirmButton(true);
				MouseExitWW();
				MouseExitCC();
				m_obj = sender;
				MouseEnter(m_obj);
				m_obj2 = m_obj;
			}
		}
		else if ((sender) == p_iOSConfirmButton)
		{
			// Relies on m_obj2 having been set by an earlier "enter" on an answer item.
			str = m_obj2.name.Substring(0, 2);
			if (str == "CC" && eventString == "down")
			{
				ChangeiOSConfirmButton(false);
				m_click++;
				// For example, "CC16" commits 17 squares: a full row of 15 and two in the second
				// row.
				int obj2 = int.Parse(m_obj2.name.Substring(2, m_obj2.name.Length - 2)) + 1;
				m_cubeDown = obj2;
				m_number.transform.position = new Vector2(100f, 100f);
				m_number.transform.GetChild(0).GetComponent <TextMesh>().text = "";
				// Disabling the colliders locks this row. MouseExitCC then skips it, and it cannot
				// be answered twice, so in level 2 m_click reaches 2 only after both rows are
				// answered.
				for (int i = 0; i < m_listTopicCube.Count; i++)
				{
					m_listTopicCube[i].GetComponent <BoxCollider2D>().enabled = false;
				}
				for (int i = 0; i < obj2; i++)
				{
					m_listTopicCube[i].transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = true;
					m_listTopicCube[i].transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = false;
					m_listTopicCube[i].transform.GetChild(2).GetComponent <SpriteRenderer>().enabled = false;
				}

				for (int i = obj2; i < m_listTopicCube.Count; i++)
				{
					m_listTopicCube[i].transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = false;
					m_listTopicCube[i].transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = false;
					m_listTopicCube[i].transform.GetChild(2).GetComponent <SpriteRenderer>().enabled = false;
				}
				if (m_currentLevel == 0)
				{
					m_duringAnimation = true;
					MouseDown();
					StartCoroutine(MoveCube());
				}
			}

			if (str == "WW" && eventString == "down")
			{
				ChangeiOSConfirmButton(false);
				m_click++;
				int obj2 = int.Parse(m_obj2.name.Substring(2, m_obj2.name.Length - 2)) + 1;
				m_wireDown = obj2;
				m_number.transform.position = new Vector2(100f, 100f);
				m_number.transform.GetChild(0).GetComponent <TextMesh>().text = "";
				for (int i = 0; i < m_listTopicWire.Count; i++)
				{
					m_listTopicWire[i].GetComponent <BoxCollider2D>().enabled = false;
				}
				for (int i = 0; i < obj2; i++)
				{
					m_listTopicWire[i].transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = true;
					m_listTopicWire[i].transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = false;
				}

				for (int i = obj2; i < m_listTopicWire.Count; i++)
				{
					m_listTopicWire[i].transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = false;
					m_listTopicWire[i].transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = false;
				}
				if (m_currentLevel == 1)
				{
					m_duringAnimation = true;
					MouseDown();
					StartCoroutine(MoveWire());
				}
			}

			// Level 2 starts its animation only after the second commit; MoveCube then chains into
			// MoveWire.
			if (m_currentLevel == 2)
			{
				if (m_click == 2)
				{
					m_duringAnimation = true;
					MouseDown();
					StartCoroutine(MoveCube());
				}

			}
		}
	}
	//下级鼠标判断事件
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Drops all input, base handling included, while an animation runs or a result is pending.
		if (m_duringAnimation == true)
		{
			//动画播放过程中  玩家无法触发下面按钮事件
			return;
		}
		base.MouseActions(sender, eventString);

		if (p_blocked)
		{
			return;
		}

		//重做本题
		if (sender == p_redo)
		{
			if (eventString == "down" && m_duringAnimation == false)
			{
				RedoCurrentTest();
				ChangeiOSConfirmButton(false);
			}
		}

		// Children of the status bar are handled by the base class alone.
		if (sender.transform.parent == p_statusBar.transform)
		{
			//小角色和按钮
			return;
		}

		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			// The desktop flow commits directly on "down", without a confirm button.
			string str = sender.name.Substring(0, 2);
			//在游戏难度考题面积或者周长时鼠标在输入框上触发事件
			//进入图形框鼠标事件
			if (str == "CC")
			{
				if (eventString == "enter")
				{
					m_obj = sender;
					MouseEnter(m_obj);
					m_obj2 = m_obj;
				}

				// Same commit steps as the tablet branch: record the count, lock the row, show the
				// selected items and hide the rest.
				if (eventString == "down")
				{
					m_obj2 = sender;
					m_click++;
					int obj2 = int.Parse(m_obj2.name.Substring(2,m_obj2.name.Length - 2)) + 1;
					m_cubeDown = obj2;
					m_number.transform.position = new Vector2(100f, 100f);
					m_number.transform.GetChild(0).GetComponent <TextMesh>().text = "";
					for(int i = 0; i < m_listTopicCube.Count; i++)
					{
						m_listTopicCube[i].GetComponent <BoxCollider2D>().enabled = false;
					}
					for (int i = 0; i < obj2; i++)
					{
						m_listTopicCube[i].transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = true;
						m_listTopicCube[i].transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = false;
						m_listTopicCube[i].transform.GetChild(2).GetComponent <SpriteRenderer>().enabled = false;
					}

					for (int i = obj2; i < m_listTopicCube.Count; i++)
					{
						m_listTopicCube[i].transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = false;
						m_listTopicCube[i].transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = false;
						m_listTopicCube[i].transform.GetChild(2).GetComponent <SpriteRenderer>().enabled = false;
					}
					if (m_currentLevel == 0)
					{
						m_duringAnimation = true;
						MouseDown();
						StartCoroutine(MoveCube());
					}
				}

				// Only rows that are still unlocked are restored, so a committed answer stays
				// visible.
				if (eventString == "exit")
				{
					MouseExitCC();
				}
			}

			if (str == "WW")
			{
				if (eventString == "enter")
				{
					m_obj = sender;
					MouseEnter(m_obj);
					m_obj2 = m_obj;
				}

				if (eventString == "down")
				{

					m_obj2 = sender;
					m_click++;
					int obj2 = int.Parse(m_obj2.name.Substring(2, m_obj2.name.Length - 2)) + 1;
					m_wireDown = obj2;
					m_number.transform.position = new Vector2(100f, 100f);
					m_number.transform.GetChild(0).GetComponent <TextMesh>().text = "";
					for (int i = 0; i < m_listTopicWire.Count; i++)
					{
						m_listTopicWire[i].GetComponent<BoxCollider2D>().enabled = false;
					}
					for (int i = 0; i < obj2; i++)
					{
						m_listTopicWire[i].transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = true;
						m_listTopicWire[i].transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = false;
					}

					for (int i = obj2; i < m_listTopicWire.Count; i++)
					{
						m_listTopicWire[i].transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = false;
						m_listTopicWire[i].transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = false;
					}
					if (m_currentLevel == 1)
					{
						m_duringAnimation = true;
						MouseDown();
						StartCoroutine(MoveWire());
					}
				}

				if (eventString == "exit")
				{
					MouseExitWW();
				}
			}
			// Checked after every event; the m_duringAnimation guard stops it from restarting once
			// the animation has begun.
			if (m_currentLevel == 2)
			{
				if (m_click == 2)
				{
					m_duringAnimation = true;
					MouseDown();
					StartCoroutine(MoveCube());
				}

			}
		}
	}

	//鼠标进图形框鼠标事件
	private void MouseEnter(GameObject gameobj)
	{
		//对图形进行鼠标事件  变为绿色  文字提示
		m_number.transform.GetChild(0).GetComponent <TextMesh>().fontSize = 33;
		// Highlights items 0 through the hovered index and shows the count above the hovered item,
		// e.g. hovering "WW3" lights four wires and shows 4. Items beyond the index are not reset
		// here; the exit handlers do that.
		int objd = int.Parse(gameobj.name.Substring(2,gameobj.name.Length - 2)) + 1;
		if(gameobj.name.Substring(0,2) == "CC")
		{
			for (int i = 0; i < objd; i++)
			{
				m_listTopicCube[i].transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = true;
				m_listTopicCube[i].transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = false;
				m_listTopicCube[i].transform.GetChild(2).GetComponent <SpriteRenderer>().enabled = false;
			}
			m_number.transform.position = new Vector2(gameobj.transform.position.x, gameobj.transform.position.y + 0.8f);
		}
		else if(gameobj.name.Substring(0,2) == "WW")
		{
			for (int i = 0; i < objd; i++)
			{
				m_listTopicWire[i].transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = false;
				m_listTopicWire[i].transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = true;
			}
			m_number.transform.position = new Vector2(gameobj.transform.position.x + m_cubeW/2, gameobj.transform.position.y + 0.8f);
		}
		m_number.transform.GetChild(0).GetComponent <TextMesh>().text = "" + objd + "";
	}

	//鼠标按下时事件
	private void MouseDown()
	{
		//本题图形按下的动画  隐藏架子框 放置正方形框(白色) 按下时隐藏数量输入框(m_number)
		m_bluebd.GetComponent <SpriteRenderer>().enabled = false;
		// Prepares the grid for the fly-in: it hides the frame and the count label and shows each
		// cell's target frame.
		m_number.transform.position = new Vector2(100f, 100f);
		m_number.transform.GetChild(0).GetComponent <TextMesh>().text = "";

		for(int i = 0; i < m_listCubeB.Count; i++)
		{
			m_listCubeB[i].transform.GetChild(1).GetComponent < SpriteRenderer>().enabled = true;
		}

		// Moving the poles also takes the parented dimension numbers with them.
		for(int i = 0; i < m_listPole.Count; i++)
		{
			m_listPole[i].transform.position = new Vector2(100, 100);
		}
	}

	//当鼠标退出时,图形回复原状
	private void MouseExitCC()
	{
		for (int i = 0; i < m_listTopicCube.Count; i++)
		{
			if (m_listTopicCube[i].GetComponent <BoxCollider2D>().enabled == true)
			{
				m_listTopicCube[i].transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = false;
				m_listTopicCube[i].transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = false;
				m_listTopicCube[i].transform.GetChild(2).GetComponent <SpriteRenderer>().enabled = true;
			}
		}
		m_number.transform.position = new Vector2(100f, 100f);
		m_number.transform.GetChild(0).GetComponent <TextMesh>().text = "";
	}

	private void MouseExitWW()
	{
		for (int i = 0; i < m_listTopicWire.Count; i++)
		{
			if (m_listTopicWire[i].GetComponent <BoxCollider2D>().enabled == true)
			{
				m_listTopicWire[i].transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = true;
				m_listTopicWire[i].transform.GetChild(1).GetComponent <SpriteRenderer>().enabled = false;
			}
		}
		m_number.transform.position = new Vector2(100f, 100f);
		m_number.transform.GetChild(0).GetComponent <TextMesh>().text = "";
	}

	//用协成做动画  简单动画
	private IEnumerator MoveCube()
	{
		//给指定物体方块加上缓动效果
		for (int i = 0; i < m_listCubeB.Count; i++)
		{
			// The first grid-count answer squares fly onto the grid cells. Only those within
			// m_cubeDown have a visible sprite, so unselected ones move invisibly.
			iTween.MoveTo(m_listTopicCube[i].gameObject, iTween.Hash(new object[]
			{
				"x",m_listCubeB[i].transform.position.x,
				"y",m_listCubeB[i].transform.position.y,
				"time",0.8f,
				"easetype",iTween.EaseType.linear
			}
			));
		}

		if (m_currentLevel == 0)
		{
			m_listText[m_listText.Count - 1].transform.position = new Vector2(100f, 100f);     //隐藏
		}
		else if (m_currentLevel == 2)
		{
			m_listText[m_listText.Count - 2].transform.position = new Vector2(100f, 100f);
		}
		// Waits for the 0.8 s move to finish before judging the answer.
		yield return new WaitForSeconds(0.9f);
		// Too many squares: the extras at indices from the grid count up to m_cubeDown drop only
		// vertically, keeping their x, and are drawn in front.
		if (m_cubeDown > m_listCubeB.Count)      //点击次数大于白色格子
		{
			for (int i = m_listCubeB.Count; i < m_cubeDown; i++)
			{
				//前置
				m_listTopicCube[i].transform.GetChild(0).GetComponent <SpriteRenderer>().sortingOrder = 10;
				iTween.MoveTo(m_listTopicCube[i].gameObject, iTween.Hash(new object[]
				{
					"y",-5.36f,
					"time",0.6f,
					"easetype",iTween.EaseType.linear
				}
				));
			}
			yield return new WaitForSeconds(0.7f);
			// Places the marker at the left edge of the first surplus answer square, or at a fixed
			// x when the answer runs past that row; combinations that match no branch leave the
			// marker where it is.
			if (m_listCubeB.Count <= 15 && m_cubeDown > 15)
			{
				p_beaconMiddle.transform.position = new Vector2(-5.38f, 0);
			}
			else if (m_listCubeB.Count < 15 && m_cubeDown <= 15)
			{
				p_beaconMiddle.transform.position = new Vector2(m_listTopicCube[m_listCubeB.Count].transform.position.x - m_cubeW / 2, 0);
			}
			else if (m_listCubeB.Count > 15 && m_listCubeB.Count < 30 && m_cubeDown <= 30)
			{
				p_beaconMiddle.transform.position = new Vector2(m_listTopicCube[m_listCubeB.Count].transform.position.x - m_cubeW / 2, 0);
			}
			else if (m_listCubeB.Count > 30 && m_listCubeB.Count < 45)
			{
				p_beaconMiddle.transform.position = new Vector2(m_listTopicCube[m_listCubeB.Count].transform.position.x - m_cubeW / 2, 0);
			}
			else if (m_listCubeB.Count > 15 && m_listCubeB.Count <= 30 && m_cubeDown > 30)
			{
				p_beaconMiddle.transform.position = new Vector2(-5.38f, 0);
			}
			Failing();
		}
		else if (m_cubeDown < m_listCubeB.Count) //点击次数小于白色格子
		{
			// Too few squares: the grid cells from m_cubeDown onward drop instead.
			for (int i = m_cubeDown; i < m_listCubeB.Count; i++)
			{
				m_listCubeB[i].transform.GetChild(1).GetComponent <SpriteRenderer>().sortingOrder = 10;
				iTween.MoveTo(m_listCubeB[i].gameObject, iTween.Hash(new object[]
				{
					"y",-5.36f,
					"time",1.0f,
					"easetype",iTween.EaseType.linear
				}
				));
			}
			yield return new WaitForSeconds(1.1f);
			// Marks the left edge of the first unfilled cell, e.g. 5 answered on a 2 x 4 grid
			// marks the left of column 2.
			p_beaconMiddle.transform.position = new Vector2(m_listCubeB[m_cubeDown].transform.position.x - m_cubeW / 2, 0);
			Failing();
		}
		else
		{
			// Exact match: level 0 passes here, while level 2 goes on to judge the perimeter.
			if (m_currentLevel == 0)
			{
				PassTrouble();    //通关
			}
			if (m_currentLevel == 2)
			{
				yield return new WaitForSeconds(0.2f);
				StartCoroutine(MoveWire());
			}
		}
	}

	private IEnumerator MoveWire()
	{
		// First expands the outline segments from zero scale, then flies the first outline-count
		// answer wires onto them with matching rotation.
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < m_listWire.Count; i++)
		{

			//放大  伸出标杆
			iTween.ScaleTo(m_listWire[i].gameObject, iTween.Hash(new object[]
			{
				"x",1f,
				"y",1,
				"time",0.5f,
				"easetype", iTween.EaseType.easeOutBack
			}
			));
		}

		yield return new WaitForSeconds(0.6f);

		//掉落
		for (int i = 0; i < m_listWire.Count; i++)
		{
			iTween.MoveTo(m_listTopicWire[i].gameObject, iTween.Hash(
				new object[]
				{
				"x",m_listWire[i].transform.position.x,
				"y",m_listWire[i].transform.position.y,
				"time",0.8f,
				"easetype",iTween.EaseType.linear
				}
				));
			iTween.RotateTo(m_listTopicWire[i].gameObject, iTween.Hash(
				new object[]
				{
					"x",m_listWire[i].transform.eulerAngles.x,
					"y",m_listWire[i].transform.eulerAngles.y,
					"z",m_listWire[i].transform.eulerAngles.z,
					"time",0.8f,
					"easetype",iTween.EaseType.linear
				}
				));
		}

		// The perimeter label is the last entry in m_listText in both levels 1 and 2.
		if (m_currentLevel == 1)
		{
			m_listText[m_listText.Count - 1].transform.position = new Vector2(100f, 100f);     //隐藏
		}
		else if (m_currentLevel == 2)
		{
			m_listText[m_listText.Count - 1].transform.position = new Vector2(100f, 100f);     //隐藏
		}

		yield return new WaitForSeconds(0.9f);      //延迟


		// Too many wires: the extras drop to y -5.5 and the marker is placed at the first surplus
		// answer wire's x when a branch matches.
		if (m_wireDown > m_listWire.Count)     //点击次数大于白线
		{
			for (int i = m_listWire.Count; i < m_wireDown; i++)
			{
				//前置
				m_listTopicWire[i].transform.GetChild(0).GetComponent <SpriteRenderer>().sortingOrder = 8;
				iTween.MoveTo(m_listTopicWire[i].gameObject, iTween.Hash(new object[]
				{
					"y",-5.5f,
					"time",0.8f,
					"easetype",iTween.EaseType.linear
				}
				));
			}
			yield return new WaitForSeconds(0.9f);
			if (m_listWire.Count < 15 && m_wireDown > 15)
			{
				p_beaconMiddle.transform.position = new Vector2(-5.38f, 0);
			}
			else if (m_listWire.Count < 15 && m_wireDown <= 15)
			{
				p_beaconMiddle.transform.position = new Vector2(m_listTopicWire[m_listWire.Count].transform.position.x, 0);
			}
			else if (m_listWire.Count > 15 && m_listWire.Count < 30 && m_wireDown <= 30)
			{
				p_beaconMiddle.transform.position = new Vector2(m_listTopicWire[m_listWire.Count].transform.position.x, 0);
			}
			else if (m_listWire.Count > 30 && m_listWire.Count < 45)
			{
				p_beaconMiddle.transform.position = new Vector2(m_listTopicWire[m_listWire.Count].transform.position.x, 0);
			}
			else if (m_listWire.Count > 15 && m_listWire.Count <= 30 && m_wireDown > 30)
			{
				p_beaconMiddle.transform.position = new Vector2(-5.38f, 0);
			}
			Failing();
		}
		else if (m_wireDown < m_listWire.Count) //点击次数小于白线
		{
			// Too few wires: the outline segments from m_wireDown onward drop, and the marker goes
			// to a fixed x.
			for (int i = m_wireDown; i < m_listWire.Count; i++)
			{
				m_listWire[i].transform.GetChild(0).GetComponent <SpriteRenderer>().sortingOrder = 8;
				iTween.MoveTo(m_listWire[i].gameObject, iTween.Hash(new object[]
				{
					"y",-5.5f,
					"time",1f,
					"easetype",iTween.EaseType.linear
				}
				));
			}
			yield return new WaitForSeconds(1.1f);
			p_beaconMiddle.transform.position = new Vector2(-4.67f, 0);
			Failing();
		}
		else if (m_wireDown == m_listWire.Count)
		{
			if (m_currentLevel == 1)
			{
				yield return new WaitForSeconds(0.1f);
				PassTrouble();    //通关
			}
			else if (m_currentLevel == 2)
			{
				// In level 2, the area answer is checked again, so passing requires both counts to
				// match.
				if (m_cubeDown == m_listCubeB.Count)
				{
					yield return new WaitForSeconds(0.1f);
					PassTrouble();    //通关
				}
			}
		}
	}

	//通关
	private void PassTrouble()
	{
		// Keeps input blocked after the result until NewTest clears the flag.
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish();
	}

	//失败
	private void Failing()
	{
		//考试失败时触发失败
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		Finish();
	}


	private void InitAllfont()
	{
		//由于该游戏中的提示文字是直接写在场景上的 所以只能用这种方式将当前选择的字体放到含该物体组件中
		m_textPrefabs.GetComponent <TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		// A TextMesh draws with its font's material, so the material is swapped together with the
		// font.
		m_textPrefabs.GetComponent <MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}


	/// <summary>
	/// Destroys every per-question object and template before BuildSectionUI appends new ones, so
	/// list indices such as m_listPole[0] refer to the new question. The counters are reset because
	/// the commit logic counts from zero.
	/// </summary>
	protected override void NewTest()
	{
		//在进入下一个考试之前将上一个考题的物体清除
		DesstroyList(m_listTopicCube);
		DesstroyList(m_listTopicWire);
		DesstroyList(m_listCubeB);
		DesstroyList(m_listText);
		DesstroyList(m_listWire);
		DesstroyList(m_listPole);
		Destroy(m_bj);
		Destroy(m_cube);
		Destroy(m_bluebd);
		Destroy(m_pole);
		Destroy(m_text);
		Destroy(m_wire);
		Destroy(m_number);
		Destroy(m_bd);
		m_wirew = 0;
		m_cubeW=0;
		m_cubeH=0;
		m_click = 0;
		m_cubeDown = 0;
		m_wireDown = 0;
		m_duringAnimation = false;
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}

	//清空列表(清空的同时清空列表里的内容)
	private void DesstroyList(List<GameObject> list)
	{
		// Each object is destroyed before the list is emptied, so no destroyed entries remain in
		// the list.
		for (int i = 0; i < list.Count; i++)
		{
			Destroy(list[i]);
		}
		list.Clear();
	}

	/// <summary>
	/// Forwards to the base implementation; Finish calls this on failure.
	/// </summary>
	private new void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	//动画
	private void StartAnimation()
	{
	}

	//判断通关或失败
	private void Finish()
	{
		// On success, the question index advances before the progress is computed: after the third
		// correct answer progress is 3 / 7 ≈ 0.43, and after the seventh it is 1.
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second, then hands control to OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
}
