/*
 * Runs a missing-addend exercise: each question shows a cloud with one known addend and a sum,
 * takes a two-digit answer from an on-screen keypad, then animates the three numbers onto a car as
 * bars scaled to the sum and checks whether they add up. Start loads and prepares the prefabs,
 * generates every question up front into m_Num and builds the UI, and NewTest rebuilds that UI for
 * m_currentTest by destroying the shared m_parent object. Clicks go from MouseActions to
 * MouseDown, which fills the tens digit and then the ones digit. The ones digit starts MoveText,
 * and m_duringAnimation blocks input until NewTest clears it; MoveText ends in Finish, which
 * records success or failure.
 */
using UnityEngine;
using System;
using System.Collections;


public class MissingAddendManager : SectionManager {

	/// <summary>
	/// Root of every object BuildSectionUI creates, so one Destroy in NewTest removes a whole
	/// question's UI.
	/// </summary>
	private GameObject m_parent;

	private GameObject m_car;
	private GameObject m_cloud;
	private GameObject m_input;
	private GameObject m_keyboard;
	/// <summary>
	/// On tablets, the object pressed on "down" and not yet released; it is only committed as a key
	/// press on "up".
	/// </summary>
	private GameObject m_iosClickObj;

	private int m_currentTest;
	/// <summary>
	/// Number of questions, and also the denominator of the progress passed to the status bar.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;//当前小题是否答对
	private bool m_duringAnimation;//是否在执行动画

	private int m_currentLevel;
	/// <summary>
	/// One row per question: [0] is the shown addend, [1] the missing addend, [2] the sum.
	/// </summary>
	private int[][] m_Num;
	
	private GameObject m_BK;
	private GameObject m_carPrefab;
	private GameObject m_cloudPrefab;
	private GameObject m_inputPrefab;
	private GameObject m_keyboardPrefab;

	private void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	private void Update() {
	
	}

