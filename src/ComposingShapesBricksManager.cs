/*
 * Runs a drag-and-drop shape-composing exercise: six numbered, coloured pieces hang from lines at
 * the top of the screen, and the player drags them onto a target shape that sits on the bottom
 * bar. Start loads the prefabs, draws random data for every test in InitGameVariables and builds
 * the pieces in BuildSectionUI; NewTest destroys the shared "Parent" object and rebuilds from the
 * same data for m_currentTest. MouseActions starts a drag on press and hands the release to
 * MouseUp, which judges the drop and schedules ContinueClick, MoveErrorRect or Finish through
 * iTween timers. m_duringAnimation blocks input from release until ContinueClick or NewTest clears
 * it, and Update redraws the stretched line while a piece is dragged or sliding back.
 */
using System.Collections.Generic;
using UnityEngine;

public class ComposingShapesBricksManager : SectionManager
{
    #region PrivateVariables

    /// <summary>
    /// m_currentTest indexes the per-test arrays m_Num and m_Num1; m_maxTest is 7 unless
    /// InitGameVariables lowers it to 2 for levels above 1.
    /// </summary>
    int
        m_currentTest, m_maxTest = 7;

    /// <summary>
    /// m_currentTestIsCorrect is set to true by each BuildSectionUI, cleared by any wrong drop and
    /// read by Finish; m_duringAnimation is set on release and makes MouseActions ignore input.
    /// </summary>
    bool
        m_currentTestIsCorrect, m_duringAnimation;

	private GameObject m_parent;

	private GameObject m_BKDown;

	private GameObject m_UpLine;

    /// <summary>
    /// m_clickRect and m_clickLine are the piece being dragged and its line, which is found by the
    /// name "Line" plus the piece's number; ContinueClick sets both back to null.
    /// </summary>
    private GameObject
        m_clickRect, m_clickLine, m_tipRect, m_iosClickObj;

	private List<GameObject> m_inputRect = new List<GameObject>();

	private List<GameObject> m_inputLine = new List<GameObject>();


	/// <summary>
	/// Pieces already dropped on the target named "3", in drop order; the first entry and any "6"
	/// decide slot choice and piece count.
	/// </summary>
	private List<GameObject> m_clickObjList = new List<GameObject>();

	private int m_currentLevel;

	/// <summary>
	/// m_Num[test] is a random ordering of 1 to 6, one number per hanging slot; m_Num1[test] is a
	/// target code with the same digit twice, such as 33, whose tens digit names the target shape.
	/// </summary>
	private int[][] m_Num;
	private int[] m_Num1;

	/// <summary>
	/// True while the mouse is held on a piece, so Update makes the piece follow the cursor.
	/// </summary>
	private bool m_isClick;

	/// <summary>
	/// Counts drops on the target in this test, wrong ones included; m_OneName holds the reference
	/// piece number for targets 1, 2 and 4.
	/// </summary>
	private int m_clickNum;

	private string m_OneName;

	/// <summary>
	/// True while a missed piece slides back, so Update keeps aiming and stretching the line
	/// without following the mouse.
	/// </summary>
	private bool m_noClick;

    /// <summary>
    /// One colour per hanging slot, picked by slot index rather than by piece number.
    /// </summary>
    private Color[] m_color;

	private GameObject m_BK, m_BK_Up;

	private GameObject m_BKDownPrefab;

	private GameObject m_UpLinePrefab;

	private GameObject m_Lv1RectPrefab;

	private GameObject m_Lv2RectPrefab;

    #endregion

