/*
 * Runs a number-line fraction exercise in which each test shows a fraction a/b above a 0-to-1 axis
 * and the player drags a tree sideways along it. Releasing the tree starts a coroutine that splits
 * the axis into b arcs, marks the first a of them, then drops the player character at the end of
 * arc a. If that point falls inside a fixed window around the tree, the character lands on it and
 * the test passes; otherwise it falls into the water. InitGameVariables draws every fraction up
 * front into per-level lists indexed by m_currentTest, BuildSectionUI builds the scene for the
 * current entry, and NewTest destroys it all and rebuilds. MouseActions and Update share m_shield
 * and m_obj for the drag, and m_duringAnimation blocks input while the sequence plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Derives from SectionManager, which supplies the p_-prefixed player, asset bundle, beacons,
/// status bar and blocking flag used throughout, and the virtual steps overridden here.
/// </summary>
public class FractionsOnNumberLineManager : SectionManager 
{
	GameObject m_bj;//场景背景
	GameObject m_down;//坐标轴
	GameObject m_symmetry;//左右对称轴
	GameObject m_topic;//题目
	GameObject m_text;//形式文字
	GameObject m_up;//碎片
	GameObject m_click;//碎片2
	GameObject m_parabola;//抛物线
	GameObject m_head;//一个选项
	GameObject m_tree;//树
	GameObject m_water;//水
	GameObject m_sea;//海调
	GameObject m_down2;//下边
	GameObject m_down3;//采坐标
	/// <summary>
	/// The object being dragged; set on press and cleared on release, and Update does nothing while
	/// it is null.
	/// </summary>
	GameObject m_obj;//具体的子物体
	/// <summary>
	/// Index into the current level's numerator and denominator lists; it advances only when Finish
	/// records a pass, so a failed or redone test reuses the same fraction.
	/// </summary>
	int m_currentTest;
	bool m_currentTestIsCorrect;
	bool m_duringAnimation; 
	/// <summary>
	/// Number of fractions drawn per level, and the denominator of the score in Finish.
	/// </summary>
	int m_maxTest = 7;
	/// <summary>
	/// Chooses which list pair is read: levels 0, 1 and 4 have their own lists, and levels 2 and 3
	/// share m_listmolecule2 and m_listdenominator2.
	/// </summary>
	int m_currentLevel;

	/// <summary>
	/// Tick objects for the axis ends, one per m_downcount, cloned by InItGraph.
	/// </summary>
	List<GameObject> m_listdown = new List<GameObject>();//坐标点列表
	/// <summary>
	/// m_listtopic, m_listdown2 and m_listhead get one entry per arc from PatarathirdPosition and
	/// are indexed in step with the three arc-point lists.
	/// </summary>
	List<GameObject> m_listtopic = new List<GameObject>();//挡住的题
	List<GameObject> m_listdown2 = new List<GameObject>();//放在坐标轴上下点
	List<GameObject> m_listhead =new List <GameObject>();//二分一上架的人
	/// <summary>
	/// Subdivision ticks, filled only for levels 2 and 3 by Downdicvede.
	/// </summary>
	List <GameObject> m_listdowndivede=new List<GameObject>();//等分坐标点列表

	//所有预制
	GameObject m_bjPrefabs;//场景背景
	GameObject m_downPrefabs;//坐标轴
	GameObject m_symmetryPrefabs;//中间线
	GameObject m_topicPrefabs;//题目
	GameObject m_textPrefabs;//文字
	GameObject m_upPrefabs;//碎片
	GameObject m_clickPrefabs;//碎片气泡？
	GameObject m_parabolaPrefabs;//抛物线
	GameObject m_headPrefabs;//选项同上面的人
	GameObject m_treePrefabs;
	GameObject m_waterPrefabs;
	GameObject m_seaPrefabs;
	GameObject m_down2Prefabs;//下边
	GameObject m_down3Prefabs;//采坐标
	bool m_drawline=false;//布尔值画线

	//坐标点数量变量
	int m_numerator0;int m_denominator0;int m_lastDenominator0; int m_denominator1;
	int m_lastDenominator1;int m_numerator1; int m_denominator2;int m_lastDenominator2;
	int m_numerator2;int m_denominator4;int m_lastDenominator4;int m_numerator4;

	/// <summary>
	/// Straight lines from drawBundleLines, rebuilt on each call; mParatlines holds one spline per
	/// arc from SParat and lasts for the whole test.
	/// </summary>
	List<VectorLine> ListLines =new List<VectorLine>();//滚动线列表
	List<VectorLine> mParatlines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer whose contents are overwritten for each straight line drawn.
	/// </summary>
	Vector2[] linePoints = new Vector2[]{Vector2.zero,Vector2.zero};
	/// <summary>
	/// Spline resolution; PointAdd sizes the spline point buffer to m_segment + 1, which is 101
	/// points.
	/// </summary>
	int m_segment = 100; 
	/// <summary>
	/// True between press and release on the tree; while set and the screen is not blocked, Update
	/// moves the tree with the pointer.
	/// </summary>
	bool m_shield = false;

	/// <summary>
	/// Each phase of PaintAllPatara adds one start and one stop point, giving a single straight
	/// line, and clears both before the next phase.
	/// </summary>
	List<Vector2> m_listvecStart = new List<Vector2>();//滚动线起始位置列表
	List<Vector2> m_listvecStop = new List<Vector2>();//滚动线结束位置列表

	/// <summary>
	/// The three control points of each arc: the arc start on the axis, a peak half a spacing to
	/// the right and 1.5 higher, and an end point just short of the next tick.
	/// </summary>
	List<Vector2> mListvecfirst = new List<Vector2>();//抛物线第一个点位置列表
	List<Vector2> mListvecsecond = new List<Vector2>();//抛物线第二个点位置列表
	List<Vector2> mListvecthird = new List<Vector2>();//抛物线第三个点位置列表

	List<int> m_listmolecule0 = new List<int>();//分子筛子——int类型
	List<int> m_listdenominator0 = new List<int>();//分母筛子——int类型
	List<int> m_listmolecule1 = new List<int>();//分子筛子——int类型
	List<int> m_listdenominator1 = new List<int>();//分母筛子——int类型
	List<int> m_listmolecule2 = new List<int>();//分子筛子——int类型
	List<int> m_listdenominator2 = new List<int>();//分母筛子——int类型
	List<int> m_listmolecule4 = new List<int>();//分子筛子——int类型
	List<int> m_listdenominator4 = new List<int>();//分母筛子——int类型

	/// <summary>
	/// Count of whole-number ticks on the axis; every level sets it to 2, so the axis carries only
	/// 0 and 1.
	/// </summary>
	int m_downcount;//分数坐标等分点
	VectorLine line;//滚动线线
	/// <summary>
	/// Guards the one-time VectorCanvas setup in drawBundleLines and SParat; PaintAllPatara and
	/// NewTest reset it.
	/// </summary>
	bool draw=false;//布尔值画线
	Material lineMaterial ;

	Vector2 m_vecfirst;
	Vector2 m_vecsecond ;
	Vector2 m_vecthird;
	Vector2[] lin ;
	/// <summary>
	/// Three-point buffer that PointAdd fills for each arc before appending it to mListarray.
	/// </summary>
	Vector2[] lineParatPoints = new Vector2[]{Vector2.zero,Vector2.zero,Vector2.zero};

	/// <summary>
	/// Control-point arrays that SParat turns into splines, one spline per entry; cleared in
	/// NewTest.
	/// </summary>
	List<Vector2[]> mListarray = new List<Vector2[]>();

	//Manager.cs的Start()函数
	void Start ()
	{
		BuildCommonUI ();//创建公共UI.
		LoadAssetBundle (); //这是Section自己的Assetbundle.
		// Must follow LoadAssetBundle, since it edits the text prefab loaded there.
		InitAllfont();
		// Must come before BuildSectionUI, which reads the list entries at m_currentTest.
		InitGameVariables (); //初始化关卡信息.
		m_currentTest = 0;//设置当前检测变量为0.
		BuildSectionUI ();//本关描述的UI.
	}

	/// <summary>
	/// Drag handler: each frame while a drag is active, the grabbed object follows the pointer
	/// horizontally.
	/// </summary>
	void Update()
	{
		if (m_shield && !p_blocked) 
		{
			if (m_obj == null) 
			{
				return;
			}

			Vector3 vect1 = Camera.main.WorldToScreenPoint (m_obj.transform.position);
			// The z of 10 sets the distance from the camera at which the pointer's screen position
			// is turned into a world point.
			Vector3 vect2 = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10f);
			Vector3 vectWorld = Camera.main.ScreenToWorldPoint (vect2);

			// The tree moves only while the pointer is inside this fixed rectangle; outside it the
			// tree stays at its last position instead of jumping to the edge.
			if(vectWorld.x < 7.5f && vectWorld.x > -7.31f && vectWorld.y > -5.7f && vectWorld.y < 4.5f)
			{
				// Only x follows the pointer; y is kept and z is pinned to 0.
				m_obj.transform.position = new Vector3 (vectWorld.x, m_obj.transform.position.y,0f);		
			}

			// The bubble tracks the tree's x and keeps its own height.
			m_click.transform.position = new Vector2 (m_obj.transform.position.x, m_click.transform.position.y);
		}

	}

	//初始化所有的关联
	protected override void LoadAssetBundle ()
	{
		// Every prefab that BuildSectionUI instantiates comes from here, so this must run first;
		// each name has to match an asset in the section bundle.
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section5_bj");
		m_downPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_down");
		m_symmetryPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_symmetry");
		m_topicPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_topic");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_text");
		m_upPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_up");
		m_clickPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_click");
		m_parabolaPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_parabola");
		m_headPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_head");
		m_treePrefabs =  p_assetBundle.LoadAsset<GameObject>("section5_tree");
		m_waterPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_water");
		m_seaPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_sea");
		m_down2Prefabs = p_assetBundle.LoadAsset<GameObject>("section5_down2");
		m_down3Prefabs = p_assetBundle.LoadAsset<GameObject>("section5_down3");
	}

    //初始化变量信息，获取当前关卡，初始化参数
	protected override void InitGameVariables ()
	{
		// Fills all m_maxTest entries of only the current level's lists; the other levels' lists
		// stay empty.
		m_currentLevel = GameController.Instance.currentLevel;//获取当前关卡

		// Fixed start position for the player; MovePlay1 later moves it onto the chosen arc.
		p_player.transform.position=new Vector2(-3.72f,7.99f);
		for (int i = 0; i < m_maxTest; i++) 
		{
			if (m_currentLevel == 0) 
			{
				m_downcount=2;

				// Level 0 always uses numerator 1, so its fractions are unit fractions 1/1 to 1/4.
				m_numerator0 = 1;            
				// Each draw is retried until it differs from the previous test's value, so two
				// tests in a row never share a denominator. m_lastDenominator0 starts at 0, which
				// Random.Range(1, 5) never returns, so the first draw always passes.
				do {
					m_denominator0 = Random.Range (1, 5);
				} 
				while (m_lastDenominator0 == m_denominator0);
				m_lastDenominator0 = m_denominator0;

				//赋值
				m_listmolecule0.Add(m_numerator0);
				m_listdenominator0.Add(m_denominator0);
			}

			else if (m_currentLevel==1)
			{
				m_downcount=2;

				do
				{
					// The denominator is 2 to 5. The numerator from Random.Range(1, m_denominator1) is 1 to
					// denominator - 1, a proper fraction.
					m_denominator1=Random.Range(2,6);
				}while(m_lastDenominator1==m_denominator1);
				m_lastDenominator1=m_denominator1;
				m_listdenominator1.Add(m_denominator1);           


				// Upper bound is exclusive, so with denominator 5 the numerator is 1 to 4.
				m_numerator1=Random.Range(1,m_denominator1);
				m_listmolecule1.Add(m_numerator1);
			}

			else if (m_currentLevel == 2||m_currentLevel==3) 
			{
				m_downcount = 2;

				do 
				{
					// Levels 2 and 3 draw denominators 1 to 8; denominators above 5 get tenth
					// ticks in Downdicvede.
					m_denominator2 = Random.Range(1, 9);
				} 
				while (m_lastDenominator2 == m_denominator2);
				m_lastDenominator2 = m_denominator2;
				m_listdenominator2.Add(m_denominator2);

				// m_lastDenominator2 was just set equal to m_denominator2, so this draws 1 to
				// denominator - 1; for a denominator of 1 the integer range is empty and
				// Random.Range returns its minimum, giving 1/1.
				m_numerator2 = Random.Range(1, m_lastDenominator2);
				m_listmolecule2.Add(m_numerator2);
			}

			else if (m_currentLevel == 4) 
			{
				m_downcount=2;

				do 
				{
					m_denominator4=Random.Range(1,9);
				} 
				while (m_lastDenominator4==m_denominator4);
				m_lastDenominator4=m_denominator4;
				m_listdenominator4.Add(m_denominator4);

				// Same scheme as levels 2 and 3, so denominator 1 again yields 1/1.
				m_numerator4 = Random.Range(1,m_denominator4);
				m_listmolecule4.Add(m_numerator4);
			}
		}
	}

    //每一关描述界面UI的方法函数
	protected override void BuildSectionUI ()
	{
		// Both outcome beacons start far off screen; Pass and PassN1 later move one of them to the
		// player's position.
		p_beaconRight.transform.position = new Vector2 (50f, 0f);
		p_beaconLeft.transform.position = new Vector2 (-50f, 0f);
		p_beaconMiddle.transform.localScale = new Vector2 (0f, 0f);
        //实例化场景背景
		m_bj = Instantiate (m_bjPrefabs, Vector2.zero, Quaternion.identity); 
		// Only the sprite is taken from the background instance and put on the scene's existing
		// "Background" object; m_bj itself is destroyed in NewTest.
		GameObject.Find ("Background").GetComponent <SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
        //实例化坐标轴
		m_down = Instantiate(m_downPrefabs,new Vector2(100f,100f),Quaternion.identity);            
		m_down2 = Instantiate(m_down2Prefabs,new Vector2(100f,100f),Quaternion.identity);
		m_down3 = Instantiate(m_down3Prefabs,new Vector2(100f,100f),Quaternion.identity);
		m_symmetry = Instantiate(m_symmetryPrefabs,new Vector2(0,-3f),Quaternion.identity);
		m_topic = Instantiate(m_topicPrefabs,new Vector2(0,3.79f),Quaternion.identity);
		m_text = Instantiate(m_textPrefabs,new Vector2(100,100f),Quaternion.identity);
		m_up = Instantiate(m_upPrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_click = Instantiate(m_clickPrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_parabola = Instantiate(m_parabolaPrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_head = Instantiate(m_headPrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_tree = Instantiate (m_treePrefabs, new Vector2 (0f, -5.09f), Quaternion.identity);
		// Instantiate appends "(Clone)" to names, so the tree is renamed to make the
		// four-character "tree" prefix test in the mouse handlers match.
		m_tree.name = "tree";
		m_water = Instantiate (m_waterPrefabs, new Vector2 (100, 100), Quaternion.identity);
		m_sea = Instantiate(m_seaPrefabs,new Vector2(0f,-5.78f),Quaternion.identity);

		// The bubble starts under the tree at axis height, and Update keeps it aligned with the
		// tree.
		m_click.transform.position = new Vector2 (m_tree.transform.position.x, m_symmetry.transform.position.y);//点击气泡被碎片初始化位置

		// Builds m_listdown before the topic texts are set; PatarathirdPosition later measures the
		// axis from these ticks.
		InitInterface();//下边和绿色人
        //每一关题目上分别初始化分数
		if(m_currentLevel==0)
		{
			// On the topic object, child 0 holds the numerator text and child 2 the denominator
			// text; child 1 is the fraction bar sprite.
			m_topic.transform.GetChild(0).GetComponent<TextMesh>().text=""+m_listmolecule0[m_currentTest];
			m_topic.transform.GetChild(2).GetComponent<TextMesh>().text=""+m_listdenominator0[m_currentTest];
		}
		else if (m_currentLevel==1)
		{
			m_topic.transform.GetChild(0).GetComponent<TextMesh>().text=""+m_listmolecule1[m_currentTest];
			m_topic.transform.GetChild(2).GetComponent<TextMesh>().text=""+m_listdenominator1[m_currentTest];
		}
		else if (m_currentLevel==2||m_currentLevel==3)
		{
			m_topic.transform.GetChild(0).GetComponent<TextMesh>().text=""+m_listmolecule2[m_currentTest];
			m_topic.transform.GetChild(2).GetComponent<TextMesh>().text=""+m_listdenominator2[m_currentTest];
		}
		else if (m_currentLevel==4)
		{
			m_topic.transform.GetChild(0).GetComponent<TextMesh>().text=""+m_listmolecule4[m_currentTest];
			m_topic.transform.GetChild(2).GetComponent<TextMesh>().text=""+m_listdenominator4[m_currentTest];
		}

		if (m_currentLevel == 2 || m_currentLevel == 3) 
		{
			Downdicvede();
		}
	}

	///<summary>
	///初始坐标轴上刻度
	///</summary>
	void InitInterface()
	{
		// m_down is passed in but InItGraph only reassigns its own parameter, so m_down is
		// unchanged and the ticks are cloned from m_downPrefabs.
		InItGraph(m_down,m_downcount,m_listdown,m_downPrefabs);//0到1的坐标点初始化

		if (m_currentLevel == 0 || m_currentLevel == 1)
		{
			for (int i = 0; i < m_listdown.Count; i++) 
			{
				// With m_downcount 2, tick 0 goes to x -7.5 labelled "0" and tick 1 to x 7.5
				// labelled "1"; y is the axis line raised by a quarter of the axis sprite's
				// height.
				m_listdown [i].transform.position = new Vector2 (-7.5f + i * 15f, m_symmetry.transform.position.y + m_down.GetComponent<SpriteRenderer> ().bounds.size.y / 4);
				m_listdown [i].transform.GetChild (0).GetComponent<TextMesh> ().text = "" + i;
			}
		}

		else if (m_currentLevel == 2|| m_currentLevel == 3) 
		{
			for (int i = 0; i < m_listdown.Count; i++) 
			{
				// Same layout as levels 0 and 1.
				m_listdown [i].transform.position = new Vector2 (-7.5f + i * 15f, m_symmetry.transform.position.y + m_down.GetComponent<SpriteRenderer> ().bounds.size.y / 4);
				m_listdown [i].transform.GetChild (0).GetComponent<TextMesh> ().text = "" + i;
			}
		}

		else if (m_currentLevel == 4)
		{
			for (int i = 0; i < m_listdown.Count; i++) 
			{
				// Same layout again; a level outside 0 to 4 leaves the ticks at their spawn
				// position.
				m_listdown [i].transform.position = new Vector2 (-7.5f + i * 15f, m_symmetry.transform.position.y + m_down.GetComponent<SpriteRenderer> ().bounds.size.y / 4);
				m_listdown [i].transform.GetChild (0).GetComponent<TextMesh> ().text = "" + i;
			}
		}

	}

	///<summary>
	///分母数量大于四的坐标轴划分布件
	///</summary>
	void Downdicvede()
	{
		// Adds fraction ticks between 0 and 1 for the current denominator d, either halves of 1/d
		// or tenths.
		int denominator=0;
		denominator = m_listdenominator2 [m_currentTest];
		// For d up to 5 the axis gets 2d - 1 ticks in steps of 1/(2d); for d = 3 that is five
		// ticks labelled 1/6 to 5/6 at x -5, -2.5, 0, 2.5 and 5.
		if (denominator <= 5) 
		{
			for (int i = 0; i < 2 * denominator - 1; i++) 
			{
				var temp = Instantiate (m_down3);
				m_listdowndivede.Add (temp);
			}

			for (int i = 0; i < m_listdowndivede.Count; i++) 
			{
				m_listdowndivede [i].transform.GetChild (0).GetComponent<TextMesh> ().text = "" + (i+1);
				m_listdowndivede [i].transform.GetChild (1).GetComponent<TextMesh> ().text = "" + 2 * denominator;
				// Spacing is the 15-unit axis length divided by 2d, counted from the left end at
				// -7.5; all ticks sit at y -4.
				m_listdowndivede [i].transform.position = new Vector2 (-7.5f + 15f / (2 * denominator) * (i+1), -4f);
			}

		}

		else 
		{
			// For d from 6 to 8 the axis is marked in tenths instead: nine ticks labelled 1/10 to
			// 9/10 at x -6 to 6 in steps of 1.5.
			for (int i = 0; i < 9; i++) 
			{
				var temp = Instantiate (m_down3);
				m_listdowndivede.Add (temp);
			}

			for (int i = 0; i < m_listdowndivede.Count; i++) 
			{
				m_listdowndivede [i].transform.GetChild (0).GetComponent<TextMesh> ().text = "" + (i+1);
				m_listdowndivede [i].transform.GetChild (1).GetComponent<TextMesh> ().text = "" + 10;
				m_listdowndivede [i].transform.position = new Vector2 (-7.5f + 1.5f * (i+1), -4f);
			}
		}
	}

	///<summary>
	///初始化坐标轴点
	///</summary>
	void InItGraph(GameObject obj,int a,List<GameObject> list,GameObject objPrefab)
	{
		for (int i = 0; i < a; i++) 
		{
			// Each clone's name gets its index appended, for example the prefab's clone name
			// followed by 0 then 1.
			obj = Instantiate (objPrefab);
			obj.name =obj.name+i;
			list.Add(obj);
		}
	}

	void RedoCurrentTest()
	{
		// NewTest rebuilds for the unchanged m_currentTest, so the redo shows the same fraction
		// again.
		m_currentTestIsCorrect = false;
		NewTest ();          
	}

	void iOSMouseActions(GameObject sender, string eventString)
	{
		// Requires a sender name of at least four characters; Substring throws on shorter names.
		string temp = sender.name.Substring (0, 4);

		if (temp == "tree") 
		{
			if (eventString == "down") 
			{
				// Press on the tree starts the drag that Update carries out.
				m_shield = true;
				m_obj = sender;
			}

			if (eventString == "up") 
			{
				m_shield = false;
				m_obj = null;
				// Release ends the drag and disables the tree's collider so it cannot be grabbed
				// again until NewTest rebuilds the tree, then starts the answer sequence.
				m_tree.GetComponent<BoxCollider2D>().enabled=false;
				StartCoroutine (PaintAllPatara());                 
			}

			StartAnimation ();

		}
	}

	//处理交互
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// All input, the redo button included, is ignored while the answer sequence or the outcome
		// motion is running.
		if(m_duringAnimation)
		{
			return;
		}

		base.MouseActions (sender, eventString);

		//检查当前是不是锁屏
		if(p_blocked)
		{
			return;
		}

		//检查是否点击返回键，如果点击进入重做
		if (sender == p_redo && eventString == "down")
		{
			// Redo fires on press; the click then goes on to the checks below.
			RedoCurrentTest ();
			ChangeiOSConfirmButton (false);                       
		}

		//检查点击是不是顶上buutonbar的点击
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		// The tablet path and the desktop branch below handle the tree the same way.
		if (ResourceManager.Instance.isTablet) 
		{
			iOSMouseActions (sender,eventString);
		}

		else
		{
			string temp = sender.name.Substring (0, 4);

			if (temp == "tree") 
			{
				if (eventString == "down") 
				{
					m_shield = true;
					m_obj = sender;
				}

				if (eventString == "up") 
				{
					m_shield = false;
					m_obj = null;
					m_tree.GetComponent<BoxCollider2D>().enabled=false;
					// Same release handling as the tablet path: stop dragging, lock the tree and
					// start the sequence.
					StartCoroutine (PaintAllPatara());                 
				}

				if (eventString == "exit")
				{
				}

				StartAnimation ();
			}
		}
	}

	///<summary>
	///滚动线平行形成的抛物线
	///</summary>
	IEnumerator PaintAllPatara()
	{
		// Plays the answer in two phases, first d arcs for the denominator, then a arcs for the
		// numerator, and ends by moving the player.
		m_duringAnimation= true;
		m_click.transform.position = new Vector2 (100f, 100f);
		// Cleared so the VectorCanvas setup runs again for lines drawn in this sequence.
		draw=false;
		// Builds d arcs, their labels, markers and heads, all hidden at first.
		TransmitPoint ();//抛物线路程点

		// Line start is the first arc's peak raised by 2.
		m_listvecStart.Add (new Vector2(mListvecsecond[0].x,mListvecsecond[0].y + 2f));//滚动线位置点传入

		//分母数量
		if (m_currentLevel == 0) 
		{
			// Line stop is the peak of the last arc, index d - 1; for d = 4 the spacing is 3.75,
			// so the line runs from x -5.625 to 5.625.
			m_listvecStop.Add (new Vector2 (mListvecsecond [m_listdenominator0 [m_currentTest] - 1].x,mListvecsecond [m_listdenominator0 [m_currentTest] - 1].y + 2f));
		}

		else if (m_currentLevel==1)
		{
			m_listvecStop.Add (new Vector2 (mListvecsecond [m_listdenominator1 [m_currentTest] - 1].x,mListvecsecond [m_listdenominator1 [m_currentTest] - 1].y + 2f));
		}

		else if (m_currentLevel == 2||m_currentLevel==3) 
		{
			m_listvecStop.Add (new Vector2 (mListvecsecond [m_listdenominator2 [m_currentTest] - 1].x,mListvecsecond [m_listdenominator2 [m_currentTest] - 1].y + 2f));
		}

		else if (m_currentLevel == 4) 
		{
			m_listvecStop.Add (new Vector2 (mListvecsecond [m_listdenominator4 [m_currentTest] - 1].x,mListvecsecond [m_listdenominator4 [m_currentTest] - 1].y + 2f));
		}


		//题目为需求附着到碎片的分母上天上去分母文字初始化样式
		GameObject fenmu=Instantiate(m_text,m_topic.transform.GetChild (2).transform.position,Quaternion.identity);
			fenmu.GetComponent<TextMesh> ().text = m_topic.transform.GetChild(2).GetComponent<TextMesh>().text;               
			fenmu.transform.localScale = new Vector2 (0f, 0f);
			fenmu.name = "fenmu";
			iTween.ScaleTo (fenmu, iTween.Hash ("x", 1, "y", 1, "time", 0.5f,  "easetype", iTween.EaseType.linear));
			iTween.MoveTo (fenmu, iTween.Hash ("x", (m_listvecStart [0].x + m_listvecStop [0].x) / 2f, "y", m_listvecStart [0].y + m_up.GetComponent<SpriteRenderer> ().bounds.size.y / 2 + 1.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			m_topic.transform.GetChild(2).GetComponent<TextMesh>().color = new Color32 (170, 170, 170, 255);

		// Waits slightly longer than the 0.5 s tweens before removing the flying copy.
		yield return new WaitForSeconds(0.6f);

		Destroy(fenmu);                   

		drawBundleLines(m_listvecStart,m_listvecStop);//画滚动线并生成

		if (m_currentLevel == 0) 
		{
			for (int i = 0; i < m_listdenominator0[m_currentTest]; i++) 
			{
				// One marker per arc is placed under each peak at line height; they were created
				// at zero scale.
				m_listdown2 [i].transform.position = new Vector2 (mListvecsecond[i].x,m_listvecStart [0].y);
			}

			// The m_up sprite is centred on the line and rests on it, with the "d×" label 1.5
			// above.
			m_up.transform.position = new Vector2 ((m_listvecStart [0].x + m_listvecStop [0].x) / 2f, m_listvecStart [0].y+m_up.GetComponent<SpriteRenderer> ().bounds.size.y / 2);
			m_text.GetComponent<TextMesh> ().fontSize = 100;
			m_text.GetComponent<TextMesh> ().text = m_topic.transform.GetChild (2).GetComponent<TextMesh> ().text + "×";
			m_text.transform.position = new Vector2 (m_up.transform.position.x, m_up.transform.position.y + 1.5f);
			yield return new WaitForSeconds (0.5f);

			for (int i = 0; i < m_listdenominator0 [m_currentTest]; i++) 
			{
				// Markers grow to full size over 0.5 s, and the next wait lets them finish.
				iTween.ScaleTo (m_listdown2 [i].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f,  "easetype", iTween.EaseType.linear));
			}

			yield return new WaitForSeconds(0.55f);

			// Creates every arc's spline, parked off screen by SParat; the loop below brings the
			// first d into view.
			PointAdd();

			for(int i=0;i<m_listdenominator0[m_currentTest];i++)
			{
				// Brings spline i back from its parked spot; the x offset is derived from the
				// arc's end point, the VectorCanvas position and a fixed shift.
				mParatlines[i].rectTransform.localPosition = new Vector2( mListvecthird [i].x-GameObject.Find("VectorCanvas").transform.position.x-7.4f,mParatlines[i].rectTransform.localPosition.y);
				// Each arc gets its small label above the peak; the labels were cloned from the
				// topic, so they read 1 over the current denominator.
				m_listtopic[i].transform.position = new Vector2(mListvecsecond[i].x+0.1f,mListvecsecond[i].y+0.8f);
				// The negative y scale shows the head flipped vertically.
				m_listhead[i].transform.localScale=new Vector2(0.6f,-0.6f);       
			}		
		}
			

		else if(m_currentLevel==1)
		{        
			// Same steps as level 0 with level 1's denominator.
			for (int i = 0; i < m_listdenominator1[m_currentTest]; i++) 
			{
				m_listdown2 [i].transform.position = new Vector2 (mListvecsecond[i].x,m_listvecStart [0].y);
			}

			m_up.transform.position = new Vector2 ((m_listvecStart [0].x + m_listvecStop [0].x) / 2f, m_listvecStart [0].y+m_up.GetComponent<SpriteRenderer> ().bounds.size.y / 2);
			m_text.GetComponent<TextMesh> ().fontSize = 100;
			m_text.GetComponent<TextMesh> ().text = m_topic.transform.GetChild (2).GetComponent<TextMesh> ().text + "×";
			m_text.transform.position = new Vector2 (m_up.transform.position.x, m_up.transform.position.y + 1.5f);
			yield return new WaitForSeconds (0.5f);

			for (int i = 0; i < m_listdenominator1 [m_currentTest]; i++) 
			{
				iTween.ScaleTo (m_listdown2 [i].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f,  "easetype", iTween.EaseType.linear));
			}

			yield return new WaitForSeconds(0.55f);

			PointAdd();

			for(int i=0;i<m_listdenominator1[m_currentTest];i++)
			{
				mParatlines[i].rectTransform.localPosition = new Vector2( mListvecthird [i].x-GameObject.Find("VectorCanvas").transform.position.x-7.4f,mParatlines[i].rectTransform.localPosition.y);
				m_listtopic[i].transform.position = new Vector2(mListvecsecond[i].x+0.1f,mListvecsecond[i].y+0.8f);
				m_listhead[i].transform.localScale=new Vector2(0.6f,-0.6f);		        
			}
		}

		else if(m_currentLevel==2||m_currentLevel==3)
		{
			// Same steps as level 0 with the shared level 2 and 3 denominator.
			for (int i = 0; i < m_listdenominator2[m_currentTest]; i++) 
			{
				m_listdown2 [i].transform.position = new Vector2 (mListvecsecond[i].x,m_listvecStart [0].y);
			}

			m_up.transform.position = new Vector2 ((m_listvecStart [0].x + m_listvecStop [0].x) / 2f, m_listvecStart [0].y+m_up.GetComponent<SpriteRenderer> ().bounds.size.y / 2);
			m_text.GetComponent<TextMesh> ().fontSize = 100;
			m_text.GetComponent<TextMesh> ().text = m_topic.transform.GetChild (2).GetComponent<TextMesh> ().text + "×";
			m_text.transform.position = new Vector2 (m_up.transform.position.x, m_up.transform.position.y + 1.5f);
			yield return new WaitForSeconds (0.5f);

			for (int i = 0; i < m_listdenominator2 [m_currentTest]; i++) 
			{
				iTween.ScaleTo (m_listdown2 [i].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f,  "easetype", iTween.EaseType.linear));
			}

			yield return new WaitForSeconds(0.55f);

			PointAdd();

			for(int i=0;i<m_listdenominator2[m_currentTest];i++)
			{
				mParatlines[i].rectTransform.localPosition = new Vector2( mListvecthird [i].x-GameObject.Find("VectorCanvas").transform.position.x-7.4f,mParatlines[i].rectTransform.localPosition.y);
				m_listtopic[i].transform.position = new Vector2(mListvecsecond[i].x+0.1f,mListvecsecond[i].y+0.8f);
				m_listhead[i].transform.localScale=new Vector2(0.6f,-0.6f);		        

			}
		}

		else if(m_currentLevel==4)
		{
			// Same steps as level 0 with level 4's denominator.
			for (int i = 0; i < m_listdenominator4[m_currentTest]; i++) 
			{
				m_listdown2 [i].transform.position = new Vector2 (mListvecsecond[i].x,m_listvecStart [0].y);
			}

			m_up.transform.position = new Vector2 ((m_listvecStart [0].x + m_listvecStop [0].x) / 2f, m_listvecStart [0].y+m_up.GetComponent<SpriteRenderer> ().bounds.size.y / 2);
			m_text.GetComponent<TextMesh> ().fontSize = 100;
			m_text.GetComponent<TextMesh> ().text = m_topic.transform.GetChild (2).GetComponent<TextMesh> ().text + "×";
			m_text.transform.position = new Vector2 (m_up.transform.position.x, m_up.transform.position.y + 1.5f);
			yield return new WaitForSeconds (0.5f);

			for (int i = 0; i < m_listdenominator4 [m_currentTest]; i++) 
			{
				iTween.ScaleTo (m_listdown2 [i].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
			}

			yield return new WaitForSeconds(0.55f);

			PointAdd();

			for(int i=0;i<m_listdenominator4[m_currentTest];i++)
			{
				mParatlines[i].rectTransform.localPosition = new Vector2( mListvecthird [i].x-GameObject.Find("VectorCanvas").transform.position.x-7.4f,mParatlines[i].rectTransform.localPosition.y);
				m_listtopic[i].transform.position = new Vector2(mListvecsecond[i].x+0.1f,mListvecsecond[i].y+0.8f);
				m_listhead[i].transform.localScale=new Vector2(0.6f,-0.6f);		        

			}
		}                          

        yield return new WaitForSeconds(0.5f);

		// Clears the denominator phase so the numerator phase can draw a new line.
		m_listvecStop.Clear();
		m_listvecStart.Clear();

        for (int e = 0; e < ListLines.Count; e++)
		{
			VectorLine.Destroy(ListLines);
		}

        ListLines.Clear();

		// Marker 0 is hidden here, and the loop from index 1 hides the later arcs' splines, heads,
		// markers and labels, so arc 0's spline, head and label stay on screen.
		m_listdown2 [0].transform.position= new Vector2 (100f, 100f);
		m_listdown2 [0].transform.localScale = new Vector2 (0f, 0f);

		for (int i = 1; i < mListvecfirst.Count; i++)
		{			
			mParatlines[i].rectTransform.position = new Vector2 (100f, 0f);
			m_listhead [i].transform.localScale = new Vector2 (0f, 0f);
			m_listdown2 [i].transform.position = new Vector2 (100f, 100f);
			m_listdown2 [i].transform.localScale=new Vector2(0f,0f);
			m_listtopic [i].transform.position = new Vector2 (100f, 100f);
		}

		m_up.transform.position = new Vector2 (100f, 100f);
		// Clears the "d×" label before the numerator phase.
		m_text.GetComponent<TextMesh> ().text = string.Empty;
		yield return new WaitForSeconds(0.5f);
        //分子数量
		m_listvecStart.Add (new Vector2(mListvecsecond[0].x,mListvecsecond[0].y + 2f));//再次画滚动线

		if (m_currentLevel == 0) 
		{
			m_listvecStop.Add (new Vector2 (mListvecsecond [m_listmolecule0 [m_currentTest] - 1].x,mListvecsecond [m_listmolecule0 [m_currentTest] - 1].y + 2f));
		}

		else if (m_currentLevel == 1) 
		{
			m_listvecStop.Add (new Vector2 (mListvecsecond [m_listmolecule1 [m_currentTest] - 1].x,mListvecsecond [m_listmolecule1 [m_currentTest] - 1].y + 2f));
		}

		else if (m_currentLevel == 2||m_currentLevel==3) 
		{
			m_listvecStop.Add (new Vector2 (mListvecsecond [m_listmolecule2 [m_currentTest] - 1].x,mListvecsecond [m_listmolecule2 [m_currentTest] - 1].y + 2f));
		}

		else if (m_currentLevel == 4) 
		{
			m_listvecStop.Add (new Vector2 (mListvecsecond [m_listmolecule4 [m_currentTest] - 1].x,mListvecsecond [m_listmolecule4 [m_currentTest] - 1].y + 2f));
		}

		//对气泡题目中的分子文字进行放大且附着到下一段滚动线的起始位置
		GameObject fenzi=Instantiate(m_text,m_topic.transform.GetChild(2).transform.position,Quaternion.identity);                 
			fenzi.GetComponent<TextMesh> ().text = m_topic.transform.GetChild(0).GetComponent<TextMesh>().text;                 
			fenzi.transform.localScale = new Vector2 (0f, 0f);
			fenzi.name = "fenzi";
			iTween.ScaleTo (fenzi, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
			// The flying copy moves in x over the first 0.5 s and in y after a 0.5 s delay.
			iTween.MoveTo (fenzi, iTween.Hash ("x", (m_listvecStart [0].x + m_listvecStop [0].x) / 2f,"time",0.5f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo (fenzi, iTween.Hash ("y", m_listvecStart [0].y + m_up.GetComponent<SpriteRenderer> ().bounds.size.y / 2 + 1.5f, "time", 0.5f,"delay",0.5f,"easetype", iTween.EaseType.linear));
			m_topic.transform.GetChild(0).GetComponent<TextMesh>().color = new Color32 (170, 170, 170, 255);

		// Waits for both moves, 0.5 + 0.5 s, plus a small margin.
		yield return new WaitForSeconds(1.1f);

		Destroy(fenzi);

		drawBundleLines (m_listvecStart, m_listvecStop);

		if (m_currentLevel == 0) 
		{      
			// Same steps as the denominator phase over a arcs; the splines already exist, so
			// PointAdd is not called again.
			for (int i = 0; i < m_listmolecule0 [m_currentTest]; i++) 
			{
				m_listdown2 [i].transform.position = new Vector2 (mListvecsecond[i].x,m_listvecStart [0].y);
			}

			m_up.transform.position = new Vector2 ((m_listvecStart [0].x + m_listvecStop [0].x) / 2f, m_listvecStart [0].y+m_up.GetComponent<SpriteRenderer> ().bounds.size.y / 2);
			m_text.GetComponent<TextMesh> ().fontSize = 100;
			m_text.GetComponent<TextMesh> ().text = m_topic.transform.GetChild (0).GetComponent<TextMesh> ().text + "×";
			m_text.transform.position = new Vector2 (m_up.transform.position.x, m_up.transform.position.y + 1.5f);
			yield return new WaitForSeconds (0.5f);

			for (int i = 0; i < m_listmolecule0 [m_currentTest]; i++) 
			{
				iTween.ScaleTo (m_listdown2 [i].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
			}

			yield return new WaitForSeconds(0.55f);

			for(int i=0;i<m_listmolecule0[m_currentTest];i++)
			{
				mParatlines[i].rectTransform.localPosition = new Vector2( mListvecthird [i].x-GameObject.Find("VectorCanvas").transform.position.x-7.4f,mParatlines[i].rectTransform.localPosition.y);
				m_listtopic[i].transform.position = new Vector2(mListvecsecond[i].x+0.1f,mListvecsecond[i].y+0.8f);
				m_listhead[i].transform.localScale=new Vector2(0.6f,-0.6f);		       
			}
		}

		else if (m_currentLevel == 1) 
		{
			// Same numerator steps for level 1.
			for (int i = 0; i < m_listmolecule1[m_currentTest]; i++) 
			{
				m_listdown2 [i].transform.position = new Vector2 (mListvecsecond[i].x,m_listvecStart [0].y);
			}

			m_up.transform.position = new Vector2 ((m_listvecStart [0].x + m_listvecStop [0].x) / 2f, m_listvecStart [0].y+m_up.GetComponent<SpriteRenderer> ().bounds.size.y / 2);
			m_text.GetComponent<TextMesh> ().fontSize = 100;
			m_text.GetComponent<TextMesh> ().text = m_topic.transform.GetChild (0).GetComponent<TextMesh> ().text + "×";
			m_text.transform.position = new Vector2 (m_up.transform.position.x, m_up.transform.position.y + 1.5f);
			yield return new WaitForSeconds (0.5f);

			for (int i = 0; i < m_listmolecule1[m_currentTest]; i++) 
			{
				iTween.ScaleTo (m_listdown2 [i].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
			}

			yield return new WaitForSeconds(0.55f);

			for(int i=0;i<m_listmolecule1[m_currentTest];i++)
			{
				mParatlines[i].rectTransform.localPosition = new Vector2( mListvecthird [i].x-GameObject.Find("VectorCanvas").transform.position.x-7.4f,mParatlines[i].rectTransform.localPosition.y);
				m_listtopic[i].transform.position = new Vector2(mListvecsecond[i].x+0.1f,mListvecsecond[i].y+0.8f);
				m_listhead[i].transform.localScale=new Vector2(0.6f,-0.6f);		        
			}

			mParatlines[0].rectTransform.localPosition=new Vector2 (mParatlines[0].rectTransform.localPosition.x,mParatlines[0].rectTransform.localPosition.y);
		}

		else if (m_currentLevel == 2||m_currentLevel==3) 
		{            
			// Same numerator steps for levels 2 and 3.
			for (int i = 0; i < m_listmolecule2[m_currentTest]; i++) 
			{
				m_listdown2 [i].transform.position = new Vector2 (mListvecsecond[i].x,m_listvecStart [0].y);
			}

			m_up.transform.position = new Vector2 ((m_listvecStart [0].x + m_listvecStop [0].x) / 2f, m_listvecStart [0].y+m_up.GetComponent<SpriteRenderer> ().bounds.size.y / 2);
			m_text.GetComponent<TextMesh> ().fontSize = 100;
			m_text.GetComponent<TextMesh> ().text = m_topic.transform.GetChild (0).GetComponent<TextMesh> ().text + "×";
			m_text.transform.position = new Vector2 (m_up.transform.position.x, m_up.transform.position.y + 1.5f);
			yield return new WaitForSeconds (0.5f);

			for (int i = 0; i < m_listmolecule2[m_currentTest]; i++) 
			{
				iTween.ScaleTo (m_listdown2 [i].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
			}

			yield return new WaitForSeconds(0.55f);

			for(int i=0;i<m_listmolecule2[m_currentTest];i++)
			{
				mParatlines[i].rectTransform.localPosition = new Vector2( mListvecthird [i].x-GameObject.Find("VectorCanvas").transform.position.x-7.4f,mParatlines[i].rectTransform.localPosition.y);
				m_listtopic[i].transform.position = new Vector2(mListvecsecond[i].x+0.1f,mListvecsecond[i].y+0.8f);
				m_listhead[i].transform.localScale=new Vector2(0.6f,-0.6f);		        
			}

			mParatlines[0].rectTransform.localPosition=new Vector2 (mParatlines[0].rectTransform.localPosition.x,mParatlines[0].rectTransform.localPosition.y);
		}

		else if (m_currentLevel == 4) 
		{

			// Same numerator steps for level 4.
			for (int i = 0; i < m_listmolecule4[m_currentTest]; i++) 
			{
				m_listdown2 [i].transform.position = new Vector2 (mListvecsecond[i].x,m_listvecStart [0].y);
			}

			m_up.transform.position = new Vector2 ((m_listvecStart [0].x + m_listvecStop [0].x) / 2f, m_listvecStart [0].y+m_up.GetComponent<SpriteRenderer> ().bounds.size.y / 2);
			m_text.GetComponent<TextMesh> ().fontSize = 100;
			m_text.GetComponent<TextMesh> ().text = m_topic.transform.GetChild (0).GetComponent<TextMesh> ().text + "×";
			m_text.transform.position = new Vector2 (m_up.transform.position.x, m_up.transform.position.y + 1.5f);
			yield return new WaitForSeconds (0.5f);

			for (int i = 0; i < m_listmolecule4[m_currentTest]; i++) 
			{
				iTween.ScaleTo (m_listdown2 [i].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
			}

			yield return new WaitForSeconds(0.55f);

			for(int i=0;i<m_listmolecule4[m_currentTest];i++)
			{
				mParatlines[i].rectTransform.localPosition = new Vector2( mListvecthird [i].x-GameObject.Find("VectorCanvas").transform.position.x-7.4f,mParatlines[i].rectTransform.localPosition.y);
				m_listtopic[i].transform.position = new Vector2(mListvecsecond[i].x+0.1f,mListvecsecond[i].y+0.8f);
				m_listhead[i].transform.localScale=new Vector2(0.6f,-0.6f);		        
			}

			mParatlines[0].rectTransform.localPosition=new Vector2 (mParatlines[0].rectTransform.localPosition.x,mParatlines[0].rectTransform.localPosition.y);
		}

		yield return new WaitForSeconds(0.7f);

		// Drops the player at the end of arc a and decides the outcome.
		MovePlay1();//移动
	
	}

    ///<summary>
    ///抛物线起始点和终止点
    ///</summary>
	void PatarathirdPosition(List<int> list,int b)
	{
		// Spacing is the axis length over (m_downcount - 1) times the denominator; with ends at
		// -7.5 and 7.5 and d = 4 it is 15 / 4 = 3.75.
		float m_spacing = (m_listdown[m_listdown.Count - 1].transform.position.x - m_listdown[0].transform.position.x) / ((m_downcount - 1) * list[m_currentTest]);    
		// Appends b arcs; the arc lists are cleared only in NewTest, so each call extends them.
		for (int i = 0; i < b; i++)
		{
			//起始段启始位置
			mListvecfirst.Add (new Vector2(m_listdown[0].transform.position.x + m_spacing * i,m_symmetry.transform.position.y));
			mListvecsecond.Add (new Vector2( mListvecfirst [i].x + m_spacing / 2f, mListvecfirst [i].y + 1.5f));
			// The end point stops 0.1 short of the next tick and sits 0.1 above the axis.
			mListvecthird.Add (new Vector2(mListvecsecond [i].x + m_spacing / 2f - 0.1f, mListvecfirst [i].y + 0.1f)); //終点段終點位置

			// Label clone parked off screen with child 0 set to "1"; the denominator text comes
			// from the topic as it is when cloned.
			GameObject ParaTopic = Instantiate (m_topic, new Vector2(100f, 100f), Quaternion.identity);
			ParaTopic.transform.localScale = new Vector2 (0.6f, 0.6f);
			ParaTopic.transform.GetChild (0).GetComponent<TextMesh> ().text = "" + 1;
			ParaTopic.transform.GetChild (0).GetComponent<TextMesh> ().color = new Color32(41,162,255,255);
			ParaTopic.transform.GetChild (2).GetComponent<TextMesh> ().color = new Color32(41,162,255,255);
			ParaTopic.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(41,162,255,255);
			m_listtopic.Add (ParaTopic);

			GameObject ParaDown2 = Instantiate (m_down2);
			// Markers start at zero scale and are grown by iTween in PaintAllPatara.
			ParaDown2.transform.localScale = new Vector2 (0f, 0f);
			m_listdown2.Add (ParaDown2);

			float angleAB = Mathf.Atan2 (1.5f, m_spacing / 2f);

			// Head sits at the arc's end point and starts at zero scale.
			GameObject ParaHead = Instantiate (m_head, new Vector2 ((mListvecthird [i].x - 0.044f ), (mListvecthird [i].y + 0.1f - 0.023f)), Quaternion.identity);
			ParaHead.transform.localScale = new Vector2 (0f, 0f);
			// Tilts the head by the arc's descent angle: with spacing 3.75, atan2(1.5, 1.875) is
			// about 38.7°, so z is about 70 - 38.7 = 31.3°.
			ParaHead.transform.rotation = Quaternion.Euler (0, 0, -Mathf.Atan2 (1.5f,m_spacing / 2) * Mathf.Rad2Deg + 70);
			ParaHead.GetComponent<SpriteRenderer> ().color = new Color32(41,162,255,255);
			m_listhead.Add (ParaHead);           
		}
	}

    ///<summary>
    ///抛物线起始段启始位置，终点位段终点位置传入布尔值为滚动线做准备并生成抛物线
    ///</summary>
	void TransmitPoint()
	{
		if (m_currentLevel == 0) 
		{
			// Since m_downcount is 2, b is just the denominator, one arc per step of 1/d.
			PatarathirdPosition (m_listdenominator0, (m_downcount-1)*m_listdenominator0[m_currentTest]);
		}

		else if (m_currentLevel == 1) 
		{
			PatarathirdPosition (m_listdenominator1, (m_downcount-1)*m_listdenominator1[m_currentTest]);
		}

		else if (m_currentLevel == 2||m_currentLevel==3) 
		{
			PatarathirdPosition (m_listdenominator2, (m_downcount-1)*m_listdenominator2[m_currentTest]);
		}

		else if (m_currentLevel == 4) 
		{
			PatarathirdPosition (m_listdenominator4, (m_downcount-1)*m_listdenominator4[m_currentTest]);
		}

	}
        
    ///<summary>
    ///小人所在的平行线点有的布尔值转化好让小人运动
    ///</summary>
	void PartyTransmitPoint()
	{
		// Builds arcs for the numerator count a instead of d, while the spacing is still based on
		// the denominator list.
		if (m_currentLevel == 0) 
		{
			PatarathirdPosition (m_listdenominator0, m_listmolecule0[m_currentTest]);
		}

		else if (m_currentLevel == 1) 
		{
			PatarathirdPosition (m_listdenominator1, m_listmolecule1[m_currentTest]);
		}
		else if (m_currentLevel == 2) 
		{
			PatarathirdPosition (m_listdenominator2, m_listmolecule2[m_currentTest]);
		}

		else if (m_currentLevel == 4) 
		{
			PatarathirdPosition (m_listdenominator4, m_listmolecule4[m_currentTest]);
		}

	}
        
    ///<summary>
    ///小人运动
    ///</summary>
	void MovePlay1()
	{
		// Raises the player's sorting order to 20, above the VectorCanvas order of 10.
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 20;

		if (m_currentLevel == 0) 
		{
			// Puts the player's feet on arc a's end point, shifted 0.1 right; for 3/4 the end
			// point x is 3.65, so the player stands at 3.75, three quarters of the way along the
			// axis.
			p_player.transform.position = new Vector2 (mListvecthird [m_listmolecule0 [m_currentTest]-1].x+0.1f, mListvecthird [m_listmolecule0 [m_currentTest]-1].y+p_player.GetComponent<SpriteRenderer> ().bounds.size.y/2);
		}

		else if (m_currentLevel==1)
		{
			p_player.transform.position = new Vector2 (mListvecthird [m_listmolecule1 [m_currentTest]-1].x+0.1f, mListvecthird [m_listmolecule1 [m_currentTest]-1].y+p_player.GetComponent<SpriteRenderer> ().bounds.size.y/2);
		}

		else if (m_currentLevel == 2||m_currentLevel==3)
		{
			p_player.transform.position = new Vector2 (mListvecthird [m_listmolecule2 [m_currentTest]-1].x+0.1f, mListvecthird [m_listmolecule2 [m_currentTest]-1].y+p_player.GetComponent<SpriteRenderer> ().bounds.size.y/2);
		}

		else if (m_currentLevel == 4)
		{
			p_player.transform.position = new Vector2 (mListvecthird [m_listmolecule4 [m_currentTest]-1].x+0.1f, mListvecthird [m_listmolecule4 [m_currentTest]-1].y+p_player.GetComponent<SpriteRenderer> ().bounds.size.y/2);
		}

		
		p_playerAnimator.SetInteger ("walkstatus", 2);

		// Hit test: the player's x must lie strictly between 0.8 left and 1.25 right of the tree's
		// x, using where the drag left the tree.
		if (p_player.transform.position.x > m_tree.transform.position.x - 0.8f && p_player.transform.position.x < m_tree.transform.position.x + 1.25f)
		{
			// iTween calls the oncomplete method by name on this object, so renaming MovePlay2,
			// MovePlay3, Pass or PassN1 silently breaks the chain.
			iTween.MoveTo(p_player,iTween.Hash("y",m_tree.transform.position.y+2.11f,"speed",4,"easetype", iTween.EaseType.linear,"oncomplete", "MovePlay3","oncompletetarget", gameObject));
		}
		else 
		{
			// On a miss the player drops only to 1 above the tree's y before MovePlay2 takes over.
			iTween.MoveTo(p_player,iTween.Hash("y",m_tree.transform.position.y+1f,"speed",4,"easetype", iTween.EaseType.linear,"oncomplete", "MovePlay2","oncompletetarget", gameObject));
		}
	}
        
    ///<summary>
    ///小人掉到水中
    ///</summary>
	void MovePlay2()
	{
		// Places the splash just below the player and removes it after 0.5 s.
		m_water.transform.position = new Vector2 (p_player.transform.position.x, p_player.transform.position.y - 0.62f);
		m_water.transform.localScale = new Vector2 (1, 1);
		Destroy (m_water, 0.5f);
		// Sorting order 2 draws the falling player behind higher-ordered objects.
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 2;
		m_duringAnimation = true;
		// Records the failure through Finish before the fall continues.
		m_currentTestIsCorrect = false;
		Finish ();
		// Continues the fall to y -7, then moves the left beacon there in PassN1.
		iTween.MoveTo(p_player,iTween.Hash("y",- 7f,"speed",4,"easetype", iTween.EaseType.linear,"oncomplete", "PassN1","oncompletetarget", gameObject));
	}
        
    ///<summary>
    ///小人到达树上
    ///</summary>
	void MovePlay3()
	{
		// Parenting the player to the tree makes it ride along when the tree slides away.
		p_player.transform.parent=m_tree.transform;
		m_duringAnimation = true;
		// Marks the pass, which advances m_currentTest inside Finish.
		m_currentTestIsCorrect = true;
		Finish ();
		// The tree then slides to x 10 and Pass moves the right beacon to the player.
		iTween.MoveTo(m_tree,iTween.Hash("x",10f,"speed",4,"easetype", iTween.EaseType.linear,"oncomplete", "Pass","oncompletetarget", gameObject));

	}
        
	void Pass()
	{
		p_beaconRight.transform.position=p_player.transform.position;
	}

	void PassN1()
	{
		p_beaconLeft.transform.position = p_player.transform.position;
	}
        
    ///<summary>
    ///文字初始化被defalutchinesefont
    ///</summary>
	void InitAllfont()
	{
		// Changes the loaded prefab itself, so m_text and every text cloned from it use the
		// default Chinese font; needs LoadAssetBundle to have run.
		m_textPrefabs.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
	}
        
    ///<summary>
    ///销毁重做用的方法
    ///</summary>
	protected override void NewTest ()
	{
		// Destroys every object, line and list built for the test, resets the per-test flags and
		// calls BuildSectionUI for the current m_currentTest.
		m_shield = false;
		m_listvecStart.Clear ();
		m_listvecStop.Clear ();

		// Removes the clones held in the lists before their template instances below are
		// destroyed.
		DesstroyList (m_listdown);
		DesstroyList (m_listtopic);
		DesstroyList (m_listdown2);
		DesstroyList (m_listhead);
		DesstroyList (m_listdowndivede);

		Destroy (m_bj);
		Destroy (m_down);
		Destroy (m_symmetry);
		Destroy (m_topic);
		Destroy (m_text);
		Destroy (m_up);
		Destroy (m_click);
		Destroy (m_parabola);
		Destroy (m_head);
		Destroy (m_tree);
		Destroy (m_water);
		Destroy (m_sea);
		Destroy (m_down2);
		Destroy (m_down3);

		// Arc points must be emptied, or the next PatarathirdPosition would append after the old
		// arcs.
		mListvecfirst.Clear ();
		mListvecsecond.Clear ();
		mListvecthird.Clear ();

		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy (ListLines);
		}

		ListLines.Clear ();

		for (int i = 0; i < mParatlines.Count; i++)
		{
			VectorLine.Destroy (mParatlines);
		}

		mParatlines.Clear ();

		// Removes the line canvas so a fresh one is set up by the next draw, which the reset of
		// draw below allows.
		if (GameObject.Find ("VectorCanvas") != null) {
			Destroy (GameObject.Find ("VectorCanvas"));     
		}

		mListarray.Clear ();
		// Restores the default spline resolution.
		m_segment = 100;
		m_duringAnimation = false;
		draw = false;

		// Rebuilds the scene and its topic text from the unchanged level lists.
		BuildSectionUI ();
		ChangeiOSConfirmButton (false);
	}

	///<summary>
	///销毁列表物体
	///</summary>
	void DesstroyList(List<GameObject> list)
	{
		// Destroy takes effect at frame end; the list is emptied right away so no stale entries
		// remain.
		for (int i = 0; i < list.Count; i++) 
		{
			Destroy (list[i]);
		}

		list.Clear ();      
	}

	///<summary>
	///更新失败播放的动画
	///</summary>
	void UpdatePlayerOnFailure()
	{
		// Only forwards to the base implementation.
		base.UpdatePlayerOnFailure ();
	}

	///<summary>
	///开始动画
	///</summary>
	void StartAnimation()
	{

	}

	///<summary>
	///结束当前测试
	///</summary>
	void Finish ()
	{  
		if (m_currentTestIsCorrect) 
		{
			// Success advances to the next fraction before scoring; after the third pass the score
			// is 3 / 7, about 0.43.
			m_currentTest = m_currentTest + 1;
			float m_score = (float)m_currentTest / (float)m_maxTest;
			UpdateStatusBarOnSuccess (m_score);
		}
		else 
		{
			// On failure m_currentTest stays put, so the next test reuses the same fraction.
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	///<summary>
	///测试完成之后最终的等待
	///</summary>
	IEnumerator WaitOnFailure()
	{
		// Waits one second before reporting the test as finished.
		yield return new WaitForSeconds(1f);
		OnTestFinished ();
	}

	///<summary>
	///滚动线
	///</summary>
	void drawBundleLines(List<Vector2> list1,List<Vector2> list2)
	{
		// Removes the previous straight lines, then draws one dark line for each start and stop
		// pair in the field lists.
		for (int e = 0; e < ListLines.Count; e++) 
		{
			VectorLine.Destroy (ListLines);
		}

		ListLines.Clear ();

		for (int i = 0; i < m_listvecStop.Count; i++) 
		{                       
			linePoints [0] = m_listvecStart [i];
			linePoints [1] = m_listvecStop [i];
			line = new VectorLine ("Line", linePoints,p_defaultMaterial, 0.05f);
			line.SetColor (new Color32 (43, 42, 42, 255));
			line.Draw ();
			ListLines.Add(line);                
		}

		// The first time per test that the VectorCanvas exists, it is switched to world space so
		// lines share world coordinates with the sprites, with sorting order 10; draw keeps this
		// from repeating.
		if (GameObject.Find ("VectorCanvas") && !draw) 
		{        
			draw = true;
			var c = GameObject.Find ("VectorCanvas");
			c.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			c.GetComponent<Canvas> ().sortingOrder = 10;
		}
	}

	///<summary>
	///平行线
	///</summary>
	void PointAdd()
	{
		// Copies each arc's three points into the shared buffer and appends it for SParat.
		for (int i = 0; i < mListvecfirst.Count; i++) 
		{
			lineParatPoints [0] = mListvecfirst [i];
			lineParatPoints [1] = mListvecsecond [i];
			lineParatPoints [2] = mListvecthird [i];

			mListarray.Add (lineParatPoints);
		}

		// Point buffer for each spline: m_segment segments need m_segment + 1 points.
		lin = new Vector2[m_segment + 1];
		lineMaterial = p_defaultMaterial;
		SParat ();
	}
	
	///<summary>
	///通过三点形成曲线
	///</summary>
	void SParat()
	{
		// Builds one blue, continuous, welded spline per entry, through its three control points.
		for (int i = 0; i < mListarray.Count; i++) 
		{
			line = new VectorLine ("line",lin,lineMaterial, 0.05f,LineType.Continuous, Joins.Weld);
			line.SetColor (new Color32 (41, 162, 255, 255));
			line.MakeSpline (mListarray [i]);
			line.Draw ();
			mParatlines.Add (line);
		}

		for (int i = 0; i < mParatlines.Count; i++) 
		{
			// Parks every spline at x 100 so none shows until PaintAllPatara moves it into view.
			mParatlines [i].rectTransform.position = new Vector2 (100f, 0f);
		}

		// Same one-time canvas setup as in drawBundleLines, for when the splines create the canvas
		// first.
		if (GameObject.Find ("VectorCanvas") && !draw) 
		{     
			draw = true;
			var c = GameObject.Find ("VectorCanvas");
			c.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			c.GetComponent<Canvas> ().sortingOrder = 10;
		}
	}
}
