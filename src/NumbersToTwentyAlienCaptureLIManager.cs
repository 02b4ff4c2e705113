/*
 * Runs a seven-round counting exercise: each round scatters a random number of balls, the player
 * picks a number button, and the picked number is shown as tubes of ten that the balls are poured
 * into, so a match or mismatch is visible. Start loads the prefab and the random counts before
 * BuildSectionUI builds the round under one parent object. MouseActions routes input to MouseDown,
 * which either marks a ball as counted or starts the StartAnimation coroutine. That coroutine
 * blocks input, animates the split into tens and ones, fills the tubes, shows the result and calls
 * Finish, which advances m_currentTest only on a correct answer. NewTest destroys the round's
 * parent and rebuilds it from numArr[m_currentTest].
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic; 

/// <summary>
/// Scene logic for one section; the p_ fields, MouseActions and the status bar and player updates
/// it relies on come from SectionManager.
/// </summary>
public class NumbersToTwentyAlienCaptureLIManager : SectionManager
{	
	/// <summary>
	/// Root of everything built for one round; NewTest destroys it to clear the round in one call,
	/// so any per-round object must be parented under it.
	/// </summary>
	GameObject parentGo;
	/// <summary>
	/// Parent of the number buttons; the mouse handlers tell a button from a ball by comparing the
	/// sender's parent with buttonGo or allBallGo.
	/// </summary>
	GameObject buttonGo;
	GameObject allBallGo;
	/// <summary>
	/// False only after a too-high answer, which makes Finish move the player to the left beacon;
	/// BuildSectionUI resets it to true each round.
	/// </summary>
	bool isMove;

	/// <summary>
	/// One ball count per round, indexed by m_currentTest: 1–10 on level 0, 1–20 otherwise, since
	/// Random.Range with ints excludes its upper bound.
	/// </summary>
	private int[] numArr;

	private int m_maxTest = 7;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;

	/// <summary>
	/// Set when the answer animation starts and cleared only by BuildSectionUI, so clicks and redo
	/// stay ignored until the next round is built.
	/// </summary>
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	
	/// <summary>
	/// Object under the pointer or finger; on tablets a release counts only if it lands on the same
	/// object that was pressed.
	/// </summary>
	GameObject m_obj;	
	
	private GameObject Section_Prefab;
	
	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;

	void Start()
	{
		// Order matters: the prefab must be loaded and numArr filled before BuildSectionUI reads
		// Section_Prefab and numArr[m_currentTest].
		BuildCommonUI();
		LoadAssetBundle();
		
		InitAllfont();
		InitGameVariables();
		
		m_currentTest = 0;
		
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	protected override void LoadAssetBundle()
	{
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
	}
	
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		numArr = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            if(m_currentLevel == 0){
				numArr[i] = UnityEngine.Random.Range (1, 11);
			}else{
				numArr[i] = UnityEngine.Random.Range (1, 21);
			}
        }
	}
	
	private void InitAllfont(){
		Font hanziFont = ResourceManager.Instance.defaultChineseFont;
	}
	
	void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}
	
	protected override void BuildSectionUI()
	{	
		// The player starts at the far left each round; the too-low branch of StartAnimation moves
		// it later.
		p_player.transform.position = new Vector3(-9f, -3.04f, 0f);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section2_Bg");
		
		m_duringAnimation = false;
        m_obj              = null;
		
		isMove = true;
		
		parentGo = new GameObject("Parent");
		
		GameObject barGo = Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
        barGo.transform.position = new Vector3(0f, 5.625f, 0f);
        barGo.name = "BarBg";
		barGo.transform.parent = parentGo.transform;

		buttonGo = new GameObject("NumButton");
		buttonGo.transform.parent = parentGo.transform;
		
		// Ten buttons per row across x from -8 to 8, each cell 1.6 wide: button i is centred at x
		// = -7.2 + ((i-1)%10)*1.6, and each later row is 1 lower, so button 11 sits at (-7.2,
		// 3.7).
		float half = 8f;
		int h_num = 10;
		float distance = half * 2 / (h_num);
		// (level + 1) rows of ten, so 10 buttons on level 0 and 20 on level 1; each button is
		// named by its number, which StartAnimation parses back.
		for(int i = 1; i <= (m_currentLevel + 1) * h_num ; i ++){
			GameObject gg = Instantiate(Section_Prefab.transform.Find("NumButton").gameObject);
			gg.AddComponent<BoxCollider2D>();
			
        	gg.AddComponent<OnMouseAction>();
        	
        	gg.transform.Find("Num").GetComponent<TextMesh>().text = i.ToString();
			gg.name = i.ToString();
			
			gg.transform.position = new Vector3(-half + distance / 2 + ((i - 1) % h_num) * distance, 4.7f + ((i - 1) / h_num) * -1, 0f);
			gg.transform.parent = buttonGo.transform;
		}
		
		allBallGo = new GameObject("AllBall");
		allBallGo.transform.parent = parentGo.transform;
		
		// Balls are named 1..count so that StartAnimation can find ball i by name.
		List<GameObject> evenList = new List<GameObject>();
        for (int i = 0; i < numArr[m_currentTest]; i++)
        {
			GameObject prefabGo = Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
			
			prefabGo.transform.parent = allBallGo.transform;
			prefabGo.name = (i + 1).ToString();
			
			evenList.Add(prefabGo);
		}
		
		// Each vector holds (min, max): balls land with x in [-5, 7] and y in [-5, -1.5].
		RandomTarget(evenList, new Vector2(-5f, 7f), new Vector2(-5f, -1.5f));		
	}
	
	/// <summary>
	/// Gives each object a random point clear of all earlier ones, drawing again until no earlier
	/// point is too close; all points are chosen first and applied at the end.
	/// </summary>
	private void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y){
		float[] save_x = new float[Ist.Count];
		float[] save_y = new float[Ist.Count];
		
		float rnd_Pos_x, rnd_Pos_y;
        bool flag_Out = false;
        bool flag_Return = false;
		
		bool isOutX, isOutY;
		for (int i = 0; i < Ist.Count; i++)
        {
			flag_Return = true;
            while (flag_Return)
            {
                flag_Out = true;
                isOutX = true; isOutY = true;
                rnd_Pos_x = UnityEngine.Random.Range(Pos_x.x, Pos_x.y);
                rnd_Pos_y = UnityEngine.Random.Range(Pos_y.x, Pos_y.y);

                // The first object has nothing to clash with, so its first draw is kept.
                if (i == 0)
                {
                    save_x[i] = rnd_Pos_x;
                    save_y[i] = rnd_Pos_y;
                    flag_Return = false;
                }
                else if (i > 0)
                {
                    for (int j = 0; j < i; j++)
                    {
                        // Together the two negated tests mean |rnd_Pos_x - save_x[j]| <= width +
                        // 0.2, an overlap on x; the y test below is the same with height. With
                        // width 1, an earlier x of 0 rejects a new x of 1.0 but not 1.3.
                        if (!(save_x[j] + Ist[i].GetComponent<Renderer>().bounds.size.x + 0.2f < rnd_Pos_x))
                        {
                            if (!(save_x[j] - Ist[i].GetComponent<Renderer>().bounds.size.x - 0.2f > rnd_Pos_x))
                            {
                                isOutX = false;
                            }
                        }
 
                        if (!(save_y[j] + Ist[i].GetComponent<Renderer>().bounds.size.y + 0.2f < rnd_Pos_y))
                        {
                            if (!(save_y[j] - Ist[i].GetComponent<Renderer>().bounds.size.y - 0.2f > rnd_Pos_y))
                            {
                                isOutY = false;
                            }
                        }

                        // Only a clash on both axes with the same earlier point rejects the draw;
                        // the flags are reset so the next j is judged on its own.
                        if (isOutX == false && isOutY == false)
                        {
                            flag_Out = false;
                            break;
                        }
                        else
                        {
                            isOutX = true; isOutY = true;
                        }
                    }
                }
 
                if (flag_Out)
                {
                    save_x[i] = rnd_Pos_x;
                    save_y[i] = rnd_Pos_y;
                    flag_Return = false;
                }
            }
        }
 
        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].transform.position = new Vector3(save_x[i], save_y[i], 0f);
        }
	}
	
	/// <summary>
	/// Touch input: a press highlights and records the object, a release on that same object acts
	/// and clears it, and leaving it drops the highlight.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString){
		if(eventString == "down"){MouseEnter(sender);}
        		
		if(eventString == "up"){
            if (sender == m_obj){
                MouseDown(sender);
				m_obj = null;
            }
        }
		
		if(eventString == "exit"){
            if (sender == m_obj){
                MouseExit(sender);
            }
        }
	}
	
	protected override void MouseActions(GameObject sender, string eventString)
	{
        // While the answer animates, even the base handling is skipped.
        if(m_duringAnimation){return;}
		base.MouseActions(sender, eventString);
		
		if(p_blocked){return;}
        
        if(sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
		
		// Status bar items get only the base handling and the redo check above.
		if (sender.transform.parent == p_statusBar.transform){return;}
		
		if(ResourceManager.Instance.isTablet){
			iOSMouseActions(sender, eventString);
		}else{
			// Desktop: hover highlights, press acts at once, release does nothing, any other event
			// removes the highlight.
			if(eventString == "enter"){MouseEnter(sender);}
		
			else if(eventString == "down"){
				MouseDown(sender);
			}else if(eventString == "up"){
				
			}else{
				MouseExit(sender);
			}
		}
	}
	
	private void MouseDown(GameObject sender)
	{
		// A number button submits an answer; a ball gets its Enter mark and loses its collider, so
		// each ball can be tagged as counted only once.
		if(sender.transform.parent == buttonGo.transform){
			StartCoroutine(StartAnimation(sender));
		}else if(sender.transform.parent == allBallGo.transform){

			sender.transform.Find("Enter").gameObject.SetActive(true);
			sender.transform.GetComponent<BoxCollider2D>().enabled = false;
		}
	}

    private void MouseExit(GameObject sender)
	{
		// Clearing m_obj means a later release on a tablet no longer acts.
		m_obj = null;
		
		if(sender.transform.parent == buttonGo.transform){
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}else if(sender.transform.parent == allBallGo.transform){
		}
	}

    private void MouseEnter(GameObject sender)
	{
		m_obj = sender;
		
		if(sender.transform.parent == buttonGo.transform){
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}else if(sender.transform.parent == allBallGo.transform){
		}
	}
	
	IEnumerator StartAnimation(GameObject sender){
		m_duringAnimation = true;

		// The button's name is its number, set in BuildSectionUI.
		int s_num = int.Parse(sender.name);
		int right_num = numArr[m_currentTest];
		
		// Clears the counting marks and freezes every ball before the pour.
		for(int i = 1; i <= right_num; i ++){
			allBallGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
			allBallGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
		}
		
		// Moved out of buttonGo so that hiding the button grid keeps the chosen button visible.
		sender.transform.parent = parentGo.transform;
		buttonGo.SetActive(false);
		
		GameObject tubeGo = new GameObject("AllTube");
		tubeGo.transform.parent = parentGo.transform;
		
		float half = 8f;
		// One tube per started ten: 14 gives 2 tubes, 20 gives 2, 7 gives 1. They sit 16 / (tubes
		// + 1) apart, so two tubes stand at about x = -2.67 and 2.67.
		int h_num = (s_num - 1) / 10 + 1;
		float distance = half * 2 / (h_num + 1);
		for(int i = 1; i <= h_num; i ++){
			GameObject gg = Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
			
			// The last tube is shortened for a remainder: 14 scales its body to 0.4, moves its Up
			// part to the body top and hides slots 5 to 10.
			if(i == h_num){
				if(s_num % 10 != 0){
					gg.transform.Find("Body").localScale = new Vector3(1, (s_num % 10) * 0.1f, 0);
					gg.transform.Find("Up").position = new Vector3(gg.transform.Find("Up").position.x, 
																	gg.transform.Find("Body/Left").position.y + gg.transform.Find("Body/Left").GetComponent<SpriteRenderer>().bounds.size.y / 2,
																	0);
					for(int j = s_num % 10 + 1; j <= 10; j ++){
						gg.transform.Find("Ball/" + j.ToString()).gameObject.SetActive(false);
					}
				}
			}
			
			// Tube balls are display only: collider off, Enter shown.
			foreach(Transform child in gg.transform.Find("Ball")){
				child.GetComponent<BoxCollider2D>().enabled = false;	
				child.Find("Enter").gameObject.SetActive(true);
			}
			
			gg.name = i.ToString();
			
			gg.transform.position = new Vector3(-half + distance * i, 2.2f, 0f);
			gg.transform.parent = tubeGo.transform;
			// Tubes stay hidden until the number reaches them below.
			gg.SetActive(false);
		}		
		
		////// animation //////
		sender.transform.Find("Enter").gameObject.SetActive(false);
		sender.transform.GetComponent<SpriteRenderer>().enabled = false;
		// Numbers of 10 and up are lifted to y 4.7, and 14 is also shifted right by 0.5; single
		// digits are not moved.
		if((s_num / 10 != 0) && (s_num != 14)){
			iTween.MoveTo(sender, iTween.Hash("y", 4.7f, 
											"easeType", "Linear",
                                            "time", .5f));	
		}else if(s_num == 14){
			iTween.MoveTo(sender, iTween.Hash("y", 4.7f, 
											"x", sender.transform.position.x + .5f, 
											"easeType", "Linear",
                                            "time", .5f));
		}
       	yield return new WaitForSeconds(0.5f);
       	
       	// Two digits: the label is split into a tens copy and a ones copy, padded with spaces so
       	// together they line up like the original. A teal tens value (14 gives 10) flies to tube 1
       	// before the full tubes appear, then a teal ones value flies to the partial tube, which
       	// appears after it.
       	if(s_num >= 10){
       		GameObject ten_g = Instantiate(sender.transform.Find("Num").gameObject);
	       	ten_g.transform.position = sender.transform.Find("Num").position;
	       	ten_g.transform.parent = parentGo.transform;
	       	ten_g.transform.GetComponent<TextMesh>().text = (s_num / 10).ToString() + "  ";
	       	
			GameObject one_g = Instantiate(sender.transform.Find("Num").gameObject);
	       	one_g.transform.position = sender.transform.Find("Num").position;
	       	one_g.transform.parent = parentGo.transform;
	       	one_g.transform.GetComponent<TextMesh>().text = "  " + (s_num % 10).ToString();
	       	
	       	sender.SetActive(false);
	       	
			GameObject tens = Instantiate(sender.transform.Find("Num").gameObject);
	       	tens.transform.position = sender.transform.Find("Num").position;
	       	tens.transform.GetComponent<TextMesh>().text = ((s_num / 10) * 10).ToString();
	       	tens.transform.GetComponent<TextMesh>().color = new Vector4(54f / 255f, 180f / 255f, 187 / 255f, 1);
	       	
	       	ten_g.transform.GetComponent<TextMesh>().color = Color.gray;
	       	
			iTween.MoveTo(tens, iTween.Hash("x", tubeGo.transform.Find("1").transform.position.x, 
											"y", tubeGo.transform.Find("1").transform.position.y, 
											"easeType", "Linear",
                                            "time", .8f));
	        yield return new WaitForSeconds(0.8f);
	        
	        Destroy(tens);
	        
	        for(int i = 1; i <= (s_num / 10); i ++){
				tubeGo.transform.Find(i.ToString()).gameObject.SetActive(true);
			}
			
			GameObject ones = Instantiate(sender.transform.Find("Num").gameObject);
	       	ones.transform.position = sender.transform.Find("Num").position;
	       	ones.transform.GetComponent<TextMesh>().text = "  " + (s_num % 10).ToString();
	       	ones.transform.GetComponent<TextMesh>().color = new Vector4(54f / 255f, 180f / 255f, 187 / 255f, 1);
	       	
	       	one_g.transform.GetComponent<TextMesh>().color = Color.gray;
	       	
			// With no remainder there is no partial tube, so the ones label fades while heading to
			// the last full tube (20 goes to tube 2).
			if((s_num % 10) != 0){
	       		iTween.MoveTo(ones, iTween.Hash("x", tubeGo.transform.Find((s_num / 10 + 1).ToString()).transform.position.x, 
												"y", tubeGo.transform.Find((s_num / 10 + 1).ToString()).transform.position.y, 
												"easeType", "Linear",
                                                "time", .8f));
			}else{
				iTween.ColorTo(ones, iTween.Hash("a", 0, 
												"easeType", "Linear",
                                                "time", .5f));
				iTween.MoveTo(ones, iTween.Hash("x", tubeGo.transform.Find((s_num / 10).ToString()).transform.position.x, 
												"y", tubeGo.transform.Find((s_num / 10).ToString()).transform.position.y, 
												"easeType", "Linear",
                                                "time", .8f));
			}
	        yield return new WaitForSeconds(0.8f);
	        
	        sender.SetActive(false);
	        ten_g.SetActive(false);
	        one_g.SetActive(false);	        
	        Destroy(ones);
	        
	        if((s_num % 10) != 0){
				tubeGo.transform.Find((s_num / 10 + 1).ToString()).gameObject.SetActive(true);
			}
       	}else{
			// A single digit: the button itself flies into the only tube, which then replaces it.
			iTween.MoveTo(sender, iTween.Hash("x", tubeGo.transform.Find("1").transform.position.x, 
												"y", tubeGo.transform.Find("1").transform.position.y, 
												"easeType", "Linear",
                                                "time", .8f));
	        yield return new WaitForSeconds(0.8f);
	     	
	     	sender.SetActive(false);
			tubeGo.transform.Find("1").gameObject.SetActive(true);
       	}
       	
       	int move_num;
       	// The number of balls poured is right_num when the answer is big enough, else one more
       	// than the answer so one ball overflows: right 12 and answer 9 give 10.
       	if(s_num >= right_num){
       		move_num = right_num;
       	}else{
       		move_num = s_num + 1 ;
       	}
       	
       	for(int i = 1; i <= move_num; i ++){
			GameObject gg = allBallGo.transform.Find(i.ToString()).gameObject;
			gg.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;	
			// Drawn 5 orders higher while flying to the tube mouth and lowered again before it
			// drops into its slot.
			gg.GetComponent<SpriteRenderer>().sortingOrder += 5;

			// Ball i goes to tube (i-1)/10+1, slot i%10 with 0 read as 10: ball 14 goes to tube 2
			// slot 4, ball 10 to tube 1 slot 10.
			int r_i = (i - 1) / 10 + 1;
			int r_ii = i % 10;
			if(r_ii == 0){r_ii = 10;}
			
			// An overflow ball after a whole-ten answer has no tube r_i, so it goes on top of tube
			// r_i-1 above slot 10: answer 10 with right 12 puts ball 11 on tube 1.
			if((s_num % 10 == 0) && (s_num < right_num) && (i == move_num)){
				iTween.MoveTo(gg, iTween.Hash(
				"x", tubeGo.transform.Find((r_i - 1).ToString() + "/Up").position.x, 
				"y", tubeGo.transform.Find((r_i - 1).ToString() + "/Up").position.y + 0.3f, 
				"easeType", "Linear",
				"time", .5f));
		        yield return new WaitForSeconds(0.5f);
		        
		        gg.transform.position = new Vector3(tubeGo.transform.Find((r_i - 1).ToString() + "/Up").position.x, 
				tubeGo.transform.Find((r_i - 1).ToString() + "/Up").position.y + 0.455f, 0);
			    gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
		       	
				iTween.MoveTo(gg, iTween.Hash(
				"x", tubeGo.transform.Find((r_i - 1).ToString() + "/Ball/10").position.x, 
				"y", tubeGo.transform.Find((r_i - 1).ToString() + "/Ball/10").position.y + 0.455f, 
				"easeType", "Linear",
				"speed", 5f));				
			}else{
				iTween.MoveTo(gg, iTween.Hash(
				"x", tubeGo.transform.Find(r_i.ToString() + "/Up").position.x, 
				"y", tubeGo.transform.Find(r_i.ToString() + "/Up").position.y + 0.3f, 
				"easeType", "Linear",
				"time", .5f));
		        // Each flight to the mouth is awaited, so balls enter one after another; the final
		        // drop is not awaited.
		        yield return new WaitForSeconds(0.5f);
		        
		        gg.transform.position = new Vector3(tubeGo.transform.Find(r_i.ToString() + "/Up").position.x, 
				tubeGo.transform.Find(r_i.ToString() + "/Up").position.y + 0.3f, 0);
			    gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
		       	
				iTween.MoveTo(gg, iTween.Hash(
				"position", tubeGo.transform.Find(r_i.ToString() + "/Ball/" + r_ii.ToString()).position, 
				"easeType", "Linear",
				"speed", 5f));
				
			}
		}
		
        yield return new WaitForSeconds(1f);
		
		// Too high: slots move_num+1 to s_num stay empty and their False marks blink twice. Right
		// 7 with answer 9 blinks tube 1 slots 8 and 9.
		if(s_num > right_num){
			isMove = false;
			m_currentTestIsCorrect =false;

			for(int j = 0; j < 4; j ++){
				bool appearFalse;
				if(j % 2 == 0){
					appearFalse = true;
				}else{
					appearFalse = false;
				}
				
				for(int i = (move_num + 1); i <= s_num; i ++){
					int r_i = (i - 1) / 10 + 1;
					int r_ii = i % 10;
					if(r_ii == 0){r_ii = 10;}
				
					tubeGo.transform.Find(r_i.ToString() + "/Ball/" + r_ii.ToString() + "/False").gameObject.SetActive(appearFalse);
				}
				yield return new WaitForSeconds(0.2f);
			}
			
		}else if(s_num < right_num){
			isMove = true;
			m_currentTestIsCorrect =false;
			
			// Here move_num is s_num + 1, the first ball the answer left out; it blinks red twice,
			// ends white, tips over and falls to y -3.
			GameObject change_ball = allBallGo.transform.Find(move_num.ToString()).gameObject;
			
			for(int i = 0; i < 4; i ++){
				if(i % 2 == 0){change_ball.GetComponent<SpriteRenderer>().color = Color.red;}
				else{change_ball.GetComponent<SpriteRenderer>().color = Color.white;}
				yield return new WaitForSeconds(0.2f);
			}
			
			iTween.RotateTo(change_ball, iTween.Hash("z", 90, 
													"easeType", "Linear",
                                            		"time", .5f));
			iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.37f, 
													"y", change_ball.transform.position.y - 0.1f, 
													"easeType", "Linear",
                                            		"time", .5f));
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.5f, 
													"y", -3f, 
													"easeType", "Linear",
                                            		"time", .5f));
			yield return new WaitForSeconds(0.5f);
			
			change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
			change_ball.transform.eulerAngles = Vector3.zero;
			
			// Finds the leftmost uncounted ball, s_num+1 to right_num, starting from the fallen
			// one. The player goes to x -9, offset by half the ball height and half its own
			// height, and the middle beacon goes to that ball's x.
			Vector3 mostLeft_p = change_ball.transform.position;
			for(int i = s_num + 1; i <= right_num; i ++){
				if(mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x){
					mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
				}
			}
			
			p_player.transform.position = new Vector3(-9f, 
														mostLeft_p.y - Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y / 2
														+ p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2, 
														0f);
			p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0f, 0f);
		}else{
			m_currentTestIsCorrect = true;
		}

		yield return new WaitForSeconds(0.5f);
		
		Finish();
	}
	
	void Finish(){
		// Success reports progress as rounds done over 7 (3 gives about 0.43). Failure keeps
		// m_currentTest, so the same count comes back when the round is rebuilt.
		if (m_currentTestIsCorrect)
		{
			m_currentTest += 1;
	        float statuBarProgress = (float)m_currentTest / m_maxTest;
	
	        UpdatePlayerOnSuccess();
	        UpdateStatusBarOnSuccess(statuBarProgress);
		}
        else
        {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
			
			// After a too-high answer the second assignment wins, leaving the player at the left
			// beacon.
			if(!isMove){
				p_player.transform.position = p_beaconMiddle.transform.position;
				p_player.transform.position = p_beaconLeft.transform.position;
			}
		}
	}
	
	/// <summary>
	/// Waits one second, then hands over to OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);

        OnTestFinished();
    }

    /// <summary>
    /// Hides the base method of the same name and only calls it.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // Destroying parentGo removes the whole round: buttons, balls, tubes and leftover labels.
        // BuildSectionUI then builds the round for numArr[m_currentTest].
        Destroy(parentGo);
        BuildSectionUI();
    }
    
    private void RedoCurrentTest()
	{
		// Ignored while animating. Otherwise it clears the hover state and confirm button, marks
		// the answer wrong and rebuilds the same count with fresh ball positions.
		if(m_duringAnimation){return;}
		
        if (m_confirmedResult)
        {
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
