/*
 * Runs a two-digit counting round. Each test shows a random number as full ten-tubes plus loose
 * balls scattered over the scene, the player types the count on a two-slot keypad, and an
 * animation checks the answer. Start loads the prefab bundle and draws every test's number before
 * BuildSectionUI builds the current test under one parent object, which NewTest destroys and
 * rebuilds. MouseActions routes tablet events through a hover-then-confirm path and desktop events
 * straight to MouseEnter, MouseExit and MouseDown. The second digit starts StartAnimation, which
 * builds answer tubes, moves the shown items into them, decides correctness and calls Finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MothershipsAndAliensBubbleSelectManager : SectionManager 
{
	/// <summary>
	/// Root of every object built for one test (bar, number slots, keyboard, balls, answer tubes),
	/// so destroying it in NewTest clears the whole test.
	/// </summary>
	private GameObject parentGo;

	private GameObject buttonGo;
	private GameObject allBallGo;
	private GameObject tubeGo;

	private GameObject numBorderGo;
	private GameObject keyboardGo;
	private GameObject numberGo;
	/// <summary>
	/// Count of digits typed so far, kept between 0 and 2 by MouseDown; reaching 2 starts the check
	/// animation.
	/// </summary>
	private int clickNum;
	/// <summary>
	/// Read by Finish on a wrong answer: when false the player is moved to the left beacon instead
	/// of keeping the position StartAnimation set.
	/// </summary>
	private bool isMove;

	/// <summary>
	/// Per-test target numbers and their display type, indexed by m_currentTest and filled once by
	/// InitGameVariables.
	/// </summary>
	private int[] numArr;
	private string[] typeArr;

	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	/// <summary>
	/// Object currently hovered; tablet "up" and "exit" events only act when they come from this
	/// same object.
	/// </summary>
	private GameObject m_obj;

	private GameObject Section_Prefab;
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// On tablets, the last hovered non-keypad object, which the confirm button later applies
	/// MouseDown to.
	/// </summary>
	private GameObject m_confirmedResult;
	/// <summary>
	/// Number of tests in the round; also the divisor for the status bar progress in Finish.
	/// </summary>
	private int m_maxTest = 7;
    

	/// <summary>
	/// Order matters: the prefab must be loaded and numArr/typeArr filled before BuildSectionUI
	/// reads them for test 0.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	private void Update()
	{
	}

	protected override void LoadAssetBundle()
	{
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
	}




	/// <summary>
	/// Random.Range with ints excludes its upper bound, so level 0 gives 11 to 20, levels 1 and 2
	/// give 21 to 50, and higher levels 51 to 99. Every entry is typed "Ten", so BuildSectionUI
	/// takes its tube branch.
	/// </summary>
	protected override void InitGameVariables () 
	{
		m_currentLevel = GameController.Instance.currentLevel;

		numArr = new int[m_maxTest];   
		typeArr = new string[m_maxTest];   

		for (int i=0; i<m_maxTest; i++)
		{
			if (m_currentLevel == 0)
			{
				numArr[i] = Random.Range(11, 21);
				typeArr[i] = "Ten"; 
			}
			else if (m_currentLevel == 1 || m_currentLevel == 2)
			{
				numArr[i] = Random.Range(21,51);
				typeArr[i] = "Ten"; 
			}
			else 
			{
				numArr[i] = Random.Range(51,100);
				typeArr[i] = "Ten"; 
			}
		}
		
	}

	private void InitAllfont() {
		Font font = ResourceManager.Instance.defaultChineseFont;
	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
	}


	/// <summary>
	/// Rebuilds the current test from scratch: resets the player, background and per-test flags,
	/// then creates the bar, two-slot number display, keypad and the objects for
	/// numArr[m_currentTest]. Also the place where m_duringAnimation returns to false, which
	/// re-enables input.
	/// </summary>
	protected override void BuildSectionUI() {

		p_player.transform.position = new Vector3(-9f, -3.04f, 0f);
		p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 99;

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section2_Bg");

		// Clearing these here matters because RedoCurrentTest and NewTest rebuild through this
		// method; a leftover clickNum would make the first key write into the wrong slot.
		m_duringAnimation = false;
		m_obj = null;
		clickNum = 0;
		isMove = true;

		parentGo = new GameObject("Parent");


		GameObject obj2 = Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
		obj2.transform.position = new Vector3(0f, 5.625f, 0f);
		obj2.name = "BarBg";
		obj2.transform.parent = parentGo.transform;


		numberGo = Instantiate(Section_Prefab.transform.Find("Number").gameObject);
		numberGo.transform.position = new Vector3(0, 2.3f, 0);
		numberGo.transform.parent = parentGo.transform;

		keyboardGo = Instantiate(Section_Prefab.transform.Find("Keyboard").gameObject);
		// Keypad sits just under slot "1" of the number display and follows the active slot as
		// digits are typed.
		keyboardGo.transform.position = new Vector3(numberGo.transform.Find("1").position.x -0.1f,  1.1f, 0);
		keyboardGo.transform.parent = parentGo.transform;


		allBallGo = new GameObject("AllBall");
		allBallGo.transform.parent = parentGo.transform;

		List<GameObject> allBallIst = new List<GameObject>();
		// Object names are load-bearing: StartAnimation finds balls and tubes by name, and
		// RandomTarget parses names as integers to tell tubes from balls.
		if (typeArr[m_currentTest] == "One")
		{
			for (int j = 0; j < numArr[m_currentTest]; j++)
			{
				GameObject obj3 = Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
				obj3.transform.parent = allBallGo.transform;
				obj3.name = (j+1).ToString();
				
				allBallIst.Add(obj3);
			}	
		}
		else
		{
			// Ten layout: one filled tube per full ten, named "10", "20", and so on, then one
			// loose ball per unit named "1", "2", and so on. For 37 that gives tubes 10, 20 and 30
			// plus balls 1 to 7.
			for (int j = 0; j < numArr[m_currentTest] / 10; j++)
			{
				GameObject obj4 = Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
				obj4.transform.Find("TextPic").gameObject.SetActive(true);
				for (int n = 1; n <= 10; n++)
				{
					GameObject obj = obj4.transform.Find("Ball/" + n).gameObject;

					// Balls inside a shown tube are not clickable on their own; only loose balls
					// keep a collider.
					obj.transform.GetComponent<BoxCollider2D>().enabled = false;

					obj.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
					obj.transform.GetComponent<SpriteRenderer>().sortingOrder = 8;

				}
				obj4.transform.parent = allBallGo.transform;
				obj4.name = ((j+1) * 10).ToString();

				allBallIst.Add(obj4);
			}
			for (int j = 0; j < numArr[m_currentTest] % 10; j++)
			{
				GameObject obj3 = Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
				obj3.transform.parent = allBallGo.transform;
				obj3.name = (j+1).ToString();
				allBallIst.Add(obj3);
			}
			// Scatters the tubes and loose balls in x from -7 to 7 and y from -6 to -0.6, with
			// tubes held to their own band.
			RandomTarget(allBallIst, new Vector2(-7f, 7f), new Vector2(-6f, -0.6f));
		}
	}

	/// <summary>
	/// Places each object by rejection sampling: picks a random point inside the given box, inset
	/// by half the object's renderer size, and retries until it is not too close to any object
	/// placed before it. Positions are only applied after all are chosen.
	/// </summary>
	private void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y)
	{
		float[] arrayX = new float[Ist.Count];
		float[] arrayY = new float[Ist.Count];

		bool While = false;
		Vector2 ArrayX;
		Vector2 ArrayY;
		bool flag;
		float x;
		float y;
		for (int i = 0; i < Ist.Count; i++)
		{
			ArrayX = new Vector2(Pos_x.x + Ist[i].GetComponent<Renderer>().bounds.size.x / 2, Pos_x.y - Ist[i].GetComponent<Renderer>().bounds.size.x / 2);
			ArrayY = new Vector2(Pos_y.x + Ist[i].GetComponent<Renderer>().bounds.size.y / 2, Pos_y.y);


			// Tubes get a fixed vertical band instead of the general one; loose balls are named 1
			// to 9, so only tube names reach 10 or more.
			if (int.Parse(Ist[i].name) >= 10 && typeArr[m_currentTest] == "Ten")
			{
				ArrayY = new Vector2(-2.6f, -3.6f);
			}
			While = true;
			while (While) {
				flag = true;
				bool flagX_black = true;
				bool flagY_black = true;
				x = Random.Range(ArrayX.x, ArrayX.y);
				y = Random.Range(ArrayY.x, ArrayY.y);
				// The first object has nothing to collide with, so its first sample is always
				// accepted.
				if(i == 0){
					arrayX[i] = x;
					arrayY[i] = y;
					While = false;

				}else if(i > 0){
					for (int n = 0; n < i; n++)
					{
						float sum1 , sum2;
						// Uses the larger of the two objects' full sizes as the required spacing,
						// plus a 0.2 margin.
						if (Ist[i].GetComponent<Renderer>().bounds.size.x >= Ist[n].GetComponent<Renderer>().bounds.size.x)
						{
							sum1 = Ist[i].GetComponent<Renderer>().bounds.size.x;
						}
						else
						{
							sum1 = Ist[n].GetComponent<Renderer>().bounds.size.x;
						}


						if (Ist[i].GetComponent<Renderer>().bounds.size.y >= Ist[n].GetComponent<Renderer>().bounds.size.y)
						{
							sum2 = Ist[i].GetComponent<Renderer>().bounds.size.y;
						}
						else
						{
							sum2 = Ist[n].GetComponent<Renderer>().bounds.size.y;
						}

						// A candidate clashes with an earlier object only when it is close on both
						// axes. For two balls 0.5 wide and high, a point within 0.7 of an earlier
						// one in both x and y is rejected, but a point 0.7 or more away on either
						// axis is kept.
						if (!(arrayX[n] + sum1 + 0.2f < x) && !(arrayX[n] - sum1 - 0.2f > x))
						{
							flagX_black = false;
						}
						if (!(arrayY[n] + sum2 + 0.2f < y) && !(arrayY[n] - sum2 - 0.2f > y))
						{
							flagY_black = false;
						}

						if (flagX_black == false && flagY_black == false)
						{
							flag = false;
							break;
						}
						else {
							// Flags are reset for the next earlier object, so a near x with one
							// object and a near y with another does not count as a clash.
							flagX_black = true;
							flagY_black = true;
						}
					}
				}

				if (flag == true)
				{
					arrayX[i] = x;
					arrayY[i] = y;
					While = false;

				}

			}
		}

		for (int i = 0; i < Ist.Count; i++)
		{
			Ist[i].transform.position = new Vector3(arrayX[i], arrayY[i], 0); 
		}
	}



	/// <summary>
	/// Tablet input. Keypad keys and loose balls highlight on "down" and act on "up" only if the
	/// finger is still on the same object. Any other object is first highlighted and remembered,
	/// and the confirm button then applies MouseDown to it.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		if (sender.transform.parent == allBallGo.transform || sender.transform.parent == keyboardGo.transform)
		{
			if (eventString == "down") {
				MouseEnter(sender);
			}
			if (eventString == "up" && m_obj == sender)
			{
				MouseExit(sender);
				MouseDown(sender);
			}
			if (eventString == "exit" && m_obj == sender)
			{
				MouseExit(sender);
			}
		}

		else {
			if (sender != p_iOSConfirmButton)  {

				if (eventString == "enter") {
					// Only one remembered object stays highlighted: the previous one is
					// un-highlighted before the new one takes its place.
					if (m_confirmedResult) {
						MouseExit(m_confirmedResult);
					}
					MouseEnter(sender);
					m_confirmedResult = sender;
					ChangeiOSConfirmButton(true);
				}
				if (eventString == "down") {
					m_confirmedResult = sender;
				}
			}

			if (sender == p_iOSConfirmButton && eventString == "down") {
				MouseDown(m_confirmedResult);
				ChangeiOSConfirmButton(false);
			}
		}
	}

	/// <summary>
	/// Input is ignored while the check animation runs, and after the base handler if it reports
	/// the section blocked. Status-bar children are only handled by the base class and the redo
	/// check.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
			return;


		base.MouseActions(sender, eventString);

		if (p_blocked)
			return;




		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}


		if (sender.transform.parent == p_statusBar.transform )
			return;



		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		}
		else {
			// On desktop any event other than "enter", "down" or "up", such as "exit", clears the
			// hover state.
			if (eventString == "enter") {
				MouseEnter(sender);
			}
			else if (eventString == "down") {
				MouseDown(sender);
			}
			else if (eventString != "up") {
				MouseExit(sender);
			}
		}


	}

	/// <summary>
	/// Keypad: a digit fills the next slot and a "Back" key clears the last one, moving the keypad
	/// under the active slot each time. A ball: marks it as counted by showing its Enter overlay
	/// and disabling its collider, so it can't be clicked again.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		if (sender.transform.parent == keyboardGo.transform)
		{
			if (sender.name != "Back")
			{
				clickNum += 1;
				// Slot children are named "1" and "2", so clickNum after the increment picks the
				// slot just filled.
				numberGo.transform.Find(clickNum + "/Num").GetComponent<TextMesh>().text = sender.name;
				numberGo.transform.Find(clickNum + "/White").gameObject.SetActive(false);
				// Only true after the first digit: the second slot becomes active and the keypad
				// moves under it.
				if (clickNum < 2)
				{
					numberGo.transform.Find(clickNum+1 + "/Gray").gameObject.SetActive(false);
					numberGo.transform.Find(clickNum+1 + "/White").gameObject.SetActive(true);
					keyboardGo.transform.position = new Vector3(numberGo.transform.Find(clickNum+1 + "").position.x -0.1f,
																keyboardGo.transform.position.y, 0);
					// A leading 0 disables the 0 key for the second digit, so "00" can't be
					// entered and the typed number is always 1 to 99.
					if (sender.name == "0")
					{
						keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
						keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 100f/255);
						keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 100f/255);
					}


				}

			}
			else if (clickNum > 0)
			{
				numberGo.transform.Find(clickNum + "/Num").GetComponent<TextMesh>().text = null;
				numberGo.transform.Find(clickNum + "/White").gameObject.SetActive(true);

				keyboardGo.transform.position = new Vector3(numberGo.transform.Find(clickNum + "").position.x -0.1f,
															keyboardGo.transform.position.y, 0);
				numberGo.transform.Find((clickNum+1) + "/Gray").gameObject.SetActive(true);
				numberGo.transform.Find((clickNum+1) + "/White").gameObject.SetActive(false);
				keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = true;
				keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
				keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color = new Vector4(0, 0, 0, 1);
				clickNum -= 1;

			}

			// Two digits complete the answer. For keys 3 then 7 the display holds "3" and "7", and
			// StartAnimation reads them as 37.
			if (clickNum == 2)
			{
				StartCoroutine(StartAnimation(sender));
			}

		}
		else if (sender.transform.parent == allBallGo.transform)
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);
			sender.transform.GetComponent<BoxCollider2D>().enabled = false;
		}

	}

	/// <summary>
	/// Removes the hover highlight from a keypad key and restores the Back key icon color; also
	/// clears m_obj so a later tablet "up" is not matched.
	/// </summary>
	private void MouseExit(GameObject sender)
	{
		m_obj = null;
		if (sender.transform.parent == keyboardGo.transform)
		{
			sender.transform.Find("Enter").gameObject.SetActive(false);
			sender.GetComponent<SpriteRenderer>().enabled = true;

			if (sender.name == "Back")
			{
				sender.transform.Find("Pic").GetComponent<SpriteRenderer>().color = Vector4.one;
			}


		}
		else if (sender.transform.parent == allBallGo.transform)
		{
		}
	}

	/// <summary>
	/// Shows a keypad key's Enter overlay in place of its normal sprite and tints the Back icon
	/// blue; records the object in m_obj for tablet matching.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		m_obj = sender;
		if (sender.transform.parent == keyboardGo.transform)
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);
			sender.GetComponent<SpriteRenderer>().enabled = false;


			if (sender.name == "Back")
			{
				sender.transform.Find("Pic").GetComponent<SpriteRenderer>().color = new Vector4(0, 105f/255, 184f/255, 1);
			}
		}
		else if (sender.transform.parent == allBallGo.transform)
		{
		}
	}

	/// <summary>
	/// Checks the typed number against the target by animation and records the result in
	/// m_currentTestIsCorrect and isMove, positioning the player and p_beaconMiddle for a retry
	/// when balls are left over. It ends by calling Finish, and keeps input blocked throughout.
	/// </summary>
	private IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation = true;
		// Concatenates the two slot texts, so "0" and "5" gives 5 and "3" and "7" gives 37.
		int s_num = int.Parse(numberGo.transform.Find("1/Num").GetComponent<TextMesh>().text + numberGo.transform.Find("2/Num").GetComponent<TextMesh>().text);
		int right_num = numArr[m_currentTest];

		int oneBallNum;
		if (typeArr[m_currentTest] == "One")
		{
			oneBallNum = right_num;
		}
		else
		{
			oneBallNum = right_num % 10;
		}

		// Undoes the player's counting marks on the loose balls and makes them unclickable before
		// they are moved.
		for (int i = 1; i <= oneBallNum; i++)
		{
			allBallGo.transform.Find("" + i + "/Enter").gameObject.SetActive(false);
			allBallGo.transform.Find("" + i).GetComponent<BoxCollider2D>().enabled = false;
		}

		keyboardGo.SetActive(false);
		numberGo.transform.Find("Chinese").gameObject.SetActive(false);
		numberGo.GetComponent<SpriteRenderer>().enabled = false;

		tubeGo = new GameObject("AllTube");
		tubeGo.transform.parent = parentGo.transform;

		// Number of tubes needed to hold s_num: 37 gives 4 and 40 gives 4. The tubes are spread
		// evenly over a width of 1.5 per tube centred on 0; for 4 tubes half is 3 and distance
		// 1.2, so they sit at x -1.8, -0.6, 0.6 and 1.8.
		int h_num = (s_num - 1) / 10 + 1;
		float half = 1.5f * h_num / 2;
		float distance = half * 2 / (h_num + 1);
		for (int i = 1; i <= h_num; i++)
		{
			GameObject gg = Instantiate(Section_Prefab.transform.Find("Tube").gameObject);

			if (i != h_num)
			{

			}
			else if (s_num % 10 != 0)
			{
				gg.transform.Find("Body").localScale = new Vector3(1, (s_num % 10) * 0.1f, 0);
				gg.transform.Find("Up").position =
					new Vector3(gg.transform.Find("Up").position.x,
								gg.transform.Find("Body/Left").position.y +
								gg.transform.Find("Body/Left").GetComponent<SpriteRenderer>().bounds.size.y / 2,
								0);
				for (int j = (s_num % 10) + 1; j <= 10; j++)
				{
					gg.transform.Find("Ball/" + j).gameObject.SetActive(false);
				}
			}

			foreach (Transform child in gg.transform.Find("Ball"))
			{
				child.GetComponent<BoxCollider2D>().enabled = false;
				child.Find("Enter").gameObject.SetActive(true);

			}
			gg.name = "" + i;
			gg.transform.position = new Vector3(-half + distance * i , 2.2f, 0);
			gg.transform.parent = tubeGo.transform;
			// Answer tubes start hidden and are revealed when the matching digit reaches them.
			gg.SetActive(false);
		}

		// A two-digit answer is split: a tens copy such as "  30" flies to tube 1 and reveals
		// every full tube, then a ones copy flies to the partial tube, or fades over the last full
		// tube when the ones digit is 0.
		if (s_num >= 10)
		{
			iTween.MoveTo(numberGo , iTween.Hash("y", 4.85f, "easeType","Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.7f);

			GameObject tens = Instantiate(numberGo.transform.Find("1/Num").gameObject);
			tens.transform.position = numberGo.transform.Find("1/Num").position;
			tens.transform.GetComponent<TextMesh>().text = "  " + (s_num / 10 * 10);
			tens.transform.GetComponent<TextMesh>().color = new Vector4(54f/255, 180f/255, 187f/255, 1f);

			numberGo.transform.Find("1/Num").GetComponent<TextMesh>().color = Color.gray;

			iTween.MoveTo(tens, iTween.Hash("x", tubeGo.transform.Find("1").transform.position.x, 
				"y", tubeGo.transform.Find("1").transform.position.y, "easeType", "Linear", "time", 0.8f));

			yield return new WaitForSeconds(0.8f);
			Destroy(tens);

			for (int i = 1; i <= (s_num / 10); i++)
			{
				tubeGo.transform.Find(i.ToString()).gameObject.SetActive(true);
			}

			
			GameObject ones = Instantiate(numberGo.transform.Find("2/Num").gameObject);
			ones.transform.position = numberGo.transform.Find("2/Num").position;
			ones.transform.GetComponent<TextMesh>().text = (s_num % 10).ToString() ;
			ones.transform.GetComponent<TextMesh>().color = new Vector4(54f/255, 180f/255, 187f/255, 1f);

			numberGo.transform.Find("2/Num").GetComponent<TextMesh>().color = Color.gray;

			if (s_num % 10 != 0)
			{
				iTween.MoveTo(ones, iTween.Hash("x", tubeGo.transform.Find((s_num / 10 + 1) + "").transform.position.x, "y", tubeGo.transform.Find((s_num / 10 + 1) + "").transform.position.y, "easeType", "Linear", "time", 0.8f));
			}
			else
			{
				iTween.ColorTo(ones, iTween.Hash("a",0, "easeType","Linear", "time", 0.5f));
				iTween.MoveTo(ones, iTween.Hash("x", tubeGo.transform.Find((s_num / 10).ToString()).transform.position.x, "y", tubeGo.transform.Find((s_num / 10).ToString()).transform.position.y, "easeType", "Linear", "time", 0.8f));
			}


			yield return new WaitForSeconds(0.8f);
			Destroy(ones);

			if (s_num % 10 != 0)
			{
				tubeGo.transform.Find((s_num / 10 + 1).ToString()).gameObject.SetActive(true);
			}	

		}
		else 
		{
			// A one-digit answer has only tube 1, so the whole number display flies there.
			iTween.MoveTo(numberGo , iTween.Hash("x", tubeGo.transform.Find("1").transform.position.x , "y", 
				tubeGo.transform.Find("1").transform.position.y, 
				"easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			numberGo.SetActive(false);
			tubeGo.transform.Find("1").gameObject.SetActive(true);
		}

		numberGo.SetActive(false);

		// One-by-one check: balls 1 to right_num fill tube slots in order, or only s_num + 1 balls
		// when the answer is too small, so the first ball that doesn't fit is shown.
		if (typeArr[m_currentTest] == "One")
		{
			int move_num;
			if(s_num >= right_num)
			{
				move_num = right_num;
			}
			else
			{
				move_num = s_num + 1;
			}
			 
			for(int i = 1; i <= move_num ; i++)
			{
				GameObject gg = allBallGo.transform.Find(i.ToString()).gameObject;
				gg.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
				gg.GetComponent<SpriteRenderer>().sortingOrder += 5;
				// Ball i goes to tube (i - 1) / 10 + 1 at slot i % 10, with 0 meaning slot 10:
				// ball 23 lands in tube 3 slot 3 and ball 20 in tube 2 slot 10.
				int dd = (i - 1) / 10 + 1;
				int hh = i % 10;
				if (hh == 0)
				{
					hh = 10;
				}
				// When s_num is a multiple of 10 and too small, there is no tube for the extra
				// ball, so it is dropped on top of the last full tube above slot 10.
				bool aaoo = s_num % 10 == 0 && s_num < right_num && i == move_num;
				if(aaoo)
				{
					iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((dd - 1) + "/Up").position.x, "y", tubeGo.transform.Find((dd - 1) + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					gg.transform.position = new Vector3(tubeGo.transform.Find((dd - 1) + "/Up").position.x, tubeGo.transform.Find((dd - 1) + "/Up").position.y + 0.455f, 0);
					gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
					iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((dd - 1) + "/Ball/10").position.x, "y", tubeGo.transform.Find((dd - 1) + "/Ball/10").position.y + 0.455f, "easeType", "Linear", "speed", 5f));

				}
				else
				{
					iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find(dd + "/Up").position.x, "y", tubeGo.transform.Find(dd + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					gg.transform.position = new Vector3(tubeGo.transform.Find((dd) + "/Up").position.x, tubeGo.transform.Find((dd) + "/Up").position.y + 0.3f, 0);
					gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
					iTween.MoveTo(gg, iTween.Hash("position", tubeGo.transform.Find(dd + "/Ball/" + hh).position, "easeType", "Linear", "speed" , 5f));

				}

			}
			
			yield return new WaitForSeconds(1);
			
			// Too large: the empty slots past the placed balls blink their False marker on, off,
			// on, off, 0.2 seconds apart.
			if (s_num > right_num)
			{
				isMove = false;
				m_currentTestIsCorrect = false;
				for(int j = 0; j < 4; j++)
				{
					bool flag;
					if(j % 2 == 0)
					{
						flag = true;
					}
					else 
					{
						flag = false;
					}

					for(int i = move_num + 1 ; i <= s_num ; i++)
					{
						int dd = (i - 1) / 10 + 1;
						int hh = i % 10;
						if (hh == 0)
						{
							hh = 10;
						}
						tubeGo.transform.Find(dd + "/Ball/" + hh + "/False").gameObject.SetActive(flag);
					}
					yield return new WaitForSeconds(0.2f);

				}

			}
			else if(s_num < right_num)
			{
				isMove = true;
				m_currentTestIsCorrect = false;
				GameObject change_ball = allBallGo.transform.Find(move_num.ToString()).gameObject;
				for(int i = 0; i < 4; i++)
				{
					if(i % 2 == 0)
					{
						change_ball.GetComponent<SpriteRenderer>().color = Color.red;
					}
					else 
					{
						change_ball.GetComponent<SpriteRenderer>().color = Color.white;
					}
					yield return new WaitForSeconds(0.2f);
					
				}
				iTween.RotateTo(change_ball, iTween.Hash("z", 90, "easeType", "Linear", "time", 0.5f));
				iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x -0.37f, "y", change_ball.transform.position.y - 0.1f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.5f, "y", -3f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
				change_ball.transform.eulerAngles = Vector3.zero;

				Vector3 mostLeft_p = change_ball.transform.position;
				for(int i = s_num + 1 ; i <= right_num ; i++)
				{
					if(mostLeft_p.x > allBallGo.transform.Find(i + "").position.x)
					{
						mostLeft_p = allBallGo.transform.Find(i + "").position;
					}
				}

				p_player.transform.position = new Vector3(-9f, 
											mostLeft_p.y - Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y / 2
											+ p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
				p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0, 0);

			}
			else 
			{
				m_currentTestIsCorrect = true;

			}


		}
		else if (typeArr[m_currentTest] == "Ten")
		{
			
			// Number of shown ten-tubes to move into answer tubes. When s_num >= right_num both
			// arms give right_num / 10 (40 gives 4, 37 gives 3). When too small it is the count of
			// answer tubes they reach: right 37 with typed 25 gives 3, the third landing in a
			// five-slot tube.
			int move_num;
			if(s_num >= right_num)
			{
				if (right_num % 10 == 0)
				{
					move_num = (right_num - 1) / 10 + 1;
				}
				else
				{
					move_num = (right_num - 1) / 10;
				}
			}
			else
			{
				if (right_num / 10 > s_num / 10)
				{
					move_num = (s_num - 1) / 10 + 1;
				}
				else if (right_num / 10 == s_num / 10 && s_num % 10 == 0)
				{
					move_num = (s_num - 1) / 10 + 1;
				}
				else
				{
					move_num = (s_num - 1) / 10;
				}
			}

			for(int i = 1; i <= move_num ; i++)
			{
				GameObject gg = allBallGo.transform.Find((i * 10).ToString()).gameObject;            
				iTween.MoveTo(gg, iTween.Hash("position", tubeGo.transform.Find(i + "").position, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.3f);
			}

			yield return new WaitForSeconds(0.7f);
			// The answer covers all of the target's full tubes, so loose balls are moved next,
			// each to the target's partial tube index dd. When right_num % 10 is 0 and the answer
			// is not smaller, move_num is 0 and no ball moves.
			if (right_num / 10 <= s_num / 10 )
			{
				if (right_num <= s_num)
				{
					move_num = right_num % 10;
				}
				else
				{
					move_num = s_num % 10 + 1;
				}
				
				for(int i = 1; i <= move_num ; i++)
				{
					GameObject gg = allBallGo.transform.Find(i.ToString()).gameObject;
					gg.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
					gg.GetComponent<SpriteRenderer>().sortingOrder += 5;
					int dd = (right_num - 1) / 10 + 1;
					int hh = i % 10;
					if (hh == 0)
					{
						hh = 10;
					}
					// A typed multiple of 10 leaves no partial answer tube: for typed 30 and
					// target 35, dd is 4 but only 3 tubes exist, so the one extra ball is dropped
					// on top of tube 3.
					if (s_num % 10 == 0 && s_num < right_num && i == move_num)
					{
						iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((dd - 1) + "/Up").position.x, "y", tubeGo.transform.Find((dd - 1) + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
						yield return new WaitForSeconds(0.5f);
						gg.transform.position = new Vector3(tubeGo.transform.Find((dd - 1) + "/Up").position.x, tubeGo.transform.Find((dd - 1) + "/Up").position.y + 0.455f, 0);
						gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;

						iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((dd - 1) + "/Ball/10").position.x, "y", tubeGo.transform.Find((dd - 1) + "/Ball/10").position.y + 0.455f, "easeType", "Linear", "speed", 5f));
					}
					else
					{
						iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find(dd + "/Up").position.x, "y", tubeGo.transform.Find(dd + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
						yield return new WaitForSeconds(0.5f);
						gg.transform.position = new Vector3(tubeGo.transform.Find((dd) + "/Up").position.x, tubeGo.transform.Find((dd) + "/Up").position.y + 0.3f, 0);
						gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
						iTween.MoveTo(gg, iTween.Hash("position", tubeGo.transform.Find(dd + "/Ball/" + hh).position, "easeType", "Linear", "speed" , 5f));
					}
				}

				yield return new WaitForSeconds(1);

				// Same too-large blinking as the one-by-one branch, over slots right_num + 1 to
				// s_num.
				if (s_num > right_num)
				{
					isMove = false;
					m_currentTestIsCorrect = false;
					for(int j = 0; j < 4; j++)
					{
						bool flag;
						if(j % 2 == 0)
						{
							flag = true;
						}
						else 
						{
							flag = false;
						}

						for(int i = right_num + 1 ; i <= s_num ; i++)
						{
							int dd = (i - 1) / 10 + 1;
							int hh = i % 10;
							if (hh == 0)
							{
								hh = 10;
							}
							tubeGo.transform.Find(dd + "/Ball/" + hh + "/False").gameObject.SetActive(flag);
						}
						yield return new WaitForSeconds(0.2f);

					}

				}
				else if(s_num < right_num)
				{
					isMove = true;
					m_currentTestIsCorrect = false;
					GameObject change_ball = allBallGo.transform.Find(move_num.ToString()).gameObject;
					for(int i = 0; i < 4; i++)
					{
						if(i % 2 == 0)
						{
							change_ball.GetComponent<SpriteRenderer>().color = Color.red;
						}
						else 
						{
							change_ball.GetComponent<SpriteRenderer>().color = Color.white;
						}
						yield return new WaitForSeconds(0.2f);
						
					}
					iTween.RotateTo(change_ball, iTween.Hash("z", 90, "easeType", "Linear", "time", 0.5f));
					iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x -0.37f, "y", change_ball.transform.position.y - 0.1f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.5f, "y", -3f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
					change_ball.transform.eulerAngles = Vector3.zero;							
					Vector3 mostLeft_p = change_ball.transform.position;
					
					// Only loose balls that were never moved are considered for the player's next
					// position.
					for(int i = s_num % 10 + 1 ; i <= right_num % 10 ; i++)
					{
						if(mostLeft_p.x > allBallGo.transform.Find(i + "").position.x)
						{
							mostLeft_p = allBallGo.transform.Find(i + "").position;
						}
					}

				
					p_player.transform.position = new Vector3(-9f, 
						mostLeft_p.y + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
					p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0, 0);

				}
				else {
					m_currentTestIsCorrect = true;
				}
			}
			else
			{
				m_currentTestIsCorrect = false;

				if (s_num % 10 != 0)
				{
					for(int j = 0; j < 4; j++)
					{
						for(int i = s_num % 10 + 1 ; i <= 10 ; i++)
						{
							if(j % 2 == 0)
							{
								allBallGo.transform.Find((move_num * 10).ToString() + "/Ball/" + i).GetComponent<SpriteRenderer>().color = Color.red;
							}
							else 
							{
								allBallGo.transform.Find((move_num * 10).ToString() + "/Ball/" + i).GetComponent<SpriteRenderer>().color = Color.white;
							}
						}

						yield return new WaitForSeconds(0.2f);
					}
				}

				// Example: target 40 with typed 35 moves all four shown tubes and has no loose
				// balls, so nothing is left to aim the player at.
				if(right_num % 10 == 0 && right_num / 10 - 1== s_num / 10 && s_num % 10 != 0)
				{
					isMove = false;
				}
				else
				{
					isMove = true;
					// Starts at x 8 so any remaining ball or unmoved shown tube further left
					// replaces it; tubes come from index (s_num - 1) / 10 + 2, past those already
					// moved.
					Vector3 mostLeft_p = new Vector3(8,0,0);
					bool isLarge = false; 
					for(int i = 1 ; i <= right_num % 10 ; i++)
					{
						if(mostLeft_p.x > allBallGo.transform.Find(i + "").position.x)
						{
							mostLeft_p = allBallGo.transform.Find(i + "").position;
						}
					}

					for(int i = ((s_num - 1)/10 + 2) ; i <= (right_num / 10) ; i++)
					{
						if(mostLeft_p.x > allBallGo.transform.Find((i * 10) + "").position.x)
						{
							mostLeft_p = allBallGo.transform.Find((i * 10) + "").position;
							isLarge = true;
						}
					}

					// A tube being leftmost uses a fixed 0.5 offset; a ball uses the ball and
					// player sprite heights to line their bottoms up.
					if(isLarge)
					{
						p_player.transform.position = new Vector3(-9f,
																mostLeft_p.y - 0.5f,
																0);
					}
					else 
					{
						p_player.transform.position = new Vector3(-9f,
																mostLeft_p.y - Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y / 2
																+ p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2,
																0);
					}
					p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0, 0);
				}
			}

		}
		
		// Any mismatch counts as wrong, whichever branch ran above.
		if(s_num != right_num)
		{
			m_currentTestIsCorrect = false;
		}
		
		yield return new WaitForSeconds(0.5f);

		Finish();
	}

	/// <summary>
	/// Success advances to the next test and reports progress as a fraction, so after the third
	/// correct test the bar gets 3/7, about 0.43. Failure keeps m_currentTest unchanged and, when
	/// isMove is false, moves the player back to the left beacon.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect) {
				m_currentTest++;
				float level = (float) m_currentTest / (float) m_maxTest;
				UpdatePlayerOnSuccess();
				UpdateStatusBarOnSuccess(level);
		}
		else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
			if (!isMove)
			{
				p_player.transform.position = p_beaconMiddle.transform.position;
				p_player.transform.position = p_beaconLeft.transform.position;
			}

		}
	}

	/// <summary>
	/// Waits one second, then hands over to OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}

	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();

	}

	/// <summary>
	/// Destroying parentGo also removes the answer tubes, which StartAnimation parents under it;
	/// the rebuild reuses numArr[m_currentTest] with fresh random positions.
	/// </summary>
	protected override void NewTest()
	{

		Destroy(parentGo);
		BuildSectionUI();
	}

	/// <summary>
	/// Ignored during the check animation; otherwise clears any tablet hover and confirm button and
	/// rebuilds the same test.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (m_duringAnimation)
			return;
		// Recreate the current test so that it's essentially reset.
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
