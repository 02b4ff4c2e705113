/*
 * Runs a counting-on drag exercise with five tests. Each test shows eight numbered bottles in an
 * upper row, and the last four are slots; below them sit five to seven shuffled bottles that the
 * player drags into those slots in ascending order. Start loads the prefab and draws the per-test
 * numbers before BuildSectionUI uses them. MouseActions and Update share moveGo, m_isDown and
 * isMove to select, drag and release a bottle, and MouseDown either snaps the bottle into a slot
 * or sends it back. A snapped bottle runs StartAnimation, which opens the next slot, or ends the
 * test through Finish after the fourth slot or on a wrong bottle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CountingTo100CountingOnManager : SectionManager {
	private GameObject parentGo;
	private GameObject groundGo;
	/// <summary>
	/// Number of slots filled in the current test, from 0 to 4; it also indexes the next target in
	/// fullGoList.
	/// </summary>
	private int clickNum;
	private bool isMove;
	private GameObject moveGo;
	/// <summary>
	/// Position of the slot the dragged bottle must land near.
	/// </summary>
	private Vector3 right_p;
	/// <summary>
	/// Where the dragged bottle was picked up; a missed drop returns it here.
	/// </summary>
	private Vector3 original_p;
	/// <summary>
	/// Starting number of the upper row for each test.
	/// </summary>
	private int[] numArr;
	/// <summary>
	/// How many draggable bottles each test gets, from 5 to 7.
	/// </summary>
	private int[] goNumArr;
	/// <summary>
	/// The four upper-row slot bottles, numbered start+4 to start+7, in order.
	/// </summary>
	private List<GameObject> fullGoList;
	
	private int		m_currentTest;
	private bool	m_currentTestIsCorrect;
	private bool	m_duringAnimation;
	private int		m_maxTest		= 5;
	private int		m_currentLevel;
	private bool	m_isDown;

	// Assetbundle items
	private GameObject	Section_Prefab;
	private GameObject	m_iOSConfirmButton;

	// Objects
	GameObject m_confirmedResult;

	// Use this for initialization
	void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		
		m_currentTest = 0;
		
		BuildSectionUI();
	}

	/// <summary>
	/// While a bottle is selected and the button is held, the bottle follows the pointer. Releasing
	/// it after it has moved drops it through MouseDown.
	/// </summary>
	void Update() {
		if (p_blocked) {
			return;
		}

		if (moveGo) {
			if (m_isDown && Input.GetMouseButton(0)) {
				Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				float x = pos.x;
				float y = pos.y;
				// Pointer positions outside this box leave the bottle where it last was, so it
				// cannot be dragged off the play area.
				if (x > -7 && x < 7 && y > -5 && y < 4) {
					moveGo.transform.position = new Vector3(x, y, 0);
					isMove = true;
				}
			}
			else if (m_isDown && !Input.GetMouseButton(0) && isMove && moveGo) {
				MouseDown(moveGo);
			}
		}
	}
	
	
	
	// Load asset bundle
	protected override void LoadAssetBundle()
	{
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_Prefab");
	}

	// Initialize game variables
	protected override void InitGameVariables() {
		// Set current level
		m_currentLevel		= GameController.Instance.currentLevel;
		
		
		// Random.Range with ints excludes its upper bound, so goNumArr gets 5, 6 or 7. numArr gets
		// 2 to 39 on levels 0 and 1, and 50 to 89 otherwise.
		numArr = new int[m_maxTest];
		goNumArr = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			goNumArr[i]    = Random.Range(5, 8);
			if (m_currentLevel == 0 || m_currentLevel == 1) {
				numArr[i]      = Random.Range(2, 40);
			}
			else {
				numArr[i]      = Random.Range(50, 90);
			}
		}
	}
	
	// Inialize third party fonts
	private void InitAllfont() {
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
	}
	
	/************************** Level UI ***********************/
	
	// Init iOS confirm button
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
	}
	#region player and status bar controls
	/// <summary>
	/// Rebuilds everything for test m_currentTest under a fresh parentGo and resets the drag state.
	/// It needs numArr, goNumArr and Section_Prefab to be ready already.
	/// </summary>
	protected override void BuildSectionUI() {
		p_player.transform.position = new Vector3(-9, -3.75f, 0);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section3_Bg");
		
		m_duringAnimation = false;
		fullGoList = new List<GameObject>();
		clickNum = 0;
		isMove = false;
		m_isDown = false;
		
		parentGo = new GameObject("Parent");
		groundGo = GameObject.Instantiate(Section_Prefab.transform.Find("Ground").gameObject);
		groundGo.transform.parent = parentGo.transform;
		
		int modelNum = 8;
		// Spreads the bottles evenly across a width of 14 units from x = -7; with 8 bottles the
		// step is 14/9, about 1.56.
		float num = 14f/(modelNum+1);
		GameObject up_bottle = new GameObject("Up_Bottle");
		up_bottle.transform.parent = parentGo.transform;
		for (int i=1; i<=modelNum; i++) {
			GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Bottle/1").gameObject);
			go.transform.Find("Star").gameObject.SetActive(false);
			go.transform.Find("Num").GetComponent<TextMesh>().text = (numArr[m_currentTest]+i-1).ToString();
			go.name = (numArr[m_currentTest]+i-1).ToString();
			go.transform.parent = up_bottle.transform;
			go.transform.position = new Vector3(-7+num*i, 0.6f, 0);
			// Bottles 5 to 8 become slots that show their Full art with the number hidden. Only
			// slot 5 is active at first; StartAnimation turns on each later slot as the one before
			// it is filled.
			if (i > 4) {
				go.transform.Find("Star").gameObject.SetActive(false);
				go.transform.Find("Num").gameObject.SetActive(false);
				go.transform.Find("Full").gameObject.SetActive(true);
				go.GetComponent<SpriteRenderer>().enabled = false;
				if (i > 5) {
					go.SetActive(false);
				}
				fullGoList.Add(go);
			}
		}
		
		int goNum = goNumArr[m_currentTest];
		int[] tempArr = new int[goNum];
		for (int i=0; i<goNum; i++) {
			// Items 0 to 4 hold start+4 to start+8, so all four correct answers are present. Item
			// 5 becomes start-1 or start-2, and item 6 becomes start+9 or start+10. With start 20
			// and 7 bottles this gives 24,25,26,27,28,18 or 19, and 29 or 30.
			tempArr[i] = numArr[m_currentTest]+3+i+1;
			if (i == 5) {
				tempArr[i] = numArr[m_currentTest]-Random.Range(1, 3);
			}
			else if (i == 6) {
				tempArr[i] = numArr[m_currentTest]+8+Random.Range(1, 3);
			}
		}
		// Partial Fisher-Yates shuffle. Each pass swaps a random element of the unshuffled front
		// with the last unshuffled position; with 7 bottles it makes 4 passes.
		for (int i=0; i<tempArr.Length/2+1; i++) {
			int ram = Random.Range(0, tempArr.Length - i);
			int tt = tempArr[ram];
			tempArr[ram] = tempArr[tempArr.Length-i-1];
			tempArr[tempArr.Length-i-1] = tt;
		}
		
		num = 14f/(goNum+1);
		GameObject down_bottle = new GameObject("Down_Bottle");
		down_bottle.transform.parent = parentGo.transform;
		for (int i=1; i<=goNum; i++) {
			GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("Bottle/1").gameObject);
			go.transform.Find("Star").gameObject.SetActive(false);
			go.transform.Find("Num").GetComponent<TextMesh>().text = (tempArr[i-1]).ToString();
			go.transform.parent = down_bottle.transform;
			go.transform.position = new Vector3(-7+num*i, -4, 0);
			go.name = tempArr[i-1].ToString();
			// Only lower-row bottles get a collider and mouse handler, so these are the only ones
			// that can be dragged.
			go.AddComponent(typeof(BoxCollider2D));
			go.AddComponent(typeof(OnMouseAction));
			
		}
	}
	
	private void iOSMouseActions(GameObject sender, string eventString) {
		if (eventString == "down") {
			MouseEnter(sender);
		}
		if (eventString == "up" && m_isDown) {
			MouseDown(sender);
		}
		if (eventString == "exit") {
			MouseExit(sender);
		}
	}
	
	/// <summary>
	/// Input is ignored during an animation and while blocked. Children of the status bar are
	/// skipped. Tablets select on press; otherwise a bottle is selected when the pointer enters it,
	/// and both modes release on "up".
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if(m_duringAnimation) {
			return;
		}
		
		base.MouseActions(sender, eventString);
		
		if (p_blocked) {
			return;
		}
		else {
			if(sender == p_redo && eventString == "down") {
				RedoCurrentTest();
			}
			if (sender.transform.parent == p_statusBar.transform) {
				return;
			}
			
			if (ResourceManager.Instance.isTablet) {
				iOSMouseActions(sender, eventString);
			}
			else {
				if (eventString == "enter") {
					MouseEnter(sender);
				}
				if (eventString == "up" && m_isDown) {
					MouseDown(sender);
				}
				if (eventString == "exit") {
					MouseExit(sender);
				}
			}
		}
	}
	
	/// <summary>
	/// Snaps the bottle into the current slot if it is within one sprite width and one sprite
	/// height of it; otherwise it returns to original_p. Either way MouseExit then restores the
	/// normal sorting and clears the selection.
	/// </summary>
	private void MouseDown(GameObject sender) {
		isMove = false;
		right_p = fullGoList[clickNum].transform.position;
		if (Mathf.Abs(moveGo.transform.position.x-right_p.x)<=moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.x) {
			if (Mathf.Abs(moveGo.transform.position.y-right_p.y)<=moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y) {
				moveGo.transform.position = right_p;
				sender.transform.Find("Enter").gameObject.SetActive(false);
				clickNum++;
				StartCoroutine(StartAnimation(sender));
			}
			else {
				sender.transform.Find("Enter").gameObject.SetActive(false);
				moveGo.transform.position = original_p;
			}
		}
		else {
			sender.transform.Find("Enter").gameObject.SetActive(false);
			moveGo.transform.position = original_p;
		}
		MouseExit(moveGo);
		moveGo = null;
	}
	
	private void MouseExit(GameObject sender) {
		if (!isMove && sender == moveGo) {
			// These are the resting sorting orders; MouseEnter raises each by 3 so the held bottle
			// draws above the others.
			sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 3;
			sender.transform.Find("Full").GetComponent<SpriteRenderer>().sortingOrder = 5;
			foreach (Transform Star in sender.transform.Find("Star")) {
				Star.transform.GetComponent<SpriteRenderer>().sortingOrder = 4;
			}
			Destroy(sender.transform.Find("Num").GetComponent<SetSortingOrder>());
			sender.transform.Find("Num").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 4;
			m_isDown = false;
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// A new bottle can be picked only while nothing is being dragged, and it becomes moveGo.
	/// </summary>
	private void MouseEnter(GameObject sender) {
		if (!isMove) {
			sender.transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 6;
			sender.transform.Find("Full").GetComponent<SpriteRenderer>().sortingOrder = 8;
			foreach (Transform Star in sender.transform.Find("Star")) {
				Star.transform.GetComponent<SpriteRenderer>().sortingOrder = 7;
			}
			Destroy(sender.transform.Find("Num").GetComponent<SetSortingOrder>());
			sender.transform.Find("Num").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 7;
			
			m_isDown = true;
			moveGo = sender;
			original_p = sender.transform.position;
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// clickNum has already been incremented, so clickNum-1 is the slot just filled. A match is
	/// checked by name, and names hold the bottle numbers.
	/// </summary>
	private IEnumerator StartAnimation(GameObject sender) {
		m_duringAnimation = true;
		m_isDown = false;
		sender.transform.GetComponent<BoxCollider2D>().enabled = false;
		if (sender.name == fullGoList[clickNum-1].name) {
			m_currentTestIsCorrect = true;
			// Hides the slot placeholder with the same number and moves the bottle out of
			// Down_Bottle, so it is not hidden when the row is cleared later.
			parentGo.transform.Find("Up_Bottle/"+sender.name).gameObject.SetActive(false);
			sender.transform.parent = parentGo.transform;
			
			// The fourth correct bottle completes the row and ends the test as a success.
			if (clickNum == 4) {
				foreach (Transform child in parentGo.transform.Find("Down_Bottle")) {
					child.GetComponent<BoxCollider2D>().enabled = false;
					child.gameObject.SetActive(false);
				}
				
				yield return new WaitForSeconds(0.3f);
				Finish();
			}
			else {
				fullGoList[clickNum].gameObject.SetActive(true);
				m_duringAnimation = false;
				m_isDown = true;
			}
		}
		else {
			m_duringAnimation = true;
			foreach (Transform child in parentGo.transform.Find("Down_Bottle")) {
				child.GetComponent<BoxCollider2D>().enabled = false;
				if (child.gameObject != sender) {
					child.gameObject.SetActive(false);
				}
			}
			
			// A pivot at the bottle's bottom centre makes the rotations tip it over its base.
			// After wobbling, it falls to the ground and lies at -90 degrees; the move starts 0.4
			// s into the 1 s rotation, so the two overlap.
			GameObject go = new GameObject("Go");
			go.transform.position = new Vector3(sender.transform.position.x, sender.transform.position.y - sender.transform.GetComponent<SpriteRenderer>().bounds.size.y/2, 0);
			go.transform.parent = parentGo.transform;
			sender.transform.parent = go.transform;
			
			iTween.RotateTo(go, iTween.Hash("z", -7, "easeType", "Linear", "time", 0.8f));
			yield return new WaitForSeconds(0.8f);
			iTween.RotateTo(go, iTween.Hash("z", 15, "easeType", "Linear", "time", 0.8f));
			yield return new WaitForSeconds(0.8f);
			iTween.RotateTo(go, iTween.Hash("z", -70, "easeType", "Linear", "time", 1f));
			yield return new WaitForSeconds(0.4f);
			iTween.MoveTo(go, iTween.Hash("y", groundGo.transform.Find("Up").position.y, "easeType", "Linear", "time", 0.7f));
			yield return new WaitForSeconds(0.7f);
			iTween.RotateTo(go, iTween.Hash("z", -90, "easeType", "Linear", "time", 0.3f));
			yield return new WaitForSeconds(0.3f);

			m_currentTestIsCorrect = false;
			// Marks the wrong bottle's position before reporting failure.
			p_beaconMiddle.transform.position = new Vector3(sender.transform.position.x-0.5f, 0, 0);
			yield return new WaitForSeconds(0.3f);
			Finish();
		}
	}
	
	/// <summary>
	/// On success the test counter advances and the progress fraction is passed on, for example 3/5
	/// = 0.6 after the third test. On failure m_currentTest stays the same, so a rebuild reuses the
	/// same starting number with a new shuffle.
	/// </summary>
	private void Finish() {
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float percentage = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		}
		else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1f);
		
		// Call on test finished
		OnTestFinished();
	}
	
	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Destroying parentGo removes both rows, the ground and any animation pivot before the scene
	/// is rebuilt; BuildSectionUI also clears m_duringAnimation.
	/// </summary>
	protected override void NewTest() {
		Destroy(parentGo);
		BuildSectionUI();
	}

	/// <summary>
	/// Does nothing during an animation; otherwise it marks the test as not correct and rebuilds
	/// the current test.
	/// </summary>
	private void RedoCurrentTest() {
		if (m_duringAnimation) {
			return;
		}

		// Undo confirm
		if (m_confirmedResult) {
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect		= false;

		NewTest();
	}
	#endregion
	
	#region non-functional
	
	private void InitBarrier() {

	}
	#endregion
}