    #region DefaultMethods
    /// <summary>
    /// Order matters: assets must be loaded before InitGameVariables instantiates them, and the
    /// random data must exist before BuildSectionUI reads m_Num for test 0.
    /// </summary>
    private void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
		BuildSectionUI();  
    }

    private void Update()
    { 
        if (!p_blocked)
        {
			// Adding 90 degrees makes a piece straight below the line give rotation 0, and
			// dividing by 1.34 treats that as the line length at scale 1, so a piece 2.68 away
			// gives a y scale of 2.
			if (m_isClick && m_clickRect)
			{
				Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

				m_clickRect.transform.position = new Vector3(mousePos.x, mousePos.y, 0);

				Vector3 diff = m_clickRect.transform.position - m_clickLine.transform.position;

				diff.Normalize();
				
				float rot = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

				m_clickLine.transform.rotation = Quaternion.Euler(0f, 0f, rot + 90);

				float distance = Vector3.Distance (m_clickLine.transform.position, m_clickRect.transform.position);
				m_clickLine.transform.localScale = new Vector3 (1,distance / 1.34f,1);
			}
           
			// Same line update while iTween moves the piece back after a miss, so the piece
			// position comes from the tween and not the mouse.
			if(m_noClick)
			{
				Vector3 diff = m_clickRect.transform.position - m_clickLine.transform.position;

				diff.Normalize();

				float rot = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

				m_clickLine.transform.rotation = Quaternion.Euler(0f, 0f, rot + 90);

				float distance = Vector3.Distance (m_clickLine.transform.position, m_clickRect.transform.position);
				m_clickLine.transform.localScale = new Vector3 (1,distance / 1.34f,1);
			}
        }

    }
    #endregion
    
    #region HelperMethods

    /// <summary>
    /// Fetches the background, the top and bottom bars, the line template and the two piece-set
    /// prefabs whose child names are looked up later.
    /// </summary>
    protected override void LoadAssetBundle()
    {
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section2_BK");
		m_BK_Up = p_assetBundle.LoadAsset<GameObject>("Section2_BKUp");
		m_BKDownPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_BKDown");
		m_UpLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_UpLine");
		m_Lv1RectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Lv1");
		m_Lv2RectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Lv2");
    }

    protected override void InitGameVariables()
    {
		m_currentLevel = GameController.Instance.currentLevel;

		// Levels 2 and up have only two tests, one for each of a fixed pair of targets.
		if (m_currentLevel > 1)
		{
			m_maxTest = 2;
		}

        m_color = new Color[6];
        m_color[0] = new Color32(128, 194, 105, 255);
        m_color[1] = new Color32(255, 228, 100, 255);
        m_color[2] = new Color32(200, 130, 100, 255);
        m_color[3] = new Color32(205, 248, 103, 255);
		m_color[5] = new Color32 (92, 140, 168, 255);
		m_color[4] = new Color32 (128, 231, 254, 255);

		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest];

		// Random.Range(1,7) draws 1 to 6; a draw equal to an earlier entry decrements j so that
		// slot is drawn again, leaving a permutation of 1 to 6.
		for(int i = 0;i < m_maxTest;i++)
		{
			m_Num[i] = new int[6];
			for (int j = 0; j < 6; j++)
			{
				m_Num[i][j] = Random.Range(1,7);
				for(int k = 0;k<j;k++)
				{
					if(m_Num[i][k]==m_Num[i][j])
					{
						j--;
					}
				}
			}
			if(m_currentLevel<2)
			{
				// Int Random.Range excludes its upper bound, so this picks 1 to 5, and x + 10x
				// gives 11 to 55; a draw of 3 gives 33, looked up as prefab child "33" and named
				// "3".
				m_Num1[i] = Random.Range(1,6);
				m_Num1[i] = m_Num1[i]+m_Num1[i]*10;
			}
			else
			{
				// Runs once, on the last pass, and fills both entries together: level 2 draws 1 or
				// 2 giving the order 11,22 or 22,11, higher levels draw 3 or 4 giving 44,33 or
				// 33,44; this depends on m_maxTest being 2 here.
				if(i == m_maxTest-1)
				{
					m_Num1[0] = Random.Range(m_currentLevel==2?1:3,m_currentLevel==2?3:5);
					if(m_Num1[0] == 1)
					{
						m_Num1[1] = 22;
						m_Num1[0] = 11;
					}
					else if(m_Num1[0] == 2)
					{
						m_Num1[1] = 11;
						m_Num1[0] = 22;
					}
					else if(m_Num1[0] == 3)
					{
						m_Num1[1] = 33;
						m_Num1[0] = 44;
					}
					else if(m_Num1[0] == 4)
					{
						m_Num1[1] = 44;
						m_Num1[0] = 33;
					}
				}
			}
		}
        m_currentTestIsCorrect = true;

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;

		GameObject BK_Up = GameObject.Instantiate(m_BK_Up);
		BK_Up.transform.position = new Vector3(0,5.6f,0);

		m_BKDown = GameObject.Instantiate(m_BKDownPrefab);
		m_BKDown.transform.position = new Vector3(0,-5.4f,0);

		m_UpLine = GameObject.Instantiate(m_UpLinePrefab);
		m_UpLine.transform.position = new Vector3(0,5.0f,0);
		// Only the children named R and L stay visible; the line children are templates that
		// BuildSectionUI clones.
		foreach (Transform child in m_UpLine.transform)
		{
			if(child.gameObject.name != "R" && child.gameObject.name != "L")
				child.gameObject.SetActive(false);
		}
    }

    protected override void BuildSectionUI()
    {
        // Build the game required content.
		m_parent = new GameObject("Parent");

		// Clears drag state so a rebuild after NewTest starts with no piece held and no drops
		// counted.
		m_isClick = false;
		m_clickRect = null;
		m_noClick = false;
		m_clickNum = 0;
		m_OneName = string.Empty;

		for (int i = 0; i < 6; i++)
		{
			// Each clone is named "Line" plus its piece number so MouseActions can find a piece's
			// line from the piece's name.
			GameObject lineGO = m_UpLine.transform.Find("line"+(i+1).ToString()).gameObject;
			m_inputLine.Add(GameObject.Instantiate(lineGO));
			m_inputLine[i].name = "Line" + m_Num[m_currentTest][i].ToString();
			m_inputLine[i].transform.position = lineGO.transform.position;
			m_inputLine[i].transform.SetParent(m_parent.transform);
			m_inputLine[i].SetActive(true);
			if(m_currentLevel > 0)
			{
				// From level 1 up the lines are drawn twice as long, which matches the 2.68 return
				// offset and the scale of 2 restored in ContinueClick.
				m_inputLine[i].transform.localScale = new Vector3(1,2,1);
			}
			if(m_currentLevel<2)
			{
				m_inputRect.Add(GameObject.Instantiate(m_Lv1RectPrefab.transform.Find(m_Num[m_currentTest][i].ToString()).gameObject));
			}
			else
			{
				// From level 2 the piece sprites depend on the target: target 33 with piece 4
				// looks up child "3_4".
				m_inputRect.Add(GameObject.Instantiate(m_Lv2RectPrefab.transform.Find((m_Num1[m_currentTest]/10).ToString()+"_"+ m_Num[m_currentTest][i].ToString()).gameObject));
			}
			m_inputRect[i].name = m_Num[m_currentTest][i].ToString();
			m_inputRect[i].transform.SetParent(m_parent.transform);
			// The piece hangs its own height below its line's position.
			m_inputRect[i].transform.position = new Vector3(m_inputLine[i].transform.position.x, m_inputLine[i].transform.position.y - GetRectSizeY(m_inputLine[i]), 0);
			m_inputRect[i].GetComponent<SpriteRenderer>().color = m_color[i];
		}

		if (m_currentLevel<2)
		{
			m_tipRect = GameObject.Instantiate(m_Lv1RectPrefab.transform.Find(m_Num1[m_currentTest].ToString()).gameObject);
		}      	
		else
		{
			m_tipRect = GameObject.Instantiate(m_Lv2RectPrefab.transform.Find(m_Num1[m_currentTest].ToString()).gameObject);
		}
		// The target keeps only the tens digit as its name, e.g. 22 becomes "2", which MouseUp
		// compares with piece names or uses to pick a rule set.
		m_tipRect.name = (m_Num1[m_currentTest]/10).ToString();
		// Putting the centre half of both heights above the bottom bar's centre sets the target's
		// lower edge on the bar's upper edge.
		m_tipRect.transform.position = new Vector3(0,m_BKDown.transform.position.y+(GetRectSizeY(m_BKDown)+GetRectSizeY(m_tipRect))/2,0);
		m_tipRect.transform.SetParent(m_parent.transform);


		m_currentTestIsCorrect = true;

		// The player stays hidden until Finish shows it for the result.
		p_player.SetActive(false);
		p_player.transform.position = new Vector3(-9.0f,-4.4f,0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;

    }

	/// <summary>
	/// World-space height from the renderer bounds, so scale and rotation are included.
	/// </summary>
	private float GetRectSizeY(GameObject Temp)
	{
		return Temp.GetComponent<Renderer>().bounds.size.y;
	}

	protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

		// Redo rebuilds the same test; input from status bar children stops here.
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		if(sender.transform.parent == p_statusBar.transform)
			return;

 		if (eventString == "down")
        {
            
			m_isClick = true;
			// The piece is raised by 1 and then by 10, and its line by 10; ContinueClick takes
			// back exactly these amounts, so the two places must change together.
			sender.GetComponent<SpriteRenderer>().sortingOrder++;
			m_clickRect = sender;

			m_clickLine = m_parent.transform.Find("Line" + sender.name).gameObject;
			m_clickRect.GetComponent<SpriteRenderer>().sortingOrder += 10;
			m_clickLine.GetComponent<SpriteRenderer>().sortingOrder += 10;

        }

		if(eventString == "up")
		{
			// Input stays locked from release; if nothing was picked up, the lock is released at
			// once.
			m_duringAnimation = true;
			m_isClick = false;
			if (m_clickRect)
				MouseUp();
			else
				m_duringAnimation = false; 	
		}
        
	}

	protected override void NewTest()
    {
		// Destroying Parent removes every line, piece and the target together; the lists only hold
		// references and must be emptied because BuildSectionUI indexes its six new entries from
		// 0.
		Destroy(m_parent);
		m_inputLine.Clear();
		m_inputRect.Clear();
		m_clickObjList.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

	//重来
	private void RedoCurrentTest()
    {
        // Keeps m_currentTest, so the rebuilt test uses the same pieces and target.
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }

        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Finish calls this; it only forwards to the base class.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    private void Finish()
    {
        // Reached through iTween callbacks. A correct test advances m_currentTest before the ratio
        // is taken, so finishing the third of seven tests reports 3/7, about 0.43.
        p_player.SetActive(true);

        if(m_currentTestIsCorrect)
        {
            m_currentTest++;

            float percentDone = (float)m_currentTest / (float)m_maxTest;
            
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(percentDone);
           
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
        
    }

	private void MouseUp()
	{
		// A drop hits when the piece centre lies within half the target's width and half its
		// height of the target centre.
		float offectY = Mathf.Abs (m_clickRect.transform.position.y - m_tipRect.transform.position.y);
		float offectX = Mathf.Abs (m_clickRect.transform.position.x - m_tipRect.transform.position.x);


		if (offectY < (m_tipRect.GetComponent<Renderer>().bounds.size.y / 2))
		{
			if(offectX < (m_tipRect.GetComponent<Renderer>().bounds.size.x / 2))
			{
				// Removing the collider and mouse handler fixes the piece in place; its line fades
				// out over 0.25 s.
				Destroy(m_clickRect.GetComponent<PolygonCollider2D>());
				Destroy(m_clickRect.GetComponent<OnMouseAction>());
				iTween.ColorTo(m_clickLine, iTween.Hash("a", 0, "easeType", "linear", "time", 0.25f));
				// Levels 0 and 1: one piece must match the target by number. iTween.MoveTo on this
				// manager with only a time acts as a timer for the callback.
				if(m_currentLevel<2)
				{   
					iTween.MoveTo(m_clickRect, iTween.Hash("position",new Vector3(m_tipRect.transform.position.x,m_tipRect.transform.position.y,0.0f), "easeType", "linear", "time", 0.25f));

					if(m_clickRect.name == m_tipRect.name)
					{
						m_currentTestIsCorrect = true;
						iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "Finish","onCompleteTarget", gameObject));  
					}
					else
					{
						m_currentTestIsCorrect = false;
						iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorRect","onCompleteTarget", gameObject));    
					}
				}
				else if (int.Parse(m_tipRect.name) < 3)
				{
					// Targets 1 and 2 keep the first piece as reference. For target 2 every later
					// piece must lie on the same side of 3 as the first: 1 then 3 passes, 2 then 5
					// fails.
					m_clickNum++;
					if (m_clickNum == 1)
					{
						m_OneName = m_clickRect.name;
					}

					if(m_clickNum > 1)
					{
						if(m_tipRect.name == "2")
						{
							if(int.Parse(m_OneName) > 3 && int.Parse(m_clickRect.name) <= 3)
							{
								m_currentTestIsCorrect = false;
							}
							if(int.Parse(m_OneName) <= 3 && int.Parse(m_clickRect.name) > 3)
							{
								m_currentTestIsCorrect = false;
							}
						}
					}

					// A piece fits only if the target has a child with its number and no earlier
					// drop failed; target 1 finishes at the fourth drop, target 2 at the third.
					if(m_tipRect.transform.Find(m_clickRect.name) && m_currentTestIsCorrect)
					{
						iTween.MoveTo(m_clickRect, iTween.Hash("position",m_tipRect.transform.Find(m_clickRect.name).position, "easeType", "linear", "time", 0.25f));
						if((m_tipRect.name == "1" && m_clickNum == 4 || m_tipRect.name == "2" && m_clickNum == 3) )
						{
							iTween.MoveTo(gameObject, iTween.Hash("time", 0.3f, "oncomplete", "Finish","onCompleteTarget", gameObject));	
						}
						else
						{
							iTween.MoveTo(gameObject, iTween.Hash("time", 0.3f, "oncomplete", "ContinueClick","onCompleteTarget", gameObject));
						}
					}
					else
					{
						// A wrong first piece stays on the target centre and play continues with
						// the test marked wrong, so the next drop also lands here and goes to
						// MoveErrorRect.
						m_currentTestIsCorrect = false;

						iTween.MoveTo(m_clickRect, iTween.Hash("position",new Vector3(m_tipRect.transform.position.x,m_tipRect.transform.position.y,0.0f), "easeType", "linear", "time", 0.25f));

						if(m_clickNum>1)
						{
							iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorRect","onCompleteTarget", gameObject));	
						}
						else
						{
							iTween.MoveTo(gameObject, iTween.Hash("time", 0.3f, "oncomplete", "ContinueClick","onCompleteTarget", gameObject));
						}
					}
				}
				else 
				{
					// Targets 3 and 4 count every drop, right or wrong.
					m_clickNum++; 
					if(m_tipRect.name == "3")
					{
						// Target 3 needs four pieces, or three once a 6 is among them. With a
						// first piece below 5, that piece takes slot 1 and later pieces below 5
						// take the slot equal to the drop count, or slot 2 when a 6 is present; a
						// 6 takes slot 6 before the fourth drop; a 5 is wrong.
						m_clickObjList.Add(m_clickRect);
						int totalCount = 4;
						for(int i=0;i<m_clickObjList.Count;i++)
						{
							if(m_clickObjList[i].name == "6")
							{
								totalCount = 3;
							}
						}

						if(int.Parse(m_clickObjList[0].name) < 5)
						{
							if(m_clickNum == 1)
							{
								iTween.MoveTo(m_clickRect, iTween.Hash("position",m_tipRect.transform.Find("1").position, "easeType", "linear", "time", 0.25f));
							}
							else
							{
								if(int.Parse(m_clickRect.name) < 5)
								{
									if(totalCount == 3)
									 	iTween.MoveTo(m_clickRect, iTween.Hash("position",m_tipRect.transform.Find("2").position, "easeType", "linear", "time", 0.25f));
									else
										iTween.MoveTo(m_clickRect, iTween.Hash("position",m_tipRect.transform.Find( (m_clickNum).ToString()).position, "easeType", "linear", "time", 0.25f));
								}
								else if(m_clickRect.name == "6" && m_clickNum < 4)
								{
									iTween.MoveTo(m_clickRect, iTween.Hash("position",m_tipRect.transform.Find("6").position, "easeType", "linear", "time", 0.25f));
								}
								else if(m_clickRect.name == "5" || (m_clickNum == 4 && m_clickRect.name == "6"))
								{
									m_currentTestIsCorrect = false;
									iTween.MoveTo(m_clickRect, iTween.Hash("position",new Vector3(m_tipRect.transform.position.x,m_tipRect.transform.position.y,0.0f), "easeType", "linear", "time", 0.25f));
								}
							}
						}
						else if(m_clickObjList[0].name == "6")
						{
							// A first 6 takes slot 5 and later pieces below 5 take the slot one
							// above the drop count, e.g. the second drop goes to slot 3; a 5 is
							// wrong.
							if(m_clickNum == 1)
							{
								iTween.MoveTo(m_clickRect, iTween.Hash("position",m_tipRect.transform.Find("5").position, "easeType", "linear", "time", 0.25f));
							}
							else
							{
								if(int.Parse(m_clickRect.name) < 5)
								{
									iTween.MoveTo(m_clickRect, iTween.Hash("position",m_tipRect.transform.Find((m_clickNum+1).ToString()).position, "easeType", "linear", "time", 0.25f));
								}
								else if(m_clickRect.name == "5")
								{
									m_currentTestIsCorrect = false;
									iTween.MoveTo(m_clickRect, iTween.Hash("position",new Vector3(m_tipRect.transform.position.x,m_tipRect.transform.position.y,0.0f), "easeType", "linear", "time", 0.25f));
								}
							}
						}
						else
						{
							// A 5 as the first piece always lands here and is wrong.
							m_currentTestIsCorrect = false;
							iTween.MoveTo(m_clickRect, iTween.Hash("position",new Vector3(m_tipRect.transform.position.x,m_tipRect.transform.position.y,0.0f), "easeType", "linear", "time", 0.25f));
						}

						if(m_currentTestIsCorrect)
						{
							if(m_clickNum == totalCount)
							{
								iTween.MoveTo(gameObject, iTween.Hash("time", 0.3f, "oncomplete", "Finish","onCompleteTarget", gameObject));	
							}
							else
							{
								iTween.MoveTo(gameObject, iTween.Hash("time", 0.3f, "oncomplete", "ContinueClick","onCompleteTarget", gameObject));
							}
						}
						else
						{
							// A wrong first drop continues as with targets 1 and 2; a later one
							// ends the test through MoveErrorRect.
							if(m_clickNum > 1)
							{
								iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorRect","onCompleteTarget", gameObject));
							}
							else
							{
								iTween.MoveTo(gameObject, iTween.Hash("time", 0.3f, "oncomplete", "ContinueClick","onCompleteTarget", gameObject));
							}
						}	
					}
					else
					{
						// Target 4 uses the first piece as reference, except that a first 2 is
						// replaced by the second piece. Reference 1 rejects pieces above 2 and
						// finishes at two drops; a reference above 2 rejects 1 and finishes at
						// three. Example: 2, then 4, then 3 completes it, if the target has slots
						// for them.
						if(m_clickNum == 1)
						{
							m_OneName = m_clickRect.name;
						}
						if(m_OneName == "2" && m_clickNum == 2)
						{
							m_OneName = m_clickRect.name;
						}

						if(m_OneName == "1" && int.Parse(m_clickRect.name) > 2)
						{
							m_currentTestIsCorrect = false;
						}
						
						if(int.Parse(m_OneName) > 2 && m_clickRect.name == "1")
						{
							m_currentTestIsCorrect = false;
						}

						if(m_tipRect.transform.Find(m_clickRect.name) && m_currentTestIsCorrect)
						{
							iTween.MoveTo(m_clickRect, iTween.Hash("position",m_tipRect.transform.Find(m_clickRect.name).position, "easeType", "linear", "time", 0.25f));
							if((m_OneName == "1" && m_clickNum == 2 || int.Parse(m_OneName) > 2 && m_clickNum == 3) )
							{
								iTween.MoveTo(gameObject, iTween.Hash("time", 0.3f, "oncomplete", "Finish","onCompleteTarget", gameObject));	
							}
							else
							{
								iTween.MoveTo(gameObject, iTween.Hash("time", 0.3f, "oncomplete", "ContinueClick","onCompleteTarget", gameObject));
							}
						}
						else
						{
							// On target 4 any wrong drop ends the test at once.
							m_currentTestIsCorrect = false;
							iTween.MoveTo(m_clickRect, iTween.Hash("position",new Vector3(m_tipRect.transform.position.x,m_tipRect.transform.position.y,0.0f), "easeType", "linear", "time", 0.25f));
							iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorRect","onCompleteTarget", gameObject));
						}

					}
				}
			}
			else
			{
				// A miss sends the piece back below its line, 1.34 at level 0 and 2.68 at higher
				// levels, matching the line length at scale 1 or 2; m_noClick keeps Update
				// stretching the line meanwhile.
				m_noClick = true;
				if(m_currentLevel == 0)
					iTween.MoveTo(m_clickRect, iTween.Hash("x", m_clickLine.transform.position.x, "y", m_clickLine.transform.position.y - 1.34f, "easeType", "linear", "time", 0.5f));
				else
					iTween.MoveTo(m_clickRect, iTween.Hash("x", m_clickLine.transform.position.x, "y", m_clickLine.transform.position.y - 2.68f, "easeType", "linear", "time", 0.5f));
				
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ContinueClick","onCompleteTarget", gameObject));		
			}

		}
		else
		{
			// The same return applies when the drop is off the target vertically.
			m_noClick = true;
			if(m_currentLevel == 0)
				iTween.MoveTo(m_clickRect, iTween.Hash("x", m_clickLine.transform.position.x, "y", m_clickLine.transform.position.y - 1.34f, "easeType", "linear", "time", 0.5f));
			else
				iTween.MoveTo(m_clickRect, iTween.Hash("x", m_clickLine.transform.position.x, "y", m_clickLine.transform.position.y - 2.68f, "easeType", "linear", "time", 0.5f));

			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ContinueClick","onCompleteTarget", gameObject));	
		}

	}

	private void ContinueClick()
	{
		// Ends a drop that leaves the test open: straightens the line, restores the scale
		// BuildSectionUI gave it, undoes the sorting raises made in MouseActions, drops the
		// references and unlocks input.
		m_noClick = false;
		m_clickLine.transform.localEulerAngles = new Vector3(0,0,0);
		if(m_currentLevel == 0)
			m_clickLine.transform.localScale = new Vector3(1,1,1);
		else
			m_clickLine.transform.localScale = new Vector3(1,2,1);
		m_clickRect.GetComponent<SpriteRenderer>().sortingOrder -= 10;
		m_clickLine.GetComponent<SpriteRenderer>().sortingOrder -= 10;
		m_clickRect.GetComponent<SpriteRenderer>().sortingOrder -=1;
		m_clickRect = null;
		m_clickLine = null;
		m_duringAnimation = false;
	}

	private void MoveErrorRect()
	{
		// Tints the failed piece red and puts the beacon 0.25 inside its left edge, then lowers
		// the piece so its bottom lines up with the player's bottom before Finish reports the
		// failure.
		m_clickRect.GetComponent<SpriteRenderer>().color = Color.red;
		p_beaconMiddle.transform.position = new Vector3(m_clickRect.transform.position.x - m_clickRect.GetComponent<Renderer>().bounds.size.x / 2 + 0.25f,0,0);
		float posY = p_player.transform.position.y - p_player.GetComponent<Renderer>().bounds.size.y / 2 + m_clickRect.GetComponent<Renderer>().bounds.size.y / 2;
		iTween.MoveTo(m_clickRect, iTween.Hash("y", posY, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish","onCompleteTarget", gameObject));	
	}

    #endregion

}
