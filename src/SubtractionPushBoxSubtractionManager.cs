/*
 * Runs one fish-counting arithmetic section. It draws five subtraction or addition problems for
 * the current level, builds a scene of fish, nets and ten numbered answer fish for the current
 * problem, and waits for the player to pick an answer. MouseActions highlights answer fish on
 * hover. A press, or on tablets a press of the confirm button, starts the StartAnimation
 * coroutine, which moves the fish one by one while Update wobbles the moving one. It then judges
 * the pick, flashes the result and calls Finish. Every per-problem object hangs under one parent,
 * so NewTest can destroy the scene and rebuild it from the same arrays indexed by m_currentTest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SubtractionPushBoxSubtractionManager : SectionManager
{
	#region Properties
	/// <summary>
	/// Root object created by each BuildSectionUI call; the border, both fish groups and the answer
	/// buttons are parented here, so destroying it clears the whole problem.
	/// </summary>
	private GameObject parentGo;
	/// <summary>
	/// Frame whose point sprites turn yellow on a correct answer: a prefab copy for subtraction, or
	/// an empty holder with "Up" and "Down" copies for addition.
	/// </summary>
	private GameObject borderGo;
	/// <summary>
	/// Holder of the ten answer fish named "1" to "10"; code finds children by these names, and
	/// moved fish are reparented here as well.
	/// </summary>
	private GameObject buttonGo;
	/// <summary>
	/// Current tilt in degrees of the fish in transit; Update steps it by 1.5 per frame between
	/// -7.5 and 7.5.
	/// </summary>
	private float move_z;
	private string moveType;
	/// <summary>
	/// True only while StartAnimation has a fish in transit, which is the only time Update applies
	/// the wobble.
	/// </summary>
	private bool isMove;
	/// <summary>
	/// The fish StartAnimation is moving right now; both are cleared at each step so Update tilts
	/// only the current one.
	/// </summary>
	private GameObject leftMoveGo;
	private GameObject rightMoveGo;
	// 答案以左减右的形式展现 当为加法的时候 答案为num的加数
	private int[] leftNumArr;
	/// <summary>
	/// Parallel to leftNumArr and typeArr; all three are indexed by m_currentTest and filled once
	/// in InitGameVariables, so a redo shows the same numbers again.
	/// </summary>
	private int[] rightNumArr;
	private string[] typeArr;
	/// <summary>
	/// Problems per section; it sizes the arrays and is the denominator of the progress fraction in
	/// Finish.
	/// </summary>
	private int m_maxTest = 5;
	private int m_currentTest;
	/// <summary>
	/// Written by StartAnimation just before it calls Finish, which reads it to pick the success or
	/// failure path.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when an answer animation starts and cleared only by BuildSectionUI, so input and redo
	/// are ignored from the press until the next scene is built.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	private bool m_isDown;
	#endregion
	
	#region Prefabs
	private GameObject Section_Prefab;
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// On tablets, the answer fish last hovered or pressed; the confirm button submits this one.
	/// </summary>
	private GameObject	m_confirmedResult;
	#endregion
	
	#region Unity
	private void Start ()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		// Must run before BuildSectionUI, which indexes typeArr with m_currentTest;
		// LoadAssetBundle must likewise come first to supply Section_Prefab.
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	private void Update ()
	{
		// The wobble pauses while the section is blocked and resumes where it left off.
		if (isMove && !p_blocked) {
			if (moveType == "up") {
				move_z = move_z + 1.5f;
			} else {
				move_z = move_z - 1.5f;
			}
			// Starting from 0 going up the angle runs 1.5, 3 … 7.5, turns, runs down to -7.5 and
			// turns again, a 20-frame swing.
			if (move_z >= 7.5f) {
				moveType = "down";
			}
			if (move_z <= -7.5f) {
				moveType = "up";
			}
			if (leftMoveGo) {
				leftMoveGo.transform.eulerAngles = new Vector3(0, 0, move_z);
			}
			if (rightMoveGo) {
				// Right-hand fish are mirrored with a 180° Y rotation, so their tilt is applied on
				// top of that facing.
				rightMoveGo.transform.eulerAngles = new Vector3(0, 180, move_z);
			}
		}
	}
	#endregion
	
	#region SectionManager overrides
	protected override void LoadAssetBundle ()
	{
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
	}
	
	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		leftNumArr = new int[m_maxTest];
		rightNumArr = new int[m_maxTest];
		typeArr = new string[m_maxTest];
		for (int i=0; i<m_maxTest; i++) {
			if (m_currentLevel == 0) {
				// Integer Random.Range excludes its upper bound: level 0 gives a subtrahend of 1
				// or 2 and a minuend from one above it up to 7, so the answer is 1 to 6.
				rightNumArr[i] = Random.Range(1, 3);
				leftNumArr[i] = Random.Range(rightNumArr[i] + 1, 8);
				typeArr[i] = "subtraction";
			} else if (m_currentLevel == 1) {
				rightNumArr[i] = Random.Range(3, 5);
				leftNumArr[i] = Random.Range(rightNumArr[i] + 1, 8);
				typeArr[i] = "subtraction";
			} else if (m_currentLevel == 2) {
				// Both numbers are drawn independently here, so the answer runs from 1 (5 - 4) to
				// 8 (10 - 2).
				rightNumArr[i] = Random.Range(2, 5);
				leftNumArr[i] = Random.Range(5, 11);
				typeArr[i] = "subtraction";
			} else {
				// Above level 2 each problem is addition or subtraction with even odds.
				int num = Random.Range(0, 2);
				if (num == 0) {
					// 加法
					typeArr[i] = "addition";
					leftNumArr[i] = Random.Range(1, 8);
					// The second addend is 1 to 9 minus the first, so the sum never passes 9; a
					// first addend of 7 allows only 1 or 2.
					rightNumArr[i] = Random.Range(1, 10 - leftNumArr[i]);
				} else {
					// 减法
					typeArr[i] = "subtraction";
					rightNumArr[i] = Random.Range(1, 8);
					// The minuend runs from the subtrahend plus one up to 10, so the difference is
					// 1 to 9.
					leftNumArr[i] = Random.Range(rightNumArr[i] + 1, 11);
				}
			}
		}
	}
	
	private void InitAllfont ()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
	}
	
	private void InitiOSConfirmButton (Vector3 pos, Vector3 scale)
	{
	}
	#endregion
	
	#region BuildingSection
	protected override void BuildSectionUI ()
	{
		p_player.transform.position = new Vector3(-9, -3.04f, 0);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section1_Bg");
		// Clearing the gate here is what lets input back in after an answer animation.
		m_duringAnimation = false;
		move_z = 0;
		moveType = "up";
		isMove = false;
		parentGo = new GameObject("Parent");
		if (typeArr[m_currentTest] == "subtraction") {
			borderGo = GameObject.Instantiate(Section_Prefab.transform.Find("Border").gameObject);
			borderGo.name = "Border";
			borderGo.transform.parent = parentGo.transform;
			borderGo.transform.position = new Vector3(-3, 0, 0);
			GameObject LeftFish = new GameObject("LeftFish");
			LeftFish.transform.parent = parentGo.transform;
			for (int i=0; i<leftNumArr[m_currentTest]; i++) {
				GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.transform.GetComponent<SpriteRenderer>().sortingOrder += 1;
				go.name = (i + 1).ToString();
				go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;  
				// Integer division i / 3 picks the column (moving left) and i % 3 the row (moving
				// down); for example i = 4 lands at (-2.9, 0).
				go.transform.position = new Vector3(-2 - i / 3 * 0.9f, 0.9f - i % 3 * 0.9f, 0);
				go.transform.parent = LeftFish.transform;
			}
			GameObject RightFish = new GameObject("RightFish");
			RightFish.transform.parent = parentGo.transform;
			for (int i=0; i<rightNumArr[m_currentTest]; i++) {
				GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Fishnet").gameObject);
				go.name = (i + 1).ToString();
				// Nets are mirrored and laid out in two columns at x 0.5 and 2.0, rows stepping
				// down 0.9 from y -1.1; net i later catches left fish i.
				go.transform.eulerAngles = new Vector3(0, 180, 0);
				go.transform.position = new Vector3(0.5f + i % 2 * 1.5f, -1.1f - i / 2 * 0.9f, 0);
				go.transform.parent = RightFish.transform;
			}
			buttonGo = new GameObject("FishButton");
			buttonGo.transform.parent = parentGo.transform;
			float middle_x = 5;
			float all_distance = 2;
			int all_num = 2;
			// Two columns one unit apart centred on middle_x give x 4.5 or 5.5; i / all_num is
			// integer division, so the ten fish form five rows stepping down 0.9 from y 1.5.
			float distance = all_distance / all_num;
			for (int i=0; i<10; i++) {
				GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				go.transform.position = new Vector2(middle_x - distance * (all_num - 1) / 2 + i % all_num * distance, 1.5f - i / all_num * 0.9f);
				// The collider and OnMouseAction make each answer fish clickable; its name is the
				// number it stands for, which the mouse handlers parse.
				go.AddComponent<BoxCollider2D>();
				go.AddComponent<OnMouseAction>();
				go.transform.parent = buttonGo.transform;
				go.name = (i + 1).ToString();
			}
		} else if (typeArr[m_currentTest] == "addition") {
			borderGo = new GameObject("Border");
			borderGo.transform.parent = parentGo.transform;
			GameObject go1 = GameObject.Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			go1.name = "Up";
			go1.transform.position = new Vector3(0, 1, 0);
			go1.transform.parent = borderGo.transform;
			GameObject go2 = GameObject.Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			go2.name = "Down";
			go2.transform.position = new Vector3(0, -1, 0);
			// The lower frame copy is flipped about X so it mirrors the upper one.
			go2.transform.eulerAngles = new Vector3(180, 0, 0);
			go2.transform.parent = borderGo.transform;
			GameObject LeftFish = new GameObject("LeftFish");
			LeftFish.transform.parent = parentGo.transform;
			for (int i=0; i<leftNumArr[m_currentTest]; i++) {
				GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				var spr = go.transform.GetComponent<SpriteRenderer>();
				spr.sortingOrder += 1;
				go.name = (i + 1).ToString();
				go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;  
				// Left addends fill three columns going left from x -4.2, rows stepping down from
				// y 0.
				go.transform.position = new Vector3(-4.2f - i % 3 * 0.9f, 0 - i / 3 * 0.9f, 0);
				go.transform.parent = LeftFish.transform;
			}
			GameObject RightFish = new GameObject("RightFish");
			RightFish.transform.parent = parentGo.transform;
			for (int i=0; i<rightNumArr[m_currentTest]; i++) {
				GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				var spr = go.transform.GetComponent<SpriteRenderer>();
				spr.sortingOrder += 1;
				go.name = (i + 1).ToString();
				go.transform.eulerAngles = new Vector3(0, 180, 0);
				go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;  
				// Right addends mirror the left layout, going right from x 4.2.
				go.transform.position = new Vector3(4.2f + i % 3 * 0.9f, 0 - i / 3 * 0.9f, 0);
				go.transform.parent = RightFish.transform;
			}
			buttonGo = new GameObject("FishButton");
			buttonGo.transform.parent = parentGo.transform;
			float middle_x = 0;
			float all_distance = 4.7f;
			float all_num = 5;
			float distance = all_distance / all_num;
			for (int i=0; i<10; i++) {
				GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				// Five per row 0.94 apart centred on 0 give x -1.88, -0.94, 0, 0.94, 1.88; i / 5
				// picks the row, so fish 1 to 5 sit at y 0.6 and 6 to 10 at y -0.6.
				go.transform.position = new Vector2(middle_x - distance * (all_num - 1) / 2 + i % all_num * distance, 0.6f - i / 5 * 1.2f);
				go.AddComponent<BoxCollider2D>();
				go.AddComponent<OnMouseAction>();
				go.transform.parent = buttonGo.transform;
				go.name = (i + 1).ToString();
			}
		}
	}
	#endregion BuildingSection
	
	#region MouseActions
	private void iOSMouseActions (GameObject sender, string eventString)
	{
		// On tablets hovering only selects: the old highlight is cleared, the new one shown, and
		// the confirm button enabled.
		if (sender != p_iOSConfirmButton) {
			if (eventString == "enter") {
				if (m_confirmedResult) {
					MouseExit(m_confirmedResult);
				}
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			if (eventString == "down") {
				m_confirmedResult = sender;
			}
		}
		// A press on the confirm button submits the stored selection and hides the button again.
		if (sender == p_iOSConfirmButton && eventString == "down") {
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false);
		}
	}
	
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// While an answer animates, every event is dropped, including the base class handling.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}
		if (sender == p_redo) {
			if (eventString == "down") {
				RedoCurrentTest();
			}
		}
		// Children of the status bar are left to the base class handling above.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} else {
			if (eventString == "enter") {
				MouseEnter(sender);
			} else if (eventString == "down") {
				MouseDown(sender);
			} else if (eventString == "up") {
				
			} else {
				MouseExit(sender);
			}
		}
	}
	
	private void MouseDown (GameObject sender)
	{
		StartCoroutine(StartAnimation(sender));
	}
	
	private void MouseExit (GameObject sender)
	{
		m_isDown = false;
		// Hides the highlights of fish 1 up to the sender's number; int.Parse requires the sender
		// to be named with a number.
		for (int i=1; i<=int.Parse(sender.name);i++) {
			buttonGo.transform.Find(i + "/Enter").gameObject.SetActive(false);
		}
	}
	
	private void MouseEnter (GameObject sender)
	{
		m_isDown = true;
		// All highlights are cleared first so moving from a higher fish to a lower one leaves none
		// behind; hovering "4" then lights fish 1 to 4.
		foreach (Transform item in buttonGo.transform) {
			item.Find("Enter").gameObject.SetActive(false);
		}
		for (int i=1; i<=int.Parse(sender.name);i++) {
			buttonGo.transform.Find(i + "/Enter").gameObject.SetActive(true);
		}
	}
	#endregion
	
	#region Animations
	private IEnumerator StartAnimation (GameObject sender)
	{
		MouseExit(sender);
		m_duringAnimation = true;
		int s_num = int.Parse(sender.name);
		int left_num = leftNumArr[m_currentTest];
		int right_num = rightNumArr[m_currentTest];
		GameObject leftFish = parentGo.transform.Find("LeftFish").gameObject;
		GameObject rightFish = parentGo.transform.Find("RightFish").gameObject;
		// Answer fish above the choice are hidden, so picking 3 leaves only slots 1 to 3 visible;
		// moving fish can still land on the hidden slots' positions.
		for (int i=s_num + 1; i <= 10; i++) {
			buttonGo.transform.Find(i.ToString()).gameObject.SetActive(false);
		}
		if (typeArr[m_currentTest] == "subtraction") {
			yield return new WaitForSeconds(0.2f);
			List<GameObject> fishList = new List<GameObject>();
			for (int i=1; i<=left_num; i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
				var spr = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				spr.sortingOrder += 1;
				Vector3 enter_p = new Vector3(-1.2f, 0, 0);
				// Dividing the distance by the tween speed of 5 makes the wait end as the fish
				// arrives.
				float time = Vector3.Distance(leftMoveGo.transform.position, enter_p) / 5;
				iTween.MoveTo(leftMoveGo, iTween.Hash(
					"position", enter_p,
					"easeType", "Linear",
					"speed", 5f
				));
				yield return new WaitForSeconds(time);
				time = 0.34f;
				iTween.MoveTo(leftMoveGo, iTween.Hash(
					"x", 0.5f,
					"easeType", "Linear",
					"speed", 5f
				));
				// Covering the 1.7 units from -1.2 to 0.5 at speed 5 takes 0.34 s; waiting 0.1 s
				// less lets net i start its 0.1 s move so both meet at x 0.5.
				yield return new WaitForSeconds(time - 0.1f);
				// The first right_num fish are caught by nets; every later one goes to an answer
				// slot.
				if (i <= right_num) {
					GameObject go = rightFish.transform.Find(i.ToString()).gameObject;
					iTween.MoveTo(go, iTween.Hash(
						"x", 0.5f,
						"y", 0,
						"easeType", "Linear",
						"time", 0.1f
					));
					yield return new WaitForSeconds(0.1f);
					go.transform.position = new Vector3(0.5f, 0, 0);
					// After snapping the net into place, the fish is parented to it so both rise
					// to y 4.8 together before the net is hidden.
					leftMoveGo.transform.parent = go.transform;
					leftMoveGo.transform.localPosition = Vector3.zero;
					iTween.MoveTo(go, iTween.Hash(
						"y", 4.8f,
						"easeType", "Linear",
						"time", 0.7f
					));
					yield return new WaitForSeconds(0.7f);
					go.SetActive(false);
				} else {
					yield return new WaitForSeconds(0.1f);
					// A leftover fish i fills slot i - right_num; with 7 fish and 2 nets, fish 3
					// to 7 take slots 1 to 5.
					time = Vector3.Distance(leftMoveGo.transform.position, buttonGo.transform.Find((i - right_num).ToString()).position) / 5;
					iTween.MoveTo(leftMoveGo, iTween.Hash(
						"position", buttonGo.transform.Find((i - right_num).ToString()).position,
						"easeType", "Linear",
						"speed", 5f
					));
					yield return new WaitForSeconds(time);
					fishList.Add(leftMoveGo);
					leftMoveGo.transform.parent = buttonGo.transform;
				}
				isMove = false;
				// The moved fish gets back its sorting order and an upright rotation once it has
				// landed.
				spr = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				spr.sortingOrder -= 1;
				leftMoveGo.transform.eulerAngles = Vector3.zero;
			}
			yield return new WaitForSeconds(0.3f);
			if (left_num - right_num == s_num) {
				m_currentTestIsCorrect = true;
				// On a correct pick the whole answer group slides to x 4 and the 58 border points
				// turn yellow one after another, 0.03 s apart.
				iTween.MoveTo(buttonGo, iTween.Hash(
					"x", 4,
					"easeType", "Linear",
					"speed", 5f
				));
				for (int i=1; i<=58; i++) {
					borderGo.transform.Find("UpPoint/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("UpPoint/" + i.ToString()+ "/Yellow").gameObject.SetActive(true);
					borderGo.transform.Find("DownPoint/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("DownPoint/" + i.ToString()+ "/Yellow").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.03f);
				}
			} else if (left_num - right_num > s_num) {
				m_currentTestIsCorrect = false;
				// Picked too few: list entries from index s_num on are the fish beyond the chosen
				// slots; with answer 5 and pick 3, the fish in slots 4 and 5 flash twice.
				for (int i=s_num;i < fishList.Count;i++) {
					fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color = new Vector4(1, 0.02745098f, 0.1411765f, 1);
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for (int i=s_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for (int i=s_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for (int i=s_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			} else {
				m_currentTestIsCorrect = false;
				// Picked too many: slots from answer + 1 to s_num flash, for example slots 6 and 7
				// when the answer is 5 and the pick 7; these slots are still shown.
				for (int i=left_num - right_num + 1;i <= s_num;i++) {
					buttonGo.transform.Find(i + "/Enter").GetComponent<SpriteRenderer>().color = new Vector4(1, 0.02745098f, 0.1411765f, 1);
					buttonGo.transform.Find(i + "/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for (int i=left_num - right_num + 1; i<=s_num; i++) {
					buttonGo.transform.Find(i + "/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for (int i=left_num - right_num + 1; i<=s_num; i++) {
					buttonGo.transform.Find(i + "/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for (int i=left_num - right_num + 1; i<=s_num; i++) {
					buttonGo.transform.Find(i + "/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}
		} else if (typeArr[m_currentTest] == "addition") {
			// When the pick reaches past the first addend, the slots the right-hand fish will fill
			// are mirrored to face the same way as those fish.
			if (s_num > left_num) {
				for (int i=left_num + 1; i<= left_num + right_num; i++) {
					buttonGo.transform.Find(i.ToString()).eulerAngles = new Vector3(0, 180, 0);
				}
			}
			yield return new WaitForSeconds(0.2f);
			List<GameObject> fishList = new List<GameObject>();
			// Left fish come first, then right fish; fish i always lands on slot i, so right fish
			// fill slots left_num + 1 to left_num + right_num.
			for (int i=1; i<= left_num + right_num; i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				if (i <= left_num) {
					leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
					var spr = leftMoveGo.transform.GetComponent<SpriteRenderer>();
					spr.sortingOrder += 1;
					Vector3 enter_p = new Vector3(-3.4f, 0, 0);
					float time = Vector3.Distance(leftMoveGo.transform.position, enter_p) / 5;
					iTween.MoveTo(leftMoveGo, iTween.Hash(
						"position", enter_p,
						"easeType", "Linear",
						"speed", 5f
					));
					yield return new WaitForSeconds(time);
					// 0.28 s is the time to cover the 1.4 units from -3.4 to -2 at speed 5, so no
					// extra wait is needed.
					time = 0.28f;
					iTween.MoveTo(leftMoveGo, iTween.Hash(
						"x", -2f,
						"easeType", "Linear",
						"speed", 5f
					));
					yield return new WaitForSeconds(time);
					time = Vector3.Distance(leftMoveGo.transform.position, buttonGo.transform.Find(i.ToString()).position) / 5;
					iTween.MoveTo(leftMoveGo, iTween.Hash(
						"position", buttonGo.transform.Find(i.ToString()).position,
						"easeType", "Linear",
						"speed", 5f
					));
					yield return new WaitForSeconds(time);
					isMove = false;
					spr = leftMoveGo.transform.GetComponent<SpriteRenderer>();
					spr.sortingOrder -= 1;
					leftMoveGo.transform.eulerAngles = Vector3.zero;
					fishList.Add(leftMoveGo);
				} else {
					rightMoveGo = rightFish.transform.Find((i - left_num).ToString()).gameObject;
					var spr = rightMoveGo.transform.GetComponent<SpriteRenderer>();
					spr.sortingOrder+=1;
					Vector3 enter_p = new Vector3(3.4f, 0, 0);
					float time = Vector3.Distance(rightMoveGo.transform.position, enter_p) / 5;
					iTween.MoveTo(rightMoveGo, iTween.Hash(
						"position", enter_p,
						"easeType", "Linear",
						"speed", 5f
					));
					yield return new WaitForSeconds(time);
					time = 0.28f;
					iTween.MoveTo(rightMoveGo, iTween.Hash(
						"x", 2, 
						"easeType", "Linear",
						"speed", 5f
					));
					yield return new WaitForSeconds(time);
					time = Vector3.Distance(rightMoveGo.transform.position, buttonGo.transform.Find(i.ToString()).position) / 5;
					iTween.MoveTo(rightMoveGo, iTween.Hash(
						"position", buttonGo.transform.Find(i.ToString()).position,
						"easeType", "Linear",
						"speed", 5f
					));
					yield return new WaitForSeconds(time);
					isMove = false;
					spr = rightMoveGo.transform.GetComponent<SpriteRenderer>();
					spr.sortingOrder-=1;
					// Right-hand fish keep their mirrored facing after landing.
					rightMoveGo.transform.eulerAngles = new Vector3(0, 180, 0);
					fishList.Add(rightMoveGo);
				}
			}
			yield return new WaitForSeconds(0.3f);
			// Same three outcomes as subtraction, judged against the sum, with 56 points under
			// "Up/Point" and "Down/Point".
			if (left_num + right_num == s_num) {
				m_currentTestIsCorrect = true;
				for (int i=1; i<=56; i++) {
					borderGo.transform.Find("Up/Point/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("Up/Point/" + i.ToString()+ "/Yellow").gameObject.SetActive(true);
					borderGo.transform.Find("Down/Point/" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("Down/Point/" + i.ToString()+ "/Yellow").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.03f);
				}
			} else if (left_num + right_num > s_num) {
				m_currentTestIsCorrect = false;
				for (int i=s_num;i < fishList.Count;i++) {
					fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color = new Vector4(1, 0.02745098f, 0.1411765f, 1);
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for (int i=s_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for (int i=s_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for (int i=s_num; i<fishList.Count; i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			} else {
				m_currentTestIsCorrect = false;
				for (int i=left_num + right_num + 1; i<=s_num;i++) {
					buttonGo.transform.Find(i + "/Enter").GetComponent<SpriteRenderer>().color = new Vector4(1, 0.02745098f, 0.1411765f, 1);
					buttonGo.transform.Find(i + "/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for (int i=left_num + right_num + 1; i<=s_num; i++) {
					buttonGo.transform.Find(i + "/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for (int i=left_num + right_num + 1; i<=s_num; i++) {
					buttonGo.transform.Find(i + "/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for (int i=left_num + right_num + 1; i<=s_num; i++) {
					buttonGo.transform.Find(i + "/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}
		}
		// Finish runs only after the feedback has played; the 0.5 s wait after it delays nothing
		// else in this coroutine.
		Finish();
		yield return new WaitForSeconds(0.5f);
	}
	#endregion Animations
	
	#region Completing Section
	private void Finish ()
	{
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			p_player.transform.position = p_beaconRight.transform.position;
			// Progress after the increment, e.g. the second correct answer gives 2 / 5 = 0.4.
			float status_current = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(status_current);
		} else {
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure();
		}
	}
	
	private IEnumerator WaitOnFailure ()
	{
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}
	
	private void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure ();
	}
	#endregion Completing Section
	
	#region Reset Methods
	protected override void NewTest ()
	{
		// Destroying the parent removes every object of the old problem before the scene for
		// m_currentTest is built.
		Destroy(parentGo);
		BuildSectionUI();
	}
	
	private void RedoCurrentTest ()
	{
		// A redo pressed during an answer animation is ignored.
		if (m_duringAnimation) {
			return;
		}
		if (m_confirmedResult) {
			// Clears any highlight from a tablet selection and hides the confirm button before
			// rebuilding.
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		// m_currentTest is unchanged and the arrays are not redrawn, so the rebuilt scene shows
		// the same problem.
		NewTest();
	}
	#endregion Reset Methods
	
	#region Init Methods
	private void InitBarrier ()
	{
	}
	#endregion Init Methods
}
