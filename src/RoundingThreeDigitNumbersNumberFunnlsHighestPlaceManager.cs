/*
 * Runs a rounding exercise. Each test shows a two- or three-digit number, a step value of 10 or
 * 100 and a seven-tick number line, and the player rounds the number to that step. Depending on
 * the level, the player clicks a digit and then a tick, clicks a tick directly, or types the
 * answer on an on-screen keyboard. InitGameVariables fills the per-test number and place arrays
 * once, and BuildSectionUI builds the scene for m_currentTest from them. NewTest and
 * RedoCurrentTest destroy that scene and rebuild it. Pointer input goes through MouseActions to
 * MouseEnter, MouseExit and MouseDown, and MouseDown starts a coroutine chain (ClickAnimation, or
 * MoveNum then StartAnimation) that shows the result and ends in Finish, while m_duringAnimation
 * blocks all input.
 */
using UnityEngine;
using System.Collections;

public class RoundingThreeDigitNumbersNumberFunnlsHighestPlaceManager : SectionManager
{
	/// <summary>
	/// Number of tests per round. InitGameVariables raises it to 7 for level 0 before sizing the
	/// arrays, and Finish divides by it to get the progress fraction.
	/// </summary>
	private int m_maxTest = 6;
	
	
	private GameObject groundGo;
	private GameObject upTextGo;
	private GameObject numGo;
	private GameObject redSquareGo;
	private GameObject numButtonGo;
	private GameObject clickButtonGo;
	private GameObject keyboardGo;
	/// <summary>
	/// Answer slots that the keyboard fills at levels above 2: a "Tens" or "Hundreds" clone whose
	/// children 0, 1, 2 each hold a Num text and White and Gray markers.
	/// </summary>
	private GameObject k_numGo;
	/// <summary>
	/// Index of the keyboard slot being filled. It runs from 0 up to 3 + decimalArr[m_currentTest],
	/// so slots 0-1 when rounding to tens and 0-2 when rounding to hundreds.
	/// </summary>
	private int clickNum;
	/// <summary>
	/// Index, 1 to 5, of the number-line tick that carries the number rounded down; tick
	/// positionNum + 1 carries it rounded up. It is drawn again on every build.
	/// </summary>
	private int positionNum;
	/// <summary>
	/// Test numbers, one per test, stored as floats but always whole; every digit calculation casts
	/// them to int first.
	/// </summary>
	private float[] numArr;
	/// <summary>
	/// Rounding place per test: -2 rounds to tens and -1 to hundreds. The step is 10^(d + 3), so 10
	/// or 100, and -d is the name of the numGo digit child for that place.
	/// </summary>
	private int[] decimalArr;
	
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Input lock. Every coroutine sets it at its start, MouseActions and RedoCurrentTest check it
	/// first, and BuildSectionUI clears it for each new build.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	private bool m_isDown;
	/// <summary>
	/// Object last entered or pressed. MouseEnter sets it together with m_isDown and MouseExit
	/// clears it; the tablet press-and-release logic only accepts an up or exit on this same
	/// object.
	/// </summary>
	private GameObject m_obj;
	
	private GameObject GroundPrefab;
	private GameObject UpTextPrefab;
	private GameObject NumPrefab;
	private GameObject RedSquarePrefab;
	private GameObject YellowBowlPrefab;
	private GameObject NumButtonPrefab;
	private GameObject KeyboardPrefab;
	
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// On tablets below level 3, the highlighted candidate that the confirm button passes to
	/// MouseDown.
	/// </summary>
	private GameObject m_confirmedResult;
	
	/// <summary>
	/// Place labels shown on the keyboard's Chinese text. The member index is 3 + decimalArr -
	/// clickNum, the power of ten of the slot being filled, so slot 0 of a three-digit answer shows
	/// index 2 and slot 0 of a two-digit answer shows index 1.
	/// </summary>
	private enum k_Chinese
	{
		个位,
		十位,
		百位,
		千位
	};
	
	// Use this for initialization
	private void Start () 
	{
		BuildCommonUI();
		
		// The prefabs must be loaded and the arrays filled before BuildSectionUI, because it
		// instantiates those prefabs and reads numArr and decimalArr at index m_currentTest.
		LoadAssetBundle();
		InitAllfont();
		
		InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	private void Update () 
	{
	}
	
	protected override void LoadAssetBundle()
	{
		// Each cast with as yields null when the named asset is not a GameObject; that null only
		// shows up later, when BuildSectionUI or StartAnimation instantiates the prefab.
		GroundPrefab    = p_assetBundle.LoadAsset("section5_Ground") as GameObject;
		UpTextPrefab    = p_assetBundle.LoadAsset("section5_UpText") as GameObject;
		NumPrefab       = p_assetBundle.LoadAsset("section5_Num") as GameObject;
		RedSquarePrefab = p_assetBundle.LoadAsset("section5_RedSquare") as GameObject;
		YellowBowlPrefab = p_assetBundle.LoadAsset("section5_YellowBowl") as GameObject;
		NumButtonPrefab = p_assetBundle.LoadAsset("section5_NumButton") as GameObject;
		KeyboardPrefab = p_assetBundle.LoadAsset("section5_Keyboard") as GameObject;

	}
	
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		// Level 0 gets one extra test. This must come before the allocation below so that both
		// arrays have m_maxTest entries.
		if (m_currentLevel == 0)
		{
			m_maxTest = 7;
		}
		
		numArr = new float[m_maxTest];
		decimalArr = new int[m_maxTest];
		
		for (int i = 0; i < m_maxTest; i++) 
		{
			if (m_currentLevel == 0) 
			{
				// Random.Range with int arguments excludes the upper bound, so this draws 10 to
				// 99, to be rounded to tens (-2).
				int num = Random.Range (10,100);
				numArr[i] = num;
				
				decimalArr[i] = -2;
			}
			else if (m_currentLevel == 1) 
			{
				// Draws 100 to 999, to be rounded to hundreds (-1).
				int num = Random.Range (100,1000);
				numArr[i] = num;
				
				decimalArr[i] = -1;
			}
			else if (m_currentLevel == 2) 
			{
				// Draws -2 or -1 (upper bound excluded), and the number's digit count is then
				// matched to that place.
				decimalArr[i] = Random.Range (-2,0);
				
				if (decimalArr[i] == -2) {
					int num = Random.Range(10, 100);
					numArr[i] = num;
				}
				else if (decimalArr[i] == -1) {
					int num = Random.Range(100, 1000);
					numArr[i] = num;
				}
			}
			else if (m_currentLevel == 3)
			{
				decimalArr[i] = -2;
				
				// The excluded bound 95 makes 94 the largest number, which rounds to 90. This
				// keeps the answer at the two digits the Tens slots hold; 95 would round to 100.
				int num = Random.Range(10, 95);
				numArr[i] = num;
			}
			else if (m_currentLevel == 4)
			{
				decimalArr[i] = -1;
				
				// The largest number is 949, which rounds to 900, so the answer fits the three
				// Hundreds slots.
				int num = Random.Range (100, 950);
				numArr[i] = num;
			}
		}
	}
	
