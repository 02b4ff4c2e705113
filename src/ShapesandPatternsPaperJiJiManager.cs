/*
 * Runs one counting-grid puzzle section: a 4×4 or 5×5 grid of cells with stacks of digit tips
 * along its left column and bottom row, plus a target strip of row and column tips at the top.
 * Start loads the prefabs, draws random per-test targets, then builds the board; on odd levels the
 * player picks a cell, on even levels a row button and a column button. Either choice slides the
 * tips of the chosen row and column onto the chosen cell, and the Judge coroutine then lays the
 * strip tips onto them index by index. Any unpaired tip marks the test as failed, and Finish
 * reports the result. NewTest tears the board down and rebuilds it, while m_duringAnimation blocks
 * input from the moment a choice is made until that rebuild.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class ShapesandPatternsPaperJiJiManager : SectionManager
{
	#region GameObject Variables
	/// <summary>
	/// Every per-test object is parented here, so NewTest clears the whole board with a single
	/// Destroy.
	/// </summary>
	private GameObject m_parent; // Parent of all the cubes
	private GameObject m_bg;
	private GameObject m_line; // at marker (5.3, 4)
	private GameObject m_BKLine;
	private GameObject m_tipRect;
	/// <summary>
	/// On tablets, the object previewed by the last enter or down event, waiting for the confirm
	/// button; null when nothing is pending.
	/// </summary>
	private GameObject m_iosClickObj;

	// game object prefabs
	private GameObject m_BK;
	private GameObject m_BGPrefab;
	private GameObject m_linePrefab;
	private GameObject m_rectPrefab;
	private GameObject m_buttonPrefab;
	private GameObject m_BKLinePrefab;
	private GameObject m_TipsPrefab;

	/// <summary>
	/// Target-strip tips, one per m_Num entry for the current test; Judge pairs m_tipUp[i] with
	/// m_moveUp[i] by index.
	/// </summary>
	private List<GameObject> m_tipUp = new List<GameObject>();	//行提示
	private List<GameObject> m_tipDown = new List<GameObject>();	// 列提示
	/// <summary>
	/// The "up" tips taken from the chosen row's first-column cell; refilled on each judgement.
	/// </summary>
	private List<GameObject> m_moveUp = new List<GameObject>();	//行移动
	private List<GameObject> m_moveDown = new List<GameObject>();	//列移动
	private List<GameObject> m_rect = new List<GameObject>();	// 方块
	/// <summary>
	/// Tips left without a partner on either side during Judge; a non-empty list fails the test.
	/// </summary>
	private List<GameObject> m_error = new List<GameObject>();	//错误行或者列
	private List<GameObject> m_buttonUp = new List<GameObject>();	// 行按钮
	private List<GameObject> m_buttonDown = new List<GameObject>();	// 列按钮
	#endregion


	#region Game Variables
	// game variables
	private int m_currentTest;			// 当前关卡
	/// <summary>
	/// Sizes the per-test arrays and is the denominator of the progress step in Finish.
	/// </summary>
	private int m_maxTest = 7;			// 总共关卡
	private bool m_currentTestIsCorrect;	// 当前实验是否成功
	/// <summary>
	/// Set when a judgement starts and cleared only in NewTest; MouseActions drops every event
	/// while it is true.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;		// Use this for difficulty progression from 0 to 3 (four levels)
	/// <summary>
	/// Per test, the number of row tips in the target, 1..4 or 1..5; the winning cell lies in row
	/// m_Num-1.
	/// </summary>
	private int[] m_Num;				// 每个关卡里面提示条
	private int[] m_Num1;				// 每个关卡里面列提示条

	/// <summary>
	/// Five digits per test, 1..8; the k-th tip of every stack and of the strip shows digit k, so
	/// paired tips match.
	/// </summary>
	private int[][] m_tipsNum;				// 每一行每一列中显示的所有数字


	// 点击
	private int m_clickW;
	/// <summary>
	/// Row and column picked with the buttons on even levels; -1 means not picked yet, which
	/// MouseExit checks.
	/// </summary>
	private int m_clickH;
	/// <summary>
	/// Counts MouseDown calls since the board was built; on even levels the judgement starts at the
	/// second.
	/// </summary>
	private int m_clickNum;

	#endregion


	/// <summary>
	/// LoadAssetBundle must run before InitGameVariables, which reads m_BK's sprite, and
	/// InitGameVariables before BuildSectionUI, which indexes m_Num, m_Num1 and m_tipsNum.
	/// </summary>
	void Start ()
	{
		// Build the common components.
		BuildCommonUI();
		
		// Load the game objects.
		LoadAssetBundle();
		
		// Initialize the game variables. Call this before BuildSectionUI.
		InitGameVariables();
		
		// Reset the test counter to zero.
		m_currentTest = 0;
		
		// Build the section-specific components.
		BuildSectionUI();
	}

	void Update ()
	{
		
	}

	/// <summary>
	/// Load the Asset Bundle for this section.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		// Used only as a sprite source for the scene's Background in InitGameVariables.
		m_BK = p_assetBundle.LoadAsset("Section1_BK") as GameObject;

		// Load the game object prefabs.
		m_BGPrefab = p_assetBundle.LoadAsset("Section1_bg") as GameObject;
		m_linePrefab = p_assetBundle.LoadAsset("Section1_line") as GameObject;
		m_rectPrefab = p_assetBundle.LoadAsset("Section1_rect") as GameObject;
		m_buttonPrefab = p_assetBundle.LoadAsset("Section2_button") as GameObject;
		m_BKLinePrefab = p_assetBundle.LoadAsset("Section2_line") as GameObject;
		m_TipsPrefab = p_assetBundle.LoadAsset("Section2_Tips") as GameObject;
	}
	
	/// <summary>
	/// Initializes the game variables.
	/// </summary>
	protected override void InitGameVariables()
	{
		// Levels below 2 use a 4×4 grid and levels 2 and up a 5×5 grid; odd levels pick cells,
		// even levels use buttons.
		m_currentLevel = GameController.Instance.currentLevel;

		m_Num = new int[m_maxTest];
		m_Num1 = new int[m_maxTest];
		m_tipsNum = new int[m_maxTest][];
		
		for(int i=0;i<m_maxTest;i++)
		{
			m_tipsNum[i] = new int[5];
			for(int j=0;j<5;j++)
			{
				// The integer Random.Range excludes its max, so digits are 1..8; they are later
				// used as child names to look up in the tips prefab.
				m_tipsNum[i][j] = Random.Range(1,9);
			}

			// Gives 1..4 on the 4×4 grid and 1..5 on the 5×5 grid, so the target cell always
			// exists.
			m_Num[i] = Random.Range(1, m_currentLevel < 2 ? 5 : 6);
			m_Num1[i] = Random.Range(1, m_currentLevel < 2 ? 5 : 6);

			// Draws this test again when both counts equal the previous test's; i-- makes the loop
			// repeat the same index, and its digits are redrawn too.
			if(i > 0 && m_Num[i] == m_Num[i-1] && m_Num1[i] == m_Num1[i-1])
			{
				i--;
			}
		}

		// Swaps the scene's Background sprite for the one carried by the loaded Section1_BK
		// prefab.
		GameObject.Find("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
	}

	protected override void BuildSectionUI()
	{
		m_parent = new GameObject ("Parent");

		//背景
		if (!m_bg)
		{
			m_bg = Instantiate (m_BGPrefab);
			m_bg.transform.position = new Vector3 (-3f, 3.75f-3.3f);

			m_BKLine = Instantiate (m_BKLinePrefab);
			m_BKLine.transform.position = new Vector3 (-7.56f, 3.75f-3.28f);
		}

		// Clears the even-level selection state for the fresh board.
		m_clickNum = 0;

		m_clickH = -1;
		m_clickW = -1;
		//行列提示条
		m_line = Instantiate(m_linePrefab);
		m_line.transform.position = new Vector3 (5.3f, 4f);
		m_line.transform.SetParent(m_parent.transform);
		// The strip's tips are centred on this child's position and parented to it.
		m_tipRect = m_line.transform.Find("rect").gameObject;

		// Both strips start at the same left edge, set by the longer one. For example, m_Num=3 and
		// m_Num1=2 give maxLength 3, so row tips sit at offsets -0.36, 0, 0.36 and column tips at
		// -0.36, 0.
		int maxLength = m_Num[m_currentTest]>=m_Num1[m_currentTest] ? m_Num[m_currentTest] : m_Num1[m_currentTest];
		for(int i=0;i<m_Num[m_currentTest];i++)
		{
			m_tipUp.Add( Instantiate (m_TipsPrefab.transform.Find(m_tipsNum[m_currentTest][i].ToString()).gameObject ) );
			m_tipUp[i].transform.position = new Vector3(m_tipRect.transform.position.x-(maxLength-1)*0.18f+i*0.36f,m_tipRect.transform.position.y);
			m_tipUp[i].transform.Find ("U").gameObject.SetActive (true);
			m_tipUp [i].transform.SetParent (m_tipRect.transform);
		}
		for(int i=0;i<m_Num1[m_currentTest];i++)
		{
			m_tipDown.Add( Instantiate (m_TipsPrefab.transform.Find(m_tipsNum[m_currentTest][i].ToString()).gameObject ) );
			m_tipDown[i].transform.position = new Vector3(m_tipRect.transform.position.x-(maxLength-1)*0.18f+i*0.36f,m_tipRect.transform.position.y);
			m_tipDown[i].transform.Find ("D").gameObject.SetActive (true);
			m_tipDown [i].transform.SetParent (m_tipRect.transform);
		}

		//方格
		if(m_currentLevel<2)
		{
			// j is the row (y grows upward from -2.15) and i the column; the cell name "ji" is
			// parsed back into indices, e.g. "21" = row 2, column 1.
			for(int j=0;j<4;j++) 
			{
				for(int i=0;i<4;i++)
				{
					m_rect.Add(Instantiate(m_rectPrefab));
					m_rect[m_rect.Count-1].transform.position = new Vector3(-5.7f+i*1.89f,-2.15f+j*1.89f);
					m_rect[m_rect.Count-1].name = j.ToString ()+i.ToString ();
					// Only odd levels make the cells themselves clickable.
					if (m_currentLevel % 2 != 0)
					{
						m_rect[m_rect.Count-1].AddComponent<BoxCollider2D>();
						m_rect[m_rect.Count-1].AddComponent<OnMouseAction>();
					}

					m_rect[m_rect.Count-1].transform.SetParent(m_parent.transform);

					//列提示
					if(j==0)
					{
						// The bottom-row cell of column i carries i+1 "down" tips, so choosing
						// column c yields c+1 column tips.
						for(int n=0;n<(i+1);n++)
						{
							GameObject tips = Instantiate (m_TipsPrefab.transform.Find(m_tipsNum[m_currentTest][n].ToString()).gameObject);
							tips.name = "down";

							tips.transform.Find ("D").gameObject.SetActive (true);
							tips.transform.SetParent (m_rect [m_rect.Count-1].transform);
							// Centres the stack under the cell: with i=2, the three tips sit at x
							// offsets -0.36, 0, 0.36, 1.3 below the cell.
							tips.transform.position = new Vector3 (m_rect [m_rect.Count-1].transform.position.x - i * 0.18f+n*0.36f, m_rect [m_rect.Count-1].transform.position.y - 1.3f);
						}
						//列按键
						if (m_currentLevel % 2 == 0)
						{
							m_buttonDown.Add( Instantiate(m_buttonPrefab) ); 
							m_buttonDown[m_buttonDown.Count-1].AddComponent<BoxCollider2D>().size = new Vector2(1f,1.89f);
							m_buttonDown[m_buttonDown.Count-1].GetComponent<BoxCollider2D>().offset = new Vector2(0.3f,0f);
							m_buttonDown[m_buttonDown.Count-1].AddComponent<OnMouseAction>();
							m_buttonDown[m_buttonDown.Count-1].name = i.ToString();
							m_buttonDown[m_buttonDown.Count-1].transform.eulerAngles = new Vector3(0,0,90);
							m_buttonDown[m_buttonDown.Count-1].transform.localScale = new Vector3(1, m_rect[m_rect.Count-1].transform.localScale.y);
							m_buttonDown[m_buttonDown.Count-1].transform.position = new Vector3(m_rect[m_rect.Count-1].transform.position.x,-4.124f);
							m_buttonDown[m_buttonDown.Count-1].transform.SetParent (m_parent.transform);
						}
					}

					//行提示
					if(i==0)
					{
						//行按键
						if (m_currentLevel % 2 == 0)
						{
							m_buttonUp.Add( Instantiate(m_buttonPrefab) ); 
							m_buttonUp[m_buttonUp.Count-1].AddComponent<BoxCollider2D>().size = new Vector2(1f,1.89f);
							m_buttonUp[m_buttonUp.Count-1].GetComponent<BoxCollider2D>().offset = new Vector2(0.3f,0f);
							m_buttonUp[m_buttonUp.Count-1].AddComponent<OnMouseAction>();
							m_buttonUp[m_buttonUp.Count-1].name = j.ToString();
							m_buttonUp[m_buttonUp.Count-1].transform.localScale = new Vector3(1, m_rect[m_rect.Count-1].transform.localScale.y);
							m_buttonUp[m_buttonUp.Count-1].transform.position = new Vector3(-7.556f,m_rect[m_rect.Count-1].transform.position.y);
							m_buttonUp[m_buttonUp.Count-1].transform.SetParent (m_parent.transform);
						}

						// The first-column cell of row j carries j+1 "up" tips, stacked vertically
						// and centred on the cell 1.4 to its left.
						for(int m=0;m<(j+1);m++)
						{

							GameObject tips = Instantiate (m_TipsPrefab.transform.Find(m_tipsNum[m_currentTest][m].ToString()).gameObject);
							tips.name = "up";
							tips.transform.Find ("U").gameObject.SetActive (true);
							tips.transform.SetParent (m_rect [m_rect.Count-1].transform);
							tips.transform.position = new Vector3 (m_rect [m_rect.Count-1].transform.position.x - 1.4f, m_rect [m_rect.Count-1].transform.position.y + j * 0.18f - m * 0.36f);

						}
					}
				}
			}
		}
		else
		{
			// Same layout on a 5×5 grid, with cells, spacing and tip offsets scaled by 0.8 to fit.
			for(int j=0;j<5;j++) 
			{
				for(int i=0;i<5;i++)
				{
					m_rect.Add(Instantiate(m_rectPrefab));
					m_rect[m_rect.Count-1].transform.localScale = new Vector3(0.8f,0.8f);
					m_rect[m_rect.Count-1].transform.position = new Vector3(-5.89f+i*1.89f*0.8f,-2.3f+j*1.89f*0.8f);
					m_rect[m_rect.Count-1].name = j.ToString ()+i.ToString ();

					if (m_currentLevel % 2 != 0)
					{
						m_rect[m_rect.Count-1].AddComponent<BoxCollider2D>();
						m_rect[m_rect.Count-1].AddComponent<OnMouseAction>();
					}
					m_rect[m_rect.Count-1].transform.SetParent(m_parent.transform);

					//列提示
					if(j==0)
					{
						for(int n=0;n<(i+1);n++)
						{
							GameObject tips = Instantiate (m_TipsPrefab.transform.Find(m_tipsNum[m_currentTest][n].ToString()).gameObject);
							tips.name = "down";

							tips.transform.Find ("D").gameObject.SetActive (true);
							tips.transform.SetParent (m_rect [m_rect.Count-1].transform);

							tips.transform.position = new Vector3 (m_rect[m_rect.Count-1].transform.position.x - i * 0.18f*0.8f+n*0.36f*0.8f, m_rect [m_rect.Count-1].transform.position.y - 1.1f);
						}
						//列按键
						if (m_currentLevel % 2 == 0)
						{
							m_buttonDown.Add( Instantiate(m_buttonPrefab) ); 
							m_buttonDown[m_buttonDown.Count-1].AddComponent<BoxCollider2D>().size = new Vector2(1f,1.89f);
							m_buttonDown[m_buttonDown.Count-1].GetComponent<BoxCollider2D>().offset = new Vector2(0.3f,0f);
							m_buttonDown[m_buttonDown.Count-1].AddComponent<OnMouseAction>();
							m_buttonDown[m_buttonDown.Count-1].name = i.ToString();
							m_buttonDown[m_buttonDown.Count-1].transform.eulerAngles = new Vector3(0,0,90);
							m_buttonDown[m_buttonDown.Count-1].transform.localScale = new Vector3(1, m_rect[m_rect.Count-1].transform.localScale.y);
							m_buttonDown[m_buttonDown.Count-1].transform.position = new Vector3(m_rect[m_rect.Count-1].transform.position.x,-4.124f);
							m_buttonDown[m_buttonDown.Count-1].transform.SetParent (m_parent.transform);
						}
					}

					//行提示
					if(i==0)
					{
						//行按键
						if (m_currentLevel % 2 == 0)
						{
							m_buttonUp.Add( Instantiate(m_buttonPrefab) ); 
							m_buttonUp[m_buttonUp.Count-1].AddComponent<BoxCollider2D>().size = new Vector2(1f,1.89f);
							m_buttonUp[m_buttonUp.Count-1].GetComponent<BoxCollider2D>().offset = new Vector2(0.3f,0f);
							m_buttonUp[m_buttonUp.Count-1].AddComponent<OnMouseAction>();
							m_buttonUp[m_buttonUp.Count-1].name = j.ToString();
							m_buttonUp[m_buttonUp.Count-1].transform.localScale = new Vector3(1, m_rect[m_rect.Count-1].transform.localScale.y);
							m_buttonUp[m_buttonUp.Count-1].transform.position = new Vector3(-7.556f,m_rect[m_rect.Count-1].transform.position.y);
							m_buttonUp[m_buttonUp.Count-1].transform.SetParent (m_parent.transform);
						}

						for(int m=0;m<(j+1);m++)
						{
							GameObject tips = Instantiate (m_TipsPrefab.transform.Find(m_tipsNum[m_currentTest][m].ToString()).gameObject);
							tips.name = "up";
							tips.transform.Find ("U").gameObject.SetActive (true);
							tips.transform.SetParent (m_rect [m_rect.Count-1].transform);

							tips.transform.position = new Vector3 (m_rect[m_rect.Count-1].transform.position.x - 1.15f, m_rect [m_rect.Count-1].transform.position.y + j * 0.18f*0.8f - m * 0.36f*0.8f);
						}
					}
				}
			}
		}
			
		//iOS
		if (ResourceManager.Instance.isTablet)
		{
			// Hides the confirm button until something is previewed.
			ChangeiOSConfirmButton(false);
		}

		// Reset for each new board; Judge sets the final value.
		m_currentTestIsCorrect = true;

		p_player.transform.localScale = new Vector3(0.75f,0.75f,0);
		p_player.transform.position = new Vector3 (-9f, -4.5f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}


	protected override void MouseActions(GameObject sender, string eventString)
	{
		// The guard comes before base.MouseActions, so no event reaches the base class during a
		// judgement.
		if(m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);
		
		if(p_blocked)
		{
			return;
		}

		// Redo button
		if(sender == p_redo)
		{
			if(eventString == "down")
			{
				RedoCurrentTest();
			}
		}
		// Clicks on status-bar children are handled by the base class only and never count as
		// puzzle input.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		if(p_blocked)
		{
			return;
		}
		
		if(ResourceManager.Instance.isTablet)
		{
			// Any other object entering or being pressed replaces the pending preview: the old
			// highlight is cleared first, then the new one is drawn and confirm is shown.
			if(sender != p_iOSConfirmButton)
			{
				if(eventString == "enter" || eventString == "down")
				{
					if(m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
					}
					m_iosClickObj = sender;
					MouseEnter(m_iosClickObj);
					ChangeiOSConfirmButton(true);
				}
			}
			// Confirm commits the preview as a real press; if nothing was previewed, MouseDown
			// receives null.
			if(sender == p_iOSConfirmButton)
			{
				if(eventString == "down")
				{
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
					ChangeiOSConfirmButton(false);
				}
			}
		}
		else
		{
			// On desktop, enter, exit and down map directly to preview, clear and commit.
			if(eventString == "enter")
			{
				MouseEnter(sender);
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


	//OnMouseEnter
	private void MouseEnter(GameObject sender)
	{

		// On odd levels the sender is a cell. For "21" (parsed as 21), h = 21 % 10 = 1 is the
		// column and w = 21 / 10 = 2 is the row; cells "20", "01" and "11" light up, tracing the
		// L-shaped path to the row's left edge and the column's bottom edge.
		if(m_currentLevel % 2 ==1)
		{
			sender.transform.Find("blue").gameObject.SetActive(true);
			int h = int.Parse(sender.name) % 10;
			int w = int.Parse(sender.name) / 10;
			for (int i = 0; i < h; i++) {
				m_parent.transform.Find(w.ToString () + i.ToString ()).transform.Find("enter").gameObject.SetActive(true);
			}
			for (int j = 0; j < w; j++) {
				m_parent.transform.Find(j.ToString () + h.ToString ()).transform.Find("enter").gameObject.SetActive(true);
			}
		}
		else
		{
			sender.transform.Find("enter").gameObject.SetActive(true);
			// Scans the button lists only to learn whether the sender is a row or a column button;
			// button count equals grid size, so the whole row or column lights up.
			for (int i = 0; i < m_buttonUp.Count; i++) {
				if (m_buttonUp [i] == sender) {
					int h = int.Parse(sender.name);
					for (int j = 0; j < m_buttonUp.Count; j++) {
						m_parent.transform.Find (h.ToString () + j.ToString ()).transform.Find ("enter").gameObject.SetActive (true);
					}
				}
			}
			for (int i = 0; i < m_buttonDown.Count; i++) {
				if (m_buttonDown [i] == sender) {
					int h = int.Parse(sender.name);
					for (int j = 0; j < m_buttonDown.Count; j++) {
						m_parent.transform.Find (j.ToString () + h.ToString ()).transform.Find ("enter").gameObject.SetActive (true);
					}
				}
			}
		}	
	}

	//onMouseExit
	private void MouseExit(GameObject sender)
	{
		
		if(m_currentLevel% 2 ==1)
		{
			// Removes every cell highlight; odd levels have no buttons to clear.
			for(int i=0;i<m_rect.Count;i++)
			{
				m_rect[i].transform.Find("enter").gameObject.SetActive(false);
				m_rect[i].transform.Find("blue").gameObject.SetActive(false);
			}

		}
		else
		{
			for(int i=0;i<m_rect.Count;i++)
			{
				m_rect[i].transform.Find("enter").gameObject.SetActive(false);
				m_rect[i].transform.Find("blue").gameObject.SetActive(false);
			}
			for(int i=0;i<m_buttonUp.Count;i++)
			{
				m_buttonUp[i].transform.Find("enter").gameObject.SetActive(false);
			}
			for(int i=0;i<m_buttonDown.Count;i++)
			{
				m_buttonDown[i].transform.Find("enter").gameObject.SetActive(false);
			}

			// Re-lights a column or row already chosen by button, so a committed pick stays
			// visible when the pointer leaves another object.
			if (m_clickW >= 0)
			{
				m_buttonDown[m_clickW].transform.Find("enter").gameObject.SetActive(true);
				for (int i = 0; i < m_buttonDown.Count; i++) {
					m_parent.transform.Find (i.ToString () + m_clickW.ToString ()).transform.Find ("enter").gameObject.SetActive (true);
				}
			}
			if (m_clickH >= 0)
			{
				m_buttonUp[m_clickH].transform.Find("enter").gameObject.SetActive(true);
				for (int i = 0; i < m_buttonUp.Count; i++) {
					m_parent.transform.Find (m_clickH.ToString () + i.ToString ()).transform.Find ("enter").gameObject.SetActive (true);
				}
			}
		}	
	}

	//onMouseDown
	private void MouseDown(GameObject sender)
	{
		// Counted on both level types, but only the even-level branch reads it.
		m_clickNum++;
		if(m_currentLevel % 2 ==1)
		{
			// Blocks input until NewTest clears the flag.
			m_duringAnimation = true;

			sender.transform.Find("blue").gameObject.SetActive(true);
			int h = int.Parse(sender.name) % 10;
			int w = int.Parse(sender.name) / 10;
			for (int i = 0; i < h; i++) {
				m_parent.transform.Find(w.ToString () + i.ToString ()).transform.Find("enter").gameObject.SetActive(true);
			}
			for (int j = 0; j < w; j++) {
				m_parent.transform.Find(j.ToString () + h.ToString ()).transform.Find("enter").gameObject.SetActive(true);
			}

			//行列移动处理
			m_moveUp.Clear();
			m_moveDown.Clear();
			foreach(Transform t in m_parent.transform.Find (w.ToString () +"0"))
			{
				if (t.name == "up")
				{
					m_moveUp.Add(t.gameObject);
				}
			}
			foreach(Transform t in m_parent.transform.Find ("0"+ h.ToString ()))
			{
				if (t.name == "down")
				{
					m_moveDown.Add(t.gameObject);
				}
			}

			float scale = m_currentLevel> 1 ? 0.8f : 1;
			float x = 0;
			float y = 0;
			// Both moved stacks share a start x, centred on the sender using the count of
			// whichever strip is longer, and they end up overlapping on the chosen cell.
			if(m_tipUp.Count >= m_tipDown.Count)
			{
				x = sender.transform.position.x - (m_moveUp.Count-1) * 0.18f*scale;
			}
			else
			{
				x = sender.transform.position.x - (m_moveDown.Count-1) * 0.18f*scale;
			}
			y = sender.transform.position.y;

			for(int i=0;i<m_moveUp.Count;i++)
			{
				// The one-second move and fade to half alpha happen inside the 2-second wait at
				// the start of Judge.
				iTween.MoveTo(m_moveUp[i], iTween.Hash("x",x+i*0.36f*scale,"y",y,"easeType","linear","time",1f));
				iTween.ColorTo(m_moveUp[i], iTween.Hash("a",0.5f,"easeType","linear","time",1f));
			}
			for(int i=0;i<m_moveDown.Count;i++)
			{
				iTween.MoveTo(m_moveDown[i], iTween.Hash("x",x+i*0.36f*scale,"y",y,"easeType","linear","time",1f));
				iTween.ColorTo(m_moveDown[i], iTween.Hash("a",0.5f,"easeType","linear","time",1f));
			}
			// Passes the grid's cell scale so the strip tips shrink to the cell tips' size.
			StartCoroutine(Judge(m_currentLevel> 1 ? 0.8f : 1));
		}
		else
		{
			sender.transform.Find("enter").gameObject.SetActive(true);
			// Once a row is chosen, every row button loses its collider and OnMouseAction, so the
			// second press must come from a column button, and the reverse.
			for (int i = 0; i < m_buttonUp.Count; i++) {
				if (m_buttonUp [i] == sender) {
					m_clickH = int.Parse (sender.name);
					for (int j = 0; j < m_buttonUp.Count; j++) {
						Destroy (m_buttonUp [j].GetComponent<BoxCollider2D> ());
						Destroy (m_buttonUp [j].GetComponent<OnMouseAction> ());
						m_parent.transform.Find (m_clickH.ToString () + j.ToString ()).transform.Find ("enter").gameObject.SetActive (true);
					}
				}
			}
			for (int i = 0; i < m_buttonDown.Count; i++) {
				if (m_buttonDown [i] == sender) {
					m_clickW = int.Parse (sender.name);
					for (int j = 0; j < m_buttonDown.Count; j++) {
						Destroy (m_buttonDown [j].GetComponent<BoxCollider2D> ());
						Destroy (m_buttonDown [j].GetComponent<OnMouseAction> ());
						m_parent.transform.Find (j.ToString () + m_clickW.ToString ()).transform.Find ("enter").gameObject.SetActive (true);
					}
				}
			}
			// The second press means both m_clickH (row) and m_clickW (column) are set. Note the
			// names are reversed from the odd-level branch: here h is the row and w the column.
			if (m_clickNum > 1)
			{
				m_duringAnimation = true;

				int w = m_clickW;
				int h = m_clickH;

				// Highlights the chosen cell and the cells between it and the left column and
				// bottom row, the same L-shaped path as on odd levels.
				m_parent.transform.Find (h.ToString () + w.ToString ()).transform.Find("blue").gameObject.SetActive(true);
				for (int i = 0; i < w ; i++) {
					m_parent.transform.Find(h.ToString () + i.ToString ()).transform.Find("enter").gameObject.SetActive(true);
				}
				for (int i = 0; i < h ; i++) {
					m_parent.transform.Find(i.ToString () + w.ToString ()).transform.Find("enter").gameObject.SetActive(true);
				}

				//行列移动处理
				m_moveUp.Clear();
				m_moveDown.Clear();
				foreach(Transform t in m_parent.transform.Find (h.ToString () +"0"))
				{
					if (t.name == "up")
					{
						m_moveUp.Add(t.gameObject);
					}
				}
				foreach(Transform t in m_parent.transform.Find ("0"+ w.ToString ()))
				{
					if (t.name == "down")
					{
						m_moveDown.Add(t.gameObject);
					}
				}

				float scale = m_currentLevel> 1 ? 0.8f : 1;
				float x = 0;
				float y = 0;
				if(m_tipUp.Count >= m_tipDown.Count)
				{
					x = m_parent.transform.Find (h.ToString () + w.ToString ()).position.x - (m_moveUp.Count-1) * 0.18f*scale;
				}
				else
				{
					x = m_parent.transform.Find (h.ToString () + w.ToString ()).position.x - (m_moveDown.Count-1) * 0.18f*scale;
				}
				y = m_parent.transform.Find (h.ToString () + w.ToString ()).position.y;

				for(int i=0;i<m_moveUp.Count;i++)
				{
					iTween.MoveTo(m_moveUp[i], iTween.Hash("x",x+i*0.36f*scale,"y",y,"easeType","linear","time",1f));
					iTween.ColorTo(m_moveUp[i], iTween.Hash("a",0.5f,"easeType","linear","time",1f));
				}
				for(int i=0;i<m_moveDown.Count;i++)
				{
					iTween.MoveTo(m_moveDown[i], iTween.Hash("x",x+i*0.36f*scale,"y",y,"easeType","linear","time",1f));
					iTween.ColorTo(m_moveDown[i], iTween.Hash("a",0.5f,"easeType","linear","time",1f));
				}
				StartCoroutine(Judge(m_currentLevel> 1 ? 0.8f : 1));
			}
		}
	}

	//判断当前关卡对错，进入下一关卡
	protected override void NewTest()
	{
		// Destroy current
		Destroy (m_parent);
		// Destroying m_parent leaves these lists holding destroyed objects, so all of them are
		// emptied before BuildSectionUI refills them.
		m_tipUp.Clear ();
		m_tipDown.Clear ();
		m_moveUp.Clear ();
		m_moveDown.Clear ();
		m_rect.Clear ();
		m_error.Clear ();
		m_buttonUp.Clear ();
		m_buttonDown.Clear ();
		BuildSectionUI ();

		// The only place the input block is lifted, once the new board exists.
		m_duringAnimation = false;
	}
	
	private void RedoCurrentTest()
	{
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		// Status bar
		m_currentTestIsCorrect = false;
		
		// Throws away the current board and builds a fresh one with the same test's targets, since
		// m_currentTest does not change here.
		NewTest();
	}

	private void Finish()
	{
		p_player.SetActive(true);
		
		// Status bar
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress is the fraction of tests passed so far, e.g. passing the third of 7 gives
			// 3/7 ≈ 0.43.
			float step = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(step);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Compares the picked stacks with the target strip: every index present on both sides is
	/// paired and animated together, and every index present on only one side goes into m_error. f
	/// is the final scale of the strip tips.
	/// </summary>
	IEnumerator Judge(float f)
	{
		// Lets the one-second slide started in MouseDown finish, then adds a pause.
		yield return new WaitForSeconds(2f);

		//tip－移动
		if(m_tipUp.Count >= m_moveUp.Count)
		{
			for(int i=0;i<m_tipUp.Count;i++)
			{
				if(i<m_moveUp.Count)
				{
					// Raises the strip tip's sorting order so it draws above the half-faded tip it
					// lands on.
					m_tipUp[i].transform.Find ("U").GetComponent<SpriteRenderer>().sortingOrder += 1;
					iTween.MoveTo(m_tipUp[i], iTween.Hash("position",m_moveUp[i].transform.position,"easeType","linear","time",1f));
					iTween.ScaleTo(m_tipUp[i], iTween.Hash("x",f,"y",f,"easeType","linear","time",1f));
				}
				else
				{
					m_error.Add(m_tipUp[i]);
				}
			}

		}
		else
		{
			for(int i=0;i<m_moveUp.Count;i++)
			{
				if(i<m_tipUp.Count)
				{
					m_tipUp[i].transform.Find ("U").GetComponent<SpriteRenderer>().sortingOrder += 1;
					iTween.MoveTo(m_tipUp[i], iTween.Hash("position",m_moveUp[i].transform.position,"easeType","linear","time",1f));
					iTween.ScaleTo(m_tipUp[i], iTween.Hash("x",f,"y",f,"easeType","linear","time",1f));
				}
				else
				{
					m_error.Add(m_moveUp[i]);
				}
			}
		}
		// Column tips are paired the same way as the row tips above.
		if(m_tipDown.Count >= m_moveDown.Count)
		{
			for(int i=0;i<m_tipDown.Count;i++)
			{
				if(i<m_moveDown.Count)
				{
					m_tipDown[i].transform.Find ("D").GetComponent<SpriteRenderer>().sortingOrder += 1;
					iTween.MoveTo(m_tipDown[i], iTween.Hash("position",m_moveDown[i].transform.position,"easeType","linear","time",1f));
					iTween.ScaleTo(m_tipDown[i], iTween.Hash("x",f,"y",f,"easeType","linear","time",1f));
				}
				else
				{
					m_error.Add(m_tipDown[i]);
				}
			}
		}
		else
		{
			for(int i=0;i<m_moveDown.Count;i++)
			{
				if(i<m_tipDown.Count)
				{
					m_tipDown[i].transform.Find ("D").GetComponent<SpriteRenderer>().sortingOrder += 1;
					iTween.MoveTo(m_tipDown[i], iTween.Hash("position",m_moveDown[i].transform.position,"easeType","linear","time",1f));
					iTween.ScaleTo(m_tipDown[i], iTween.Hash("x",f,"y",f,"easeType","linear","time",1f));
				}
				else
				{
					m_error.Add(m_moveDown[i]);
				}
			}
		}
		// Waits for the one-second pairing moves before the result is judged.
		yield return new WaitForSeconds(1.1f);
		if(m_error.Count>0)
		{
			// Tracks the smallest x among the error tips while each one slides down to y = -5.25,
			// adjusted by the local y of its "D" child.
			float error = m_error[0].transform.position.x;
			m_currentTestIsCorrect = false;
			for(int i=0;i<m_error.Count;i++)
			{
				iTween.MoveTo(m_error[i], iTween.Hash("y",-5.25f-m_error[i].transform.Find("D").localPosition.y,"easeType","linear","time",1f));
				if(m_error[i].transform.position.x < error)
				{
					error = m_error[i].transform.position.x;
				}
			}
			yield return new WaitForSeconds(1f);
			// After the drop, the beacon is placed at the leftmost unpaired tip's x before the
			// failure is reported.
			p_beaconMiddle.transform.position = new Vector3(error,0,0);
			Finish();
		}
		else
		{
			// With no leftovers, both row and column counts matched, so the chosen cell was row
			// m_Num-1 and column m_Num1-1.
			m_currentTestIsCorrect = true;
			Finish();
		}

	}
}
