/*
 * Runs an addition exercise: each test shows a left and a right group of fish, and the player
 * picks one of ten numbered button fish as the total. Start loads the prefab, draws the numbers
 * for every test up front, then builds the scene for test 0. MouseActions sends hover events to
 * highlighting and a press to the StartAnimation coroutine, which swims each group fish onto a
 * button, shows the outcome and calls Finish. m_currentTest indexes both number arrays,
 * m_duringAnimation blocks input while the coroutine runs, and parentGo roots everything NewTest
 * destroys and rebuilds.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UWTenPushBoxAdditionManager : SectionManager {

	private GameObject parentGo;
	private GameObject borderGo;
	private GameObject buttonGo;

	/// <summary>
	/// Current tilt in degrees about z for the swimming fish; Update swings it between -7.5 and 7.5
	/// while isMove is set.
	/// </summary>
	private float move_z;
	private string moveType;
	private bool isMove;
	/// <summary>
	/// The fish currently in flight; StartAnimation clears both each step and sets at most one, so
	/// Update tilts only that fish.
	/// </summary>
	private GameObject leftMoveGo;
	private GameObject rightMoveGo;

	/// <summary>
	/// Operands per test, indexed by m_currentTest, both of length m_maxTest and filled once in
	/// InitGameVariables.
	/// </summary>
	private int[] leftNumArr;
	private int[] rightNumArr;
    /// <summary>
    /// Also the denominator of the progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 7;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when StartAnimation begins and cleared only by BuildSectionUI, so input stays blocked
	/// until the scene is rebuilt.
	/// </summary>
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	private GameObject Section_Prefab;
    private GameObject m_iOSConfirmButton;
    private bool m_isDown;
    /// <summary>
    /// On tablets, the button fish last hovered or pressed; the confirm button submits this one.
    /// </summary>
    private GameObject m_confirmedResult;

	private void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		
		// initialize the current test
		m_currentTest = 0;
        BuildSectionUI();
	}

    private void Update()
    {
        // Steps 1.5 degrees per frame and reverses at the limits: starting at 0 going up it
        // reaches 7.5 after five frames, so a full swing takes 20 frames.
        if (isMove && !p_blocked)
        {
            if (moveType == "up")
            {
                move_z += 1.5f;
            }
            else
            {
                move_z -= 1.5f;
            }
            if (move_z >= 7.5f)
            {
                moveType = "down";
            }
            if (move_z <= -7.5f)
            {
                moveType = "up";
            }
            if (leftMoveGo)
                leftMoveGo.transform.eulerAngles = new Vector3(0f, 0f, move_z);
            if (rightMoveGo)
                rightMoveGo.transform.eulerAngles = new Vector3(0f, 180f, move_z);
        }
    }

	protected override void LoadAssetBundle() {
		Section_Prefab = (GameObject)p_assetBundle.LoadAsset("Section1_Prefab");
	}

	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;

		leftNumArr = new int[m_maxTest];
		rightNumArr = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            // Random.Range with ints excludes the maximum, so level 0 gives 1 to 3 per side and
            // level 1 gives 1 to 5, a total of at most 10.
            if (m_currentLevel == 0)
            {
                leftNumArr[i] = UnityEngine.Random.Range(1, 4);
                rightNumArr[i] = UnityEngine.Random.Range(1, 4);
            }
            else if (m_currentLevel == 1)
            {
                leftNumArr[i] = UnityEngine.Random.Range(1, 6);
                rightNumArr[i] = UnityEngine.Random.Range(1, 6);
            }
            else
            {
                // Higher levels pick the total first (5 to 10), then split it so both sides are at
                // least 1; e.g. random 7 and left 3 give right 4.
                int random = UnityEngine.Random.Range(5,11);
                leftNumArr[i] = UnityEngine.Random.Range(1, random);
                rightNumArr[i] = random - leftNumArr[i];
            }
        }
	}
	
	private void InitAllfont() {
		Font font = ResourceManager.Instance.defaultChineseFont;
	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
	}

	protected override void BuildSectionUI() {
		// Also the re-entry point of NewTest, so the flags and wobble state below are reset for
		// every test.
		p_player.transform.position = new Vector3(-9f, -3.04f,  0f);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = (Sprite)p_assetBundle.LoadAsset("Section1_Bg");
		m_duringAnimation = false;
        move_z = 0f;
		moveType = "up";
		isMove = false;
		
		// A single root so NewTest can remove borders, fish and buttons with one Destroy.
		parentGo = new GameObject("Parent");

		borderGo = new GameObject("Border");
		borderGo.transform.parent = parentGo.transform;

		GameObject upBorder = GameObject.Instantiate(Section_Prefab.transform.Find("Border").gameObject);
		upBorder.name = "Up";
		upBorder.transform.position = new UnityEngine.Vector3(0f, 1f, 0f);
		upBorder.transform.parent = borderGo.transform;

		// The lower strip is the same prefab flipped about x; StartAnimation later looks up Point
		// children 1 to 56 under both strips.
		GameObject downBorder = GameObject.Instantiate(Section_Prefab.transform.Find("Border").gameObject);
		downBorder.name = "Down";
		downBorder.transform.position = new UnityEngine.Vector3(0f, -1f, 0f);
		downBorder.transform.eulerAngles = new UnityEngine.Vector3(180f, 0f, 0f);
		downBorder.transform.parent = borderGo.transform;

		// left fish
		GameObject leftFish =  new GameObject("LeftFish");
		leftFish.transform.parent = parentGo.transform;

		// Rows of three grow leftward from x -4.2 and each new row drops 0.9; e.g. i = 4 lands at
		// (-5.1, -0.9). The names "1", "2", … are how StartAnimation picks fish in order.
		for (int i = 0; i < leftNumArr[m_currentTest]; i++) {
			GameObject fishGo = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
            fishGo.GetComponent<SpriteRenderer>().sortingOrder += 1;
			fishGo.name = (i+1).ToString();
			
			fishGo.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
			fishGo.transform.position = new UnityEngine.Vector3(-4.2f - (i%3) * 0.9f, 0f - (i / 3) * 0.9f, 0f);
			
			fishGo.transform.parent = leftFish.transform;
		}
		
		// right fish
		GameObject rightFish =  new GameObject("RightFish");
		rightFish.transform.parent = parentGo.transform;

		// Mirror image of the left group: rotated 180 about y and growing rightward from x 4.2.
		for (int i = 0; i < rightNumArr[m_currentTest]; i++) {
			GameObject fishGo = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
            fishGo.GetComponent<SpriteRenderer>().sortingOrder += 1;
			fishGo.name = (i+1).ToString();
			
			fishGo.transform.eulerAngles = new UnityEngine.Vector3(0f, 180f, 0f);
			fishGo.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
			fishGo.transform.position = new UnityEngine.Vector3(4.2f + (i%3) * 0.9f, 0f - (i / 3) * 0.9f, 0f);
			
			fishGo.transform.parent = rightFish.transform;
		}


		buttonGo = new GameObject("FishButton");
		buttonGo.transform.parent = parentGo.transform;
		float start_x = 0f;
		float len = 4.7f;
		float num = 5f;
		// Two rows of five centred on start_x: gap is 0.94, so x runs from -1.88 to 1.88 and the
		// rows sit at y 0.6 and -0.6.
		float gap = len / num;
		for (int i = 0; i < 10; i++) {
			GameObject fishGo = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
			fishGo.transform.position = new UnityEngine.Vector3(start_x -  gap * (num - 1) / 2 + (i%num) * gap, 0.6f - (i / 5) * 1.2f);
			// The collider and OnMouseAction make the button clickable; its name "1" to "10" is
			// the number it stands for, and the mouse handlers parse it.
			fishGo.AddComponent<BoxCollider2D>();
			fishGo.AddComponent<OnMouseAction>();
			fishGo.transform.parent = buttonGo.transform;
			
			fishGo.name = (i+1).ToString();
		}
	}
	
	/// <summary>
	/// Two-step choice on tablets: hovering a button fish highlights and remembers it and enables
	/// confirm, and only a press on the confirm button starts MouseDown with that remembered fish.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (sender != p_iOSConfirmButton)
        {
            if (eventString == "enter")
            {
                if (m_confirmedResult)
                    MouseExit(m_confirmedResult);
                MouseEnter(sender);
                m_confirmedResult = sender;
                ChangeiOSConfirmButton(true);
            }
            if (eventString == "down")
            {
                m_confirmedResult = sender;
            }
        }
       if(sender == p_iOSConfirmButton)
        {
            if (eventString == "down")
            {
                MouseDown(m_confirmedResult);
                ChangeiOSConfirmButton(false);
            }
        }
    }

	protected override void MouseActions(GameObject sender, string eventString) {
		// Dropping every event during the animation keeps a second press from starting another
		// coroutine over the same fish.
		if (m_duringAnimation) {
			return;
		}

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }


        if (sender == p_redo && eventString == "down")
            RedoCurrentTest();
        // Status bar clicks stop here because the handlers below parse the sender's name as a
        // number.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }


        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
		    if(eventString == "enter") {
			    MouseEnter(sender);
            }
            else if (eventString == "down")
		    {
                MouseDown(sender);
            }
            else if (eventString != "up") {
                MouseExit(sender);
		    }
        }
	}

	private void MouseDown(GameObject sender) {
        StartCoroutine(StartAnimation(sender));
	}

	private void MouseExit(GameObject sender) {
        m_isDown = false;
        // Turns off the highlight on fish 1 through the sender's number.
        for (int i = 1; i <= int.Parse(sender.name); i++)
        {
            buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
        }
	}

    private void MouseEnter(GameObject sender)
    {
        m_isDown = true;
        // All highlights are cleared first, then fish 1 through the hovered one light up, so
        // hovering fish 6 shows a run of six.
        foreach (Transform fish in buttonGo.transform)
        {
            fish.Find("Enter").gameObject.SetActive(false);
        }
        for(int i = 1; i <= int.Parse(sender.name); i++)
        {
            buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
        }
    }

	private IEnumerator StartAnimation(GameObject sender) {
		MouseExit(sender);
		m_duringAnimation = true;
		int s_num = int.Parse(sender.name);
		int left_num = leftNumArr[m_currentTest];
		int right_num = rightNumArr[m_currentTest];
		GameObject leftFish = parentGo.transform.Find("LeftFish").gameObject;
		GameObject rightFish = parentGo.transform.Find("RightFish").gameObject;
		// Hides buttons above the chosen number; choosing 6 leaves 1 to 6 visible.
		for(int i = s_num + 1; i <= 10; i++) {
			buttonGo.transform.Find(i.ToString()).gameObject.SetActive(false);
		}

		// When the choice reaches past the left group, slots left_num+1 to the total face the same
		// way as the right fish that will land there.
		if (s_num > left_num) {
			for(int i = left_num + 1; i <= left_num + right_num; i++) {
				buttonGo.transform.Find(i.ToString()).eulerAngles = new Vector3(0f, 180f, 0f);
			}
		}

		yield return new WaitForSeconds(0.2f);

         List<GameObject> fishList = new List<GameObject>();
		// Fish arrive in order: left fish 1..left_num fill buttons 1..left_num, then right fish
		// fill the following slots. Each leg waits distance / 5, matching iTween's speed of 5, so
		// the wait ends as the move ends; e.g. (-4.2, 0) to (-3.4, 0) is 0.8 units, or 0.16 s. The
		// middle leg to x ±2 waits a fixed 0.28 s.
		for (int i = 1; i <= left_num + right_num; i++) {
            rightMoveGo = null;
            leftMoveGo = null;
            isMove = true;
            if (i <= left_num)
            {
                leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
                // Raised one sorting step while moving so it draws above the other fish, and
                // lowered again on arrival.
                leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
                Vector3 enter_p = new Vector3(-3.4f, 0f, 0f);
                float time = Vector3.Distance(leftMoveGo.transform.position, enter_p) / 5f;
                iTween.MoveTo(leftMoveGo, iTween.Hash("position", enter_p, "easeType", "Linear", "speed", 5f));
                yield return new WaitForSeconds(time);
                time = 0.28f;
                iTween.MoveTo(leftMoveGo, iTween.Hash("x", -2f, "easeType", "Linear", "speed", 5f));
                yield return new WaitForSeconds(time);
                time = Vector3.Distance(leftMoveGo.transform.position, buttonGo.transform.Find(i.ToString()).position) / 5f;
                iTween.MoveTo(leftMoveGo, iTween.Hash("position", buttonGo.transform.Find(i.ToString()).position, "easeType", "Linear", "speed", 5f));
                yield return new WaitForSeconds(time);
                isMove = false;
                leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
                // Resets the tilt left by Update now that isMove is off.
                leftMoveGo.transform.eulerAngles = Vector3.zero;
                fishList.Add(leftMoveGo);
            }
            else
            {
                rightMoveGo = rightFish.transform.Find((i - left_num).ToString()).gameObject;
                rightMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
                Vector3 enter_p = new Vector3(3.4f, 0f, 0f);
                float time = Vector3.Distance(rightMoveGo.transform.position, enter_p) / 5f;
                iTween.MoveTo(rightMoveGo, iTween.Hash("position", enter_p, "easeType", "Linear", "speed", 5f));
                yield return new WaitForSeconds(time);
                time = 0.28f;
                iTween.MoveTo(rightMoveGo, iTween.Hash("x", 2, "easeType", "Linear", "speed", 5f));
                yield return new WaitForSeconds(time);
                time = Vector3.Distance(rightMoveGo.transform.position, buttonGo.transform.Find(i.ToString()).position) / 5f;
                iTween.MoveTo(rightMoveGo, iTween.Hash("position", buttonGo.transform.Find(i.ToString()).position, "easeType", "Linear", "speed", 5f));
                yield return new WaitForSeconds(time);
                isMove = false;
                rightMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
                rightMoveGo.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                fishList.Add(rightMoveGo);
            }
		}

		yield return new WaitForSeconds(0.3f);

		// Compares the true total with the chosen number. If they are equal, all 56 border points
		// switch to yellow one every 0.03 s, about 1.7 s in all.
		if (left_num + right_num == s_num) {
			m_currentTestIsCorrect = true;
			for (int i = 1; i <= 56; i++) {
				borderGo.transform.Find("Up/Point/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
				borderGo.transform.Find("Up/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
				borderGo.transform.Find("Down/Point/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
				borderGo.transform.Find("Down/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.03f);
			}


		}
		else if (left_num + right_num > s_num) {
			m_currentTestIsCorrect = false;
			for (int i = s_num; i < fishList.Count; i++) {
				// The Vector4 converts implicitly to a Color.
				fishList[i].transform.Find("Enter").GetComponent <SpriteRenderer>().color = new Vector4(1f, 0.02745098f, 0.14117648f, 1f);
				fishList[i].transform.Find("Enter").gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);
			
			for (int i = s_num; i < fishList.Count; i++) {
				fishList[i].transform.Find("Enter").gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(0.2f);

			for (int i = s_num; i < fishList.Count; i++) {
				fishList[i].transform.Find("Enter").gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);

			for (int i = s_num; i < fishList.Count; i++) {
				fishList[i].transform.Find("Enter").gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(0.2f);
		}
		else {
			m_currentTestIsCorrect = false;
			
			for (int i = left_num + right_num + 1; i <= s_num; i++) {
				buttonGo.transform.Find(i.ToString() + "/Enter").GetComponent <SpriteRenderer>().color = new Vector4(1f, 0.02745098f, 0.14117648f, 1f);
				buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);
			
			for (int i = left_num + right_num + 1; i <= s_num; i++) {
				buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(0.2f);

			for (int i = left_num + right_num + 1; i <= s_num; i++) {
				buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);

			for (int i = left_num + right_num + 1; i <= s_num; i++) {
				buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(0.2f);
		}

		Finish ();

		yield return new WaitForSeconds(0.5f);
	}
	
	private void Finish() {
		// The index is advanced before the fraction is taken, so the first correct answer reports
		// 1/7, about 0.143. On failure the index is unchanged, so the next build reuses the same
		// numbers.
		if (m_currentTestIsCorrect) {
			m_currentTest ++;
			p_player.transform.position = p_beaconRight.transform.position;
			float percent = (float) m_currentTest / (float) m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percent);

		}
		else {
            p_player.transform.position = p_beaconMiddle.transform.position;
            p_player.transform.position = p_beaconLeft.transform.position;

            UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second before handing over to OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}

	private void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
	}

	protected override void NewTest() {
		// Rebuilds from the numbers at the current m_currentTest; the arrays themselves are not
		// redrawn.
		GameObject.Destroy(parentGo);
		BuildSectionUI();
	}

	private void RedoCurrentTest() {
		// Redo is refused mid-animation, so the coroutine never works on destroyed objects.
		if (m_duringAnimation) {
			return;
		}

        // Clears the tablet highlight and disables confirm so the rebuilt test starts with nothing
        // selected.
        if (m_confirmedResult) MouseExit(m_confirmedResult);

		ChangeiOSConfirmButton(false);

		// Remove the current page and setup a new one
		m_currentTestIsCorrect = false;
		NewTest();
	}

    private void InitBarrier()
    {
    }
}
