/*
 * Runs a grid-picking exercise: each of seven tests shows a target made of some up items and some
 * down items, and the player picks the grid cell whose row and column counts match it.
 * BuildSectionUI lays out a 4x4 or 5x5 grid under m_parent, where left-column cells carry row+1 up
 * items and bottom-row cells carry column+1 down items. Input flows from MouseActions to
 * MouseEnter, MouseExit and MouseDown; a pick pulls the matching items onto the chosen cell and
 * starts Judge, which pairs them against the target, drops the surplus and calls Finish. At level
 * 2 the pick is a row button then a column button instead of a cell. m_duringAnimation blocks
 * input while items move, and NewTest tears down m_parent and builds the next grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OZPaperJiJiManager : SectionManager
{
	#region Private Variables
	/// <summary>
	/// Root of every per-test object (line, target items, grid cells, their numbers, level-2
	/// buttons, demo copies); NewTest destroys it to clear a test in one step.
	/// </summary>
	private GameObject m_parent;
	/// <summary>
	/// Built once in BuildSectionUI and not parented to m_parent, so it survives NewTest; m_BKLine
	/// likewise, and only above level 1.
	/// </summary>
	private GameObject m_bg;
	private GameObject m_line;
	private GameObject m_BKLine;
	/// <summary>
	/// The child named "rect" of m_line; the target up and down items are laid out on it and
	/// parented to it.
	/// </summary>
	private GameObject m_tipRect;
	/// <summary>
	/// Tablet only: the object tapped and highlighted but not yet confirmed; cleared when the
	/// confirm button runs MouseDown on it.
	/// </summary>
	private GameObject m_iosClickObj;
	/// <summary>
	/// Index into m_Num, m_Num1 and m_tipsNum; Finish advances it only on a correct answer, so a
	/// failed test keeps its index.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True while items are moving; MouseActions ignores every event until ContinueClick or NewTest
	/// clears it.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Per-test target counts: m_Num up items and m_Num1 down items, so the correct cell is row
	/// m_Num-1, column m_Num1-1.
	/// </summary>
	private int[] m_Num;
	private int[] m_Num1;
	/// <summary>
	/// Per test, five digits that name which child of m_TipsPrefab shows each item at level 2 and
	/// above; digit n styles the n-th item of every item row.
	/// </summary>
	private int[][] m_tipsNum;
	/// <summary>
	/// Level 2 only: the column and row picked through the bottom and left buttons, -1 until
	/// picked; MouseExit uses them to keep chosen lines highlighted.
	/// </summary>
	private int m_clickW;
	private int m_clickH;
	/// <summary>
	/// Number of MouseDown calls in the current test; only the level-2 branch reads it, judging on
	/// the second pick.
	/// </summary>
	private int m_clickNum;
	
	private GameObject m_BK;
	private GameObject m_BGPrefab;
	private GameObject m_linePrefab;
	private GameObject m_rectPrefab;
	private GameObject m_upPrefab;
	private GameObject m_downPrefab;
	private GameObject m_buttonPrefab;
	private GameObject m_BKLinePrefab;
	private GameObject m_TipsPrefab;

	/// <summary>
	/// m_tipUp and m_tipDown hold the target items, m_moveUp and m_moveDown the items pulled to a
	/// chosen cell or the level-0 demo copies, and m_error the unpaired items Judge drops.
	/// </summary>
	private List<GameObject> m_tipUp=new List<GameObject>();
	private List<GameObject> m_tipDown=new List<GameObject>();
	private List<GameObject> m_moveUp=new List<GameObject>();
	private List<GameObject> m_moveDown=new List<GameObject>();
	private List<GameObject> m_rect=new List<GameObject>();
	private List<GameObject> m_error=new List<GameObject>();
	private List<GameObject> m_buttonUp=new List<GameObject>();
	private List<GameObject> m_buttonDown=new List<GameObject>();
	#endregion
	
	#region Constants
	private const int m_maxTest = 7;
	#endregion
	
	#region MonoBehaviour Methods	
	// Use this for initialization
	void Start () 
	{
		// LoadAssetBundle must run before InitGameVariables, which reads m_BK's sprite, and
		// m_currentTest must be 0 before BuildSectionUI indexes the per-test arrays.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
	#endregion

	#region SectionManager Implementation	
	protected override void LoadAssetBundle()
	{
		m_BK=p_assetBundle.LoadAsset<GameObject>("Section3_BK");
		m_BGPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_bg");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_line1");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_rect");
		m_upPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_up");
		m_downPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_down");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_button");
		m_BKLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_line");
		m_TipsPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Tips");
	}
	
	protected override void InitGameVariables()
	{
		m_currentLevel=GameController.Instance.currentLevel;
		m_Num=new int[m_maxTest];
		m_Num1=new int[m_maxTest];
		m_tipsNum=new int[m_maxTest][];
		for(int i=0;i<m_maxTest;i++)
		{
			m_tipsNum[i]=new int[5];
			for(int j=0;j<5;j++)
			{
				// Random.Range with ints excludes its upper bound, so each digit is 1 to 8.
				m_tipsNum[i][j]=Random.Range(1,9);
			}

			// Level 0, and the second half of level 3, use counts 1..5 for a 5-wide grid;
			// otherwise 1..4 for a 4-wide one. With 7 tests, i/7 >= 0.5 first holds at i = 4 (4/7
			// ≈ 0.57), so tests 4 to 6.
			if(m_currentLevel==0 || (m_currentLevel==3 && (float)i/(float)m_maxTest>=0.5f))
			{
				m_Num[i]=Random.Range(1,6);
				m_Num1[i]=Random.Range(1,6);
			}
			else
			{
				m_Num[i]=Random.Range(1,5);
				m_Num1[i]=Random.Range(1,5);
			}

			// Rerolls a test whose pair equals the previous test's: i-- cancels the loop's i++, so
			// the same index is generated again, digits included.
			if(i>0&&m_Num[i]==m_Num[i-1]&&m_Num1[i]==m_Num1[i-1])
			{
				i--;
			}
		}
		// Gives the scene's Background object this section's backdrop sprite.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_BK.GetComponent<SpriteRenderer>().sprite;
	}
	
	protected override void BuildSectionUI()
	{	
		//BG
		m_parent=new GameObject("Parent");
		// The background is only created on the first build; builds from NewTest reuse it.
		if(!m_bg)
		{
			m_bg = Instantiate(m_BGPrefab);
			m_bg.transform.position=new Vector3(-3.0f,0.45f);
			if(m_currentLevel>1)
			{
				m_BKLine = Instantiate(m_BKLinePrefab);
				m_BKLine.transform.position=new Vector3(-7.56f,0.47f,0);
			}
		}
		// Per-test pick state: no clicks yet, no row or column chosen.
		m_clickNum=0;
		m_clickH=-1;
		m_clickW=-1;
		
		//Line
		m_line = Instantiate(m_linePrefab);
		m_line.transform.position = new Vector3(5.3f,4.0f);
		m_line.transform.SetParent(m_parent.transform);
		m_tipRect=m_line.transform.Find("rect").gameObject;		
		// The longer of the two target rows; both rows are centered on its width so items line up
		// by index.
		int max=m_Num[m_currentTest]>=m_Num1[m_currentTest]?m_Num[m_currentTest]:m_Num1[m_currentTest];
		
		//UpTips & DownTips
		for(int i=0;i<m_Num[m_currentTest];i++)
		{
			// Levels 0 and 1 clone the up prefab with its child "1" shown; level 2 and up clone
			// the digit child of m_TipsPrefab chosen by m_tipsNum and show its "U" child.
			if(m_currentLevel<2)
			{
				m_tipUp.Add(Instantiate(m_upPrefab));
				m_tipUp[i].transform.Find("1").gameObject.SetActive(true);
			}
			else
			{
				m_tipUp.Add(Instantiate(m_TipsPrefab.transform.Find(m_tipsNum[m_currentTest][i].ToString()).gameObject));
				m_tipUp[i].transform.Find("U").gameObject.SetActive(true);
			}

			// Items sit 0.36 apart, centered on m_tipRect over max slots: with max = 3 the offsets
			// are -0.36, 0 and 0.36; a shorter row starts at the same left edge.
			m_tipUp[i].transform.position=new Vector3(m_tipRect.transform.position.x-(max-1)*0.18f+i*0.36f,m_tipRect.transform.position.y);
			m_tipUp[i].transform.SetParent(m_tipRect.transform);
		}	
		for(int i=0;i<m_Num1[m_currentTest];i++)
		{
			if(m_currentLevel<2)
			{
				m_tipDown.Add(Instantiate(m_downPrefab));
				m_tipDown[i].transform.Find("1").gameObject.SetActive(true);
			}
			else
			{
				m_tipDown.Add(Instantiate(m_TipsPrefab.transform.Find(m_tipsNum[m_currentTest][i].ToString()).gameObject));
				m_tipDown[i].transform.Find("D").gameObject.SetActive(true);
			}

			m_tipDown[i].transform.position=new Vector3(m_tipRect.transform.position.x-(max-1)*0.18f+i*0.36f,m_tipRect.transform.position.y);
			m_tipDown[i].transform.SetParent(m_tipRect.transform);
		}
		
		//Rectangle
		GameObject number;
		// Grid side: 5 at level 0 and for the second half of tests above level 2, else 4; combined
		// with the count ranges in InitGameVariables, a cell exists for every target.
		int width=4;
		if(m_currentLevel==0 || (m_currentLevel>2 && (float)m_currentTest/(float)m_maxTest>=0.5f))
		{
			width=5;
		}
		for(int i=0;i<width;i++)
		{
			for(int j=0;j<width;j++)
			{
				m_rect.Add(Instantiate(m_rectPrefab));
				if(width==5)
				{
					// The 5-wide grid is scaled to 0.8, so the 1.89 cell pitch becomes 1.512.
					m_rect[m_rect.Count-1].transform.localScale=new Vector3(0.8f,0.8f);
					m_rect[m_rect.Count-1].transform.position=new Vector3(-5.89f+j*1.89f*0.8f,-2.3f+i*1.89f*0.8f);
				}
				else
				{
					m_rect[m_rect.Count-1].transform.position=new Vector3(-5.7f+j*1.89f,-2.15f+i*1.89f);
				}
				// Cells are named row digit then column digit, e.g. row 2, column 3 is "23"; the
				// mouse code finds cells by this name and parses it back.
				m_rect[m_rect.Count-1].name=i.ToString()+j.ToString();

				// At level 2 cells take no clicks; only the row and column buttons do.
				if(m_currentLevel!=2)
				{
					m_rect[m_rect.Count-1].AddComponent<BoxCollider2D>();
					m_rect[m_rect.Count-1].AddComponent<OnMouseAction>();
				}

				m_rect[m_rect.Count-1].transform.SetParent(m_parent.transform);

				//DownNumber
				if(i==0)
				{
					for(int n=0;n<j+1;n++)
					{
						if(m_currentLevel<2)
						{
							number=Instantiate(m_downPrefab);
							number.transform.Find("3").gameObject.SetActive(true);
						}
						else
						{
							number=Instantiate(m_TipsPrefab.transform.Find(m_tipsNum[m_currentTest][n].ToString()).gameObject);
							number.transform.Find("D").gameObject.SetActive(true);
							number.transform.localScale=new Vector3(0.8f,0.8f);
						}

						number.name="down";
						number.transform.SetParent(m_rect[m_rect.Count-1].transform);
						if(width==4)
						{
							number.transform.position=new Vector3(m_rect[m_rect.Count-1].transform.position.x-j*0.18f+n*0.36f,m_rect[m_rect.Count-1].transform.position.y-1.3f);
						}
						else
						{
							number.transform.position=new Vector3(m_rect[m_rect.Count-1].transform.position.x-j*0.18f*0.8f+n*0.36f*0.8f,m_rect[m_rect.Count-1].transform.position.y-1.1f);
						}
					}

					// Level 2 adds one clickable button under each column, rotated 90 degrees and
					// named by the column index.
					if(m_currentLevel==2)
					{
						m_buttonDown.Add(Instantiate(m_buttonPrefab));
						m_buttonDown[m_buttonDown.Count-1].AddComponent<BoxCollider2D>().size=new Vector2(1,1.89f);
						m_buttonDown[m_buttonDown.Count-1].GetComponent<BoxCollider2D>().offset=new Vector2(0.3f,0);
						m_buttonDown[m_buttonDown.Count-1].AddComponent<OnMouseAction>();
						m_buttonDown[m_buttonDown.Count-1].name=j.ToString();
						m_buttonDown[m_buttonDown.Count-1].transform.eulerAngles=new Vector3(0,0,90);
						m_buttonDown[m_buttonDown.Count-1].transform.localScale=new Vector3(1,m_rect[m_rect.Count-1].transform.localScale.y);
						m_buttonDown[m_buttonDown.Count-1].transform.position=new Vector3(m_rect[m_rect.Count-1].transform.position.x,-4.124f);
						m_buttonDown[m_buttonDown.Count-1].transform.SetParent(m_parent.transform);
					}
				}

				//UpNumber
				if(j==0)
				{
					for(int n=0;n<i+1;n++)
					{
						if(m_currentLevel<2)
						{
							number=Instantiate(m_upPrefab);
							number.transform.Find("3").gameObject.SetActive(true);
						}
						else
						{
							number=Instantiate(m_TipsPrefab.transform.Find(m_tipsNum[m_currentTest][n].ToString()).gameObject);
							number.transform.Find("U").gameObject.SetActive(true);
							number.transform.localScale=new Vector3(0.8f,0.8f);
						}

						number.name="up";
						number.transform.SetParent(m_rect[m_rect.Count-1].transform);
						if(width==4)
						{
							number.transform.position=new Vector3(m_rect[m_rect.Count-1].transform.position.x-1.45f,m_rect[m_rect.Count-1].transform.position.y+i*0.18f-n*0.36f);
						}
						else
						{
							number.transform.position=new Vector3(m_rect[m_rect.Count-1].transform.position.x-1.15f,m_rect[m_rect.Count-1].transform.position.y+i*0.18f*0.8f-n*0.36f*0.8f);
						}
					}

					// Level 2 adds one clickable button left of each row, named by the row index.
					if(m_currentLevel==2)
					{
						m_buttonUp.Add(Instantiate(m_buttonPrefab));
						m_buttonUp[m_buttonUp.Count-1].AddComponent<BoxCollider2D>().size=new Vector2(1,1.89f);
						m_buttonUp[m_buttonUp.Count-1].GetComponent<BoxCollider2D>().offset=new Vector2(0.3f,0);
						m_buttonUp[m_buttonUp.Count-1].AddComponent<OnMouseAction>();
						m_buttonUp[m_buttonUp.Count-1].name=i.ToString();
						m_buttonUp[m_buttonUp.Count-1].transform.localScale=new Vector3(1,m_rect[m_rect.Count-1].transform.localScale.y);
						m_buttonUp[m_buttonUp.Count-1].transform.position=new Vector3(-7.556f,m_rect[m_rect.Count-1].transform.position.y);
						m_buttonUp[m_buttonUp.Count-1].transform.SetParent(m_parent.transform);
					}
				}
			}
		}
		
		// Level 0 demonstrates the answer: copies of the target items fly for 1 second onto the
		// correct cell, and input stays blocked until ContinueClick.
		if(m_currentLevel==0)
		{
			m_duringAnimation=true;	
			float width_x=0f;
			float height_y=0f;
			// The correct cell: row = up count - 1, column = down count - 1, e.g. 3 up and 2 down
			// gives "21".
			GameObject moveTips=m_parent.transform.Find((m_tipUp.Count-1).ToString()+(m_tipDown.Count-1).ToString()).gameObject;
			// Left x of the centered copies at 0.8 scale, based on the longer target row; with 3
			// up items it lies (3-1)*0.18*0.8 = 0.288 left of the cell center.
			if(m_tipUp.Count>=m_tipDown.Count)
			{
				width_x=moveTips.transform.position.x-(m_tipUp.Count-1)*0.18f*0.8f;
			}
			else
			{
				width_x=moveTips.transform.position.x-(m_tipDown.Count-1)*0.18f*0.8f;
			}
			height_y=moveTips.transform.position.y;
			for(int i=0;i<m_tipUp.Count;i++)
			{
				GameObject temp=Instantiate(m_upPrefab);
				temp.transform.Find("1").gameObject.SetActive(true);
				temp.transform.position=m_tipUp[i].transform.position;
				m_moveUp.Add(temp);
				m_moveUp[i].transform.SetParent(moveTips.transform);
				iTween.MoveTo(temp,iTween.Hash("x",width_x+i*0.36f*0.8f,"y",height_y,"easeType","linear","time",1.0f));
			}
			for(int i=0;i<m_tipDown.Count;i++)
			{
				GameObject temp=Instantiate(m_downPrefab);
				temp.transform.position=m_tipDown[i].transform.position;
				temp.transform.Find("1").gameObject.SetActive(true);
				m_moveDown.Add(temp);
				m_moveDown[i].transform.SetParent(moveTips.transform);
				iTween.MoveTo(temp,iTween.Hash("x",width_x+i*0.36f*0.8f,"y",height_y,"easeType","linear","time",1.0f));
			}
			
			// Fires just after the 1-second moves end.
			Invoke("ContinueClick",1.1f);
		}
		
		if(ResourceManager.Instance.isTablet)
		{
			// No object is selected yet, so the confirm button starts in its off state.
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = true;
		// Shrinks the player to the bottom-left corner and gives it a high sorting order so it
		// draws over the grid.
		p_player.transform.localScale=new Vector3(0.6f,0.6f,0.0f);
		p_player.transform.position=new Vector3(-9.0f,-4.5f,0.0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder=100;
	}
	
	/// <summary>
	/// Ends the level-0 demo: switches each copy from child "1" to child "2" and reopens input.
	/// </summary>
	private void ContinueClick()
	{
		for(int i=0;i<m_moveUp.Count;i++)
		{
			m_moveUp[i].transform.Find("2").gameObject.SetActive(true);
			m_moveUp[i].transform.Find("1").gameObject.SetActive(false);
		}
		for(int i=0;i<m_moveDown.Count;i++)
		{
			m_moveDown[i].transform.Find("2").gameObject.SetActive(true);
			m_moveDown[i].transform.Find("1").gameObject.SetActive(false);
		}

		m_duringAnimation=false;
	}

	/// <summary>
	/// Routes input: nothing while items move, redo on press, status bar objects ignored; tablets
	/// select on tap and act on confirm, other builds act on enter, exit and down directly.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if(m_duringAnimation)
		{
			return;
		}

		base.MouseActions(sender, eventString);
		
		if(p_blocked)
		{
			return;
		}
		
		//Redo Button Pressed
		if(sender == p_redo)
		{
			if(eventString == "down")
			{
				RedoCurrentTest();
			}
		}
		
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
			//We have a tablet build, and the user taps on a shape
			if(sender != p_iOSConfirmButton)
			{	
				if(eventString == "enter" || eventString == "down")
				{
					if(m_iosClickObj)
					{
						// Clears the previous selection's highlight before highlighting the new
						// one.
						MouseExit(m_iosClickObj);
					}
					m_iosClickObj = sender;
					MouseEnter(sender);
					ChangeiOSConfirmButton(true);
				}
			}
			
			//iOS Confirm Button Pressed
			if(sender == p_iOSConfirmButton && eventString == "down")
			{
				// Acts on the stored selection, not on the confirm button itself.
				MouseDown(m_iosClickObj);
				
				m_iosClickObj = null;
				ChangeiOSConfirmButton(false);
			}
		}
		else
		{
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

	/// <summary>
	/// Hover preview: outside level 2 it lights the cell blue and marks the cells left of it in its
	/// row and below it in its column; at level 2 it lights the whole row or column of the hovered
	/// button.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		if(m_currentLevel!=2)
		{
			sender.transform.Find("blue").gameObject.SetActive(true);
			// Name "23" parses to 23: i = 3 is the column and j = 2 the row, the reverse of
			// BuildSectionUI's i and j.
			int i=int.Parse(sender.name)%10;
			int j=int.Parse(sender.name)/10;
			
			for(int o=0;o<i;o++)
			{
				m_parent.transform.Find(j.ToString()+o.ToString()).Find("enter").gameObject.SetActive(true);
			}
			
			for(int o=0;o<j;o++)
			{
				m_parent.transform.Find(o.ToString()+i.ToString()).Find("enter").gameObject.SetActive(true);
			}
		}
		else
		{
			sender.transform.Find("enter").gameObject.SetActive(true);
			for(int i=0;i<m_buttonUp.Count;i++)
			{
				if(m_buttonUp[i]==sender)
				{
					int j=int.Parse(sender.name);
					for(int o=0;o<m_buttonUp.Count;o++)
					{
						m_parent.transform.Find(j.ToString()+o.ToString()).Find("enter").gameObject.SetActive(true);
					}
				}
			}
			for(int i=0;i<m_buttonDown.Count;i++)
			{
				if(m_buttonDown[i]==sender)
				{
					int j=int.Parse(sender.name);
					for(int o=0;o<m_buttonDown.Count;o++)
					{
						m_parent.transform.Find(o.ToString()+j.ToString()).Find("enter").gameObject.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears every hover mark; at level 2 it then restores the marks of a row or column already
	/// picked, so a pick stays visible after the pointer leaves.
	/// </summary>
	private void MouseExit(GameObject sender)
	{
		if(m_currentLevel!=2)
		{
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
			// Restores the highlight of a column already chosen, and below that of a chosen row.
			if(m_clickW>=0)
			{
				m_buttonDown[m_clickW].transform.Find("enter").gameObject.SetActive(true);
				for(int i=0;i<m_buttonDown.Count;i++)
				{
					m_parent.transform.Find(i.ToString()+m_clickW.ToString()).Find("enter").gameObject.SetActive(true);
				}
			}
			if(m_clickH>=0)
			{
				m_buttonUp[m_clickH].transform.Find("enter").gameObject.SetActive(true);
				for(int i=0;i<m_buttonUp.Count;i++)
				{
					m_parent.transform.Find(m_clickH.ToString()+i.ToString()).Find("enter").gameObject.SetActive(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Commits a pick. Outside level 2 the cell gathers the up items of its row's left cell and the
	/// down items of its column's bottom cell, fading them to half alpha as they move onto it, and
	/// Judge decides. At level 2 each click fixes a row or column, and the second does the same
	/// gathering at their crossing.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		m_clickNum++;
		if(m_currentLevel!=2)
		{
			// Blocks input until NewTest rebuilds the grid.
			m_duringAnimation=true;
			sender.transform.Find("blue").gameObject.SetActive(true);
			int i=int.Parse(sender.name)%10;
			int j=int.Parse(sender.name)/10;
			
			for(int o=0;o<i;o++)
			{
				m_parent.transform.Find(j.ToString()+o.ToString()).Find("enter").gameObject.SetActive(true);
			}
			
			for(int o=0;o<j;o++)
			{
				m_parent.transform.Find(o.ToString()+i.ToString()).Find("enter").gameObject.SetActive(true);
			}
			
			// For cell "23" the up items come from "20" (3 of them) and the down items from "03"
			// (4 of them).
			m_moveUp.Clear();
			m_moveDown.Clear();
			foreach(Transform tran in m_parent.transform.Find(j.ToString()+"0"))
			{
				if(tran.name=="up")
				{
					m_moveUp.Add(tran.gameObject);
				}
			}
			foreach(Transform tran in m_parent.transform.Find("0"+i.ToString()))
			{
				if(tran.name=="down")
				{
					m_moveDown.Add(tran.gameObject);
				}
			}
			// Items and cells are drawn at 0.8 at level 0 and above level 1, so spacing shrinks to
			// match; level 1 keeps 1.0.
			float scale=1.0f;
			if(m_currentLevel==0 || m_currentLevel>1)
			{
				scale=0.8f;
			}
			float width_x=0f;
			float height_y=0f;
			// Left x of the centered group: 3 moved up items at scale 0.8 start 0.288 left of the
			// cell; which list sets it follows the target row lengths.
			if(m_tipUp.Count>=m_tipDown.Count)
			{
				width_x=sender.transform.position.x-(m_moveUp.Count-1)*0.18f*scale;
			}
			else
			{
				width_x=sender.transform.position.x-(m_moveDown.Count-1)*0.18f*scale;
			}
			height_y=sender.transform.position.y;
			for(int a=0;a<m_moveUp.Count;a++)
			{
				iTween.MoveTo(m_moveUp[a],iTween.Hash("x",width_x+a*0.36f*scale,"y",height_y,"easeType","linear","time",1.0f));
				iTween.ColorTo(m_moveUp[a],iTween.Hash("a",0.5f,"easeType","linear","time",1.0f));
			}
			for(int a=0;a<m_moveDown.Count;a++)
			{
				iTween.MoveTo(m_moveDown[a],iTween.Hash("x",width_x+a*0.36f*scale,"y",height_y,"easeType","linear","time",1.0f));
				iTween.ColorTo(m_moveDown[a],iTween.Hash("a",0.5f,"easeType","linear","time",1.0f));
			}

			// Judge waits for these 1-second moves before comparing.
			StartCoroutine(Judge(scale));
		}
		else
		{
			// Level 2: marks the pressed button; the two loops find out whether it is a row or a
			// column button.
			sender.transform.Find("enter").gameObject.SetActive(true);
			for(int i=0;i<m_buttonUp.Count;i++)
			{
				if(m_buttonUp[i]==sender)
				{
					m_clickH=int.Parse(sender.name);
					for(int j=0;j<m_buttonUp.Count;j++)
					{
						// Removing the collider and handler from every button in that set stops a
						// second row pick in this test; the column loop below does the same for
						// columns.
						Destroy(m_buttonUp[j].GetComponent<BoxCollider2D>());
						Destroy(m_buttonUp[j].GetComponent<OnMouseAction>());
						m_parent.transform.Find(m_clickH.ToString()+j.ToString()).Find("enter").gameObject.SetActive(true);
					}
				}
			}
			for(int i=0;i<m_buttonDown.Count;i++)
			{
				if(m_buttonDown[i]==sender)
				{
					m_clickW=int.Parse(sender.name);
					for(int j=0;j<m_buttonDown.Count;j++)
					{
						Destroy(m_buttonDown[j].GetComponent<BoxCollider2D>());
						Destroy(m_buttonDown[j].GetComponent<OnMouseAction>());
						m_parent.transform.Find(j.ToString()+m_clickW.ToString()).Find("enter").gameObject.SetActive(true);
					}
				}
			}
			// Second pick: row and column are both set, so the crossing cell is gathered and
			// judged like a direct cell pick.
			if(m_clickNum>1)
			{
				m_duringAnimation=true;
				int mW=m_clickW;
				int mH=m_clickH;
				
				m_parent.transform.Find(mH.ToString()+mW.ToString()).Find("blue").gameObject.SetActive(true);
				
				for(int i=0;i<mW;i++)
				{
					m_parent.transform.Find(mH.ToString()+i.ToString()).Find("enter").gameObject.SetActive(true);
				}
				
				for(int i=0;i<mH;i++)
				{
					m_parent.transform.Find(i.ToString()+mW.ToString()).Find("enter").gameObject.SetActive(true);
				}
				
				m_moveUp.Clear();
				m_moveDown.Clear();
				foreach(Transform tran in m_parent.transform.Find(mH.ToString()+"0"))
				{
					if(tran.name=="up")
					{
						m_moveUp.Add(tran.gameObject);
					}
				}
				foreach(Transform tran in m_parent.transform.Find("0"+mW.ToString()))
				{
					if(tran.name=="down")
					{
						m_moveDown.Add(tran.gameObject);
					}
				}
				
				float scale=1.0f;
				if(m_currentLevel==0 || m_currentLevel>1)
				{
					scale=0.8f;
				}
				float width_x=0f;
				float height_y=0f;
				if(m_tipUp.Count>=m_tipDown.Count)
				{
					width_x=m_parent.transform.Find(mH.ToString()+mW.ToString()).position.x-(m_moveUp.Count-1)*0.18f*scale;
				}
				else
				{
					width_x=m_parent.transform.Find(mH.ToString()+mW.ToString()).position.x-(m_moveDown.Count-1)*0.18f*scale;
				}
				height_y=m_parent.transform.Find(mH.ToString()+mW.ToString()).position.y;
				for(int i=0;i<m_moveUp.Count;i++)
				{
					iTween.MoveTo(m_moveUp[i],iTween.Hash("x",width_x+i*0.36f*scale,"y",height_y,"easeType","linear","time",1.0f));
					iTween.ColorTo(m_moveUp[i],iTween.Hash("a",0.5f,"easeType","linear","time",1.0f));
				}
				for(int i=0;i<m_moveDown.Count;i++)
				{
					iTween.MoveTo(m_moveDown[i],iTween.Hash("x",width_x+i*0.36f*scale,"y",height_y,"easeType","linear","time",1.0f));
					iTween.ColorTo(m_moveDown[i],iTween.Hash("a",0.5f,"easeType","linear","time",1.0f));
				}
				
				StartCoroutine(Judge(scale));
			}
		}
	}
	
	/// <summary>
	/// Destroying m_parent removes every per-test object at once; the lists still hold references
	/// to them, so they are emptied before BuildSectionUI refills them.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_parent);
		m_tipUp.Clear();
		m_tipDown.Clear();
		m_moveUp.Clear();
		m_moveDown.Clear();
		m_rect.Clear();
		m_error.Clear();
		m_buttonUp.Clear();
		m_buttonDown.Clear();

		m_duringAnimation=false;

		BuildSectionUI();
	}

	/// <summary>
	/// Rebuilds the current test from scratch with the same index and counts, turning off the
	/// tablet confirm button first.
	/// </summary>
	private void RedoCurrentTest()
	{
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		
		NewTest();
	}
	
	/// <summary>
	/// Shows the player and reports the outcome; on success the index advances, so successPerc is
	/// the share of tests done, e.g. 3/7 ≈ 0.43 after the third correct test.
	/// </summary>
	private void Finish()
	{
		p_player.SetActive(true);
		
		if (m_currentTestIsCorrect)
		{			
			m_currentTest++;
			float successPerc = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(successPerc);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Scores a pick after the gather: target item k pairs with moved item k in each direction,
	/// paired targets fly onto their partners and shrink to f, and every unpaired item on either
	/// side goes to m_error. Any error marks the test wrong.
	/// </summary>
	IEnumerator Judge(float f)
	{
		// Final target scale: level 0 gets 0.8*0.8 = 0.64, level 1 gets 1.0*0.8 = 0.8, higher
		// levels keep the 0.8 passed in.
		if(m_currentLevel<2)
		{
			f*=0.8f;
		}
		// Lets the 1-second gather moves finish first.
		yield return new WaitForSeconds(2.0f);
		
		// Example: 2 target up items against 4 moved gives two pairs, and the last two moved items
		// go to m_error; 4 targets against 2 moved puts the last two targets there instead.
		if(m_tipUp.Count<m_moveUp.Count)
		{
			for(int i=0;i<m_moveUp.Count;i++)
			{
				if(i<m_tipUp.Count)
				{
					// Raises the target's sprite one sorting step so it draws over the item it
					// lands on.
					m_tipUp[i].transform.Find(m_currentLevel<2?"1":"U").GetComponent<SpriteRenderer>().sortingOrder+=1;
					iTween.MoveTo(m_tipUp[i],iTween.Hash("position",m_moveUp[i].transform.position,"easeType","linear","time",1.0f));
					iTween.ScaleTo(m_tipUp[i],iTween.Hash("x",f,"y",f,"easeType","linear","time",1.0f));
				}
				else
				{
					m_error.Add(m_moveUp[i]);
				}
			}
		}
		else
		{
			for(int i=0;i<m_tipUp.Count;i++)
			{
				if(i<m_moveUp.Count)
				{
					m_tipUp[i].transform.Find(m_currentLevel<2?"1":"U").GetComponent<SpriteRenderer>().sortingOrder+=1;
					iTween.MoveTo(m_tipUp[i],iTween.Hash("position",m_moveUp[i].transform.position,"easeType","linear","time",1.0f));
					iTween.ScaleTo(m_tipUp[i],iTween.Hash("x",f,"y",f,"easeType","linear","time",1.0f));
				}
				else
				{
					m_error.Add(m_tipUp[i]);
				}
			}
		}

		if(m_tipDown.Count<m_moveDown.Count)
		{
			for(int i=0;i<m_moveDown.Count;i++)
			{
				if(i<m_tipDown.Count)
				{
					m_tipDown[i].transform.Find(m_currentLevel<2?"1":"D").GetComponent<SpriteRenderer>().sortingOrder+=1;
					iTween.MoveTo(m_tipDown[i],iTween.Hash("position",m_moveDown[i].transform.position,"easeType","linear","time",1.0f));
					iTween.ScaleTo(m_tipDown[i],iTween.Hash("x",f,"y",f,"easeType","linear","time",1.0f));
				}
				else
				{
					m_error.Add(m_moveDown[i]);
				}
			}
		}
		else
		{
			for(int i=0;i<m_tipDown.Count;i++)
			{
				if(i<m_moveDown.Count)
				{
					m_tipDown[i].transform.Find(m_currentLevel<2?"1":"D").GetComponent<SpriteRenderer>().sortingOrder+=1;
					iTween.MoveTo(m_tipDown[i],iTween.Hash("position",m_moveDown[i].transform.position,"easeType","linear","time",1.0f));
					iTween.ScaleTo(m_tipDown[i],iTween.Hash("x",f,"y",f,"easeType","linear","time",1.0f));
				}
				else
				{
					m_error.Add(m_tipDown[i]);
				}
			}
		}
		// Waits out the 1-second pairing moves.
		yield return new WaitForSeconds(1.1f);

		if (m_error.Count>0)
		{
			// Tracks the leftmost error x, where the beacon is placed after the drop.
			float beaconMoveX=m_error[0].transform.position.x;
			m_currentTestIsCorrect=false;
			for(int i=0;i<m_error.Count;i++)
			{				
				// Drops each error item to y = -5.25, offset by the local y of its "1" or "D"
				// child.
				iTween.MoveTo(m_error[i],iTween.Hash("y",-5.25f-m_error[i].transform.Find(m_currentLevel<2?"1":"D").localPosition.y,"easeType","linear","time",1.0f));
				if(m_error[i].transform.position.x<beaconMoveX)
				{
					beaconMoveX=m_error[i].transform.position.x;
				}
			}
			yield return new WaitForSeconds(1.0f);
			// Moves the beacon to the leftmost dropped item once the drop has ended.
			p_beaconMiddle.transform.position=new Vector3(beaconMoveX,0,0);
			Finish();
		}
		else
		{	
			// No unpaired items means both moved counts matched the target counts.
			m_currentTestIsCorrect=true;
			Finish();
		}
	}
	#endregion
}
