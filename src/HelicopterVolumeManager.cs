/*
 * Runs one volume-counting exercise made of seven tests, each built from four random numbers:
 * stack count, columns, rows and layers. BuildSectionUI lays out ten numbered buttons, twelve
 * reference stacks of cubes on the right, a box sized to the test, and grey target stacks inside
 * it, then slides everything in. Picking a button keeps that many buttons, and a chain of iTween
 * oncomplete callbacks (MoveButtonToRectX, MoveButtonToRectY, MoveButtonToRectDX,
 * MoveButtonToRectDY, RemoveButton, MoveButton) uses one button per pass to carry a reference
 * stack into the next target slot. When the buttons run out or the test is marked incorrect, the
 * result is reported, wrong stacks flash red, and Finish hands control back to the base class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Vectrosity;

public class HelicopterVolumeManager : SectionManager
{
	/// <summary>
	/// Number of tests per session; used both to size m_Num and as the denominator of the star
	/// score.
	/// </summary>
	int m_maxTest = 7;
	GameObject m_parent;
	GameObject m_hezi;
	GameObject m_text;
	GameObject m_inputText;

	GameObject m_digitButton;

	/// <summary>
	/// Index into m_Num of the test being shown; only advanced on a successful answer.
	/// </summary>
	int m_currentTest;
	/// <summary>
	/// Stays true while the carried stacks still match target slots; cleared on overflow, on too
	/// few buttons, or after a redo, which sends MoveButtonToRectX into its failure branch.
	/// </summary>
	bool m_currentTestIsCorrect;
	
	/// <summary>
	/// Gates MouseActions so clicks are ignored while the scene slides in or the answer animation
	/// runs.
	/// </summary>
	bool m_duringAnimation;
	
	int m_currentLevel;

	/// <summary>
	/// Buttons still in play; after a choice these are the kept "enter" children, consumed from the
	/// last one backwards.
	/// </summary>
	List<GameObject> m_button = new List<GameObject>();
	/// <summary>
	/// Root cubes of the reference stacks, whose other cubes are parented under them; index 0 is
	/// always the next stack to be carried.
	/// </summary>
	List<GameObject> m_rectR = new List<GameObject>();
	/// <summary>
	/// Root cubes of the grey target stacks inside the box, one per unit of m_Num[t][0].
	/// </summary>
	List<GameObject> m_rectD = new List<GameObject>();
	/// <summary>
	/// Cubes that Error flashes red; each entry must have "R" and "U" sprite children.
	/// </summary>
	List<GameObject> m_error = new List<GameObject>();
	List<GameObject> m_moveRect = new List<GameObject>();

	/// <summary>
	/// Per test: [0] number of target stacks, [1] columns, [2] rows, [3] layers of one stack, as
	/// used by the layout code below.
	/// </summary>
	int[][] m_Num;
	float m_rectSizeX;
	float m_rectSizeY;
	/// <summary>
	/// Number of stacks already dropped into target slots in this test; also the index of the next
	/// target.
	/// </summary>
	int m_loop;
	/// <summary>
	/// On tablets, the button previewed by a tap and waiting for the confirm button.
	/// </summary>
	GameObject m_clickObj;
	float m_scale = 1;

	bool m_isDrawLine;
	bool m_isDrawLine1;

	// Use this for initialization
	void Start ()
	{
		// LoadAssetBundle must run before InitGameVariables, which reads the rect prefab bounds
		// and background prefabs it loads; BuildSectionUI needs m_Num from InitGameVariables.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update ()
	{
		// Lines are rebuilt every frame while a flag is set, so they follow objects being tweened;
		// nothing is redrawn while blocked.
		if (!p_blocked)
		{
			if (m_isDrawLine)
			{
				drawBundleLines (m_moveRect, m_text);
			}
			if (m_isDrawLine1)
			{
				drawBundleLines (m_button, m_inputText);
			}
		}
	}

	GameObject m_BKPrefab;
	GameObject m_BK1Prefab;
	GameObject m_rectPrefab;
	GameObject m_buttonPrefab;
	GameObject m_heziPrefab;
	GameObject m_textPrefab;
	GameObject m_digitButtonsPrefab;

	List<VectorLine> ListLines = new List<VectorLine> ();
	Vector2[] linePoints = new Vector2[] {	Vector2.zero, Vector2.zero};

	protected override void LoadAssetBundle()
	{
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
		
		m_BKPrefab = p_assetBundle.LoadAsset ("Section3_BG")as GameObject;
		m_BK1Prefab = p_assetBundle.LoadAsset ("Section3_BG_1")as GameObject;
		m_rectPrefab = p_assetBundle.LoadAsset ("Section3_rect") as GameObject;
		m_buttonPrefab = p_assetBundle.LoadAsset ("Section3_button") as GameObject;
		m_heziPrefab = p_assetBundle.LoadAsset ("Section3_hezi") as GameObject;
		m_textPrefab = p_assetBundle.LoadAsset ("Section3_Text") as GameObject;

		// The shared Chinese font and its material are put on the prefabs, so every instance made
		// later inherits them.
		m_textPrefab.transform.GetComponent<TextMesh>().font = chineseFont;
		m_textPrefab.transform.GetComponent<MeshRenderer>().material = chineseFont.material;
		
		m_digitButtonsPrefab = p_assetBundle.LoadAsset ("Section3_digitButton") as GameObject;
		m_digitButtonsPrefab.transform.Find("inputRect").Find("text").GetComponent<TextMesh>().font = chineseFont;
		m_digitButtonsPrefab.transform.Find("inputRect").Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;

		// The digit button prefab has children named "0" to "10", eleven in all, each with its own
		// text.
		for (int i = 0; i < 11; i++)
		{
			m_digitButtonsPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = chineseFont;
			m_digitButtonsPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;
		}
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
	
		m_duringAnimation = false;
	
		// Unity's integer Random.Range excludes its upper bound, so Range(1,10) gives 1 to 9,
		// Range(1,2) always 1, Range(2,3) always 2.
		m_Num = new int[m_maxTest][];
		for (int i = 0; i<m_maxTest; i++)
		{
			m_Num[i] = new int[4];
			
			if (m_currentLevel == 5)
			{
				m_Num[i][0] = Random.Range(1,10);
				m_Num[i][1] = Random.Range(2,5);
				m_Num[i][2] = Random.Range(1,5);
				m_Num[i][3] = Random.Range(1,5);
			}
			else if (m_currentLevel == 4)
			{
				m_Num[i][0] = Random.Range(1,10);
				m_Num[i][1] = Random.Range(2,5);
				if (Random.Range(0,10) < 5)
				{
					m_Num[i][2] = Random.Range(1,5);
					m_Num[i][3] = Random.Range(1,2);
				}
				else
				{
					m_Num[i][2] = Random.Range(1,2);
					m_Num[i][3] = Random.Range(1,5);
				}
			}
			else if (m_currentLevel == 3)
			{
				m_Num[i][0] = Random.Range(1,10);
				// The second test draws a new number, so in level 3 the three cases come out about
				// 1/3, 4/9 and 2/9 of the time; the final else branch works the same way.
				if (Random.Range(0,15) < 5)
				{
					m_Num[i][1] = Random.Range(2,5);
					m_Num[i][2] = Random.Range(1,2);
					m_Num[i][3] = Random.Range(1,2);
				}
				else if (Random.Range(0,15) < 10)
				{
					m_Num[i][1] = Random.Range(1,2);
					m_Num[i][2] = Random.Range(2,5);
					m_Num[i][3] = Random.Range(1,2);
				}
				else
				{
					m_Num[i][1] = Random.Range(1,2);
					m_Num[i][2] = Random.Range(1,2);
					m_Num[i][3] = Random.Range(2,5);
				}
			}
			else if (m_currentLevel == 2)
			{
				m_Num[i][0] = Random.Range(1,10);
				m_Num[i][1] = Random.Range(1,3);
				m_Num[i][2] = Random.Range(1,3);
				m_Num[i][3] = Random.Range(1,3);
			}
			else if (m_currentLevel == 1)
			{
				m_Num[i][0] = Random.Range(1,10);
				m_Num[i][1] = Random.Range(1,3);
				
				if (Random.Range(0,10) < 5)
				{
					m_Num[i][2] = Random.Range(1,3);
					m_Num[i][3] = Random.Range(1,2);
				}
				else
				{
					m_Num[i][2] = Random.Range(1,2);
					m_Num[i][3] = Random.Range(1,3);
				}
			}
			else
			{
				m_Num[i][0] = Random.Range(1,10);
				if (Random.Range(0,15) < 5)
				{
					m_Num[i][1] = Random.Range(2,3);
					m_Num[i][2] = Random.Range(1,2);
					m_Num[i][3] = Random.Range(1,2);
				}
				else if (Random.Range(0,15) < 10)
				{
					m_Num[i][1] = Random.Range(1,2);
					m_Num[i][2] = Random.Range(2,3);
					m_Num[i][3] = Random.Range(1,2);
				}
				else
				{
					m_Num[i][1] = Random.Range(1,2);
					m_Num[i][2] = Random.Range(1,2);
					m_Num[i][3] = Random.Range(2,3);
				}
			}
			
			// Rejects tests whose total row width is over 20 cubes and redraws the same index; for
			// example [0]=9 and [1]=3 gives 27, so i is stepped back and the test is regenerated.
			if (m_Num[i][0]*m_Num[i][1] > 20)
			{
				i--;
			}
		}
		
		// One cube's world size is the grid unit for every stack position and box dimension below.
		m_rectSizeX = m_rectPrefab.GetComponent<Renderer>().bounds.size.x;
		m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;
		
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
		// The top background strip is not parented under m_parent, so NewTest does not destroy it.
		GameObject now = Instantiate(m_BK1Prefab);
		now.transform.position = new Vector3(0, 5.6f, 0);
	}

	protected override void BuildSectionUI()
	{
		//Build Game Objects here
		m_parent = new GameObject("Parent");
		
		m_duringAnimation = true;
		
		m_loop = 0;
		
		m_isDrawLine = false;
		m_isDrawLine1 = false;
		
		// Ten buttons spaced 14/9 apart span x from -7 to 7; each is named "1" to "10" because
		// MouseEnetr and MouseDown parse the name as the chosen count.
		for (int i = 0; i<10; i++)
		{
			m_button.Add(Instantiate(m_buttonPrefab));
			m_button[i].name = (i+1).ToString();
			m_button[i].transform.position = new Vector3(-7 + i*14f/9f,5.05f,0);
			m_button[i].transform.SetParent(m_parent.transform);
			m_button[i].AddComponent<OnMouseAction>();
		}
		
		GameObject now;
		GameObject temp;
		for (int j = 0; j < 12; j++)
		{
			// Cube i sits at column i%[1], row (i/[1])%[2] and layer i/([1]*[2]); with [1]=2,
			// [2]=3, cube 7 is column 1, row 0, layer 1.
			for (int i = 0; i<m_Num[m_currentTest][1]*m_Num[m_currentTest][2]*m_Num[m_currentTest][3]; i++)
			{
			
				now = Instantiate(m_rectPrefab);
				// Each deeper layer shifts 0.25 right and 0.15 up to fake depth.
				float addit = i/(m_Num[m_currentTest][1]*m_Num[m_currentTest][2])*0.25f;
				float posX = 3.5f + j*3f + i%m_Num[m_currentTest][1]*m_rectSizeX + addit;
				addit = i/m_Num[m_currentTest][1]/m_Num[m_currentTest][2]*0.15f;
				float posY = -0.35f + (i/m_Num[m_currentTest][1])%m_Num[m_currentTest][2]*m_rectSizeY + addit;
				// Deeper layers get sorting order lowered by 3 per layer for the body and its U
				// and R faces, so nearer layers draw over them.
				if (i/m_Num[m_currentTest][1]/m_Num[m_currentTest][2] > 0)
				{
					temp=now.GetComponent<SpriteRenderer>().gameObject;
					temp.GetComponent<SpriteRenderer>().sortingOrder = temp.GetComponent<SpriteRenderer>().sortingOrder - i/m_Num[m_currentTest][1]/m_Num[m_currentTest][2]*3;
					temp=now.transform.Find("U").gameObject;
					temp.GetComponent<SpriteRenderer>().sortingOrder = temp.GetComponent<SpriteRenderer>().sortingOrder - i/m_Num[m_currentTest][1]/m_Num[m_currentTest][2]*3;
					temp=now.transform.Find("R").gameObject;
					temp.GetComponent<SpriteRenderer>().sortingOrder = temp.GetComponent<SpriteRenderer>().sortingOrder - i/m_Num[m_currentTest][1]/m_Num[m_currentTest][2]*3;
				}
				Vector3 vt = new Vector3(posX,posY,0);
				now.transform.position = vt;
			
				// The first cube is the stack root; later cubes are parented to it so moving the
				// root moves the whole stack.
				if (i==0)
				{
					m_rectR.Add(now);
					m_rectR[j].name = j.ToString();
					m_rectR[j].transform.SetParent(m_parent.transform);
				}
				if (i>0)
				{
					now.transform.SetParent(m_rectR[j].transform);
					now.name = i.ToString();
				}
			}
		}
		
		m_hezi = Instantiate(m_heziPrefab);
		m_hezi.transform.SetParent(m_parent.transform);
		m_hezi.transform.position = new Vector3(-5.4f, -4.1f);
		
		float scaleX = 1f;
		float scaleY = 1f;
		
		temp = m_hezi.transform.Find("down").gameObject;
		// Stretches the bottom middle piece so left piece plus middle spans the box floor of
		// [0]*[1] cubes, then puts the right piece at the middle's right edge.
		scaleX = (m_rectSizeX*m_Num[m_currentTest][0]*m_Num[m_currentTest][1] - temp.transform.Find("L").GetComponent<Renderer>().bounds.size.x)/temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
		temp.transform.Find("M").localScale = new Vector3(scaleX,1,1);
		temp.transform.Find("R").position = new Vector3(temp.transform.Find("M").position.x + temp.transform.Find("M").GetComponent<Renderer>().bounds.size.x,temp.transform.Find("R").transform.position.y,0);
		
		// The back panel is scaled to [0]*[1] cubes wide and [2] cubes high.
		scaleX = m_rectSizeX*m_Num[m_currentTest][1]*m_Num[m_currentTest][0] / m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
		scaleY = m_rectSizeY*m_Num[m_currentTest][2] / m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.y;
		m_hezi.transform.Find("M").localScale = new Vector3(scaleX,scaleY,1);

		// Shrinking the back panel moves its right edge left by the width difference from the
		// prefab, so the right wall is pulled in by the same amount plus a small 0.034 adjustment.
		float otherSize = (m_heziPrefab.transform.Find("M").GetComponent<Renderer>().bounds.size.x - m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x);
		m_hezi.transform.Find("R").transform.position = new Vector3(m_hezi.transform.Find("R").position.x - otherSize + 0.034f,m_hezi.transform.Find("R").position.y,0);
		// The side walls get [2] cubes of height minus the cap piece, and each cap is moved to sit
		// on top of its stretched middle.
		scaleY = (m_rectSizeY*m_Num[m_currentTest][2] - m_hezi.transform.Find("R").Find("U").GetComponent<Renderer>().bounds.size.y)/m_hezi.transform.Find("R").Find("M").GetComponent<Renderer>().bounds.size.y;
		m_hezi.transform.Find("L").Find("M").localScale = new Vector3(1,scaleY);
		m_hezi.transform.Find("L").Find("U").position =  new Vector3(m_hezi.transform.Find("L").Find("U").position.x,m_hezi.transform.Find("L").Find("M").position.y + m_hezi.transform.Find("L").Find("M").GetComponent<Renderer>().bounds.size.y);
		
		m_hezi.transform.Find("R").Find("M").localScale = new Vector3(1,scaleY);
		m_hezi.transform.Find("R").Find("U").position =  new Vector3(m_hezi.transform.Find("R").Find("U").position.x,m_hezi.transform.Find("R").Find("M").position.y + m_hezi.transform.Find("R").Find("M").GetComponent<Renderer>().bounds.size.y);
		
		GameObject clone = null;
		
		// Adds one box copy per extra layer, each offset 0.25, 0.15 per layer; every copy is
		// cloned from the previous one, so its right wall sorting order ends up lowered by its
		// layer number.
		for (int i = 1; i < m_Num[m_currentTest][3]; i++)
		{
			if (!clone)
			{
				clone = Instantiate(m_hezi);
			}
			else
			{
				clone = Instantiate(clone);
			}
			
			clone.transform.SetParent(m_hezi.transform);
			clone.transform.position = new Vector3(m_hezi.transform.position.x+i*0.25f,m_hezi.transform.position.y+i*0.15f);
			
			temp = clone.transform.Find("R").Find("U").Find("R").gameObject;
			temp.GetComponent<SpriteRenderer>().sortingOrder = temp.GetComponent<SpriteRenderer>().sortingOrder - 1;
			temp = clone.transform.Find("R").Find("U").gameObject;
			temp.GetComponent<SpriteRenderer>().sortingOrder = temp.GetComponent<SpriteRenderer>().sortingOrder - 1;
			temp = clone.transform.Find("R").Find("M").gameObject;
			temp.GetComponent<SpriteRenderer>().sortingOrder = temp.GetComponent<SpriteRenderer>().sortingOrder - 1;
			temp = clone.transform.Find("R").Find("D").gameObject;
			temp.GetComponent<SpriteRenderer>().sortingOrder = temp.GetComponent<SpriteRenderer>().sortingOrder - 1;
		}
		
		// Builds [0] grey translucent target stacks, using the same cube layout as the reference
		// stacks.
		for (int j = 0; j < m_Num[m_currentTest][0]; j++)
		{
			for (int i = 0; i<m_Num[m_currentTest][1]*m_Num[m_currentTest][2]*m_Num[m_currentTest][3]; i++)
			{
				now = Instantiate(m_rectPrefab);
				now.GetComponent<SpriteRenderer>().color = new Color(0.75f,0.75f,0.75f,0.75f);
				now.transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(0.75f,0.75f,0.75f,0.5f);
				now.transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(0.75f,0.75f,0.75f,0.5f);
				float posY = -4.15f + (i/m_Num[m_currentTest][1])%m_Num[m_currentTest][2]*m_rectSizeY + i/m_Num[m_currentTest][1]/m_Num[m_currentTest][2]*0.15f;
				// Target j starts j*[1] cubes right of the inner edge of the floor's left piece,
				// plus half a cube because positions are cube centres.
				float posX =  j*m_Num[m_currentTest][1]*m_rectSizeX + m_hezi.transform.Find("down").Find("L").position.x - m_hezi.transform.Find("down").Find("L").GetComponent<Renderer>().bounds.size.x + m_rectSizeX/2f+ i%m_Num[m_currentTest][1]*m_rectSizeX + i/(m_Num[m_currentTest][1]*m_Num[m_currentTest][2])*0.25f;

				if (i/m_Num[m_currentTest][1]/m_Num[m_currentTest][2] > 0)
				{
					temp=now.GetComponent<SpriteRenderer>().gameObject;
					temp.GetComponent<SpriteRenderer>().sortingOrder = temp.GetComponent<SpriteRenderer>().sortingOrder - i/m_Num[m_currentTest][1]/m_Num[m_currentTest][2]*3;
					temp=now.transform.Find("U").gameObject;
					temp.GetComponent<SpriteRenderer>().sortingOrder = temp.GetComponent<SpriteRenderer>().sortingOrder - i/m_Num[m_currentTest][1]/m_Num[m_currentTest][2]*3;
					temp=now.transform.Find("R").gameObject;
					temp.GetComponent<SpriteRenderer>().sortingOrder = temp.GetComponent<SpriteRenderer>().sortingOrder - i/m_Num[m_currentTest][1]/m_Num[m_currentTest][2]*3;
				}
				
				Vector3 vt = new Vector3(posX,posY,0);
				now.transform.position = vt;
			
				if (i==0)
				{
					m_rectD.Add(now);
					m_rectR[j].name = j.ToString();
					m_rectD[j].transform.SetParent(m_parent.transform);
				}
				else
				{
					now.transform.SetParent(m_rectD[j].transform);
					now.name = i.ToString();
				}
			}
		}
		m_currentTestIsCorrect = true;
		
		ChangeiOSConfirmButton(false);

		p_player.SetActive(false);
		// Everything starts 16 units to the right and slides to x=0 in one second; ContinueClick
		// then reopens input.
		m_parent.transform.position = new Vector3(16,0,0);
		if (m_currentLevel < 3)
		{
			p_player.transform.position = new Vector3(-7,-0.4f,0);
		}
		else
		{
			p_player.transform.position = new Vector3(-9,0.6f,0);
		
		}
		iTween.MoveTo(m_parent,iTween.Hash("x",0f,"easeType","linear","time",1f,"oncomplete","ContinueClick","onCompleteTarget",gameObject));
	}

	void ContinueClick()
	{
		m_duringAnimation = false;
	}
	
	protected override void MouseActions (GameObject sender, string eventString)
	{
		if (m_duringAnimation)
		{
			return;
		}
		
		base.MouseActions (sender, eventString);
		if (p_blocked) return;
		
		if (sender == p_redo && eventString == "down" && !m_duringAnimation)
		{
			RedoCurrentTest();	
		}
		
		// Clicks on status bar children are left to the base handler.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		// On tablets a tap only previews a count and shows the confirm button; the confirm tap
		// commits the stored choice. Elsewhere, hover previews and a press commits directly.
		if (ResourceManager.Instance.isTablet)
		{
			if (sender != p_iOSConfirmButton)
			{
				if (eventString == "enter" || eventString == "down")
				{
					if (m_clickObj) MouseExit (m_clickObj);
				
					m_clickObj = sender;
				
					MouseEnetr (sender);
				
					ChangeiOSConfirmButton (true);
				}
			}
			
			if (sender == p_iOSConfirmButton && eventString == "down")
			{
				MouseDown(m_clickObj);
				
				ChangeiOSConfirmButton (false);

				m_clickObj = null;
			}
		}
		else
		{
			if (eventString == "enter")
			{
				MouseEnetr (sender);
			}
			
			if (eventString == "exit")
			{
				MouseExit (sender);	
			}
		
			if (eventString == "down")
			{
				MouseDown(sender);
			}
		}
	}

	/// <summary>
	/// Keeps the first n buttons, where n is the clicked button's name, by putting each one's
	/// "enter" child under m_parent in its place and destroying the rest; for "3", three entries
	/// remain. The decrement after Remove keeps the index on the element that slid into slot j.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		m_duringAnimation = true;
		
		int i = int.Parse (sender.name);
		
		GameObject obj;
			
		for (int j = 0; j < m_button.Count; j++)
		{
			if (j<i)
			{
				obj = m_button[j];
				m_button[j] = obj.transform.Find("enter").gameObject;
					
				m_button[j].transform.SetParent(m_parent.transform);
					
				Destroy(obj);
			}
			else
			{
				Destroy (m_button[j]);
				
				m_button.Remove(m_button[j]);
				j--;
			}
		}
		MoveButtonToRectX();
	}

	/// <summary>
	/// Hovering button "4" lights the highlights of buttons 0 to 3, showing the count as a row.
	/// </summary>
	void MouseEnetr (GameObject sender)
	{
		int count = int.Parse (sender.name);
		
		for (int i = 0; i<count; i++)
		{
			m_button[i].transform.Find ("enter").gameObject.SetActive(true);
		}
	}
	
	void MouseExit (GameObject sender)
	{
		for (int i = 0; i<m_button.Count; i++)
		{
			m_button[i].transform.Find ("enter").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Destroying m_parent removes the buttons, stacks and box in one call; the lists are cleared
	/// because they would otherwise hold destroyed objects. The same m_currentTest is rebuilt.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_parent);
		
		m_button.Clear();
		m_rectR.Clear();
		m_rectD.Clear();
		m_error.Clear();
		m_moveRect.Clear();
		
		m_duringAnimation = false;
		
		BuildSectionUI();
	}
	
	void RedoCurrentTest()
	{
		//Reset
		// The flag is cleared after the rebuild, because BuildSectionUI sets it to true.
		NewTest();
		m_currentTestIsCorrect = false;
	}

	void Finish()
	{
		OnTestFinished();
	}

	/// <summary>
	/// Spreads the buttons evenly around x=0 at the build spacing while lines link them to
	/// m_inputText; with 4 buttons PosX is 2.33, giving x of -2.33, -0.78, 0.78 and 2.33. It then
	/// lifts them back to y=5.05 and starts SetRect.
	/// </summary>
	IEnumerator MoveText()
	{
		m_isDrawLine1 = true;
		float PosX = 1.5555556f * (m_button.Count - 1) / 2f;
		for (int i = 0; i < m_button.Count; i++)
		{
			iTween.MoveTo(m_button[i],iTween.Hash("x",-PosX + i*1.5555556f,"easeType","linear","time",0.5f));
		}
		yield return new WaitForSeconds(0.55f);
		m_isDrawLine1 = false;
		Destroy (m_inputText);
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		for (int i = 0; i < m_button.Count; i++)
		{
			iTween.MoveTo(m_button[i],iTween.Hash("y",5.05f,"easeType","linear","time",0.5f));
		}
		yield return new WaitForSeconds(0.55f);
		StartCoroutine(SetRect());
	}
	
	/// <summary>
	/// Reads a cube count from m_text (int.Parse throws if it is not a whole number), lays hidden
	/// cubes ten per row, and sends one marker per cube from the text while lines follow it.
	/// </summary>
	IEnumerator SetRect()
	{
		m_text.GetComponent<TextMesh>().color = Color.blue;
		List<GameObject> tempRect = new List<GameObject>();
		for (int j = 0; j<int.Parse(m_text.GetComponent<TextMesh>().text); j++)
		{
			tempRect.Add(Instantiate(m_rectPrefab));
			tempRect[j].transform.position = new Vector3(-7 + j%10*0.8f,1.5f - j/10*0.9f,0);
			tempRect[j].SetActive(false);
			m_moveRect.Add (new GameObject("temp"));
			m_moveRect[j].transform.position = new Vector3(m_text.transform.position.x,m_text.transform.position.y + 0.5f,0);
		}
		m_isDrawLine = true;

		for (int k = 0; k < m_moveRect.Count; k++)
		{
			iTween.MoveTo (m_moveRect[k], iTween.Hash("x",tempRect[k].transform.position.x, "y",tempRect[k].transform.position.y,"easeType","linear","time",0.5f));
		}

		yield return new WaitForSeconds(0.5f);
		m_isDrawLine = false;
		for (int k = 0; k < m_moveRect.Count; k++)
		{
			Destroy(m_moveRect[k]);
			tempRect[k].SetActive(true);
		}
		m_moveRect.Clear ();
		yield return new WaitForSeconds(0.25f);
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		Destroy (m_text);
		// Cubes then fill the box floor in columns [1] cubes tall: cube i goes to column i/[1],
		// height i%[1].
		for (int i = 0; i<tempRect.Count; i++)
		{
			float addit = i%m_Num[m_currentTest][1]*m_rectSizeY;
			iTween.MoveTo (tempRect[i], iTween.Hash("x", m_hezi.transform.Find("down").Find("L").position.x - m_hezi.transform.Find("down").Find("L").GetComponent<Renderer>().bounds.size.x + m_rectSizeX/2 + i/m_Num[m_currentTest][1]*m_rectSizeX, "y", -3.97f + addit ,"easeType","linear","time",0.5f));
		}
		yield return new WaitForSeconds(0.55f);

		m_hezi.SetActive(true);
		
		for (int i = 0; i<m_rectD.Count; i++)
		{
			m_rectD[i].SetActive(true);
		}
		for (int i = 0; i<tempRect.Count; i++)
		{
			Destroy(tempRect[i]);
		}
		tempRect.Clear();
		
		MoveButtonToRectX();
	}

	/// <summary>
	/// Each pass carries one stack. While buttons remain and the test is still correct, the last
	/// button flies to the first reference stack. Otherwise a wrong test flags that stack, leftover
	/// targets from m_loop on are flagged if too few buttons were used, or, when every target is
	/// filled, the test counts and scores currentTest/maxTest (3/7 after the third success).
	/// </summary>
	void MoveButtonToRectX()
	{
		if (m_button.Count > 0 && m_currentTestIsCorrect)
		{
			iTween.MoveTo(m_button[m_button.Count - 1],iTween.Hash("x",m_rectR[0].transform.position.x,"easeType","linear","time",0.5f,"oncomplete","MoveButtonToRectY","onCompleteTarget",gameObject));
		}
		else
		{
			if (!m_currentTestIsCorrect)
			{
				m_error.Add(m_rectR[0]);
				// Child cubes are collected but the root's own "R" and "U" faces are skipped,
				// because Error recolours each entry's R and U itself.
				foreach (Transform box in m_rectR[0].transform)
				{
					if (box.gameObject.name != "R" && box.gameObject.name != "U")
					{
						m_error.Add(box.gameObject);
					}
				}
				UpdateStatusBarOnFailure();
			}
			else
			{
				if (m_loop != m_rectD.Count)
				{
					for (int j = 0; j<m_rectD.Count; j++)
					{
						if (j >= m_loop)
						{
							m_error.Add(m_rectD[j]);
							foreach (Transform box in m_rectD[j].transform)
							{
								if (box.gameObject.name != "R" && box.gameObject.name != "U")
								{
									m_error.Add(box.gameObject);
								}
							}
						}
					}
					UpdateStatusBarOnFailure();
					m_currentTestIsCorrect = false;
				}
				else
				{
					m_currentTest ++;
					float starScore = (float)m_currentTest / (float)m_maxTest;
					UpdateStatusBarOnSuccess (starScore);
				}
			}
			if (m_error.Count > 0)
			{
				StartCoroutine(Error());
			}
			else
			{
				// An empty MoveTo on this object acts only as a 1.5 second timer before Finish.
				iTween.MoveTo(gameObject,iTween.Hash("time",1.5f,"oncomplete","Finish","onCompleteTarget",gameObject));
			}
		}
	}
	
	/// <summary>
	/// Three white-then-red blinks of 0.25 seconds each, then a 0.5 second pause: two seconds
	/// before Finish.
	/// </summary>
	IEnumerator Error()
	{
		for (int j = 0; j < 3; j++)
		{
			for (int i = 0; i<m_error.Count; i++)
			{
				m_error[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				m_error[i].transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				m_error[i].transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
			}
			yield return new WaitForSeconds(0.25f);
			for (int i = 0; i<m_error.Count; i++)
			{
				m_error[i].GetComponent<SpriteRenderer>().color = new Color(1,0,0,1);
				m_error[i].transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(1,0,0,1);
				m_error[i].transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(1,0,0,1);
			}
			yield return new WaitForSeconds(0.25f);
		}
		yield return new WaitForSeconds(0.5f);
		Finish();
	}
	
	void MoveButtonToRectY()
	{
		// The target height is the top of the first reference stack; dividing the distance by the
		// line's world height and multiplying by its local scale gives the local scale that makes
		// the line span that distance.
		float scaleY = m_button[m_button.Count-1].transform.Find("line").position.y - (m_rectR[0].transform.position.y + 1.48f + (m_Num[m_currentTest][2]-1)*m_rectSizeY);
		scaleY = scaleY /m_button[m_button.Count-1].transform.Find("line").GetComponent<Renderer>().bounds.size.y*m_button[m_button.Count-1].transform.Find("line").localScale.y;
		iTween.ScaleTo(m_button[m_button.Count-1].transform.Find("line").gameObject,iTween.Hash("y",scaleY,"easeType","linear","time",0.5f));
		iTween.MoveTo(m_button[m_button.Count-1].transform.Find("down").gameObject,iTween.Hash("y",m_rectR[0].transform.position.y + 1.48f + (m_Num[m_currentTest][2]-1)*m_rectSizeY,"easeType","linear","time",0.5f,"oncomplete","MoveButtonToRectDX","onCompleteTarget",gameObject));
	}
	
	void MoveButtonToRectDX()
	{
		// Parenting the reference stack to the button makes it travel sideways with the button.
		m_rectR[0].transform.SetParent(m_button[m_button.Count-1].transform);
		
		if (m_loop < m_rectD.Count)
		{
			iTween.MoveTo(m_button[m_button.Count-1],iTween.Hash("x",m_rectD[m_loop].transform.position.x,"easeType","linear","time",0.5f,"oncomplete","MoveButtonToRectDY","onCompleteTarget",gameObject));
		}
		else
		{
			m_currentTestIsCorrect = false;
			iTween.MoveTo(m_button[m_button.Count-1],iTween.Hash("x",m_rectD[m_rectD.Count - 1].transform.position.x + m_rectSizeX*2 + m_Num[m_currentTest][1]*m_rectSizeX,"easeType","linear","time",0.5f,"oncomplete","MoveButtonToRectDY","onCompleteTarget",gameObject));
		}
	}
	
	void MoveButtonToRectDY()
	{
		// The stack is handed back to m_parent so destroying the button in MoveButton does not
		// destroy it.
		m_rectR[0].transform.SetParent(m_parent.transform);
		if (m_loop < m_rectD.Count)
		{
			iTween.MoveTo (m_rectR[0],iTween.Hash("y",m_rectD[m_loop].transform.position.y,"easeType","linear","time",0.5f,"oncomplete","RemoveButton","onCompleteTarget",gameObject));
		}
		else
		{
			iTween.MoveTo (m_rectR[0],iTween.Hash("y",m_rectD[m_rectD.Count - 1].transform.position.y,"easeType","linear","time",0.5f,"oncomplete","RemoveButton","onCompleteTarget",gameObject));
		}
	}
	
	void RemoveButton()
	{
		// Only a correct drop removes the stack from m_rectR, leaving it in the box, and shifts
		// the others left by 3, their build spacing; after a wrong drop it stays at index 0 so the
		// failure branch flags it.
		if (m_currentTestIsCorrect)
		{
			m_rectR.Remove (m_rectR[0]);
			
			for (int i = 0; i < m_rectR.Count; i++)
			{
				iTween.MoveBy(m_rectR[i],iTween.Hash("x",-3f,"easeType","linear","time",0.5f));
			}
		}
		
		iTween.MoveTo(m_button[m_button.Count - 1],iTween.Hash("x",-10f,"easeType","linear","time",0.5f,"oncomplete","MoveButton","onCompleteTarget",gameObject));
	}
	
	void MoveButton()
	{
		// Counting the drop before removing the button lets MoveButtonToRectX compare m_loop with
		// the target count once the buttons run out.
		m_loop ++;
		
		Destroy (m_button[m_button.Count - 1]);

		m_button.Remove(m_button[m_button.Count - 1]);
		
		MoveButtonToRectX();
	}
	
	/// <summary>
	/// Rebuilds every line from scratch: the previous lines are destroyed, then one line per object
	/// in t1 runs from 0.5 above the anchor in the SetRect phase or 0.5 below it otherwise;
	/// linePoints is reused for each new line.
	/// </summary>
	void drawBundleLines(List<GameObject> t1, GameObject t2)
	{
			VectorLine.Destroy (ListLines);
			ListLines.Clear ();
			for (int i = 0; i < t1.Count; i++)
			{
				if (m_isDrawLine)
				{
					linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y + 0.5f);
					linePoints[1] = new Vector2 (t1[i].transform.position.x, t1[i].transform.position.y);
				}
				else
				{
					linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y - 0.5f);
					linePoints[1] = new Vector2 (t1[i].transform.position.x, t1[i].transform.position.y);
				}
			
				line = new VectorLine ("Line", linePoints, p_defaultMaterial, 0.025f);
				line.SetColor (Color.blue);
				line.Draw ();
			
				ListLines.Add (line);
			}

			// The Vectrosity canvas is put into world space at sorting order 4 so the lines draw
			// among the sprites.
			if (GameObject.Find ("VectorCanvas"))
			{
				GameObject vectorCanvas = GameObject.Find ("VectorCanvas");
				var getCanvas = vectorCanvas.GetComponent<Canvas>();
				getCanvas.renderMode = RenderMode.WorldSpace;
				getCanvas.sortingOrder = 4;
			}
	}

	VectorLine line;
	
}
