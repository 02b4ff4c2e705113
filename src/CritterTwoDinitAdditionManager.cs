/*
 * Runs an addition exercise in which three groups of critter sprites stand for a left addend, a
 * right addend and their sum, and LRS picks the one the player must fill. Below level 2 the player
 * picks how many critters the hidden group holds by pointing into a grid of twenty. From level 2
 * the player types a two-digit answer on a keypad, and ClickEnd then lays out each group in turn
 * while Update draws lines from its label to its critters. Both paths end in MoveRect, which pairs
 * addend critters with sum critters and then branches by comparing group sizes; MoveRect2 raises
 * the blackboard and Finish scores the test. m_duringAnimation blocks input from the moment an
 * answer is committed until NewTest rebuilds the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using System;

public class CritterTwoDinitAdditionManager : SectionManager
{
	private GameObject m_walkingPath;
	private GameObject button;
	private GameObject inputBK;
	private GameObject inputBox1;
	private GameObject inputBox2;
	private GameObject Tp;
	private GameObject NumS;
	private GameObject NumR;
	private GameObject NumL;
	private GameObject sumRect;
	private GameObject RNumRect;
	private GameObject LNumRect;
	private GameObject sundries;
	private GameObject back;
	private GameObject temporaryRect;
	/// <summary>
	/// Critters of the sum, right and left groups in creation order; in the picking layout the
	/// hidden group's critters are named by index, so a parsed name is also a list position.
	/// </summary>
	private List<GameObject> sumRectArray = new List<GameObject> ();
	private List<GameObject> RNumRectArray = new List<GameObject> ();
	private List<GameObject> LNumRectArray = new List<GameObject> ();
	/// <summary>
	/// The group currently joined to its label by lines, set together with temporaryRect before
	/// drawLines is turned on.
	/// </summary>
	private List<GameObject> temporaryArray = new List<GameObject> ();
	private GameObject m_blackBoard;
	private GameObject m_clickObj;

	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_maxTest = 7;//试验数量
	private int m_currentLevel;
	/// <summary>
	/// Target numbers for the current test; newPuzzle re-rolls them only after a correct answer, so
	/// a redo or a failed test repeats them.
	/// </summary>
	private int sum;
	private int RNum;
	private int LNum;
	/// <summary>
	/// Which group is hidden: S the sum, L the left addend, R the right addend.
	/// </summary>
	private RandomLRS LRS;
	/// <summary>
	/// Answer being typed on the keypad: after the first digit it holds tens times ten, after the
	/// second the full value.
	/// </summary>
	private int integer;
	/// <summary>
	/// Where inputBox1 stood before it slid into the units slot, so backspace can put it back.
	/// </summary>
	private Vector3 v3;
	/// <summary>
	/// Digits still to be typed; reset to 2 for each test, lowered per digit and raised again by
	/// backspace.
	/// </summary>
	private int clicks = 2;
	/// <summary>
	/// While set, Update redraws the label-to-critter lines every frame so they follow the moving
	/// critters.
	/// </summary>
	private bool drawLines;
	private enum RandomLRS
	{
		S=0,
		L=1,
		R=2,
	}
	private GameObject critterPrefab;
	private GameObject sundriesPrefab;
	private GameObject critterButtonPrefab;
	private GameObject inputboxPrefab;
	private GameObject NumPrefab;
	private GameObject m_blackBoardPrefab;
	private GameObject m_BKPrefab;
	private GameObject m_BK_1;
	private List<VectorLine> ListLines = new List<VectorLine>();
	private VectorLine line;
	/// <summary>
	/// Set once the VectorCanvas has been switched to world space, so that switch happens a single
	/// time.
	/// </summary>
	private bool JL;
	/// <summary>
	/// Reused endpoint buffer for each line: label anchor first, critter anchor second.
	/// </summary>
	private Vector2[] linePoints = new Vector2[]{Vector2.zero,Vector2.zero};

	// Use this for initialization
	void Start ()
	{
		// LoadAssetBundle has to run before InitGameVariables, which reads m_BKPrefab and m_BK_1
		// that it loads.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// p_blocked also pauses redrawing, so lines stay as last drawn while the section is
		// blocked.
		if (drawLines&&!p_blocked){
			drawBundleLines (temporaryArray,temporaryRect);
		}
	}
	
	protected override void LoadAssetBundle ()
	{
		// Fonts and materials are set on the loaded prefab assets themselves, so every instance
		// made later shows its text in the default Chinese font; the keypad prefab has children
		// named "0" to "9", each holding a "Num" text.
		Font font = ResourceManager.Instance.defaultChineseFont;
		critterPrefab = p_assetBundle.LoadAsset<GameObject> ("critter");
		sundriesPrefab = p_assetBundle.LoadAsset<GameObject> ("sundries");
		critterButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("critterButton");
		critterButtonPrefab.transform.Find ("OnNum").GetComponent<TextMesh> ().font = font;
		critterButtonPrefab.transform.Find ("OnNum").GetComponent<MeshRenderer> ().material = font.material;
		for (int i=0; i<10; i++) {
			critterButtonPrefab.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().font = font;
			critterButtonPrefab.transform.Find (i.ToString ()).Find ("Num").GetComponent<MeshRenderer> ().material = font.material;
		}
		inputboxPrefab = p_assetBundle.LoadAsset<GameObject> ("inputbox");
		NumPrefab = p_assetBundle.LoadAsset<GameObject> ("Num");
		NumPrefab.GetComponent<TextMesh> ().font = font;
		NumPrefab.GetComponent<MeshRenderer> ().material = font.material;
		m_blackBoardPrefab = p_assetBundle.LoadAsset<GameObject> ("BlackBoard");
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject> ("BK");
		m_BK_1 = p_assetBundle.LoadAsset<GameObject> ("BK_1");


	}

	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_currentTest = 0;
		m_currentTestIsCorrect = true;
		// Takes only the sprite from the BK prefab and puts it on the scene's existing Background
		// object; BK_1, by contrast, is instantiated and placed at y 5.6 without being kept in a
		// field.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite=m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
		GameObject BK_1 = GameObject.Instantiate (m_BK_1);
		BK_1.transform.position = new Vector3 (0, 5.6f, 0);
		

	}

	protected override void BuildSectionUI ()
	{
		newPuzzle ();
		ChangeiOSConfirmButton (false);
		p_player.transform.position = new Vector3 (-9.00f, -3.30f, 0f);
	}

	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Input is ignored while an answer is animated; this flag is cleared only in NewTest.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		
		if (p_blocked) {
			return;
		}
		// Redo rebuilds the test with the same numbers, because RedoCurrentTest marks it incorrect
		// before NewTest.
		if (sender == p_redo && eventString == "down") {
			
			RedoCurrentTest ();
		}
		
		if (sender.transform.parent == p_statusBar.transform)
		//statusbar clicked
		{
			return;
		}
		// Levels 0 and 1 use critter picking; the sender's name is the index of the hovered
		// critter within the hidden group.
		if (m_currentLevel<2) {
			int integer=0;
			if (!p_iOSConfirmButton || sender != p_iOSConfirmButton) {
				integer = int.Parse (sender.name);

				// On hover over critter k, critters 0 to k take the hidden group's look and all
				// higher ones are reset; e.g. hovering "4" lights five critters. GameObject.Find
				// locates each critter by its index name.
				for (int i = 0; i <= integer; i++) {
					Transform obj9 = GameObject.Find (i.ToString ()).GetComponent<Transform> ();

					if (eventString == "enter") {
						// Everything from i upward is reset before i is lit, so after the outer
						// loop only indices 0 to integer remain lit.
						for (int j=i; j<obj9.transform.parent.childCount; j++) {
							obj9.transform.parent.Find (j.ToString ()).Find ("critter1").gameObject.SetActive (true);
							obj9.transform.parent.Find (j.ToString ()).Find ("critter2").gameObject.SetActive (false);
							obj9.transform.parent.Find (j.ToString ()).Find ("critter3").gameObject.SetActive (false);
							obj9.transform.parent.Find (j.ToString ()).Find ("critter4").gameObject.SetActive (false);
						}
						if (LRS == RandomLRS.S) {
							obj9.transform.Find ("critter4").gameObject.SetActive (true);
						}
						if (LRS == RandomLRS.R) {
							obj9.transform.Find ("critter2").gameObject.SetActive (true);
						}
						if (LRS == RandomLRS.L) {
							obj9.transform.Find ("critter3").gameObject.SetActive (true);
						}
						obj9.transform.Find ("critter1").gameObject.SetActive (false);
						//平板click动作
						if (ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton) {
							// On a tablet, hovering also arms the confirm button with the hovered
							// critter.
							m_clickObj = sender;								
							ChangeiOSConfirmButton (true);
						}
						
					}
				}
			} 
			//MouseDown之前平板MouseDown的动作
			if (eventString == "down" && ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton) {
				// A tablet touch applies the same highlight directly to all 20 hidden critters and
				// waits for the confirm button instead of committing.
				integer = int.Parse (sender.name);
				// 20 matches the hidden group's size set in createCritter.
				for (int i = 0; i < 20; i++) {
					Transform obj7 = GameObject.Find (i.ToString ()).GetComponent<Transform> ();
					if (i <= integer) {
						if (LRS == RandomLRS.S) {
							obj7.transform.Find ("critter4").gameObject.SetActive (true);
						}
						if (LRS == RandomLRS.R) {
							obj7.transform.Find ("critter2").gameObject.SetActive (true);
						}
						if (LRS == RandomLRS.L) {
							obj7.transform.Find ("critter3").gameObject.SetActive (true);
						}
						obj7.transform.Find ("critter1").gameObject.SetActive (false);
					} 
					else {
						obj7.transform.Find ("critter1").gameObject.SetActive (true);
						if (LRS == RandomLRS.S) {
							obj7.transform.Find ("critter4").gameObject.SetActive (false);
						}
						if (LRS == RandomLRS.R) {
							obj7.transform.Find ("critter2").gameObject.SetActive (false);
						}
						if (LRS == RandomLRS.L) {
							obj7.transform.Find ("critter3").gameObject.SetActive (false);
						}
					}
				}
				m_clickObj = sender;
				ChangeiOSConfirmButton (true);
			}

			//普通点击or平板点击动作
			if (eventString == "down" && !ResourceManager.Instance.isTablet || (sender == p_iOSConfirmButton && eventString == "down" && ResourceManager.Instance.isTablet && m_clickObj)) {
				if (ResourceManager.Instance.isTablet) {
					// On a tablet the committed critter is the armed one, not the confirm button
					// that raised the event.
					sender = m_clickObj;
					ChangeiOSConfirmButton (false);
				}
				integer = int.Parse (sender.name);
				// Each pass with i above the picked index removes the element right after it,
				// trimming the hidden list to integer + 1 items; e.g. picking "4" removes 15
				// critters and keeps 5.
				for (int i=0; i<20; i++) {
					if (i > integer) {
						if (LRS == RandomLRS.S) {
							Destroy (sumRectArray [integer + 1]);
							sumRectArray.Remove (sumRectArray [integer + 1]);
						}
						if (LRS == RandomLRS.R) {
							Destroy (RNumRectArray [integer + 1]);
							RNumRectArray.Remove (RNumRectArray [integer + 1]);
						}
						if (LRS == RandomLRS.L) {
							Destroy (LNumRectArray [integer + 1]);
							LNumRectArray.Remove (LNumRectArray [integer + 1]);
						}
					}
				}
				// After a commit every sum critter switches from its critter4 look to critter5.
				for (int i = 0; i < sumRectArray.Count; i++) {
					sumRectArray [i].transform.Find ("critter5").gameObject.SetActive (true);
					sumRectArray [i].transform.Find ("critter4").gameObject.SetActive (false);
				}
				// The answer is right when the left and right counts together equal the sum count;
				// e.g. L=3, R=4, and picking "6" for a hidden sum leaves 7 sum critters, which
				// matches.
				if (RNumRectArray.Count + LNumRectArray.Count == sumRectArray.Count) {
					m_currentTestIsCorrect = true;
				} else {
					m_currentTestIsCorrect = false;
				}
				for (int i=0; i<RNumRectArray.Count; i++) {//删除多选critter中的碰撞框
					Destroy (RNumRectArray [i].GetComponent<BoxCollider2D> ());
				}
				for (int i=0; i<LNumRectArray.Count; i++) {//删除多选critter中的碰撞框
					Destroy (LNumRectArray [i].GetComponent<BoxCollider2D> ());
				}
				for (int i=0; i<sumRectArray.Count; i++) {//删除多选critter中的碰撞框
					Destroy (sumRectArray [i].GetComponent<BoxCollider2D> ());
				}
				StartCoroutine (MoveRect ());
				m_duringAnimation=true;
			}
		} else {
			//平板点击
			if(ResourceManager.Instance.isTablet)
			{
				// On a tablet a touch only highlights a key, remembers it in m_clickObj and
				// unhighlights the previous one; lifting the finger commits it, and sliding off
				// the key cancels.
				if (eventString == "down") {
					if (m_clickObj) {
						MouseExit (m_clickObj);
					}
					m_clickObj=sender;
					MouseEnter (sender);
				}
				if (eventString == "exit" && m_clickObj && sender == m_clickObj) {
					MouseExit (m_clickObj);
					m_clickObj=null;
				}
				if (eventString == "up" && m_clickObj) {
					MouseDown (m_clickObj);
					m_clickObj=null;
				}
			}
			//普通点击
			else
			{
				// On a desktop, hover highlights, leaving unhighlights and a press commits at
				// once.
				if (eventString == "enter") {
					MouseEnter (sender);
				}
				if (eventString == "exit") {
					MouseExit (sender);
				}
				if (eventString == "down") {
					MouseDown (sender);
				}
			}
			
		}
	}
	/// <summary>
	/// 鼠标进入按钮触发
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void MouseEnter(GameObject sender)
	{
		// The backspace key shows "back1" as its highlight; every other key shows "button2".
		if(sender.name=="backspace1") {
			sender.transform.Find ("back1").gameObject.SetActive (true);
		} else {
			sender.transform.Find ("button2").gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// 鼠标离开按钮触发
	/// </summary>
	private void MouseExit(GameObject sender)
	{
		if(sender.name=="backspace1") {
			sender.transform.Find ("back1").gameObject.SetActive (false);
		} else {
			sender.transform.Find ("button2").gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// 鼠标点击按钮触发
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void MouseDown (GameObject sender)
	{
		// The key's highlight is cleared first so it is not left lit after a press.
		MouseExit (sender);
		if(sender.name!="backspace1")
		{
			
			// Only two digits are accepted; further presses do nothing until backspace raises
			// clicks again.
			if (clicks >= 1) {
				clicks--;
				// Keys are named by their digit, so the name parses straight to its value.
				int digit = int.Parse (sender.name);
				if (clicks == 1) {
					// Backspace is hidden when the keypad is built and is shown only once a tens
					// digit exists.
					back.transform.Find ("back1").gameObject.SetActive (false);
					back.SetActive (true);
					v3 = inputBox1.transform.position;
					integer = 0;
					integer = integer + digit * 10;
					// inputBox1 slides into the second box's slot and the keypad follows it,
					// except in the left case, where only the keypad's Tp child shifts 0.6 right.
					inputBox1.transform.position = inputBox2.transform.position;
					if (LRS == RandomLRS.L) {
						Tp.transform.position = new Vector3 (Tp.transform.position.x + 0.6f, Tp.transform.position.y, 0);
					} else {
						button.transform.position = new Vector3 (inputBox1.transform.position.x, inputBox1.transform.position.y + 1.75f, 0);
					}
					button.transform.Find ("OnNum").GetComponent<TextMesh> ().text = "个位";
					inputBox2.SetActive (false);
					// Backspace leaves digits 3 to 9 greyed and without OnMouseAction for the tens
					// stage; the units stage makes them pressable again.
					for (int i=3; i<10; i++) {
						button.transform.Find (i.ToString ()).Find ("button4").gameObject.SetActive (false);
						button.transform.Find (i.ToString ()).gameObject.AddComponent<OnMouseAction> ();
						button.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().color = Color.black;
					}
					// With a tens digit of 0, the 0 key is disabled so the answer can't be zero.
					if (integer == 0) {
						button.transform.Find ("0").Find ("button4").gameObject.SetActive (true);
						Destroy (button.transform.Find ("0").gameObject.GetComponent<OnMouseAction> ());
						button.transform.Find ("0").Find ("Num").GetComponent<TextMesh> ().color = Color.gray;
					}
					switch (LRS) {
					case RandomLRS.S:
						NumS.GetComponent<TextMesh> ().text = sender.name;
						break;
					case RandomLRS.R:
						NumR.GetComponent<TextMesh> ().text = sender.name;
						break;
					case RandomLRS.L:
						NumL.GetComponent<TextMesh> ().text = sender.name;
						break;
					default:
						break;
					}					
				}
				if (clicks == 0) {
					// integer / 10 * 10 keeps the tens already typed; e.g. tens 1 then units 4
					// gives 10 + 4 = 14, first shown as "1 4" until ClickEnd replaces it with
					// "14".
					integer = integer / 10 * 10 + digit;
					inputBox1.SetActive (false);
					switch (LRS) {
					case RandomLRS.S:
						NumS.GetComponent<TextMesh> ().text = (integer / 10).ToString () + " " + (integer % 10).ToString ();
						break;
					case RandomLRS.R:
						NumR.GetComponent<TextMesh> ().text = (integer / 10).ToString () + " " + (integer % 10).ToString ();
						break;
					case RandomLRS.L:
						NumL.GetComponent<TextMesh> ().text = (integer / 10).ToString () + " " + (integer % 10).ToString ();
						break;
					default:
						break;
					}
					m_duringAnimation = true;
					ClickEnd ();
					
				}
			}
		}
		else
		{
			// Backspace undoes the tens digit: the input box and keypad return to the tens
			// position, the label reads tens again and digits 3 to 9 are greyed, so no tens digit
			// above 2 can then be chosen.
			inputBox1.SetActive(true);
			sender.transform.Find ("back1").gameObject.SetActive (false);
			back.SetActive(false);
			clicks++;
			
			// The 0 key is restored only if the units stage had disabled it.
			if(!button.transform.Find("0").gameObject.GetComponent<OnMouseAction>()){
				button.transform.Find("0").Find("button4").gameObject.SetActive(false);
				button.transform.Find("0").Find("button2").gameObject.SetActive(false);
				button.transform.Find("0").gameObject.AddComponent<OnMouseAction>();
				button.transform.Find("0").Find("Num").GetComponent<TextMesh>().color=Color.black;
			}
			integer=0;
			inputBox1.transform.position=v3;
			if (LRS == RandomLRS.L) {
				Tp.transform.position = new Vector3 (Tp.transform.position.x - 0.6f, Tp.transform.position.y, 0);
			} else {
				button.transform.position = new Vector3 (inputBox1.transform.position.x, inputBox1.transform.position.y + 1.75f, 0);
			}
			button.transform.Find("OnNum").GetComponent<TextMesh>().text="十位";
			inputBox2.SetActive (true);
			for (int i=3; i<10; i++) {
				button.transform.Find (i.ToString ()).Find ("button4").gameObject.SetActive (true);
				Destroy (button.transform.Find (i.ToString ()).gameObject.GetComponent<OnMouseAction> ());
				button.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().color = Color.gray;
			}
			switch(LRS)
			{
			case RandomLRS.S:
				NumS.GetComponent<TextMesh>().text=string.Empty;
				break;
			case RandomLRS.R:
				NumR.GetComponent<TextMesh>().text=string.Empty;
				break;
			case RandomLRS.L:
				NumL.GetComponent<TextMesh>().text=string.Empty;
				break;
			default:
				break;
			}
		}
	}
	
	protected override void NewTest ()
	{
		
		// Removes the previous test's objects before building the next; critters are children of
		// their group or of the blackboard, so destroying those parents takes the critters with
		// them.
		if (m_blackBoard) {
			Destroy (m_blackBoard);
			Destroy (RNumRect);
			Destroy (LNumRect);
			Destroy (sumRect);
		}	
		if (sundries) {
			Destroy (sundries);
		}
		if (sumRect) {
			Destroy (sumRect);
		}
		Destroy (RNumRect);
		Destroy (LNumRect);
		if (inputBK) {
			Destroy (inputBK);
		}
		if (button) {
			Destroy (button);
		}
		// Rebuilds through newPuzzle, which rolls new numbers only if the test was correct.
		BuildSectionUI ();
		// Input is unblocked only after the new scene exists.
		m_duringAnimation = false;
	}
	
	private void RedoCurrentTest ()
	{
		// Marking the test incorrect makes newPuzzle keep LRS and all three numbers, so a redo
		// replays the same problem.
		m_currentTestIsCorrect = false;
		
		NewTest ();
	}


	
	/// <summary>
	/// Runs as iTween's completion callback from MoveRect2. A correct test advances the counter and
	/// reports progress as a fraction of m_maxTest, e.g. 3 of 7 gives about 0.43; a wrong test
	/// leaves the counter and m_currentTestIsCorrect as they are, so the next puzzle repeats the
	/// numbers.
	/// </summary>
	private void Finish ()
	{
		p_player.SetActive (true);
		
		if (m_currentTestIsCorrect) {
			m_currentTest ++;
			float percentageTest = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (percentageTest);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	/// <summary>
	/// The hidden group already holds one placeholder critter, so each loop adds integer − 1 more;
	/// e.g. an answer of 14 adds 13 for 14 in all. New critters all start at the group's stack
	/// point and are spread out later by MoveRect3 to MoveRect5.
	/// </summary>
	private void ClickEnd(){
		switch (LRS) {
		case RandomLRS.S:
			NumS.GetComponent<TextMesh> ().text = integer.ToString ();
			for (int i = 1; i < integer; i++) {
				GameObject S = GameObject.Instantiate (critterPrefab);
				S.transform.position = new Vector3 (11.8f - 7.2f, -4f, 0);
				S.transform.SetParent (sumRect.transform);
				S.transform.Find ("critter3").gameObject.SetActive (false);
				S.transform.Find ("critter2").gameObject.SetActive (false);
				S.transform.Find ("critter5").gameObject.SetActive (false);
				S.transform.Find ("critter4").gameObject.SetActive (true);
				S.transform.Find ("critter1").gameObject.SetActive (false);
				sumRectArray.Add (S);
			}
			break;
		case RandomLRS.R:
			NumR.GetComponent<TextMesh> ().text = integer.ToString ();
			for (int i = 1; i < integer; i++) {
				GameObject S = GameObject.Instantiate (critterPrefab);
				S.transform.position = new Vector3 (0f, -4f, 0);
				S.transform.SetParent (RNumRect.transform);
				S.transform.Find ("critter3").gameObject.SetActive (false);
				S.transform.Find ("critter4").gameObject.SetActive (false);
				S.transform.Find ("critter5").gameObject.SetActive (false);
				S.transform.Find ("critter1").gameObject.SetActive (false);
				S.transform.Find ("critter2").gameObject.SetActive (true);
				RNumRectArray.Add (S);
			}
			break;
		case RandomLRS.L:
			NumL.GetComponent<TextMesh> ().text = integer.ToString ();
			for (int i = 1; i < integer; i++) {
				GameObject S = GameObject.Instantiate (critterPrefab);
				S.transform.position = new Vector3 (-4.6f, -4f, 0);
				S.transform.SetParent (LNumRect.transform);
				S.transform.Find ("critter2").gameObject.SetActive (false);
				S.transform.Find ("critter4").gameObject.SetActive (false);
				S.transform.Find ("critter5").gameObject.SetActive (false);
				S.transform.Find ("critter3").gameObject.SetActive (true);
				S.transform.Find ("critter1").gameObject.SetActive (false);
				LNumRectArray.Add (S);
			}
			break;
		default:
			break;
		}
		// The typed value is judged through the group sizes, the same check the picking layout
		// uses, not by comparing it with the stored numbers.
		if (RNumRectArray.Count + LNumRectArray.Count == sumRectArray.Count) {
			m_currentTestIsCorrect = true;
		} else {
			m_currentTestIsCorrect = false;
		}
		// Destroying the keypad and input box here stops any further key from reaching MouseDown.
		Destroy (button);
		Destroy (inputBK);
		for (int i=0; i<RNumRectArray.Count; i++) {//删除多选critter中的碰撞框
			Destroy (RNumRectArray [i].GetComponent<BoxCollider2D> ());
		}
		for (int i=0; i<LNumRectArray.Count; i++) {//删除多选critter中的碰撞框
			Destroy (LNumRectArray [i].GetComponent<BoxCollider2D> ());
		}
		for (int i=0; i<sumRectArray.Count; i++) {//删除多选critter中的碰撞框
			Destroy (sumRectArray [i].GetComponent<BoxCollider2D> ());
		}
		// MoveRect3 starts the timed chain MoveRect3, MoveRect4, MoveRect5, which finally hands
		// over to MoveRect.
		MoveRect3 ();
	}
	private void newPuzzle ()
	{
		// Numbers are rolled only when the last test was correct (true for the first test);
		// otherwise the same problem is rebuilt.
		if (m_currentTestIsCorrect) 
		{
			// Levels 0 and 2 hide the sum; level 1 and levels above 2 hide one addend.
			if (m_currentLevel == 0||m_currentLevel==2) {
				LRS = RandomLRS.S;
			}
			else if( m_currentLevel == 1 || m_currentLevel>2) {
				// Range with ints excludes its upper bound, so Z is 1 to 9: 6 to 9 hide the right
				// addend and 1 to 5 hide the left.
				int Z = UnityEngine.Random.Range (1, 10);
				if (Z > 5) {
					LRS = RandomLRS.R;
				} else {
					LRS = RandomLRS.L;
				}
			}
			if (m_currentLevel<4) {
				// Below level 4 the addends are 1 to 8; from level 4 they are 1 to 11 clamped to
				// 10, so the sum is at most 20 and 10 comes up twice as often as other values.
				RNum = UnityEngine.Random.Range (1, 9);
				LNum = UnityEngine.Random.Range (1, 9);
			} else {
				RNum = UnityEngine.Random.Range (1, 12);
				LNum = UnityEngine.Random.Range (1, 12);
			}
			if (RNum > 10) {
				RNum = 10;
			}
			if (LNum > 10) {
				LNum = 10;
			}
			sum = LNum + RNum;
			if (LNum == 0) {
				LNum = 1;
				RNum = RNum - 1;
			}
		}
		clicks = 2;
		sundries = GameObject.Instantiate (sundriesPrefab);
		sundries.transform.position = new Vector3 (sundries.transform.position.x - 7.2f, sundries.transform.position.y, 0);
		m_blackBoard = GameObject.Instantiate (m_blackBoardPrefab);
		// From level 2 the blackboard sits at y −0.3 and is stretched 1.1 times horizontally.
		if (m_currentLevel > 1) {
			m_blackBoard.transform.position = new Vector3 (0, -0.3f, 0);
			m_blackBoard.transform.localScale = new Vector3 (1.1f, 1.0f, 1.0f);
		}

		
		// Below level 2 the picking layout is built; from level 2 the keypad layout.
		if (m_currentLevel < 2) {
			createCritter ();
		} else {
			createCritter1 ();
		}
			
	}
	/// <summary>
	/// In the keypad layout the known groups get their full counts and the hidden group one
	/// placeholder, with each group's critters stacked at one point: sum at x 4.6, right at 0, left
	/// at −4.6, all at y −4.
	/// </summary>
	private void createCritter1(){
		int count=0;
		sumRect = new GameObject ("sumRect");
		sumRectArray.Clear ();
		if (LRS != RandomLRS.S) {
			count = sum;
		} else {
			count = 1;
		}
		
		for (int i = 0; i < count; i++) {
			GameObject S = GameObject.Instantiate (critterPrefab);
			S.transform.position = new Vector3 (11.8f - 7.2f, -4f, 0);
			S.transform.SetParent (sumRect.transform);

			S.transform.Find ("critter3").gameObject.SetActive (false);
			S.transform.Find ("critter2").gameObject.SetActive (false);
			S.transform.Find ("critter5").gameObject.SetActive (false);
			S.transform.Find ("critter4").gameObject.SetActive (true);
			S.transform.Find ("critter1").gameObject.SetActive (false);
			sumRectArray.Add (S);
		}
		NumS = GameObject.Instantiate (NumPrefab);
		// Each number label sits 1 left of its group, 1.5 left for two-digit values, and 1.75 left
		// with empty text for the hidden group; it is parented to the group so it goes when the
		// group is destroyed.
		NumS.transform.position=new Vector3(sumRectArray[0].transform.position.x-1f,-4f,0);
		if (LRS != RandomLRS.S) {
			NumS.GetComponent<TextMesh> ().text = sum.ToString ();
			if (sum >= 10) {
				NumS.transform.position=new Vector3(sumRectArray[0].transform.position.x-1.5f,-4f,0);
			}
		} else {
			NumS.GetComponent<TextMesh>().text=string.Empty;
			NumS.transform.position=new Vector3(sumRectArray[0].transform.position.x-1.75f,-4f,0);
		}
		NumS.transform.SetParent (sumRect.transform);
		
		RNumRect = new GameObject ("RNumRect");
		RNumRectArray.Clear ();
		if (LRS != RandomLRS.R) {
			count = RNum;
		} else {
			count = 1;
		}
		
		for (int i = 0; i < count; i++) {
			GameObject S = GameObject.Instantiate (critterPrefab);
			S.transform.position = new Vector3 (0f, -4f, 0);
			S.transform.SetParent (RNumRect.transform);
			S.transform.Find ("critter3").gameObject.SetActive (false);
			S.transform.Find ("critter4").gameObject.SetActive (false);
			S.transform.Find ("critter5").gameObject.SetActive (false);
			S.transform.Find ("critter1").gameObject.SetActive (false);
			S.transform.Find ("critter2").gameObject.SetActive (true);
			RNumRectArray.Add (S);
		}
		NumR = GameObject.Instantiate (NumPrefab);
		NumR.transform.position=new Vector3(RNumRectArray[0].transform.position.x-1f,-4f,0);
		if (LRS != RandomLRS.R) {
			NumR.GetComponent<TextMesh> ().text = RNum.ToString ();
			if (RNum >= 10) {
				NumR.transform.position=new Vector3(RNumRectArray[0].transform.position.x-1.5f,-4f,0);
			}
		} else {
			NumR.GetComponent<TextMesh>().text=string.Empty;
			NumR.transform.position=new Vector3(RNumRectArray[0].transform.position.x-1.75f,-4f,0);
		}
		NumR.transform.SetParent (RNumRect.transform);
		
		LNumRect = new GameObject ("LNumRect");
		LNumRectArray.Clear ();
		if (LRS != RandomLRS.L) {
			count = LNum;
		} else {
			count = 1;
		}
		
		for (int i = 0; i < count; i++) {
			GameObject S = GameObject.Instantiate (critterPrefab);
			S.transform.position = new Vector3 (-4.6f, -4f, 0);
			S.transform.SetParent (LNumRect.transform);
			S.transform.Find ("critter2").gameObject.SetActive (false);
			S.transform.Find ("critter4").gameObject.SetActive (false);
			S.transform.Find ("critter5").gameObject.SetActive (false);
			S.transform.Find ("critter3").gameObject.SetActive (true);
			S.transform.Find ("critter1").gameObject.SetActive (false);
			LNumRectArray.Add (S);
		}
		NumL = GameObject.Instantiate (NumPrefab);
		NumL.transform.position=new Vector3(LNumRectArray[0].transform.position.x-1f,-4f,0);
		if (LRS != RandomLRS.L) {
			NumL.GetComponent<TextMesh> ().text = LNum.ToString ();
			if (LNum >= 10) {
				NumL.transform.position=new Vector3(LNumRectArray[0].transform.position.x-1.5f,-4f,0);
			}
		} else {
			NumL.GetComponent<TextMesh>().text=string.Empty;
			NumL.transform.position=new Vector3(LNumRectArray[0].transform.position.x-1.75f,-4f,0);
		}
		NumL.transform.SetParent (LNumRect.transform);
		
		// The input box goes under the hidden group: x 3.4, −1.2 or −5.8 for S, R or L.
		inputBK = GameObject.Instantiate (inputboxPrefab);
		inputBox1 = inputBK.transform.Find ("inputbox1").gameObject;
		inputBox2 = inputBK.transform.Find ("inputbox2").gameObject;
		switch (LRS) {
		case RandomLRS.S:
			inputBK.transform.position = new Vector3 (3.4f, -4, 0);
			break;
		case RandomLRS.R:
			inputBK.transform.position = new Vector3 (-1.2f, -4, 0);
			break;
		case RandomLRS.L:
			inputBK.transform.position = new Vector3 (-5.8f, -4, 0);
			break;
		default:
			break;
		}
		// The keypad sits 1.8 above the first input box; for the left group it is shifted 2 right
		// and its Tp child gets a fixed local offset.
		button = GameObject.Instantiate (critterButtonPrefab);
		Tp = button.transform.Find ("bk").Find ("zz").gameObject;
		if (LRS == RandomLRS.L) {
			button.transform.position = new Vector3 (inputBox1.transform.position.x + 2, inputBox1.transform.position.y + 1.8f, 0);
			Tp.transform.localPosition = new Vector3 (-2f, -1.36f, 0);
		} else {
			button.transform.position = new Vector3 (inputBox1.transform.position.x, inputBox1.transform.position.y + 1.8f, 0);
		}
		back = button.transform.Find ("backspace1").gameObject;
		back.SetActive (false);
	}
	/// <summary>
	/// In the picking layout the hidden group gets 20 critters, named by index and given
	/// OnMouseAction so hover and clicks reach MouseActions; the known groups show their true
	/// counts in the same grid.
	/// </summary>
	private void createCritter(){
		int count=0;
		sumRect = new GameObject ("sumRect");
		if (LRS != RandomLRS.S) {
			count = sum;
		} else {
			count = 20;
		}
		sumRectArray.Clear ();
		
		for (int i = 0; i < count; i++) {
			GameObject S = GameObject.Instantiate (critterPrefab);
			// Integer division makes the x offset i / 10 either 0 or 1, and y is −4 + (i % 10) ×
			// 0.75; so i = 13 lands in the second column at y −1.75.
			S.transform.position = new Vector3 (11.8f + i / 10 - 7.2f, -4f + i % 10 * 0.75f, 0);
			S.transform.SetParent (sumRect.transform);
			S.transform.Find ("critter3").gameObject.SetActive (false);
			S.transform.Find ("critter2").gameObject.SetActive (false);
			S.transform.Find ("critter5").gameObject.SetActive (false);
			if (LRS == RandomLRS.S) {
				S.transform.Find ("critter1").gameObject.SetActive (true);
				S.transform.Find ("critter4").gameObject.SetActive (false);
				S.AddComponent<OnMouseAction> ();
				S.name=i.ToString();
			} else {
				S.transform.Find ("critter4").gameObject.SetActive (true);
				S.transform.Find ("critter1").gameObject.SetActive (false);
			}
			sumRectArray.Add (S);
		}
		RNumRect = new GameObject ("RNumRect");
		if (LRS != RandomLRS.R) {
			count = RNum;
		} else {
			count = 20;
		}
		RNumRectArray.Clear ();
		for (int i = 0; i < count; i++) {
			GameObject S = GameObject.Instantiate (critterPrefab);
			S.transform.position = new Vector3 (7.2f + i / 10 - 7.2f, -4f + i % 10 * 0.75f, 0);
			S.transform.SetParent (RNumRect.transform);
			S.transform.Find ("critter3").gameObject.SetActive (false);
			S.transform.Find ("critter4").gameObject.SetActive (false);
			S.transform.Find ("critter5").gameObject.SetActive (false);
			if (LRS == RandomLRS.R) {
				S.transform.Find ("critter2").gameObject.SetActive (false);
				S.transform.Find ("critter1").gameObject.SetActive (true);
				S.AddComponent<OnMouseAction> ();
				S.name=i.ToString();
			} else {
				S.transform.Find ("critter1").gameObject.SetActive (false);
				S.transform.Find ("critter2").gameObject.SetActive (true);
			}
			RNumRectArray.Add (S);
		}
		LNumRect = new GameObject ("LNumRect");
		if (LRS != RandomLRS.L) {
			count = LNum;
		} else {
			count = 20;
		}
		LNumRectArray.Clear ();
		for (int i = 0; i < count; i++) {
			GameObject S = GameObject.Instantiate (critterPrefab);
			S.transform.position = new Vector3 (2.6f + i / 10 - 7.2f, -4f + i % 10 * 0.75f, 0);
			S.transform.SetParent (LNumRect.transform);
			S.transform.Find ("critter2").gameObject.SetActive (false);
			S.transform.Find ("critter4").gameObject.SetActive (false);
			S.transform.Find ("critter5").gameObject.SetActive (false);
			if (LRS == RandomLRS.L) {
				S.transform.Find ("critter1").gameObject.SetActive (true);
				S.transform.Find ("critter3").gameObject.SetActive (false);
				S.AddComponent<OnMouseAction> ();
				S.name=i.ToString();
			} else {
				S.transform.Find ("critter3").gameObject.SetActive (true);
				S.transform.Find ("critter1").gameObject.SetActive (false);
			}
			LNumRectArray.Add (S);
		}
	}
	
	/// <summary>
	/// Moves addend critters onto sum critters from the end: right critters fill the last sum
	/// slots, then left critters fill the ones before them. E.g. R=3, L=2, sum 5 sends R[2], R[1],
	/// R[0] to sum[4], sum[3], sum[2], and L[1], L[0] to sum[1], sum[0]. Moved critters become
	/// children of the blackboard so they rise with it in MoveRect2.
	/// </summary>
	private IEnumerator MoveRect ()
	{
		// In the keypad layout this runs after MoveRect5, so the last lines and the sum label are
		// cleared and the sum critters switch to their critter5 look first.
		if (m_currentLevel >1) {
			drawLines=false;
			VectorLine.Destroy(ListLines);
			ListLines.Clear ();
			if(NumS){
				Destroy(NumS);
			}
			for (int i=0; i<sumRectArray.Count; i++) {
				sumRectArray [i].transform.Find ("critter5").gameObject.SetActive (true);
				sumRectArray [i].transform.Find ("critter4").gameObject.SetActive (false);
			}
		}
		Destroy (sundries);
		for (int i=0; i<sumRectArray.Count; i++) {
			if (RNumRectArray.Count - i > 0) {
				iTween.MoveTo (RNumRectArray [RNumRectArray.Count - 1 - i], iTween.Hash ("x", sumRectArray [sumRectArray.Count - 1 - i].transform.position.x, "y", sumRectArray [sumRectArray.Count - 1 - i].transform.position.y, "easeType", "linear", "time", 1));
				RNumRectArray [RNumRectArray.Count - 1 - i].transform.SetParent (m_blackBoard.transform);
			} else if (LNumRectArray.Count + RNumRectArray.Count - i > 0) {
				iTween.MoveTo (LNumRectArray [LNumRectArray.Count + RNumRectArray.Count - 1 - i], iTween.Hash ("x", sumRectArray [sumRectArray.Count - 1 - i].transform.position.x, "y", sumRectArray [sumRectArray.Count - 1 - i].transform.position.y, "easeType", "linear", "time", 1));
				LNumRectArray [LNumRectArray.Count + RNumRectArray.Count - 1 - i].transform.SetParent (m_blackBoard.transform);
			}
		}
		// Extra sum critters leave a remainder that MoveRect1 shows, surplus addend critters go to
		// MoveError, and an exact match waits for the one-second moves before the board rises.
		if (sumRectArray.Count > RNumRectArray.Count + LNumRectArray.Count) {
			StartCoroutine(MoveRect1 ());
		} else if (sumRectArray.Count < RNumRectArray.Count + LNumRectArray.Count) {
			StartCoroutine(MoveError ());
		} else {
			// The beacon's x depends on the outcome: −4.6 here, 0 in MoveRect1 and the start of
			// the leftover row in MoveError.
			p_beaconMiddle.transform.position = new Vector3 (-4.6f, 0, 0);
			yield return new WaitForSeconds(1);
			Destroy (sumRect);
			MoveRect2 ();
		}
		yield return null;
	}
	
	private IEnumerator MoveError()//错误动画
	{
		// Waits for the pairing moves, then lines up the addend critters still under LNumRect and
		// RNumRect, the ones that found no sum slot, in one row at y −4.4, spaced 0.75 from the
		// first one's x. The counter i runs across both loops, so right critters continue the row
		// after the left ones.
		yield return new WaitForSeconds (1.5f);
		int i = 0;
		float posx=0;
		foreach (Transform trans in LNumRect.transform) 
		{
			if(i==0)
			{
				Vector3 pos=trans.position;
				posx=pos.x;
			}
			iTween.MoveTo (trans.gameObject, iTween.Hash ("x",posx+0.75f*i, "y", -4.4f, "easeType", "linear", "time", 1));
			i++;
		}
		foreach (Transform trans in RNumRect.transform) 
		{
			if(i==0)
			{
				Vector3 pos=trans.position;
				posx=pos.x;
			}
			iTween.MoveTo (trans.gameObject, iTween.Hash ( "x",posx+0.75f*i, "y", -4.4f, "easeType", "linear", "time", 1));
			i++;
		}
		p_beaconMiddle.transform.position = new Vector3 (posx, 0, 0);
		yield return new WaitForSeconds (1);
		// sumRect is put under the blackboard so it rises with it.
		sumRect.transform.SetParent (m_blackBoard.transform);
		MoveRect2 ();
	}
	
	private IEnumerator MoveRect1 ()//神兽算式二的动画
	{
		// Removes the sum critters that were covered and lines up the uncovered ones at y −4.4. js
		// then becomes the distance to a multiple of ten (10 − js below ten, 20 − js from ten up),
		// and that many left-then-right critters move vertically into a column at 0.75 steps; e.g.
		// L=2, R=3, sum 7 leaves 2 uncovered, js becomes 8, L[0], L[1] and R[0] to R[2] move, and
		// later indices match neither branch.
		p_beaconMiddle.transform.position = new Vector3 (0, 0, 0);
		yield return new WaitForSeconds (1);
		for (int i=0; i<LNumRectArray.Count+RNumRectArray.Count; i++) {
			// Destroy is deferred and the list keeps its entries, so sumRectArray.Count still
			// includes these critters when js is computed.
			Destroy (sumRectArray [sumRectArray.Count - 1 - i]);
		}
		int js=sumRectArray.Count-LNumRectArray.Count-RNumRectArray.Count;
		for (int i=0; i<js; i++) {
			iTween.MoveTo(sumRectArray[i],iTween.Hash("x",0+0.75f*i,"y",-4.4f,"easeType","linear","time",1));
		}
		yield return new WaitForSeconds(1);
		if(js>=10)
		{
			js=20-js;
		}
		else
		{
			js=10-js;
		}
		
		for(int i=0;i<js;i++)
		{
			if(LNumRectArray.Count-i>0)
			{
				iTween.MoveTo(LNumRectArray[i],iTween.Hash("y",-4f+i*0.75f,"easeType","linear","time",0.5));
			}
			else if(RNumRectArray.Count+LNumRectArray.Count-i>0)
			{
				iTween.MoveTo(RNumRectArray[i-LNumRectArray.Count],iTween.Hash("y",-4f+i*0.75f,"easeType","linear","time",0.5));
			}
		}
		yield return new WaitForSeconds(0.5f);
		LNumRect.transform.SetParent (m_blackBoard.transform);
		MoveRect2 ();
	}
	
	private void MoveRect2 ()//上移算式框
	{
		// Finish is invoked by name on this object when the one-second rise to y 3 ends, so the
		// test is scored only after the animation.
		iTween.MoveTo (m_blackBoard, iTween.Hash ("y", 3f, "easeType", "linear", "time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));//上移算式框
	}
	private void MoveRect3(){
		// Lays the left critters out ten per column, recolours the label and moves it to the
		// column's left, centred on the used rows, while Update draws a line from it to each
		// critter. E.g. 4 critters put the label at y −4 + 3 × 0.75 / 2 = −2.875; more than 10
		// centre it on all ten rows.
		temporaryArray = LNumRectArray;
		temporaryRect = NumL;
		drawLines=true;
		for(int i=0;i<LNumRectArray.Count;i++)
		{
			iTween.MoveTo(LNumRectArray[i],iTween.Hash("x",2.6f+i/10-7.2f,"y",-4f+i%10*0.75f,"easeType","linear","time",1));
		}
		NumL.GetComponent<TextMesh>().color = new Color32 (00, 159, 233, 255);
		if(LNumRectArray.Count<=10)
		{
			iTween.MoveTo(NumL,iTween.Hash("x",LNumRectArray[0].transform.position.x-1.75f,"y",-4f+(LNumRectArray.Count-1)*0.75f/2f,"easeType","linear","time",1));
		}
		else
		{
			iTween.MoveTo(NumL,iTween.Hash("x",LNumRectArray[0].transform.position.x-1.75f,"y",-4f+(10-1)*0.75f/2f,"easeType","linear","time",1));
		}
		// A tween on this object with only a time acts as a 1.5-second timer whose completion
		// calls MoveRect4.
		iTween.MoveTo(gameObject,iTween.Hash("time",1.5,"oncomplete","MoveRect4","onCompleteTarget",gameObject));
	}
	
	private void MoveRect4()
	{
		// Ends the left step by clearing its lines and label, then repeats the same layout for the
		// right group and chains to MoveRect5.
		drawLines =false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear ();
		if(NumL){
			Destroy(NumL);
		}
		temporaryArray = RNumRectArray;
		temporaryRect = NumR;
		drawLines=true;
		for(int i=0;i<RNumRectArray.Count;i++)
		{
			iTween.MoveTo(RNumRectArray[i],iTween.Hash("x",7.2f+i/10-7.2f,"y",-4f+i%10*0.75f,"easeType","linear","time",1));
		}
		NumR.GetComponent<TextMesh>().color = new Color32(00,159,233,255);
		if(RNumRectArray.Count<=10)
		{
			iTween.MoveTo(NumR,iTween.Hash("x",RNumRectArray[0].transform.position.x-1.75f,"y",-4f+(RNumRectArray.Count-1)*0.75f/2f,"easeType","linear","time",1));
		}
		else
		{
			iTween.MoveTo(NumR,iTween.Hash("x",RNumRectArray[0].transform.position.x-1.75f,"y",-4f+(10-1)*0.75f/2f,"easeType","linear","time",1));
		}
		iTween.MoveTo(gameObject, iTween.Hash("time", 1.5f,"oncomplete","MoveRect5","onCompleteTarget",gameObject));
	}
	private void MoveRect5(){
		// Repeats the step for the sum group; a group of more than 20 critters is shifted 0.5
		// left. The chain then hands back to MoveRect for the pairing animation.
		drawLines =false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear ();
		if(NumR){
			Destroy(NumR);
		}
		temporaryArray = sumRectArray;
		temporaryRect = NumS;
		drawLines=true;
		
		for(int i=0;i<sumRectArray.Count;i++)
		{
			iTween.MoveTo(sumRectArray[i],iTween.Hash("x",11.8f+i/10-7.2f-(sumRectArray.Count>20?0.5f:0),"y",-4f+i%10*0.75f,"easeType","linear","time",1));
			
		}
		NumS.GetComponent<TextMesh>().color = new Color32(00,159,233,255);
		if(sumRectArray.Count<=10)
		{
			iTween.MoveTo(NumS,iTween.Hash("x",sumRectArray[0].transform.position.x-1.75f,"y",-4f+(sumRectArray.Count-1)*0.75f/2f,"easeType","linear","time",1));
		}
		else
		{
			iTween.MoveTo(NumS,iTween.Hash("x",sumRectArray[0].transform.position.x-1.75f,"y",-4f+(10-1)*0.75f/2f,"easeType","linear","time",1));
		}
		iTween.MoveTo(gameObject, iTween.Hash("time", 1.5,"oncomplete","MoveRect","onCompleteTarget",gameObject));
	}
	private void drawBundleLines(List<GameObject> L,GameObject t){
		// Setting this every frame keeps input blocked for as long as lines are shown.
		m_duringAnimation=true;
		// Every line is rebuilt on each call: old VectorLines are destroyed and one new line runs
		// from just right of the label to just left of each critter.
		VectorLine.Destroy(ListLines);
		ListLines.Clear ();
		//绘制连线
		for(int i=0;i<L.Count;i++){
			// The label anchor sits 0.9 right when there are ten or more critters, so the label
			// has two digits, and 0.45 right otherwise; 0.375 is subtracted from the critter's x.
			if(L.Count>9)
			{
				linePoints[0]=new Vector2(t.transform.position.x+0.9f,t.transform.position.y);
			}
			else
			{
				linePoints[0]=new Vector2(t.transform.position.x+0.45f,t.transform.position.y);
			}
			linePoints[1]=new Vector2(L[i].transform.position.x-0.375f,L[i].transform.position.y);
			//画线
			line=new VectorLine("Line",linePoints,null,0.05f);
			line.SetColor(Color.white);
			line.Draw();
			ListLines.Add(line);
		}
		// VectorCanvas is found by name once it exists, switched to world space with sorting order
		// 2 so the lines sit in the scene with the sprites, and JL keeps this from repeating.
		if(GameObject.Find("VectorCanvas")&&!JL)
		{
			JL=true;
			GameObject Vector=GameObject.Find("VectorCanvas");
			Vector.GetComponent<Canvas>().renderMode=RenderMode.WorldSpace;
			Vector.GetComponent<Canvas>().sortingOrder=2;
		}
	}	
}
