/*
 * Runs a fish-counting test: a random left count and right count per test, and the player picks a
 * number by clicking. The chosen fish then fly into a grid of slots, and the result is flashed as
 * right or wrong. InitGameVariables fills the per-test arrays once. BuildSectionUI builds the
 * board for the entry at m_currentTest, and mouse events go through MouseActions to MouseDown.
 * MouseDown starts the StartAnimation coroutine, which calls Finish. In "side" tests the player
 * picks how many right fish to add; in "middle" tests the player picks the total from the slot
 * grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Vectrosity;


public class PushBoxManager : SectionManager {

	/// <summary>
	/// Root of everything built for one test (borders, fish, slots); NewTest destroys it so the
	/// whole board is replaced in one call.
	/// </summary>
	private GameObject parentGo;
	private GameObject borderGo;
	/// <summary>
	/// Grid of target slots whose children are named "1".."N"; slot i's position is where the i-th
	/// arriving fish lands.
	/// </summary>
	private GameObject buttonGo;

	/// <summary>
	/// Wiggle angle in degrees that Update moves between -7.5 and 7.5 while isMove is set; moveType
	/// holds the current direction.
	/// </summary>
	private float move_z;
	private string moveType;
	private bool isMove;
	/// <summary>
	/// Counts MouseDown calls; reset to zero whenever the board is rebuilt.
	/// </summary>
	private int clickNum;

	private int addNum;
	private int subNum;
	/// <summary>
	/// Fish currently in flight, which Update rotates. StartAnimation nulls both at the start of
	/// each trip, so at most one wiggles.
	/// </summary>
	private GameObject leftMoveGo;
	private GameObject rightMoveGo;
	
	/// <summary>
	/// Per-test counts and layout kind, "middle" or "side". Each array is sized m_maxTest and
	/// filled once by InitGameVariables. m_currentTest indexes them, so it must be below m_maxTest
	/// whenever BuildSectionUI or StartAnimation reads them.
	/// </summary>
	private int[] leftNumArr;
	private int[] rightNumArr;
	private string[] typeArr;
	
	private int m_maxTest = 5;		
	private int m_currentTest;
	/// <summary>
	/// Set by StartAnimation just before it calls Finish, which branches on it; RedoCurrentTest
	/// clears it.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Input lock: MouseActions and RedoCurrentTest return early while it is true. StartAnimation
	/// sets it and never clears it. In this class only BuildSectionUI and WaitStart set it back to
	/// false, so input stays blocked until the board is rebuilt.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;
	private bool m_isDown;

	/// <summary>
	/// Template holding the "Border1", "Fish" and "RedFish" children. Fish are cloned from "Fish",
	/// and their sprite is swapped between the Fish and RedFish sprites to show plain or
	/// highlighted.
	/// </summary>
	private GameObject Section_Prefab;
	
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// Tablet-only pending choice: the last fish entered or touched, replayed as a click when the
	/// confirm button is pressed.
	/// </summary>
	private GameObject m_confirmedResult;


	/// <summary>
	/// Order matters: LoadAssetBundle must come before BuildSectionUI because Section_Prefab comes
	/// from it. InitGameVariables must also come first, because BuildSectionUI reads typeArr and
	/// the count arrays.
	/// </summary>
	void Start () {

		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont ();	
		InitGameVariables ();	
		m_currentTest = 0;	 
		BuildSectionUI();
	}
	

	
	// Update is called once per frame
	void Update () {
		
		// The angle steps 1.5 degrees per frame, so from 0 it reaches 7.5 after five frames and
		// turns back, giving a 15-degree swing. The speed depends on frame rate, and the wiggle
		// pauses while p_blocked is set.
		if(isMove && ! p_blocked){
			if(moveType == "up") move_z += 1.5f;
			else move_z -= 1.5f; 
			if(move_z >= 7.5) moveType = "down";
			if(move_z <= -7.5) moveType = "up";

			if(leftMoveGo){
				leftMoveGo.transform.eulerAngles = new Vector3(0,0,move_z);
			}
			if(rightMoveGo){
				// Assigning eulerAngles replaces the whole rotation, so the y of 180 must be
				// repeated to keep right fish mirrored while z changes.
				rightMoveGo.transform.eulerAngles = new Vector3(0,180,move_z);
			}
		}		
	}

	
	protected override void LoadAssetBundle () {
		// Loaded once per scene; every fish, border and sprite used by BuildSectionUI,
		// StartAnimation and the mouse handlers is taken from this prefab.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Prefab");
	}

	protected override void InitGameVariables () {
		
		// Integer Random.Range excludes its maximum. Level 0 gives right 1..5 and left from 1 to
		// 10 minus right. Level 1 gives 3..7 each as "side". Level 2 picks either pattern per
		// test. Level 3 gives 6..10 each as "side". Any other level gives 6..10 each with either
		// layout.
		m_currentLevel = GameController.Instance.currentLevel;
		leftNumArr = new int[m_maxTest];
		rightNumArr = new int[m_maxTest];
		typeArr = new string[m_maxTest];

		for(int i=0;i<m_maxTest;i++){
			if(m_currentLevel == 0){
				rightNumArr[i] = UnityEngine.Random.Range(1,6);
				// Worked example: right 3 gives Range(1,8), so left is 1..7 and the sum never
				// exceeds the ten slots built for this level.
				leftNumArr[i] = UnityEngine.Random.Range(1,11-rightNumArr[i]);
				typeArr[i] = "middle";
			}else if(m_currentLevel == 1){
				rightNumArr[i] = UnityEngine.Random.Range(3,8);
				leftNumArr[i] = UnityEngine.Random.Range(3,8);
				typeArr[i] = "side";
			}else if(m_currentLevel == 2){
				int r = UnityEngine.Random.Range(0,2);
				if(r == 0){
					rightNumArr[i] = UnityEngine.Random.Range(1,6);
					leftNumArr[i] = UnityEngine.Random.Range(1,11-rightNumArr[i]);
					typeArr[i] = "middle";
				}else{
					rightNumArr[i] = UnityEngine.Random.Range(3,8);
					leftNumArr[i] = UnityEngine.Random.Range(3,8);
					typeArr[i] = "side";
				}
			}else if(m_currentLevel == 3){
				rightNumArr[i] = UnityEngine.Random.Range(6,11);
				leftNumArr[i] = UnityEngine.Random.Range(6,11);
				typeArr[i] = "side";
			}else{
				int r = UnityEngine.Random.Range(0,2);
				if(r == 0){
					rightNumArr[i] = UnityEngine.Random.Range(6,11);
					leftNumArr[i] = UnityEngine.Random.Range(6,11);
					typeArr[i] = "middle";
				}else{
					rightNumArr[i] = UnityEngine.Random.Range(6,11);
					leftNumArr[i] = UnityEngine.Random.Range(6,11);
					typeArr[i] = "side";
				}
			}
		}
		
	}


	private void InitAllfont(){
		Font fzcy_font = ResourceManager.Instance.defaultChineseFont;
	}

	
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale){

	}

	/// <summary>
	/// Rebuilds the board for m_currentTest under a fresh Parent: two borders, a LeftFish group, a
	/// RightFish group and the FishButton slot grid. The layout kind decides which group receives
	/// colliders and mouse handling.
	/// </summary>
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3(-9f,-3.04f,0f);
		
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section4_Bg");

		m_duringAnimation = false;

		// Resets wiggle and click state so a rebuilt test starts still; this is also where the
		// animation lock is released.
		move_z = 0 ;
		clickNum = 0 ;
		moveType = "up" ;
		isMove = false;

		parentGo = new GameObject("Parent");
		borderGo = new GameObject("Border");
		// Borders sit under parentGo so they are destroyed with it. StartAnimation later looks up
		// "Up/Point/i" and "Down/Point/i" beneath them.
		borderGo.transform.parent = parentGo.transform;

		GameObject border1 = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
		border1.name = "Up";
		border1.transform.position = new Vector3(0,1,0);
		border1.transform.parent = borderGo.transform;
		
		GameObject border2 = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
		border2.name = "Down";
		border2.transform.position = new Vector3(0,-1,0);
		// Same border clone, flipped about x to serve as the lower edge.
		border2.transform.eulerAngles = new Vector3(180,0,0);
		border2.transform.parent = borderGo.transform;

	
		// Ten slots through level 2 and twenty above; "side" tests always use twenty.
		int allfish_num = 10;
		if(m_currentLevel > 2) allfish_num = 20;
		
		if(typeArr[m_currentTest] == "side" ){
			allfish_num = 20;
			GameObject leftGo = new GameObject("LeftFish");
			leftGo.transform.parent = parentGo.transform;
			
			// Left fish form three columns that extend left from x -4.2, with rows 0.9 apart going
			// down. For example, i = 4 gives column 1, row 1, so the fish sits at (-5.1, -0.9).
			for(int i=0;i<leftNumArr[m_currentTest];i++){
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.GetComponent<Transform>().GetComponent<SpriteRenderer>().sortingOrder += 1;
				
				// These "1".."N" names matter: MouseEnter, MouseExit and StartAnimation parse them
				// and find siblings by them.
				go.name = (i+1).ToString();
				go.GetComponent<Transform>().GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				go.transform.position = new Vector3(- 4.2f - i%3*0.9f , 0 - i/3*0.9f ,0);
				
				go.transform.parent = leftGo.transform;
			}
			
			
			GameObject rightGo = new GameObject("RightFish");
			rightGo.transform.parent = parentGo.transform;
			
			// Always ten right fish, whatever rightNumArr holds, so the answer does not limit the
			// choice. Only these get a collider and OnMouseAction, which makes them the click
			// targets in side tests.
			for(int i=0;i<10;i++){
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.GetComponent<Transform>().GetComponent<SpriteRenderer>().sortingOrder += 1;
				
				go.name = (i+1).ToString();	
				
				go.AddComponent<BoxCollider2D>();	
				go.AddComponent<OnMouseAction >();
				go.transform.eulerAngles = new Vector3(0,180,0);
				go.transform.position = new Vector3(4.2f + i%3*0.9f , 0 - i/3*0.9f , 0) ;

				go.transform.parent = rightGo.transform;
			}
			buttonGo = new GameObject("FishButton");
			buttonGo.transform.parent = parentGo.transform;
			

			float mid_x = 0;
			float total_x = 4.7f;
			float space_x = 5f;
			// Width is 4.7 / 5 = 0.94, so x = -1.88 + (i%5) * 0.94 gives five columns centred on
			// mid_x. Rows go down 0.7 from 1.05. For example, i = 7 gives column 2 and row 1, so
			// the slot sits at (0, 0.35).
			float width = total_x/(space_x);


			//按钮
			for(int i=0;i<allfish_num;i++){			
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.GetComponent<Transform>().GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				go.transform.position = new Vector3( mid_x - width*(space_x-1)/2 + i%space_x*width , 1.05f - i/5*0.7f);

					
				//按钮
				go.transform.parent = buttonGo.transform;
				go.name = (i+1).ToString();		

				// Only the first left+right slots stay visible; with 4 + 3, slots 1..7 show and
				// 8..20 are hidden. Hidden slots still supply landing positions in StartAnimation.
				if(i > (rightNumArr[m_currentTest] + leftNumArr[m_currentTest]) -1)go.SetActive(false);

			}
		}else if(typeArr[m_currentTest] == "middle" ){
			GameObject leftGo = new GameObject("LeftFish");
			leftGo.transform.parent = parentGo.transform;
			
			for(int i=0;i<leftNumArr[m_currentTest];i++){
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.GetComponent<Transform>().GetComponent<SpriteRenderer>().sortingOrder += 1;
				
				go.name = (i+1).ToString();
				go.GetComponent<Transform>().GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				go.transform.position = new Vector3(- 4.2f - i%3*0.9f , 0 - i/3*0.9f ,0);
				
				go.transform.parent = leftGo.transform;
			}
			
			
			GameObject rightGo = new GameObject("RightFish");
			rightGo.transform.parent = parentGo.transform;
			
			// Here the right group holds exactly the answer count and is not clickable; the fish
			// are mirrored to face left.
			for(int i=0;i<rightNumArr[m_currentTest];i++){
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.GetComponent<Transform>().GetComponent<SpriteRenderer>().sortingOrder += 1;
				
				go.name = (i+1).ToString();	
				
				go.transform.eulerAngles = new Vector3(0,180,0);
				go.GetComponent<Transform>().GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				go.transform.position = new Vector3(4.2f + i%3*0.9f , 0 - i/3*0.9f , 0) ;

				go.transform.parent = rightGo.transform;
			}
			buttonGo = new GameObject("FishButton");
			buttonGo.transform.parent = parentGo.transform;
			
			
			float mid_x = 0;
			float total_x = 4.7f;
			float space_x = 5f;
			float width = total_x/(space_x);
			
			
			//按钮
			for(int i=0;i<allfish_num;i++){			
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				// Ten slots give two rows at 0.6 and -0.6; twenty give four rows at 1.05, 0.35,
				// -0.35 and -1.05.
				if(allfish_num == 10){
					go.transform.position = new Vector3( mid_x - width*(space_x-1)/2 + i%space_x*width , 0.6f - i/5*1.2f);
				}else{
					go.transform.position = new Vector3( mid_x - width*(space_x-1)/2 + i%space_x*width , 1.05f - i/5*0.7f);
				}
				go.AddComponent<BoxCollider2D>();	
				go.AddComponent<OnMouseAction >();
					
				//按钮
				go.transform.parent = buttonGo.transform;
				
				go.name = (i+1).ToString();		
			}
			

		
		}
	}


	/// <summary>
	/// Tablet flow in two steps: touching or entering a fish only highlights it and stores it, and
	/// the confirm button then submits it.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString){

		// On iOS: disable interaction on green confirm button unless a 'search result' is displayed
		if(sender != p_iOSConfirmButton)
		{			
			// If the search result button is 'entered'
			if(eventString == "enter")
			{

				// The previous choice is un-highlighted first so only one run of red fish shows at
				// a time.
				if(m_confirmedResult) MouseExit(m_confirmedResult);	

					MouseEnter(sender); // Cannot pass to MouseUp() as this will trigger iTween animation

				m_confirmedResult = sender;
		
				ChangeiOSConfirmButton(true);

			}
			
			// If the search result button is touched
			if(eventString == "down")
			{
	
				m_confirmedResult = sender;
				// Do Nothing else.  Need the 'enter' state to do the animation.
				
			}
			
		}
		
		// If the tick button is touched
		if(sender == p_iOSConfirmButton && eventString == "down")
		{			
			// Confirm replays the stored choice through the same MouseDown path a desktop click
			// uses, then clears it.
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false); 
			m_confirmedResult = null;
		}
	}
	
	

	protected override void MouseActions(GameObject sender, string eventString){
		
		// Checked before calling base, so events during an animation reach neither this class nor
		// the base handler.
		if(m_duringAnimation) return;
		
		base.MouseActions(sender, eventString);

		if(p_blocked) return;		
		if(sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}	
		// Objects on the status bar never count as answers.
		if(sender.transform.parent == p_statusBar.transform) return;
		
		if(ResourceManager.Instance.isTablet)
			iOSMouseActions(sender, eventString);	
		else
		{			
			if(eventString == "enter"){
				MouseEnter(sender);
			}
			else if(eventString == "down"){			
				MouseDown(sender);			
			}
			else if(eventString != "up"){
				MouseExit(sender);
			}		
		}
	}


	/// <summary>
	/// Runs the check as a coroutine so the per-fish waits spread over frames instead of blocking
	/// one.
	/// </summary>
	private void MouseDown(GameObject sender){
		
		clickNum ++;
		
		StartCoroutine(StartAnimation(sender));
	}

	/// <summary>
	/// Reverts fish "1".."N" among the sender's siblings to the plain sprite, where N is the
	/// sender's name, so siblings must be named consecutively from "1".
	/// </summary>
	private void MouseExit(GameObject sender){
		m_isDown = false; 		
		for(int i=1;i<=int.Parse(sender.name);i++){
			sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
		}
	}

	/// <summary>
	/// Clears every sibling first, then reddens 1..N. Moving from fish 6 to fish 3 therefore leaves
	/// exactly three red.
	/// </summary>
	private void MouseEnter(GameObject sender){
		m_isDown = true; 		

		// Reset all back to original	
		foreach(Transform child in sender.transform.parent){
			child.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
		}	

		for(int i=1;i<=int.Parse(sender.name);i++){
			sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
		}

	}
	
	/// <summary>
	/// Holds the input lock for 0.2 s and then releases it.
	/// </summary>
	IEnumerator WaitStart(GameObject sender){
		m_duringAnimation = true;
		
		yield return new WaitForSeconds(0.2f);
		
		m_duringAnimation = false;
	}

	/// <summary>
	/// Flies the fish one by one into the slots, compares the chosen count with the answer, shows
	/// the result and then calls Finish.
	/// </summary>
	IEnumerator StartAnimation(GameObject sender){		
		
		m_duringAnimation = true;
		
		// The clicked fish's name is the chosen count.
		int s_num = int.Parse(sender.name);	//点击的fish数量
		int left_num = leftNumArr[m_currentTest];//左边fish数量
		int right_num = rightNumArr[m_currentTest]; //右边fish数量
		GameObject leftFish = parentGo.transform.Find("LeftFish").gameObject;
		GameObject rightFish = parentGo.transform.Find("RightFish").gameObject;
		
		int  allfish_num = 10 ;

		if(m_currentLevel > 2) allfish_num = 20;
		
		

		if(typeArr[m_currentTest] == "side" ){
			// Hides right fish past the chosen count so only the chosen ones remain to fly; a
			// choice of 4 hides 5..10.
			for(int i = s_num+1;i <= 10;i++){
				rightFish.transform.Find(i.ToString()).gameObject.SetActive(false);
			}
			// Slots that receive right fish are mirrored to match them, including any past
			// left+right, which stay hidden.
			for(int i=left_num+1;i<=left_num+s_num;i++){
				buttonGo.transform.Find(i.ToString()).eulerAngles = new Vector3(0,180,0);
			}
			
			
			// Active slots revert to the plain sprite so they read as empty targets.
			for(int i=1;i<=left_num+right_num;i++){
				buttonGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;	
			}
			
			yield return new WaitForSeconds(0.2f);
			
			List<GameObject> fishList = new List<GameObject>();




		// 依次移动鱼
			for(int i=1;i<=left_num+s_num;i++){				
				
				// Both are cleared so Update wiggles only the fish assigned below.
				rightMoveGo = null;				leftMoveGo = null;				
				isMove = true;
				
				if(i<=left_num){
					leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
					
					leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
					
					Vector3 enter_p = new Vector3(-3.4f,0,0);
					// The wait equals distance divided by 5, matching the iTween speed of 5, so it
					// ends as the tween arrives. The second leg, from -3.4 to -2, is 1.4 units,
					// and 1.4 / 5 gives the fixed 0.28 s.
					float time = Vector3.Distance(leftMoveGo.transform.position, enter_p)/5;
					iTween.MoveTo(leftMoveGo , iTween.Hash("position",enter_p,"easeType","Linear","speed" , 5f));	yield return new WaitForSeconds(time);			
					
					time = 0.28f;
					iTween.MoveTo(leftMoveGo , iTween.Hash  ("x",-2f ,"easeType","Linear","speed" , 5f));	yield return new WaitForSeconds(time);
					
					time = Vector3.Distance(leftMoveGo.transform.position, buttonGo.transform.Find(i.ToString()).position)/5;
					// Left fish fill slots 1..left_num, and right fish continue from left_num+1.
					iTween.MoveTo(leftMoveGo , iTween.Hash("position",buttonGo.transform.Find(i.ToString()).position,"easeType","Linear","speed" , 5f));	yield return new WaitForSeconds(time);
					isMove = false;
					
					// Sort order was raised so the flying fish drew above the others; it is
					// restored here and the wiggle rotation reset.
					leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
					leftMoveGo.transform.eulerAngles = Vector3.zero;
					
					fishList.Add(leftMoveGo);
					
				}else{
					// Right fish are numbered from "1" again, so left 4 and i 6 picks right fish
					// "2".
					rightMoveGo =  rightFish.transform.Find((i-left_num).ToString()).gameObject;
					
					rightMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
					
					Vector3 enter_p = new Vector3(3.4f,0,0);
					float time = Vector3.Distance(rightMoveGo.transform.position, enter_p)/5;
					iTween.MoveTo(rightMoveGo , iTween.Hash("position",enter_p,"easeType","Linear","speed" , 5f));	yield return new WaitForSeconds(time);			
					
					time = 0.28f;
					iTween.MoveTo(rightMoveGo , iTween.Hash  ("x" ,2 ,"easeType","Linear","speed" , 5f));	yield return new WaitForSeconds(time);
					
					time = Vector3.Distance(rightMoveGo.transform.position, buttonGo.transform.Find(i.ToString()).position)/5;
					iTween.MoveTo(rightMoveGo , iTween.Hash("position",buttonGo.transform.Find(i.ToString()).position,"easeType","Linear","speed" , 5f));	yield return new WaitForSeconds(time);
					isMove = false;
					
					rightMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
					rightMoveGo.transform.eulerAngles = new Vector3(0,180,0);
					fishList.Add(rightMoveGo);
				}
				
			}
			yield return new WaitForSeconds(0.3f);
			
			// Correct
			if(right_num == s_num){
				m_currentTestIsCorrect = true;
				// Lights 56 points on each border 0.03 s apart, about a 1.68 s sweep; each Point
				// child needs a "Yellow" child.
				for(int i=1;i<=56;i++){			
					borderGo.transform.Find("Up/Point/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("Up/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
					borderGo.transform.Find("Down/Point/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("Down/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.03f);
				}
			}else if(right_num < s_num){
				// 超出的闪烁
				m_currentTestIsCorrect = false;
				// Too many chosen: fishList entries from index left+right on are the surplus right
				// fish. With left 4, right 3 and a choice of 5, the list holds 9 and indices 7 and
				// 8 flash red, in two 0.2 s on/off cycles.
				for(int i=left_num+right_num; i<fishList.Count;i++){
					fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color =  new Color(1f, 0.02745098f, 0.14117648f,1) ;
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=left_num+right_num; i<fishList.Count;i++){
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=left_num+right_num; i<fishList.Count;i++){
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=left_num+right_num; i<fishList.Count;i++){
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}else{
				// 不够的闪烁
				m_currentTestIsCorrect = false;
				// Too few chosen: the empty slots left+s_num+1..left+right flash; left 4, right 3
				// and a choice of 1 flash slots 6 and 7.
				for(int i=left_num+s_num+1; i<=left_num+right_num;i++){
					
					buttonGo.transform.Find(i.ToString() + "/Enter").GetComponent<SpriteRenderer>().color =  new Color(1f, 0.02745098f, 0.14117648f,1) ;
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				
				for(int i=left_num+s_num+1; i<=left_num+right_num;i++){
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				
				for(int i=left_num+s_num+1; i<=left_num+right_num;i++){
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				
				for(int i=left_num+s_num+1; i<=left_num+right_num;i++){
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}
			

		}else if(typeArr[m_currentTest] == "middle" ){
			// Removes the red highlight the clicked slots got on enter.
			MouseExit (sender);
			int middle_num = 0;
			// Slots 1..l_num take the left fish, and the right fish start after it.
			int l_num = left_num + middle_num;
			GameObject middleFish = null;

			// Slots past the chosen total are hidden, but fish still land on their positions when
			// the real total is larger.
			for(int i = s_num+1;i <= allfish_num;i++){
				buttonGo.transform.Find(i.ToString()).gameObject.SetActive(false);
			}

			// Slots for right fish are mirrored only when the choice reaches past the left fish.
			if(s_num > l_num){
				for(int i=l_num+1;i<=l_num+right_num;i++){
					buttonGo.transform.Find(i.ToString()).eulerAngles = new Vector3(0,180,0);
				}
			}


			yield return new WaitForSeconds(0.2f);
			
			
			List<GameObject> fishList = new List<GameObject>();
			
			
			
			
			// 依次移动鱼
			for(int i=1;i<=l_num+right_num;i++){				
				
				rightMoveGo = null;				leftMoveGo = null;				
				isMove = true;
				
				if(i<=left_num){
					leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
					
					leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
					
					Vector3 enter_p = new Vector3(-3.4f,0,0);
					float time = Vector3.Distance(leftMoveGo.transform.position, enter_p)/5;
					iTween.MoveTo(leftMoveGo , iTween.Hash("position",enter_p,"easeType","Linear","speed" , 5f));	yield return new WaitForSeconds(time);			
					
					time = 0.28f;
					iTween.MoveTo(leftMoveGo , iTween.Hash  ("x",-2f ,"easeType","Linear","speed" , 5f));	yield return new WaitForSeconds(time);
					
					time = Vector3.Distance(leftMoveGo.transform.position, buttonGo.transform.Find(i.ToString()).position)/5;
					iTween.MoveTo(leftMoveGo , iTween.Hash("position",buttonGo.transform.Find(i.ToString()).position,"easeType","Linear","speed" , 5f));	yield return new WaitForSeconds(time);
					isMove = false;
					
					leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
					leftMoveGo.transform.eulerAngles = Vector3.zero;
					
					fishList.Add(leftMoveGo);
					
				}else if(i>left_num && i <=l_num){
					leftMoveGo = middleFish.transform.Find((i - left_num).ToString()).gameObject;
					
					leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
					
					Vector3 enter_p = new Vector3(-3.4f,0,0);
					float time = Vector3.Distance(leftMoveGo.transform.position, enter_p)/5;
					iTween.MoveTo(leftMoveGo , iTween.Hash("position",enter_p,"easeType","Linear","speed" , 5f));	yield return new WaitForSeconds(time);			
					
					time = 0.28f;
					iTween.MoveTo(leftMoveGo , iTween.Hash  ("x",-2f ,"easeType","Linear","speed" , 5f));	yield return new WaitForSeconds(time);
					
					time = Vector3.Distance(leftMoveGo.transform.position, buttonGo.transform.Find(i.ToString()).position)/5;
					iTween.MoveTo(leftMoveGo , iTween.Hash("position",buttonGo.transform.Find(i.ToString()).position,"easeType","Linear","speed" , 5f));	yield return new WaitForSeconds(time);
					isMove = false;
					
					leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
					leftMoveGo.transform.eulerAngles = Vector3.zero;
					
					fishList.Add(leftMoveGo);
				}else{
					rightMoveGo =  rightFish.transform.Find((i-l_num).ToString()).gameObject;
					
					rightMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
					
					Vector3 enter_p = new Vector3(3.4f,0,0);
					float time = Vector3.Distance(rightMoveGo.transform.position, enter_p)/5;
					iTween.MoveTo(rightMoveGo , iTween.Hash("position",enter_p,"easeType","Linear","speed" , 5f));	yield return new WaitForSeconds(time);			
					
					time = 0.28f;
					iTween.MoveTo(rightMoveGo , iTween.Hash  ("x" ,2 ,"easeType","Linear","speed" , 5f));	yield return new WaitForSeconds(time);
					
					time = Vector3.Distance(rightMoveGo.transform.position, buttonGo.transform.Find(i.ToString()).position)/5;
					iTween.MoveTo(rightMoveGo , iTween.Hash("position",buttonGo.transform.Find(i.ToString()).position,"easeType","Linear","speed" , 5f));	yield return new WaitForSeconds(time);
					isMove = false;
					
					rightMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
					rightMoveGo.transform.eulerAngles = new Vector3(0,180,0);
					fishList.Add(rightMoveGo);
				}
				
			}
			yield return new WaitForSeconds(0.3f);
			
			// Correct
			if(l_num + right_num == s_num){
				m_currentTestIsCorrect = true;
				for(int i=1;i<=56;i++){			
					borderGo.transform.Find("Up/Point/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("Up/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
					borderGo.transform.Find("Down/Point/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("Down/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.03f);
				}
			}else if(l_num + right_num > s_num){
				// 超出的闪烁
				m_currentTestIsCorrect = false;
				// The chosen total was too small: fishList entries from index s_num on are the
				// fish that landed in hidden slots. Left 3, right 4 and a choice of 5 flash
				// indices 5 and 6.
				for(int i=s_num; i<fishList.Count;i++){
					fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color =  new Color(1f, 0.02745098f, 0.14117648f,1) ;
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=s_num; i<fishList.Count;i++){
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=s_num; i<fishList.Count;i++){
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=s_num; i<fishList.Count;i++){
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}else{
				// 不够的闪烁
				m_currentTestIsCorrect = false;
				// The chosen total was too large: empty slots total+1..s_num flash; a total of 7
				// and a choice of 9 flash slots 8 and 9.
				for(int i=l_num + right_num +1; i<=s_num;i++){
					
					buttonGo.transform.Find(i.ToString() + "/Enter").GetComponent<SpriteRenderer>().color =  new Color(1f, 0.02745098f, 0.14117648f,1) ;
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				
				for(int i=l_num + right_num +1; i<=s_num;i++){
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				
				for(int i=l_num + right_num +1; i<=s_num;i++){
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				
				for(int i=l_num + right_num +1; i<=s_num;i++){
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}

		}

		// Runs after the feedback so the player and status bar update follow the visible result.
		Finish();
	
		
		yield return new WaitForSeconds(0.5f);
		
	}
	
	private void Finish(){
		if(m_currentTestIsCorrect){
			
			m_currentTest ++;
			p_player.transform.position = p_beaconRight.transform.position;
			
			// Fraction of tests passed, passed to the status bar; after the second success this is
			// 2 / 5 = 0.4.
			float newPos = (float) m_currentTest / (float) m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(newPos);
		}else{
			p_player.transform.position = p_beaconMiddle.transform.position;
			
			p_player.transform.position = p_beaconLeft.transform.position;
			
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}		
	}
	
	/// <summary>
	/// Waits one second, then reports the test as finished.
	/// </summary>
	IEnumerator WaitOnFailure(){
			yield return new WaitForSeconds(1f);
			OnTestFinished();
	}
	
	private void UpdatePlayerOnFailure(){
		
		base.UpdatePlayerOnFailure();
		
	}
	
	/// <summary>
	/// Unity defers Destroy to the end of the frame. BuildSectionUI reassigns parentGo, borderGo
	/// and buttonGo, so later lookups reach the new board.
	/// </summary>
	protected override void NewTest () {	
		Destroy(parentGo);

		BuildSectionUI();
	}
	

	/// <summary>
	/// Ignored during an animation. Otherwise it drops any pending tablet choice, hides the confirm
	/// button and rebuilds the same test from the stored arrays.
	/// </summary>
	void RedoCurrentTest(){
		
		if(m_duringAnimation) return;
		
		if(m_confirmedResult) MouseExit(m_confirmedResult);	
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		
		NewTest();
	}

	void InitBarrier(){

	}
    
}
