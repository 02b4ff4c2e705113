/*
 * Runs five rounds of a fish counting exercise. In subtraction rounds, nets catch red fish. In
 * addition rounds, fish from two sides gather. Each time the learner answers by picking one of ten
 * numbered fish. Start loads the prefab, draws every round's operands at once and builds round
 * zero. MouseActions highlights fish on hover and, on a press, starts the StartAnimation
 * coroutine, which moves the fish, compares the picked count with the true result, flashes any
 * mismatch in red and calls Finish. Finish advances m_currentTest only on a correct answer, and
 * NewTest destroys the round's objects and rebuilds them from the arrays at that index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UnderstandingPushBoxSubtractionManager : SectionManager {
	/// <summary>
	/// Root of every object built for a round, so NewTest can remove the whole round with one
	/// Destroy.
	/// </summary>
	private GameObject parentGo;
	private GameObject borderGo;
	private GameObject buttonGo;
	/// <summary>
	/// Current wobble angle in degrees for the moving fish; moveType gives its direction and isMove
	/// gates it in Update.
	/// </summary>
	private float move_z;
	private string moveType;
	private bool isMove;
	/// <summary>
	/// The fish StartAnimation is moving right now; Update rotates it, and the coroutine sets both
	/// fields to null before each fish.
	/// </summary>
	private GameObject leftMoveGo;
	private GameObject rightMoveGo;
	/// <summary>
	/// Operands and operation per round, all indexed by m_currentTest and filled once in
	/// InitGameVariables.
	/// </summary>
	private int[] leftNumArr;
	private int[] rightNumArr;
	private string[] typeArr;
	/// <summary>
	/// Index of the current round; Finish increments it only after a correct answer, so a wrong
	/// answer replays the same operands.
	/// </summary>
	private int m_currentTest;
	private int m_maxTest=5;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Blocks all input while the coroutine runs; only BuildSectionUI sets it back to false, so
	/// input resumes when a round is rebuilt.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Set true by MouseEnter and false by MouseExit.
	/// </summary>
	private bool m_isDown;

	private GameObject Section_Prefab;

	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// On tablets, the number fish last entered or pressed; the confirm button submits this fish as
	/// the answer.
	/// </summary>
	private GameObject m_confirmedResult;

	/// <summary>
	/// The order matters. LoadAssetBundle sets Section_Prefab and InitGameVariables fills the
	/// arrays, and BuildSectionUI needs both, read at index m_currentTest.
	/// </summary>
	void Start() {
		BuildCommonUI ();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	void Update() {
		// The angle moves 1.5 degrees per frame and reverses at ±7.5, e.g. 6 → 7.5 flips to down,
		// next frame 6, so a full swing takes about ten frames whatever the frame time.
		if(isMove && !p_blocked) {
			if(moveType == "up") {
				move_z += 1.5f;
			} else {
				move_z -= 1.5f;
			}
			if(move_z>=7.5f) {
				moveType = "down";
			}
			if(move_z<=-7.5f) {
				moveType = "up";
			}
			if(leftMoveGo) {
				leftMoveGo.transform.eulerAngles = new Vector3(0,0,move_z);
			}

			if(rightMoveGo) {
				// The 180 degree Y rotation keeps a mirrored right-side fish facing the same way
				// while it wobbles.
				rightMoveGo.transform.eulerAngles = new Vector3(0,180,move_z);
			}
		}
	}

	// Load game specific asset bundle
	protected override void LoadAssetBundle() {
		// BuildSectionUI and StartAnimation look up the child templates Border, Border1, Fish,
		// RedFish and Fishnet by name inside this prefab.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section1_Prefab");
	}
		

	// Init variables
	protected override void InitGameVariables() {
		// Random.Range with ints excludes its upper bound, so every range below stops one short of
		// its second argument.
		m_currentLevel = GameController.Instance.currentLevel;
		leftNumArr = new int[m_maxTest];
		rightNumArr = new int[m_maxTest];
		typeArr = new string[m_maxTest];

		for(int i=0;i<m_maxTest;i++) {
			// Level 0: right is 1–2 and left is right+1 to 5, e.g. right 2 gives left 3–5, so the
			// difference is always at least 1.
			if(m_currentLevel==0) {
				rightNumArr[i] = UnityEngine.Random.Range(1,3);
				leftNumArr[i] = UnityEngine.Random.Range(rightNumArr[i]+1,6);
				typeArr[i] = "subtraction";
			} else if(m_currentLevel==1) {
				// Levels 1 and 2 draw the same ranges: right is 1–4 and left runs from right+1 to
				// 5, giving differences of 1 to 4.
				rightNumArr[i] = UnityEngine.Random.Range(1,5);
				leftNumArr[i] = UnityEngine.Random.Range(rightNumArr[i]+1,6);
				typeArr[i] = "subtraction";
			} else if(m_currentLevel==2) {
				rightNumArr[i] = UnityEngine.Random.Range(1,5);
				leftNumArr[i] = UnityEngine.Random.Range(rightNumArr[i]+1,6);
				typeArr[i] = "subtraction";
			} else {
				// Higher levels choose addition or subtraction with equal chance. For addition,
				// sum is 2–5 and left is 1 to sum−1, so right = sum−left is at least 1, e.g. sum
				// 4, left 3, right 1.
				int n = UnityEngine.Random.Range(0,2);
				if(n==0) {
					typeArr[i] = "addition";
					int sum = UnityEngine.Random.Range(2,6);
					leftNumArr[i] = UnityEngine.Random.Range(1,sum);
					rightNumArr[i] = sum-leftNumArr[i];
				} else {
					typeArr[i] = "subtraction";
					rightNumArr[i] = UnityEngine.Random.Range(1,5);
					leftNumArr[i] = UnityEngine.Random.Range(rightNumArr[i]+1,6);
				}
			}
		}

	}


	void InitAllfont() {
		Font kaitiFont = ResourceManager.Instance.defaultChineseFont;
	}

	void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {

	}


	protected override void BuildSectionUI() {
		// Also clears m_duringAnimation and the wobble state, which re-enables input for the new
		// or repeated round.
		p_player.transform.position = new Vector3(-9,-3.04f,0);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section1_Bg");
		m_duringAnimation = false;
		move_z = 0;
		moveType = "up";
		isMove = false;
		parentGo = new GameObject("Parent");

		// Subtraction layout: red fish on the left, nets on the right and a two-column stack of
		// answer fish at x 5.
		if(typeArr[m_currentTest]=="subtraction") {
			borderGo = Instantiate(Section_Prefab.transform.Find("Border").gameObject);
			borderGo.name = "Border";
			borderGo.transform.parent = parentGo.transform;	
			borderGo.transform.position = new Vector3(-3,0,0);		

			GameObject leftFish = new GameObject("LeftFish");
			leftFish.transform.parent = parentGo.transform;
			for(int i=0; i<leftNumArr[m_currentTest]; i++) {
				GameObject fish = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				fish.GetComponent<SpriteRenderer>().sortingOrder += 1;
				fish.name = (i+1).ToString();
				fish.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				// Integer division sets the column and the remainder sets the row, three fish to a
				// column running leftward, e.g. i=4 → x=-2.9, y=0.
				fish.transform.position = new Vector3(-2-i/3*0.9f,0.9f-i%3*0.9f,0);
				fish.transform.parent = leftFish.transform;
			}

			GameObject rightFish = new GameObject("RightFish");
			rightFish.transform.parent = parentGo.transform;
			for(int i=0; i<rightNumArr[m_currentTest]; i++) {
				GameObject fish = Instantiate(Section_Prefab.transform.Find("Fishnet").gameObject);
				fish.name = (i+1).ToString();
				fish.transform.eulerAngles = new Vector3(0,180,0);
				// The nets sit two to a row, e.g. i=3 → x=2.0, y=-2.0.
				fish.transform.position = new Vector3(0.5f+i%2*1.5f,-1.1f-i/2*0.9f,0);
				fish.transform.parent = rightFish.transform;
			}

			// Each of the ten answer fish is named 1 to 10 and gets a collider and OnMouseAction,
			// so handlers get the picked count from int.Parse(sender.name).
			buttonGo = new GameObject("FishButton");
			buttonGo.transform.parent = parentGo.transform;
			float x = 5;
			float w = 2.0f;
			int num = 2;
			float dw = w/num;
			for(int i=0;i<10;i++) {
				GameObject fish = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				// With dw 1 the two columns are centred on x 5 at 4.5 and 5.5, rows 0.9 apart,
				// e.g. i=3 → (5.5, 0.6).
				fish.transform.position = new Vector3(x-dw*(num-1)/2+i%num*dw,1.5f-i/num*0.9f);
				fish.AddComponent<BoxCollider2D>();
				fish.AddComponent<OnMouseAction>();
				fish.transform.parent = buttonGo.transform;
				fish.name = (i+1).ToString();
			}
		} else if(typeArr[m_currentTest]=="addition") {
			// The addition border is an empty parent holding two Border1 copies named Up and Down,
			// the lower one flipped about X; StartAnimation later finds points under Up/Point and
			// Down/Point.
			borderGo = new GameObject("Border");
			borderGo.transform.parent = parentGo.transform;	
			GameObject upBorder = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			upBorder.name = "Up";
			upBorder.transform.position = new Vector3(0,1,0);
			upBorder.transform.parent = borderGo.transform;	

			GameObject downBorder = Instantiate(Section_Prefab.transform.Find("Border1").gameObject);
			downBorder.name = "Down";
			downBorder.transform.position = new Vector3(0,-1,0);
			downBorder.transform.eulerAngles = new Vector3(180,0,0);
			downBorder.transform.parent = borderGo.transform;	

			GameObject leftFish = new GameObject("LeftFish");
			leftFish.transform.parent = parentGo.transform;
			for(int i=0; i<leftNumArr[m_currentTest]; i++) {
				GameObject fish = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				SpriteRenderer sr = fish.transform.GetComponent<SpriteRenderer>();
				sr.sortingOrder += 1;
				fish.name = (i+1).ToString();
				fish.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				// Left fish form columns three wide going leftward from x -4.2 and rows going
				// down, e.g. i=4 → (-5.1, -0.9).
				fish.transform.position = new Vector3(-4.2f-i%3*0.9f,0-i/3*0.9f,0);
				fish.transform.parent = leftFish.transform;
			}

			GameObject rightFish = new GameObject("RightFish");
			rightFish.transform.parent = parentGo.transform;
			for(int i=0; i<rightNumArr[m_currentTest]; i++) {
				GameObject fish = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				SpriteRenderer add = fish.transform.GetComponent<SpriteRenderer>();
				add.sortingOrder += 1;
				fish.name = (i+1).ToString();
				fish.transform.eulerAngles = new Vector3(0,180,0);
				fish.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("RedFish").GetComponent<SpriteRenderer>().sprite;
				// Right fish mirror the left ones from x 4.2, and each is turned 180 on Y to face
				// inward.
				fish.transform.position = new Vector3(4.2f+i%3*0.9f,0-i/3*0.9f,0);
				fish.transform.parent = rightFish.transform;
			}

			buttonGo = new GameObject("FishButton");
			buttonGo.transform.parent = parentGo.transform;
			float x = 0;
			float w = 4.7f;
			// Five columns 0.94 apart centred on x 0 across two rows, e.g. i=7 → column 2 at x 0,
			// row 1 at y -0.6.
			float num = 5;
			float dw = w/num;
			for(int i=0;i<10;i++) {
				GameObject fish = Instantiate(Section_Prefab.transform.Find("Fish").gameObject);
				fish.transform.position = new Vector3(x-dw*(num-1)/2+i%num*dw,0.6f-i/5*1.2f);
				fish.AddComponent<BoxCollider2D>();
				fish.AddComponent<OnMouseAction>();
				fish.transform.parent = buttonGo.transform;
				fish.name = (i+1).ToString();
			}
		}

	}


	/// <summary>
	/// Tablets use two steps: entering a number fish highlights it and stores it, which enables
	/// confirm, and pressing confirm submits the stored fish.
	/// </summary>
	private void iOSMouseActions(GameObject sender,string eventString) {
		if(sender!=p_iOSConfirmButton) {
			if(eventString=="enter") {
				if(m_confirmedResult) {
					MouseExit (m_confirmedResult);
				}
				MouseEnter (sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			if(eventString=="down") {
				// Pressing a number fish on a tablet only records it; no animation starts until
				// confirm is pressed.
				m_confirmedResult = sender;
			}
		}
		if(sender==p_iOSConfirmButton) {
			if(eventString=="down") {
				MouseDown (m_confirmedResult);
				ChangeiOSConfirmButton(false);
			}
		}
	}

	protected override void MouseActions(GameObject sender,string eventString) {
		// Returns before the base handler, so no event at all, redo included, is processed while a
		// round is animating.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender,eventString);
		if (p_blocked) {
			return;
		}

		if (sender == p_redo) {
			if (eventString == "down") {
				RedoCurrentTest ();
			}
		}

		// Status bar children are left to the base handler alone.
		if(sender.transform.parent==p_statusBar.transform) {
			return;
		}

		// Special case: iOS screen aspect ratio
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {
			// Other devices answer at once: hover highlights, a press submits, "up" is ignored and
			// any other event counts as an exit.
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

	void MouseDown(GameObject sender) {
		StartCoroutine(StartAnimation(sender));
	}

	void MouseExit(GameObject sender) {
		// Clears the highlight on fish 1 to N, where N is the sender's number; a sender whose name
		// is not an integer would make int.Parse throw.
		m_isDown = false;
		for(int i=1;i<=int.Parse(sender.name);i++) {
			buttonGo.transform.Find(i+"/Enter").gameObject.SetActive(false);
		}
	}

	void MouseEnter(GameObject sender) {
		m_isDown = true;
		// Clears all ten first, so moving from a higher number to a lower one leaves no stale
		// highlight; then lights 1 to N, e.g. fish 3 lights 1, 2 and 3.
		foreach(Transform trans in buttonGo.transform) {
			trans.Find("Enter").gameObject.SetActive(false);
		}
		for(int i=1;i<=int.Parse(sender.name);i++) {
			buttonGo.transform.Find(i+"/Enter").gameObject.SetActive(true);
		}
	}

	private IEnumerator StartAnimation(GameObject sender) {
		// Clears the hover highlight before the fish start moving.
		MouseExit(sender);
		m_duringAnimation = true;
		int s_num = int.Parse(sender.name);
		int left_num = leftNumArr[m_currentTest];
		int right_num = rightNumArr[m_currentTest];
		GameObject leftFish = parentGo.transform.Find("LeftFish").gameObject;
		GameObject rightFish = parentGo.transform.Find("RightFish").gameObject;
		// Hides every answer slot above the pick, e.g. choosing 4 hides 5 to 10, so only the
		// chosen count of slots stays visible.
		for(int i=s_num+1;i<=10;i++) {
			buttonGo.transform.Find(i.ToString()).gameObject.SetActive(false);
		}
		if(typeArr[m_currentTest]=="subtraction") {
			yield return new WaitForSeconds(0.2f);
			List<GameObject> fishList = new List<GameObject>();
			// Fish go one at a time; each wait matches the iTween travel time, because speed 5
			// means distance/5 seconds.
			for(int i=1;i<=left_num;i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;
				leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
				SpriteRenderer sr = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				sr.sortingOrder += 1;

				// 第一段动画
				Vector3 enter_p = new Vector3(-1.2f,0,0);
				// E.g. from (-2, 0.9) to (-1.2, 0) the distance is about 1.2, so the wait is about
				// 0.24 s.
				float time = Vector3.Distance(leftMoveGo.transform.position,enter_p)/5;
				iTween.MoveTo(leftMoveGo,iTween.Hash("position",enter_p,"easeType","Linear","speed",5f));
				yield return new WaitForSeconds(time);
				// 第二段动画
				time = 0.34f;

				iTween.MoveTo(leftMoveGo,iTween.Hash("x",0.5f,"easeType","Linear","speed",5f));
				// Waits 0.1 s less than the nominal 0.34 so the net's 0.1 s catch move below
				// finishes together with the fish.
				yield return new WaitForSeconds(time-0.1f);

				// 被吃掉
				if(i<=right_num) {
					GameObject go = rightFish.transform.Find(i.ToString()).gameObject;
					iTween.MoveTo(go,iTween.Hash("x",0.5f,"y",0,"easeType","Linear","time",0.1f));
					yield return new WaitForSeconds(0.1f);
					go.transform.position = new Vector3(0.5f,0,0);
					leftMoveGo.transform.parent = go.transform;
					leftMoveGo.transform.localPosition = Vector3.zero;
					iTween.MoveTo(go,iTween.Hash("y",4.8f,"easeType","Linear","time",0.7f));
					yield return new WaitForSeconds(0.7f);
					go.SetActive(false);
				} else {
					yield return new WaitForSeconds(0.1f);
					// Survivors fill the answer slots in order, e.g. left 5 and right 2 send fish
					// 3, 4 and 5 to slots 1, 2 and 3.
					time = Vector3.Distance(leftMoveGo.transform.position,buttonGo.transform.Find((i-right_num).ToString()).position)/5;
					iTween.MoveTo(leftMoveGo,iTween.Hash("position",buttonGo.transform.Find((i-right_num).ToString()).position,"easeType","Linear","speed",5f));
					yield return new WaitForSeconds(time);
					// fishList[k] therefore sits in slot k+1, which the too-few branch relies on.
					fishList.Add(leftMoveGo);
					leftMoveGo.transform.parent = buttonGo.transform;
				}
				// 第三段动画
				isMove = false;
				sr = leftMoveGo.transform.GetComponent<SpriteRenderer>();
				sr.sortingOrder -= 1;
				leftMoveGo.transform.eulerAngles = Vector3.zero;
			}
			yield return new WaitForSeconds(0.3f);
			// 显示结果

			if(left_num-right_num == s_num) { // 正确
				m_currentTestIsCorrect = true;
				iTween.MoveTo(buttonGo,iTween.Hash("x",4,"easeType","Linear","speed",5f));
				for(int i=1;i<=58;i++) {
					borderGo.transform.Find("UpPoint/"+i).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("UpPoint/"+i+"/Yellow").gameObject.SetActive(true);
					borderGo.transform.Find("DownPoint/"+i).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("DownPoint/"+i+"/Yellow").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.03f);
				}
			} else if(left_num-right_num > s_num) { // 数量不足
				m_currentTestIsCorrect = false;
				for(int i=s_num;i<fishList.Count;i++) {
					fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color = new Vector4(255/255f,7/255f,36/255f,1);
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=s_num;i<fishList.Count;i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=s_num;i<fishList.Count;i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=s_num;i<fishList.Count;i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			} else { // 数量过多
				m_currentTestIsCorrect = false;
				for(int i=left_num-right_num+1;i<=s_num;i++) {
					buttonGo.transform.Find(i+"/Enter").GetComponent<SpriteRenderer>().color = new Vector4(255/255f,7/255f,36/255f,1);
					buttonGo.transform.Find(i+"/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=left_num-right_num+1;i<=s_num;i++) {
					buttonGo.transform.Find(i+"/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=left_num-right_num+1;i<=s_num;i++) {
					buttonGo.transform.Find(i+"/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=left_num-right_num+1;i<=s_num;i++) {
					buttonGo.transform.Find(i+"/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			} 
		} else if(typeArr[m_currentTest]=="addition") {
			// When the pick exceeds left_num, the slots that will take right-side fish are turned
			// to match those fish's mirrored facing.
			if(s_num>left_num) {
				for(int i=left_num+1;i<=left_num+right_num;i++) {
					buttonGo.transform.Find(i.ToString()).eulerAngles = new Vector3(0,180,0);
				}
			}
			yield return new WaitForSeconds(0.2f);
			List<GameObject> fishList = new List<GameObject>();
			// Indices up to left_num take left fish and the rest take right fish i-left_num into
			// slot i, e.g. left 2 and right 3 send right fish 1 to 3 into slots 3 to 5.
			for(int i=1;i<=left_num+right_num;i++) {
				rightMoveGo = null;
				leftMoveGo = null;
				isMove = true;

				if(i<=left_num) {
					leftMoveGo = leftFish.transform.Find(i.ToString()).gameObject;
					SpriteRenderer sr = leftMoveGo.transform.GetComponent<SpriteRenderer>();
					sr.sortingOrder += 1;
					// 第一段动画
					Vector3 enter_p = new Vector3(-3.4f,0,0);
					float time = Vector3.Distance(leftMoveGo.transform.position,enter_p)/5;
					iTween.MoveTo(leftMoveGo,iTween.Hash("position",enter_p,"easeType","Linear","speed",5f));
					yield return new WaitForSeconds(time);
					// 第二段动画
					time = 0.28f;
					iTween.MoveTo(leftMoveGo,iTween.Hash("x",-2f,"easeType","Linear","speed",5f));
					yield return new WaitForSeconds(time);

					time = Vector3.Distance(leftMoveGo.transform.position,buttonGo.transform.Find(i.ToString()).position)/5;
					iTween.MoveTo(leftMoveGo,iTween.Hash("position",buttonGo.transform.Find(i.ToString()).position,"easeType","Linear","speed",5f));
					yield return new WaitForSeconds(time);
					isMove = false;
					// 第三段动画
					sr = leftMoveGo.transform.GetComponent<SpriteRenderer>();
					sr.sortingOrder -= 1;
					leftMoveGo.transform.eulerAngles = Vector3.zero;
					fishList.Add(leftMoveGo);
				} else {
					rightMoveGo = rightFish.transform.Find((i-left_num).ToString()).gameObject;
					SpriteRenderer sr = rightMoveGo.transform.GetComponent<SpriteRenderer>();
					sr.sortingOrder += 1;
					// 第一段动画
					Vector3 enter_p = new Vector3(3.4f,0,0);
					float time = Vector3.Distance(rightMoveGo.transform.position,enter_p)/5;
					iTween.MoveTo(rightMoveGo,iTween.Hash("position",enter_p,"easeType","Linear","speed",5f));
					yield return new WaitForSeconds(time);
					// 第二段动画
					time = 0.28f;
					iTween.MoveTo(rightMoveGo,iTween.Hash("x",2,"easeType","Linear","speed",5f));
					yield return new WaitForSeconds(time);

					time = Vector3.Distance(rightMoveGo.transform.position,buttonGo.transform.Find(i.ToString()).position)/5;
					iTween.MoveTo(rightMoveGo,iTween.Hash("position",buttonGo.transform.Find(i.ToString()).position,"easeType","Linear","speed",5f));
					yield return new WaitForSeconds(time);
					isMove = false;
					sr = rightMoveGo.transform.GetComponent<SpriteRenderer>();
					sr.sortingOrder -= 1;
					rightMoveGo.transform.eulerAngles = new Vector3(0,180,0);
					fishList.Add(rightMoveGo);
				}
			}
			yield return new WaitForSeconds(0.3f);
			// 显示结果
			if(left_num+right_num == s_num) { // 正确
				m_currentTestIsCorrect = true;
				// The addition border has 56 points on each half, lit in the same 0.03 s sequence.
				for(int i=1;i<=56;i++) {
					borderGo.transform.Find("Up/Point/"+i).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("Up/Point/"+i+"/Yellow").gameObject.SetActive(true);
					borderGo.transform.Find("Down/Point/"+i).GetComponent<SpriteRenderer>().enabled = false;
					borderGo.transform.Find("Down/Point/"+i+"/Yellow").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.03f);
				}
			} else if(left_num+right_num > s_num) { // 数量不足
				m_currentTestIsCorrect = false;
				for(int i=s_num;i<fishList.Count;i++) {
					fishList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().color = new Vector4(255/255f,7/255f,36/255f,1);
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=s_num;i<fishList.Count;i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=s_num;i<fishList.Count;i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=s_num;i<fishList.Count;i++) {
					fishList[i].transform.Find("Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			} else { // 数量过多
				m_currentTestIsCorrect = false;
				for(int i=left_num+right_num+1;i<=s_num;i++) {
					buttonGo.transform.Find(i+"/Enter").GetComponent<SpriteRenderer>().color = new Vector4(255/255f,7/255f,36/255f,1);
					buttonGo.transform.Find(i+"/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=left_num+right_num+1;i<=s_num;i++) {
					buttonGo.transform.Find(i+"/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=left_num+right_num+1;i<=s_num;i++) {
					buttonGo.transform.Find(i+"/Enter").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i=left_num+right_num+1;i<=s_num;i++) {
					buttonGo.transform.Find(i+"/Enter").gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}
		}
		// Finish runs only after all feedback has played.
		Finish();
		yield return new WaitForSeconds(0.5f);

	}

	private void Finish() {
		if(m_currentTestIsCorrect) {
			// E.g. after the third correct round, ratio is 3/5 = 0.6 for the status bar.
			m_currentTest++;
			p_player.transform.position = p_beaconRight.transform.position;
			float ratio = m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(ratio);
		} else {
			p_player.transform.position = p_beaconMiddle.transform.position;
			// On failure the player ends at the left beacon and m_currentTest is unchanged, so the
			// same operands come back.
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
		

	private IEnumerator WaitOnFailure() {
		// Waits one second, then calls OnTestFinished.
		yield return new WaitForSeconds(1f);
		OnTestFinished ();
	}


	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure ();
	}


	protected override void NewTest() {
		// Destroying parentGo removes every object of the round; BuildSectionUI then rebuilds from
		// the arrays at the current index.
		Destroy(parentGo);
		BuildSectionUI ();
	}


	private void RedoCurrentTest() {
		// Ignored while animating. Otherwise it clears a pending tablet highlight, disables
		// confirm and rebuilds the same round.
		if (m_duringAnimation) {
			return;
		}
		if (m_confirmedResult) {
			MouseExit (m_confirmedResult);
		}
		ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	void InitBarrier () {

	}
}
