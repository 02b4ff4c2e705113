/*
 * Runs a grid pattern puzzle. A board of 1000 checkerboard cells is built under one parent, and
 * each level draws a series of growing shapes on it: the first few are shown as filled examples
 * and the rest are answer groups the player must select. Clicks toggle cell selection through
 * MouseActions and MouseDown. Pressing the go button calls judge, which compares the selection
 * with the current answer group, marks mistakes, and then either slides the board left to the next
 * group via ContinueClick or ends the test through Finish. m_clickNum, m_clickObjArray and
 * m_correctRectArray are the shared state tying these steps together, and NewTest destroys the
 * parent and rebuilds everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SASPRobotPatternsManager : SectionManager
{
	private GameObject m_parent;
	private GameObject m_clickObj;

	private GameObject m_renTou;
	private GameObject m_go;

	/// <summary>
	/// Cells currently selected, in click order; the last entry is where m_renTou sits, and their
	/// x-span sets the board shift in judge.
	/// </summary>
	private List<GameObject> m_clickObjArray = new List<GameObject>();

	/// <summary>
	/// One list of cells per answer step, in order; judge compares step m_clickNum-1 with the
	/// selection, and the test ends when m_clickNum reaches its count.
	/// </summary>
	private List<List<GameObject>> m_correctRectArray = new List<List<GameObject>>(); 
	
	/// <summary>
	/// Selected cells that are not in the current answer group; judge marks them with their redD
	/// child.
	/// </summary>
	private List<GameObject> m_error1 = new List<GameObject>();  
	/// <summary>
	/// Answer cells the player left unselected; judge marks them with their redX child.
	/// </summary>
	private List<GameObject> m_error2 = new List<GameObject>();

	/// <summary>
	/// Overwritten in InitGameVariables (2 on level 2, otherwise 1) and used as the divisor for
	/// progress in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
  
	/// <summary>
	/// Set when the go button is pressed and cleared by ContinueClick or NewTest; while set,
	/// MouseActions ignores all input.
	/// </summary>
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	
	/// <summary>
	/// Number of answer groups judged in this build; after judge increments it, it also indexes the
	/// next group for ContinueClick.
	/// </summary>
	private int m_clickNum;

	/// <summary>
	/// Tablet only: once a press has started, entering another cell moves the tracked cell instead
	/// of needing a new press.
	/// </summary>
	private bool m_OnClick;

	/// <summary>
	/// Level 3 only: for each answer group, the cross without its four end cells; these are
	/// pre-selected so the player only adds the tips.
	/// </summary>
	private List<List<GameObject>> m_lv4 = new List<List<GameObject>>();
	
	private GameObject m_BKPrefab;

	private GameObject m_rect1Prefab;
	private GameObject m_rect2Prefab;

	private GameObject m_RenTouPrefab;

	private GameObject m_goPrefab;

	private void Start()
	{
		BuildCommonUI();
    
		// Must run before InitGameVariables, which reads the background sprite from m_BKPrefab.
		LoadAssetBundle();
    
		InitGameVariables();
    
		// Reset before the build because SetScene3 picks its diagonal direction from
		// m_currentTest.
		m_currentTest = 0;
    
		BuildSectionUI();
	}
  
  	private void Update()
  	{
   		// Only while the test is still correct; judge clears the flag on a mistake so that
   		// MoveRenTou can animate m_renTou without Update overriding its position.
   		if(m_currentTestIsCorrect && !p_blocked)
		{
    		// With nothing selected, the figure follows the pointer at depth 10 with its yingzi
    		// child hidden; otherwise it snaps to the last selected cell and shows that child.
    		if(m_clickObjArray.Count < 1)
			{
     			m_renTou.transform.Find("yingzi").gameObject.SetActive(false);
				
				m_renTou.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
    		}
			else
			{
				m_renTou.transform.position = m_clickObjArray[m_clickObjArray.Count-1].transform.position;
				m_renTou.transform.Find("yingzi").gameObject.SetActive(true);
			}
  		}
  	}
  
	protected override void LoadAssetBundle()
	{
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_bg");
		
		m_rect1Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_rect1");
		m_rect2Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_rect2");
		
		m_RenTouPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_zw");
		
		m_goPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_button");
	}
  
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
	  
		m_duringAnimation = false;
		
		if(m_currentLevel == 2)
		{
			m_maxTest = 2;
		}
		else
		{
			m_maxTest = 1;
		}
	    
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
	}
  
	protected override void BuildSectionUI()
	{
		// Everything built here hangs under m_parent, so NewTest can drop the whole board with one
		// Destroy and judge can slide it with one tween.
		m_parent = new GameObject("Parent");
		
		
		m_renTou = Instantiate(m_RenTouPrefab);
		m_renTou.transform.position = Vector3.zero;
		m_renTou.transform.SetParent(m_parent.transform);
		
		m_go = Instantiate(m_goPrefab);
		m_go.transform.position = new Vector3(-7, -5.4f, 0f);
		m_go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
		m_go.transform.SetParent(m_parent.transform);
		// Starts hidden and half transparent; MouseDown shows it once at least one cell is
		// selected, and MouseEnetr makes it opaque on hover.
		m_go.SetActive(false);

  
		GameObject rect;
    
		// Reset per build so judge starts again from the first answer group.
		m_clickNum = 0;
		m_OnClick = false;
		// Builds 100 columns of 10 cells, 0.9 units apart. Cell i sits in column i/10 and row i%10
		// and is named i, so the scene setups find a cell by the name column*10+row. The prefab
		// alternates per cell and flips every column, giving a checkerboard. Example: cell 23 is
		// column 2, row 3, at x -5.75, y -1.65.
		for(int i = 0; i < 1000; i++)
		{
			if((i/10)%2 == 0)
			{
				if(i%2 == 0)
				{
					rect = Instantiate(m_rect1Prefab);
				}
				else
				{
					rect = Instantiate(m_rect2Prefab);
				}
			}
			else
			{
				if(i%2 == 0)
				{
					rect = Instantiate(m_rect2Prefab);
				}
				else
				{
					rect = Instantiate(m_rect1Prefab);
				}
			}
			
			rect.transform.position = new Vector3(-7.55f + (i/10)*0.9f, -4.35f + (i%10)*0.9f, 0f);
			
			rect.name = i.ToString();
			
			rect.transform.SetParent(m_parent.transform);
    
			rect.AddComponent<OnMouseAction>();
		}
		
		
		if(m_currentLevel == 0)
		{
			SetScene1();
		}
		else if(m_currentLevel == 1)
		{
			SetScene2();
		}
		else if(m_currentLevel == 2)
		{
			SetScene3();
		}
		else if(m_currentLevel == 3)
		{
			SetScene4();
		}
	    
		// A fresh build starts as correct; judge sets it false on a mistake.
		m_currentTestIsCorrect = true;
	    
		ChangeiOSConfirmButton(false);
		
		p_player.transform.position = new Vector3(-9f, -4.0f, 0f);
	}
  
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
    
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
    
		// Status bar children never reach the cell logic below.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		// Cells left of -8 or right of 8 are off screen, since the board runs to about x 81.6 and
		// shifts left over time, so they do not react.
		if(sender.transform.position.x < -8.0f || sender.transform.position.x > 8.0f)
		{
			return;
		}
		
		// On tablets a cell is committed on release: a down or a drag entry tracks and previews
		// the cell under the finger, exit drops it, and up passes it to MouseDown. Elsewhere,
		// enter, exit and down map straight to hover and click.
		if(ResourceManager.Instance.isTablet)
		{
			if(sender != p_iOSConfirmButton)
			{
				if( (eventString == "enter" && m_OnClick) || eventString == "down" )
		  		{
					m_OnClick = true;
					if(m_clickObj)
					{
						MouseExit(m_clickObj);
					}
					m_clickObj = sender;
			    	MouseEnetr(sender);
		  		}
		  		
		  		if(eventString == "exit" && m_clickObj != null)
		  		{
				  	if(sender == m_clickObj)
			  		{
			    		MouseExit(m_clickObj);
			    		m_clickObj = null;
		  			}
				}
		  		
				if(eventString == "up" && m_clickObj != null)
				{
					MouseDown(m_clickObj);
					m_clickObj = null;
				}
			}
		}
		else
		{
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
  
	
	private void MouseDown(GameObject sender)
	{
		// A cell click toggles the cell's membership in the selection and its enter highlight; the
		// go button instead locks input and calls judge.
		if(sender != m_go)
		{
			bool isRepeat = false;
			for(int i = 0; i < m_clickObjArray.Count; i++)
			{
				if(sender == m_clickObjArray[i])
				{
					isRepeat = true;
					m_clickObjArray.Remove(m_clickObjArray[i]);
				}
			}
			if(isRepeat)
			{
				sender.transform.Find("enter").gameObject.SetActive(false);
			}
			else
			{
				sender.transform.Find("enter").gameObject.SetActive(true);
				m_clickObjArray.Add(sender); 
			}
			
			// The go button is visible exactly when something is selected.
			if(m_clickObjArray.Count > 0)
			{
				m_go.SetActive(true);
			}
			else
			{
				m_go.SetActive(false);
			}
		}
		else
		{
			MouseExit(sender);
			// Hidden until ContinueClick brings it back after a correct step.
			sender.SetActive(false);
			m_duringAnimation = true;
			judge();
		}
	}
	
	private void MouseEnetr(GameObject sender)
	{
		// Hovering previews the toggle: an unselected cell lights up and a selected one goes dark,
		// while the go button becomes opaque.
		if(sender == m_go)
		{
			m_go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		}
		else
		{
			bool isRepeat = false;
			for(int i = 0; i < m_clickObjArray.Count; i++)
			{
				if(sender == m_clickObjArray[i])
				{
					isRepeat = true;
				}
			}
			if(isRepeat)
			{
				sender.transform.Find("enter").gameObject.SetActive(false);
			}
			else
			{
				sender.transform.Find("enter").gameObject.SetActive(true);
			}
		}
	}
	
	private void MouseExit(GameObject sender)
	{
		// Undoes the hover preview: selected cells keep their highlight, unselected ones lose it,
		// and the go button returns to half transparency.
		if(sender == m_go)
		{
			m_go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
		}
		else
		{
			bool isRepeat = false;
			for(int i = 0; i < m_clickObjArray.Count; i++)
			{
				if(sender == m_clickObjArray[i])
				{
					isRepeat = true;
				}
			}
			if(isRepeat)
			{
				sender.transform.Find("enter").gameObject.SetActive(true);
			}
			else
			{
				sender.transform.Find("enter").gameObject.SetActive(false);
			}
		}
	}
	
  	protected override void NewTest()
  	{
    	// Destroying m_parent removes every cell, m_renTou and m_go; the lists only held
    	// references into it, so they are cleared before BuildSectionUI refills them.
    	Destroy(m_parent);
    	m_clickObjArray.Clear();
    	m_correctRectArray.Clear();
    	m_error1.Clear();
    	m_error2.Clear();
		m_lv4.Clear();
    	BuildSectionUI();
    	m_duringAnimation = false;
  	}
  
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
    
		NewTest();
	}
  
	private void Finish()
	{
		p_player.SetActive(true);

		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
		
			// For example, on level 2 the first correct test gives 1/2 = 0.5 and the second gives
			// 2/2 = 1.
			float progression = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
		
			UpdateStatusBarOnSuccess(progression);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
  
  	private void SetScene1()
  	{
		// Six vertical bars in every other column, with bar numR being numR+1 cells tall from row
		// 1; the name 10 + numR*20 + numC + 1 puts it in column 2*numR+1. The first three bars are
		// fixed examples (highlighted, with collider and mouse handler removed), and the last
		// three become answer groups 0 to 2. Example: numR 3 gives cells 71 to 74.
		for(int numR = 0; numR < 6; numR++)
		{
			if(numR >= 3)
			{
				m_correctRectArray.Add(new List<GameObject>());
			}
			for(int numC = 0; numC < numR+1; numC++)
			{	
				if(numR < 3)
				{
					m_parent.transform.Find((10 + numR * 2 * 10 + numC + 1).ToString()).Find("enter").gameObject.SetActive(true);
					Destroy(m_parent.transform.Find((10 + numR * 2 * 10 + numC + 1).ToString()).GetComponent<BoxCollider2D>());
					Destroy(m_parent.transform.Find((10 + numR * 2 * 10 + numC + 1).ToString()).GetComponent<OnMouseAction>());
				}
				else
				{
					m_correctRectArray[m_correctRectArray.Count-1].Add(m_parent.transform.Find((10 + numR * 2 * 10 + numC + 1).ToString()).gameObject);
				}
			}
		}
		
		// The first cell of the first answer is pre-selected as a hint.
		m_correctRectArray[0][0].transform.Find("enter").gameObject.SetActive(true);
		m_clickObjArray.Add(m_correctRectArray[0][0]);
  	}
  
	private void SetScene2()
  	{
		// addNum runs 1, 3, 6, 10, 15, 21, so bar numR starts at column addNum and spans numR+1
		// columns along row 1, leaving one empty column between bars. Example: numR 3 covers cells
		// 101, 111, 121 and 131.
		int addNum = 0;
		for(int numR = 0; numR < 6; numR++)
		{
			addNum = addNum + 1 + numR;
			if(numR >= 3)
			{
				m_correctRectArray.Add(new List<GameObject>());
			}
			for(int numC = 0; numC < numR+1; numC++)
			{
				if(numR < 3)
				{
					m_parent.transform.Find((addNum * 10 + numC * 10 + 1).ToString()).Find("enter").gameObject.SetActive(true);
					Destroy(m_parent.transform.Find((addNum * 10 + numC * 10 + 1).ToString()).GetComponent<BoxCollider2D>());
					Destroy(m_parent.transform.Find((addNum * 10 + numC * 10 + 1).ToString()).GetComponent<OnMouseAction>());
				}
				else
				{
					m_correctRectArray[m_correctRectArray.Count-1].Add(m_parent.transform.Find((addNum * 10 + numC * 10 + 1).ToString()).gameObject);
				}
			}
		}
		
		m_correctRectArray[0][0].transform.Find("enter").gameObject.SetActive(true);
		m_clickObjArray.Add(m_correctRectArray[0][0]);
	}
	
  	private void SetScene3()
  	{
    	int addNum = 0;
    
    	// The first test draws rising diagonals (row 1+numC) and the second falling ones (row
    	// 8-numC); both use the same addNum columns as SetScene2. Example: numR 3 in the first
    	// test gives 101, 112, 123 and 134.
    	if(m_currentTest == 0)
    	{
      		for(int numR = 0; numR < 6; numR++)
			{
        		if(numR >= 3)
				{
          			m_correctRectArray.Add(new List<GameObject>());
        		}
				addNum = addNum + 1 + numR;
        		
				for(int numC = 0; numC < numR+1; numC++)
				{
          			if(numR < 3)
					{
						m_parent.transform.Find((addNum * 10 + numC*10 + 1 + numC).ToString()).Find("enter").gameObject.SetActive(true);
            			Destroy(m_parent.transform.Find((addNum * 10 + numC*10 + 1 + numC).ToString()).GetComponent<BoxCollider2D>());
            			Destroy(m_parent.transform.Find((addNum * 10 + numC*10 + 1 + numC).ToString()).GetComponent<OnMouseAction>());
          			}
					else
					{
						m_correctRectArray[m_correctRectArray.Count-1].Add(m_parent.transform.Find((addNum * 10 + numC*10 + 1 + numC).ToString()).gameObject);
					}
				}
			}
    	}
    	else
    	{
			for(int numR = 0; numR < 6; numR++)
			{
				addNum = addNum + 1 + numR;
				if(numR >= 3)
				{
					m_correctRectArray.Add(new List<GameObject>());
				}
				for(int numC = 0; numC < numR+1; numC++)
				{
					if(numR < 3)
					{
						m_parent.transform.Find((addNum * 10 + numC*10 + 8 - numC).ToString()).Find("enter").gameObject.SetActive(true);
						
						Destroy(m_parent.transform.Find((addNum * 10 + numC*10 + 8 - numC).ToString()).GetComponent<BoxCollider2D>());
						
						Destroy(m_parent.transform.Find((addNum * 10 + numC*10 + 8 - numC).ToString()).GetComponent<OnMouseAction>());
					}
					else
					{
						m_correctRectArray[m_correctRectArray.Count-1].Add(m_parent.transform.Find((addNum * 10 + numC*10 + 8 - numC).ToString()).gameObject);
					}
				}
			}
    	}
    
    	// Three of the four cells of the first answer are pre-selected; ContinueClick later
    	// pre-selects as many cells as were selected before.
    	m_correctRectArray[0][0].transform.Find("enter").gameObject.SetActive(true);
    	m_correctRectArray[0][1].transform.Find("enter").gameObject.SetActive(true);
    	m_correctRectArray[0][2].transform.Find("enter").gameObject.SetActive(true);
    
    	m_clickObjArray.Add(m_correctRectArray[0][0]);
    	m_clickObjArray.Add(m_correctRectArray[0][1]);
    	m_clickObjArray.Add(m_correctRectArray[0][2]);
  	}
	
	private void SetScene4()
	{
		// Four crosses along row 4. addNum runs 0, 4, 10, 18, and cross numR is numR*2+3 cells
		// wide, with arms reaching numR+1 cells up and down from its middle column. The first two
		// crosses are examples and the last two are answer groups. Example: numR 2 spans columns
		// 10 to 16, with its middle at column 13 covering rows 1 to 7.
		int addNum = 0;
		
		for(int numR = 0; numR < 4; numR++)
		{
			if(numR == 0)
			{
				addNum = 0;
			}
			else
			{
				addNum = addNum + 4 + (numR - 1) * 2;
			}
			
			if(numR >= 2)
			{
				m_correctRectArray.Add(new List<GameObject>());
				m_lv4.Add(new List<GameObject>());
			}
			
			for(int numC = 0; numC < numR * 2 + 3; numC++)
			{
				if(numR < 2)
				{
					m_parent.transform.Find((addNum * 10 + numC * 10 + 4).ToString()).Find("enter").gameObject.SetActive(true);
					
					Destroy(m_parent.transform.Find((addNum * 10 + numC * 10 + 4).ToString()).GetComponent<BoxCollider2D>());
					
					Destroy(m_parent.transform.Find((addNum * 10 + numC * 10 + 4).ToString()).GetComponent<OnMouseAction>());
				}
				else
				{
					m_correctRectArray[m_correctRectArray.Count-1].Add(m_parent.transform.Find((addNum * 10 + numC * 10 + 4).ToString()).gameObject);
					// Interior cells only, so the cross ends are left to the player.
					if(numC > 0 && numC < (numR * 2 + 3) - 1)
					{
						m_lv4[m_lv4.Count-1].Add(m_parent.transform.Find((addNum * 10 + numC * 10 + 4).ToString()).gameObject);
					}
				}
				
				
				// At the middle column the vertical arm is added above and below the bar; for
				// answer groups only the arm tips (i equal to numR+1) are kept out of m_lv4.
				if(numC == (numR * 2 + 3) / 2)
				{
					for(int i = 1; i <= ((numR * 2 + 2) / 2); i++)
					{
						if(numR < 2)
						{
							m_parent.transform.Find((addNum * 10 + numC * 10 + 4 + i).ToString()).Find("enter").gameObject.SetActive(true);
							Destroy(m_parent.transform.Find((addNum * 10 + numC * 10 + 4 + i).ToString()).GetComponent<BoxCollider2D>());
							Destroy(m_parent.transform.Find((addNum * 10 + numC * 10 + 4 + i).ToString()).GetComponent<OnMouseAction>());
							
							m_parent.transform.Find((addNum * 10 + numC * 10 + 4 - i).ToString()).Find("enter").gameObject.SetActive(true);
							Destroy(m_parent.transform.Find((addNum * 10 + numC * 10 + 4 - i).ToString()).GetComponent<BoxCollider2D>());
							Destroy(m_parent.transform.Find((addNum * 10 + numC * 10 + 4 - i).ToString()).GetComponent<OnMouseAction>());
						}
						else
						{
							m_correctRectArray[m_correctRectArray.Count-1].Add(m_parent.transform.Find((addNum * 10 + numC * 10 + 4 + i).ToString()).gameObject);
							m_correctRectArray[m_correctRectArray.Count-1].Add(m_parent.transform.Find((addNum * 10 + numC * 10 + 4 - i).ToString()).gameObject);
							
							if(i < ((numR * 2 + 2) / 2))
							{
								m_lv4[m_lv4.Count-1].Add(m_parent.transform.Find((addNum * 10 + numC * 10 + 4 + i).ToString()).gameObject);
								m_lv4[m_lv4.Count-1].Add(m_parent.transform.Find((addNum * 10 + numC * 10 + 4 - i).ToString()).gameObject);
							}
						}
					}
				}
			}
		}
		
		// Pre-select the interior of the first answer cross.
		for(int i = 0; i < m_lv4[0].Count; i++)
		{
			m_lv4[0][i].transform.Find("enter").gameObject.SetActive(true);
			m_clickObjArray.Add(m_lv4[0][i]);
		}
	}
	
	private void judge()
	{
		// Advance first, so that m_clickNum-1 is the group being judged and m_clickNum is the next
		// one.
		m_clickNum++;
		
		bool isRepeat = false;
		
		// Two passes: extra selections go to m_error1 and missed answer cells go to m_error2;
		// order within either list does not matter.
		for(int i = 0; i < m_clickObjArray.Count; i++)
		{
			isRepeat = false;
			for(int j = 0; j < m_correctRectArray[m_clickNum-1].Count; j++)
			{
				if(m_correctRectArray[m_clickNum-1][j] == m_clickObjArray[i])
				{
					isRepeat = true;
				}
			}
			if(!isRepeat)
			{
				m_error1.Add(m_clickObjArray[i]);
			}
		}
		
		
		for(int i = 0; i < m_correctRectArray[m_clickNum-1].Count; i++)
		{
			isRepeat = false;
			for(int j = 0; j < m_clickObjArray.Count; j++)
			{
				if(m_correctRectArray[m_clickNum-1][i] == m_clickObjArray[j])
				{
					isRepeat = true;
				}
			}
			if(!isRepeat)
			{
				m_error2.Add(m_correctRectArray[m_clickNum-1][i]);
			}
		}

		for(int i = 0; i < m_error1.Count; i++)
		{
			
			m_error1[i].transform.Find("redD").gameObject.SetActive(true);
		}
		
		for(int i = 0; i < m_error2.Count; i++)
		{
			m_error2[i].transform.Find("redX").gameObject.SetActive(true);
		}
		
		// Any mistake ends the test: the figure swaps to its enter child, and MoveRenTou plays the
		// failure animation before calling Finish.
		if(m_error1.Count > 0 || m_error2.Count > 0)
		{
			m_currentTestIsCorrect = false;

			m_renTou.transform.Find("enter").gameObject.SetActive(true);
			m_renTou.GetComponent<SpriteRenderer>().enabled = false;
			
			StartCoroutine(MoveRenTou());
		}
		else
		{
			m_currentTestIsCorrect = true;
			
			// The last group ends the test; otherwise the board slides left.
			if(m_correctRectArray.Count == m_clickNum)
			{
				Finish();
			}
			else
			{
				// Shift = selection x-span + 1.8 (plus 0.9 on level 3), which lines the next group
				// up with the current one. Example: on level 1 a group at columns 10 to 13 gives
				// 2.7 + 1.8 = 4.5, or five columns, bringing column 15 to where column 10 was.
				float maxX = m_clickObjArray[0].transform.position.x;
				float minX = m_clickObjArray[0].transform.position.x;
				for(int i = 0; i < m_clickObjArray.Count; i++)
				{
					if(m_clickObjArray[i].transform.position.x > maxX)
                                        {
                       		                maxX = m_clickObjArray[i].transform.position.x;
                                        }
                                        if(m_clickObjArray[i].transform.position.x < minX)
                                        {
                                                minX = m_clickObjArray[i].transform.position.x;
                                        }
					
					// Judged cells lose their collider and mouse handler, so they stay fixed and
					// unclickable.
					Destroy(m_clickObjArray[i].GetComponent<BoxCollider2D>());
					Destroy(m_clickObjArray[i].GetComponent<OnMouseAction>());
				}
				
				iTween.MoveBy(m_parent, iTween.Hash("x", -(maxX - minX + 1.8f) - (((m_currentLevel == 3) ? 0.9f : 0)), "easeType", "linear", "time", 0.5f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
			}
		}
	}
	
	private void ContinueClick()
	{
		// Called by iTween when the slide ends; it restores the go button and input, then
		// pre-selects hints for group m_clickNum.
		m_go.SetActive(true);
		
		m_go.transform.position = new Vector3(-7, -5.4f, 0f);
		m_go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
		
		m_duringAnimation = false;
		if(m_currentLevel < 2)
		{
			m_clickObjArray.Clear();
			m_correctRectArray[m_clickNum][0].transform.Find("enter").gameObject.SetActive(true);
			m_clickObjArray.Add(m_correctRectArray[m_clickNum][0]);
		}
		else if(m_currentLevel == 2)
		{
			// Level 2 pre-selects as many cells as the last correct answer had, e.g. four cells of
			// the next five-cell diagonal.
			int size = m_clickObjArray.Count;
			m_clickObjArray.Clear();
			for(int i = 0; i < size; i++)
			{
				m_correctRectArray[m_clickNum][i].transform.Find("enter").gameObject.SetActive(true);
				m_clickObjArray.Add(m_correctRectArray[m_clickNum][i]);
			}
		}
		else
		{
			// Level 3 pre-selects the interior of the next cross from m_lv4.
			m_clickObjArray.Clear();
			for(int i = 0; i < m_lv4[m_clickNum].Count; i++)
			{
				m_lv4[m_clickNum][i].transform.Find("enter").gameObject.SetActive(true);
                       	 	m_clickObjArray.Add(m_lv4[m_clickNum][i]);
			}
		}
	}
  
  	private IEnumerator MoveRenTou()
  	{
    	// Five swings of the enter child between +25 and -25 degrees, 0.55 s apart (about 2.75 s).
    	// Then the beacon is placed under the figure and the figure drops to y -5.2, with Finish
    	// called when the drop ends.
    	for(int i = 0; i < 5; i++)
		{
			if(i % 2 == 0)
			{
				iTween.RotateTo(m_renTou.transform.Find("enter").gameObject, iTween.Hash("z", 25f, "easeType", "linear", "time", 0.5f));
			}
			else
			{
				iTween.RotateTo(m_renTou.transform.Find("enter").gameObject, iTween.Hash("z", -25f, "easeType", "linear", "time", 0.5f));
			}
			yield return new WaitForSeconds(0.55f);
		}
		
		p_beaconMiddle.transform.position = new Vector3(m_renTou.transform.position.x, 0, 0f);
    	iTween.MoveTo(m_renTou, iTween.Hash("y", -5.2f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
  	}
}
