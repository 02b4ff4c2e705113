/*
 * Runs a seven-question rounding drill in which a number is placed on a number line and the player
 * picks the tick it rounds to. Start loads prefabs and picks every test number up front, then
 * BuildSectionUI spawns the label, line, car rect and hidden index for the current test. A click,
 * or on tablets an enter followed by the confirm button, goes to MouseDown, which grades the pick
 * and starts a chain of iTween callbacks: ShowIndex, then optionally MoveErrorIndex and ToFinish,
 * then MoveCar, then Finish. m_duringAnimation blocks input from the pick until NewTest rebuilds
 * the scene.
 */
using UnityEngine;

public class RWNRoundOffHighestPlaceManager : SectionManager
{
      private GameObject m_walkingPath;
      private GameObject m_roundOffLine;
      private GameObject m_roundOffRect;
      private GameObject m_roundOffIndex;
      private GameObject m_labelNum;
      /// <summary>
      /// Number of questions per session, and the length of both number arrays.
      /// </summary>
      private int m_maxTest = 7;
      /// <summary>
      /// Index into m_Num and m_Nums; it only advances in Finish after a correct answer, so a wrong
      /// answer or a redo rebuilds the same number.
      /// </summary>
      private int m_currentTest;
      /// <summary>
      /// Set by MouseDown's grading and read by ShowIndex and Finish to choose the success or
      /// failure animation path.
      /// </summary>
      private bool m_currentTestIsCorrect;
      private int m_currentLevel;
      /// <summary>
      /// While true, MouseActions ignores all input, including redo; it is set on a pick and
      /// cleared only in NewTest.
      /// </summary>
      private bool m_duringAnimation;
      /// <summary>
      /// Test numbers, one per question, all generated by InitGameVariables before the first UI
      /// build.
      /// </summary>
      private int[] m_Num;
      /// <summary>
      /// Digit count of each test number, filled only when the level is 4 or higher; on lower
      /// levels every entry stays 0 and is never read.
      /// </summary>
      private int[] m_Nums;
      /// <summary>
      /// Decimal string of the value at the line's right end (a power of ten); parsed as float to
      /// place the index and as int to grade the answer.
      /// </summary>
      private string m_state;
      
      // Prefabs
      private GameObject m_walkingPathPrefab;
      private GameObject m_roundOffLinePrefab;
      private GameObject m_roundOffRectPrefab;
	  private GameObject m_roundOffIndexPrefab;
	  private GameObject m_labelPrefab;
	  private GameObject m_iOSConfirmButton;
	  /// <summary>
	  /// Tablet-only pending choice: the tick last entered or pressed, which the confirm button
	  /// submits.
	  /// </summary>
	  private GameObject m_confirmedResult;
	  
      /// <summary>
      /// Order matters: prefabs must be loaded and m_Num filled before BuildSectionUI reads them.
      /// </summary>
      void Start()
      {
      	BuildCommonUI();
      	LoadAssetBundle();
      	InitGameVariables();
      	m_currentTest = 0;
      	BuildSectionUI();
      }
      
      void Update()
      {
      }
      
