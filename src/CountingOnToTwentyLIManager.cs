/*
 * Runs a drag-and-drop counting-on exercise where every bottle shows its number as text: three
 * upper bottles continue from a random start, the first showing it and the next two acting as
 * slots, and the child drags numbered lower bottles into the slots in order. Start builds the
 * common UI, loads the prefab, picks one start number per test and builds the first test. Update
 * and MouseActions handle the pick-up and drop, StartAnimation judges each drop, and Finish
 * reports to the SectionManager base. All objects of a test sit under parentGo, so NewTest
 * rebuilds it in one step.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;
using System.Collections.Generic;

public class CountingOnToTwentyLIManager : SectionManager
{
	
	private GameObject parentGo;
	private GameObject groundGo;
	/// <summary>
	/// Correct drops so far in this test; it is the index of the next target in fullGoList and is
	/// reset by BuildSectionUI.
	/// </summary>
	private int clickNum;
	/// <summary>
	/// Set once Update has dragged the held bottle; MouseEnter and MouseExit do nothing to the held
	/// bottle while it is true.
	/// </summary>
	private bool  isMove;
	/// <summary>
	/// The bottle being held, or null; Update only moves a bottle while this is set.
	/// </summary>
	private GameObject moveGo;
	
	/// <summary>
	/// Position of the current target slot, read on each drop.
	/// </summary>
	private Vector3 right_p;
	/// <summary>
	/// Pick-up position, used to return a bottle that misses its slot.
	/// </summary>
	private Vector3 original_p;
	/// <summary>
	/// Start number for each test, indexed by m_currentTest.
	/// </summary>
	private int[] numArr;
	/// <summary>
	/// The two slot bottles in left-to-right order: entry 0 holds start+1, entry 1 holds start+2.
	/// </summary>
	private List<GameObject> fullGoList;

	
	
	

	
	private int m_currentTest;
	/// <summary>
	/// Default only; InitGameVariables overwrites it with 6 or 8 before anything reads it.
	/// </summary>
	private int m_maxTest = 6;
	private bool m_currentTestIsCorrect;
	
	/// <summary>
	/// Blocks MouseActions and RedoCurrentTest while a drop is judged or animated.
	/// </summary>
	private bool m_duringAnimation;
	
	private int  m_currentLevel;
	
	private bool m_isDown; //if the mouse is down;
	
	
	private GameObject Section_Prefab;
	
	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult; //used to restore to default status when redo/confirm is clicked
	
	// Use this for initialization
	void Start ()
    {
        BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		// numArr is needed by BuildSectionUI, so the variables are set up first.
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update ()
    {
		if (!p_blocked && moveGo != null)
        {
			// Holding the button drags the picked bottle, clamped to -7<x<7 and -5<y<4; positions
			// outside are simply not applied.
			if (m_isDown && Input.GetMouseButton(0))
            {
				Vector2 v2 = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
				float x = v2.x;
				float y = v2.y;
				if (x > -7 && x < 7 && y > -5 &&y < 4)
                {
					moveGo.transform.position = new Vector3(x, y, 0F);
					isMove = true;
				}
			}
            else if (m_isDown && !Input.GetMouseButton(0) && isMove && moveGo != null)
            {
            	// A release after real movement is the drop; without movement the 'up' event in
            	// MouseActions handles it.
            	MouseDown(moveGo);
			}
		}

	}
	
	//read in the resources
	protected override void LoadAssetBundle()
    {	
		//instantiate my game prefab
		//get a reference a Game Object of this one.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_Prefab");

	}
	
	protected override void InitGameVariables()
    { 	
		//init the number array
		m_currentLevel = GameController.Instance.currentLevel;
		// Levels 0 and 1 run 6 tests and higher levels 8; m_maxTest must be set before numArr is
		// sized from it.
		if (m_currentLevel < 2)
			m_maxTest = 6;
		else
			m_maxTest = 8;
		numArr = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++)
        {
			// Starts are 1–8 on levels 0 and 1 and 10–18 above (the int Random.Range excludes its
			// upper bound), so with two numbers counted on the highest bottle is 10 or 20.
			if (m_currentLevel == 0 || m_currentLevel == 1)
				numArr[i] = Random.Range(1, 9);
			else
				numArr[i] = Random.Range(10, 19);
		}
	}
	
	private void InitAllfont()
    {
		Font font = ResourceManager.Instance.defaultChineseFont;
	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {

	}
	
	protected override void BuildSectionUI ()
    {
		p_player.transform.position = new Vector3(-9f, -3.75f, 0f);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section3_Bg");		
		m_duringAnimation = false;	
		
		fullGoList = new List<GameObject>();
		
		clickNum = 0;
		isMove = false;
		m_isDown = false;
		
		parentGo = new GameObject("Parent");
	
		groundGo = Instantiate(Section_Prefab.transform.Find("Ground").gameObject);
		groundGo.transform.parent = parentGo.transform;
		
		//build the bottles that contain water
		int bottleAmount;
		// Always three upper bottles, the start plus two slots, so dis is 3.5 and they sit at x =
		// -3.5, 0 and 3.5.
		bottleAmount = 3;
		float dis = 14.0F / (bottleAmount + 1);
		
		GameObject Up_Bottle = new GameObject("Up_Bottle");
		Up_Bottle.transform.parent = parentGo.transform;
		for (int i = 1; i <= bottleAmount; i++)
        {

			// Every bottle comes from the same prefab; its number is shown by setting the Num text
			// rather than by choosing a prefab per number.
			GameObject bottleGo = Instantiate(Section_Prefab.transform.Find("Bottle/1").gameObject);
			
			bottleGo.transform.Find("Star").gameObject.SetActive(false);
			bottleGo.transform.Find("Num").GetComponent<TextMesh>().text = (numArr[m_currentTest] + i -1).ToString();
			// Named start, start+1, start+2 left to right, which StartAnimation uses to find the
			// slot to hide.
			bottleGo.name = (numArr[m_currentTest] + i -1).ToString();
			bottleGo.transform.parent = Up_Bottle.transform;
			bottleGo.transform.position = new Vector3(-7 + dis * i, 0.6F, 0);
			
			//some bottles need to change the image
			if (i != 1)
            {
				// Bottles 2 and 3 become slots showing Full with their number hidden; the first
				// keeps its number visible as the starting point.
				bottleGo.transform.Find("Star").gameObject.SetActive(false);
				bottleGo.transform.Find("Num").gameObject.SetActive(false);
				bottleGo.transform.Find("Full").gameObject.SetActive(true);
				bottleGo.GetComponent<SpriteRenderer>().enabled = false;
				
				// The third bottle stays hidden until the first correct drop reveals it.
				if (i > 2)
					bottleGo.SetActive(false);
				
				fullGoList.Add(bottleGo);
			}
		}
		
		//init bottle down (decide the number order)
		//initialize 6 situations
		if (m_currentTest < m_maxTest/2)
			bottleAmount = 2;
		else
			bottleAmount = 3;
		// The first half of the tests (3 of 6, or 4 of 8) offer just the two slot numbers; later
		// tests add the start as a distractor, e.g. start 12 gives 13, 14 or 12, 13, 14.
		int[] numPool = new int[bottleAmount];
		if (m_currentTest < m_maxTest/2)
        {
			numPool[0] = numArr[m_currentTest] + 1;
			numPool[1] = numPool[0] + 1;
		}
		else
        {
			numPool[0] = numArr[m_currentTest];
			numPool[1] = numPool[0] + 1;
			numPool[2] = numPool[1] + 1;
		}
		//randomize the array
		for (int i = 0; i < numPool.Length / 2; i++)
        {
			// Runs once for 2 or 3 entries, swapping a random one into the last place: [12,13,14]
			// with index 1 becomes [12,14,13].
			int index = Random.Range(0, numPool.Length - i);
			int temp = numPool[index];
			numPool[index] = numPool[numPool.Length - i - 1];
			numPool[numPool.Length - i - 1] = temp;
		}
		dis = 14.0F / (bottleAmount + 1);
		
		GameObject Down_Bottle = new GameObject("Down_Bottle");
		Down_Bottle.transform.parent = parentGo.transform;
		for (int i = 1; i <= bottleAmount; i++)
        {
			
			GameObject bottleGo = Instantiate(Section_Prefab.transform.Find("Bottle/1").gameObject);
			
			bottleGo.transform.Find("Star").gameObject.SetActive(false);
			// The lower bottle's text and name both carry its number; the name is what is compared
			// with the slot.
			bottleGo.transform.Find("Num").GetComponent<TextMesh>().text = (numPool[i - 1]).ToString();
			bottleGo.transform.parent = Down_Bottle.transform;
			bottleGo.transform.position = new Vector3(-7 + dis * i, -4F, 0);
			
			
			bottleGo.name = (numPool[i - 1]).ToString();
			// Only lower bottles become pickable, through the collider and OnMouseAction.
			bottleGo.AddComponent<BoxCollider2D>();
			bottleGo.AddComponent<OnMouseAction>();
		}
	}
	
	private void iOSMouseActions(GameObject sender, string eventString)
    {

		// On tablets touching down picks a bottle up; 'up' drops it only if one is held.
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
	
	protected override void MouseActions (GameObject sender, string eventString)
    {	
		
		// No input, not even the base handling, reaches the scene during a drop animation.
		if (m_duringAnimation)
			return;
		
		base.MouseActions(sender, eventString);
		
		if (p_blocked)
			return;
			
		if (sender == p_redo && eventString == "down")
			RedoCurrentTest();
		
		
		// Status bar buttons are left to the base class and never treated as bottles.
		if (sender.transform.parent == p_statusBar.transform)
			return;
		

		if (ResourceManager.Instance.isTablet)
        {
			iOSMouseActions(sender, eventString);
		}
        else
        {
			// On desktop the pointer entering a bottle picks it up; holding the button then lets
			// Update drag it.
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
		// The drop succeeds when the bottle's centre is within one sprite width and one sprite
		// height of the slot; a sprite 1.2 high accepts y offsets up to 1.2.
		right_p = fullGoList[clickNum].transform.position;
		if (Mathf.Abs(moveGo.transform.position.x - right_p.x) <= moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.x
            && Mathf.Abs(moveGo.transform.position.y - right_p.y) <= moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y)
        {
			moveGo.transform.position = right_p;
			sender.transform.Find("Enter").gameObject.SetActive(false);
			// Incremented before the coroutine, which therefore reads fullGoList[clickNum - 1].
			++clickNum;
			StartCoroutine(StartAnimation(sender));
		}
        else
        {
			sender.transform.Find("Enter").gameObject.SetActive(false);
			moveGo.transform.position = original_p;
		}
		// This reset only applies while moveGo is still this bottle and isMove is false, hence the
		// order of these lines.
		MouseExit(moveGo);
		
		moveGo = null;
	}
	
	private void MouseExit(GameObject sender)
    {	
		// Puts back the resting draw order (Enter 3, stars 4, Num 4, Full 5) and ends the hold.
		if (!isMove && sender == moveGo)
        { 
			sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 3;
			sender.transform.Find("Full").GetComponent<SpriteRenderer>().sortingOrder = 5;
			foreach (Transform starChild in sender.transform.Find("Star"))
            {
				starChild.transform.GetComponent<SpriteRenderer>().sortingOrder = 4;
			}
			Destroy(sender.transform.Find("Num").GetComponent<SetSortingOrder>());
			sender.transform.Find("Num").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 4;
			m_isDown = false;
			sender.transform.Find("Enter").gameObject.SetActive(false);
			
		}
		
	}
	

	/// <summary>
	/// While nothing is being dragged, records the bottle as held with its start position and lifts
	/// its layers by 3 so it draws over the others.
	/// </summary>
	private void MouseEnter(GameObject sender)
    {	

		if (!isMove)
        {
			sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 6;
			sender.transform.Find("Full").GetComponent<SpriteRenderer>().sortingOrder = 8;
			foreach (Transform starChild in sender.transform.Find("Star"))
            {
				starChild.transform.GetComponent<SpriteRenderer>().sortingOrder = 7;
			}
			Destroy(sender.transform.Find("Num").GetComponent<SetSortingOrder>());
			sender.transform.Find("Num").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 7;
			m_isDown = true;
			
			moveGo = sender;
			original_p = sender.transform.position;
			
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
	}
	
	private IEnumerator StartAnimation(GameObject sender)
    {
		
		m_duringAnimation = true;
		m_isDown = false;
		// The collider is turned off so the dropped bottle cannot be picked up again.
		sender.transform.GetComponent<BoxCollider2D>().enabled = false;
		
		// Correct when the bottle's number equals the slot's name: with start 12, dropping 13
		// first is right and reveals slot 14, while dropping 14 or 12 first fails.
		if (sender.name == fullGoList[clickNum - 1].name)
        {
			m_currentTestIsCorrect = true;
			//once, destroy the full image on the up
			parentGo.transform.Find("Up_Bottle/" + sender.name).gameObject.SetActive(false);
			//set parent is the parentGo, or can not set the position to the up one.
			sender.transform.parent = parentGo.transform;
			// Every level has two slots here, so the second correct drop ends the test; the placed
			// bottle has left Down_Bottle and survives the hiding below.
			if (clickNum == 2)//at the last time, destroy all
            {
				foreach (Transform child in parentGo.transform.Find("Down_Bottle"))
                {
					child.GetComponent<BoxCollider2D>().enabled = false;
					child.gameObject.SetActive(false);
				}
				//delay a few seconds
				yield return new WaitForSeconds(0.30F);
				//congratulate the child
				Finish();
			}
            else
            {
				// The next slot appears and input reopens for the second drop.
				fullGoList[clickNum].gameObject.SetActive(true);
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
					child.gameObject.SetActive(false);
			}
			// Pivot at the bottom centre of the wrong bottle, so the turns below tip it about its
			// base.
			GameObject go = new GameObject("Go");
			go.transform.position = new Vector3(sender.transform.position.x, 
			                 sender.transform.position.y - sender.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
			go.transform.parent = parentGo.transform;
			sender.transform.parent = go.transform;
					
			// Rocks the bottle, then tips it; the 1.0 s turn to -70 overlaps the 0.7 s sink to the
			// ground's Up child, since only 0.4 s is waited first, and it ends at -90.
			iTween.RotateTo(go, iTween.Hash("z", -7, "easeType", "Linear", "time", 0.8F));
			yield return new WaitForSeconds(0.8F);
			iTween.RotateTo(go, iTween.Hash("z", 15, "easeType", "Linear", "time", 0.8F));
			yield return new WaitForSeconds(0.8F);
			
			iTween.RotateTo(go, iTween.Hash("z", -70, "easeType", "Linear", "time", 1.0F));
			yield return new WaitForSeconds(0.4F);
			
			//haven't find the middle of the ground, directly set it to half of the ground.
			iTween.MoveTo(go, iTween.Hash("y", groundGo.transform.Find("Up").position.y, "easeType", "Linear", "time", 0.7F));
			yield return new WaitForSeconds(0.7F);
			
			iTween.RotateTo(go, iTween.Hash("z", -90, "easeType", "Linear", "time", 0.3F));
			yield return new WaitForSeconds(0.3F);
			
			// Set after the animation because Finish reads it to choose the failure path.
			m_currentTestIsCorrect = false;
			//beacon
			p_beaconMiddle.transform.position = new Vector3(sender.transform.position.x - 0.5F, 0, 0);
			yield return new WaitForSeconds(0.30F);
			Finish();
		}
	}
	

	private void Finish()
    {
		if (m_currentTestIsCorrect)
        {
			m_currentTest++;
			// Only success advances the test, so a failure repeats the same start number; with 8
			// tests, the fourth success gives 4/8 = 0.5.
			float currentProgress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(currentProgress);
		}
        else
        {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
        }
	}
	
	
	private IEnumerator WaitOnFailure ()
    {
		// Waits one second before calling the base OnTestFinished.
		yield return new WaitForSeconds(1.0F);
		OnTestFinished();
	}
	
	private void UpdatePlayerOnFailure()
    {
		base.UpdatePlayerOnFailure();
	}

    protected override void NewTest ()
	{
		// Clears the whole test and rebuilds it from numArr[m_currentTest].
		Destroy(parentGo);
		BuildSectionUI();
	}
	
	private void RedoCurrentTest()
    {
		// Ignored mid-animation; otherwise it resets the result and rebuilds the same test.
		if (m_duringAnimation)
			return;
		
		if (m_confirmedResult)
			MouseExit(m_confirmedResult);
		base.ChangeiOSConfirmButton(false);
		
		m_currentTestIsCorrect = false;
		NewTest();
	}

    private void InitBarrier()
    {

    }
    
}
