/*
 * Runs a clock-reading exercise in which the player reads a time shown in Chinese words and sets
 * the hands of an analogue clock to match. InitGameVariables fills per-test arrays of hours,
 * minute patterns and display modes up front, and m_currentTest indexes all of them. CreateScene
 * rebuilds the clock, hands and label under one root object for each test. The player clicks
 * twice, first for the hour and then for the minute. The second click grades the answer and starts
 * MoveTime, which slides correctly set copies of the hands onto the player's clock, drops any
 * wrong hand, and then calls Finish to report the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TellingTimeWithWordsManager : SectionManager
{
	//-----------------------------------------------------
	// Enumerations
	//-----------------------------------------------------
	private enum Pointer
	{
		clock = 0,
		half,
		past,
		till
	};

	//-----------------------------------------------------
	// Private Variables
	//-----------------------------------------------------
	private GameObject Colliderboxs;
	/// <summary>
	/// Root of every object built for one test. NewTest destroys it to clear the whole scene before
	/// rebuilding.
	/// </summary>
	private GameObject rect;
	private GameObject Player;
	private GameObject Time2;
	private GameObject InputTime;
	private GameObject hours;
	private GameObject minutes;
	private GameObject m_dot;
	private GameObject m_hours;
	private GameObject m_minutes;
	private GameObject InputBoxD;
	private GameObject InputBoxX;
	private GameObject FButton;
	private GameObject HButton;
	private GameObject moveNumH;
	private GameObject moveNumM;
	private GameObject RLabel;
	/// <summary>
	/// Tablet only: the clock number last hovered or pressed, waiting for the confirm button before
	/// MouseDown commits it.
	/// </summary>
	private GameObject m_iosClickObj; 
	
	/// <summary>
	/// Digit objects spawned by ReplaceTheDigital; both lists are cleared at the start of each
	/// call.
	/// </summary>
	private List<GameObject> hourArray = new List<GameObject>();
	private List<GameObject> minuteArray = new List<GameObject>();
	
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_maxTest = 7;
	private int m_currentLevel;
	
	/// <summary>
	/// Per-test answers, all sized m_maxTest and indexed by m_currentTest. hour holds 1 to 12 and
	/// is the hour printed in the label.
	/// </summary>
	private int[] hour;
	private int[] minute;
	/// <summary>
	/// Number of clicks made on the current clock, reset by CreateScene. One click has set the
	/// hour, two have set both hands.
	/// </summary>
	private int clicks;
	/// <summary>
	/// Minutes picked by the second click: (collider number - 1) * 5.
	/// </summary>
	private int clicksNum2;
	/// <summary>
	/// Hour picked by the first click, 1 to 12. Collider "1" gives 0, which is stored as 12.
	/// </summary>
	private int clicksNum1;
	/// <summary>
	/// Display mode per test: 0 builds the digital InputTime panel, any other value builds the word
	/// label.
	/// </summary>
	private int[] m_lv;
	private Pointer[] pointer;
	
	//-----------------------------------------------------
	// Prefab Variables
	//-----------------------------------------------------
	private GameObject Time2Perfab;
	private GameObject InputTimePrefab;
	private GameObject hoursPrefab;
	private GameObject minutesPrefab;
	private GameObject ColliderboxsPrefab;
	private GameObject m_BK;
	private GameObject RLabelPrefab;
	private List<GameObject> NumPrefab = new List<GameObject>();
	
	//-----------------------------------------------------
	// Initialization
	//-----------------------------------------------------
	void Start() 
	{
		// Order matters: prefabs must be loaded before InitGameVariables reads m_BK, and the
		// per-test arrays must exist before BuildSectionUI reads them.
		this.BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update()
	{
	}
	
	//-----------------------------------------------------
	// Functions inherited from SectionManager
	//-----------------------------------------------------
	protected override void LoadAssetBundle()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;

		//Time has Text, need to load font and material
		Time2Perfab = p_assetBundle.LoadAsset<GameObject> ("time2");
		// Clock face children are named "1" to "12". The font is set on the loaded prefab itself,
		// so every later Instantiate of time2 inherits it.
		for(int i=1;i<=12;i++)
		{
			Time2Perfab.transform.Find(i.ToString()).GetComponent<TextMesh>().font = font;
			Time2Perfab.transform.Find(i.ToString()).GetComponent<MeshRenderer>().material = font.material;
		}
		
		InputTimePrefab = p_assetBundle.LoadAsset<GameObject> ("InputTime");
		hoursPrefab = p_assetBundle.LoadAsset<GameObject> ("hours");
		minutesPrefab = p_assetBundle.LoadAsset<GameObject> ("minutes");
		ColliderboxsPrefab = p_assetBundle.LoadAsset<GameObject> ("Colliderboxs");

		//Num has Text, need to load font and material
		for(int i=0;i<10;i++)
		{
			NumPrefab.Add(p_assetBundle.LoadAsset<GameObject>("Num2").transform.Find(i.ToString()).gameObject);
		}
		NumPrefab.Add(p_assetBundle.LoadAsset<GameObject>("Num2").transform.Find("f").gameObject);
		m_BK = p_assetBundle.LoadAsset<GameObject> ("1_2bj");
		
		RLabelPrefab = p_assetBundle.LoadAsset<GameObject> ("Rlabel");
		RLabelPrefab.GetComponent<TextMesh>().font = font;
		RLabelPrefab.GetComponent<MeshRenderer>().material = font.material;
	}
	
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_currentTestIsCorrect = true;
		
		hour = new int[m_maxTest] ;
		minute = new int[m_maxTest];
		m_lv = new int[m_maxTest];
		pointer = new Pointer[m_maxTest];
		
		// Each test draws an hour from Random.Range(1, 13), whose integer upper bound is
		// exclusive, so the result is 1 to 12. The random minute is replaced below by the value
		// its pointer dictates.
		for (int i = 0; i < m_maxTest; i++) 
		{
			hour[i] = Random.Range (1, 13);
			if (hour [i] == 13) 
			{
				hour [i] = 12;
			}
			
			minute[i] = Random.Range(0,60);
			m_lv[i] = 1;
			
			//----------Easy---------
			if (m_currentLevel == 0) 
			{
				// Range(1, 11) yields 1 to 10; values 6 to 10 give clock and 1 to 5 give half, a
				// 50/50 split.
				int tepRandom = Random.Range(1,11);
				if (tepRandom > 5)
				{
					pointer[i] = Pointer.clock;
				}
				else
				{
					pointer[i] = Pointer.half;
				}
			}
			
			//---------Medium----------
			else if(m_currentLevel == 1)
			{
				int tepRandom = Random.Range(1,11);
				if (tepRandom > 5)
				{
					pointer[i] = Pointer.past;
				}
				else
				{
					pointer[i] = Pointer.till;
				}
			}
			
			//----------Hard---------
			else if(m_currentLevel == 2)
			{
				// Range(1, 21) yields 1 to 20, split into four bands of five (1-5, 6-10, 11-15,
				// 16-20), so each pattern has a 25% chance.
				int tepRandom = Random.Range (1,21);
				if(tepRandom<6)
				{
					pointer[i] = Pointer.clock;
				}
				else if(tepRandom<11)
				{
					pointer[i] = Pointer.half;
				}	
				else if(tepRandom<16)
				{
					pointer[i] = Pointer.past;
				}
				else
				{
					pointer[i] = Pointer.till;
				}
			}
			
			
			//------------------------------
			//              00
			if(pointer[i] == Pointer.clock)
			{
				minute[i] = 0;
			}
			//              30
			if(pointer[i] == Pointer.half)
			{
				minute[i] = 30;
			}
			
			//              15
			if(pointer[i] == Pointer.past)
			{
				minute[i] = 15;
			}
			
			// 45 then H-1
			if(pointer[i] == Pointer.till)
			{
				minute[i] = 45;
			}
		}
		
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
	}
	
	protected override void BuildSectionUI()
	{
		ChangeiOSConfirmButton(false);
		CreateScene ();
		// Runs after CreateScene on every new test, so the player marker is moved back to its
		// start position each time.
		p_player.transform.position = new Vector3(-9f, -4f, 0f);
	}
	
	protected override void MouseActions(GameObject sender, string eventString) 
	{
		// Blocks all input, including redo and the status bar, from the second click until NewTest
		// clears the flag.
		if (m_duringAnimation) {
			return;
		}
		
		base.MouseActions(sender, eventString);
		if (p_blocked)
			return;
		
		if (sender == p_redo && eventString == "down") 
		{
			RedoCurrentTest();
		}

		// Status bar children are handled by the base class only; the lines below parse sender
		// names as clock numbers.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		// On tablets, hovering or pressing only previews the hands. The chosen number is stored
		// and committed to MouseDown only when the confirm button is pressed.
		if (ResourceManager.Instance.isTablet == true) 
		{
			if(sender != p_iOSConfirmButton)
			{
				if(eventString == "enter" || eventString == "down")
				{
					int num = int.Parse (sender.name);
					if (clicks == 0) 
					{
						// Collider "n" points the hand at clock position n-1. Position 0 is
						// twelve, so each step turns 30 degrees clockwise (negative z).
						hours.transform.eulerAngles = new Vector3 (0f, 0f, -(num - 1) * 30);
					} 
					else
					{
						minutes.transform.eulerAngles = new Vector3 (0f, 0f, -(num - 1) * 30);
						// The hour hand advances 2.5 degrees per five-minute step, which is half a
						// degree per minute. For example, hour 3 with collider "7" (30 minutes)
						// gives -90 - 15 = -105 degrees.
						hours.transform.eulerAngles = new Vector3(0f,0f, -clicksNum1*30 -(num-1)*2.5f);
					}
					
					m_iosClickObj = sender;
					ChangeiOSConfirmButton(true);
				}
			}
			
			if(sender == p_iOSConfirmButton && eventString == "down" && m_iosClickObj)
			{
				MouseDown(m_iosClickObj);
				ChangeiOSConfirmButton(false);
				m_iosClickObj = null;
			}
		}
		else
		{
			// On desktop, hovering previews and pressing commits at once.
			int num2 = int.Parse (sender.name);
			if (eventString == "enter") 
			{
				if (clicks == 0) 
				{
					hours.transform.eulerAngles = new Vector3 (0f, 0f, -(num2 - 1) * 30);
				} 
				else
				{
					minutes.transform.eulerAngles = new Vector3 (0f, 0f, -(num2 - 1) * 30);
					hours.transform.eulerAngles = new Vector3(0f,0f, -clicksNum1*30 -(num2-1)*2.5f);
				}
			} 
			else if (eventString == "down") 
			{	
				MouseDown (sender);
			}
		}
	}
	
	protected override void NewTest()
	{
		// Destroying the root removes the clock, the hands, the labels and any hand copies spawned
		// by SetTime.
		if (rect) 
		{
			Destroy (rect);
		}
		m_duringAnimation = false;
		BuildSectionUI ();
	}
	
	/// <summary>
	/// Rebuilds the scene for the same m_currentTest, because only a successful Finish advances the
	/// index.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	private void Finish()
	{
		if (m_currentTestIsCorrect) 
		{
			m_currentTest++;
			// Fraction of tests completed, for example 3 / 7 ≈ 0.43 after the third correct
			// answer.
			float percentage = (float)m_currentTest / (float) m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		} 
		else 
		{
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	
	//-----------------------------------------------------
	// Game Functions
	//-----------------------------------------------------
	private void MouseDown(GameObject sender)
	{
		int clicksH = int.Parse(sender.name);
		clicks++;
		
		if (clicks == 1) 
		{
			clicksNum1 = clicksH - 1;
			if(clicksNum1 == 0)
			{
				clicksNum1 = 12;
			}
			// The minute hand is spawned at the clock centre and starts at the same angle as the
			// hour hand, so hovering rotates it from there.
			minutes = Instantiate(minutesPrefab);
			minutes.transform.position = Time2.transform.position;
			minutes.transform.SetParent (rect.transform);
			minutes.transform.eulerAngles = new Vector3 (0f, 0f, -(clicksH - 1) * 30);
		}
		
		if(clicks == 2)
		{
			m_duringAnimation = true;
			clicksNum2 = (clicksH - 1)*5;
			// Removing the colliders prevents any third click on this clock.
			Destroy(Colliderboxs);
			
			// For clock, half and past, both hands must match the stored hour and minute directly.
			// A till answer is graded only by the block below.
			if(pointer[m_currentTest] != Pointer.till && clicksNum1== hour[m_currentTest] && clicksNum2 == minute[m_currentTest])
			{
				m_currentTestIsCorrect = true;
			}
			else
			{
				m_currentTestIsCorrect = false;
			}
			
			if(pointer[m_currentTest] == Pointer.till)
			{
				// Quarter to the labelled hour means 45 minutes past the previous hour, wrapping 1
				// to 12. For example, a label of 1 expects hour 12 and minute 45.
				if(clicksNum1 == (hour[m_currentTest]==1?12:hour[m_currentTest]-1))
				{
					if(clicksNum2 == minute[m_currentTest])
					{
						m_currentTestIsCorrect = true;
					}
				}
			}
			
			SetTime(clicksNum1,clicksNum2);
		}
	}
	
	private void CreateScene()
	{
		clicks = 0;
		
		rect = new GameObject("rect");
		
		Time2 = Instantiate(Time2Perfab);
		Time2.transform.position = new Vector3(-2.99999976f, 1.65f, 0f);
		Time2.transform.SetParent (rect.transform);
		
		hours = Instantiate (hoursPrefab);
		hours.transform.position =  Time2.transform.position;
		hours.transform.SetParent (rect.transform);
		hours.transform.eulerAngles = new Vector3(0f,0f,0f);
		
		Colliderboxs = Instantiate(ColliderboxsPrefab);
		Colliderboxs.transform.SetParent(Time2.transform);
		Colliderboxs.transform.localPosition = Vector3.zero;
		
		
		// m_lv chooses between the digital panel (0) and the word label with its separate numeral
		// object.
		if (m_lv [m_currentTest] == 0) 
		{
			InputTime = Instantiate(InputTimePrefab);
			InputTime.transform.position = new Vector3 (4.3f, 3.75f, 0);
			InputTime.transform.Find ("FRect").Find ("FRect1").gameObject.SetActive(false);
			InputTime.transform.Find ("FRect").Find ("FRect2").gameObject.SetActive(false);
			InputTime.transform.Find ("FRect").Find ("FRect3").gameObject.SetActive(false);
			InputTime.transform.Find ("Rect").gameObject.SetActive(false);
			InputTime.transform.Find ("HRect").gameObject.SetActive(true);
			InputTime.transform.Find ("HRect").Find ("HRect1").gameObject.SetActive(false);
			InputTime.transform.Find ("HRect").Find ("HRect2").gameObject.SetActive(false);
			InputTime.transform.SetParent (rect.transform);
			//Input Section - Don' use now
			ReplaceTheDigital ();
		}
		else
		{
			RLabel = Instantiate (RLabelPrefab);
			RLabel.GetComponent<MeshRenderer>().enabled=true;
			RLabel.transform.Find("H").gameObject.SetActive(false);
			RLabel.transform.Find("M").gameObject.SetActive(false);
			RLabel.transform.position = new Vector3(4.3f, 3.5f, 0);
			RLabel.transform.SetParent (rect.transform);
			RLabel.GetComponent<TextMesh>().color = new Color32(123,216,236,255);
			
			// The label text holds only the suffix after the hour; the numeral in moveNumH is
			// placed to its left.
			if(pointer[m_currentTest] == Pointer.till)
			{
				RLabel.GetComponent<TextMesh>().text = " 点少十五分";
			}
			
			if(pointer[m_currentTest] == Pointer.past)
			{
				RLabel.GetComponent<TextMesh>().text = " 点十五分";
			}
			
			if(pointer[m_currentTest] == Pointer.clock)
			{
				RLabel.GetComponent<TextMesh>().text = " 点";
			}
			
			if(pointer[m_currentTest] == Pointer.half)
			{
				RLabel.GetComponent<TextMesh>().text = " 点三十分";
			}
			
			moveNumH = Instantiate (RLabelPrefab);
			moveNumH.GetComponent<MeshRenderer>().enabled=true;
			moveNumH.transform.Find("H").gameObject.SetActive(false);
			moveNumH.transform.Find("M").gameObject.SetActive(false);
			
			moveNumH.transform.SetParent (rect.transform);
			moveNumH.GetComponent<TextMesh>().color = new Color32(123,216,236,255); 
			//--------------------------
			if(hour[m_currentTest] == 1)
			{
				moveNumH.GetComponent<TextMesh>().text = ("一");
			}
			else if(hour[m_currentTest] == 2)
			{
				moveNumH.GetComponent<TextMesh>().text = ("二");
			} 
			else if(hour[m_currentTest] == 3)
			{
				moveNumH.GetComponent<TextMesh>().text = ("三");
			} 
			else if(hour[m_currentTest] == 4)
			{
				moveNumH.GetComponent<TextMesh>().text = ("四");
			}
			else if(hour[m_currentTest] == 5)
			{
				moveNumH.GetComponent<TextMesh>().text = ("五");
			}
			else if(hour[m_currentTest] == 6)
			{
				moveNumH.GetComponent<TextMesh>().text = ("六");
			}
			else if(hour[m_currentTest] == 7)
			{
				moveNumH.GetComponent<TextMesh>().text = ("七");
			} 
			else if(hour[m_currentTest] == 8)
			{
				moveNumH.GetComponent<TextMesh>().text = ("八");
			}
			else if(hour[m_currentTest] == 9)
			{
				moveNumH.GetComponent<TextMesh>().text = ("九");
			}
			else if(hour[m_currentTest] == 10)
			{
				moveNumH.GetComponent<TextMesh>().text = ("十");
			}
			else if(hour[m_currentTest] == 11)
			{
				moveNumH.GetComponent<TextMesh>().text = ("十一");
			}
			else if(hour[m_currentTest] == 12)
			{
				moveNumH.GetComponent<TextMesh>().text = ("十二");
			}
			//--------------------------------
			
			if(pointer[m_currentTest] == Pointer.clock)
			{
				RLabel.transform.position = new Vector3(4.70000029f, 3.5f, 0);
				moveNumH.transform.position = new Vector3(RLabel.transform.position.x-.8f, RLabel.transform.position.y, 0);
			}
			else if(pointer[m_currentTest] == Pointer.till)
			{
				RLabel.transform.position = new Vector3(5.10000038f, 3.5f, 0);
				moveNumH.transform.position = new Vector3(RLabel.transform.position.x-2.3f, RLabel.transform.position.y, 0);
			}
			else
			{
				RLabel.transform.position = new Vector3(5.10000038f, 3.5f, 0);
				moveNumH.transform.position = new Vector3(RLabel.transform.position.x-1.9f, RLabel.transform.position.y, 0);
			}
			
			// Two-character numerals (11, 12) move a further 0.4 left so they don't overlap the
			// suffix.
			if(hour[m_currentTest] >10)
			{
				moveNumH.transform.position = new Vector3(moveNumH.transform.position.x - .4f, moveNumH.transform.position.y);
			}
		}
	}
	
	/// <summary>
	/// Shows the target time as digits in the InputTime panel. The hour uses one digit below 10 and
	/// two above; the minute always uses two. For example, 7:05 gives hour 7 and minute 0 and 5,
	/// and 12:30 gives hour 1, 2 and minute 3, 0.
	/// </summary>
	private void ReplaceTheDigital()
	{
		hourArray.Clear ();
		minuteArray.Clear ();
		
		if (hour [m_currentTest] < 10) {
			GameObject MyObjH0 = Instantiate (NumPrefab [hour [m_currentTest]]);
			MyObjH0.transform.SetParent (InputTime.transform.Find ("FRect"));
			MyObjH0.transform.localPosition = new Vector3 (.6f, 0);
			// Each digit's "t" child is drawn one sorting layer lower than its prefab setting.
			MyObjH0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder= MyObjH0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder -1;
			hourArray.Add (MyObjH0);
		}
		else 
		{
			GameObject MyObjH0 = Instantiate (NumPrefab [hour [m_currentTest] / 10]);
			
			MyObjH0.transform.SetParent (InputTime.transform.Find ("FRect"));
			MyObjH0.transform.localPosition = new Vector3 (-.35f, 0);
			MyObjH0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder= MyObjH0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder -1;
			
			hourArray.Add (MyObjH0);
			GameObject MyObjH1 = Instantiate (NumPrefab [hour [m_currentTest] % 10]);
			
			MyObjH1.transform.SetParent (InputTime.transform.Find ("FRect"));
			MyObjH1.transform.localPosition = new Vector3 (.6f, 0);
			MyObjH1.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder= MyObjH1.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder -1;
			
			hourArray.Add (MyObjH1);
		}
		
		if (minute [m_currentTest] < 10) {
			GameObject MyObjM0 = Instantiate (NumPrefab [0]);
			
			MyObjM0.transform.SetParent (InputTime.transform.Find ("HRect"));
			MyObjM0.transform.localPosition = new Vector3 (-.6f, 0);
			MyObjM0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder= MyObjM0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder -1;
			
			minuteArray.Add (MyObjM0);
			GameObject MyObjM1 = Instantiate (NumPrefab [minute [m_currentTest]]);
			MyObjM1.transform.SetParent (InputTime.transform.Find ("HRect"));
			MyObjM1.transform.localPosition = new Vector3 (.45f, 0);
			MyObjM1.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder= MyObjM1.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder -1;
			
			minuteArray.Add (MyObjM1);
		}
		else 
		{
			GameObject MyObjM0 = Instantiate (NumPrefab [minute [m_currentTest] / 10]);
			MyObjM0.transform.SetParent (InputTime.transform.Find ("HRect"));
			MyObjM0.transform.localPosition = new Vector3 (-.6f, 0);
			MyObjM0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder= MyObjM0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder -1;
			
			minuteArray.Add (MyObjM0);
			GameObject MyObjM1 = Instantiate (NumPrefab [minute [m_currentTest] % 10]);
			MyObjM1.transform.SetParent (InputTime.transform.Find ("HRect"));
			MyObjM1.transform.localPosition = new Vector3 (.45f, 0);
			MyObjM1.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder= MyObjM1.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder -1;
			
			minuteArray.Add (MyObjM1);
		}
	}
	
	/// <summary>
	/// Same digit layout at half scale, placed in world space around tepH and tepM instead of at
	/// fixed local offsets, with the index-10 separator added in front of the minutes.
	/// </summary>
	private void ReplaceTheDigital(Vector3 tepH, Vector3 tepM)
	{
		hourArray.Clear ();
		minuteArray.Clear ();
		if (hour [m_currentTest] < 10) {

			GameObject MyObjH0 = Instantiate (NumPrefab [hour [m_currentTest]]);
			
			MyObjH0.transform.SetParent (InputTime.transform.Find ("FRect"));
			MyObjH0.transform.localScale = new Vector3 (.5f, .5f, 1);
			MyObjH0.transform.position = new Vector3(tepH.x , tepH.y, 0);
			MyObjH0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder= MyObjH0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder -1;
			
			hourArray.Add (MyObjH0);
		}
		else 
		{
			GameObject MyObjH0 = Instantiate (NumPrefab [hour [m_currentTest] / 10]);
			
			MyObjH0.transform.SetParent (InputTime.transform.Find ("FRect"));
			MyObjH0.transform.localScale = new Vector3 (.5f, .5f, 1);
			// Two-digit hours sit 0.25 to each side of tepH; one digit sits on it.
			MyObjH0.transform.position = new Vector3(tepH.x - .25f, tepH.y, 0);
			MyObjH0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder= MyObjH0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder -1;
			
			hourArray.Add (MyObjH0);
			GameObject MyObjH1 = Instantiate (NumPrefab [hour [m_currentTest] % 10]);
			
			MyObjH1.transform.SetParent (InputTime.transform.Find ("FRect"));
			MyObjH1.transform.localScale = new Vector3 (.5f, .5f, 1);
			MyObjH1.transform.position = new Vector3(tepH.x + .25f, tepH.y, 0);
			MyObjH1.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder= MyObjH1.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder -1;
			
			hourArray.Add (MyObjH1);
		}
		GameObject MyObjMt = Instantiate (NumPrefab [10]);//:
		
		MyObjMt.transform.SetParent (InputTime.transform.Find ("HRect"));
		MyObjMt.transform.localScale = new Vector3 (.5f, .5f, 1);
		MyObjMt.transform.position = new Vector3(tepM.x - .6f, tepM.y, 0);
		MyObjMt.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder= MyObjMt.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder -1;
		
		minuteArray.Add (MyObjMt);
		
		if (minute [m_currentTest] < 10) {
			GameObject MyObjM0 = Instantiate (NumPrefab [0]);
			
			MyObjM0.transform.SetParent (InputTime.transform.Find ("HRect"));
			MyObjM0.transform.localScale = new Vector3 (.5f, .5f, 1);
			MyObjM0.transform.position = new Vector3(tepM.x - .2f, tepM.y, 0);
			MyObjM0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder= MyObjM0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder -1;
			
			minuteArray.Add (MyObjM0);
			GameObject MyObjM1 = Instantiate (NumPrefab [minute [m_currentTest]]);
			MyObjM1.transform.SetParent (InputTime.transform.Find ("HRect"));
			MyObjM1.transform.localScale = new Vector3 (.5f, .5f, 1);
			MyObjM1.transform.position = new Vector3(tepM.x +.3f, tepM.y, 0);
			MyObjM1.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder= MyObjM1.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder -1;
			
			minuteArray.Add (MyObjM1);
		}
		else 
		{
			GameObject MyObjM0 = Instantiate (NumPrefab [minute [m_currentTest] / 10]);
			MyObjM0.transform.SetParent (InputTime.transform.Find ("HRect"));
			MyObjM0.transform.localScale = new Vector3 (.5f, .5f, 1);
			MyObjM0.transform.position = new Vector3(tepM.x - .2f, tepM.y, 0);
			MyObjM0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder= MyObjM0.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder -1;
			
			minuteArray.Add (MyObjM0);
			GameObject MyObjM1 = Instantiate (NumPrefab [minute [m_currentTest] % 10]);
			MyObjM1.transform.SetParent (InputTime.transform.Find ("HRect"));
			MyObjM1.transform.localScale = new Vector3 (.5f, .5f, 1);
			MyObjM1.transform.position = new Vector3(tepM.x +.3f, tepM.y, 0);
			MyObjM1.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder= MyObjM1.transform.Find("t").GetComponent<SpriteRenderer>().sortingOrder -1;
			
			minuteArray.Add (MyObjM1);
		}
	}
	
	/// <summary>
	/// H and M are not used to build the hands. The copies always show the stored correct time, and
	/// H and M are only passed on so MoveTime can mark wrong hands.
	/// </summary>
	private void SetTime(int H ,int M)
	{
		m_hours = Instantiate (hours);
		m_hours.transform.SetParent (rect.transform);
		m_hours.transform.position = new Vector3 (4.3f, 1);
		// 30 degrees per hour plus half a degree per minute, measured from twelve. For example,
		// 3:15 gives 360 - 90 - 7.5 = 262.5.
		m_hours.transform.eulerAngles = new Vector3 (0, 0, 360f-hour[m_currentTest]*30-minute[m_currentTest]*0.5f);
		
		if(pointer[m_currentTest] == Pointer.till)
		{
			// Turns back one hour for till. For example, a label of 3 gives 360 - 90 - 22.5 + 30 =
			// 277.5, which is the 2:45 position.
			m_hours.transform.eulerAngles = new Vector3 (0, 0, m_hours.transform.eulerAngles.z+30);
		}
		
		m_minutes = Instantiate (minutes);
		m_minutes.transform.SetParent (rect.transform);
		m_minutes.transform.position = new Vector3 (4.3f, 1);
		// 6 degrees per minute, for example 45 minutes gives 360 - 270 = 90.
		m_minutes.transform.eulerAngles = new Vector3 (0, 0, 360f-minute[m_currentTest]*6f);
		
		m_dot = Instantiate (Time2.transform.Find ("dot").gameObject);
		m_dot.transform.SetParent (rect.transform);
		m_dot.transform.position = new Vector3 (4.3f, 1);
		StartCoroutine (MoveTime (H, M));
	}
	
	/// <summary>
	/// Sequence: 0.5 s pause, then the correct hands slide over 1 s onto the player's clock. After
	/// 1.1 s, each wrong hand is tinted red, then after another 0.5 s it falls to y = -5.2 while
	/// turning. Finish runs last, 1 s later when the answer was wrong.
	/// </summary>
	private IEnumerator MoveTime(int H, int M)
	{
		yield return new WaitForSeconds(.5f);
		iTween.MoveTo (m_hours, iTween.Hash ("x", hours.transform.position.x, "y", hours.transform.position.y, "easeType", "linear", "time", 1f));
		iTween.MoveTo (m_minutes, iTween.Hash ("x", minutes.transform.position.x, "y", minutes.transform.position.y, "easeType", "linear", "time", 1f));
		iTween.MoveTo (m_dot, iTween.Hash ("x", minutes.transform.position.x, "y", minutes.transform.position.y, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds (1.1f);
		if (!m_currentTestIsCorrect)
		{
			// The expected hour uses the same wrap for till as the grading in MouseDown.
			int tepNum = hour[m_currentTest];
			
			if(pointer[m_currentTest] == Pointer.till)
			{
				tepNum = hour[m_currentTest]==1?12:hour[m_currentTest]-1;
			}
			if (H != tepNum)
			{
				hours.transform.Find("enter").GetComponent<SpriteRenderer> ().color = Color.red;
			}
			
			if(M != minute[m_currentTest])
			{
				minutes.transform.Find("enter").GetComponent<SpriteRenderer> ().color = Color.red;
			}
			
			yield return new WaitForSeconds(.5f);
			// Placed half a unit left of the player's clock before the wrong hands fall.
			p_beaconMiddle.transform.position = new Vector3 (hours.transform.position.x-.5f, 0, 0);
			if (H != tepNum)
			{
				iTween.MoveTo(hours,iTween.Hash("y", -5.2f,"easeType","linear","time",1));
				iTween.RotateTo(hours,iTween.Hash("z", -90f,"easeType","linear","time",1));
			}
			if (M != minute[m_currentTest])
			{
				iTween.MoveTo(minutes,iTween.Hash("y", -5.2f,"easeType","linear","time",1));
				iTween.RotateTo(minutes,iTween.Hash("z", -90f,"easeType","linear","time",1));
			}
		}
		if (m_currentTestIsCorrect) 
		{
			Finish ();
		} 
		else 
		{
			yield return new WaitForSeconds (1);
			Finish ();
		}	
	}
}
