/*
 * Runs a counting-on and counting-back exercise. Each test shows a row of eight numbered bottles:
 * four consecutive numbers, ascending or descending, followed by four blank slots. The player
 * drags candidate bottles from a lower row into those slots in order. InitGameVariables draws
 * every test's start number, direction and candidate count up front, and BuildSectionUI builds the
 * test at m_currentTest under one parent object. Update and the mouse handlers carry a held bottle
 * and drop it, StartAnimation judges each drop, and four right drops or one wrong drop end the
 * test through Finish.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class CountingOnAndBackManager : SectionManager
{
	//use this variable to tweak number of tests per level
	private int m_maxTest = 5;

	//variables in one test
	private GameObject parentGo, groundGo;
	//number of clicked cards
	private int clickNum;
	/// <summary>
	/// True once the held bottle has actually been dragged during this press; the drop in Update
	/// fires only when it is set, and MouseEnter and MouseExit do nothing while it is.
	/// </summary>
	private bool isMove;
	/// <summary>
	/// The candidate bottle currently picked up; MouseDown reads its position and clears it after
	/// each drop.
	/// </summary>
	private GameObject moveGo;
	/// <summary>
	/// right_p is the position of the next empty slot, and original_p is where the held bottle
	/// started, so a miss can send it back.
	/// </summary>
	private Vector3 right_p, original_p;
	/// <summary>
	/// Per-test data indexed by m_currentTest: numArr is the first number shown, and goNumArr is
	/// how many candidates the lower row gets.
	/// </summary>
	private int[] numArr, goNumArr;
	/// <summary>
	/// True when the test counts on (ascending), false when it counts back.
	/// </summary>
	private bool[] isRightArr;
	/// <summary>
	/// The four blank slots (upper-row positions 5 to 8) in fill order; clickNum indexes it.
	/// </summary>
	private List<GameObject> fullGoList;

	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Blocks MouseActions and RedoCurrentTest while a result animation plays.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;

	//Prefabs
	private GameObject Section_Prefab;

	private GameObject m_iOSConfirmButton, m_confirmedResult;

	/// <summary>
	/// Set when a bottle is picked up in MouseEnter; Update drags and drops only while it is true.
	/// </summary>
	private bool m_isDown;
	// Use this for initialization
	void Start ()
    {
		// Order matters: the bundle must be loaded and the per-test arrays filled before
		// BuildSectionUI reads Section_Prefab and numArr[m_currentTest].
		BuildCommonUI ();
		LoadAssetBundle ();
		InitAllfont ();

		InitGameVariables ();

		m_currentTest = 0;

		BuildSectionUI ();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(p_blocked)
        {
            return;
        }
		if(moveGo)
		{
			if (m_isDown && Input.GetMouseButton (0))
			{
				Vector2 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				float x = pos.x;
				float y = pos.y;
				//keep the bottle inside the play area
				if (x > -7 && x < 7 && y > -5 && y < 4)
				{
					moveGo.transform.position = new Vector3 (x, y, 0);
					isMove = true;
				}
			} else if (m_isDown && !Input.GetMouseButton (0) && isMove && moveGo) {
				MouseDown (moveGo);
			}
		}
	}

	protected override void LoadAssetBundle ()
    {
		Section_Prefab =  p_assetBundle.LoadAsset<GameObject>("Section3_Prefab");
	}

	protected override void InitGameVariables ()
    {
		m_currentLevel = GameController.Instance.currentLevel;
		// Levels 0 and 1 get 4 tests; every later level gets 5.
		if (m_currentLevel < 2)
			m_maxTest = 4;
		else
			m_maxTest = 5;
		
		numArr = new int[m_maxTest];
		goNumArr = new int[m_maxTest];
		isRightArr = new bool[m_maxTest];

		for (int i = 0; i < m_maxTest; i++)
        {
			// Integer Random.Range excludes its upper bound, so each test gets 5, 6 or 7
			// candidates.
			goNumArr[i] = UnityEngine.Random.Range (5, 8);
            if (m_currentLevel == 0 || m_currentLevel == 1)
            {
                // Levels 0 and 1 alternate: even tests count on from a start of 2 to 39, odd tests
                // count back from 10 to 49.
                if (i % 2 == 0)
                {
                    isRightArr[i] = true;
                    numArr[i] = UnityEngine.Random.Range(2, 40);
                }
                else
                {
                    isRightArr[i] = false;
                    numArr[i] = UnityEngine.Random.Range(10, 50);
                }
            }
            else
            {
                // Later levels pick the direction at random with larger numbers: on from 50 to 89,
                // back from 60 to 97.
                int p = UnityEngine.Random.Range(0, 2);
                if (p == 0)
                {
                    isRightArr[i] = true;
                    numArr[i] = UnityEngine.Random.Range(50, 90);
                }
                else
                {
                    isRightArr[i] = false;
                    numArr[i] = UnityEngine.Random.Range(60, 98);
                }
            }
		}


	}

	void InitAllfont ()
    {
        Font font =  ResourceManager.Instance.defaultChineseFont;
    }

	private void InitiOSConfirmButton (Vector3 pos, Vector3 scale)
    {
    }
	
	protected override void BuildSectionUI ()
    {
        p_player.transform.position = new Vector3(-9f, -3.75f, 0f);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section3_Bg");

        m_duringAnimation = false;
		fullGoList = new List<GameObject> ();

		clickNum = 0;
		isMove = false;
		m_isDown = false;

		// Every object of the test hangs under this parent, so NewTest can remove the whole test
		// with one Destroy.
		parentGo = new GameObject ("Parent");
		groundGo = Instantiate (Section_Prefab.transform.Find ("Ground").gameObject);
		groundGo.transform.parent = parentGo.transform;
		int num = 8;
		// Eight slots spread over 14 world units: spacing 14/9 ≈ 1.56, so x runs from about -5.44
		// to 5.44.
		float len = 14f / (num + 1);
		GameObject upGo = new GameObject ("Up_Bottle");
		upGo.transform.parent = parentGo.transform;
		for (int i = 1; i <= num; i++) {
			GameObject o = Instantiate (Section_Prefab.transform.Find ("Bottle/" + 1).gameObject);
			o.transform.Find ("Star").gameObject.SetActive (false);
			o.transform.parent = upGo.transform;
			// Counting on from 10 fills left to right with 10, 11, 12, 13, and the blanks are
			// named 14 to 17. Counting back places slot i at 7 - len*i, so bottle 1 is rightmost,
			// the row still grows left to right, and the blanks sit on the left.
			if (isRightArr [m_currentTest]) {
				o.transform.Find ("Num").GetComponent<TextMesh> ().text = (numArr [m_currentTest] + i - 1).ToString ();
				// The name holds the number the slot expects; StartAnimation compares a dropped
				// bottle's name against it.
				o.name = (numArr [m_currentTest] + i - 1).ToString ();
				o.transform.position = new Vector3 (-7 + len * i, 0.6f, 0);

				// Slots 5 to 8 become blanks, showing only their Full child. Only slot 5 stays
				// active; StartAnimation reveals the next one after each correct drop.
				if (i > 4) {
					o.transform.Find ("Star").gameObject.SetActive (false);
					o.transform.Find ("Num").gameObject.SetActive (false);
					o.transform.Find ("Full").gameObject.SetActive (true);
					o.GetComponent<SpriteRenderer> ().enabled = false;
					if (i > 5) {
						o.SetActive (false);
					}
					fullGoList.Add (o);
				}
			} else {
				o.transform.Find ("Num").GetComponent<TextMesh> ().text = (numArr [m_currentTest] - i + 1).ToString ();
				o.name = (numArr [m_currentTest] - i + 1).ToString ();
				o.transform.position = new Vector3 (7 - len * i, 0.6f, 0);
				if (i > 4) {
					o.transform.Find ("Star").gameObject.SetActive (false);
					o.transform.Find ("Num").gameObject.SetActive (false);
					o.transform.Find ("Full").gameObject.SetActive (true);
					o.GetComponent<SpriteRenderer> ().enabled = false;
					if (i > 5) {
						o.SetActive (false);
					}
					fullGoList.Add (o);
				}
			}
		}

		// The first four candidates are the right answers, numArr+4 to numArr+7. The fifth
		// continues the run, and a sixth or seventh lies just before the shown run or just past
		// the fifth. Example: on from 10 with 7 candidates gives 14, 15, 16, 17, 18, then 8 or 9,
		// then 19 or 20.
		num = goNumArr [m_currentTest];
		int[] arr = new int[num];
		if (isRightArr [m_currentTest]) {
			for (int i = 0; i < num; i++) {
				arr [i] = numArr [m_currentTest] + 3 + i + 1;
				if (i == 5)
					arr [i] = numArr [m_currentTest] - UnityEngine.Random.Range(1,3);
				else if (i == 6)
					arr [i] = numArr [m_currentTest] + 8 + UnityEngine.Random.Range(1,3);
			}
			// Partial shuffle: each pass swaps a random element from the unfixed front into the
			// last unfixed spot, for len/2+1 passes; with 6 candidates that fixes positions 5, 4,
			// 3 and 2.
			for (int i = 0; i < arr.Length / 2 + 1; i++) {
				int n = UnityEngine.Random.Range (0, arr.Length - i);
				int t = arr [n];
				arr [n] = arr [arr.Length - i - 1];
				arr [arr.Length - i - 1] = t;
			}
			// Spacing depends on the count, e.g. 6 candidates gives 2 units, x from -5 to 5 at y
			// -4.
			len = 14f / (num + 1);
			GameObject downGo = new GameObject ("Down_Bottle");
			downGo.transform.parent = parentGo.transform;
			for (int i = 1; i <= num; i++) {
				GameObject o = Instantiate (Section_Prefab.transform.Find ("Bottle/" + 1).gameObject);
				o.transform.Find ("Star").gameObject.SetActive (false);
				o.transform.Find ("Num").GetComponent<TextMesh> ().text = arr [i - 1].ToString ();
				o.transform.parent = downGo.transform;
				o.transform.position = new Vector3 (-7 + len * i, -4, 0);
				o.name = arr [i - 1].ToString ();
				// Only lower-row candidates get a collider and OnMouseAction; upper-row bottles
				// have neither.
				o.AddComponent<BoxCollider2D> ();
				o.AddComponent<OnMouseAction> ();
			}
		} else {
			for (int i = 0; i < num; i++)
            {
				// Mirror of the counting-on list: answers numArr-4 to numArr-7, then numArr-8, a
				// decoy 1 or 2 above the start and one 9 or 10 below it.
				arr [i] = numArr [m_currentTest] - 3 - i - 1;
				if (i == 5)
					arr [i] = numArr [m_currentTest] + UnityEngine.Random.Range(1, 3);
				else if (i == 6)
					arr [i] = numArr [m_currentTest] - 8 - UnityEngine.Random.Range(1, 3);
			}
			for (int i = 0; i < arr.Length / 2 + 1; i++)
            {
				int n = UnityEngine.Random.Range (0, arr.Length - i);
				int t = arr [n];
				arr [n] = arr [arr.Length - i - 1];
				arr [arr.Length - i - 1] = t;
			}
			len = 14f / (num + 1);
			GameObject downGo = new GameObject ("Down_Bottle");
			downGo.transform.parent = parentGo.transform;
			for (int i = 1; i <= num; i++) {
				GameObject o = Instantiate (Section_Prefab.transform.Find ("Bottle/" + 1).gameObject);
				o.transform.Find ("Star").gameObject.SetActive (false);
				o.transform.Find ("Num").GetComponent<TextMesh> ().text = arr [i - 1].ToString ();
				o.transform.parent = downGo.transform;
				o.transform.position = new Vector3 (-7 + len * i, -4, 0);
				o.name = arr [i - 1].ToString ();
				o.AddComponent<BoxCollider2D> ();
				o.AddComponent<OnMouseAction> ();
			}
		}
	}

	/// <summary>
	/// Tablet input: touching down picks the bottle up as hovering would, and lifting drops it only
	/// if one is held.
	/// </summary>
	private void iOSMouseActions (GameObject sender, string eventString){
		if (eventString == "down")
			MouseEnter (sender);
		if (eventString == "up" && m_isDown)
			MouseDown (sender);
		if (eventString == "exit")
			MouseExit (sender);
	}
	//Handles the mouse actions of the current scene
	protected override void MouseActions (GameObject sender, string eventString)
    {
		// Input during an animation is ignored before even the base class sees it.
		if (m_duringAnimation == true)
			return;
		base.MouseActions(sender, eventString);
        if(p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
                RedoCurrentTest();
        }

        // Status bar buttons are left to the base class.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        
        if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
			return;
		}

		// On desktop, hovering over a candidate picks it up and releasing the button drops it.
		if (eventString == "enter") {
			MouseEnter (sender);
		} else if (eventString == "up" && m_isDown) {
			MouseDown (sender);
		}
		if (eventString == "exit")
			MouseExit (sender);
	}

	void MouseDown (GameObject sender)
	{
		isMove = false;
		// The target is the next empty slot, fullGoList[clickNum].
		right_p = fullGoList [clickNum].transform.position;
		// A drop counts as placed when the bottle's centre is within one sprite width and height
		// of the slot; it is snapped in and judged whether its number is right or not.
		if ((Math.Abs (moveGo.transform.position.x - right_p.x)) <= moveGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x
            && (Math.Abs (moveGo.transform.position.y - right_p.y)) <= moveGo.transform.GetComponent<SpriteRenderer> ().bounds.size.y) {
			moveGo.transform.position = right_p; 
            sender.transform.Find("Enter").gameObject.SetActive(false);
			clickNum++;
			StartCoroutine (StartAnimation (sender));
		} else {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
			moveGo.transform.position = original_p;
		}
		// MouseExit runs while moveGo still points at the bottle and isMove is false, so sort
		// orders and m_isDown reset before moveGo is cleared.
		MouseExit (moveGo);
        moveGo = null;
	}

	void MouseExit (GameObject sender)
	{

		// Only the held bottle, and only when not mid-drag, drops back to normal sort orders (3 to
		// 5).
		if (!isMove && sender == moveGo) {
			sender.transform.Find ("Enter").GetComponent<SpriteRenderer> ().sortingOrder = 3;
			sender.transform.Find ("Full").GetComponent<SpriteRenderer> ().sortingOrder = 5;
			foreach (Transform child in sender.transform.Find ("Star")) {
				child.transform.GetComponent<SpriteRenderer> ().sortingOrder = 4;
			}
			Destroy (sender.transform.Find ("Num").GetComponent<SetSortingOrder> ());
			sender.transform.Find ("Num").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 4;
			m_isDown = false;
			sender.transform.Find ("Enter").gameObject.SetActive (false);
		}
	}

	void MouseEnter (GameObject sender)
	{
		// Picking up raises the bottle's layers (6 to 8) above the others and remembers its start
		// position for a miss.
		if (!isMove) {
			sender.transform.Find ("Enter").GetComponent<SpriteRenderer> ().sortingOrder = 6;
			sender.transform.Find ("Full").GetComponent<SpriteRenderer> ().sortingOrder = 8;
			foreach (Transform child in sender.transform.Find ("Star")) {
				child.transform.GetComponent<SpriteRenderer> ().sortingOrder = 7;
			}
			Destroy (sender.transform.Find ("Num").GetComponent<SetSortingOrder> ());
			sender.transform.Find ("Num").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 7;
			m_isDown = true;
			moveGo = sender;
			original_p = sender.transform.position;
			sender.transform.Find ("Enter").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Judges a snapped bottle by comparing its name with the slot's name, the number it had to
	/// carry.
	/// </summary>
	IEnumerator StartAnimation (GameObject sender)
	{
		m_duringAnimation = true;
		m_isDown = false;
		sender.transform.GetComponent<BoxCollider2D> ().enabled = false;
		//if right
		if (sender.name == fullGoList [clickNum - 1].name) {
			m_currentTestIsCorrect = true;
			parentGo.transform.Find ("Up_Bottle/" + sender.name).gameObject.SetActive (false);
			// Moving a right bottle out of Down_Bottle keeps it visible when the loop below hides
			// the remaining candidates.
			sender.transform.parent = parentGo.transform;
			// Four right drops fill every slot and win the test.
			if (clickNum == 4) {
				foreach (Transform child in parentGo.transform.Find("Down_Bottle")) {
					child.GetComponent<BoxCollider2D> ().enabled = false;
					child.gameObject.SetActive (false);
				}
				yield return new WaitForSeconds (0.3f);
				Finish ();
			} else {
				// Reveals the next blank slot and re-enables input.
				fullGoList [clickNum].gameObject.SetActive (true);
				m_duringAnimation = false;
				m_isDown = true;
			}

		} else {    //if wrong
            m_duringAnimation = true;
			// A wrong drop hides every other candidate and disables all colliders while it
			// topples.
			foreach (Transform child in parentGo.transform.Find("Down_Bottle")) {
			    child.GetComponent<BoxCollider2D> ().enabled = false;
			    if (child.gameObject != sender)
			    {
				    child.gameObject.SetActive (false);
			    }
			}
            

            // The pivot sits at the bottle's bottom edge, so rotating it tips the bottle over its
            // base. It wobbles to -7 and 15 degrees, falls to -70, then lies flat at -90 once
            // moved down to the ground's Up marker.
            GameObject go = new GameObject("Go");
			go.transform.position = new Vector3 (sender.transform.position.x, sender.transform.position.y - sender.transform.GetComponent <SpriteRenderer> ().bounds.size.y / 2, 0);
			go.transform.parent = parentGo.transform;
			sender.transform.parent = go.transform;
			iTween.RotateTo(go, iTween.Hash ("z", -7, "easeType", "Linear", "time", 0.8f));
			yield return new WaitForSeconds (0.8f);
			iTween.RotateTo(go, iTween.Hash ("z", 15, "easeType", "Linear", "time", 0.8f));
			yield return new WaitForSeconds (0.8f);
			iTween.RotateTo(go, iTween.Hash ("z", -70, "easeType", "Linear", "time", 1f));
			// Waits only 0.4 s of the 1 s rotation, so the drop begins while it is still tipping.
			yield return new WaitForSeconds (0.4f);
			iTween.MoveTo(go, iTween.Hash ("y", groundGo.transform.Find ("Up").position.y, "easeType", "Linear", "time", 0.7f));
			yield return new WaitForSeconds (0.7f);
			iTween.RotateTo(go, iTween.Hash ("z", -90, "easeType", "Linear", "time", 0.3f));
			yield return new WaitForSeconds (0.3f);
			m_currentTestIsCorrect = false;
			// Places the middle beacon just left of the fallen bottle.
			p_beaconMiddle.transform.position = new Vector3 (sender.transform.position.x - 0.5f, 0, 0);
			yield return new WaitForSeconds (0.3f);
			Finish ();
		}
	}
	/// <summary>
	/// Only a correct result advances m_currentTest; e.g. the first win of a 4-test level reports
	/// 1/4 = 0.25 progress.
	/// </summary>
	private void Finish ()
    {
		//correct
		if (m_currentTestIsCorrect)
        {
			m_currentTest++;
			float percent = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percent);
		}
		//still practising
		else 
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
		}
	}

	IEnumerator WaitOnFailure()
    {
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}

	//These are used when the test is wrong
	void UpdatePlayerOnFailure ()
    {
		base.UpdatePlayerOnFailure();
	}
	/// <summary>
	/// Destroying parentGo removes both rows, the ground and any toppled bottle's pivot before the
	/// test at m_currentTest is rebuilt.
	/// </summary>
	protected override void NewTest ()
    {
		Destroy (parentGo);
		BuildSectionUI ();
	}

	//Redo button - Call this method when you want to redo the last played test
	private void RedoCurrentTest ()
    {
		// Redo is refused while an animation runs.
		if (m_duringAnimation)
			return;
		if (m_confirmedResult)
			MouseExit (m_confirmedResult);

        ChangeiOSConfirmButton(false);

        // Clears the result before rebuilding; start number, candidate count and direction stay
        // the same, but decoys and the shuffle are drawn again.
        m_currentTestIsCorrect = false;

        NewTest ();
	}

	void InitBarrier ()
	{

	}
}
