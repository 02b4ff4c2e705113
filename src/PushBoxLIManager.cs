/*
 * Builds and plays a five-round counting exercise in which fish sprites are added, caught by nets,
 * or both, and the player answers by pointing at one of ten numbered answer fish.
 * InitGameVariables draws every round's operands and expected result up front. BuildSectionUI then
 * lays out the round at index m_currentTest under one "Parent" object. MouseActions routes hover
 * and click events to MouseEnter, MouseExit and MouseDown, going through a select-then-confirm
 * step on tablets. A click starts the StartAnimation coroutine, which moves the fish one by one,
 * compares the chosen count with the expected result, flashes any difference in red and ends in
 * Finish.
 */
using UnityEngine;
using System.Collections;

public class PushBoxLIManager : SectionManager {
	/// <summary>
	/// Root of every object built for the current round. NewTest destroys it to clear a whole
	/// layout at once, and StartAnimation finds the fish groups under it by name.
	/// </summary>
	private GameObject parentGo;
	/// <summary>
	/// Holds the Up and Down copies of Border1. Down is turned 180 degrees about x, so the pair
	/// mirror each other.
	/// </summary>
	private GameObject borderGo;
	
	private GameObject buttonGo;
	/// <summary>
	/// Current rocking angle in degrees for the fish being moved. Update keeps it between -7.5 and
	/// 7.5.
	/// </summary>
	private float move_z;
	/// <summary>
	/// Direction of the rocking swing, "up" or "down". BuildSectionUI resets it to "up" for each
	/// round.
	/// </summary>
	private string moveType;
	/// <summary>
	/// Turned on while StartAnimation moves a fish, so that Update rocks leftMoveGo; turned off
	/// when a fish reaches its slot.
	/// </summary>
	private bool isMove;
	private int clickNum;
	/// <summary>
	/// The fish StartAnimation is currently moving. Update tilts it about z, and tilts rightMoveGo
	/// the same way but with a 180-degree y turn so it faces the other way.
	/// </summary>
	private GameObject leftMoveGo;
	private GameObject rightMoveGo;
	// Numbers randomly generated.
	private int[] oneNumArr;
	/// <summary>
	/// Index m_currentTest picks the round. oneNumArr is the starting count shown as OneNum,
	/// twoNumArr and threeNumArr are the second and third operands, and fourNumArr holds the
	/// expected answer that a click is compared with.
	/// </summary>
	private int[] twoNumArr;
	private int[] threeNumArr;
	private int[] fourNumArr;
	
	// Type array
	private string[] typeArr;

	// Game variables
	private int m_maxTest = 5;
	/// <summary>
	/// Index of the round on screen. Only a correct answer advances it in Finish, so a failed or
	/// redone round is rebuilt with the same numbers.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Set by the comparison at the end of StartAnimation and read by Finish to choose between
	/// success and failure handling.
	/// </summary>
	private bool m_currentTestIsCorrect;

	// A boolean use to prevent users from doing anything during animation.
	private bool m_duringAnimation;
	
	// The destined level to generate. Different levels have tests with different difficulties.
	private int m_currentLevel;
	
	// Indicate whether the mouse is down or not.
	private bool m_isDown;

	// Section prefab.
	private GameObject Section_Prefab;

	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// Tablet selection waiting for the confirm button. Holds the last answer fish entered or
	/// pressed, and is cleared once the confirm press starts the animation.
	/// </summary>
	private GameObject m_confirmedResult;

	/// <summary>
	/// The order matters. LoadAssetBundle must set Section_Prefab before InitAllfont edits its Num
	/// child, and InitGameVariables must fill typeArr before BuildSectionUI reads the entry for
	/// round 0.
	/// </summary>
	private void Start() {
		BuildCommonUI();
	
		LoadAssetBundle(); 
	
		InitAllfont();

		InitGameVariables();

		m_currentTest = 0;

		BuildSectionUI();
	}
	
	private void Update() {
		// Runs once per frame and is not scaled by frame time. It stops while the section is
		// blocked.
		if (isMove && !p_blocked) {
			if (moveType == "up") {
				// The angle steps 1.5 degrees per frame: 0, 1.5, ..., 7.5, where it turns "down",
				// then falls to -7.5 and turns back "up". A full swing takes 20 frames.
				move_z += 1.5f;
			} else {
				move_z -= 1.5f;
			}
			if (move_z>=7.5f) {
				moveType = "down";
			}
			if (move_z <= -7.5f) {
				moveType = "up";
			}
			// Unity's implicit bool is false for null or destroyed objects. This check covers
			// rightMoveGo, which StartAnimation sets to null, and a fish destroyed with the
			// layout.
			if (leftMoveGo) {
				leftMoveGo.transform.eulerAngles = new Vector3(0,0,move_z);
			}
			if (rightMoveGo) {
				rightMoveGo.transform.eulerAngles = new Vector3(0,180,move_z);
			}
		}
	}

	protected override void LoadAssetBundle() {
		// The prefab holds the template children (Fish, RedFish, Fishnet, Border1, Num) that
		// BuildSectionUI clones and whose sprites the mouse handlers copy.
		Section_Prefab = (GameObject)p_assetBundle.LoadAsset("Section4_Prefab");
	}

