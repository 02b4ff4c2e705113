/*
 * Runs a fraction exercise in which each test shows a fraction over 10 or 100 next to a clickable
 * grid of 10 bars or 100 cells, and the player shades a run of cells from the first one to show
 * that fraction. Start loads the prefabs, rolls the numerators for all tests, sets the text font
 * and builds the grid; NewTest destroys everything and rebuilds it for the current test. Hover or
 * touch shades a prefix of cells, and a click or confirm locks it and starts Submit (levels 0 to
 * 2) or SubmitAnswer (higher levels). These coroutines replay the fraction on a second grid with
 * guide lines, slide it over the answer grid, and then call Examine or Examine2. Examine and
 * Examine2 compare the picked count with the target and end in PassTrouble or Failing. The
 * handlers and coroutines share m_pickedCell, the topic list and the cell lists, and the cell
 * names ("C" plus a 1-based index) encode how many cells a pick covers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class FractionGridManager : SectionManager {

	/// <summary>
	/// Off-screen template instances built in BuildSectionUI; every grid cell, topic and flying
	/// text is cloned from these rather than from the prefabs, and NewTest destroys them before
	/// rebuilding.
	/// </summary>
	GameObject m_cube1;
	GameObject m_cube2;
	GameObject m_cubeL1;
	GameObject m_cubeL2;
	GameObject m_L;
	GameObject m_bj;
	GameObject m_text;
	GameObject m_empty;
	GameObject m_grade;
	GameObject m_decimals;
	GameObject m_symbol;
	GameObject m_obj;
	/// <summary>
	/// Last cell chosen by hover or touch; its name, minus the leading "C", is the number of cells
	/// the player picked and is what Examine and Examine2 grade.
	/// </summary>
	GameObject m_pickedCell;

	/// <summary>
	/// Prefab assets from the asset bundle, filled by LoadAssetBundle and used only by
	/// BuildSectionUI to create the templates above.
	/// </summary>
	GameObject m_textPrefabs;
	GameObject m_cube1Prefabs;
	GameObject m_cube2Prefabs;
	GameObject m_cubeL1Prefabs;
	GameObject m_cubeL2Prefabs;
	GameObject m_LPrefabs;
	GameObject m_bjPrefabs;
	GameObject m_emptyPrefabs;
	GameObject m_gradePrefabs;
	GameObject m_decimalsPrefabs;
	GameObject m_symbolPrefabs;
	
	/// <summary>
	/// Paired endpoints for guide lines: entry i of the start list is joined to entry i of the stop
	/// list by drawBundleLines, so both lists must grow and clear together.
	/// </summary>
	List <Vector2> m_listvecStart = new List<Vector2>();
	List <Vector2> m_listvecStop = new List<Vector2>();
	/// <summary>
	/// Fraction displays for the current test; on levels above 2 it holds [first fraction, plus
	/// symbol, second fraction], which is why code reads indices 0 and 2.
	/// </summary>
	List <GameObject> m_listTopic = new List<GameObject>();
	List <GameObject> m_listText = new List<GameObject>();
	/// <summary>
	/// The 100-cell answer grid the player clicks, indexed column by column from the bottom-left.
	/// </summary>
	List <GameObject> m_listCube = new List<GameObject>();
	/// <summary>
	/// Working grids for the replay animations: m_listCube1 and m_listCube2 show the first and
	/// second fraction, and m_listCube3 shows the sum on levels above 2.
	/// </summary>
	List <GameObject> m_listCube1 = new List<GameObject>();
	List <GameObject> m_listCube2 = new List<GameObject>();
	List <GameObject> m_listCube3 = new List<GameObject>();
	/// <summary>
	/// The 10-bar answer grid used for tenths questions.
	/// </summary>
	List <GameObject> m_listCubeL = new List<GameObject>();
	/// <summary>
	/// Parent objects created for each grid; destroying them in NewTest clears the grid hierarchy.
	/// </summary>
	List <GameObject> m_listempty = new List<GameObject>();
	/// <summary>
	/// Single shaded cells that carry the second fraction's amount onto the first grid in
	/// SubmitAnswer.
	/// </summary>
	List <GameObject> m_listflowers = new List<GameObject>();
	/// <summary>
	/// Denominators indexed by InitTopicGrade's second argument: 0 selects 10 and 1 selects 100.
	/// </summary>
	List <int> m_listdenominator = new List<int>();
	/// <summary>
	/// Numerators rolled once in InitGameVariables, one per test and indexed by m_currentTest:
	/// tenths (1..9), hundredths (1..99), and the hundredths part of a mixed sum.
	/// </summary>
	List <int> m_listmolecule = new List<int>();
	List <int> m_listmolecule100 = new List<int>();
	List <int> m_listmixtrue100 = new List<int>();

	/// <summary>
	/// Grid step sizes from BuildSectionUI: the cell sprite's size less the width of the L sprite.
	/// </summary>
	float m_cubewidth;
	float m_cubehieght;
	float m_llength;
	/// <summary>
	/// Number of tests per section; it sizes the numerator lists and is the divisor for progress.
	/// </summary>
	int m_maxTest = 6;
	/// <summary>
	/// Scratch values for the numerator rolls; each last-value field blocks repeating the previous
	/// test's number.
	/// </summary>
	int m_tenths;
	int m_lastTenths;
	int m_hundredths;
	int m_lastHundredths;
	int m_mixedHundredths;
	int m_lastMixedHundredths;
	/// <summary>
	/// Index of the current test; it advances only on a correct answer, and on levels 2 and above
	/// its parity picks the question layout.
	/// </summary>
	int m_currentTest;
	/// <summary>
	/// Set by PassTrouble, Failing and RedoCurrentTest, and read by Finish.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores all input; it is set when a pick is submitted and cleared
	/// by NewTest.
	/// </summary>
	bool m_duringAnimation;
	int m_currentLevel;
	
	void Start ()
	{
		// Order matters: the prefabs must be loaded before InitAllfont sets the text prefab's
		// font, and the font must be set before BuildSectionUI clones m_text from that prefab, or
		// the flying texts miss the font.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		// Starts at the first entry of the numerator lists rolled just before.
		m_currentTest = 0;
		InitAllfont();
		BuildSectionUI ();
	}

	void Update () {}
	#region Overrides
	
	protected override void LoadAssetBundle ()
	{
		// Each asset name must exist in p_assetBundle; the prefabs are only templates, and
		// BuildSectionUI instantiates them.
		m_textPrefabs = p_assetBundle.LoadAsset <GameObject> ("section1_text");
		m_cube1Prefabs = p_assetBundle.LoadAsset<GameObject> ("section1_cube1");
		m_cube2Prefabs = p_assetBundle.LoadAsset<GameObject> ("section1_cube2");
		m_cubeL1Prefabs = p_assetBundle.LoadAsset<GameObject> ("section1_cubeL1");
		m_cubeL2Prefabs = p_assetBundle.LoadAsset<GameObject> ("section1_cubeL2");
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject> ("BG_section1_bj");
		m_LPrefabs = p_assetBundle.LoadAsset<GameObject> ("section1_L");
		m_emptyPrefabs = p_assetBundle.LoadAsset<GameObject> ("section1_empty");
		m_gradePrefabs = p_assetBundle.LoadAsset<GameObject> ("section1_grade");
		m_decimalsPrefabs = p_assetBundle.LoadAsset<GameObject> ("section1_decimals");
		m_symbolPrefabs = p_assetBundle.LoadAsset<GameObject> ("section1_symbol");
	}

	protected override void InitGameVariables ()
	{
		// The level is read once and chooses the question layout for the whole section: 0 tenths,
		// 1 hundredths, 2 alternating by test parity, above 2 the sum of a tenths and a hundredths
		// fraction.
		m_currentLevel = GameController.Instance.currentLevel;
		// Order fixes the meaning of InitTopicGrade's denominator index, with 10 at 0 and 100 at
		// 1.
		m_listdenominator.Add(10);
		m_listdenominator.Add(100);
		// All numerators are rolled here once, so redoing a failed test shows the same fraction
		// again.
		for (int a = 0; a < m_maxTest; a++) 
		{
			do
			{
				// Int Range excludes its upper bound, so the tenths numerator is 1..9. The
				// do/while only stops the same value appearing in two consecutive tests. m_lastTenths
				// starts at 0, so the first roll is always accepted.
				m_tenths = Random.Range(1,10);
			}
			while (m_lastTenths == m_tenths);
			// Remembers this value so the next iteration cannot roll it again.
			m_lastTenths =m_tenths;
			m_listmolecule.Add(m_tenths);

			do
			{
				// Hundredths numerator in 1..99, again never the same as the previous test's.
				m_hundredths = Random.Range(1,100);
			}
			while (m_lastHundredths == m_hundredths);
			m_lastHundredths =m_hundredths;
			m_listmolecule100.Add(m_hundredths);

			// Keeps the mixed sum inside the 100 grid. Random.Range with int bounds excludes the
			// maximum, so m_mixedHundredths is at most 99 - 10*m_tenths. For example, m_tenths = 7 gives m_mixedHundredths in 1..29, so
			// 70 + 29 = 99 cells at most.
			do
			{
				m_mixedHundredths = Random.Range(1,100 - m_tenths *10);
			}
			while (m_lastMixedHundredths == m_mixedHundredths);
			m_lastMixedHundredths =m_mixedHundredths;
			m_listmixtrue100.Add(m_mixedHundredths);
		}
	}

	/// <summary>
	/// Appends every direct child of obj to list, in child order.
	/// </summary>
	void Extract(GameObject obj,List<GameObject> list)
	{
		for(int a =0;a <obj.transform.childCount;a++)
		{
			list.Add(obj.transform.GetChild(a).gameObject);
		}
	}

	void SOS()
	{
	}

	void CanClick()
	{
		// Clears the input lock that MouseActions checks.
		m_duringAnimation = false;
	}

	protected override void BuildSectionUI ()
	{
		// Places the shared beacons and player for this section.
		p_beaconLeft.transform.position = new Vector2 (-12, 0);
		p_player.transform.position = new Vector2 (-9, -4.14f);
		p_beaconMiddle.transform.localScale = new Vector2 (0.1f, 12);

		// Templates are spawned at (100,100) so they stay off screen while being cloned.
		m_bj = Instantiate(m_bjPrefabs,new Vector2 (100,100),Quaternion.Euler(0,0,0));
		// Copies the background sprite from the loaded prefab onto the scene object named
		// "Background".
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
		m_cube1 = Instantiate(m_cube1Prefabs,new Vector2 (100,100),Quaternion.Euler(0,0,0));
		m_cube2 = Instantiate(m_cube2Prefabs,new Vector2 (100,100),Quaternion.Euler(0,0,0));
		m_cubeL1 = Instantiate(m_cubeL1Prefabs,new Vector2 (100,100),Quaternion.Euler(0,0,0));
		m_cubeL2 = Instantiate(m_cubeL2Prefabs,new Vector2 (100,100),Quaternion.Euler(0,0,0));
		m_L = Instantiate(m_LPrefabs,new Vector2 (100,100),Quaternion.Euler(0,0,0));
		m_text =  Instantiate(m_textPrefabs,new Vector2 (100,100),Quaternion.Euler(0,0,0));
		// The group template sits at the origin so the cell positions set later are not offset by
		// their parent.
		m_empty = Instantiate(m_emptyPrefabs,new Vector2 (0,0),Quaternion.Euler(0,0,0));
		m_grade = Instantiate(m_gradePrefabs,new Vector2 (100,100),Quaternion.Euler(0,0,0));
		m_decimals = Instantiate(m_decimalsPrefabs,new Vector2 (100,100),Quaternion.Euler(0,0,0));
		m_symbol = Instantiate(m_symbolPrefabs,new Vector2 (100,100),Quaternion.Euler(0,0,0));
		// Cell spacing subtracts the L sprite's width from the cell sprite (child 2 of the cell
		// template), so neighbouring cells step by less than their full size.
		m_llength = m_L.GetComponent<SpriteRenderer>().bounds.size.x;
		m_cubewidth = (m_cube1.transform.GetChild(2).GetComponent<SpriteRenderer>().bounds.size.x)-m_llength;
		m_cubehieght = ((m_cube1.transform.GetChild(2).GetComponent<SpriteRenderer>().bounds.size.y))-m_llength;
		switch (m_currentLevel) 
		{
			//10cube with no animation
		case 0:
			InitTopicGrade(m_listmolecule[m_currentTest],0,false);
			Initcube10();
			break;

			//100cube with no animation
		case 1:
			InitTopicGrade(m_listmolecule100[m_currentTest],1,false);
			Initcube100();
			break;

			//10/100cube with no animation
		case 2:
			// Even tests ask tenths on the bar grid and odd tests ask hundredths on the 100 grid;
			// the click, Submit and Examine code uses the same parity test to choose the matching
			// lists.
			if(m_currentTest %2 == 0)
			{
				InitTopicGrade(m_listmolecule[m_currentTest],0,false);
				Initcube10();
			}
			else
			{
				InitTopicGrade(m_listmolecule100[m_currentTest],1,false);
				Initcube100();
			}
			break;
		default:
			break;
		}
		///100cube with animation
		if(m_currentLevel > 2)
		{
			if(m_currentTest %2 ==0)
			{
				InitTopicGrade(m_listmolecule[m_currentTest],0,true);
				InitTopicGrade(m_listmixtrue100[m_currentTest],1,false);
			}
			else
			{
				InitTopicGrade(m_listmixtrue100[m_currentTest],1,true);
				InitTopicGrade(m_listmolecule[m_currentTest],0,false);
			}
			// The answer grid for a sum is always the 100-cell grid.
			Initcube100();
			for (int a = 0 ; a < m_listTopic.Count ; a++)
			{
				// Spreads the three topic entries at x = -2.5, -1.0 and 0.5.
				m_listTopic[a].transform.position = new Vector2(-2.5f + a*1.5f,4);
			}
			// The symbol is then moved up and between the two fractions.
			m_listTopic[1].transform.position = new Vector2(-1.29f,4.6f);
		}
	}

	/// <summary>
	/// Builds the 100-cell answer grid: 50 passes each clone two cell templates, giving 100 cells.
	/// </summary>
	void Initcube100()
	{
		for (int a = 0;a < 50;a++)
		{
			bool firstIsCube1;
			// a/5 is the column number, since each pass adds two cells and a column holds ten.
			// Even columns start with cube1 and odd columns with cube2, so the two cell looks form
			// a checkerboard.
			if(a/5 == 0 || a/5 == 2 ||a/5 == 4 ||a/5 == 6 ||a/5 == 8 || a/5 == 10)
			{
				firstIsCube1 = true;
			}
			else
			{
				firstIsCube1 = false;
			}

			switch (firstIsCube1?1:0) {
			case 1:
				GameObject m_cube1true = Instantiate <GameObject> (m_cube1);
				m_listCube.Add(m_cube1true);
				GameObject m_cube2false = Instantiate <GameObject> (m_cube2);
				m_listCube.Add(m_cube2false);
				break;
			case 0:
				GameObject m_cube2true = Instantiate <GameObject> (m_cube2);
				m_listCube.Add(m_cube2true);
				GameObject m_cube1false = Instantiate <GameObject> (m_cube1);
				m_listCube.Add(m_cube1false);
				break;
			default:
				break;
			}
		}
		GameObject emptyGroup = Instantiate <GameObject> (m_empty);
		m_listempty.Add(emptyGroup);
		for(int a = 0; a < m_listCube.Count; a ++)
		{
			m_listCube[a].transform.parent = emptyGroup.transform;
			// Names C1..C100 carry the cell count for the click handlers: picking C24 means the
			// first 24 cells.
			m_listCube[a].name ="C" + (a+1) + string.Empty;

			// Index a fills column a/10 from row a%10 upward. For example, index 23 lands in
			// column 2, row 3, at (-6 + 2w, -3 + 3h).
			m_listCube[a].transform.position = new Vector2(-6f + m_cubewidth * (a/10), -3f + m_cubehieght * (a%10));
			// Enabled colliders mark cells still open to hover; the handlers only clear shading on
			// cells whose collider is enabled.
			m_listCube[a].GetComponent<BoxCollider2D>().enabled = true;
		}
	}

	/// <summary>
	/// Builds the 10-bar answer grid from alternating bar templates, named C1..C10 left to right on
	/// one row at y = -1.12.
	/// </summary>
	void Initcube10()
	{
		for (int a = 0; a <5; a++)
		{
			GameObject cubeL1 = Instantiate <GameObject> (m_cubeL1);
			m_listCubeL.Add(cubeL1);
			GameObject cubeL2 = Instantiate <GameObject> (m_cubeL2);
			m_listCubeL.Add(cubeL2);
		}
		GameObject emptyGroup = Instantiate <GameObject> (m_empty);
		m_listempty.Add(emptyGroup);
		for(int a = 0; a < m_listCubeL.Count; a ++)
		{
			m_listCubeL[a].transform.parent = emptyGroup.transform;
			m_listCubeL[a].name ="C" + (a+1) + string.Empty;
			m_listCubeL[a].transform.position = new Vector2(-6f + m_cubewidth * a, -1.12f);
			m_listCubeL[a].GetComponent<BoxCollider2D>().enabled = true;
			// Child 0 of each sub-part (from child 1 on) is made visible. Child 1 is the shading
			// the handlers toggle.
			for(int b = 1;b < m_listCubeL[a].transform.childCount; b++)
			{
				m_listCubeL[a].transform.GetChild(b).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			}
			// Hides the bar's child 0 on the answer grid; Init10border turns it on for the replay
			// grids instead.
			m_listCubeL[a].transform.GetChild(0).gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Creates one fraction display. Child 0 shows the numerator b and child 2 shows the
	/// denominator chosen by index a. When bl is true, the plus symbol template is appended right
	/// after it.
	/// </summary>
	void InitTopicGrade(int b,int a,bool bl)
	{
		GameObject m_topic;
		m_topic = Instantiate <GameObject> (m_grade);
		m_listTopic.Add(m_topic);
		if(bl)
		{
			m_listTopic.Add(m_symbol);
		}
		m_topic.transform.GetChild(0).GetComponent<TextMesh>().text = b + string.Empty;
		m_topic.transform.GetChild(2).GetComponent<TextMesh>().text = m_listdenominator[a] + string.Empty;

		// Default spot for a single fraction; on levels above 2, BuildSectionUI moves all of them
		// afterwards.
		m_topic.transform.position = new Vector2(-1 , 4);
	}

	void RedoCurrentTest ()
	{
		// A redo counts as not correct, so NewTest rebuilds the same test index.
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	void iOSMouseActions (GameObject sender, string eventString)
	{
		// On tablets, a touch on a cell only previews the choice. The confirm button then submits
		// the last previewed cell held in m_pickedCell.
		if (sender != p_iOSConfirmButton)
		{
			m_obj = sender;
		}
		if(sender != p_iOSConfirmButton )
		{
			// Only objects whose name starts with "C" are grid cells; their name suffix is parsed
			// as a count below.
			string mouseobj = sender.name.Substring (0, 1);
			if (mouseobj == "C"&& eventString == "enter")
			{
				// The confirm button becomes available once a cell has been previewed.
				ChangeiOSConfirmButton (true);
				m_obj = sender;
				// A touch has no exit event, so all shading on still-open cells is cleared first
				// and then redrawn for the new prefix; otherwise a shorter second choice would
				// leave earlier shading visible.
				if (m_currentLevel == 0) 
				{
					for(int a = 0; a < m_listCubeL.Count; a ++)
					{
						for(int b = 1; b < m_listCubeL [a].transform.childCount; b++)
						{
							m_listCubeL[a].transform.GetChild(b).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						}
					}
				}
				else if(m_currentLevel == 1)
				{
					for(int a = 0;a < m_listCube.Count;a++)
					{
						if(m_listCube[a].GetComponent<BoxCollider2D>().enabled == true)
						{
							m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						}
					}
				}
				else if(m_currentLevel == 2)
				{
					if(m_currentTest % 2 == 0)
					{
						for(int a =0; a < m_listCubeL.Count; a ++)
						{
							if(m_listCubeL[a].GetComponent<BoxCollider2D>().enabled)
							{
								for(int b = 1; b < m_listCubeL [a].transform.childCount; b++)
								{
									m_listCubeL[a].transform.GetChild(b).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								}
							}
						}
					}
					else
					{
						for(int a =0; a < m_listCube.Count;a ++)
						{
							if(m_listCube[a].GetComponent<BoxCollider2D>().enabled == true)
							{
								m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							}
						}
					}

				}
				else if(m_currentLevel > 2)
				{
					for(int a =0; a < m_listCube.Count;a ++)
					{
						if(m_listCube[a].GetComponent<BoxCollider2D>().enabled == true)
						{
							m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						}
					}
				}
				// Shades the first n cells, where n is the touched cell's number; for example,
				// touching C7 on the bar grid shades bars 0 through 6.
				if (m_currentLevel == 0) 
				{
					for(int a = 0; a < int.Parse(m_obj.name.Substring(1,m_obj.name.Length-1)); a++)
					{
						for(int b = 1; b < m_listCubeL [a].transform.childCount; b++)
						{
							m_listCubeL[a].transform.GetChild(b).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						}
					}
				}
				else if(m_currentLevel == 1)
				{
					for(int a = 0; a < int.Parse(m_obj.name.Substring(1,m_obj.name.Length-1)); a ++)
					{
						m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					}
				}
				else if(m_currentLevel == 2)
				{
					if(m_currentTest % 2 == 0)
					{
						for(int a = 0; a < int.Parse(m_obj.name.Substring(1,m_obj.name.Length-1)); a++)
						{
							for(int b = 1; b < m_listCubeL [a].transform.childCount; b++)
							{
								m_listCubeL[a].transform.GetChild(b).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
							}
						}
					}
					else
					{
						for(int a = 0; a < int.Parse(m_obj.name.Substring(1,m_obj.name.Length-1)); a ++)
						{
							m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						}
					}
				}
				else if(m_currentLevel > 2)
				{
					for(int a = 0; a < int.Parse(m_obj.name.Substring(1,m_obj.name.Length-1)); a ++)
					{
						m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					}
				}
				// Stored for the confirm press below.
				m_pickedCell = m_obj;
			}
		}
		// Reads m_pickedCell, which must have been set by an earlier cell touch; the confirm button is
		// enabled only after such a touch.
		if (sender == p_iOSConfirmButton)
		{
			// The confirm button only acts on a pick that is a grid cell.
			string s = m_pickedCell.name.Substring(0,1);

			if (s == "C" && eventString == "down")
			{
				ChangeiOSConfirmButton (false);
				// Locks input until NewTest clears it.
				m_duringAnimation = true;

				// Shading is made final and the picked cells' colliders are turned off so exit
				// events no longer clear them.
				if (m_currentLevel == 0) 
				{
					for(int a = 0; a < int.Parse(m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1)); a++)
					{
						for(int b = 1; b < m_listCubeL [a].transform.childCount; b++)
						{
							m_listCubeL[a].transform.GetChild(b).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						}
						m_listCubeL[a].GetComponent<BoxCollider2D>().enabled = false;
					}
				}
				else if(m_currentLevel == 1)
				{
					for(int a = 0; a < int.Parse(m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1)); a ++)
					{
						m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						m_listCube[a].GetComponent<BoxCollider2D>().enabled = false;
					}
				}
				else if(m_currentLevel == 2)
				{
					if(m_currentTest % 2 == 0)
					{
						for(int a = 0; a < int.Parse(m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1)); a++)
						{
							for(int b = 1; b < m_listCubeL [a].transform.childCount; b++)
							{
								m_listCubeL[a].transform.GetChild(b).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
							}
							m_listCubeL[a].GetComponent<BoxCollider2D>().enabled = false;
						}
						
					}
					else
					{
						for(int a = 0; a < int.Parse(m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1)); a ++)
						{
							m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
							m_listCube[a].GetComponent<BoxCollider2D>().enabled = false;
						}
					}
				}
				else if(m_currentLevel > 2)
				{
					for(int a = 0; a < int.Parse(m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1)); a ++)
					{
						m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						m_listCube[a].GetComponent<BoxCollider2D>().enabled = false;
					}
				}
				// Sum questions (levels above 2) use the two-fraction replay; all others use the
				// single one.
				if(m_currentLevel < 3)
				{
					StartCoroutine(Submit());
				}
				if(m_currentLevel > 2)
				{
					StartCoroutine(SubmitAnswer());
				}
			}
		}
	}

	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Input is dropped entirely while a pick is being replayed and graded.
		if(m_duringAnimation)
		{
			return;
		}
		base.MouseActions (sender, eventString);

		// p_blocked is only checked after the base handler has seen the event.
		if (p_blocked)
		{
			return;
		}

		// Redo rebuilds the test and hides the confirm button because the previewed pick is gone.
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest ();
			ChangeiOSConfirmButton (false);
		}

		// Status bar buttons are fully handled by the base class.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		// Tablets need preview plus confirm; on desktop, hover previews and a click submits at
		// once.
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions (sender, eventString);
		}
		else
		{
			string mouseobj = sender.name.Substring (0, 1);
			if (mouseobj == "C")
			{
				// Hover only adds shading for the prefix; the exit event below is what removes it.
				if(eventString == "enter")
				{
					m_obj = sender;
					if (m_currentLevel == 0) 
					{
						for(int a = 0; a < int.Parse(m_obj.name.Substring(1,m_obj.name.Length-1)); a++)
						{
							for(int b = 1; b < m_listCubeL [a].transform.childCount; b++)
							{
								m_listCubeL[a].transform.GetChild(b).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
							}
						}
					}
					else if(m_currentLevel == 1)
					{
						for(int a = 0; a < int.Parse(m_obj.name.Substring(1,m_obj.name.Length-1)); a ++)
						{
							m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						}
					}
					else if(m_currentLevel == 2)
					{
						if(m_currentTest % 2 == 0)
						{
							for(int a = 0; a < int.Parse(m_obj.name.Substring(1,m_obj.name.Length-1)); a++)
							{
								for(int b = 1; b < m_listCubeL [a].transform.childCount; b++)
								{
									m_listCubeL[a].transform.GetChild(b).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
								}
							}
						}
						else
						{
							for(int a = 0; a < int.Parse(m_obj.name.Substring(1,m_obj.name.Length-1)); a ++)
							{
								m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
							}
						}
					}
					else if(m_currentLevel > 2)
					{
						for(int a = 0; a < int.Parse(m_obj.name.Substring(1,m_obj.name.Length-1)); a ++)
						{
							m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						}
					}
					m_pickedCell = m_obj;
				}
				// A click submits immediately with the same locking steps as the tablet confirm.
				if(eventString == "down")
				{
					m_pickedCell = sender;
					m_duringAnimation = true;
					if (m_currentLevel == 0) 
					{
						for(int a = 0; a < int.Parse(m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1)); a++)
						{
							for(int b = 1; b < m_listCubeL [a].transform.childCount; b++)
							{
								m_listCubeL[a].transform.GetChild(b).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
							}
							m_listCubeL[a].GetComponent<BoxCollider2D>().enabled = false;
						}
					}
					else if(m_currentLevel == 1)
					{
						for(int a = 0; a < int.Parse(m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1)); a ++)
						{
							m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
							m_listCube[a].GetComponent<BoxCollider2D>().enabled = false;
						}
					}
					else if(m_currentLevel == 2)
					{
						if(m_currentTest % 2 == 0)
						{
							for(int a = 0; a < int.Parse(m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1)); a++)
							{
								for(int b = 1; b < m_listCubeL [a].transform.childCount; b++)
								{
									m_listCubeL[a].transform.GetChild(b).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
								}
								m_listCubeL[a].GetComponent<BoxCollider2D>().enabled = false;
							}
							
						}
						else
						{
							for(int a = 0; a < int.Parse(m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1)); a ++)
							{
								m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
								m_listCube[a].GetComponent<BoxCollider2D>().enabled = false;
							}
						}
					}
					else if(m_currentLevel > 2)
					{
						for(int a = 0; a < int.Parse(m_pickedCell.name.Substring(1,m_pickedCell.name.Length-1)); a ++)
						{
							m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
							m_listCube[a].GetComponent<BoxCollider2D>().enabled = false;
						}
					}
					if(m_currentLevel < 3)
					{
						StartCoroutine(Submit());
					}
					if(m_currentLevel > 2)
					{
						StartCoroutine(SubmitAnswer());
					}
				}
				// Removes preview shading only from cells whose colliders are still on, so a
				// submitted pick stays shaded; on level 0 all bars are cleared.
				if(eventString == "exit")
				{
					if (m_currentLevel == 0) 
					{
						for(int a = 0; a < m_listCubeL.Count; a ++)
						{
							for(int b = 1; b < m_listCubeL [a].transform.childCount; b++)
							{
								m_listCubeL[a].transform.GetChild(b).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							}
						}
					}
					else if(m_currentLevel == 1)
					{
						for(int a = 0;a < m_listCube.Count;a++)
						{
							if(m_listCube[a].GetComponent<BoxCollider2D>().enabled == true)
							{
								m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							}
						}
					}
					else if(m_currentLevel == 2)
					{
						if(m_currentTest % 2 == 0)
						{
							for(int a =0; a < m_listCubeL.Count; a ++)
							{
								if(m_listCubeL[a].GetComponent<BoxCollider2D>().enabled)
								{
									for(int b = 1; b < m_listCubeL [a].transform.childCount; b++)
									{
										m_listCubeL[a].transform.GetChild(b).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
									}
								}
							}
						}
						else
						{
							for(int a =0; a < m_listCube.Count;a ++)
							{
								if(m_listCube[a].GetComponent<BoxCollider2D>().enabled == true)
								{
									m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
								}
							}
						}
						
					}
					else if(m_currentLevel > 2)
					{
						for(int a =0; a < m_listCube.Count;a ++)
						{
							if(m_listCube[a].GetComponent<BoxCollider2D>().enabled == true)
							{
								m_listCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets the font on the prefab asset itself, so every text later cloned from it uses the
	/// Chinese font from ResourceManager.
	/// </summary>
	void InitAllfont()
	{
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	#endregion Overrides

	#region InputActions
	/// <summary>
	/// Replays a single-fraction answer in two phases. First the denominator flies to (4,4) and a
	/// copy of the grid is built at x = 2 with a line from every cell to just below it. Then the
	/// numerator flies there, its first k cells are shaded and joined by lines, and the copy slides
	/// left onto the answer grid before Examine grades the pick. The waits of 0.9 s follow the 0.8
	/// s flights so each phase starts after the text arrives.
	/// </summary>
	IEnumerator Submit()
	{
		GameObject obj = Instantiate(m_text,m_listTopic[0].transform.GetChild(2).transform.position , Quaternion.identity);
		m_listText.Add(obj);
		obj.GetComponent <TextMesh>().text = m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text;
		// Greys out the denominator on the fraction display once it is used.
		m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(201,201,201, 255);
		iTween.MoveTo (obj,iTween.Hash ("x",4,"y",4, "time",0.8f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.9f);
		if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0))
		{
			Init10border(2,m_listCube1);
			for(int a = 0; a < m_listCube1.Count; a++)
			{
				m_listvecStart.Add(m_listCube1[a].transform.position);
				m_listvecStop.Add(new Vector2(obj.transform.position.x,obj.transform.position.y - 1));
			}
		}
		else if(m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 == 1))
		{
			Init100border(2,m_listCube1);
			for(int a = 0; a < m_listCube1.Count; a++)
			{
				m_listvecStart.Add(m_listCube1[a].transform.position);
				m_listvecStop.Add(new Vector2(obj.transform.position.x,obj.transform.position.y - 1));
			}
		}
		// Clearing draw makes drawBundleLines set up the vector canvas again after drawing.
		draw = false;
		drawBundleLines();
		yield return new WaitForSeconds(0.5f);
		
		// The text is hidden by scaling it to zero, not destroyed; it stays in m_listText until
		// NewTest.
		obj.transform.localScale = new Vector2(0f,0f);
		m_listvecStart.Clear();
		m_listvecStop.Clear();
		for (int a = 0; a < ListLines.Count; a ++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear ();
		GameObject obj1 = Instantiate(m_text,m_listTopic[0].transform.GetChild(0).transform.position , Quaternion.identity);
		m_listText.Add(obj1);
		obj1.GetComponent <TextMesh>().text = m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text;
		m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(201,201,201, 255);
		iTween.MoveTo (obj1,iTween.Hash ("x",4,"y",4, "time",0.8f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.9f);

		if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0))
		{
			// The numerator text is parsed as the count of cells to shade; the lines still end
			// under the first flown text, which now sits at (4,4).
			for(int a = 0; a < int.Parse(obj1.GetComponent<TextMesh>().text); a++)
			{
				for(int b = 1; b < m_listCube1 [a].transform.childCount; b++)
				{
					m_listCube1[a].transform.GetChild(b).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				}
				m_listvecStart.Add(m_listCube1[a].transform.position);
				m_listvecStop.Add(new Vector2(obj.transform.position.x,obj.transform.position.y - 1 ));
			}
		}
		else if(m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 == 1))
		{
			for(int a = 0; a < int.Parse(obj1.GetComponent<TextMesh>().text); a ++)
			{
				m_listCube1[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				m_listvecStart.Add(m_listCube1[a].transform.position);
				m_listvecStop.Add(new Vector2(obj.transform.position.x,obj.transform.position.y - 1 ));
			}
		}
		draw = false;
		drawBundleLines();
		yield return new WaitForSeconds(0.5f);
		
		
		obj1.transform.localScale = new Vector2(0f,0f);
		m_listvecStart.Clear();
		m_listvecStop.Clear();
		for (int a = 0; a < ListLines.Count; a ++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear ();
		// Each copy cell moves only in x to its matching answer cell, so the shaded copy overlays
		// the player's shading; cell order in both lists is the same.
		for(int a = 0; a < m_listCube1.Count; a ++)
		{
			if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0))
			{
				iTween.MoveTo(m_listCube1[a].gameObject,iTween.Hash("x",m_listCubeL[a].transform.position.x,"time",1.5f,"easetype",iTween.EaseType.linear));
			}
			else if(m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 == 1))
			{
				iTween.MoveTo(m_listCube1[a].gameObject,iTween.Hash("x",m_listCube[a].transform.position.x,"time",1.5f,"easetype",iTween.EaseType.linear));
			}
		}
		
		yield return new WaitForSeconds(1.6f);
		Examine ();
	}

	/// <summary>
	/// Grades a single-fraction pick n against the numerator k shown on the first topic. Equal
	/// passes at once. Otherwise the unmatched cells drop and the middle beacon is placed at the
	/// boundary, and Failing follows 0.6 s later.
	/// </summary>
	void Examine()
	{
		// Text comparison works here because both sides are plain integers written without
		// padding.
		if(m_pickedCell.name.Substring(1, m_pickedCell.name.Length-1) == m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text)
		{
			PassTrouble();
		}
		if(int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) > int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text))
		{
			// Too many cells: the extra answer cells k..n-1 drop, and the beacon goes to the left
			// edge of cell k.
			if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0))
			{
				for (int b = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text);b < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));b++)
				{
					iTween.MoveTo(m_listCubeL[b].gameObject,iTween.Hash("y",m_listCubeL[b].gameObject.transform.position.y - 2.6f,"time",0.5f,"easetype",iTween.EaseType.linear));
				}
				p_beaconMiddle.transform.position = new Vector2 (m_listCubeL[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text)].transform.position.x - 0.3f,0);
				Invoke ("Failing", 0.6f);
			}
			else if(m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 == 1))
			{
				for (int b = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text);b < int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));b++)
				{
					// On the 100 grid a gap above 5 just drops each cell by 2.6; a smaller gap
					// stacks the cells under the grid instead. For example, n = 43 and k = 40 put
					// cells 40, 41 and 42 at y = -5.5 + 3h, 2h and h.
					if(int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) - int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) > 5)
					{
						iTween.MoveTo(m_listCube[b].gameObject,iTween.Hash("y",m_listCube[b].gameObject.transform.position.y - 2.6f,"time",0.5f,"easetype",iTween.EaseType.linear));
					}
					else
					{
						iTween.MoveTo(m_listCube[b].gameObject,iTween.Hash("y",-5.5f + m_cubehieght * (int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) - b),"time",0.5f, "easetype", iTween.EaseType.linear));
					}
					
				}
				p_beaconMiddle.transform.position = new Vector2 (m_listCube[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text)].transform.position.x - 0.3f,0);
				Invoke ("Failing", 0.6f);
			}
		}
		// Too few cells: the missing cells n..k-1 come from the replay grid m_listCube1, since the
		// answer grid never shaded them.
		if(int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text))
		{
			if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0))
			{
				for (int b = int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));b < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text);b++)
				{
					iTween.MoveTo(m_listCube1[b].gameObject,iTween.Hash("y",m_listCube1[b].transform.position.y - 2.6f,"time",0.5f,"easetype",iTween.EaseType.linear));
				}
				p_beaconMiddle.transform.position = new Vector2 (m_listCube1[int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1))].transform.position.x - 0.3f,0);
				Invoke("Failing", 0.6f);
			}
			else if(m_currentLevel == 1 || (m_currentLevel == 2 && m_currentTest % 2 == 1))
			{
				for (int b = int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));b < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text);b++)
				{
					if(int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) - int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1)) > 5)
					{
						iTween.MoveTo(m_listCube1[b].gameObject,iTween.Hash("y",m_listCube1[b].transform.position.y - 2.6f,"time",0.5f,"easetype",iTween.EaseType.linear));
					}
					else
					{
						iTween.MoveTo(m_listCube1[b].gameObject,iTween.Hash("y",-5.5f + m_cubehieght * (int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) - b),"time",0.5f, "easetype", iTween.EaseType.linear));
					}
					
				}
				p_beaconMiddle.transform.position = new Vector2 (m_listCube1[int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1))].transform.position.x - 0.3f,0);
				Invoke("Failing", 0.6f);
			}
		}
	}

	/// <summary>
	/// Replays a sum of two fractions. Each fraction is drawn on its own grid by Submit2; the
	/// second fraction's shaded amount is carried as flower cells onto the first grid right after
	/// its shaded part; the total is then shown on a new 100 grid that slides onto the answer grid
	/// before Examine2. Each Submit2 takes about 2.8 s of waits, so the 3 s pauses let it finish
	/// before the next step.
	/// </summary>
	IEnumerator SubmitAnswer()
	{
		StartCoroutine(Submit2(0,-1.35f,new Vector2(0.84f,2.77f),m_listCube1));
		yield return new WaitForSeconds(3f);
		StartCoroutine(Submit2(2,3.4f,new Vector2(5.42f,2.77f),m_listCube2));
		yield return new WaitForSeconds(3f);
		// A tenths second fraction contributes ten hundredth cells per tenth, so 3/10 makes 30
		// flowers while 25/100 makes 25.
		if(m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
		{
			for(int a = 0; a < int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text) * 10; a ++)
			{
				// A flower is a clone of the cell template that shows only its shading sprite.
				GameObject flower = Instantiate <GameObject> (m_cube1);
				flower.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				flower.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				flower.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
				m_listflowers.Add(flower);
			}
		}
		else if(m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
		{
			for(int a = 0; a < int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text); a ++)
			{
				GameObject flower = Instantiate <GameObject> (m_cube1);
				flower.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				flower.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				flower.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
				m_listflowers.Add(flower);
			}
		}
		if(m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
		{
			// Flower a starts on bar a/10, sub-part 1 + a%10 of the second grid, and the shading
			// it covers is hidden so it looks as if the shading itself moves.
			for(int a =0;a < m_listflowers.Count;a++)
			{
				m_listflowers[a].transform.position = m_listCube2[a/10].transform.GetChild(1 + a%10).GetChild(1).transform.position;
				m_listCube2[a/10].transform.GetChild(1 + a%10).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			}
		}
		else if(m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
		{
			for(int a =0;a < m_listflowers.Count;a++)
			{
				m_listflowers[a].transform.position = m_listCube2[a].transform.GetChild(1).transform.position;
				m_listCube2[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			}
		}
		// Flowers land just after the first fraction's k shaded units. For example, 3/10 + 25/100
		// sends flowers 0..24 to bars 3..5, and 25/100 + 3/10 sends 30 flowers to cells 25..54.
		// The m_mixedHundredths bound keeps these indices inside the grid.
		if(m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
		{
			for (int a = 0; a < m_listflowers.Count; a ++)
			{
				iTween.MoveTo(m_listflowers[a].gameObject,iTween.Hash("x",m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + a/10].transform.GetChild(1 + a%10).GetChild(1).transform.position.x,"y",m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + a/10].transform.GetChild(1 + a%10).GetChild(1).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.linear));
			}
		}
		else if(m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
		{
			for (int a = 0; a < m_listflowers.Count; a ++)
			{
				iTween.MoveTo(m_listflowers[a].gameObject,iTween.Hash("x",m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + a].transform.GetChild(1).transform.position.x,"y",m_listCube1[int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + a].transform.GetChild(1).transform.position.y,"time",0.8f,"easetype",iTween.EaseType.linear));
			}
		}
		yield return new WaitForSeconds(0.9f);
		// Both replay grids are hidden by scaling and the flowers parked at the origin before they
		// are destroyed below.
		for(int a =0;a < m_listCube2.Count;a++)
		{
			m_listCube2[a].transform.localScale = new Vector2(0,0);
		}
		for(int a =0; a < m_listCube1.Count;a ++)
		{
			m_listCube1[a].transform.localScale = new Vector2(0,0);
		}
		for(int a =0; a < m_listflowers.Count;a ++)
		{
			m_listflowers[a].transform.position = new Vector2(0,0);
		}
		// A fresh 100-cell grid shows the total. For example, 3/10 + 25/100 lights 10*3 + 25 = 55
		// cells, which always fits because of the m_mixedHundredths bound.
		Init100border(-1.35f,m_listCube3);
		if(m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
		{
			for(int a = 0;a < (10 * int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text))+m_listflowers.Count;a++)
			{
				m_listCube3[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			}
		}
		else if(m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
		{
			for(int a = 0;a < int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text) + m_listflowers.Count;a++)
			{
				m_listCube3[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			}
		}
		// The replay grids and flowers are destroyed only after the total grid is shaded from
		// their counts.
		DesstroyList (m_listCube2);
		DesstroyList (m_listCube1);
		DesstroyList(m_listflowers);
		yield return new WaitForSeconds(0.3f);
		// The total grid slides in x onto the answer grid so its shading lines up with the
		// player's.
		for(int a = 0;a < m_listCube3.Count; a++)
		{
			iTween.MoveTo(m_listCube3[a].gameObject,iTween.Hash("x", m_listCube[a].transform.position.x, "time",0.8f,"easetype",iTween.EaseType.linear));
		}
		yield return new WaitForSeconds(0.9f);
		Examine2 ();
	}
	/// <summary>
	/// Grades a sum pick: topic1 is the picked count, and topic2 and topic3 are the first and
	/// second numerators. The target counts the tenths numerator ten times, for example 3/10 +
	/// 25/100 gives 55. Exactly one of the two blocks below applies, because exactly one fraction
	/// is over 10.
	/// </summary>
	void Examine2()
	{
		int topic1 = int.Parse(m_pickedCell.name.Substring(1, m_pickedCell.name.Length - 1));
		int topic2 = int.Parse(m_listTopic[0].transform.GetChild(0).GetComponent<TextMesh>().text);
		int topic3 = int.Parse(m_listTopic[2].transform.GetChild(0).GetComponent<TextMesh>().text);

		if(m_listTopic[0].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
		{
			if(topic1 == (topic2 * 10) + topic3 )
			{
				PassTrouble();
			}
			// Extra cells come from the answer grid and missing ones from the total grid
			// m_listCube3, using the same drop or stack rule as Examine.
			if(topic1 > (topic2 * 10)+ topic3)
			{
				for (int b = (topic2 * 10) + topic3 ;b < topic1;b++)
				{
					if(topic1 - ((topic2 * 10) + topic3) >5)
					{
						iTween.MoveTo(m_listCube[b].gameObject,iTween.Hash("y",m_listCube[b].gameObject.transform.position.y - 2.6f,"time",0.5f,"easetype",iTween.EaseType.linear));
					}
					else
					{
						iTween.MoveTo(m_listCube[b].gameObject,iTween.Hash("y",-5.5f + (topic1 - b) * m_cubehieght,"time",0.5f, "easetype", iTween.EaseType.linear));
					}
					
					
				}
				p_beaconMiddle.transform.position = new Vector2 (m_listCube[(topic2 * 10)+ topic3].transform.position.x - 0.3f,0);
				Invoke ("Failing", 0.6f);
			}
			if(topic1 < (topic2*10)+topic3)
			{
				for(int b = topic1;b < (topic2 * 10)+ topic3 ;b++)
				{
					if((topic2 * 10)+ topic3 - topic1 > 5)
					{
						iTween.MoveTo(m_listCube3[b].gameObject,iTween.Hash("y",m_listCube3[b].gameObject.transform.position.y - 2.6f,"time",0.5f,"easetype",iTween.EaseType.linear));
					}
					else
					{
						iTween.MoveTo(m_listCube3[b].gameObject,iTween.Hash("y",-5.5f + ((topic2 * 10)+ topic3 - b) * m_cubehieght,"time",0.5f,"easetype",iTween.EaseType.linear));
					}
					
					
				}
				p_beaconMiddle.transform.position = new Vector2 (m_listCube3[topic1].transform.position.x - 0.3f,0);
				Invoke ("Failing", 0.6f);
			}
		}
		if(m_listTopic[2].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
		{
			if(topic1 == (topic3 * 10)+ topic2)
			{
				PassTrouble();
			}
			if(topic1 > (topic3 * 10)+ topic2)
			{
				for (int b = (topic3 * 10) + topic2 ;b < topic1;b++)
				{
					if(topic1 - ((topic3 * 10)+ topic2)>5)
					{
						iTween.MoveTo(m_listCube[b].gameObject,iTween.Hash("y",m_listCube[b].gameObject.transform.position.y - 2.6f,"time",0.5f,"easetype",iTween.EaseType.linear));
					}
					else
					{
						iTween.MoveTo(m_listCube[b].gameObject,iTween.Hash("y",-5.5f + (topic1 - b) * m_cubehieght,"time",0.5f, "easetype", iTween.EaseType.linear));
					}
					
					
				}
				p_beaconMiddle.transform.position = new Vector2 (m_listCube[(topic3 * 10)+ topic2].transform.position.x - 0.3f,0);
				Invoke ("Failing", 0.6f);
			}
			if(topic1 < (topic3*10)+topic2)
			{
				for(int b = topic1;b < (topic3 * 10)+ topic2 ;b++)
				{
					if((topic3 * 10)+ topic2 - topic1 > 5)
					{
						iTween.MoveTo(m_listCube3[b].gameObject,iTween.Hash("y",m_listCube3[b].gameObject.transform.position.y - 2.6f,"time",0.5f,"easetype",iTween.EaseType.linear));
					}
					else
					{
						iTween.MoveTo(m_listCube3[b].gameObject,iTween.Hash("y",-5.5f + ((topic3 * 10)+ topic2 - b) * m_cubehieght,"time",0.5f,"easetype",iTween.EaseType.linear));
					}
					
					
				}
				p_beaconMiddle.transform.position = new Vector2 (m_listCube3[topic1].transform.position.x - 0.3f,0);
				Invoke ("Failing", 0.6f);
			}
		}
	}

	/// <summary>
	/// Runs the two text-and-line phases of Submit for the fraction at topic index a. The grid is
	/// built into list starting at x = pos and the texts fly to vec; no slide or grading follows.
	/// </summary>
	IEnumerator Submit2(int a,float pos,Vector2 vec,List<GameObject> list)
	{
		GameObject obj = Instantiate(m_text,m_listTopic[a].transform.GetChild(2).transform.position , Quaternion.identity);
		m_listText.Add(obj);
		obj.GetComponent <TextMesh>().text = m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text;
		m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(201,201,201, 255);
		iTween.MoveTo (obj,iTween.Hash ("x",vec.x,"y",vec.y, "time",0.8f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.9f);

		// The fraction's own denominator picks the grid type.
		if(m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
		{
			Init10border(pos,list);
			for(int b = 0; b < list.Count; b++)
			{
				m_listvecStart.Add(list[b].transform.position);
				m_listvecStop.Add(new Vector2(obj.transform.position.x,obj.transform.position.y - 1));
			}
		}
		else if(m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
		{
			Init100border(pos,list);
			for(int b = 0; b < list.Count; b++)
			{
				m_listvecStart.Add(list[b].transform.position);
				m_listvecStop.Add(new Vector2(obj.transform.position.x,obj.transform.position.y - 1));
			}
		}
		draw = false;
		drawBundleLines();
		yield return new WaitForSeconds(0.5f);
		
		obj.transform.localScale = new Vector2(0f,0f);
		m_listvecStart.Clear();
		m_listvecStop.Clear();
		for (int b = 0; b < ListLines.Count; b ++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear ();
		GameObject obj1 = Instantiate(m_text,m_listTopic[a].transform.GetChild(0).transform.position , Quaternion.identity);
		m_listText.Add(obj1);
		obj1.GetComponent <TextMesh>().text = m_listTopic[a].transform.GetChild(0).GetComponent<TextMesh>().text;
		m_listTopic[a].transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(201,201,201, 255);
		iTween.MoveTo (obj1,iTween.Hash ("x",vec.x,"y",vec.y, "time",0.8f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.9f);
		
		if(m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "10")
		{
			for(int b = 0; b < int.Parse(obj1.GetComponent<TextMesh>().text); b++)
			{
				for(int c = 1; c < list [b].transform.childCount; c++)
				{
					list[b].transform.GetChild(c).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				}
				m_listvecStart.Add(list[b].transform.position);
				m_listvecStop.Add(new Vector2(obj.transform.position.x,obj.transform.position.y - 1 ));
			}
		}
		else if(m_listTopic[a].transform.GetChild(2).GetComponent<TextMesh>().text == "100")
		{
			for(int b = 0; b < int.Parse(obj1.GetComponent<TextMesh>().text); b ++)
			{
				list[b].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				m_listvecStart.Add(list[b].transform.position);
				m_listvecStop.Add(new Vector2(obj.transform.position.x,obj.transform.position.y - 1 ));
			}
		}
		draw = false;
		drawBundleLines();
		yield return new WaitForSeconds(0.5f);
		
		
		obj1.transform.localScale = new Vector2(0f,0f);
		m_listvecStart.Clear();
		m_listvecStop.Clear();
		for (int b = 0; b < ListLines.Count; b ++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear ();

	}

	/// <summary>
	/// Builds a 100-cell replay grid into list with the same checkerboard and column order as
	/// Initcube100, starting at x = a. The cells are not named and their colliders stay off, so
	/// they never respond to input. Only the cell sprite (child 2) is shown at first.
	/// </summary>
	void Init100border(float a,List<GameObject> list)
	{
		for (int b = 0;b < 50;b++)
		{
			bool firstIsCube1;
			if(b/5 == 0 || b/5 == 2 ||b/5 == 4 ||b/5 == 6 ||b/5 == 8 || b/5 == 10)
			{
				firstIsCube1 = true;
			}
			else
			{
				firstIsCube1 = false;
			}
			
			switch (firstIsCube1?1:0) {
			case 1:
				GameObject m_cube1true = Instantiate <GameObject> (m_cube1);
				list.Add(m_cube1true);
				GameObject m_cube2false = Instantiate <GameObject> (m_cube2);
				list.Add(m_cube2false);
				break;
			case 0:
				GameObject m_cube2true = Instantiate <GameObject> (m_cube2);
				list.Add(m_cube2true);
				GameObject m_cube1false = Instantiate <GameObject> (m_cube1);
				list.Add(m_cube1false);
				break;
			default:
				break;
			}
		}
		GameObject emptyGroup = Instantiate <GameObject> (m_empty);
		m_listempty.Add(emptyGroup);
		for(int b = 0; b < list.Count; b ++)
		{
			list[b].transform.parent = emptyGroup.transform;
			list[b].transform.position = new Vector2(a + m_cubewidth * (b/10), -3f + m_cubehieght * (b%10));
			list[b].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			list[b].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			list[b].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
		}
	}

	/// <summary>
	/// Builds a 10-bar replay grid into list starting at x = a; it shows child 0 and hides the
	/// sub-part sprites that the answer bars show.
	/// </summary>
	void Init10border(float a,List<GameObject> list)
	{
		for (int b = 0; b <5; b++)
		{
			GameObject cubeL1 = Instantiate <GameObject> (m_cubeL1);
			list.Add(cubeL1);
			GameObject cubeL2 = Instantiate <GameObject> (m_cubeL2);
			list.Add(cubeL2);
		}
		GameObject emptyGroup = Instantiate <GameObject> (m_empty);
		m_listempty.Add(emptyGroup);
		for(int b = 0; b < list.Count; b ++)
		{
			list[b].transform.parent = emptyGroup.transform;
			list[b].transform.position = new Vector2(a + m_cubewidth * b, -1.12f);
			for(int c = 1;c < list[b].transform.childCount; c++)
			{
				list[b].transform.GetChild(c).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			}
			list[b].transform.GetChild(0).gameObject.SetActive(true);
		}
	}
	#endregion InputActions

	#region StateGameController
	/// <summary>
	/// Turns off the colliders of every answer cell so the graded grid can no longer be hovered or
	/// picked.
	/// </summary>
	void TurnOnBox()
	{
		for(int a = 0; a < m_listCube.Count; a++)
		{
			m_listCube[a].GetComponent<BoxCollider2D>().enabled = false; 
		}
		for(int a =0; a < m_listCubeL.Count; a ++)
		{
			m_listCubeL[a].GetComponent<BoxCollider2D>().enabled = false; 
		}
	}

	void PassTrouble()
	{
		TurnOnBox();
		m_currentTestIsCorrect = true;
		Finish ();
	}


	void Failing()
	{
		TurnOnBox();
		m_currentTestIsCorrect = false;
		Finish ();
	}

	/// <summary>
	/// Tears down the whole test and rebuilds it for the current m_currentTest. The lists are
	/// destroyed and cleared first, then the templates, and sizes are zeroed so BuildSectionUI
	/// measures them again.
	/// </summary>
	protected override void NewTest ()
	{
		m_listvecStop.Clear();
		m_listvecStart.Clear();
		DesstroyList(m_listTopic);
		DesstroyList(m_listText);
		DesstroyList(m_listCube);
		DesstroyList(m_listCube1);
		DesstroyList(m_listCube2);
		DesstroyList(m_listCube3);
		DesstroyList(m_listCubeL);
		DesstroyList(m_listempty);
		DesstroyList(m_listflowers);

		m_duringAnimation = false;

		m_cubewidth = 0;
		m_cubehieght = 0;
		m_llength = 0;
		Destroy (m_cube1); 
		Destroy (m_cube2);
		Destroy (m_cubeL1);
		Destroy (m_cubeL2);
		Destroy (m_L);
		Destroy (m_bj);
		Destroy (m_text);
		Destroy (m_empty);
		Destroy (m_grade);
		Destroy (m_decimals);
		Destroy (m_symbol);
		// The vector canvas is found by name and destroyed so no lines from the last replay
		// remain.
		if(GameObject.Find("VectorCanvas") != null)
		{
			Destroy(GameObject.Find("VectorCanvas"));
		}
		draw = true;
		BuildSectionUI ();
		ChangeiOSConfirmButton (false);
		draw = false;
	}

	/// <summary>
	/// Destroys every object in the list and then empties it, so the list can be refilled without
	/// stale references.
	/// </summary>
	void DesstroyList(List<GameObject> list)
	{
		for (int a = 0; a < list.Count; a++) {
			Destroy(list[a]);
		}
		list.Clear ();
	}
	
	void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure ();		
	}
	
	void StartAnimation ()
	{
	}
	
	/// <summary>
	/// On success the test index advances and progress is the share done; for example, a third
	/// correct answer gives 3 / 6 = 0.5. On failure the index stays, so the next build repeats the
	/// same numbers.
	/// </summary>
	void Finish ()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest ++;
			float currentProgress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess (currentProgress);
		}
		else 
		{
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	
	/// <summary>
	/// Waits one second and then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
	}

	#endregion StateGameController

	#region VectorLines
	/// <summary>
	/// Redraws all guide lines from the paired endpoint lists: the old lines are destroyed, then
	/// one line per pair is built, coloured, drawn and tracked in ListLines.
	/// </summary>
	void drawBundleLines()
	{
		for(int a = 0 ; a < ListLines.Count ; a++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		// Only the start list's length is used, so the stop list must be at least as long.
		for(int a = 0; a < m_listvecStart.Count - 0; a ++)
		{
			linePoints[0] = m_listvecStart [a];
			linePoints[1] = m_listvecStop [a];
			line = new VectorLine ("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(new Color32(66,66,66,255));
			line.Draw();
			ListLines.Add(line);
		}
		// When draw is false, the vector canvas is switched to world space with sorting order 10
		// so the lines show over the sprites; draw is then set so this runs once until a caller
		// clears it again.
		if(GameObject.Find("VectorCanvas") && !draw)
		{
			draw = true;
			GameObject temp = GameObject.Find("VectorCanvas");
			temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			temp.GetComponent<Canvas>().sortingOrder = 10;
		}
	}
	#endregion VectorLines

	#region Need Variables
	/// <summary>
	/// Two-point buffer filled with each line's endpoints before the line is built.
	/// </summary>
	Vector2 [] linePoints = {Vector2.zero, Vector2.zero};
	VectorLine line;
	/// <summary>
	/// Tells drawBundleLines whether the canvas setup still has to run.
	/// </summary>
	bool draw;
	/// <summary>
	/// Lines drawn by the current replay phase; each phase destroys and clears them before the
	/// next.
	/// </summary>
	List <VectorLine> ListLines = new List<VectorLine>();
	#endregion
}
