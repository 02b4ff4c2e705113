/*
 * Runs an addition exercise in which one of three critter groups (left addend, right addend or
 * sum) is unknown and the player gives its size. newPuzzle picks the unknown group and the
 * addends, and createCritter lays out the groups. MouseActions takes the answer in one of two
 * ways: below level 10 the player highlights a run of clickable critters, and on other levels the
 * player enters two digits on a keypad. Committing an answer trims or fills the unknown group and
 * records whether left plus right equals the sum. It then starts a chain of coroutine and iTween
 * animations that ends in MoveRect2 calling Finish. m_duringAnimation blocks input from the commit
 * until NewTest rebuilds the section.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class AASRCritterAdditionManager : SectionManager
{
	/// <summary>
	/// Number of tests in a full run; Finish reports progress as m_currentTest divided by this
	/// value, so 3 correct tests gives 3/7, about 0.43.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Digits still to be entered on the keypad. It is 2 when the tens digit is due and 1 when the
	/// units digit is due; newPuzzle resets it.
	/// </summary>
	private int clicks = 2;
	private int m_currentLevel;	
	private int sum, RNum, LNum;	
	private enum RandomLRS {S,L,R};
	private RandomLRS LRS;
	/// <summary>
	/// The number built on the keypad, tens digit times 10 plus units digit.
	/// </summary>
	private int integer;
	/// <summary>
	/// Position of inputBox1 saved before it slides to the units slot, so backspace can put it
	/// back.
	/// </summary>
	private Vector3 v3;
	/// <summary>
	/// While true, Update redraws lines every frame from temporaryRect to each critter in
	/// temporaryArray.
	/// </summary>
	private bool drawLines;

	private GameObject button;

	private GameObject inputBK, inputBox1, inputBox2,Tp;
	private GameObject NumS,NumR,NumL;	//左右和等于的数字
	//几个数组
	private GameObject sumRect,RNumRect,LNumRect;
	private List<GameObject> sumRectArray = new List<GameObject>();
	private List<GameObject> RNumRectArray = new List<GameObject>();
	private List<GameObject> LNumRectArray = new List<GameObject>();	
	
	private GameObject sundries,back;
	//预设
	private GameObject critterPrefab;	
	private GameObject sundriesPrefab;	
	private GameObject critterButtonPrefab;
	private GameObject inputboxPrefab;
	private GameObject NumPrefab;
	private GameObject m_blackBoardPrefab;
	private GameObject m_BKPrefab;
	private GameObject m_BK_1;
	//线，用于绘图
	Vector2[] linePoints = { Vector2.zero, Vector2.zero };
	/// <summary>
	/// Holds the most recent line drawn; every line is also kept in ListLines so the next redraw
	/// can destroy them all.
	/// </summary>
	private VectorLine line;
	/// <summary>
	/// Set once the VectorCanvas has been switched to world space, so that setup runs only the
	/// first time.
	/// </summary>
	private bool JL;
	private List<VectorLine> ListLines = new List<VectorLine>();	
	//临时Rect，用于元素上移
	private GameObject temporaryRect;
	/// <summary>
	/// The critter list and label that drawBundleLines connects. MoveRect3, MoveRect4 and MoveRect5
	/// point these at the left, right and sum groups in turn.
	/// </summary>
	private List<GameObject> temporaryArray = new List<GameObject>();	
	

	private GameObject m_blackBoard;

	/// <summary>
	/// On tablets, the critter picked by the last touch; the confirm button commits this critter
	/// instead of the button itself.
	/// </summary>
	private GameObject m_clickObj = null;

	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when an answer is committed and cleared in NewTest; MouseActions ignores all input while
	/// it is set.
	/// </summary>
	private bool m_duringAnimation;
	
	// Use this for initialization
	void Start ()
	{
		// The order matters: prefabs must be loaded before InitGameVariables reads m_BKPrefab and
		// before BuildSectionUI instantiates critters.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Lines follow moving critters, so they are rebuilt every frame rather than drawn once.
		if (drawLines == true && !p_blocked)
		{
			drawBundleLines(temporaryArray ,temporaryRect);
		}
	}

	protected override void LoadAssetBundle ()
	{
		// TextMesh glyphs render through the MeshRenderer material, so each text object gets both
		// the font and the font's material.
		Font defaultFont = ResourceManager.Instance.defaultChineseFont;
		critterPrefab = p_assetBundle.LoadAsset<GameObject>("critter");		
		sundriesPrefab = p_assetBundle.LoadAsset<GameObject>("sundries");
		critterButtonPrefab = p_assetBundle.LoadAsset<GameObject>("critterButton");
		
		critterButtonPrefab.transform.Find("OnNum").GetComponent<TextMesh>().font = defaultFont;
		critterButtonPrefab.transform.Find("OnNum").GetComponent<MeshRenderer>().material = defaultFont.material;
		// The keypad digit keys are children named "0" to "9", each holding a "Num" text.
		for(int i = 0 ; i < 10 ; i ++)
		{
			critterButtonPrefab.transform.Find(i.ToString ()).Find ("Num").GetComponent <TextMesh> ().font = defaultFont;
			critterButtonPrefab.transform.Find(i.ToString ()).Find ("Num").GetComponent<MeshRenderer>().material = defaultFont.material;
		}
		inputboxPrefab = p_assetBundle.LoadAsset<GameObject>("inputbox");
		NumPrefab = p_assetBundle.LoadAsset<GameObject>("Num");
		NumPrefab.GetComponent<TextMesh> ().font = defaultFont;
		NumPrefab.GetComponent<MeshRenderer> ().material = defaultFont.material;
		
		m_blackBoardPrefab = p_assetBundle.LoadAsset<GameObject>("BlackBoard");

		m_BKPrefab = p_assetBundle.LoadAsset<GameObject> ("BK");


		m_BK_1 = p_assetBundle.LoadAsset<GameObject> ("BK_1");

	}
	
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_currentTest = 0;
		m_currentTestIsCorrect = true;		

		// Swaps the scene's shared Background sprite for this section's sprite and adds a second
		// backdrop piece at y 5.6.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BKPrefab.GetComponent<SpriteRenderer> ().sprite;
		GameObject m_BK = Instantiate (m_BK_1);
		m_BK.transform.position = new Vector3 (0f,5.6f,0f);
	}
	
	protected override void BuildSectionUI ()
	{
		// Builds the puzzle first, then hides the tablet confirm button until a selection exists,
		// then parks the player on the left.
		newPuzzle ();
		ChangeiOSConfirmButton (false);

        p_player.transform.position = new Vector3(-9f, -3.3f, 0f);
	}
	
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Input is dropped during animations, even before the base class sees it.
		if (m_duringAnimation == true)
		{
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked == true)
		{
			return;
		}
		
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest ();
		}
		
		// Status bar controls are handled by the base class only.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return ;
		}
		
		// Levels below 10 answer by picking critters; other levels answer on the keypad.
		if(m_currentLevel < 10 )
		{
			int posIndex ;
			// Clickable critters are named by their index, so int.Parse turns the hovered critter
			// into a count minus one.
			if(!p_iOSConfirmButton || sender != p_iOSConfirmButton)
			{
				posIndex = int.Parse (sender.name);
				// Each pass resets the critters from i to the end and then lights critter i. After
				// the last pass, critters 0 to posIndex show the group's colour and the rest show
				// critter1. For example, hovering "4" lights five critters.
				for(int i = 0 ; i <= posIndex;i ++)
				{
							Transform trans = GameObject.Find (i.ToString ()).GetComponent <Transform> ();
							
							if(eventString == "enter")
							{						
									for(int j = i ; j < trans.transform.parent.childCount;j++)
									{
										trans.transform.parent.Find (j.ToString ()).Find ("critter1").gameObject.SetActive (true);
										trans.transform.parent.Find (j.ToString ()).Find ("critter2").gameObject.SetActive (false);
										trans.transform.parent.Find (j.ToString ()).Find ("critter3").gameObject.SetActive (false);
										trans.transform.parent.Find (j.ToString ()).Find ("critter4").gameObject.SetActive (false);
									}
								if(LRS == RandomLRS.S){
									trans.transform.Find ("critter4").gameObject.SetActive (true);}
								if(LRS == RandomLRS.R){
									trans.transform.Find ("critter2").gameObject.SetActive (true);}
								if(LRS == RandomLRS.L){
									trans.transform.Find ("critter3").gameObject.SetActive (true);}
								
								trans.transform.Find ("critter1").gameObject.SetActive (false);


								// On tablets, hovering also counts as a pick, so the critter is
								// stored and the confirm button is shown.
								if(ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton)
								{	
									m_clickObj = sender;
									ChangeiOSConfirmButton(true);
								}
							}
							// The pass for i = 0 resets every critter from 0 to the end, so moving
							// the pointer away clears the whole highlight.
							if(eventString == "exit" && !ResourceManager.Instance.isTablet)
							{
									for(int j = i ; j < trans.transform.parent.childCount;j++)
									{
										trans.transform.parent.Find (j.ToString ()).Find ("critter1").gameObject.SetActive (true);
										trans.transform.parent.Find (j.ToString ()).Find ("critter2").gameObject.SetActive (false);								
										trans.transform.parent.Find (j.ToString ()).Find ("critter3").gameObject.SetActive (false);
										trans.transform.parent.Find (j.ToString ()).Find ("critter4").gameObject.SetActive (false);
									}
							}
				}
			}
				// A tablet touch only previews: critters 0 to posIndex are lit, all 20 are reset
				// or lit as needed, and the commit waits for the confirm button.
				if((eventString == "down") &&  ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton)
				{
						posIndex = int.Parse (sender.name);
						for(int i = 0 ; i < 20;i ++)
						{
							Transform trans = GameObject.Find (i.ToString ()).GetComponent <Transform> ();
							if(i<= posIndex)
							{
								
								if(LRS == RandomLRS.S)
									trans.transform.Find ("critter4").gameObject.SetActive (true);
								if(LRS == RandomLRS.R)
									trans.transform.Find ("critter2").gameObject.SetActive (true);
								if(LRS == RandomLRS.L)
									trans.transform.Find ("critter3").gameObject.SetActive (true);
								
								trans.transform.Find ("critter1").gameObject.SetActive (false);
							}
							else
							{	
								trans.transform.Find ("critter1").gameObject.SetActive (true);
								if(LRS == RandomLRS.S)
									trans.transform.Find ("critter4").gameObject.SetActive (false);
								if(LRS == RandomLRS.R)
									trans.transform.Find ("critter2").gameObject.SetActive (false);
								if(LRS == RandomLRS.L)
									trans.transform.Find ("critter3").gameObject.SetActive (false);
							}
						}
						
						m_clickObj = sender;
						ChangeiOSConfirmButton(true);
			
				}

				// Commits on a desktop click, or on a tablet confirm press once a critter has been
				// stored.
				if((eventString == "down" && !ResourceManager.Instance.isTablet)
				   || ( sender == p_iOSConfirmButton && eventString == "down" && ResourceManager.Instance.isTablet && m_clickObj))
				{
						if(ResourceManager.Instance.isTablet)
						{
							// Replaces the confirm button with the stored critter so the index is
							// read from the critter's name.
							sender = m_clickObj;
							ChangeiOSConfirmButton(false);
						}
						posIndex = int.Parse (sender.name);
						// Runs 19 - posIndex times and each time removes the element just after
						// posIndex, leaving posIndex + 1 critters. Picking "6" removes 13 and
						// keeps 7. Destroy runs at frame end, but Remove shortens the list at
						// once.
						for(int j = 0 ; j < 20;j ++)
						{	
							if(j>posIndex)
							{
								if(LRS == RandomLRS.S )
								{
									Destroy (sumRectArray[posIndex+1]);
									sumRectArray.Remove (sumRectArray[posIndex + 1]);
								}
								if(LRS == RandomLRS.R)
								{
									Destroy (RNumRectArray[posIndex+1]);
									RNumRectArray.Remove (RNumRectArray[posIndex + 1]);
								}
								if(LRS == RandomLRS.L)
								{
									Destroy (LNumRectArray[posIndex+1]);
									LNumRectArray.Remove (LNumRectArray[posIndex + 1]);
								}
							}
						}
	
						// Switches every sum critter to its critter5 look before the counts are
						// compared.
						for(int i = 0;i < sumRectArray.Count;i ++)
						{
							sumRectArray[i].transform.Find ("critter5").gameObject.SetActive (true);
							sumRectArray[i].transform.Find ("critter4").gameObject.SetActive (false);
						}
				
						// The answer is correct exactly when the two addend groups together hold
						// as many critters as the sum group.
						if(RNumRectArray.Count + LNumRectArray.Count == sumRectArray.Count)
						{
							m_currentTestIsCorrect = true;			
						}	
						else
						{
							m_currentTestIsCorrect = false;
						}
						
						// Removing the colliders stops the critters from receiving any further
						// mouse events.
						for(int i = 0 ; i < RNumRectArray.Count;i ++)
							Destroy (RNumRectArray[i].GetComponent <BoxCollider2D>());
						for(int i = 0 ; i < LNumRectArray.Count;i ++)
							Destroy (LNumRectArray[i].GetComponent <BoxCollider2D>());
						for(int i = 0 ; i < sumRectArray.Count;i ++)
							Destroy (sumRectArray[i].GetComponent <BoxCollider2D>());
						// The level-based path skips the line-drawing steps and starts the overlay
						// animation directly.
						StartCoroutine (MoveRect());
						m_duringAnimation = true;
				}
		}else{
			
			// Hover feedback for the keypad: backspace shows "back1", and the digit keys show
			// "button2".
			if (eventString == "enter" && sender != p_iOSConfirmButton) 
			{
				if (sender.name == "backspace1") {
					sender.transform.Find ("back1").gameObject.SetActive (true);
				} else {
					sender.transform.Find ("button2").gameObject.SetActive (true);
				}
			}
			if (eventString == "exit" && sender != p_iOSConfirmButton) 
			{
				if (sender.name == "backspace1") {
					sender.transform.Find ("back1").gameObject.SetActive (false);
				} else {
					sender.transform.Find ("button2").gameObject.SetActive (false);
				}
			}
			if (eventString == "down")
			{
				// Confirming on a tablet commits the number already built on the keypad.
				if(ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton)
				{
					m_duringAnimation = true;
					ClickEnd();
					ChangeiOSConfirmButton(false);
				}else
				{
					if(sender.name != "backspace1")
					{	
						// Every digit press uses up one step of clicks; presses do nothing once
						// clicks reaches 0.
						if (clicks >= 1) {
							clicks --;
							int g = int.Parse (sender.name);
							// First digit (tens). The input box moves to the units slot and
							// backspace appears. Keys 3 to 9 are enabled, since only 0 to 2 are
							// offered for the tens place.
							if(clicks == 1)
							{
									back.transform.Find ("back1").gameObject.SetActive (false);
									back.SetActive (true);
									v3 = inputBox1.transform.position;
									integer = 0;
									integer = g * 10;
									inputBox1.transform.position = inputBox2.transform.position ;
									// For the left group, the keypad's "zz" part is shifted 0.6 to
									// the right; for other groups, the whole keypad is moved above
									// the input box.
									if(LRS == RandomLRS.L)
									{
										Tp.transform.position = new Vector3(Tp.transform.position.x + 0.6f,Tp.transform.position.y,0);
									}
									else
									{
										button.transform.position = new Vector3 (inputBox1.transform.position.x, inputBox1.transform.position.y + 1.75f, 0f);
									}
									button.transform.Find("OnNum").GetComponent<TextMesh>().text = "个位";
									inputBox2.SetActive(false);
									for(int i = 3 ; i < 10 ; i ++)
									{
										button.transform.Find(i.ToString()).Find("button4").gameObject.SetActive(false);
										button.transform.Find(i.ToString ()).gameObject.AddComponent <OnMouseAction>();
										button.transform.Find (i.ToString ()).Find ("Num").GetComponent <TextMesh> ().color  = Color.black;

									}
								// If the tens digit was 0, key 0 is greyed and loses its
								// OnMouseAction, so "00" cannot be entered.
								if(integer == 0 )
								{
									button.transform.Find ("0").Find ("button4").gameObject.SetActive (true);
									Destroy(button.transform.Find ("0").gameObject.GetComponent <OnMouseAction>());
									button.transform.Find (0.ToString ()).Find ("Num").GetComponent <TextMesh> ().color  = Color.gray;
								}
									// Shows the tens digit alone on the unknown group's label.
									switch(LRS)
									{
									case RandomLRS.S :
										NumS.GetComponent<TextMesh> ().text = sender.name;
										break;
									case RandomLRS.R :
										NumR.GetComponent<TextMesh> ().text = sender.name;
										break;
									case RandomLRS.L :
										NumL.GetComponent<TextMesh> ().text = sender.name;
										break;
									default:
										break;
									}
	
							}
							if( clicks ==0)
							{					
								// integer / 10 * 10 keeps the tens part and replaces any previous
								// units digit. With tens 1 and units 4, this gives 10 + 4 = 14. A
								// repeated units press on a tablet therefore overwrites the units
								// digit instead of adding to it.
								integer = integer /10 *10 + g ;
								inputBox1.SetActive(false);
								switch(LRS)
								{
								case RandomLRS.S :
									// Shows the two digits with a space between them, for example
									// "1 4".
									NumS.GetComponent<TextMesh> ().text = (integer/10).ToString () + " " + (integer%10).ToString ();
									break;
								case RandomLRS.R :
									NumR.GetComponent<TextMesh> ().text = (integer/10).ToString () + " " + (integer%10).ToString ();
									break;
								case RandomLRS.L :
									NumL.GetComponent<TextMesh> ().text = (integer/10).ToString () + " " + (integer%10).ToString ();
									break;
								default:
									break;
								}
								// Desktop commits at once. A tablet adds back one step so the
								// units digit can be changed, and waits for confirm.
								if(!ResourceManager.Instance.isTablet)
								{
									m_duringAnimation = true;
									ClickEnd();
								}
								else
								{
									clicks ++;
									ChangeiOSConfirmButton(true);
								}
							}
						}
					}else{
						// Backspace undoes the tens digit. It restores the input box, the tens
						// prompt and key 0, greys keys 3 to 9 again and clears the label.
						ChangeiOSConfirmButton(false);
						inputBox1.SetActive(true);
						sender.transform.Find ("back1").gameObject.SetActive (false);
						back.SetActive (false);
						clicks ++;
						// Key 0 lacks OnMouseAction only if it was greyed because the tens digit
						// was 0.
						if(!button.transform.Find ("0").gameObject.GetComponent <OnMouseAction>())
						{
							button.transform.Find ("0").Find("button4").gameObject.SetActive(false);
							button.transform.Find ("0").Find("button2").gameObject.SetActive(false);
							button.transform.Find ("0").gameObject.AddComponent <OnMouseAction>();
							button.transform.Find (0.ToString ()).Find ("Num").GetComponent <TextMesh> ().color  = Color.black;
						}
						integer = 0;
						inputBox1.transform.position = v3;
						if(LRS == RandomLRS.L)
						{
							Tp.transform.position = new Vector3(Tp.transform.position.x - 0.6f,Tp.transform.position.y,0);
						}
						else
						{
							button.transform.position = new Vector3 (inputBox1.transform.position.x, inputBox1.transform.position.y + 1.75f, 0f);
						}
							button.transform.Find("OnNum").GetComponent<TextMesh>().text = "十位";
							inputBox2.SetActive(true);
							for(int i = 3 ; i < 10 ; i ++)
							{
								button.transform.Find(i.ToString()).Find("button4").gameObject.SetActive(true);
								Destroy(button.transform.Find (i.ToString ()).gameObject.GetComponent <OnMouseAction>());
								button.transform.Find (i.ToString ()).Find ("Num").GetComponent <TextMesh> ().color  = Color.gray;
							}					
						
						switch(LRS)
						{
						case RandomLRS.S :
								NumS.GetComponent<TextMesh>().text = string.Empty;
								break;
						case RandomLRS.R :
								NumR.GetComponent<TextMesh>().text = string.Empty;
								break;
						case RandomLRS.L :
								NumL.GetComponent<TextMesh>().text = string.Empty;
								break;
						default:
								break;
						}
						
					}
				}
			}
		}
	}

	/// <summary>
	/// Destroys the previous puzzle's objects. Critters that were reparented to the blackboard go
	/// with it. Then it rebuilds the section and unlocks input.
	/// </summary>
	protected override void NewTest ()
	{
		
		if (m_blackBoard) 
		{
			Destroy (m_blackBoard);
			Destroy (RNumRect);
			Destroy (LNumRect);
			Destroy (sumRect);
		}
		
		if (sundries) 
		{
			Destroy (sundries);
		}

		if(sumRect)
		{
			Destroy (sumRect);
		}

		Destroy( RNumRect);
		Destroy( LNumRect);
		
		if(inputBK){Destroy (inputBK);}
		
		if(button){Destroy (button);}
		
		BuildSectionUI();
		m_duringAnimation = false;
	}
	private void RedoCurrentTest()
	{
		// Marking the test incorrect makes newPuzzle keep the same numbers and unknown group for
		// the retry.
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	private void Finish ()
	{
		p_player.SetActive(true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Progress counts correct tests only; a failure leaves m_currentTest unchanged.
			float progress = (float)m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	
	void ClickEnd()
	{
		// Completes the unknown group from the keypad number. The layout already holds one critter
		// there, so integer - 1 more are added; an answer of 1 adds none.
		switch(LRS)
		{
			case RandomLRS.S :
			{	
				NumS.GetComponent<TextMesh> ().text = integer.ToString ();
				
				for(int i = 1 ; i < integer;i ++)
				{
					GameObject second = Instantiate( critterPrefab	);
					second.transform.position = new Vector3(4.6f,-4f,0);
					second.transform.SetParent (sumRect.transform);
					second.transform.Find ("critter3").gameObject.SetActive (false);
					second.transform.Find ("critter2").gameObject.SetActive (false);
					second.transform.Find ("critter5").gameObject.SetActive (false);
					second.transform.Find ("critter4").gameObject.SetActive (true);
					second.transform.Find ("critter1").gameObject.SetActive (false);
					sumRectArray.Add (second);
				}
				break;
			}
			case RandomLRS.R :
			{
				NumR.GetComponent<TextMesh> ().text = integer.ToString ();
				
				for(int i = 1 ; i < integer;i ++)
				{
					GameObject second = Instantiate( critterPrefab	);
					second.transform.position = new Vector3(0f,-4f,0);//创建第二次的位置
					second.transform.SetParent (RNumRect.transform);

						second.transform.Find ("critter3").gameObject.SetActive (false);
						second.transform.Find ("critter4").gameObject.SetActive (false);
						second.transform.Find ("critter5").gameObject.SetActive (false);
						second.transform.Find ("critter1").gameObject.SetActive (false);
						second.transform.Find ("critter2").gameObject.SetActive (true);
					
					RNumRectArray.Add (second);
				}
				break;
			}
			case RandomLRS.L :
			{
				NumL.GetComponent<TextMesh> ().text = integer.ToString ();
				
				for(int i = 1 ; i < integer;i ++)
				{
					GameObject second = Instantiate( critterPrefab	);
					second.transform.position = new Vector3(-4.6f,-4f,0);//创建第二次的位置
					second.transform.SetParent (LNumRect.transform);

						second.transform.Find ("critter2").gameObject.SetActive (false);
						second.transform.Find ("critter4").gameObject.SetActive (false);
						second.transform.Find ("critter5").gameObject.SetActive (false);
						second.transform.Find ("critter3").gameObject.SetActive (true);
						second.transform.Find ("critter1").gameObject.SetActive (false);
					
					LNumRectArray.Add (second);
				}
				break;
			}
			default:
				break;
		}
		
		// The correctness rule is the same as on the critter-picking path: left count plus right
		// count must equal the sum count.
		if(RNumRectArray.Count + LNumRectArray.Count == sumRectArray.Count)
		{
			m_currentTestIsCorrect = true;			
		}	
		else
		{
			m_currentTestIsCorrect = false;
		}
		Destroy (button);
		Destroy (inputBK);

		// Stripping colliders stops the keypad result's critters from receiving further mouse
		// events.
		for(int i = 0 ; i < RNumRectArray.Count;i ++)
			Destroy (RNumRectArray[i].GetComponent <BoxCollider2D>());
		for(int i = 0 ; i < LNumRectArray.Count;i ++)
			Destroy (LNumRectArray[i].GetComponent <BoxCollider2D>());
		for(int i = 0 ; i < sumRectArray.Count;i ++)
			Destroy (sumRectArray[i].GetComponent <BoxCollider2D>());

		// Starts the line-drawing chain MoveRect3, MoveRect4, MoveRect5, which ends in MoveRect.
		MoveRect3 ();
	}
	
	void newPuzzle()
	{
		// New numbers are rolled only after a correct test; after a failure the same puzzle comes
		// back.
		if(m_currentTestIsCorrect)
		{
			// Levels 0 to 2 fix the unknown group. Any other level except 3 keeps whatever LRS
			// already held.
			if (m_currentLevel == 1)
			{
				LRS = RandomLRS.R ;
			}
			if (m_currentLevel == 2)
			{
				LRS = RandomLRS.L ;
			}
			if (m_currentLevel == 0)
			{
				LRS = RandomLRS.S ;
			}
			if (m_currentLevel == 3)
			{
				// Random.Range with ints excludes the upper bound, so roll is 1 to 14. Rolls 1 to
				// 4 give R, rolls 5 to 9 give L, and rolls 10 to 14 give S.
				int roll = Random.Range (1,15);
				if(roll<5)
				{
					LRS = RandomLRS.R ;
				}
				else
				{
					if(roll<10)
					{
					
					 	LRS = RandomLRS.L ;
					}
					else
					{
						LRS = RandomLRS.S ;
					}
				}
			}
			// Each addend is 1 to 11 and is then clamped to 10, so 10 comes up twice as often as
			// any other value. sum therefore ranges from 2 to 20.
			RNum	=	Random.Range(1,12);
			LNum	=	Random.Range (1,12);
			if(RNum>10)
			{
				RNum = 10;
			}
			if(LNum>10)
			{
				LNum = 10;
			}
			sum = LNum + RNum;
			if(LNum == 0 ){
				LNum = 1;
				RNum = RNum - 1;
			}
		}
		// Resets the keypad to expect the tens digit.
		clicks = 2;
		//发放器材
		sundries = Instantiate (sundriesPrefab);
		sundries.transform.position = new Vector3 (sundries.transform.position.x - 7.2f, sundries.transform.position.y, 0f);
		m_blackBoard = Instantiate(m_blackBoardPrefab);
		m_blackBoard.transform.position = new Vector3(0.5f ,-0.3f,0) ;
		createCritter();
		
	}

	/// <summary>
	/// Builds the keypad layout. The unknown group gets a single placeholder critter, and the known
	/// groups get their full counts. Each group gets a number label, which is empty for the unknown
	/// group and shifted left when the value has two digits. Input boxes and the digit keypad are
	/// placed by the unknown group.
	/// </summary>
	void createCritter1()
	{
		int js = 0;
		sumRect = new GameObject ("sumRect");
		
		sumRectArray.Clear();
		// The unknown group starts with one critter, so ClickEnd only needs to add integer - 1.
		if(LRS != RandomLRS.S)
		{js = sum;}else{js = 1;}
		for (int i = 0; i < js; i++) {			
			GameObject second = Instantiate( critterPrefab	);
			second.transform.position = new Vector3(4.6f,-4f,0);
			second.transform.SetParent (sumRect.transform);
				second.transform.Find ("critter3").gameObject.SetActive (false);
				second.transform.Find ("critter2").gameObject.SetActive (false);
				second.transform.Find ("critter5").gameObject.SetActive (false);
				second.transform.Find ("critter4").gameObject.SetActive (true);
				second.transform.Find ("critter1").gameObject.SetActive (false);
			sumRectArray.Add (second);
		}
		//创建sum对应的数字
		NumS = Instantiate(NumPrefab	);
		NumS.transform.position = new Vector3( sumRectArray[0].transform.position.x - 1f,	- 4f, 0f);
		if(LRS != RandomLRS.S)
		{
			NumS.GetComponent<TextMesh>().text = sum.ToString ();
			// Two-digit values shift the label a further 0.5 left to make room.
			if(sum>= 10)
			{
				NumS.transform.position = new Vector3( sumRectArray[0].transform.position.x - 1.5f,	- 4f, 0f);
			}
		}
		else
		{
			NumS.GetComponent<TextMesh>().text = string.Empty ;
			NumS.transform.position = new Vector3( sumRectArray[0].transform.position.x - 1.75f,	- 4f, 0f);
		}
		NumS.transform.SetParent (sumRect.transform);
		
		RNumRect = new GameObject("RNumRect");		
		RNumRectArray.Clear();
		if(LRS != RandomLRS.R)
		{js = RNum;	}else{	js = 1;}
		for(int i = 0 ; i < js ; i++)
		{
			
			GameObject first = Instantiate( critterPrefab	);
			first.transform.position = new Vector3(0f,-4f,0);
			first.transform.SetParent (RNumRect.transform);
				first.transform.Find ("critter3").gameObject.SetActive (false);
				first.transform.Find ("critter4").gameObject.SetActive (false);
				first.transform.Find ("critter5").gameObject.SetActive (false);
				first.transform.Find ("critter1").gameObject.SetActive (false);
				first.transform.Find ("critter2").gameObject.SetActive (true);
			RNumRectArray.Add (first);
		}
		//创建R上方显示的数字
		NumR = Instantiate(NumPrefab	);
		NumR.transform.position = new Vector3( RNumRectArray[0].transform.position.x - 1f,	- 4f, 0f);
		if(LRS != RandomLRS.R)
		{
		NumR.GetComponent<TextMesh>().text = RNum.ToString ();
		if(RNum>= 10)
		{
			NumR.transform.position = new Vector3( RNumRectArray[0].transform.position.x - 1.5f,	- 4f, 0f);
		}
		}
		else
		{
			NumR.GetComponent<TextMesh>().text = string.Empty ;
			NumR.transform.position = new Vector3( RNumRectArray[0].transform.position.x - 1.75f,	- 4f, 0f);
		}
		
		NumR.transform.SetParent (RNumRect.transform);
		
		LNumRect = new GameObject("LNumRect");		
		LNumRectArray.Clear();
		if(LRS != RandomLRS.L)
		{js = LNum;	}else{	js = 1;}
		for(int i = 0 ; i < js ; i++)
		{
			GameObject third = Instantiate( critterPrefab	);
			third.transform.position = new Vector3(-4.6f,-4f,0);
			third.transform.SetParent (LNumRect.transform);
				third.transform.Find ("critter2").gameObject.SetActive (false);
				third.transform.Find ("critter4").gameObject.SetActive (false);
				third.transform.Find ("critter5").gameObject.SetActive (false);
				third.transform.Find ("critter3").gameObject.SetActive (true);
				third.transform.Find ("critter1").gameObject.SetActive (false);
			LNumRectArray.Add (third);
		}
		//创建L左方显示的数字
		NumL = Instantiate(NumPrefab	);
		NumL.transform.position = new Vector3( LNumRectArray[0].transform.position.x - 1f,	- 4f, 0f);
		if(LRS != RandomLRS.L)
		{
		NumL.GetComponent<TextMesh>().text = LNum.ToString ();
		if(LNum>= 10)
		{
			NumL.transform.position = new Vector3( LNumRectArray[0].transform.position.x - 1.5f,	- 4f, 0f);
		}
		}
		else
		{
			NumL.GetComponent<TextMesh>().text = string.Empty ;
			NumL.transform.position = new Vector3( LNumRectArray[0].transform.position.x - 1.75f,	- 4f, 0f);
		}
		
		NumL.transform.SetParent (LNumRect.transform);
		//创建输入框和按键
		inputBK = Instantiate (inputboxPrefab);

		// inputbox1 takes the tens digit and inputbox2 the units digit; MouseActions hides and
		// moves them as digits are entered.
		inputBox1 = inputBK.transform.Find("inputbox1").gameObject;

		inputBox2 = inputBK.transform.Find("inputbox2").gameObject;

		switch(LRS)

		{
			
		case RandomLRS.S :

				inputBK.transform.position = new Vector3( 3.4f, - 4f, 0f);
				break;
				
		case RandomLRS.R :

				inputBK.transform.position = new Vector3( - 1.2f, - 4f, 0f);
				break;
				
		case RandomLRS.L :

				inputBK.transform.position = new Vector3( - 5.8f, - 4f, 0f);
				break;
			default:
				break;
		}

		button = Instantiate (critterButtonPrefab);
		Tp = button.transform.Find ("bk").Find ("zz").gameObject;

		// For the left group the keypad sits 2 units to the right, and its "zz" part is placed at
		// (-2, -1.36) locally.
		if(LRS == RandomLRS.L)
		{
			button.transform.position = new Vector3 (inputBox1.transform.position.x + 2f, inputBox1.transform.position.y + 1.8f, 0f);
			Tp.transform.localPosition = new Vector3(-2f,-1.36f,0);
		}else
		{
		button.transform.position = new Vector3 (inputBox1.transform.position.x, inputBox1.transform.position.y + 1.8f, 0f);
		}
		//创建退格键
		back = button.transform.Find ("backspace1").gameObject;
		// Backspace stays hidden until a tens digit has been entered.
		back.SetActive (false);
		
	}
	
	/// <summary>
	/// Builds the three groups at x 4.6 (sum), 0 (right) and -4.6 (left). Known groups get their
	/// counts in their own colours. The unknown group gets 20 neutral critters named "0" to "19"
	/// with OnMouseAction attached, so the player can pick up to 20.
	/// </summary>
	void createCritter()
	{
		
		int js = 0;
		sumRect = new GameObject ("sumRect");
		
		// A known sum has sum critters; an unknown sum offers 20 to choose from.
		if(LRS != RandomLRS.S)
		{
			js = sum;
			
		}else{js = 20;}
		sumRectArray.Clear ();
		for (int i = 0; i < js; i++) {
			
			GameObject first = Instantiate( critterPrefab	);
			// i / 10 is integer division, so critters fill two columns of 10, one unit apart,
			// stacked 0.75 apart. For example, i = 13 sits at x 5.6 and y -1.75.
			first.transform.position = new Vector3(11.8f+ i / 10 - 7.2f,-4f + i % 10 * 0.75f,0);
			first.transform.SetParent (sumRect.transform);
			first.transform.Find ("critter3").gameObject.SetActive (false);
			first.transform.Find ("critter2").gameObject.SetActive (false);
			first.transform.Find ("critter5").gameObject.SetActive (false);
			// Only the unknown group's critters get names and OnMouseAction, which is what lets
			// MouseActions parse the sender's name.
			if(LRS == RandomLRS.S)
			{
				first.transform.Find ("critter1").gameObject.SetActive (true);
				first.transform.Find ("critter4").gameObject.SetActive (false);
				first.AddComponent <OnMouseAction>();
				first.name = i.ToString ();
			}
			else
			{
				first.transform.Find ("critter4").gameObject.SetActive (true);
				first.transform.Find ("critter1").gameObject.SetActive (false);
			}
			sumRectArray.Add (first);
		}
		
		RNumRect = new GameObject("RNumRect");
		
		if(LRS != RandomLRS.R)
		{js = RNum;	}
		else{	js = 20;}
		RNumRectArray.Clear ();
		for(int i = 0 ; i < js ; i++)
		{
			GameObject first = Instantiate( critterPrefab	);
			// The same two-column grid as the sum group, with a base x of 0.
			first.transform.position = new Vector3(7.2f+i / 10 - 7.2f,-4f + i % 10 * 0.75f,0);
			first.transform.SetParent (RNumRect.transform);
			first.transform.Find ("critter3").gameObject.SetActive (false);
			first.transform.Find ("critter4").gameObject.SetActive (false);
			first.transform.Find ("critter5").gameObject.SetActive (false);
			if(LRS == RandomLRS.R)
			{
				first.transform.Find ("critter2").gameObject.SetActive (false);
				first.transform.Find ("critter1").gameObject.SetActive (true);
				first.AddComponent <OnMouseAction>();
				first.name = i.ToString ();
			}
			else
			{
				first.transform.Find ("critter1").gameObject.SetActive (false);
				first.transform.Find ("critter2").gameObject.SetActive (true);
			}
			RNumRectArray.Add (first);
		}
		
		LNumRect = new GameObject("LNumRect");
		
		if(LRS != RandomLRS.L)
		{js = LNum;	}else{	js = 20;}
		LNumRectArray.Clear ();
		for(int i = 0 ; i < js ; i++)
		{
			GameObject first = Instantiate( critterPrefab	);
			// The same two-column grid, with a base x of -4.6.
			first.transform.position = new Vector3(2.6f+i / 10 - 7.2f,-4f + i % 10 * 0.75f,0);
			first.transform.SetParent (LNumRect.transform);
			first.transform.Find ("critter2").gameObject.SetActive (false);
			first.transform.Find ("critter4").gameObject.SetActive (false);
			first.transform.Find ("critter5").gameObject.SetActive (false);
			if(LRS == RandomLRS.L)
			{
				first.transform.Find ("critter1").gameObject.SetActive (true);
				first.transform.Find ("critter3").gameObject.SetActive (false);
				first.AddComponent <OnMouseAction>();
				first.name = i.ToString ();
			}
			else
			{
				first.transform.Find ("critter3").gameObject.SetActive (true);
				first.transform.Find ("critter1").gameObject.SetActive (false);
			}
			LNumRectArray.Add (first);
		}
		
	}

	IEnumerator MoveRect ()
	{
		// On levels above 1 the bundle lines and the sum label are removed and the sum critters
		// switch to critter5. On levels 0 and 1 this step is skipped.
		if(m_currentLevel > 1)
		{
				drawLines = false;
				VectorLine.Destroy (ListLines);
				ListLines.Clear ();
				if(NumS)
				{
					Destroy (NumS);
				}
				for(int i = 0 ; i < sumRectArray.Count ; i++)
				{
					sumRectArray[i].transform.Find ("critter5").gameObject.SetActive (true);
					sumRectArray[i].transform.Find ("critter4").gameObject.SetActive (false);
				}
		}
		Destroy (sundries);
		// Covers sum slots from the last one down. The right group's critters go first, last to
		// first, and then the left group's. With sum 7, right 3 and left 2: R[2], R[1], R[0] land
		// on sum[6], sum[5], sum[4], and L[1], L[0] land on sum[3], sum[2]. sum[0] and sum[1] stay
		// uncovered.
		for(int i = 0 ; i < sumRectArray.Count ; i ++)
		{
						if(RNumRectArray.Count - i > 0 )
						{
								iTween.MoveTo (RNumRectArray[RNumRectArray.Count - 1- i], iTween.Hash ("x", sumRectArray[sumRectArray.Count - 1 - i].transform.position.x, "y", sumRectArray[sumRectArray.Count - 1 - i].transform.position.y,
																 "easeType", "linear", "time", 1f));
								// Moved critters are reparented to the blackboard so they travel
								// with it in MoveRect2.
								RNumRectArray[RNumRectArray.Count - 1- i].transform.SetParent (m_blackBoard.transform);
						}
						else
						{
							if(LNumRectArray.Count + RNumRectArray.Count - i > 0)
								{
										iTween.MoveTo (LNumRectArray[LNumRectArray.Count + RNumRectArray.Count - 1- i], iTween.Hash ("x", sumRectArray[sumRectArray.Count  - 1 - i].transform.position.x, "y", sumRectArray[sumRectArray.Count - 1 - i].transform.position.y,
																"easeType", "linear", "time", 1f));
										LNumRectArray[LNumRectArray.Count + RNumRectArray.Count - 1- i].transform.SetParent (m_blackBoard.transform);
								}
					
						}
		}
		
		// Uncovered sum slots go to MoveRect1, leftover addend critters go to MoveError, and an
		// exact match goes straight to MoveRect2.
		if(sumRectArray.Count > RNumRectArray.Count + LNumRectArray.Count){
			StartCoroutine (MoveRect1());
		}else{
			if(sumRectArray.Count < RNumRectArray.Count + LNumRectArray.Count){
			StartCoroutine(MoveError());
			
			}else{
					p_beaconMiddle.transform.position = new Vector3(-4.6f, 0f, 0f);

		        	// The wait lets the one-second moves finish before the covered sum critters
		        	// are destroyed.
		        	yield return new WaitForSeconds(1f);
					Destroy (sumRect);
					MoveRect2 ();
		}
			
		}
		yield return null;
	}
	//带两个元素时的操作
	IEnumerator MoveError(){
		// Lines up, in one row at y -4.4 and 0.75 apart, the critters still under LNumRect and
		// then RNumRect. These are the ones MoveRect had no sum slot for. The row starts at the
		// first such critter's x, where the middle beacon is also placed.
		yield return new WaitForSeconds(1.5f);
		int i = 0;
		float posx = 0f;
		foreach(Transform T in LNumRect.transform)
		{
			if(i ==0)
			{
				posx = T.position.x;
			}
			iTween.MoveTo (T.gameObject, iTween.Hash ("x", posx + 0.75f * i ,"y", -4.4f,"easeType", "linear", "time", 1f));
			i ++;
		}
		foreach(Transform T in RNumRect.transform)
		{
			if(i ==0)
			{
				posx = T.position.x;
			}
			iTween.MoveTo (T.gameObject, iTween.Hash ("x", posx + 0.75f * i ,"y", -4.4f,"easeType", "linear", "time", 1f));
			i ++;
		}
		p_beaconMiddle.transform.position = new Vector3(posx, 0f, 0f);
		yield return new WaitForSeconds(1f);
		sumRect.transform.SetParent(m_blackBoard.transform);
		MoveRect2 ();

	
	}

	//两个数字相加后的操作
	IEnumerator MoveRect1 ()
	{
		
		// Handles a sum larger than the two addends combined.
		p_beaconMiddle.transform.position = new Vector3(0.0f, 0f, 0f);

		yield return new WaitForSeconds(1f);
		// Destroys the last L + R sum critters, which are the ones covered in MoveRect. The
		// uncovered critters at the front of the list stay valid.
		for(int i = 0 ; i < (LNumRectArray.Count + RNumRectArray.Count); i ++)
		{
			Destroy (sumRectArray[sumRectArray.Count - 1 - i]);
		}
		
		int js = 0;
		// js is the number of uncovered sum critters. They line up from x 0 in a row at y -4.4,
		// 0.75 apart.
		js = sumRectArray.Count - LNumRectArray.Count - RNumRectArray.Count;
		for(int i = 0 ; i < js ; i ++)
		{
			
			iTween.MoveTo (sumRectArray[i], iTween.Hash ("x", 0f + 0.75f * i, "y", -4.4f,"easeType", "linear", "time", 1f));
		}
		yield return new WaitForSeconds(1f);
		// js becomes the room left in the current column of 10. For example, 3 uncovered critters
		// gives 10 - 3 = 7, and 12 gives 20 - 12 = 8.
		if(js >= 10)
		{
			js = 20 - js ;
		}
		else
		{
			js = 10 - js ;
		}
		// Restacks up to js addend critters by height, left group first, then right. A combined
		// index i maps to RNumRectArray[i - LNumRectArray.Count].
		for(int i = 0 ; i < js ; i++)
		{
			if(LNumRectArray.Count - i > 0)
			{
			iTween.MoveTo (LNumRectArray[i], iTween.Hash ("y", -4f + i * 0.75f, "easeType", "linear", "time", 0.5f));
			}
			else{
				if(RNumRectArray.Count + LNumRectArray.Count - i >0)
				{
					iTween.MoveTo (RNumRectArray[i-LNumRectArray.Count], iTween.Hash ("y", -4f + i * 0.75f, "easeType", "linear", "time", 0.5f));
				}
			}
		}
		
		yield return new WaitForSeconds(0.5f);
		LNumRect.transform.SetParent(m_blackBoard.transform);
		
		MoveRect2 ();
		
	}
	
	//框到黑板的移动
	void MoveRect2 ()
	{
			// Raises the blackboard and everything parented to it, then calls Finish when the move
			// ends.
			iTween.MoveTo (m_blackBoard, iTween.Hash ("y", 3f, "easeType", "linear", "time", 1f,
			                                          "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}
	
	void MoveRect3 ()
	{
		
		// Points the line drawing at the left group and its label; Update draws the lines from the
		// next frame.
		temporaryArray = LNumRectArray;
		temporaryRect = NumL;
		drawLines = true;
		for(int i = 0 ;i < LNumRectArray.Count;i++)
		{
			// Moves the left critters into the same two-column grid that createCritter uses for
			// that group.
			iTween.MoveTo (LNumRectArray [i], iTween.Hash ("x", 2.6f+ i / 10 - 7.2f,"y", -4f + i % 10 * 0.75f ,"easeType", "linear", "time", 1f));
		}
		NumL.GetComponent<TextMesh> ().color = new Color32 (0 ,159 ,233, 255);
		// Up to 10 critters, the label is centred on their column: -4 + (count - 1) * 0.375, so 5
		// critters gives -2.5. Above 10 it uses -0.625, the centre of a full column of 10. The x
		// is read from the first critter before it moves.
		if(LNumRectArray.Count <= 10)
		{
			iTween.MoveTo (NumL, iTween.Hash ("x",LNumRectArray[0].transform.position.x - 1.75f, "y", -4f + (LNumRectArray.Count - 1) * 0.75f /2 ,"easeType", "linear", "time", 1f));
		}
		else
		{
			iTween.MoveTo (NumL, iTween.Hash ("x",LNumRectArray[0].transform.position.x - 1.75f, "y",  -0.625f, "easeType", "linear", "time", 1f));
		}
		
		// A move with no target values serves only as a 1.5-second timer that then calls MoveRect4
		// on this object.
		iTween.MoveTo (gameObject, iTween.Hash ("time", 1.5f,"oncomplete", "MoveRect4", "onCompleteTarget", gameObject));
		
	}
	
	/// <summary>
	/// Repeats MoveRect3 for the right group after clearing the left group's lines and label.
	/// </summary>
	void MoveRect4 ()
	{
		
		drawLines = false;
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		if(NumL)
		{
			Destroy(NumL);
		}
		temporaryArray = RNumRectArray;
		temporaryRect = NumR;
		drawLines = true;

		for(int i = 0 ;i < RNumRectArray.Count;i++)
		{
			iTween.MoveTo (RNumRectArray [i], iTween.Hash ("x", 7.2f+i / 10 - 7.2f ,"y", -4f + i % 10 * 0.75f,"easeType", "linear", "time", 1f));
		}	
		
		NumR.GetComponent<TextMesh> ().color = new Color32 (0 ,159 ,233, 255);

		if(RNumRectArray.Count <= 10)
		{
			iTween.MoveTo (NumR, iTween.Hash ("x", RNumRectArray[0].transform.position.x - 1.75f, "y", -4f + (RNumRectArray.Count - 1) * 0.75f /2 ,"easeType", "linear", "time", 1f));
		}
		else
		{
			iTween.MoveTo (NumR, iTween.Hash ("x", RNumRectArray[0].transform.position.x - 1.75f, "y",  -0.625f, "easeType", "linear", "time", 1f));
		}

		iTween.MoveTo (gameObject, iTween.Hash ("time", 1.5f,"oncomplete", "MoveRect5", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Repeats the step for the sum group. Its grid shifts 0.5 left when the group holds more than
	/// 20 critters.
	/// </summary>
	void MoveRect5 ()
	{
		
		drawLines = false;
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		if(NumR)
		{
			Destroy(NumR);
		}
		temporaryArray = sumRectArray;

		temporaryRect = NumS;
		
		drawLines = true;
		for(int i = 0 ;i < sumRectArray.Count;i++)
		{
			iTween.MoveTo (sumRectArray [i], iTween.Hash ("x",11.8f + i / 10 - 7.2f - (sumRectArray.Count > 20? 0.5f : 0f),"y", -4f + i % 10 * 0.75f ,"easeType", "linear", "time", 1f));
		}

		NumS.GetComponent<TextMesh> ().color = new Color32 (0 ,159 ,233, 255);
		if(sumRectArray.Count <= 10)
		{
			iTween.MoveTo (NumS, iTween.Hash ("x",sumRectArray[0].transform.position.x - 1.75f, "y", -4f + (sumRectArray.Count - 1) * 0.75f /2 ,"easeType", "linear", "time", 1f));
		}
		else
		{
			iTween.MoveTo (NumS, iTween.Hash ("x",sumRectArray[0].transform.position.x - 1.75f, "y",  -0.625f, "easeType", "linear", "time", 1f));
		}

		// After the sum group's pass, the same timer trick hands off to the MoveRect coroutine.
		iTween.MoveTo (gameObject, iTween.Hash ("time", 1.5f,"oncomplete", "MoveRect", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Rebuilds one line from label t to each critter in L, replacing the previous frame's lines.
	/// It also sets m_duringAnimation, which blocks input while the lines are shown.
	/// </summary>
	void drawBundleLines(List<GameObject> L ,GameObject t)
	{
		m_duringAnimation = true;
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		
		for(int i = 0 ; i < L.Count ; i++)
		{
			// Lists of more than 9 critters get a two-digit label, so the line starts 0.9 right of
			// it instead of 0.45.
			if(L.Count > 9){			linePoints[0] = new Vector2(t.transform.position.x + 0.9f, t.transform.position.y);
			}
			else{
				
				linePoints[0] = new Vector2(t.transform.position.x + 0.45f, t.transform.position.y);
			}
			// Each line ends 0.375 left of the critter's centre.
			linePoints[1] = new Vector2(L[i].transform.position.x - 0.375f, L[i].transform.position.y);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(Color.white);
			line.Draw();
			ListLines.Add(line);
		}
		
		
		// The VectorCanvas only exists once lines have been drawn. It is switched to world space,
		// with sorting order 2, so the lines render among the sprites.
		if(GameObject.Find ("VectorCanvas") && JL == false)
		{
			JL = true;
			GameObject canvas = GameObject.Find ("VectorCanvas");
			canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			canvas.GetComponent<Canvas>().sortingOrder = 2 ;
		}
	}
}
