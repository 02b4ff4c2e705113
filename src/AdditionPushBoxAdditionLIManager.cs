/*
 * Runs a seven-question addition exercise: each question shows a number for the left group and a
 * visible group of fish on the right, and the player picks one of ten fish buttons as the sum.
 * Start loads the prefab bundle and generates every operand pair, then builds the current
 * question's scene under one "Parent" object. Mouse input highlights buttons 1..N, and a press
 * (direct on desktop, pick-then-confirm on tablet) starts the StartAnimation coroutine. That
 * coroutine flies each operand fish into a button slot while Update wiggles the one in flight,
 * then marks the answer right or wrong. Finish reports the result to the SectionManager base, and
 * NewTest destroys and rebuilds the scene for m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdditionPushBoxAdditionLIManager : SectionManager {
	private GameObject parentGo;
	private GameObject borderGo;
	private GameObject buttonGo;
	/// <summary>
	/// Tilt in degrees around z of the fish now in flight; Update bounces it between -7.5 and 7.5.
	/// </summary>
	private float move_z;
	/// <summary>
	/// Either "up" or "down", the direction Update is moving move_z.
	/// </summary>
	private string moveType;
	/// <summary>
	/// True while StartAnimation has a fish travelling, which lets Update wiggle it.
	/// </summary>
	private bool isMove;
	/// <summary>
	/// The one fish being wiggled; StartAnimation nulls both of these at each step so only the
	/// current traveller moves.
	/// </summary>
	private GameObject leftMoveGo;
	private GameObject rightMoveGo;
	/// <summary>
	/// One operand per question, indexed by m_currentTest and sized by m_maxTest; filled once, so a
	/// rebuilt question reuses the same numbers.
	/// </summary>
	private int[] leftNumArr;
	private int[] rightNumArr;
	private int[] middleNumArr;
	
	private int m_currentTest = 0;
	/// <summary>
	/// Question count; it sizes the operand arrays and is the denominator of the progress ratio in
	/// Finish.
	/// </summary>
	private int m_maxTest = 7;
	
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Blocks all mouse input from a press until BuildSectionUI clears it on the next build.
	/// </summary>
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	
	private bool m_isDown;
	
	private GameObject Section_Prefab;
	
	
	
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// Tablet only: the button fish chosen but not yet confirmed; a press on the confirm button
	/// submits it.
	/// </summary>
	private GameObject m_confirmedResult;
	
	
	// Use this for initialization
	void Start () {
		// Order matters: LoadAssetBundle sets Section_Prefab and InitGameVariables fills the
		// operand arrays, and BuildSectionUI reads both.
		BuildCommonUI();
		
		LoadAssetBundle();
		
		InitAllfont();
		
		InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
		// Steps 1.5 degrees per frame and reverses at the limits, e.g. from 0: 1.5, 3, 4.5, 6,
		// 7.5, then down to -7.5 and back up.
		if(isMove && !p_blocked) {
			if(moveType == "up") {
				move_z += 1.5f;
			} else {
				move_z -= 1.5f;
			}
			if(move_z >= 7.5f) {
				moveType = "down";
			}
			if(move_z <= -7.5f) {
				moveType = "up";
			}
			if(leftMoveGo) {
				leftMoveGo.transform.eulerAngles = new Vector3(0,0,move_z);
			}
			if(rightMoveGo) {
				// Keeps the 180 y rotation so a right fish stays mirrored while it tilts.
				rightMoveGo.transform.eulerAngles = new Vector3(0,180,move_z);
			}
		}
	}
	protected override void LoadAssetBundle() {
		Section_Prefab = p_assetBundle.LoadAsset("Section2_Prefab") as GameObject;
	}
	
	/// <summary>
	/// Random.Range with ints excludes its upper bound, so every level keeps left plus right at
	/// most 10, the number of button fish.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		
		leftNumArr = new int[m_maxTest];
		rightNumArr = new int[m_maxTest];
		
		for(int i = 0;i < m_maxTest;i++) {
			if(m_currentLevel == 0) { // level 1   
				rightNumArr[i] = 1;
				// Level 1: right is always 1 and left is 1..9.
				leftNumArr[i] = Random.Range(1,11-rightNumArr[i]);
			} else if(m_currentLevel == 1) {//level 2   
				leftNumArr[i] = 5;
				// Level 2: left is always 5 and right is Range(1,6), giving 1..5, so sums run from
				// 6 to 10.
				rightNumArr[i] = Random.Range(1,11-leftNumArr[i]);
			} else if(m_currentLevel == 2) {//level 3   
				// Level 3: left is 5..9 and right is 1..(10-left), so left 9 forces right 1.
				leftNumArr[i] = Random.Range(5,10);
				rightNumArr[i] = Random.Range(1,11-leftNumArr[i]);
			} else {//level 4   
				leftNumArr[i] = Random.Range(1,10);
				rightNumArr[i] = Random.Range(1,11-leftNumArr[i]);
			}
		}
	}
	
	private void InitAllfont() {		
		Font f = ResourceManager.Instance.defaultChineseFont;
	}
	
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
	}
	
	/// <summary>
	/// Everything is built under parentGo so NewTest can remove the whole scene with one Destroy;
	/// this is also the only place m_duringAnimation is cleared.
	/// </summary>
	protected override void BuildSectionUI() {                                                                                                                                                                                
		p_player.transform.position = new Vector3(-9, -3.04f, 0);
		
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset("Section2_Bg") as Sprite;
		
		m_duringAnimation = false;
		
		move_z = 0;
		moveType = "up";
		isMove = false;
		
		parentGo = new GameObject("Parent");
		
		borderGo = new GameObject("Border");
		borderGo.transform.parent = parentGo.transform;
		GameObject upBorder = GameObject.Instantiate(Section_Prefab.transform.Find("Border").gameObject);
		upBorder.name = "Up";
		upBorder.transform.position = new Vector3(0,1f,0);
		upBorder.transform.parent = borderGo.transform;
		
		GameObject downBorder = GameObject.Instantiate(Section_Prefab.transform.Find("Border").gameObject);
		downBorder.name = "Down";
		downBorder.transform.position = new Vector3(0,-1f,0);
		// The lower border is the upper one flipped around x.
		downBorder.transform.eulerAngles = new Vector3(180,0,0);
		downBorder.transform.parent = borderGo.transform;
		
		
		GameObject leftFish = new GameObject("LeftFish");
		leftFish.transform.parent = parentGo.transform;
		
		// Lays out a three-column grid growing leftwards and down from (-4.2, 0): fish index 4
		// lands at column 1, row 1, i.e. (-5.1, -0.9).
		for(int i = 0;i < leftNumArr[m_currentTest];i++) {
			GameObject redFish = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
			redFish.transform.GetComponent<SpriteRenderer>().sortingOrder = redFish.transform.GetComponent<SpriteRenderer>().sortingOrder+1;
			// Names "1".."n" let StartAnimation find each fish by its order.
			redFish.name = (i+1).ToString();
			redFish.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
			redFish.transform.position = new Vector3(-4.2f-i%3*0.9f,0-i/3*0.9f,0);
			redFish.transform.parent = leftFish.transform;
		}
		// Hidden at first; the Num label shows the left count until StartAnimation swaps them.
		leftFish.SetActive(false);
		
		GameObject numGo = GameObject.Instantiate(Section_Prefab.transform.Find("Num").gameObject);
		numGo.transform.GetComponent<TextMesh>().text = leftNumArr[m_currentTest].ToString();
		numGo.transform.parent = parentGo.transform;
		numGo.name = "Num";
		numGo.transform.position = new Vector3(-4.2f,0,0);
		
		GameObject rightFish = new GameObject("RightFish");
		rightFish.transform.parent = parentGo.transform;
		
		for(int i = 0;i < rightNumArr[m_currentTest];i++) {
			GameObject redFish = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
			redFish.transform.GetComponent<SpriteRenderer>().sortingOrder = redFish.transform.GetComponent<SpriteRenderer>().sortingOrder+1;
			redFish.name = (i+1).ToString();
			// Right fish are turned 180 around y so they face the other way and their grid grows
			// rightwards.
			redFish.transform.eulerAngles = new Vector3(0,180,0);
			redFish.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
			redFish.transform.position = new Vector3(4.2f+i%3*0.9f,0-i/3*0.9f,0);
			redFish.transform.parent = rightFish.transform;
		}

		buttonGo = new GameObject("FishButton");
		buttonGo.transform.parent = parentGo.transform;
		float x = 0.0f;
		float lenX = 4.7f;
		float n = 5.0f;
		// Each slot is 0.94 apart, so x runs from -1.88 to 1.88 in two rows of five, at y 0.6 for
		// slots 1..5 and -0.6 for 6..10.
		float oneLenX = lenX/n;
		for(int i = 0;i < 10;i++) {
			GameObject fishGo = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
			fishGo.transform.position = new Vector3(x-oneLenX*(n-1)/2 + i%n*oneLenX,0.6f-i/5*1.2f);
			fishGo.AddComponent<BoxCollider2D>();
			// The collider and OnMouseAction make each slot clickable; its name "1".."10" is
			// parsed as the chosen sum.
			fishGo.AddComponent<OnMouseAction>();
			fishGo.transform.parent = buttonGo.transform;
			fishGo.name = (i+1).ToString();
		}
	}
	
	private void iOSMouseActions(GameObject sender, string eventString) {
		// Two-step tablet input: entering a fish highlights it, remembers it and shows the confirm
		// button; the confirm press then submits the remembered fish.
		if(!(sender == p_iOSConfirmButton)) {
			if(eventString == "enter") {
				if(m_confirmedResult) {
					MouseExit(m_confirmedResult);
				}

				MouseEnter(sender);
				
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			// A press on a fish only records it; nothing is submitted until the confirm button is
			// pressed.
			if(eventString == "down") {
				m_confirmedResult = sender;
			}
		}
		if(sender == p_iOSConfirmButton && eventString == "down") {
			
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false);
		}
		
	}
	
	/// <summary>
	/// The base class sees the event before the block check, so its own buttons still react; status
	/// bar children get no further handling here.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if(m_duringAnimation) {
			return;
		}
		
		base.MouseActions(sender, eventString);
		
		if(p_blocked) {
			return;
		}
		
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		
		if(sender.transform.parent == p_statusBar.transform) {
		} else {
			if(ResourceManager.Instance.isTablet) {
				iOSMouseActions(sender, eventString);
			} else {
				// Desktop: hover highlights, press submits, release is ignored and any other event
				// clears the highlight.
				if(eventString == "enter") {
					MouseEnter(sender);
				} else if(eventString == "down") {
					MouseDown(sender);
				} else if(eventString == "up") {
				} else {
					MouseExit(sender);
				}
			}
		}
	}
	
	private void MouseDown(GameObject sender) {
		StartCoroutine(StartAnimation(sender));
	}
	
	private void MouseExit(GameObject sender) {
		m_isDown = false;
		// Turns off the highlight on buttons 1..N, where N is the sender's number.
		for(int i = 1;i <= int.Parse(sender.name);i++) {
			buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(false);
		}
	}
	
	private void MouseEnter(GameObject sender) {
		m_isDown = true;
		
		foreach(Transform fishTransform in buttonGo.transform) {
			fishTransform.Find("Enter").gameObject.SetActive(false);
		}
		
		// Clears all highlights then lights buttons 1..N, so hovering "4" lights slots 1 to 4.
		for(int i = 1;i <= int.Parse(sender.name);i++) {
			buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(true);
		}
	}
	
	private IEnumerator StartAnimation(GameObject sender) {		
		// Removes the hover highlight before the fish fly, and from here input is locked until the
		// scene is rebuilt.
		MouseExit(sender);
		
		m_duringAnimation = true;
		
		parentGo.transform.Find("Num").gameObject.SetActive(false);
		parentGo.transform.Find("LeftFish").gameObject.SetActive(true);
		
		yield return new WaitForSeconds(0.5f);
		
		int s_num = int.Parse(sender.name);
		int left_num = leftNumArr[m_currentTest];
		int right_num = rightNumArr[m_currentTest];
		int middle_num = 0;
		
		// l_num is the number of fish that fly from the left before the right group starts.
		int l_num = left_num+middle_num;
		
		GameObject leftFish = parentGo.transform.Find("LeftFish").gameObject;
		GameObject rightFish = parentGo.transform.Find("RightFish").gameObject;
		GameObject middleFish = null;
				
		// Hides the buttons above the chosen number, so only the chosen slots remain visible.
		for(int i = s_num+1;i <= 10;i++) {
			buttonGo.transform.Find(i.ToString()).gameObject.SetActive(false);
		}
		
		// Turns the slots that right fish will fill to face left; e.g. left 3, right 2, pick 6
		// flips slots 4 and 5.
		if(s_num > l_num) {
			for(int i = l_num+1;i <= l_num+right_num;i++) {
				buttonGo.transform.Find(i.ToString()).eulerAngles = new Vector3(0,180,0);
			}
		}
		
		yield return new WaitForSeconds(0.2f);
		
		List<GameObject> fishList = new List<GameObject>();
		// Fish fly one at a time into slot i, left group first, so fishList[i-1] holds the fish
		// that landed in slot i.
		for(int i = 1;i <= l_num+right_num;i++) {
			rightMoveGo = null;
			leftMoveGo = null;
			isMove = true;
			
			if(i <= left_num) { 
				leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
				SpriteRenderer sr = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				sr.sortingOrder = sr.sortingOrder+1;
				
				Vector3 enter_p = new Vector3(-3.4f,0,0);
				// The wait equals distance over iTween's speed of 5, so each step ends as the move
				// does.
				float time = Vector3.Distance(leftMoveGo.transform.position,enter_p)/5;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position",enter_p,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				// 0.28 s is the 1.4 units from x -3.4 to -2 at speed 5.
				time = 0.28f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("x",-2f,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				// When i is above the chosen number the target slot is hidden, but the fish still
				// lands there.
				time = Vector3.Distance(leftMoveGo.transform.position,buttonGo.transform.Find(i.ToString()).position)/5;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position",buttonGo.transform.Find(i.ToString()).position,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				isMove = false;
				
				SpriteRenderer sr2 = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				// Restores the draw order raised for the flight and straightens the fish after the
				// wiggle.
				sr2.sortingOrder = sr2.sortingOrder-1;
				leftMoveGo.transform.eulerAngles = Vector3.zero;
				fishList.Add(leftMoveGo);
			} else if(i > left_num && i <= l_num) {
				leftMoveGo = middleFish.transform.Find((i-left_num).ToString()).gameObject;
				SpriteRenderer sr = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				sr.sortingOrder = sr.sortingOrder+1;
				
				Vector3 enter_p = new Vector3(-3.4f,0,0);
				float time = Vector3.Distance(leftMoveGo.transform.position,enter_p)/5;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position",enter_p,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				time = 0.28f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("x",-2f,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				time = Vector3.Distance(leftMoveGo.transform.position,buttonGo.transform.Find(i.ToString()).position)/5;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position",buttonGo.transform.Find(i.ToString()).position,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				isMove = false;
				
				SpriteRenderer sr2 = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				sr2.sortingOrder = sr2.sortingOrder-1;
				leftMoveGo.transform.eulerAngles = Vector3.zero;
				fishList.Add(leftMoveGo);
			} else {
				// Right fish are named from 1, so slot i maps to fish i-l_num.
				rightMoveGo = rightFish.transform.Find((i-l_num).ToString()).gameObject;
				SpriteRenderer sr = rightMoveGo.transform.GetComponent<SpriteRenderer>();
				sr.sortingOrder = sr.sortingOrder+1;
				
				Vector3 enter_p = new Vector3(3.4f,0,0);
				float time = Vector3.Distance(rightMoveGo.transform.position,enter_p)/5;
				iTween.MoveTo(rightMoveGo, iTween.Hash("position",enter_p,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				time = 0.28f;
				iTween.MoveTo(rightMoveGo, iTween.Hash("x",2,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				time = Vector3.Distance(rightMoveGo.transform.position,buttonGo.transform.Find(i.ToString()).position)/5;
				iTween.MoveTo(rightMoveGo, iTween.Hash("position",buttonGo.transform.Find(i.ToString()).position,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				isMove = false;
				
				SpriteRenderer sr2 = rightMoveGo.transform.GetComponent<SpriteRenderer>();
				sr2.sortingOrder = sr2.sortingOrder-1;
				rightMoveGo.transform.eulerAngles = new Vector3(0,180,0);
				fishList.Add(rightMoveGo);
			}
		}
		
		yield return new WaitForSeconds(0.3f);
		
		// Correct: lights the 56 points on both borders one step every 0.03 s, about 1.68 s in
		// all.
		if(l_num+right_num == s_num) {
			m_currentTestIsCorrect = true;
				
			for(int i = 1;i <= 56;i++) {
				borderGo.transform.Find("Up/Point/"+i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
				borderGo.transform.Find("Up/Point/"+i.ToString()+"/Yellow").gameObject.SetActive(true);
				borderGo.transform.Find("Down/Point/"+i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
				borderGo.transform.Find("Down/Point/"+i.ToString()+"/Yellow").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.03f);
			}
		} else {
			// Too few chosen: fishList from index s_num on holds fish that landed past the pick;
			// e.g. sum 7, pick 5 flashes fish 6 and 7 red twice.
			if(l_num+right_num > s_num) {
				m_currentTestIsCorrect = false;
				for(int i = s_num;i < fishList.Count;i++) {
					fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color = new Color(255f/255,7f/255,36f/255,1);
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				
				yield return new WaitForSeconds(0.2f);
				
				for(int i = s_num;i < fishList.Count;i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				
				yield return new WaitForSeconds(0.2f);
				
				for(int i = s_num;i < fishList.Count;i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				
				yield return new WaitForSeconds(0.2f);
				
				for(int i = s_num;i < fishList.Count;i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				
				yield return new WaitForSeconds(0.2f);
			} else {
				// Too many chosen: the empty slots from sum+1 to the pick flash red twice; e.g.
				// sum 4, pick 6 flashes slots 5 and 6.
				m_currentTestIsCorrect = false;
				for(int i = l_num+right_num+1;i <= s_num;i++) {
					buttonGo.transform.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().color = new Color(255f/255,7f/255,36f/255,1);
					buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(true);
				}

				yield return new WaitForSeconds(0.2f);
				
				for(int i = l_num+right_num+1;i <= s_num;i++) {
					buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(false);
				}
				
				yield return new WaitForSeconds(0.2f);
				
				for(int i = l_num+right_num+1;i <= s_num;i++) {
					buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(true);
				}
				
				yield return new WaitForSeconds(0.2f);
				
				for(int i = l_num+right_num+1;i <= s_num;i++) {
					buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(false);
				}
				
				yield return new WaitForSeconds(0.2f);
			}
		}
		
		
		
		// m_duringAnimation is still true here, so input stays locked until the scene is rebuilt.
		Finish();
		
		yield return new WaitForSeconds(0.5f);
	}
	
	private void Finish() {
		if(m_currentTestIsCorrect) {
			m_currentTest++;
			p_player.transform.position = p_beaconRight.transform.position;
			
			// Progress after the success, e.g. 3 of 7 gives about 0.43.
			float ratio = (float)m_currentTest/(float)m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(ratio);
		} else {
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			
			// m_currentTest is not advanced, so a rebuild repeats the same operands.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}
	
	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}
	
	protected override void NewTest() {
		// BuildSectionUI reads m_currentTest, so this shows the next question after a success and
		// the same one after a failure.
		Destroy(parentGo);
		BuildSectionUI();
	}

	private void RedoCurrentTest()
	{
		if (m_duringAnimation)
		{
			return;
		}

		// Clears the highlight of a pending tablet choice before the scene is rebuilt, and hides
		// the confirm button.
		if (m_confirmedResult)
		{
			MouseExit(m_confirmedResult);
		}
		
		ChangeiOSConfirmButton(false);
		
		m_currentTestIsCorrect = false;
		
		NewTest();
	}
	
	private void InitBarrier() {
	}
}