      protected override void LoadAssetBundle()
      {
      	Font font = ResourceManager.Instance.defaultChineseFont;
  		// The font changes below are made on the loaded prefabs themselves, so every instance
  		// created later already carries the Chinese font and its material.
  		m_walkingPathPrefab = p_assetBundle.LoadAsset("section2_WalkingPath") as GameObject;
  		
  		m_roundOffIndexPrefab = p_assetBundle.LoadAsset("section2_RoundOffIndex") as GameObject;
  		
  		m_roundOffLinePrefab = p_assetBundle.LoadAsset("section2_RoundOffLine") as GameObject;
  		// Patches all eleven ticks named "0" through "10", matching the loops in BuildSectionUI
  		// and MouseDown.
  		for (int i = 0; i <= 10; i++)
  		{
  			m_roundOffLinePrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = font;
  			m_roundOffLinePrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = font.material;
  			if (i == 10)
  			{
  				// Only the last tick's collider is shifted down by 1.3 units.
  				m_roundOffLinePrefab.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().offset = new Vector2(0, -1.3f);
  			}
  		}
  		
  		m_roundOffRectPrefab = p_assetBundle.LoadAsset("section2_RoundOffRect") as GameObject;
  		
  		m_labelPrefab = p_assetBundle.LoadAsset("section2_label") as GameObject;
  		// Sets the font on the label root and on each nested place-value child, by the exact child
  		// names the prefab hierarchy uses.
  		m_labelPrefab.GetComponent<TextMesh>().font = font;
  		m_labelPrefab.GetComponent<MeshRenderer>().material = font.material;
  		m_labelPrefab.transform.Find("one").GetComponent<TextMesh>().font = font;
  		m_labelPrefab.transform.Find("one").GetComponent<MeshRenderer>().material = font.material;
  		m_labelPrefab.transform.Find("ten").GetComponent<TextMesh>().font = font;
  		m_labelPrefab.transform.Find("ten").GetComponent<MeshRenderer>().material = font.material;
  		m_labelPrefab.transform.Find("ten").Find("one").GetComponent<TextMesh>().font = font;
  		m_labelPrefab.transform.Find("ten").Find("one").GetComponent<MeshRenderer>().material = font.material;
  		m_labelPrefab.transform.Find("hundred").GetComponent<TextMesh>().font = font;
  		m_labelPrefab.transform.Find("hundred").GetComponent<MeshRenderer>().material = font.material;
  		m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<TextMesh>().font = font;
  		m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<MeshRenderer>().material = font.material;
  		m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<TextMesh>().font = font;
  		m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<MeshRenderer>().material = font.material;
  		m_labelPrefab.transform.Find("thousand").GetComponent<TextMesh>().font = font;
  		m_labelPrefab.transform.Find("thousand").GetComponent<MeshRenderer>().material = font.material;
  		m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<TextMesh>().font = font;
  		m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<MeshRenderer>().material = font.material;
  		m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<TextMesh>().font = font;
  		m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<MeshRenderer>().material = font.material;
  		m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<TextMesh>().font = font;
  		m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<MeshRenderer>().material = font.material;
      }
      
      protected override void InitGameVariables()
      {
      	// The level decides the number's size: below 2 it is 10 to 99, level 2 gives multiples of
      	// 10 from 100 to 990, and level 3 gives multiples of 100 from 1,000 to 9,900.
      	m_currentLevel = GameController.Instance.currentLevel;
      	m_Num = new int[m_maxTest];
      	m_Nums = new int[m_maxTest];
      	for (int i = 0; i < m_maxTest; i++)
      	{
      		if (m_currentLevel < 2)
      		{
      			m_Num[i] = Random.Range(10, 100);
      		}
      		else if (m_currentLevel == 2)
      		{
      			m_Num[i] = Random.Range(10, 100) * 10;
      		}
      		else if (m_currentLevel == 3)
      		{
      			m_Num[i] = Random.Range(10, 100) * 100;
      		}
      		else
      		{
      			// Random.Range with ints excludes the upper bound, so the digit count is 2 to 6.
      			m_Nums[i] = Random.Range (2, 7);
      			// Two significant digits are scaled to the chosen digit count; for example, a
      			// digit count of 5 and a draw of 37 give 37 * 1000 = 37000.
      			m_Num[i] = Random.Range(10, 100) * (int)Mathf.Pow(10, m_Nums[i] - 2);
      		}
      	}
      	// Starts true so that nothing reads as a wrong answer before the first pick.
      	m_currentTestIsCorrect = true;
      }
      
