/*
 * Runs one counting exercise in which each round shows a target number as loose balls, or at the
 * lowest level as tubes of ten plus loose balls, and the learner types a two-digit answer on an
 * on-screen keyboard. Start loads the prefab, draws one random target per test and builds the
 * round under a single parent object, so NewTest can destroy it and build the next round. Pointer
 * events pass through MouseActions to MouseEnter, MouseDown and MouseExit; on higher levels,
 * clicking the tube button runs OneChangeToTen, and the second typed digit starts StartAnimation.
 * StartAnimation compares the answer with the target, animates tubes and balls, and sets the
 * result fields that Finish reports. m_duringAnimation blocks input while either coroutine runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Relies on SectionManager for the player, the asset bundle, the redo button, the status bar, the
/// beacons and the success and failure hooks, all used through its p_ fields and base calls.
/// </summary>
public class AlienCaptureUnitsManager : SectionManager {
	private GameObject parentGo;//主要父节点，用于销毁、归零等功能。
	private GameObject buttonGo;//装10游标的父节点，
	private GameObject allBallGo;//存放所有1的父节点。
	private GameObject tubeGo;//存放所有10的父节点。
	private GameObject numBorderGo;//数字的边框父节点，用于控制数字边框的颜色的。
	private GameObject whiteBgGo;
	private GameObject keyboardGo;
	private GameObject numberGo;
	/// <summary>
	/// Count of digits typed so far, from 0 to 2; it picks the digit slot ("1" or "2") under
	/// numberGo that the next key fills, and reaching 2 starts StartAnimation.
	/// </summary>
	private int clickNum;
	/// <summary>
	/// Tubes built by OneChangeToTen, in the order they were made; Count*10 is how many of the
	/// numbered loose balls have been bundled, so the loops that handle remaining balls start at
	/// Count*10+1.
	/// </summary>
	private List<GameObject> tens_RightList;//用于布置正确的10
	/// <summary>
	/// Set by StartAnimation on a wrong answer; when it is false, Finish moves the player to a
	/// beacon position.
	/// </summary>
	private bool isMove;
	/// <summary>
	/// One target per test, indexed by m_currentTest, with each value different from the one before
	/// it.
	/// </summary>
	private int[] numArr;//存放所有预制生成所需的数及其分类
	/// <summary>
	/// "Ten" at level 0, where the target is built as tubes of ten plus loose balls, and "One"
	/// otherwise, where every unit is a separate ball.
	/// </summary>
	private string[] typeArr;

	/// <summary>
	/// Raised only by Finish after a correct answer, so a failed round is rebuilt with the same
	/// target.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True for the whole run of OneChangeToTen and StartAnimation; MouseActions and
	/// RedoCurrentTest return early while it is set.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	GameObject m_obj;
	private GameObject Section_Prefab;
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// On the tablet path, the object last entered or pressed; the confirm button sends MouseDown
	/// to it.
	/// </summary>
	private GameObject m_confirmedResult;
	VectorLine line;
	/// <summary>
	/// Makes drawBundleLines set up the line canvas once per drawing pass; DestroyLines clears it.
	/// </summary>
	bool draw;
	/// <summary>
	/// Length of numArr and typeArr, and the denominator of the score in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Lines from the latest drawBundleLines call, replaced on every call while an animation
	/// redraws them.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer overwritten for each line that drawBundleLines creates.
	/// </summary>
	private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
	
	// Use this for initialization
	void Start ()
	{
		//统一游戏界面背景色
		BuildCommonUI();
		// Must run before BuildSectionUI, which takes every template from Section_Prefab.
		LoadAssetBundle();
		InitAllfont();
		// Sets m_currentLevel, numArr and typeArr, which BuildSectionUI reads when it builds the
		// first round.
		InitGameVariables();
		// The first round uses numArr[0].
		m_currentTest = 0;	
		BuildSectionUI();		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	// load bundle资源    测试版部分--------------------------------
	protected override void LoadAssetBundle()
	{
		// Holds every template found by name later, such as BarBg, WhiteBg, Tube, Ball, Number,
		// Keyboard, Sprite_Ball and Sprite_BarBg.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
	}
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		
		// Integer Random.Range excludes its upper bound, so level 0 draws targets from 1 to 40 and
		// other levels from 1 to 70.
		numArr = new int[m_maxTest];
		typeArr = new string[m_maxTest];
		for (int i=0; i<m_maxTest; i++) {
			if (m_currentLevel == 0) {
				numArr [i] = Random.Range (1, 41);
				typeArr [i] = "Ten";
			} else {
				numArr [i] = Random.Range (1, 71);
				typeArr [i] = "One";
			}

			// Only neighbours are compared, so a value can come back later in the list, for
			// example 12, 30, 12.
			if (i > 0) {
				while (numArr[i] == numArr[i - 1]) {
					if (m_currentLevel == 0) {
						numArr [i] = Random.Range (1, 41);
						typeArr [i] = "Ten";
					} else {
						numArr [i] = Random.Range (1, 71);
						typeArr [i] = "One";
					}
				}
			}
		}
	}
	
	private void InitAllfont()
	{
		//所有场景里保持一致
		Font dfc = ResourceManager.Instance.defaultChineseFont;
	}

	/// <summary>
	/// Inits the iO S confirm button.
	/// </summary>
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}
	/// <summary>
	/// Builds one round for numArr[m_currentTest]; every object it creates sits under parentGo, so
	/// Destroy(parentGo) in NewTest removes the whole round.
	/// </summary>
	protected override void BuildSectionUI(){

		// The player is not under parentGo, so its position is reset here at the start of every
		// round.
		p_player.transform.position = new Vector3 (-9.0f, -3.04f, 0.0f);
		p_player.transform.GetComponent<SpriteRenderer> ().sortingOrder = 99;

		if (m_currentLevel > 0) {
			GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("Section3_Bg");
		} else {
			GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("Section2_Bg");
		}



		// These values reset on each rebuild; a fresh tens_RightList drops references to tubes
		// destroyed with the previous parentGo.
		m_duringAnimation = false;
		clickNum = 0;
		m_obj = null;
		tens_RightList = new List<GameObject> ();
		isMove = true;

		parentGo = new GameObject ("Parent");


		//放10游标的框
		GameObject buttonGo_Layer = GameObject.Instantiate (Section_Prefab.transform.Find("BarBg").gameObject);
		// Levels above 0 swap in a different sprite for the bar background.
		if (m_currentLevel > 0) {
			buttonGo_Layer.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find ("Sprite_BarBg").GetComponent<SpriteRenderer>().sprite;
		}
		buttonGo_Layer.transform.position = new Vector3 (0f, 5.625f, 0f);
		buttonGo_Layer.name = "BarBg";
		buttonGo_Layer.transform.parent = parentGo.transform;



		//2级一上来就显示右边布球的白色底
		if (m_currentLevel > 0) {
			// The white area on the right exists only above level 0; it holds the tube button, and
			// its children are routed to OneChangeToTen.
			whiteBgGo = GameObject.Instantiate (Section_Prefab.transform.Find ("WhiteBg").gameObject);
			whiteBgGo.transform.position = new Vector3 (4.9f, 2.25f, 0f);
			whiteBgGo.transform.parent = parentGo.transform;
			
			
			// The tube button is a copy of Tube whose ten ball colliders are turned off, so clicks
			// hit the BoxCollider2D and OnMouseAction added to the tube itself.
			GameObject tens_Button = GameObject.Instantiate (Section_Prefab.transform.Find ("Tube").gameObject);
			tens_Button.name = "Tens_Button";
			for (int i=1; i<=10; i++) {
				tens_Button.transform.Find ("Ball/" + i.ToString ()).GetComponent<BoxCollider2D> ().enabled = false;
			}
			tens_Button.AddComponent<BoxCollider2D> ();
			tens_Button.AddComponent<OnMouseAction> ();
			tens_Button.transform.localScale = new Vector3 (0.45f, 0.45f, 0f);
			tens_Button.transform.position = new Vector3 (7.6f, 1f, 0f);
			tens_Button.transform.Find ("Body/Left").localScale = new Vector3 (1.5f, 1, 1);
			tens_Button.transform.Find ("Body/Right").localScale = new Vector3 (1.5f, 1f, 1f);
			tens_Button.transform.Find ("TextPic").gameObject.SetActive (true);
			
			// Parenting to whiteBgGo is what makes MouseDown treat a click on this object as a
			// request to build a ten.
			tens_Button.transform.parent = whiteBgGo.transform;
		}
		//构建数字
		numberGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Number").gameObject);
		if (m_currentLevel > 0) {
			numberGo.transform.position = new Vector3 (-2f, 0.5f, 0f);
		} else {
			numberGo.transform.position = new Vector3 (0f, 0.5f, 0f);
		}
		numberGo.transform.parent = parentGo.transform;
		numberGo.GetComponent<SpriteRenderer> ().enabled = false;
		numberGo.transform.Find ("Chinese").gameObject.SetActive (false);
		numberGo.transform.Find ("1").localPosition = new Vector3 (-0.75f, 0, 0f);
		numberGo.transform.Find ("2").localPosition = new Vector3 (0.75f, 0, 0f);




		//构建10   关卡1是构建真十，关卡2是假十  都只构建一个作用是做规律的移动
		GameObject Tens = GameObject.Instantiate (Section_Prefab.transform.Find ("Tube").gameObject);
		for (int i=1; i<=10; i++) {
			Tens.transform.Find ("Ball/" + i.ToString () + "/Enter").gameObject.SetActive (true);
			Tens.transform.Find ("Ball/" + i.ToString ()).GetComponent<BoxCollider2D> ().enabled = false;
		}
		Tens.transform.parent = numberGo.transform;
		Tens.name = "Tens";
		// Centred over the midpoint of the two slots: (-0.75 + 0.75) / 2 = 0 local x, at local y
		// 1.7.
		Tens.transform.localPosition = new Vector3 ((numberGo.transform.Find ("1").localPosition.x + numberGo.transform.Find ("2").localPosition.x) / 2f, 1.7f, 0f);
		

		//构建1
		GameObject Ones = GameObject.Instantiate (Section_Prefab.transform.Find ("Tube/Ball/1").gameObject);
		Ones.transform.Find ("Enter").gameObject.SetActive (true);
		Ones.GetComponent<BoxCollider2D> ().enabled = false;
		Ones.transform.parent = numberGo.transform;
		Ones.name = "Ones";
		Ones.transform.localPosition = new Vector3 (numberGo.transform.Find ("2").localPosition.x + 0.75f, -0.285f, 0f);

		//构建按键
		keyboardGo = GameObject.Instantiate (Section_Prefab.transform.Find("Keyboard").gameObject);
		// The keyboard starts under slot "1"; MouseDown slides it under slot "2" after the first
		// digit.
		keyboardGo.transform.position = new Vector3(numberGo.transform.Find ("1").position.x - 0.1f,-0.6f,0f);
		keyboardGo.transform.parent = parentGo.transform;


		//把一个10里的1球都分开
		allBallGo = new GameObject ("AllBall");
		allBallGo.transform.parent = parentGo.transform;
		
		List<GameObject> ballAll_St = new List<GameObject>();
		if (typeArr [m_currentTest] == "One") {
			for (int i=0; i<numArr[m_currentTest]; i++) {
				GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
				go.transform.parent = allBallGo.transform;
				go.name = (i+1).ToString();
				ballAll_St.Add (go);
			}
		} else {
			for (int i=0; i<numArr[m_currentTest]/10; i++) {
				GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
				go.transform.Find("TextPic").gameObject.SetActive(true);
				for(int j=1 ; j<=10; j++){
					GameObject ballGo = go.transform.Find("Ball/"+j.ToString()).gameObject;
					ballGo.GetComponent<BoxCollider2D>().enabled = false;
					// Balls inside a pre-built ten use the Sprite_Ball sprite, with sortingOrder
					// 8.
					ballGo.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find ("Sprite_Ball").GetComponent<SpriteRenderer> ().sprite;
					ballGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 8;
				}
				go.transform.parent = allBallGo.transform;
				go.name = ((i+1)*10).ToString();
				ballAll_St.Add(go);
			}
			for(int i=0; i<numArr[m_currentTest]%10; i++){
				GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
				go.transform.parent = allBallGo.transform;
				go.name = (i+1).ToString();
				ballAll_St.Add(go);
			}
		}




		//随机位置
		RandomTarget(ballAll_St,new Vector2(-7f,7f),new Vector2(-6f,-1.4f));
	}
	
	/// <summary>
	/// 对球的位置的操作，可以将一个不规则组件，完成位置不重叠的随机摆放。
	/// </summary>
	private void RandomTarget(List<GameObject> Ist,Vector2 Pos_x,Vector2 Pos_y){
		//存储球位置的独立储存，用于判断球是否重叠。
		float [] ball_posX = new float[Ist.Count];
		float [] ball_posY = new float[Ist.Count];
		
		//当处于循环状态时，不停循环直至得到合理的不重叠坐标。
		bool isRandom = false;
		for (int i=0; i< Ist.Count; i++) {
			//将Pos建立出一个BOX出来。创建2个随机数X和Y。范围控制在Pos_x和PosY变量中。
			Vector2 p_x = new Vector2(Pos_x.x + Ist[i].GetComponent<Renderer>().bounds.size.x / 2f,Pos_x.y - Ist[i].GetComponent<Renderer>().bounds.size.x / 2f);
			Vector2 p_y = new Vector2(Pos_y.x + Ist[i].GetComponent<Renderer>().bounds.size.y / 2f,Pos_y.y);
			
			//10轴以上的10（假十）会固定摆放于右下角，避免超越左边边框。
			if( (int.Parse( Ist[i].name) >= 10 )&&( typeArr[m_currentTest] == "Ten")){
				p_y = new Vector2(-3.55f,-3.6f);
			}

			isRandom = true;
			
			while(isRandom){
				bool isOk = true;
				bool isRangeX=true;
				bool isRangeY=true;
				
				
				float x = Random.Range(p_x.x,p_x.y);
				float y = Random.Range(p_y.x,p_y.y);
				
				// The first object has nothing to collide with and is accepted at once.
				if(i==0){
					ball_posX[i] = x;
					ball_posY[i] = y;
					isRandom = false;
				}else if(i>0){
					for(int j=0;j<i;j++){
						
						//判断当前球与原有的球在X轴上的关系，如果2个都小于0.2f（固定数值），则接受这个坐标
						//判断当前球与原有的球在X轴上的关系，如果2个都小于0.2f（固定数值），则接受这个坐标
						float distanceX;
						// The gap on each axis uses the larger of the two objects' sizes.
						if(Ist[i].GetComponent<Renderer>().bounds.size.x >= Ist[j].GetComponent<Renderer>().bounds.size.x ){
							distanceX = Ist[i].GetComponent<Renderer>().bounds.size.x;
						}else{
							distanceX = Ist[j].GetComponent<Renderer>().bounds.size.x;
						}
						float distanceY;
						if(Ist[i].GetComponent<Renderer>().bounds.size.y >= Ist[j].GetComponent<Renderer>().bounds.size.y){
							distanceY = Ist[i].GetComponent<Renderer>().bounds.size.y;
						}else{
							distanceY = Ist[j].GetComponent<Renderer>().bounds.size.y;
						}
						
						// An x clash means the point lies within distanceX + 0.2 of the earlier
						// object; with distanceX 1 and an earlier x of 0, x = 1.1 clashes and x =
						// 1.3 does not.
						if(!(ball_posX[j]+ distanceX + 0.2f < x) && !(ball_posX[j]- distanceX - 0.2f > x) ){
							isRangeX = false;
						}
						
						if(!(ball_posY[j]+ distanceY + 0.2f < y) && !(ball_posY[j]- distanceY - 0.2f > y) ){
							isRangeY = false;
						}
						
						// The point is rejected only if it clashes on both axes with the same
						// earlier object.
						if(!isRangeX && !isRangeY){
							isOk = false;
							break;
						}
						// Clears the flags before the next earlier object is checked.
						isRangeX = true;
						isRangeY = true;
					}
				}
				if(isOk){
					ball_posX[i] = x;
					ball_posY[i] = y;
					isRandom = false;
				}
			}
		}
		
		//把随机出来的坐标带给实际变量。
		for(int i=0;i<Ist.Count;i++){
			Ist[i].transform.position = new Vector3(ball_posX[i],ball_posY[i],0.0f);
		}
	}
	//---------------------教学部分--------------------------
	//给需要作动作的组件，统一添加上触发消息，便于处理。
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		//--------1级---------
		if (sender.transform.parent == allBallGo.transform || sender.transform.parent == keyboardGo.transform || (whiteBgGo != null && sender.transform.parent == whiteBgGo.transform)) {
			if (eventString == "down") {
				MouseEnter(sender);
			}
			if (eventString == "up" && m_obj == sender) {
				MouseDown(sender);
				MouseExit(sender);
			}
			if (eventString == "exit" && m_obj == sender)
			{
				MouseExit(sender);
			} 
		} else {
			if(sender != p_iOSConfirmButton){
				if(eventString == "enter")
				{
					if (m_confirmedResult) {
						// Removes the highlight from the previous selection before the new one is
						// highlighted.
						MouseExit(m_confirmedResult);
					}
					
					MouseEnter(sender);
					
					m_confirmedResult = sender;
					ChangeiOSConfirmButton(true);
				}
				
				if (eventString == "down")
				{
					m_confirmedResult = sender;
				}
			}
			
			if(sender == p_iOSConfirmButton && eventString == "down")
			{
				// Applies the selected object as though it had been pressed directly, then hides
				// the confirm button.
				MouseDown(m_confirmedResult);
				ChangeiOSConfirmButton(false);
			}
		}
	}

	/// <summary>
	/// Order matters: animations block everything, the base class handles the event next, and a
	/// blocked state stops the rest. Status-bar items are handled only by the base class.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation) {
			return;
		}
		
		base.MouseActions(sender, eventString);
		
		if(p_blocked)
		{
			return;
		}
		
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			// Desktop path: enter highlights, down acts at once, up is ignored, and any other
			// event removes the highlight.
			if(eventString == "enter")
			{
				MouseEnter(sender);
			}
			else if(eventString == "down")
			{
				MouseDown(sender);
			}
			else if (eventString == "up")
			{
				//do nothing
			}
			else
			{
				MouseExit(sender);
			}
		}
	}
	
	/// <summary>
	/// 由于教学是自动的，移动人物代替了触发，所以是和原游戏中的MouseDown触发部分是一样的。
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void MouseDown(GameObject sender)
	{
		//2级才有的按键数字三
		if (sender.transform.parent == keyboardGo.transform) {
			// A digit key writes its name into the current slot's Num text. After the first digit,
			// the next slot is opened and the keyboard moves under it.
			if (sender.name != "Back") {
				clickNum++;
				numberGo.transform.Find (clickNum.ToString () + "/Num").GetComponent<TextMesh> ().text = sender.name;
				numberGo.transform.Find (clickNum.ToString () + "/White").gameObject.SetActive(false);
				if (clickNum < 2) {
					numberGo.transform.Find (( clickNum+ 1).ToString () + "/Gray").gameObject.SetActive(false);
					numberGo.transform.Find (( clickNum+ 1).ToString () + "/White").gameObject.SetActive(true);
					keyboardGo.transform.position = new Vector3 (numberGo.transform.Find(( clickNum+ 1).ToString()).position.x - 0.1f, keyboardGo.transform.position.y, 0f);
					// A leading "0" disables and fades the 0 key, so "00" cannot be typed; "0"
					// then "7" is later read as 7.
					if(sender.name == "0"){
						keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
						keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,100f/255);
						keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color = new Vector4(0f,0f,0f,100f/255);
					}
				}
			} else if (clickNum > 0) {
				numberGo.transform.Find (clickNum.ToString () + "/Num").GetComponent<TextMesh> ().text = null;
				numberGo.transform.Find (clickNum.ToString () + "/White").gameObject.SetActive(true);
				keyboardGo.transform.position = new Vector3 (numberGo.transform.Find(clickNum.ToString()).position.x - 0.1f, keyboardGo.transform.position.y, 0f);
				numberGo.transform.Find (( clickNum+ 1).ToString () + "/Gray").gameObject.SetActive(true);
				numberGo.transform.Find (( clickNum+ 1).ToString () + "/White").gameObject.SetActive(false);
				keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = true;
				keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,1f);
				keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color = new Vector4(0f,0f,0f,1f);
				clickNum--;
			}
			// Both digits are present, so the answer is checked and animated.
			if (clickNum==2) {
				StartCoroutine (StartAnimation (sender));
			}
			//球的触发，一到十
		} else if(sender.transform.parent == allBallGo.transform){
			sender.transform.Find("Enter").gameObject.SetActive(true);
			sender.GetComponent<BoxCollider2D>().enabled = false;
			//1级是点击右边部分的十组件，串回一堆1
		}else if(whiteBgGo != null && sender.transform.parent == whiteBgGo.transform){
			StartCoroutine(OneChangeToTen(sender));
		}
	}
	/// <summary>
	/// Clears m_obj, so a later release on the tablet path does not count as a click on this
	/// object.
	/// </summary>
	private void MouseExit(GameObject sender)
	{
		m_obj = null;
		if (sender.transform.parent == keyboardGo.transform) {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
			sender.GetComponent<SpriteRenderer> ().enabled = true;
			if (sender.name == "Back") {
				sender.transform.Find ("Pic").GetComponent<SpriteRenderer> ().color = Vector4.one;
			}
		} else if (whiteBgGo != null && sender.transform.parent == whiteBgGo.transform) {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Records the hovered or pressed object in m_obj; a key swaps its sprite for its Enter child,
	/// and the Back key's icon is tinted.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		m_obj = sender;
		if (sender.transform.parent == keyboardGo.transform) {
			sender.transform.Find ("Enter").gameObject.SetActive (true);
			sender.GetComponent<SpriteRenderer> ().enabled = false;
			if (sender.name == "Back") {
				sender.transform.Find ("Pic").GetComponent<SpriteRenderer> ().color = new Vector4(0,105f/255,184f/255,255f/255);
			}
		} else if (whiteBgGo != null && sender.transform.parent == whiteBgGo.transform) {
			sender.transform.Find ("Enter").gameObject.SetActive (true);
		}
	}


	/// <summary>
	/// 点击原十组件，一个个球掉落至右边白色区域，可以连续点击直至球数不够。数量比较特殊
	/// 如果所有球都不够（规定的数量不够），那么最后1个十标记未红色假十，用于表示这不是一个真的十。放到左上方。
	/// 
	/// 当到真十部分，会改变放置点，会向往下三行的位置靠。
	/// </summary>
	/// <returns>The change to ten.</returns>
	/// <param name="sender">Sender.</param>
	private IEnumerator OneChangeToTen(GameObject sender){
		
		
		m_duringAnimation = true;
		MouseExit (sender);
		int num=tens_RightList.Count;
		int y_num = numArr [m_currentTest];
		
		List<Vector3> vector3List = null;
		List<GameObject> gameObjectList = null;
		// The lists are created only for a short batch, because only that batch needs its balls'
		// positions to send them back.
		if (y_num < (num + 1) * 10) {
			y_num = numArr [m_currentTest];
			vector3List = new List<Vector3> ();
			gameObjectList = new List<GameObject> ();
		} else {
			y_num = (num + 1) * 10;
		}
		
		// The copy's own ball slots are the targets for the moving balls; its collider is off, so
		// it cannot be clicked.
		GameObject go = GameObject.Instantiate (sender);
		go.transform.parent = parentGo.transform;
		go.GetComponent<BoxCollider2D> ().enabled = false;
		go.transform.position = sender.transform.position;
		
		
		for (int i=(num * 10 + 1); i<= y_num; i++) {
			GameObject gg = allBallGo.transform.Find (i.ToString ()).gameObject;
			if(vector3List!=null)
				vector3List.Add (gg.transform.position);
			if(gameObjectList!=null)
				gameObjectList.Add (gg);
			gg.transform.Find ("Enter").gameObject.SetActive (false);
			gg.GetComponent<BoxCollider2D> ().enabled = false;
			gg.transform.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Sprite_Ball").GetComponent<SpriteRenderer> ().sprite;
			// Maps a ball number to a slot from 1 to 10: 21 gives 1 and 30 gives 10.
			int k = i % 10;
			if (k == 0) {
				k = 10;
			}
			// Balls first line up 2.1 above their slots and shrink to 0.45 to match the tube's
			// scale; the 0.7 s wait outlasts the 0.5 s tweens.
			iTween.MoveTo (gg, iTween.Hash ("x", sender.transform.position.x, "y", sender.transform.Find ("Ball/" + k.ToString ()).position.y + 2.1f, "easeType", "Linear", "time", 0.5f));
			iTween.ScaleTo (gg, iTween.Hash ("x", 0.45f, "y", 0.45f, "easeType", "Linear", "time", 0.5f));
		}
		yield return new WaitForSeconds (0.7f);
		
		for (int i=(num * 10 + 1); i <= y_num; i++) {
			GameObject gg = allBallGo.transform.Find (i.ToString ()).gameObject;
			// Under the copy, which is scaled 0.45, a local scale of 1 keeps the ball the same
			// size on screen as before the reparent.
			gg.transform.parent = go.transform;
			gg.transform.localScale = Vector3.one;
			
			int k = i % 10;
			if (k == 0) {
				k = 10;
			}
			iTween.MoveTo (gg, iTween.Hash ("y", sender.transform.Find ("Ball/" + k.ToString ()).position.y , "easeType", "Linear", "time", 0.5f));
		}
		yield return new WaitForSeconds (0.7f);
		
		//在假十的部分，规定数量不够，生成假十。
		if (y_num < (num + 1) * 10) {
			// Four steps of 0.2 s show, hide, show and hide the False marks on the empty slots. If
			// every ball is already bundled, for example target 20 with two tubes, no ball moves
			// and all ten slots blink.
			for (int i=0; i<4; i++) {
				bool isAppear;
				if (i % 2 == 0) {
					isAppear = true;
				} else {
					isAppear = false;
				}
				for (int x=y_num%10+1; x<= 10; x++) {
					go.transform.Find ("Ball/" + x.ToString () + "/False").gameObject.SetActive (isAppear);
				}
				yield return new WaitForSeconds (0.2f);
			}
			
			for(int i=0;i<gameObjectList.Count;i++){
				iTween.MoveTo (gameObjectList[i], iTween.Hash ("y",gameObjectList[i].transform.position.y + 2.1f, "easeType", "Linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.7f);
			
			// Balls go back under allBallGo at their recorded positions, grow back to full size
			// and get the Ball sprite again.
			for(int i=0;i<gameObjectList.Count;i++){
				gameObjectList[i].transform.parent = allBallGo.transform;
				gameObjectList[i].transform.localScale = new Vector3(0.45f,0.45f,0f);
				iTween.MoveTo (gameObjectList[i], iTween.Hash ("position", vector3List[i], "easeType", "Linear", "time", 0.5f));
				iTween.ScaleTo (gameObjectList[i], iTween.Hash ("x", 1f, "y", 1, "easeType", "Linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.5f);
			
			for(int i=0;i<gameObjectList.Count;i++){
				gameObjectList[i].GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find ("Ball").GetComponent<SpriteRenderer> ().sprite;
			}
		}else{
			//布置十
			float g_x = 3.3f + num % 5 * 0.8f;
			float g_y =  1.1f + num  / 5 * 2.2f;
			iTween.MoveTo (go, iTween.Hash ("x",g_x, "y",g_y, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			// Added only after the move, so Count counts finished tubes only.
			tens_RightList.Add (go);
		}
		m_duringAnimation = false;
	}
	/// <summary>
	/// 画连接线，这里就是画点到球的连接线。
	/// </summary>
	/// <param name="array">Array.</param>
	/// <param name="go">Go.</param>
	/// <param name="length">Length.</param>
	/// <param name="isBig">If set to <c>true</c> is big.</param>
	private void drawBundleLines(List<GameObject> array, GameObject go , int length, bool isBig){
		for (int i=0; i<ListLines.Count; i++) {
			VectorLine.Destroy (ListLines);
		}
		
		ListLines.Clear ();
		
		for (int i=0; i< length; i++) {
			if (isBig) {
				linePoints [0] = new Vector2 (go.transform.position.x, go.transform.position.y + 0.3f);
				linePoints [1] = new Vector2 (array [i].transform.position.x, array [i].transform.position.y - 2.3f);
			} else {
				linePoints [0] = new Vector2 (go.transform.position.x, go.transform.position.y);
				linePoints [1] = new Vector2 (array [i].transform.position.x + array [i].transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2f, array [i].transform.position.y);
			}
			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor (new Vector4 (255f / 255, 197f / 255, 45f / 255, 255f / 255));
			line.Draw ();
			ListLines.Add (line);
		}
		
		
		
		// Switches the line canvas to world space once per drawing pass, so the lines draw among
		// the scene sprites.
		if (GameObject.Find ("VectorCanvas") && draw == false) {
			draw = true;
			GameObject go_x = GameObject.Find ("VectorCanvas");
			go_x.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			go_x.GetComponent<Canvas> ().sortingOrder = 2;
		}
	}
	/// <summary>
	/// Resets draw, so the next drawing pass sets up the canvas again.
	/// </summary>
	private void DestroyLines(){
		draw = false;
		VectorLine.Destroy (ListLines);
	}

	/// <summary>
	/// 数字2级以上点击后的结果。
	/// </summary>
	/// <returns>The animation.</returns>
	/// <param name="sender">Sender.</param>
	private IEnumerator StartAnimation(GameObject sender){
		m_duringAnimation = true;
		
		// Joins the two digit strings before parsing: "3" and "5" give 35, "0" and "7" give 7. The
		// 0-key lock keeps the value at 1 or more.
		int s_num = int.Parse (numberGo.transform.Find ("1/Num").GetComponent<TextMesh> ().text + numberGo.transform.Find ("2/Num").GetComponent<TextMesh> ().text);
		int right_num = numArr [m_currentTest];
		int allOfTubeNum = 3;
		if (m_currentLevel == 1) {
			allOfTubeNum = 6;
		} else if (m_currentLevel > 1) {
			allOfTubeNum = 10;
		}
		// Loose balls in the round: all of them for "One", and the units of the target for "Ten".
		int oneBallNum;
		if (typeArr [m_currentTest] == "One") {
			oneBallNum = right_num;
		}else {
			oneBallNum = right_num%10;
		}
		
		// Disables the loose balls still outside tubes; for "Ten" tens_RightList is empty, because
		// the tube button exists only above level 0.
		for (int i=tens_RightList.Count*10+1; i<=oneBallNum; i++) {
			allBallGo.transform.Find (i.ToString () + "/Enter").gameObject.SetActive (false);
			allBallGo.transform.Find (i.ToString ()).GetComponent<BoxCollider2D> ().enabled = false;
		}
		
		keyboardGo.SetActive (false);
		numberGo.transform.Find ("Chinese").gameObject.SetActive (false);
		numberGo.GetComponent<SpriteRenderer> ().enabled = false;
		tubeGo = new GameObject ("AllTube");
		tubeGo.transform.parent = parentGo.transform;
		
		// Number of answer tubes, rounded up: 35 gives 4, 40 gives 4, 7 gives 1. The spacing is
		// 0.75*h/(h+1), so 4 tubes are 0.6 apart.
		int h_num = ((s_num - 1) / 10)+1;
		float half = 0.75f * h_num / 2f;
		
		float distance = half * 2 / (h_num + 1);
		
		List<GameObject> t_List = new List<GameObject> ();
		List<Vector3> p_List = new List<Vector3> ();
		for (int i=1; i<=h_num; i++) {
			GameObject gg = GameObject.Instantiate (Section_Prefab.transform.Find ("Tube").gameObject);
			// If the answer has units, the last tube is shortened to units*0.1 of its height, its
			// top is moved to the new top and the balls above the units are hidden; for 35 it
			// holds 5 balls.
			if (i == h_num) {
				if (s_num % 10 == 0) {
				} else {
					gg.transform.Find ("Body").localScale = new Vector3 (1f, (s_num % 10) * 0.1f, 0f);
					gg.transform.Find ("Up").position = new Vector3 (gg.transform.Find ("Up").position.x, gg.transform.Find ("Body/Left").position.y + gg.transform.Find ("Body/Left").GetComponent<SpriteRenderer> ().bounds.size.y / 2f, 0);
					for (int j=(s_num % 10 + 1); j<=10; j++) {
						gg.transform.Find ("Ball/" + j.ToString()).gameObject.SetActive (false);
					}
				}
			}
			foreach (Transform child in gg.transform.Find("Ball")) {
				child.GetComponent<BoxCollider2D> ().enabled = false;
				child.Find ("Enter").gameObject.SetActive (true);
			}
			
			gg.name = i.ToString ();
			// Full tubes end at the Tens marker. For 35, tubes 1 to 3 sit 1.2, 0.6 and 0 left of
			// it and tube 4 moves to Ones; for 40, the four tubes sit 1.8, 1.2, 0.6 and 0 left.
			float x_x = numberGo.transform.Find ("Tens").position.x - distance * ((h_num - i) - 1);
			if (s_num % 10 == 0) {
				x_x = numberGo.transform.Find ("Tens").position.x - distance * ((h_num - i) - 0);
			}
			
			gg.transform.position = new Vector3 (x_x, 2.2f, 0f);
			if (i == h_num && (s_num % 10 != 0)) {
				gg.transform.position = new Vector3 (numberGo.transform.Find ("Ones").position.x, 2.2f, 0f);
			}
			gg.transform.parent = tubeGo.transform;
			// Tubes start hidden; p_List keeps their final spots for the reveal tweens.
			gg.SetActive (false);
			t_List.Add (gg);
			p_List.Add (gg.transform.position);
		}
		
		// Two-digit answers: the tens digit drops, and the full tubes spread out from the Tens
		// marker while lines link them to the digit.
		if (s_num >= 10) {//数字按键2位数及以上
			iTween.MoveTo (numberGo.transform.Find ("1").gameObject, iTween.Hash ("y",-0.7f,  "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.7f);
			
			
			// Only full tubes come from the tens digit; a partial last tube is revealed later from
			// the ones digit.
			int xc = t_List.Count - 1;
			float t_time = 0.8f;
			if (s_num % 10 == 0) {
				xc = t_List.Count;
			}
			numberGo.transform.Find ("Tens").gameObject.SetActive (false);
			for (int i=0; i< t_List.Count; i++) {
				t_List [i].transform.position = new Vector3 (numberGo.transform.Find ("Tens").position.x, t_List [i].transform.position.y, 0);
			}
			for (int i=0; i<xc; i++) {
				t_List [i].SetActive (true);
				iTween.MoveTo (t_List [i], iTween.Hash ("position", p_List [i], "easeType", "Linear", "time", t_time ));
			}
			
			// Runs for 0.8 / 0.01 = 80 ticks, matching the 0.8 s tween, so the lines track the
			// tubes until they stop.
			for(int i=0;i<t_time / 0.01f; i++){
				drawBundleLines(t_List, numberGo.transform.Find ("1/Num").gameObject,xc,true);
				yield return new WaitForSeconds (0.01f);
			}
			
			
			yield return new WaitForSeconds (0.5f);
			DestroyLines ();
			numberGo.transform.Find ("1").gameObject.SetActive (false);
			
			// With units, the ones digit rises and the partial tube appears with its balls
			// starting at Ones; each ball then flies to its slot with a line from digit "2".
			if(s_num % 10 != 0){
				iTween.MoveTo (numberGo.transform.Find ("2").gameObject, iTween.Hash ("y",1.2f,  "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.7f);
				
				GameObject gg = t_List[t_List.Count - 1].gameObject;
				gg.transform.position = p_List [p_List.Count - 1];
				t_List = new List<GameObject> ();
				p_List = new List<Vector3>();
				for (int i=1; i<= s_num % 10; i++) {
					t_List.Add (gg.transform.Find ("Ball/" + i.ToString ()).gameObject);
					p_List.Add (gg.transform.Find ("Ball/" + i.ToString ()).position);
					gg.transform.Find ("Ball/" + i.ToString ()).position = numberGo.transform.Find ("Ones").position;
				}
				gg.SetActive (true);
				for (int i=0; i<t_List.Count; i++) {
					iTween.MoveTo (t_List [i], iTween.Hash ("position", p_List [i], "easeType", "Linear", "time", 0.8f));
				}
				for (int i=0; i< t_time / 0.01f; i++) {
					drawBundleLines (t_List, numberGo.transform.Find ("2/Num").gameObject, t_List.Count, false);
					yield return new WaitForSeconds (0.01f);
				}
				
				
				
				
				yield return new WaitForSeconds (0.5f);
				DestroyLines ();
				numberGo.transform.Find ("1").gameObject.SetActive (false);
			}else{
				iTween.MoveTo (numberGo.transform.Find ("2").gameObject, iTween.Hash ("position",numberGo.transform.Find("Ones").position,  "easeType", "Linear", "time", 0.5f));
				iTween.ColorTo (numberGo.transform.Find ("2/Num").gameObject, iTween.Hash ("a",0, "easeType", "Linear", "time", 0.5f));
				iTween.ColorTo (numberGo.transform.Find ("Ones").gameObject, iTween.Hash ("a",0,"easeType", "Linear", "time", 0.5f));	
				yield return new WaitForSeconds (0.5f);
			}
			
		} else {
			float t_time = 0.8f;
			iTween.MoveTo (numberGo.transform.Find ("1").gameObject, iTween.Hash ("position",numberGo.transform.Find ("Tens").position,  "easeType", "Linear", "time", 0.5f));
			iTween.ColorTo (numberGo.transform.Find ("1/Num").gameObject, iTween.Hash ("a",0, "easeType", "Linear", "time", 0.5f));
			iTween.ColorTo (numberGo.transform.Find ("Tens").gameObject, iTween.Hash ("a",0,"easeType", "Linear", "time", 0.5f));
			
			yield return new WaitForSeconds (0.5f);
			
			iTween.MoveTo (numberGo.transform.Find ("2").gameObject, iTween.Hash ("x",1.2f,  "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.7f);
			
			GameObject gg = t_List[t_List.Count - 1].gameObject;
			gg.transform.position = p_List [p_List.Count - 1];
			t_List = new List<GameObject> ();
			p_List = new List<Vector3>();
			for (int i=1; i<= s_num % 10; i++) {
				t_List.Add (gg.transform.Find ("Ball/" + i.ToString ()).gameObject);
				p_List.Add (gg.transform.Find ("Ball/" + i.ToString ()).position);
				gg.transform.Find ("Ball/" + i.ToString ()).position = numberGo.transform.Find ("Ones").position;
			}
			gg.SetActive (true);
			for (int i=0; i<t_List.Count; i++) {
				iTween.MoveTo (t_List [i], iTween.Hash ("position", p_List [i], "easeType", "Linear", "time", 0.8f));
			}
			for (int i=0; i< t_time / 0.01f; i++) {
				drawBundleLines (t_List, numberGo.transform.Find ("2/Num").gameObject, t_List.Count, false);
				yield return new WaitForSeconds (0.01f);
			}
			
			yield return new WaitForSeconds (0.5f);
			DestroyLines ();
			numberGo.transform.Find ("1").gameObject.SetActive (false);
		}
		
		// Hides the typed number; the answer tubes stay in tubeGo for the comparison.
		numberGo.SetActive (false);
		
		// For "One", n_m is the smaller of the number of built tubes and the number of answer
		// tubes; those built tubes fly into answer tubes 1 to n_m and regain full size.
		if (typeArr [m_currentTest] == "One") {
			
			int n_m;
			if (tens_RightList.Count > ((s_num - 1) / 10) + 1) {
				n_m = ((s_num - 1) / 10) + 1;
			} else {
				n_m = tens_RightList.Count;
			}
			for (int i=0; i<n_m; i++) {
				iTween.ScaleTo (tens_RightList [i], iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
				iTween.MoveTo (tens_RightList [i], iTween.Hash ("position", tubeGo.transform.Find ((i + 1).ToString ()).position, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.6f);
			}

			// If the answer is short, one ball beyond it is moved as well, to show what is left
			// over: target 23 with answer 18 moves balls up to 19.
			int move_num;
			if (s_num >= right_num) {
				move_num = right_num;
			} else {
				move_num = s_num + 1;
			}
			int m_num = 0;
			// Each loose ball i goes to answer tube (i-1)/10+1, slot i%10 (10 for 0); the first
			// ten move at 0.5 s and speed 5, the rest at 0.2 s and speed 15.
			for (int i=tens_RightList.Count*10+1; i<=move_num; i++) {
				GameObject gg = allBallGo.transform.Find (i.ToString ()).gameObject;
				gg.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Sprite_Ball").GetComponent<SpriteRenderer> ().sprite;
				gg.GetComponent<SpriteRenderer> ().sortingOrder = gg.GetComponent<SpriteRenderer> ().sortingOrder + 5;
				int t = ((i - 1) / 10) + 1;
				int o = i % 10;
				if (o == 0) {
					o = 10;
				}
				m_num++;
				
				float time;
				float speed;
				if (m_num > 10) {
					time = 0.2f;
					speed = 15f;
				} else {
					time = 0.5f;
					speed = 5f;
				}
				// If the answer is a whole ten below the target, the extra ball's tube number
				// passes the last answer tube, so it rests on top of the previous tube; for answer
				// 20 and target 23, ball 21 lands above tube 2.
				if (s_num % 10 == 0 && s_num < right_num && i == move_num) {
					iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.x, "y", tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.y + 0.3f, "easeType", "Linear", "time", time));
					yield return new WaitForSeconds (time);
					gg.transform.position = new Vector3 (tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.x, tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.y + 0.455f, 0f);
					gg.GetComponent<SpriteRenderer> ().sortingOrder = gg.GetComponent<SpriteRenderer> ().sortingOrder - 5;
					iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find ((t - 1).ToString () + "/Ball/" + 10.ToString()).position.x, "y", tubeGo.transform.Find ((t - 1).ToString () + "/Ball/" + 10.ToString()).position.y+0.455f, "easeType", "Linear", "speed", speed));
				} else {
					// The ball is raised 5 in sorting order while it travels above the tubes, then
					// dropped back once it is over tube t, before it falls into its slot.
					iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find (t.ToString () + "/Up").position.x, "y", tubeGo.transform.Find (t.ToString () + "/Up").position.y + 0.3f, "easeType", "Linear", "time", time));
					yield return new WaitForSeconds (time);
					gg.transform.position = new Vector3 (tubeGo.transform.Find (t.ToString () + "/Up").position.x, tubeGo.transform.Find (t.ToString () + "/Up").position.y + 0.3f, 0f);
					gg.GetComponent<SpriteRenderer> ().sortingOrder = gg.GetComponent<SpriteRenderer> ().sortingOrder - 5;
					iTween.MoveTo (gg, iTween.Hash ("position", tubeGo.transform.Find (t.ToString () + "/Ball/" + o.ToString ()).position, "easeType", "Linear", "speed", speed));
				}
			}
			yield return new WaitForSeconds (1f);
			// Too many: the unfilled answer slots move_num+1 to s_num blink their False marks. For
			// target 23 and answer 27, those are slots 4 to 7 of tube 3.
			if (s_num > right_num) {
				isMove = false;
				m_currentTestIsCorrect = false;
				for (int i=0; i<4; i++) {
					bool appearFalse;
					if (i % 2 == 0) {
						appearFalse = true;
					} else {
						appearFalse = false;
					}
					for (int j=move_num+1; j<=s_num; j++) {
						int t = ((j - 1) / 10) + 1;
						int o = j % 10;
						if (o == 0) {
							o = 10;
						}
						tubeGo.transform.Find (t.ToString () + "/Ball/" + o.ToString () + "/False").gameObject.SetActive (appearFalse);
					}
					yield return new WaitForSeconds (0.2f);
				}
			} else if (s_num < right_num) {
				// Too few, and no more tubes built than the answer's tens: the extra ball blinks
				// red, tips over and drops to y -3. The player and beacon are then placed by the
				// leftmost ball from s_num+1 to the target.
				if (s_num / 10 >= tens_RightList.Count) {
					isMove = true;
					m_currentTestIsCorrect = false;
					GameObject change_ball = allBallGo.transform.Find (move_num.ToString ()).gameObject;
					for (int i=0; i< 4; i++) {
						if (i % 2 == 0) {
							change_ball.GetComponent<SpriteRenderer> ().color = Color.red;
						} else {
							change_ball.GetComponent<SpriteRenderer> ().color = Color.white;
						}
						yield return new WaitForSeconds (0.2f);
					}
					iTween.RotateTo (change_ball, iTween.Hash ("z", 90, "easeType", "Linear", "time", 0.5f));
					iTween.MoveTo (change_ball, iTween.Hash ("x", change_ball.transform.position.x - 0.37f, "y", change_ball.transform.position.y - 0.1f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					iTween.MoveTo (change_ball, iTween.Hash ("x", change_ball.transform.position.x - 0.5f, "y", -3f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					change_ball.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Ball").GetComponent<SpriteRenderer> ().sprite;
					change_ball.transform.eulerAngles = Vector3.zero;
					Vector3 mostLeft_p = change_ball.transform.position;
					for (int i=s_num+1; i<= right_num; i++) {
						if (mostLeft_p.x > allBallGo.transform.Find (i.ToString ()).position.x) {
							mostLeft_p = allBallGo.transform.Find (i.ToString ()).position;
						}
					}
					p_player.transform.position = new Vector3 (-9f, mostLeft_p.y - ((Section_Prefab.transform.Find ("Sprite_Ball").GetComponent<SpriteRenderer> ().bounds.size.y) / 2f) + p_player.GetComponent<SpriteRenderer> ().bounds.size.y / 2f, 0f);
					p_beaconMiddle.transform.position = new Vector3 (mostLeft_p.x, 0, 0);
				} else {
					if (s_num % 10 != 0) {
						for (int i=0; i< 4; i++) {
							Vector4 g_color;
							if (i % 2 == 0) {
								g_color = Color.red;
							} else {
								g_color = Vector4.one;
							}
							for (int j=s_num+1; j<= (s_num / 10 + 1) * 10; j++) {
								tens_RightList [n_m - 1].transform.Find (j.ToString ()).GetComponent<SpriteRenderer> ().color = g_color;
							}
							yield return new WaitForSeconds (0.2f);
						}
					}
					
					// Unused built tubes have their sorting orders reset and are scattered along
					// the bottom left at full size.
					for (int i=n_m; i<tens_RightList.Count; i++) {
						tens_RightList [i].transform.Find ("Body/Left").GetComponent<SpriteRenderer> ().sortingOrder = 10;
						tens_RightList [i].transform.Find ("Body/Right").GetComponent<SpriteRenderer> ().sortingOrder = 10;
						tens_RightList [i].transform.Find ("Down").GetComponent<SpriteRenderer> ().sortingOrder = 9;
						for (int j = i * 10 + 1; j <= (i + 1) * 10; j++) {
							tens_RightList [i].transform.Find (j.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = 9;
							if (j == (i * 10 + 1)) {
								tens_RightList [i].transform.Find (j.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = 10;
							} 
						}
						iTween.MoveTo (tens_RightList [i], iTween.Hash ("x", -4 + (i - n_m) + 1f * Random.Range (0.6f, 1f), "y", Random.Range (-3.6f, -2.5f), "easeType", "Linear", "time", 0.5f));
						iTween.ScaleTo (tens_RightList [i], iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
					}
					
					yield return new WaitForSeconds (0.5f);
					// isLarge records whether the leftmost leftover is a tube or a ball, since the
					// player's height is set differently for each.
					bool isLarge = true;
					Vector3 mostLeft_p = Vector3.zero;
					if (tens_RightList.Count > n_m) {
						mostLeft_p = tens_RightList [n_m].transform.position;
					} else if (tens_RightList.Count * 10 < right_num) {
						mostLeft_p = allBallGo.transform.Find ((tens_RightList.Count * 10 + 1).ToString ()).position;
						isLarge = false;
					}
					for (int i=tens_RightList.Count*10+1; i<= right_num; i++) {
						if (mostLeft_p.x > allBallGo.transform.Find (i.ToString ()).position.x) {
							mostLeft_p = allBallGo.transform.Find (i.ToString ()).position;
							isLarge = false;
						}
					}
					for (int i=n_m; i<tens_RightList.Count; i++) {
						if (mostLeft_p.x > tens_RightList [i].transform.position.x) {
							mostLeft_p = tens_RightList [i].transform.position;
							isLarge = true;
						}
					}
					if (isLarge) {
						p_player.transform.position = new Vector3 (-9f, mostLeft_p.y - 0.7f, 0f);
					} else {
						p_player.transform.position = new Vector3 (-9f, mostLeft_p.y - ((Section_Prefab.transform.Find ("Sprite_Ball").GetComponent<SpriteRenderer> ().bounds.size.y) / 2f) + p_player.GetComponent<SpriteRenderer> ().bounds.size.y / 2f, 0f);
					}
					p_beaconMiddle.transform.position = new Vector3 (mostLeft_p.x, 0, 0);
				}
			} else {//正确数量的十，不会让小人移动，所以不用担心传送门定位
				m_currentTestIsCorrect = true;
			}
		} else if (typeArr [m_currentTest] == "Ten") {
			int move_num;
			if (s_num >= right_num) {
				//结果大于正确数n，输的情况
				if (right_num % 10 == 0) {
					move_num = ((right_num - 1) / 10) + 1;
				} else {
					move_num = (right_num - 1) / 10;
				}
			} else {
				if(right_num / 10 > s_num / 10){
					move_num = ((s_num - 1) / 10) + 1;
				}else if(right_num / 10 == s_num / 10 && s_num%10 == 0){
					move_num = ((s_num - 1) / 10) + 1;
				}else{
					move_num = (s_num - 1) / 10;
				}
			}
			// Target tubes "10", "20", … fly into answer tubes 1 to move_num, 0.3 s apart.
			for (int i=1; i<=move_num; i++) {
				GameObject gg = allBallGo.transform.Find ((i * 10).ToString ()).gameObject;
				iTween.MoveTo (gg, iTween.Hash ("position", tubeGo.transform.Find (i.ToString ()).position, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.3f);
			}
			
			yield return new WaitForSeconds (0.7f);
			
			// Same tens or more: loose balls 1 to move_num go into the target's last tube,
			// (target-1)/10+1. move_num is the target's units, or the answer's units plus one
			// extra ball when the answer is short.
			if (right_num / 10 <= s_num / 10) {
				if (right_num <= s_num) {
					move_num = right_num % 10;
				} else {
					move_num = s_num % 10 + 1;
				}
				for (int i=1; i<=move_num; i++) {
					GameObject gg = allBallGo.transform.Find (i.ToString ()).gameObject;
					gg.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Sprite_Ball").GetComponent<SpriteRenderer> ().sprite;
					gg.GetComponent<SpriteRenderer> ().sortingOrder = gg.GetComponent<SpriteRenderer> ().sortingOrder + 5;
					int t = ((right_num - 1) / 10) + 1;
					int o = i % 10;
					if (o == 0) {
						o = 10;
					}
					// If the answer is a whole ten below the target, the extra ball rests on the
					// previous tube; for target 32 and answer 30, ball 1 lands above tube 3.
					if (s_num % 10 == 0 && s_num < right_num && i == move_num) {
						iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.x, "y", tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
						yield return new WaitForSeconds (0.5f);
						gg.transform.position = new Vector3 (tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.x, tubeGo.transform.Find ((t - 1).ToString () + "/Up").position.y + 0.455f, 0f);
						gg.GetComponent<SpriteRenderer> ().sortingOrder = gg.GetComponent<SpriteRenderer> ().sortingOrder - 5;
						iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find ((t - 1).ToString () + "/Ball/" + 10.ToString()).position.x, "y", tubeGo.transform.Find ((t - 1).ToString () + "/Ball/" + 10.ToString()).position.y+0.455f, "easeType", "Linear", "speed", 5f));
					} else {
						iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find (t.ToString () + "/Up").position.x, "y", tubeGo.transform.Find (t.ToString () + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
						yield return new WaitForSeconds (0.5f);
						gg.transform.position = new Vector3 (tubeGo.transform.Find (t.ToString () + "/Up").position.x, tubeGo.transform.Find (t.ToString () + "/Up").position.y + 0.3f, 0f);
						gg.GetComponent<SpriteRenderer> ().sortingOrder = gg.GetComponent<SpriteRenderer> ().sortingOrder - 5;
						iTween.MoveTo (gg, iTween.Hash ("position", tubeGo.transform.Find (t.ToString () + "/Ball/" + o.ToString ()).position, "easeType", "Linear", "speed", 5f));
					}
				}
				yield return new WaitForSeconds (1f);
				// Too many: False marks blink on answer slots target+1 to answer, for example
				// slots 4 to 6 of tube 3 for target 23 and answer 26.
				if (s_num > right_num) {
					isMove = false;
					m_currentTestIsCorrect = false;
					for (int i=0; i<4; i++) {
						bool appearFalse;
						if (i % 2 == 0) {
							appearFalse = true;
						} else {
							appearFalse = false;
						}
						for (int j=right_num+1; j<=s_num; j++) {
							int t = ((j - 1) / 10) + 1;
							int o = j % 10;
							if (o == 0) {
								o = 10;
							}
							tubeGo.transform.Find (t.ToString () + "/Ball/" + o.ToString () + "/False").gameObject.SetActive (appearFalse);
						}
						yield return new WaitForSeconds (0.2f);
					}
				} else if (s_num < right_num) {
					isMove = true;
					m_currentTestIsCorrect = false;
					GameObject change_ball = allBallGo.transform.Find (move_num.ToString ()).gameObject;
					for (int i=0; i< 4; i++) {
						if (i % 2 == 0) {
							change_ball.GetComponent<SpriteRenderer> ().color = Color.red;
						} else {
							change_ball.GetComponent<SpriteRenderer> ().color = Color.white;
						}
						yield return new WaitForSeconds (0.2f);
					}
					iTween.RotateTo (change_ball, iTween.Hash ("z", 90, "easeType", "Linear", "time", 0.5f));
					iTween.MoveTo (change_ball, iTween.Hash ("x", change_ball.transform.position.x - 0.37f, "y", change_ball.transform.position.y - 0.1f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					iTween.MoveTo (change_ball, iTween.Hash ("x", change_ball.transform.position.x - 0.5f, "y", -3f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					change_ball.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Ball").GetComponent<SpriteRenderer> ().sprite;
					change_ball.transform.eulerAngles = Vector3.zero;
					Vector3 mostLeft_p = change_ball.transform.position;
					for (int i=s_num%10+1; i<=right_num%10; i++) {
						if (mostLeft_p.x > allBallGo.transform.Find (i.ToString ()).position.x) {
							mostLeft_p = allBallGo.transform.Find (i.ToString ()).position;
						}
					}
					p_player.transform.position = new Vector3 (-9f, mostLeft_p.y + p_player.GetComponent<SpriteRenderer> ().bounds.size.y / 2f, 0f);
					p_beaconMiddle.transform.position = new Vector3 (mostLeft_p.x, 0f, 0f);
				} else {
					m_currentTestIsCorrect = true;
				}
				
			} else {
				m_currentTestIsCorrect = false;
				if (s_num % 10 != 0) {
					for (int i=0; i< 4; i++) {
						for (int j=s_num%10+1; j<=10; j++) {
							if (i % 2 == 0) {
								allBallGo.transform.Find ((move_num * 10).ToString () + "/Ball/" + j.ToString ()).GetComponent<SpriteRenderer> ().color = Color.red;
							} else {
								allBallGo.transform.Find ((move_num * 10).ToString () + "/Ball/" + j.ToString ()).GetComponent<SpriteRenderer> ().color = Color.white;
							}
						}
						yield return new WaitForSeconds (0.2f);
					}
				}
				
				// For a whole-ten target with an answer in the ten before it, such as target 30
				// and answer 27, every target tube is already inside the answer tubes and there
				// are no loose balls, so nothing is left to walk to.
				if (right_num % 10 == 0 && right_num/10-1 == s_num/10 && s_num%10 != 0) {
					isMove = false;
				} else {
					isMove = true;
					// Searches leftward from x 8 over the loose balls and the target tubes past
					// the answer's tubes, noting whether a tube wins.
					Vector3 mostLeft_p = new Vector3 (8f, 0, 0);
					bool isLarge = false;
					for (int i=1; i<=right_num%10; i++) {
						if (mostLeft_p.x > allBallGo.transform.Find (i.ToString ()).position.x) {
							mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
						}
					}
					for (int i=((s_num-1)/10)+2; i<=right_num / 10; i++) {
						if (mostLeft_p.x > allBallGo.transform.Find ((i*10).ToString()).position.x) {
							mostLeft_p = allBallGo.transform.Find ((i*10).ToString()).position;
							isLarge = true;
						}
					}
					if (isLarge) {
						p_player.transform.position = new Vector3 (-9f, mostLeft_p.y - 0.5f, 0);
					} else {
						p_player.transform.position = new Vector3 (-9f, mostLeft_p.y - ((Section_Prefab.transform.Find ("Sprite_Ball").GetComponent<SpriteRenderer> ().bounds.size.y) / 2f) + p_player.GetComponent<SpriteRenderer> ().bounds.size.y / 2f, 0f);
					}
					p_beaconMiddle.transform.position = new Vector3 (mostLeft_p.x, 0, 0);
				}
			}
		}
		
		// Any mismatch counts as wrong, whatever the branches above set.
		yield return new WaitForSeconds (0.5f);
		if (s_num != right_num) {
			m_currentTestIsCorrect = false;
		}
		Finish ();
	}
	
	
	/// <summary>
	/// On success, the test index advances and the score is the share of tests done, for example
	/// 3/7 ≈ 0.43; on failure, the index stays, so the same target comes back.
	/// </summary>
	private void Finish(){
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float score = (float)m_currentTest/(float)this.m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(score);
		}else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
			// When no leftover target was marked for the player, it is moved to a beacon position.
			if(!isMove){
				p_player.transform.position = p_beaconMiddle.transform.position;
				p_player.transform.position = p_beaconLeft.transform.position;
			}
		}
	}
	
	/// <summary>
	/// Waits one second, then calls the base class's OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}
	
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Destroys the whole round tree and rebuilds it for the current m_currentTest.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(parentGo);
		BuildSectionUI();
	}
	
	/// <summary>
	/// Ignored during animations; clears the tablet selection and confirm button, then rebuilds the
	/// same round from scratch.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (m_duringAnimation) {
			return;
		}
		if (m_confirmedResult) {
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		
		m_currentTestIsCorrect = false;
		
		NewTest();
	}
	
	private void InitBarrier()
	{
	}
	
}
