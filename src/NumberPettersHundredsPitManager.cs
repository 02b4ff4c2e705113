/*
 * Runs a hundred-grid exercise where the player fills one or two rectangular frames row by row
 * with numbered cells taken in order from a 10-by-10 grid. InitGameVariables draws each test's
 * frame widths and row counts and how many leading cells start filled, BuildSectionUI lays out the
 * grid and the first frame, and MouseActions routes input to MouseDown. MouseDown clones the
 * picked run of cells and lifts it, MoveR slides it over the frame and judges it, then MoveDown
 * stacks a correct row or MoveError shows the mismatch. After the first frame's last row, SetScene
 * may add a second frame, and ToFinish reports the result; m_duringAnimation blocks input between
 * these timed steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NumberPettersHundredsPitManager : SectionManager
{
	/// <summary>
	/// Root of every object built for the current test, so NewTest can clear the scene by
	/// destroying it alone.
	/// </summary>
	private GameObject m_parent;

	/// <summary>
	/// Frame currently being filled; SetScene points it at the second frame while the first stays
	/// under m_parent.
	/// </summary>
	private GameObject m_kuang;
	/// <summary>
	/// Width marker above the current frame, parented to it and labelled with the frame's width.
	/// </summary>
	private GameObject m_line;
	/// <summary>
	/// Tablet only: the cell the finger currently highlights; lifting the finger picks it through
	/// MouseDown.
	/// </summary>
	private GameObject m_iosClickObj;

	/// <summary>
	/// Index into the per-test arrays, incremented only in ToFinish on a correct answer.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect; // keep track whether we are redoing the test
	private bool m_duringAnimation; // used to prevent player from repetitively selecting answers during animation
	
	private int m_currentLevel; // keep track of current level
	/// <summary>
	/// Width in cells of frame 0 and frame 1 for each test; 0 in slot 1 means the test has a single
	/// frame.
	/// </summary>
	private int[][] m_Num;
	/// <summary>
	/// Row count of frame 0 and frame 1 for each test, so a frame holds width times rows cells.
	/// </summary>
	private int[][] m_Num1;//上方数
	/// <summary>
	/// Number of leading grid cells that start filled and can't be picked; they end up in
	/// m_hideRect.
	/// </summary>
	private int[] m_hide;//隐藏的数字
	/// <summary>
	/// Clickable grid cells in grid order; index 0 is the first cell after the pre-filled ones.
	/// </summary>
	private List<GameObject> m_rect = new List<GameObject>();
	private List<GameObject> m_hideRect = new List<GameObject>();
	/// <summary>
	/// Clones of the cells picked for the current row; cleared once a correct row is dropped into
	/// the frame.
	/// </summary>
	private List<GameObject> m_clickRect = new List<GameObject>();
	/// <summary>
	/// Count of m_rect cells already used; the next pick always starts at this index.
	/// </summary>
	private int m_clickNum;//点击次数
	private float m_rectSizeX;//方格大小
	/// <summary>
	/// Row of the current frame being filled, from 0 up to its row count minus 1.
	/// </summary>
	private int m_loop;//循环次数
	/// <summary>
	/// 0 while filling the first frame, 1 while filling the second; selects the slot of m_Num and
	/// m_Num1.
	/// </summary>
	private int m_setKuangNum;//设置框数
	/// <summary>
	/// Tablet only: true while a touch is held, so dragging onto another cell moves the highlight
	/// there.
	/// </summary>
	private bool m_isDown;
	
	private int m_maxTest = 7;
	private GameObject m_BK;
	private GameObject m_rectPrefab;
	private GameObject m_kuangPrefab;
	private GameObject m_linePrefab;
	
	/// <summary>
	/// Assets load before InitGameVariables because it measures m_rectPrefab and reads m_BK;
	/// m_currentTest is set before BuildSectionUI reads it.
	/// </summary>
	void Start ()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update ()
	{
	}
	
	/*
	 * Load assets from assetbundle
	 */
	protected override void LoadAssetBundle()
	{
		// Gives the cell and marker prefabs the default Chinese font and its material, so every
		// instance made from them shares it.
		Font _font = ResourceManager.Instance.defaultChineseFont;

		m_BK = p_assetBundle.LoadAsset<GameObject>("Section11_BK");
		m_kuangPrefab = p_assetBundle.LoadAsset<GameObject>("Section11_kuang");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section11_Rect");
		m_rectPrefab.transform.Find("text").GetComponent<TextMesh>().font = _font;
		m_rectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = _font.material;
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section11_line");
		m_linePrefab.transform.Find("text").GetComponent<TextMesh>().font = _font;
		m_linePrefab.transform.Find("text").GetComponent<MeshRenderer>().material = _font.material;
	}
	
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest][];
		m_hide = new int[m_maxTest];
		// Each test gets its pre-filled count first, because the frame draws below are limited by
		// the cells left free.
		for (int i = 0; i < m_maxTest; i++) 
		{
			m_Num[i] = new int[2];
			m_Num1[i] = new int[2];
			// Level 2 always pre-fills 10 cells; level 4 draws 0..30 (integer Random.Range
			// excludes its upper bound) and rounds down to a multiple of 5, e.g. 27/5*5 = 25;
			// other levels pre-fill none.
			if(m_currentLevel==2)
			{
				m_hide[i] = 10;
			}else if(m_currentLevel==4)
			{
				m_hide[i] = Random.Range(0, 31)/5*5;
			}else
			{
				m_hide[i] = 0;
			}
			// Slot 0 is always a frame; only level 3 and above draw a second one. A frame whose
			// width times rows exceeds 99 minus the pre-filled count is redrawn, since j-- repeats
			// the same slot; each frame is checked on its own.
			for(int j=0;j<2;j++)
			{
				if(m_currentLevel==0)
				{
					// Level 0: widths 3..10, rows 3..9, single frame.
					if(j==0)
					{
						m_Num[i][j] = Random.Range(3, 11);
						m_Num1[i][j] = Random.Range(3, 10);
						if(m_Num[i][j]*m_Num1[i][j]>99-m_hide[i])
						{
							j--;
						}
					}else
					{
						m_Num[i][j] = 0;
						m_Num1[i][j] = 0;
					}
				}else if(m_currentLevel==1)
				{
					// Level 1: widths 2..10, rows 5..9, single frame.
					if(j==0)
					{
						m_Num[i][j] = Random.Range(2, 11);
						m_Num1[i][j] =Random.Range(5, 10);
						if(m_Num[i][j]*m_Num1[i][j]>99-m_hide[i])
						{
							j--;
						}
					}else
					{
						m_Num[i][j] = 0;
						m_Num1[i][j] = 0;
					}
				}else if(m_currentLevel==2)
				{
					// Level 2: widths 2..10, rows 5..10 with 89 cells free, so e.g. width 10 by 10
					// rows (100 > 89) is redrawn; with these ranges only this level can trigger
					// the redraw.
					if(j==0)
					{
						m_Num[i][j] = Random.Range(2, 11);
						m_Num1[i][j] = Random.Range(5, 11);
						if(m_Num[i][j]*m_Num1[i][j]>99-m_hide[i])
						{
							j--;
						}
					}else
					{
						m_Num[i][j] = 0;
						m_Num1[i][j] = 0;
					}
				}else if(m_currentLevel==3)
				{
					// Level 3 and the levels above: two frames, each 2..5 wide and 5..10 rows.
					if(j==0)
					{
						m_Num[i][j] = Random.Range(2, 6);
						m_Num1[i][j] = Random.Range(5, 11);
						if(m_Num[i][j]*m_Num1[i][j]>99-m_hide[i])
						{
							j--;
						}
					}else
					{
						m_Num[i][j] = Random.Range(2, 6);
						m_Num1[i][j] = Random.Range(5, 11);
						if(m_Num[i][j]*m_Num1[i][j]>99-m_hide[i])
						{
							j--;
						}
					}
				}else
				{
					if(j==0)
					{
						m_Num[i][j] = Random.Range(2, 6);
						m_Num1[i][j] = Random.Range(5, 11);
						if(m_Num[i][j]*m_Num1[i][j]>99-m_hide[i])
						{
							j--;
						}
					}else
					{
						m_Num[i][j] = Random.Range(2, 6);
						m_Num1[i][j] = Random.Range(5, 11);
						if(m_Num[i][j]*m_Num1[i][j]>99-m_hide[i])
						{
							j--;
						}
					}
				}
			}
		}
		m_currentTestIsCorrect = true; // initialized to true as it is the first attempt
		
		// Cell spacing is the cell sprite's width less 0.025, so neighbouring cells overlap
		// slightly; grid, frame and slide positions are all measured in this unit.
		m_rectSizeX = m_rectPrefab.transform.Find("index").GetComponent<SpriteRenderer>().bounds.size.x-0.025f;
		(GameObject.Find("Background").GetComponent("SpriteRenderer") as SpriteRenderer).sprite 
			= (m_BK.GetComponent("SpriteRenderer") as SpriteRenderer).sprite;
	}
	
	protected override void BuildSectionUI()
	{
		m_parent = new GameObject("Parent");
		// Per-test progress is reset here because NewTest calls this method again for every test
		// and redo.
		m_clickNum = 0;
		m_loop = 0;
		m_setKuangNum = 0;//默认在上方设置框达到下方次数
		m_isDown = false;
		// Builds cells numbered 1..100 in rows of ten from the top left; cell index i goes to
		// column i%10, row i/10, so number 24 (i=23) lands at column 3, row 2.
		for(int i=0;i<100;i++)
		{
			if(m_hide[m_currentTest]>i)
			{
				// Pre-filled cells show their filled state and lose their collider and mouse
				// handler so they can't be picked.
				m_hideRect.Add(Instantiate(m_rectPrefab));
				m_hideRect[i].name = (i+1).ToString();
				m_hideRect[i].transform.Find("text").GetComponent<TextMesh>().text = m_hideRect[i].name;
				m_hideRect[i].transform.position = new Vector3(-7.5f+i%10*m_rectSizeX, 2.75f-i/10*m_rectSizeX, 0.0f);
				m_hideRect[i].transform.Find("down").gameObject.SetActive(true);
				m_hideRect[i].transform.SetParent(m_parent.transform);
				Destroy(m_hideRect[i].GetComponent<BoxCollider2D>());
				Destroy(m_hideRect[i].GetComponent<OnMouseAction>());
			}else
			{
				// Clickable cells keep the cell number as their name, which MouseDown and
				// MouseEnter parse.
				m_rect.Add(Instantiate(m_rectPrefab));
				m_rect[m_rect.Count - 1].name = (i+1).ToString();
				m_rect[m_rect.Count - 1].transform.Find("text").GetComponent<TextMesh>().text = m_rect[m_rect.Count - 1].name;
				m_rect[m_rect.Count - 1].transform.position = new Vector3(-7.5f+i%10*m_rectSizeX, 2.75f-i/10*m_rectSizeX, 0.0f);		
				m_rect[m_rect.Count - 1].transform.SetParent(m_parent.transform);
			}
		}
		m_kuang = Instantiate(m_kuangPrefab);
		// Frames wider than 10 cells start further left.
		m_kuang.transform.position = new Vector3(m_Num[m_currentTest][0]>10?-0.6f:0.2f, -3.5f, 0.0f);
		m_kuang.transform.SetParent(m_parent.transform);
		// Each bar is scaled by target length over its current rendered size: the bottom bar to
		// width cells, the side bars to rows cells; e.g. width 4 gives a bottom bar 4 cell units
		// long.
		m_kuang.transform.Find("down").localScale = new Vector3(m_rectSizeX*m_Num[m_currentTest][0]/m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x,1.0f,1.0f);
		m_kuang.transform.Find("L").localScale = new Vector3(1.0f,m_rectSizeX*m_Num1[m_currentTest][0]/m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y,1.0f);
		m_kuang.transform.Find("R").localScale = new Vector3(1.0f,m_rectSizeX*m_Num1[m_currentTest][0]/m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y,1.0f);
		// Side bars and corner pieces are then moved to the ends of the scaled bottom bar, so this
		// must follow the scaling.
		m_kuang.transform.Find("L").position = m_kuang.transform.Find("down").position;
		m_kuang.transform.Find("LD").position = m_kuang.transform.Find("down").position;
		m_kuang.transform.Find("LU").position = new Vector3(m_kuang.transform.Find("L").position.x, m_kuang.transform.Find("L").position.y+m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 0.0f);
		m_kuang.transform.Find("R").position = new Vector3(m_kuang.transform.Find("down").position.x+m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0.0f);
		m_kuang.transform.Find("RD").position = new Vector3(m_kuang.transform.Find("down").position.x+m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0.0f);
		m_kuang.transform.Find("RU").position = new Vector3(m_kuang.transform.Find("R").position.x, m_kuang.transform.Find("R").position.y+m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 0.0f);
		// The marker line is scaled to the bottom bar's length, centred above the frame's top, its
		// end caps set at plus and minus half its length.
		m_line = Instantiate(m_linePrefab);
		float size = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x/m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
		m_line.transform.Find("line").localScale = new Vector3(size, 1.0f, 1.0f);
		float posX = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x/2+m_kuang.transform.Find("down").position.x;
		float posY = m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y+m_kuang.transform.Find("down").position.y;
		m_line.transform.position = new Vector3(posX, posY, 0.0f);
		m_line.transform.Find("L").localPosition = new Vector3(-m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x/2, 0.0f, 0.0f);
		m_line.transform.Find("R").localPosition = new Vector3(m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x/2, 0.0f, 0.0f);
		m_line.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][0].ToString();
		m_line.transform.SetParent(m_kuang.transform);


		m_currentTestIsCorrect = true;
		// Shrinks the player sprite and puts it at the lower left.
		p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
		p_player.transform.position = new Vector3(-8.6f, -1.7f, 0);
		(p_player.GetComponent("SpriteRenderer") as SpriteRenderer).sortingOrder = 100;// make player in front of everything
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is ignored while a pick is animating.
		if (m_duringAnimation)
			return;

		base.MouseActions(sender, eventString);

		if (p_blocked) // when scene is blocked, actions have no effect
		{
			return;
		}

		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		// Status-bar objects stop here so they are never handled as grid cells.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		// On tablets a press, or a drag onto a cell while pressed, moves the highlight to it;
		// leaving that cell clears it, and lifting the finger picks the last highlighted cell. The
		// confirm button is skipped here.
		if (ResourceManager.Instance.isTablet)
		{
			if(sender != p_iOSConfirmButton)
			{
				if(eventString == "enter"&&m_isDown||eventString=="down")
				{
					m_isDown = true;
					if(m_iosClickObj)
					{
						MouseExit(sender);
					}
					MouseEnter(sender);
					m_iosClickObj = sender;
				}
				if(eventString == "exit"&&m_iosClickObj && m_iosClickObj == sender)
				{
					MouseExit(m_iosClickObj);
					m_iosClickObj = null;
				}
				if(eventString == "up"&&m_iosClickObj)
				{
					m_isDown = false;
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
				}
			}
		}else
		{
			// With a mouse, hover previews and a press picks directly.
			if(eventString == "enter")
				MouseEnter(sender);
			if(eventString == "exit")
				MouseExit(sender);
			if(eventString == "down")
				MouseDown(sender);
		}
	}
	
	private void MouseDown(GameObject sender)
	{
		// Clicked number minus the pre-filled count is how many clickable cells the pick reaches;
		// if that is not past m_clickNum the cell is used already. Example with 10 pre-filled and
		// m_clickNum 4: clicking 14 gives 0 and is ignored, clicking 17 picks m_rect[4] to
		// m_rect[6].
		if (int.Parse(sender.name)-m_hideRect.Count-m_clickNum <= 0)
			return;
		m_duringAnimation = true;
		int num = int.Parse(sender.name)-m_hideRect.Count;
		// Each picked cell stays in the grid marked as used, while a clone without collider or
		// mouse handler is what moves; cells after the pick lose their highlight.
		for(int i=m_clickNum;i<m_rect.Count;i++)
		{
			if(i<num&&i>=m_clickNum)
			{
				m_rect[i].transform.Find("enter").gameObject.SetActive(true);
				m_clickRect.Add(Instantiate(m_rect[i]));
				m_clickRect[m_clickRect.Count - 1].transform.Find("enter").gameObject.SetActive(false);
				m_clickRect[m_clickRect.Count - 1].transform.position = m_rect[i].transform.position;
				m_clickRect[m_clickRect.Count - 1].transform.SetParent(m_parent.transform);
				Destroy(m_clickRect[m_clickRect.Count - 1].GetComponent<BoxCollider2D>());
				Destroy(m_clickRect[m_clickRect.Count - 1].GetComponent<OnMouseAction>());
				m_clickNum++;
				// The pick's last cell is marked blue in the first frame and yellow in the second,
				// showing where each row ended.
				if(i==num-1)
				{
					m_rect[i].transform.Find("blue").gameObject.SetActive(true);
					if(m_setKuangNum==1)
					{
						m_rect[i].transform.Find("blue").gameObject.SetActive(false);
						m_rect[i].transform.Find("yellow").gameObject.SetActive(true);
					}
				}
			}else if(i>m_clickNum)
			{
				m_rect[i].transform.Find("enter").gameObject.SetActive(false);
			}
		}
		// Clones rise to one and a half cells above the top grid row; runs of up to 10 rise
		// straight up, longer runs, which may span two grid rows, are laid out in one line from
		// the top-left cell's x. Their numbers fade out.
		for(int i=0;i<m_clickRect.Count;i++)
		{
			if(m_hideRect.Count>0)
			{
				if(m_clickRect.Count<=10)
				{
					iTween.MoveTo(m_clickRect[i], iTween.Hash("y", m_hideRect[0].transform.position.y+m_rectSizeX*1.5f, "easeType", "linear", "time", 0.5f));
				}else
				{
					iTween.MoveTo(m_clickRect[i], iTween.Hash("x", m_hideRect[0].transform.position.x+i*m_rectSizeX, "y", m_hideRect[0].transform.position.y+m_rectSizeX*1.5f, "easeType", "linear", "time", 0.5f));
				}
			}else
			{
				if(m_clickRect.Count<=10)
				{
					iTween.MoveTo(m_clickRect[i], iTween.Hash("y", m_rect[0].transform.position.y+m_rectSizeX*1.5f, "easeType", "linear", "time", 0.5f));
				}else
				{
					iTween.MoveTo(m_clickRect[i], iTween.Hash("x", m_rect[0].transform.position.x+i*m_rectSizeX, "y", m_rect[0].transform.position.y+m_rectSizeX*1.5f, "easeType", "linear", "time", 0.5f));
				}
			}
			iTween.ColorTo(m_clickRect[i].transform.Find("text").gameObject, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));
		}
		// MoveR runs just after the 0.5 s tweens end.
		Invoke("MoveR", 0.55f);
	}
	
	private void MouseEnter(GameObject sender)
	{
		// Preview: highlights unused cells up to the hovered one and clears the highlight on
		// unused cells from there on.
		int num = int.Parse(sender.name)-m_hideRect.Count;
		for(int i=m_clickNum;i<m_rect.Count;i++)
		{
			if(i<num&&i>=m_clickNum)
			{
				m_rect[i].transform.Find("enter").gameObject.SetActive(true);
			}else if(i>=num)
			{
				m_rect[i].transform.Find("enter").gameObject.SetActive(false);
			}
		}
	}
	
	private void MouseExit(GameObject sender)
	{
		// Clears the highlight only on unused cells, so used cells stay marked.
		for(int i=0;i<m_rect.Count;i++)
		{
			if(i>=m_clickNum)
			{
				m_rect[i].transform.Find("enter").gameObject.SetActive(false);
			}
		}
	}
	
	protected override void NewTest()
	{
		// Destroying m_parent removes grid, frames and clones at once; the lists are cleared so
		// BuildSectionUI doesn't index destroyed objects.
		Destroy(m_parent);
		m_rect.Clear();
		m_hideRect.Clear();
		m_clickRect.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
	}
	
	private void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet)
		{
			// Hides the tablet confirm button, marks the test as retried and rebuilds it with the
			// same numbers.
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void UpdatePlayerOnFailure()
	{
		// Places the middle beacon before the base class handles the failure.
		p_beaconMiddle.transform.position = new Vector3(-1.1f, 0f, 0f);
		base.UpdatePlayerOnFailure();
	}
	
	
	private void Finish()
	{
		base.OnTestFinished();
	}
	private void MoveR()
	{
		// Clone i slides over the frame's column i, half a cell in from the frame's position.
		for(int i=0;i<m_clickRect.Count;i++)
		{
			iTween.MoveTo(m_clickRect[i], iTween.Hash("x", m_kuang.transform.position.x+m_rectSizeX/2f+i*m_rectSizeX, "easeType", "linear", "time", 0.5f));
		}
		
		// A pick is right only when it holds exactly the current frame's width.
		if(m_clickRect.Count==m_Num[m_currentTest][m_setKuangNum])
		{
			m_currentTestIsCorrect = true;
		}else
		{
			m_currentTestIsCorrect = false;
		}
		if(m_currentTestIsCorrect)
		{

			StartCoroutine(MoveDown());
		}else
		{
			StartCoroutine(MoveError());
		}
	}
	private IEnumerator MoveDown()
	{
		// Waits for the slide to end.
		yield return new WaitForSeconds(0.55f);
		// m_clickRect is emptied before the drop so the next pick starts a new row while these
		// clones still move.
		List<GameObject> tempList = new List<GameObject>();
		for(int i=0;i<m_clickRect.Count;i++)
		{
			tempList.Add(m_clickRect[i]);
		}
		m_clickRect.Clear();
		for(int i=0;i<tempList.Count;i++)
		{
			// Reparenting ties the row to this frame, which stays put when SetScene adds the next
			// one.
			tempList[i].transform.SetParent(m_kuang.transform);
			// Row m_loop sits m_loop cells above the frame's bottom, raised a third of a cell.
			iTween.MoveTo(tempList[i], iTween.Hash("y", m_kuang.transform.position.y+m_rectSizeX/3f+m_loop*m_rectSizeX, "easeType", "linear", "time", 0.5f));
		}
		// While rows remain, input reopens for the next pick. Example with 3 rows: input reopens
		// after rows 0 and 1, and row 2 ends the frame.
		if(m_loop<m_Num1[m_currentTest][m_setKuangNum]-1)
		{
			m_duringAnimation = false;
			m_loop++;
		}else
		{
			yield return new WaitForSeconds(0.5f);
			// A second frame starts if the test has one and the first is still current; otherwise
			// the test ends. Input stays blocked until ContinueClick or NewTest.
			if(m_Num[m_currentTest][1]>0&&m_setKuangNum<1)
			{
				SetScene();
			}else
			{
				StartCoroutine(ToFinish());
			}
		}
	}
	private IEnumerator MoveError()
	{
		yield return new WaitForSeconds(0.55f);
		// Too many: clones rise above the marker line and those past the width turn red2 to show
		// the excess.
		if(m_clickRect.Count>m_Num[m_currentTest][m_setKuangNum])
		{
			for(int i=0;i<m_clickRect.Count;i++)
			{
				iTween.MoveTo(m_clickRect[i], iTween.Hash("y", m_line.transform.position.y+m_rectSizeX, "easeType", "linear", "time", 0.5f));
			}		
			yield return new WaitForSeconds(0.55f);
			for(int i=0;i<m_clickRect.Count;i++)
			{
				if(i>=m_Num[m_currentTest][m_setKuangNum])
				{
					m_clickRect[i].transform.Find("red2").gameObject.SetActive(true);
				}
			}
		}else
		{
			// Too few: clones drop into the current row, then red1 placeholders without number
			// fill the missing cells to the right; MouseDown always clones at least one cell, so
			// Count - 2 exists.
			for(int i=0;i<m_clickRect.Count;i++)
			{
				iTween.MoveTo(m_clickRect[i], iTween.Hash("y", m_kuang.transform.position.y+m_rectSizeX/2f+m_loop*m_rectSizeX, "easeType", "linear", "time", 0.5f));
			}
			yield return new WaitForSeconds(0.55f);
			for(int i=0;i<m_Num[m_currentTest][m_setKuangNum];i++)
			{
				if(i>m_clickRect.Count-1)
				{
					m_clickRect.Add(Instantiate(m_rectPrefab));
					m_clickRect[m_clickRect.Count - 1].transform.SetParent(m_parent.transform);
					m_clickRect[m_clickRect.Count - 1].transform.position = new Vector3(m_clickRect[m_clickRect.Count - 2].transform.position.x+m_rectSizeX, m_clickRect[m_clickRect.Count - 2].transform.position.y, 0.0f);		
					m_clickRect[m_clickRect.Count - 1].transform.Find("red1").gameObject.SetActive(true);		
					m_clickRect[m_clickRect.Count - 1].transform.Find("index").gameObject.SetActive(false);		
					m_clickRect[m_clickRect.Count - 1].transform.Find("text").gameObject.SetActive(false);		
				}
			}
		}
		// Either mismatch ends the test as failed.
		StartCoroutine(ToFinish());
	}
	
	private IEnumerator ToFinish()
	{
		if (m_currentTestIsCorrect)
		{
			// Progress is correct tests over m_maxTest, e.g. the third correct test gives 3/7,
			// about 0.43.
			m_currentTest++;
			float percentage = (float)m_currentTest / m_maxTest;
			UpdateStatusBarOnSuccess(percentage);
		}
		else
		{
			UpdateStatusBarOnFailure();
		}
		// Leaves the result on screen for 2 s before finishing.
		yield return new WaitForSeconds(2f);
		Finish();
	}
	private void SetScene()
	{
		// The second frame is filled by picking again from the first clickable cell; m_setKuangNum
		// 1 makes MouseDown, MoveR and MoveDown use slot 1.
		m_clickNum = 0;
		m_loop = 0;
		m_setKuangNum = 1;
		// The first frame is kept to place the new one beside it.
		GameObject pKuang;
		pKuang = m_kuang;
		// Built the same way as in BuildSectionUI but with slot 1 sizes and a fixed start x.
		m_kuang = Instantiate(m_kuangPrefab);
		m_kuang.transform.position = new Vector3(1.0f, -3.5f, 0.0f);
		m_kuang.transform.SetParent(m_parent.transform);
		m_kuang.transform.Find("down").localScale = new Vector3(m_rectSizeX*m_Num[m_currentTest][1]/m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x,1.0f,1.0f);
		m_kuang.transform.Find("L").localScale = new Vector3(1.0f,m_rectSizeX*m_Num1[m_currentTest][1]/m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y,1.0f);
		m_kuang.transform.Find("R").localScale = new Vector3(1.0f,m_rectSizeX*m_Num1[m_currentTest][1]/m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y,1.0f);
		m_kuang.transform.Find("L").position = m_kuang.transform.Find("down").position;
		m_kuang.transform.Find("LD").position = m_kuang.transform.Find("down").position;
		m_kuang.transform.Find("LU").position = new Vector3(m_kuang.transform.Find("L").position.x, m_kuang.transform.Find("L").position.y+m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 0.0f);
		m_kuang.transform.Find("R").position = new Vector3(m_kuang.transform.Find("down").position.x+m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0.0f);
		m_kuang.transform.Find("RD").position = new Vector3(m_kuang.transform.Find("down").position.x+m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y, 0.0f);
		m_kuang.transform.Find("RU").position = new Vector3(m_kuang.transform.Find("R").position.x, m_kuang.transform.Find("R").position.y+m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 0.0f);
		m_line = Instantiate(m_linePrefab);
		float size = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x/m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
		m_line.transform.Find("line").localScale = new Vector3(size, 1.0f, 1.0f);
		float posX = m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x/2+m_kuang.transform.Find("down").position.x;
		float posY = m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y+m_kuang.transform.Find("down").position.y;
		m_line.transform.position = new Vector3(posX, posY, 0.0f);
		m_line.transform.Find("L").localPosition = new Vector3(-m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x/2, 0.0f, 0.0f);
		m_line.transform.Find("R").localPosition = new Vector3(m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x/2, 0.0f, 0.0f);
		m_line.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][1].ToString();
		m_line.transform.SetParent(m_kuang.transform);
		
		// After its parts are laid out, the frame jumps right so it can slide into place.
		m_kuang.transform.position = new Vector3(9.0f, -3.5f, 0.0f);
		// All cells are highlighted again, and each cell whose position is a multiple of the first
		// frame's width turns blue; width 4 marks m_rect[3], [7], [11] and so on.
		for(int i=0;i<m_rect.Count;i++)
		{
			m_rect[i].transform.Find("enter").gameObject.SetActive(true);
			if(i>0&&(i+1)%m_Num[m_currentTest][0]==0)
			{
				m_rect[i].transform.Find("blue").gameObject.SetActive(true);
			}
		}
		// Slides in to the right of the first frame's top-right corner, leaving a gap of 1.5
		// corner widths.
		iTween.MoveTo(m_kuang, iTween.Hash("x", pKuang.transform.Find("RU").position.x+pKuang.transform.Find("RU").GetComponent<Renderer>().bounds.size.x*1.5f, "easeType", "linear", "time", 0.5f));
		// Input reopens once the slide is done.
		Invoke("ContinueClick", 0.55f);
	}
	
	private void ContinueClick()
	{
		m_duringAnimation = false;
	}
}
