/*
 * Runs a multiplication-table puzzle. An 11×11 grid of cubes has a header row and column showing
 * 1–10, and its 100 inner cells hold hidden products; "topic" cubes show the target products the
 * player must find. InitGameVariables creates all questions for the current level up front.
 * BuildSectionUI clones the templates, builds the grid (InitInterface) and the topic cubes
 * (InitTopic). Input arrives through MouseActions (or iOSMouseActions on tablets), which previews
 * the cells a click would select and, on a click, starts MoveCubeCur0, 1 or 2 for the level. Each
 * coroutine animates the check and either keeps level 0 going while matches remain, or ends in
 * PassTrouble or Failing, which feed Finish; NewTest tears everything down and rebuilds the
 * question at m_currentTest. Cells are found by parsing their "C" + row + column names back into
 * m_listCube indices, and m_duringAnimation gates input throughout.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Derives from SectionManager, which supplies p_assetBundle, p_player, the beacons, p_blocked,
/// p_redo, p_statusBar, p_iOSConfirmButton and the player and status-bar update calls used below.
/// This class overrides LoadAssetBundle, InitGameVariables, BuildSectionUI, MouseActions and
/// NewTest.
/// </summary>
public class MultiplicationTablePartsManager : SectionManager {

	/// <summary>
	/// The grid cell being previewed or answered, set on hover or press. MoveCubeCur0, MoveCubeCur1
	/// and MoveCubeCur2 all parse the row and column back out of its name. It must not change while
	/// one of them runs, which is why MouseActions drops input while m_duringAnimation is set.
	/// </summary>
	private GameObject m_obj;
	/// <summary>
	/// Live instances created in BuildSectionUI. m_bj only lends its sprite to the scene
	/// Background. m_cube, m_bomb, m_empty and m_text sit off-screen at (100,100) as templates to
	/// clone. m_cube_border anchors the grid. m_flag is placed on screen and is also cloned as a
	/// marker. m_bomb itself is moved onto the cell after a wrong level 0 click.
	/// </summary>
	private GameObject m_bj;
	private GameObject m_cube_border; 
	private GameObject m_table;
	private GameObject m_closebuilt;
	private GameObject m_cube;
	private GameObject m_bomb;
	private GameObject m_empty;
	private GameObject m_text;
	private GameObject m_flag;
	
	/// <summary>
	/// Width and height of one cell, measured from the bounds of child 0's sprite on the m_cube
	/// template. They set grid spacing and the offsets used for flags, half-scale topic cubes and
	/// falling topic cubes.
	/// </summary>
	private float m_cubelengthX;
	private float m_cubelengthY;
	
	/// <summary>
	/// Scratch values for the question being generated in InitGameVariables. The stored copies live
	/// in the per-question lists below, indexed by test number.
	/// </summary>
	private int m_x;
	private int m_y;
	private int m_xy;
	/// <summary>
	/// Level 2 scratch values: the topic-cube count of this question, and the count used by the
	/// previous one. The previous count starts at 0, so the first draw is never rejected. The last
	/// field is the last grid row that stays clickable.
	/// </summary>
	private int m_cubecount;
	private int m_cubecount1;
	private int m_cubeboxcollider;

	
	/// <summary>
	/// Level 0 only. ExtracePass recomputes it after each correct click. It stays true when no
	/// clickable cell still shows the target product, which is the condition that ends the test as
	/// a success. NewTest resets it to true.
	/// </summary>
	private bool m_pass = true;
	
	/// <summary>
	/// Tablet input: the cell that received the last "down". An "up" counts as a click only when it
	/// arrives from this same cell, and an "exit" from it clears the field.
	/// </summary>
	private GameObject m_enter;
	

	/// <summary>
	/// Index of the current question into the per-question lists. Only Finish changes it, and only
	/// on success, so a redo rebuilds the same question.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Number of questions generated up front. It is also the denominator of the progress fraction
	/// that Finish reports to the status bar.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Outcome handed to Finish. PassTrouble sets it true; Failing and RedoCurrentTest set it
	/// false.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions drops every event, so a click cannot start a second coroutine or
	/// move m_obj mid-animation. NewTest clears it.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Difficulty read from GameController. At 0 the player finds every cell with one product. At 1
	/// the player finds a cell and its right or lower neighbour. At 2 the player finds a stepped
	/// run of cells down one column.
	/// </summary>
	private int m_currentLevel;
	
	/// <summary>
	/// All 121 grid cubes in row-major order, header row and column included, so cell (i, j) is at
	/// i*11 + j and index 0 is the × corner.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_listCubeMatrix = new System.Collections.Generic.List<GameObject>();	
	/// <summary>
	/// Only the 100 inner cells, row-major from (1,1), so cell (row, col) is at (row-1)*10 + col-1;
	/// "C37" is index 26. Every name-parsing lookup in this class relies on this layout.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_listCube = new System.Collections.Generic.List<GameObject>();	
	/// <summary>
	/// Cubes showing the target products: one in level 0, two in level 1, and the per-question
	/// count in level 2. Entry 0 is the one every check compares the clicked cell against.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_listtCubeTopic = new System.Collections.Generic.List<GameObject>();
	/// <summary>
	/// Level 2 clones of the topic cubes, made by MoveCubeTopic. MoveCubeCur2 reads their text and
	/// positions as launch and return points for its flying numbers.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_listCubeTopic2 = new System.Collections.Generic.List<GameObject>();
	/// <summary>
	/// Temporary TextMesh clones flown around during a check. They are emptied with DesstroyList
	/// when the animation ends or the question is rebuilt.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_listCubeText = new System.Collections.Generic.List<GameObject>();
	/// <summary>
	/// Flags and bombs spawned as result markers, kept so NewTest can destroy them.
	/// </summary>
	private System.Collections.Generic.List<GameObject> m_listFlag = new System.Collections.Generic.List<GameObject>();
	private System.Collections.Generic.List<GameObject> m_listbomb = new System.Collections.Generic.List<GameObject>();
	
	/// <summary>
	/// Target product for each question, filled for every level. Level 0 shows it directly on its
	/// single topic cube.
	/// </summary>
	private System.Collections.Generic.List<int> m_listxy = new System.Collections.Generic.List<int>();
	/// <summary>
	/// Factors per question, filled for levels 1 and 2 and left empty in level 0. InitTopic builds
	/// the topic texts from them.
	/// </summary>
	private System.Collections.Generic.List<int> m_listx = new System.Collections.Generic.List<int>();
	private System.Collections.Generic.List<int> m_listy = new System.Collections.Generic.List<int>();
	
	/// <summary>
	/// Level 2 only: topic-cube count per question. It also selects the row step (1, 2 or 3) that
	/// every level 2 lookup uses.
	/// </summary>
	private System.Collections.Generic.List<int> m_listcubetopiccount = new System.Collections.Generic.List<int>();
	/// <summary>
	/// Level 2 only: last clickable row per question. InitInterface disables rows below it so the
	/// stepped column always ends within row 10.
	/// </summary>
	private System.Collections.Generic.List<int> m_listboxcollidercount = new System.Collections.Generic.List<int>();
	
	/// <summary>
	/// Order matters here. Prefabs must be loaded before BuildSectionUI clones them. All questions
	/// must exist before InitInterface and InitTopic index them by m_currentTest. InitAllfont must
	/// change the text prefab before BuildSectionUI instantiates m_text from it.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		
		m_currentTest = 0;
		
		InitAllfont();
		BuildSectionUI();

	}
	
	/// <summary>
	/// Prefab assets loaded from p_assetBundle; BuildSectionUI clones each into the matching live
	/// field declared above.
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
	/// Runs only in level 0 while the section is not blocked. Any inner cell whose OnMouseAction
	/// has been destroyed (an answered cell) is forced back to child 5's sprite every frame.
	/// Without this, the "exit" handlers, which reset every cell to child 1's sprite, would erase
	/// the answered cells.
	/// </summary>
	void Update()
	{
		if (!p_blocked && m_currentLevel == 0) {
			for (int i = 0; i < m_listCube.Count; i ++) {
				if(m_listCube[i].GetComponent <OnMouseAction>() == null)
				{
					m_listCube[i].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
					m_listCube[i].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Looks up each prefab by its asset name. A name not found in the bundle leaves the field
	/// null, and the matching Instantiate in BuildSectionUI then fails.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_bjPrefabs = p_assetBundle.LoadAsset <GameObject>("BG_section6_bj");
		m_cube_borderPrefabs = p_assetBundle.LoadAsset <GameObject>("section6_cube_border");
		m_tablePrefabs = p_assetBundle.LoadAsset <GameObject>("section6_table") ;
		m_closebuiltPrefabs = p_assetBundle.LoadAsset <GameObject>("section6_closebuilt");	
		m_cubePrefabs = p_assetBundle.LoadAsset <GameObject>("section6_cube");	
		m_bombPrefabs = p_assetBundle.LoadAsset <GameObject>("section6_bomb");	
		m_emptyPrefabs = p_assetBundle.LoadAsset <GameObject>("section6_empty");
		m_textPrefabs = p_assetBundle.LoadAsset <GameObject>("section6_text");	
		m_flagPrefabs = p_assetBundle.LoadAsset <GameObject>("section6_flag");	
	}
	
	/// <summary>
	/// Generates all m_maxTest questions at once, so redoing or rebuilding never rerolls them.
	/// Integer Random.Range excludes its upper bound, so (1, 11) yields 1 to 10.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;	
		for(int i = 0; i < m_maxTest; i ++)
		{
			if (m_currentLevel == 0)
			{
				
				// Any product of two factors from 1 to 10; drawing 4 and 7 stores 28.
				m_x = Random.Range (1, 11);
				m_y = Random.Range (1, 11);
				m_xy = m_x * m_y ;
				m_listxy.Add (m_xy);
			}
			else if (m_currentLevel == 1)
			{
				// Even questions cap m_x at 9 so that the right-hand neighbour's product (m_x + 1)
				// × m_y stays on the table. Odd questions cap m_y at 9 instead, for the cell
				// below. InitInterface, InitTopic and the click handlers use the same parity rule.
				if (i % 2 == 0)
				{
					m_x = Random.Range (1, 10);
					m_y = Random.Range (1, 11);
					m_listx.Add (m_x);
					m_listy.Add (m_y);
					m_xy = m_x * m_y;
					m_listxy.Add (m_xy);
				}
				else 
				{
					m_x = Random.Range (1, 11);
					m_y = Random.Range (1, 10);
					m_listx.Add (m_x);
					m_listy.Add (m_y);
					m_xy = m_x * m_y;
					m_listxy.Add (m_xy);
				}
			}
			else if (m_currentLevel == 2)
			{
				// m_x (2–10) becomes the column. The do/while redraws the cube count until it
				// differs from the previous question's, so two questions in a row never share a
				// count.
				m_x = Random.Range (2, 11);
				do {
					m_cubecount = Random.Range (2, 11);
				}while ( m_cubecount1 == m_cubecount );
				m_cubecount1 = m_cubecount;
				
				
				// Chooses the row step from the count: over 5 gives step 1, 4–5 gives step 2, 2–3
				// gives step 3. It also limits the start row so row start + step × (count − 1)
				// stays within 10. Example: count 3 (step 3) gives m_cubeboxcollider 11 − 9 + 2 =
				// 4 and draws m_y from 1–3; a click on row 4 still covers rows 4, 7 and 10.
				if (m_cubecount > 5)
				{
					m_cubeboxcollider = 11 - m_cubecount;
					m_y = Random.Range (1, 11 - m_cubecount);
				}
				else if ( m_cubecount > 3 && m_cubecount < 6)
				{
					m_y = Random.Range (1 , 11 - m_cubecount * 2 + 1);
					m_cubeboxcollider = 11 - m_cubecount * 2 + 1 ;
				}
				else if (m_cubecount > 1 && m_cubecount < 4)
				{
					m_y = Random.Range (1 , 11 - m_cubecount * 3 + 2);
					m_cubeboxcollider = 11 - m_cubecount * 3 + 2;
				}
				// The four lists are appended together, so index i in each describes question i.
				m_listboxcollidercount.Add (m_cubeboxcollider);
				m_listcubetopiccount.Add (m_cubecount);
				m_listx.Add (m_x);
				m_listy.Add (m_y);
				m_xy = m_x * m_y ;
				m_listxy.Add (m_xy);
			}
		}
	}
	
	/// <summary>
	/// Appends every direct child of obj to list in hierarchy order, without clearing list first.
	/// </summary>
	private void Extract(GameObject obj, System.Collections.Generic.List<GameObject> list)
	{
		for (int i = 0; i < obj.transform.childCount; i ++)
		{
			list.Add (obj.transform.GetChild (i).gameObject);
		}	
	}


	/// <summary>
	/// Builds the 11×11 grid row by row from the m_cube template. Row 0 and column 0 become the
	/// 1–10 headers, with × in the corner. Inner cells get a name, an enabled collider and a hidden
	/// product text, and join m_listCube. The level rules at the end switch off the collider and
	/// OnMouseAction on cells that must not be clicked.
	/// </summary>
	private void InitInterface()
	{
		for (int i = 0; i < 11; i ++)
		{
			for (int j = 0; j < 11; j ++)
			{
				GameObject cube = GameObject.Instantiate(m_cube);
				
				// Cell centres step one cell size from the border's position plus a 0.25 margin.
				// With a cell 0.6 wide, column 2 sits at border.x + 0.25 + 2.5 × 0.6 = border.x +
				// 1.75; rows go downward the same way.
				cube.transform.position = new Vector2(m_cube_border.transform.position.x + 0.25f + (j + 0.5f) * m_cubelengthX, m_cube_border.transform.position.y - (i + 0.5f) * m_cubelengthY - 0.25f);
				if (i > 0 && j > 0)
				{
					// The name is "C" + row + column with no separator, giving "C37", "C103" (row
					// 10), "C310" (column 10) or "C1010". Every handler parses the row and column
					// back out by name length, and by whether characters 1–2 read "10".
					cube.name = "C" + i + "" + j + "";
					cube.GetComponent <BoxCollider2D>().enabled = true;
					cube.transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
					cube.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = true;
					cube.transform.GetChild (6).GetComponent <MeshRenderer>().enabled = false;
					// The product row × column is written now but kept hidden (MeshRenderer off)
					// until an animation reveals it. All answer checks compare these strings with
					// the topic texts.
					cube.transform.GetChild (6).GetComponent <TextMesh>().text = i*j + "";
					m_listCube.Add (cube);
					// Inner-cell text is enlarged to size 40 and nudged down 0.07 units; InitTopic
					// applies the same tweak so topic numbers and cell numbers line up in style.
					cube.transform.GetChild (6).GetComponent <TextMesh>().fontSize = 40;
					cube.transform.GetChild (6).transform.position = new Vector2(cube.transform.GetChild (6).transform.position.x, cube.transform.GetChild (6).transform.position.y - 0.07f);
				}
				if (i == 0 && j != 0)
				{
					// The header row shows the column number and the header column shows the row
					// number. Header cells keep their clone names, so they never pass the "C" name
					// checks in the input handlers.
					cube.transform.GetChild (6).GetComponent <TextMesh>().text = j + "";
				}
				if (i != 0 && j == 0)
				{
					cube.transform.GetChild (6).GetComponent <TextMesh>().text = i + "";
					
				}
				if (i == 0 && j == 0)
				{
					cube.transform.GetChild (6).GetComponent <TextMesh>().text = "×";
				}
				// Level 1 disables column 10 on even questions and row 10 on odd ones, because a
				// click also selects the right or lower neighbour, which would fall off the table
				// there. As a result, a four-character name reaching level 1 can only be "C10x" on
				// even questions and "Cx10" on odd ones.
				if (m_currentLevel == 1)
				{
					if (m_currentTest % 2 == 0)
					{
						if (j == 10)
						{
							cube.GetComponent <BoxCollider2D>().enabled = false;
							Destroy (cube.GetComponent <OnMouseAction>());
						}
					}
					else 
					{
						if (i == 10)
						{
							cube.GetComponent <BoxCollider2D>().enabled = false;
							Destroy (cube.GetComponent <OnMouseAction>());
						}
					}
				}
				else if (m_currentLevel == 2)
				{
					// Level 2 disables every row past the question's limit. That limit is at most
					// 7 (count 2), so row 10 is never clickable in this level.
					if (i > m_listboxcollidercount[m_currentTest])
					{
						cube.GetComponent <BoxCollider2D>().enabled = false;						
						Destroy (cube.GetComponent <OnMouseAction>());
					}
				}
				// Every cube, header or inner, enters m_listCubeMatrix in row-major order.
				m_listCubeMatrix.Add (cube);
			}
		}
	}
	
	/// <summary>
	/// Creates the topic cubes near (4.03, 2.77) from the m_cube template and writes the target
	/// products into each one's child 6 text.
	/// </summary>
	private void InitTopic()
	{
		if (m_currentLevel == 0)
		{
			GameObject cubetopic = GameObject.Instantiate (m_cube);
			cubetopic.transform.position = new Vector2 (4.03f, 2.77f);
			cubetopic.name = "topic";
			m_listtCubeTopic.Add (cubetopic);
			// Level 0 shows the single stored product, for example 28.
			m_listtCubeTopic[0].transform.GetChild (6).GetComponent <TextMesh>().text = m_listxy[m_currentTest] + "";
			for ( int i = 0; i < m_listtCubeTopic.Count; i++) 
			{
				m_listtCubeTopic[i].transform.GetChild (6).GetComponent <TextMesh>().fontSize = 40;
				m_listtCubeTopic[i].transform.GetChild (6).transform.position = new Vector2 (m_listtCubeTopic[i].transform.GetChild (6).transform.position.x, m_listtCubeTopic[i].transform.GetChild (6).transform.position.y - 0.07f);
			}
		}
		else if (m_currentLevel == 1)
		{
			// Even questions place two cubes side by side, reading m_x × m_y and (m_x + 1) × m_y:
			// a cell on row m_y and its right neighbour. For m_x 3 and m_y 4 they show 12 and 16,
			// found at C43 and C44.
			if(m_currentTest % 2 == 0)
			{
				GameObject cubetopic = GameObject.Instantiate(m_cube);
				cubetopic.transform.position = new Vector2(3.71f, 2.77f);
				cubetopic.name = "topic";
				GameObject cubetopic1 = GameObject.Instantiate (m_cube);
				cubetopic1.transform.position = new Vector2(4.369f, 2.77f);
				cubetopic1.name = "topic1";
				m_listtCubeTopic.Add (cubetopic);
				m_listtCubeTopic.Add (cubetopic1);
				for (int i = 0; i < m_listtCubeTopic.Count; i ++)
				{
					m_listtCubeTopic[i].transform.GetChild (6).GetComponent <TextMesh>().text = (i+m_listx[m_currentTest]) * m_listy[m_currentTest] + "";
				}
			}
			else 
			{
				// Odd questions stack the two cubes at y 2.77 and 2.115, reading m_x × m_y and m_x
				// × (m_y + 1). These match a cell in column m_x and the cell directly below it.
				GameObject cubetopic = GameObject.Instantiate(m_cube);
				cubetopic.transform.position = new Vector2(4.03f, 2.77f);
				cubetopic.name = "topic";
				GameObject cubetopic1 = GameObject.Instantiate (m_cube);
				cubetopic1.transform.position = new Vector2(4.03f, 2.115f);
				cubetopic1.name = "topic1";
				m_listtCubeTopic.Add (cubetopic);
				m_listtCubeTopic.Add (cubetopic1);
				for (int i = 0; i < m_listtCubeTopic.Count; i ++)
				{
					m_listtCubeTopic[i].transform.GetChild (6). GetComponent <TextMesh>().text = m_listx[m_currentTest] * (i + m_listy[m_currentTest]) + "";
				}
			}
			// The same size and offset tweak is applied for both level 1 layouts.
			for (int i = 0; i < m_listtCubeTopic.Count; i ++)
			{
				m_listtCubeTopic[i].transform.GetChild (6).GetComponent <TextMesh>().fontSize = 40;
				m_listtCubeTopic[i].transform.GetChild (6).transform.position = new Vector2 (m_listtCubeTopic[i].transform.GetChild (6).transform.position.x, m_listtCubeTopic[i].transform.GetChild (6).transform.position.y - 0.07f);
			}
		}
		else if (m_currentLevel == 2)
		{
			// Creates one cube per counted value. The texts read m_x × (m_y + i × step), the
			// products down column m_x at the question's step. With more than 5 cubes they are
			// drawn at half scale and half spacing, starting half a cell higher, so up to ten fit.
			// Example: count 3, m_x 5, m_y 2 shows 10, 25 and 40.
			for (int i = 0; i < m_listcubetopiccount[m_currentTest]; i ++)
			{
				GameObject cubetopic = GameObject.Instantiate (m_cube);
				m_listtCubeTopic.Add (cubetopic);
			}
			for ( int i = 0 ; i < m_listtCubeTopic.Count; i ++)
			{
				if (m_listcubetopiccount[m_currentTest] > 5)
				{
					m_listtCubeTopic[i].transform.localScale = new Vector2(0.5f, 0.5f);
					m_listtCubeTopic[i].transform.position = new Vector2(4.03f, 2.77f - m_cubelengthY * i * 0.5f + m_cubelengthY * 0.5f);
				}
				else
				{
					m_listtCubeTopic[i].transform.position = new Vector2(4.03f, 2.77f - m_cubelengthY * i);
				}
				if (m_listcubetopiccount[m_currentTest] > 5)
				{
					m_listtCubeTopic[i].transform.GetChild (6).GetComponent <TextMesh>().text = m_listx[m_currentTest] * (m_listy[m_currentTest] + i) + "";
				}
				else if (m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
				{
					m_listtCubeTopic[i].transform.GetChild (6).GetComponent <TextMesh>().text = m_listx[m_currentTest] * (m_listy[m_currentTest] + i * 2) + "";
				}
				else if (m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
				{
					m_listtCubeTopic[i].transform.GetChild (6).GetComponent <TextMesh>().text = m_listx[m_currentTest] * (m_listy[m_currentTest] + i * 3) + "";
				}
				
			}
			for (int i = 0; i < m_listtCubeTopic.Count; i ++)
			{
				m_listtCubeTopic[i].transform.GetChild (6).GetComponent <TextMesh>().fontSize = 40;
				m_listtCubeTopic[i].transform.GetChild (6).transform.position = new Vector2 (m_listtCubeTopic[i].transform.GetChild (6).transform.position.x, m_listtCubeTopic[i].transform.GetChild (6).transform.position.y - 0.07f);
			}
		}
	}

	/// <summary>
	/// Called from Start and again from NewTest, so everything instantiated here must be destroyed
	/// in NewTest before the next call.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// Places the player and the three beacons for this section, and narrows p_beaconMiddle to
		// a 0.1 × 12 strip.
		p_player.transform.position = new Vector2(-9.0f, -4.0f);
		p_beaconRight.transform.position = new Vector2(10.0f, 0.0f);
		p_beaconLeft.transform.position = new Vector2(-11.0f, 0.0f);
		p_beaconMiddle.transform.localScale = new Vector2(0.1f , 12.0f);
		p_player.GetComponent <SpriteRenderer>().sortingOrder = 20;
		
		// The background prefab serves only as a sprite source. It is parked at (100,100), and its
		// sprite is copied onto the scene object named Background.
		m_bj = GameObject.Instantiate(m_bjPrefabs, new Vector2(100.0f, 100.0f), Quaternion.identity);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent <SpriteRenderer>().sprite;

		
		// The border's position is the grid's top-left anchor that InitInterface measures every
		// cell from.
		m_cube_border = GameObject.Instantiate(m_cube_borderPrefabs, new Vector2(-7.67f, 4.55f), Quaternion.identity);
		m_table = GameObject.Instantiate (m_tablePrefabs, new Vector2(4.92f ,-2.62f), Quaternion.identity);
		m_closebuilt = GameObject.Instantiate(m_closebuiltPrefabs,new Vector2(3.731f,3.6f),Quaternion.identity);
		
		// The cube template sits off-screen. Its child 0 sprite bounds define the cell size, so
		// this measurement has to happen before InitInterface lays out the grid.
		m_cube = GameObject.Instantiate(m_cubePrefabs,new Vector2(100,100),Quaternion.identity);
		m_cubelengthX = m_cube.transform.GetChild (0).GetComponent <SpriteRenderer>().bounds.size.x;
		m_cubelengthY = m_cube.transform.GetChild (0).GetComponent <SpriteRenderer>().bounds.size.y;
		m_bomb = GameObject.Instantiate(m_bombPrefabs,new Vector2(100,100),Quaternion.identity);

		m_empty = GameObject.Instantiate(m_emptyPrefabs,new Vector2(100,100),Quaternion.identity);
		m_text = GameObject.Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.identity);
		m_text.GetComponent <TextMesh>().fontSize = 40;
		// Unlike the other templates, the flag is placed on screen. The success paths toggle its
		// child sprites and also clone it as markers.
		m_flag = GameObject.Instantiate(m_flagPrefabs,new Vector2(5.692f, 2.961f),Quaternion.identity);
		
		// InitInterface runs before InitTopic, and MoveCubeTopic only starts after InitTopic
		// because it clones the topic cubes that InitTopic creates.
		InitInterface ();
		InitTopic ();
		if( m_currentLevel == 2){
			StartCoroutine(MoveCubeTopic ());
		}
	}

	
	/// <summary>
	/// Clones every topic cube and flies the clones to x = 2 at full scale, spaced by the
	/// question's row step; with step 2, clone i goes to 3.71 − 2i cell heights. Input is locked
	/// until the 0.3 s move ends, though the 0.5 s scale may still be running when it unlocks.
	/// </summary>
	IEnumerator MoveCubeTopic()
	{
		m_duringAnimation = true;
		for (int i = 0; i < m_listtCubeTopic.Count; i ++)
		{
			// The clones start with the topic cubes' current scale (half scale when the count is
			// over 5) until the tween below brings them to 1.
			m_listCubeTopic2.Add (GameObject.Instantiate (m_listtCubeTopic[i]));
		}
		for (int i = 0; i < m_listCubeTopic2.Count; i ++)
		{
			if (m_listcubetopiccount[m_currentTest] > 5)
			{
				iTween.ScaleTo (m_listCubeTopic2[i], iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo (m_listCubeTopic2[i], iTween.Hash ("x", 2f, "y", 3.71f - m_cubelengthY * i, "time", 0.3f, "easetype", iTween.EaseType.linear));
			}
			else if (m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
			{
				iTween.ScaleTo (m_listCubeTopic2[i], iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo (m_listCubeTopic2[i], iTween.Hash ("x", 2f, "y", 3.71f - m_cubelengthY * i * 2f, "time", 0.3f, "easetype", iTween.EaseType.linear));
			}
			else if (m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
			{
				iTween.ScaleTo (m_listCubeTopic2[i], iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo (m_listCubeTopic2[i], iTween.Hash ("x", 2, "y", 3.71f - m_cubelengthY * i * 3f, "time", 0.3f, "easetype", iTween.EaseType.linear));
			}
		}
		// The 0.31 s wait just outlasts the 0.3 s move before input is released.
		yield return new WaitForSeconds (0.31f);
		m_duringAnimation = false;

	}
	
	/// <summary>
	/// Marks the attempt as not correct and rebuilds the same question, since m_currentTest is left
	/// untouched.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Tablet version of the desktop handler. A "down" previews the cells a click would select, an
	/// "up" on the same cell as the "down" commits the click, and an "exit" from that cell cancels
	/// the preview.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		// Any sender except the confirm button becomes m_obj. The "C" check below then limits the
		// grid logic to named inner cells.
		if (sender != p_iOSConfirmButton) {
			m_obj = sender;
		}
		// Only inner cells carry names beginning with "C", so header cubes and other objects skip
		// all grid handling.
		string SenderName = sender.name.Substring (0, 1);
		if (SenderName == "C")
		{
			if (eventString == "down") {
				m_obj = sender;
				m_enter = sender;
				if (m_currentLevel == 0)
				{
					m_obj.transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
				}
				else if (m_currentLevel == 1)
				{
					m_obj.transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
					if (m_currentTest % 2 == 0)
					{
						if( m_obj.name.Length == 3)
						{
							
							// On even level 1 questions this also lights the right-hand neighbour.
							// The clicked "Cij" is at index (i−1)*10 + j−1, so (i−1)*10 + j is one
							// column further right. For example, "C37" maps to index 27, which is
							// row 3, column 8.
							m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,1))].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
							m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,1))].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
						}
						else if (m_obj.name.Length == 4)
						{
							// Four-character names split on characters 1–2: "10" means row 10
							// followed by a one-digit column, as in "C103". Anything else is a
							// one-digit row followed by column 10, as in "C310".
							if(m_obj.name.Substring(1,2) == "10")
							{
								m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1)*10)+int.Parse (m_obj.name.Substring (3,1))].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
								m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1)*10)+int.Parse (m_obj.name.Substring (3,1))].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
							}
							else if (m_obj.name.Substring (1,2) != "10")
							{
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,2))].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,2))].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
							}
							
						}
					}
					else 
					{
						if( m_obj.name.Length == 3)
						{
							// On odd level 1 questions, row*10 + col − 1 is the cell directly
							// below the clicked one. For example, "C37" maps to index 36, which is
							// row 4, column 7.
							m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
							m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
						}
						else if (m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
								m_listCube[(int.Parse (m_obj.name.Substring (1,2))*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
								m_listCube[(int.Parse (m_obj.name.Substring (1,2))*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
							}
							else if (m_obj.name.Substring (1,2) != "10")
							{
								m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
								m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
							}
						}
					}
				}
				else if (m_currentLevel == 2)
				{
					// Level 2 previews count cells down the clicked column, stepping 1, 2 or 3
					// rows according to the count. For "C37" with count 3 (step 3) it lights
					// indices 26, 56 and 86, which are rows 3, 6 and 9 of column 7.
					for (int i = 0; i < m_listcubetopiccount[m_currentTest]; i ++)
					{
						if (m_listcubetopiccount[m_currentTest] > 5)
						{
							if( m_obj.name.Length == 3)
							{
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
								
							}
							else if (m_obj.name.Length == 4)
							{
								if(m_obj.name.Substring(1,2) == "10")
								{
									m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
									m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
								}
								else if (m_obj.name.Substring (1,2) != "10")
								{
									m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
									m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
								}
							}
						}
						else if (m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
						{
							if( m_obj.name.Length == 3)
							{
								
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
							}
							else if (m_obj.name.Length == 4)
							{
								if(m_obj.name.Substring(1,2) == "10")
								{
									m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*2)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
									m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*2)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
								}
								else if (m_obj.name.Substring (1,2) != "10")
								{
									m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
									m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
								}
							}
						}
						else if (m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
						{
							if( m_obj.name.Length == 3)
							{
								
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
							}
							else if (m_obj.name.Length == 4)
							{
								if(m_obj.name.Substring(1,2) == "10")
								{
									m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*3)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
									m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*3)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
								}
								else if (m_obj.name.Substring (1,2) != "10")
								{
									m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
									m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
								}
							}
						}
						
					}
				}
			}
			// Commit. Level 0 permanently retires the clicked cell (collider off, OnMouseAction
			// destroyed), so ExtracePass skips it and Update keeps its sprite. Levels 1 and 2
			// switch off every inner collider, because their single click decides the question.
			if (eventString == "up" && m_enter == sender) {
				if (m_currentLevel == 0)
				{
					m_obj.GetComponent <BoxCollider2D>().enabled = false;
					m_obj.transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
					Destroy (m_obj.GetComponent <OnMouseAction>());
					StartCoroutine(MoveCubeCur0 ());
					
				}
				else if (m_currentLevel == 1)
				{
					// Every inner collider goes off at once, so no second click can start another
					// check while the coroutine runs.
					for (int i = 0; i < m_listCube.Count;  i ++)
					{
						m_listCube[i].GetComponent <BoxCollider2D>().enabled = false;
					}
					m_obj.transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
					StartCoroutine(MoveCubeCur1 ());
				}
				else if (m_currentLevel == 2)
				{
					for (int i = 0; i < m_listCube.Count;  i ++)
					{
						m_listCube[i].GetComponent <BoxCollider2D>().enabled = false;
					}
					m_obj.transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
					StartCoroutine (MoveCubeCur2 ());
				}
				
			}
			// Cancel: clears m_enter so a later "up" on this cell is ignored, and returns every
			// inner cell to child 1's sprite. In level 0, Update puts answered cells back on the
			// next frame.
			if (eventString == "exit" && m_enter == sender)
			{
				m_enter = null;
				for (int i = 0; i < m_listCube.Count; i ++)
				{
					m_listCube[i].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = true;
					m_listCube[i].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Entry point for all input events. Events are dropped during animations, the base class
	/// handles common UI, and nothing more happens while p_blocked is set. Status-bar children stop
	/// there. On tablets the events go to iOSMouseActions; otherwise the desktop branch below
	/// previews on "enter" and commits on "down".
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// This check comes before the base call, so even common UI events are ignored while an
		// animation runs.
		if (m_duringAnimation) { return; }
		
		base.MouseActions(sender, eventString);
		if(p_blocked) { return; }
		// Redo rebuilds the current question and hides the tablet confirm button.
		if(sender == p_redo)
		{
			if (eventString == "down")
			{
				RedoCurrentTest();
				ChangeiOSConfirmButton(false);
			}
		}
		// Events from children of the status bar are handled only by the base class.
		if (sender.transform.parent == p_statusBar.transform)
			return;
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
		string SenderName = sender.name.Substring (0, 1);
		if (SenderName == "C")
		{
			// Hover preview, using the same cell arithmetic as the tablet "down" branch. Level 0
			// lights the cell itself, level 1 adds the right or lower neighbour, and level 2
			// lights the stepped column.
			if (eventString == "enter") {
				m_obj = sender;
				if (m_currentLevel == 0)
				{
					m_obj.transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
				}
				else if (m_currentLevel == 1)
				{
					m_obj.transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
					if (m_currentTest % 2 == 0)
					{
						if( m_obj.name.Length == 3)
						{
							
							m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,1))].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
							m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,1))].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
						}
						else if (m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
								m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1)*10)+int.Parse (m_obj.name.Substring (3,1))].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
								m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1)*10)+int.Parse (m_obj.name.Substring (3,1))].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
							}
							else if (m_obj.name.Substring (1,2) != "10")
							{
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,2))].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,2))].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
							}
							
						}
					}
					else 
					{
						if( m_obj.name.Length == 3)
						{
							m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
							m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
						}
						else if (m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
								m_listCube[(int.Parse (m_obj.name.Substring (1,2))*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
								m_listCube[(int.Parse (m_obj.name.Substring (1,2))*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
							}
							else if (m_obj.name.Substring (1,2) != "10")
							{
								m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
								m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
							}
						}
					}
				}
				else if (m_currentLevel == 2)
				{
					for (int i = 0; i < m_listcubetopiccount[m_currentTest]; i ++)
					{
						if (m_listcubetopiccount[m_currentTest] > 5)
						{
							if( m_obj.name.Length == 3)
							{
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
								
							}
							else if (m_obj.name.Length == 4)
							{
								if(m_obj.name.Substring(1,2) == "10")
								{
									m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
									m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
								}
								else if (m_obj.name.Substring (1,2) != "10")
								{
									m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
									m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
								}
							}
						}
						else if (m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
						{
							if( m_obj.name.Length == 3)
							{
								
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
							}
							else if (m_obj.name.Length == 4)
							{
								if(m_obj.name.Substring(1,2) == "10")
								{
									m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*2)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
									m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*2)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
								}
								else if (m_obj.name.Substring (1,2) != "10")
								{
									m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
									m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
								}
							}
						}
						else if (m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
						{
							if( m_obj.name.Length == 3)
							{
								
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
								m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
							}
							else if (m_obj.name.Length == 4)
							{
								if(m_obj.name.Substring(1,2) == "10")
								{
									m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*3)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
									m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*3)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
								}
								else if (m_obj.name.Substring (1,2) != "10")
								{
									m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
									m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
								}
							}
						}
						
					}
				}
			}
			// On desktop the press itself is the click; there is no same-cell "up" check as there
			// is on tablets.
			if( eventString == "down")
			{
				m_obj = sender;
				if (m_currentLevel == 0)
				{
					m_obj.GetComponent <BoxCollider2D>().enabled = false;
					m_obj.transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
					Destroy (m_obj.GetComponent <OnMouseAction>());
					StartCoroutine(MoveCubeCur0 ());
					
				}
				else if (m_currentLevel == 1)
				{
					for (int i = 0; i < m_listCube.Count;  i ++)
					{
						m_listCube[i].GetComponent <BoxCollider2D>().enabled = false;
					}
					m_obj.transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
					StartCoroutine(MoveCubeCur1 ());
				}
				else if (m_currentLevel == 2)
				{
					for (int i = 0; i < m_listCube.Count;  i ++)
					{
						m_listCube[i].GetComponent <BoxCollider2D>().enabled = false;
					}
					m_obj.transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
					StartCoroutine (MoveCubeCur2 ());
				}
			}
			// Leaving any cell resets every inner cell to child 1's sprite.
			if( eventString == "exit")
			{
				for (int i = 0; i < m_listCube.Count; i ++)
				{
					m_listCube[i].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = true;
					m_listCube[i].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = false;
				}
			}
		}
	}
	}
	
	/// <summary>
	/// Level 0 check. It marks the row path left of the clicked cell and the column path above it.
	/// It then builds "=", row, "×" and column texts that grow and line up to the right of the cell
	/// as "product = row × column", reveals the product, and flies the target number under it. A
	/// match plants a flag but ends the test only once ExtracePass finds no other clickable cell
	/// with that product. A mismatch shows the bomb, drops the topic cube and calls Failing.
	/// </summary>
	IEnumerator MoveCubeCur0()
	{
		m_duringAnimation = true;
		// Clears the texts left by a previous correct answer in this same test before building
		// four new ones.
		DesstroyList(m_listCubeText);

		// The target number starts as an invisible, zero-scale copy placed on the topic cube's
		// text.
		GameObject text = GameObject.Instantiate (m_text);
		text.GetComponent <TextMesh>().text = m_listtCubeTopic[0].transform.GetChild (6).GetComponent <TextMesh>().text;
		text.transform.position = m_listtCubeTopic[0].transform.GetChild (6).transform.position;
		text.transform.localScale = new Vector2(0.0f,0.0f);
		
		// Creates four hidden texts: index 0 will read "=", 1 the row, 2 "×" and 3 the column.
		for (int i = 0; i < 4; i ++)
		{
			GameObject text1 = GameObject.Instantiate (m_text);
			text1.transform.localScale = new Vector2(0.0f,0.0f);
			m_listCubeText.Add (text1);
		}
		m_listCubeText[2].transform.position = m_listCubeMatrix[0].transform.position;
		m_listCubeText[2].GetComponent <TextMesh>().text = "×";
		
		// Parses the row and column by name length: "C37" has 3 characters, "C103" and "C310" have
		// 4, and "C1010" has 5. For "C37" the first loop changes cells (3,1) to (3,6), and the
		// second changes (1,7) and (2,7).
		if (m_obj.name.Length == 3)
		{
			for (int i = 0; i < int.Parse (m_obj.name.Substring (2,1))-1; i ++)
			{
				m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+i].transform.GetChild (3).GetComponent <SpriteRenderer>().enabled = true;
				m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+i].transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
			}
			for (int i = 0; i < int.Parse (m_obj.name.Substring (1,1))-1; i ++)
			{
				m_listCube[(i*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (4).GetComponent <SpriteRenderer>().enabled = true;
				m_listCube[(i*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
			}	
			m_listCubeText[1].GetComponent <TextMesh>().text = m_obj.name.Substring (1,1);
			m_listCubeText[1].transform.position = m_listCubeMatrix[int.Parse (m_obj.name.Substring (1,1))*11].transform.position;
			m_listCubeText[3].GetComponent <TextMesh>().text = m_obj.name.Substring (2,1);
			m_listCubeText[3].transform.position = m_listCubeMatrix[int.Parse (m_obj.name.Substring (1,1))].transform.position;
		}
		else if (m_obj.name.Length == 4)
		{
			if (m_obj.name.Substring (1,2) == "10")
			{
				for (int i = 0; i < int.Parse (m_obj.name.Substring (3,1))-1; i ++)
					{
						m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1)*10)+i].transform.GetChild (3).GetComponent <SpriteRenderer>().enabled = true;
						m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1)*10)+i].transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
					}
				for (int i = 0; i < int.Parse (m_obj.name.Substring (1,2))-1; i ++)
				{
					m_listCube[(i*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (4).GetComponent <SpriteRenderer>().enabled = true;
					m_listCube[(i*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
				}
				m_listCubeText[1].GetComponent <TextMesh>().text = m_obj.name.Substring (1,2);
				m_listCubeText[1].transform.position = m_listCubeMatrix[int.Parse (m_obj.name.Substring (1,2))].transform.position;
				m_listCubeText[3].GetComponent <TextMesh>().text = m_obj.name.Substring (3,1);
				m_listCubeText[3].transform.position = m_listCubeMatrix[int.Parse (m_obj.name.Substring (3,1))].transform.position;
			}
			else if (m_obj.name.Substring (1,2) != "10")
			{
				for (int i = 0; i < int.Parse (m_obj.name.Substring (2,2))-1; i ++)
					{
						m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+i].transform.GetChild (3).GetComponent <SpriteRenderer>().enabled = true;
						m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+i].transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
					}
				for (int i = 0; i < int.Parse (m_obj.name.Substring (1,1))-1; i ++)
				{
					m_listCube[(i*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (4).GetComponent <SpriteRenderer>().enabled = true;
					m_listCube[(i*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
				}
				m_listCubeText[1].GetComponent <TextMesh>().text = m_obj.name.Substring (1,1);
				m_listCubeText[1].transform.position = m_listCubeMatrix[int.Parse (m_obj.name.Substring (1,1))].transform.position;
				m_listCubeText[3].GetComponent <TextMesh>().text = m_obj.name.Substring (2,2);
				m_listCubeText[3].transform.position = m_listCubeMatrix[int.Parse (m_obj.name.Substring (2,2))].transform.position;		
			}	
		}
		else if (m_obj.name.Length == 5)
		{
			for (int i = 0; i < int.Parse (m_obj.name.Substring (3,2))-1; i ++)
				{
					m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1)*10)+i].transform.GetChild (3).GetComponent <SpriteRenderer>().enabled = true;
					m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1)*10)+i].transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
				}
			for (int i = 0; i < int.Parse (m_obj.name.Substring (1,2))-1; i ++)
			{
				m_listCube[(i*10)+int.Parse (m_obj.name.Substring (3,2))-1].transform.GetChild (4).GetComponent <SpriteRenderer>().enabled = true;
				m_listCube[(i*10)+int.Parse (m_obj.name.Substring (3,2))-1].transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
			}
			m_listCubeText[1].GetComponent <TextMesh>().text = m_obj.name.Substring (1,2);
			m_listCubeText[1].transform.position = m_listCubeMatrix[int.Parse (m_obj.name.Substring (1,2))].transform.position;
			m_listCubeText[3].GetComponent <TextMesh>().text = m_obj.name.Substring (3,2);
			m_listCubeText[3].transform.position = m_listCubeMatrix[int.Parse (m_obj.name.Substring (3,2))].transform.position;	
		}
		m_listCubeText[2].GetComponent <TextMesh>().text = "×";
		m_listCubeText[0].GetComponent <TextMesh>().text = "=";
		// After half a second, texts 1–3 grow and slide to x offsets +2, +3 and +4 from the
		// clicked cell's text, while "=" is placed at +1. The 1.1 s wait outlasts the 1 s move.
		yield return new WaitForSeconds (0.5f);
		for (int i = 1; i < m_listCubeText.Count; i ++)
		{
			iTween.ScaleTo (m_listCubeText[i], iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
				m_obj.transform.GetChild (6).transform.position.x + 1.0f + 1 * i, "y", 
				m_obj.transform.GetChild (6).transform.position.y, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		
		yield return new WaitForSeconds (1.1f);
		
		// Reveals the clicked cell's product so it reads first in the line.
		m_obj.transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
		m_listCubeText[0].transform.localScale = new Vector2(1.0f,1.0f);
		m_listCubeText[0].transform.position = new Vector2(m_obj.transform.GetChild (6).transform.position.x + 1.0f,
			m_obj.transform.GetChild (6).transform.position.y);
		
		// The target number grows and drops to one unit below the clicked cell before the two
		// strings are compared.
		iTween.ScaleTo (text, iTween.Hash ("x", 1, "y", 1, "time", 1f, "easetype", iTween.EaseType.linear));
		
		iTween.MoveTo (text, iTween.Hash ("x", m_obj.transform.position.x, "y", m_obj.transform.position.y - 1f, "time", 
			1f, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds (1.1f);
		
		// Correct answer: the target text slides onto the cell, then a flag replaces both texts.
		if (m_obj.transform.GetChild (6).GetComponent <TextMesh>().text == 
			m_listtCubeTopic[0].transform.GetChild (6).GetComponent <TextMesh>().text)
		{
			iTween.MoveTo (text, iTween.Hash ("x", 
				m_obj.transform.position.x, "y", 
				m_obj.transform.position.y, 
				"time", 0.5f, "easetype", iTween.EaseType.linear));

			yield return new WaitForSeconds (0.51f);
			Destroy (text);
			DesstroyList(m_listCubeText);
			m_obj.transform.GetChild (6).GetComponent <MeshRenderer>().enabled = false;
			GameObject pass = Instantiate(m_flag, m_obj.transform.position,Quaternion.identity);
			m_listFlag.Add (pass);
			// Recomputes m_pass. The clicked cell's collider is already off, so it no longer
			// counts. Target 12 appears at (2,6), (3,4), (4,3) and (6,2), so the test passes only
			// after all four have been found.
			ExtracePass ();
			yield return new WaitForSeconds (0.1f);
			// Input is released here. The pass branch locks it again before PassTrouble, while the
			// other branch leaves it free so the player can look for the next matching cell.
			m_duringAnimation = false;
			if (m_pass)
			{
				m_flag.transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = true;
				m_flag.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
				GameObject pass1 = Instantiate(m_flag, new Vector2(4.2f ,3.5f), Quaternion.identity);
				pass1.transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
				pass1.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
				pass1.transform.GetChild (2).GetComponent <SpriteRenderer>().enabled = true;
				m_listFlag.Add (pass1);
				// Visual reset: clickable cells go back to child 1's sprite with children 2–5
				// hidden, which clears the row and column paths. Retired cells keep child 5's
				// sprite.
				for (int i = 0; i < m_listCube.Count; i ++)
				{
					if (m_listCube[i].GetComponent <BoxCollider2D>().enabled == true)
					{
						m_listCube[i].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = true;
						m_listCube[i].transform.GetChild (2).GetComponent <SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild (3).GetComponent <SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild (4).GetComponent <SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = false;
					}
					if (m_listCube[i].GetComponent <OnMouseAction>() == null)
					{
						m_listCube[i].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
						m_listCube[i].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
					}
				}
				for (int i = 0; i < m_listCubeMatrix.Count;  i ++)
				{
					m_listCubeMatrix[i].GetComponent <BoxCollider2D>().enabled = false;
				}
				m_duringAnimation = true;
				PassTrouble ();
			}
			else 
			{
				for (int i = 0; i < m_listCube.Count; i ++)
				{
					if (m_listCube[i].GetComponent <BoxCollider2D>().enabled == true)
					{
						m_listCube[i].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = true;
						m_listCube[i].transform.GetChild (2).GetComponent <SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild (3).GetComponent <SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild (4).GetComponent <SpriteRenderer>().enabled = false;
						m_listCube[i].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = false;
					}
					if (m_listCube[i].GetComponent <OnMouseAction>() == null)
					{
						m_listCube[i].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
						m_listCube[i].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
					}
				}
			}
		}
		else 
		{
			// Wrong answer: the number flies back to the topic cube, the bomb template itself
			// moves onto the clicked cell, and the topic cube falls to y −5.13 at speed 4.
			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo (text, iTween.Hash ("x", m_listtCubeTopic[0].transform.GetChild (6).transform.position.x, "y", 
				m_listtCubeTopic[0].transform.GetChild (6).transform.position.y, "time", 1f, "easetype", iTween.EaseType.linear));
			
			yield return new WaitForSeconds (1.1f);
			
			Destroy (text);
			DesstroyList(m_listCubeText);
			m_bomb.transform.position = m_obj.transform.position;
			m_bomb.transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
			for (int i = 0; i < m_listCube.Count; i ++)
			{
				if(m_listCube[i].GetComponent <BoxCollider2D>().enabled == true)
				{
					m_listCube[i].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = true;
					m_listCube[i].transform.GetChild (2).GetComponent <SpriteRenderer>().enabled = false;
					m_listCube[i].transform.GetChild (3).GetComponent <SpriteRenderer>().enabled = false;
					m_listCube[i].transform.GetChild (4).GetComponent <SpriteRenderer>().enabled = false;
					m_listCube[i].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = false;
				}
				if (m_listCube[i].GetComponent <OnMouseAction>() == null)
				{
					m_listCube[i].transform.GetChild (5).GetComponent <SpriteRenderer>().enabled = true;
					m_listCube[i].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
				}
			}
			yield return new WaitForSeconds(0.2f);
			for (int i = 0; i < m_listtCubeTopic.Count; i ++)
			{
				m_listtCubeTopic[i].transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = false;
				m_listtCubeTopic[i].transform.GetChild (2).GetComponent <SpriteRenderer>().enabled = true;
			}
			iTween.MoveTo (m_listtCubeTopic[0], iTween.Hash ("y", -5.13f, "speed", 4.0f, "easetype", iTween.EaseType.linear));
			m_obj.transform.GetChild (6).GetComponent <MeshRenderer>().enabled = false;
			m_bomb.transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
			m_bomb.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = true;
			m_bomb.transform.GetChild (1).transform.localScale = new Vector2(0.0f,0.0f);
			iTween.ScaleTo (m_bomb.transform.GetChild (1).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (1f);
			// All grid colliders go off and input stays locked before Failing reports the wrong
			// answer.
			m_duringAnimation = true;
			for (int i = 0;  i < m_listCubeMatrix.Count;  i ++)
			{
				m_listCubeMatrix[i].GetComponent <BoxCollider2D>().enabled = false;
			}
			
			Failing ();
		}
	}
	
	/// <summary>
	/// Sets m_pass false when any inner cell with an enabled collider shows the same text as topic
	/// cube 0, meaning an unfound cell with the target product remains.
	/// </summary>
	private void ExtracePass()
	{
		m_pass = true;
		for (int i = 0; i < m_listCube.Count; i ++)
		{
			if (m_listCube[i].GetComponent <BoxCollider2D>().enabled == true
			    && m_listCube[i].transform.GetChild (6).GetComponent <TextMesh>().text ==
			    	m_listtCubeTopic[0].transform.GetChild (6).GetComponent <TextMesh>().text)
			{
				m_pass = false;
			}
		}
	}
	
	/// <summary>
	/// Level 1 check. Copies of both topic numbers fly next to the clicked cell and its neighbour:
	/// below them on even questions, to their right on odd ones. The check passes when the clicked
	/// cell equals topic 0 and the neighbour equals topic 1. Success plants two flags and calls
	/// PassTrouble; otherwise the numbers return, bombs cover both cells, the topic cubes fall and
	/// Failing runs.
	/// </summary>
	IEnumerator MoveCubeCur1()
	{
		m_duringAnimation = true;
		GameObject text = GameObject.Instantiate(m_text);
		text.GetComponent <TextMesh>().text = m_listtCubeTopic[0].transform.GetChild (6).GetComponent <TextMesh>().text;
		text.transform.localScale = new Vector2(0.0f,0.0f);
		text.transform.position = m_listtCubeTopic[0].transform.GetChild (6).transform.position;
		
		GameObject text1 = GameObject.Instantiate(m_text);
		text1.GetComponent <TextMesh>().text = m_listtCubeTopic[1].transform.GetChild (6).GetComponent <TextMesh>().text;
		text1.transform.localScale = new Vector2(0.0f,0.0f);
		text1.transform.position = m_listtCubeTopic[1].transform.GetChild (6).transform.position;
		// Reveals the clicked cell's product; the neighbour's product is revealed inside the
		// branch that matches the question's parity.
		m_obj.transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
		
		// Even questions: both numbers drop to one unit below their cells, each lined up with its
		// cell's text.
		if (m_currentTest % 2 == 0)
		{
			iTween.MoveTo (text, iTween.Hash ("x", m_obj.transform.position.x, "y", m_obj.transform.position.y - 1f, "time", 1f, "easetype", iTween.EaseType.linear));
			if( m_obj.name.Length == 3)
			{
				m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,1))].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
				iTween.MoveTo (text1, iTween.Hash ("x", m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,1))].transform.GetChild (6).transform.position.x,
				                                   "y", m_obj.transform.position.y - 1f, "time", 1f, "easetype", iTween.EaseType.linear));
			}
			else if (m_obj.name.Length == 4)
			{
				if(m_obj.name.Substring(1,2) == "10")
				{
					m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1)*10)+int.Parse (m_obj.name.Substring (3,1))].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
					iTween.MoveTo (text1, iTween.Hash ("x", m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1)*10)+int.Parse (m_obj.name.Substring (3,1))].transform.GetChild (6).transform.position.x,
					                                   "y", m_obj.transform.position.y - 1f, "time", 1f, "easetype", iTween.EaseType.linear));
				}
				else if (m_obj.name.Substring(1,2) != "10")
				{
					m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,2))].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
					iTween.MoveTo (text1, iTween.Hash ("x", m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,2))].transform.GetChild (6).transform.position.x, 
					                                   "y", m_obj.transform.position.y - 1f, "time", 1f, "easetype", iTween.EaseType.linear));
				}
			}
		}
		else 
		{
			// Odd questions: both numbers move one unit to the right of the clicked column, each
			// at the height of its cell's text.
			iTween.MoveTo (text, iTween.Hash ("x", m_obj.transform.position.x + 1f, "y", m_obj.transform.GetChild (6).transform.position.y, "time", 1f, "easetype", iTween.EaseType.linear));
			if(m_obj.name.Length == 3)
			{
				m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
				iTween.MoveTo (text1, iTween.Hash ("x",
				                                   m_obj.transform.position.x + 1f, 
				                                   "y", 
				                                   m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).transform.position.y,
				                                   "time", 1f, "easetype", iTween.EaseType.linear));
			}
			else if (m_obj.name.Length == 4)
			{
				if(m_obj.name.Substring(1,2) == "10")
				{
					m_listCube[(int.Parse (m_obj.name.Substring (1,2))*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
					iTween.MoveTo (text1, iTween.Hash ("x",
					                                   m_obj.transform.position.x + 1f,
					                                   "y",
					                                   m_listCube[(int.Parse (m_obj.name.Substring (1,2))*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).transform.position.y,
					                                   "time", 1f, "easetype", iTween.EaseType.linear));
				}
				else if (m_obj.name.Substring(1,2) != "10")
				{
					m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
					iTween.MoveTo (text1, iTween.Hash ("x", 
					                                   m_obj.transform.position.x + 1f, 
					                                   "y", m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).transform.position.y,
					                                   "time", 1f, "easetype", iTween.EaseType.linear));
				}
			}
		}
		
		
		iTween.ScaleTo (text, iTween.Hash ("x", 1, "y", 1, "time", 0.7f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (text1, iTween.Hash ("x", 1, "y", 1, "time", 0.7f, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds (1f);
		
		// First condition: the clicked cell's product must equal topic 0.
		if (m_obj.transform.GetChild (6).GetComponent <TextMesh>().text == m_listtCubeTopic[0].transform.GetChild (6).GetComponent <TextMesh>().text)
		{
			// Second condition: the neighbour's product must equal topic 1, tested by parity and
			// name length. On even questions a four-character name can only be "C10x", because
			// column 10 is disabled; on odd ones it can only be "Cx10", because row 10 is
			// disabled. That is why each branch parses a single layout.
			if ((m_currentTest % 2 == 0 && m_obj.name.Length != 4 
			    	&& m_listtCubeTopic[1].transform.GetChild (6).GetComponent <TextMesh>().text == m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,1))].transform.GetChild (6).GetComponent <TextMesh>().text) 
			    ||(m_currentTest % 2 == 0 && m_obj.name.Length == 4 
                    && m_listtCubeTopic[1].transform.GetChild (6).GetComponent <TextMesh>().text == m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1)*10)+int.Parse (m_obj.name.Substring (3,1))].transform.GetChild (6).GetComponent <TextMesh>().text) 
			    ||(m_currentTest % 2 == 1 && m_obj.name.Length != 4 
			      	&& m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).GetComponent <TextMesh>().text == m_listtCubeTopic[1].transform.GetChild (6).GetComponent <TextMesh>().text)
			    ||(m_currentTest % 2 == 1 && m_obj.name.Length == 4 
			      	&& m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).GetComponent <TextMesh>().text == m_listtCubeTopic[1].transform.GetChild (6).GetComponent <TextMesh>().text))
			{
				iTween.MoveTo (text, iTween.Hash ("x", m_obj.transform.GetChild (6).transform.position.x, "y", m_obj.transform.GetChild (6).transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
				if (m_currentTest % 2 == 0)
				{
					if ( m_obj.name.Length == 3)
					{
						iTween.MoveTo (text1, iTween.Hash ("x", m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,1))].transform.GetChild (6).transform.position.x, "y", m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,1))].transform.GetChild (6).transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
					}
					else if (m_obj.name.Length == 4)
						{
						if(m_obj.name.Substring(1,2) == "10")
						{
							iTween.MoveTo (text1, iTween.Hash ("x", m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1)*10)+int.Parse (m_obj.name.Substring (3,1))].transform.GetChild (6).transform.position.x, "y", m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1)*10)+int.Parse (m_obj.name.Substring (3,1))].transform.GetChild (6).transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
						}
						else if (m_obj.name.Substring(1,2) != "10")
						{
							iTween.MoveTo (text1, iTween.Hash ("x", m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,2))].transform.GetChild (6).transform.position.x, "y", m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,2))].transform.GetChild (6).transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
						}
					}
				}
				else
				{
					if(m_obj.name.Length == 3)
					{
						iTween.MoveTo (text1, iTween.Hash ("x", m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).transform.position.x, "y", 
						                                   m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
					}
					else if (m_obj.name.Length == 4)
					{
						if(m_obj.name.Substring(1,2) == "10")
						{
							iTween.MoveTo (text1, iTween.Hash ("x", m_listCube[(int.Parse (m_obj.name.Substring (1,2))*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).transform.position.x, "y", m_listCube[(int.Parse (m_obj.name.Substring (1,2))*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
						}
						else if (m_obj.name.Substring(1,2) != "10")
						{
							iTween.MoveTo (text1, iTween.Hash ("x", m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).transform.position.x, "y", m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
						}
					}
				}
				yield return new WaitForSeconds(0.51f);
				// Hides every product again before the flags appear.
				for (int i = 0; i < m_listCube.Count; i ++)
				{
					m_listCube[i].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = false;
				}
				Destroy (text);
				Destroy (text1);
				GameObject pass = Instantiate(m_flag, m_obj.transform.position, Quaternion.identity);
				m_listFlag.Add (pass);
				// The second flag goes one cell width right of the clicked cell; on odd questions
				// it is moved one cell height below the cell instead.
				GameObject pass1 = Instantiate(m_flag, new Vector2(m_obj.transform.position.x + m_cubelengthX, m_obj.transform.position.y), Quaternion.identity);	
				m_listFlag.Add (pass1);
				if (m_currentTest % 2 == 1)
				{
					pass1.transform.position = new Vector2(m_obj.transform.position.x, m_obj.transform.position.y - m_cubelengthY);
				}
				m_flag.transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = true;
				m_flag.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
				// A further flag clone at (4.2, 3.5) shows only child 2's sprite, after the
				// template's children 0 and 1 have been switched.
				GameObject pass2 = Instantiate(m_flag, new Vector2(4.2f ,3.5f), Quaternion.identity);
				pass2.transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
				pass2.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
				pass2.transform.GetChild (2).GetComponent <SpriteRenderer>().enabled = true;
				m_listFlag.Add (pass2);
				for (int i = 0;  i < m_listCubeMatrix.Count; i ++)
				{
					m_listCubeMatrix[i].GetComponent <BoxCollider2D>().enabled = false;
				}
				m_duringAnimation = true;
				PassTrouble();
          		// yield break stops the failure animation below from running after a success.
          		yield break;
			}
		}
		// Failure path: both numbers fly back to their topic cubes before being destroyed.
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (text, iTween.Hash ("x", m_listtCubeTopic[0].transform.GetChild (6).transform.position.x, "y",
		                                  m_listtCubeTopic[0].transform.GetChild (6).transform.position.y, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (text1, iTween.Hash ("x", m_listtCubeTopic[1].transform.GetChild (6).transform.position.x, "y",
		                                   m_listtCubeTopic[1].transform.GetChild (6).transform.position.y, "time", 1f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1f);
		
		Destroy (text);
		Destroy (text1);
		for (int i = 0; i < m_listCube.Count; i ++)
		{
			m_listCube[i].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = false;
		}
		// Bombs are cloned onto the clicked cell and onto the same neighbour cell the check used.
		GameObject bomb = Instantiate (m_bomb, m_obj.transform.position, Quaternion.identity);
		m_listbomb.Add (bomb);
		if (m_currentTest % 2 == 0)
		{
			
			if(m_obj.name.Length == 3)
			{
				GameObject bomb1 = Instantiate (m_bomb, m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,1))].transform.position, Quaternion.identity); 
				m_listbomb.Add (bomb1);
			}
			else if (m_obj.name.Length == 4)
			{
				if(m_obj.name.Substring(1,2) == "10")
				{
					GameObject bomb1 = Instantiate (m_bomb, m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1)*10)+int.Parse (m_obj.name.Substring (3,1))].transform.position, Quaternion.identity); 
					m_listbomb.Add (bomb1);
				}
				else if (m_obj.name.Substring (1,2) != "10")
				{
					m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,2))].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
					GameObject bomb1 = Instantiate (m_bomb, m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1)*10)+int.Parse (m_obj.name.Substring (2,2))].transform.position, Quaternion.identity); 
					m_listbomb.Add (bomb1);
				}
			}
		}
		else 
		{
			if(m_obj.name.Length == 3)
			{	
				GameObject bomb1 = Instantiate (m_bomb, m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.position, Quaternion.identity); 
				m_listbomb.Add (bomb1);
			}
			else if (m_obj.name.Length == 4)
			{
				if(m_obj.name.Substring(1,2) == "10")
				{
					GameObject bomb1 = Instantiate (m_bomb, m_listCube[(int.Parse (m_obj.name.Substring (1,2))*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.position, Quaternion.identity); 
					m_listbomb.Add (bomb1);
				}
				else if (m_obj.name.Substring (1,2) != "10")
				{
					GameObject bomb1 = Instantiate (m_bomb, m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.position, Quaternion.identity); 
					m_listbomb.Add (bomb1);
				}
			}
		}
		yield return new WaitForSeconds(0.2f);
		for (int i = 0; i < m_listtCubeTopic.Count; i ++)
		{
			m_listtCubeTopic[i].transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = false;
			m_listtCubeTopic[i].transform.GetChild (2).GetComponent <SpriteRenderer>().enabled = true;
		}
		// The topic cubes fall to y −5.13 at speed 4. On odd questions cube 0 stops one cell
		// height above cube 1, so the stacked pair keeps its order.
		if (m_currentTest % 2 == 0)
		{
			iTween.MoveTo (m_listtCubeTopic[0], iTween.Hash ("y", -5.13f, "speed", 
			                                                 4.0f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (m_listtCubeTopic[1], iTween.Hash ("y", -5.13f, "speed", 
			                                                 4.0f, "easetype", iTween.EaseType.linear));
		}
		else 
		{
			iTween.MoveTo (m_listtCubeTopic[1], iTween.Hash ("y", -5.13f, "speed", 
			                                                 4.0f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (m_listtCubeTopic[0], iTween.Hash ("y", -5.13f + m_cubelengthY, "speed", 
			                                                 4.0f, "easetype", iTween.EaseType.linear));		
		}
		// Both bombs switch to child 1's sprite, which grows from zero. The 0.55 s wait lets that
		// 0.5 s tween finish before Failing.
		m_listbomb[0].transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
		m_listbomb[0].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = true;
		m_listbomb[0].transform.GetChild (1).transform.localScale = new Vector2(0.0f,0.0f);
		iTween.ScaleTo (m_listbomb[0].transform.GetChild (1).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
		m_listbomb[1].transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
		m_listbomb[1].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = true;
		m_listbomb[1].transform.GetChild (1).transform.localScale = new Vector2(0.0f,0.0f);
		iTween.ScaleTo (m_listbomb[1].transform.GetChild (1).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.55f);
		Failing ();
	}
	
	/// <summary>
	/// Level 2 check. Each clone from MoveCubeTopic spawns a text that flies beside one cell of the
	/// stepped column while that cell's product is revealed. The check needs the clicked cell to
	/// equal topic 0 and the next stepped cell to equal topic 1. Success lands the texts on the
	/// cells, flags each one and calls PassTrouble; otherwise the texts return, bombs cover the
	/// cells, the topic cubes fall and Failing runs.
	/// </summary>
	IEnumerator MoveCubeCur2()
	{
		m_duringAnimation = true;
		for(int i = 0; i < m_listCubeTopic2.Count; i ++)
		{
			// Each text copies one clone's number and starts invisible at that clone's text
			// position.
			GameObject textCubeTopic = GameObject.Instantiate (m_text, m_listCubeTopic2[i].transform.GetChild (6).transform.position, Quaternion.identity);
			textCubeTopic.transform.localScale = new Vector2(0.0f,0.0f);
			textCubeTopic.GetComponent <TextMesh>().text = m_listCubeTopic2[i].transform.GetChild (6).GetComponent <TextMesh>().text;
			m_listCubeText.Add (textCubeTopic);
		}
		// Text i targets the cell i × step rows below the clicked one, one unit to its right. The
		// index formulas match the level 2 preview in MouseActions.
		for (int i = 0; i < m_listCubeTopic2.Count; i ++)
		{
			if (m_listcubetopiccount[m_currentTest] > 5)
			{
				if( m_obj.name.Length == 3)
				{
					m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
					iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
					                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).transform.position.x + 1, "y", 
					                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
				}
				else if (m_obj.name.Length == 4)
				{
					if(m_obj.name.Substring(1,2) == "10")
					{
						m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
						iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
						                                               m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).transform.position.x + 1, "y", 
						                                               m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
					}
					else if (m_obj.name.Substring (1,2) != "10")
					{
						m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
						iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
						                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).transform.position.x + 1, "y", 
						                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
					}
				}	
			}
			else if (m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
			{
				if( m_obj.name.Length == 3)
				{
					m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
					iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
					                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).transform.position.x + 1, "y", 
					                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
				}
				else if (m_obj.name.Length == 4)
				{
					if(m_obj.name.Substring(1,2) == "10")
					{
						m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*2)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
						iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
						                                               m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*2)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).transform.position.x + 1, "y", 
						                                               m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*2)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
					}
					else if (m_obj.name.Substring (1,2) != "10")
					{
						m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
						iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
						                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).transform.position.x + 1, "y", 
						                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
					}
				}	
			}
			else if (m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
			{
				if( m_obj.name.Length == 3)
				{
					m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
					iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
					                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).transform.position.x + 1, "y", 
					                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
				}
				else if (m_obj.name.Length == 4)
				{
					if(m_obj.name.Substring(1,2) == "10")
					{
						m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*3)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
						iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
						                                               m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*3)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).transform.position.x + 1, "y", 
						                                               m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*3)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
					}
					else if (m_obj.name.Substring (1,2) != "10")
					{
						m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = true;
						iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
						                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).transform.position.x + 1, "y", 
						                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
					}
				}	
			}
			iTween.ScaleTo (m_listCubeText[i], iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
		}
		// The 0.81 s wait outlasts the 0.8 s moves before the comparison.
		yield return new WaitForSeconds(0.81f);
		if ( m_obj.transform.GetChild (6).GetComponent <TextMesh>().text == m_listtCubeTopic[0].transform.GetChild (6).GetComponent <TextMesh>().text)
		{
			// The second cell is one, two or three rows below: its index is row*10, (row+1)*10 or
			// (row+2)*10, plus col−1. For example, "C37" with step 2 checks index 46, which is row
			// 5, column 7. Four-character names are parsed only as "Cx10", since row 10 is never
			// clickable in level 2.
			if (m_obj.name.Length == 3 && m_listcubetopiccount[m_currentTest] > 5 
			    && m_listtCubeTopic[1].transform.GetChild (6).GetComponent <TextMesh>().text == m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).GetComponent <TextMesh>().text ||
			    (m_obj.name.Length == 3 && m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6 
			 	 && m_listtCubeTopic[1].transform.GetChild (6).GetComponent <TextMesh>().text == m_listCube[((int.Parse (m_obj.name.Substring (1,1))+1)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).GetComponent <TextMesh>().text ||
			    (m_obj.name.Length == 3 && m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4 
			 	 && m_listtCubeTopic[1].transform.GetChild (6).GetComponent <TextMesh>().text == m_listCube[((int.Parse (m_obj.name.Substring (1,1))+2)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).GetComponent <TextMesh>().text) ||
			    (m_obj.name.Length == 4 && m_listcubetopiccount[m_currentTest] > 5 
			 	 && m_listtCubeTopic[1].transform.GetChild (6).GetComponent <TextMesh>().text == m_listCube[(int.Parse (m_obj.name.Substring (1,1))*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).GetComponent <TextMesh>().text ||
			    (m_obj.name.Length == 4 && m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6 
			 	 && m_listtCubeTopic[1].transform.GetChild (6).GetComponent <TextMesh>().text == m_listCube[((int.Parse (m_obj.name.Substring (1,1))+1)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).GetComponent <TextMesh>().text ||
			    (m_obj.name.Length == 4 && m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4 
			 	 && m_listtCubeTopic[1].transform.GetChild (6).GetComponent <TextMesh>().text == m_listCube[((int.Parse (m_obj.name.Substring (1,1))+2)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).GetComponent <TextMesh>().text)))))
			{
				
				// Success: each text slides from beside its cell onto the cell itself.
				for (int i = 0;  i < m_listCubeTopic2.Count; i ++)
				{
					if (m_listcubetopiccount[m_currentTest] > 5)
					{
						if( m_obj.name.Length == 3)
						{
							iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
							                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).transform.position.x, "y",
							                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
						}
						else if (m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
								iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
								                                               m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).transform.position.x, "y", 
								                                               m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
							}
							else if (m_obj.name.Substring (1,2) != "10")
							{
								iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
								                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).transform.position.x, "y", 
								                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
							}
						}	
					}
					else if (m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
					{
						if( m_obj.name.Length == 3)
						{
							iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
							                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).transform.position.x, "y", 
							                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
						}
						else if (m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
							 	iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
							                                               	m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*2)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).transform.position.x, "y", 
							                                               	m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*2)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
							}
							else if (m_obj.name.Substring (1,2) != "10")
							{
								iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
								                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).transform.position.x, "y", 
								                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
							}
						}	
					}
					else if (m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
					{
						if( m_obj.name.Length == 3)
						{
							iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
							                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).transform.position.x, "y", 
							                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
						}
						else if (m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
								iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
								                                               m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*3)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).transform.position.x, "y", 
								                                               m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*3)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
							}
							else if (m_obj.name.Substring (1,2) != "10")
							{
								iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
								                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).transform.position.x, "y", 
								                                               m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
							}
						}	
					}
					iTween.ScaleTo (m_listCubeTopic2[i], iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
				}
				yield return new WaitForSeconds(0.81f);
				// Clears the flying texts and the clones so that NewTest and any later level 2
				// check start from empty lists.
				DesstroyList(m_listCubeText);
				DesstroyList(m_listCubeTopic2);
				
				// Plants one flag per topic cube, on the same stepped cells the texts landed on.
				for (int i = 0; i < m_listtCubeTopic.Count; i ++)
				{
					if (m_listcubetopiccount[m_currentTest] > 5)
					{
						if( m_obj.name.Length == 3)
						{
							GameObject pass2 = Instantiate(m_flag, m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.position, Quaternion.identity);
							m_listFlag.Add (pass2);
						}
						else if (m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
								GameObject pass2 = Instantiate(m_flag, m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.position, Quaternion.identity);
								m_listFlag.Add (pass2);
							}
							else if (m_obj.name.Substring (1,2) != "10")
							{
								GameObject pass2 = Instantiate(m_flag, m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.position, Quaternion.identity);
								m_listFlag.Add (pass2);
							}
						}	
					}
					else if (m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
					{
						if( m_obj.name.Length == 3)
						{
							GameObject pass2 = Instantiate(m_flag, m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.position, Quaternion.identity);
							m_listFlag.Add (pass2);
						}
						else if (m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
								GameObject pass2 = Instantiate(m_flag, m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*2)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.position, Quaternion.identity);
								m_listFlag.Add (pass2);
							}
							else if (m_obj.name.Substring (1,2) != "10")
							{
								GameObject pass2 = Instantiate(m_flag, m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.position, Quaternion.identity);
								m_listFlag.Add (pass2);
							}
						}	
					}
					else if (m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
					{
						if( m_obj.name.Length == 3)
						{
							GameObject pass2 = Instantiate(m_flag, m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.position, Quaternion.identity);
							m_listFlag.Add (pass2);
						}
						else if (m_obj.name.Length == 4)
						{
							if(m_obj.name.Substring(1,2) == "10")
							{
								GameObject pass2 = Instantiate(m_flag, m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*3)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.position, Quaternion.identity);
								m_listFlag.Add (pass2);
							}
							else if (m_obj.name.Substring (1,2) != "10")
							{
								GameObject pass2 = Instantiate(m_flag, m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.position, Quaternion.identity);
								m_listFlag.Add (pass2);
							}
						}	
					}
				}
				// Adds a further flag at (4.2, 3.5) showing only child 2's sprite; the template's
				// own children are then set to show child 0 alone.
				GameObject pass1 = Instantiate(m_flag, new Vector2(4.2f ,3.5f), Quaternion.identity);
				pass1.transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
				pass1.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
				pass1.transform.GetChild (2).GetComponent <SpriteRenderer>().enabled = true;
				m_listFlag.Add (pass1);
				m_flag.transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = true;
				m_flag.transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = false;
				m_flag.transform.GetChild (2).GetComponent <SpriteRenderer>().enabled = false;
				for (int i = 0; i < m_listCubeMatrix.Count;  i ++)
				{
					m_listCubeMatrix[i].GetComponent <BoxCollider2D>().enabled = false;
				}
				for (int i = 0; i < m_listCube.Count;  i ++)
				{
					m_listCube[i].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = false;
				}
				m_duringAnimation = true;
				PassTrouble ();
				yield break;
			}
		}
		// Failure path: every text flies back to the clone it came from.
		for (int i = 0;  i < m_listCubeTopic2.Count; i ++)
		{
			iTween.MoveTo (m_listCubeText[i], iTween.Hash ("x", 
			                                               m_listCubeTopic2[i].transform.GetChild (6).transform.position.x, "y", 
			                                               m_listCubeTopic2[i].transform.GetChild (6).transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.linear));
		}
		yield return new WaitForSeconds(0.8f);
		DesstroyList(m_listCubeText);
		DesstroyList(m_listCubeTopic2);
		for (int i = 0; i < m_listCube.Count; i ++)
		{
			m_listCube[i].transform.GetChild (6).GetComponent <MeshRenderer>().enabled = false;
		}
		// Places one bomb per topic cube on the stepped cells, using the same index formulas as
		// the flags.
		for (int i = 0;  i < m_listtCubeTopic.Count; i ++)
		{
			if (m_listcubetopiccount[m_currentTest] > 5)
			{
				if( m_obj.name.Length == 3)
				{
					GameObject bomb = Instantiate (m_bomb, m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.position, Quaternion.identity);
					m_listbomb.Add (bomb);
				}
				else if (m_obj.name.Length == 4)
				{
					if(m_obj.name.Substring(1,2) == "10")
					{
						GameObject bomb = Instantiate (m_bomb, m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.position, Quaternion.identity);
						m_listbomb.Add (bomb);
					}
					else if (m_obj.name.Substring (1,2) != "10")
					{
						GameObject bomb = Instantiate (m_bomb, m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.position, Quaternion.identity);
						m_listbomb.Add (bomb);
					}
				}
			}
			else if (m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
			{
				if( m_obj.name.Length == 3)
				{
					GameObject bomb = Instantiate (m_bomb, m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.position, Quaternion.identity);
					m_listbomb.Add (bomb);
				}
				else if (m_obj.name.Length == 4)
				{
					if(m_obj.name.Substring(1,2) == "10")
					{
						GameObject bomb = Instantiate (m_bomb, m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*2)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.position, Quaternion.identity);
						m_listbomb.Add (bomb);
					}
					else if (m_obj.name.Substring (1,2) != "10")
					{
						GameObject bomb = Instantiate (m_bomb, m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*2)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.position, Quaternion.identity);
						m_listbomb.Add (bomb);
					}
				}
			}
			else if (m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
			{
				if( m_obj.name.Length == 3)
				{
					GameObject bomb = Instantiate (m_bomb, m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,1))-1].transform.position, Quaternion.identity);
					m_listbomb.Add (bomb);
				}
				else if (m_obj.name.Length == 4)
				{
					if(m_obj.name.Substring(1,2) == "10")
					{
						GameObject bomb = Instantiate (m_bomb, m_listCube[((int.Parse (m_obj.name.Substring (1,2))-1+i*3)*10)+int.Parse (m_obj.name.Substring (3,1))-1].transform.position, Quaternion.identity);
						m_listbomb.Add (bomb);
					}
					else if (m_obj.name.Substring (1,2) != "10")
					{
						GameObject bomb = Instantiate (m_bomb, m_listCube[((int.Parse (m_obj.name.Substring (1,1))-1+i*3)*10)+int.Parse (m_obj.name.Substring (2,2))-1].transform.position, Quaternion.identity);
						m_listbomb.Add (bomb);
					}
				}
			}
		}
		for (int i = 0; i < m_listtCubeTopic.Count; i ++)
		{
			m_listtCubeTopic[i].transform.GetChild(0).GetComponent <SpriteRenderer>().enabled = false;
			m_listtCubeTopic[i].transform.GetChild (2).GetComponent <SpriteRenderer>().enabled = true;
		}
		yield return new WaitForSeconds(0.2f);
		// Every bomb switches to child 1's sprite and grows it from zero over 0.5 s.
		for (int i = 0; i < m_listbomb.Count; i ++)
		{
			m_listbomb[i].transform.GetChild (0).GetComponent <SpriteRenderer>().enabled = false;
			m_listbomb[i].transform.GetChild (1).GetComponent <SpriteRenderer>().enabled = true;
			m_listbomb[i].transform.GetChild (1).transform.localScale = new Vector2(0.0f,0.0f);
			iTween.ScaleTo (m_listbomb[i].transform.GetChild (1).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
		}
		// The topic cubes fall from the last one up, each landing one cell (half a cell for counts
		// over 5) above the one after it, so they pile up in their original order. With count 3:
		// cube 2 lands at −5.1, cube 1 at −5.1 + h, and cube 0 at −5.1 + 2h.
		for(int i = m_listtCubeTopic.Count - 1; i > -1; i --)
		{
			if (m_listcubetopiccount[m_currentTest] > 5)
			{
				iTween.MoveTo (m_listtCubeTopic[i], iTween.Hash ("y", -5.1f + m_cubelengthY * (m_listtCubeTopic.Count - 1 - i) * 0.5f + m_cubelengthY * 0.5f, "speed", 4.0f, "easetype", 
				                                                 iTween.EaseType.linear));
			}
			else 
			{
				iTween.MoveTo (m_listtCubeTopic[i], iTween.Hash ("y", -5.1f + m_cubelengthY * (m_listtCubeTopic.Count - 1 - i), "speed", 4.0f, "easetype", 
				                                                 iTween.EaseType.linear));
			}
		}
		yield return new WaitForSeconds(0.55f);
		Failing();
	}
	
	/// <summary>
	/// Success exit for all three levels: keeps input locked and hands a correct result to Finish.
	/// </summary>
	private void PassTrouble()
	{
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish();
	}
	
	/// <summary>
	/// Failure exit: moves p_beaconMiddle to (3.43, 0), keeps input locked and reports a wrong
	/// answer through Finish.
	/// </summary>
	private void Failing()
	{
		p_beaconMiddle.transform.position = new Vector2(3.43f, 0.0f);
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		Finish();
	}
	
	/// <summary>
	/// Changes the text prefab asset itself, so every m_text instance cloned afterwards uses
	/// ResourceManager's defaultChineseFont and its material. Start therefore runs this before
	/// BuildSectionUI.
	/// </summary>
	private void InitAllfont()
	{
		m_textPrefabs.GetComponent <TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent <MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	/// <summary>
	/// Rebuilds the section for m_currentTest. It destroys every spawned object and template
	/// instance, resets animation, pass and tablet state, then calls BuildSectionUI again. Question
	/// data is not regenerated, so the lists filled in InitGameVariables are reused.
	/// </summary>
	protected override void NewTest()
	{	
		DesstroyList(m_listCubeMatrix);
		DesstroyList(m_listCube);
		DesstroyList(m_listtCubeTopic);
		DesstroyList(m_listCubeTopic2);
		DesstroyList(m_listCubeText);
		DesstroyList(m_listFlag);
		DesstroyList(m_listbomb);
		
		Destroy(m_bj);
		Destroy(m_cube_border);
		Destroy(m_table);
		Destroy(m_closebuilt);
		Destroy(m_cube);
		Destroy(m_bomb);
		Destroy(m_empty);
		Destroy(m_text);
		Destroy(m_flag);
		
		m_duringAnimation = false;
		m_pass = true;

		m_enter = null;
		
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}

	/// <summary>
	/// Destroys each object and empties the list. Unity's Destroy takes effect at the end of the
	/// frame, so the Clear is what stops stale entries from being iterated or indexed afterwards.
	/// </summary>
	private void DesstroyList(System.Collections.Generic.List<GameObject> list)
	{
		for (int i = 0; i < list.Count; i ++)
		{
			Destroy (list[i]);
		}
		list.Clear();
	}
	
	/// <summary>
	/// Hides the base method by name and simply forwards to it; Finish calls this version on
	/// failure.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	private void StartAnimation()
	{

	}
	
	/// <summary>
	/// On success, advances to the next question and reports progress: after the third success that
	/// is 3 / 7 ≈ 0.43. On failure the question index stays where it is.
	/// </summary>
	private void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest ++;
			// The float casts matter: integer division would report 0 until every question was
			// done.
			float percentOfTestsComplete = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			
			base.UpdateStatusBarOnSuccess(percentOfTestsComplete);
		}
		else
		{
			UpdatePlayerOnFailure();
			
			base.UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second, then calls the base class's OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}
}
