/*
 * Runs a counting exercise: each test fills some cells in one or two ten-cell frames, and the
 * player picks the matching number from a row of buttons (0 to 10, plus 11 to 20 when the count is
 * above 10). Start loads the prefabs and draws seven counts for the current level into m_Num. It
 * then builds the test under one parent object, so NewTest can discard everything with a single
 * Destroy. A pick locks input, keeps only the chosen button and starts MoveRect, which spawns that
 * many bees, flies them into the filled cells, flags surplus bees or empty cells, and calls
 * Finish. Finish advances m_currentTest only on a correct answer, so a rebuilt test after a wrong
 * answer reuses the same count.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;
using System.Collections.Generic;

public class TenFrameSelectNumberManager : SectionManager
{
	// Sections variables
	private GameObject m_parent;
	private GameObject m_iosClickObj;
	/// <summary>
	/// Number of tests per session; it sizes m_Num and is the denominator of the progress fraction
	/// in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when a button is picked; while true, MouseActions ignores every event. Only NewTest
	/// clears it.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// One target count per test, indexed by m_currentTest.
	/// </summary>
	private int[] m_Num;
	private Color m_textColor;
	/// <summary>
	/// While true, Update drives the wing-flap animation in PalyBee.
	/// </summary>
	private bool m_paly = false;
	/// <summary>
	/// m_time is the flap clock that swings between about 0 and 3; m_isEnd true means it is
	/// counting down.
	/// </summary>
	private bool m_isEnd = true;
	private float m_time = 2f;

	// Prefabs
	private GameObject m_BK;
	private GameObject m_beePrefab;
	private GameObject m_rectPrefab;		
	private GameObject m_buttonPrefab;
	/// <summary>
	/// m_bee holds spawned bees left to right, and m_rect holds every cell of the built frames (10
	/// or 20). m_clickRect holds only the filled "enter1" markers, so its count equals the target
	/// count. m_button holds the answer buttons, whose index equals their number until MouseDown
	/// prunes them.
	/// </summary>
	private List<GameObject> m_bee = new List<GameObject>();
	private List<GameObject> m_rect = new List<GameObject>();
	private List<GameObject> m_clickRect = new List<GameObject>();
	private List<GameObject> m_button = new List<GameObject>();
	
	/// <summary>
	/// Lines drawn from the picked number to each bee; linePoints is a reused two-point buffer for
	/// each new line.
	/// </summary>
	private VectorLine line;
	private List<VectorLine> ListLines = new List<VectorLine>();
	private Vector2[] linePoints = {Vector2.zero,Vector2.zero};

	// Use this for initialization
	void Start ()
	{
		// Build common UI
		BuildCommonUI();
		// Load assets
		LoadAssetBundle();
		// Init variables
		InitGameVariables();
		// Init test variables
		m_currentTest = 0;
		// Build UI
		BuildSectionUI();
	}

	void Update()
	{
		// Flapping pauses while the base class reports the section as blocked.
		if(m_paly && !p_blocked)
			PalyBee();
	}
	
	protected override void LoadAssetBundle()
	{
		// Set fonts of GameObjects by language
		Font sectionFont = ResourceManager.Instance.defaultChineseFont;

		//Load Prefabs
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section2_BG");
		m_beePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_bee");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_rect");
		//Load Prefabs Button
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_button");
		m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font = sectionFont;
		m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = sectionFont.material;
		// The prefab's children "1" to "10" are the cells; setting marker and error sorting orders
		// on the prefab once means every instantiated frame inherits them.
		for(int i=1; i<=10; i++)
		{
			m_rectPrefab.transform.Find(i.ToString()).Find("enter1").GetComponent<SpriteRenderer>().sortingOrder = 3;
			m_rectPrefab.transform.Find(i.ToString()).Find("error").GetComponent<SpriteRenderer>().sortingOrder = 4;
		}
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest];
		// Random.Range with ints excludes the upper bound, so level 0 gives 1–4, level 1 gives
		// 5–10, level 2 gives 10–20, and any other level picks one of 1, 5, 10, 15 or 20.
		for(int i=0; i<m_maxTest; i++)
		{
			if(m_currentLevel == 0)
				m_Num[i] = Random.Range(1,5);
			else if(m_currentLevel == 1)
				m_Num[i] = Random.Range(5,11);
			else if(m_currentLevel == 2)
				m_Num[i] = Random.Range(10,21);
			else
			{
				switch (Random.Range(0,5)) 
				{
				case 0:	
					m_Num[i] = 1;
					break;
				case 1:
					m_Num[i] = 5;
					break;
				case 2:
					m_Num[i] = 10;
					break;
				case 3:
					m_Num[i] = 15;
					break;
				case 4:
					m_Num[i] = 20;
					break;
				default:
					m_Num[i] = 1;
					break;
				}
			}
			
			// On a repeat of the previous count, i-- cancels the loop's i++ so the same slot is
			// redrawn; consecutive tests never share a count, though non-adjacent repeats can
			// occur.
			if(i>0)
			{
				if(m_Num[i-1]==m_Num[i])
					i--;
			}
		}
		// Kept so MouseExit can restore the text colour after hover turns it white.
		m_textColor = m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().color;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		
	}

	protected override void BuildSectionUI()
	{
		// Create parent for level-specific items
		m_parent = new GameObject("Parent");
		
		// Resets the flap state on every build, so each test starts with the clock at 2 counting
		// down.
		m_paly = false;
		m_isEnd = true;
		m_time = 2;
		
		//create rect
		GameObject myRect = null;
		//duble row
		for(int row=0; row<=((m_Num[m_currentTest] > 10) ? 1 : 0); row++)
		{
			// Counts up to 10 use one centred frame; 11–20 use two frames side by side at x -2.5
			// and 2.5.
			myRect = Instantiate(m_rectPrefab);
			myRect.transform.SetParent(m_parent.transform);
			if(m_Num[m_currentTest] > 10)
			{
				myRect .transform.position = new Vector3(-2.5f+row*5f,1.75f);
			}
			else 
			{
				myRect .transform.position = new Vector3(0,1.75f);
			}
			
			//create frame
			for(int i=1; i<=10; i++)
			{
				m_rect.Add(myRect.transform.Find(i.ToString()).gameObject);
				// Cell i of row r stands for number i+10r and is filled when that number is within
				// the count; count 13 fills all of row 0 and cells 1–3 of row 1. Since row 0 is
				// full before row 1 starts, m_clickRect[k] is the marker of m_rect[k], which
				// MoveRect relies on.
				if((i+row*10)<=m_Num[m_currentTest])
				{
					m_rect[m_rect.Count-1].transform.Find("enter1").gameObject.SetActive(true);
					m_clickRect.Add(m_rect[m_rect.Count-1].transform.Find("enter1").gameObject);
				}
			}
		}
		
		//create button
		//first action
		for(int i=0; i<=10; i++)
		{
			// Buttons 0–10 are spaced 1.3 units apart from x -6.5, so button 10 sits at 6.5; the
			// name carries the number for MouseDown to parse.
			m_button.Add(Instantiate(m_buttonPrefab));
			m_button[i].transform.position = new Vector3(-6.5f+i*(1.3f),-2.5f);
			m_button[i].transform.SetParent(m_parent.transform);
			m_button[i].AddComponent<BoxCollider2D>();
			m_button[i].AddComponent<OnMouseAction>();
			m_button[i].name = i.ToString();
			m_button[i].transform.Find("text").GetComponent<TextMesh>().text = i.ToString();
		}
		//duble row to blow action
		if(m_Num[m_currentTest] > 10)
		{
			// A second row for 11–20 at y -3.5 reuses columns 1–10, so 11 sits under 1. Index i
			// matches the number because the first row added exactly 11 entries.
			for(int i= 11; i<=20; i++)
			{
				m_button.Add(Instantiate(m_buttonPrefab));
				m_button[i].transform.position = new Vector3(-6.5f+(i-10)*(1.3f),-3.5f);
				m_button[i].transform.SetParent(m_parent.transform);
				m_button[i].AddComponent<BoxCollider2D>();
				m_button[i].AddComponent<OnMouseAction>();
				m_button[i].name = i.ToString();
				m_button[i].transform.Find("text").GetComponent<TextMesh>().text = i.ToString();
			}
		}
		// Make iOS confirmation button inactive if on tablet
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		p_player.transform.position = new Vector3(-9f, -3.55f, 0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
		
		// MoveRect clears this when bees and cells do not match.
		m_currentTestIsCorrect = true;
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Blocks all input, the redo button included, from a pick until NewTest runs.
		if(m_duringAnimation)
			return;
		base.MouseActions(sender,eventString);
		if(p_blocked)
			return;
		
		// Redo
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		
		// Status bar children are handled only by the base class.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		if (p_blocked)
		{
			return;
		}
		
		// Tablets have no hover: a down highlights the touched button and remembers it, an up
		// commits the remembered button, and an exit off it drops the highlight.
		if(ResourceManager.Instance.isTablet)
		{
			// The confirmation button itself is left out of this handling.
			if(sender != p_iOSConfirmButton)
			{
				if(eventString == "down")
				{
					if(m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
					}
					MouseEnter(sender);
					m_iosClickObj = sender;
				}
				
				if(eventString == "up" && m_iosClickObj)
				{
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
				}
				
				if(eventString == "exit" && m_iosClickObj && sender == m_iosClickObj)
				{
					MouseExit(m_iosClickObj);
					m_iosClickObj = null;
				}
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
	
	void MouseEnter(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(true);
		sender.transform.Find("text").GetComponent<TextMesh>().color = Color.white;
	}
	
	void MouseExit(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(false);
		sender.transform.Find("text").GetComponent<TextMesh>().color = m_textColor;
	}
	
	void MouseDown(GameObject sender)
	{
		m_duringAnimation = true;
		// Button names are their numbers, set in BuildSectionUI.
		int num = int.Parse(sender.name);
		
		// The picked button keeps its visuals but loses its collider and OnMouseAction so it
		// cannot be clicked again; every other button is destroyed. After Remove, i-- keeps the
		// element that shifted into slot i from being skipped.
		for(int i=0; i<m_button.Count; i++)
		{
			if(int.Parse(m_button[i].name) == num)
			{
				// Destroy the box collider and the OnMouseAction script
				Destroy(m_button[i].GetComponent<BoxCollider2D>());
				Destroy(m_button[i].GetComponent<OnMouseAction>());
			}
			else
			{
				Destroy(m_button[i]);
				m_button.Remove(m_button[i]);
				i--;
			}
		}
		// Resets the highlight colour before the text is detached and flown away.
		MouseExit(sender);
		StartCoroutine(MoveRect(sender));
	}
	
	protected override void NewTest()
	{
		// One Destroy removes frames, buttons, bees and any leftover text; the lists are cleared
		// so MoveRect's index-based access starts from zero.
		Destroy(m_parent);
		m_bee.Clear();
		m_rect.Clear();
		m_clickRect.Clear();
		m_button.Clear();
		
		// Build the next test
		BuildSectionUI();
		m_duringAnimation = false;
	}

	private void RedoCurrentTest()
	{
		// Make iOS confirmation button inactive if on tablet
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		
		m_currentTestIsCorrect = false;
		// Rebuild the current test
		NewTest();
		
	}
	
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	private void Finish()
	{
		p_player.SetActive(true);
		if (m_currentTestIsCorrect)
		{
			m_currentTest ++;
			// Update progress
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	//palyBee
	void PalyBee()
	{
		if(m_paly)
		{
			if(m_isEnd)
			{
				// The clock moves 10 units per second. The integer part modulo 3 below picks which
				// of the children "1", "2" or "3" is shown, and all bees share the same pose.
				m_time-=Time.deltaTime*10;
			}
			else
			{
				m_time+=Time.deltaTime*10;
			}
			for(int i=0; i<m_bee.Count; i++)
			{
				if((int)m_time%3 == 2)
				{
					m_bee[i].transform.Find("3").gameObject.SetActive(true);
					m_bee[i].transform.Find("2").gameObject.SetActive(false);
					m_bee[i].transform.Find("1").gameObject.SetActive(false);
				}
				else if((int)m_time%3 == 1)
				{
					m_bee[i].transform.Find("3").gameObject.SetActive(false);
					m_bee[i].transform.Find("2").gameObject.SetActive(true);
					m_bee[i].transform.Find("1").gameObject.SetActive(false);
				}
				else
				{
					m_bee[i].transform.Find("3").gameObject.SetActive(false);
					m_bee[i].transform.Find("2").gameObject.SetActive(false);
					m_bee[i].transform.Find("1").gameObject.SetActive(true);
				}
			}
			// Reverses direction at the bounds, so the clock oscillates between just below 0 and
			// just above 3.
			if(m_time>3)
				m_isEnd = true;
			if(m_time<0)
				m_isEnd = false;
		}
	}
	
	//MoveRect
	IEnumerator  MoveRect(GameObject sender)
	{
		// The text is detached before the button is destroyed so the number survives and can fly
		// to (0, -1).
		GameObject MoveText = sender.transform.Find("text").gameObject;
		MoveText.transform.SetParent(m_parent.transform);
		Destroy(sender);
		iTween.MoveTo(MoveText,iTween.Hash("x",0,"y",-1f,"easeType","linear","time",1));
		// Waits slightly longer than the one-second tween so the move is finished.
		yield return new WaitForSeconds(1.1f);
		
		//create bee
		int num = int.Parse(MoveText.GetComponent<TextMesh>().text);
		for(int i=0; i<num; i++)
		{

			m_bee.Add(Instantiate(m_beePrefab));
			m_bee[i].transform.SetParent(m_parent.transform);
			m_bee[i].transform.localScale = new Vector3(0.6f,0.6f);
			// Centres the bees 0.7 apart at y -3; a count of 3 gives x -0.7, 0 and 0.7. Indexing
			// m_bee[i] relies on the list being empty here, which NewTest ensures.
			m_bee[i].transform.position = new Vector3(-((num-1)*0.7f)/2f+i*0.7f,-3f);
		}
		drawBundleLines(m_bee,MoveText);
		yield return new WaitForSeconds(1f);
		
		//destroy text
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		Destroy(MoveText);

		//move bee and check
		for(int i=0; i<m_clickRect.Count; i++)
		{
			// Each marker is reparented to its cell m_rect[i] (same index, see BuildSectionUI) and
			// tweened onto that cell's position.
			m_clickRect[i].transform.SetParent(m_rect[i].transform);
			m_clickRect[i].transform.localScale = new Vector3(1f,1f,1f);
			iTween.MoveTo(m_clickRect[i],iTween.Hash("x",m_rect[i].transform.position.x,"y",m_rect[i].transform.position.y,"easeType","linear","time",1));
		}
		yield return new WaitForSeconds(1.1f);
		m_paly = true;
		
		// With more than ten of both, the first ten bees fill row 0 as a separate step before the
		// rest move.
		if(m_bee.Count>10 && m_clickRect.Count>10)
		{
			for(int i=0; i<10; i++)
			{
				// The frame's scale comes via parent.parent (marker to cell to frame), times 0.6
				// to match the scale bees were spawned with.
				iTween.ScaleTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.parent.parent.localScale.x*.6f,"y",m_clickRect[i].transform.parent.parent.localScale.y*.6f,"easeType","linear","time",1));
				iTween.MoveTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.position.x,"y",m_clickRect[i].transform.position.y,"easeType","linear","time",1));
			}
			yield return new WaitForSeconds(1.1f);
		}
		
		List<GameObject> error = new List<GameObject>();
		// Equal counts take this branch with no surplus, so a correct answer ends with an empty
		// error list.
		if(m_bee.Count >= m_clickRect.Count)
		{
			// Bee i goes to marker i, and bees past the marker count are surplus; picking 7 for a
			// count of 5 leaves bees 5 and 6 in error.
			for(int i=0; i<m_bee.Count; i++)
			{
				if(i < m_clickRect.Count)
				{
					iTween.ScaleTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.parent.parent.localScale.x*.6f,"y",m_clickRect[i].transform.parent.parent.localScale.y*.6f,"easeType","linear","time",1));
					iTween.MoveTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.position.x,"y",m_clickRect[i].transform.position.y,"easeType","linear","time",1));
				}
				else
					error.Add(m_bee[i]);
			}
			yield return new WaitForSeconds(1.1f);
			
			if (error.Count > 0)
			{
				m_currentTestIsCorrect = false;
				// Blinks each error sprite three times, 0.1 s on and 0.1 s off.
				for(int j=0; j<3; j++)
				{
					for(int i=0; i<error.Count; i++)
					{
						error[i].transform.Find("error").gameObject.SetActive(true);
					}
					yield return new WaitForSeconds(0.1f);
					
					for(int i=0; i<error.Count; i++)
					{
						error[i].transform.Find("error").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.1f);
				}
				
				//jump
				float tempX = error[0].transform.position.x;
				for(int i=0; i<error.Count; i++)
				{
					if(tempX > error[i].transform.position.x)
						tempX = error[i].transform.position.x;
				}
				p_beaconMiddle.transform.position = new Vector3(tempX,0f,0f);
				//jumpEnd
			} 
			else 
			{
				m_currentTestIsCorrect = true;
			}
		}
		else
		{
			// Too few bees: markers without a bee become errors, and their cell's error sprite
			// flashes because the marker's parent is the cell.
			for(int i=0; i<m_clickRect.Count; i++)
			{
				if(i < m_bee.Count)
				{
					iTween.ScaleTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.parent.parent.localScale.x*.6f,"y",m_clickRect[i].transform.parent.parent.localScale.y*.6f,"easeType","linear","time",1));
					iTween.MoveTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.position.x,"y",m_clickRect[i].transform.position.y,"easeType","linear","time",1));
				}
				else
					error.Add(m_clickRect[i]);
			}
			yield return new WaitForSeconds(1.1f);
			
			if (error.Count > 0)
			{
				m_currentTestIsCorrect = false;
				for(int j=0; j<3; j++)
				{
					for(int i=0; i<error.Count; i++)
					{
						error[i].transform.parent.Find("error").gameObject.SetActive(true);
					}
					yield return new WaitForSeconds(0.1f);
					
					for(int i=0; i<error.Count; i++)
					{
						error[i].transform.parent.Find("error").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.1f);
				}
				
				//jump
				float tempX = error[0].transform.position.x;
				List<float> tempY = new List<float>();
				List<GameObject> errorList = new List<GameObject>();

				// Consecutive error markers less than 1 unit apart horizontally are grouped. Later
				// ones are reparented under the group's first so they move together, and tempY
				// keeps each group's lowest y; tempX tracks the leftmost error.
				for(int i=0; i<error.Count; i++)
				{
					if(tempX > error[i].transform.position.x)
						tempX = error[i].transform.position.x;

					if(i > 0)
					{
						if(Mathf.Abs(error[i].transform.position.x-error[i-1].transform.position.x) < 1)
						{
							error[i].transform.SetParent(errorList[errorList.Count-1].transform);
							if(tempY[tempY.Count-1] > error[i].transform.position.y)
								tempY[tempY.Count-1] = error[i].transform.position.y;
							continue;
						}
					}
					errorList.Add(error[i]);
					tempY.Add(error[i].transform.position.y);
				}
				for(int i=0; i<errorList.Count; i++)
				{
					// Shifts each group so its lowest member's y becomes -5.1 plus half a marker
					// height, putting its bottom edge at -5.1; a member at y 1 with height 1 moves
					// by -5.6. The height is read from m_clickRect[i].
					iTween.MoveBy(errorList[i],iTween.Hash("y",-5.1f+m_clickRect[i].GetComponent<Renderer>().bounds.size.y/2f-tempY[i],"easeType","linear","time",1));
				}
				yield return new WaitForSeconds(1.1f);
				// As in the surplus branch, the beacon goes to the leftmost error's x.
				p_beaconMiddle.transform.position = new Vector3(tempX,0f,0f);
				//jumpEnd
			} 
			else 
			{
				m_currentTestIsCorrect = true;
			}
		}
		// Stops flapping before Finish reports the result.
		m_paly = false;
		Finish();
	}
	
	void drawBundleLines(List<GameObject> t1,GameObject t2)
	{
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for(int i=0; i<t1.Count; i++)
		{
			// Each line runs from 0.25 below the number's pivot to the top of a bee (pivot plus
			// half its sprite height), with width 0.025.
			linePoints[0] = new Vector2(t2.transform.position.x,t2.transform.position.y- 0.25f);
			linePoints[1] = new Vector2(t1[i].transform.position.x,t1[i].transform.position.y + t1[i].GetComponent<SpriteRenderer>().bounds.size.y/2f );
			line = new VectorLine("Line", linePoints, this.p_defaultMaterial, 25f*0.001f);
			line.SetColor(Color.white);
			line.Draw();
			ListLines.Add(line);
		}
		GameObject myGO = GameObject.Find("VectorCanvas");
		// Switches Vectrosity's canvas to world space with sorting order 4, the order
		// LoadAssetBundle gives the error sprites; once it is already 4, later calls skip this.
		if(myGO && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder != 4)
			{
				GameObject makeName = GameObject.Find("VectorCanvas");
				makeName.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
				makeName.GetComponent<Canvas>().sortingOrder = 4;
			}
	}
}
