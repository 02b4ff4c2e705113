/*
 * Runs one counting exercise made of seven tests. Each test scatters a random number of balls; the
 * user may click loose balls to mark them and press the tens button to pack ten balls into a tube,
 * then types a two-digit answer on an on-screen keyboard. Start loads the bundle prefab, draws
 * each test's number by level and builds the scene under one "Parent" object, which NewTest
 * destroys and rebuilds for the current test index. MouseActions ignores input while a coroutine
 * holds m_duringAnimation, and otherwise routes events to hover, press and, on tablets, a
 * select-then-confirm flow. Typing the second digit starts StartAnimation, which fills tubes for
 * the typed number, shows any shortfall or excess, sets m_currentTestIsCorrect and isMove, and
 * calls Finish to report to the base class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OBVORIOMothershipsGroupsBubbleSelectManager : SectionManager
{
	/// <summary>
	/// Root created anew by each BuildSectionUI. The test's objects are parented under it so that
	/// NewTest can remove the whole scene with one Destroy.
	/// </summary>
	private GameObject parentGo;

	private GameObject buttonGo;
	private GameObject allBallGo;
	private GameObject tubeGo;
	private GameObject numBorderGo;
	private GameObject whiteBgGo;
	private GameObject keyboardGo;
	private GameObject numberGo;
	/// <summary>
	/// Number of digits typed so far, from 0 to 2. The digit slots in numberGo are named "1" and
	/// "2", and reaching 2 starts StartAnimation.
	/// </summary>
	private int clickNum;
	/// <summary>
	/// Tens groups packed by OneChangeToTen, in packing order. Entry i holds the balls numbered
	/// i*10+1 to (i+1)*10 as direct children, named by those numbers.
	/// </summary>
	private List<GameObject> tens_RightList;

	/// <summary>
	/// Cleared when the typed number is larger than the answer, and in one "Ten" case. When it is
	/// false, Finish sends the player to p_beaconLeft on failure.
	/// </summary>
	private bool isMove;

	/// <summary>
	/// Number of tests per section; it is also the denominator of the answered rate in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Answer for each test, drawn by level in InitGameVariables. BuildSectionUI creates exactly
	/// this many balls for the current test.
	/// </summary>
	private int[] numArr;
	/// <summary>
	/// Layout kind per test. "One" means every ball is loose; any other value splits the answer
	/// into ten-tubes named "10", "20", … plus loose balls.
	/// </summary>
	private string[] typeArr;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by both coroutines while they animate. MouseActions and RedoCurrentTest ignore input
	/// until it is cleared.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;

	/// <summary>
	/// Object currently pressed or hovered. On tablets, an "up" or "exit" event acts only when the
	/// sender matches it.
	/// </summary>
	private GameObject m_obj;

	//Asset bundle variables
	GameObject Section_Prefab;
	
	//iOS Button
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// Tablet selection waiting for the confirm button. MouseDown is applied to it when
	/// p_iOSConfirmButton is pressed.
	/// </summary>
	private GameObject m_confirmedResult;
	
	public OBVORIOMothershipsGroupsBubbleSelectManager()
	{
	}
	
	//Use this for initialization
	private void Start()
	{
		// Order matters: the bundle prefab must be loaded and numArr and typeArr filled before
		// BuildSectionUI reads them for test 0.
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	// Update is called once per frame
	private void Update()
	{
	}
	
	protected override void LoadAssetBundle ()
	{
		// Template holder. Its children BarBg, WhiteBg, Tube, Number, Keyboard and Ball are cloned
		// for every test, and Sprite_BarBg, Sprite_Ball and Ball also supply sprites that are
		// swapped at runtime.
		Section_Prefab = p_assetBundle.LoadAsset("Section2_Prefab") as GameObject;
	}
	
	protected override void InitGameVariables()
	{
		//Get current level
		m_currentLevel = GameController.Instance.currentLevel;
		numArr = new int[m_maxTest];
		typeArr = new string[m_maxTest];
		// Random.Range with ints excludes the upper bound, so level 0 gives 1–30, level 1 gives
		// 31–60 and any higher level gives 61–90. Every test here gets type "One".
		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel == 0) {
				numArr[i] = Random.Range (1,31);
				typeArr[i] = "One";
			} else if (m_currentLevel == 1) {
				numArr[i] = Random.Range (31,61);
				typeArr[i] = "One";
			} else {				
				numArr[i] = Random.Range (61,91);
				typeArr[i] = "One";
			}
		}

	}
	
	private void InitAllfont()
	{
		Font tmpFont = ResourceManager.Instance.defaultChineseFont;
	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}

	protected override void BuildSectionUI()
	{
		// Resets the player to the left start spot and draws it above other sprites, since
		// failures move it during StartAnimation.
		p_player.transform.position = new Vector3 (-9f, -3.04f, 0f);
		p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 99;
		GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section3_Bg");
		m_duringAnimation = false;

		// Per-test state is reset here. Because NewTest calls this method again, each retry starts
		// with no digits typed and no tens packed.
		clickNum = 0;
		m_obj = null;
		tens_RightList = new List<GameObject>();
		isMove = true;

		parentGo = new GameObject("Parent");

		GameObject barBgGo =  Instantiate (Section_Prefab.transform.Find("BarBg").gameObject);
		barBgGo.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_BarBg").GetComponent<SpriteRenderer>().sprite;
		barBgGo.transform.position = new Vector3 (0f,5.625f,0f);
		barBgGo.name = "BarBg";
		barBgGo.transform.parent = parentGo.transform;

		whiteBgGo =  Instantiate (Section_Prefab.transform.Find("WhiteBg").gameObject);
		whiteBgGo.transform.position = new Vector3 (4.9f,2.25f,0f);
		whiteBgGo.transform.parent = parentGo.transform;

		// Clones a tube to serve as the tens button. Its ten inner balls lose their colliders and
		// the tube gets a collider of its own, so a click anywhere on it counts as one press.
		GameObject tubeTensButton =  Instantiate (Section_Prefab.transform.Find("Tube").gameObject);
		tubeTensButton.name = "Tens_Button";
		for (int i = 1; i <= 10; i++) {
			tubeTensButton.transform.Find("Ball/"+i).GetComponent<BoxCollider2D>().enabled = false;
		}
		tubeTensButton.AddComponent<BoxCollider2D>();
		tubeTensButton.AddComponent<OnMouseAction>();
		
		tubeTensButton.transform.localScale = new Vector3 (0.45f,0.45f,0f);
		tubeTensButton.transform.position = new Vector3 (7.6f,1f,0f);
		
		tubeTensButton.transform.Find("Body/Left").localScale = new Vector3 (1.5f,1f,1f);
		tubeTensButton.transform.Find("Body/Right").localScale = new Vector3 (1.5f,1f,1f);
		
		tubeTensButton.transform.Find("TextPic").gameObject.SetActive(true);
		// Being a child of whiteBgGo is what routes this button's clicks to OneChangeToTen in
		// MouseDown.
		tubeTensButton.transform.parent = whiteBgGo.transform;

		numberGo =  Instantiate (Section_Prefab.transform.Find("Number").gameObject);
		numberGo.transform.position = new Vector3 (-2f,2.3f,0f);
		numberGo.transform.parent = parentGo.transform;

		keyboardGo =  Instantiate (Section_Prefab.transform.Find("Keyboard").gameObject);
		// The keyboard sits under the digit slot being filled, 0.1 to its left. MouseDown moves it
		// between the slots.
		keyboardGo.transform.position = new Vector3(numberGo.transform.Find("1").position.x - 0.1f, 1.1f, 0f);
		keyboardGo.transform.parent = parentGo.transform;

		allBallGo = new GameObject ("AllBall");
		allBallGo.transform.parent = parentGo.transform;

		List<GameObject> target_List = new List<GameObject> ();
		// Balls are named "1" to N and tubes "10", "20", …. Later code finds them with
		// transform.Find by these names, so the names must stay numeric.
		if (typeArr [m_currentTest] == "One") {
			for (int i = 0; i < numArr[m_currentTest]; i++) {
				GameObject ball =  Instantiate (Section_Prefab.transform.Find("Ball").gameObject);
				ball.transform.parent = allBallGo.transform;
				ball.name = (i + 1).ToString ();
				target_List.Add (ball);
			}
		} else {
			// For example, an answer of 47 would give tubes "10" to "40" and loose balls "1" to
			// "7".
			for (int i = 0; i < numArr[m_currentTest]/10; i++) {
				GameObject tube =  Instantiate (Section_Prefab.transform.Find("Tube").gameObject);
				tube.transform.Find("TextPic").gameObject.SetActive(true);
				for (int j = 1;j <= 10; j++) {
					GameObject target_ball = tube.transform.Find("Ball/"+j).gameObject;
					target_ball.transform.GetComponent<BoxCollider2D>().enabled = false;
					target_ball.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
					target_ball.transform.GetComponent<SpriteRenderer>().sortingOrder = 8; 
				}
				tube.transform.parent = allBallGo.transform;
				tube.name = ((i+1)*10).ToString ();
				target_List.Add (tube);
			}
			for (int i = 0; i < numArr[m_currentTest]%10; i++) {
				GameObject ball =  Instantiate (Section_Prefab.transform.Find("Ball").gameObject);
				ball.transform.parent = allBallGo.transform;
				ball.name = (i + 1).ToString ();
				target_List.Add (ball);
			}
		}

		// Scatters every item over x −7..7 and y −6..−0.6 so that none overlap.
		RandomTarget (target_List, new Vector2 (-7f,7f), new Vector2 (-6f,-0.6f));
	}

	/// <summary>
	/// Places each item at a random point whose bounds stay inside the given x and y ranges,
	/// drawing again until the point is clear of every item placed before it. Positions are
	/// collected in X and Y and applied only at the end. Items must be named by numbers, since
	/// int.Parse reads the name.
	/// </summary>
	private void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y) {
		float[] X = new float[Ist.Count];
		float[] Y = new float[Ist.Count];
		
		var check = false;
		for(int i = 0, count = Ist.Count; i < count; i++)
		{
			// Insets the range by half the rendered width on both sides, but by half the height
			// only at the bottom; the top edge is not inset.
			var Range_X = new Vector2(Pos_x.x+Ist[i].GetComponent<Renderer>().bounds.size.x/2, Pos_x.y-Ist[i].GetComponent<Renderer>().bounds.size.x/2);
			var Range_Y = new Vector2(Pos_y.x+Ist[i].GetComponent<Renderer>().bounds.size.y/2, Pos_y.y);
			// In "Ten" layouts, tubes go on a fixed low strip instead of the shared range.
			if(int.Parse(Ist[i].name) >= 10 && typeArr[m_currentTest] == "Ten") {
				Range_Y = new Vector2(-2.6f,-3.6f);
			}
			check = true;
			while (check) {
				var successW = true;
				var successH = true;
				var successed = true;
				float target_x = Random.Range (Range_X.x, Range_X.y);
				float target_y = Random.Range (Range_Y.x, Range_Y.y);
				// The first item has nothing to avoid, so it is accepted on the first draw.
				if (i == 0) {
					X [i] = target_x;
					Y [i] = target_y;
					check = false;
				} else if (i > 0) {
					for (int j = 0; j < i; j++) {
						float scale_x;
						// Each comparison uses the larger of the two items' sizes on each axis.
						if(Ist[i].GetComponent<Renderer>().bounds.size.x >= Ist[j].GetComponent<Renderer>().bounds.size.x){
								scale_x = Ist[i].GetComponent<Renderer>().bounds.size.x;
						} else{
								scale_x = Ist[j].GetComponent<Renderer>().bounds.size.x;
						}
						float scale_y;
						if(Ist[i].GetComponent<Renderer>().bounds.size.y >= Ist[j].GetComponent<Renderer>().bounds.size.y){
								scale_y = Ist[i].GetComponent<Renderer>().bounds.size.y;
						} else{
								scale_y = Ist[j].GetComponent<Renderer>().bounds.size.y;
						}
						// A candidate is rejected only when it is too close on both axes at once
						// to some earlier item, that is, with centres within the larger size plus
						// 0.2. Example: for two balls 0.8 wide and high whose centres are 0.5
						// apart in x and 1.5 apart in y, the candidate passes, because y clears
						// 1.0.
						if(X[j]+scale_x+0.2f >= target_x && X[j]-scale_x-0.2f <= target_x) {
								successW = false;
						}
						if(Y[j]+scale_y+0.2f >= target_y && Y[j]-scale_y-0.2f <= target_y) {
								successH = false;
						}
						if(successW == false && successH == false) {
								successed = false;
								break;
						}
						// The flags are reset before the next earlier item is checked.
						successW = true;
						successH = true;
					}
				}
				if (successed == true) {
					X [i] = target_x;
					Y [i] = target_y;
					check = false;
				}
			}
			
		}
		
		for(int i = 0, count = Ist.Count; i < count; i++)
		{
			Ist[i].transform.position = new Vector3(X[i],Y[i],0);
		}
	}
	
	/// <summary>
	/// Tablet input. Balls, keys and the tens button act as press-and-release: "down" highlights
	/// the object and records m_obj, "up" on the same object clears the highlight and then applies
	/// MouseDown, and "exit" cancels. Any other object is selected on "enter", which unhighlights
	/// the previous selection and enables the confirm button. Pressing p_iOSConfirmButton then
	/// applies MouseDown to that selection.
	/// </summary>
	private void iOSMouseActions (GameObject sender, string eventString)
	{
		if (sender.transform.parent == allBallGo.transform 
		    || sender.transform.parent == keyboardGo.transform 
		    || sender.transform.parent == whiteBgGo.transform) {
			if (eventString == "down") {
				MouseEnter (sender);
			}
			if (eventString == "up" && m_obj == sender) {
				MouseExit (sender);
				MouseDown (sender);
			}
			if (eventString == "exit" && m_obj == sender) {
				MouseExit (sender);
			}
		} else {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "enter") {
					if (m_confirmedResult)
						MouseExit (m_confirmedResult);
					MouseEnter (sender);
					m_confirmedResult = sender;
					ChangeiOSConfirmButton (true);
				}
				if (eventString == "down") {
					m_confirmedResult = sender;
				}
			}
			
			if (sender == p_iOSConfirmButton && eventString == "down") {
				MouseDown (m_confirmedResult);
				ChangeiOSConfirmButton (false);
			}
		}
	}

	protected override void MouseActions (GameObject sender, string eventString)
	{
		// All input is ignored while a coroutine animates, before the base class even sees it.
		if (m_duringAnimation) {
			return;
		}

		//MouseActions in base class
		base.MouseActions (sender,eventString);
		// p_blocked is read after the base handler runs, so the base class may block this same
		// event.
		if (p_blocked) {
			return;
		}

		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		// Status bar objects are handled only by the base class.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {
			// Desktop mapping: "enter" highlights, "down" acts at once, "up" is ignored, and any
			// other event, such as "exit", removes the highlight.
			if (eventString == "enter") {
				MouseEnter (sender);
			} else if (eventString == "down") {
				MouseDown (sender);
			} else if (eventString == "up") {
			} else {			
				MouseExit (sender);
			}
		}

	}

	/// <summary>
	/// Applies a press. Keyboard keys edit the two digit slots, a loose ball is marked as counted,
	/// and the tens button starts OneChangeToTen.
	/// </summary>
	private void MouseDown (GameObject sender) {

		if (sender.transform.parent == keyboardGo.transform) {
			if (sender.name != "Back") {
				// A digit key fills slot clickNum: slot "1" takes the tens digit, then slot "2"
				// takes the ones digit.
				clickNum++;
				numberGo.transform.Find(clickNum+"/"+"Num").GetComponent<TextMesh>().text = sender.name;
				numberGo.transform.Find(clickNum+"/"+"White").gameObject.SetActive(false);
				// After the first digit, focus moves to slot 2: its gray cover goes, its white
				// marker shows and the keyboard slides under it.
				if (clickNum < 2) {
					numberGo.transform.Find((clickNum+1)+"/"+"Gray").gameObject.SetActive(false);
					numberGo.transform.Find((clickNum+1)+"/"+"White").gameObject.SetActive(true);
					keyboardGo.transform.position = new Vector3(numberGo.transform.Find((clickNum+1).ToString()).position.x - 0.1f, keyboardGo.transform.position.y, 0f);
					// A leading 0 disables and dims the 0 key, so "00" cannot be typed and the
					// typed number is always at least 1. For example, "0" then "7" gives 7.
					if (sender.name == "0") {
						keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
						keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4 (1f,1f,1f,100f/255f);
						keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color = new Vector4 (0,0,0,100f/255f);
					}
				}
			} else if (clickNum > 0) {
				// Back, with at least one digit typed, clears the last filled slot and returns
				// focus to it. It also covers the next slot again and re-enables the 0 key.
				numberGo.transform.Find(clickNum+"/"+"Num").GetComponent<TextMesh>().text = null;
				numberGo.transform.Find(clickNum+"/"+"White").gameObject.SetActive(true);
				keyboardGo.transform.position = new Vector3(numberGo.transform.Find(clickNum.ToString()).position.x - 0.1f, keyboardGo.transform.position.y, 0f);
				numberGo.transform.Find((clickNum+1)+"/"+"Gray").gameObject.SetActive(true);
				numberGo.transform.Find((clickNum+1)+"/"+"White").gameObject.SetActive(false);
				keyboardGo.transform.Find("0").GetComponent<BoxCollider2D>().enabled = true;
				keyboardGo.transform.Find("0").GetComponent<SpriteRenderer>().color = new Vector4 (1f,1f,1f,1f);
				keyboardGo.transform.Find("0/Num").GetComponent<TextMesh>().color = new Vector4 (0,0,0,1f);
				clickNum--;
			}
			// The second digit completes the answer. StartAnimation hides the keyboard before its
			// first yield, so no further key can change clickNum.
			if (clickNum == 2) {
				StartCoroutine (StartAnimation (sender));
			}
		} else if (sender.transform.parent == allBallGo.transform) {
			// Marks a ball as counted and disables its collider so it cannot be pressed again.
			// OneChangeToTen and StartAnimation later clear the mark.
			sender.transform.Find("Enter").gameObject.SetActive(true);
			sender.transform.GetComponent<BoxCollider2D>().enabled = false;
		} else if (sender.transform.parent == whiteBgGo.transform) {
			StartCoroutine (OneChangeToTen(sender));
		}
	}
	/// <summary>
	/// Removes the hover or press highlight and clears m_obj. Balls have no hover state, so only
	/// keys and the tens button change here.
	/// </summary>
	private void MouseExit (GameObject sender) {
		m_obj = null;

		if (sender.transform.parent == keyboardGo.transform) {
			sender.transform.Find("Enter").gameObject.SetActive(false);
			sender.GetComponent<SpriteRenderer>().enabled = true;
			if (sender.name == "Back") {
				sender.transform.Find("Pic").GetComponent<SpriteRenderer>().color = Vector4.one;
			}
		} else if (sender.transform.parent == whiteBgGo.transform) {
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Records m_obj and highlights the object. A key's sprite is swapped for its "Enter" child and
	/// the Back arrow is tinted blue; the tens button shows its "Enter" child.
	/// </summary>
	private void MouseEnter (GameObject sender) {
		m_obj = sender;

		if (sender.transform.parent == keyboardGo.transform) {
			sender.transform.Find("Enter").gameObject.SetActive(true);
			sender.GetComponent<SpriteRenderer>().enabled = false;
			if (sender.name == "Back") {
				sender.transform.Find("Pic").GetComponent<SpriteRenderer>().color = new Vector4(0f,105f/255f,184f/255f,1f);
			}
		} else if (sender.transform.parent == whiteBgGo.transform) {
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Packs the next ten loose balls into a copy of the tens button. With num tens already packed,
	/// it takes balls num*10+1 to (num+1)*10. If the answer has fewer balls than that, it takes
	/// what is left, blinks the empty slots and returns the balls to their spots. Example: for an
	/// answer of 25 with two tens packed, it takes balls 21–25, blinks slots 6–10 and sends them
	/// back; with one ten packed, it takes balls 11–20 and keeps the ten.
	/// </summary>
	private IEnumerator OneChangeToTen (GameObject sender) {
		m_duringAnimation = true;
		MouseExit (sender);
		int num = tens_RightList.Count;
		int y_num = numArr [m_currentTest];
		List<Vector3> p_List = null;
		List<GameObject> g_List = null;

		// p_List and g_List are created only in the short case, and being non-null is what makes
		// the loop below record positions for the return trip.
		if (y_num < (num + 1) * 10) {
			y_num = numArr [m_currentTest];
			p_List = new List<Vector3>();
			g_List = new List<GameObject>();
		} else {
			y_num = (num + 1) * 10;
		}

		// The button itself stays under whiteBgGo for the next press. The copy becomes the new
		// tens group, and the balls are parented to it.
		GameObject go = Instantiate (sender);
		go.transform.parent = parentGo.transform;
		go.GetComponent<BoxCollider2D> ().enabled = false;
		go.transform.position = sender.transform.position;
		
		for (int i = num*10 + 1; i <= y_num; i++) {
			GameObject gg = allBallGo.transform.Find(i.ToString()).gameObject;
			if(p_List != null){
				p_List.Add(gg.transform.position);
			}
			if(g_List != null){
				g_List.Add (gg);
			}
			gg.transform.Find("Enter").gameObject.SetActive(false);
			gg.GetComponent<BoxCollider2D>().enabled = false;
			gg.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
			// Maps a ball number to a tube slot from 1 to 10. For example, ball 20 goes to slot 10
			// and ball 13 to slot 3.
			int j = i%10;
			if(j == 0){
				j = 10;
			}
			// Each ball is first lifted to 2.1 above its slot and shrunk to 0.45 to match the
			// tube's scale. It is dropped in only after these tweens finish.
			iTween.MoveTo(gg, iTween.Hash("x", sender.transform.position.x, "y", sender.transform.Find("Ball/"+j).position.y + 2.1f, "easeType", "Linear", "time", 0.5f));
			iTween.ScaleTo(gg, iTween.Hash("x", 0.45f, "y",0.45f, "easeType", "Linear", "time",0.5f));
		}
		yield return new WaitForSeconds(0.7f);
		for (int i = num*10 + 1; i <= y_num; i++) {
			GameObject gg = allBallGo.transform.Find(i.ToString()).gameObject;
			// Reparenting into the copy makes the balls move with the tens group and lets
			// StartAnimation find them by number under it.
			gg.transform.parent = go.transform;
			gg.transform.localScale = Vector3.one;
			int j = i%10;
			if(j == 0){
				j = 10;
			}
			iTween.MoveTo(gg, iTween.Hash("y", sender.transform.Find("Ball/"+j).position.y, "easeType", "Linear", "time", 0.5f));
		}
		yield return new WaitForSeconds(0.7f);
		if (y_num < (num + 1) * 10) {
			// Four passes alternately show and hide the "False" marks on the empty slots, giving
			// two blinks of 0.2 s each.
			for(int j = 0; j < 4; j++) {
				bool isAppear;
				if(j%2 == 0) {
					isAppear = true;
				} else {
					isAppear = false;
				}
				for (int i = y_num%10 + 1; i <= 10; i++) {
					go.transform.Find("Ball/"+i+"/False").gameObject.SetActive(isAppear);
				}
				yield return new WaitForSeconds (0.2f);
			}
			for(int i = 0; i < g_List.Count; i++){
				iTween.MoveTo(g_List[i], iTween.Hash("y", g_List[i].transform.position.y + 2.1f, "easeType", "Linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.7f);
			// The balls go back under allBallGo at their recorded positions and full size, and
			// then get the loose-ball sprite again. Their colliders stay off.
			for(int i = 0; i < g_List.Count; i++){
				g_List[i].transform.parent = allBallGo.transform;
				g_List[i].transform.localScale = new Vector3 (0.45f,0.45f,0f);
				iTween.MoveTo(g_List[i], iTween.Hash("position", p_List[i], "easeType", "Linear", "time", 0.5f));
				iTween.ScaleTo(g_List[i], iTween.Hash("x", 1f, "y", 1, "easeType", "Linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.5f);
			for(int i = 0; i < g_List.Count; i++){
				g_List[i].GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
			}
		} else {
			// Packed tens fill a grid of five columns 0.8 apart, starting at (3.3, 1.1), with rows
			// 2.2 apart. For example, the seventh ten (num 6) goes to (4.1, 3.3).
			float g_x = 3.3f+ num%5*0.8f;
			float g_y = 1.1f + num/5*2.2f;
			iTween.MoveTo(go, iTween.Hash("x", g_x, "y", g_y, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			tens_RightList.Add (go);
		}

		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Checks the typed number against the answer. It builds as many tubes as the typed number
	/// rounded up to tens, flies the digits into them, then fills them with packed tens and then
	/// loose balls. An exact match is correct. Too many balls shows fail marks on the unfilled
	/// slots. Too few flashes the overflow ball or the spare balls and moves the player and the
	/// middle beacon to the left-most leftover.
	/// </summary>
	private IEnumerator StartAnimation(GameObject sender) {
		m_duringAnimation = true;
		// Joins the two slot texts before parsing, so "2" and "7" give 27, and "0" and "7" give 7.
		int s_num = int.Parse (numberGo.transform.Find ("1/Num").GetComponent<TextMesh> ().text + numberGo.transform.Find ("2/Num").GetComponent<TextMesh> ().text);
		int right_num = numArr [m_currentTest];
		int allOfTubeNum = 3;
		if (m_currentLevel == 1) {
			allOfTubeNum = 6;
		} else if (m_currentLevel > 1) {
			allOfTubeNum = 10;
		}

			int oneBallNum;
			if(typeArr[m_currentTest] == "One") {
				oneBallNum = right_num;
			} else {
				oneBallNum = right_num%10;
			}
			// Any balls still marked but not packed lose their highlight and collider.
			for(int i = tens_RightList.Count*10 + 1; i <= oneBallNum; i++){
				allBallGo.transform.Find(i+"/Enter").gameObject.SetActive(false);
				allBallGo.transform.Find(i+"").GetComponent<BoxCollider2D>().enabled = false;
			}
		keyboardGo.SetActive(false);
		numberGo.transform.Find("Chinese").gameObject.SetActive(false);

		numberGo.GetComponent<SpriteRenderer>().enabled = false;

		tubeGo = new GameObject ("AllTube");
		tubeGo.transform.parent = parentGo.transform;

		// Tube count is the typed number rounded up to tens: 27 gives 3, 30 gives 3 and 7 gives 1.
		int h_num = (s_num-1)/ 10 + 1;
		float half = 1f*h_num/2;
		// Tubes are spaced h/(h+1) apart, so 3 tubes are 0.75 apart. With the shift of −0.5 per
		// full ten, 27 places the tubes at x −2.75, −2.0 and −1.25.
		float distance = half*2/(h_num+1);

		for (int i = 1; i <= h_num; i++) {
			GameObject tube = Instantiate (Section_Prefab.transform.Find("Tube").gameObject);
			if(i != h_num) {
			} else {
				// The last tube is shortened to the ones digit: its body scales to that many
				// tenths, its cap moves to the Left part's position plus half its height, and the
				// slots above are hidden. A multiple of ten leaves the last tube full.
				if(s_num%10 != 0){
					tube.transform.Find("Body").localScale = new Vector3(1f, s_num%10*0.1f, 0f);
					tube.transform.Find("Up").position = new Vector3(tube.transform.Find("Up").position.x, tube.transform.Find("Body/Left").position.y + tube.transform.Find("Body/Left").GetComponent<SpriteRenderer>().bounds.size.y/2, 0f);
					
					for(int j = s_num%10 + 1; j <= 10; j++) {
						tube.transform.Find("Ball/"+j).gameObject.SetActive(false);
					}
				}
			}
			// Slots of the built tubes are shown highlighted and cannot be clicked. The tubes
			// start hidden and appear as the digits reach them.
			foreach(Transform child in tube.transform.Find("Ball")){
				child.GetComponent<BoxCollider2D>().enabled = false;
				child.Find("Enter").gameObject.SetActive(true);
			}
			tube.name = i.ToString();
			tube.transform.position = new Vector3(-2.5f - (s_num/10)*0.5f + distance*i,2.2f, 0f);
			tube.transform.parent = tubeGo.transform;
			tube.SetActive(false);
		}

		// Two-digit case. The tens value (shown as "  20" for 27) flies to tube 1 and the full
		// tubes appear. Then the ones digit flies to the partial tube, or fades into the last full
		// tube when it is 0.
		if (s_num >= 10) {
			iTween.MoveTo(numberGo, iTween.Hash("y", 4.85f, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.7f);
			GameObject tens = Instantiate (numberGo.transform.Find ("1/Num").gameObject);
			tens.transform.position = numberGo.transform.Find ("1/Num").position;
			tens.transform.GetComponent<TextMesh> ().text = "  " + ((s_num / 10) * 10).ToString ();
			tens.transform.GetComponent<TextMesh> ().color = new Vector4 (54f / 255f, 180f / 255f, 187f / 255f, 1f);
			numberGo.transform.Find ("1/Num").GetComponent<TextMesh> ().color = Color.gray;
			iTween.MoveTo(tens, iTween.Hash("x", tubeGo.transform.Find ("1").transform.position.x, "y", tubeGo.transform.Find ("1").transform.position.y, "easeType", "Linear", "time", 0.8f));
			yield return new WaitForSeconds (0.8f);
			Destroy (tens);
			for(int i = 1; i <= s_num/10; i++){
				tubeGo.transform.Find(i.ToString()).gameObject.SetActive(true);
			}
			GameObject ones = Instantiate (numberGo.transform.Find ("2/Num").gameObject);
			ones.transform.position = numberGo.transform.Find ("2/Num").position;
			ones.transform.GetComponent<TextMesh> ().text = (s_num % 10).ToString ();
			ones.transform.GetComponent<TextMesh> ().color = new Vector4 (54f / 255f, 180f / 255f, 187f / 255f, 1f);
			numberGo.transform.Find ("2/Num").GetComponent<TextMesh> ().color = Color.gray;
			if(s_num%10 != 0) {
				iTween.MoveTo(ones, iTween.Hash("x", tubeGo.transform.Find ((s_num/10 + 1).ToString ()).transform.position.x, "y", tubeGo.transform.Find ((s_num/10 + 1).ToString ()).transform.position.y, "easeType", "Linear", "time", 0.8f));
			} else {
				iTween.ColorTo(ones, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
				iTween.MoveTo(ones, iTween.Hash("x", tubeGo.transform.Find ((s_num/10).ToString ()).transform.position.x, "y", tubeGo.transform.Find ((s_num/10).ToString ()).transform.position.y, "easeType", "Linear", "time", 0.8f));
			}
			yield return new WaitForSeconds (0.8f);
			Destroy (ones);


			if(s_num%10 != 0) {
				tubeGo.transform.Find(((s_num/10)+1).ToString()).gameObject.SetActive(true);
			}
		} else {
			// Single-digit case: the whole number flies into the one tube.
			iTween.MoveTo(numberGo, iTween.Hash("x", tubeGo.transform.Find ("1").transform.position.x, "y", tubeGo.transform.Find ("1").transform.position.y, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			numberGo.SetActive(false);
			tubeGo.transform.Find ("1").gameObject.SetActive(true);
		}

		numberGo.SetActive(false);

		if (typeArr [m_currentTest] == "One") {
			int n_m;
			// n_m is the number of packed tens that fit the built tubes: the smaller of the tens
			// count and the tube count.
			if(tens_RightList.Count > (s_num-1)/10 + 1) {
				n_m = (s_num-1)/10 + 1;
			} else {
				n_m = tens_RightList.Count;
			}

			for (int i = 0; i < n_m; i++) {
				iTween.ScaleTo(tens_RightList[i], iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
				iTween.MoveTo(tens_RightList[i], iTween.Hash("position", tubeGo.transform.Find((i+1).ToString()).position, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.6f);
			}

			int move_num;
			// When the typed number is short, one ball beyond it is also moved, to show that it
			// has no room. For example, with 23 typed and an answer of 28, balls up to 24 move.
			if(s_num >= right_num) {
				move_num = right_num;
			}else{
				move_num = s_num + 1;
			}
			int m_num = 0;

			for (int i = tens_RightList.Count*10 + 1; i <= move_num; i++) {
					GameObject gg = allBallGo.transform.Find (i.ToString ()).gameObject;
					gg.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
					// A raised sorting order keeps the flying ball above the tube until it reaches
					// the cap. The order is then lowered again so the ball drops inside.
					gg.GetComponent<SpriteRenderer>().sortingOrder += 5;
					// t is the tube and o the slot within it; for example, ball 24 goes to tube 3,
					// slot 4.
					int t = (i - 1) / 10 + 1;
					int o = i % 10;
					if (o == 0) {
							o = 10;
					}

					m_num++;
					float time,speed;
					// After the first ten moves, each ball takes 0.2 s and drops at speed 15,
					// instead of 0.5 s and speed 5.
					if(m_num > 10) {
						time = 0.2f;
						speed = 15f;
					} else {
						time = 0.5f;
						speed = 5f;
					}
				// When the typed number is a whole ten and short, the extra ball's tube was never
				// built, since the tube count equals s_num/10. The ball therefore rests above slot
				// 10 of the last tube. For example, with 20 typed and an answer of 23, ball 21
				// lands on tube 2.
				if (s_num%10 == 0 && s_num < right_num && i == move_num) {
						iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find ((t-1).ToString () + "/Up").position.x, "y", tubeGo.transform.Find ((t-1).ToString () + "/Up").position.y + 0.3f, "easeType", "Linear", "time", time));
						yield return new WaitForSeconds (time);
						gg.transform.position = new Vector3(tubeGo.transform.Find ((t-1).ToString () + "/Up").position.x, tubeGo.transform.Find ((t-1).ToString () + "/Up").position.y + 0.455f, 0f);
						gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
						iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find ((t-1).ToString () + "/Ball/10").position.x, "y", tubeGo.transform.Find ((t-1).ToString () + "/Ball/10").position.y + 0.455f, "easeType", "Linear", "speed", speed));
				} else {
						iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find (t.ToString () + "/Up").position.x, "y", tubeGo.transform.Find (t.ToString () + "/Up").position.y + 0.3f, "easeType", "Linear", "time", time));
						yield return new WaitForSeconds (time);
						gg.transform.position = new Vector3(tubeGo.transform.Find (t.ToString () + "/Up").position.x, tubeGo.transform.Find (t.ToString () + "/Up").position.y + 0.3f, 0f);
						gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
						iTween.MoveTo (gg, iTween.Hash ("position", tubeGo.transform.Find (t.ToString () + "/Ball/" + o).position, "easeType", "Linear", "speed", speed));
				}
			}
			yield return new WaitForSeconds (1f);

			// Too many: the slots from the last moved ball up to the typed number blink their
			// "False" marks. Clearing isMove makes Finish send the player to p_beaconLeft.
			if (s_num > right_num) {
					isMove = false;
					m_currentTestIsCorrect = false;
					for (int j = 0; j < 4; j++) {
							bool appearFalse;
							if (j % 2 == 0) {
									appearFalse = true;
							} else {
									appearFalse = false;
							}

							for (int i = move_num+1; i <= s_num; i++) {
									int t = (i - 1) / 10 + 1;
									int o = i % 10;
									if (o == 0) {
											o = 10;
									}

									tubeGo.transform.Find(t.ToString () + "/Ball/" + o + "/False").gameObject.SetActive(appearFalse);
							}
							yield return new WaitForSeconds (0.2f);
					}
			} else if (s_num < right_num) {
					// The user packed no more tens than the typed number holds, so the shortfall
					// is shown by the extra ball: it flashes red, tips 90°, rolls off the tube and
					// falls to y −3.
					if(s_num/10 >= tens_RightList.Count) {
						isMove = true;
						m_currentTestIsCorrect = false;
						GameObject change_ball = allBallGo.transform.Find(move_num.ToString()).gameObject;
						for (int i = 0; i < 4; i++) {
								if(i%2 == 0) {
									change_ball.GetComponent<SpriteRenderer>().color = Color.red;
							} else {
									change_ball.GetComponent<SpriteRenderer>().color = Color.white;
							}
							yield return new WaitForSeconds (0.2f);
						}
						iTween.RotateTo(change_ball, iTween.Hash("z", 90, "easeType", "Linear", "time", 0.5f));
						iTween.MoveTo (change_ball, iTween.Hash("x", change_ball.transform.position.x-0.37f, "y", change_ball.transform.position.y-0.1f, "easeType", "Linear", "time", 0.5f));
						yield return new WaitForSeconds (0.5f);
						iTween.MoveTo (change_ball, iTween.Hash("x", change_ball.transform.position.x-0.5f, "y", -3f, "easeType", "Linear", "time", 0.5f));
						yield return new WaitForSeconds (0.5f);

						change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
						change_ball.transform.eulerAngles = Vector3.zero;

						// The player is placed at x −9 with its bottom level with the bottom of
						// the left-most leftover ball, and the middle beacon is placed at that
						// ball's x.
						Vector3 mostLeft_p = change_ball.transform.position;
						for (int i = s_num+1; i <= right_num; i++) {
							if(mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x){
								mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
							}
						}

						p_player.transform.position = new Vector3 (-9f,  mostLeft_p.y -((Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y)/2) + p_player.GetComponent<SpriteRenderer>().bounds.size.y/2, 0f);
						p_beaconMiddle.transform.position = new Vector3 (mostLeft_p.x, 0f, 0f);
				} else {
					// Otherwise more tens were packed than tubes were built, and the balls of the
					// last fitting ten that exceed the typed number flash red. For example, with
					// 12 typed and two tens packed, balls 13–20 of the second ten flash.
					if(s_num % 10 != 0) {
						for (int j = 0; j < 4; j++) {
							Vector4 g_color;
							if (j % 2 == 0) {
								g_color = Color.red;
							} else {
								g_color = Vector4.one;
							}						
							for (int i = s_num + 1; i <= (s_num/10 + 1)*10; i++) {						
								tens_RightList[n_m-1].transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = g_color;
							}
							yield return new WaitForSeconds (0.2f);
							
						}
					}
					// Packed tens beyond the built tubes go back to the ground, roughly one unit
					// apart from x −4 with a random offset, at full scale and with a raised
					// sorting order.
					for(int i = n_m; i < tens_RightList.Count; i++) {
						tens_RightList[i].transform.Find("Body/Left").GetComponent<SpriteRenderer>().sortingOrder = 10;
						tens_RightList[i].transform.Find("Body/Right").GetComponent<SpriteRenderer>().sortingOrder = 10;
						tens_RightList[i].transform.Find("Down").GetComponent<SpriteRenderer>().sortingOrder = 9;
						for(int j = i*10 + 1; j <= (i+1)*10; j++){
							tens_RightList[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 9;
							if(j == i*10 + 1){
								tens_RightList[i].transform.Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 10;
							}
						}
						iTween.MoveTo(tens_RightList[i], iTween.Hash("x", -4+(i-n_m)+1f*Random.Range(0.6f,1),"y", Random.Range(-3.6f,-2.5f), "easeType", "Linear", "time", 0.5f));
						iTween.ScaleTo(tens_RightList[i], iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
					}
					yield return new WaitForSeconds (0.5f);
					// Finds the left-most leftover among the loose balls and the returned tens.
					// isLarge records whether it is a tube, in which case a fixed 0.7 drop is used
					// instead of the ball-bottom alignment.
					bool isLarge = true;
					Vector3 mostLeft_p = new Vector3(8,0,0);
					if(tens_RightList.Count > n_m){
						mostLeft_p = tens_RightList[n_m].transform.position;
					}
					for (int i = tens_RightList.Count*10 + 1; i <= right_num; i++) {
						if(mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x){
							mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
							isLarge = false;
						}
					}
					for (int i = n_m; i < tens_RightList.Count; i++) {
						if(mostLeft_p.x > tens_RightList[i].transform.position.x){
							mostLeft_p = tens_RightList[i].transform.position;
							isLarge = true;
						}
					}
					if(isLarge){
						p_player.transform.position = new Vector3 (-9f, mostLeft_p.y-0.7f, 0f);
					} else {
						p_player.transform.position = new Vector3 (-9f, mostLeft_p.y -((Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y)/2) + p_player.GetComponent<SpriteRenderer>().bounds.size.y/2, 0f);
					}
					p_beaconMiddle.transform.position = new Vector3 (mostLeft_p.x, 0f, 0f);
				}
			} else {
					m_currentTestIsCorrect = true;
			}
		} else if (typeArr[m_currentTest] == "Ten") {
			// "Ten" layout: move_num first counts the prebuilt ten-tubes ("10", "20", …) that fly
			// into the built tubes, limited by both the typed tens and the answer's tens.
			int move_num;
			if(s_num >= right_num) {
				if(right_num % 10 == 0) {
					move_num = (right_num-1)/10 + 1;
				} else {
					move_num = (right_num-1)/10;
				}
			}else if(right_num/10 > s_num/10){
				move_num = (s_num-1)/10 + 1;
			} else if(right_num/10 == s_num/10 && s_num % 10 == 0) {
				move_num = (s_num-1)/10 + 1;
			} else {
				move_num = (s_num-1)/10;
			}
			
			for (int i = 1; i <= move_num; i++) {
				GameObject gg = allBallGo.transform.Find((i*10).ToString()).gameObject;
				iTween.MoveTo (gg, iTween.Hash ("position", tubeGo.transform.Find (i.ToString()).position, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.3f);
			}
			yield return new WaitForSeconds (0.7f);
			// If the typed number reaches the answer's tens, the loose balls go into tube t, the
			// answer rounded up to tens. When the typed number is short, one extra ball goes too.
			if(right_num/10 <= s_num/10) {
				if(right_num <= s_num) {
					move_num = right_num%10;
				} else {
					move_num = s_num%10+1;
				}
				for (int i = 1; i <= move_num; i++) {
					GameObject gg = allBallGo.transform.Find (i.ToString()).gameObject;
					gg.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
					gg.GetComponent<SpriteRenderer>().sortingOrder += 5;
					int t = (right_num-1)/10 + 1;
					int o = i % 10;
					if (o == 0) {
						o = 10;
					}
					if (s_num%10 == 0 && s_num < right_num && i == move_num) {
						iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find ((t-1).ToString () + "/Up").position.x, "y", tubeGo.transform.Find ((t-1).ToString () + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
						yield return new WaitForSeconds (0.5f);
						gg.transform.position = new Vector3(tubeGo.transform.Find ((t-1).ToString () + "/Up").position.x, tubeGo.transform.Find ((t-1).ToString () + "/Up").position.y + 0.455f, 0f);
						gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
						iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find ((t-1).ToString () + "/Ball/10").position.x, "y", tubeGo.transform.Find ((t-1).ToString () + "/Ball/10").position.y + 0.455f, "easeType", "Linear", "speed", 5f));
					} else {
						iTween.MoveTo (gg, iTween.Hash ("x", tubeGo.transform.Find (t.ToString () + "/Up").position.x, "y", tubeGo.transform.Find (t.ToString () + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
						yield return new WaitForSeconds (0.5f);
						gg.transform.position = new Vector3(tubeGo.transform.Find (t.ToString () + "/Up").position.x, tubeGo.transform.Find (t.ToString () + "/Up").position.y + 0.3f, 0f);
						gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
						iTween.MoveTo (gg, iTween.Hash ("position", tubeGo.transform.Find (t.ToString () + "/Ball/" + o).position, "easeType", "Linear", "speed", 5f));
					}
				}
				yield return new WaitForSeconds (1f);
				if (s_num > right_num) {
					isMove = false;
					m_currentTestIsCorrect = false;
					for (int j = 0; j < 4; j++) {
						bool appearFalse;
						if (j % 2 == 0) {
							appearFalse = true;
						} else {
							appearFalse = false;
						}
						for (int i = right_num+1; i <= s_num; i++) {
							int t = (i - 1) / 10 + 1;
							int o = i % 10;
							if (o == 0) {
								o = 10;
							}
							tubeGo.transform.Find(t.ToString () + "/Ball/" + o + "/False").gameObject.SetActive(appearFalse);
						}
						yield return new WaitForSeconds (0.2f);
					}
				} else if (s_num < right_num) {
					isMove = true;
					m_currentTestIsCorrect = false;
					GameObject change_ball = allBallGo.transform.Find(move_num.ToString()).gameObject;
					for (int i = 0; i < 4; i++) {
						if(i%2 == 0) {
							change_ball.GetComponent<SpriteRenderer>().color = Color.red;
						} else {
							change_ball.GetComponent<SpriteRenderer>().color = Color.white;
						}
						yield return new WaitForSeconds (0.2f);
					}
					iTween.RotateTo(change_ball, iTween.Hash("z", 90, "easeType", "Linear", "time", 0.5f));
					iTween.MoveTo (change_ball, iTween.Hash("x", change_ball.transform.position.x-0.37f, "y", change_ball.transform.position.y-0.1f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					iTween.MoveTo (change_ball, iTween.Hash("x", change_ball.transform.position.x-0.5f, "y", -3f, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
					change_ball.transform.eulerAngles = Vector3.zero;

					Vector3 mostLeft_p = change_ball.transform.position;
						for (int i = s_num%10 + 1; i <= right_num%10; i++) {
							if(mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x){
								mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
							}
						}
					p_player.transform.position = new Vector3 (-9f, mostLeft_p.y + p_player.GetComponent<SpriteRenderer>().bounds.size.y/2, 0f);
					p_beaconMiddle.transform.position = new Vector3 (mostLeft_p.x, 0f, 0f);
				} else {
					m_currentTestIsCorrect = true;
				}
			} else {
				// The typed tens are below the answer's, so the unfilled slots of the last moved
				// tube flash red.
				m_currentTestIsCorrect = false;
				if(s_num % 10 != 0) {
					for (int j = 0; j < 4; j++) {
						for(int i = s_num%10 + 1; i <= 10; i++) {	
							if(j%2 == 0) {
								allBallGo.transform.Find((move_num*10).ToString()+"/Ball/"+i).GetComponent<SpriteRenderer>().color = Color.red;
							} else {
								allBallGo.transform.Find((move_num*10).ToString()+"/Ball/"+i).GetComponent<SpriteRenderer>().color = Color.white;
							}
						}
						yield return new WaitForSeconds (0.2f);
						
					}
				}
				// A typed partial ten just below an answer that is a whole ten clears isMove, so
				// Finish sends the player to p_beaconLeft. Otherwise the player goes to the
				// left-most leftover.
				if(right_num % 10 == 0 && right_num/10 - 1 == s_num/10 && s_num % 10 != 0) {
						isMove = false;

						
				} else {
						isMove = true;
						
						Vector3 mostLeft_p = new Vector3(8f, 0f,0f);
						bool isLarge = false;
						
						for (int i = 1; i <= right_num%10; i++) {
								if(mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x){
										mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
								}
						}
						for(int i = (s_num-1)/10 + 2; i <= right_num/10; i++) {
								if(mostLeft_p.x > allBallGo.transform.Find((i*10).ToString()).position.x){
										mostLeft_p = allBallGo.transform.Find((i*10).ToString()).position;
										isLarge = true;
								}
						}
						if(isLarge == true) {
								p_player.transform.position = new Vector3 (-9f, mostLeft_p.y - 0.5f, 0f);
						} else {
								p_player.transform.position = new Vector3 (-9f,  mostLeft_p.y -((Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y)/2) + p_player.GetComponent<SpriteRenderer>().bounds.size.y/2, 0f);
						}
						p_beaconMiddle.transform.position = new Vector3 (mostLeft_p.x, 0f, 0f);
				}
			}
		}
		// Any mismatch ends as a failure, whichever branch ran.
		if(s_num != right_num) {
			m_currentTestIsCorrect = false;
		}
		yield return new WaitForSeconds (0.5f);
		Finish ();
	}
	
	/// <summary>
	/// Reports the result to the base class. Success advances m_currentTest, so the next rebuild
	/// uses the next answer, and passes the answered fraction, for example 3/7 ≈ 0.43 after the
	/// third correct test. On failure m_currentTest stays the same, and when isMove is false the
	/// player ends at p_beaconLeft.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			++m_currentTest;
			//Update the answered rate bar
			var answeredRate = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(answeredRate);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
			if(!isMove) {
				p_player.transform.position = p_beaconMiddle.transform.position;
				p_player.transform.position = p_beaconLeft.transform.position;
			}
		}
	}
	
	/// <summary>
	/// Waits one second, then calls the base OnTestFinished.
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
	/// Destroying parentGo removes the whole previous scene, including the packed tens and the
	/// tubes, before BuildSectionUI builds the test at m_currentTest.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(parentGo);
		BuildSectionUI();
	}

	/// <summary>
	/// Restarts the same test. It clears the tablet selection highlight and the confirm button,
	/// marks the test as not correct, and rebuilds it without changing m_currentTest.
	/// </summary>
	private void RedoCurrentTest() {
		if (m_duringAnimation) {
			return;
		}

		if (m_confirmedResult)
			MouseExit (m_confirmedResult);
		
		ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	private void InitBarrier() {
		
	}

}
