/*
 * Runs a number-line exercise: a start value and a chain of +1 or -1 steps appear at the top, the
 * player picks the result on a labelled number line, and the steps are then drawn as arcs hopping
 * along the line. Start loads prefabs and fonts, then BuildSectionUI builds the background and arc
 * lists and calls newPuzzle, which picks the numbers and lets CreateScene lay out labels and the
 * moving button. A pick reaches MouseDown through MouseActions (on tablets only after the confirm
 * button), and MouseDown's iTween callback runs moveNum, which draws the arcs and the equation and
 * ends in Finish. NewTest destroys the scene and rebuilds it, and the numbers are kept when the
 * last answer was wrong.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class AddingWithJumpsManager : SectionManager {

	
		/// <summary>
		/// Step direction: it picks "+ 1" or "- 1" labels, which way each unit arc faces, and how
		/// newPuzzle links addend and sum.
		/// </summary>
		enum AddAndSubtract
		{
			add,
			subtract
		}

		/// <summary>
		/// Prefabs loaded by LoadAssetBundle; the fields further down hold the instances made from
		/// them for the current puzzle.
		/// </summary>
		GameObject MoveButtonDPrefab;
		GameObject MoveButtonXPrefab;
		GameObject LineSegmentLe1_2Prefab;
		GameObject LineSegmentLe3Prefab;
		GameObject LineSegmentLe4Prefab;
		GameObject m_line10Prefab;
		GameObject m_line20Prefab;
		GameObject NumLabelPrefab;
		GameObject NumXLabelPrefab;
		GameObject equationPrefab;

		GameObject m_bgPrefab;
		GameObject m_bg;

		GameObject equation;
		GameObject LineSegmentLe; 
		GameObject Line4;
		GameObject MoveButton;  
		GameObject line;
	 
		GameObject Num;
		GameObject MoveNum;


		/// <summary>
		/// number counts the top labels: addend first, then number-1 unit steps, so sum is addend
		/// plus or minus (number-1); e.g. addend 5, number 3, add gives sum 7.
		/// </summary>
		int number;
		int addend;
		int sum;
		AddAndSubtract AAS;

		GameObject NumRect;
		GameObject calibrationNumRect;
		GameObject LinesRect;

		/// <summary>
		/// Filled by BuildSectionUI with the children named "1".."10" and "1".."20"; moveNum uses
		/// index addend-1 for the first jump from 0 and index 0 for every single step.
		/// </summary>
		List<GameObject> Lines10 = new List<GameObject>();
		List<GameObject> Lines20 = new List<GameObject>();
		/// <summary>
		/// moveNum reads the last arc here to place the next one; calibrationNumArray holds the
		/// number-line labels, where index i shows i.
		/// </summary>
		List<GameObject> lineArray = new List<GameObject>();
		List<GameObject> NumArray = new List<GameObject>();
		List<GameObject> MoveNumArray = new List<GameObject>();
		List<GameObject>calibrationNumArray = new List<GameObject>();





	//configurable items
	private int m_maxTest = 7;
	// Class variables 
	private int  m_currentTest = 0; 
	/// <summary>
	/// Levels 0 and 1 use a 0–10 line with 1.44 spacing; levels 2 and 3 use a 0–20 line with 0.72
	/// spacing.
	/// </summary>
	private int m_currentLevel;

	// Tracker variables for Test
	private bool m_currentTestIsCorrect = true;
	/// <summary>
	/// Set once an answer is committed so MouseActions ignores all input until NewTest clears it.
	/// </summary>
	private bool m_duringAnimation = false;
	
	// Tracker variables for iOS
	private GameObject m_confirmedResult;

	 // Use this for initialization
	void Start () 
	{
	 


	
		// Order matters: LoadFont edits prefabs that LoadAssetBundle loads, and InitGameVariables
		// must read the level before BuildSectionUI, because newPuzzle and CreateScene branch on
		// it.
		BuildCommonUI();
	
		LoadAssetBundle();
	
		LoadFont();
	
		InitGameVariables();

		m_currentTest = 0;
	
		BuildSectionUI();
			
	
	
	}
	
	// Update is called once per frame
	void Update () 
	{	

	}
	
	/// <summary>
	/// Fetches each prefab by asset name from p_assetBundle; a missing name makes the later uses of
	/// that prefab fail.
	/// </summary>
	protected override void LoadAssetBundle()
	{

	
		MoveButtonDPrefab = (GameObject)p_assetBundle.LoadAsset("buttonD");
		MoveButtonXPrefab = (GameObject)p_assetBundle.LoadAsset("buttonX");
		LineSegmentLe1_2Prefab = (GameObject)p_assetBundle.LoadAsset("LineSegmentLe1_2");
		LineSegmentLe3Prefab = (GameObject)p_assetBundle.LoadAsset("LineSegmentLe3");
		LineSegmentLe4Prefab = (GameObject)p_assetBundle.LoadAsset("LineSegmentLe4");
		NumLabelPrefab = (GameObject)p_assetBundle.LoadAsset("Num");
		NumXLabelPrefab = (GameObject)p_assetBundle.LoadAsset("NumX");
		equationPrefab = (GameObject)p_assetBundle.LoadAsset("equation");
		m_line10Prefab = (GameObject)p_assetBundle.LoadAsset("Lines");
		m_line20Prefab = (GameObject)p_assetBundle.LoadAsset("Lines1");
		m_bgPrefab = (GameObject )p_assetBundle.LoadAsset("lvyiao");
    
	}
	
	/// <summary>
	/// Changes the prefabs themselves, so every label instantiated later inherits the font; the
	/// renderer gets the font's material so the glyphs come from that font's texture.
	/// </summary>
	protected void LoadFont()
	{
		//dynamically load font and assign it to the text mesh component of the prefabs
		Font fontResource = ResourceManager.Instance.defaultChineseFont;
 
		NumLabelPrefab.GetComponent<TextMesh>().font = fontResource;
		NumLabelPrefab.GetComponent<MeshRenderer>().material = fontResource.material;
		NumXLabelPrefab.GetComponent<TextMesh>().font = fontResource;
		NumXLabelPrefab.GetComponent<MeshRenderer>().material = fontResource.material;
		equationPrefab.transform.Find("NumLable").GetComponent<TextMesh>().font = fontResource;
		equationPrefab.transform.Find("NumLable").GetComponent<MeshRenderer>().material = fontResource.material;

  

	}
	protected override void InitGameVariables()
	{


		// Read once per section; every layout and formula below branches on this value.
		m_currentLevel = GameController.Instance.currentLevel;

		// Starting as correct makes the first newPuzzle roll fresh numbers.
		m_currentTestIsCorrect = true;

	
	} 
 
	/// <summary>
	/// Runs at start and again from NewTest for every test, rebuilding the player pose, background
	/// and puzzle.
	/// </summary>
	protected override void BuildSectionUI()
	{
 

		//hide the iOS confirm button until user puts down an answer
		ChangeiOSConfirmButton(false); 

	   p_player.transform.position = new Vector3(p_player.transform.position.x, -2.97f, 0);
       p_player.transform.localScale = new Vector3(0.7f,0.7f,1);
		// Background
		m_bg = Instantiate(m_bgPrefab);
		m_bg.name = "Bg";
	


		// These loops append on every rebuild, but Find returns the same children each time, so
		// the entries moveNum indexes stay the same.
		for(int i=0;i<10;i++){
			Lines10.Add(m_line10Prefab.transform.Find((i+1).ToString()).gameObject);
				
		}
			
		for(int i=0;i<20;i++){
		    Lines20.Add(m_line20Prefab.transform.Find((i+1).ToString()).gameObject);
		}
		 
		newPuzzle();
 
	}
  

	/// <summary>
	/// Tablet flow: hovering a tick moves the button there and remembers it as the candidate, and
	/// only pressing the confirm button commits that candidate through MouseDown.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if (sender != p_iOSConfirmButton) 
		{ 
			if (eventString == "enter")
			{
			 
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
			// Blocks input before MouseDown runs, because MouseActions also checks this flag.
			m_duringAnimation = true;
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false); 
		}
		 
	}
	/// <summary>
	/// Base handling runs first so the shared buttons work; animation, open popups and status-bar
	/// touches then stop puzzle handling.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation) return;
		base.MouseActions(sender, eventString); // call parent to handle standard buttons like settings
		if (p_blocked) return; // if another popup window (i.e. settings) currently showing

		if (sender == p_redo && eventString == "down") //repeat key just internally
		{
			RedoCurrentTest();
		}
		
		
		// Don't allow mouse actions on status bar
		if (sender.transform.parent == p_statusBar.transform) return;
				
		// Touches on puzzle area
		if (ResourceManager.Instance.isTablet)
		{
			// Tablets go through the two-step confirm; other devices commit on "down" and preview
			// on "enter".
			iOSMouseActions(sender, eventString);
		}
		else if (eventString == "down"  && !m_duringAnimation)
		{
			MouseDown(sender);
		} 
		else if (eventString == "enter" && !m_duringAnimation)
		{
			MouseEnter(sender);
		}
		else if (eventString == "up" )
		{
			  // Releasing hides the pressed look that MouseDown switched on.
			  MoveButton.transform.Find("button2").gameObject.SetActive(false);
		} 

		
	 
	} 	

	/// <summary>
	/// Commits an answer: it copies the start label as "+addend", grays the original and sends the
	/// copy over the first jump's midpoint, and iTween calls moveNum when the move ends.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		m_duringAnimation = true;

		MoveButton.transform.Find("button2").gameObject.SetActive(true);

		MoveNumArray.Clear();
		Num = Instantiate(NumLabelPrefab);
		Num.transform.position = NumArray[0].transform.position;
		Num.GetComponent<TextMesh>().text = "+" + addend.ToString();  
		Num.GetComponent<TextMesh>().color = Color.black;
		Num.transform.SetParent(NumRect.transform);
				MoveNumArray.Add(Num);
		NumArray[0].GetComponent<TextMesh>().color = Color.gray;

		// Removing the tick colliders stops further picks until the scene is rebuilt.
		for(int i=0;i<calibrationNumArray.Count;i++){
		  Destroy(calibrationNumArray[i].GetComponent<BoxCollider2D>());
		} 

		// Tick labels are named by their value in CreateScene, so the clicked name parses to the
		// chosen number.
		if (sum == int.Parse((sender.name)))
		{	 

			m_currentTestIsCorrect = true; 
		} 
		else
		{ 
			 
			m_currentTestIsCorrect = false;
		}

		// 0.72f + 0.72f*(addend-1) - 7.2f is 0.72*addend - 7.2, halfway between tick 0 (-7.2) and
		// tick addend; e.g. addend 5 gives -3.6, midway between -7.2 and 0.
		if(m_currentLevel == 0 ||  m_currentLevel == 1)
		{

			if(addend == 2)
			{
				if(AAS == AddAndSubtract.add)
				{
               		iTween.MoveTo(Num, iTween.Hash(
					"x",(0.72f + 0.72f * (addend - 1) - 7.2f),
					"y",1.7f,"easeType", "linear", "time", 1  ,"oncomplete", "moveNum", "onCompleteTarget", gameObject));
					}
					else
				if(AAS == AddAndSubtract.subtract)
				{
					// Same midpoint, shifted 0.5 left for the subtract case with addend 2.
					iTween.MoveTo(Num, iTween.Hash(  "x", (0.72f + 0.72f * (addend - 1) - 7.2f - 0.5f),"y",1.7f,"easeType", "linear", "time", 1  ,"oncomplete", "moveNum", "onCompleteTarget", gameObject));
				} 
			} 
			else
			{
			     
				iTween.MoveTo(Num, iTween.Hash(
					"x", (0.72f + 0.72f * (addend - 1)- 7.2f),
					"y",1.7f,"easeType", "linear", "time", 1  ,"oncomplete", "moveNum", "onCompleteTarget", gameObject));
			}
		}
		else
		{
			// On the 0–20 line the label shrinks to fit the tighter spacing, and the midpoint uses
			// 0.36, half of 0.72.
			iTween.ScaleTo(Num, iTween.Hash("x",0.65f, "y",0.65f, "easeType", "linear", "time", 1 ));

			if(AAS == AddAndSubtract.subtract && number == 4)
		 	{
		 		iTween.MoveTo(Num, iTween.Hash(
			 	"x",(0.36f + 0.36f * (addend - 1) - 7.2f - 0.36f),
				"y",1.7f,"easeType", "linear", "time", 1  ,"oncomplete", "moveNum", "onCompleteTarget", gameObject));

			}
			else
			{
				iTween.MoveTo(Num, iTween.Hash(
					"x",(0.36f + 0.36f * (addend - 1) - 7.2f),
					"y",1.7f,"easeType", "linear", "time", 1  ,"oncomplete", "moveNum", "onCompleteTarget", gameObject));

			}

		}

	 

		
	}	

	/// <summary>
	/// Only the x follows the hovered object, so the button slides along the line under the tick.
	/// </summary>
	void MouseEnter(GameObject sender) 
	{  
		
		MoveButton.transform.position = new Vector3(sender.transform.position.x, MoveButton.transform.position.y,0f);

	} 
 
	/// <summary>
	/// The equation is parented to MoveButton, so destroying the button removes it too.
	/// </summary>
	protected override void NewTest()
	{   

		// Destroy the old prefabs 
		if (NumRect)
		{
			Destroy(NumRect);
		}
		
		if (MoveButton)
		{
			Destroy(MoveButton);
		}
		 
		if (calibrationNumRect)
		{
			Destroy(calibrationNumRect);
		}
		
		if (LinesRect)
		{
			Destroy(LinesRect);
		}
		
		 

		if (LineSegmentLe)
		{
			Destroy(LineSegmentLe);
		}
		
		if (m_bg)
		{
			Destroy(m_bg);
		}
		
		BuildSectionUI();  //re-initialize the sections
		
	    // Cleared after the rebuild so input resumes only once the new scene exists.
	    m_duringAnimation = false;

	}
	
	/// <summary>
	/// Marking the test wrong makes newPuzzle keep the current numbers, so the same puzzle comes
	/// back.
	/// </summary>
	void RedoCurrentTest()
	{ 
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();

	}
	
	/// <summary>
	/// On success the progress fraction is the count of passed tests over m_maxTest; e.g. after 3
	/// passes it is 3/7, about 0.43.
	/// </summary>
	void Finish()
	{
       
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;

			float statusBarProgress = (float)m_currentTest / (float)m_maxTest;
           
            base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(statusBarProgress);
		}
		else 
		{
		  
		    UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
 
	}
	
	/// <summary>
	/// Waits one second, then hands over to OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		
		OnTestFinished();  //need to relaunch test here for repeats
	}



	/// <summary>
	/// A wrong previous answer skips the whole roll, so the last puzzle's values are shown again.
	/// </summary>
	void newPuzzle()
	{ 

		if (m_currentTestIsCorrect)
		{
			if(m_currentLevel == 0 || m_currentLevel == 2)
			{
				 number = 2;
				 // The integer Range excludes the upper bound, so num1 is 1..9; 6..9 gives add and
				 // 1..5 subtract.
				 int num1 = Random.Range(1,10);
				 if(num1 >5)
				 {
				 	AAS = AddAndSubtract.add;
				 }
				 else
				 {
				 	AAS = AddAndSubtract.subtract;
				 }
			}
			else
			{
		 	   // Three to five labels, i.e. two to four unit steps.
		 	   number = Random.Range(3,6);
		
			   AAS =  AddAndSubtract.add;
			} 
	 
			if( m_currentLevel == 0 ||  m_currentLevel == 1)
			{
			 
				if(AAS == AddAndSubtract.add)
				{ 

					// Sum lies in [number, 9], so addend = sum-number+1 is at least 1; e.g. number
					// 3, sum 7 gives addend 5.
					sum = Random.Range(number,10);
					addend = sum - number +1;
				}
				else
				{
					// Subtract reverses the roles: addend lies in [number, 9] and sum =
					// addend-(number-1) stays at least 1.
					addend = Random.Range(number,10);
					sum = addend - number + 1;
				} 
			} 
			else
			{
				// Levels 2 and 3 always use subtract here, whatever the roll above chose, with
				// addend up to 19.
				AAS = AddAndSubtract.subtract; 	 
				if(AAS == AddAndSubtract.add)
				{ 

					sum = Random.Range(number,20);
					addend = sum - number +1;
				}
				else
				{
					addend = Random.Range(number,20);
					sum = addend - number + 1;
				} 

			}
		} 
 

		CreateScene();



					 

	}

	/// <summary>
	/// Builds the number line, the moving button and the top labels; the labels' names and array
	/// indexes are what MouseDown and moveNum rely on.
	/// </summary>
	void CreateScene()
	{

		calibrationNumRect = new GameObject("calibrationNumRect");
		calibrationNumArray.Clear();
		if( m_currentLevel == 0 ||  m_currentLevel == 1)
		{
 
			LineSegmentLe = Instantiate(LineSegmentLe1_2Prefab);
			LineSegmentLe.transform.position = new Vector3(0,-0.8f,0);

			MoveButton = Instantiate(MoveButtonDPrefab);
			MoveButton.transform.position = new Vector3(0,-3.7f,0);
			MoveButton.name = "MoveButton";
		 
			// Eleven ticks, 0..10, from -7.2 to 7.2 at 1.44 spacing.
			for(int i=0;i<=10;i++)
			{
			 
				Num = Instantiate(NumXLabelPrefab);
				Num.transform.position = new Vector3(i * 1.44f - 7.2f,-1.4f,0) ;
				Num.name = i.ToString();
				Num.GetComponent<TextMesh>().text =  i.ToString();
			    Num.transform.SetParent(calibrationNumRect.transform);

				calibrationNumArray.Add(Num);
			}
		 }

		if( m_currentLevel == 2 ||  m_currentLevel ==3  )
		{
			
			if(m_currentLevel == 2)
			{
				LineSegmentLe = Instantiate(LineSegmentLe3Prefab);	
			}
			else
			{
				LineSegmentLe = Instantiate(LineSegmentLe4Prefab);	
			}
			LineSegmentLe.transform.position = new Vector3(0,-0.8f,0);
			
			MoveButton = Instantiate(MoveButtonXPrefab);
			MoveButton.transform.position = new Vector3(0,-3.7f,0);
			MoveButton.name = "MoveButton";
			
			// Twenty-one ticks, 0..20, over the same width at 0.72 spacing.
			for(int i=0;i<=20;i++)
			{
				
				Num = Instantiate(NumXLabelPrefab);
				Num.transform.position = new Vector3(i * 0.72f - 7.2f,-1.4f,0) ;
				Num.name = i.ToString();
				Num.GetComponent<TextMesh>().text =  i.ToString();
				Num.transform.SetParent(calibrationNumRect.transform);
				calibrationNumArray.Add(Num);
			}
		}

		NumRect = new GameObject("NumRect");
		NumArray.Clear();

		for(int i=0;i<number;i++)
		{

			Num = Instantiate(NumLabelPrefab);
		
		 
			  
			if( i == 0)
			{
				// Centres the row: integer division gives (number-1)/2 of 0, 1 or 2, so the first
				// label sits at x -0.25, -1.35 or -2.45.
				Num.transform.position = new Vector3( 7.2f-((number-1) / 2 * 1.1f+0.25f) - 7.2f,4.5f,0);
				Num.GetComponent<TextMesh>().text = addend.ToString();  
			}
			else 
			{
				// A two-digit addend label is wider, so the first gap after it grows from 0.15 to
				// 0.5.
				if(addend < 10)
				{
					if(i == 1)
					{
						Num.transform.position = new Vector3(NumArray[i-1].transform.position.x + 1.1f + 0.15f,4.5f,0);
					}
					else
					{
						Num.transform.position = new Vector3(NumArray[i-1].transform.position.x + 1.1f + 0.5f,4.5f,0);
					}
				}
				else
				{
					if(i == 1)
					{
						Num.transform.position = new Vector3(NumArray[i-1].transform.position.x + 1.1f + 0.5f,4.5f,0);
					}
					else
					{
						Num.transform.position = new Vector3(NumArray[i-1].transform.position.x + 1.1f + 0.5f,4.5f,0);
					}
				}
				if(AAS == AddAndSubtract.add)
				{
					Num.GetComponent<TextMesh>().text = "+ 1";  
				}
				else
				{
					Num.GetComponent<TextMesh>().text = "- 1";  
				}
				
			}
			 
			Num.transform.SetParent(NumRect.transform);
		
			NumArray.Add(Num);
			
		}

	}
		

	/// <summary>
	/// Runs after the first label lands: it places the jump arc from 0 to addend, then for each
	/// unit step moves a copy of its label and, a second later, drops a unit arc over it; it then
	/// shows the equation under the button and either sends the button off or points the beacon at
	/// the error.
	/// </summary>
	IEnumerator moveNum()
	{
		 
		MoveButton.transform.Find("button2").gameObject.SetActive(false);

		LinesRect = new GameObject("LineSRect");


			if( m_currentLevel == 0 ||  m_currentLevel == 1)
			{
				// Same midpoint x that MouseDown used for the label, so the arc sits under it.
				line = Instantiate(Lines10[addend-1]);
			  line.transform.position = new Vector3( (0.72f + 0.72f * (addend - 1) - 7.2f),0.03f,0);
			}
			else
			{
				line = Instantiate(Lines20[addend-1]);
			  line.transform.position = new Vector3( (0.36f + 0.36f * (addend - 1) - 7.2f),0.03f,0);
			}

		line.transform.SetParent(LinesRect.transform);
	   lineArray.Add(line);
		// Index 0 is the addend label that MouseDown already handled, so the unit steps start at
		// 1.
		for(int i=1;i<number;i++)
		{
			   
		    Num = Instantiate(NumLabelPrefab);
			Num.transform.position = NumArray[i].transform.position;

			string s = NumArray[i].GetComponent<TextMesh>().text;
			// Removes spaces so "+ 1" shows as "+1" on the moving copy.
			string m_str = s.Replace(" ", string.Empty); 

			Num.GetComponent<TextMesh>().text = m_str;
			
			Num.GetComponent<TextMesh>().color = Color.black;
			NumArray[i].GetComponent<TextMesh>().color = Color.gray;
			Num.transform.SetParent(NumRect.transform);
					MoveNumArray.Add(Num);
			// The first step starts from the midpoint of the 0..addend arc: doubling its x and
			// adding 7.2 gives the addend tick, then ±0.72 (or ±0.36) is the next half-step; e.g.
			// addend 5 on levels 0–1: -3.6*2+7.2 = 0, plus 0.72 gives 0.72.
			if(i==1)
			{ 
				if(AAS == AddAndSubtract.add)
				{
					if( m_currentLevel == 0 ||  m_currentLevel == 1)
					{
						iTween.MoveTo(Num, iTween.Hash(
							"x",(lineArray[lineArray.Count-1].transform.position.x * 2 + 0.72f + 7.2f),
							"y", 1.7f,"easeType", "linear", "time", 1 ));
					}
					else
					{
						iTween.ScaleTo(Num, iTween.Hash("x",0.65f, "y",0.65f, "easeType", "linear", "time", 1 ));
						
						iTween.MoveTo(Num, iTween.Hash(
							"x",(lineArray[lineArray.Count-1].transform.position.x * 2 + 0.36f + 7.2f),
							"y",1.7f,"easeType", "linear", "time", 1  ));	

					}

				}
				else
				{
					if( m_currentLevel == 0 ||  m_currentLevel == 1)
					{
				        iTween.MoveTo(Num, iTween.Hash(
			     	       "x",(lineArray[lineArray.Count-1].transform.position.x * 2 - 0.72f + 7.2f),
					       "y",1.7f,"easeType", "linear", "time", 1  ));
					}
					else
					{ 
						iTween.ScaleTo(Num, iTween.Hash("x",0.65f, "y",0.65f, "easeType", "linear", "time", 1 ));

				    	iTween.MoveTo(Num, iTween.Hash(
							"x",(lineArray[lineArray.Count-1].transform.position.x * 2 - 0.36f + 7.2f),
							"y",1.7f,"easeType", "linear", "time", 1  ));
					}
				}	
				
			} 
			else
			{ 
				if( m_currentLevel == 0 ||  m_currentLevel == 1)
				{
				
					// Later steps chain from the previous arc by one full tick spacing; e.g. 0.72
					// + 1.44 = 2.16, the midpoint of 6 and 7.
					iTween.MoveTo(Num, iTween.Hash(
					    "x",(lineArray[lineArray.Count-1].transform.position.x + 1.44f),
				        "y",1.7f,"easeType", "linear", "time", 1  ));
				}
				else
				{ 
					iTween.ScaleTo(Num, iTween.Hash("x",0.65f, "y",0.65f, "easeType", "linear", "time", 1 ));
						if(AAS == AddAndSubtract.subtract)
						{
							iTween.MoveTo(Num, iTween.Hash(	"x",(lineArray[lineArray.Count-1].transform.position.x - 0.72f),
					"y",1.7f,"easeType", "linear", "time", 1   ));
						}
						else
						if(AAS == AddAndSubtract.add)
						{
							iTween.MoveTo(Num, iTween.Hash(	"x",(lineArray[lineArray.Count-1].transform.position.x + 0.72f),
					"y",1.7f,"easeType", "linear", "time", 1   ));
						}



				}
			}  

			// Gives the label's one-second tween time to finish before its arc appears.
			yield return new WaitForSeconds(1);

			MoveButton.transform.Find("button2").gameObject.SetActive(false);
 
			 

			if( m_currentLevel == 0 ||  m_currentLevel == 1)
			{
				// The single-step arc, placed at the same x the label just moved to.
				line = Instantiate(Lines10[0]);
			}
			else
			{
				line = Instantiate(Lines20[0]);
			}
			if(i==1)
			{
				if(AAS == AddAndSubtract.add)
				{
					if( m_currentLevel == 0 ||  m_currentLevel == 1)
					{
						line.transform.position = new Vector3( (lineArray[lineArray.Count-1].transform.position.x * 2 + 0.72f + 7.2f),0.03f,0);
					}
					else
					{
						// Small x nudges that differ for one- and two-digit addends on the 0–20
						// line.
						if(addend < 10)
						{
							line.transform.position = new Vector3(lineArray[lineArray.Count-1].transform.position.x * 2 + 0.36f + 7.2f + 0.01f,0.03f,0);
						}
						else
						{
							line.transform.position = new Vector3(lineArray[lineArray.Count-1].transform.position.x * 2 + 0.36f + 7.2f + 0.0725f,0.03f,0);
						}
					}
				}
				else
				{
					if( m_currentLevel == 0 ||  m_currentLevel == 1)
					{
			    		line.transform.position = new Vector3(lineArray[lineArray.Count-1].transform.position.x * 2 - 0.72f + 7.2f - 0.015f,0.03f,0);
     
					}
					else
					{
						if(addend < 10)
						{
							line.transform.position = new Vector3(lineArray[lineArray.Count-1].transform.position.x * 2 - 0.36f + 7.2f - 0.01f,0.03f,0);
						}
						else
						{
							line.transform.position = new Vector3(lineArray[lineArray.Count-1].transform.position.x * 2 - 0.36f + 7.2f + 0.005f,0.03f,0);
						}
					}
					// Turning 180 degrees about y mirrors the arc so a subtract step faces left.
					line.transform.localEulerAngles = new Vector3(0,180f,0);
				 }
			   
				
			}
			else
			{
				if( m_currentLevel == 0 ||  m_currentLevel == 1)
				{
					line.transform.position = new Vector3(lineArray[lineArray.Count-1].transform.position.x + 1.44f,0.03f,0);
				}
				else
				if(AAS == AddAndSubtract.subtract)
				{
			        line.transform.position = new Vector3(lineArray[lineArray.Count-1].transform.position.x - 0.72f,0.03f,0);
					line.transform.localEulerAngles = new Vector3(0,180f,0);
				}
				else
				if(AAS == AddAndSubtract.add)
				{
					line.transform.position = new Vector3(lineArray[lineArray.Count-1].transform.position.x +0.72f,0.03f,0);
				}

			}

			line.transform.SetParent(LinesRect.transform);
		   lineArray.Add(line);



		}


		yield return new WaitForSeconds(0.5f);
		equation = Instantiate(equationPrefab);
		// Placed under the tick of the answer, since tick index equals its value.
		equation.transform.position = new Vector3(calibrationNumArray[sum].transform.position.x , -0.4f,0f);
		// Picks the equationX or equationD backing and stretches it along x for longer equations.
		if(m_currentLevel == 0 ||m_currentLevel == 2)
		{
		  equation.transform.Find("equationD").gameObject.SetActive(false);
			if(m_currentLevel == 0)
			{
				if(addend > 9)
				{
					equation.transform.Find("equationX").localScale = new Vector3(1.4f,1,1);
				}
			}
			else
			if(m_currentLevel == 2)
			{
				if(number < 5)
				{
			   	  if(addend < 10)
				  {
					  equation.transform.Find("equationX").localScale = new Vector3(1.5f,1,1);
				  }
				  else
				  {
					  equation.transform.Find("equationX").localScale = new Vector3(1.8f,1,1);
				  }
				}
				else
				{
					equation.transform.Find("equationX").gameObject.SetActive(false);
					equation.transform.Find("equationD").gameObject.SetActive(true);
					equation.transform.Find("equationD").localScale = new Vector3(1.4f,1,1);

				}
			}
		}
		else
		{
			equation.transform.Find("equationX").gameObject.SetActive(false);
			equation.transform.Find("equationD").gameObject.SetActive(true);
			if(number > 4)
			{
				equation.transform.Find("equationD").localScale = new Vector3(1.4f,1,1);
			}
			else
			if(addend > 9)
			{
				equation.transform.Find("equationX").localScale = new Vector3(2f,1,1);
			}
		}
		// Builds the text as addend, then one "+1" or "-1" per step, then "=sum"; e.g. addend 5,
		// number 3, add gives "5+1+1=7".
		for (int i=0;i<=number;i++)
		{
		 
			if(i==0)
			{
				equation.transform.Find("NumLable").GetComponent<TextMesh>().text = addend.ToString() ;
			}
			else
			if(i==number)
			{
				equation.transform.Find("NumLable").GetComponent<TextMesh>().text = equation.transform.Find("NumLable").GetComponent<TextMesh>().text + "=" + sum.ToString() ;
			}
			else
			{
				if(AAS == AddAndSubtract.add)
				{
				    equation.transform.Find("NumLable").GetComponent<TextMesh>().text = equation.transform.Find("NumLable").GetComponent<TextMesh>().text + "+1" ;
				}
				else
				{
					equation.transform.Find("NumLable").GetComponent<TextMesh>().text = equation.transform.Find("NumLable").GetComponent<TextMesh>().text + "-1" ;

				}
			}
		}
		
		// Drops the equation to half the backing's height above the button, using the prefab's
		// bounds.
		iTween.MoveTo(equation, iTween.Hash(
			"y",(MoveButton.transform.position.y + (equationPrefab.transform.Find("equationX").GetComponent<Renderer>().bounds.size.y * 0.5f)),
				"easeType", "linear", "time", 0.5f  ));
 
		// Parenting makes the equation travel with the button when it slides away.
		equation.transform.SetParent(MoveButton.transform);
 
		yield return new WaitForSeconds(0.5f);
		// Correct: the button slides off to the right and Finish runs at once without waiting for
		// the slide.
		if(m_currentTestIsCorrect)
		{   

			if(m_currentLevel == 0)
			{
				iTween.MoveTo(MoveButton, iTween.Hash(
				"x", 9f,"easeType", "linear", "speed", 5f  ));
			}
			else
			{
				iTween.MoveTo(MoveButton, iTween.Hash(
						"x", 10f,"easeType", "linear", "speed", 5f  ));
			
			}
			Finish();

		}
		else
		{
				

 

			// Wrong: the beacon goes 0.5 left of the smaller x of the button and the equation,
			// then the equation drops and Finish runs when it lands.
			if(equation.transform.position.x > MoveButton.transform.position.x)
			{
				p_beaconMiddle.transform.position = new Vector3(MoveButton.transform.position.x - 0.5f, MoveButton.transform.position.y, 0);
			}
			else
			{
				p_beaconMiddle.transform.position = new Vector3(equation.transform.position.x - 0.5f, equation.transform.position.y, 0);
			}
 

			iTween.MoveTo(equation, iTween.Hash(
				"y",-3.5f,
				"easeType", "linear", "time", 0.5f,"oncomplete", "Finish", "onCompleteTarget", gameObject ));


		        
		}
	}


}
