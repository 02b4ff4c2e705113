/*
 * Runs a drag-and-drop counting game made of three tests, each built by BuildSectionUI as a top
 * row of numbered bottles with four empty slots and a bottom row of six numbered candidate
 * bottles. The player drags candidates into the slots in order. Update and the mouse handlers
 * share moveGo, original_p, m_isDown and isMove to track the bottle being dragged. StartAnimation
 * checks each drop: a match reveals the next slot or ends the test, and a wrong bottle tips over
 * and ends it as a failure. Finish reports the result, and NewTest destroys the parentGo tree and
 * rebuilds it.
 */
using UnityEngine;
using System.Collections;

public class CountingOnManager : SectionManager {

	private GameObject parentGo;
	private GameObject groundGo;
	/// <summary>
	/// Counts the slots filled so far in the current test and indexes fullGoList, so it selects the
	/// slot that the next drop must hit.
	/// </summary>
	private int clickNum;
	private bool isMove;
	private GameObject moveGo;
	private Vector3 right_p;
	private Vector3 original_p;

	private int m_maxTest = 3;
	private int[] numArr;
	private int[] goNumArr;
	private bool[] isRightArr;

	/// <summary>
	/// Top-row slot bottles in the order they must be filled; each layout adds exactly four.
	/// </summary>
	private System.Collections.Generic.List<GameObject> fullGoList;
	private System.Collections.Generic.List<GameObject> milkGoList;

	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;

	private int m_currentLevel;
	private bool m_isDown;

	private GameObject Section_Prefab;
	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;


