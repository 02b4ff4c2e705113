/*
 * Runs a multiplication-table exercise. Each test shows a table whose rows pair a left value with
 * that value times m_Num, hides some products behind digit input boxes, and then checks each row
 * by animation. Start loads prefabs, builds per-level test data and calls BuildSectionUI, which
 * slides the table in and hands off to ContinueClick. ContinueClick and MouseDown take one hidden
 * product per input box. SetRect and the MoveButtonToRect callback chain then fly one helicopter
 * per unit of the left value, each carrying a stack of m_Num blocks onto ghost blocks counted from
 * the product, and compare the carried count with that product as text. m_loop is shared: it
 * indexes input boxes during entry and table rows during checking.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;


public class ZPHelicopterTableManager : SectionManager {

	#region parameters, gameobjects
	
	/// <summary>
	/// Root of everything built for one test; NewTest destroys it to clear the whole table, the
	/// stacks, the ghost blocks and the keypad in one step.
	/// </summary>
	GameObject m_parent;

	// List of buttons
	List<GameObject> m_button = new List<GameObject>();

	/// <summary>
	/// On tablets, the key currently highlighted and waiting for an "up" event to commit it.
	/// </summary>
	GameObject m_clickObj;
	/// <summary>
	/// The right-column row whose product is being entered; its "text" child receives the answer.
	/// </summary>
	GameObject m_hideObj;
	/// <summary>
	/// Keypad instance for the open input box, destroyed once that box is filled.
	/// </summary>
	GameObject m_digitButton;

	/// <summary>
	/// Stack roots in left-to-right order. Each root is the top block of its stack, and the lower
	/// blocks are its children. Index 0 is always the next stack a helicopter picks up.
	/// </summary>
	List<GameObject> m_rectR = new List<GameObject>();
	/// <summary>
	/// Right and left table cells. Index 0 is the header row, and index k above 0 holds the row for
	/// m_indexNum[m_currentTest][k-1].
	/// </summary>
	List<GameObject> m_R = new List<GameObject>();
	List<GameObject> m_L = new List<GameObject>();
	/// <summary>
	/// Open input boxes in row order, named "X" for one digit or "D" for two digits.
	/// </summary>
	List<GameObject> m_inputBox = new List<GameObject>();

	/// <summary>
	/// Temporary copy of a table number that moves during the check animation.
	/// </summary>
	GameObject m_moveText;

	/// <summary>
	/// Faint ghost blocks showing the entered product, the moving end points for lines, and the
	/// blocks carried so far, whose count is the row's result.
	/// </summary>
	List<GameObject> m_hideRect = new List<GameObject>();
	List<GameObject> m_moveRect = new List<GameObject>();
	List<GameObject> m_RemoveRect = new List<GameObject>();
	
	/// <summary>
	/// Index into the per-test arrays m_Num, m_indexNum and m_hideNum.
	/// </summary>
	int m_currentTest;
	// Must receive all trials correctly to be considered correct
	bool m_currentTestIsCorrect;
	
	/// <summary>
	/// While true, MouseActions ignores every mouse event.
	/// </summary>
	bool m_duringAnimation;

	// Maximum number of tests
	int m_maxTest = 7;

	// 关卡
	int m_currentLevel;

	// 每题数量
	int[] m_Num;

	/// <summary>
	/// Left-column values for each test, one entry per table row below the header.
	/// </summary>
	int[][] m_indexNum;

	/// <summary>
	/// Positions in m_indexNum whose products are hidden. They are filled in ascending order, so
	/// the k-th input box, which is added in row order, matches entry k.
	/// </summary>
	int[][] m_hideNum;

	// 缩放
	float m_scale = 1f;

	/// <summary>
	/// Size of one block, read from the prefab's renderer bounds; used for stacking and for ghost
	/// layout.
	/// </summary>
	float m_rectSizeX;
	float m_rectSizeY;
	
	/// <summary>
	/// Index of the input box during entry, and of the table row (starting at 1) during checking.
	/// </summary>
	int m_loop;

	/// <summary>
	/// Helicopter trips already made for the current row; selects the ghost slot for the next
	/// stack.
	/// </summary>
	int m_helicopterNum;

	/// <summary>
	/// Digits entered so far into a two-digit box: 0, 1 or 2.
	/// </summary>
	int m_clicNum;

	/// <summary>
	/// Set while Update must redraw lines each frame: the first to the moving line ends, the second
	/// to the helicopters.
	/// </summary>
	bool m_isDrawLine;
	bool m_isDrawLine1;

	/// <summary>
	/// Lines currently on screen; every call of drawBundleLines destroys them before drawing new
	/// ones.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2[] linePoints = new[] {Vector2.zero, Vector2.zero};
	#endregion

	#region 预制对象

	GameObject m_BKPrefab;//背景
	GameObject m_BK1Prefab;
	GameObject m_rectPrefab;//小方块
	GameObject m_digitButtonXPrefab;//X按钮
	GameObject m_digitButtonDPrefab;//D按钮
	GameObject m_LRectPrefab;
	GameObject m_RRectPrefab;
	GameObject m_rectBoxPrefab;//方块
	GameObject m_numPrefab;//序列

	VectorLine line;
	#endregion

	// Use this for initialization
	void Start () {
		// LoadAssetBundle must run before InitGameVariables, which reads the bounds and sprite of
		// loaded prefabs.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		
		// BuildSectionUI indexes the per-test arrays with m_currentTest, so it is reset first.
		m_currentTest = 0;
		BuildSectionUI();
	}

	// Update is called once per frame
	void Update () {
		// Lines are redrawn every frame because their end points move with running tweens.
		if (!p_blocked)
		{
			if (m_isDrawLine)
			{
				drawBundleLines(m_moveRect, m_moveText);
			}
			if (m_isDrawLine1)
			{
				drawBundleLines(m_button, m_moveText);
			}
		}
	}

	#region SectionManager	
	protected override void LoadAssetBundle()
	{
		Font m_font = ResourceManager.Instance.defaultChineseFont;
		
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_BG");
		m_BK1Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_BG_1");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_rect");
		
		m_LRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_LRect");
		m_RRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_RRect");
		m_rectBoxPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Rect");
		m_numPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_num");
		
		m_digitButtonXPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_inputBoxX");
		// A TextMesh draws with its font's material, so both the font and the renderer material
		// are set. These edits change the loaded prefabs, so every later instance carries the
		// font.
		m_digitButtonXPrefab.transform.Find("inputBox").Find("text").GetComponent<TextMesh>().font = m_font;
		m_digitButtonXPrefab.transform.Find("inputBox").Find("text").GetComponent<MeshRenderer>().material = m_font.material;
		// Keypad keys are children named "0" to "9", each with its own text.
		for(int i = 0; i < 10; i++)
		{
			m_digitButtonXPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = m_font;
			m_digitButtonXPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = m_font.material;
		}
		
		m_digitButtonDPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_inputBoxD");
		// The two-digit box has separate "ten" and "one" fields, each with a text that needs the
		// font.
		m_digitButtonDPrefab.transform.Find("inputBox").Find("ten").Find("text").GetComponent<TextMesh>().font = m_font;
		m_digitButtonDPrefab.transform.Find("inputBox").Find("ten").Find("text").GetComponent<MeshRenderer>().material = m_font.material;
		m_digitButtonDPrefab.transform.Find("inputBox").Find("one").Find("text").GetComponent<TextMesh>().font = m_font;
		m_digitButtonDPrefab.transform.Find("inputBox").Find("one").Find("text").GetComponent<MeshRenderer>().material = m_font.material;
		for(int j = 0; j < 10; j++)
		{
			m_digitButtonDPrefab.transform.Find(j.ToString()).Find("text").GetComponent<TextMesh>().font = m_font;
			m_digitButtonDPrefab.transform.Find(j.ToString()).Find("text").GetComponent<MeshRenderer>().material = m_font.material;
		}
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_duringAnimation = false;
		
		// Levels 0 and 1 have three tests; higher levels have four. The arrays below are sized
		// from this count.
		if(m_currentLevel < 2)
		{
			m_maxTest = 3;
		}
		else
		{
			m_maxTest = 4;
		}
		
		m_Num = new int[m_maxTest];
		m_indexNum = new int[m_maxTest][];
		m_hideNum = new int[m_maxTest][];
		
		for(int i = 0; i < m_maxTest; i++)
		{
			// Level 0: multiplier 2, and left values i+1 to i+3, of which only the third is
			// hidden. For example, test 0 has values 1, 2 and 3, products 2, 4 and 6, and asks for
			// 6.
			if(m_currentLevel == 0)
			{
				m_Num[i] = 2;
				m_indexNum[i] = new int[3];
				m_hideNum[i] = new int[1];
				for(int j = 0; j < 3; j++)
				{
					m_indexNum[i][j] = i + 1 + j;
					if(j == 2)
					{
						m_hideNum[i][0] = j;
					}
				}
			}
			else if(m_currentLevel == 1)
			{
				// Level 1 uses the same values as level 0 but hides all three products.
				m_Num[i] = 2;
				m_indexNum[i] = new int[3];
				m_hideNum[i] = new int[3];
				for(int j = 0; j < 3; j++)
				{
					m_indexNum[i][j] = i + 1 + j;
					m_hideNum[i][j] = j;
				}
			}
			else if(m_currentLevel == 2)
			{
				// Level 2: multiplier 2 for tests 0 and 3, and 3 for tests 1 and 2.
				if(i == 0 || i == 3)
				{
					m_Num[i] = 2;
				}
				else
				{
					m_Num[i] = 3;
				}
				
				// The first two tests have values 1 to 4; the other two have 1 to 5.
				if(i < 2)
				{
					m_indexNum[i] = new int[4];
				}
				else
				{
					m_indexNum[i] = new int[5];
				}
				
				// Two products are hidden: positions 2 and 3 in the first two tests, 1 and 4 in
				// the others. For example, test 2 (multiplier 3, values 1 to 5) asks for 6 and 15.
				m_hideNum[i] = new int[2];
				int j = 0;
				while(j < (i < 2 ? 4 : 5))
				{
					m_indexNum[i][j] = j + 1;
					if(i < 2)
					{
						if(j == 2)
						{
							m_hideNum[i][0] = j;
						}
						if(j == 3)
						{
							m_hideNum[i][1] = j;
						}
					}
					else
					{
						if(j == 1)
						{
							m_hideNum[i][0] = j;
						}
						if(j == 4)
						{
							m_hideNum[i][1] = j;
						}
					}
					j++;
				}
			}
			else
			{
				// Level 3 and above: multiplier 1 for test 0 and 2 after it. Values are 1, 2, 3
				// and a random 5 or 6 (the integer Random.Range excludes its maximum). Only the
				// last product is hidden; for example, 6 times 2 gives 12 and needs a two-digit
				// box.
				if(i == 0)
				{
					m_Num[i] = 1;
				}
				else
				{
					m_Num[i] = 2;
				}
				m_indexNum[i] = new int[4];
				m_hideNum[i] = new int[1];
				
				for(int j = 0; j < 4; j++)
				{
					if(j < 3)
					{
						m_indexNum[i][j] = j + 1;
					}
					else
					{
						m_indexNum[i][j] = Random.Range(5, 7);
					}
					
					if(j == 3)
					{
						m_hideNum[i][0] = j;
					}
				}
			}
		}
		
		// One block's world size, used for stack spacing, ghost layout and rope targets.
		m_rectSizeX = m_rectPrefab.GetComponent<Renderer>().bounds.size.x;
		m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;
		
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
		
		GameObject BK = Instantiate(m_BK1Prefab);
		BK.transform.position = new Vector3(0f, 5.6f, 0f);
	}

	protected override void BuildSectionUI()
	{
		m_parent = new GameObject("Parent");

		// Input stays blocked until the slide-in tween ends and ContinueClick runs.
		m_duringAnimation = true;
		
		// m_loop starts as the input-box index.
		m_loop = 0;
		
		m_isDrawLine = false;
		
		// Builds 50 stacks, each m_Num blocks tall, at x = 4.75 + 2i. The block for j == m_Num
		// sits on top and becomes the root, and the blocks below become its children named by j.
		// With m_Num 3, the root sits at -0.2 + 2h, with children "2" at -0.2 + h and "1" at -0.2.
		// Moving the root therefore moves the whole stack.
		for(int i = 0; i < 50; i++)
		{
			for(int j = m_Num[m_currentTest]; j > 0; j--)
			{
				GameObject rect;
				rect = Instantiate(m_rectPrefab);
				rect.transform.position = new Vector3(4.75f + i * 2f, -0.2f + (j - 1)*m_rectSizeY, 0f);
				
				if(j == m_Num[m_currentTest])
				{
					m_rectR.Add(rect);
					
					m_rectR[i].name = i.ToString();
					m_rectR[i].transform.SetParent(m_parent.transform);
				}
				else
				{
					rect.transform.SetParent(m_rectR[i].transform);
					
					rect.name = j.ToString();
				}
			}
		}
		
		// Row count is the number of left values plus the header: 4 for levels 0 and 1, 5 or 6 for
		// level 2, and 5 for level 3.
		int RectNum = 4;
		if(m_currentLevel == 2)
		{
			if(m_currentTest < 2)
			{
				RectNum = 5;
			}
			else
			{
				RectNum = 6;
			}
		}
		if(m_currentLevel == 3)
		{
			RectNum = 5;
		}
		
		for(int i = 0; i < RectNum; i++)
		{
			// Header row. R is placed to the right of L by L's width, minus 0.07 so the cells
			// overlap slightly.
			if(i == 0)
			{
				m_L.Add(Instantiate(m_LRectPrefab));
				m_L[i].transform.position = new Vector3(-7f, 2f, 0f);
				m_L[i].transform.SetParent(m_parent.transform);
				
				m_R.Add(Instantiate(m_RRectPrefab));
				m_R[i].transform.position = new Vector3(m_L[i].transform.position.x + m_L[i].GetComponent<Renderer>().bounds.size.x - 0.07f, m_L[i].transform.position.y, 0f);
				m_R[i].transform.SetParent(m_parent.transform);
			}
			else
			{
				m_L.Add(Instantiate(m_rectBoxPrefab));
				// Each row sits below the previous one by half of both heights, minus the same
				// 0.07 overlap.
				m_L[i].transform.position = new Vector3(-7f, m_L[i-1].transform.position.y - (m_L[i-1].GetComponent<Renderer>().bounds.size.y + m_L[i].GetComponent<Renderer>().bounds.size.y)/2f + 0.07f, 0f);
				m_L[i].transform.SetParent(m_parent.transform);
				
				// Left values here are at most 6, so one digit sprite, found by the whole value's
				// name, is enough.
				m_L[i].transform.Find("text").GetComponent<TextMesh>().text = m_indexNum[m_currentTest][i-1].ToString();

				GameObject text;
				text = Instantiate(m_numPrefab.transform.Find(m_indexNum[m_currentTest][i-1].ToString()).gameObject);
				text.transform.SetParent(m_L[i].transform.Find("text"));
				text.transform.localPosition = Vector3.zero;
				text.name = m_indexNum[m_currentTest][i-1].ToString();
				
				m_R.Add(Instantiate(m_rectBoxPrefab));
				m_R[i].transform.position = new Vector3(m_L[i].transform.position.x + m_L[i].GetComponent<Renderer>().bounds.size.x - 0.07f, m_L[i].transform.position.y, 0f);
				m_R[i].transform.SetParent(m_parent.transform);
				
				// Product digits are sprites. Below 10, one sprite is centred; for 18, "8" sits at
				// +0.225 and "1" at -0.225.
				int temp = m_indexNum[m_currentTest][i-1]*m_Num[m_currentTest];
				m_R[i].transform.Find("text").GetComponent<TextMesh>().text = temp.ToString();

				text = Instantiate(m_numPrefab.transform.Find((temp%10).ToString()).gameObject);
				text.transform.SetParent(m_R[i].transform.Find("text"));
				text.transform.localPosition = Vector3.zero;
				text.name = (temp%10).ToString();
				
				if(temp >= 10)
				{
					text.transform.localPosition = new Vector3(0.225f, 0f, 0f);
					
					text = Instantiate(m_numPrefab.transform.Find((temp/10).ToString()).gameObject);
					text.transform.SetParent(m_R[i].transform.Find("text"));
					text.transform.localPosition = new Vector3(-0.225f, 0f, 0f);
					text.name = (temp/10).ToString();
				}
				
				// Rows listed in m_hideNum have their text hidden and an input box added. The box
				// is "X" for products below 10 and "D" otherwise, placed on the text and parented
				// to the row so it slides with the table.
				for(int j = 0; j < m_hideNum[m_currentTest].Length; j++)
				{
					if(i == m_hideNum[m_currentTest][j] + 1)
					{
						m_R[i].transform.Find("text").gameObject.SetActive(false);
						
						if(temp < 10)
						{
							m_inputBox.Add(Instantiate(m_digitButtonXPrefab.transform.Find("inputBox").gameObject));
							m_inputBox[m_inputBox.Count - 1].name = "X";
						}
						else
						{
							m_inputBox.Add(Instantiate(m_digitButtonDPrefab.transform.Find("inputBox").gameObject));
							m_inputBox[m_inputBox.Count - 1].name = "D";
						}
						
						m_inputBox[m_inputBox.Count - 1].transform.position = m_R[i].transform.Find("text").position;
						m_inputBox[m_inputBox.Count - 1].transform.SetParent(m_R[i].transform);
					}
				}
			}
		}
		
		m_currentTestIsCorrect = true;
		
		ChangeiOSConfirmButton(false);
		
		p_player.SetActive(false);
		
		// The table starts off-screen at x 16 and slides to 0 over one second, then ContinueClick
		// opens the first box.
		m_parent.transform.position = new Vector3(16f, 0f, 0f);
		
		// The player marker position depends on the level.
		if(m_currentLevel < 3)
		{
			p_player.transform.position = new Vector3(-7f, -0.4f, 0f);
		}
		else
		{
			p_player.transform.position = new Vector3(-9f, 0.5999999f, 0f);
		}
		
		iTween.MoveTo(m_parent, iTween.Hash("x", 0f, "easeType", "linear", "time", 1f, "oncomplete", "ContinueClick", "onCompleteTarget", this.gameObject));
	}
	
	void ContinueClick()
	{
		// Each box starts with no digits entered.
		m_clicNum = 0;
		
		// While boxes remain, opens box m_loop: it highlights the box and instantiates a keypad at
		// the box's height.
		if(m_loop < m_inputBox.Count)
		{
			m_duringAnimation = false;

			// A one-digit box shows its line. A two-digit box highlights its tens field first.
			if(m_inputBox[m_loop].name == "X")
			{
				m_inputBox[m_loop].transform.Find("line").gameObject.SetActive(true);
				m_inputBox[m_loop].transform.Find("down").gameObject.SetActive(false);
				
				m_digitButton = Instantiate(m_digitButtonXPrefab);
			}
			else
			{
				m_digitButton = Instantiate(m_digitButtonDPrefab);
				
				m_inputBox[m_loop].transform.Find("line").gameObject.SetActive(true);
				m_inputBox[m_loop].transform.Find("ten").Find("enter").gameObject.SetActive(true);
				m_inputBox[m_loop].transform.Find("ten").Find("down").gameObject.SetActive(false);
			}
			
			m_digitButton.transform.position = new Vector3(0f, m_inputBox[m_loop].transform.position.y, 0f);
			m_digitButton.transform.SetParent(m_parent.transform);
			
			// The keypad prefab contains the input-box template used in BuildSectionUI; its copy
			// inside the keypad is hidden.
			m_digitButton.transform.Find("inputBox").gameObject.SetActive(false);
			
			// Adds 1 to turn a position in m_indexNum into a row index, because row 0 is the
			// header. The row's text and digit sprites are cleared so the answer can be written
			// in; Destroy takes effect at the end of the frame.
			m_hideObj = m_R[m_hideNum[m_currentTest][m_loop] + 1];
			m_hideObj.transform.Find("text").GetComponent<TextMesh>().text = "";
			foreach(Transform T in m_hideObj.transform.Find("text"))
			{
				Destroy(T.gameObject);
			}
		}
		else
		{
			// All boxes are filled. m_loop becomes the row index, starting at 1 to skip the
			// header, and checking begins.
			m_loop = 1;
			StartCoroutine(SetRect());
		}
	}
	
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Blocks events even before the base class sees them, so the redo button also waits for
		// animations.
		if(m_duringAnimation)
		{
			return;
		}
		
		base.MouseActions(sender, eventString);
		
		if(p_blocked)
		{
			return;
		}
		
		// Only trigger events on whichever event first
		if(sender == p_redo && eventString == "down")
		{
			if(!m_duringAnimation)
			{
				RedoCurrentTest();
			}
		}
		
		// Status-bar objects get only the base handling and the redo check above.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		// On tablets, "enter" or "down" highlights one key at a time, "exit" clears it only if it
		// is the same key, and "up" commits it. The confirm button is left out of this handling.
		if (ResourceManager.Instance.isTablet)
		{
			if(sender != p_iOSConfirmButton)
			{
				if(eventString == "enter" || eventString == "down")
				{
					if(m_clickObj != null)
					{
						MouseExit(m_clickObj);
					}
					
					m_clickObj = sender;
					MouseEnetr(sender);
				}

				if(eventString == "exit")
				{
					if(m_clickObj != null && sender == m_clickObj)
					{
						MouseExit(m_clickObj);
						m_clickObj = null;
					}
				}

				if(eventString == "up")
				{
					if(m_clickObj != null)
					{
						MouseExit(m_clickObj);
						MouseDown(m_clickObj);
						m_clickObj = null;
					}
				}
			}
		}
		else
		{
			// With a mouse, hover toggles the highlight and "down" commits at once.
			if(eventString == "enter")
			{
				MouseEnetr(sender);
			}
			
			if(eventString == "exit")
			{
				MouseExit(sender);
			}
			
			if(eventString == "down")
			{
				MouseDown(sender);
			}
		}
	}

	void MouseDown(GameObject sender)
	{
		// Find returns null unless an "X" box is parented to this row, so this test tells a
		// one-digit entry from a two-digit one.
		if(m_hideObj.transform.Find("X"))
		{
			m_duringAnimation = true;

			// A single key fills a one-digit box. The digit is written, a sprite is added, and the
			// keypad and box are destroyed before the next box opens. The answer is not checked
			// here; it is checked later by the block count.
			m_hideObj.transform.Find("X").Find("text").GetComponent<TextMesh>().text = sender.name;

			GameObject text; 
			text = Instantiate(m_numPrefab.transform.Find(sender.name).gameObject);
			text.name = sender.name;
			text.transform.position = m_hideObj.transform.position;
			text.transform.SetParent(m_hideObj.transform.Find("text"));
			 
			m_hideObj.transform.Find("text").GetComponent<TextMesh>().text = sender.name;
			m_hideObj.transform.Find("text").gameObject.SetActive(true);
			 
			Destroy(m_digitButton);
			Destroy(m_hideObj.transform.Find("X").gameObject);
			 
			m_loop++;
			ContinueClick();
		}
		else
		{
			// "back" is only visible after a tens digit is chosen. It returns to the tens step,
			// clears both fields, re-enables the 0 key and sets m_clicNum from 1 back to 0.
			if(sender.name == "back")
			{
				m_inputBox[m_loop].transform.Find("ten").Find("enter").gameObject.SetActive(true);
				m_inputBox[m_loop].transform.Find("ten").Find("down").gameObject.SetActive(false);
				
				m_inputBox[m_loop].transform.Find("one").Find("enter").gameObject.SetActive(false);
				m_inputBox[m_loop].transform.Find("one").Find("down").gameObject.SetActive(true);
				
				m_inputBox[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text = "";
				m_inputBox[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text = "";
				
				m_digitButton.transform.Find("index").localScale = new Vector3(4f, 1f, 1f);
				
				m_digitButton.transform.Find("back").gameObject.SetActive(false);
				m_digitButton.transform.Find("0").Find("down").gameObject.SetActive(false);
				
				m_digitButton.transform.Find("0").GetComponent<BoxCollider2D>().enabled = true;
				m_digitButton.transform.Find("0").GetComponent<OnMouseAction>().enabled = true;
				
				m_digitButton.transform.Find("text").GetComponent<TextMesh>().text = "十位";
				
				--m_clicNum;
			}
			else
			{
				// The first key is the tens digit. If it is 0, the 0 key stays disabled for the
				// ones step, so "00" cannot be entered until "back" re-enables it.
				if(m_clicNum == 0)
				{
					m_inputBox[m_loop].transform.Find("ten").Find("enter").gameObject.SetActive(false);
					m_inputBox[m_loop].transform.Find("ten").Find("down").gameObject.SetActive(false);
	
					m_inputBox[m_loop].transform.Find("one").Find("enter").gameObject.SetActive(true);
					m_inputBox[m_loop].transform.Find("one").Find("down").gameObject.SetActive(false);
	
					m_inputBox[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text = sender.name;

					if(sender.name == "0")
					{
						sender.transform.Find("down").gameObject.SetActive(true);
						
						sender.GetComponent<BoxCollider2D>().enabled = false;
						sender.GetComponent<OnMouseAction>().enabled = false;
					}
	
					m_inputBox[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text = "";
				
					m_digitButton.transform.Find("index").localScale = new Vector3(2f, 1f, 1f);
	
					m_digitButton.transform.Find("back").gameObject.SetActive(true);
					m_digitButton.transform.Find("back").Find("enter").gameObject.SetActive(false);
	
					m_digitButton.transform.Find("text").GetComponent<TextMesh>().text = "个位";
					
					++m_clicNum;
				}
				else if(m_clicNum == 1)
				{
					m_inputBox[m_loop].transform.Find("one").Find("enter").gameObject.SetActive(false);
					m_inputBox[m_loop].transform.Find("one").Find("down").gameObject.SetActive(false);

					m_inputBox[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text = sender.name;
					
					++m_clicNum;
				}
			
				// Builds the sprites from the two digits. Tens "1" and ones "5" put "5" at +0.225
				// and "1" at -0.225. Tens "0" and ones "7" leave one centred "7", but the text
				// becomes "07", because it is the two field strings joined.
				if(m_clicNum > 1)
				{
					m_duringAnimation = true;

					GameObject text;
					text = Instantiate(m_numPrefab.transform.Find(sender.name).gameObject);
					text.name = sender.name;
					text.transform.SetParent(m_hideObj.transform.Find("text"));
					text.transform.localPosition = Vector3.zero;

					if(m_inputBox[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text != "0")
					{
						text.transform.localPosition = new Vector3(0.225f, 0f, 0f);
						
						text = Instantiate(m_numPrefab.transform.Find(m_inputBox[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text).gameObject);
						text.name = m_inputBox[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text;
						text.transform.SetParent(m_hideObj.transform.Find("text"));
						text.transform.localPosition = new Vector3(-0.225f, 0f, 0f);
					}
					
					m_hideObj.transform.Find("text").GetComponent<TextMesh>().text = m_inputBox[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text + m_inputBox[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text;

					m_hideObj.transform.Find("text").gameObject.SetActive(true);
					
					Destroy(m_digitButton);
					Destroy(m_hideObj.transform.Find("D").gameObject);
					
					m_loop++;	
					ContinueClick();
				}
			}
		}
	}
	
	/// <summary>
	/// Every clickable object must have an "enter" child, or Find returns null here.
	/// </summary>
	void MouseEnetr(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(true);
	}
	
	void MouseExit(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(false);
	}

	protected override void NewTest()
	{
		// Destroying m_parent removes the table, stacks, ghost blocks and keypad parented under
		// it. The lists are cleared so no destroyed objects remain in them.
		Destroy(m_parent);

		m_button.Clear();

		m_rectR.Clear();
		m_R.Clear();
		m_L.Clear();
		m_inputBox.Clear();

		m_hideRect.Clear();
		m_moveRect.Clear();
		m_RemoveRect.Clear();
		
		m_duringAnimation = false;
		
		BuildSectionUI();
	}
	
	void RedoCurrentTest()
	{
		// NewTest rebuilds through BuildSectionUI, which sets m_currentTestIsCorrect to true, so
		// the false must be set afterwards.
		NewTest();
		
		m_currentTestIsCorrect = false;
	}
	
	void Finish()
	{
		OnTestFinished();
	}
	#endregion
	
	#region 一些函数

	IEnumerator SetRect()
	{
		// Checks row m_loop by first showing its product as ghost blocks and lines.
		m_L[m_loop].transform.Find("enter").gameObject.SetActive(true);
		m_R[m_loop].transform.Find("enter").gameObject.SetActive(true);

		// The copy is made before the row's digit sprites are changed below, so it keeps their
		// original look and is then tinted blue.
		m_moveText = Instantiate(m_R[m_loop].transform.Find("text").gameObject);
		m_moveText.transform.position = m_R[m_loop].transform.Find("text").position;
		
		// The shown or entered product sets how many ghost blocks appear, so an entered answer
		// shapes the target the helicopters fill.
		int RectNum = int.Parse(m_R[m_loop].transform.Find("text").GetComponent<TextMesh>().text);

		// Each digit sprite in the row gets its child of the same name turned on and its own
		// sprite hidden.
		foreach(Transform T in m_R[m_loop].transform.Find("text"))
		{
			T.Find(T.gameObject.name).gameObject.SetActive(true);
			
			T.GetComponent<SpriteRenderer>().enabled = false;
		}
		
		foreach(Transform T in m_moveText.transform)
		{
			T.GetComponent<SpriteRenderer>().color = Color.blue;
		}

		iTween.MoveTo(m_moveText, iTween.Hash("x", m_moveText.transform.position.x + 1.5f, "easeType", "linear", "time", 0.5f));
		
		yield return new WaitForSeconds(0.55f);
		
		// Largest multiple of m_Num not above 10: 9 for 3, and 10 for 2 or 1. This is the ghost
		// column height, so no group of m_Num blocks is split across two columns.
		int maxNum = 10/m_Num[m_currentTest]*m_Num[m_currentTest];
		
		// Centres a column of min(maxNum, RectNum) blocks on the copy, then shifts it down so its
		// top is at most 2.5 and its bottom at least -4. For example, with 6 blocks of height 0.5
		// and the copy at y 2, PosY is 0.5 and the top would reach 3.5, so PosY becomes -0.5.
		float PosY = m_moveText.transform.position.y - (maxNum > RectNum ? m_rectSizeY*RectNum/2f : maxNum*m_rectSizeY/2f);
		if(maxNum >= RectNum)
		{
			if(PosY + RectNum*m_rectSizeY > 2.5f)
			{
				PosY -= (PosY + RectNum*m_rectSizeY - 2.5f);
			}
		}
		else
		{
			if(PosY + maxNum*m_rectSizeY > 2.5f)
			{
				PosY -= (PosY + maxNum*m_rectSizeY - 2.5f);
			}
		}
		if(PosY < -4f)
		{
			PosY = -4f;
		}

		// Ghost i goes in column i/maxNum, 1.5 apart, and row i modulo the column height. With
		// m_Num 3 and product 18, blocks 0–8 fill column 0 and blocks 9–17 fill column 1.
		for(int i = 0; i < RectNum; i++)
		{
			m_hideRect.Add(Instantiate(m_rectPrefab));
			m_hideRect[i].transform.SetParent(m_parent.transform);
			m_hideRect[i].transform.position = new Vector3(m_moveText.transform.position.x + 1.5f + 1.5f*(i/maxNum), PosY + m_rectSizeY*(i%(maxNum > RectNum ? RectNum : maxNum)), 0f);
			// Ghost blocks and their children are drawn at 25% alpha and stay hidden until the
			// lines reach them.
			m_hideRect[i].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
			
			foreach(Transform T in m_hideRect[i].transform)
			{
				T.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.25f);
			}
			
			m_hideRect[i].SetActive(false);

			// Line end points start at the copy's right edge. Update draws lines to them while
			// m_isDrawLine is set.
			m_moveRect.Add(new GameObject("line"));
			m_moveRect[i].transform.position = new Vector3(m_moveText.transform.position.x + 0.5f, m_moveText.transform.position.y, 0f);
		}
		
		m_isDrawLine = true;
		
		for(int i = 0; i < m_moveRect.Count; i++)
		{
			// Each end point moves to its ghost's top-left corner. The 0.55 s waits outlast the
			// 0.5 s tweens.
			iTween.MoveTo(m_moveRect[i], iTween.Hash("x", m_hideRect[i].transform.position.x - m_rectSizeX/2f, "y", m_hideRect[i].transform.position.y + m_rectSizeY/2f, "easeType", "linear", "time", 0.5f));
		}
		
		yield return new WaitForSeconds(0.55f);
		
		m_isDrawLine = false;
		
		for(int i = 0; i < m_hideRect.Count; i++)
		{
			m_hideRect[i].SetActive(true);
			
			Destroy(m_moveRect[i]);
		}
		
		m_moveRect.Clear();
		
		yield return new WaitForSeconds(0.25f);

		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		Destroy(m_moveText);

		// Second stage: the left value is copied and moved to the top of the screen.
		m_moveText = Instantiate(m_L[m_loop].transform.Find("text").gameObject);
		m_moveText.transform.position = m_L[m_loop].transform.Find("text").position;

		// RectNum is now the left value, which is the number of helicopters.
		RectNum = int.Parse(m_L[m_loop].transform.Find("text").GetComponent<TextMesh>().text);
		
		foreach(Transform T in m_L[m_loop].transform.Find("text"))
		{
			T.GetComponent<SpriteRenderer>().color = Color.gray;
		}

		foreach(Transform T in m_moveText.transform)
		{
			T.GetComponent<SpriteRenderer>().color = Color.blue;
		}
		
		iTween.MoveTo(m_moveText, iTween.Hash("x", 0, "y", 3.2f, "easeType", "linear", "time", 0.5f));
		
		yield return new WaitForSeconds(0.55f);

		for(int i = 0; i < RectNum; i++)
		{
			// Helicopters are copies of the header's "enter" child, started at y 5.05.
			m_button.Add(Instantiate(m_L[0].transform.Find("enter").gameObject));
			m_button[i].transform.position = new Vector3(0f, 5.05f, 0f);
		}
		
		m_isDrawLine1 = true;
		
		// Spreads the helicopters around x 0, 1.5555556 apart. Three helicopters land at about
		// -1.56, 0 and 1.56.
		float PosX = 1.5555556f*(m_button.Count-1)/2f;
		
		for(int i = 0; i < m_button.Count; i++)
		{
			iTween.MoveTo(m_button[i], iTween.Hash("x", -PosX + i*1.5555556f, "easeType", "linear", "time", 0.5f));
		}

		yield return new WaitForSeconds(0.55f);
		
		m_isDrawLine1 = false;

		Destroy(m_moveText);
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		// Trips are counted per row, starting from 0.
		m_helicopterNum = 0;
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(MoveButtonToRectX());
	}

	IEnumerator MoveButtonToRectX()
	{		
		// Each trip uses the last helicopter in m_button. The iTween oncomplete callbacks chain
		// back here until none remain. If m_currentTestIsCorrect is false, the carrying is skipped
		// and counting starts at once.
		if (m_button.Count > 0 && m_currentTestIsCorrect)
		{
			iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectR[0].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectY", "onCompleteTarget", this.gameObject));
		}
		else
		{
			m_moveText = Instantiate(m_R[m_loop].transform.Find("text").gameObject);
			m_moveText.transform.position = new Vector3(m_R[m_loop].transform.Find("text").position.x + 1.5f, m_R[m_loop].transform.Find("text").position.y, 0f);
			
			// The count is every block carried: each trip adds the stack root and its children not
			// named "U" or "R".
			int RectNum = m_RemoveRect.Count;
			
			m_moveText.GetComponent<TextMesh>().text = RectNum.ToString();
			
			// The copied text's old digit sprites are removed and replaced by blue sprites for the
			// count.
			foreach(Transform T in m_moveText.transform)
			{
				Destroy(T.gameObject);
			}
			
			m_moveText.transform.SetParent(m_parent.transform);
			
			// With both line flags false, drawBundleLines takes its third branch, drawing lines
			// once to each carried block's top-left corner.
			drawBundleLines(m_RemoveRect, m_moveText);
			
			GameObject inset;
			inset = Instantiate(m_numPrefab.transform.Find((RectNum%10).ToString()).gameObject);
			inset.transform.SetParent(m_moveText.transform);
			inset.GetComponent<SpriteRenderer>().color = Color.blue;
			inset.transform.position = m_moveText.transform.position;
			
			if(RectNum > 9)
			{
				inset.transform.localPosition = new Vector3(0.225f, 0f, 0f);
				
				inset = Instantiate(m_numPrefab.transform.Find((RectNum/10).ToString()).gameObject);
				inset.transform.SetParent(m_moveText.transform);
				inset.GetComponent<SpriteRenderer>().color = Color.blue;
				inset.transform.localPosition = new Vector3(-0.225f, 0f, 0f);
			}

			yield return new WaitForSeconds(0.5f);

			VectorLine.Destroy(ListLines);
			ListLines.Clear();

			iTween.MoveTo(m_moveText, iTween.Hash("x", m_R[m_loop].transform.Find("text").position.x + 0.5f, "easeType", "linear", "time", 0.5f));

			yield return new WaitForSeconds(0.5f);

			// Compares the row's text, given or entered, with the count as strings.
			if(m_R[m_loop].transform.Find("text").GetComponent<TextMesh>().text == m_moveText.GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_moveText, iTween.Hash("x", m_R[m_loop].transform.Find("text").position.x, "easeType", "linear", "time", 0.1f));
	
				yield return new WaitForSeconds(0.15f);
				
				foreach(Transform T in m_R[m_loop].transform.Find("text"))
				{
					Destroy(T.gameObject);
				}
				
				foreach(Transform T in m_moveText.transform)
				{
					T.GetComponent<SpriteRenderer>().color = Color.green;
				}
				
				// The green count becomes the row's number, and this row's ghost blocks and
				// carried blocks are destroyed.
				m_moveText.transform.SetParent(m_R[m_loop].transform.Find("text"));
				
				for(int i = 0; i < m_hideRect.Count; i++)
				{
					Destroy(m_hideRect[i]);
				}
				
				m_hideRect.Clear();
				
				for(int i = 0; i < m_RemoveRect.Count; i++)
				{
					Destroy(m_RemoveRect[i]);
				}
				
				m_RemoveRect.Clear();
				
				m_L[m_loop].transform.Find("enter").gameObject.SetActive(false);
				m_R[m_loop].transform.Find("enter").gameObject.SetActive(false);

				yield return new WaitForSeconds(0.5f);

				m_loop++;
			
				// Moves on to the next row, or ends the test. For example, finishing test 2 of 4
				// gives a percentage of 0.5.
				if(m_loop < m_L.Count)
				{
					StartCoroutine(SetRect());
				}
				else
				{
					m_currentTest++;
					float percentage = (float)m_currentTest / m_maxTest;
					
					UpdateStatusBarOnSuccess(percentage);
					
					// This iTween call is used to call Finish after 1.5 s.
					iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.5f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
				}
			}
			else
			{
				StartCoroutine(Error());
			}
		}
	}
	
	IEnumerator Error()
	{
		// Blinks the row's digits and the count three times, then ends the test without advancing
		// m_currentTest.
		UpdateStatusBarOnFailure();
		
		for(int i = 0; i < 3; i++)
		{
			foreach(Transform T in m_R[m_loop].transform.Find("text"))
			{
				T.Find(T.gameObject.name).GetComponent<SpriteRenderer>().color = Color.black;
			}

			foreach(Transform T in m_moveText.transform)
			{
				T.GetComponent<SpriteRenderer>().color = Color.red;
			}

			yield return new WaitForSeconds(0.25f);

			foreach(Transform T in m_R[m_loop].transform.Find("text"))
			{
				T.Find(T.gameObject.name).GetComponent<SpriteRenderer>().color = Color.red;
			}

			foreach(Transform T in m_moveText.transform)
			{
				T.GetComponent<SpriteRenderer>().color = Color.blue;
			}

			yield return new WaitForSeconds(0.25f);
		}
		
		yield return new WaitForSeconds(0.5f);

		Finish();
	}
	
	void MoveButtonToRectY()
	{
		// Rope length is the distance from the rope down to 1.48 above the stack root. Dividing by
		// the rope's world height and multiplying by its localScale gives the scale for that
		// length. For example, a distance of 3 with a height of 1 at scale 0.5 gives 1.5.
		float scale = m_button[m_button.Count - 1].transform.Find("line").position.y - (m_rectR[0].transform.position.y + 1.48f);
		scale = scale/m_button[m_button.Count - 1].transform.Find("line").GetComponent<Renderer>().bounds.size.y*m_button[m_button.Count - 1].transform.Find("line").localScale.y;
		iTween.ScaleTo(m_button[m_button.Count - 1].transform.Find("line").gameObject, iTween.Hash("y", scale, "easeType", "linear", "time", 0.5f));
		
		// The hook moves down to the same height, then MoveButtonToRectY1 continues the chain.
		iTween.MoveTo(m_button[m_button.Count - 1].transform.Find("down").gameObject, iTween.Hash("y", m_rectR[0].transform.position.y + 1.48f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectY1", "onCompleteTarget", this.gameObject));
	}
	
	void MoveButtonToRectY1()
	{
		// Parenting the stack to the hook makes the hook's rise lift it to 4 above the stack's
		// current position.
		m_rectR[0].transform.SetParent(m_button[m_button.Count - 1].transform.Find("down"));
		
		float scale = m_button[m_button.Count - 1].transform.Find("line").position.y - (m_rectR[0].transform.position.y + 4f);
		scale = scale/m_button[m_button.Count - 1].transform.Find("line").GetComponent<Renderer>().bounds.size.y*m_button[m_button.Count - 1].transform.Find("line").localScale.y;
		iTween.ScaleTo(m_button[m_button.Count - 1].transform.Find("line").gameObject, iTween.Hash("y", scale, "easeType", "linear", "time", 0.5f));
		
		iTween.MoveTo(m_button[m_button.Count - 1].transform.Find("down").gameObject, iTween.Hash("y", m_rectR[0].transform.position.y + 4f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDX", "onCompleteTarget", this.gameObject));
	}
	
	void MoveButtonToRectDX()
	{
		// The stack rides with the helicopter body during the sideways move.
		m_rectR[0].transform.SetParent(m_button[m_button.Count - 1].transform);
		
		// Slot index h*m_Num + m_Num - 1 is the top block of this trip's group, because the root
		// is the stack's top block. With m_Num 2, trip 0 targets slot 1 and trip 1 targets slot 3.
		if((m_helicopterNum*m_Num[m_currentTest] + m_Num[m_currentTest] - 1) < m_hideRect.Count)
		{
			iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_hideRect[m_helicopterNum*m_Num[m_currentTest] + m_Num[m_currentTest] - 1].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", this.gameObject));
		}
		else
		{
			int maxNum = 10/m_Num[m_currentTest]*m_Num[m_currentTest];
			
			// When there are fewer ghosts than carried blocks, the same column rule is applied
			// from ExtraRectBase. With m_Num 2 and trip 5, 12/10 gives one column, so x is 1.5 to
			// the right.
			float PosX = ExtraRectBase().x + 1.5f*((m_helicopterNum + 1)*m_Num[m_currentTest]/maxNum);
			
			iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", PosX, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", this.gameObject));
		}
	}
	
	void MoveButtonToRectDY()
	{
		// The stack is handed back to m_parent before lowering, so the helicopter leaves without
		// it.
		m_rectR[0].transform.SetParent(m_parent.transform);
		
		if((m_helicopterNum*m_Num[m_currentTest] + m_Num[m_currentTest] - 1) < m_hideRect.Count)
		{
			iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_hideRect[m_helicopterNum*m_Num[m_currentTest] + m_Num[m_currentTest] - 1].transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", this.gameObject));	
		}
		else
		{
			int maxNum = 10/m_Num[m_currentTest]*m_Num[m_currentTest];
			
			// Same trip-5 example: 12 % 10 is 2, so y is base.y + sizeY.
			float PosY = ExtraRectBase().y + m_rectSizeY*((m_helicopterNum + 1)*m_Num[m_currentTest]%maxNum) - m_rectSizeY;
			
			iTween.MoveTo(m_rectR[0], iTween.Hash("y", PosY, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", this.gameObject));	
		}
	}
	
	// Position of the first target block, or where SetRect would have placed it when there are
	// no target blocks.
	private Vector3 ExtraRectBase()
	{
		if(m_hideRect.Count > 0)
		{
			return m_hideRect[0].transform.position;
		}
		// 3 is the copy's 1.5 shift plus the ghosts' 1.5 offset in SetRect, and y uses the same -4
		// to 2.5 range as PosY.
		Vector3 p = m_R[m_loop].transform.Find("text").position;
		return new Vector3(p.x + 3f, Mathf.Clamp(p.y, -4f, 2.5f), 0f);
	}
	
	void RemoveButton()
	{
		m_RemoveRect.Add(m_rectR[0]);

		foreach(Transform T in m_rectR[0].transform)
		{
			if(T.gameObject.name != "U" && T.gameObject.name != "R")
			{
				m_RemoveRect.Add(T.gameObject);
			}
		}

		// Removing index 0 makes the next stack index 0. The rest move left by 2, the stack
		// spacing, so the next one takes this stack's place.
		m_rectR.Remove(m_rectR[0]);

		for(int i = 0; i < m_rectR.Count; i++)
		{
			iTween.MoveBy(m_rectR[i], iTween.Hash("x", -2f, "easeType", "linear", "time", 0.5f));
		}

		// The helicopter flies off to x -10, then MoveButton destroys it and starts the next trip.
		iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", -10f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButton", "onCompleteTarget", this.gameObject));
	}
	
	void MoveButton()
	{
		Destroy(m_button[m_button.Count - 1]);
		
		m_button.Remove(m_button[m_button.Count - 1]);
		
		// The trip count selects the next ghost slot.
		m_helicopterNum++;
		
		StartCoroutine(MoveButtonToRectX());
	}
	
	void drawBundleLines(List<GameObject> t1, GameObject t2)
	{
		// Old lines are destroyed first, so each call leaves exactly one line per target.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		for (int i = 0; i < t1.Count; i++)
		{
			// The flags choose the end points. For m_isDrawLine, lines run from the copy's right
			// edge to the moving points. For m_isDrawLine1, they run from above the copy to 1
			// below each helicopter. Otherwise, they run to each block's top-left corner.
			if(m_isDrawLine)
			{
				linePoints[0] = new Vector2(t2.transform.position.x + 0.5f, t2.transform.position.y);
				linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y);
			}
			else if(m_isDrawLine1)
			{
				linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y + 0.25f);
				linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y - 1f);
			}
			else
			{
				linePoints[0] = new Vector2(t2.transform.position.x + 0.5f, t2.transform.position.y);
				linePoints[1] = new Vector2(t1[i].transform.position.x - m_rectSizeX/2, t1[i].transform.position.y + m_rectSizeY/2);
			}

			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}
		
		// Vectrosity's canvas is switched to world space with sorting order 4 whenever it exists.
		if(GameObject.Find("VectorCanvas"))
		{
			GameObject Canvas = GameObject.Find("VectorCanvas");
			Canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			Canvas.GetComponent<Canvas>().sortingOrder = 4;
		}
	}
	#endregion
}
