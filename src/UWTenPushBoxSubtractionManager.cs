/*
 * Runs a five-question counting exercise in which fish on screen act out a subtraction or, on
 * higher levels, an addition. The player answers by picking one of ten numbered fish buttons.
 * Start draws the operands for every question up front, and BuildSectionUI lays out the sprites
 * for the question at m_currentTest under one Parent object. Mouse input, or a select-then-confirm
 * flow on tablets, leads to StartAnimation, which acts out the sum fish by fish, checks the chosen
 * count and calls Finish to report the result to the base section. Input stays locked from the
 * start of that animation until BuildSectionUI runs again through NewTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UWTenPushBoxSubtractionManager : SectionManager {
	
	/// <summary>
	/// Number of questions per session; it sizes the three operand arrays and is the denominator of
	/// the progress passed to the status bar.
	/// </summary>
	int m_maxTest = 5;
	
	GameObject parentGo;
	GameObject borderGo;
	GameObject buttonGo;
	
	/// <summary>
	/// Current z tilt in degrees of the fish being animated; while isMove is set, Update moves it
	/// 1.5 per frame between -7.5 and 7.5 in the direction held by moveType.
	/// </summary>
	float move_z;
	string moveType;
	bool isMove;
	GameObject leftMoveGo;
	GameObject rightMoveGo;
	/// <summary>
	/// Operands and operation of each question, indexed by m_currentTest. They are filled once in
	/// InitGameVariables, so redoing or rebuilding a question reuses the same numbers.
	/// </summary>
	int[] leftNumArr;
	int[] rightNumArr;
	string[] typeArr;
	
	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when StartAnimation begins and cleared only by BuildSectionUI, so all mouse input is
	/// dropped until the next question layout is built.
	/// </summary>
	bool m_duringAnimation;
	int m_currentLevel;
	bool m_isDown;
	
	// SectionTemplate Prefabs..
	GameObject Section_Prefab;
	
	GameObject m_iOSConfirmButton;
	/// <summary>
	/// On tablets, the fish button last hovered or pressed, held until the confirm button submits
	/// it.
	/// </summary>
	GameObject m_confirmedResult;
	
	// Use this for initialization
	void Start () {
		BuildCommonUI();
		// LoadAssetBundle must run before BuildSectionUI, which instantiates children of
		// Section_Prefab. InitGameVariables must also fill typeArr and the operand arrays before
		// the first layout reads them at index 0.
		LoadAssetBundle();
		
		InitAllfont();
		
		InitGameVariables();
		m_currentTest = 0;
		
		BuildSectionUI(); //Initialize the first TestObject's UI, like the number boards.
	}
	
	// Update is called once per frame
	void Update () {
		// Tilts the moving fish back and forth while an animation step has isMove set and the
		// section is not blocked. Starting at 0 and going up, the angle runs 1.5, 3, 4.5, 6 and
		// 7.5, flips to down, and swings to -7.5 before turning again.
		if(isMove && !p_blocked){
			if(moveType == "up"){
                move_z += 1.5f;
            }else{
                move_z -= 1.5f;
            }
			if(move_z >= 7.5){
				moveType = "down";
			}
			if(move_z <= -7.5){
				moveType = "up";
			}
			if(leftMoveGo){
				leftMoveGo.transform.eulerAngles = new Vector3(0,0,move_z);
			}
			if(rightMoveGo){
				// The right fish keeps its 180 degree y rotation so it stays mirrored while it
				// tilts.
				rightMoveGo.transform.eulerAngles = new Vector3(0,180,move_z);
			}
		}
	}
	
	// Load all preafabs from asset bundle.
	override protected void LoadAssetBundle ()
	{
		Section_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section1_Prefab");
	}
	
	override protected void InitGameVariables ()
	{
		// Initialize game variables.	
		m_currentLevel = GameController.Instance.currentLevel;
		
		leftNumArr = new int[m_maxTest];
		rightNumArr = new int[m_maxTest];
		typeArr = new string[m_maxTest];
		
		// Unity's integer Random.Range excludes its upper bound, so every subtraction draws a left
		// operand from right+1 to 10 and the difference is at least 1. Levels 0, 1 and 2 cap the
		// subtrahend at 3, 6 and 9, and any higher level picks addition or subtraction with equal
		// odds.
		for(int i=0;i<m_maxTest;i++){
			if(m_currentLevel == 0){
				rightNumArr[i] = Random.Range(1,4);
				leftNumArr[i] = Random.Range(rightNumArr[i]+1,11);
				typeArr[i] = "subtraction";
			}else if(m_currentLevel == 1){
				rightNumArr[i] = Random.Range(1,7);
				leftNumArr[i] = Random.Range(rightNumArr[i]+1,11);
				typeArr[i] = "subtraction";
			}else if(m_currentLevel == 2){
				rightNumArr[i] = Random.Range(1,10);
				leftNumArr[i] = Random.Range(rightNumArr[i]+1,11);
				typeArr[i] = "subtraction";
			}else{
				int type = Random.Range(0,2);
				if(type == 0){
					typeArr[i] = "addition";
					// The sum is 6 to 10 and the left addend 1 to sum-1, so both addends are at
					// least 1; for example, sum 8 with left 5 gives right 3.
					int sum = Random.Range(6,11);
					leftNumArr[i] = Random.Range(1,sum);
					rightNumArr[i] = sum - leftNumArr[i];
				}else{
					typeArr[i] = "subtraction";
					rightNumArr[i] = Random.Range(1,10);
					leftNumArr[i] = Random.Range(rightNumArr[i]+1,11);
				}
			}
		}
	}

	void InitAllfont(){
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
	}
	
	void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
	}

	/// <summary>
	/// Resets the animation state and builds the question at m_currentTest under a fresh Parent
	/// object, which NewTest destroys as a whole. Every fish, net and button is named by its
	/// 1-based index, and StartAnimation, MouseEnter and MouseExit find them by those names.
	/// </summary>
	override protected void BuildSectionUI () {
		// main character set
		p_player.transform.position = new Vector3(-9f, -3.04f, 0f);
		GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite> ("Section1_Bg");
		
		m_duringAnimation = false;
		move_z = 0;
		moveType = "up";
		isMove = false;
		parentGo = new GameObject("Parent");
		if(typeArr[m_currentTest] == "subtraction"){
			borderGo = Instantiate(Section_Prefab.transform.Find("Border").gameObject);
			borderGo.name = "Border";
			borderGo.transform.parent = parentGo.transform;
			borderGo.transform.position = new Vector3(-3f,0,0);
			
			GameObject leftFish = new GameObject("LeftFish");
			leftFish.transform.parent = parentGo.transform;
			for(int i=0;i<leftNumArr[m_currentTest];i++){
				GameObject fish = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				// Raises each red fish one step above the prefab's sorting order.
				fish.GetComponent<SpriteRenderer>().sortingOrder = fish.GetComponent<SpriteRenderer>().sortingOrder +1;
				fish.name = (i+1).ToString();
				fish.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				// Red fish fill columns of three that grow leftward from x = -2; fish index 4
				// falls in column 1, row 1, which is (-2.9, 0).
				fish.transform.position = new Vector3(-2f-(i/3)*0.9f,0.9f-(i%3)*0.9f,0);
				fish.transform.parent = leftFish.transform;
			}
			GameObject rightFish = new GameObject("RightFish");
			rightFish.transform.parent = parentGo.transform;
			for(int i=0;i<rightNumArr[m_currentTest];i++){
				GameObject fish = Instantiate(Section_Prefab.transform.Find("Fishnet").gameObject);
				fish.name = (i+1).ToString();
				fish.transform.eulerAngles = new Vector3(0,180,0);
				// Nets fill two columns starting at x = 0.5 and step down from y = -1.1; net index
				// 3 lands at (2, -2.0).
				fish.transform.position = new Vector3(0.5f+(i%2)*1.5f,-1.1f-(i/2)*0.9f,0);
				fish.transform.parent = rightFish.transform;
			}
			
			buttonGo = new GameObject("FishButton");
			buttonGo.transform.parent = parentGo.transform;
			
			
			// Ten answer buttons sit in two columns centred on x = 5. The spacing is 2/2 = 1, so
			// the columns sit at 4.5 and 5.5, and the rows step down by 0.9 from y = 1.5.
			float p_x = 5f;
			float length_x = 2;
			int temp_x = 2;
			float temp_sub = length_x/temp_x;
			for(int i=0;i<10;i++){
				GameObject fish = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				fish.transform.position = new Vector3(p_x-temp_sub*(temp_x-1)/2+(i%temp_x)*temp_sub ,1.5f-(i/temp_x)*0.9f);
				// Each button gets a collider and the OnMouseAction component so it can receive
				// mouse events.
				fish.AddComponent<BoxCollider2D>();
				fish.AddComponent<OnMouseAction>();
				fish.transform.parent = buttonGo.transform;
				fish.name = (i+1).ToString();
			}
		}else if(typeArr[m_currentTest] == "addition"){
			borderGo = new GameObject("Border");
			borderGo.transform.parent = parentGo.transform;
			
			GameObject borderOne = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			borderOne.name = "Up";
			borderOne.transform.position = new Vector3(0,1,0);
			borderOne.transform.parent = borderGo.transform;
			
			GameObject borderTwo = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			borderTwo.name = "Down";
			borderTwo.transform.position = new Vector3(0,-1,0);
			// The lower border is a copy of the upper one flipped about x, so StartAnimation can
			// light Up/Point and Down/Point by the same indices.
			borderTwo.transform.eulerAngles = new Vector3(180,0,0);
			borderTwo.transform.parent = borderGo.transform;
			
			GameObject leftFish = new GameObject("LeftFish");
			leftFish.transform.parent = parentGo.transform;
			for(int i=0;i<leftNumArr[m_currentTest];i++){
				GameObject fish = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				SpriteRenderer r = fish.transform.GetComponent<SpriteRenderer>();
				r.sortingOrder = r.sortingOrder +1;
				fish.name = (i+1).ToString();
				fish.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				// Both addend groups use columns of three that grow outward from x = ±4.2, and the
				// right group is rotated 180 degrees on y to face left.
				fish.transform.position = new Vector3(-4.2f-(i%3)*0.9f,-(i/3)*0.9f,0);
				fish.transform.parent = leftFish.transform;
			}
			
			GameObject rightFish = new GameObject("RightFish");
			rightFish.transform.parent = parentGo.transform;
			for(int i=0;i<rightNumArr[m_currentTest];i++){
				GameObject fish = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				SpriteRenderer r = fish.transform.GetComponent<SpriteRenderer>();
				r.sortingOrder = r.sortingOrder +1;
				fish.name = (i+1).ToString();
				fish.transform.eulerAngles = new Vector3(0,180,0);
				fish.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				fish.transform.position = new Vector3(4.2f+(i%3)*0.9f,-(i/3)*0.9f,0);
				fish.transform.parent = rightFish.transform;
			}
			
			buttonGo = new GameObject("FishButton");
			buttonGo.transform.parent = parentGo.transform;
			
			float p_x = 0;
			float move_w = 4.7f;
			
			float length_x = 5;
			// Ten buttons sit in two rows of five centred on x = 0. The spacing is 4.7/5 = 0.94,
			// so the columns run from -1.88 to 1.88 and the rows sit at y = 0.6 and -0.6.
			float move = move_w/length_x;
			for(int i=0;i<10;i++){
				GameObject fish = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				fish.transform.position = new Vector3(p_x-move*(length_x-1)/2+(i%length_x)*move ,0.6f-(i/5)*1.2f);
				fish.AddComponent<BoxCollider2D>();
				fish.AddComponent<OnMouseAction>();
				fish.transform.parent = buttonGo.transform;
				fish.name = (i+1).ToString();
			}
		}
	}
   	
	/// <summary>
	/// In the tablet flow, hovering a fish button highlights it and shows the confirm button, and
	/// pressing the confirm button submits the stored choice through MouseDown. Any earlier
	/// highlight is cleared first so only one count is lit at a time.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString) {
		if (sender != p_iOSConfirmButton) {  // fish button
			if (eventString == "enter") {
				if (m_confirmedResult)
					MouseExit(m_confirmedResult); 
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			
			if (eventString == "down") {  // store the result first.
				m_confirmedResult = sender;
				
			}
		}
		if (sender == p_iOSConfirmButton) {
			if (eventString == "down") { // Process it!
				MouseDown(m_confirmedResult);
				ChangeiOSConfirmButton(false);

			} 		
		}
		
	}
	
	override protected void MouseActions(GameObject sender, string eventString){		
		// Input is ignored for the whole of an answer animation, before the base class sees it.
		if(m_duringAnimation)return;
		
		base.MouseActions(sender,eventString);
		
		if(p_blocked)return;
		
		if(sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}
		// Return if back button.
		if (sender.transform.parent == p_statusBar.transform) return; // Section Manager.


		// Status bar children have already returned, so every other sender is treated as a fish
		// button. It goes either through the tablet confirm flow or straight to hover, press and
		// exit handling.
		if(ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender,eventString);
		} else {
	
			if(eventString == "enter"){
				MouseEnter(sender);
			}else if(eventString == "down" ){
				MouseDown(sender);
			}else if(eventString == "up"){
			}else{
				// Any event other than enter, down or up is treated as an exit and clears the
				// highlight.
				MouseExit(sender);
			}
		}
	}
	
	void MouseDown(GameObject sender){
		StartCoroutine(StartAnimation(sender));
		
	}
	
	/// <summary>
	/// Turns off the Enter highlight on buttons 1 to the sender's number; sender names must parse
	/// as integers.
	/// </summary>
	void MouseExit(GameObject sender){
		m_isDown = false;
		for(int i=1;i<=int.Parse(sender.name);i++){
			buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// When button n is hovered, lights buttons 1 to n so the player sees the count as a run of
	/// fish; all earlier highlights are cleared first.
	/// </summary>
	void MouseEnter(GameObject sender){
		m_isDown = true;
		foreach(Transform t in buttonGo.transform){
			t.Find("Enter").gameObject.SetActive(false);
		}
		for(int i=1;i<=int.Parse(sender.name);i++){
			buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Acts out the chosen answer and scores it. Each operand fish is tweened in turn, and each
	/// wait is the distance divided by the tween speed of 5, so the coroutine resumes about when
	/// the fish arrives. The outcome sets m_currentTestIsCorrect before Finish is called.
	/// </summary>
	IEnumerator StartAnimation(GameObject sender){
		
		MouseExit(sender);
		m_duringAnimation = true;
		
		int s_num = int.Parse(sender.name);
		int left_num = leftNumArr[m_currentTest];
		int right_num = rightNumArr[m_currentTest];
		
		GameObject leftFish = parentGo.transform.Find("LeftFish").gameObject;
		GameObject rightFish = parentGo.transform.Find("RightFish").gameObject;
		
		// Buttons above the chosen number are hidden, leaving exactly the chosen count of slots
		// visible.
		for(int i=s_num+1;i<=10;i++){
			buttonGo.transform.Find(i.ToString()).gameObject.SetActive(false);
		}
		
		if(typeArr[m_currentTest] == "subtraction"){
			yield return new WaitForSeconds(0.2f);
			List<GameObject > fishList = new List<GameObject>();
			for(int i=1;i<=left_num;i++){
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
				SpriteRenderer r = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				r.sortingOrder = r.sortingOrder +1;
				
				Vector3 enter_p = new Vector3(-1.2f,0,0);
				float time = Vector3.Distance(leftMoveGo.transform.position,enter_p)/5;
				
				iTween.MoveTo(leftMoveGo,iTween.Hash("position",enter_p,"easeType", "Linear","speed",5f));
				
				yield return new WaitForSeconds(time);
				
				// From x = -1.2 to 0.5 is 1.7 units at speed 5, which takes 0.34 seconds. Waiting
				// 0.1 less lets the net start its 0.1 second move so both meet at (0.5, 0).
				time = 0.34f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("x",0.5f,"easeType", "Linear","speed",5f));
				yield return new WaitForSeconds(time - 0.1f);
				
				// Fish i pairs with net i. The first right_num fish are caught, parented to their
				// net and lifted to y = 4.8, and then the net is hidden along with its child fish.
				// Later fish swim to button slot i - right_num, so the survivors fill slots 1 up
				// to the difference in order.
				if(i<=right_num){
					GameObject right_fish = rightFish.transform.Find(i.ToString()).gameObject;
					iTween.MoveTo(right_fish,iTween.Hash("x",0.5f,"y",0,"easeType", "Linear","time",0.1f));
					yield return new WaitForSeconds(0.1f);
					right_fish.transform.position = new Vector3(0.5f,0,0);
					leftMoveGo.transform.parent = right_fish.transform;
					leftMoveGo.transform.localPosition = Vector3.zero;
					
					iTween.MoveTo(right_fish,iTween.Hash("y",4.8f,"easeType", "Linear","time",0.7f));
					
					yield return new WaitForSeconds(0.7f);
					right_fish.SetActive(false);
					
				}else{
					yield return new WaitForSeconds(0.1f);
					time = Vector3.Distance(leftMoveGo.transform.position,buttonGo.transform.Find((i-right_num).ToString()).position)/5;
					iTween.MoveTo(leftMoveGo,iTween.Hash("position",buttonGo.transform.Find((i-right_num).ToString()).position,"easeType", "Linear","speed",5f));
					yield return new WaitForSeconds(time);
					fishList.Add(leftMoveGo);
					leftMoveGo.transform.parent = buttonGo.transform;
				}
				isMove = false;
				leftMoveGo.transform.eulerAngles = Vector3.zero;
				r = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				r.sortingOrder = r.sortingOrder -1;
			}
			
			yield return new WaitForSeconds(0.3f);
			
			// When the chosen count equals the difference, the answer is correct: the buttons
			// slide to x = 4, and the 58 border points on each side turn yellow one every 0.03
			// seconds.
			if(left_num - right_num == s_num){
				m_currentTestIsCorrect = true;
				iTween.MoveTo(buttonGo,iTween.Hash("x",4,"easeType", "Linear","speed",5f));
				for(int i=1;i<=58;i++){
					borderGo.transform.Find("UpPoint/"+i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("UpPoint/"+i.ToString()+"/Yellow").gameObject.SetActive(true);
					borderGo.transform.Find("DownPoint/"+i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("DownPoint/"+i.ToString()+"/Yellow").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.03f);
				}
			}else if(left_num - right_num > s_num){
				m_currentTestIsCorrect = false;
				for(int i=s_num;i<fishList.Count;i++){
					// The Vector4 converts to a Color of about (1, 0.03, 0.14, 1), a strong red.
					fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color = new Vector4(255f/255,7f/255,36f/255,255f/255);
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=s_num;i<fishList.Count;i++){
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=s_num;i<fishList.Count;i++){
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=s_num;i<fishList.Count;i++){
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}else{
				m_currentTestIsCorrect = false;
				for(int i=left_num - right_num+1;i<=s_num;i++){
					buttonGo.transform.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().color = new Vector4(255f/255,7f/255,36f/255,255f/255);
					buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=left_num - right_num+1;i<=s_num;i++){
					buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=left_num - right_num+1;i<=s_num;i++){
					buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=left_num - right_num+1;i<=s_num;i++){
					buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}
		}else if(typeArr[m_currentTest] == "addition"){
			// When the answer reaches into the right addend, its slots are rotated to match the
			// right fish that will land there.
			if(s_num > left_num){
				for(int i=left_num+1;i<=left_num + right_num;i++){
					buttonGo.transform.Find(i.ToString()).eulerAngles = new Vector3(0,180,0);
				}
			}			
			yield return new WaitForSeconds(0.2f);
			List<GameObject > fishList = new List<GameObject>();
			// Left fish land in slots 1 to left_num and right fish in the slots after them, so
			// fishList holds them in slot order.
			for(int i=1;i<=left_num+right_num;i++){
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				if(i <= left_num){
					leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
					SpriteRenderer r = leftMoveGo.transform.GetComponent<SpriteRenderer>();
					r.sortingOrder = r.sortingOrder +1;
					Vector3 enter_p = new Vector3(-3.4f,0,0);
					float time = Vector3.Distance(leftMoveGo.transform.position,enter_p)/5;
					iTween.MoveTo(leftMoveGo,iTween.Hash("position",enter_p,"easeType", "Linear","speed",5f));
					
					yield return new WaitForSeconds(time);
					
					// Moving from -3.4 to -2 is 1.4 units at speed 5, which takes 0.28 seconds.
					time = 0.28f;
					iTween.MoveTo(leftMoveGo,iTween.Hash("x",-2f,"easeType", "Linear","speed",5f));
					yield return new WaitForSeconds(time);
					
					time = Vector3.Distance(leftMoveGo.transform.position,buttonGo.transform.Find(i.ToString()).position)/5;
					iTween.MoveTo(leftMoveGo,iTween.Hash("position",buttonGo.transform.Find(i.ToString()).position,"easeType", "Linear","speed",5f));
					yield return new WaitForSeconds(time);
					isMove = false;
					r = leftMoveGo.transform.GetComponent<SpriteRenderer>();
					r.sortingOrder = r.sortingOrder -1;
					leftMoveGo.transform.eulerAngles = Vector3.zero;
					fishList.Add(leftMoveGo);
					
				}else{
					rightMoveGo = rightFish.transform.Find((i - left_num).ToString()).gameObject;
					SpriteRenderer r = rightMoveGo.transform.GetComponent<SpriteRenderer>();
					r.sortingOrder = r.sortingOrder +1;
					Vector3 enter_p = new Vector3(3.4f,0,0);
					float time = Vector3.Distance(rightMoveGo.transform.position,enter_p)/5;
					iTween.MoveTo(rightMoveGo,iTween.Hash("position",enter_p,"easeType", "Linear","speed",5f));
					
					yield return new WaitForSeconds(time);
					
					time = 0.28f;
					iTween.MoveTo(rightMoveGo,iTween.Hash("x",2,"easeType", "Linear","speed",5f));
					yield return new WaitForSeconds(time);
					
					time = Vector3.Distance(rightMoveGo.transform.position,buttonGo.transform.Find(i.ToString()).position)/5;
					iTween.MoveTo(rightMoveGo,iTween.Hash("position",buttonGo.transform.Find(i.ToString()).position,"easeType", "Linear","speed",5f));
					yield return new WaitForSeconds(time);
					isMove = false;
					r = rightMoveGo.transform.GetComponent<SpriteRenderer>();
					r.sortingOrder = r.sortingOrder -1;
					rightMoveGo.transform.eulerAngles = new Vector3(0,180,0);
					fishList.Add(rightMoveGo);
				}
			}
			yield return new WaitForSeconds(0.3f);
			
			// The same three outcomes as subtraction apply here, compared against the sum; the
			// addition border has 56 points per side.
			if(left_num + right_num == s_num){
				m_currentTestIsCorrect = true;
				for(int i=1;i<=56;i++){
					borderGo.transform.Find("Up/Point/"+i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("Up/Point/"+i.ToString()+"/Yellow").gameObject.SetActive(true);
					borderGo.transform.Find("Down/Point/"+i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("Down/Point/"+i.ToString()+"/Yellow").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.03f);
				}
			}else if(left_num + right_num > s_num){
				m_currentTestIsCorrect = false;
				for(int i=s_num;i<fishList.Count;i++){
					fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color = new Vector4(255f/255,7f/255,36f/255,255f/255);
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=s_num;i<fishList.Count;i++){
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=s_num;i<fishList.Count;i++){
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=s_num;i<fishList.Count;i++){
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}else{
				m_currentTestIsCorrect = false;
				for(int i=left_num + right_num+1;i<=s_num;i++){
					buttonGo.transform.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().color = new Vector4(255f/255,7f/255,36f/255,255f/255);
					buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=left_num + right_num+1;i<=s_num;i++){
					buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=left_num + right_num+1;i<=s_num;i++){
					buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=left_num + right_num+1;i<=s_num;i++){
					buttonGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}
		}
			
		Finish();
		yield return new WaitForSeconds(0.5f);
		
	}

	/// <summary>
	/// A correct answer advances m_currentTest and reports progress, for example 1/5 = 0.2 after
	/// the first question. A wrong answer leaves m_currentTest unchanged, so the same operands are
	/// used when the question is built again.
	/// </summary>
	void Finish(){
		if(m_currentTestIsCorrect){
			m_currentTest++;
			p_player.transform.position = p_beaconRight.transform.position;		
			float progress = (float)m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}else{
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second and then ends the current test through OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure(){
		// show the wrong card for 1 second.
		yield return new WaitForSeconds(1f);
			
		OnTestFinished(); // end this test.
	}
	
	void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Destroying Parent removes every fish, net, border and button of the question at once, before
	/// the layout for m_currentTest is rebuilt.
	/// </summary>
	protected override void NewTest () {
		Object.Destroy(parentGo);
		BuildSectionUI();
	}
	
	/// <summary>
	/// Rebuilds the same question from scratch unless an animation is running. It first clears any
	/// tablet highlight and hides the confirm button.
	/// </summary>
	void RedoCurrentTest() {
		if(m_duringAnimation)return;
		
		if (m_confirmedResult)
			MouseExit(m_confirmedResult); 
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}

	void InitBarrier() {
		
	}
}
