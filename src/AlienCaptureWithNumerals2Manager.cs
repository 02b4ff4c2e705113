/*
 * Runs one section of a counting exercise: each of seven tests draws a target from 10 to 20, shows
 * it as full tubes of ten balls plus loose balls scattered at random, and offers twenty numbered
 * buttons. Choosing a button starts a coroutine that splits the chosen number into tens and ones,
 * builds that many empty tube slots, moves the target's tubes and loose balls into them and
 * compares the two numbers. Finish then advances the test or reports a failure with the player
 * moved to a computed spot. Every per-test object hangs under parentGo, so NewTest can rebuild a
 * test by destroying that one root, and clicks are sorted by whether the sender's parent is
 * buttonGo or allBallGo. Start must load the prefab before the targets and the UI are built.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class AlienCaptureWithNumerals2Manager : SectionManager {

	
	/// <summary>
	/// Root of every object built for the current test; destroying it clears the whole test.
	/// </summary>
	GameObject parentGo;
	GameObject buttonGo;
	GameObject allBallGo;
	/// <summary>
	/// Read by Finish on failure: false sends the player to the left beacon instead of the spot
	/// StartAnimation computed.
	/// </summary>
	bool isMove;
	/// <summary>
	/// One target per test, indexed by m_currentTest and filled once in InitGameVariables, so
	/// redoing a test shows the same number.
	/// </summary>
	int[] numArr;
	
	int m_currentTest = 0;
	bool m_currentTestIsCorrect = false;
	int m_maxTest = 7;
	int m_currentLevel;
    /// <summary>
    /// Set when the answer animation starts and cleared again only in BuildSectionUI, so all mouse
    /// input stays ignored until the next test is built.
    /// </summary>
    bool m_duringAnimation = false;

    /// <summary>
    /// Object that received the last enter or press; on tablets a release only counts when it lands
    /// on this same object.
    /// </summary>
    GameObject m_obj = null;

	GameObject Section_Prefab = null;
    GameObject m_iOSConfirmButton = null;

    GameObject m_confirmedResult;
		
	
    // Use this for initialization
	void Start () {
        BuildCommonUI();
		// Must come before InitGameVariables and BuildSectionUI, which both depend on state set
		// here or read Section_Prefab.
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	protected override void LoadAssetBundle() {
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
	}
	
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		numArr = new int[m_maxTest];
		for(int i=0;i<m_maxTest;i++) {
			// Random.Range with ints excludes the upper bound: level 0 gives 10 to 15, level 1
			// gives 16 to 20, and any other level gives 10 to 20.
			if (m_currentLevel == 0) {
				numArr[i] = Random.Range(10,16);
			} else if (m_currentLevel == 1) {
				numArr[i] = Random.Range(16,21);
			} else {
				numArr[i] = Random.Range(10,21);
			}
		}
	}

    void InitAllfont()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;
    }

    void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
        return;
    }
	
	protected override void BuildSectionUI () {
		// Resets the player to its start spot, because a failed test moves it next to the balls.
		p_player.transform.position = new Vector3(-9, -3.04f, 0);
		GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section1_Bg");
		m_duringAnimation = false;
		m_obj = null;
		isMove = true;
		// isMove starts true so that a test failed without an assigned spot leaves the player
		// where it is.
		parentGo = new GameObject("Parent");

        GameObject barBgGo = Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
        barBgGo.transform.position = new Vector3(-0f, 5.625f, 0);
        barBgGo.name = "BarBg";
        barBgGo.transform.parent = parentGo.transform;

        //创建按钮组
        buttonGo = new GameObject("NumButton");
		buttonGo.transform.parent = parentGo.transform;

        float screenHalf = 8f;
        int buttonNum = 10;     //设置每行数字的个数
        // Ten buttons per row across a 16-unit width gives 1.6 units per button; button i sits at
        // x = -7.2 + ((i-1)%10)*1.6 and y = 4.7 - (i-1)/10, so button 1 is at (-7.2, 4.7), button
        // 11 at (-7.2, 3.7) and button 20 at (7.2, 3.7).
        float fbDis = screenHalf * 2 / buttonNum;
        for (int i = 1; i <= 2 * buttonNum; i++)
        {
            GameObject newButton = Instantiate(Section_Prefab.transform.Find("NumButton").gameObject);
            newButton.AddComponent<BoxCollider2D>();
            newButton.AddComponent<OnMouseAction>();
            newButton.transform.Find("Num").GetComponent<TextMesh>().text = (i).ToString();
            // The name carries the button's value; StartAnimation parses it back with int.Parse.
            newButton.name = i.ToString();
            //设置偏移量，不一定必须用整除
            newButton.transform.position = new Vector3((-screenHalf + fbDis / 2 + ((i - 1) % buttonNum * fbDis)), 4.7f + ((i - 1) / buttonNum * (-1)), 0);
            newButton.transform.parent = buttonGo.transform;
        }
		
	
		
		//创建 ball 和 管道
		allBallGo = new GameObject("AllBall");
		allBallGo.transform.parent = parentGo.transform;
		List<GameObject> ballList = new List<GameObject>();
		// One prefilled tube per full ten of the target, named "10", "20" and so on;
		// StartAnimation finds them by these names and RandomTarget treats any name of 10 or more
		// as a tube.
		for (int i = 0; i < numArr[m_currentTest]/10; i++) {
			GameObject tubeGo = Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
			tubeGo.transform.Find("TextPic").gameObject.SetActive(true);
			for(int j = 1;j <= 10;j++) {
				GameObject ballGo = tubeGo.transform.Find("Ball/"+j.ToString()).gameObject;
				ballGo.transform.GetComponent<BoxCollider2D>().enabled = false;
				// Tube balls get the same sprite and sorting order as loose balls that have
				// already been moved into a tube, and their colliders are off so only loose balls
				// respond to clicks.
				ballGo.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
				ballGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 8;
			}
			tubeGo.transform.parent = allBallGo.transform;
			tubeGo.name = ((i+1)*10).ToString();
			ballList.Add(tubeGo);
		}
		// Loose balls for the ones digit, named "1" upward; for a target of 17 this gives one tube
		// "10" and balls "1" to "7".
		for(int i = 0;i < numArr[m_currentTest]%10;i++) {
			GameObject ballGo = Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
			ballGo.transform.parent = allBallGo.transform;
			ballGo.name = (i+1).ToString();
			ballList.Add(ballGo);
		}
		
		RandomTarget(ballList,new Vector2(-7f,7),new Vector2(-6.0f,-0.6f));
	}
	
	/// <summary>
	/// Places each object at a random spot that does not crowd any earlier one, drawing candidates
	/// until one fits, and only moves the objects once all spots are chosen.
	/// </summary>
	void RandomTarget(List<GameObject> Ist,Vector2 Pos_x,Vector2 Pos_y){
		float[] x = new float[Ist.Count];
		float[] y = new float[Ist.Count];
		bool flag = false;
		for(int i=0;i<Ist.Count;i++){
			// The x range is shrunk by half the object's width on both sides, so an object 0.6
			// wide gets x between -6.7 and 6.7.
			Vector2 Pos_X = new Vector2(Pos_x.x+Ist[i].GetComponent<Renderer>().bounds.size.x/2.0f,Pos_x.y-Ist[i].GetComponent<Renderer>().bounds.size.x/2.0f);
			Vector2 Pos_Y = new Vector2(Pos_y.x+Ist[i].GetComponent<Renderer>().bounds.size.y/2.0f,Pos_y.y);
			// Tubes ignore the y range passed in and use the fixed band between -2.6 and -3.6.
			if (int.Parse(Ist[i].name)>=10) {
				Pos_Y = new Vector2(-2.6f,-3.6f);
			}
			flag = true;
			// There is no attempt limit; the loop keeps drawing until a candidate clears every
			// earlier object.
			while(flag){
				bool Wflag = true;
				bool Mflag_1 = true;
				bool Mflag_2 = true;
				float X = Random.Range(Pos_X.x,Pos_X.y);
				float Y = Random.Range(Pos_Y.x,Pos_Y.y);
				if(i == 0){
					x[i] = X;
					y[i] = Y;
					flag = false;
				}else if(i > 0){
					for(int j=0;j<i;j++){
						float maxX,maxY;
						if(Ist[i].GetComponent<Renderer>().bounds.size.x >= Ist[j].GetComponent<Renderer>().bounds.size.x){
							maxX = Ist[i].GetComponent<Renderer>().bounds.size.x;
						}else{
							maxX = Ist[j].GetComponent<Renderer>().bounds.size.x;
						}
						if(Ist[i].GetComponent<Renderer>().bounds.size.y >= Ist[j].GetComponent<Renderer>().bounds.size.y){
							maxY = Ist[i].GetComponent<Renderer>().bounds.size.y;
						}else{
							maxY = Ist[j].GetComponent<Renderer>().bounds.size.y;
						}
						// A candidate conflicts with object j only if it is close on both axes,
						// within the larger width plus 0.2 horizontally and the larger height plus
						// 0.2 vertically; e.g. with an earlier object at x=0 and widths 0.6, any X
						// from -0.8 to 0.8 is close horizontally.
						if (!(x[j]+maxX+0.2f < X) && !(x[j]-maxX-0.2f > X)) {
							Mflag_1 = false;
						}
						if (!(y[j]+maxY+0.2f < Y) && !(y[j]-maxY-0.2f > Y)) {
							Mflag_2 = false;
						}
						// One conflicting earlier object rejects the candidate; otherwise the
						// flags are reset before the next object is checked.
						if (Mflag_1 == false && Mflag_2 == false) {
							Wflag = false;
							break;
						} else {
							Mflag_1 = true;
							Mflag_2 = true;
							Wflag = true;
						}
					}
				}
				if(Wflag){
					x[i] = X;
					y[i] = Y;
					flag = false;
				}
			}
		}
		// Positions are applied only after all have been chosen, because the overlap test reads
		// only the x and y arrays.
		for(int i=0;i<Ist.Count;i++){
			Ist[i].transform.position = new Vector3(x[i],y[i],0);
		}
	}
	
	/// <summary>
	/// On a tablet a press highlights, and the action fires only when the release is on the object
	/// that was pressed; leaving it first cancels.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if(eventString == "down") {
			MouseEnter(sender);
		}
		if (eventString == "up" && sender == m_obj) {
			MouseDown(sender);
		}
		if (eventString == "exit" && sender == m_obj) {
			MouseExit(sender);
		}
	}
	
	/// <summary>
	/// Input is dropped during the answer animation, and after the base handler if it set
	/// p_blocked.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if(m_duringAnimation) return;
		base.MouseActions(sender, eventString);
		if (p_blocked) {return;}
		if(sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}
		// Status bar children are handled only by the base and the redo check above.
		if(sender.transform.parent == p_statusBar.transform) {return;}
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender,eventString);
		}else{
            // With a mouse, hovering highlights, a press acts at once, a release does nothing and
            // every other event is treated as leaving.
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            else if (eventString == "down")
            {
                MouseDown(sender);
            }
            else if (eventString == "up")
            {
            }
            else
            {
                // This also clears m_obj.
                MouseExit(sender);
            }
        }
	}
	
	/// <summary>
	/// A number button starts the answer animation; a loose ball is only marked, and its collider
	/// is disabled so it cannot be marked again.
	/// </summary>
	void MouseDown(GameObject sender) {
		if(sender.transform.parent == buttonGo.transform){
			StartCoroutine(StartAnimation(sender));
		}
		else if (sender.transform.parent == allBallGo.transform) {
			sender.transform.Find("Enter").gameObject.SetActive(true);
			sender.transform.GetComponent<BoxCollider2D>().enabled = false;
		}
         
	}
	
	/// <summary>
	/// Forgets the tracked object and removes a button's highlight; balls keep their mark.
	/// </summary>
	void MouseExit(GameObject sender) {
		m_obj = null;
		if(sender.transform.parent == buttonGo.transform){
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
		else if (sender.transform.parent == allBallGo.transform) {
		}
	}
	
	void MouseEnter(GameObject sender) {
		m_obj = sender;
		if(sender.transform.parent == buttonGo.transform){
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
		else if (sender.transform.parent == allBallGo.transform) {
		}
		
        
	}
	
	/// <summary>
	/// Plays the answer for the pressed button: s_num is the chosen value and right_num the target,
	/// and every branch ends in Finish.
	/// </summary>
	IEnumerator StartAnimation(GameObject sender) {
		
		m_duringAnimation = true;
		int s_num = int.Parse (sender.name);
		int right_num = numArr[m_currentTest];
		// Clears ball marks and disables the loose balls before anything moves.
		for(int m=1;m<=right_num%10;m++){
			allBallGo.transform.Find(m.ToString()+"/Enter").gameObject.SetActive(false);
			allBallGo.transform.Find(m.ToString()).GetComponent<BoxCollider2D>().enabled = false;
		}
		// The pressed button is reparented so it stays visible when the rest of the button group
		// is hidden.
		sender.transform.parent = parentGo.transform;
		buttonGo.SetActive(false);
		
		
		GameObject tubeGo = new GameObject("AllTube");
		tubeGo.transform.parent = parentGo.transform;
		
		float tubeSideHalf = 8f;
		// Number of slot tubes is s_num divided by ten, rounded up: 13 gives 2, 20 gives 2 and 9
		// gives 1.
		int half_num = ((s_num-1)/10)+1;
		
		// Slots are spaced evenly across 16 units; with 2 tubes HdisX is 16/3, about 5.33, so they
		// sit at x of about -2.67 and 2.67.
		float HdisX = tubeSideHalf*2/(half_num+1);
		
		for(int i = 1; i <= half_num; i++) {
			GameObject gg = Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
			if (i!=half_num) {
				
			}
			else{
				// The last slot is cut to the ones digit: for 13 its body is scaled to 0.3, its
				// top cap is moved to the body's top and balls 4 to 10 are hidden.
				if (s_num%10!=0) {
					gg.transform.Find("Body").localScale = new Vector3(1.0f,((s_num%10)*0.1f),0);
					gg.transform.Find("Up").position = new Vector3(gg.transform.Find("Up").position.x,gg.transform.Find("Body/Left").position.y+gg.transform.Find("Body/Left").GetComponent<SpriteRenderer>().bounds.size.y/2,0);
					for(int j=(s_num%10)+1;j<=10;j++){
						gg.transform.Find("Ball/"+j.ToString()).gameObject.SetActive(false);
					}
				}
			}
			// Slot balls are shown with their Enter mark on and no collider; each slot stays
			// hidden until its numeral reaches it.
			foreach(Transform child in gg.transform.Find("Ball")){
				child.GetComponent<BoxCollider2D>().enabled = false;
				child.Find("Enter").gameObject.SetActive(true);
			}
			gg.name = i.ToString();
			gg.transform.position = new Vector3(-tubeSideHalf+HdisX*i,2.2f,0);
			gg.transform.parent = tubeGo.transform;
			gg.SetActive(false);
		}
		
		sender.transform.Find("Enter").gameObject.SetActive(false);
		sender.transform.GetComponent<SpriteRenderer>().enabled = false;
		// Numbers of 10 and up slide to y = 4.7 (14 also shifts 0.5 right); numbers below 10 stay
		// put.
		if (s_num/10!=0&&s_num!=14) {iTween.MoveTo(sender, iTween.Hash("y", 4.7f, "easeType", "Linear", "time", 0.5f));}
		else if (s_num == 14) {iTween.MoveTo(sender, iTween.Hash("y", 4.7f,"x",sender.transform.position.x+0.5f, "easeType", "Linear", "time", 0.5f));}
		yield return new WaitForSeconds(0.5f);
		// Splits the numeral into a tens copy and a ones copy placed over the original; the
		// padding spaces keep the digits at their places in the full number.
		if (s_num>=10) {
			
			GameObject ten_g = Instantiate(sender.transform.Find("Num").gameObject);
			ten_g.transform.position = sender.transform.Find("Num").position;
			ten_g.transform.parent = parentGo.transform;
			ten_g.transform.GetComponent<TextMesh>().text = (s_num/10).ToString()+"  ";
			
			GameObject one_g = Instantiate(sender.transform.Find("Num").gameObject);
			one_g.transform.position = sender.transform.Find("Num").position;
			one_g.transform.parent = parentGo.transform;
			one_g.transform.GetComponent<TextMesh>().text = "  "+(s_num%10).ToString();
			
			
			sender.SetActive(false);
			// A copy showing the full tens value (e.g. "10" for 13) flies to slot 1, and then
			// every full slot is shown.
			GameObject tens = Instantiate(sender.transform.Find("Num").gameObject);
			tens.transform.position = sender.transform.Find("Num").position;
			tens.transform.GetComponent<TextMesh>().text = ((s_num/10)*10).ToString();
			tens.transform.GetComponent<TextMesh>().color = new Vector4(0.21176471f,0.7058824f,0.73333335f,1);
			ten_g.transform.GetComponent<TextMesh>().color = Color.gray;
			iTween.MoveTo(tens, iTween.Hash("x", tubeGo.transform.Find("1").transform.position.x,"y", tubeGo.transform.Find("1").transform.position.y, "easeType", "Linear", "time", 0.8f));
			yield return new WaitForSeconds(0.8f);
			Destroy(tens);
			for(int i=1;i<=s_num/10;i++) {
				tubeGo.transform.Find(i.ToString()).gameObject.SetActive(true);
			}
			GameObject ones = Instantiate(sender.transform.Find("Num").gameObject);
			ones.transform.position = sender.transform.Find("Num").position;
			ones.transform.GetComponent<TextMesh>().text = "  "+(s_num%10).ToString();
			ones.transform.GetComponent<TextMesh>().color = new Vector4(0.21176471f,0.7058824f,0.73333335f,1);
			one_g.transform.GetComponent<TextMesh>().color = Color.gray;
			// The ones copy flies to the partial slot; when the ones digit is 0 there is no
			// partial slot, so it fades out on its way to the last full slot instead.
			if (s_num%10 != 0) {
                iTween.MoveTo(ones, iTween.Hash("x", tubeGo.transform.Find((s_num / 10 + 1).ToString()).transform.position.x, "y", tubeGo.transform.Find((s_num / 10 + 1).ToString()).transform.position.y, "easeType", "Linear", "time", 0.8f));
			}
			else{
                iTween.ColorTo(ones, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
                iTween.MoveTo(ones, iTween.Hash("x", tubeGo.transform.Find((s_num / 10).ToString()).transform.position.x, "y", tubeGo.transform.Find((s_num / 10).ToString()).transform.position.y, "easeType", "Linear", "time", 0.8f));
            }
			yield return new WaitForSeconds(0.8f);
			sender.SetActive(false);
			ten_g.SetActive(false);
			one_g.SetActive(false);
			Destroy(ones);
			if (s_num%10 != 0) {
				tubeGo.transform.Find((s_num/10+1).ToString()).gameObject.SetActive(true);
			}
			
		}else{
            // A one-digit number moves itself to the single slot.
            iTween.MoveTo(sender, iTween.Hash("x", tubeGo.transform.Find("1").transform.position.x, "y", tubeGo.transform.Find("1").transform.position.y, "easeType", "Linear", "time", 0.8f));
			yield return new WaitForSeconds(0.8f);
			sender.SetActive(false);
			tubeGo.transform.Find("1").gameObject.SetActive(true);
		}
		
		
		// Number of the target's tubes to move into slots; for s_num >= right_num this is
		// right_num/10 either way, e.g. 17 gives 1 and 20 gives 2.
		int move_num;
		if (s_num >= right_num) {
			if (right_num%10 == 0) {
				move_num = right_num/10;
			}
			else{
				move_num = (right_num-1)/10;
			}
		}
		else{
			// For a smaller choice the count is chosen by digits: target 20 with choice 13 moves 2
			// tubes, the second into the 3-ball slot; target 17 with choice 10 moves 1; target 17
			// with choice 13 moves 1.
			if (right_num/10 > s_num/10) {
				move_num = (s_num-1)/10+1;
			}
			else if (right_num/10 == s_num/10 && s_num%10 == 0) {
				move_num = (s_num-1)/10+1;
			}
			else{
				move_num = (s_num-1)/10;
			}
		}
		
		
		// Tubes move 0.3 s apart and each takes 0.5 s, so they overlap in motion.
		for(int i = 1;i<=move_num;i++) {
			GameObject gg = allBallGo.transform.Find((i*10).ToString()).gameObject;
            iTween.MoveTo(gg, iTween.Hash("position", tubeGo.transform.Find(i.ToString()).position, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.3f);
		}
		yield return new WaitForSeconds(0.7f);
		// Chosen tens at least the target's tens: the loose balls are moved next; otherwise the
		// overflowing tube balls are flagged instead.
		if(right_num/10 <= s_num/10) {
			// For a smaller choice one ball more than the slot holds is moved: target 17 with
			// choice 13 moves 4 balls into a slot with room for 3.
			if (right_num <= s_num) {
				move_num = right_num%10;
			}
			else{
				move_num = s_num%10+1;
			}
			for(int i = 1;i <= move_num; i++) {
				GameObject gg = allBallGo.transform.Find((i).ToString()).gameObject;
				// The ball takes the tube-ball sprite and is raised 5 in sorting order while it
				// hops over the cap, then lowered once it drops in.
				gg.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
				gg.GetComponent<SpriteRenderer>().sortingOrder += 5;
				// distance is the slot for the target's loose balls, right_num/10 rounded up, and
				// rn is the ball's place 1 to 10 in it.
				int distance = (right_num-1)/10+1;
				int rn = i%10;
				if (rn == 0) {
					rn = 10;
				}
				// Choice of a full ten below the target (e.g. 10 for 17) has no slot at distance,
				// so the extra ball lands on top of ball 10 of the slot below it.
				if (s_num%10 == 0 && s_num < right_num && i == move_num) {
					iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((distance-1).ToString()+"/Up").position.x,"y", tubeGo.transform.Find((distance-1).ToString()+"/Up").position.y+0.3f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					gg.transform.position = new Vector3(tubeGo.transform.Find((distance-1).ToString()+"/Up").position.x,tubeGo.transform.Find((distance-1).ToString()+"/Up").position.y+0.455f,0);
					gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
					iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((distance-1).ToString()+"/Ball/"+"10").position.x,"y", tubeGo.transform.Find((distance-1).ToString()+"/Ball/"+ "10").position.y+0.455f, "easeType", "Linear", "speed", 5f));
				}
				else{
					iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find(distance.ToString()+"/Up").position.x,"y", tubeGo.transform.Find(distance.ToString()+"/Up").position.y+0.3f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					gg.transform.position = new Vector3(tubeGo.transform.Find(distance.ToString()+"/Up").position.x,tubeGo.transform.Find(distance.ToString()+"/Up").position.y+0.3f,0);
					gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
					iTween.MoveTo(gg, iTween.Hash("position", tubeGo.transform.Find(distance.ToString()+"/Ball/"+rn.ToString()).position, "easeType", "Linear", "speed",5f));
				}
			}
			yield return new WaitForSeconds(1.0f);
			// Choice too big: the marker on each surplus place, right_num+1 to s_num, blinks on
			// and off twice, 0.2 s per step.
			if (s_num > right_num) {
				isMove = false;
				m_currentTestIsCorrect = false;
				for(int j = 0 ;j < 4; j++ ) {
					bool appearFalse;
					if (j % 2 == 0) {
						appearFalse = true;
					}
					else{
						appearFalse = false;
					}
					for(int i = right_num+1;i<=s_num;i++) {
						int distance = (i-1)/10+1;
						int rn = i%10;
						if (rn == 0) {
							rn = 10;
						}
						tubeGo.transform.Find(distance.ToString()+"/Ball/"+rn.ToString()+"/False").gameObject.SetActive(appearFalse);
					}
					yield return new WaitForSeconds(0.2f); 
				}
			}
			else if (s_num < right_num) {
				// Choice too small: the ball that did not fit blinks red twice, tips over, slides
				// out and drops to y = -3.
				isMove = true;
				m_currentTestIsCorrect = false;
				GameObject change_ball = allBallGo.transform.Find(move_num.ToString()).gameObject;
				
				for(int i = 0 ;i < 4; i++ ){
					if (i%2 == 0) {
						change_ball.GetComponent<SpriteRenderer>().color = Color.red;
					}
					else{
						change_ball.GetComponent<SpriteRenderer>().color = Color.white;
					}
					yield return new WaitForSeconds(0.2f); 
				}
				iTween.RotateTo(change_ball, iTween.Hash("z", 90, "easeType", "Linear", "time", 0.5f));
				iTween.MoveTo(change_ball, iTween.Hash("x",change_ball.transform.position.x-0.37f,"y", change_ball.transform.position.y-0.1f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				//分出
				iTween.MoveTo(change_ball, iTween.Hash("x",change_ball.transform.position.x-0.5f,"y", -3f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
				change_ball.transform.eulerAngles = Vector3.zero;
				// The player and middle beacon go to the leftmost of the fallen ball and the loose
				// balls still outside the slots.
				Vector3 mostLeft_p = change_ball.transform.position;
				for(int i=(s_num%10)+1;i<=right_num%10;i++){
					if (mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x)
					{
						mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
					}
				}
				// Adds half the player's height to the ball's y so the player stands level with
				// the ball.
				p_player.transform.position = new Vector3(-9,mostLeft_p.y+p_player.GetComponent<SpriteRenderer>().bounds.size.y/2,0.0f);
				p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x,0,0);
				
			}
			else{
				m_currentTestIsCorrect = true;
			}
		}
		else{
			// Tens of the target exceed those chosen: the balls past the ones digit in the last
			// moved tube blink red, e.g. ball 10 of tube "10" for target 17 with choice 9.
			m_currentTestIsCorrect = false;
			if (s_num%10 != 0) {
				for(int j = 0 ;j < 4; j++ ) {
					for(int i=s_num%10+1;i<=10;i++){
						if (j % 2 == 0) {
							allBallGo.transform.Find((move_num*10).ToString()+"/Ball/"+i.ToString()).GetComponent<SpriteRenderer>().color = Color.red;
						}
						else{
							allBallGo.transform.Find((move_num*10).ToString()+"/Ball/"+i.ToString()).GetComponent<SpriteRenderer>().color = Color.white;
						}
					}
					yield return new WaitForSeconds(0.2f); 
				}
			}
			// Target 20 with a choice from 11 to 19 leaves no ball outside the slots, so the
			// player goes to the left beacon instead.
			if (right_num%10 == 0 &&right_num/10-1 == s_num/10 && s_num%10 != 0) {
				isMove = false;
			}
			else{
				// Starting at x = 8, the search finds the leftmost loose ball or unmoved tube;
				// tubes checked start at the one after the last moved.
				isMove = true;
				Vector3 mostLeft_p = new Vector3(8,0,0);
				bool isLarge = false;
				for(int i=1;i<=right_num%10;i++){
					if (mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x)
					{
						mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
					}
				}
				for(int i=(s_num-1)/10+2;i<=right_num/10;i++)
				{
					if (mostLeft_p.x > allBallGo.transform.Find((i*10).ToString()).position.x)
					{
						mostLeft_p = allBallGo.transform.Find((i*10).ToString()).position;
						isLarge = true;
					}
				}
				// For a tube the player is placed 0.5 below its y; for a ball its feet are aligned
				// to the ball's bottom edge.
				if (isLarge) {
                    p_player.transform.position = new Vector3(-9, mostLeft_p.y - 0.5f, 0.0f);
                }
				else{
					p_player.transform.position = new Vector3(-9,mostLeft_p.y - Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y/2+p_player.GetComponent<SpriteRenderer>().bounds.size.y/2,0.0f);
				}
				p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x,0,0);
			}
		}
		yield return new WaitForSeconds(0.5f);
		Finish();
	}
	
	/// <summary>
	/// On success the test counter advances and the progress fraction is passed on, e.g. 3 of 7
	/// gives about 0.43.
	/// </summary>
	void Finish() {
		if(m_currentTestIsCorrect) {
			m_currentTest++;
			float percent = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percent);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
			// When isMove is false the player ends at the left beacon rather than the spot set
			// during the animation.
			if(!isMove){
				p_player.transform.position = p_beaconMiddle.transform.position;
				p_player.transform.position = p_beaconLeft.transform.position;
			}
		}
	}
	
	/// <summary>
	/// Waits one second before reporting the test as finished.
	/// </summary>
	IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}
	
	void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}

    /// <summary>
    /// Destroying the root removes buttons, tubes and balls together before the UI is rebuilt from
    /// numArr[m_currentTest].
    /// </summary>
    protected override void NewTest() {
		Destroy (parentGo);
		BuildSectionUI();
	}
	
	/// <summary>
	/// Rebuilds the same test, since m_currentTest is not changed; it is refused while an animation
	/// runs.
	/// </summary>
	void RedoCurrentTest() {
		if(m_duringAnimation) return;
        // Unity's bool conversion is false for both null and destroyed objects.
        if ((bool)m_confirmedResult)
		{
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	void InitBarrier() {
		
	}
}