	// Init: All of the necessary variables.
	protected override void InitGameVariables() {
		// Level 0 is addition only, 1 subtraction only, 2 mixed add-then-subtract, and any other
		// value mixes all three kinds round by round.
		m_currentLevel = GameController.Instance.currentLevel;
		oneNumArr = new int[m_maxTest];
		twoNumArr = new int[m_maxTest];
		threeNumArr = new int[m_maxTest];
		fourNumArr = new int[m_maxTest];

		typeArr = new string[m_maxTest];
		// Every round is drawn here at once, so a redone round keeps its numbers until
		// InitGameVariables runs again.
		for (int i = 0;i<m_maxTest;i++) {
			if (m_currentLevel == 0) {
				oneNumArr[i] = Random.Range(1,6);	// 1-5
				twoNumArr[i] = Random.Range (1,4);	// 1-3
				// Random.Range with ints excludes its upper bound, so the third operand is at most
				// 10-one-two and the sum never exceeds 10. For example, one=5 and two=3 give
				// Range(1,3), so three is 1 or 2 and the answer is 9 or 10. The ten-slot ThreeFish
				// and FourFish groups rely on this cap.
				threeNumArr[i] = Random.Range (1,11-oneNumArr[i]-twoNumArr[i]);
				fourNumArr[i] = oneNumArr[i]+twoNumArr[i]+threeNumArr[i];
				typeArr[i] = "addition2";			
			} else if (m_currentLevel == 1) {
				twoNumArr[i] = Random.Range (1,4);	// 1-3
				threeNumArr[i] = Random.Range (1,4);
				// The lower bound two+three+1 keeps the answer at least 1. For example, two=3 and
				// three=3 draw one from 7 to 10, so the answer is 1 to 4.
				oneNumArr[i] = Random.Range (twoNumArr[i]+threeNumArr[i]+1,11);
				fourNumArr[i] = oneNumArr[i]-twoNumArr[i]-threeNumArr[i];
				typeArr[i] = "subtraction2";
			} else if (m_currentLevel == 2) {
				oneNumArr[i] = Random.Range(1,6);
				twoNumArr[i] = Random.Range (1,6);
				int temp = oneNumArr[i]+twoNumArr[i];
				// Capping temp at 6 keeps three between 1 and 5 and below one+two, so the answer
				// is at least 1. For example, one=1 and two=1 give temp=2, so three=1 and the
				// answer is 1. The largest answer is 5+5-1=9.
				if (temp>6) {
					temp = 6;
				}
				threeNumArr[i] = Random.Range (1,temp);
				fourNumArr[i] = oneNumArr[i]+twoNumArr[i]-threeNumArr[i];
				typeArr[i] = "AandS";
			} else {	
				// Draws 1, 2 or 3 for each round and reuses the rules of levels 0, 1 and 2.
				int level = Random.Range(1,4);
				if (level == 1) {
					oneNumArr[i] = Random.Range(1,6);	// 1-5
					twoNumArr[i] = Random.Range (1,4);	// 1-3
					threeNumArr[i] = Random.Range (1,11-oneNumArr[i]-twoNumArr[i]);
					fourNumArr[i] = oneNumArr[i]+twoNumArr[i]+threeNumArr[i];
					typeArr[i] = "addition2";
				} else if (level == 2) {
					twoNumArr[i] = Random.Range (1,4);	// 1-3
					threeNumArr[i] = Random.Range (1,4);
					oneNumArr[i] = Random.Range (twoNumArr[i]+threeNumArr[i]+1,11);
					fourNumArr[i] = oneNumArr[i]-twoNumArr[i]-threeNumArr[i];
					typeArr[i] = "subtraction2";
				} else {
					oneNumArr[i] = Random.Range(1,6);
					twoNumArr[i] = Random.Range (1,6);
					int temp = oneNumArr[i]+twoNumArr[i];
					if (temp>6) {
						temp = 6;
					}
					threeNumArr[i] = Random.Range (1,temp);
					fourNumArr[i] = oneNumArr[i]+twoNumArr[i]-threeNumArr[i];
					typeArr[i] = "AandS";
				}
			}
		}
	}

	private void InitAllfont() {
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;

		// Changes the prefab loaded from the bundle, so every Num copy made later in
		// BuildSectionUI already carries this font. The material must match the font or the
		// TextMesh glyphs render wrongly.
		Section_Prefab.transform.Find("Num").GetComponent<TextMesh>().font = chineseFont;
		Section_Prefab.transform.Find("Num").GetComponent<MeshRenderer>().material = chineseFont.material;
	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
	}