	private void InitAllfont()
	{
	}
	
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}
	
	protected override void BuildSectionUI()
	{
		p_player.transform.localPosition = new Vector3(-9f, -3f, 0f);
		p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 15;
		//Init BG
		GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset("BG") as Sprite;
		// Clearing the lock here lets input through again after a finished or redone test.
		m_duringAnimation = false;
		
		// Keyboard entry restarts at slot 0.
		clickNum = 0;
		
		groundGo = Instantiate(GroundPrefab);
		numGo = Instantiate(NumPrefab);
		upTextGo = Instantiate(UpTextPrefab);
		// Shows the step 10^(d + 3): 10 for -2 and 100 for -1.
		upTextGo.transform.Find("Num").GetComponent<TextMesh>().text = Mathf.Pow(10, decimalArr[m_currentTest] + 3).ToString();
		
		// Splits the number into digit children 0 (thousands) to 3 (ones), where digit i is num %
		// 10^(4-i) / 10^(3-i). For 347 the children read 0, 3, 4, 7.
		for (int i = 0; i < 4; i++) 
		{
			int num = (int)numArr[m_currentTest];
			numGo.transform.Find(i.ToString()).GetComponent<TextMesh>().text = 
				(num % (int)Mathf.Pow (10, 4-i) / (int)Mathf.Pow (10, 3-i)).ToString();
		}
		
		numGo.transform.GetComponent<TextMesh>().text = numArr[m_currentTest].ToString();
		// For four-digit values the full text is rebuilt from the digit children in the form
		// d,ddd.
		if (numArr[m_currentTest] >= 1000) 
		{
			numGo.transform.GetComponent<TextMesh>().text = null;
			for (int i = 0; i < 4; i++)
			{
				numGo.transform.GetComponent<TextMesh>().text += numGo.transform.Find(i.ToString()).GetComponent<TextMesh>().text;
				
				if (i == 0)
					numGo.transform.GetComponent<TextMesh>().text += ",";
			}
		}
		
		// Every level except 2 shows the number line and its dashed marker straight away.
		if (m_currentLevel < 2 || m_currentLevel > 2)
		{
			groundGo.transform.Find ("Dashed").gameObject.SetActive(true);
			
			// Random.Range(1, 6) gives 1 to 5, so both candidate ticks, positionNum and
			// positionNum + 1, always fall within ticks 0 to 6.
			positionNum = Random.Range(1, 6);
			float firstNum = 0f;
			
			for (int i = 0; i < 7; i++)
			{
				// firstNum is the value of tick 0: the number truncated to the step, minus
				// positionNum steps. For 347, step 100 and positionNum 2 it is 300 - 200 = 100, so
				// the ticks read 100 to 700, tick 2 is 300 and tick 3 is 400. Small numbers can
				// give negative labels; 12 with step 10 and positionNum 5 starts at -40.
				firstNum = (int)numArr[m_currentTest] / (int)Mathf.Pow (10, decimalArr[m_currentTest] + 3) * Mathf.Pow (10, decimalArr[m_currentTest] + 3) 
					- positionNum * Mathf.Pow (10, decimalArr[m_currentTest] + 3);
				
				float mainText = firstNum + i * Mathf.Pow (10, decimalArr[m_currentTest] + 3);
				
				groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text =
					mainText.ToString();
				
				// Labels of four or more digits are rewritten from their last four digits with a
				// thousands comma. A leading 1 is added when the value is 10000 or more.
				if (Mathf.Abs(mainText) >= 1000) 
				{
					groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text = string.Empty;
					
					if (mainText >= 10000)
						groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text = "1";
					
					for (int j = 0; j < 4; j++)
					{
						groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text +=
							((int)mainText % (int)Mathf.Pow (10, 4-j) / (int)Mathf.Pow (10, 3-j)).ToString();
						
						if (j == 0)
							groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text +=",";
					}
				}
			}
		}
		
		if (m_currentLevel == 2) 
		{	
			// Level 2 first asks for the rounding place. The number line stays hidden while its
			// labels are still filled below, and ClickAnimation reveals it after a correct digit
			// pick.
			groundGo.SetActive(false);
			
			// All four digit children are made active but invisible; MouseEnter later shows only
			// the hovered one.
			for (int numCount = 0; numCount < 4; numCount++) 
			{
				numGo.transform.Find(numCount.ToString()).gameObject.SetActive(true);
				numGo.transform.Find(numCount.ToString()).GetComponent<MeshRenderer>().enabled = false;
			}
			
			numGo.transform.Find("0").GetComponent<MeshRenderer>().enabled = true;
			
			positionNum = Random.Range(1, 6);
			float firstNum = 0f;
			
			for (int lineCount = 0; lineCount < 7; lineCount++)
			{
				firstNum = (int)numArr[m_currentTest] / (int)Mathf.Pow (10, decimalArr[m_currentTest] + 3) * Mathf.Pow (10, decimalArr[m_currentTest] + 3) 
					- positionNum * Mathf.Pow (10, decimalArr[m_currentTest] + 3);
				
				float mainText = firstNum + lineCount * Mathf.Pow (10, decimalArr[m_currentTest] + 3);
				
				groundGo.transform.Find("NumberOfLine/" + lineCount.ToString() + "/Num").GetComponent<TextMesh>().text =
					mainText.ToString();
				
				if (Mathf.Abs(mainText) >= 1000) 
				{
					groundGo.transform.Find("NumberOfLine/" + lineCount.ToString() + "/Num").GetComponent<TextMesh>().text = string.Empty;
					
					if (mainText >= 10000)
						groundGo.transform.Find("NumberOfLine/" + lineCount.ToString() + "/Num").GetComponent<TextMesh>().text = "1";
					
					for (int numCount = 0; numCount < 4; numCount++)
					{
						groundGo.transform.Find("NumberOfLine/" + lineCount.ToString() + "/Num").GetComponent<TextMesh>().text +=
							((int)mainText % (int)Mathf.Pow (10, 4-numCount) / (int)Mathf.Pow (10, 3-numCount)).ToString();
						
						if (numCount == 0)
							groundGo.transform.Find("NumberOfLine/" + lineCount.ToString() + "/Num").GetComponent<TextMesh>().text +=",";
					}
				}
			}
			
			// For numbers under 1000 the thousands child is removed and the text is padded with
			// spaces; for numbers under 100 the hundreds child is removed as well and more padding
			// is added.
			if (numArr[m_currentTest] < 1000) 
			{
				numGo.transform.GetComponent<TextMesh>().text = "   " + numGo.transform.GetComponent<TextMesh>().text;
				numGo.transform.Find("0").gameObject.SetActive(false);
			}
			
			if (numArr[m_currentTest] < 100) 
			{
				numGo.transform.GetComponent<TextMesh>().text = "  " + numGo.transform.GetComponent<TextMesh>().text;
				numGo.transform.Find("1").gameObject.SetActive(false);
			}
		}
		
		// Levels 3 and 4 hide the number line and ask for the rounded answer on the keyboard, one
		// digit per slot.
		if (m_currentLevel > 2) 
		{		
			groundGo.SetActive(false);
			keyboardGo = Instantiate(KeyboardPrefab.transform.Find("TensKeyboard").gameObject);
			if (decimalArr[m_currentTest] == -2) {
				k_numGo = Instantiate(KeyboardPrefab.transform.Find("Tens").gameObject);
			}
			else {
				k_numGo = Instantiate(KeyboardPrefab.transform.Find("Hundreds").gameObject);
			}
			k_numGo.transform.position = new Vector3(0f, -3f, 0f);
			// The keyboard sits over slot clickNum (0 here), and its Chinese text names that
			// slot's place.
			keyboardGo.transform.position = new Vector3(k_numGo.transform.Find(clickNum.ToString()).position.x, -1.4f, 0);
			keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = 
				((k_Chinese)(3 + decimalArr[m_currentTest] - clickNum)).ToString();
			
			// Moves the digit child for the rounding place to a fixed local offset; MoveNum later
			// flies the step value to this child's x.
			if (decimalArr[m_currentTest] == -1) {
				numGo.transform.Find("1").localPosition = new Vector3(-0.392f, 0f, 0f);
			}
			if (decimalArr[m_currentTest] == -2) {
				numGo.transform.Find("2").localPosition = new Vector3(-0.196f, 0f, 0f);
			}
			// The 0 key is disabled and dimmed while slot 0 is being filled, so an answer cannot
			// start with 0. MouseDown enables it after the first digit and disables it again when
			// Back returns to slot 0.
			keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
			keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
			keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
		}
	}

	/// <summary>
	/// Tablet input. Below level 3 a tap only highlights a candidate and shows the confirm button,
	/// and pressing confirm performs the action. From level 3 up a press highlights and a release
	/// on the same object acts, so sliding off the object cancels it.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		if (m_currentLevel < 3)
		{
			if (sender != p_iOSConfirmButton)
			{
				if (eventString == "enter")
				{					
					// Only one candidate is highlighted at a time, so the previous one is
					// unhighlighted first.
					if (m_confirmedResult)
					{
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
			
			if (sender == p_iOSConfirmButton && eventString == "down")
			{
				MouseDown(m_confirmedResult);
				ChangeiOSConfirmButton(false);
			}
		}
		else 
		{
			if (eventString == "down")
			{
				MouseEnter(sender);
			}
			
			// MouseEnter set m_obj on the down and MouseExit clears it, so an up acts only if no
			// exit came in between. MouseExit runs before MouseDown here to drop the highlight
			// first.
			if (eventString == "up" && m_obj == sender)
			{
				MouseExit(sender);
				MouseDown (sender);
			}
			
			if (eventString == "exit" && m_obj == sender) 
			{
				MouseExit(sender);
			}
		}
	}
	
	/// <summary>
	/// Entry point for every pointer event. Events are dropped while a coroutine runs;
	/// base.MouseActions runs next and may set p_blocked, which stops all handling here. Redo is
	/// checked before the status-bar filter, so it still works if the redo button sits on the
	/// status bar.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation) 
		{
			return;
		}
		
		base.MouseActions(sender, eventString);	
		
		if (p_blocked) 
		{ 
			return; 
		}
		
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		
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
			// On desktop, enter highlights, down acts, and any other event, such as exit or up,
			// clears the highlight.
			if (eventString == "enter")
			{
				MouseEnter(sender);
			}
			else if (eventString == "down")
			{
				MouseDown(sender);
			}
			else
			{
				MouseExit(sender);
			}
		}
	}
	
	/// <summary>
	/// Dispatches a press by the sender's parent: a numGo digit, a number-line tick (a child of
	/// NumberOfLine under groundGo), a number button or a keyboard key. Each branch that completes
	/// an answer sets m_currentTestIsCorrect and starts the coroutine that shows it.
	/// </summary>
	private void MouseDown(GameObject sender) 
	{
		if (sender.transform.parent == numGo.transform)
		{
			
			// The correct digit is the child named -d: 2 (tens) when rounding to tens, 1
			// (hundreds) when rounding to hundreds.
			if (sender.name != (decimalArr[m_currentTest] * -1).ToString()) 
			{
				m_currentTestIsCorrect = false;
			}
			else 
			{
				m_currentTestIsCorrect = true;
				groundGo.SetActive (true);
			}
		
			StartCoroutine(ClickAnimation());
		}
		else if (sender.transform.parent.parent == groundGo.transform)
		{
			
			// round is the digit just below the rounding place: num % step / (step / 10). For 347
			// rounded to hundreds it is 47 / 10 = 4, so the answer is tick positionNum (300). For
			// 372 it is 7, so the answer is tick positionNum + 1 (400).
			float round = (int)numArr[m_currentTest] % (int)Mathf.Pow (10, decimalArr[m_currentTest] + 3) 
				/ (int)Mathf.Pow (10, decimalArr[m_currentTest] + 2);
			
			if (round < 5 && sender.name == positionNum.ToString())
			{
				m_currentTestIsCorrect = true;
			}
			else if (round >= 5 && sender.name == (positionNum + 1).ToString()) 
			{
				m_currentTestIsCorrect = true;
			}
			else 
			{
				m_currentTestIsCorrect = false;
			}
			
			groundGo.transform.Find("Dashed").gameObject.SetActive(false);
			// Level 3 skips MoveNum and goes straight to the drop that shows the result.
			if (m_currentLevel == 3) 
			{
				StartCoroutine(StartAnimation(sender));
			}
			else 
			{
				StartCoroutine (MoveNum(sender));
			}
		}
		else if (numButtonGo)
		{
			if (sender.transform.parent == numButtonGo.transform) 
			{
				sender.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
				clickButtonGo = sender;
				
				for (int i = 0; i < 4; i++) 
				{
					GameObject go = numButtonGo.transform.Find(i.ToString()).gameObject;
					
					if (go == sender) 
					{
						go.transform.GetComponent<SpriteRenderer>().enabled = false;
					}
					else 
					{
						go.SetActive(false);
					}
				}
				
				StartCoroutine(MoveNum(sender));
			}
		}
		else if (keyboardGo)
		{
			if (sender.transform.parent == keyboardGo.transform) 
			{
				// A digit key writes its own name into the current slot. For 350 rounded to
				// hundreds: 3 fills slot 0 and clickNum becomes 1, 5 fills slot 1 and clickNum
				// becomes 2, then 0 fills slot 2. At that point 2 <= 2 + (-1) fails, the keyboard
				// hides and MoveNum starts.
				if (sender.name != "Back") 
				{
					keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = true;
					keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = Vector4.one;
					keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 1f);
					k_numGo.transform.Find(clickNum.ToString() + "/White").gameObject.SetActive(false);
					k_numGo.transform.Find(clickNum.ToString() + "/Num").GetComponent<TextMesh>().text = 
						sender.name;
					
					if (clickNum == 0) 
					{
						keyboardGo.transform.Find("Back").gameObject.SetActive(true);
					}
					
					// 2 + d is the index of the last slot minus one (0 for tens, 1 for hundreds),
					// so the keyboard advances only while a later slot remains.
					if (clickNum <= 2 + decimalArr[m_currentTest]) 
					{
						clickNum++;
						k_numGo.transform.Find(clickNum.ToString() + "/White").gameObject.SetActive(true);
						k_numGo.transform.Find(clickNum.ToString() + "/Gray").gameObject.SetActive(false);
						
						keyboardGo.transform.position = new Vector3(k_numGo.transform.Find(clickNum.ToString()).position.x,
							                                        keyboardGo.transform.position.y, 0);
						keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = 
							((k_Chinese)(3 + decimalArr[m_currentTest] - clickNum)).ToString();
					}
					else 
					{
						keyboardGo.SetActive(false);
						StartCoroutine(MoveNum(sender));
					}
				}
				else 
				{
					// Back does nothing at slot 0. Otherwise it greys the current slot, steps back
					// one slot, erases the digit there and moves the keyboard and place label
					// back. Back hides itself on reaching slot 0, where the 0 key is disabled
					// again.
					if (clickNum >= 1) 
					{
						k_numGo.transform.Find(clickNum.ToString() + "/White").gameObject.SetActive(false);
						k_numGo.transform.Find(clickNum.ToString() + "/Gray").gameObject.SetActive(true);
						
						if (clickNum == 1) 
						{
							keyboardGo.transform.Find("Back").gameObject.SetActive(false);
						}
						
						clickNum--;
						k_numGo.transform.Find(clickNum.ToString() + "/Num").GetComponent<TextMesh>().text = null;
						k_numGo.transform.Find(clickNum.ToString() + "/White").gameObject.SetActive(true);
						keyboardGo.transform.position = new Vector3(k_numGo.transform.Find(clickNum.ToString()).position.x,
							keyboardGo.transform.position.y, 0);
						keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = 
							((k_Chinese)(3 + decimalArr[m_currentTest] - clickNum)).ToString();
						
						if (clickNum == 0) 
						{
							keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
							keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
							keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
						}
					}
					
					sender.transform.Find("Enter").gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Clears the pressed object used by the tablet logic and undoes the hover look: number buttons
	/// return to alpha 148/255 and keys hide their Enter highlight. Digits and ticks keep their
	/// last hover state.
	/// </summary>
	private void MouseExit(GameObject sender) 
	{
		m_isDown = false;
		m_obj = null;
		
		if (numButtonGo)
		{
			if (sender.transform.parent == numButtonGo.transform)
			{
				sender.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 148f / 255f);
			}
		}
		else if (keyboardGo) 
		{
			if (sender.transform.parent == keyboardGo.transform)
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Applies the hover look per target. A numGo digit shows only itself and moves SelectSprite
	/// under it, a tick moves the dashed marker to its x, a number button becomes fully opaque, and
	/// a key shows its Enter highlight.
	/// </summary>
	private void MouseEnter(GameObject sender) 
	{
		m_isDown = true;
		m_obj = sender;
		
		if (sender.transform.parent == numGo.transform)
		{
			if (!numGo.transform.Find("SelectSprite").gameObject.activeSelf) 
			{
				numGo.transform.Find("SelectSprite").gameObject.SetActive(true);
			}
			
			for (int i = 0; i < 4; i++) 
			{
				numGo.transform.Find(i.ToString()).GetComponent<MeshRenderer>().enabled = false;
			}
			
			sender.transform.GetComponent<MeshRenderer>().enabled = true;
			numGo.transform.Find("SelectSprite").position = 
				new Vector3(sender.transform.position.x, numGo.transform.Find("SelectSprite").position.y, 0f);
		}
		else if (sender.transform.parent.parent == groundGo.transform)
		{			
			groundGo.transform.Find("Dashed").position = 
				new Vector3(sender.transform.position.x, groundGo.transform.Find("Dashed").position.y, 0f);
		}
		else if (numButtonGo)
		{
			if (sender.transform.parent == numButtonGo.transform)
			{
				sender.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
			}
		}
		else if (keyboardGo) 
		{
			if (sender.transform.parent == keyboardGo.transform)
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Animates the number onto the line, then hands over to StartAnimation. Above level 2 it first
	/// shows the rounding as a text change that flies onto the rounded-down tick. Every level then
	/// slides a copy of the line to y = 0, places a copy of the number between the two candidate
	/// ticks and puts the red square under it. The number's target is read from the line copy only
	/// after that copy's 1 s slide has ended.
	/// </summary>
	private IEnumerator MoveNum(GameObject sender) 
	{
		m_duringAnimation = true;
		GameObject go;
		
		if (m_currentLevel > 2) 
		{
			// Pulses a copy of the step value, greys the original and flies the copy under the
			// numGo digit for the rounding place (child -d).
			go = Instantiate(upTextGo.transform.Find ("Num").gameObject);
			go.transform.position = upTextGo.transform.Find("Num").position;
			
			iTween.ScaleTo(go, iTween.Hash(
				"x", 1.3, "y", 1.3, "easeType", "Linear", "time", 0.2));
			yield return new WaitForSeconds(0.2f);
			iTween.ScaleTo(go, iTween.Hash(
				"x", 1, "y", 1, "easeType", "Linear", "time", 0.2));
			yield return new WaitForSeconds(0.3f);
			
			upTextGo.transform.Find("Num").GetComponent<TextMesh>().color = Color.gray;		
			iTween.MoveTo(go, iTween.Hash(
				"x", numGo.transform.Find(Mathf.Abs(decimalArr[m_currentTest]).ToString()).position.x,
				"y", numGo.transform.position.y - 0.8f, "easeType", "Linear", "time", 0.5));
					
			yield return new WaitForSeconds(0.5f);
			
			for (int i = 0; i < Mathf.Abs(decimalArr[m_currentTest]); i++)
			{
				go.GetComponent<TextMesh>().text = "  " + go.GetComponent<TextMesh>().text;
			}	
			
			// go1 is a copy of the whole number with the rounding digit highlighted. The step copy
			// is parented to it so both move together.
			GameObject go1 = Instantiate(numGo);
			go1.transform.position = numGo.transform.position;
			
			go1.transform.Find("SelectSprite").gameObject.SetActive(true);
			go1.transform.Find("SelectSprite").position = 
				new Vector3(numGo.transform.Find(Mathf.Abs(decimalArr[m_currentTest]).ToString()).position.x,
					numGo.transform.Find("SelectSprite").position.y, 0f);
			go1.transform.Find(Mathf.Abs(decimalArr[m_currentTest]).ToString()).gameObject.SetActive(true);
			
			go.transform.parent = go1.transform;
			
			yield return new WaitForSeconds(0.5f);
			
			// Replaces the last 3 + d characters with zeros, taken from 10^(3 + d) with its
			// leading 1 removed. For 347 rounded to hundreds, two characters are cut and "00" is
			// appended, giving 300; for 86 rounded to tens, one is cut and "0" appended, giving
			// 80.
			int str_length = go1.GetComponent<TextMesh>().text.Length;
			go1.GetComponent<TextMesh>().text = go1.GetComponent<TextMesh>().text.Remove(str_length - (3 + decimalArr[m_currentTest]), 3 + decimalArr[m_currentTest])
				+ Mathf.Pow (10, 3 + decimalArr[m_currentTest]).ToString ().Remove (0, 1);
			
			// go1 flies to the label of tick positionNum, which holds exactly this rounded-down
			// value, shrinking to 0.6 over 1 s.
			iTween.MoveTo(go1, iTween.Hash(
				"position", groundGo.transform.Find("NumberOfLine/" + positionNum.ToString() + "/Num").position,
				"easeType", "Linear",
				"time", 1)
				);
			iTween.ScaleTo(go1, iTween.Hash(
				"x", 0.6,
				"y", 0.6,
				"easeType", "Linear",
				"time", 1));
			
			yield return new WaitForSeconds(1f);
			
			numGo.SetActive(true);
			Destroy (go1);
			groundGo.SetActive(true);
			groundGo.transform.Find("Dashed").gameObject.SetActive(true);
		}
		else 
		{
			// Below level 3 only the rounding digit of numGo is hidden.
			numGo.transform.Find ((decimalArr[m_currentTest] * -1).ToString ()).GetComponent<MeshRenderer>().enabled = false;
		}
		
		// The line copy has no blue squares and no colliders, so it cannot be clicked. It is
		// parented to upTextGo afterwards, so NewTest's Destroy(upTextGo) removes it too.
		go = Instantiate (groundGo.transform.Find ("NumberOfLine").gameObject);
		go.transform.position = groundGo.transform.Find("NumberOfLine").position;
		
		for (int i = 0; i < 7; i++)
		{
			go.transform.Find(i.ToString() + "/BlueSquare").gameObject.SetActive(false);
			go.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().color =
				new Vector4(0f, 92f/255f, 143f/255f, 1f);
			go.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
		}
		
		iTween.MoveTo(go, iTween.Hash
		              (
			"y", 0,
			"easeType", "Linear",
			"time", 1
		));
		
		yield return new WaitForSeconds(1f);
		
		go.transform.parent = upTextGo.transform;
		
		GameObject go2 = Instantiate(numGo);
		numGo.transform.GetComponent<TextMesh>().color = Color.gray;
		go2.transform.parent = upTextGo.transform;
		go2.transform.position = numGo.transform.position;
		
		// The x target is tick positionNum plus remainder/step of one tick spacing. For 347 the
		// remainder 47 over 100 puts the number 0.47 of the way from 300 to 400. Dividing by the
		// float Mathf.Pow keeps the fraction from truncating to zero; y is 0.6 above the tick.
		iTween.MoveTo (go2, iTween.Hash(
			"x", (go.transform.Find((positionNum + 1).ToString ()).position.x - go.transform.Find(positionNum.ToString()).position.x) 
			* ((int)numArr[m_currentTest] % (int)Mathf.Pow (10, decimalArr[m_currentTest] + 3) / Mathf.Pow (10, decimalArr[m_currentTest] + 3)) 
			+ go.transform.Find(positionNum.ToString()).position.x,
			"y", go.transform.Find((positionNum + 1).ToString()).position.y + 0.6f,
			"easeType", "Linear",
			"time", 0.5
			));
		iTween.ScaleTo(go2, iTween.Hash(
			"x", 0.7,
			"y", 0.7,
			"easeType", "Linear",
			"time", 0.5
			));
		
		yield return new WaitForSeconds(0.6f);
		// Once the tween is over, the position is set to the exact target so that the red square
		// placed below lines up with it.
		go2.transform.position = new Vector3(
			(go.transform.Find((positionNum + 1).ToString()).position.x - go.transform.Find(positionNum.ToString()).position.x) 
			* ((int)numArr[m_currentTest] % (int)Mathf.Pow (10, decimalArr[m_currentTest] + 3) / Mathf.Pow (10, decimalArr[m_currentTest] + 3)) 
			+ go.transform.Find(positionNum.ToString()).position.x,
			go.transform.Find((positionNum + 1).ToString()).position.y + 0.6f, 0
			);
		
		// The red square marks the number's exact place just above the ticks; StartAnimation drops
		// it towards the chosen tick.
		redSquareGo = Instantiate(RedSquarePrefab);
		redSquareGo.transform.position = new Vector3(go2.transform.position.x, go.transform.Find((positionNum + 1).ToString()).position.y + 0.06f, 0);
		
		groundGo.transform.Find ("Dashed").gameObject.SetActive(true);
		
		// In the branch that calls StartAnimation, the lock is set again within this same call,
		// before any further input can arrive.
		m_duringAnimation = false;
		
		if (m_currentLevel < 0) 
		{
			GameObject go3 = null;
			
			groundGo.transform.Find ("Dashed").gameObject.SetActive(false);
			
			for (int i = 0; i < 7; i++) 
			{
				if (groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh>().text == 
				    clickButtonGo.transform.Find("Num").GetComponent<TextMesh>().text)
				{
					iTween.MoveTo(clickButtonGo.transform.Find("Num").gameObject, iTween.Hash(
						"position", groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").position,
						"easeType", "Linear",
						"time", 1f)
						);
					iTween.ScaleTo(clickButtonGo.transform.Find("Num").gameObject, iTween.Hash(
						"x", 1,
						"y", 1,
						"easeType", "Linear",
						"time", 1f)
						);
					groundGo.transform.Find("Dashed").transform.position = 
						new Vector3(groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/Num").position.x,
						            groundGo.transform.Find("Dashed").transform.position.y, 0f);
					
					go3 = groundGo.transform.Find("NumberOfLine/" + i.ToString()).gameObject;
					break;
				}
			}
			
			yield return new WaitForSeconds(1.2f);
			numButtonGo.SetActive(false);
			
			groundGo.transform.Find ("Dashed").gameObject.SetActive(true);
			
			yield return new WaitForSeconds(0.5f);
			
			MouseDown(go3);
		}
		else
		{
			groundGo.transform.Find ("Dashed").gameObject.SetActive(false);
			StartCoroutine(StartAnimation(sender));
		}
	} 
	
	/// <summary>
	/// Shows whether the answer is right by dropping the red square towards a yellow bowl, then
	/// moves p_beaconMiddle to where the outcome is and calls Finish. All tick colliders are turned
	/// off first, so no second tick can be chosen.
	/// </summary>
	private IEnumerator StartAnimation (GameObject sender) 
	{
		m_duringAnimation = true;
		
		for (int i = 0; i < 7; i++) 
		{
			groundGo.transform.Find("NumberOfLine/" + i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
		}
		
		if (m_currentLevel < 3) 
		{
			// The sorting orders put the clicked tick's blue square above the ground so that the
			// red square can be drawn into it.
			sender.transform.Find("BlueSquare").GetComponent<SpriteRenderer>().sortingOrder = 6;
			groundGo.GetComponent<SpriteRenderer>().sortingOrder = 5;
			
			GameObject yellowBowl = Instantiate(YellowBowlPrefab);
			yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled = false;
			yellowBowl.transform.position = new Vector3(sender.transform.position.x, -2f, 0f);
			
			// Right answer: the bowl sits under the chosen tick and physics drops the square into
			// it for 2 s. Physics is then removed, the square is reset upright inside the bowl and
			// tweened into the blue square, drawn on top from halfway through.
			if (m_currentTestIsCorrect) 
			{
				yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled = true;
				redSquareGo.AddComponent<Rigidbody2D>();
				redSquareGo.AddComponent<BoxCollider2D>();
				yield return new WaitForSeconds(2f);
				
				Destroy(redSquareGo.transform.GetComponent<Rigidbody2D>());
				redSquareGo.transform.GetComponent<BoxCollider2D>().enabled = false;
				
				yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled = false;
				redSquareGo.transform.eulerAngles = new Vector3(0f, 0f, 0f);
				redSquareGo.transform.position = new Vector3(yellowBowl.transform.position.x, -1.98f, 0f);
				
				iTween.MoveTo (redSquareGo, iTween.Hash (
					"position", sender.transform.Find ("BlueSquare").position,
					"easeType", "Linear",
					"time", 1
					));
				
				yield return new WaitForSeconds(0.5f);
				
				redSquareGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 10;
				yield return new WaitForSeconds(0.5f);
				
				Destroy(yellowBowl);
				
				yield return new WaitForSeconds(0.5f);
			}
			else  
			{
				// Wrong pick of positionNum + 1: if the square's right edge passes the bowl's left
				// edge, the square is lifted onto the bowl, turned 180 degrees off its left side
				// and lowered to the blue square's top. The next case mirrors this for
				// positionNum, using the bowl's right edge.
				if (int.Parse(sender.name) == positionNum + 1 
				    && redSquareGo.transform.position.x + redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2 >
				    yellowBowl.transform.position.x - yellowBowl.transform.GetComponent<Renderer>().bounds.size.x / 2)
				{				
					iTween.MoveTo(redSquareGo, iTween.Hash (
						"y", yellowBowl.transform.position.y + yellowBowl.transform.GetComponent<Renderer>().bounds.size.y / 2 
						+ redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2,
						"easeType", "Linear",
						"time", 0.5
						));
					
					yield return new WaitForSeconds(0.5f);
					
					iTween.RotateTo (redSquareGo, iTween.Hash (
						"z", 180,
						"time", 2	
						));
					iTween.MoveTo(redSquareGo, iTween.Hash (
						"x", yellowBowl.transform.position.x - yellowBowl.transform.GetComponent<Renderer>().bounds.size.x / 2 -
						redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2,
						"easeType", "Linear",
						"time", 0.2
						));
					
					yield return new WaitForSeconds(0.3f);
					
					iTween.MoveTo(redSquareGo, iTween.Hash (
						"y", sender.transform.Find ("BlueSquare").position.y 
						+ sender.transform.Find("BlueSquare").GetComponent<Renderer>().bounds.size.y,
						"easeType", "Linear",
						"time", 1.7
						));
					
					yield return new WaitForSeconds(1.7f);
					
					p_beaconMiddle.transform.position = new Vector3(redSquareGo.transform.position.x, 0f, 0f);
				}
				else if (int.Parse(sender.name) == positionNum 
				         && redSquareGo.transform.position.x - redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2 <
				         yellowBowl.transform.position.x + yellowBowl.transform.GetComponent<Renderer>().bounds.size.x / 2)
				{
					iTween.MoveTo(redSquareGo, iTween.Hash (
						"y", yellowBowl.transform.position.y + yellowBowl.transform.GetComponent<Renderer>().bounds.size.y / 2 
						+ redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2,
						"easeType", "Linear",
						"time", 0.5
						));
					
					yield return new WaitForSeconds(0.5f);
					
					iTween.RotateTo (redSquareGo, iTween.Hash (
						"z", -180,
						"time", 2	
						));
					iTween.MoveTo(redSquareGo, iTween.Hash (
						"x", yellowBowl.transform.position.x + yellowBowl.transform.GetComponent<Renderer>().bounds.size.x / 2 +
						redSquareGo.transform.GetComponent<Renderer>().bounds.size.x / 2,
						"easeType", "Linear",
						"time", 0.2
						));
					
					yield return new WaitForSeconds(0.3f);
					
					iTween.MoveTo(redSquareGo, iTween.Hash (
						"y", sender.transform.Find ("BlueSquare").position.y 
						+ sender.transform.Find("BlueSquare").GetComponent<Renderer>().bounds.size.y,
						"easeType", "Linear",
						"time", 1.7
						));
					
					yield return new WaitForSeconds(1.7f);
					
					p_beaconMiddle.transform.position = new Vector3(sender.transform.position.x, 0f, 0f);
				}
				else 
				{
					iTween.MoveTo(redSquareGo, iTween.Hash (
						"y", sender.transform.Find ("BlueSquare").position.y
						+ sender.transform.Find("BlueSquare").GetComponent<Renderer>().bounds.size.y,
						"easeType", "Linear",
						"time", 1.5
						));
					
					yield return new WaitForSeconds(1.5f);
					
					float redSquare_X = 0f;
					
					if (sender.transform.Find("BlueSquare").position.x < redSquareGo.transform.position.x)
					{
						redSquare_X = sender.transform.Find("BlueSquare").position.x;
					}
					else 
					{
						redSquare_X = redSquareGo.transform.position.x;
					}
					
					p_beaconMiddle.transform.position = new Vector3(redSquare_X, 0, 0);
					
				}
				
				yield return new WaitForSeconds(0.5f);
				
				Destroy(yellowBowl);
			}
		}
		else 
		{	
			// Keyboard levels: the typed value is placed on the line, and the square drops into a
			// bowl that always sits at the correct tick.
			for (int i = 0; i < 7; i++) 
			{
				groundGo.transform.Find("NumberOfLine/" + i.ToString() + "/BlueSquare").gameObject.SetActive(false);
			}
			
			GameObject numberOfLine = groundGo.transform.Find ("NumberOfLine").gameObject;
			float one_distance = 0f;
			if (decimalArr[m_currentTest] == -1) 
			{
				// one_distance is world units per number unit: one tick spacing divided by the
				// step (100 or 10).
				one_distance = Vector3.Distance(numberOfLine.transform.Find("1").position, numberOfLine.transform.Find("0").position) / 100;
			}
			else 
			{
				one_distance = Vector3.Distance(numberOfLine.transform.Find("1").position, numberOfLine.transform.Find("0").position) / 10;
			}
			// k_num joins the digits the keyboard wrote into slots 0 to 3 + d.
			string k_num = null;
			for (int i = 0; i <= 3 + decimalArr[m_currentTest]; i++) 
			{
				k_num += k_numGo.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().text;
			}
			
			// o_num is tick 0's value, the same value BuildSectionUI gave firstNum. For 347 with
			// positionNum 2, o_num = (3 - 2) * 100 = 100. Typing 300 then gives 200 units, two
			// spacings right of tick 0, which is tick 2; typing 350 lands halfway between ticks 2
			// and 3.
			float o_num = ((int)numArr[m_currentTest] / (int)Mathf.Pow (10, 3 + decimalArr[m_currentTest]) - positionNum)
				* Mathf.Pow (10, 3 + decimalArr[m_currentTest]);
			
			float arrp_x = numberOfLine.transform.Find("0").position.x + one_distance * (int.Parse(k_num) - o_num);
			float arrp_y = -4.949f;
			
			iTween.MoveTo(k_numGo, iTween.Hash(
				"x", arrp_x,
				"y", arrp_y,
				"easeType", "Linear",
				"time", 0.5
				));
			iTween.ScaleTo(k_numGo, iTween.Hash(
				"x", 0.4,
				"y", 0.4,
				"easeType", "Linear",
				"time", 0.5
				));
			
			yield return new WaitForSeconds(0.5f);
			
			// fullSquare copies a blue square to mark the typed value and fades in from
			// transparent. It is parented to groundGo so that NewTest destroys it.
			GameObject fullSquare = Instantiate(groundGo.transform.Find("NumberOfLine/1/BlueSquare").gameObject);
			fullSquare.gameObject.SetActive(true);
			fullSquare.GetComponent<SpriteRenderer>().sortingOrder = 6;
			fullSquare.transform.position = new Vector3(arrp_x, -4.419f, 0);
			fullSquare.transform.parent = groundGo.transform;
			
			iTween.ColorFrom(fullSquare, iTween.Hash(
				"a", 0,
				"easeType", "Linear",
				"time", 0.5
				));
			
			// The answer is correct only if the typed value equals a tick value exactly and that
			// tick is rightNum. The typed text is hidden whenever it matches any tick.
			m_currentTestIsCorrect = false;
			int rightNum = 0;
			float round = (int)numArr[m_currentTest] % (int)Mathf.Pow (10, decimalArr[m_currentTest] + 3) 
				/ (int)Mathf.Pow (10, decimalArr[m_currentTest] + 2);
			
			if (round < 5)
			{
				rightNum = positionNum;
			}
			else if (round >= 5)
			{
				rightNum = positionNum + 1;
			}
			
			for (int i = 0; i < 7; i++)
			{
				if (float.Parse (k_num) == o_num + i * Mathf.Pow (10, 3 + decimalArr[m_currentTest])) 
				{
					k_numGo.SetActive(false);
					if (round < 5 && i.ToString() == positionNum.ToString())
					{
						m_currentTestIsCorrect = true;
					}
					else if (round >= 5 && i.ToString() == (positionNum + 1).ToString()) 
					{
						m_currentTestIsCorrect = true;
					}
				}
			}
			groundGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 5;
			
			// The bowl goes under rightNum, not under the typed value, so the physics drop always
			// lands at the right answer.
			GameObject yellowBowl = Instantiate(YellowBowlPrefab);
			yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled = false;
			yellowBowl.transform.position = new Vector3(numberOfLine.transform.Find(rightNum.ToString()).position.x, -2f, 0f);
			
			yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled = true;
			redSquareGo.AddComponent<Rigidbody2D>();
			redSquareGo.AddComponent<BoxCollider2D>();
			yield return new WaitForSeconds(2f);
			
			Destroy(redSquareGo.transform.GetComponent<Rigidbody2D>());
			redSquareGo.transform.GetComponent<BoxCollider2D>().enabled = false;
			
			yellowBowl.transform.GetComponent<PolygonCollider2D>().enabled = false;
			redSquareGo.transform.eulerAngles = new Vector3(0f, 0f, 0f);
			redSquareGo.transform.position = new Vector3(yellowBowl.transform.position.x, -1.98f, 0f);
			
			if (m_currentTestIsCorrect) 
			{
				iTween.MoveTo (redSquareGo, iTween.Hash (
					"position", numberOfLine.transform.Find(rightNum.ToString() + "/BlueSquare").position,
					"easeType", "Linear",
					"time", 1
					));
				
				yield return new WaitForSeconds(0.5f);
				
				redSquareGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 10;
				yield return new WaitForSeconds(0.5f);
				
				Destroy(yellowBowl);
				
				yield return new WaitForSeconds(0.5f);
			}
			else 
			{
				// Wrong answer: the square drops to y -4. If it ends within half a square of
				// fullSquare horizontally, a 1 s physics step lets it settle on a polygon collider
				// added to fullSquare, after which physics is switched off again.
				iTween.MoveTo(redSquareGo, iTween.Hash (
					"y", -4,
					"easeType", "Linear",
					"time", 0.5
					));
				
				yield return new WaitForSeconds(0.6f);
				
				Destroy(yellowBowl);
				
				redSquareGo.GetComponent<SpriteRenderer>().sortingOrder = 7;
				
				if (Mathf.Abs (fullSquare.transform.position.x - redSquareGo.transform.position.x) 
				    < fullSquare.GetComponent<SpriteRenderer>().bounds.size.x / 2)  
				{
					redSquareGo.AddComponent<Rigidbody2D>();
					redSquareGo.transform.GetComponent<BoxCollider2D>().enabled = true;

					fullSquare.AddComponent<PolygonCollider2D>();
					Vector2[] points = new Vector2[] 
					{
						new Vector2(0.0f, -0.21f), new Vector2(-0.21f, 0.18f),
						new Vector2(-0.21f, -0.21f), new Vector2(0.21f, -0.21f), 
						new Vector2(0.21f, 0.18f)
					};
					fullSquare.GetComponent<PolygonCollider2D>().points = points;

					yield return new WaitForSeconds(1f);
					
					Destroy(redSquareGo.transform.GetComponent<Rigidbody2D>());
					redSquareGo.transform.GetComponent<BoxCollider2D>().enabled = false;
					fullSquare.GetComponent<PolygonCollider2D>().enabled = false;
				}
				
				// The beacon goes to the square's x, or to fullSquare's x when that is left of the
				// square and within ±8 plus half its width.
				float false_x = redSquareGo.transform.position.x;
				
				if (fullSquare.transform.position.x < 8f + fullSquare.GetComponent<SpriteRenderer>().bounds.size.x / 2
				    && fullSquare.transform.position.x > -8f - fullSquare.GetComponent<SpriteRenderer>().bounds.size.x / 2
				    && fullSquare.transform.position.x < false_x)
				{
					false_x = fullSquare.transform.position.x;
				}
				
				p_beaconMiddle.transform.position = new Vector3(false_x, 0, 0);
			}
		}
		
		Finish();
	}
	
	/// <summary>
	/// Shows the result of the level-2 digit pick, with the digit colliders turned off so the pick
	/// is final. A right pick reveals the number line and releases the lock so a tick can be chosen
	/// next, without calling Finish. A wrong pick flies a blue copy of the step value under the
	/// correct digit, drops it below the line with the ticks hidden, moves the beacon there and
	/// fails the test through Finish.
	/// </summary>
	private IEnumerator ClickAnimation ()
	{
		m_duringAnimation = true;
		
		for (int numCount = 0; numCount < 4; numCount++) 
		{
			numGo.transform.Find(numCount.ToString()).GetComponent<BoxCollider2D>().enabled = false;
		}
		
		if (m_currentTestIsCorrect) 
		{
			numGo.transform.Find("SelectSprite").gameObject.SetActive(false);
			upTextGo.transform.Find("Num").GetComponent<TextMesh>().color = Color.gray;
			groundGo.SetActive(true);
			groundGo.transform.Find("Dashed").gameObject.SetActive(true);
			
			m_duringAnimation = false;
		}
		else 
		{
			GameObject go = Instantiate(upTextGo.transform.Find ("Num").gameObject);
			go.transform.position = upTextGo.transform.Find("Num").position;
			go.transform.GetComponent<TextMesh>().color = new Vector4(0f, 92f/255f, 143f/255f, 1f);
		
			iTween.ScaleTo(go, iTween.Hash(
				"x", 1.3, "y", 1.3, "easeType", "Linear", "time", 0.2));
			yield return new WaitForSeconds(0.2f);
			iTween.ScaleTo(go, iTween.Hash(
				"x", 1, "y", 1, "easeType", "Linear", "time", 0.2));
			yield return new WaitForSeconds(0.3f);
			
			upTextGo.transform.Find("Num").GetComponent<TextMesh>().color = Color.gray;		
			iTween.MoveTo(go, iTween.Hash(
				"x", numGo.transform.Find(Mathf.Abs(decimalArr[m_currentTest]).ToString()).position.x,
				"y", numGo.transform.position.y - 0.8f, "easeType", "Linear", "time", 0.5));
			
			yield return new WaitForSeconds(0.5f);
			yield return new WaitForSeconds(0.5f);
			
			go.transform.parent = groundGo.transform;
			groundGo.SetActive(true);
			groundGo.transform.Find ("NumberOfLine").gameObject.SetActive(false);
			iTween.MoveTo(go, iTween.Hash(
				"y", -4,
				"easeType", "Linear",
				"time", 1
				));
			yield return new WaitForSeconds(1f);
			
			p_beaconMiddle.transform.position = new Vector3(go.transform.position.x, 0, 0);
			
			Finish ();
		}
	}
	
	/// <summary>
	/// On success m_currentTest advances and progress is reported as the fraction done, e.g. 3 of 6
	/// tests gives 0.5. On failure m_currentTest stays the same, so a later NewTest rebuilds the
	/// same number.
	/// </summary>
	private void Finish() 
	{
		if (m_currentTestIsCorrect) 
		{
			m_currentTest++;
			
			float percentage = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		}
		else 
		{
			this.UpdatePlayerOnFailure();
			this.UpdateStatusBarOnFailure();
		}
	}
	
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		this.OnTestFinished();
	}
	
	/// <summary>
	/// Forwards to the base implementation; Finish reaches this method through this.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Destroys this test's scene objects, which also removes the copies parented to upTextGo and
	/// groundGo, and rebuilds for m_currentTest. m_currentTest must still be below m_maxTest,
	/// because BuildSectionUI indexes numArr with it.
	/// </summary>
	protected override void NewTest()
	{	
		Destroy (groundGo);
		Destroy(redSquareGo);
		Destroy (upTextGo);
		Destroy (numGo);
		Destroy (keyboardGo);
		Destroy (k_numGo);
		BuildSectionUI();
	}
	
	/// <summary>
	/// Ignored during animations. Rebuilds the same test: the number is kept but positionNum is
	/// drawn again, so the tick labels can shift.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (m_duringAnimation) 
		{
			return;
		}
		
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	private void InitBarrier()
	{
				
	}
}