	/// <summary>
	/// LoadAssetBundle and InitGameVariables must run before BuildSectionUI, which reads
	/// Section_Prefab and the per-test arrays.
	/// </summary>
	void Start () {
		BuildCommonUI ();
		LoadAssetBundle ();

		InitAllfont ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update () {

		if (!p_blocked) {

			// While the button is held, the picked bottle follows the pointer, but only inside the
			// box -7 < x < 7, -5 < y < 4; outside that box it keeps its last position.
			if (m_isDown && Input.GetMouseButton (0) && moveGo) {
				Vector2 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				float p_x = point.x;
				float p_y = point.y;
				if (p_x > -7f && p_x < 7f && p_y > -5f && p_y < 4f) {
					moveGo.transform.position = new Vector3 (p_x, p_y, 0f);
					isMove = true;
				}
			} else if (m_isDown && !Input.GetMouseButton (0) && isMove && moveGo) {
				MouseDown (moveGo);
			}
		}
	}
		
	protected override void LoadAssetBundle()
	{
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		goNumArr = new int[m_maxTest];
		numArr = new int[m_maxTest];
		isRightArr = new bool[m_maxTest];
		// Random.Range with ints excludes its upper bound. Level 0 starts at 1–5 and level 1 at
		// 6–10, both counting up. Level 2 uses 6–10, 11–15 and 16–20 for tests 0, 1 and 2 and
		// counts down. Any other level leaves the arrays at zero and false.
		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel == 0) {
				goNumArr [i] = 6;  
				numArr [i] = Random.Range (1, 6);
				isRightArr [i] = true;
			} else if (m_currentLevel == 1) {
				goNumArr [i] = 6;
				numArr [i] = Random.Range (6, 11);
				isRightArr [i] = true;
			} else if (m_currentLevel == 2) {
				goNumArr [i] = 6;
				if (i == 0) {
					numArr [i] = Random.Range (6, 11);
				} else if (i == 1) {
					numArr [i] = Random.Range (11, 16);
				} else {
					numArr [i] = Random.Range (16, 21);
				}
				isRightArr [i] = false;
			}
		}
	}

	private void InitAllfont()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}

	
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3 (-9f, -3.75f, 0f);

		GameObject.Find("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("Section1_Bg");

		m_duringAnimation = false;
		milkGoList = new System.Collections.Generic.List<GameObject> ();
		fullGoList = new System.Collections.Generic.List<GameObject> ();
		clickNum = 0;
		isMove = false;
		m_isDown = false;

		parentGo = new GameObject ("Parent");
		groundGo = Instantiate(Section_Prefab.transform.Find ("Ground").gameObject);
		groundGo.transform.parent = parentGo.transform;

		//Up_Bottle
		int goNum = 0;
		int longGo = 0;
		// The step between slots grows with the test: 5 bottles stepping by 1, then 9 by 2, then
		// 13 by 3. In each case exactly four bottles become Full slots, for example i = 3, 5, 7, 9
		// when the step is 2.
		if (m_currentTest == 0) {
			goNum = 5;
			longGo = 1;
		} else if (m_currentTest == 1) {
			goNum = 9;
			longGo = 2;
		} else if (m_currentTest == 2) {
			goNum = 13;
			longGo = 3;
		}
		// Spreads goNum bottles evenly between x = -7 and 7: with 5 bottles the spacing is 14/6 ≈
		// 2.33.
		float p_x = 0.25f * 56 / (goNum + 1);
		GameObject go_Bottle1 = new GameObject ("Up_Bottle");
		go_Bottle1.transform.parent = parentGo.transform;
		for (int i = 1; i <= goNum; i++) {
			GameObject go;
			if (isRightArr[m_currentTest]) {
				go = Instantiate (Section_Prefab.transform.Find ("Bottle/1").gameObject);
				go.transform.Find ("Star").gameObject.SetActive (false);
				// Counting up, bottle i shows numArr + i - 1. The name is set to the same value so
				// a dropped candidate can be matched by name.
				go.transform.Find ("Num").GetComponent<TextMesh> ().text = (numArr [m_currentTest] + i - 1).ToString ();
				go.name = (numArr [m_currentTest] + i - 1).ToString ();
				go.transform.parent = go_Bottle1.transform;
				go.transform.position = new Vector3 (-7f + p_x * i, 0.6f, 0f);
				if (longGo != 1) {
					// Every longGo-th bottle after the first becomes an empty Full slot. Only the
					// first slot is visible at the start, and the rest are revealed one by one by
					// StartAnimation. The bottles between slots show Milk.
					if (i != 1 && i % longGo == 1) {
						go.transform.Find ("Star").gameObject.SetActive (false);
						go.transform.Find ("Num").gameObject.SetActive (false);
						go.transform.Find ("Full").gameObject.SetActive (true);
						go.GetComponent<SpriteRenderer> ().enabled = false;
						if (i > longGo + 1) {
							go.SetActive (false);
						}
						fullGoList.Add (go);
					} else if (i != 1) {
						go.transform.Find ("Milk").gameObject.SetActive (true);
						milkGoList.Add (go);
					}
				} else {
					// With a step of 1, every bottle after the first is a slot, and only the slot
					// at i = 2 starts visible.
					if (i != 1) {
						go.transform.Find ("Star").gameObject.SetActive (false);
						go.transform.Find ("Num").gameObject.SetActive (false);
						go.transform.Find ("Full").gameObject.SetActive (true);
						go.GetComponent<SpriteRenderer> ().enabled = false;
						fullGoList.Add (go);
					}
					if (i > 2) {
						go.SetActive (false);
					}
				}

			} else {
				go = Instantiate (Section_Prefab.transform.Find ("Bottle/1").gameObject);
				go.transform.Find ("Star").gameObject.SetActive (false);
				// Counting down mirrors the layout from the right edge, x = 7 - p_x * i, with
				// values numArr - i + 1.
				go.transform.Find ("Num").GetComponent<TextMesh> ().text = (numArr [m_currentTest] - i + 1).ToString ();
				go.name = (numArr [m_currentTest] - i + 1).ToString ();
				go.transform.parent = go_Bottle1.transform;
				go.transform.position = new Vector3 (7f - p_x * i, 0.6f, 0f);
				if (longGo != 1) {
					if (i != 1 && i % longGo == 1) {
						go.transform.Find ("Star").gameObject.SetActive (false);
						go.transform.Find ("Num").gameObject.SetActive (false);
						go.transform.Find ("Full").gameObject.SetActive (true);
						go.GetComponent<SpriteRenderer> ().enabled = false;
						if (i > longGo + 1) {
							go.SetActive (false);
						}
						fullGoList.Add (go);
					} else if (i != 1) {
						go.transform.Find ("Milk").gameObject.SetActive (true);
						milkGoList.Add (go);
					}
				} else {
						if (i != 1) {
							go.transform.Find ("Star").gameObject.SetActive (false);
					go.transform.Find ("Num").gameObject.SetActive (false);
							go.transform.Find ("Full").gameObject.SetActive (true);
							go.GetComponent<SpriteRenderer> ().enabled = false;
							fullGoList.Add (go);
						}
						if (i > 2) {
							go.SetActive (false);
						}
					}
			}
		}

		//numArray
		int halfGo = 5;
		goNum = goNumArr[m_currentTest];
		int[] arrNum = new int[goNum];

		for (int i = 0; i < goNum; i++) {
			if (isRightArr [m_currentTest]) {
				// The first four candidates equal the four slot values. For example, with start 7
				// and step 2 they are 9, 11, 13 and 15, and i = 5 gives 19 or 20 as a distractor.
				// Because goNumArr is 6, i never reaches halfGo + 1, so the two later branches do
				// not run.
				arrNum [i] = numArr[m_currentTest] + i * longGo + longGo;
				if (i == halfGo) {
					arrNum [i] = arrNum [i] + Random.Range (0, 2);
				} else if (i == halfGo + 1) {
					arrNum [i] = numArr [m_currentTest] - 1;
				} else if (i == halfGo + 2) {
					arrNum [i] = arrNum [halfGo + 1] - Random.Range (1, 3);
				}
			} else {
				// Counting down with start 8 and step 1, the candidates are 7, 6, 5, 4 and 3, and
				// i = 5 becomes 9 or 10.
				arrNum [i] = numArr [m_currentTest] - i * longGo - longGo;
				if (i == halfGo) {
					arrNum [i] = numArr [m_currentTest] + Random.Range (1, 3);
				} else if (i == halfGo + 1) {
					arrNum [i] = numArr [m_currentTest] + Random.Range (3, 5);
				}
			}
		}

		//Random the element
		for (int i = 0; i < arrNum.Length/2 + 1; i++) {
			// Each pass swaps a random unshuffled entry into the last unshuffled position. With
			// six entries it makes four passes, i = 0 to 3.
			int p_index = Random.Range (0, arrNum.Length - i);
			int temp = arrNum [p_index];
			arrNum [p_index] = arrNum [arrNum.Length - i - 1];
			arrNum [arrNum.Length - i - 1] = temp;
		}

		//Down_Bottle
		p_x = 0.25f * 56 / (goNum + 1);
		GameObject go_Bottle2 = new GameObject ("Down_Bottle");
		go_Bottle2.transform.parent = parentGo.transform;
		for (int i = 1; i <= goNum; i++) {
			GameObject go = Instantiate (Section_Prefab.transform.Find ("Bottle/1").gameObject);
			go.transform.Find ("Star").gameObject.SetActive (false);
			go.transform.Find ("Num").GetComponent<TextMesh> ().text = (arrNum [i-1]).ToString ();
			go.transform.parent = go_Bottle2.transform;
			go.transform.position = new Vector3 (-7f + p_x * i, -4f, 0f);
			go.name = (arrNum [i-1]).ToString();
			// Only bottom-row bottles get a collider and OnMouseAction, so they are the only ones
			// that send mouse events.
			go.AddComponent<BoxCollider2D> ();
			go.AddComponent<OnMouseAction> ();
		}
	}
		
	private void iOSMouseActions(GameObject sender, string eventString){
		if (eventString == "enter" || eventString == "down") {
			MouseEnter (sender);
		}
		if (eventString == "up") {
			MouseDown (sender);
		}
		if (eventString == "exit") {
			MouseExit (sender);
		}
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is ignored while a drop animation runs, before even the base handler sees it.
		if (m_duringAnimation) {
			return;
		}
			
		base.MouseActions(sender, eventString);
		if (p_blocked) {
			return;
		}

		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}

		// Status bar buttons are handled by the base class only and never start a drag.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		//For iOS
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} 
			else 
		{
			if (eventString == "enter" || eventString == "down") {
				MouseEnter (sender);
			}
			if (eventString == "up") {
				MouseDown (sender);
			}
			if (eventString == "exit") {
				MouseExit (sender);
			}
		}
	}
		
	void MouseDown(GameObject sender){
		isMove = false;
		// A drop counts as placed when it lands within one sprite width and height of the current
		// slot. It then snaps onto the slot and is judged by StartAnimation. Otherwise the bottle
		// returns to where it was picked up.
		right_p = fullGoList [clickNum].transform.position;

		//Adjust to the right position
		if (Mathf.Abs(moveGo.transform.position.x - right_p.x)<= moveGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x){
		if (Mathf.Abs(moveGo.transform.position.y - right_p.y)<= moveGo.transform.GetComponent<SpriteRenderer> ().bounds.size.y){
		moveGo.transform.position = right_p;
		sender.transform.Find("Enter").gameObject.SetActive(false);
		// Incremented before the coroutine starts, so StartAnimation compares against
		// fullGoList[clickNum - 1].
		clickNum++;
		StartCoroutine(StartAnimation(sender));
		}else {
		sender.transform.Find("Enter").gameObject.SetActive(false);
		moveGo.transform.position = original_p;
				}
				} else {
				sender.transform.Find("Enter").gameObject.SetActive(false);
				moveGo.transform.position = original_p;
				}
	}

	/// <summary>
	/// Ignored during a drag. Otherwise it restores the lower sorting orders, clears the pick and
	/// returns any picked bottle to its start.
	/// </summary>
	void MouseExit(GameObject sender){
		if (!isMove) {
			sender.transform.Find ("Enter").GetComponent<SpriteRenderer> ().sortingOrder = 3;
			sender.transform.Find ("Full").GetComponent<SpriteRenderer> ().sortingOrder = 5;
			foreach (Transform child in sender.transform.Find("Star")) {
				child.transform.GetComponent<SpriteRenderer> ().sortingOrder = 4;
			}
			// The SetSortingOrder component is replaced rather than edited, so the new order is
			// set on a fresh component.
			Destroy(sender.transform.Find("Num").GetComponent<SetSortingOrder>());
			sender.transform.Find ("Num").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 4;
			m_isDown = false;
			sender.transform.Find ("Enter").gameObject.SetActive(false);
			if (moveGo) {
				moveGo.transform.position = original_p;
			}
		}
	}

	void MouseEnter(GameObject sender){
		if (!isMove) {
			// Raises every layer of the picked bottle above the others so it draws on top while
			// dragged.
			sender.transform.Find ("Enter").GetComponent<SpriteRenderer> ().sortingOrder = 6;
			sender.transform.Find ("Full").GetComponent<SpriteRenderer> ().sortingOrder = 8;
			foreach (Transform child in sender.transform.Find("Star")) {
				child.transform.GetComponent<SpriteRenderer> ().sortingOrder = 7;
			}
			Destroy(sender.transform.Find("Num").GetComponent<SetSortingOrder>());
			sender.transform.Find ("Num").gameObject.AddComponent<SetSortingOrder> ().sortingOrder = 7;
			m_isDown = true;
			moveGo = sender;
			// Remembers the pick-up point so a missed or cancelled drop can return the bottle
			// there.
			original_p = sender.transform.position;
			sender.transform.Find ("Enter").gameObject.SetActive(true);
		}
	}
	
	IEnumerator StartAnimation(GameObject sender){
		m_duringAnimation = true;
		m_isDown = false;
		sender.transform.GetComponent<BoxCollider2D> ().enabled = false;
		// Names hold the displayed numbers, so a match means the dropped value equals the slot's
		// value.
		if (sender.name == fullGoList[clickNum - 1].name) {
			m_currentTestIsCorrect = true;

			// Hides the matching top-row slot and moves the candidate out of Down_Bottle. This
			// keeps it visible when Down_Bottle children are later hidden, and takes it out of
			// later loops over them.
			parentGo.transform.Find("Up_Bottle/" + sender.name).gameObject.SetActive(false);
			sender.transform.parent = parentGo.transform;
			// Four correct drops fill every slot of any layout, which completes the test.
			if (clickNum == 4) {
				foreach (Transform child in parentGo.transform.Find("Down_Bottle")) {
					child.GetComponent<BoxCollider2D> ().enabled = false;
					child.gameObject.SetActive (false);
				}
				yield return new WaitForSeconds (0.3f);
				Finish ();
			} else {
				// Reveals the next slot and, after 0.5 s, clears the pick and re-enables input.
				fullGoList [clickNum].gameObject.SetActive (true);
				yield return new WaitForSeconds (0.5f);
				moveGo = null;
				m_duringAnimation = false;
				m_isDown = true;
			}
		} else {
			m_duringAnimation = true;
			foreach (Transform child in parentGo.transform.Find("Down_Bottle")) {
				child.GetComponent<BoxCollider2D> ().enabled = false;
				if (child.gameObject != sender) {
					child.gameObject.SetActive(false);
				}
			}
			foreach (GameObject go in milkGoList) {
				go.transform.Find ("Milk").gameObject.SetActive (false);
			}

			GameObject go_temp = new GameObject("Go");
			// A parent placed at the bottom centre of the sprite acts as a pivot, so the rotations
			// tip the bottle over from its base.
			go_temp.transform.position = new Vector3(sender.transform.position.x, sender.transform.position.y - sender.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0f);
			go_temp.transform.parent = parentGo.transform;
			sender.transform.parent = go_temp.transform;

			iTween.RotateTo (go_temp, iTween.Hash ("z", -7, "easeType","Linear","time", 0.8F));
			yield return new WaitForSeconds(0.8f);
			iTween.RotateTo (go_temp, iTween.Hash ("z", 15, "easeType","Linear","time", 0.8F));
			yield return new WaitForSeconds(0.8f);
			iTween.RotateTo (go_temp, iTween.Hash ("z", -70, "easeType","Linear","time", 1F));
			// Waits 0.4 s of the 1 s rotation, so the drop toward the ground starts while the
			// bottle is still turning.
			yield return new WaitForSeconds(0.4f);
			iTween.MoveTo (go_temp, iTween.Hash ("y", groundGo.transform.Find("Up").transform.position.y, "easeType","Linear","time", 0.7F));
			yield return new WaitForSeconds(0.7f);
			iTween.RotateTo (go_temp, iTween.Hash ("z", -90, "easeType","Linear","time", 0.3F));
			yield return new WaitForSeconds(0.3f);
			

			m_currentTestIsCorrect = false;
			// Places p_beaconMiddle half a unit left of the fallen bottle.
			p_beaconMiddle.transform.position = new Vector3(sender.transform.position.x - 0.5f,0f ,0f);
			yield return new WaitForSeconds(0.3f);
			Finish ();
		}
	}

	private void Finish()
	{

		if (m_currentTestIsCorrect) {
			m_currentTest+= 1;
			// Counts the test just passed before computing progress: after the first success this
			// is 1/3.
			float completeness = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (completeness);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	
	IEnumerator WaitOnFailure()
	{
		// Waits one second, then calls OnTestFinished.
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}

	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	protected override void NewTest(){
		
		// Destroying parentGo removes both rows and the ground before BuildSectionUI builds the
		// layout for m_currentTest.
		Destroy (parentGo);

		BuildSectionUI ();
	}

	private void RedoCurrentTest()
	{ 
		// Not allowed while an animation runs, since the coroutine still holds references to the
		// old objects.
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


	private void InitBarrier()
	{
	}
}