      protected override void BuildSectionUI()
      {
      	
      	// Build background
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite =
        	p_assetBundle.LoadAsset<Sprite>("BG_section2");
        	
        // The confirm button stays hidden until a tablet user enters a tick.
        ChangeiOSConfirmButton(false);
        
      	// Build the walking path
      	if (!m_walkingPath)
      	{
	      	// The walking path is built only once and survives NewTest, so later rebuilds reuse
	      	// it.
	      	m_walkingPath = Instantiate(m_walkingPathPrefab);
	      	m_walkingPath.transform.Find("walking").gameObject.SetActive(false);
	      	m_walkingPath.transform.localScale = new Vector3(
	      		1f, 1f, 1f);
	      	m_walkingPath.transform.position = new Vector3(0f, -5.4f, 0);
      	}
      	// Stands the player at the left with its feet on the path (half its height above the
      	// path's y), hidden until Finish shows it.
      	p_player.transform.position = new Vector3(
      		-9, 
      		m_walkingPath.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y / 2, 
      		0);
      	p_player.SetActive(false);
      	
      	// Build the Number Label
      	
      	m_labelNum = Instantiate(m_labelPrefab);
      	// Large numbers get a thousands comma, for example 4500 gives "4,500" and 37000 gives
      	// "37,000".
      	m_labelNum.transform.localPosition = new Vector3(0f, 4f, 0f);
      	if (m_Num[m_currentTest] % 1000 == 0)
      	{
      		m_labelNum.GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 1000).ToString() + ",000";
      	}
      	else if (m_Num[m_currentTest] / 1000 != 0)
      	{
      		// The remainder after the comma is printed as a plain integer with no zero padding.
      		m_labelNum.GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 1000).ToString() + "," + (m_Num[m_currentTest] % 1000).ToString();
      	}
      	else
      	{
      		m_labelNum.GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
      	}
      	m_labelNum.GetComponent<TextMesh>().color = Color.black;
      	
      	// Build the Round Off Line
      	m_roundOffLine = Instantiate(m_roundOffLinePrefab);
      	m_roundOffLine.transform.position = new Vector3(0f, -1f, 0f);
      	// Writes tick labels for the range 0 to m_state; for example, a level-2 line reads 0, 100,
      	// through 900, then "1,000".
      	for (int i = 0; i < 11; i++)
	  	{
	  		if (m_currentLevel < 2)
	  		{
	  			m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = (i * 10).ToString();
	  		}
	  		else if (m_currentLevel == 2)
	  		{
	  			m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = (i * 100).ToString();
	  			m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().characterSize = 0.045f;
	  			if (i == 10)
  				{
  					m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = "1,000";
  				}
	  		}
	  		else if (m_currentLevel == 3) 
	  		{
	  			m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().characterSize = 0.04f;
	  			m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = i.ToString() + ",000";
	  			
	  		}
	  		else
	  		{
	  			// Larger numbers get smaller tick text: a digit count of 2 gives size 0.05, and 6
	  			// gives 0.03.
	  			m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().characterSize = 0.05f - (m_Nums[m_currentTest] - 2) * 0.005f;
	  			// With 4 or more digits the labels are written in thousands; for example, a digit
	  			// count of 5 gives i*10 followed by ",000", so 0 to 100,000.
	  			if (m_Nums[m_currentTest] > 3)
	  			{
	  				m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = (i * (int)Mathf.Pow(10, m_Nums[m_currentTest] - 4)).ToString() + ",000";
	  				if (m_Nums[m_currentTest] == 6 && i == 10)
	  				{
	  					m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = "1,000,000";
	  				}
	  			}
	  			else
	  			{
	  				// For 2 or 3 digits the step is 10^(digits-1), so a digit count of 3 runs from
	  				// 0 to 1,000 in steps of 100.
	  				m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = (i * (int)Mathf.Pow(10, m_Nums[m_currentTest] - 1)).ToString();
	  				if (m_Nums[m_currentTest] == 3 && i == 10)
	  				{
	  					m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = "1,000";
	  				}
	  			}
	  			// Keeps tick 0 as plain "0" instead of "0,000".
	  			if (i == 0)
	  			{
	  				m_roundOffLine.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = "0";
	  			}
	  		}
	  	}
	  	// m_state is the line's full range, 10^digits, so the test number always falls between the
	  	// first and last tick.
	  	if (m_currentLevel < 2)
	  	{
	  		m_state = "100";
	  	}
	  	else if (m_currentLevel == 2)
	  	{
	  		m_state = "1000";
	  	}
	  	else if (m_currentLevel == 3)
	  	{
	  		m_state = "10000";
	  	}
	  	else if (m_Nums[m_currentTest] == 2)
	  	{
	  		m_state = "100";
	  	}
	  	else if (m_Nums[m_currentTest] == 3)
	  	{
	  		m_state = "1000";
	  	}
	  	else if (m_Nums[m_currentTest] == 4)
	  	{
	  		m_state = "10000";
	  	}
	  	else if (m_Nums[m_currentTest] == 5)
	  	{
	  		m_state = "100000";
	  	}
	  	else if (m_Nums[m_currentTest] == 6)
	  	{
	  		m_state = "1000000";
	  	}
		
		// Build Round Off Rect
      	m_roundOffRect = Instantiate(m_roundOffRectPrefab);
      	m_roundOffRect.transform.position = new Vector3(0f, -5.07f, 0f);
      	
      	// Build Round Off Index
      	float realx = 0;
      	// Linear placement between tick 0 and tick 10: with m_state 100 and number 47, the index
      	// sits 47% of the way along.
      	realx = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / float.Parse(m_state) * m_Num[m_currentTest];
		m_roundOffIndex = Instantiate(m_roundOffIndexPrefab);
		// Offsets by half the sprite size so the index's left edge sits on the number's x and it
		// rests on top of the line.
		m_roundOffIndex.transform.position = new Vector3(realx + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2 - 0.045f, m_roundOffLine.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f, 0f);
		// Kept hidden until ShowIndex reveals it after the answer.
		m_roundOffIndex.SetActive(false);
      }
      
      void iOSMouseActions(GameObject sender, string eventString)
      {
      	// Any non-confirm sender is one of the line's ticks, since status bar clicks were filtered
      	// out earlier.
      	if (sender != p_iOSConfirmButton)
      	{
      		// Entering a tick moves the highlight from the previous choice to this one, records it
      		// and reveals the confirm button.
      		if (eventString == "enter")
      		{
      			if (m_confirmedResult)
      			{
      				MouseExit(m_confirmedResult);
      			}
      			MouseEnter(sender);
      			m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
				
				
      		}
      		// A press only records the choice and un-bolds the old one; it does not highlight or
      		// show the confirm button.
      		if (eventString == "down")
      		{
      			if (m_confirmedResult)
      			{
      				MouseExit(m_confirmedResult);
      			}
      			m_confirmedResult = sender;
      		}
      	}
      	// Confirm submits the stored choice through the same MouseDown path the desktop uses.
      	if (sender == p_iOSConfirmButton && eventString == "down")
      	{
      		m_duringAnimation = true;
      		MouseDown(m_confirmedResult);
      		ChangeiOSConfirmButton(false);
      	}
      }
      
      protected override void MouseActions(GameObject sender, string eventString)
      {
      	// Blocks everything, redo included, while an answer is animating.
      	if (m_duringAnimation)
      	{
      		return;
      	}
      	base.MouseActions(sender, eventString);
      	// The base handler may set p_blocked, which then stops all section-specific handling.
      	if (p_blocked)
      	{
      		return;
      	}
      	
      	// Handle redo button
        if (sender == p_redo && eventString == "down")
            {
                // After a redo, handling continues below with the redo button as the sender.
                RedoCurrentTest();
            }
      	
      	// Check if mouse click on status bar
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		// Tablets need a two-step select-then-confirm, while desktop commits on the first click.
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
      	else
      	{
	      	// Handle main part mouse actions
	      	if (eventString == "enter")
	      	{
	      		MouseEnter(sender);
	      	}
	      	if (eventString == "exit")
	      	{
	      		MouseExit(sender);
	      	}
	      	if (eventString == "down")
	      	{
	      		MouseDown(sender);
	      	}
      	}
      }
      
      private void MouseDown(GameObject sender)
      {
      	// Slides the car rect under the chosen tick and bolds it as the selection.
      	m_roundOffRect.transform.position = new Vector3(sender.transform.position.x, m_roundOffRect.transform.position.y, 0f);
      	sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
      	m_duringAnimation = true;
      	// Removing the tick colliders stops further picks on this line; NewTest builds a fresh
      	// line with colliders from the prefab.
      	for (int i = 0; i < 11; i++)
      	{
      		Destroy(m_roundOffLine.transform.Find(i.ToString()).GetComponent<BoxCollider2D>());
      	}
      	
      	// Check the answer
      	float realx = 0;
      	// Tick step is m_state/10 and half a step is 5*m_state/100. For 47 with m_state 100: 47 %
      	// 10 = 7 >= 5, so the correct tick is 47/10 + 1 = 5.
      	if (m_Num[m_currentTest] % (int.Parse(m_state) / 10) >= 5 * (int.Parse(m_state) / 100))
      	{
      		// Tick objects are named by their index, so the name is compared with the expected
      		// tick number as a string.
      		if ((m_Num[m_currentTest] / (int.Parse(m_state) / 10) + 1).ToString() == sender.name)
			{
				m_currentTestIsCorrect = true;
			}
			else
			{
				m_currentTestIsCorrect = false;
			}
      	}
      	else if (m_Num[m_currentTest] % (int.Parse(m_state) / 10) < 5 * (int.Parse(m_state) / 100))
      	{
      		// For 43: 43 % 10 = 3 < 5, so the correct tick is 43/10 = 4.
      		if ((m_Num[m_currentTest] / (int.Parse(m_state) / 10)).ToString() == sender.name)
			{
				m_currentTestIsCorrect = true;
			}
			else
			{
				m_currentTestIsCorrect = false;
			}
      	}
      	
      	// Recomputes the same x used in BuildSectionUI so the index lines up with the number's
      	// true position.
      	realx = m_roundOffLine.transform.Find("0").position.x + (m_roundOffLine.transform.Find("10").position.x - m_roundOffLine.transform.Find("0").position.x) / float.Parse(m_state) * m_Num[m_currentTest];
		m_roundOffIndex.transform.position = new Vector3(realx + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2 - 0.045f, m_roundOffIndex.transform.position.y, 0F);
		// Shrinks the label and flies it to just above the index over 0.5 s; its oncomplete
		// callback then starts ShowIndex.
		iTween.ScaleTo(m_labelNum, iTween.Hash("x", 0.6F,
                                            "y", 0.6F,
                                            "easeType", "linear",
                                            "time", 0.5));
      	iTween.MoveTo(m_labelNum, iTween.Hash("x", realx + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2 - 0.045f,
                                            "y", m_roundOffIndex.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 + 0.3f,
                                            "easeType", "linear",
                                            "time", 0.5,
                                            "oncomplete", "ShowIndex",
											"onCompleteTarget", gameObject));
      }
      
      private void MouseEnter(GameObject sender)
      {
      	// Hover gives a preview by moving the car under the tick and bolding its text; MouseExit
      	// only un-bolds it.
      	m_roundOffRect.transform.position = new Vector3(sender.transform.position.x, m_roundOffRect.transform.position.y, 0f);
      	sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
      }
      
      private void MouseExit(GameObject sender)
      {
      	sender.transform.Find("text").GetComponent<TextMesh>().fontStyle = FontStyle.Normal;
      }
      
      protected override void NewTest()
	  {
	  	// Destroy Objects
	  	Destroy(m_roundOffIndex);
	  	// The line, rect and index are rebuilt each test; the label may by now be a child of the
	  	// index, so it is destroyed only if Unity still reports it alive.
	  	Destroy(m_roundOffLine);
	  	Destroy(m_roundOffRect);
	  	if (m_labelNum)
	  	{
	  		Destroy(m_labelNum);
	  	}

        // Input is re-enabled only here, after the next test's objects are about to be built.
        m_duringAnimation = false;
	  	
	  	// Invoke Next One
	  	BuildSectionUI();
	  	
	  }
	  
       private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
      {
      }

      
      // Handle redo button pressed.
	  private void RedoCurrentTest()
	  {
	  	// m_currentTest is left unchanged, so the rebuild shows the same number again.
	  	m_currentTestIsCorrect = false;
	  	
	  	NewTest();
	  }
	  
	  // Handle player behavior after wrong answer.
	  private void UpdatePlayerOnFailure()
	  {
	  	// Points the failure beacon at the number's true x on the line, then lets the base class
	  	// handle the rest.
	  	p_beaconMiddle.transform.position = new Vector3(m_roundOffIndex.transform.position.x, 0, 0);
        base.UpdatePlayerOnFailure();
	  }
	  
	  // Update status bar, player and current test after the answer is confirmed.
	  private void Finish()
	  {
	  	// The player is shown here for the first time in each test.
	  	p_player.SetActive(true);
	  	// if the answer is correct
      	if (m_currentTestIsCorrect)
      	{
      		// Progress is the fraction of tests passed, for example 3/7 after the third correct
      		// answer.
      		m_currentTest++;
            float val = (float)m_currentTest / (float)m_maxTest;
            // update player
            base.UpdatePlayerOnSuccess();
            // update status bar
            base.UpdateStatusBarOnSuccess(val);
      	}
      	// if the answer is wrong
      	else
      	{
            // update player
            UpdatePlayerOnFailure();
            // update status bar
            base.UpdateStatusBarOnFailure();
      	}
	  }
	  
	  // Show the place result with animation after the answer is confirmed.
	  private void ShowIndex()
	  {
	  	
	  	// The label is parented to the index so the two move together from here on.
	  	m_roundOffIndex.SetActive(true);
	  	m_labelNum.transform.SetParent(m_roundOffIndex.transform);
	  	if (m_currentTestIsCorrect)
	  	{
      		// On a correct answer the index is parented to the car, drops onto its roof, and rides
      		// along when MoveCar drives the rect away.
      		m_roundOffIndex.transform.parent = m_roundOffRect.transform;
      		iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_roundOffRect.transform.position.y + m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f,
		      												"easeType", "linear",
		      												"time", 0.5,
															"oncomplete", "MoveCar",
															"onCompleteTarget", gameObject));
      	}
      	else
      	{
      		// On a wrong answer, the index lands on the car first only if it is right of the car's
      		// center and overlaps the car's right edge.
      		if (m_roundOffIndex.transform.position.x > m_roundOffRect.transform.position.x)
      		{
      			// Compares the car's right edge with the index's left edge; if they overlap, the
      			// index lands on the roof and then slides off in MoveErrorIndex.
      			if (m_roundOffRect.transform.position.x + m_roundOffRect.GetComponent<Renderer>().bounds.size.x / 2 > m_roundOffIndex.transform.position.x - m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2)
      			{
      				iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_roundOffRect.transform.position.y + m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2 - 0.05f,
		      												"easeType", "linear",
		      												"time", 0.5,
															"oncomplete", "MoveErrorIndex",
															"onCompleteTarget", gameObject));
      			}
      			else
      			{
	      			// With no overlap, the index drops straight to the walking path and the car
	      			// leaves without it.
	      			iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2,
		      												"easeType", "linear",
		      												"time", 0.5,
															"oncomplete", "MoveCar",
															"onCompleteTarget", gameObject));
      			}
      		}
      		else
      		{
	      		// An index left of the car's center always falls to the path.
	      		iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2,
		      												"easeType", "linear",
		      												"time", 0.5,
															"oncomplete", "MoveCar",
															"onCompleteTarget", gameObject));
      		}
      	}
	  }
	  
	  // Move the Index beside the rect if the answer is wrong.
	  private void MoveErrorIndex()
	  {
	  	// Sets the index beside the car's right side, bottom-aligned with the car, before ToFinish
	  	// drops it to the path.
	  	iTween.MoveTo(m_roundOffIndex, iTween.Hash("x", m_roundOffRect.transform.position.x + m_roundOffRect.GetComponent<Renderer>().bounds.size.x / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.x / 2,
		      												"y", m_roundOffRect.transform.position.y - m_roundOffRect.GetComponent<Renderer>().bounds.size.y / 2 + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2,
		      												"easeType", "linear",
		      												"time", 0.5,
															"oncomplete", "ToFinish",
															"onCompleteTarget", gameObject));
	  }
	  
	  // Move the car with animation.
	  private void MoveCar()
	  {
      	// Drives the rect to x = 8 plus its width, which takes a child index with it; Finish runs
      	// once the move is done.
      	iTween.MoveTo(m_roundOffRect, iTween.Hash("x", 8F + m_roundOffRect.transform.GetComponent<Renderer>().bounds.size.x,
                                            "easeType", "linear",
                                            "time", 1.0,
                                            "oncomplete", "Finish",
											"onCompleteTarget", gameObject));
	  }
	  
	  private void ToFinish()
	  {
	  	// Lowers the index from beside the car onto the path over 1 s, then the car drives off
	  	// without it.
	  	iTween.MoveTo(m_roundOffIndex, iTween.Hash("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y / 2,
		      												"easeType", "linear",
		      												"time", 1.0,
															"oncomplete", "MoveCar",
															"onCompleteTarget", gameObject));
	  }
}
