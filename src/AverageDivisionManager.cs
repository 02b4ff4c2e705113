/*
 * Runs a sequence of six questions in which a plate with a few cubes is shown and the player picks
 * a total count of cubes to fill a row of such plates. The counts for every question are rolled
 * once in InitGameVariables and read back through m_currentTest; BuildSectionUI clones the prefabs
 * into a sample plate, 34 numbered choice cubes and the answer plates. Mouse or tablet input
 * highlights a prefix of the choice cubes and commits it, and m_duringAnimation blocks input while
 * the MoveCube coroutine deals the cubes onto the plates. MoveCube ends in PassTrouble or Failing,
 * both of which feed Finish; NewTest destroys every object and rebuilds the scene for the current
 * question.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AverageDivisionManager : SectionManager
{
	// Game objects.
	private GameObject m_bj; 
	/// <summary>
	/// Templates cloned from the prefabs and parked at (100,100) as sources for Instantiate, except
	/// m_plate, which InitTopic moves into view as the sample plate.
	/// </summary>
	private GameObject m_cube; 
	private GameObject m_cube1; 
	private GameObject m_windom; 
	private GameObject m_border; 
	private GameObject m_plate; 
	private GameObject m_plate1; 
	private GameObject m_road; 
	private GameObject m_wall; 
	private GameObject m_text; 

	// Game variables.
	private bool m_duringAnimation;
	private float m_cubeW;
	private float m_cube1W;
	/// <summary>
	/// m_plateCount and m_cubesPerPlate hold the latest roll; the m_last pair remembers the
	/// previous question's values for the no-repeat rule.
	/// </summary>
	private int m_plateCount;
	private int m_lastPlateCount;
	private int m_cubesPerPlate;
	private int m_lastCubesPerPlate;
	
	/// <summary>
	/// The 34 choice cubes in the same order as their CC names, so the cube at index i stands for a
	/// count of i+1.
	/// </summary>
	private List<GameObject> m_listCube = new List<GameObject>();
	/// <summary>
	/// Cubes sitting on the sample plate in the window; they are not choices.
	/// </summary>
	private List<GameObject> m_listCube1 = new List<GameObject>();
	private List<GameObject> m_listPlate = new List<GameObject>();
	private List<GameObject> m_listPlate1 = new List<GameObject>();
	private List<GameObject> m_listBorder = new List<GameObject>();
	/// <summary>
	/// Per-question data with one entry per question, read at m_currentTest: cubes per plate, plate
	/// count, and their product as the expected count.
	/// </summary>
	private List<int> m_listtopiccube = new List<int>();
	private List<int> m_listplate = new List<int>();
	private List<int> m_listanswer = new List<int>();
	/// <summary>
	/// m_obj is the last hovered cube collider; m_obj2 is the cube whose count is committed, read
	/// by the tablet confirm handler and by the exit handler.
	/// </summary>
	private GameObject m_obj;
	private GameObject m_obj2;
	
	private int m_maxTest = 6;
	/// <summary>
	/// Finish only advances this on a correct answer, so it also counts the questions passed out of
	/// m_maxTest.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private int m_currentLevel;

	// Asset bundle objects.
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

	// Use this for initialization
	private void Start ()
	{
		// Initialize the default objects in the scene.
		BuildCommonUI();

		// Prefabs must be loaded before BuildSectionUI clones them, and InitGameVariables must
		// fill the question lists before InitTopic and InitPlate index them.
		LoadAssetBundle();

		// Initialize the game variables.
		InitGameVariables();

		m_currentTest = 0;

		BuildSectionUI ();

		// Set all the texts accordingly.
		InitAllfont ();
	}

	private void Update()
	{

	}

	protected override void LoadAssetBundle ()
	{
		// Fills the prefab fields from p_assetBundle by asset name; nothing is cloned here.
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section1_bj");
		m_cubePrefabs = p_assetBundle.LoadAsset<GameObject>("section1_cube");
		m_cube1Prefabs = p_assetBundle.LoadAsset<GameObject>("section1_cube1");
		m_windomPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_windom");
		m_borderPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_border");
		m_plate1Prefabs = p_assetBundle.LoadAsset<GameObject>("section1_plate1");
		m_platePrefabs = p_assetBundle.LoadAsset<GameObject>("section1_plate");
		m_roadPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_road");
		m_wallPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_wall");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_text");
	}

	// Set all the variables that I need.
	protected override void InitGameVariables ()
	{
		// Initialize the level.
		m_currentLevel = GameController.Instance.currentLevel;
		
		// Random.Range with ints excludes the upper bound, so plate counts fall in 1 to 5 and
		// cubes per plate in 2 to 6.
		for(int a = 0;a <m_maxTest;a++)
		{
			// Rerolls until the value differs from the previous question's, so consecutive
			// questions never repeat a plate count. m_lastPlateCount starts at 0, which Random.Range(1,6) never
			// returns.
			do
			{
				m_plateCount = Random.Range(1,6);
			}while(m_lastPlateCount == m_plateCount);
			m_lastPlateCount = m_plateCount;
			m_listplate.Add(m_plateCount);
			// Same no-repeat rule for cubes per plate, tracked through m_lastCubesPerPlate.
			do
			{
				m_cubesPerPlate = Random.Range(2,7);
			}while(m_cubesPerPlate == m_lastCubesPerPlate); 
			m_lastCubesPerPlate = m_cubesPerPlate;
			m_listtopiccube.Add(m_cubesPerPlate);
			// Expected count is the product: 3 plates of 4 cubes gives 12. The largest possible,
			// 5×6=30, stays below the 34 choice cubes.
			m_listanswer.Add(m_plateCount * m_cubesPerPlate);
		}

	}

	private void InitTopic()
	{
		// Spreads the sample cubes over 1.7 units: with 4 cubes a is about 0.567, giving offsets
		// -1.05, -0.48, 0.08 and 0.65 from the plate. The roll keeps the count at 2 or more, so
		// the divisor is never zero.
		float a = 1.6999998f/(m_listtopiccube[m_currentTest]-1);

		// Moves the template plate itself into the window as the sample plate.
		m_plate.transform.position = new Vector2(5.54f,3.48f);

		for(int i = 0;i<m_listtopiccube[m_currentTest];i++)
		{ 
			GameObject topicCube = Instantiate(m_cube);
			// With child 0's collider off, sample cubes get no hover or click events, and hiding
			// child 1 hides their count bubble.
			topicCube.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
			topicCube.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

			topicCube.transform.position = new Vector2(m_plate.transform.position.x - 1.05f + a * i,3.199f);

			m_listCube1.Add(topicCube);
		}
		// With two cubes the spacing is 1.7, so both are pulled 0.35 inward, ending at offsets
		// -0.7 and 0.3 from the plate.
		if (m_listCube1.Count == 2)
		{
			m_listCube1[0].transform.position = new Vector2(m_listCube1[0].transform.position.x+0.35f,m_listCube1[0].transform.position.y);
			m_listCube1[1].transform.position = new Vector2(m_listCube1[1].transform.position.x-0.35f,m_listCube1[1].transform.position.y);
		}

	}
	
	private void InitAlternative()
	{
		for (int i = 0; i<2; i++)
		{
			GameObject border = Instantiate(m_border);
			// Two borders, at y 2.6 and 0.1, one per row of choices.
			border.transform.position = new Vector2(-7.99f,2.6f-2.5f*i);
			m_listBorder.Add(border);
		}

		// Two rows of 17, 0.5 apart and starting 1 unit right of each border: cube 16 ends the
		// first row at x 1.01, and cube 17 starts the second at x -6.99.
		for (int i = 0; i<34; i++) 
		{ 
			GameObject cube = Instantiate(m_cube);
			if(i<17)
			{
				cube.transform.position= new Vector2(m_listBorder[0].transform.position.x+0.5f*i+1,m_listBorder[0].transform.position.y+0.1f);
			}
			else
			{
				cube.transform.position= new Vector2(m_listBorder[1].transform.position.x+0.5f*(i-17)+1,m_listBorder[1].transform.position.y+0.1f);
			}

			// The input handlers parse this CC prefix and index from the collider child, so a cube
			// named CC5 means a count of 6.
			cube.transform.GetChild(0).name = "CC"+i+"";
			// Child 0's two sprites are the highlighted and plain looks; choices start plain with
			// their count bubble (child 1) hidden.
			cube.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			cube.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			cube.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			m_listCube.Add(cube);
		}
	}

	private void InitPlate()
	{		
		// Plates line up 2.5 apart from x -4.52, so five plates sit at -4.52, -2.02, 0.48, 2.98
		// and 5.48.
		for(int i = 0;i<m_listplate[m_currentTest];i++)
		{
			GameObject plate = Instantiate(m_plate);
			plate.transform.position = new Vector2(-4.52f+i*2.5f,-3.64f);
			m_listPlate.Add(plate);
		}
	}

	protected override void BuildSectionUI ()
	{
		// Stretches the beacon into a tall thin marker; Failing later moves it beside the first
		// plate.
		p_beaconMiddle.transform.localScale = new Vector2(0.1f,12.0f);
		p_player.transform.position = new Vector2(-9.0f,-2.46f);
		
		// Instantiate the game objects.
		m_bj = Instantiate(m_bjPrefabs, Vector2.zero, Quaternion.identity);
		m_cube = Instantiate(m_cubePrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_cube1 = Instantiate(m_cube1Prefabs,new Vector2(100f,100f),Quaternion.identity);
		m_windom = Instantiate(m_windomPrefabs,new Vector2(5.59f,3.6f),Quaternion.identity);
		m_border = Instantiate(m_borderPrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_plate = Instantiate(m_platePrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_plate1 = Instantiate(m_plate1Prefabs,new Vector2(100f,100f),Quaternion.identity);
		m_road = Instantiate(m_roadPrefabs,new Vector2(0f,-3.95f),Quaternion.identity);
		m_wall = Instantiate(m_wallPrefabs,new Vector2(0f,-1.62f),Quaternion.identity);
	
		// Order matters: InitTopic moves m_plate before InitPlate clones it, and InitAlternative
		// needs m_cube and m_border to exist.
		InitTopic();
		InitAlternative();
		InitPlate();

	}
	
	private void RedoCurrentTest()
	{
		// Rebuilds without touching m_currentTest, so the same plate and cube counts come back.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void iOSMouseActions(GameObject sender, string eventString)
	{

		// On a tablet, entering a cube only previews its count and shows the confirm button; the
		// count is committed when the confirm button is pressed, using the cube stored in m_obj2.
		if(sender != p_iOSConfirmButton)
		{
			m_obj=sender;
		}

		if(sender != p_iOSConfirmButton)
		{
			string m_nameTag = sender.name.Substring(0, 2);
			
			if(m_nameTag == "CC" && eventString == "enter")
			{
				ChangeiOSConfirmButton(true);
				
				m_obj=sender;
				
				// Returns every still-selectable cube to plain with an empty bubble, so only the
				// newly entered prefix ends up highlighted.
				for(int i=0;i<m_listCube.Count;i++)
				{
					if(m_listCube[i].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled==true)
					{
						m_listCube[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						
						m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild(1).GetChild(0).GetComponent<TextMesh>().text =""+"";
					}
				}
				
				// A name like CC12 gives 12+1=13, highlighting cubes 0 through 12.
				int m_selec = int.Parse(m_obj.name.Substring(2,m_obj.name.Length-2))+1;

				for(int i=0;i<m_selec;i++)
				{
					m_listCube[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listCube[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				}
				
				// The sender is the collider child, so its parent is the cube root, whose child 1
				// holds the count bubble.
				m_obj.transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				m_obj.transform.parent.GetChild(1).GetChild(0).GetComponent<TextMesh>().text =""+m_selec+"";
				
				m_obj2 = m_obj;
			}
			
		}
		else if(sender == p_iOSConfirmButton)
		{
			// Relies on a cube having been entered first so that m_obj2 is set.
			string m_nameTag = m_obj2.name.Substring(0, 2);
			
			if(m_nameTag == "CC" && eventString == "down")
			{

				ChangeiOSConfirmButton(false);


				m_duringAnimation =true;
				
				int m_selec = int.Parse(m_obj2.name.Substring(2, m_obj2.name.Length-2))+1;
				
				m_obj2.transform.parent.GetChild(1).GetChild(0).GetComponent<TextMesh>().text =""+"";
				m_obj2.transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				
				// Committing keeps the chosen prefix highlighted, hides every other choice cube
				// and turns off all colliders, so no further choice can be made on this question.
				for(int i=0;i<m_selec;i++)
				{
					m_listCube[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listCube[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					
					m_listCube[i].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled=false;
				}
				
				for(int i=m_selec;i<m_listCube.Count;i++)
				{
					m_listCube[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_listCube[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					
					m_listCube[i].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled=false;
				}
				
				StartCoroutine(MoveCube(m_obj2));
			}
		}
	}
	
	
	// Process mouse action.
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Drops all input, redo included, while a commit is playing out; only NewTest clears the
		// flag.
		if(m_duringAnimation)
			return;

		base.MouseActions(sender, eventString);
		
		// Check if player is blocked from action.
		if(p_blocked) return;
		
		// On redo clicked.
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}

		// On status bar menu button clicked.
		if(sender.transform.parent == p_statusBar.transform) return;


		// Tablets use the preview-and-confirm path; other platforms commit on the click itself.
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}

		else 
		{
			string m_nameTag = sender.name.Substring(0, 2);
			
			if(m_nameTag == "CC")
			{
			
				// when mouseenter a cube,show num
				if(eventString == "enter")
				{
					m_obj=sender;
					
					int m_selec = int.Parse(m_obj.name.Substring(2,m_obj.name.Length-2))+1;
					
					for(int i=0;i<m_selec;i++)
					{
						m_listCube[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listCube[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
					
					m_obj.transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					m_obj.transform.parent.GetChild(1).GetChild(0).GetComponent<TextMesh>().text =""+m_selec+"";
					
					m_obj2 = m_obj;
				}
				
				
				// when mousedown on a cube,show num and change to answer mode
				if(eventString == "down")
				{
					
					// Commits the cube last entered, which on a desktop is the one under the
					// pointer.
					m_obj2 = m_obj;
					
					m_duringAnimation =true;
					
					int m_selec = int.Parse(m_obj2.name.Substring(2, m_obj2.name.Length-2))+1;
					
					m_obj2.transform.parent.GetChild(1).GetChild(0).GetComponent<TextMesh>().text =""+"";
					m_obj2.transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					
					for(int i=0;i<m_selec;i++)
					{
						m_listCube[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listCube[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						
						m_listCube[i].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled=false;
					}
					
					for(int i=m_selec;i<m_listCube.Count;i++)
					{
						m_listCube[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						
						m_listCube[i].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled=false;
					}
					
					StartCoroutine(MoveCube(m_obj2));
				}
				
				//when mouseexit a cube
				if(eventString == "exit")
				{
					// Restores the plain look and hides bubbles only on cubes still selectable;
					// committed cubes keep their highlight because their colliders are off.
					for(int i=0;i<m_listCube.Count;i++)
					{
						if(m_listCube[i].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled==true)
						{
							m_listCube[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							m_listCube[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
							
							m_listCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						}
					}
					m_obj2.transform.parent.GetChild(1).GetChild(0).GetComponent<TextMesh>().text =""+"";
				}
			}

		
		}


	}
	
	// Process the mouse action.
	IEnumerator MoveCube(GameObject gameobj)
	{
		// Brief pause before dealing; the chosen count is read back from the cube's name.
		yield return new WaitForSeconds(0.1f);

		int m_selec = int.Parse(gameobj.name.Substring(2, gameobj.name.Length-2))+1;

		// Same spacing as the sample plate, so dealt cubes copy its layout.
		float m_figure = 1.6999998f/(m_listtopiccube[m_currentTest]-1);

		// Three outcomes compare the chosen count with the expected count: exact, too few or too
		// many.
		if(m_listanswer[m_currentTest]==m_selec)
		{
			for(int i=0;i<m_selec;i++)
			{
				if(m_listtopiccube[m_currentTest]==2)
				{
					m_figure = 0.9999998f/(m_listtopiccube[m_currentTest]-1);

					// Cube i goes to plate i/n at slot i%n, 0.2 below the plate's centre; with
					// n=3, cube 7 lands on plate 2, slot 1. When n is 2, the spacing of 1.0 plus a
					// 0.3 shift gives offsets -0.75 and 0.25.
					iTween.MoveTo(m_listCube[i].gameObject,iTween.Hash("x",m_listPlate[i/m_listtopiccube[m_currentTest]].transform.position.x - 1.05f + 0.3f + m_figure*(i % m_listtopiccube[m_currentTest]),	
					                                                "y",m_listPlate[i/m_listtopiccube[m_currentTest]].transform.position.y - 0.2f,
					                                                "time",0.9f,"easetype",iTween.EaseType.linear));
				}
				else
				{
					iTween.MoveTo(m_listCube[i].gameObject,iTween.Hash("x",m_listPlate[i/m_listtopiccube[m_currentTest]].transform.position.x - 1.05f + m_figure*(i % m_listtopiccube[m_currentTest]),	
					                                                "y",m_listPlate[i/m_listtopiccube[m_currentTest]].transform.position.y - 0.2f,
					                                                "time",0.9f,"easetype",iTween.EaseType.linear));
				}

				// Each cube starts 0.1 s after the previous one and takes 0.9 s to arrive.
				yield return new WaitForSeconds(0.1f);
			}
			
			// Waits until the last tween, started about selec×0.1 s earlier, has finished.
			yield return new WaitForSeconds(m_selec*0.1f+0.95f);
			
			for(int i=0;i<m_listCube.Count;i++)
			{
				// Parents every choice cube, hidden ones too, to the first plate so they travel
				// with it.
				m_listCube[i].transform.parent = m_listPlate[0].transform;
			}

			yield return new WaitForSeconds(0.1f);
			
			m_road.transform.GetChild(0).transform.parent = m_listPlate[0].transform;

			for(int i=0;i<m_listPlate.Count;i++)
			{
				// All plates slide 18 units right over 4 s, so cubes parented to plate 0 stay over
				// their own plates.
				iTween.MoveTo(m_listPlate[i].gameObject,iTween.Hash("x",m_listPlate[i].transform.position.x+18f,
				                                                               "time",4f,"easetype",iTween.EaseType.linear));
			}

			
			yield return new WaitForSeconds(4f);

			PassTrouble();
		}
		
		else if(m_listanswer[m_currentTest] > m_selec)
		{
			// Too few: cubes are placed the same way and the rest of the slots stay empty; since
			// selec is below plates×n, i/n stays within the plate list.
			for(int i=0;i<m_selec;i++)
			{
				if(m_listtopiccube[m_currentTest]==2)
				{
					m_figure = 0.9999998f/(m_listtopiccube[m_currentTest]-1);

					iTween.MoveTo(m_listCube[i].gameObject,iTween.Hash("x",m_listPlate[i/m_listtopiccube[m_currentTest]].transform.position.x - 1.05f + 0.3f + m_figure*(i % m_listtopiccube[m_currentTest]),	
					                                                   "y",m_listPlate[i/m_listtopiccube[m_currentTest]].transform.position.y - 0.2f,
					                                                   "time",0.9f,"easetype",iTween.EaseType.linear));
				}
				else
				{
					iTween.MoveTo(m_listCube[i].gameObject,iTween.Hash("x",m_listPlate[i/m_listtopiccube[m_currentTest]].transform.position.x - 1.05f + m_figure*(i % m_listtopiccube[m_currentTest]),	
					                                                   "y",m_listPlate[i/m_listtopiccube[m_currentTest]].transform.position.y - 0.2f,
					                                                   "time",0.9f,"easetype",iTween.EaseType.linear));
				}
	
				
				yield return new WaitForSeconds(0.1f);
			}
			
			yield return new WaitForSeconds(m_selec*0.1f+0.95f);

			Failing();
		}
		
		else if(m_listanswer[m_currentTest] < m_selec)
		{
			// Too many: only the expected number of cubes fill the plates.
			for(int i=0;i<m_listanswer[m_currentTest];i++)
			{
				if(m_listtopiccube[m_currentTest]==2)
				{
					m_figure = 0.9999998f/(m_listtopiccube[m_currentTest]-1);

					iTween.MoveTo(m_listCube[i].gameObject,iTween.Hash("x",m_listPlate[i/m_listtopiccube[m_currentTest]].transform.position.x - 1.05f + 0.3f + m_figure*(i % m_listtopiccube[m_currentTest]),	
					                                                   "y",m_listPlate[i/m_listtopiccube[m_currentTest]].transform.position.y - 0.2f,
					                                                   "time",0.9f,"easetype",iTween.EaseType.linear));
				}
				else
				{
					iTween.MoveTo(m_listCube[i].gameObject,iTween.Hash("x",m_listPlate[i/m_listtopiccube[m_currentTest]].transform.position.x - 1.05f + m_figure*(i % m_listtopiccube[m_currentTest]),	
					                                                   "y",m_listPlate[i/m_listtopiccube[m_currentTest]].transform.position.y - 0.2f,
					                                                   "time",0.9f,"easetype",iTween.EaseType.linear));
				}
					
				
				yield return new WaitForSeconds(0.1f);
			}
			
			yield return new WaitForSeconds(m_listanswer[m_currentTest]*0.1f+0.9f);
			
			for(int i=m_listanswer[m_currentTest];i<m_selec;i++)
			{
				// Surplus cubes line up right of the last plate, 0.4 below plate 0's centre, using
				// the same spacing (1.0 when n is 2); with 12 expected and 14 chosen, cubes 12 and
				// 13 go 1.05 and 1.05 plus one spacing past the last plate.
				iTween.MoveTo(m_listCube[i].gameObject,iTween.Hash("x",m_listPlate[m_listPlate.Count-1].transform.position.x+1.05f + m_figure * (i - m_listanswer[m_currentTest]),	
				                                                   "y",m_listPlate[0].transform.position.y - 0.4f,
				                                                   "time",0.9f,"easetype",iTween.EaseType.linear));
				yield return new WaitForSeconds(0.1f);
			}
			
			// Waits out the surplus tweens the same way before reporting the failure.
			yield return new WaitForSeconds((m_selec-m_listanswer[m_currentTest])*0.1f+0.95f);
			
			Failing();
		}
		
	}


	private void PassTrouble()
	{
		// Keeps input blocked through the result handling until NewTest resets it.
		m_duringAnimation = true;
		
		// Record current answer state.
		m_currentTestIsCorrect = true;
		
		// Finish current test.
		Finish();
		
	}

	private void Failing() //miss
	{
		m_duringAnimation = true;
		
		// Puts the beacon 1 unit left of the first plate, at height 0.
		p_beaconMiddle.transform.position = new Vector2(m_listPlate[0].transform.position.x-1f, 0);
		
		// Record current answer state.
		m_currentTestIsCorrect = false;
		
		// Finish current test.
		Finish();
	}
	
	private void InitAllfont()
	{
		// Sets the font on the prefab asset rather than an instance, so text cloned from it
		// afterwards uses the default Chinese font and its material.
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	
	protected override void NewTest()
	{
		// Flush list
		DesstroyList(m_listCube);
		DesstroyList(m_listCube1);
		DesstroyList(m_listPlate);
		DesstroyList (m_listPlate1);
		DesstroyList (m_listBorder);

		// Delete game objects.
		Destroy(m_bj);
		Destroy(m_cube);
		Destroy(m_cube1);
		Destroy(m_windom);
		Destroy(m_border);
		Destroy(m_plate);
		Destroy(m_plate1);
		Destroy(m_road);
		Destroy(m_wall);
		Destroy(m_text);

		// Reset variables.
		m_cubeW = 0;
		m_cube1W = 0;
		// Re-enables input for the rebuilt question.
		m_duringAnimation = false;
		
		// Load next question.
		BuildSectionUI();
		
		// Hide iOSConfirmButton.
		ChangeiOSConfirmButton(false);
	}
	
	private void DesstroyList(List<GameObject> list)
	{
		// Destroy takes effect at the end of the frame, and Clear drops the references so the
		// lists start empty for the rebuild.
		for(int i = 0; i < list.Count; i++)
			Destroy(list[i]);
		
		list.Clear();
	}
	
	/// <summary>
	/// Hides the base method with new and only forwards to it; Finish calls this version.
	/// </summary>
	private new void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	private void StartAnimation()
	{
		
	}
	
	private void Finish()
	{
		// Check if current test is correct.
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			
			// Progress is the share of questions passed: after the fourth pass it is 4/6, about
			// 0.67.
			float m_progress = (m_currentTest * 1.0f) / (m_maxTest*1.0f);
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(m_progress);
		}
		else
		{
			// A failure leaves m_currentTest unchanged, so the progress stays where it was.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	IEnumerator WaitOnFailure()
	{
		// Delays the base OnTestFinished call by one second; as a coroutine it runs only when
		// started with StartCoroutine.
		yield return new WaitForSeconds(1f);
		
		OnTestFinished();
	}
}
