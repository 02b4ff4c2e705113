/*
 * Runs one section of a fish-counting arithmetic game. It draws five subtraction or addition
 * problems for the current level, builds each problem's scene from named children of an
 * asset-bundle prefab, takes the player's pick of nets or fish as the answer, animates the fish
 * and judges the pick. Start must keep its order: BuildSectionUI clones from Section_Prefab, which
 * LoadAssetBundle sets, and reads the arrays that InitGameVariables fills. m_currentTest indexes
 * leftNumArr, rightNumArr and typeArr, and only Finish advances it, on a correct answer.
 * m_duringAnimation blocks input while StartAnimation runs, and Update wobbles whichever fish
 * StartAnimation has stored in leftMoveGo or rightMoveGo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AASRPushBoxLIManager : SectionManager {
	/// <summary>
	/// Root of every object built for the current problem; NewTest destroys it so the whole scene
	/// can be rebuilt in one step.
	/// </summary>
	private GameObject parentGo;
	/// <summary>
	/// In subtraction this is a cloned Border; in addition it is an empty holder with Up and Down
	/// border copies. StartAnimation lights its point children on a correct answer, so the child
	/// paths differ by problem type.
	/// </summary>
	private GameObject borderGo;
	/// <summary>
	/// Holder of the answer slots, the places fish fly to at the end of the animation; its children
	/// are named 1, 2, 3… so StartAnimation can Find them by number.
	/// </summary>
	private GameObject buttonGo;
	/// <summary>
	/// Current z rotation, in degrees, of the travelling fish; it swings between -7.5 and 7.5.
	/// </summary>
	private float move_z;
	/// <summary>
	/// Either "up" or "down": the direction move_z steps on the next frame.
	/// </summary>
	private string moveType;
	/// <summary>
	/// True only while a fish is travelling in StartAnimation; Update wobbles fish only then.
	/// </summary>
	private bool isMove;
	/// <summary>
	/// Counts answer clicks; reset to zero each time the scene is built.
	/// </summary>
	private int clickNum;
	private int addNum, subNum;
	/// <summary>
	/// The fish currently travelling, which Update rotates; the right one keeps a y rotation of 180
	/// so it stays mirrored.
	/// </summary>
	private GameObject leftMoveGo, rightMoveGo;
	/// <summary>
	/// One entry per test. In subtraction leftNumArr is the starting count shown and rightNumArr is
	/// the expected number of nets; in addition they are the two addends, with rightNumArr the
	/// count the player should pick.
	/// </summary>
	private int[] leftNumArr, rightNumArr;
	/// <summary>
	/// Holds "subtraction" or "addition" per test; the build, hover and animation code all branch
	/// on this string.
	/// </summary>
	private string[] typeArr;

	// Current tests for figuring out the present number.
	const int m_maxTest = 5;
	private int m_currentTest;
	/// <summary>
	/// Set by the judgement in StartAnimation and read by Finish to choose between the success and
	/// failure paths.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions and RedoCurrentTest ignore input. StartAnimation sets it and leaves
	/// it set, and BuildSectionUI clears it when the next scene is built.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Level read from GameController; it selects which problem kinds InitGameVariables draws.
	/// </summary>
	private int m_currentLevel;
	private bool m_isDown;
	/// <summary>
	/// Asset-bundle template whose named children (Fish, RedFish, Fishnet, Border, Border1, Num)
	/// are cloned or have their sprites copied.
	/// </summary>
	private GameObject Section_Prefab;

	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// On tablets, the answer last tapped and waiting for the confirm button; null when nothing is
	/// pending.
	/// </summary>
	private GameObject m_confirmedResult;

	/// <summary>
	/// Order matters: LoadAssetBundle sets Section_Prefab and InitGameVariables fills the problem
	/// arrays before BuildSectionUI reads them at index 0.
	/// </summary>
	private void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	/// <summary>
	/// Steps move_z by 1.5 degrees per frame while a fish travels and input is not blocked, and
	/// reverses at ±7.5. Starting at 0 and going up it reads 1.5, 3, 4.5, 6, 7.5, then turns down
	/// and falls to -7.5, so one full swing between the limits takes 20 frames.
	/// </summary>
	private void Update() {
		if(isMove && !p_blocked) {
			if(moveType=="up") {
				move_z += 1.5f;
			} else {
				move_z -= 1.5f;
			}
			// The check runs after the step, so move_z reaches exactly ±7.5 before the direction
			// flips.
			if(move_z>=7.5f) {
				moveType = "down";
			}
			if(move_z<=-7.5f) {
				moveType = "up";
			}
			if(leftMoveGo) {
				leftMoveGo.transform.eulerAngles = new Vector3(0, 0, move_z);
			}
			if(rightMoveGo) {
				// Keeping y at 180 preserves the mirrored facing given to right-side fish when
				// they were built.
				rightMoveGo.transform.eulerAngles = new Vector3(0, 180, move_z);
			}
		}
	}

	protected override void LoadAssetBundle() {
		// Must run before BuildSectionUI, since every later Find on Section_Prefab goes through
		// this template.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Prefab");
	}

	/// <summary>
	/// Draws all five problems up front, so a redo or a rebuilt scene reuses the same numbers.
	/// Random.Range with int arguments excludes its upper bound.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		leftNumArr = new int[m_maxTest]; rightNumArr = new int[m_maxTest]; typeArr = new string[m_maxTest];
		for(int i = 0; i<m_maxTest; i++) {
			if(m_currentLevel == 0) {
				// Subtraction: right is 1 to 5. When right is 5, left is 6 to 14; otherwise left
				// is 5 to right+9, so right 2 gives 5 to 11. Either way left exceeds right, so
				// left−right, the number of fish that should slip past the nets, is 1 to 9.
				rightNumArr[i] = Random.Range(1, 6);
				if(rightNumArr[i]==5) {
					leftNumArr[i] = Random.Range(rightNumArr[i]+1, rightNumArr[i]+10);
				} else {
					leftNumArr[i] = Random.Range(5, rightNumArr[i]+10);
				}
				typeArr[i] = "subtraction";
			} else if(m_currentLevel == 1) {
				// Level 1 draws its problems the same way as level 0.
				rightNumArr[i] = Random.Range(1, 6);
				if(rightNumArr[i]==5) {
					leftNumArr[i] = Random.Range(rightNumArr[i]+1, rightNumArr[i]+10);
				} else {
					leftNumArr[i] = Random.Range(5, rightNumArr[i]+10);
				}
				typeArr[i] = "subtraction";
			} else if(m_currentLevel == 2 || m_currentLevel == 3) {
				// Levels 2 and 3 choose each problem's type with an even coin flip: 0 gives
				// addition with both addends from 3 to 7, and 1 gives a subtraction drawn as in
				// level 0.
				int type = Random.Range(0, 2);
				if(type==0) {
					rightNumArr[i] = Random.Range(3, 8);
					leftNumArr[i] = Random.Range(3, 8);
					typeArr[i] = "addition";
				} else {
					rightNumArr[i] = Random.Range(1, 6);
					if(rightNumArr[i]==5) {
						leftNumArr[i] = Random.Range(rightNumArr[i]+1, rightNumArr[i]+10);
					} else {
						leftNumArr[i] = Random.Range(5, rightNumArr[i]+10);
					}
					typeArr[i] = "subtraction";
				}
			}
		}
	}

	private void InitAllfont() {
		Font fontChinese = ResourceManager.Instance.defaultChineseFont;
	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
		
	}

	protected override void BuildSectionUI() {
		// Puts the player at the section's start and swaps in this section's background; the scene
		// needs an object named Background that has a SpriteRenderer.
		p_player.transform.position = new Vector3(-9, -3.04f, 0);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section4_Bg");
		// Resets per-scene state; clearing m_duringAnimation here is what turns input back on
		// after StartAnimation ends.
		m_duringAnimation = false;
		move_z = 0.0f; clickNum = 0; moveType = "up"; isMove = false;
		parentGo = new GameObject("Parent");
		if(typeArr[m_currentTest]=="subtraction") {
			// Subtraction layout: the starting fish on the left, five clickable nets lower right,
			// and up to fifteen answer slots at the far right.
			borderGo = GameObject.Instantiate(Section_Prefab.transform.Find("Border").gameObject);
			borderGo.name = "Border";
			borderGo.transform.parent = parentGo.transform;
			borderGo.transform.position = new Vector3(-3.0f, 0, 0);
			GameObject leftFishGroup = new GameObject("LeftFish");
			leftFishGroup.transform.parent = parentGo.transform;
			for(int i = 0; i<leftNumArr[m_currentTest]; i++) {
				GameObject fishGo = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				// Each left fish draws one sorting order above the prefab Fish and wears the
				// RedFish sprite.
				fishGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
				fishGo.name = (i+1).ToString();
				fishGo.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				// Columns of three: fish i sits at x = -1.5 - (i/3)*0.9, y = 0.9 - (i%3)*0.9, so i
				// = 4 lands at (-2.4, 0).
				fishGo.transform.position = new Vector3(-1.5f-(i/3)*0.9f, 0.9f-(i%3)*0.9f, 0);
				fishGo.transform.parent = leftFishGroup.transform;
			}
			GameObject rightFishGroup = new GameObject("RightFish");
			rightFishGroup.transform.parent = parentGo.transform;
			for(int i = 0; i<5; i++) {
				GameObject fishnetGo = GameObject.Instantiate(Section_Prefab.transform.Find("Fishnet").gameObject);
				fishnetGo.name = (i+1).ToString();
				// The collider and OnMouseAction make each net clickable; its name, 1 to 5, is the
				// answer a click gives.
				fishnetGo.AddComponent<BoxCollider2D>();
				fishnetGo.AddComponent<OnMouseAction>();
				fishnetGo.transform.eulerAngles = new Vector3(0, 180, 0);
				// Two nets per row: net i sits at x = 0.5 + (i%2)*1.5, y = -1.1 - (i/2)*0.9, so i
				// = 4 lands at (0.5, -2.9).
				fishnetGo.transform.position = new Vector3(0.5f+(i%2)*1.5f, -1.1f-(i/2)*0.9f, 0);
				fishnetGo.transform.parent = rightFishGroup.transform;
			}
			buttonGo = new GameObject("FishButton");
			buttonGo.transform.parent = parentGo.transform;
			float start_x = 5.0f; float width = 2.0f; int length = 2; float mid_x = width/length;
			for(int i = 0; i<15; i++) {
				GameObject btnGo = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				// Two columns around x 5: mid_x is 1.0, so x is 4.5 for even i and 5.5 for odd i,
				// and rows step down 0.9 from y 1.5.
				btnGo.transform.position = new Vector3(start_x-mid_x*(length-1)/2+(i%length)*mid_x, 1.5f-(i/length)*0.9f);
				btnGo.transform.parent = buttonGo.transform;
				btnGo.name = (i+1).ToString();
				// Only left−right slots stay active, the number of fish a correct answer lets
				// through; left 8 and right 3 keep slots 1 to 5 active. The inactive slots are
				// still found by name later.
				if(i>=(leftNumArr[m_currentTest]-rightNumArr[m_currentTest])) {
					btnGo.SetActive(false);
				}
			}
		} else if(typeArr[m_currentTest]=="addition") {
			// Addition layout: two border strips (the lower one flipped about x), the first
			// addend's fish on the left, ten clickable mirrored fish on the right and twenty slots
			// in the middle.
			borderGo = new GameObject("Border");
			borderGo.transform.parent = parentGo.transform;
			GameObject upBorderGo = GameObject.Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			upBorderGo.name = "Up";
			upBorderGo.transform.position = new Vector3(0, 1.0f, 0);
			upBorderGo.transform.parent = borderGo.transform;
			GameObject downBorderGo = GameObject.Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			downBorderGo.name = "Down";
			downBorderGo.transform.position = new Vector3(0, -1.0f, 0);
			downBorderGo.transform.eulerAngles = new Vector3(180, 0, 0);
			downBorderGo.transform.parent = borderGo.transform;
			GameObject leftFishGroup = new GameObject("LeftFish");
			leftFishGroup.transform.parent = parentGo.transform;
			for(int i = 0; i<leftNumArr[m_currentTest]; i++) {
				GameObject fishGo = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				fishGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
				fishGo.name = (i+1).ToString();
				fishGo.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				// Rows of three running leftward from x -4.2: fish i = 4 lands at (-5.1, -0.9).
				fishGo.transform.position = new Vector3(-4.2f-(i%3)*0.9f, 0.0f-(i/3)*0.9f, 0);
				fishGo.transform.parent = leftFishGroup.transform;
			}
			GameObject rightFishGroup = new GameObject("RightFish");
			rightFishGroup.transform.parent = parentGo.transform;
			for(int i = 0; i<10; i++) {
				GameObject fishGo = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				fishGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
				fishGo.name = (i+1).ToString();
				// Clicking right fish n answers n; the y rotation mirrors them, and their rows run
				// rightward from x 4.2.
				fishGo.AddComponent<BoxCollider2D>();
				fishGo.AddComponent<OnMouseAction>();
				fishGo.transform.eulerAngles = new Vector3(0, 180, 0);
				fishGo.transform.position = new Vector3(4.2f+(i%3)*0.9f, 0-(i/3)*0.9f, 0);
				fishGo.transform.parent = rightFishGroup.transform;
			}
			buttonGo = new GameObject("FishButton");
			buttonGo.transform.parent = parentGo.transform;
			// Five slots per row centred on x 0: mid_x is 0.94, so x runs -1.88, -0.94, 0, 0.94,
			// 1.88, and rows step down 0.7 from y 1.05.
			float start_x = 0.0f; float width = 4.7f; int length = 5; float mid_x = width/length;
			for(int i = 0; i<20; i++) {
				GameObject btnGo = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				btnGo.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				btnGo.transform.position = new Vector3(start_x-mid_x*(length-1)/2+(i%length)*mid_x, 1.05f-(i/5)*0.7f);
				btnGo.transform.parent = buttonGo.transform;
				btnGo.name = (i+1).ToString();
				// Keeps left+right slots active, the full sum; 4 + 6 keeps slots 1 to 10. The sum
				// is at most 14, within the twenty slots built.
				if(i>(rightNumArr[m_currentTest]+leftNumArr[m_currentTest]-1)) {
					btnGo.SetActive(false);
				}
			}
		}
		// The left fish start hidden and only the number shows; StartAnimation swaps the number
		// for the fish.
		parentGo.transform.Find("LeftFish").gameObject.SetActive(false);
		GameObject numGo = GameObject.Instantiate(Section_Prefab.transform.Find("Num").gameObject);
		numGo.name = "Num";
		numGo.transform.GetComponent<TextMesh>().text = leftNumArr[m_currentTest].ToString();
		numGo.transform.parent = parentGo.transform;
		if(typeArr[m_currentTest]=="addition") {
			numGo.transform.position = new Vector3(-5.0f, 0, 0);
		} else {
			numGo.transform.position = new Vector3(-2.5f, 0.5f, 0);
		}
	}

	/// <summary>
	/// Tablet flow: tapping an answer ("enter") previews it and arms the confirm button, replacing
	/// any earlier preview. Tapping the confirm button commits the stored answer through MouseDown,
	/// then disarms the button and clears the stored answer.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString) {
		if(sender != p_iOSConfirmButton) {
			if(eventString == "enter") {
				if(m_confirmedResult) {
					MouseExit(m_confirmedResult);
				}
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			if(eventString == "down") {
				m_confirmedResult = sender;
			}
		}
		if(sender == p_iOSConfirmButton && eventString == "down") {
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false);
			m_confirmedResult = null;
		}
	}

	/// <summary>
	/// Input is dropped while animating, and again if the section is still blocked after the base
	/// call. Redo is handled before the status-bar filter; other status-bar children return there,
	/// so they never count as answers.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if(m_duringAnimation)
			return;
		base.MouseActions(sender, eventString);
		if(p_blocked) 
			return;

		if(sender == p_redo && eventString == "down")
			RedoCurrentTest();
		if (sender.transform.parent == p_statusBar.transform)
			return;

		if(ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} else {
			// Desktop: hovering previews, pressing commits, and any other event except "up" clears
			// the preview.
			if(eventString == "enter")
				MouseEnter(sender);
			else if(eventString == "down")
				MouseDown(sender);
			else if (eventString != "up")
				MouseExit(sender);
		}
	}

	/// <summary>
	/// For both problem types an answer click starts the animation at once with the clicked net or
	/// fish, whose name carries the picked count.
	/// </summary>
	private void MouseDown(GameObject sender) {
		clickNum += 1;
		if(typeArr[m_currentTest]=="addition" || typeArr[m_currentTest]=="subtraction") {
			StartCoroutine(StartAnimation(sender));
		} else {
			if(sender.transform.parent.name=="AddFish") {
				addNum = int.Parse(sender.name);
				if(clickNum==1)
					StartCoroutine(WaitStart(sender));
			} else {
				subNum = int.Parse(sender.name);
				MouseExit(sender);
			}
			foreach(Transform child in sender.transform.parent) {
				child.GetComponent<BoxCollider2D>().enabled = false;
				if(int.Parse(child.name)>int.Parse(sender.name)) {
					child.gameObject.SetActive(false);
				}
			}
			if(clickNum==2)
				StartCoroutine(StartAnimation(sender));
		}
	}

	/// <summary>
	/// Undoes the MouseEnter highlight on objects 1 to n, where n is the sender's name: addition
	/// restores the plain Fish sprite and subtraction returns the nets to scale 1.
	/// </summary>
	private void MouseExit(GameObject sender) {
		m_isDown = false;
		if(typeArr[m_currentTest]=="addition") {
			for(int i = 1; i<=int.Parse(sender.name); i++) {
				sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
			}
		} else if(typeArr[m_currentTest]=="subtraction") {
			for(int i = 1; i<=int.Parse(sender.name); i++) {
				sender.transform.parent.Find(i.ToString()).localScale = Vector3.one;
			}
		} else {
			foreach(Transform child in sender.transform.parent) {
				if(sender.transform.parent.name == "SubFish") {
					child.localScale = Vector3.one;
				} else {
					child.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
				}
			}
		}
	}

	/// <summary>
	/// Highlights the pick: it first clears every sibling, then marks objects 1 to n, so hovering
	/// net 3 after net 5 leaves only nets 1 to 3 marked. Addition swaps in the RedFish sprite;
	/// subtraction scales nets to 1.2.
	/// </summary>
	private void MouseEnter(GameObject sender) {
		m_isDown = true;
		if(typeArr[m_currentTest]=="addition") {
			foreach(Transform child in sender.transform.parent) {
				child.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
			}
			for(int i = 1; i<=int.Parse(sender.name); i++) {
				sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
			}
		} else if(typeArr[m_currentTest]=="subtraction") {
			foreach(Transform child in sender.transform.parent) {
				child.localScale = Vector3.one;
			}
			for(int i = 1; i<=int.Parse(sender.name); i++) {
				sender.transform.parent.Find(i.ToString()).localScale = new Vector3(1.2f, 1.2f, 0);
			}
		} else {
			if(clickNum == 0) {
				foreach(Transform child in parentGo.transform.Find("AddFish")) {
					child.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
				}
				foreach(Transform child in parentGo.transform.Find("SubFish")) {
					child.localScale = Vector3.one;
				}
			} else {
				foreach(Transform child in sender.transform.parent) {
					if(sender.transform.parent.name == "SubFish") {
						child.localScale = Vector3.one;
					} else {
						child.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
					}
				}
			}
			for(int i = 1; i<=int.Parse(sender.name); i++) {
				if(sender.transform.parent.name == "SubFish") {
					sender.transform.parent.Find(i.ToString()).localScale = new Vector3(1.1f, 1.1f, 0);
				} else {
					sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				}
			}
		}
	}

	private IEnumerator WaitStart(GameObject sender) {
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.2f);
		m_duringAnimation = false;
	}

	/// <summary>
	/// Plays out the picked answer and judges it. Subtraction sends each left fish past the nets,
	/// where the first s_num are caught and lifted away and the rest go to slots; addition flies
	/// both groups' fish into the slots. The answer is correct when the pick equals rightNumArr;
	/// otherwise the surplus fish or the empty places flash. Ends by calling Finish.
	/// </summary>
	private IEnumerator StartAnimation(GameObject sender) {
		if(typeArr[m_currentTest]=="subtraction") {
			// Shrinks highlighted nets back to scale 1 before they move.
			MouseExit(sender);
		}
		m_duringAnimation = true;
		// The sender's name is the picked count, because nets and right fish are named from 1
		// upward.
		int s_num = int.Parse(sender.name);
		int left_num = leftNumArr[m_currentTest];
		int right_num = rightNumArr[m_currentTest];
		GameObject leftFish = parentGo.transform.Find("LeftFish").gameObject;
		GameObject rightFish = parentGo.transform.Find("RightFish").gameObject;
		if(typeArr[m_currentTest]=="subtraction") {
			// Nets beyond the pick are hidden, so only s_num nets take part.
			for(int i = s_num+1; i<=5; i++) {
				rightFish.transform.Find(i.ToString()).gameObject.SetActive(false);
			}
			parentGo.transform.Find("Num").gameObject.SetActive(false);
			leftFish.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			List<GameObject> fishList = new List<GameObject>();
			// The first s_num fish are each caught by the net with the same number; every later
			// fish goes to slot i − s_num.
			for(int i = 1; i<=left_num; i++) {
				// Clearing both before choosing the next fish keeps Update from wobbling a fish
				// that has finished its trip.
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
				Vector3 enter_p = new Vector3(-1.2f, 0, 0);
				// Waiting distance ÷ 5 matches the tween's speed of 5 units per second, so the
				// coroutine resumes as the fish arrives.
				float time = Vector3.Distance(leftMoveGo.transform.position, enter_p)/5.0f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position", enter_p, "easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds(time);
				// From x -1.2 to 0.5 is 1.7 units, or 0.34 s at speed 5; waiting 0.1 s less lets
				// the net's 0.1 s swoop meet the fish at x 0.5.
				time = 0.34f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("x", 0.5f, "easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds(time-0.1f);
				if(i<=s_num) {
					GameObject rightGo = rightFish.transform.Find(i.ToString()).gameObject;
					iTween.MoveTo(rightGo, iTween.Hash("x", 0.5f, "y", 0, "easeType", "Linear", "time", 0.1f));
					yield return new WaitForSeconds(0.1f);
					// Snaps the net to the exact meeting point, then parents the fish under it so
					// the fish rises with the net and disappears when the net is deactivated.
					rightGo.transform.position = new Vector3(0.5f, 0, 0);
					leftMoveGo.transform.parent = rightGo.transform;
					leftMoveGo.transform.localPosition = Vector3.zero;
					iTween.MoveTo(rightGo, iTween.Hash("y", 4.8f, "easeType", "Linear", "time", 0.7f));
					yield return new WaitForSeconds(0.7f);
					rightGo.SetActive(false);
				} else {
					yield return new WaitForSeconds(0.1f);
					Vector3 start_p = leftMoveGo.transform.position;
					Transform buttonGoTransform = buttonGo.transform;
					// Slot numbers beyond the active ones are still found, because Transform.Find
					// also returns inactive children.
					time = Vector3.Distance(start_p, buttonGoTransform.Find((i-s_num).ToString()).position)/5.0f;
					iTween.MoveTo(leftMoveGo, iTween.Hash("position", buttonGo.transform.Find((i-s_num).ToString()).position, "easeType", "Linear", "speed", 5.0f));
					yield return new WaitForSeconds(time);
					// fishList holds only the fish that reached slots, in slot order, so its index
					// k corresponds to slot k+1.
					fishList.Add(leftMoveGo);
					leftMoveGo.transform.parent = buttonGo.transform;
				}
				// Stops the wobble and sets the fish upright again; its sorting order drops back
				// after the +1 that kept the moving fish on top.
				isMove = false;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
				leftMoveGo.transform.eulerAngles = Vector3.zero;
			}
			yield return new WaitForSeconds(0.3f);
			// Correct: slides the slot group to x 4 and lights the border's 58 upper and lower
			// points one every 0.03 s, about 1.74 s in all.
			if(right_num==s_num) {
				m_currentTestIsCorrect = true;
				iTween.MoveTo(buttonGo, iTween.Hash("x", 4, "easeType", "Linear", "speed", 5.0f));
				for(int i = 1; i<=58; i++) {
					borderGo.transform.Find("UpPoint/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("UpPoint/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
					borderGo.transform.Find("DownPoint/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("DownPoint/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.03f);
				}
			} else if(right_num>s_num) {
				m_currentTestIsCorrect = false;
				for(int i = left_num-right_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color = new Vector4(1, 0.02745098f, 0.1411765f, 1);
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = left_num-right_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = left_num-right_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = left_num-right_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			} else {
				m_currentTestIsCorrect = false;
				for(int i = left_num-s_num+1; i<=left_num-right_num; i++) {
					buttonGo.transform.Find(i.ToString() + "/Enter").GetComponent<SpriteRenderer>().color = new Vector4(1, 0.02745098f, 0.1411765f, 1);
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = left_num-s_num+1; i<=left_num-right_num; i++) {
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = left_num-s_num+1; i<=left_num-right_num; i++) {
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = left_num-s_num+1; i<=left_num-right_num; i++) {
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}
		} else if(typeArr[m_currentTest]=="addition") {
			// Hides right fish beyond the pick, turns slots left+1 to left+pick to face the way
			// right fish do, and resets slots 1 to left+right to the plain Fish sprite.
			for(int i = s_num+1; i<=10; i++) {
				rightFish.transform.Find(i.ToString()).gameObject.SetActive(false);
			}
			for(int i = left_num+1; i<=left_num+s_num; i++) {
				buttonGo.transform.Find(i.ToString()).eulerAngles = new Vector3(0, 180, 0);
			}
			for(int i = 1; i<=left_num+right_num; i++) {
				buttonGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
			}
			parentGo.transform.Find("Num").gameObject.SetActive(false);
			leftFish.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			List<GameObject> fishList = new List<GameObject>();
			// Fish 1 to left come from the left group and the rest from the right group as fish
			// i−left; fish i lands in slot i, so left fish fill the first slots.
			for(int i = 1; i<=left_num+s_num; i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				if(i<=left_num) {
					leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
					leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
					Vector3 enter_p = new Vector3(-3.4f, 0, 0);
					float time = Vector3.Distance(leftMoveGo.transform.position, enter_p)/5.0f;
					iTween.MoveTo(leftMoveGo, iTween.Hash("position", enter_p, "easeType", "Linear", "speed", 5.0f));
					yield return new WaitForSeconds(time);
					// From x -3.4 to -2 is 1.4 units, or 0.28 s at speed 5; the right side mirrors
					// this from 3.4 to 2.
					time = 0.28f;
					iTween.MoveTo(leftMoveGo, iTween.Hash("x", -2.0f, "easeType", "Linear", "speed", 5.0f));
					yield return new WaitForSeconds(time);
					time = Vector3.Distance(leftMoveGo.transform.position, buttonGo.transform.Find(i.ToString()).position)/5.0f;
					iTween.MoveTo(leftMoveGo, iTween.Hash("position", buttonGo.transform.Find(i.ToString()).position, "easeType", "Linear", "speed", 5.0f));
					yield return new WaitForSeconds(time);
					isMove = false;
					leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
					leftMoveGo.transform.eulerAngles = Vector3.zero;
					fishList.Add(leftMoveGo);
				} else {
					rightMoveGo = rightFish.transform.Find((i-left_num).ToString()).gameObject;
					rightMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
					Vector3 enter_p = new Vector3(3.4f, 0, 0);
					float time = Vector3.Distance(rightMoveGo.transform.position, enter_p)/5.0f;
					iTween.MoveTo(rightMoveGo, iTween.Hash("position", enter_p, "easeType", "Linear", "speed", 5.0f));
					yield return new WaitForSeconds(time);
					time = 0.28f;
					iTween.MoveTo(rightMoveGo, iTween.Hash("x", 2, "easeType", "Linear", "speed", 5.0f));
					yield return new WaitForSeconds(time);
					time = Vector3.Distance(rightMoveGo.transform.position, buttonGo.transform.Find(i.ToString()).position)/5.0f;
					iTween.MoveTo(rightMoveGo, iTween.Hash("position", buttonGo.transform.Find(i.ToString()).position, "easeType", "Linear", "speed", 5.0f));
					yield return new WaitForSeconds(time);
					isMove = false;
					rightMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
					// Right fish end mirrored, so they keep facing the way they swam in.
					rightMoveGo.transform.eulerAngles = new Vector3(0, 180, 0);
					fishList.Add(rightMoveGo);
				}
			}
			yield return new WaitForSeconds(0.3f);
			// Correct: lights the 56 points on each border strip, one every 0.03 s.
			if(right_num==s_num) {
				m_currentTestIsCorrect = true;
				for(int i = 1; i<=56; i++) {
					borderGo.transform.Find("Up/Point/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("Up/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
					borderGo.transform.Find("Down/Point/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("Down/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.03f);
				}
			} else if(right_num<s_num) {
				m_currentTestIsCorrect = false;
				for(int i = left_num+right_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color = new Vector4(1, 0.02745098f, 0.1411765f, 1);
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = left_num+right_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = left_num+right_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = left_num+right_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			} else {
				m_currentTestIsCorrect = false;
				for(int i = left_num+s_num+1; i<=left_num+right_num; i++) {
					buttonGo.transform.Find(i.ToString() + "/Enter").GetComponent<SpriteRenderer>().color = new Vector4(1, 0.02745098f, 0.1411765f, 1);
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = left_num+s_num+1; i<=left_num+right_num; i++) {
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = left_num+s_num+1; i<=left_num+right_num; i++) {
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = left_num+s_num+1; i<=left_num+right_num; i++) {
					buttonGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}
		} else {
			GameObject addFish = parentGo.transform.Find("AddFish").gameObject;
			GameObject subFish = parentGo.transform.Find("SubFish").gameObject;
			foreach(Transform child in rightFish.transform) {
				child.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Fish").GetComponent<SpriteRenderer>().sprite;
			}
			for(int i = 1; i<=addNum; i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = addFish.transform.Find(i.ToString()).gameObject;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
				Vector3 enter_p = new Vector3(-3.4f, 0, 0);
				float time = Vector3.Distance(leftMoveGo.transform.position, enter_p)/5.0f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position", enter_p, "easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds(time);
				time = 0.28f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("x", -2.0f, "easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds(time);
				time = Vector3.Distance(leftMoveGo.transform.position, leftFish.transform.Find((left_num+i).ToString()).position)/5.0f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position", leftFish.transform.Find((left_num+i).ToString()).position, "easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds(time);
				isMove = false;
				leftMoveGo.transform.eulerAngles = Vector3.zero;
				leftMoveGo.name = (left_num+i).ToString();
				Destroy(leftFish.transform.Find((left_num+i).ToString()).gameObject);
				leftMoveGo.transform.parent = leftFish.transform;
			}
			yield return new WaitForSeconds(0.3f);
			List<GameObject> fishList = new List<GameObject>();
			for(int i = 1; i<=left_num+addNum; i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
				Vector3 enter_p = new Vector3(2, 0, 0);
				float time = Vector3.Distance(leftMoveGo.transform.position, enter_p)/5.0f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("position", enter_p, "easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds(time);
				time = 0.34f;
				iTween.MoveTo(leftMoveGo, iTween.Hash("x", 3.7f, "easeType", "Linear", "speed", 5.0f));
				yield return new WaitForSeconds(time-0.1f);
				if(i<=subNum) {
					GameObject subFishGo = subFish.transform.Find(i.ToString()).gameObject;
					iTween.MoveTo(subFishGo, iTween.Hash("x", 3.7f, "y", 0, "easeType", "Linear", "time", 0.1f));
					yield return new WaitForSeconds(0.1f);
					subFishGo.transform.position = new Vector3(3.7f, 0, 0);
					leftMoveGo.transform.parent = subFishGo.transform;
					leftMoveGo.transform.localPosition = Vector3.zero;
					iTween.MoveTo(subFishGo, iTween.Hash("y", 4.8f, "easeType", "Linear", "time", 0.7f));
					yield return new WaitForSeconds(0.7f);
					subFishGo.SetActive(false);
				} else {
					yield return new WaitForSeconds(0.1f);
					time = Vector3.Distance(leftMoveGo.transform.position, rightFish.transform.Find((i-subNum).ToString()).position)/5.0f;
					iTween.MoveTo(leftMoveGo, iTween.Hash("position", rightFish.transform.Find((i-subNum).ToString()).position, "easeType", "Linear", "speed", 5.0f));
					yield return new WaitForSeconds(time);
					fishList.Add(leftMoveGo);
					leftMoveGo.transform.parent = rightFish.transform;
				}
				isMove = false;
				leftMoveGo.transform.GetComponent<SpriteRenderer>().sortingOrder -= 1;
				leftMoveGo.transform.eulerAngles = Vector3.zero;
			}
			if(left_num+addNum-subNum==right_num) {
				m_currentTestIsCorrect = true;
				iTween.MoveTo(rightFish, iTween.Hash("x", 4, "easeType", "Linear", "speed", 5.0f));
				for(int i = 1; i<=56; i++) {
					borderGo.transform.Find("Up/Point/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("Up/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
					borderGo.transform.Find("Down/Point/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("Down/Point/" + i.ToString() + "/Yellow").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.03f);
				}
			} else if(left_num+addNum-subNum>right_num) {
				m_currentTestIsCorrect = false;
				for(int i = right_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color = new Vector4(1, 0.02745098f, 0.1411765f, 1);
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = right_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = right_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = right_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			} else {
				m_currentTestIsCorrect = false;
				for(int i = left_num+addNum-subNum+1; i<=left_num+right_num; i++) {
					rightFish.transform.Find(i.ToString() + "/Enter").GetComponent<SpriteRenderer>().color = new Vector4(1, 0.02745098f, 0.1411765f, 1);
					rightFish.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = left_num+addNum-subNum+1; i<=left_num+right_num; i++) {
					rightFish.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = left_num+addNum-subNum+1; i<=left_num+right_num; i++) {
					rightFish.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = left_num+addNum-subNum+1; i<=left_num+right_num; i++) {
					rightFish.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}
		}
		// Hands the result to Finish; m_duringAnimation stays true until the next BuildSectionUI.
		Finish();
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// Success advances m_currentTest and reports progress as tests done over m_maxTest, so 2 of 5
	/// gives 0.4. Failure leaves the index unchanged, so building the scene again shows the same
	/// problem.
	/// </summary>
	private void Finish() {
		if(m_currentTestIsCorrect) {
			m_currentTest += 1;
			p_player.transform.position = p_beaconRight.transform.position;
			float percentage = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		} else {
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
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Rebuilds the scene for m_currentTest from scratch. The problem arrays are not redrawn, so
	/// the numbers stay those drawn at start.
	/// </summary>
	protected override void NewTest() {
		Destroy(parentGo);
		BuildSectionUI();
	}

	/// <summary>
	/// Rebuilds the current problem with the same numbers and is refused while an animation runs.
	/// Any pending tablet preview is cleared and the confirm button disarmed first.
	/// </summary>
	private void RedoCurrentTest() {
		if(m_duringAnimation)
			return;
		if(m_confirmedResult) {
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	private void InitBarrier() {
	}
}
