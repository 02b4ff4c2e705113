/*
 * Runs a rounding exercise: the player rounds a generated two- or three-digit number to the tens
 * or hundreds place. Start loads prefabs and generates every test's number and rounding place up
 * front. BuildSectionUI then builds the test at m_currentTest. MouseActions routes input to
 * MouseEnter, MouseExit and MouseDown, or on tablets through a confirm-button scheme. Depending on
 * level, the player picks the digit to round at, a tick on a seven-tick number line, or types the
 * rounded value on a keypad; ClickAnimation or MoveNum then chain into StartAnimation, which drops
 * a red square toward a bowl and ends in Finish. m_duringAnimation blocks input while these
 * coroutines run, and NewTest destroys the per-test objects and rebuilds them.
 */
using UnityEngine;
using System.Collections;

public class RoundingThreeDigitNumbersNumberFunnlsTensPlaceManager : SectionManager
{
	/// <summary>
	/// Per-test objects, created in BuildSectionUI and destroyed in NewTest; groundGo holds the
	/// tick row "NumberOfLine/0".."6" and the "Dashed" marker, numGo holds the number text with
	/// digit children "0".."3" and a "SelectSprite".
	/// </summary>
	private GameObject groundGo;
	private GameObject upTextGo;
	private GameObject numGo;
	private GameObject redSquareGo;

	private GameObject numButtonGo;
	private GameObject clickButtonGo;

	private GameObject keyboardGo;
	private GameObject k_numGo;
	/// <summary>
	/// Index of the keypad slot being filled, 0 being the leftmost; reset to 0 by every
	/// BuildSectionUI.
	/// </summary>
	private int clickNum;
	/// <summary>
	/// Place names ordered from ones (0) to thousands (3); the code casts a computed index to this
	/// enum and puts its ToString, the member name itself, on the keypad label, so the values must
	/// keep this order.
	/// </summary>
	enum k_Chinese{个位=0,十位=1,百位=2,千位=3,}

	/// <summary>
	/// Tick index from 1 to 5 that shows the rounded-down value; tick positionNum+1 shows the
	/// rounded-up value. Rolled again on every build.
	/// </summary>
	private int positionNum;

	private float[] numArr;
	/// <summary>
	/// 10^(value+3) gives the rounding step: -2 means tens (step 10), -1 means hundreds (step 100).
	/// Negated, it is also the name of the digit child to pick, "2" or "1".
	/// </summary>
	private int[] decimalArr; //-1 or -2

	/// <summary>
	/// Six tests by default; InitGameVariables raises this to seven for level 0 before sizing the
	/// arrays from it.
	/// </summary>
	private int m_maxTest = 6;
	private int m_currentTest;
	private bool m_currentTestIsCorrect = false;
	/// <summary>
	/// While true, MouseActions ignores every event.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;

	public RoundingThreeDigitNumbersNumberFunnlsTensPlaceManager() {}
 
	private bool m_isDown;
	/// <summary>
	/// Element last entered; at level 4 and above, tablet up and exit events act only when they
	/// come from this same element.
	/// </summary>
	private GameObject m_obj;
 
	//Loaded Asset
	private GameObject GroundPrefab;
	private GameObject UpTextPrefab;
	private GameObject NumPrefab;
	private GameObject RedSquarePrefab;
	private GameObject YellowBowlPrefab;
	private GameObject NumButtonPrefab;
	private GameObject KeyboardPrefab;

	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// Tablet only: the element chosen by the last enter or down, acted on when the confirm button
	/// is pressed.
	/// </summary>
	private GameObject m_confirmedResult;

	/// <summary>
	/// Variables must be generated before BuildSectionUI, which reads numArr and decimalArr at
	/// m_currentTest.
	/// </summary>
	private void Start(){
		BuildCommonUI ();
		LoadAssetBundle ();
		InitAllfont ();
		InitGameVariables ();

		m_currentTest = 0;
		BuildSectionUI ();
	}

	private void Update(){
	}

  
	protected override void LoadAssetBundle(){
		GroundPrefab = p_assetBundle.LoadAsset<GameObject>("section5_Ground");
		UpTextPrefab = p_assetBundle.LoadAsset<GameObject>("section5_UpText");
		NumPrefab = p_assetBundle.LoadAsset<GameObject>("section5_Num");
		RedSquarePrefab = p_assetBundle.LoadAsset<GameObject>("section5_RedSquare");
		YellowBowlPrefab = p_assetBundle.LoadAsset<GameObject>("section5_YellowBowl");
		NumButtonPrefab = p_assetBundle.LoadAsset<GameObject>("section5_NumButton");
		KeyboardPrefab = p_assetBundle.LoadAsset<GameObject>("section5_Keyboard");
	}

	/// <summary>
	/// Random.Range with int bounds excludes the upper one, so Random.Range(100,1000) yields
	/// 100..999 and Random.Range(-2,0) yields -2 or -1. Levels 0, 1 and 4 round three-digit numbers
	/// to tens, level 2 allows two-digit numbers, and level 3 mixes tens and hundreds.
	/// </summary>
	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		if(m_currentLevel==0){
			m_maxTest=7;
		}
		numArr = new float[m_maxTest];
		decimalArr = new int[m_maxTest];