	/// <summary>
	/// Changes the font and material on the prefab assets themselves, before anything is
	/// instantiated, so every clone BuildSectionUI makes inherits them. Start runs this before
	/// InitGameVariables, which needs m_BK.
	/// </summary>
	protected override void LoadAssetBundle(){
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;

		m_BK = p_assetBundle.LoadAsset<GameObject>("Section3_BK");

		m_carPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Car");
		m_cloudPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Cloud");
		for(int i = 1; i < 4; i++){
			m_carPrefab.transform.Find ("text" + i).GetComponent<TextMesh>().font = chineseFont;
			m_carPrefab.transform.Find ("text" + i).GetComponent<MeshRenderer>().material = chineseFont.material;
			
			m_cloudPrefab.transform.Find ("add" + i).GetComponent<TextMesh>().font = chineseFont;
			m_cloudPrefab.transform.Find ("add" + i).GetComponent<MeshRenderer>().material = chineseFont.material;
			
			// The cloud has three number slots but only two sign slots.
			if (i != 3) {
				m_cloudPrefab.transform.Find ("sign" + i).GetComponent<TextMesh>().font = chineseFont;
				m_cloudPrefab.transform.Find ("sign" + i).GetComponent<MeshRenderer>().material = chineseFont.material;
			}
		}
		
		m_inputPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Input");
		m_inputPrefab.transform.Find("ten").Find("text").GetComponent<TextMesh>().font = chineseFont;
		m_inputPrefab.transform.Find("ten").Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_inputPrefab.transform.Find("one").Find("text").GetComponent<TextMesh>().font = chineseFont;
		m_inputPrefab.transform.Find("one").Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;
		
		m_keyboardPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_keyboard");
		m_keyboardPrefab.transform.Find("text").GetComponent<TextMesh>().font = chineseFont;
		m_keyboardPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;
		// Keypad digit keys are children named "0" to "9"; MouseDown later uses a key's name as
		// the digit it types.
		for(int i = 0; i < 10; i++){
			m_keyboardPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = chineseFont;
			m_keyboardPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;
		}

	}
	
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest][];
		for (int i = 0; i < m_maxTest; i++) {
			m_Num[i] = new int[3];

			// Random.Range with ints excludes its maximum. For example, 37 and 5 give the question
			// 37 + ? = 42, so the missing addend is always 1 to 8 and must be typed as 0 then 5.
			if(m_currentLevel == 0){
				m_Num[i][0] = UnityEngine.Random.Range(1, 50);
				m_Num[i][1] = UnityEngine.Random.Range(1, 9);
				m_Num[i][2] = m_Num[i][0] + m_Num[i][1];
			}
			else if(m_currentLevel == 1){
				// Whole tens: a sum of 7 and a first addend of 3 become 30 + 40 = 70; the second
				// addend is at least 10.
				m_Num[i][2] = UnityEngine.Random.Range(2, 10);
				m_Num[i][0] = UnityEngine.Random.Range(1, m_Num[i][2]);
				m_Num[i][1] = m_Num[i][2] - m_Num[i][0];

				m_Num[i][2] = m_Num[i][2] * 10;
				m_Num[i][1] = m_Num[i][1] * 10;
				m_Num[i][0] = m_Num[i][0] * 10;
			}
			else{
				m_Num[i][2] = UnityEngine.Random.Range(20, 100);
				// The first addend is rounded down to tens and stays below the sum: a sum of 63
				// and a draw of 47 give 40 + 23. A draw of 62 gives 60 + 3, so the missing addend
				// is at least 1.
				m_Num[i][0] = UnityEngine.Random.Range(10, m_Num[i][2]) / 10 * 10;
				m_Num[i][1] = m_Num[i][2] - m_Num[i][0];
			}
		}		
		m_currentTestIsCorrect = true;
		
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}
	
	protected override void BuildSectionUI() {
		m_parent = new GameObject("Parent");

		// The car's bars and labels stay hidden until MoveText reveals them one by one.
		m_car = GameObject.Instantiate(m_carPrefab);
		m_car.transform.position = new Vector3(0f, -3.5f, 0f);
		m_car.transform.SetParent(m_parent.transform);
		for (int i = 1; i < 4; i++) {
			m_car.transform.Find("Rect" + i).gameObject.SetActive(false);
			m_car.transform.Find("text" + i).gameObject.SetActive(false);
		}

		m_cloud = GameObject.Instantiate(m_cloudPrefab);
		m_cloud.transform.position = new Vector3(0f, 3.5f, 0f);
		m_cloud.transform.SetParent(m_parent.transform);
		m_cloud.transform.Find("add1").GetComponent<TextMesh>().text = m_Num[m_currentTest][0].ToString();
		// The middle slot starts blank; the input object is laid over it and its text is filled in
		// by MoveText.
		m_cloud.transform.Find("add2").GetComponent<TextMesh>().text = string.Empty;
		m_cloud.transform.Find("add3").GetComponent<TextMesh>().text = m_Num[m_currentTest][2].ToString();
		
		m_input = GameObject.Instantiate(m_inputPrefab);
		m_input.transform.SetParent(m_parent.transform);
		m_input.transform.position = m_cloud.transform.Find("add2").position;

		m_keyboard = GameObject.Instantiate(m_keyboardPrefab);
		m_keyboard.transform.SetParent(m_parent.transform);
		m_keyboard.transform.position = new Vector3(0f, 1.85f, 0f);
		// The "index" marker starts under the tens slot, matching the keypad's first prompt.
		m_keyboard.transform.Find("index").position = new Vector3(m_input.transform.Find("ten").position.x, m_keyboard.transform.Find("index").position.y, 0f);

		m_currentTestIsCorrect = true;
		p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
		p_player.transform.position = new Vector3(-8.6f, -4.0f, 0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}
	
	/// <summary>
	/// The animation check comes before the base handling, so no click, the redo button included,
	/// is processed while MoveText runs.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation) {
			return;
		}
		
		base.MouseActions(sender, eventString);
		
		if (p_blocked) {
			return;
		}
		
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}
		// Status bar buttons are handled only by the base class and the redo check above.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		// Tablets have no hover, so a press highlights the key and a release over the same key
		// triggers it. Leaving the key clears the stored press, which cancels it. The iOS confirm
		// button is left to the base class.
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				//模拟mouse enter
				if (eventString == "down") {
					//没有前一个clickobj就不clear
					if (m_iosClickObj) {
						MouseExit(m_iosClickObj);
					}
					MouseEnter(sender);
					m_iosClickObj = sender;
				}
				//模拟mouse exit
				if (eventString == "exit" && sender == m_iosClickObj) {
					MouseExit(m_iosClickObj);
					m_iosClickObj = null;
				}

				if (eventString == "up") {
					if (m_iosClickObj) {
						MouseDown(m_iosClickObj);
						m_iosClickObj = null;
					}
				}
			}
		}
		else {
			if (eventString == "enter") {
				MouseEnter(sender);
			}
			if (eventString == "exit") {
				MouseExit(sender);
			}
			
			if (eventString == "down") {
				MouseDown(sender);
			}
		}
	}

	/// <summary>
	/// Key input is a two-step state machine keyed on whether the tens text is empty: the first
	/// digit fills tens, the next one fills ones and submits. "brak" steps back from ones to tens.
	/// </summary>
	private void MouseDown(GameObject sender) {
		sender.transform.Find("enter").gameObject.SetActive(false);
		
		if (sender.name == "brak") {
			m_input.transform.Find("ten").Find("text").GetComponent<TextMesh>().text = string.Empty;
			m_input.transform.Find("one").Find("enter").gameObject.SetActive(true);

			m_keyboard.transform.Find("text").GetComponent<TextMesh>().text = "十位";
			m_keyboard.transform.Find("index").position = new Vector3(m_input.transform.Find("ten").position.x, m_keyboard.transform.Find("index").position.y, 0f);

			// The "brak" key is shown only after a tens digit exists.
			sender.SetActive(false);

		}
		else if (m_input.transform.Find("ten").Find("text").GetComponent<TextMesh>().text == string.Empty) {
			m_input.transform.Find("ten").Find("text").GetComponent<TextMesh>().text = sender.name;
			m_keyboard.transform.Find("text").GetComponent<TextMesh>().text = "个位";
			m_keyboard.transform.Find("index").position = new Vector3(m_input.transform.Find("one").position.x, m_keyboard.transform.Find("index").position.y, 0f);

			m_input.transform.Find("one").Find("enter").gameObject.SetActive(false);
			m_keyboard.transform.Find("brak").gameObject.SetActive(true);
		}
		else {
			m_duringAnimation = true;

			m_input.transform.Find("one").Find("text").GetComponent<TextMesh>().text = sender.name;

			// The keypad is destroyed on submit; BuildSectionUI creates a new one for the next
			// question.
			Destroy(m_keyboard);

			StartCoroutine(MoveText());
		}
	}

	private void MouseEnter(GameObject sender) {
		sender.transform.Find("enter").gameObject.SetActive(true);
	}

	private void MouseExit(GameObject sender) {
		sender.transform.Find("enter").gameObject.SetActive(false);
	}

	protected override void NewTest() {
		Destroy(m_parent);
		
		BuildSectionUI();
		// The flag is cleared only after the UI is rebuilt, so clicks cannot reach the old,
		// destroyed objects.
		m_duringAnimation = false;
	}
	
	private void RedoCurrentTest() {	
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	private void UpdatePlayerOnFailure() {
		// Places the beacon half the car's rendered width left of the car's position before the
		// base failure handling runs.
		p_beaconMiddle.transform.position = new Vector3(m_car.transform.position.x - m_car.GetComponent<Renderer>().bounds.size.x / 2f, 0f, 0f);
		base.UpdatePlayerOnFailure();
	}

	private void Finish() {
		p_player.SetActive(true);

		// m_currentTest advances only on a correct answer, so after a failure NewTest rebuilds the
		// same question. For example, 3 correct answers give a progress of 3/7, about 0.43.
		if (m_currentTestIsCorrect) {
			m_currentTest++;

			float _progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(_progress);
		}
		else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	private IEnumerator MoveText() {
		yield return new WaitForSeconds(0.25f);
		
		// The numbers are parsed back from the shown texts. The answer is tens * 10 + ones, so the
		// digits 0 and 5 give 5.
		int num = int.Parse(m_cloud.transform.Find("add1").GetComponent<TextMesh>().text);
		int num1 = int.Parse(m_input.transform.Find("ten").Find("text").GetComponent<TextMesh>().text) * 10 + int.Parse(m_input.transform.Find("one").Find("text").GetComponent<TextMesh>().text);
		int num2 = int.Parse(m_cloud.transform.Find("add3").GetComponent<TextMesh>().text);

		m_cloud.transform.Find("add2").GetComponent<TextMesh>().text = num1.ToString();
		Destroy(m_input);

		// Rect1 stands for the full sum, and each addend bar gets its share of Rect1's width: 37
		// of 42 gives a scale of 37/42, about 0.88 of Rect1.
		float ScX = m_car.transform.Find("Rect1").transform.localScale.x * ((float)num / (float)num2);
		m_car.transform.Find("Rect2").localScale = new Vector3(ScX, m_car.transform.Find("Rect2").localScale.y, 1f);
		m_car.transform.Find("text2").position = new Vector3(m_car.transform.Find("Rect2").position.x - m_car.transform.Find("Rect2").GetComponent<Renderer>().bounds.size.x / 2f, m_car.transform.Find("Rect2").position.y, 0f);

		ScX = m_car.transform.Find("Rect1").transform.localScale.x * ((float)num1 / (float)num2);
		m_car.transform.Find("Rect3").localScale = new Vector3(ScX, m_car.transform.Find("Rect3").localScale.y, 1f);
		// Rect3 is set one full rendered width of Rect2 to the left of Rect2, so the two addend
		// bars sit next to each other.
		m_car.transform.Find("Rect3").position = new Vector3(m_car.transform.Find("Rect2").position.x - m_car.transform.Find("Rect2").GetComponent<Renderer>().bounds.size.x, m_car.transform.Find("Rect2").position.y, 0f);
		m_car.transform.Find("text3").position = new Vector3(m_car.transform.Find("Rect3").position.x - m_car.transform.Find("Rect3").GetComponent<Renderer>().bounds.size.x / 2f, m_car.transform.Find("Rect3").position.y, 0f);



		// Each number is flown from a clone so the cloud keeps its original, which is greyed out
		// to show it has been used.
		GameObject Movetext = GameObject.Instantiate(m_cloud.transform.Find("add3").gameObject);
		Movetext.transform.position = m_cloud.transform.Find("add3").position;
		m_cloud.transform.Find ("add3").GetComponent<TextMesh>().color = Color.gray;

		iTween.MoveTo(Movetext, iTween.Hash("x", m_car.transform.Find("Rect1").position.x - m_car.transform.Find("Rect1").GetComponent<Renderer>().bounds.size.x / 2f, "y", m_car.transform.Find("Rect1").position.y, "easeType", "linear", "time", 1f));
		// Each wait is slightly longer than the 1-second tween, so the clone has arrived before
		// its bar is shown and the clone is destroyed.
		yield return new WaitForSeconds(1.05f);

		m_car.transform.Find("Rect1").gameObject.SetActive(true);
		m_car.transform.Find("text1").GetComponent<TextMesh>().text = "核载" + Movetext.GetComponent<TextMesh>().text;
		m_car.transform.Find("text1").gameObject.SetActive (true);

		Destroy(Movetext);
		
		Movetext = GameObject.Instantiate(m_cloud.transform.Find("add1").gameObject);
		Movetext.transform.position = m_cloud.transform.Find("add1").position;
		m_cloud.transform.Find ("add1").GetComponent<TextMesh>().color = Color.gray;
		
		iTween.MoveTo(Movetext, iTween.Hash("position", m_car.transform.Find("text2").position, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds(1.05f);
		
		m_car.transform.Find("Rect2").gameObject.SetActive(true);
		m_car.transform.Find("text2").GetComponent<TextMesh>().text = Movetext.GetComponent<TextMesh>().text;
		m_car.transform.Find("text2").gameObject.SetActive (true);
		
		Destroy(Movetext);
		
		Movetext = GameObject.Instantiate(m_cloud.transform.Find("add2").gameObject);
		Movetext.transform.position = m_cloud.transform.Find("add2").position;
		m_cloud.transform.Find ("add2").GetComponent<TextMesh>().color = Color.gray;
		
		iTween.MoveTo(Movetext, iTween.Hash("position", m_car.transform.Find("text3").position, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds(1.05f);
		
		m_car.transform.Find("Rect3").gameObject.SetActive(true);
		m_car.transform.Find("text3").GetComponent<TextMesh>().text = Movetext.GetComponent<TextMesh>().text;
		m_car.transform.Find("text3").gameObject.SetActive (true);
		Destroy(Movetext);
		
		// The check uses the parsed texts, not m_Num. A correct answer drives the car off to x =
		// 15 over 3 seconds while Finish runs at once.
		if (num + num1 == num2) {
			m_currentTestIsCorrect = true;
			iTween.MoveTo(m_car, iTween.Hash("x", 15f, "easeType", "linear", "time", 3f));
			
			Finish();
		}
		else {
			m_car.transform.Find("error").gameObject.SetActive(true);

			// The error label goes left of Rect3 when the bars fall short of the sum, and left of
			// Rect1 when they exceed it, each with a 0.1 gap.
			if ((num + num1) < num2) {
				m_car.transform.Find("error").Find("text").GetComponent<TextMesh>().text = "未满";
				m_car.transform.Find("error").position = new Vector3(m_car.transform.Find("Rect3").position.x - m_car.transform.Find("Rect3").GetComponent<Renderer>().bounds.size.x - 0.1f, m_car.transform.Find("error").position.y, 0f);
			}
			else {
				m_car.transform.Find("error").Find("text").GetComponent<TextMesh>().text = "超载";
				m_car.transform.Find("error").position = new Vector3(m_car.transform.Find("Rect1").position.x - m_car.transform.Find("Rect1").GetComponent<Renderer>().bounds.size.x - 0.1f, m_car.transform.Find("error").position.y, 0f);
			}

			m_currentTestIsCorrect = false;
			m_car.transform.Find("Rect3").GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 0f, 0.75f);


			// A short pause keeps the red bar and error label visible before Finish.
			yield return new WaitForSeconds(0.5f);
			
			Finish();
		}
	}
}
