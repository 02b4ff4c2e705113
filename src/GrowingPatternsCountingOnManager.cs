/*
 * Runs a number-pattern exercise. An upper row of seven bottles counts by ones, with its third,
 * fifth and seventh bottles left blank, and the player drags numbered bottles from a lower row
 * onto those blanks in order. InitGameVariables sets a starting number, a direction and a
 * candidate count for each of the four tests, and BuildSectionUI builds both rows under one parent
 * object. MouseActions and Update route hover, drag and release through MouseEnter, MouseDown and
 * MouseExit, which share moveGo, m_isDown, isMove and original_p. A drop near the current blank
 * starts StartAnimation, which compares bottle names and ends in Finish on the third match or on
 * any mismatch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GrowingPatternsCountingOnManager : SectionManager
{
	#region Private Variables
	/// <summary>
	/// Root of every object BuildSectionUI creates; destroying it in NewTest clears the whole test.
	/// </summary>
	private GameObject parentGo;
	private GameObject groundGo;
	/// <summary>
	/// Number of blanks filled so far in this test, and the index of the next blank in fullGoList;
	/// it reaches 3 when the test is complete.
	/// </summary>
	private int clickNum;
	/// <summary>
	/// Becomes true once Update has moved the held bottle, so a release only counts as a drop after
	/// a real drag.
	/// </summary>
	private bool isMove;
	/// <summary>
	/// The lower bottle currently picked up; null when nothing is held.
	/// </summary>
	private GameObject moveGo;
	private Vector3 right_p;
	/// <summary>
	/// Where the held bottle returns to if it is released away from the blank.
	/// </summary>
	private Vector3 original_p;
	/// <summary>
	/// Starting value of each test's sequence, indexed by test.
	/// </summary>
	private int[] numArr;
	/// <summary>
	/// How many candidate bottles the lower row gets in each test.
	/// </summary>
	private int[] goNumArr;
	/// <summary>
	/// True when a test's sequence counts upward from numArr, false when it counts downward.
	/// </summary>
	private bool[] isRightArr;
	/// <summary>
	/// The three blank bottles of the upper row, in the order they must be filled.
	/// </summary>
	private List<GameObject> fullGoList;
	private List<GameObject> milkGoList;
	private int m_currentTest;
    private int m_maxTest = 4;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	private bool m_isDown;
	#endregion

	#region Assets
	private GameObject Section_Prefab;

	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;
	#endregion

	private void Start()
	{
		BuildCommonUI();
		LoadAssetBundle ();

		InitAllfont ();
		InitGameVariables ();

		m_currentTest = 0;

        BuildSectionUI();

	}

	private void Update()
	{
		if(!p_blocked && moveGo)
		{
			if(m_isDown && Input.GetMouseButton(0) && moveGo)
			{
				Vector2 pos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
				float x = pos.x;
				float y = pos.y;
				
				if(x > -7f && x < 7f && y > -5f && y < 4f)
				{
					moveGo.transform.position = new Vector3(x, y, 0);
					isMove = true;
				}
			}
			else if (m_isDown && !Input.GetMouseButton(0) && isMove && moveGo) 
			{
				MouseDown(moveGo);
			}
		}
	}

	#region Events

	protected override void LoadAssetBundle()
	{
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		goNumArr = new int[m_maxTest];
		numArr = new int[m_maxTest];
		isRightArr = new bool[m_maxTest];

		for (int i = 0; i < m_maxTest; ++i) 
		{
			// Random.Range with ints excludes the upper bound, so this gives 6, 7 or 8 candidates;
			// levels 0 and 1 then fix the count at 6.
			goNumArr [i] = Random.Range (6, 9);
			if(m_currentLevel == 0)
			{
				goNumArr[i] = 6;
				// Level 0 counts up from 1 to 4; level 1 counts down from 7 to 10, so its smallest
				// value, numArr minus 6, is still 1 or more.
				numArr [i] = Random.Range (1, 5);
				isRightArr [i] = true;
			}
			else if(m_currentLevel == 1)
			{
				goNumArr[i] = 6;
				numArr [i] = Random.Range (7, 11);
				isRightArr [i] = false;
			}
			else if(m_currentLevel == 2)
			{
				numArr [i] = Random.Range (1, 15);
				isRightArr [i] = true;
			}
			else if(m_currentLevel == 3)
			{
				numArr [i] = Random.Range (14, 20);
				isRightArr [i] = false;
			}
		}
	}

	private void InitAllfont ()
	{
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}

	#endregion

	#region Main Theme

	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3 (-9f, -3.75f, 0f);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section2_Bg");
		m_duringAnimation = false;

        milkGoList = new List<GameObject>();
        fullGoList = new List<GameObject>();
        clickNum = 0;
        isMove = false;
        m_isDown = false;
        
        parentGo = new GameObject("Parent");

        groundGo = Instantiate(Section_Prefab.transform.Find("Ground").gameObject);
        groundGo.transform.parent = parentGo.transform;


        int a = 7;
        // Seven bottles spread over a width of 14 units: dis is 14/8 = 1.75, so they sit at x =
        // -5.25 through 5.25.
        float dis = 14f / (a + 1);
        GameObject upGo = new GameObject("Up_Bottle");
        upGo.transform.parent = parentGo.transform;
        for (int i = 1; i <= a; i++) 
        {
			GameObject go; 
			// In an ascending test bottle i shows numArr+i-1 and is placed left to right. For
			// example, numArr 3 gives 3,4,5,6,7,8,9, and the blanks are 5, 7 and 9.
			if(isRightArr [m_currentTest])
			{
				if(m_currentLevel > 1)
				{
		            // Above level 1 a generic bottle is used and its number is written into the
		            // Num text; levels 0 and 1 load a prefab named after the value and hide Num.
		            go = Instantiate(Section_Prefab.transform.Find("Bottle/" + "1").gameObject);
		            go.transform.Find("Star").gameObject.SetActive(false);
					go.transform.Find("Num").GetComponent<TextMesh>().text = (numArr [m_currentTest] + i - 1).ToString();
				}
				else
				{
					go = Instantiate(Section_Prefab.transform.Find("Bottle/" + (numArr [m_currentTest] + i - 1).ToString()).gameObject);
					go.transform.Find("Num").gameObject.SetActive(false);
				}
				go.name = (numArr [m_currentTest] + i - 1).ToString();
	            go.transform.parent = upGo.transform;
	            go.transform.position = new Vector3(-7 + dis * i, 0.6f, 0);
				// Positions 3, 5 and 7 become blanks: the sprite is hidden and Full is shown. Only
				// the first blank is visible at first, and StartAnimation reveals the next one
				// after each correct drop.
				if(i != 1 && i % 2 == 1)
				{
		            go.transform.Find("Star").gameObject.SetActive(false);
		            go.transform.Find("Num").gameObject.SetActive(false);
		            go.transform.Find("Full").gameObject.SetActive(true);
		            go.GetComponent<SpriteRenderer>().enabled = false;
		            if(i > 3)
		            {
		                go.SetActive(false);
		            }
		            fullGoList.Add(go);
				}
				else if (i % 2 == 0)
				{
		            go.transform.Find("Milk").gameObject.SetActive(true);
		            milkGoList.Add(go);
		        }
			}
			else
			{
				if(m_currentLevel > 1)
				{
		            go = Instantiate(Section_Prefab.transform.Find("Bottle/" + "1").gameObject);
		            go.transform.Find("Star").gameObject.SetActive(false);
					go.transform.Find("Num").GetComponent<TextMesh>().text = (numArr [m_currentTest] - i + 1).ToString();
				}
				else
				{
					// In a descending test the value numArr-i+1 is placed from the right (x = 7 -
					// dis*i), so the row still increases from left to right.
					go = Instantiate(Section_Prefab.transform.Find("Bottle/" + (numArr [m_currentTest] - i + 1).ToString()).gameObject);
					go.transform.Find("Num").gameObject.SetActive(false);
				}
				go.name = (numArr[m_currentTest] - i + 1).ToString();
	            go.transform.parent = upGo.transform;
	            go.transform.position = new Vector3(7 - dis * i, 0.6f, 0);
				if(i != 1 && i % 2 == 1)
				{
		            go.transform.Find("Star").gameObject.SetActive(false);
		            go.transform.Find("Num").gameObject.SetActive(false);
		            go.transform.Find("Full").gameObject.SetActive(true);
		            go.GetComponent<SpriteRenderer>().enabled = false;
		            if(i > 3)
		            {
		                go.SetActive(false);
		            }
		            fullGoList.Add(go);
				}
				else if (i % 2 == 0)
				{
		            go.transform.Find("Milk").gameObject.SetActive(true);
		            milkGoList.Add(go);
		        }
			}
        }

        // remainGo holds the upper-row count of 7 before a is reused for the candidate count.
        int remainGo = a;
        a = goNumArr [m_currentTest];
        int[] numbers = new int[a];
        for (int i = 0; i < a; i++) 
        {
			if (isRightArr [m_currentTest]) 
			{
            	// Candidates run numArr+1 through numArr+a. With numArr 3 and a = 6 that is 4..9,
            	// which includes the blanks 5, 7 and 9. With a = 8, index 7 is raised by 0 or 1
            	// more.
            	numbers[i] = numArr[m_currentTest] + i + 1;
				if(i == remainGo)
				{
					numbers[i] = numbers[i] + Random.Range(0, 2);
				}
				else if(i == remainGo + 1)
				{
					numbers[i] = numArr[m_currentTest] - 1;
				}
				else if (i == remainGo + 2)
				{
					numbers[i] = numbers[remainGo + 1] - Random.Range(1, 3);
				}
			}
			else
			{
            	// This mirrors the ascending case. With numArr 10 and a = 6 the candidates are 9
            	// down to 4, which includes the blanks 8, 6 and 4.
            	numbers[i] = numArr[m_currentTest] - i - 1;
				if(i == remainGo)
				{
					numbers[i] = numbers[i] - Random.Range(0, 2);
				}
				else if(i == remainGo + 1)
				{
					numbers[i] = numArr[m_currentTest] + 1;
				}
				else if (i == remainGo + 2)
				{
					numbers[i] = numbers[remainGo + 1] + Random.Range(1, 3);
				}
			}
        }

        // Partial shuffle from the end: each pass swaps a random element from the unshuffled front
        // into slot Length-i-1. Only Length/2+1 passes run, for example 4 of 6.
        for (int i = 0; i < numbers.Length / 2 + 1; i++) 
        {
            int random = Random.Range(0, numbers.Length - i);
            int temp = numbers[random];
            numbers[random] = numbers[numbers.Length - i - 1];
            numbers[numbers.Length - i - 1] = temp;
        }
        
        dis = 14f / (a + 1);
        GameObject downGo = new GameObject("Down_Bottle");
        downGo.transform.parent = parentGo.transform;
        for (int i = 1; i <= a; i++) 
        {
			GameObject go; 
			if(m_currentLevel > 1)
			{
	            go = Instantiate(Section_Prefab.transform.Find("Bottle/" + "1").gameObject);
	            go.transform.Find("Star").gameObject.SetActive(false);
				go.transform.Find("Num").GetComponent<TextMesh>().text = numbers[i - 1].ToString();
			}
			else
			{
				go = Instantiate(Section_Prefab.transform.Find("Bottle/" + numbers[i - 1].ToString()).gameObject);
				go.transform.Find("Num").gameObject.SetActive(false);
			}
            go.transform.parent = downGo.transform;
            // Lower row at y = -4, spaced evenly across the same 14-unit width for however many
            // candidates there are.
            go.transform.position = new Vector3(-7 +  dis * i, -4f, 0);
            // The name carries the value; StartAnimation compares it with the blank's name to
            // judge the answer.
            go.name = numbers[i - 1].ToString();
            // The collider is what lets the bottle receive mouse events; StartAnimation disables
            // it to stop further picks.
            go.AddComponent<BoxCollider2D>();
            go.AddComponent<OnMouseAction>();

        }
	}

    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // On tablets a touch down picks the bottle up, a release drops it, and exit puts it back.
        if (eventString == "down")
        {
            MouseEnter(sender);
        }
        if (eventString == "up" && m_isDown)
        {
            MouseDown(sender);
        }
        if (eventString == "exit")
        {
            MouseExit(sender);
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
		#region top controls

		// All input, including the top controls, is ignored while an animation runs.
		if(m_duringAnimation)
		{
			return;
		}

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

		if (sender == p_redo)
		{
			if (eventString == "down")
			{
				RedoCurrentTest();
			}
		}

		// Touches on status bar children stop here so they never reach the drag logic.
		if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        
		#endregion

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }//底下代码仅为PC段测试用
        else
        {
            // On PC, hovering over a bottle picks it up.
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            if (eventString == "up" && m_isDown)
            {
                MouseDown(sender);
            }
            if (eventString == "exit")
            {
                MouseExit(sender);
            }
        }
    }

    private void MouseDown(GameObject sender)
    {
        isMove = false;
        // Only the current blank is a target. The drop counts if the bottle lies within one sprite
        // width and one sprite height of it, whatever number the bottle shows.
        right_p = fullGoList[clickNum].transform.position;
        if (Mathf.Abs(moveGo.transform.position.x - right_p.x) <= moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.x
              && Mathf.Abs(moveGo.transform.position.y - right_p.y) <= moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y)
        {
            moveGo.transform.position = right_p;
            // Setting original_p to the blank means the MouseExit call below leaves the bottle
            // snapped in place instead of sending it back.
            original_p = right_p;

			sender.transform.Find("Enter").gameObject.SetActive(false);
            clickNum++;
            // The coroutine runs synchronously up to its first yield, so the collider is already
            // disabled and the name already checked before MouseExit runs.
            StartCoroutine(StartAnimation(sender));
        }
        else
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
            moveGo.transform.position = original_p;
        }
        // Restores the normal sorting orders and clears m_isDown, then releases the held bottle.
        MouseExit(moveGo);
        moveGo = null;
    }
    
    private void MouseExit(GameObject sender)
    {
        // Acts only on the held bottle and only when no drag is under way, so leaving a bottle
        // mid-drag does not drop it.
        if (!isMove && sender == moveGo)
        {
            sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 3;
            sender.transform.Find("Full").GetComponent<SpriteRenderer>().sortingOrder = 5;
            foreach (Transform child in sender.transform.Find("Star"))
            {
                child.transform.GetComponent<SpriteRenderer>().sortingOrder = 4;
            }

            // The Num sorting is reset by replacing its SetSortingOrder component rather than
            // editing the existing one.
            Destroy(sender.transform.Find("Num").GetComponent<SetSortingOrder>());
            sender.transform.Find("Num").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 4;

            m_isDown = false;

            sender.transform.Find("Enter").gameObject.SetActive(false);
            moveGo.transform.position = original_p;
        }
    }

    private void MouseEnter(GameObject sender)
    {
		// Picking a bottle is ignored while another is being dragged. The raised sorting orders (6
		// to 8, against 3 to 5 normally) draw the held bottle above the others.
		if(!isMove)
		{
	        sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 6;
	        sender.transform.Find("Full").GetComponent<SpriteRenderer>().sortingOrder = 8;
	        foreach (Transform child in sender.transform.Find("Star"))
	        {
	            child.transform.GetComponent<SpriteRenderer>().sortingOrder = 7;
	        }
	
	        Destroy(sender.transform.Find("Num").GetComponent<SetSortingOrder>());
	        sender.transform.Find("Num").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 7;
	
	        m_isDown = true;
	        moveGo = sender;
	        original_p = sender.transform.position;
	        sender.transform.Find("Enter").gameObject.SetActive(true);
		}
    }

	#endregion

	#region Special Animation and Result

    IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        m_isDown = false;
        sender.transform.GetComponent<BoxCollider2D>().enabled = false;

        // clickNum was already incremented, so clickNum-1 is the blank that was just covered.
        // Matching its name means the right number was placed.
        if (sender.name == fullGoList[clickNum - 1].name)
        {
            m_currentTestIsCorrect = true;

            // Hides the blank this bottle now covers; the bottle itself takes its place under
            // parentGo.
            parentGo.transform.Find("Up_Bottle/" + sender.name).gameObject.SetActive(false);

            sender.transform.parent = parentGo.transform;

            // The third correct drop fills the last blank, so the remaining candidates are hidden
            // and the test ends.
            if (clickNum == 3)
            {
                foreach (Transform child in parentGo.transform.Find("Down_Bottle"))
                {
                    child.GetComponent<BoxCollider2D>().enabled = false;
                    child.gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.3f);
                Finish();
            }
            else
            {
                // Reveals the next blank and restores input after half a second.
                fullGoList[clickNum].gameObject.SetActive(true);
                yield return new WaitForSeconds(0.5f);
                moveGo = null;
                m_duringAnimation = false;
                m_isDown = true;
            }
        }
        else
        {
            m_duringAnimation = true;
            foreach (Transform child in parentGo.transform.Find("Down_Bottle"))
            {
                child.GetComponent<BoxCollider2D>().enabled = false;

                if (child.gameObject != sender)
                {
                    child.gameObject.SetActive(false);
                }

            }
            foreach (GameObject g in milkGoList)
            {
                g.transform.Find("Milk").gameObject.SetActive(false);
            }
            GameObject go = new GameObject("Go");
            // A pivot at the bottom centre of the bottle, so the rotations tip it over its base.
            go.transform.position = new Vector3(sender.transform.position.x, sender.transform.position.y - sender.transform.GetComponent<SpriteRenderer>().bounds. size.y / 2, 0f);
            go.transform.parent = parentGo.transform;
            sender.transform.parent = go.transform;
            
            iTween.RotateTo(go, iTween.Hash("z", -7, "easeType", "Linear", "time", 0.8f));
            yield return new WaitForSeconds(0.8f);
            iTween.RotateTo(go, iTween.Hash("z", 15, "easeType", "Linear", "time", 0.8f));
            yield return new WaitForSeconds(0.8f);
            // This rotation lasts 1 s but the wait is only 0.4 s, so the fall toward the ground's
            // Up point starts while it is still turning. The whole topple takes 3 s.
            iTween.RotateTo(go, iTween.Hash("z", -70, "easeType", "Linear", "time", 1f));
            yield return new WaitForSeconds(0.4f);
            iTween.MoveTo(go, iTween.Hash("y", groundGo.transform.Find("Up").position.y, "easeType", "Linear", "time", 0.7f));
            yield return new WaitForSeconds(0.7f);
            iTween.RotateTo(go, iTween.Hash("z", -90, "easeType", "Linear", "time", 0.3f));
            yield return new WaitForSeconds(0.3f);

            m_currentTestIsCorrect = false;
            // Places the middle beacon half a unit left of the fallen bottle before failure is
            // reported.
            p_beaconMiddle.transform.position = new Vector3(sender.transform.position.x - 0.5f, 0, 0);
            yield return new WaitForSeconds(0.3f);

            Finish();
        }
    }

    private void Finish()
    {
        if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			
			// Progress is the share of tests passed, for example 1/4 = 0.25 after the first one.
			float newPercent = (float)m_currentTest/(float)m_maxTest;
			
			this.UpdatePlayerOnSuccess();
			this.UpdateStatusBarOnSuccess(newPercent);
		}
		else
		{
			this.UpdatePlayerOnFailure();
			this.UpdateStatusBarOnFailure();
		}
    }

    IEnumerator WaitOnFailure()
    {
        // Waits one second and then reports the test as finished.
        yield return new WaitForSeconds(1);

        OnTestFinished();
    }

    private void UpdatePlayerOnFailure()
    {
		base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // Destroying the root removes both rows, and BuildSectionUI rebuilds the test for the
        // current m_currentTest.
        Destroy(parentGo);

        BuildSectionUI();
    }

	private void RedoCurrentTest()
	{
		if(m_duringAnimation)
		{
			return;
		}

        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }

		ChangeiOSConfirmButton(false);
		
		// m_currentTest is left unchanged, so NewTest rebuilds the same test.
		m_currentTestIsCorrect = false;
		
		// 重做
		NewTest();
	}

    private void InitBarrier()
    {
    }

	#endregion
}