	protected override void BuildSectionUI() {
		// Puts the player back at a fixed start point each time a round is built; Finish later
		// moves it to a beacon.
		p_player.transform.position = new Vector3(-9f,-3.04f,0f);



		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset("Section4_Bg") as Sprite;


		// Clears the animation lock that StartAnimation leaves set, so a rebuilt round accepts
		// input again.
		m_duringAnimation = false;
		move_z = 0f;
		clickNum = 0;
		moveType = "up";
		isMove = false;
		parentGo = new GameObject("Parent");
		// Subtraction layout. OneFish is on the left, a column of nets (TwoFish) catches the first
		// twoNum fish, a second column (ThreeFish) catches threeNum more, FourFish holds the ten
		// answers, and the hidden FiveFish grid holds the fish between the two nets.
		if (typeArr[m_currentTest] == "subtraction2") {
			borderGo = new GameObject("Border");
			borderGo.transform.parent = parentGo.transform;
			GameObject upBo = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			upBo.name = "Up";
			upBo.transform.position = new Vector3(0,1,0);
			upBo.transform.parent = borderGo.transform;
			GameObject downBo = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			downBo.name = "Down";
			downBo.transform.position = new Vector3(0,-1,0);
			downBo.transform.eulerAngles = new Vector3(180,0,0);
			downBo.transform.parent = borderGo.transform;
			float pos_x = -5.6f;
			float max_width = 2f;
			int col_num = 2;
			// Two columns, each 1 unit wide. The (col_num-1)*col_width/2 term is 0.5, so the
			// OneFish columns sit at x -6.1 and -7.1, and rows step down 0.9 from y 2. For
			// example, fish i=2 is at (-6.1, 1.1).
			float col_width = max_width/col_num;
			GameObject oneFishGo = new GameObject("OneFish");
			oneFishGo.transform.parent = parentGo.transform;
			for (int i=0;i<oneNumArr[m_currentTest];i++) {
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				go.transform.position = new Vector3(pos_x-((col_num-1)*col_width/2)-(i%col_num)*col_width,2f-(i/col_num)*0.9f);
				go.transform.parent = oneFishGo.transform;
				go.name = (i+1).ToString();
			}
			
			GameObject twoFishGo = new GameObject("TwoFish");
			twoFishGo.transform.parent = parentGo.transform;
			for (int i=0;i<twoNumArr[m_currentTest];i++) {
				// Nets are numbered from 1 in a single column at x -3.5, going down from y -1.1.
				// StartAnimation pairs net i with the i-th incoming fish.
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fishnet").gameObject);
				go.name = (i+1).ToString();
				go.transform.eulerAngles = new Vector3(0,180,0);
				go.transform.position = new Vector3(-3.5f,(-1.1f-i*0.9f),0);
				go.transform.parent = twoFishGo.transform;
			}
			
			GameObject threeFishGo = new GameObject("ThreeFish");
			threeFishGo.transform.parent = parentGo.transform;
			for (int i=0;i<threeNumArr[m_currentTest];i++) {
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fishnet").gameObject);
				go.name = (i+1).ToString();
				go.transform.eulerAngles = new Vector3(0,180,0);
				go.transform.position = new Vector3(3.7f,(-1.1f-i*0.9f),0);
				go.transform.parent = threeFishGo.transform;
			}
			
			pos_x = 6.5f;
			GameObject fourFishGo = new GameObject("FourFish");
			fourFishGo.transform.parent = parentGo.transform;
			// Ten answer fish in two columns at x 6.0 and 7.0 and five rows from y 2 down to -1.6.
			// For example, i=3 is at (7.0, 1.1). Each name equals the number it stands for, so
			// int.Parse(sender.name) gives the chosen answer.
			for (int i=0;i<10;i++) {
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.transform.position = new Vector3(pos_x-((col_num-1)*col_width/2)+(i%col_num)*col_width,2f-(i/col_num)*0.9f);
				go.transform.parent = fourFishGo.transform;
				go.name = (i+1).ToString();
				// The collider and OnMouseAction make only these answer fish produce the mouse
				// events that MouseActions handles.
				go.AddComponent<BoxCollider2D>();
				go.AddComponent<OnMouseAction>();
			}

			GameObject fiveFishGo = new GameObject("FiveFish");
			fiveFishGo.transform.parent = parentGo.transform;
			// Twenty red fish kept hidden as landing slots. StartAnimation reveals slot k when the
			// k-th uncaught fish arrives.
			for (int i=0;i<20;i++) {
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.transform.GetComponent<SpriteRenderer>().sortingOrder+=1;
				go.name = (i+1).ToString();
				go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				// Fills columns of four rows going leftward. For example, i=5 is column 1, row 1,
				// at (0.9, 0.4).
				go.transform.position = new Vector3(1.8f-(i/4)*0.9f,1.1f-(i%4*0.7f));
				go.transform.parent = fiveFishGo.transform;
				go.SetActive(false);
			}
		} else if (typeArr[m_currentTest] == "addition2") {
			borderGo = new GameObject("Border");
			borderGo.transform.parent = parentGo.transform;
			GameObject upBo = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			upBo.name = "Up";
			upBo.transform.position = new Vector3(-1,1,0);
			upBo.transform.parent = borderGo.transform;
			GameObject downBo = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			downBo.name = "Down";
			downBo.transform.position = new Vector3(-1,-1,0);
			downBo.transform.eulerAngles = new Vector3(180,0,0);
			downBo.transform.parent = borderGo.transform;
			
			GameObject oneFishGo = new GameObject("OneFish");
			oneFishGo.transform.parent = parentGo.transform;
			for (int i=0;i<oneNumArr[m_currentTest];i++) {
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.transform.GetComponent<SpriteRenderer>().sortingOrder+=1;
				go.name = (i+1).ToString();
				go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				go.transform.position = new Vector3(-4.8f-(i%2)*0.9f,0-(i/2)*0.9f);
				go.transform.parent = oneFishGo.transform;
				 
			}
			
			GameObject twoFishGo = new GameObject("TwoFish");
			twoFishGo.transform.parent = parentGo.transform;
			// All 20 slots are built, but only the first twoNum stay visible. The rest are targets
			// for OneFish fish, which land in slot twoNum+i.
			for (int i=0;i<20;i++) {
				
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.transform.GetComponent<SpriteRenderer>().sortingOrder+=1;
				go.name = (i+1).ToString();
				go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;

				go.transform.position = new Vector3(0.8f-(i/4)*0.9f,1.1f-(i%4)*0.7f);
				go.transform.parent = twoFishGo.transform;
				if (i>twoNumArr[m_currentTest]-1) {
					go.SetActive(false);
				}
			}
			
			float pos_x = 3.5f;
			float max_width = 2f;
			int col_num = 2;
			float col_width = max_width/col_num;
			GameObject threeFishGo = new GameObject("ThreeFish");
			threeFishGo.transform.parent = parentGo.transform;
			// Ten slots, enough because one+two+three never exceeds 10. The first threeNum are
			// visible and the others are revealed as the TwoFish fish arrive.
			for (int i=0;i<10;i++) {
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				go.transform.position = new Vector3(pos_x-((col_num-1)*col_width/2)+(i%col_num)*col_width,2f-(i/col_num)*0.9f);
				go.transform.parent = threeFishGo.transform;
				go.name = (i+1).ToString();
				if (i>=threeNumArr[m_currentTest]) {
					go.SetActive(false);
				}
			}
			
			pos_x = 6.5f;
			GameObject fourFishGo = new GameObject("FourFish");
			fourFishGo.transform.parent = parentGo.transform;
			for (int i=0;i<10;i++) {
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.transform.position = new Vector3(pos_x-((col_num-1)*col_width/2)+(i%col_num)*col_width,2f-(i/col_num)*0.9f);
				go.transform.parent = fourFishGo.transform;
				go.name = (i+1).ToString();
				go.AddComponent<BoxCollider2D>();
				go.AddComponent<OnMouseAction>();
			}
		} else {
			// Mixed layout, used for "AandS". It adds OneFish into TwoFish like addition, then
			// nets threeNum of the total in the ThreeFish column.
			borderGo = new GameObject("Border");
			borderGo.transform.parent = parentGo.transform;
			GameObject upBo = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			upBo.name = "Up";
			upBo.transform.position = new Vector3(-1,1,0);
			upBo.transform.parent = borderGo.transform;
			GameObject downBo = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			downBo.name = "Down";
			downBo.transform.position = new Vector3(-1,-1,0);
			downBo.transform.eulerAngles = new Vector3(180,0,0);
			downBo.transform.parent = borderGo.transform;
			
			GameObject oneFishGo = new GameObject("OneFish");
			oneFishGo.transform.parent = parentGo.transform;
			for (int i=0;i<oneNumArr[m_currentTest];i++) {
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.transform.GetComponent<SpriteRenderer>().sortingOrder+=1;
				go.name = (i+1).ToString();
				go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				go.transform.position = new Vector3(-4.8f-(i%2)*0.9f,0-(i/2)*0.9f);
				go.transform.parent = oneFishGo.transform;
				
			}
			
			GameObject twoFishGo = new GameObject("TwoFish");
			twoFishGo.transform.parent = parentGo.transform;
			for (int i=0;i<20;i++) {
				
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.transform.GetComponent<SpriteRenderer>().sortingOrder+=1;
				go.name = (i+1).ToString();
				go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;

				go.transform.position = new Vector3(0.8f-(i/4)*0.9f,1.1f-(i%4)*0.7f);
				go.transform.parent = twoFishGo.transform;
				if (i>twoNumArr[m_currentTest]-1) {
					go.SetActive(false);
				}
			}
			
			GameObject threeFishGo = new GameObject("ThreeFish");
			threeFishGo.transform.parent = parentGo.transform;
			for (int i=0;i<threeNumArr[m_currentTest];i++) {
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fishnet").gameObject);
				go.name = (i+1).ToString();
				go.transform.eulerAngles = new Vector3(0,180,0);
				// Nets sit in two columns 1.3 apart from x 2.7, going down in rows of 0.9. For
				// example, net i=3 is at (4.0, -2.0).
				go.transform.position = new Vector3(2.7f+(i%2)*1.3f,(-1.1f-(i/2)*0.9f),0);
				go.transform.parent = threeFishGo.transform;
			}
			
			float pos_x = 6.5f;
			float max_width = 2f;
			int col_num = 2;
			float col_width = max_width/col_num;
			GameObject fourFishGo = new GameObject("FourFish");
			fourFishGo.transform.parent = parentGo.transform;
			for (int i=0;i<10;i++) {
				GameObject go = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.transform.position = new Vector3(pos_x-((col_num-1)*col_width/2)+(i%col_num)*col_width,2f-(i/col_num)*0.9f);
				go.transform.parent = fourFishGo.transform;
				go.name = (i+1).ToString();
				go.AddComponent<BoxCollider2D>();
				go.AddComponent<OnMouseAction>();
			}
		}
		
		// The starting group is hidden and shown as a number instead. StartAnimation swaps them
		// back when the animation begins.
		parentGo.transform.Find("OneFish").gameObject.SetActive(false);
		GameObject oneNum = Instantiate(Section_Prefab.transform.Find ("Num").gameObject);
		oneNum.transform.parent = parentGo.transform;
		oneNum.name = "OneNum";
		oneNum.GetComponent<TextMesh>().text = oneNumArr[m_currentTest].ToString();
		oneNum.transform.position = new Vector3(-4.8f,0f,0);
	}
	
