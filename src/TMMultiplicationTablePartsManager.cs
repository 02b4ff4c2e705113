/*
 * Runs a multiplication-table exercise: a 10 by 10 grid with factor headers is built from
 * asset-bundle prefabs, and the player picks inner cells to reveal their products. Start loads the
 * prefabs, draws seven random factor pairs, and then BuildSectionUI builds the grid plus either a
 * written equation (level 0) or a target product cube (level 1). MouseActions, or its tablet
 * variant, marks the chosen cell and starts MoveCubeCur0 or MoveCubeCur1, which animate the
 * factors and then decide whether to continue, pass or fail. m_duringAnimation blocks input while
 * these coroutines run, and Finish reports the result to the base class, advancing m_currentTest
 * only on success; NewTest tears everything down and rebuilds the same test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TMMultiplicationTablePartsManager : SectionManager
{	
	/// <summary>
	/// The inner cell that was last pressed or hovered; the coroutines read its name to recover its
	/// row and column, so it must not be cleared while one of them runs.
	/// </summary>
	GameObject m_obj;
	GameObject m_bj;
	/// <summary>
	/// Frame of the grid; its position at the time it is instantiated is the origin from which
	/// InitInterface lays out every cell.
	/// </summary>
	GameObject m_cube_border;
	GameObject m_table;
	GameObject m_closebuilt;
	/// <summary>
	/// Off-screen template cube placed at (100,100); grid cells and the level 1 topic cube are
	/// cloned from it, and its child 0 sprite gives the cell size.
	/// </summary>
	GameObject m_cube;
	/// <summary>
	/// Single bomb object that is moved onto a wrongly chosen cell at level 1.
	/// </summary>
	GameObject m_bomb;
	GameObject m_empty;
	/// <summary>
	/// Off-screen template text built from the font-patched prefab; every equation and flying text
	/// is cloned from it.
	/// </summary>
	GameObject m_text;
	/// <summary>
	/// Flag object shown at level 1, also used as the template for the flags dropped on correctly
	/// chosen cells.
	/// </summary>
	GameObject m_flag;
	
	/// <summary>
	/// Prefab assets read from p_assetBundle in LoadAssetBundle; the fields above hold the
	/// instances created from them.
	/// </summary>
	GameObject m_bjPrefabs;
	GameObject m_cube_borderPrefabs;
	GameObject m_tablePrefabs;
	GameObject m_closebuiltPrefabs;
	GameObject m_cubePrefabs;
	GameObject m_bombPrefabs;
	GameObject m_emptyPrefabs;
	GameObject m_textPrefabs;
	GameObject m_flagPrefabs;
	
	/// <summary>
	/// All 100 grid cells, headers included, in row-major order, so cell (row, column) sits at
	/// index row*10 + column; for example row 3, column 4 is index 34.
	/// </summary>
	List<GameObject> m_listCubeMatrix = new List<GameObject>();
	/// <summary>
	/// The 81 clickable inner cells only, in row-major order, so cell (row, column) with both in
	/// 1..9 sits at index (row-1)*9 + (column-1); for example "C34" is index 2*9 + 3 = 21.
	/// </summary>
	List<GameObject> m_listCube = new List<GameObject>();
	/// <summary>
	/// Holds the level 1 target cube whose text is the product to find; only index 0 is read.
	/// </summary>
	List<GameObject> m_listtCubeTopic = new List<GameObject>();
	/// <summary>
	/// Clones of the topic cubes made by MoveCubeTopic; destroyed in NewTest.
	/// </summary>
	List<GameObject> m_listCubeTopic2 = new List<GameObject>();
	/// <summary>
	/// Texts that fly out of a chosen cell: index 0 is "=", 1 the row factor, 2 "×", 3 the column
	/// factor and, at level 0, 4 the product.
	/// </summary>
	List<GameObject> m_listCubeText = new List<GameObject>();
	List<GameObject> m_listFlag = new List<GameObject>();	
	/// <summary>
	/// Level 0 equation slots from left to right: first factor, "×", second factor, "=", product.
	/// </summary>
	List<GameObject> m_listTextH1 = new List<GameObject>();
	List<GameObject> m_listbomb = new List<GameObject>();
	
	/// <summary>
	/// Factor pair per test, indexed by m_currentTest; x and y are each 1..9.
	/// </summary>
	List<Vector2> m_listvec2 = new List<Vector2>();
	/// <summary>
	/// Product of the matching m_listvec2 pair, used as the level 1 target.
	/// </summary>
	List<int> m_listxy = new List<int>();
	List<int> m_listx =new List<int>();
	List<int> m_listy =new List<int>();
	/// <summary>
	/// Per-test count read by MoveCubeTopic to choose the spacing of the topic cubes; it must hold
	/// an entry for m_currentTest before that coroutine runs.
	/// </summary>
	List<int> m_listcubetopiccount = new List<int>();
	/// <summary>
	/// Per-test row limit read by InitInterface at level 2; rows with a greater index lose their
	/// collider, so it must hold an entry for m_currentTest first.
	/// </summary>
	List<int> m_listboxcollidercount = new List<int>();
	
	/// <summary>
	/// Cell width and height in world units, taken from the template cube's sprite bounds;
	/// BuildSectionUI sets them before InitInterface uses them.
	/// </summary>
	float m_cubelengthX;
	float m_cubelengthY;
	int m_x;
	int m_y;
	int m_xy;
	int m_cubecount;
	int m_cubecount1;
	int m_cubeboxcollider;
	bool m_pass = true;										//n检测x,y是否通过
	bool m_enter;											//n检测是否进入并未放开
	
	int m_currentTest;										//nm_currentTest是当前测试，用于统计, m_maxTest是总测试量
	int m_maxTest = 7;
	bool m_currentTestIsCorrect;							//m_currentTestIsCorrect是指当前测试是否正确
	bool m_duringAnimation;									//m_duringAnimation是指他是否处于动画，有时候获取值时也要检测m_duringAnimation是否为true
	int m_currentLevel;
	
	// Use this for initialization
	void Start () 
	{	
		// The order matters: the prefabs must be loaded before the font is patched, and the font
		// must be patched before BuildSectionUI clones the text prefab.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		// Patches the text prefab itself, so it has to run before m_text is instantiated in
		// BuildSectionUI.
		InitAllfont();
		BuildSectionUI();
	}
	
	/// <summary>
	/// Every frame, forces the selected look (child 5 on, child 1 off) on each inner cell that no
	/// longer has an OnMouseAction. This keeps already-chosen cells marked after the exit handlers
	/// reset all cells to the idle look.
	/// </summary>
	void Update ()
	{
		for (int i = 0; i < m_listCube.Count; i++) 
		{
			if (m_listCube[i].GetComponent<OnMouseAction>() == null) 
			{
				m_listCube[i].transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = true;
				m_listCube[i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Only loads assets here; nothing is instantiated until BuildSectionUI.
	/// </summary>
	protected override void LoadAssetBundle()
	{	
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section2_bj");
		m_cube_borderPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_cube_border");
		m_tablePrefabs = p_assetBundle.LoadAsset<GameObject>("section2_table");
		m_closebuiltPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_closebuilt");
		m_cubePrefabs = p_assetBundle.LoadAsset<GameObject>("section2_cube");
		m_bombPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_bomb");
		m_emptyPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_empty");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_text");
		m_flagPrefabs = p_assetBundle.LoadAsset<GameObject>("section2_flag");
	}
	
	/// <summary>
	/// Draws all m_maxTest factor pairs up front, so a redo through NewTest rebuilds the same
	/// question for the current test.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		for (int i = 0; i < m_maxTest; i++) 
		{
			//n//	生成一个1-9的数字
			m_x = Random.Range (1, 10);
			m_y = Random.Range (1, 10);	 
			m_xy = m_x*m_y;
			m_listvec2.Add (new Vector2 (m_x, m_y));
			m_listxy.Add (m_xy);
		}
	}
	
	/// <summary>
	/// Appends every direct child of obj to list in child order, without clearing the list first.
	/// </summary>
	void Extract (GameObject obj, List<GameObject> list)
	{
		for (int i = 0; i <obj.transform.childCount; i++) 
		{
			list.Add (obj.transform.GetChild (i).gameObject);
		}
	}
	
	/// <summary>
	/// Clones the template cube into a 10 by 10 grid: row 0 and column 0 are headers, the corner
	/// shows "×", and the 81 inner cells become clickable. Colliders are also switched off per
	/// level.
	/// </summary>
	void InitInterface ()
	{
		// The scale does not change the position, so the cells below are still laid out from the
		// border's instantiation point.
		m_cube_border.transform.localScale = new Vector2 (0.9f, 0.9f);
		for (int i = 0; i < 10; i++) 
		{
			for (int j = 0; j < 10; j++)
			{
				GameObject obj = Instantiate (m_cube);
				// Each cell is offset one cell further per index plus a 0.25 margin. For example,
				// row 2, column 3 lands at border.x + 0.25 + 4*width and border.y - 3*height -
				// 0.25.
				obj.transform.position = new Vector2 (m_cube_border.transform.position.x + 0.25f + (j+1)*m_cubelengthX, m_cube_border.transform.position.y - (i+1)*m_cubelengthY - 0.25f);
				// Inner cells: the collider is on, sprite child 1 replaces child 0, and the
				// product text in child 6 is written but hidden until the cell is chosen.
				if (i > 0 && j > 0) 
				{
					// The name encodes row then column after a "C" prefix. With both in 1..9 it is
					// three characters long, for example "C37", and the handlers and coroutines
					// parse it back by character position.
					obj.name = "C"+ i + "" + j + "";
					obj.GetComponent<BoxCollider2D>().enabled = true;
					obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					obj.transform.GetChild(6).GetComponent<MeshRenderer>().enabled = false;
					// The product is stored as text; level 1 later matches cells against the topic
					// by comparing this string.
					obj.transform.GetChild (6).GetComponent<TextMesh>().text = i*j + "";
					m_listCube.Add (obj);
				}
				// Top header row shows the column number.
				if (i == 0 && j != 0) 
				{
					obj.transform.GetChild (6).GetComponent<TextMesh>().text = ""+ j;	
				}
				// Left header column shows the row number.
				if (i != 0 && j == 0) 
				{
					obj.transform.GetChild (6).GetComponent<TextMesh>().text = ""+ i;
				}
				if (i == 10 && j == 10) 
				{
					obj.transform.GetChild (6).GetComponent<TextMesh>().fontSize = 40;
				}
				// The top-left corner holds the multiplication sign; MoveCubeCur0 and MoveCubeCur1
				// start their "×" text from this cell.
				if (i == 0 && j == 0) 
				{
					obj.transform.GetChild (6).GetComponent<TextMesh>().text = "×";
				}
				if (m_currentLevel == 1) 
				{	
					if (m_currentTest % 2 == 0) 
					{	
						if (j == 10) 
						{	
							obj.GetComponent<BoxCollider2D>().enabled = false;
							Destroy (obj.GetComponent<OnMouseAction>());
						}
					}
					else
					{
						if (i == 10) 
						{
							obj.GetComponent<BoxCollider2D>().enabled = false;
							Destroy (obj.GetComponent<OnMouseAction>());
						}
					}
				}
				else if (m_currentLevel == 2)
				{
					// Rows beyond the stored limit for this test lose both their collider and
					// their mouse handler, so they can't be chosen.
					if(i > m_listboxcollidercount[m_currentTest])
					{
						obj.GetComponent<BoxCollider2D>().enabled = false;
						Destroy (obj.GetComponent<OnMouseAction>());
					}
				}		
				 
				
				// Every cell, headers included, is added here, so the matrix index is row*10 +
				// column.
				m_listCubeMatrix.Add (obj);
			}
		}
		// The border is moved only after all cells have been placed relative to its old position;
		// moving it earlier would shift the whole grid.
		m_cube_border.transform.position = new Vector2 (-7.31f, 4.17f);
	}
	
	/// <summary>
	/// At level 1, creates a single topic cube at a fixed spot whose text is this test's target
	/// product, for example "24" when the pair is 4 and 6.
	/// </summary>
	void InitTopic ()
	{
		if (m_currentLevel == 1) 
		{
			GameObject obj = Instantiate (m_cube);
			obj.transform.position = new Vector2 (4.03f, 2.77f);
			obj.name = "topic";
			m_listtCubeTopic.Add (obj);		
			// The target product is written as a string; MoveCubeCur1 and ExtracePass compare cell
			// texts against it exactly.
			m_listtCubeTopic[0].transform.GetChild(6).GetComponent<TextMesh>().text = m_listxy [m_currentTest]+"";
			if (m_listxy [m_currentTest] == 100) 
			{
				m_listtCubeTopic[0].transform.GetChild(6).GetComponent<TextMesh>().fontSize = 40;
			}
		}
	}
	
	/// <summary>
	/// Builds the whole scene for the current test; both Start and NewTest call it, and NewTest
	/// destroys the previous objects first.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		p_player.transform.position = new Vector2 (-9.0f, -4.0f); 
		p_beaconMiddle.transform.localScale = new Vector2 (0.1f, 12f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;

		m_bj = Instantiate (m_bjPrefabs, new Vector2 (100, 100), Quaternion.identity);
		// The background instance is only a sprite source; its sprite is copied onto the scene
		// object named "Background".
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;

		m_cube_border = Instantiate (m_cube_borderPrefabs, new Vector2 (-7.67f, 4.55f), Quaternion.identity);

		m_table = Instantiate (m_tablePrefabs, new Vector2 (4.92f, -2.62f), Quaternion.identity);
		
		m_closebuilt = Instantiate (m_closebuiltPrefabs, new Vector2 (4.76f, 3.53f), Quaternion.identity);
		
		// The template is parked far off screen at (100,100), so it never shows but can still be
		// cloned.
		m_cube = Instantiate (m_cubePrefabs, new Vector2 (100, 100), Quaternion.identity);
		// The cell size comes from child 0's rendered bounds, so the grid spacing follows the
		// sprite's size.
		m_cubelengthX = m_cube.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x;
		m_cubelengthY = m_cube.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.y;
		
		m_bomb = Instantiate (m_bombPrefabs, new Vector2 (100, 100), Quaternion.identity);
		m_empty = Instantiate (m_emptyPrefabs, new Vector2 (100, 100), Quaternion.identity);
		m_text = Instantiate (m_textPrefabs, new Vector2 (100, 100), Quaternion.identity);
		m_flag = Instantiate (m_flagPrefabs,new Vector2 (5.70f, 2.92f), Quaternion.identity);
		
		// InitInterface needs m_cube and the cell size set above, and InitTopic needs m_cube as
		// well.
		InitInterface ();
		InitTopic ();
		// Level 0 hides the flag, moves the close-built object and writes the equation x × y =
		// product from this test's pair.
		if (m_currentLevel == 0) 
		{		
			m_text.GetComponent<TextMesh>().fontSize = 50;
			m_flag.transform.position = new Vector2 (100, 100);
			m_closebuilt.transform.position = new Vector2 (5.81f, 1.1f);
			
			for (int i = 0; i < 5; i++) 
			{
				GameObject obj = Instantiate (m_text);
				// The slots are 0.7 apart starting at 4.33, giving x positions 4.33, 5.03, 5.73,
				// 6.43 and 7.13.
				obj.transform.position = new Vector2 (4.33f+0.7f*i, 2.25f);
				m_listTextH1.Add(obj);
			}
			m_listTextH1[0].GetComponent<TextMesh>().text = m_listvec2[m_currentTest].x + "";
			m_listTextH1[1].GetComponent<TextMesh>().text = "×";
			m_listTextH1[2].GetComponent<TextMesh>().text = m_listvec2[m_currentTest].y + "";
			m_listTextH1[3].GetComponent<TextMesh>().text = "=";
			m_listTextH1[4].GetComponent<TextMesh>().text = m_listvec2[m_currentTest].x * m_listvec2[m_currentTest].y + "";
			// The "=" and the product stay hidden until MoveCubeCur0 reveals them after a pick.
			m_listTextH1[3].GetComponent<MeshRenderer>().enabled = false;
			m_listTextH1[4].GetComponent<MeshRenderer>().enabled = false;
		}
	}
	
	/// <summary>
	/// Clones every topic cube and tweens the clones into a column at x = 2, spacing them by the
	/// count stored for this test. A count above 5 uses one cell height, 4 or 5 uses two and 2 or 3
	/// uses three; with a count of 4, the clone at index 1 moves to y = 3.71 - 2*height, and a
	/// count of 1 or less leaves the clones untweened.
	/// </summary>
	IEnumerator MoveCubeTopic ()
	{
		m_duringAnimation = true;
		for (int i = 0; i < m_listtCubeTopic.Count; i++) 
		{
			// The clones are added to m_listCubeTopic2 and only they are animated; the originals
			// stay where they are.
			m_listCubeTopic2.Add(Instantiate (m_listtCubeTopic[i].gameObject));
			
		}
		for (int i = 0; i < m_listCubeTopic2.Count; i++) 
		{	
			if (m_listcubetopiccount[m_currentTest] > 5) 
			{
				iTween.ScaleTo (m_listCubeTopic2[i].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeTopic2[i].gameObject, iTween.Hash ("x", 2f, "y", 3.71f - m_cubelengthY*i, "time", 0.3f,"easetype",iTween.EaseType.linear));
			}
			else if(m_listcubetopiccount[m_currentTest] > 3 && m_listcubetopiccount[m_currentTest] < 6)
			{
				iTween.ScaleTo (m_listCubeTopic2[i].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeTopic2[i].gameObject, iTween.Hash ("x", 2f, "y", 3.71f - m_cubelengthY*i*2f, "time", 0.3f,"easetype",iTween.EaseType.linear));
			}
			else if(m_listcubetopiccount[m_currentTest] > 1 && m_listcubetopiccount[m_currentTest] < 4)
			{
				iTween.ScaleTo (m_listCubeTopic2[i].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeTopic2[i].gameObject, iTween.Hash ("x", 2, "y", 3.71f - m_cubelengthY*i*3f, "time", 0.3f,"easetype",iTween.EaseType.linear));
			}
		}
		// Waits just past the 0.3 s move before input is released again; the 0.5 s scale may still
		// be running.
		yield return new WaitForSeconds (0.31f);
		m_duringAnimation = false;
	}

	/// <summary>
	/// Marks the test as not passed and rebuilds it; since m_currentTest does not change, the same
	/// factor pair comes back.
	/// </summary>
	void RedoCurrentTest ()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	/// <summary>
	/// Tablet input commits a cell on release instead of on press. The press highlights the cell, a
	/// release on the same cell commits it, and leaving the pressed cell cancels the pick.
	/// </summary>
	void iOSMouseActions (GameObject sender, string eventString)
	{
		// Only inner cells have names starting with "C", so headers and other objects fall
		// through.
		string tag = sender.name.Substring(0,1);
		if (tag == "C") 
		{
			// The cell is only marked here; nothing is committed until the release.
			if (eventString == "down") 
			{
				m_obj = sender;
				m_enter = true;
				m_obj.transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = true;
				m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
			}
			if (eventString == "up") 
			{
				// A release only commits if it lands on the same cell that was pressed.
				if (m_obj == sender) 
				{
					// Disabling the collider and removing OnMouseAction make the pick final;
					// Update then keeps the selected look on this cell.
					m_obj.GetComponent<BoxCollider2D>().enabled = false;
					m_obj.transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = true;
					m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
					Destroy (m_obj.GetComponent<OnMouseAction>());
					
					if (m_currentLevel == 0) 
					{
						StartCoroutine (MoveCubeCur0 ());
					}
					if (m_currentLevel == 1) 
					{
						StartCoroutine (MoveCubeCur1 ());
					}						
				}
			}
			// Leaving the pressed cell resets every inner cell to the idle look and forgets the
			// press, so a later release does nothing.
			if (eventString == "exit") 
			{
				if (m_obj == sender) 
				{
					for (int i = 0; i < m_listCube.Count; i++) 
					{
						m_listCube[i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
						m_listCube[i].transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = false;					
					}
					m_enter = false;
					m_obj = null;
				}				
			}			
		}		
	}
	
	/// <summary>
	/// Entry point for mouse events on scene objects; it filters out events during animations,
	/// blocked states and status-bar buttons before handling grid cells.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// While an animation runs, all events are dropped, including those the base class would
		// handle.
		if (m_duringAnimation) 
			return;
		
		base.MouseActions (sender, eventString);

		// p_blocked is checked after the base class has handled the event, so the base can still
		// set it for this same event.
		if (p_blocked) 
			return;
				
		// Redo acts on the press alone and rebuilds the current test.
		if (sender == p_redo && eventString == "down") 
		{
			RedoCurrentTest ();
			ChangeiOSConfirmButton (false);
		}		
		
		// Children of the status bar are left to the base class.
		if (sender.transform.parent == p_statusBar.transform) 
			return;
				
		
		// On tablets the press-and-release handler replaces the hover-and-press logic below.
		if (ResourceManager.Instance.isTablet)
		{			
			iOSMouseActions(sender, eventString);
			return;
		}	
		
		string tag = sender.name.Substring(0,1);
		if (tag == "C") 
		{
			// Hover only highlights the cell; it does not choose it.
			if (eventString == "enter") 
			{
				m_obj = sender;
				m_obj.transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = true;
				m_obj.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
			}
			// With a mouse, the press commits at once: the collider and OnMouseAction are removed,
			// and the level's animation starts.
			if (eventString == "down") 
			{
				m_obj = sender;
				m_obj.GetComponent<BoxCollider2D>().enabled = false;
				m_obj.transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = true;
                m_obj.transform.GetChild (1).GetComponent<SpriteRenderer>().enabled = false;
				Destroy (m_obj.GetComponent<OnMouseAction>());
				
				if (m_currentLevel == 0) 
				{
					StartCoroutine (MoveCubeCur0 ());
				}
				if (m_currentLevel == 1) 
				{
					StartCoroutine (MoveCubeCur1 ());
				}				
			}
			// Leaving any cell resets all inner cells to the idle look; Update restores the
			// selected look on cells that were already chosen.
			if (eventString == "exit") 
			{
				for (int i = 0; i < m_listCube.Count; i++) 
				{
					m_listCube[i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
					m_listCube[i].transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = false;					
				}				
			}			
		}
	}
	
	/// <summary>
	/// Level 0 pick: lights the path from the headers to the chosen cell, flies "product = row ×
	/// column" out beside it, then moves the texts into the written equation. If the cell matches
	/// the pair in either order it plants a flag and checks for a pass; otherwise the texts turn
	/// red and fall, and the test fails.
	/// </summary>
	IEnumerator MoveCubeCur0 ()
	{
		m_duringAnimation = true;
		// Clears texts left from an earlier pick before five new ones are built.
		DesstroyList (m_listCubeText);
		// Reads the row and column from the second and third characters of the name, for example
		// "C37" gives i = 3 and j = 7.
		int i = int.Parse(m_obj.name.Substring(1,1));
		int j = int.Parse(m_obj.name.Substring(2,1));	
		// All five texts start at zero scale, so they stay invisible until they are placed and
		// scaled up.
		for (int m = 0; m < 5; m++) 
		{
			GameObject obj = Instantiate (m_text);
			obj.transform.localScale = new Vector2 (0, 0);
			obj.name = "obj"+m+"";
			m_listCubeText.Add(obj);
		}
		m_listCubeText[4].GetComponent<TextMesh>().text = i*j + "";
		m_listCubeText[4].transform.localScale = new Vector2 (0, 0);	
		// The "×" starts at the grid's corner cell, index 0 of the matrix.
		m_listCubeText[2].transform.position = m_listCubeMatrix [0].transform.position;
		m_listCubeText[2].GetComponent<TextMesh>().text = "×";
		// Three-character names carry a one-digit row and a one-digit column, which is the form
		// InitInterface produces.
		if (m_obj.name.Length == 3) 
		{	
			// Marks the row path: for "C34", k runs 0..2 over m_listCube indices 18, 19 and 20,
			// the cells left of the pick in row 3, which switch to child 3.
			for (int k = 0; k < int.Parse(m_obj.name.Substring(2,1))-1; k++) 
			{
				m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1)*9 + k].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = true;
				m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1)*9 + k].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			}			
			// Marks the column path: for "C34", p runs 0..1 over indices 3 and 12, the cells above
			// the pick in column 4, which switch to child 4.
			for (int p = 0; p < int.Parse(m_obj.name.Substring(1,1))-1; p++) 
			{
				m_listCube[p*9 + int.Parse(m_obj.name.Substring(2,1))-1].transform.GetChild (4).GetComponent<SpriteRenderer> ().enabled = true;
				m_listCube[p*9 + int.Parse(m_obj.name.Substring(2,1))-1].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			}
			m_listCubeText[1].GetComponent<TextMesh>().text = m_obj.name.Substring(1,1);
			// Start positions come from m_listCubeMatrix, whose index is row*10 + column; index
			// i*11 is the cell (i, i), for example 33 when i = 3.
			m_listCubeText[1].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(1,1))*11].transform.position;
			m_listCubeText[3].GetComponent<TextMesh>().text = m_obj.name.Substring(2,1);
			m_listCubeText[3].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(1,1))].transform.position;
		}
		else if  (m_obj.name.Length == 4)
		{
			if (m_obj.name.Substring(1,2) == "10") 
			{
				for (int k = 0; k < int.Parse(m_obj.name.Substring(3,1))-1; k++) 
				{
					m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1)*9 + k].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = true;
					m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1)*9 + k].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				}			
				for (int p = 0; p < int.Parse(m_obj.name.Substring(1,2))-1; p++) 
				{
					m_listCube[p*9 + int.Parse(m_obj.name.Substring(3,1))-1].transform.GetChild (4).GetComponent<SpriteRenderer> ().enabled = true;
					m_listCube[p*9 + int.Parse(m_obj.name.Substring(3,1))-1].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				}
				m_listCubeText[1].GetComponent<TextMesh>().text = m_obj.name.Substring(1,2);
				m_listCubeText[1].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(1,2))].transform.position;
				m_listCubeText[3].GetComponent<TextMesh>().text = m_obj.name.Substring(3,1);
				m_listCubeText[3].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(3,1))].transform.position;
			}
			else if (m_obj.name.Substring(1,2) != "10") 
			{
				for (int k = 0; k < int.Parse(m_obj.name.Substring(2,2))-1; k++) 
				{
					m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1)*9 + k].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = true;
					m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1)*9 + k].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				}			
				for (int p = 0; p < int.Parse(m_obj.name.Substring(1,1))-1; p++) 
				{
					m_listCube[p*9 + int.Parse(m_obj.name.Substring(2,2))-1].transform.GetChild (4).GetComponent<SpriteRenderer> ().enabled = true;
					m_listCube[p*9 + int.Parse(m_obj.name.Substring(2,2))-1].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				}
				m_listCubeText[1].GetComponent<TextMesh>().text = m_obj.name.Substring(1,1);
				m_listCubeText[1].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(1,1))].transform.position;
				m_listCubeText[3].GetComponent<TextMesh>().text = m_obj.name.Substring(2,2);
				m_listCubeText[3].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(2,2))].transform.position;
			}
		}
		else if  (m_obj.name.Length == 5)
		{
			for (int k = 0; k < int.Parse(m_obj.name.Substring(3,2))-1; k++) 
			{
				m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1)*9 + k].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = true;
				m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1)*9 + k].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			}			
			for (int p = 0; p < int.Parse(m_obj.name.Substring(1,2))-1; p++) 
			{
				m_listCube[p*9 + int.Parse(m_obj.name.Substring(3,2))-1].transform.GetChild (4).GetComponent<SpriteRenderer> ().enabled = true;
				m_listCube[p*9 + int.Parse(m_obj.name.Substring(3,2))-1].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			}
			m_listCubeText[1].GetComponent<TextMesh>().text = m_obj.name.Substring(1,2);
			m_listCubeText[3].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(1,2))].transform.position;
			m_listCubeText[3].GetComponent<TextMesh>().text = m_obj.name.Substring(3,2);
			m_listCubeText[3].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(3,2))].transform.position;
		}
		m_listCubeText[2].GetComponent<TextMesh>().text = "×";
		m_listCubeText[0].GetComponent<TextMesh>().text = "=";
		// Gives the path highlight a moment on screen before the texts move.
		yield return new WaitForSeconds (0.5f);
		// Texts 1 to 3 grow and line up to the right of the cell's product. Each is 0.8 further
		// right, at +1.8, +2.6 and +3.4, which leaves +1 free for the "=".
		for (int p = 1; p < m_listCubeText.Count -1; p++) 
		{
			iTween.ScaleTo (m_listCubeText[p].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(m_listCubeText[p].gameObject, iTween.Hash ("x", m_obj.transform.GetChild (6).transform.position.x + 1f + 0.8f*p, "y", m_obj.transform.GetChild (6).transform.position.y,"time", 1f,"easetype",iTween.EaseType.linear));
		}
		// The product copy is placed right on the cell's own text so it can later fly from there
		// into the equation.
		m_listCubeText[4].transform.position = new Vector2 (m_obj.transform.GetChild (6).transform.position.x, m_obj.transform.GetChild (6).transform.position.y);
		m_listCubeText[4].transform.localScale = new Vector2 (1, 1);
		yield return new WaitForSeconds (1.1f);
		// The cell's own product is shown and "=" is placed at +1, completing "product = row ×
		// column".
		m_obj.transform.GetChild (6).GetComponent<MeshRenderer>().enabled = true;
		m_listCubeText[0].transform.localScale = new Vector2 (1, 1);
		m_listCubeText[0].transform.position = new Vector2 (m_obj.transform.GetChild (6).transform.position.x + 1f,m_obj.transform.GetChild (6).transform.position.y);
		yield return new WaitForSeconds (1.1f);
		
		// Reveals "=" and the answer in the written equation before judging the pick.
		m_listTextH1[3].GetComponent<MeshRenderer>().enabled = true;
		m_listTextH1[4].GetComponent<MeshRenderer>().enabled = true;		
		// Either order of the pair counts: for x = 3 and y = 4, both "C34" and "C43" are correct.
		if ((i == m_listvec2[m_currentTest].x && j == m_listvec2[m_currentTest].y) ||(i == m_listvec2[m_currentTest].y && j == m_listvec2[m_currentTest].x)) 
		{
			// The row factor goes to the first equation slot when it equals x, and to the third
			// when the pick is the swapped order, so the flying digits land on the matching
			// written ones.
			if(i == m_listvec2[m_currentTest].x && j == m_listvec2[m_currentTest].y)
			{
				iTween.MoveTo(m_listCubeText[0].gameObject, iTween.Hash ("x", m_listTextH1[3].transform.position.x, "y", m_listTextH1[3].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[1].gameObject, iTween.Hash ("x", m_listTextH1[0].transform.position.x, "y", m_listTextH1[0].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[2].gameObject, iTween.Hash ("x", m_listTextH1[1].transform.position.x, "y", m_listTextH1[1].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[3].gameObject, iTween.Hash ("x", m_listTextH1[2].transform.position.x, "y", m_listTextH1[2].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[4].gameObject, iTween.Hash ("x", m_listTextH1[4].transform.position.x, "y", m_listTextH1[4].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
			
			}
			else if(i == m_listvec2[m_currentTest].y && j == m_listvec2[m_currentTest].x)
			{	
				iTween.MoveTo(m_listCubeText[0].gameObject, iTween.Hash ("x", m_listTextH1[3].transform.position.x, "y", m_listTextH1[3].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[1].gameObject, iTween.Hash ("x", m_listTextH1[2].transform.position.x, "y", m_listTextH1[2].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[2].gameObject, iTween.Hash ("x", m_listTextH1[1].transform.position.x, "y", m_listTextH1[1].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[3].gameObject, iTween.Hash ("x", m_listTextH1[0].transform.position.x, "y", m_listTextH1[0].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[4].gameObject, iTween.Hash ("x", m_listTextH1[4].transform.position.x, "y", m_listTextH1[4].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
			}
			// Waits just past the 0.8 s moves before removing the flying texts.
			yield return new WaitForSeconds (0.85f);
			DesstroyList (m_listCubeText);
			
			// The flag copy shows only child 2 and stays on the chosen cell until NewTest clears
			// m_listFlag.
			GameObject obj1 = Instantiate (m_flag, m_obj.transform.position, Quaternion.identity);
			obj1.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			obj1.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
			obj1.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
			m_listFlag.Add(obj1);
			m_obj.transform.GetChild (6).GetComponent<MeshRenderer>().enabled = false;
			
			// ExtracePass sets m_pass from whether a correct cell is still unchosen; the chosen
			// cell no longer counts because its collider is off.
			ExtracePass ();
			yield return new WaitForSeconds (0.1f);
			// Input is released briefly; the pass branch blocks it again before finishing.
			m_duringAnimation = false;
			// Pass: resets the highlights, disables every collider and reports success.
			if (m_pass == true) 
			{
				// Cells still clickable return to the idle look with all highlight children off;
				// chosen cells keep the selected look.
				for (int p = 0; p < m_listCube.Count; p++) 
				{
					if (m_listCube[p].GetComponent<BoxCollider2D>().enabled == true) 
					{
						m_listCube[p].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
						m_listCube[p].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
						m_listCube[p].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
						m_listCube[p].transform.GetChild (4).GetComponent<SpriteRenderer> ().enabled = false;
						m_listCube[p].transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = false;
					}
					if (m_listCube[p].GetComponent<OnMouseAction>() == null) 
					{
						m_listCube[p].transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = true;
						m_listCube[p].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
					}
				}
				// All 100 colliders go off, so no further cell can be picked while the result is
				// shown.
				for (int p = 0; p < m_listCubeMatrix.Count; p++) 
				{
					m_listCubeMatrix[p].GetComponent<BoxCollider2D>().enabled = false;
				}
				// Input is blocked again before PassTrouble, which also sets the flag, so nothing
				// slips in between.
				m_duringAnimation = true;
				PassTrouble ();
			}
			else
			{
				// The other orientation is still to be found: the revealed "=" and answer are
				// hidden again and the highlights are cleared so the player can pick again.
				m_listTextH1[3].GetComponent<MeshRenderer>().enabled = false;
				m_listTextH1[4].GetComponent<MeshRenderer>().enabled = false;
				for (int p = 0; p < m_listCube.Count; p++) 
				{
					if (m_listCube[p].GetComponent<BoxCollider2D>().enabled == true) 
					{
						m_listCube[p].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
						m_listCube[p].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
						m_listCube[p].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
						m_listCube[p].transform.GetChild (4).GetComponent<SpriteRenderer> ().enabled = false;
						m_listCube[p].transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = false;
					}
					if (m_listCube[p].GetComponent<OnMouseAction>() == null) 
					{
						m_listCube[p].transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = true;
						m_listCube[p].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
					}
				}	  
			}
		}		
		else 
		{
			// Wrong pick. Exactly one of the three checks below is true here, because the
			// both-match cases were handled above.
			if(i == m_listvec2[m_currentTest].x && j != m_listvec2[m_currentTest].y)
			{
				iTween.MoveTo(m_listCubeText[0].gameObject, iTween.Hash ("x", m_listTextH1[3].transform.position.x, "y", m_listTextH1[3].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[1].gameObject, iTween.Hash ("x", m_listTextH1[0].transform.position.x, "y", m_listTextH1[0].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[2].gameObject, iTween.Hash ("x", m_listTextH1[1].transform.position.x, "y", m_listTextH1[1].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[3].gameObject, iTween.Hash ("x", m_listTextH1[2].transform.position.x, "y", m_listTextH1[2].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[4].gameObject, iTween.Hash ("x", m_listTextH1[4].transform.position.x, "y", m_listTextH1[4].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
			}
			if(i != m_listvec2[m_currentTest].x && j == m_listvec2[m_currentTest].y)
			{
				iTween.MoveTo(m_listCubeText[0].gameObject, iTween.Hash ("x", m_listTextH1[3].transform.position.x, "y", m_listTextH1[3].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[1].gameObject, iTween.Hash ("x", m_listTextH1[0].transform.position.x, "y", m_listTextH1[0].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[2].gameObject, iTween.Hash ("x", m_listTextH1[1].transform.position.x, "y", m_listTextH1[1].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[3].gameObject, iTween.Hash ("x", m_listTextH1[2].transform.position.x, "y", m_listTextH1[2].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[4].gameObject, iTween.Hash ("x", m_listTextH1[4].transform.position.x, "y", m_listTextH1[4].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
			}
			// When neither factor matches, the row and column digits swap target slots, so the row
			// factor goes under the second factor.
			if(i != m_listvec2[m_currentTest].x && j != m_listvec2[m_currentTest].y)
			{
				iTween.MoveTo(m_listCubeText[0].gameObject, iTween.Hash ("x", m_listTextH1[3].transform.position.x, "y", m_listTextH1[3].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[1].gameObject, iTween.Hash ("x", m_listTextH1[2].transform.position.x, "y", m_listTextH1[2].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[2].gameObject, iTween.Hash ("x", m_listTextH1[1].transform.position.x, "y", m_listTextH1[1].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[3].gameObject, iTween.Hash ("x", m_listTextH1[0].transform.position.x, "y", m_listTextH1[0].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(m_listCubeText[4].gameObject, iTween.Hash ("x", m_listTextH1[4].transform.position.x, "y", m_listTextH1[4].transform.position.y,"time", 0.8f,"easetype",iTween.EaseType.linear));
			}
			// Every flying text turns red and drops to y = -5.1 as the sign of a wrong pick.
			yield return new WaitForSeconds (0.9f);
			for (int p = 0; p < m_listCubeText.Count; p++) 
			{
				m_listCubeText[p].GetComponent<TextMesh>().color = new Color32 (255, 25, 25, 255);
				iTween.MoveTo(m_listCubeText[p].gameObject, iTween.Hash ("y", -5.1f,"time", 1.2f,"easetype",iTween.EaseType.linear));
			}
			yield return new WaitForSeconds (1.3f);
			
			// The same highlight reset as on success, before the fail result is shown.
			for (int p = 0; p < m_listCube.Count; p++) 
			{
				if (m_listCube[p].GetComponent<BoxCollider2D>().enabled == true) 
				{
					m_listCube[p].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
					m_listCube[p].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
					m_listCube[p].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
					m_listCube[p].transform.GetChild (4).GetComponent<SpriteRenderer> ().enabled = false;
					m_listCube[p].transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = false;
				}
				if (m_listCube[p].GetComponent<OnMouseAction>() == null) 
				{
					m_listCube[p].transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = true;
					m_listCube[p].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
				}
			}
			yield return new WaitForSeconds (0.2f);
			m_obj.transform.GetChild (6).GetComponent<MeshRenderer>().enabled = false;			
			yield return new WaitForSeconds (1);
			m_duringAnimation = true;
			// Input stays blocked and all colliders go off, so the grid is frozen until the test
			// is rebuilt.
			for (int p = 0; p < m_listCubeMatrix.Count; p++) 
			{
				m_listCubeMatrix[p].GetComponent<BoxCollider2D>().enabled = false;
			}
			// The beacon is moved to just left of the first equation slot before the failure is
			// reported.
			p_beaconMiddle.transform.position = new Vector2 (m_listTextH1[0].transform.position.x - 0.3f,0);
			Failing();			
		}
	}
	
	/// <summary>
	/// Level 1 pick: flies "product = row × column" beside the chosen cell and brings a copy of the
	/// target number under it. Matching texts plant a flag and check whether all matching cells are
	/// found; a mismatch returns the copy, drops the topic cube, shows the bomb and fails the test.
	/// </summary>
	IEnumerator MoveCubeCur1 ()
	{
		m_duringAnimation = true;
		DesstroyList (m_listCubeText);
		// A zero-scale copy of the target number that starts on the topic cube and grows while it
		// flies to the chosen cell.
		GameObject obj = Instantiate (m_text);
		obj.GetComponent<TextMesh>().text = m_listtCubeTopic[0].transform.GetChild (6).GetComponent<TextMesh>().text;
		obj.transform.position = m_listtCubeTopic[0].transform.GetChild (6).transform.position;
		obj.transform.localScale = new Vector2 (0, 0);
		
		// Only four texts are made here, so m_listCubeText has no product entry at this level.
		for (int i = 0; i < 4; i++) 
		{
			GameObject obj1 = Instantiate (m_text);
			obj1.transform.localScale = new Vector2 (0, 0);
			m_listCubeText.Add(obj1);
		}		
		m_listCubeText[2].transform.position = m_listCubeMatrix [0].transform.position;
		m_listCubeText[2].GetComponent<TextMesh>().text = "×";
		if (m_obj.name.Length == 3) 
		{	
			for (int i = 0; i < int.Parse(m_obj.name.Substring(2,1))-1; i++) 
			{
				m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1)*9 + i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = true;
				m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1)*9 + i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			}			
			for (int i = 0; i < int.Parse(m_obj.name.Substring(1,1))-1; i++) 
			{
				m_listCube[i*9 + int.Parse(m_obj.name.Substring(2,1))-1].transform.GetChild (4).GetComponent<SpriteRenderer> ().enabled = true;
				m_listCube[i*9 + int.Parse(m_obj.name.Substring(2,1))-1].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			}
			m_listCubeText[1].GetComponent<TextMesh>().text = m_obj.name.Substring(1,1);
			m_listCubeText[1].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(1,1))*11].transform.position;
			m_listCubeText[3].GetComponent<TextMesh>().text = m_obj.name.Substring(2,1);
			m_listCubeText[3].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(1,1))].transform.position;
		}
		else if  (m_obj.name.Length == 4)
		{
			if (m_obj.name.Substring(1,2) == "10") 
			{
				for (int i = 0; i < int.Parse(m_obj.name.Substring(3,1))-1; i++) 
				{
					m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1)*9 + i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = true;
					m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1)*9 + i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				}			
				for (int i = 0; i < int.Parse(m_obj.name.Substring(1,2))-1; i++) 
				{
					m_listCube[i*9 + int.Parse(m_obj.name.Substring(3,1))-1].transform.GetChild (4).GetComponent<SpriteRenderer> ().enabled = true;
					m_listCube[i*9 + int.Parse(m_obj.name.Substring(3,1))-1].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				}
				m_listCubeText[1].GetComponent<TextMesh>().text = m_obj.name.Substring(1,2);
				m_listCubeText[1].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(1,2))].transform.position;
				m_listCubeText[3].GetComponent<TextMesh>().text = m_obj.name.Substring(3,1);
				m_listCubeText[3].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(3,1))].transform.position;
			}
			else if (m_obj.name.Substring(1,2) != "10") 
			{
				for (int i = 0; i < int.Parse(m_obj.name.Substring(2,2))-1; i++) 
				{
					m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1)*9 + i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = true;
					m_listCube[(int.Parse(m_obj.name.Substring(1,1))-1)*9 + i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				}			
				for (int i = 0; i < int.Parse(m_obj.name.Substring(1,1))-1; i++) 
				{
					m_listCube[i*9 + int.Parse(m_obj.name.Substring(2,2))-1].transform.GetChild (4).GetComponent<SpriteRenderer> ().enabled = true;
					m_listCube[i*9 + int.Parse(m_obj.name.Substring(2,2))-1].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				}
				m_listCubeText[1].GetComponent<TextMesh>().text = m_obj.name.Substring(1,1);
				m_listCubeText[1].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(1,1))].transform.position;
				m_listCubeText[3].GetComponent<TextMesh>().text = m_obj.name.Substring(2,2);
				m_listCubeText[3].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(2,2))].transform.position;
			}
		}
		else if  (m_obj.name.Length == 5)
		{
			for (int i = 0; i < int.Parse(m_obj.name.Substring(3,2))-1; i++) 
			{
				m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1)*9 + i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = true;
				m_listCube[(int.Parse(m_obj.name.Substring(1,2))-1)*9 + i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			}			
			for (int i = 0; i < int.Parse(m_obj.name.Substring(1,2))-1; i++) 
			{
				m_listCube[i*9 + int.Parse(m_obj.name.Substring(3,2))-1].transform.GetChild (4).GetComponent<SpriteRenderer> ().enabled = true;
				m_listCube[i*9 + int.Parse(m_obj.name.Substring(3,2))-1].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			}
			m_listCubeText[1].GetComponent<TextMesh>().text = m_obj.name.Substring(1,2);
			m_listCubeText[3].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(1,2))].transform.position;
			m_listCubeText[3].GetComponent<TextMesh>().text = m_obj.name.Substring(3,2);
			m_listCubeText[3].transform.position = m_listCubeMatrix [int.Parse(m_obj.name.Substring(3,2))].transform.position;
		}
		m_listCubeText[2].GetComponent<TextMesh>().text = "×";
		m_listCubeText[0].GetComponent<TextMesh>().text = "=";
		yield return new WaitForSeconds (0.5f);
		// Texts 1 to 3 land at +2, +3 and +4 from the cell's product, one unit apart, and the "="
		// goes at +1.
		for (int i = 1; i < m_listCubeText.Count; i++) 
		{
			iTween.ScaleTo (m_listCubeText[i].gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(m_listCubeText[i].gameObject, iTween.Hash ("x", m_obj.transform.GetChild (6).transform.position.x + 1f + 1f*i, "y", m_obj.transform.GetChild (6).transform.position.y,"time", 1f,"easetype",iTween.EaseType.linear));
		}
		
		yield return new WaitForSeconds (1.1f);
		m_obj.transform.GetChild (6).GetComponent<MeshRenderer>().enabled = true;
		m_listCubeText[0].transform.localScale = new Vector2 (1, 1);
		m_listCubeText[0].transform.position = new Vector2 (m_obj.transform.GetChild (6).transform.position.x + 1f,m_obj.transform.GetChild (6).transform.position.y);
		// The target copy settles one unit below the chosen cell so both numbers can be seen
		// together.
		iTween.ScaleTo (obj.gameObject, iTween.Hash ("x", 1, "y", 1, "time", 1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(obj.gameObject, iTween.Hash ("x", m_obj.transform.position.x, "y", m_obj.transform.position.y-1f,"time", 1f,"easetype",iTween.EaseType.linear));
		
		
		yield return new WaitForSeconds (1.1f);
		
		// The check compares the product string with the target string, so a cell passes whenever
		// its product equals the target; 3×8 and 4×6 both match "24".
		if (m_obj.transform.GetChild (6).GetComponent<TextMesh>().text == m_listtCubeTopic[0].transform.GetChild (6).GetComponent<TextMesh>().text )
		{
			// On a match, the target copy slides into the cell before it and the flying texts are
			// removed.
			iTween.MoveTo(obj.gameObject, iTween.Hash ("x", m_obj.transform.position.x, "y", m_obj.transform.position.y,"time", 0.5f,"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds (0.51f);
			Destroy (obj );
			DesstroyList (m_listCubeText);
			
			m_obj.transform.GetChild (6).GetComponent<MeshRenderer>().enabled = false;
			// The flag copy is cloned with m_flag's current child states and marks the found cell.
			GameObject obj1 = Instantiate (m_flag, m_obj.transform.position, Quaternion.identity);
			m_listFlag.Add(obj1);
			// At level 1, every clickable cell with the same product must be chosen; for a target
			// of 12, the cells 2×6, 3×4, 4×3 and 6×2 all have to be picked.
			ExtracePass ();
			yield return new WaitForSeconds (0.1f);
			m_duringAnimation = false;
			// Once all matching cells are found, the main flag switches to child 0 and a second
			// flag copy showing child 2 is placed at a fixed spot before success is reported.
			if (m_pass == true) 
			{	
				m_flag.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
				m_flag.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
                GameObject obj_3 = Instantiate (m_flag, new Vector2 (4.20f, 3.50f), Quaternion.identity);
				obj_3.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				obj_3.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
				obj_3.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
				m_listFlag.Add(obj_3);
				for (int i = 0; i < m_listCube.Count; i++) 
				{
					if (m_listCube[i].GetComponent<BoxCollider2D>().enabled == true) 
					{
						m_listCube[i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
						m_listCube[i].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
						m_listCube[i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
						m_listCube[i].transform.GetChild (4).GetComponent<SpriteRenderer> ().enabled = false;
						m_listCube[i].transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = false;
					}
					if (m_listCube[i].GetComponent<OnMouseAction>() == null) 
					{
						m_listCube[i].transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = true;
						m_listCube[i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
					}
				}
				for (int i = 0; i < m_listCubeMatrix.Count; i++) 
				{
					m_listCubeMatrix[i].GetComponent<BoxCollider2D>().enabled = false;
				}
				m_duringAnimation = true;
				PassTrouble ();
			}
			else
			{
				// More matching cells remain, so only the highlights are reset and input stays
				// open.
				for (int i = 0; i < m_listCube.Count; i++) 
				{
					if (m_listCube[i].GetComponent<BoxCollider2D>().enabled == true) 
					{
						m_listCube[i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
						m_listCube[i].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
						m_listCube[i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
						m_listCube[i].transform.GetChild (4).GetComponent<SpriteRenderer> ().enabled = false;
						m_listCube[i].transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = false;
					}
					if (m_listCube[i].GetComponent<OnMouseAction>() == null) 
					{
						m_listCube[i].transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = true;
						m_listCube[i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
					}
				}
			}
		}
		else
		{
			// On a mismatch, the target copy flies back to the topic cube and is destroyed.
			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo(obj.gameObject, iTween.Hash ("x", m_listtCubeTopic[0].transform.GetChild (6).transform.position.x, "y", m_listtCubeTopic[0].transform.GetChild (6).transform.position.y,"time", 1f,"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds (1.1f);
			Destroy (obj);
			DesstroyList (m_listCubeText);
			// The single bomb object is moved onto the wrong cell; its child 0 stays hidden.
			m_bomb.transform.position = m_obj.transform.position;
			m_bomb.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
		
			for (int i = 0; i < m_listCube.Count; i++) 
			{
				if (m_listCube[i].GetComponent<BoxCollider2D>().enabled == true) 
				{
					m_listCube[i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
					m_listCube[i].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
					m_listCube[i].transform.GetChild (3).GetComponent<SpriteRenderer> ().enabled = false;
					m_listCube[i].transform.GetChild (4).GetComponent<SpriteRenderer> ().enabled = false;
					m_listCube[i].transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = false;
				}
				if (m_listCube[i].GetComponent<OnMouseAction>() == null) 
				{
					m_listCube[i].transform.GetChild (5).GetComponent<SpriteRenderer> ().enabled = true;
					m_listCube[i].transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
				}
			}
			yield return new WaitForSeconds (0.2f);
			// The topic cube switches to child 2 and falls to y = -5.13 at a fixed speed instead
			// of a fixed time.
			for (int i = 0; i < m_listtCubeTopic.Count; i++) 
			{
				m_listtCubeTopic[i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
				m_listtCubeTopic[i].transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = true;
			}
			iTween.MoveTo (m_listtCubeTopic[0].gameObject, iTween.Hash ( "y", -5.13f,"speed", 4f,"easetype",iTween.EaseType.linear));
			
			m_obj.transform.GetChild (6).GetComponent<MeshRenderer>().enabled = false;
			m_bomb.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			m_bomb.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
			m_bomb.transform.GetChild (1).transform.localScale = new Vector2 (0, 0);
			// The bomb's child 1 starts at zero scale and grows to full size over 0.5 s.
			iTween.ScaleTo (m_bomb.transform.GetChild (1).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f,"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds (1f);
			m_duringAnimation = true;
			for (int i = 0; i < m_listCubeMatrix.Count; i++) 
			{
				m_listCubeMatrix[i].GetComponent<BoxCollider2D>().enabled = false;
			}
			// Colliders are off and input stays blocked before the failure is reported.
			Failing();
		}
	}
	
	/// <summary>
	/// Sets m_pass to false when any inner cell that is still clickable is a correct answer for the
	/// current level, and to true otherwise. Cells picked earlier are skipped because their
	/// colliders were disabled.
	/// </summary>
	void ExtracePass ()
	{
		m_pass = true;
		for (int i = 0; i < m_listCube.Count; i++) 
		{
			if (m_listCube[i].GetComponent<BoxCollider2D>().enabled == true) 
			{
				if (m_currentLevel == 0) 
				{
					// At level 0, the single digits after the "C" are compared with the pair in
					// either order; with x = 3 and y = 4, an unpicked "C34" or "C43" keeps m_pass
					// false.
					if ((m_listCube[i].name.Substring(1,1) == m_listvec2[m_currentTest].x + "" && m_listCube[i].name.Substring(2,1) == m_listvec2[m_currentTest].y + "") ||
						(m_listCube[i].name.Substring(1,1) == m_listvec2[m_currentTest].y + "" && m_listCube[i].name.Substring(2,1) == m_listvec2[m_currentTest].x + ""))
					{	
						m_pass = false;
					}
				}
				if (m_currentLevel == 1) 
				{
					// At level 1, any unpicked cell whose product text equals the target keeps
					// m_pass false.
					if (m_listCube[i].transform.GetChild (6).GetComponent<TextMesh>().text == m_listtCubeTopic[0].transform.GetChild (6).GetComponent<TextMesh>().text) 
					{	
						m_pass = false;
					}
				}
			}			
		}
	}
	
	/// <summary>
	/// Success path: blocks input, marks the test correct and hands over to Finish.
	/// </summary>
	void PassTrouble ()
	{
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish ();
	}
	
	/// <summary>
	/// Failure path: blocks input, marks the test wrong and hands over to Finish; level 1 first
	/// moves the beacon to a fixed spot.
	/// </summary>
	void Failing ()
	{
		if (m_currentLevel == 1) 
		{
			p_beaconMiddle.transform.position = new Vector2 (3.43f, 0);
		}
		m_duringAnimation = true;
		
		m_currentTestIsCorrect = false;
		Finish();
	}	
	
	/// <summary>
	/// Changes the font on the prefab asset itself, not on any instance, so it affects objects
	/// instantiated from the prefab afterwards.
	/// </summary>
	void InitAllfont()
	{
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	
	/// <summary>
	/// Destroys every object this section created, resets the input flags and rebuilds the scene
	/// for the same m_currentTest. The template objects are destroyed too, since BuildSectionUI
	/// clones them again from the prefabs.
	/// </summary>
	protected override void NewTest ()
	{		
		// Each list is emptied as well as destroyed, so InitInterface and the others start from
		// empty lists and their index arithmetic stays valid.
		DesstroyList (m_listCubeMatrix);
		DesstroyList (m_listCube);
		DesstroyList (m_listtCubeTopic);
		DesstroyList (m_listCubeTopic2);
		DesstroyList (m_listCubeText);
		DesstroyList (m_listFlag);
		DesstroyList (m_listbomb);
		DesstroyList (m_listTextH1);
		Destroy (m_bj);
		Destroy (m_cube_border);
		Destroy (m_table);
		Destroy (m_closebuilt);
		Destroy (m_cube);
		Destroy (m_bomb);
		Destroy (m_empty);
		Destroy (m_text);
		Destroy (m_flag);
		
		// Clearing m_duringAnimation here reopens input that the pass or fail paths had blocked.
		m_duringAnimation = false;
		m_pass = true;
		m_enter = true;
		// The rebuild reads m_listvec2 and m_listxy at the same m_currentTest, so the question
		// repeats.
		BuildSectionUI ();
		
		ChangeiOSConfirmButton (false);
	}
	
	/// <summary>
	/// Destroys every object in the list and then empties it. Unity's Destroy takes effect at the
	/// end of the frame, but the list no longer holds the objects in any case.
	/// </summary>
	void DesstroyList (List<GameObject> list)
	{
		for (int j = 0; j < list.Count; j++) 
		{			
			Destroy (list [j]);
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
	/// On success, m_currentTest advances before the progress is computed; on failure, it stays, so
	/// a redo repeats the same pair.
	/// </summary>
	void Finish ()
	{	
		if (m_currentTestIsCorrect) 
		{	
			m_currentTest ++;			
			// Progress is the share of tests passed: after the third success it is 3/7, about
			// 0.43.
			float percentage = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (percentage);
		} 
		else 
		{
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		} 
	}
	
	/// <summary>
	/// Waits one second and then lets the base class finish the test.
	/// </summary>
	IEnumerator WaitOnFailure ()
	{
		yield return new WaitForSeconds (1);
		OnTestFinished ();
	}

}