		for(int i=0;i<m_maxTest;i++){
			if(m_currentLevel==0){
				decimalArr[i]=-2;
				int num=Random.Range(100,1000);
				numArr[i]=num;
			}
			else if(m_currentLevel==1){
				decimalArr[i]=-2;
				int num=Random.Range(100,1000);
				numArr[i]=num;
			}else if(m_currentLevel==2){
				decimalArr[i]=-2;
				int num=Random.Range(10,1000);
				numArr[i]=num;
			}else if(m_currentLevel==3){
				decimalArr[i]=Random.Range(-2,0);
				int num=Random.Range(100,1000);
				numArr[i]=num;
			}
			else if(m_currentLevel==4){
				decimalArr[i]=-2;
				int num=Random.Range(100,990);//超過990會是1,000
				numArr[i]=num;
			}
			else{
				decimalArr[i]=Random.Range(-2,0);
				if(decimalArr[i]==-2){
					int num=Random.Range(10,990);
					numArr[i]=num;
				}
				else if(decimalArr[i]==-1){
					int num=Random.Range(100,950);
					numArr[i]=num;
				}
			}
		}
	}


	private void InitAllfont(){

	}


	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale){
	}
	protected override void BuildSectionUI() {
		p_player.transform.localPosition = new Vector3(-9,-3,0);
		p_player.transform.GetComponent<SpriteRenderer> ().sortingOrder = 15;

		GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite> ("BG");

		m_duringAnimation = false;

		clickNum=0;

		groundGo=Instantiate(GroundPrefab);
		numGo=Instantiate(NumPrefab);
		upTextGo=Instantiate(UpTextPrefab);

		// The up-text shows the rounding step, 10 or 100.
		upTextGo.transform.Find("Num").GetComponent<TextMesh>().text=Mathf.Pow(10,decimalArr[m_currentTest]+3).ToString();
		// Digit children 0..3 receive thousands, hundreds, tens and ones: 347 gives 0, 3, 4, 7,
		// since (347 % 1000) / 100 = 3, (347 % 100) / 10 = 4 and so on.
		for(int i=0;i<4;i++){
			int Num=(int)numArr[m_currentTest];
			numGo.transform.Find(i.ToString()).GetComponent<TextMesh>().text=((Num%(int)Mathf.Pow(10, 4-i))/(int)Mathf.Pow(10, 3-i)).ToString();
		}
		numGo.transform.GetComponent<TextMesh>().text=numArr[m_currentTest].ToString();
		if(numArr[m_currentTest]>=1000){ //如果該數字大於或等於1000，千位數會分開顯示（避免100擋住1）
			numGo.transform.GetComponent<TextMesh>().text=null;
			for(int i=0;i<4;i++){
				numGo.transform.GetComponent<TextMesh>().text+=numGo.transform.Find(i.ToString()).GetComponent<TextMesh>().text;
				if(i==0){
					numGo.transform.GetComponent<TextMesh>().text+=",";
				}
			}
		}
		// Levels 0 and above 3 prepare the visible number line with the dashed pointer.
		if(m_currentLevel==0||m_currentLevel>3){
			groundGo.transform.Find("Dashed").gameObject.SetActive(true);
			positionNum=Random.Range(1,6);
			float arr=0;
			for(int i=0;i<7;i++){
				// Tick 0 value: the number truncated to the step, minus positionNum steps.
				// Example: 347, step 10, positionNum 2 gives 340 - 20 = 320, so ticks read
				// 320..380 with 340 and 350 at ticks 2 and 3. Small numbers can start negative,
				// e.g. 12 with positionNum 5 starts at -40.
				arr=(int)numArr[m_currentTest]/(int)Mathf.Pow(10,decimalArr[m_currentTest]+3)*Mathf.Pow(10,decimalArr[m_currentTest]+3)-positionNum*Mathf.Pow(10,decimalArr[m_currentTest]+3);
				float Num=arr+i*Mathf.Pow(10,decimalArr[m_currentTest]+3);
				groundGo.transform.Find("NumberOfLine/"+i.ToString()+"/Num").GetComponent<TextMesh>().text=Num.ToString();
				// Labels of four or more digits are rebuilt digit by digit with a comma after the
				// thousands digit, prefixed by 1 from 10000 up.
				if(Mathf.Abs(Num)>=1000){
					groundGo.transform.Find("NumberOfLine/"+i.ToString()+"/Num").GetComponent<TextMesh>().text=string.Empty; //格式化
					if(Num>=10000){
						groundGo.transform.Find("NumberOfLine/"+i.ToString()+"/Num").GetComponent<TextMesh>().text="1";
					}
					for(int n=0;n<4;n++){
						groundGo.transform.Find("NumberOfLine/"+i.ToString()+"/Num").GetComponent<TextMesh>().text+=(((int)Num%(int)Mathf.Pow(10, 4-n))/(int)Mathf.Pow(10, 3-n)).ToString();
						if(n==0){
							groundGo.transform.Find("NumberOfLine/"+i.ToString()+"/Num").GetComponent<TextMesh>().text+=",";
						}
					}
				}
			}
		}
		// Levels 1 to 3 start with the line hidden so the digit is picked first; digit children
		// stay active as pick targets but draw nothing until MouseEnter turns one on.
		if(m_currentLevel==1||m_currentLevel==2||m_currentLevel==3){
			groundGo.SetActive(false);
			for(int i=0;i<4;i++){
				numGo.transform.Find(i.ToString()).gameObject.SetActive(true);
				numGo.transform.Find(i.ToString()).GetComponent<MeshRenderer>().enabled=false;
			}
			numGo.transform.Find("0").GetComponent<MeshRenderer>().enabled=true;

			positionNum=Random.Range(1,6);
			float arr=0;
			// Same tick labels as above, so the hidden line is ready when ClickAnimation reveals
			// it.
			for(int i=0;i<7;i++){
				arr=(int)numArr[m_currentTest]/(int)Mathf.Pow(10,decimalArr[m_currentTest]+3)*Mathf.Pow(10,decimalArr[m_currentTest]+3)-positionNum*Mathf.Pow(10,decimalArr[m_currentTest]+3);
				float Num=arr+i*Mathf.Pow(10,decimalArr[m_currentTest]+3);
				groundGo.transform.Find("NumberOfLine/"+i.ToString()+"/Num").GetComponent<TextMesh>().text=Num.ToString();
				if(Mathf.Abs(Num)>=1000){
					groundGo.transform.Find("NumberOfLine/"+i.ToString()+"/Num").GetComponent<TextMesh>().text=string.Empty; //格式化
					if(Num>=10000){
						groundGo.transform.Find("NumberOfLine/"+i.ToString()+"/Num").GetComponent<TextMesh>().text="1";
					}
					for(int n=0;n<4;n++){
						groundGo.transform.Find("NumberOfLine/"+i.ToString()+"/Num").GetComponent<TextMesh>().text+=(((int)Num%(int)Mathf.Pow(10, 4-n))/(int)Mathf.Pow(10, 3-n)).ToString();
						if(n==0){
							groundGo.transform.Find("NumberOfLine/"+i.ToString()+"/Num").GetComponent<TextMesh>().text+=",";
						}
					}
				}
			}
			// For missing leading places the text is padded on the left and that digit child is
			// deactivated so it can't be picked; 47 loses both the thousands and hundreds
			// children.
			if(numArr[m_currentTest]<1000){
				numGo.transform.GetComponent<TextMesh>().text="   "+numGo.transform.GetComponent<TextMesh>().text;
				numGo.transform.Find("0").gameObject.SetActive(false);
			}
			if(numArr[m_currentTest]<100){
				numGo.transform.GetComponent<TextMesh>().text="  "+numGo.transform.GetComponent<TextMesh>().text;
				numGo.transform.Find("1").gameObject.SetActive(false);
			}
		}

		// Levels above 3: the rounded value is typed on a keypad into the slots of k_numGo, and
		// keyboardGo follows the slot being filled.
		if(m_currentLevel>3){
			groundGo.SetActive(false);
			keyboardGo=Instantiate(KeyboardPrefab.transform.Find("TensKeyboard").gameObject);

			if(numArr[m_currentTest]<100){
				k_numGo=Instantiate(KeyboardPrefab.transform.Find("Tens").gameObject);
				// Label names the place of the first slot: tens for numbers below 100, hundreds
				// otherwise.
				keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text=k_Chinese.十位.ToString();
			}
			else{
				k_numGo=Instantiate(KeyboardPrefab.transform.Find("Hundreds").gameObject);
				keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text=k_Chinese.百位.ToString();
			}


			k_numGo.transform.position=new Vector3(0,-3,0);
			keyboardGo.transform.position=new Vector3(k_numGo.transform.Find(clickNum.ToString()).position.x,-1.4f,0);
			// Positions the digit child that MoveNum later uses, via child -decimalArr, as the
			// target for the step text.
			if(decimalArr[m_currentTest]==-1){
				numGo.transform.Find("1").localPosition=new Vector3(-0.392f,0,0);
			}
			if(decimalArr[m_currentTest]==-2&&numArr[m_currentTest]<100){
				numGo.transform.Find("2").localPosition=new Vector3(-0.196f,0,0);
			}
			else{
				numGo.transform.Find("2").localPosition=new Vector3(0,0,0);
			}
			
			// The 0 key starts disabled and dimmed so the first typed digit can't be zero; any key
			// press in MouseDown re-enables it and Back disables it again on returning to slot 0.
			keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled=false;
			keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color=new Vector4(0.5f,0.5f,0.5f,0.5f);
			keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.5f);
		}
	}

	/// <summary>
	/// Below level 4 a touch only highlights (enter) or selects (down) an element and shows the
	/// confirm button; pressing that button runs MouseDown on the remembered element. From level 4,
	/// down highlights a key and up acts only if it lands on the same key that took the down.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString){
		if(m_currentLevel<4){
			if(sender != p_iOSConfirmButton){

				if(eventString == "enter") {
					// Removes the highlight from the previously chosen element before moving it.
					if(m_confirmedResult){
						MouseExit(m_confirmedResult);
					}
					MouseEnter(sender);
					m_confirmedResult = sender;
					ChangeiOSConfirmButton(true);
				}

				if(eventString == "down") {
					m_confirmedResult = sender;
				}
			}

			if(sender==p_iOSConfirmButton){
				if(eventString == "down") {
					MouseDown(m_confirmedResult);
					ChangeiOSConfirmButton(false);
				}
			}
		}
		else{
			if(eventString == "down") {
				MouseEnter(sender);
			}

			if(eventString == "up") {
				if(m_obj==sender){
					MouseExit(sender);
					// Exit first clears the highlight and m_obj, then the press is acted on.
					MouseDown(sender);
				}
			}
			if(eventString == "exit") {
				if(m_obj==sender){
					MouseExit(sender);
				}
			}
		}
	}

	/// <summary>
	/// base handles the event first and may set p_blocked; the redo button rebuilds the test, and
	/// status-bar elements stop here. On desktop every event other than enter or down counts as an
	/// exit.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		if(m_duringAnimation){ //動畫進行中
			return;
		}

		base.MouseActions (sender, eventString);
		if(p_blocked)
			return;

		if(sender==p_redo && eventString == "down") {
			RedoCurrentTest();
		}
		if(sender.transform.parent==p_statusBar.transform) { //檢查是否點擊進度條
			return;
		}

		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {

			if (eventString == "enter") {
				MouseEnter(sender);
			}
			else if (eventString == "down") {
				MouseDown(sender);
			}
			else {
				MouseExit(sender);
			}
		}
	}

	/// <summary>
	/// The sender's parent decides the stage: a digit under numGo, a tick under groundGo's
	/// NumberOfLine, or a keypad key.
	/// </summary>
	private void MouseDown(GameObject sender){ //手指放開時

		if(sender.transform.parent==numGo.transform){ //if Num
			// Right digit is the one named -decimalArr; a right pick reveals the number line for
			// the tick stage.
			if(sender.name!=(decimalArr[m_currentTest]*-1).ToString()){
				m_currentTestIsCorrect=false;
			}
			else{
				m_currentTestIsCorrect=true;
				groundGo.SetActive(true);
			}
			StartCoroutine(ClickAnimation());
		}
		else if(sender.transform.parent.parent==groundGo.transform){ //if Line
			// Despite its name this is the digit just right of the rounding place, which decides
			// the direction: 347 at step 10 gives 347 % 10 / 1 = 7, so tick positionNum+1 (350) is
			// right; at step 100 it gives 47 / 10 = 4, so tick positionNum (300) is right.
			float thousand=(int)numArr[m_currentTest]%(int)Mathf.Pow(10, decimalArr[m_currentTest]+3)/(int)Mathf.Pow(10, decimalArr[m_currentTest]+2);
			if(thousand<5&&sender.name==positionNum.ToString()){
				m_currentTestIsCorrect=true;
			}
			else if(thousand>=5&&sender.name==(positionNum+1).ToString()){
				m_currentTestIsCorrect=true;
			}
			else{
				m_currentTestIsCorrect=false;
			}
			groundGo.transform.Find("Dashed").gameObject.SetActive(false);

			// Level 8 alone goes straight to StartAnimation; every other level runs MoveNum first,
			// which places the number and creates the red square.
			if(m_currentLevel==0){
				StartCoroutine(MoveNum (sender));
			}
			else if(m_currentLevel==8){
				StartCoroutine(StartAnimation(sender));
			}
			else{
				StartCoroutine(MoveNum (sender));
			}
		}
		else if(numButtonGo){
			if(sender.transform.parent==numButtonGo.transform){
				sender.transform.GetComponent<SpriteRenderer>().color=new Vector4(1,1,1,1);
				clickButtonGo=sender;
				for(int i=0;i<4;i++){
					GameObject Go=numButtonGo.transform.Find(i.ToString()).gameObject;
					if(Go==sender){
						Go.transform.GetComponent<SpriteRenderer>().enabled=false;
					}
					else{
						Go.SetActive(false);
					}
				}
				StartCoroutine(MoveNum (sender));
			}
		}
		else if(keyboardGo){
			// A digit key writes its name into the current slot, then either advances to the next
			// slot or, after the last one, hides the keypad and starts MoveNum.
			if(sender.transform.parent==keyboardGo.transform){
				if(sender.name!="Back"){
					keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled=true;
					keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color=Vector4.one;
					keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color=new Vector4(0,0,0,1);

					k_numGo.transform.Find(clickNum.ToString()+"/White").gameObject.SetActive(false);

					k_numGo.transform.Find(clickNum.ToString()+"/Num").GetComponent<TextMesh>().text=sender.name;
					if(clickNum==0){
						keyboardGo.transform.Find("Back").gameObject.SetActive(true);
					}
					// Three-digit number rounded to tens: clickNum <= 1 advances from slots 0 and
					// 1, and the third digit finishes. Label index 2 - clickNum gives tens for
					// slot 1 and ones for slot 2.
					if(numArr[m_currentTest]>=100&&decimalArr[m_currentTest]==-2){
						if(clickNum<=3+decimalArr[m_currentTest]){
							clickNum++;

							k_numGo.transform.Find(clickNum.ToString()+"/White").gameObject.SetActive(true);
							k_numGo.transform.Find(clickNum.ToString()+"/Gray").gameObject.SetActive(false);
							keyboardGo.transform.position=new Vector3(k_numGo.transform.Find(clickNum.ToString()).position.x,keyboardGo.transform.position.y,0);
							keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text=((k_Chinese)(2-clickNum)).ToString();
						}
						else{
							keyboardGo.SetActive(false);
							StartCoroutine(MoveNum (sender));
						}
					}
					else {
						// Limit 2 + decimalArr: a two-digit number rounded to tens (-2) finishes
						// after two digits, rounding to hundreds (-1) after three. Label index 3 +
						// decimalArr - clickNum, e.g. hundreds slot 1 is tens.
						if(clickNum<=2+decimalArr[m_currentTest]){
							clickNum++;

							k_numGo.transform.Find(clickNum.ToString()+"/White").gameObject.SetActive(true);
							k_numGo.transform.Find(clickNum.ToString()+"/Gray").gameObject.SetActive(false);
							keyboardGo.transform.position=new Vector3(k_numGo.transform.Find(clickNum.ToString()).position.x,keyboardGo.transform.position.y,0);
							keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text=((k_Chinese)(3+decimalArr[m_currentTest]-clickNum)).ToString();
						}
						else{
							keyboardGo.SetActive(false);
							StartCoroutine(MoveNum (sender));
						}
					}
					

				}
				else{ //Back
					// Back clears the digit of the previous slot, since the current one is still
					// empty, moves the highlight and keypad back one slot, and hides itself on
					// reaching slot 0.
					if(clickNum>=1){
						k_numGo.transform.Find(clickNum.ToString()+"/White").gameObject.SetActive(false);
						k_numGo.transform.Find(clickNum.ToString()+"/Gray").gameObject.SetActive(true);

						if(clickNum==1){
							keyboardGo.transform.Find("Back").gameObject.SetActive(false);
						}

						clickNum--;

						k_numGo.transform.Find(clickNum.ToString()+"/Num").GetComponent<TextMesh>().text=null;

						k_numGo.transform.Find(clickNum.ToString()+"/White").gameObject.SetActive(true);
						keyboardGo.transform.position=new Vector3(k_numGo.transform.Find(clickNum.ToString()).position.x,keyboardGo.transform.position.y,0);
						if(numArr[m_currentTest]>=100&&decimalArr[m_currentTest]==-2){
							keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text=((k_Chinese)(2-clickNum)).ToString();
						}
						else{
							keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text=((k_Chinese)(3+decimalArr[m_currentTest]-clickNum)).ToString();
						}

						if(clickNum==0){
							keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled=false;
							keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color=new Vector4(0.5f,0.5f,0.5f,0.5f);
							keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color=new Vector4(0,0,0,0.5f);
						}
					}
					// Removes Back's hover highlight.
					sender.transform.Find("Enter").gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Clears the tracked element; for a keypad key also removes its hover highlight.
	/// </summary>
	private void MouseExit(GameObject sender){ //在手指還未放開時

		m_isDown = false;
		m_obj = null;

		if(numButtonGo){
			if(sender.transform.parent==numButtonGo.transform){
				sender.transform.GetComponent<SpriteRenderer>().color=new Vector4(1,1,1,0.5803922f);
			}
		}
		else if(keyboardGo){
			if(sender.transform.parent==keyboardGo.transform){
				sender.transform.Find("Enter").gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Records the sender in m_obj. A digit shows only its own renderer with SelectSprite slid
	/// under it; a tick moves the dashed pointer to it; a key shows its Enter highlight.
	/// </summary>
	private void MouseEnter(GameObject sender){

		m_isDown = true;
		m_obj = sender;

		if(sender.transform.parent==numGo.transform){
			if(!numGo.transform.Find("SelectSprite").gameObject.activeSelf){
				numGo.transform.Find("SelectSprite").gameObject.SetActive(true);
			}
			for(int i=0;i<4;i++){
				numGo.transform.Find(i.ToString()).GetComponent<MeshRenderer>().enabled=false;
			}
			sender.transform.GetComponent<MeshRenderer>().enabled=true;
			numGo.transform.Find("SelectSprite").position=new Vector3(sender.transform.position.x,numGo.transform.Find("SelectSprite").position.y,0);
		}
		else if(sender.transform.parent.parent==groundGo.transform){
			groundGo.transform.Find("Dashed").position=new Vector3(sender.transform.position.x,groundGo.transform.Find("Dashed").position.y,0);
		}
		else if(numButtonGo){
			if(sender.transform.parent==numButtonGo.transform){
				sender.transform.GetComponent<SpriteRenderer>().color=new Vector4(1,1,1,1);
			}
		}
		else if(keyboardGo){
			if(sender.transform.parent==keyboardGo.transform){
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}
		}
	}


	/// <summary>
	/// Above level 3 the step text first pulses and moves under the rounding digit, and a copy of
	/// the number, with the digits right of that place zeroed, flies to tick positionNum before the
	/// line appears; other levels just hide the picked digit. Then the number is placed on the
	/// line, the red square is created and StartAnimation follows.
	/// </summary>
	private IEnumerator MoveNum(GameObject sender){  //移動字
		m_duringAnimation=true;

		GameObject go;
		if(m_currentLevel>3){
			go=Instantiate(upTextGo.transform.Find("Num").gameObject); //複製字
			go.transform.position=upTextGo.transform.Find("Num").position;

			iTween.ScaleTo(go,iTween.Hash("x",1.3f,"y",1.3f,"easeType","Linear","time",0.2f));
			yield return new WaitForSeconds(0.2f);
			iTween.ScaleTo(go,iTween.Hash("x",1.0f,"y",1.0f,"easeType","Linear","time",0.2f));
			yield return new WaitForSeconds(0.3f);
			upTextGo.transform.Find("Num").GetComponent<TextMesh>().color=Color.gray;
			iTween.MoveTo(go,iTween.Hash("x",numGo.transform.Find(Mathf.Abs(decimalArr[m_currentTest]).ToString()).position.x,"y",numGo.transform.position.y-0.8f,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);

			for(int i=0;i<Mathf.Abs(decimalArr[m_currentTest]);i++){
				go.transform.GetComponent<TextMesh>().text="  "+go.transform.GetComponent<TextMesh>().text;
			}
			GameObject go1=Instantiate(numGo);
			go1.transform.position=numGo.transform.position;
			go1.transform.Find("SelectSprite").gameObject.SetActive(true);
			go1.transform.Find("SelectSprite").position=new Vector3(numGo.transform.Find(Mathf.Abs(decimalArr[m_currentTest]).ToString()).position.x,numGo.transform.Find("SelectSprite").position.y,0);
			go1.transform.Find(Mathf.Abs(decimalArr[m_currentTest]).ToString()).gameObject.SetActive(true);

			go.transform.parent=go1.transform;

			yield return new WaitForSeconds(0.5f);
			int str_length = go1.GetComponent<TextMesh>().text.Length;
			// Replaces the last 3 + decimalArr characters with as many zeros, taken from 10 or 100
			// minus its leading 1: "347" at step 10 becomes "340", the rounded-down value shown at
			// tick positionNum.
			go1.GetComponent<TextMesh>().text=(go1.GetComponent<TextMesh>().text.Remove(str_length-(3+decimalArr[m_currentTest]),3+decimalArr[m_currentTest]))+(Mathf.Pow(10,3+decimalArr[m_currentTest])).ToString().Remove(0,1); //格式化
			iTween.MoveTo(go1,iTween.Hash("position",groundGo.transform.Find("NumberOfLine/"+(positionNum).ToString()+"/Num").position,"easeType","Linear","time",1));
			iTween.ScaleTo(go1,iTween.Hash("x",0.6f,"y",0.6f,"easeType","Linear","time",1));
			yield return new WaitForSeconds(1f);

			numGo.SetActive(true);
			Destroy(go1);

			groundGo.SetActive(true);
			groundGo.transform.Find("Dashed").gameObject.SetActive(false);
		}
		else{
			numGo.transform.Find((decimalArr[m_currentTest]*-1).ToString()).GetComponent<MeshRenderer>().enabled=false;
		}

		// A recolored, non-clickable copy of the tick row rises to y 0 and serves as the reference
		// scale for placing the number.
		go=Instantiate(groundGo.transform.Find("NumberOfLine").gameObject);
		go.transform.position=groundGo.transform.Find("NumberOfLine").position;
		for(int i=0;i<7;i++){
			go.transform.Find(i.ToString()+"/BlueSquare").gameObject.SetActive(false);
			go.transform.Find(i.ToString()+"/Num").GetComponent<TextMesh>().color=new Vector4(0,(float)92/255,(float)143/255,1);
			go.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled=false;
		}


		iTween.MoveTo(go,iTween.Hash("y",0,"easeType","Linear","time",1));
		yield return new WaitForSeconds(1f);


		go.transform.parent=upTextGo.transform;
		GameObject go2=Instantiate(numGo);
		numGo.transform.GetComponent<TextMesh>().color=Color.gray;
		go2.transform.parent=upTextGo.transform;
		go2.transform.position=numGo.transform.position;
		// The number copy lands between ticks positionNum and positionNum+1 by the remainder's
		// share of the step: 347 at step 10 gives 7 / 10 = 0.7, so 70% of the way from 340 to 350,
		// 0.6 above the upper tick.
		iTween.MoveTo(go2,iTween.Hash("x",(go.transform.Find((positionNum+1).ToString()).position.x-go.transform.Find((positionNum).ToString()).position.x)*(((int)numArr[m_currentTest]%(int)Mathf.Pow(10,decimalArr[m_currentTest]+3)/Mathf.Pow(10,decimalArr[m_currentTest]+3)))+go.transform.Find(positionNum.ToString()).position.x,"y",go.transform.Find((positionNum+1).ToString()).position.y+0.6f,"easeType","Linear","time",0.5f));
		iTween.ScaleTo(go2,iTween.Hash("x",0.7f,"y",0.7f,"easeType","Linear","time",0.5f));
		yield return new WaitForSeconds(0.6f);

		// Sets the exact end point so the red square is placed from a settled position.
		go2.transform.position=new Vector3((go.transform.Find((positionNum+1).ToString()).position.x-go.transform.Find((positionNum).ToString()).position.x)*(((int)numArr[m_currentTest]%(int)Mathf.Pow(10,decimalArr[m_currentTest]+3)/Mathf.Pow(10,decimalArr[m_currentTest]+3)))+go.transform.Find(positionNum.ToString()).position.x,go.transform.Find((positionNum+1).ToString()).position.y+0.6f,0);
		// The red square marks the number's exact spot; StartAnimation drops it toward a tick.
		redSquareGo=Instantiate(RedSquarePrefab);
		redSquareGo.transform.position=new Vector3(go2.transform.position.x,go.transform.Find((positionNum+1).ToString()).position.y+0.06f,0);

		groundGo.transform.Find("Dashed").gameObject.SetActive(true);

		m_duringAnimation=false;


		if(m_currentLevel<0){
			GameObject selectSquare = null;
			groundGo.transform.Find("Dashed").gameObject.SetActive(false);
			for(int i=0;i<7;i++){
				if(groundGo.transform.Find("NumberOfLine/"+i.ToString()+"/Num").GetComponent<TextMesh>().text==clickButtonGo.transform.Find("Num").GetComponent<TextMesh>().text){
					iTween.MoveTo(clickButtonGo.transform.Find("Num").gameObject,iTween.Hash("position",groundGo.transform.Find("NumberOfLine/"+i.ToString()+"/Num").position,"easeType","Linear","time",1f));
					iTween.ScaleTo(clickButtonGo.transform.Find("Num").gameObject,iTween.Hash("x",1,"y",1,"easeType","Linear","time",1f));

					groundGo.transform.Find("Dashed").transform.position=new Vector3(groundGo.transform.Find("NumberOfLine/"+i.ToString()+"/Num").position.x,groundGo.transform.Find("Dashed").transform.position.y,0);

					selectSquare=groundGo.transform.Find("NumberOfLine/"+i.ToString()).gameObject;
					break;
				}
			}
			yield return new WaitForSeconds(1.2f);
			numButtonGo.SetActive(false);
			groundGo.transform.Find("Dashed").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			MouseDown(selectSquare);
		}
		else{
			groundGo.transform.Find("Dashed").gameObject.SetActive(false);
			StartCoroutine(StartAnimation(sender));
		}
	}
  
	/// <summary>
	/// Disables tick colliders so no second tick can be chosen, and always ends in Finish. Below
	/// level 4 the bowl sits under the chosen tick; from level 4 it sits under the right tick and
	/// the typed value is checked here.
	/// </summary>
	private IEnumerator StartAnimation(GameObject sender){
		m_duringAnimation=true;

		for(int i=0;i<7;i++){
			groundGo.transform.Find("NumberOfLine/"+i.ToString()).GetComponent<BoxCollider2D>().enabled=false;
		}

		if(m_currentLevel<4){
			// Puts the chosen BlueSquare above the ground (5) and below the red square's final
			// order of 10.
			sender.transform.Find("BlueSquare").GetComponent<SpriteRenderer>().sortingOrder = 6;
			groundGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 5;

			GameObject yellowBowl=Instantiate(YellowBowlPrefab);
			yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled=false;
			yellowBowl.transform.position=new Vector3(sender.transform.position.x,-2,0);
			// Right answer: a Rigidbody2D and box collider let physics drop the square into the
			// bowl for 2 s; physics is then removed and the square is tweened into the chosen
			// BlueSquare.
			if(m_currentTestIsCorrect){
				yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled=true;
				redSquareGo.AddComponent<Rigidbody2D>();
				redSquareGo.AddComponent<BoxCollider2D>();

				yield return new WaitForSeconds(2f);

				Destroy(redSquareGo.transform.GetComponent<Rigidbody2D>());
				redSquareGo.transform.GetComponent<BoxCollider2D>().enabled=false;
				yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled=false;

				redSquareGo.transform.eulerAngles=new Vector3(0,0,0);
				redSquareGo.transform.position=new Vector3(yellowBowl.transform.position.x,-1.98f,0);
				iTween.MoveTo(redSquareGo,iTween.Hash("position",sender.transform.Find("BlueSquare").position,"easeType","Linear","time",1));
				yield return new WaitForSeconds(0.5f);
				redSquareGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 10;
				yield return new WaitForSeconds(0.5f);

				Destroy(yellowBowl);

				yield return new WaitForSeconds(0.5f);
			}
			else{ 
				// Upper tick chosen wrongly with the square's right edge over the bowl's left
				// edge: the square rises above the bowl, rolls half a turn off its left side and
				// drops onto the BlueSquare; the beacon follows the square.
				if(int.Parse(sender.name)==positionNum+1&&redSquareGo.transform.position.x+redSquareGo.transform.GetComponent<Renderer>().bounds.size.x/2>yellowBowl.transform.position.x-yellowBowl.transform.GetComponent<Renderer>().bounds.size.x/2){ //向右回彈
					iTween.MoveTo(redSquareGo,iTween.Hash("y",yellowBowl.transform.position.y+yellowBowl.transform.GetComponent<Renderer>().bounds.size.y/2+redSquareGo.transform.GetComponent<Renderer>().bounds.size.x/2,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.RotateTo(redSquareGo,iTween.Hash("z",180,"time",2));
					iTween.MoveTo(redSquareGo,iTween.Hash("x",yellowBowl.transform.position.x-yellowBowl.transform.GetComponent<Renderer>().bounds.size.x/2-redSquareGo.transform.GetComponent<Renderer>().bounds.size.x/2,"easeType","Linear","time",0.2f));
					yield return new WaitForSeconds(0.3f);

					iTween.MoveTo(redSquareGo,iTween.Hash("y",sender.transform.Find("BlueSquare").position.y+sender.transform.Find("BlueSquare").GetComponent<Renderer>().bounds.size.y,"easeType","Linear","time",1.7f));
					yield return new WaitForSeconds(1.7f);
					p_beaconMiddle.transform.position=new Vector3(redSquareGo.transform.position.x,0,0);
				}
				else if(int.Parse(sender.name)==positionNum&&redSquareGo.transform.position.x-redSquareGo.transform.GetComponent<Renderer>().bounds.size.x/2<yellowBowl.transform.position.x+yellowBowl.transform.GetComponent<Renderer>().bounds.size.x/2){ //向左回彈
					iTween.MoveTo(redSquareGo,iTween.Hash("y",yellowBowl.transform.position.y+yellowBowl.transform.GetComponent<Renderer>().bounds.size.y/2+redSquareGo.transform.GetComponent<Renderer>().bounds.size.x/2,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.RotateTo(redSquareGo,iTween.Hash("z",-180,"time",2));
					iTween.MoveTo(redSquareGo,iTween.Hash("x",yellowBowl.transform.position.x+yellowBowl.transform.GetComponent<Renderer>().bounds.size.x/2+redSquareGo.transform.GetComponent<Renderer>().bounds.size.x/2,"easeType","Linear","time",0.2f));
					yield return new WaitForSeconds(0.3f);

					iTween.MoveTo(redSquareGo,iTween.Hash("y",sender.transform.Find("BlueSquare").position.y+sender.transform.Find("BlueSquare").GetComponent<Renderer>().bounds.size.y,"easeType","Linear","time",1.7f));
					yield return new WaitForSeconds(1.7f);
					p_beaconMiddle.transform.position=new Vector3(sender.transform.position.x,0,0);
				}
				else{ //往上回彈
					// No overlap: the square drops onto the chosen BlueSquare and the beacon takes
					// whichever of the two is further left.
					iTween.MoveTo(redSquareGo,iTween.Hash("y",sender.transform.Find("BlueSquare").position.y+sender.transform.Find("BlueSquare").GetComponent<Renderer>().bounds.size.y,"easeType","Linear","time",1.5f));
					yield return new WaitForSeconds(1.5f);
					float position=0;
					if(sender.transform.Find("BlueSquare").position.x<redSquareGo.transform.position.x){
						position=sender.transform.Find("BlueSquare").position.x;
					}else{
						position=redSquareGo.transform.position.x;
					}
					p_beaconMiddle.transform.position=new Vector3(position,0,0);
				}

				yield return new WaitForSeconds(0.5f);
				Destroy(yellowBowl);

			}
		}
		else{ //無關卡數字線

			// Keypad levels hide the blue squares; the typed value is shown as a marker at its own
			// scaled spot.
			for(int i=0;i<7;i++){
				groundGo.transform.Find("NumberOfLine/"+i.ToString()+"/BlueSquare").gameObject.SetActive(false);
			}

			GameObject numberOfLine=groundGo.transform.Find("NumberOfLine").gameObject;
			float one_distance=0;
			// World units per unit of value: ticks 2 units apart give 0.2 at step 10 and 0.02 at
			// step 100.
			if(decimalArr[m_currentTest]==-1){
				one_distance=Vector3.Distance(numberOfLine.transform.Find("1").position, numberOfLine.transform.Find("0").position)/100;
			}else{
				one_distance=Vector3.Distance(numberOfLine.transform.Find("1").position, numberOfLine.transform.Find("0").position)/10;
			}

			string k_num=null;
			int d = decimalArr[m_currentTest];
			// d is set to -1 just for reading, so the loop covers slots 0..3+d: three slots for
			// three-digit tens rounding, two for two-digit (-2) and three for hundreds (-1).
			if(decimalArr[m_currentTest]==-2&&numArr[m_currentTest]>=100){
				d=-1;
			}
			for(int i=0;i<=3+d;i++){
				k_num+=k_numGo.transform.Find(i.ToString()+"/Num").GetComponent<TextMesh>().text;
			}
			if(decimalArr[m_currentTest]==-2&&numArr[m_currentTest]>=100){
				d=-2;
			}
			// Value of tick 0, as in BuildSectionUI: 347, step 10, positionNum 2 gives 320.
			float o_num=((int)numArr[m_currentTest]/(int)Mathf.Pow(10, 3+d)-positionNum)*Mathf.Pow(10,3+d);

			// Typing 350 in that example puts the marker at tick 0's x plus 30 units, exactly at
			// tick 3.
			float arrp_x=numberOfLine.transform.Find("0").position.x+(one_distance*(int.Parse(k_num)-o_num));
			float arrp_y=-4.949f;
			iTween.MoveTo(k_numGo,iTween.Hash("x",arrp_x,"y",arrp_y,"easeType","Linear","time",0.5f));
			iTween.ScaleTo(k_numGo,iTween.Hash("x",0.4f,"y",0.4f,"easeType","Linear","time",0.5f));

			yield return new WaitForSeconds(0.5f);

			GameObject fullSquare=Instantiate(groundGo.transform.Find("NumberOfLine/1/BlueSquare").gameObject);
			fullSquare.gameObject.SetActive(true);
			fullSquare.transform.GetComponent<SpriteRenderer>().sortingOrder = 6;
			fullSquare.transform.position=new Vector3(arrp_x,-4.419f,0);
			fullSquare.transform.parent=groundGo.transform;
			iTween.ColorFrom(fullSquare,iTween.Hash("a",0,"easeType","Linear","time",0.5f));

			m_currentTestIsCorrect=false;
			int rightNum=0;
			float thousand=(int)numArr[m_currentTest]%(int)Mathf.Pow(10, d+3)/(int)Mathf.Pow(10, d+2);
			if(thousand<5){
				rightNum=positionNum;
			}
			else if(thousand>=5){
				rightNum=positionNum+1;
			}
			// Right only if the typed value equals a tick's value and that tick is rightNum; a
			// value on any tick hides k_numGo, one between ticks leaves it visible.
			for(int i=0;i<7;i++){
				if(float.Parse(k_num)==o_num+i*Mathf.Pow(10,3+d)){
					k_numGo.SetActive(false);
					if(thousand<5&&i.ToString()==positionNum.ToString()){
						m_currentTestIsCorrect=true;
					}
					else if(thousand>=5&&i.ToString()==(positionNum+1).ToString()){
						m_currentTestIsCorrect=true;
					}
				}
			}

			groundGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 5;

			// The bowl always sits under the right tick, so the square lands there either way.
			GameObject yellowBowl=Instantiate(YellowBowlPrefab);
			yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled=false;
			yellowBowl.transform.position=new Vector3(numberOfLine.transform.Find(rightNum.ToString()).position.x,-2,0);
			yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled=true;

			redSquareGo.AddComponent<Rigidbody2D>();
			redSquareGo.AddComponent<BoxCollider2D>();

			yield return new WaitForSeconds(2f);

			Destroy(redSquareGo.transform.GetComponent<Rigidbody2D>());
			redSquareGo.transform.GetComponent<BoxCollider2D>().enabled=false;
			yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled=false;

			redSquareGo.transform.eulerAngles=new Vector3(0,0,0);
			redSquareGo.transform.position=new Vector3(yellowBowl.transform.position.x,-1.98f,0);

			// Right answer: the square moves to the right tick's hidden BlueSquare position.
			if(m_currentTestIsCorrect){
				iTween.MoveTo(redSquareGo,iTween.Hash("position",numberOfLine.transform.Find(rightNum.ToString()+"/BlueSquare").position,"easeType","Linear","time",1));
				yield return new WaitForSeconds(0.5f);
				redSquareGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 10;
				yield return new WaitForSeconds(0.5f);

				Destroy(yellowBowl);

				yield return new WaitForSeconds(0.5f);
			}
			else{

				// Wrong answer: the square drops to y -4; if it lands within half a marker width
				// of the typed-value marker, physics runs for 1 s against a five-point collider
				// set on the marker.
				iTween.MoveTo(redSquareGo,iTween.Hash("y",-4f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.6f);

				Destroy(yellowBowl);

				redSquareGo.GetComponent<SpriteRenderer>().sortingOrder=7;
				if(Mathf.Abs(fullSquare.transform.position.x-redSquareGo.transform.position.x)<fullSquare.GetComponent<SpriteRenderer>().bounds.size.x/2){
					redSquareGo.AddComponent<Rigidbody2D>();
					redSquareGo.transform.GetComponent<BoxCollider2D>().enabled=true;
					
					fullSquare.AddComponent<PolygonCollider2D>();
					Vector2[] points = {new Vector2 (0, -0.21f), new Vector2 (-0.21f, 0.18f), new Vector2 (-0.21f, -0.21f), new Vector2 (0.21f, -0.21f), new Vector2 (0.21f, 0.18f)};
					fullSquare.GetComponent<PolygonCollider2D>().points = points;
					yield return new WaitForSeconds(1f);
					Destroy(redSquareGo.transform.GetComponent<Rigidbody2D>());
					redSquareGo.transform.GetComponent<BoxCollider2D>().enabled=false;
					fullSquare.GetComponent<PolygonCollider2D>().enabled=false;
				}

				
				// Beacon x is the square's, or the marker's when the marker is further left and
				// within 8 units plus half its width of the center.
				float false_x=redSquareGo.transform.position.x;
				if(fullSquare.transform.position.x<8+fullSquare.GetComponent<SpriteRenderer>().bounds.size.x/2){
					if(fullSquare.transform.position.x>-8-fullSquare.GetComponent<SpriteRenderer>().bounds.size.x/2){
						if(fullSquare.transform.position.x<false_x){
							false_x=fullSquare.transform.position.x;
						}
					}
				}
				p_beaconMiddle.transform.position=new Vector3(false_x,0,0);
			}
		}

		Finish();
	}

	/// <summary>
	/// Digit colliders go off so one pick counts. A right pick reveals the line and pointer and
	/// releases input without calling Finish, so the tick stage follows. A wrong pick moves a blue
	/// copy of the step text under the right digit, drops it with the ticks hidden, points the
	/// beacon at it and calls Finish.
	/// </summary>
	private IEnumerator ClickAnimation(){ //點僅的動畫
		m_duringAnimation=true;
		for(int i=0;i<4;i++){
			numGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled=false;
		}

		if(m_currentTestIsCorrect){
			numGo.transform.Find("SelectSprite").gameObject.SetActive(false);
			upTextGo.transform.Find("Num").GetComponent<TextMesh>().color=Color.gray;
			groundGo.SetActive(true);
			groundGo.transform.Find("Dashed").gameObject.SetActive(true);
			m_duringAnimation=false;
		}
		else{
			GameObject go=Instantiate(upTextGo.transform.Find("Num").gameObject); //複製字
			go.transform.position=upTextGo.transform.Find("Num").position;
			go.transform.GetComponent<TextMesh>().color=new Vector4(0,(float)92/255,(float)143/255,1);

			iTween.ScaleTo(go,iTween.Hash("x",1.3f,"y",1.3f,"easeType","Linear","time",0.2f));
			yield return new WaitForSeconds(0.2f);
			iTween.ScaleTo(go,iTween.Hash("x",1.0f,"y",1.0f,"easeType","Linear","time",0.2f));
			yield return new WaitForSeconds(0.3f);
			upTextGo.transform.Find("Num").GetComponent<TextMesh>().color=Color.gray;
			iTween.MoveTo(go,iTween.Hash("x",numGo.transform.Find(Mathf.Abs(decimalArr[m_currentTest]).ToString()).position.x,"y",numGo.transform.position.y-0.8f,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);
			yield return new WaitForSeconds(0.5f);
			go.transform.parent=groundGo.transform;

			groundGo.SetActive(true);
			groundGo.transform.Find("NumberOfLine").gameObject.SetActive(false);
			iTween.MoveTo(go,iTween.Hash("y",-4,"easeType","Linear","time",1));
			yield return new WaitForSeconds(1f);
			p_beaconMiddle.transform.position=new Vector3(go.transform.position.x,0,0);
			Finish();
		}

	}

	/// <summary>
	/// Only a right answer advances m_currentTest, giving progress such as 3/6 = 0.5; after a
	/// failure the index stays, so the next build reuses the same number and place with a new
	/// positionNum.
	/// </summary>
	private void Finish (){ //檢查答案
		if(m_currentTestIsCorrect) {
			m_currentTest++;
			float progress = (float)m_currentTest/(float)m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);

		}
		else{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	private IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}

	private void UpdatePlayerOnFailure () {
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Tears down every per-test object, then rebuilds from the current m_currentTest.
	/// </summary>
	protected override void NewTest(){
		Destroy(groundGo);
		Destroy(redSquareGo);
		Destroy(upTextGo);
		Destroy(numGo);
		Destroy(keyboardGo);
		Destroy(k_numGo);
		BuildSectionUI();
	}

	/// <summary>
	/// Refused mid-animation; hides the tablet confirm button and clears the correctness flag
	/// before rebuilding.
	/// </summary>
	private void RedoCurrentTest(){
		if(m_duringAnimation){
			return;
		}
		ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void InitBarrier(){
	}

}