	// Called after touches are on iOS devices. 
	// Usually called after 'MouseActions' function in BaseGame Script.
	// "sender" GameObject has been touched.
	// "eventString" Name of the event and it is used for switch condition to excute corresponding operations.
	private void iOSMouseActions(GameObject sender, string eventString) {
		// Tablet flow. Entering an answer fish moves the highlight to it and remembers it, and the
		// confirm button is switched through ChangeiOSConfirmButton. Nothing runs until the
		// confirm button itself is pressed.
		if (sender != p_iOSConfirmButton) {
			if (eventString == "enter") {
				// Clean the previous one.
				if (m_confirmedResult) {
					MouseExit(m_confirmedResult);
				}
				
				// Set new one.
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			if (eventString == "down") {
				// A press on an answer fish only records it; the confirm press triggers the
				// animation.
				m_confirmedResult = sender;
			}
		}
		
		if (sender == p_iOSConfirmButton) {
			if (eventString == "down") {
				// Starts the animation for the remembered answer, then hides the confirm button
				// and forgets the selection.
				MouseDown(m_confirmedResult);
				ChangeiOSConfirmButton(false);
				m_confirmedResult = null;
			}
		}
	}
	
	// Called by 'MouseActions' function in BaseGame Script.
	// "sender" GameObject has been touched.
	// "eventString" Name of the event and it is used for switch condition to excute 
	// corresponding operations.
	protected override void MouseActions(GameObject sender, string eventString) {
		// Drops every event while a round is animating, including the redo button, until
		// BuildSectionUI clears the flag.
		if (m_duringAnimation) {
			return;
		}
		
		// The base handler runs first and may set p_blocked, which is checked right after.
		base.MouseActions (sender, eventString);
		
		if (p_blocked) {
			return;
		}
		
		if (sender == p_redo) {
			if(eventString == "down") {
				RedoCurrentTest();
			}
		}
		
		// Return, if sender's parent is 'p_statusbar'
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		// Mouse actions on iOS devices.
		if (ResourceManager.Instance.isTablet) {
			// Tablets use the confirm step; other devices act on hover and click directly.
			iOSMouseActions(sender, eventString);
		} else {
			if(eventString == "enter") {
				MouseEnter(sender);
			} else if (eventString == "down") {
				MouseDown(sender);
			} else if (eventString == "up") {
				
			} else {
				// Any event other than enter, down or up, such as leaving the fish, removes the
				// highlight.
				MouseExit(sender);
			}
		}
	}
	
	private void MouseDown(GameObject sender) {
		clickNum +=1;
		// The coroutine locks input at once by setting m_duringAnimation.
		StartCoroutine(StartAnimation(sender));
	}
	
	private void MouseExit(GameObject sender) {
		// Every branch sets fish 1 through the sender's number back to the plain Fish sprite,
		// undoing the highlight from MouseEnter.
		m_isDown = false;
		if (typeArr[m_currentTest] == "addition2") {
			for (int i=1;i<=(int.Parse (sender.name));i++) {
				sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
			}
		} else if (typeArr[m_currentTest] == "subtraction2") {
			for (int i=1;i<=(int.Parse (sender.name));i++) {
				sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
			}
		} else {
			foreach (Transform child in sender.transform.parent) {
				for (int i=1;i<=(int.Parse (sender.name));i++) {
					sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
				}
			}
		}
	}
	
	private void MouseEnter(GameObject sender) {
		m_isDown = true;

		if (typeArr[m_currentTest] == "addition2") {
			// Clears the earlier highlight first, so moving from answer 7 to answer 3 leaves only
			// fish 1 to 3 red.
			foreach (Transform child in sender.transform.parent) {
				child.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
			}
			// Reddens every answer fish up to the one pointed at. For example, hovering "4" marks
			// 1 to 4, so the red count matches the answer being picked.
			for (int i=1;i<=(int.Parse (sender.name));i++) {
				sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
			}
		} else if (typeArr[m_currentTest] == "subtraction2") {
			foreach (Transform child in sender.transform.parent) {
				child.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
			}
			for (int i=1;i<=(int.Parse (sender.name));i++) {
				sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
			}
		} else {
			foreach (Transform child in sender.transform.parent) {
				child.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
			}
			for (int i=1;i<=(int.Parse (sender.name));i++) {
				sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
			}
		}
	}
	
	private IEnumerator WaitStart(GameObject sender) {
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.2f);
		m_duringAnimation = false;
	}
	
