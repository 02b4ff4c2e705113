/*
 * Runs counting rounds in which the player picks a number of cubes to fill a set of plates, checks
 * the pick against an expected count, and animates the result. InitGameVariables draws the data
 * for six rounds up front. BuildSectionUI instantiates templates off-screen and, depending on the
 * level, builds the topic board, the selection rows and the plates for the round at m_currentTest.
 * Each selection cube has a collider named "CC" plus its index in m_listCube, so the mouse
 * handlers read a count from that name, preview it on hover and, on commit, start MoveCube or
 * MoveCube1. Those coroutines tween cubes onto the plates and end in PassTrouble or Failing.
 * Finish advances m_currentTest only on success, NewTest destroys every spawned object and
 * rebuilds, and m_duringAnimation blocks input from commit until that rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Uses members from SectionManager, such as p_assetBundle, p_player, the beacons, p_redo,
/// p_statusBar and p_iOSConfirmButton, which this class only positions, compares against or passes
/// on.
/// </summary>
public class CMFruitMonsterManager : SectionManager {

	/// <summary>
	/// Scene objects built by BuildSectionUI; the cube, border and plate templates are parked at
	/// (100,100) out of view and copied by the Init methods, and NewTest destroys all of these
	/// fields.
	/// </summary>
	private GameObject m_bj;
	private GameObject m_cube;
	private GameObject m_cube1;
	private GameObject m_windom;
	private GameObject m_border;
	private GameObject m_plate;
	private GameObject m_plate1;
	private GameObject m_road;
	private GameObject m_wall;
	private GameObject m_text;
	private GameObject m_cube2;
	/// <summary>
	/// Cube widths from sprite bounds minus 0.001, used as the step between neighbouring cubes in a
	/// group, so adjacent cubes overlap by that small amount instead of showing a gap.
	/// </summary>
	private float m_cubeW;
	private float m_cube1W;
	
	/// <summary>
	/// Selectable cubes in pick order; a cube's index here equals the number in its collider's "CC"
	/// name, which the handlers and MoveCube rely on when they take the first N entries.
	/// </summary>
	private List<GameObject> m_listCube = new List<GameObject>();
	/// <summary>
	/// Topic board cubes; after building, only their count is used, through MoveCube1.
	/// </summary>
	private List<GameObject> m_listCube1 = new List<GameObject>();
	/// <summary>
	/// Target plates for the round, one per plate in m_listplate; MoveCube puts cube j on plate j /
	/// cubes per plate.
	/// </summary>
	private List<GameObject> m_listPlate = new List<GameObject>();
	private List<GameObject> m_listPlate1 = new List<GameObject>();
	private List<GameObject> m_listBorder = new List<GameObject>();
	/// <summary>
	/// Group holders cloned from a template in the non-zero levels, kept so NewTest can destroy
	/// them with their children.
	/// </summary>
	private List<GameObject> m_listempty = new List<GameObject>();
	/// <summary>
	/// Per-round data filled once by InitGameVariables and indexed by m_currentTest: cubes per
	/// plate, plate count, their product as the expected level 0 pick, and filled topic groups
	/// (only drawn when the level is not 0).
	/// </summary>
	private List<int> m_listtopiccube = new List<int>();
	private List<int> m_listplate = new List<int>();
	private List<int> m_listanswer = new List<int>();
	private List<int> m_listTopicplate1 = new List<int>();
	
	/// <summary>
	/// Current and previous draws, used only while InitGameVariables fills the per-round lists.
	/// </summary>
	private int m_plateCount = 0;
	private int m_lastPlateCount = 0;
	private int m_cubesPerPlate = 0;
	private int m_lastCubesPerPlate = 0;
	/// <summary>
	/// m_obj is the last cube collider hovered; m_obj2 is the one a commit or exit acts on, copied
	/// from m_obj on hover or desktop click.
	/// </summary>
	private GameObject m_obj;
	private GameObject m_obj2;
	/// <summary>
	/// Index of the round being played, 0 to m_maxTest - 1; Finish raises it only after a correct
	/// pick.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True from commit until NewTest rebuilds the scene; MouseActions ignores all input while it
	/// is set.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	private int m_maxTest = 6;
	
	/// <summary>
	/// Prefab assets filled by LoadAssetBundle and instantiated by BuildSectionUI.
	/// </summary>
	private GameObject m_bjPrefabs;
	private GameObject m_cubePrefabs;
	private GameObject m_cube1Prefabs;
	private GameObject m_windomPrefabs;
	private GameObject m_borderPrefabs;
	private GameObject m_platePrefabs;
	private GameObject m_plate1Prefabs;
	private GameObject m_roadPrefabs;
	private GameObject m_wallPrefabs;
	private GameObject m_textPrefabs;
	private GameObject m_cube2Prefabs;
	
	void Start () 
	{
		// Loading assets and drawing round data must both come before BuildSectionUI, which
		// instantiates the prefabs and reads m_currentLevel and the per-round lists for round 0.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
		// 初始化字体
		InitAllfont ();
	}
	
	void Update () 
	{
	}

	/// <summary>
	/// Looks up each prefab by name in p_assetBundle; LoadAsset returns null for a missing name,
	/// and the Instantiate call for that field in BuildSectionUI then fails.
	/// </summary>
	protected override void LoadAssetBundle () 
	{
		//item
		m_bjPrefabs = p_assetBundle.LoadAsset <GameObject> ("BG_section3_bj");
		m_cubePrefabs = p_assetBundle.LoadAsset <GameObject> ("section3_cube");
		m_cube1Prefabs = p_assetBundle.LoadAsset <GameObject> ("section3_cube1");
		m_windomPrefabs = p_assetBundle.LoadAsset <GameObject> ("section3_windom");
		m_borderPrefabs = p_assetBundle.LoadAsset <GameObject> ("section3_border");
		m_plate1Prefabs = p_assetBundle.LoadAsset <GameObject> ("section3_plate1");
		m_platePrefabs = p_assetBundle.LoadAsset <GameObject> ("section3_plate");
		m_roadPrefabs = p_assetBundle.LoadAsset <GameObject> ("section3_road");
		m_wallPrefabs = p_assetBundle.LoadAsset <GameObject> ("section3_wall");
		m_textPrefabs = p_assetBundle.LoadAsset <GameObject> ("section3_text");
		m_cube2Prefabs = p_assetBundle.LoadAsset <GameObject> ("section3_cube2");
	}
	//生成随机数据
	protected override void InitGameVariables ()
	{
		// The level is read once here and decides both whether filled-group data is drawn below
		// and which build path BuildSectionUI takes.
		m_currentLevel = GameController.Instance.currentLevel;
		// All six rounds are drawn up front, so redoing a round rebuilds it with the same numbers
		// rather than drawing new ones.
		for (int i = 0; i < m_maxTest; i++) 
		{
			//算法板
			do {
				// Plate count for each round is 1 to 5, and never the same as the round before,
				// because m_lastPlateCount holds the previous value.
				m_plateCount = Random.Range(1,6);
			} while (m_lastPlateCount == m_plateCount);
			m_lastPlateCount = m_plateCount;
			m_listplate.Add(m_plateCount);

			//操作板方块数
			do {
				// Cubes per plate are 2 to 6, and never the same as the round before (m_lastCubesPerPlate holds
				// the previous value). Keeping this at 2 or more avoids a zero divisor in the
				// spacing formulas.
				m_cubesPerPlate = Random.Range(2,7);
			} while (m_cubesPerPlate == m_lastCubesPerPlate);
			m_lastCubesPerPlate = m_cubesPerPlate;
			m_listtopiccube.Add(m_cubesPerPlate);                            		
			// Expected pick for level 0 rounds; e.g. 3 plates of 4 cubes gives 12.
			m_listanswer.Add(m_plateCount*m_cubesPerPlate);
			//操作板填充方块
			if(m_currentLevel != 0)
			{
				// Number of filled groups shown on the topic board, 1 to m_cubesPerPlate-1. MoveCube1 recovers
				// it as m_listCube1.Count / cubes per plate.
				int e = Random.Range(1,m_cubesPerPlate);
				m_listTopicplate1.Add(e);
			}

		}
	}

	//初始化场景，并命名
	private void InitTopic()
	{
		// Spreads the cubes evenly over 1.7 units, starting 1.05 left of the plate centre; with 5
		// cubes the step is 0.425, so x runs from 4.49 to 6.19.
		float m_scl = 1.6999998f/(m_listtopiccube[m_currentTest]-1);
		m_plate.transform.position = new Vector2 (5.54f,3.48f);
		for(int cub = 0; cub < m_listtopiccube[m_currentTest]; cub++)
		{
			GameObject m_cubeTopic = Instantiate(m_cube);
			// Topic cubes are for display only: disabling the child 0 collider keeps them out of
			// the "CC" hover and click handling, and hiding child 1 hides their label.
			m_cubeTopic.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
			m_cubeTopic.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			m_cubeTopic.transform.position = new Vector2(m_plate.transform.position.x-1.05f+m_scl*cub,3.199f);
			m_listCube1.Add(m_cubeTopic);
		}
		// With two cubes the step is the full 1.7, so each cube is pulled 0.35 inward, leaving
		// them 1.0 apart at x 4.84 and 5.84.
		if(m_listCube1.Count == 2)
		{
			m_listCube1[0].transform.position = new Vector2(m_listCube1[0].transform.position.x+0.35f,m_listCube1[0].transform.position.y);
			m_listCube1[1].transform.position = new Vector2(m_listCube1[1].transform.position.x-0.35f,m_listCube1[1].transform.position.y);
		}
	}
	/// <summary>
	/// Builds one group template out of view with a row of cubes parented to it, then clones it
	/// once per filled group onto the topic board, so each clone brings its own row of children.
	/// </summary>
	private void InitTopic1()
	{
		GameObject e = new GameObject ();
		e.name = "e";
		e.transform.position = new Vector2 (100f,100f);
		for(int cub = 0; cub < m_listtopiccube[m_currentTest]; cub++)
		{
			GameObject m_cube1Topic = Instantiate(m_cube1);
			// Each cube steps right by m_cube1W and its z drops by one, so later cubes in a row
			// sit at a smaller z than earlier ones.
			m_cube1Topic.transform.position = new Vector3(e.transform.position.x+m_cube1W*cub,e.transform.position.y,10-cub);
			m_cube1Topic.transform.parent = e.transform;
		}

		// One small plate per cube, stepped 0.5 apart from x 3.92.
		for(int plt = 0; plt < m_listtopiccube[m_currentTest]; plt++)
		{
			GameObject m_plate1Topic = Instantiate(m_plate1);                  					
			m_plate1Topic.transform.position = new Vector3(3.92f+0.5f*plt,3.1f,10-plt);
			m_listPlate1.Add(m_plate1Topic);
		}

		// The template goes into m_listPlate1 so that NewTest destroys it along with the plates.
		m_listPlate1.Add (e);

		// Needs m_listTopicplate1, which InitGameVariables fills only for non-zero levels;
		// BuildSectionUI calls this method only in those levels.
		for(int i = 0; i < m_listTopicplate1[m_currentTest]; i++)
		{
			GameObject dad = Instantiate(e);
			// Groups run left to right, each one row width plus 0.1 from the last; e.g. with 4
			// cubes, group 2 starts at 3.375 + 2*(4*m_cube1W + 0.1).
			dad.transform.position = new Vector2(3.375f+(m_cube1W*m_listtopiccube[m_currentTest]+0.1f)*i,3.6f);
			for(int j = 0; j < dad.transform.childCount;j++)
			{
				// Every cloned child is recorded, so m_listCube1.Count ends as filled groups times
				// cubes per plate.
				m_listCube1.Add(dad.transform.GetChild(j).gameObject);
			}
			m_listempty.Add(dad);
		}
	}
	//选择板
	private void InitAlternative()
	{
		// Two selection rows, the upper border at y 2.6 and the lower at 0.1.
		for(int i = 0; i < 2; i++)
		{
			GameObject m_borderwitch = Instantiate(m_border);
			m_borderwitch.transform.position = new Vector2(-7.99f,2.6f-2.5f*i);
			m_listBorder.Add(m_borderwitch);
		}
		// 34 loose cubes, 17 per row; cube j in the upper row sits at border x + 1 + 0.5j, and
		// from j = 17 the count restarts on the lower row.
		for (int j = 0; j < 34; j++) 
		{
			GameObject m_cubeSel = Instantiate(m_cube);
			if(j<17)
			{
				m_cubeSel.transform.position = new Vector2(m_listBorder[0].transform.position.x+0.5f*j+1,m_listBorder[0].transform.position.y+0.1f);
			}
			else
			{
				m_cubeSel.transform.position = new Vector2(m_listBorder[1].transform.position.x+0.5f*(j-17)+1,m_listBorder[1].transform.position.y+0.1f);
			}
			// Naming the collider child "CC"+j ties each pickable cube to its list index, so
			// hovering CC7 means a pick of 8 cubes.
			m_cubeSel.transform.GetChild(0).name = "CC"+j+"";
			// Every cube starts in its idle look, with the first sprite hidden, the second shown
			// and the label hidden; the hover code swaps the two sprites to highlight a cube.
			m_cubeSel.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_cubeSel.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			m_cubeSel.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			m_listCube.Add(m_cubeSel);
		}
	}
	/// <summary>
	/// Like InitAlternative, but the cubes come in groups of cubes-per-plate cloned from a template
	/// held out of view, so the rows read group by group.
	/// </summary>
	private void InitAlternative1()
	{
		GameObject e2 = new GameObject();
		e2.name = "e2";
		e2.transform.position = new Vector2(100f,100f);
		for(int cub = 0; cub < m_listtopiccube[m_currentTest]; cub++)
		{
			GameObject m_cubeSel = Instantiate(m_cube2);
			m_cubeSel.transform.position = new Vector3(e2.transform.position.x+m_cubeW*cub,e2.transform.position.y,10-cub);
			m_cubeSel.transform.parent = e2.transform;
		}
		for(int i = 0; i < 2; i++)
		{
			GameObject m_borderwitch = Instantiate(m_border);
			m_borderwitch.transform.position = new Vector2(-7.99f,2.6f-2.5f*i);
			m_listBorder.Add(m_borderwitch);
		}

		// Ten groups, five per row, each group one row width plus 0.5 from the next.
		for (int j = 0; j < 10; j++) 
		{
			GameObject e = Instantiate(e2);
			if(j<5)
			{
				e.transform.position = new Vector2(m_listBorder[0].transform.position.x+(m_cubeW*m_listtopiccube[m_currentTest]+0.5f)*j+0.5f,m_listBorder[0].transform.position.y+0.1f);
			}
			if(j>=5)
			{
				e.transform.position = new Vector2(m_listBorder[1].transform.position.x+(m_cubeW*m_listtopiccube[m_currentTest]+0.5f)*(j-5)+0.5f,m_listBorder[1].transform.position.y+0.1f);
			}

			for(int i = 0; i < e.transform.childCount;i++)
			{
				// Numbering runs on across groups as childCount*j+i, matching the order in which
				// cubes enter m_listCube; with 4 cubes per group, group 2 child 1 is CC9 and
				// m_listCube[9].
				e.transform.GetChild(i).GetChild(0).name = "CC"+(e.transform.childCount*j+i)+"";
				e.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				e.transform.GetChild(i).GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				e.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				m_listCube.Add(e.transform.GetChild(i).gameObject);
			}
			m_listempty.Add(e);
		}
		// The template is added last so that NewTest destroys it.
		m_listPlate1.Add (e2);
	}

	/// <summary>
	/// Places the round's plates left to right along y -3.64, 2.5 apart from x -4.52; five plates
	/// reach x 5.48.
	/// </summary>
	private void InitPlate()
	{
		for(int i = 0; i < m_listplate[m_currentTest]; i++)
		{
			GameObject m_plateHunt = Instantiate(m_plate);
			m_plateHunt.transform.position = new Vector2(-4.52f+i*2.5f,-3.64f);
			m_listPlate.Add(m_plateHunt);


		}

	}
	/// <summary>
	/// Same layout as InitPlate for the non-zero levels; both fill m_listPlate, which MoveCube1
	/// reads.
	/// </summary>
	private void InitPlate1()
	{
		for(int i = 0; i < m_listplate[m_currentTest]; i++)
		{
			GameObject m_plate1Hunt = Instantiate(m_plate);
			m_plate1Hunt.transform.position = new Vector2(-4.52f+i*2.5f,-3.64f);
			m_listPlate.Add(m_plate1Hunt);
			
			
		}
	}


	protected override void BuildSectionUI()
	{
		// The left and right beacon positions and the middle beacon's scale are reset on every
		// build; the middle beacon's position, which Failing moves, is not set here.
		p_beaconLeft.transform.position = new Vector2 (-11, 0);
		p_beaconRight.transform.position = new Vector2(10, 0);
		p_beaconMiddle.transform.localScale = new Vector2 (0.1f, 10);
		
		p_player.transform.position = new Vector2 (-9, -2.46f);
		
		m_bj = Instantiate (m_bjPrefabs,Vector2.zero,Quaternion.identity);
		// Templates are parked at (100,100), out of view, and only their copies are placed on the
		// board.
		m_cube = Instantiate(m_cubePrefabs,new Vector2(100,100),Quaternion.identity);
		m_cube1 = Instantiate(m_cube1Prefabs,new Vector2(100,100),Quaternion.identity);
		m_cube2 = Instantiate(m_cube2Prefabs,new Vector2(100,100),Quaternion.identity);
		m_windom = Instantiate(m_windomPrefabs,new Vector2(5.59f,3.6f),Quaternion.identity);
		m_border = Instantiate(m_borderPrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_plate = Instantiate(m_platePrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_plate1 = Instantiate(m_plate1Prefabs,new Vector2(100f,100f),Quaternion.identity);
		m_road = Instantiate(m_roadPrefabs,new Vector2(0,-4.27f),Quaternion.identity);
		m_wall = Instantiate(m_wallPrefabs,new Vector2(0f,-1.62f),Quaternion.identity);
		// The widths are read after the templates exist and before the Init calls, which use them
		// as spacing.
		m_cube1W = m_cube1.transform.GetChild (0).GetComponent<SpriteRenderer>().bounds.size.x-0.001f;
		m_cubeW = m_cube.transform.GetChild (2).GetComponent<SpriteRenderer> ().bounds.size.x-0.001f;
		// Level 0 builds loose cubes checked against a product; any other level builds grouped
		// cubes and a partly filled topic board.
		if(m_currentLevel == 0)
		{
			InitTopic ();
			InitAlternative();
			InitPlate();
		}else
		{
			InitTopic1 ();
			InitPlate1();
			InitAlternative1 ();
		}
	}
	/// <summary>
	/// Rebuilds the same round, since m_currentTest is left unchanged.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	/* ===============================================================================
	 * 
	 * MOUSE ACTIONS!
	 *
	 * ===============================================================================*/	
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		// On tablets, hovering ("enter") over a cube previews a pick and shows the confirm button,
		// and a "down" on that button commits the previewed pick.
		if(sender != p_iOSConfirmButton)
		{
			m_obj = sender;	
		}
		if(sender != p_iOSConfirmButton)
		{
			string temp = sender.name.Substring (0, 2);

			if (temp == "CC" &&eventString == "enter" )
			{	
				ChangeiOSConfirmButton (true);
				m_obj = sender;
				// Before a new preview, each cube whose collider is still enabled is reset and its
				// label texts cleared, because this path handles no "exit" event to undo the
				// previous preview.
				for(int i = 0; i < m_listCube.Count; i++)
				{
					if(m_listCube[i].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled == true)
					{
						m_listCube[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						
						m_listCube[i].transform.GetChild(1).GetChild(0).GetComponent<TextMesh>().text = "";
						m_listCube[i].transform.GetChild(1).GetChild(1).GetComponent<TextMesh>().text = "";
						m_listCube[i].transform.GetChild(1).GetChild(2).GetComponent<TextMesh>().text = "";
						m_listCube[i].transform.GetChild(1).GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
					}
				}
				// A name of "CC12" gives 13: the parsed index plus one is the number of cubes
				// picked, and that many leading entries of m_listCube are highlighted.
				int m_cubeNumber = int.Parse(m_obj.name.Substring(2, m_obj.name.Length-2))+1;
				for(int i = 0; i < m_cubeNumber; i++)
				{
					m_listCube[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listCube[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				}
				// The label sits on the hovered cube's parent, child 1; level 0 shows only the
				// count, while other levels show the count, the cubes per plate and an extra
				// sprite.
				m_obj.transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				if(m_currentLevel == 0)
				{
					m_obj.transform.parent.GetChild(1).GetChild(0).GetComponent<TextMesh>().text = m_cubeNumber+"";
				}else
				{
					m_obj.transform.parent.GetChild(1).GetChild(1).GetComponent<TextMesh>().text = m_cubeNumber+"";
					m_obj.transform.parent.GetChild(1).GetChild(2).GetComponent<TextMesh>().text = m_listtopiccube[m_currentTest]+"";
					m_obj.transform.parent.GetChild(1).GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
				}
				// Remembered for the confirm press, which acts on m_obj2 rather than on the
				// sender.
				m_obj2 = m_obj;

			}	
			
		}
		else if(sender == p_iOSConfirmButton )
		{
			// m_obj2 must have been set by an earlier hover, since the commit reads the count from
			// its name.
			string temp = m_obj2.name.Substring (0, 2);
			if(temp == "CC" &&eventString == "down")
			{
				ChangeiOSConfirmButton (false); 
				// Blocks all further input through MouseActions until NewTest resets it.
				m_duringAnimation = true;
				int m_cubeNumber = int.Parse(m_obj2.name.Substring(2, m_obj2.name.Length-2))+1;
				m_obj2.transform.parent.GetChild(1).GetChild(0).GetComponent<TextMesh>().text = "";
				m_obj2.transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				m_obj2.transform.parent.GetChild(1).GetChild(1).GetComponent<TextMesh>().text = "";
				m_obj2.transform.parent.GetChild(1).GetChild(2).GetComponent<TextMesh>().text = "";
				m_obj2.transform.parent.GetChild(1).GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
				// The commit freezes the board: picked cubes stay highlighted, the rest lose both
				// sprites, and every collider is disabled.
				for(int i = 0; i < m_cubeNumber; i++)
				{
					m_listCube[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listCube[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					m_listCube[i].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
				}
				for(int i = m_cubeNumber; i < m_listCube.Count; i++)
				{
					m_listCube[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_listCube[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					m_listCube[i].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
				}
				
				if(m_currentLevel == 0)
				{
					StartCoroutine(MoveCube(m_obj2));
				}else 
				{
					StartCoroutine(MoveCube1(m_obj2));
				}
			}	
		}
	}
	
	protected override void MouseActions( GameObject sender, string eventString )
	{
		// Checked before the base handling, so redo and status bar input are ignored too while
		// animating.
		if (m_duringAnimation) 
		{
			return;
		}
		base.MouseActions (sender, eventString);
		// Stops here whenever p_blocked is set, after the base class has seen the event.
		if(p_blocked)
		{
			return;
		}

		// User can press this Option to redo the current sectione
		if( sender == p_redo && eventString == "down" && !m_duringAnimation)
		{

			RedoCurrentTest();
			ChangeiOSConfirmButton (false); 
		}
		
		// Status bar children stop here, before the name prefix check below.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		// Tablets preview on hover and commit with the confirm button; other devices commit by
		// clicking the cube itself.
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
		}
		else
		{
			string temp = sender.name.Substring (0, 2);
			if (temp == "CC")
			{	
				// Unlike the tablet path, hovering does not reset other cubes first; the "exit"
				// branch below undoes each preview.
				if(eventString == "enter")
				{
					m_obj = sender;
					int m_cubeNumber = int.Parse(m_obj.name.Substring(2, m_obj.name.Length-2))+1;
					for(int i = 0; i < m_cubeNumber; i++)
					{
						m_listCube[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listCube[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
					m_obj.transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					if(m_currentLevel == 0)
					{
						m_obj.transform.parent.GetChild(1).GetChild(0).GetComponent<TextMesh>().text = m_cubeNumber+"";
					}else
					{
						m_obj.transform.parent.GetChild(1).GetChild(1).GetComponent<TextMesh>().text = m_cubeNumber+"";
						m_obj.transform.parent.GetChild(1).GetChild(2).GetComponent<TextMesh>().text = m_listtopiccube[m_currentTest]+"";
						m_obj.transform.parent.GetChild(1).GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
					}
					m_obj2 = m_obj;
				}
				if (eventString == "down") {
					// Commits the cube last hovered, m_obj.
					m_obj2 = m_obj; 
					m_duringAnimation = true;
					int m_cubeNumber = int.Parse(m_obj2.name.Substring(2, m_obj2.name.Length - 2))+1;
					m_obj2.transform.parent.GetChild(1).GetChild(0).GetComponent<TextMesh>().text = "";
					m_obj2.transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					m_obj2.transform.parent.GetChild(1).GetChild(1).GetComponent<TextMesh>().text = "";
					m_obj2.transform.parent.GetChild(1).GetChild(2).GetComponent<TextMesh>().text = "";
					m_obj2.transform.parent.GetChild(1).GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
					for (int i = 0; i < m_cubeNumber; i++) {
						m_listCube [i].transform.GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
						m_listCube [i].transform.GetChild (0).GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
						m_listCube[i].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
					}
					for (int i = m_cubeNumber; i < m_listCube.Count; i++) {
						m_listCube [i].transform.GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
						m_listCube [i].transform.GetChild (0).GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
						m_listCube[i].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
					}

					if(m_currentLevel == 0)
					{
						StartCoroutine(MoveCube(m_obj2));
					}else 
					{
						StartCoroutine(MoveCube1(m_obj2));
					}

				}
				// Restores the idle look only for cubes whose colliders are still enabled, so a
				// frozen board after a commit is left as it is, then clears the label of the cube
				// last previewed.
				if (eventString == "exit") {
					for(int i = 0; i < m_listCube.Count; i++)
					{
						if(m_listCube[i].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled == true)
						{
							m_listCube[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							m_listCube[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
							m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						}
					}
					m_obj2.transform.parent.GetChild(1).GetChild(0).GetComponent<TextMesh>().text = "";
					m_obj2.transform.parent.GetChild(1).GetChild(1).GetComponent<TextMesh>().text = "";
					m_obj2.transform.parent.GetChild(1).GetChild(2).GetComponent<TextMesh>().text = "";
					m_obj2.transform.parent.GetChild(1).GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
				}
			}
		}
	}
	//移动操作板方块
	private IEnumerator MoveCube(GameObject gameobj)
	{
		// Runs after a level 0 commit: compares the pick with m_listanswer and tweens cubes in
		// m_listCube order onto the plates, cube j going to plate j / cubes per plate at slot j %
		// cubes per plate.
		yield return new WaitForSeconds(0.1f);
		int the_index = int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2))+1;
		// Slot step within a plate, the same 1.7-unit spread as the topic board; e.g. 3 per plate
		// gives 0.85, so cube 4 goes to plate 1 at its x - 1.05 + 0.85.
		float i = 1.6999998f/(m_listtopiccube[m_currentTest]-1);
		if(m_listanswer[m_currentTest] == the_index)
		{
			for (int j = 0; j < the_index; j++) 
			{
				if(m_listtopiccube[m_currentTest] == 2)
				{
					// With two per plate the span is 1.0 and the row is shifted 0.3 right, putting
					// the slots at plate x - 0.75 and plate x + 0.25.
					i = 0.9999998f/(m_listtopiccube[m_currentTest]-1);
					iTween.MoveTo (m_listCube[j].gameObject, iTween.Hash("x",m_listPlate[j/m_listtopiccube[m_currentTest]].transform.position.x-1.05f+0.3f+i*(j%m_listtopiccube[m_currentTest]),
					                                                     "y",m_listPlate[j/m_listtopiccube[m_currentTest]].transform.position.y-0.2f, "time",0.9f,"easetype",iTween.EaseType.linear));
				}else
				{
					iTween.MoveTo (m_listCube[j].gameObject, iTween.Hash("x",m_listPlate[j/m_listtopiccube[m_currentTest]].transform.position.x-1.05f+i*(j%m_listtopiccube[m_currentTest]),
					                                                     "y",m_listPlate[j/m_listtopiccube[m_currentTest]].transform.position.y-0.2f, "time",0.9f,"easetype",iTween.EaseType.linear));
				}
				// Each tween starts 0.1 s after the one before and runs for 0.9 s.
				yield return new WaitForSeconds(0.1f);
			}
			// Waits past the end of every tween before the plates move.
			yield return new WaitForSeconds(the_index*0.1f+0.95f);
			for(int k = 0; k < m_listCube.Count; k++)
			{
				// Every cube in m_listCube, moved or not, is parented to plate 0 so that it
				// travels with that plate.
				m_listCube[k].transform.parent = m_listPlate[0].transform;
			}
			yield return new WaitForSeconds(0.1f);
			for(int k = 0; k < m_listPlate.Count; k++)
			{
				
				// All plates slide 18 units right over 4 s; PassTrouble is called after 3.1 s,
				// while they are still moving.
				iTween.MoveTo(m_listPlate[k].gameObject, iTween.Hash("x",m_listPlate[k].transform.position.x+18,
				                                                     "time",4f,"easetype",iTween.EaseType.linear));
			}
			yield return new WaitForSeconds(3.1f);
			PassTrouble();
		}else if(m_listanswer[m_currentTest] > the_index)
		{
			// Too few picked: every picked cube is placed, leaving the plates short, and the round
			// fails.
			for (int j = 0; j < the_index; j++) 
			{
				if(m_listtopiccube[m_currentTest] == 2)
				{
					i = 0.9999998f/(m_listtopiccube[m_currentTest]-1);
					iTween.MoveTo (m_listCube[j].gameObject, iTween.Hash("x",m_listPlate[j/m_listtopiccube[m_currentTest]].transform.position.x-1.05f+0.3f+i*(j%m_listtopiccube[m_currentTest]),
					                                                     "y",m_listPlate[j/m_listtopiccube[m_currentTest]].transform.position.y-0.2f, "time",0.9f,"easetype",iTween.EaseType.linear));
				}else
				{
					iTween.MoveTo (m_listCube[j].gameObject, iTween.Hash("x",m_listPlate[j/m_listtopiccube[m_currentTest]].transform.position.x-1.05f+i*(j%m_listtopiccube[m_currentTest]),
					                                                     "y",m_listPlate[j/m_listtopiccube[m_currentTest]].transform.position.y-0.2f, "time",0.9f,"easetype",iTween.EaseType.linear));
				}
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(the_index*0.1f+0.95f);

			Failing();
		}else if(m_listanswer[m_currentTest] < the_index)
		{
			// Too many picked: only the expected number of cubes are placed, then the extras line
			// up 1.05 right of the last plate's centre, 0.4 below plate 0's centre.
			for (int j = 0; j < m_listanswer[m_currentTest]; j++) 
			{
				if(m_listtopiccube[m_currentTest] == 2)
				{
					i = 0.9999998f/(m_listtopiccube[m_currentTest]-1);
					iTween.MoveTo (m_listCube[j].gameObject, iTween.Hash("x",m_listPlate[j/m_listtopiccube[m_currentTest]].transform.position.x-1.05f+0.3f+i*(j%m_listtopiccube[m_currentTest]),
					                                                     "y",m_listPlate[j/m_listtopiccube[m_currentTest]].transform.position.y-0.2f, "time",0.9f,"easetype",iTween.EaseType.linear));
				}else
				{
					iTween.MoveTo (m_listCube[j].gameObject, iTween.Hash("x",m_listPlate[j/m_listtopiccube[m_currentTest]].transform.position.x-1.05f+i*(j%m_listtopiccube[m_currentTest]),
					                                                     "y",m_listPlate[j/m_listtopiccube[m_currentTest]].transform.position.y-0.2f, "time",0.9f,"easetype",iTween.EaseType.linear));
				}
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(m_listanswer[m_currentTest]*0.1f+0.9f);
			for (int j = m_listanswer[m_currentTest]; j < the_index; j++) {
				iTween.MoveTo (m_listCube[j].gameObject, iTween.Hash("x",m_listPlate[m_listPlate.Count-1].transform.position.x+1.05f+i*(j-m_listanswer[m_currentTest]),
				                                                     "y",m_listPlate[0].transform.position.y-0.4f, "time",0.9f,"easetype",iTween.EaseType.linear));
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds((the_index-m_listanswer[m_currentTest])*0.1f+0.95f);
			Failing();
		}
	}
	//移动操作板第二个板子上的方块
	private IEnumerator MoveCube1(GameObject gameobj)
	{
		// Runs after a commit in the non-zero levels, where the expected pick is filled groups
		// times plate count, computed here rather than read from m_listanswer.
		yield return new WaitForSeconds(0.1f);
		int the_index = int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2))+1;
		// j is the number of filled groups; e.g. 2 groups on the topic board and 3 plates give
		// m_aaNum 6, with each plate taking j cubes.
		int m_aaNum = m_listCube1.Count / m_listtopiccube[m_currentTest] * m_listplate[m_currentTest];
		int j = m_listCube1.Count / m_listtopiccube[m_currentTest];
		// When j is 1 this is a float division by zero giving infinity, which no branch reads,
		// since with j == 1 the cubes go to the plate centres.
		float g = 1.6999998f/(j-1);
		if(m_aaNum == the_index)
		{
			for (int i = 0; i < the_index; i++) 
			{
				if(j == 1)
				{
					// One cube per plate: cube i goes to the centre of plate i.
					iTween.MoveTo (m_listCube[i].gameObject, iTween.Hash("x",m_listPlate[i].transform.position.x,
					                                                     "y",m_listPlate[i].transform.position.y-0.2f, "time",0.9f,"easetype",iTween.EaseType.linear));
				}else if(j == 2)
				{
					g = 0.9999998f/(j-1);
					iTween.MoveTo (m_listCube[i].gameObject, iTween.Hash("x",m_listPlate[i/j].transform.position.x-1.05f+0.3f+g*(i%j),
					                                                     "y",m_listPlate[i/j].transform.position.y-0.2f, "time",0.9f,"easetype",iTween.EaseType.linear));
				}else if(j > 2)
				{
					iTween.MoveTo (m_listCube[i].gameObject, iTween.Hash("x",m_listPlate[i/j].transform.position.x-1.05f+g*(i%j),
					                                                     "y",m_listPlate[i/j].transform.position.y-0.2f, "time",0.9f,"easetype",iTween.EaseType.linear));
				}
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(the_index*0.1f+0.95f);
			for(int i = 0; i < m_listCube.Count; i++)
			{
				m_listCube[i].transform.parent = m_listPlate[0].transform;
			}
			yield return new WaitForSeconds(0.1f);
			for(int i = 0; i < m_listPlate.Count; i++)
			{
				
				iTween.MoveTo(m_listPlate[i].gameObject, iTween.Hash("x",m_listPlate[i].transform.position.x+18,
				                                                     "time",4f,"easetype",iTween.EaseType.linear));
			}
			yield return new WaitForSeconds(3.1f);

			PassTrouble();
		}else if(m_aaNum > the_index)
		{
			for (int i = 0; i < the_index; i++) 
			{
				if(j == 1)
				{
					iTween.MoveTo (m_listCube[i].gameObject, iTween.Hash("x",m_listPlate[i].transform.position.x,
					                                                     "y",m_listPlate[i].transform.position.y-0.2f, "time",0.9f,"easetype",iTween.EaseType.linear));
				}else if(j == 2)
				{
					g = 0.9999998f/(j-1);
					iTween.MoveTo (m_listCube[i].gameObject, iTween.Hash("x",m_listPlate[i/j].transform.position.x-1.05f+0.3f+g*(i%j),
					                                                     "y",m_listPlate[i/j].transform.position.y-0.2f, "time",0.9f,"easetype",iTween.EaseType.linear));
				}else if(j > 2)
				{
					iTween.MoveTo (m_listCube[i].gameObject, iTween.Hash("x",m_listPlate[i/j].transform.position.x-1.05f+g*(i%j),
					                                                     "y",m_listPlate[i/j].transform.position.y-0.2f, "time",0.9f,"easetype",iTween.EaseType.linear));
				}
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(the_index*0.1f+0.95f);
			Failing();
		}else if(m_aaNum < the_index)
		{
			for (int i = 0; i < m_aaNum; i++) 
			{
				if(j == 1)
				{
					iTween.MoveTo (m_listCube[i].gameObject, iTween.Hash("x",m_listPlate[i].transform.position.x,
					                                                     "y",m_listPlate[i].transform.position.y-0.2f, "time",0.9f,"easetype",iTween.EaseType.linear));
				}else if(j == 2)
				{
					g = 0.9999998f/(j-1);
					iTween.MoveTo (m_listCube[i].gameObject, iTween.Hash("x",m_listPlate[i/j].transform.position.x-1.05f+0.3f+g*(i%j),
					                                                     "y",m_listPlate[i/j].transform.position.y-0.2f, "time",0.9f,"easetype",iTween.EaseType.linear));
				}else
				{
					iTween.MoveTo (m_listCube[i].gameObject, iTween.Hash("x",m_listPlate[i/j].transform.position.x-1.05f+g*(i%j),
					                                                     "y",m_listPlate[i/j].transform.position.y-0.2f, "time",0.9f,"easetype",iTween.EaseType.linear));
				}
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(m_listanswer[m_currentTest]*0.1f+0.9f);
			for (int i = m_aaNum; i < the_index; i++) {
				// Here the extras are stepped by m_cubeW instead of the slot step.
				iTween.MoveTo (m_listCube[i].gameObject, iTween.Hash("x",m_listPlate[m_listPlate.Count-1].transform.position.x+1.05f+m_cubeW*(i-m_aaNum),
				                                                     "y",m_listPlate[0].transform.position.y-0.4f, "time",0.9f,"easetype",iTween.EaseType.linear));
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds((the_index-m_listanswer[m_currentTest])*0.1f+0.95f);
			Failing();
		}
	}
	//测试对时调用的主要函数
	private void PassTrouble()
	{
		// Set again so that input stays blocked until NewTest rebuilds.
		m_duringAnimation = true; 
		m_currentTestIsCorrect = true;
		Finish();
	}

	private void Failing()
	{
		m_duringAnimation = true;
		// Moves the middle beacon one unit left of the first plate, at y 0; BuildSectionUI sets
		// only its scale, so this position carries over into the rebuilt round.
		p_beaconMiddle.transform.position = new Vector2(m_listPlate[0].transform.position.x-1,0 );
		m_currentTestIsCorrect = false;
		Finish();
	}
	//设置字体，在使用非空字体时不需要设置
	private void InitAllfont()
	{
		// Sets the font and its material on the prefab asset together, since a TextMesh renders
		// glyphs with the font's material texture.
		m_textPrefabs.GetComponent <TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent <MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	protected override void NewTest()
	{
		// Clears every spawned object, templates and scene pieces included, before BuildSectionUI
		// builds the round at m_currentTest afresh.
		DesstroyList (m_listCube);
		DesstroyList (m_listCube1);
		DesstroyList (m_listPlate);
		DesstroyList (m_listPlate1);
		DesstroyList (m_listBorder);
		DesstroyList (m_listempty);
		Destroy (m_bj);
		Destroy (m_cube);
		Destroy (m_cube1);
		Destroy (m_windom);
		Destroy (m_border);
		Destroy (m_plate);
		Destroy (m_plate1);
		Destroy (m_road);
		Destroy (m_wall);
		Destroy (m_text);
		Destroy (m_cube2);
		// Reset here and read again from the new templates in BuildSectionUI.
		m_cubeW = 0;
		m_cube1W = 0;
		m_duringAnimation = false;
		BuildSectionUI ();
		// Hides the confirm button, so a tablet needs a new hover before it can commit again.
		ChangeiOSConfirmButton (false);

	}

	private void DesstroyList(List<GameObject> list)
	{
		// Destroy takes effect only at the end of the frame, so the list is cleared here; the Init
		// methods then refill it from index 0, which the "CC" numbering needs.
		for (int i = 0; i < list.Count; i++) {
			Destroy(list[i]);
		}
		list.Clear();
	}

	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	private void StartAnimation()
	{
	}

	private void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest ++;
			// Fraction of rounds passed; e.g. the third pass gives 3 / 6 = 0.5.
			float percentage = (float)m_currentTest / m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(percentage);
			
		}else
		{

			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}
	
	/* ===============================================================================
	 * 
	 * ANIMATIONS!
	 * 
	 * ===============================================================================*/
	private IEnumerator WaitOnFailure()
	{
		// Waits one second, then calls OnTestFinished.
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}
}
