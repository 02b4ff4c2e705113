/*
 * Runs a counting exercise on a rectangle of unit squares. Depending on the level, the player
 * picks how many squares cover it, how many edge segments surround it, or both. Start draws seven
 * grid sizes up front. BuildSectionUI then builds the rectangle for the current test, its
 * dimension poles and labels, and the rows of pickable items. MouseActions, or iOSMouseActions on
 * tablets with an extra confirm step, turns a pick into a count. The MoveCube and MoveWire
 * coroutines animate the picked items onto the rectangle and compare counts, Finish reports the
 * result, and NewTest tears every object down and rebuilds for the current test index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SelectAreaPerimeterManager : SectionManager
{
	/// <summary>
	/// Working copies of the loaded prefabs. BuildSectionUI creates them at the parking spot
	/// (100,100) off the playfield, and they are cloned for each cube, wire, pole and label;
	/// NewTest destroys and recreates them.
	/// </summary>
	private GameObject m_bj;
	private GameObject m_cube;
	private GameObject m_bluebd;
	private GameObject m_pole;
	private GameObject m_text;
	private GameObject m_wire;
	private GameObject m_number;
	private GameObject m_bd;
	/// <summary>
	/// Picker rows of 45 cubes named CC0..CC44 and 45 wires named WW0..WW44. The number after the
	/// prefix is the list index, and picking index k selects the first k+1 items.
	/// </summary>
	private List<GameObject> m_listTopicCube = new List<GameObject> ();
	private List<GameObject> m_listTopicWire = new List<GameObject> ();
	/// <summary>
	/// Answer objects: m_listCubeB holds one cube per grid cell and m_listWire one segment per unit
	/// edge of the perimeter. Their counts are what the picks are compared against.
	/// </summary>
	private List<GameObject> m_listCubeB = new List<GameObject> ();
	private List<GameObject> m_listText = new List<GameObject> ();
	private List<GameObject> m_listWire = new List<GameObject> ();
	private List<GameObject> m_listPole = new List<GameObject> ();
	private float m_wirew;
	private float m_cubeW;
	private float m_cubeH;
	/// <summary>
	/// Number of committed picks in the current test; levels 3 and 4 start checking only when it
	/// reaches 2.
	/// </summary>
	private int m_click;
	/// <summary>
	/// Counts the player committed for cubes and wires, taken from the picked item's index plus
	/// one.
	/// </summary>
	private int m_cubeDown;
	private int m_wireDown;
	private GameObject m_obj;
	/// <summary>
	/// Last previewed or clicked picker item; the tablet confirm button commits this one.
	/// </summary>
	private GameObject m_obj2;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Tests per run. It is also the number of size pairs InitGameVariables draws and the divisor
	/// for progress.
	/// </summary>
	private int m_maxTest=7;
	/// <summary>
	/// While true, MouseActions ignores all input. It is set when a check animation starts and only
	/// NewTest clears it.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Precomputed width and height factors, one pair per test, indexed by m_currentTest.
	/// </summary>
	private List<int> m_listcubecountX=new List<int> ();
	private List<int> m_listcubecountY=new List<int> ();
	private int m_currentLevel;
	private GameObject m_bjPrefabs;
	private GameObject m_cubePrefabs;
	private GameObject m_bluebdPrefabs;
	private GameObject m_polePrefabs;
	private GameObject m_textPrefabs;
	private GameObject m_wirePrefabs;
	private GameObject m_numberPrefabs;
	private GameObject m_bdPrefabs;
	private int m_cubeCountX;
	/// <summary>
	/// Last drawn values, kept across InitCubeCount calls so consecutive draws differ. They start
	/// at 0, so the first draw is unrestricted.
	/// </summary>
	private int m_previousCubeCountX;
	private int m_cubeCountY;
	private int m_previousCubeCountY;
	private int m_cubeCount;

	// Use this for initialization
	void Start ()
	{
		// Order matters: prefabs must be loaded before InitAllfont edits the text prefab, and the
		// size lists must be filled before BuildSectionUI reads the entry at m_currentTest.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		InitAllfont ();
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Fetches the eight prefabs by name from the base class's asset bundle; BuildSectionUI
	/// instantiates each of them.
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject> ("BG_section3_bj");
		m_cubePrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_cube");
		m_bluebdPrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_bluebd");
		m_polePrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_pole");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_text");
		m_wirePrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_wire");
		m_numberPrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_number");
		m_bdPrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_bd");
		
	}
	
	/// <summary>
	/// Reads the level from GameController, then fills m_listcubecountX and m_listcubecountY with
	/// m_maxTest pairs, one per test.
	/// </summary>
	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		for(int i=0;i<m_maxTest;i++)
		{
			InitCubeCount();
		}

	}
	/// <summary>
	/// Draws one pair, with m_cubeCountX in 1..4 and m_cubeCountY in 1..7 (the upper bound of Random.Range for ints
	/// is exclusive). Each value differs from the value drawn just before it.
	/// </summary>
	private void InitCubeCount()
	{
		// Redraws while the product is above 20 and not a multiple of 4. With X at most 4 and Y at
		// most 7, the only such product is 21 (3 by 7), so products up to 20 plus 24 and 28 are
		// kept. The previous values change inside the loop, so a retry must also differ from the
		// rejected draw.
		do {
			do {
				m_cubeCountX = Random.Range (1, 5);
			} while(m_cubeCountX == m_previousCubeCountX);
			m_previousCubeCountX = m_cubeCountX;
			
			do {
				m_cubeCountY = Random.Range (1, 8);
			} while(m_cubeCountY == m_previousCubeCountY);
			m_previousCubeCountY =m_cubeCountY;
			
			m_cubeCount = m_cubeCountX*m_cubeCountY;
			
		} while(m_cubeCount>20&&m_cubeCount%4!=0);
		m_listcubecountX.Add (m_cubeCountX);
		m_listcubecountY.Add (m_cubeCountY);
	}
	/// <summary>
	/// Creates one hidden cube per cell of the x*y product and lays them out on the board m_bluebd,
	/// whose localScale becomes columns by rows in cube units. Only the product matters. Below 20
	/// cells the row count is the largest of 1, 2 or 3 that divides it, otherwise it is 4; each
	/// later matching branch overwrites the earlier layout. Example: x=2, y=3 gives 6 cells, so the
	/// 1-row and 2-row layouts are replaced by 2 columns of 3 rows.
	/// </summary>
	private void InitCube(int x,int y)
	{
		int c =x*y;
		for(int i=0;i<x*y;i++)
		{
			GameObject cubeB=Instantiate(m_cube);
			cubeB.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
			cubeB.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
			cubeB.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
			m_listCubeB.Add(cubeB);
		}
		if(c<20)
		{
			// c%1 is always 0, so the single-row layout is always applied first. It is kept only
			// when c is odd and not a multiple of 3, such as 5 or 7.
			if(c%1==0)
			{
				// Cells are placed right and down from the board position, as from a top-left
				// corner; each extra row raises it by 0.5.
				m_bluebd.transform.position=new Vector2(-4.58f,3.19f);
				m_bluebd.transform.localScale=new Vector2(c,1);
				
				for(int i=0;i<c;i++)
				{
					m_listCubeB[i].transform.position=new Vector2 (m_bluebd.transform.position.x+m_cubeW/2+m_cubeW*(i/1),m_bluebd.transform.position.y-m_cubeH/2-m_cubeH*(i%1));
				}
				
				// InitWire destroys any earlier segments first, so only the call for the final
				// layout leaves wires behind.
				InitWire(1,c);
			}
			if(c%2==0)
			{
				m_bluebd.transform.position=new Vector2(-4.58f,3.69f);
				m_bluebd.transform.localScale=new Vector2(c/2,2);
				
				for(int i=0;i<c;i++)
				{
					// Cells fill column by column: i/rows is the column and i%rows the row. With 2
					// rows, cell 5 lands in column 2, row 1.
					m_listCubeB[i].transform.position=new Vector2 (m_bluebd.transform.position.x+m_cubeW/2+m_cubeW*(i/2),m_bluebd.transform.position.y-m_cubeH/2-m_cubeH*(i%2));
				}
				
				InitWire(2,c/2);
			}
			
			if(c%3==0)
			{
				m_bluebd.transform.position=new Vector2(-4.58f,4.19f);
				m_bluebd.transform.localScale=new Vector2(c/3,3);
				
				for(int i=0;i<c;i++)
				{
					m_listCubeB[i].transform.position=new Vector2 (m_bluebd.transform.position.x+m_cubeW/2+m_cubeW*(i/3),m_bluebd.transform.position.y-m_cubeH/2-m_cubeH*(i%3));
				}
				
				InitWire(3,c/3);
			}
		}
		else 
		{
			// The products of 20 or more that InitCubeCount can give (20, 24, 28) all divide by 4,
			// so this branch always gets whole columns.
			m_bluebd.transform.position=new Vector2(-4.58f,4.69f);
			m_bluebd.transform.localScale=new Vector2(c/4,4);
			
			for(int i=0;i<c;i++)
			{
				m_listCubeB[i].transform.position=new Vector2 (m_bluebd.transform.position.x+m_cubeW/2+m_cubeW*(i/4),m_bluebd.transform.position.y-m_cubeH/2-m_cubeH*(i%4));
			}
			
			InitWire(4,c/4);
		}
	}
	
	/// <summary>
	/// Creates 2*(a+b) segments, one per unit edge of an a-row by b-column board; 2 rows by 3
	/// columns gives 10. It repeats InitCube's row choice on a*b, so the last WirePosition call
	/// uses the same row count the board got, which is also the value passed as a.
	/// </summary>
	private void InitWire(int a,int b)
	{
		DesstroyList (m_listWire);
		int c = a*b;
		for(int i=0;i<(a+b)*2;i++)
		{
			GameObject wire=Instantiate(m_wire);
			wire.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
			wire.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
			
			m_listWire.Add(wire);
		}
		
		if(c<20)
		{
			if(c%1==0)
			{
				WirePosition(1);
			}
			
			if(c%2==0)
			{
				WirePosition(2);
			}
			
			if(c%3==0)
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
	/// Places segments around the board in order. The first a go down the left side from the top,
	/// then the bottom runs left to right. After the halfway index, a segments go up the right
	/// side, and the rest run right to left along the top. Each is offset 0.3 outward and rotated
	/// to follow the path. For 2 rows and 3 columns: 0-1 left, 2-4 bottom, 5-6 right, 7-9 top.
	/// </summary>
	private void WirePosition(int a)
	{
		for(int i=0;i<m_listWire.Count;i++)
		{
			if(i<m_listWire.Count/2)
			{
				if(i<a)
				{ 
					m_listWire[i].transform.position=new Vector2(m_bluebd.transform.position.x-0.3f,m_bluebd.transform.position.y-m_cubeH*i);
					m_listWire[i].transform.rotation=Quaternion.Euler(0, 0, -90);
				}
				else 
				{
					m_listWire[i].transform.position=new Vector2(m_bluebd.transform.position.x+(i-a)*m_cubeW,m_bluebd.transform.position.y-m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y-0.3f);
					m_listWire[i].transform.rotation=Quaternion.Euler(0, 0, 0);
				}
			}
			else if(i<a+m_listWire.Count/2)
			{
				
				m_listWire[i].transform.position=new Vector2(m_bluebd.transform.position.x+m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x+0.3f,m_bluebd.transform.position.y-m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y+m_cubeH*(i-m_listWire.Count/2));
				m_listWire[i].transform.rotation=Quaternion.Euler(0, 0, 90);
			}
			else 
			{
				m_listWire[i].transform.position=new Vector2(m_bluebd.transform.position.x+m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x-(i-m_listWire.Count/2-a)*m_cubeW,m_bluebd.transform.position.y+0.3f);
				m_listWire[i].transform.rotation=Quaternion.Euler(0, 0, 180);
			}
			// Every segment starts at scale zero, so the outline stays invisible until MoveWire
			// scales it to 1.
			m_listWire[i].transform.localScale=new Vector2(0,0);
		}
	}
	
	/// <summary>
	/// Builds the cube picker: 45 clickable cubes in three rows of 15. Rows are spaced by the cube
	/// height plus 0.2, and each cube shows only its third child sprite as the idle look. The CC
	/// prefix and index in the name drive all later input handling.
	/// </summary>
	private void InitTopicCube(Vector2 vec)
	{
		for(int i=0;i<45;i++)
		{
			GameObject cubeB=Instantiate(m_cube);
			cubeB.GetComponent<BoxCollider2D>().enabled=true;
			cubeB.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
			cubeB.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
			cubeB.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=true;
			cubeB.name="CC"+i+"";
			cubeB.transform.position=new Vector2(vec.x+m_cubeW*(i%15),vec.y-(0.2f+m_cubeH)*(i/15));
			m_listTopicCube.Add(cubeB);
		}
	}
	
	/// <summary>
	/// Builds the wire picker the same way: 45 clickable segments named WW0..WW44 in three rows of
	/// 15, spaced by exactly the cube height, with child 0 as the idle sprite.
	/// </summary>
	private void InitTopicWire(Vector2 vec)
	{
		for(int i=0;i<45;i++)
		{
			GameObject wire=Instantiate(m_wire);
			wire.GetComponent<BoxCollider2D>().enabled=true;
			
			wire.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
			wire.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
			wire.name="WW"+i+"";
			wire.transform.position=new Vector2(vec.x+m_cubeW*(i%15),vec.y-m_cubeH*(i/15));
			m_listTopicWire.Add(wire);
		}
	}
	
	/// <summary>
	/// Builds a dimension pole: child 1 is stretched horizontally by the factor, and child 2 is
	/// shifted right by child 1's new world width so it sits at the stretched end. BuildSectionUI
	/// passes the board's column and row counts.
	/// </summary>
	private void InitPole(float localscalex)
	{
		GameObject pole=Instantiate(m_pole);
		pole.transform.GetChild(1).transform.localScale=new Vector2(localscalex,1);
		pole.transform.GetChild(2).transform.position=new Vector2(pole.transform.GetChild(2).transform.position.x+pole.transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.x,pole.transform.GetChild(2).transform.position.y);
		m_listPole.Add (pole);
	}
	
	/// <summary>
	/// Steps depend on their order. m_cubeW and m_cubeH must be set before InitCube lays out cells,
	/// InitPole reads the board scale InitCube set, and Inittext parents its labels to both poles.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		p_beaconMiddle.transform.localScale=new Vector2(0.1f,12);
		p_player.transform.position = new Vector2 (-9, -4.3f);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 20;
		m_bj=Instantiate(m_bjPrefabs,new Vector2(100,100),Quaternion.identity);
		// The scene background takes the sprite of the instantiated background prefab; that
		// instance itself stays at (100,100).
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_bj.GetComponent<SpriteRenderer> ().sprite;
		m_cube=Instantiate(m_cubePrefabs,new Vector2(100,100),Quaternion.identity);
		m_bluebd=Instantiate(m_bluebdPrefabs,new Vector2(100,100),Quaternion.identity);
		m_pole=Instantiate(m_polePrefabs,new Vector2(100,100),Quaternion.identity);
		m_text=Instantiate(m_textPrefabs,new Vector2(100,100),Quaternion.identity);
		m_wire=Instantiate(m_wirePrefabs,new Vector2(100,100),Quaternion.identity);
		m_number=Instantiate(m_numberPrefabs,new Vector2(100,100),Quaternion.identity);
		m_bd=Instantiate(m_bdPrefabs,new Vector2(0,0),Quaternion.identity);
		
		// One cell's size comes from child 0's sprite bounds; all grid, wire and picker spacing
		// uses these units.
		m_cubeW=m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
		m_cubeH=m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y;
		
		m_wirew=m_wire.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y/2;
		
		InitCube(m_listcubecountX[m_currentTest],m_listcubecountY[m_currentTest]);
		InitPole (m_bluebd.transform.localScale.x);
		InitPole (m_bluebd.transform.localScale.y);
		
		// Pole 0 lies horizontally 0.5 below the board. Pole 1 sits 0.5 to its right, rotated -90
		// so it runs downward along the right side.
		m_listPole[0].transform.position = new Vector2 (m_bluebd.transform.position.x, m_bluebd.transform.position.y-m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y-0.5f);
		m_listPole[1].transform.position=new Vector2(m_bluebd.transform.position.x+m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x+0.5f,m_bluebd.transform.position.y);
		m_listPole[1].transform.rotation=Quaternion.Euler(0, 0, -90);
		
		Inittext();
		
		// Levels 0 and 1 get only the cube picker with the area prompt, level 2 only the wire
		// picker with the perimeter prompt, and levels 3 and 4 both; other levels get no picker.
		// The area prompt is added before the perimeter prompt, which MoveCube and MoveWire rely
		// on when they hide m_listText entries counted from the end.
		switch (m_currentLevel) {
		case 0:
			InitTopicCube(new Vector2(-4.96f,-1.98f));
			InitWord("面积=",new Vector2(-6.82f,-2.63f));
			break;
		case 1:
			InitTopicCube(new Vector2(-4.96f,-1.98f));
			InitWord("面积=",new Vector2(-6.82f,-2.63f));
			break;
		case 2:
			InitTopicWire(new Vector2(-4.96f-m_cubeW/2,-2.38f));
			InitWord("周长=",new Vector2(-6.82f,-2.86f));
			break;
		case 3:
			InitTopicCube(new Vector2(-4.96f,-0.8f));
			InitTopicWire(new Vector2(-4.96f-m_cubeW/2,-3.6800003f));
			InitWord("面积=",new Vector2(-6.82f,-1.5f));
			InitWord("周长=",new Vector2(-6.82f,-4f));
			break;
		case 4:
			InitTopicCube(new Vector2(-4.96f,-0.8f));
			InitTopicWire(new Vector2(-4.96f-m_cubeW/2,-3.6800003f));
			InitWord("面积=",new Vector2(-6.82f,-1.5f));
			InitWord("周长=",new Vector2(-6.82f,-4f));
			break;
		default:break;
		}
	}
	
	/// <summary>
	/// Adds a prompt label; m_listText keeps the prompts in creation order.
	/// </summary>
	private void InitWord(string str,Vector2 vec)
	{
		GameObject fn=Instantiate(m_text);
		fn.GetComponent<TextMesh>().text=str;
		fn.transform.position=vec;
		
		m_listText.Add(fn);
	}
	
	/// <summary>
	/// Labels the board's width under its middle and its height beside its right side, using the
	/// board's scale values, which are the column and row counts. Each label is parented to its
	/// pole. When MouseDown parks the poles the labels go too, and destroying the poles in NewTest
	/// removes them.
	/// </summary>
	private void Inittext()
	{
		GameObject x=Instantiate(m_text);
		x.GetComponent<TextMesh>().text=""+m_bluebd.transform.localScale.x+"";
		x.transform.position=new Vector2(m_bluebd.transform.position.x+m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x/2,m_bluebd.transform.position.y-m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y-0.5f);
		x.transform.parent=m_listPole[0].transform;
		
		GameObject y=Instantiate(m_text);
		y.GetComponent<TextMesh>().text=""+m_bluebd.transform.localScale.y+"";
		y.transform.position=new Vector2(m_bluebd.transform.position.x+m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x+0.8f,m_bluebd.transform.position.y-m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y/2+0.3f);
		y.transform.parent=m_listPole[1].transform;
	}
	
	/// <summary>
	/// Rebuilds without touching m_currentTest, so the same size pair comes back.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	/// <summary>
	/// Two-step input for tablets. An enter event on a picker item only previews it and turns on
	/// the confirm button. A down event on the confirm button then commits the item held in m_obj2,
	/// using the same steps as the desktop down branch. Previewing first resets both pickers, so
	/// only one preview shows.
	/// </summary>
	private void iOSMouseActions (GameObject sender, string eventString)
	{
		
		if(sender!=p_iOSConfirmButton)
		{
			m_obj=sender;
		}
		string dn=sender.name.Substring(0,2);
		
		if(sender!=p_iOSConfirmButton)
		{
			if(dn=="CC")
			{
				if(eventString=="enter")
				{
					ChangeiOSConfirmButton(true);	
					MouseExitCC();
					MouseExitWW();
					m_obj=sender;
					MouseEnter(m_obj);
					m_obj2=m_obj;
				}
			}
			if(dn=="WW")
			{
				if(eventString=="enter")
				{
					ChangeiOSConfirmButton(true);	
					MouseExitWW();
					MouseExitCC();
					m_obj=sender;
					MouseEnter(m_obj);
					m_obj2=m_obj;
				}
			}
		}
		else if(sender==p_iOSConfirmButton)
		{
			// The prefix comes from the last previewed item, not the button, so m_obj2 must
			// already hold one.
			dn=m_obj2.name.Substring(0,2);
			if(dn=="CC")
			{
				
				if(eventString=="down")
				{
					ChangeiOSConfirmButton (false);
					m_click++;
					// Picking CC11 gives a = 12: the first 12 cubes show as selected and the rest
					// are hidden entirely.
					int a=int.Parse(m_obj2.name.Substring(2,m_obj2.name.Length-2))+1;
					m_cubeDown=a;
					m_number.transform.position=new Vector2(100,100);
					m_number.transform.GetChild(0).GetComponent<TextMesh>().text="";
					
					for(int i=0;i<m_listTopicCube.Count;i++)
					{
						m_listTopicCube[i].GetComponent<BoxCollider2D>().enabled=false;
					}
					for(int i=0;i<a;i++)
					{
						m_listTopicCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
						m_listTopicCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
						m_listTopicCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
					}
					for(int i=a;i<m_listTopicCube.Count;i++)
					{
						m_listTopicCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
						m_listTopicCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
						m_listTopicCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
					}
					if(m_currentLevel==0||m_currentLevel==1)
					{
						m_duringAnimation=true;
						MouseDown();
						StartCoroutine(MoveCube());
					}
					
				}
			}
			if(dn=="WW")
			{
				
				if(eventString=="down")
				{
					ChangeiOSConfirmButton (false);
					m_click++;
					int a=int.Parse(m_obj2.name.Substring(2,m_obj2.name.Length-2))+1;
					m_wireDown=a;
					m_number.transform.position=new Vector2(100,100);
					m_number.transform.GetChild(0).GetComponent<TextMesh>().text="";
					for(int i=0;i<m_listTopicWire.Count;i++)
					{
						m_listTopicWire[i].GetComponent<BoxCollider2D>().enabled=false;
					}
					
					for(int i=0;i<a;i++)
					{
						
						m_listTopicWire[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
						m_listTopicWire[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
					}
					for(int i=a;i<m_listTopicWire.Count;i++)
					{
						
						m_listTopicWire[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
						m_listTopicWire[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
					}
					if(m_currentLevel==2)
					{
						m_duringAnimation=true;
						MouseDown();
						StartCoroutine(MoveWire());
					}
					
				}
			}
			// Levels 3 and 4 check nothing until both a cube and a wire count are committed,
			// making m_click 2.
			if(m_currentLevel==4||m_currentLevel==3)
			{
				if(m_click==2)
				{
					m_duringAnimation=true;
					MouseDown();
					StartCoroutine(MoveCube());
				}
			}
			
			
		}
	}
	
	/// <summary>
	/// Filters events before handling picks. Nothing is handled during animation or while p_blocked
	/// is set, the redo button rebuilds the current test, and status-bar senders stop here. Tablets
	/// go to iOSMouseActions; elsewhere enter previews a count, exit clears the preview and down
	/// commits it.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		if(m_duringAnimation)return;
		
		base.MouseActions (sender, eventString);
		if (p_blocked)return;
		// Redo
		if (sender==p_redo)
			if (eventString=="down") {
				RedoCurrentTest();
				ChangeiOSConfirmButton(false);
			}
		if(sender.transform.parent==p_statusBar.transform)return;
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
		}
		else{
		// Every sender reaching this point needs a name of at least two characters, since
		// Substring(0,2) throws on shorter names.
		string dn=sender.name.Substring(0,2);
		
		if(dn=="CC")
		{
			if(eventString=="enter")
			{
				m_obj=sender;
				MouseEnter(m_obj);
				m_obj2=m_obj;
			}
			
			if(eventString=="down")
			{
				m_obj2=sender;
				m_click++;
				int a=int.Parse(m_obj2.name.Substring(2,m_obj2.name.Length-2))+1;
				m_cubeDown=a;
				m_number.transform.position=new Vector2(100,100);
				m_number.transform.GetChild(0).GetComponent<TextMesh>().text="";
				
				// Disabling the colliders locks the pick. The picker gets no more events, and
				// MouseExitCC skips cubes with disabled colliders, so the committed selection
				// stays shown.
				for(int i=0;i<m_listTopicCube.Count;i++)
				{
					m_listTopicCube[i].GetComponent<BoxCollider2D>().enabled=false;
				}
				for(int i=0;i<a;i++)
				{
					m_listTopicCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
					m_listTopicCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
					m_listTopicCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
				}
				for(int i=a;i<m_listTopicCube.Count;i++)
				{
					m_listTopicCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
					m_listTopicCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
					m_listTopicCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
				}
				// In levels 0 and 1 the cube pick is the whole answer, so the check starts at once
				// after MouseDown hides the board, number and poles.
				if(m_currentLevel==0||m_currentLevel==1)
				{
					m_duringAnimation=true;
					MouseDown();
					StartCoroutine(MoveCube());
				}
				
			}
			
			if(eventString=="exit")
			{
				MouseExitCC();
			}
		}
		
		if(dn=="WW")
		{
			if(eventString=="enter")
			{
				m_obj=sender;
				MouseEnter(m_obj);
				m_obj2=m_obj;
			}
			
			if(eventString=="down")
			{
				m_obj2=sender;
				m_click++;
				int a=int.Parse(m_obj2.name.Substring(2,m_obj2.name.Length-2))+1;
				m_wireDown=a;
				m_number.transform.position=new Vector2(100,100);
				m_number.transform.GetChild(0).GetComponent<TextMesh>().text="";
				
				// Mirrors the cube branch: the first a segments switch to child 1, the rest are
				// hidden, and only level 2 checks at once.
				for(int i=0;i<m_listTopicWire.Count;i++)
				{
					m_listTopicWire[i].GetComponent<BoxCollider2D>().enabled=false;
				}
				
				for(int i=0;i<a;i++)
				{
					
					m_listTopicWire[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
					m_listTopicWire[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				}
				for(int i=a;i<m_listTopicWire.Count;i++)
				{
					
					m_listTopicWire[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
					m_listTopicWire[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
				}
				if(m_currentLevel==2)
				{
					m_duringAnimation=true;
					MouseDown();
					StartCoroutine(MoveWire());
				}
				
			}
			if(eventString=="exit")
			{
				MouseExitWW();
			}
		}
		
		// This runs after every event, but m_click reaches 2 only once both pickers are committed,
		// and the animation lock then stops it firing again.
		if(m_currentLevel==3||m_currentLevel==4)
		{
			if(m_click==2)
			{
				m_duringAnimation=true;
				MouseDown();
				StartCoroutine(MoveCube());
			}
		}
		}
	}
	
	/// <summary>
	/// Previews a pick from the item's index: hovering CC4 or WW4 marks the first 5 items and shows
	/// 5 in m_number, 0.8 above the item and shifted half a cell for wires. It only switches items
	/// on; MouseExitCC and MouseExitWW clear the rest.
	/// </summary>
	private void MouseEnter(GameObject gameobj)
	{
		m_number.transform.GetChild(0).GetComponent<TextMesh>().fontSize=33;
		int a=int.Parse(gameobj.name.Substring(2,gameobj.name.Length-2))+1;
		if(gameobj.name.Substring (0, 2)=="CC")
		{
			for(int i=0;i<a;i++)
			{
				m_listTopicCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
				m_listTopicCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
				m_listTopicCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
			}
			m_number.transform.position=new Vector2(gameobj.transform.position.x,gameobj.transform.position.y+0.8f);
		}
		else if(gameobj.name.Substring (0, 2)=="WW")
		{
			for(int i=0;i<a;i++)
			{
				m_listTopicWire[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_listTopicWire[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
			}
			m_number.transform.position=new Vector2(gameobj.transform.position.x+m_cubeW/2,gameobj.transform.position.y+0.8f);
		}
		m_number.transform.GetChild(0).GetComponent<TextMesh>().text=""+a+"";
	}
	
	/// <summary>
	/// Prepares for the check animation. The board sprite and number are hidden, each answer cube
	/// shows its child 1 sprite, and the poles move to the parking spot with their labels.
	/// </summary>
	private void MouseDown()
	{
		m_bluebd.GetComponent<SpriteRenderer>().enabled=false;
		m_number.transform.position=new Vector2(100,100);
		m_number.transform.GetChild(0).GetComponent<TextMesh>().text="";
		for(int i=0;i<m_listCubeB.Count;i++)
		{
			m_listCubeB[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
		}
		for(int i=0;i<m_listPole.Count;i++)
		{
			m_listPole[i].transform.position=new Vector2(100,100);
		}
	}
	
	/// <summary>
	/// Restores the idle look only on cubes whose collider is still enabled, leaving a committed
	/// selection alone, then hides the number.
	/// </summary>
	private void MouseExitCC()
	{
		for(int i=0;i<m_listTopicCube.Count;i++)
		{
			if(m_listTopicCube[i].GetComponent<BoxCollider2D>().enabled==true)
			{
				m_listTopicCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				m_listTopicCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
				m_listTopicCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=true;
			}
		}
		m_number.transform.position=new Vector2(100,100);
		m_number.transform.GetChild(0).GetComponent<TextMesh>().text="";
	}
	/// <summary>
	/// Same for the wire picker, with child 0 as the idle sprite.
	/// </summary>
	private void MouseExitWW()
	{
		for(int i=0;i<m_listTopicWire.Count;i++)
		{
			if(m_listTopicWire[i].GetComponent<BoxCollider2D>().enabled==true)
			{
				m_listTopicWire[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=true;
				m_listTopicWire[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
			}
		}
		m_number.transform.position=new Vector2(100,100);
		m_number.transform.GetChild(0).GetComponent<TextMesh>().text="";
	}
	
	/// <summary>
	/// Checks the area pick. The first m_listCubeB.Count picker cubes fly onto the cells over 0.8
	/// s; those past m_cubeDown are fully hidden and fly unseen. After 0.9 s the counts are
	/// compared. Extra picked cubes fall or missing cells fall, each ending in Failing. On a match,
	/// levels 0 and 1 pass and levels 3 and 4 go on to MoveWire.
	/// </summary>
	private IEnumerator MoveCube()
	{
		for(int i=0;i<m_listCubeB.Count;i++)
		{
			iTween.MoveTo(m_listTopicCube[i].gameObject,iTween.Hash("x",m_listCubeB[i].transform.position.x,"y",m_listCubeB[i].transform.position.y,"time",0.8f,"easetype",iTween.EaseType.linear));
		}
		if(m_currentLevel==0||m_currentLevel==1)
		{
			// Levels 0 and 1 have one prompt, so the area prompt is last. Levels 3 and 4 add the
			// perimeter prompt after it, so the area prompt is second to last.
			m_listText[m_listText.Count-1].transform.position=new Vector2(100,100);
		}
		else if(m_currentLevel==3||m_currentLevel==4)
		{
			m_listText[m_listText.Count-2].transform.position=new Vector2(100,100);
		}
		yield return new WaitForSeconds(0.9f);
		
		// Too many picked: picker cubes from index m_listCubeB.Count up to m_cubeDown-1 were not
		// moved, and they now drop to y -5.36 with sortingOrder 10.
		if(m_cubeDown>m_listCubeB.Count)
		{
			for(int i=m_listCubeB.Count;i<m_cubeDown;i++)
			{
				m_listTopicCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder=10;
				iTween.MoveTo(m_listTopicCube[i].gameObject,iTween.Hash("y",-5.36f,"time",0.6f,"easetype",iTween.EaseType.linear));
			}
			
			yield return new WaitForSeconds(0.7f);
			// The marker goes to the left edge of the first extra cube, which only moved down,
			// when it and the last picked cube share a picker row of 15. When the pick spills into
			// a later row it goes to x -5.38. If no branch matches, as with exactly 15 cells, it
			// stays put. Example: 6 cells and 9 picked drops cubes 6 to 8 and marks x = -4.96 +
			// 5.5 cube widths.
			if(m_listCubeB.Count<15&&m_cubeDown>15)
			{
				p_beaconMiddle.transform.position=new Vector2(-5.38f,0);
			}
			else if(m_listCubeB.Count<15&&m_cubeDown<=15)
			{
				p_beaconMiddle.transform.position=new Vector2(m_listTopicCube[m_listCubeB.Count].transform.position.x-m_cubeW/2,0);
			}
			else if(m_listCubeB.Count>15&&m_listCubeB.Count<30&&m_cubeDown<=30)
			{
				p_beaconMiddle.transform.position=new Vector2(m_listTopicCube[m_listCubeB.Count].transform.position.x-m_cubeW/2,0);
			}
			else if(m_listCubeB.Count>30&&m_listCubeB.Count<45)
			{
				p_beaconMiddle.transform.position=new Vector2(m_listTopicCube[m_listCubeB.Count].transform.position.x-m_cubeW/2,0);
			}
			else if(m_listCubeB.Count>15&&m_listCubeB.Count <=30&&m_cubeDown>30)
			{
				p_beaconMiddle.transform.position=new Vector2(-5.38f,0);
			}
			Failing();
		}
		else if(m_cubeDown<m_listCubeB.Count)
		{
			for(int i=m_cubeDown;i<m_listCubeB.Count;i++)
			{
				m_listCubeB[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder=10;
				iTween.MoveTo(m_listCubeB[i].gameObject,iTween.Hash("y",-5.36f,"time",1f,"easetype",iTween.EaseType.linear));
			}
			yield return new WaitForSeconds(1.1f);
			p_beaconMiddle.transform.position=new Vector2(m_listCubeB[m_cubeDown].transform.position.x-m_cubeW/2,0);
			Failing();
		}
		else if(m_cubeDown==m_listCubeB.Count)
		{
			// On a match, levels 3 and 4 check the perimeter next, so passing there needs both
			// counts right.
			if(m_currentLevel==0||m_currentLevel==1)
			{
				PassTrouble();
			}
			if(m_currentLevel==3||m_currentLevel==4)
			{
				yield return new WaitForSeconds(0.2f);
				StartCoroutine(MoveWire());
			}
		}
		
		
		
	}
	/// <summary>
	/// Checks the perimeter pick. The outline grows from scale 0 to 1, then the first
	/// m_listWire.Count picker wires move and rotate onto it over 0.8 s, and the perimeter prompt
	/// (always last in m_listText) is hidden. After 0.9 s the counts are compared as in MoveCube.
	/// The largest outline is 22 segments, for 28 cells in 4 rows of 7, so the 45 picker wires
	/// cover it.
	/// </summary>
	private IEnumerator MoveWire()
	{
		yield return new WaitForSeconds(0.1f);
		for(int i=0;i<m_listWire.Count;i++)
		{
			iTween.ScaleTo(m_listWire[i].gameObject,iTween.Hash("x",1f,"y",1,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
		}
		
		yield return new WaitForSeconds(0.6f);
		
		for(int i=0;i<m_listWire.Count;i++)
		{
			iTween.MoveTo(m_listTopicWire[i].gameObject,iTween.Hash("x",m_listWire[i].transform.position.x,"y",m_listWire[i].transform.position.y,"time",0.8f,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(m_listTopicWire[i].gameObject,iTween.Hash("x",m_listWire[i].transform.eulerAngles.x,"y",m_listWire[i].transform.eulerAngles.y,"z",m_listWire[i].transform.eulerAngles.z,"time",0.8f,"easetype",iTween.EaseType.linear));
		}
		if(m_currentLevel==2)
		{
			m_listText[m_listText.Count-1].transform.position=new Vector2(100,100);
		}
		else if(m_currentLevel==3||m_currentLevel==4)
		{
			m_listText[m_listText.Count-1].transform.position=new Vector2(100,100);
		}
		yield return new WaitForSeconds(0.9f);
		
		// Too many picked: the extra picker wires drop to y -5.5 with sortingOrder 8.
		if(m_wireDown>m_listWire.Count)
		{
			for(int i=m_listWire.Count;i<m_wireDown;i++)
			{
				m_listTopicWire[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder=8;
				iTween.MoveTo(m_listTopicWire[i].gameObject,iTween.Hash("y",-5.5f,"time",0.8f,"easetype",iTween.EaseType.linear));
			}
			yield return new WaitForSeconds(0.9f);
			if(m_listWire.Count<15&&m_wireDown>15)
			{
				p_beaconMiddle.transform.position=new Vector2(-5.38f,0);
			}
			else if(m_listWire.Count<15&&m_wireDown<=15)
			{
				// The marker uses the first extra picker wire's x without the half-cell shift used
				// for cubes.
				p_beaconMiddle.transform.position=new Vector2(m_listTopicWire[m_listWire.Count].transform.position.x,0);
			}
			else if(m_listWire.Count>15&&m_listWire.Count<30&&m_wireDown<=30)
			{
				p_beaconMiddle.transform.position=new Vector2(m_listTopicWire[m_listWire.Count].transform.position.x,0);
			}
			else if(m_listWire.Count>30&&m_listWire.Count<45)
			{
				p_beaconMiddle.transform.position=new Vector2(m_listTopicWire[m_listWire.Count].transform.position.x,0);
			}
			else if(m_listWire.Count>15&&m_listWire.Count <=30&&m_wireDown>30)
			{
				p_beaconMiddle.transform.position=new Vector2(-5.38f,0);
			}
			Failing();
		}
		else if(m_wireDown<m_listWire.Count)
		{
			// Too few picked: outline segments from index m_wireDown drop, and the marker goes to
			// the fixed x -4.67.
			for(int i=m_wireDown;i<m_listWire.Count;i++)
			{
				m_listWire[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder=8;
				iTween.MoveTo(m_listWire[i].gameObject,iTween.Hash("y",-5.5f,"time",1f,"easetype",iTween.EaseType.linear));
			}
			
			yield return new WaitForSeconds(1.1f);
			p_beaconMiddle.transform.position=new Vector2(-4.67f,0);
			Failing();
		}
		else if(m_wireDown==m_listWire.Count)
		{
			if(m_currentLevel==2)
			{
				yield return new WaitForSeconds(0.1f);
				PassTrouble();
			}
			else if(m_currentLevel==3||m_currentLevel==4)
			{
				// In levels 3 and 4, MoveWire starts only after MoveCube found the cube count
				// correct, so this test holds.
				if(m_cubeDown==m_listCubeB.Count)
				{
					yield return new WaitForSeconds(0.1f);
					PassTrouble();
				}
			}
		}
	}
	
	/// <summary>
	/// Keeps input locked and hands a passing result to Finish.
	/// </summary>
	private void PassTrouble()
	{
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;				
		Finish ();
	}
	
	private void Failing()
	{
		// Keeps input locked and hands a failing result to Finish.
		m_duringAnimation=true;
		m_currentTestIsCorrect=false;
		Finish();
	}
	private void InitAllfont()
	{
		// Edits the text prefab itself, so every label later cloned from it, including after
		// rebuilds, gets the Chinese font and its material.
		m_textPrefabs.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	
	/// <summary>
	/// Destroys every object this class created, including the templates, and resets the sizes,
	/// pick counters and animation lock. It then rebuilds through BuildSectionUI for the current
	/// m_currentTest. Finish advances that index only on success, so after a failure or redo the
	/// same size pair returns.
	/// </summary>
	protected override void NewTest()
	{
		DesstroyList (m_listTopicCube);
		DesstroyList (m_listTopicWire);
		DesstroyList (m_listCubeB);
		DesstroyList (m_listText);
		DesstroyList (m_listWire);
		DesstroyList (m_listPole);
		Destroy (m_bj);
		Destroy (m_cube);
		Destroy (m_bluebd);
		Destroy (m_pole);
		Destroy (m_text);
		Destroy (m_wire);
		Destroy (m_number);
		Destroy (m_bd);
		m_wirew = 0;
		m_cubeW=0;
		m_cubeH=0;
		m_click=0;
		m_cubeDown=0;
		m_wireDown=0;
		m_duringAnimation=false;
		BuildSectionUI ();
		
		ChangeiOSConfirmButton(false);
	}
	
	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame, but the list is cleared at once so the
	/// next build indexes from 0.
	/// </summary>
	private void DesstroyList(List<GameObject>list)
	{
		for(int i=0;i<list.Count;i++)
		{
			Destroy(list[i]);
		}
		list.Clear();
	}
	
	/// <summary>
	/// Forwards to the base class; Finish calls this on a wrong answer.
	/// </summary>
	private void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure ();
	}
	private void StartAnimation()
	{

	}
	
	private void Finish()
	{
		// On success the index advances and progress is its share of m_maxTest, for example 3/7 ≈
		// 0.43 after the third pass. On failure the index stays the same.
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float percentage = m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess (percentage);
		} else {
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}
	
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
}