	//	保存已选项的序号为s_num 
	private IEnumerator StartAnimation(GameObject sender) {
		m_duringAnimation = true;
		// The chosen answer. Answer fish are named 1 to 10, so the name parses directly.
		int s_num = int.Parse(sender.name);
		int oneNum = oneNumArr[m_currentTest];
		int twoNum = twoNumArr[m_currentTest];
		int threeNum = threeNumArr[m_currentTest];
		int fourNum = fourNumArr[m_currentTest];
		string type = typeArr[m_currentTest];
		GameObject oneFishGo =  parentGo.transform.Find("OneFish").gameObject;
		GameObject twoFishGo = parentGo.transform.Find("TwoFish").gameObject;
		GameObject threeFishGo = parentGo.transform.Find("ThreeFish").gameObject;
		GameObject fourFishGo = parentGo.transform.Find("FourFish").gameObject;
		parentGo.transform.Find("OneNum").gameObject.SetActive(false);
		oneFishGo.SetActive(true);
		// Disables all answer colliders so no second pick can start another coroutine, hides the
		// answers above the pick, and sets the rest to the plain sprite.
		foreach (Transform child in sender.transform.parent) {
			child.GetComponent<BoxCollider2D>().enabled = false;
			if (int.Parse(child.name)>s_num) {
				child.gameObject.SetActive(false);
			} else {
				child.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite; 
			}
		}
		yield return new WaitForSeconds(0.2f);
		if (type == "addition2") {
			for (int i = 1;i<=oneNum;i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				// Turns on rocking for this fish, and the sorting order is raised so it draws over
				// the groups it crosses.
				isMove = true;
				leftMoveGo = oneFishGo.transform.Find(i.ToString()).gameObject;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder +=1; 
				Vector3 enter_p = new Vector3(-4.4f,0,0);
				// iTween moves at 5 units per second, so distance divided by 5 is the travel time
				// and the coroutine waits for arrival before the next leg.
				float time = Vector3.Distance(leftMoveGo.transform.position,enter_p)/5f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("position",enter_p,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				// From (-4.4, 0) to x -3 is 1.4 units, and 1.4/5 = 0.28 seconds.
				time = 0.28f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("x",-3f,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				// The fish goes to the hidden TwoFish slot twoNum+i. For example, with one=3 and
				// two=2 it fills slots 3, 4 and 5.
				time = Vector3.Distance(leftMoveGo.transform.position,twoFishGo.transform.Find((twoNum+i).ToString()).position)/5f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("position",twoFishGo.transform.Find((twoNum+i).ToString()).position,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				isMove = false;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -=1; 
				leftMoveGo.transform.eulerAngles = Vector3.zero;
				leftMoveGo.SetActive(false);
				// Swaps the moving fish for the slot fish, so TwoFish now shows the running total.
				twoFishGo.transform.Find((twoNum+i).ToString()).gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);
			// Moves the whole sum into ThreeFish at slots threeNum+i. For example, with one=3,
			// two=2 and three=4, slots 5 to 9 are filled, showing 9 fish.
			for (int i = 1;i<=(oneNum+twoNum);i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = twoFishGo.transform.Find(i.ToString()).gameObject;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder +=1; 
				Vector3 enter_p = new Vector3(1.05f,0,0);
				float time = Vector3.Distance(leftMoveGo.transform.position,enter_p)/5f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("position",enter_p,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				// From (1.05, 0) to x 2.4 is 1.35 units, and 1.35/5 = 0.27 seconds.
				time = 0.27f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("x",2.4f,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				time = Vector3.Distance(leftMoveGo.transform.position,threeFishGo.transform.Find((threeNum+i).ToString()).position)/5f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("position",threeFishGo.transform.Find((threeNum+i).ToString()).position,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				isMove = false;
				


				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -=1; 
				leftMoveGo.transform.eulerAngles = Vector3.zero;
				leftMoveGo.SetActive(false);
				threeFishGo.transform.Find((threeNum+i).ToString()).gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);
			// Slides the ThreeFish group so its x reaches 3, bringing the finished sum beside the
			// answer column.
			iTween.MoveTo(threeFishGo, iTween.Hash("x",3,"easeType","Linear","time",0.6f));
			yield return new WaitForSeconds(1f);
			// Pick too high: the answers above the correct one flash.
			if (s_num>fourNum) {
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = false;
				for (int j=0;j<4;j++) {
					bool isAppear;
					if (j%2==0) {
						isAppear = true;
					} else {
						isAppear = false;
					}
					// Four passes of 0.2 seconds show, hide, show and hide each red Enter marker,
					// so the markers end hidden after 0.8 seconds.
					for (int i = (fourNum+1);i<=s_num;i++) {
						
						fourFishGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(isAppear);
						fourFishGo.transform.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().color = Color.red;
						
					}
					yield return new WaitForSeconds(0.2f);
				}
			} else if (s_num<fourNum) {
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = false;
				for (int j=0;j<4;j++) {
					bool isAppear;
					if (j%2==0) {
						isAppear = true;
					} else {
						isAppear = false;
					}
					// Pick too low: the ThreeFish fish numbered after the pick, up to the answer,
					// flash as the ones not counted.
					for (int i = (s_num+1);i<=fourNum;i++) {
						
						threeFishGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(isAppear);
						threeFishGo.transform.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().color = Color.red;
						
					}
					yield return new WaitForSeconds(0.2f);
				}
			} else {
				// A correct pick hides the answer column and shifts the sum 3 units further right.
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = true;
				fourFishGo.SetActive(false);

				m_currentTestIsCorrect = true;
				iTween.MoveTo(threeFishGo, iTween.Hash("x",threeFishGo.transform.position.x+3f,"easeType","Linear","time",0.6f));
				yield return new WaitForSeconds(0.6f);
			}
		} else if (type == "subtraction2") {
			// Holds the fish that get past the first nets before they meet the second nets.
			GameObject fiveFish = parentGo.transform.Find("FiveFish").gameObject;
			for (int i = 1;i<=oneNum;i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = oneFishGo.transform.Find(i.ToString()).gameObject;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder +=1; 
				Vector3 enter_p = new Vector3(-3.4f,0,0);
				float time = Vector3.Distance(leftMoveGo.transform.position,enter_p)/5f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("position",enter_p,"easeType","Linear","speed",5f));
				// Waits 0.1 seconds less than the travel time, so the net's 0.1-second approach
				// below ends when the fish arrives.
				yield return new WaitForSeconds(time-0.1f);
				// The first twoNum fish are caught. Each one is parented to net i at local zero,
				// so it rises with the net to y 4.8 and is hidden with it.
				if (i<=twoNum) {
					GameObject go = twoFishGo.transform.Find(i.ToString()).gameObject;
					iTween.MoveTo(go,iTween.Hash("x",-3.4f,"y",0,"easeType","Linear","time",0.1f));
					yield return new WaitForSeconds(0.1f);
					go.transform.position = new Vector3(-3.4f,0,0);
					leftMoveGo.transform.parent = go.transform;
					leftMoveGo.transform.localPosition = Vector3.zero;
					iTween.MoveTo(go,iTween.Hash("y",4.8f,"easeType","Linear","time",0.7f));
					yield return new WaitForSeconds(0.7f);
					go.SetActive(false);
				} else {
					// From -3.4 to x -2 is 1.4 units, and 1.4/5 = 0.28 seconds.
					time = 0.28f;
					iTween.MoveTo(leftMoveGo,iTween.Hash("x",-2f,"easeType","Linear","speed",5f));
					yield return new WaitForSeconds(time);
					
					// Uncaught fish fill FiveFish slots from 1, so slot i-twoNum holds the
					// (i-twoNum)-th survivor.
					time = Vector3.Distance(leftMoveGo.transform.position,fiveFish.transform.Find((i-(twoNum)).ToString()).position)/5f;
					iTween.MoveTo(leftMoveGo,iTween.Hash("position",fiveFish.transform.Find((i-(twoNum)).ToString()).position,"easeType","Linear","speed",5f));
					yield return new WaitForSeconds(time);
					isMove = false;
					leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -=1; 
					leftMoveGo.transform.eulerAngles = Vector3.zero;
					leftMoveGo.SetActive(false);
					fiveFish.transform.Find((i-(twoNum)).ToString()).gameObject.SetActive(true);
				}
			}
			yield return new WaitForSeconds(0.2f);
			// The oneNum-twoNum survivors move on. The first threeNum are caught by the second
			// nets and the rest land on answer fish 1 onward. For example, one=8, two=2 and
			// three=3 leave 6 survivors, 3 of which rest on answers 1 to 3.
			for (int i = 1;i<=(oneNum-twoNum);i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = fiveFish.transform.Find(i.ToString()).gameObject;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder +=1; 
				Vector3 enter_p = new Vector3(2.05f,0,0);
				float time = Vector3.Distance(leftMoveGo.transform.position,enter_p)/5f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("position",enter_p,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				time = 0.31f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("x",3.7f,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				if (i<=threeNum) {
					GameObject go = threeFishGo.transform.Find(i.ToString()).gameObject;
					iTween.MoveTo(go,iTween.Hash("x",3.7f,"y",0,"easeType","Linear","time",0.1f));
					yield return new WaitForSeconds(0.1f);
					go.transform.position = new Vector3(3.7f,0,0);
					leftMoveGo.transform.parent = go.transform;
					leftMoveGo.transform.localPosition = Vector3.zero;
					iTween.MoveTo(go,iTween.Hash("y",4.8f,"easeType","Linear","time",0.7f));
					yield return new WaitForSeconds(0.7f);
					go.SetActive(false);
				}
				else {
					// The fish stays visible on answer fish i-threeNum, so the resting fish show
					// the correct count over the answer column.
					time = Vector3.Distance(leftMoveGo.transform.position,fourFishGo.transform.Find((i-threeNum).ToString()).position)/5f;
					iTween.MoveTo(leftMoveGo,iTween.Hash("position",fourFishGo.transform.Find((i-threeNum).ToString()).position,"easeType","Linear","speed",5f));
					yield return new WaitForSeconds(time);
					isMove = false;
					leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -=1; 
					leftMoveGo.transform.eulerAngles = Vector3.zero;
				}
			}
			if (s_num>fourNum) {
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = false;
				for (int j=0;j<4;j++) {
					bool isAppear;
					if (j%2==0) {
						isAppear = true;
					} else {
						isAppear = false;
					}
					for (int i = (fourNum+1);i<=s_num;i++) {
						
						fourFishGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(isAppear);
						fourFishGo.transform.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().color = Color.red;
						
					}
					yield return new WaitForSeconds(0.2f);
				}
			} else if (s_num<fourNum) {
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = false;
				for (int j=0;j<4;j++) {
					bool isAppear;
					if (j%2==0) {
						isAppear = true;
					} else {
						isAppear = false;
					}
					// FiveFish fish number threeNum+k rests on answer k, so starting at
					// s_num+1+threeNum flashes the fish on the answers after the pick.
					for (int i = (s_num+1+threeNum);i<=fourNum+1+threeNum;i++) {
						
						fiveFish.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(isAppear);
						fiveFish.transform.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().color = Color.red;
						
					}
					yield return new WaitForSeconds(0.2f);
				}
			} else {
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = true;
				fourFishGo.SetActive(false);

				m_currentTestIsCorrect = true;
				// The fish resting on the answers are still FiveFish children, so they slide out
				// with the group.
				iTween.MoveTo(fiveFish, iTween.Hash("x",fiveFish.transform.position.x+3f,"easeType","Linear","time",0.6f));
				yield return new WaitForSeconds(0.6f);
			}
		} else {
			// Mixed round. The first loop adds OneFish into TwoFish as in addition. The second
			// nets the first threeNum of the total and sets the rest on the answers. For example,
			// one=4, two=3 and three=2 put 5 fish on answers 1 to 5.
			for (int i = 1;i<=oneNum;i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = oneFishGo.transform.Find(i.ToString()).gameObject;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder +=1; 
				Vector3 enter_p = new Vector3(-4.4f,0,0);
				float time = Vector3.Distance(leftMoveGo.transform.position,enter_p)/5f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("position",enter_p,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				time = 0.28f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("x",-3f,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				time = Vector3.Distance(leftMoveGo.transform.position,twoFishGo.transform.Find((twoNum+i).ToString()).position)/5f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("position",twoFishGo.transform.Find((twoNum+i).ToString()).position,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				isMove = false;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -=1; 
				leftMoveGo.transform.eulerAngles = Vector3.zero;
				leftMoveGo.SetActive(false);
				twoFishGo.transform.Find((twoNum+i).ToString()).gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);
			for (int i = 1;i<=(oneNum+twoNum);i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = twoFishGo.transform.Find(i.ToString()).gameObject;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder +=1; 
				Vector3 enter_p = new Vector3(1.05f,0,0);
				float time = Vector3.Distance(leftMoveGo.transform.position,enter_p)/5f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("position",enter_p,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				
				time = 0.31f;
				iTween.MoveTo(leftMoveGo,iTween.Hash("x",2.7f,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				// Net i at x 2.7 comes to the fish, picks it up and rises out of view, as in the
				// subtraction branch.
				if (i<=threeNum) {
					GameObject go = threeFishGo.transform.Find(i.ToString()).gameObject;
					iTween.MoveTo(go,iTween.Hash("x",2.7f,"y",0,"easeType","Linear","time",0.1f));
					yield return new WaitForSeconds(0.1f);
					go.transform.position = new Vector3(2.7f,0,0);
					leftMoveGo.transform.parent = go.transform;
					leftMoveGo.transform.localPosition = Vector3.zero;
					iTween.MoveTo(go,iTween.Hash("y",4.8f,"easeType","Linear","time",0.7f));
					yield return new WaitForSeconds(0.7f);
					go.SetActive(false);
				}
				else {
					// Survivor i rests on answer i-threeNum and stays a TwoFish child.
					time = Vector3.Distance(leftMoveGo.transform.position,fourFishGo.transform.Find((i-threeNum).ToString()).position)/5f;
					iTween.MoveTo(leftMoveGo,iTween.Hash("position",fourFishGo.transform.Find((i-threeNum).ToString()).position,"easeType","Linear","speed",5f));
					yield return new WaitForSeconds(time);
					isMove = false;
					leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -=1; 
					leftMoveGo.transform.eulerAngles = Vector3.zero;
				}
			}
			if (s_num>fourNum) {
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = false;
				for (int j=0;j<4;j++) {
					bool isAppear;
					if (j%2==0) {
						isAppear = true;
					} else {
						isAppear = false;
					}
					for (int i = (fourNum+1);i<=s_num;i++) {
						
						fourFishGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(isAppear);
						fourFishGo.transform.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().color = Color.red;
						
					}
					yield return new WaitForSeconds(0.2f);
				}
			} else if (s_num<fourNum) {
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = false;
				for (int j=0;j<4;j++) {
					bool isAppear;
					if (j%2==0) {
						isAppear = true;
					} else {
						isAppear = false;
					}
					// TwoFish fish threeNum+k rests on answer k, so this flashes the fish on the
					// answers after the pick.
					for (int i = (s_num+1+threeNum);i<=fourNum+1+threeNum;i++) {
						
						twoFishGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(isAppear);
						twoFishGo.transform.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().color = Color.red;
						
					}
					yield return new WaitForSeconds(0.2f);
				}
			} else {
				yield return new WaitForSeconds(0.2f);
				m_currentTestIsCorrect = true;
				fourFishGo.SetActive(false);

				m_currentTestIsCorrect = true;
				// Moves TwoFish, which still owns the fish resting on the answers, to 3 units
				// right of the ThreeFish group's x.
				iTween.MoveTo(twoFishGo, iTween.Hash("x",threeFishGo.transform.position.x+3f,"easeType","Linear","time",0.6f));
				yield return new WaitForSeconds(0.6f);
			}
		}

		// Runs after every branch, whatever the result, and m_duringAnimation stays set until the
		// next BuildSectionUI.
		Finish();
	}
	
	private void Finish() {
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			p_player.transform.position = p_beaconRight.transform.position;
			// Progress is the share of rounds completed. For example, after the second correct
			// round it is 2/5 = 0.4.
			float progress = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		} else {
			// On failure m_currentTest is unchanged, so the next build of the layout shows the
			// same round again.
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}
	
	private void UpdatePlayerOnFailure() {
		// Forwards to SectionManager's version.
		base.UpdatePlayerOnFailure();
	}
	
	protected override void NewTest() {
		// Unity removes destroyed objects at the end of the frame, so the old "Parent" briefly
		// exists next to the new one. Code here reaches the new one through the parentGo field,
		// not by name.
		Destroy (parentGo);
		BuildSectionUI();
	}
	
	private void RedoCurrentTest() {
		// Ignored mid-animation, because rebuilding would destroy fish the coroutine is still
		// moving.
		if (m_duringAnimation) {
			return;
		}
		
		// Removes the pending tablet highlight before the layout is rebuilt.
		if (m_confirmedResult) {
			MouseExit(m_confirmedResult);
		}
		
		ChangeiOSConfirmButton(false);
		
		// Rebuilds the same round, since m_currentTest is not advanced.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	private void InitBarrier() {

	}
}
