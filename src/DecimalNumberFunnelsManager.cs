/*
 * Runs a decimal rounding exercise: the player rounds a number with three decimal places to the
 * ones, tenths or hundredths place shown above it. InitGameVariables fills one number and one
 * place exponent per test, then BuildSectionUI lays out the number and its digit objects. Levels
 * below 2 add four answer buttons; higher levels add a digit picker and a seven-tick number line.
 * Mouse or tablet input goes through MouseActions to MouseEnter, MouseDown and MouseExit, which
 * start the MoveNum, StartAnimation and ClickAnimation coroutines, and m_duringAnimation blocks
 * input while they run. Finish reports success or failure, and NewTest rebuilds the scene for
 * m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DecimalNumberFunnelsManager : SectionManager {
	//Game Objects
	private GameObject groundGo;
	private GameObject upTextGo;
	private GameObject numGo;
	private GameObject redSquareGo;
	private GameObject numButtonGo;
	private GameObject clickButtonGo;

	//Prefabs
	private GameObject GroundPrefab;
	private GameObject UpTextPrefab;
	private GameObject NumPrefab;
	private GameObject RedSquarePrefab;
	private GameObject YellowBowlPrefab;
	private GameObject NumButtonPrefab;

	/// <summary>
	/// Index of the number-line tick labelled with the number cut off at the rounding place. Tick
	/// positionNum + 1 is one place step above it, so the right answer is one of these two ticks.
	/// </summary>
	private int positionNum;

	//iOS UI
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// On tablets at levels 2 and up, holds the object last entered or pressed; the confirm button
	/// later hands it to MouseDown.
	/// </summary>
	private GameObject m_confirmedResult;

	//Variables
	private int m_maxTest = 8;
	/// <summary>
	/// One number per test, each with three decimal places, between 1.111 and 9.999.
	/// </summary>
	private float[] numArr;
	/// <summary>
	/// Exponent of the rounding place for each test: 0 for ones, -1 for tenths, -2 for hundredths.
	/// Its negation is also the name of the numGo digit child that holds that place.
	/// </summary>
	private int[] decimalArr;
	private int m_currentTest;
	/// <summary>
	/// Set by MouseDown or ClickAnimation's caller before the animations run, then read by
	/// StartAnimation, ClickAnimation and Finish.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True while a coroutine runs; MouseActions and RedoCurrentTest ignore input while it is set.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;

	private bool m_isDown;
	/// <summary>
	/// Object last entered or pressed. Tablet input at lower levels completes a press only when
	/// "up" or "exit" arrives on this same object.
	/// </summary>
	private GameObject m_obj;

	public DecimalNumberFunnelsManager() {
	}

	// Use this for initialization
	void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();

		// Must run before BuildSectionUI, which indexes numArr and decimalArr with m_currentTest.
		InitGameVariables();

		m_currentTest = 0;

		BuildSectionUI();
	}

	// Update is called once per frame
	void Update () {

	}

	protected override void LoadAssetBundle()
	{
		GroundPrefab = p_assetBundle.LoadAsset<GameObject> ("section4_Ground");
		UpTextPrefab = p_assetBundle.LoadAsset<GameObject> ("section4_UpText");
		NumPrefab = p_assetBundle.LoadAsset<GameObject> ("section4_Num");
		RedSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("section4_RedSquare");
		YellowBowlPrefab = p_assetBundle.LoadAsset<GameObject> ("section4_YellowBowl");
		NumButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("section4_NumButton");
	}
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		// Level 0 gets nine tests, so each of its three numbers is rounded at all three places.
		if (m_currentLevel == 0) {
			m_maxTest = 9;
		}

		numArr = new float[m_maxTest];
		decimalArr = new int[m_maxTest];
		// The sum is built in decimal so it is exact before it is parsed into a float. For
		// example, 7 + 3*0.1 + 4*0.01 + 6*0.001 gives 7.346. The int Random.Range has an exclusive
		// upper bound, so the whole part is 1-9, tenths and hundredths are 1-8, and thousandths
		// are 1-9.
		float num1 = float.Parse((Random.Range(1, 10) +  Random.Range(1, 9) * 0.1M +  Random.Range(1, 9) * 0.01M +  Random.Range(1, 10) * 0.001M).ToString());
		float num2 = float.Parse((Random.Range(1, 10) +  Random.Range(1, 9) * 0.1M +  Random.Range(1, 9) * 0.01M +  Random.Range(1, 10) * 0.001M).ToString());
		float num3 = float.Parse((Random.Range(1, 10) +  Random.Range(1, 9) * 0.1M +  Random.Range(1, 9) * 0.01M +  Random.Range(1, 10) * 0.001M).ToString());
		for (int i = 0; i < m_maxTest; i++) {
			// Tests 0-2 use num1, 3-5 use num2 and 6 onward use num3, while i % 3 cycles the
			// exponent through 0, -1 and -2. At level 2 there are only eight tests, so num3 is
			// rounded only to ones and tenths.
			if (m_currentLevel == 0) {
				if (i/3 == 0) {
					numArr [i] = num1;
				} else if (i/3 == 1) {
					numArr [i] = num2;
				} else {
					numArr [i] = num3;
				}
				decimalArr [i] = (-1) * (i % 3);
			} else if (m_currentLevel == 1) {
				// Level 1 draws a new number for each test and always rounds to hundredths.
				string num = (Random.Range(1, 10) +  Random.Range(1, 9) * 0.1M +  Random.Range(1, 9) * 0.01M +  Random.Range(1, 10) * 0.001M).ToString();
				numArr [i] = float.Parse(num);
				decimalArr [i] = -2;
			} else if (m_currentLevel == 2) {
				if (i/3 == 0) {
					numArr [i] = num1;
				} else if (i/3 == 1) {
					numArr [i] = num2;
				} else {
					numArr [i] = num3;
				}
				decimalArr [i] = (-1) * (i % 3);
			} else {
				string num = (Random.Range(1, 10) +  Random.Range(1, 9) * 0.1M +  Random.Range(1, 9) * 0.01M +  Random.Range(1, 10) * 0.001M).ToString();
				numArr [i] = float.Parse(num);
				// Random.Range(-2, 1) yields -2, -1 or 0, picked independently for each test.
				decimalArr [i] = Random.Range (-2, 1);
			}
		}
	}
	private void InitAllfont(){
	}
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}
	/// <summary>
	/// Builds the scene for test m_currentTest. Start calls it first, and NewTest calls it again
	/// after destroying the previous objects.
	/// </summary>
	protected override void BuildSectionUI()
	{
		p_player.transform.localPosition = new Vector3 (-9f, -2.79f, 0);
		p_player.transform.GetComponent<SpriteRenderer> ().sortingOrder = 15;
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("BG_section2");

		m_duringAnimation = false;
		groundGo = Instantiate (GroundPrefab);
		numGo = Instantiate (NumPrefab);
		upTextGo = Instantiate (UpTextPrefab);

		// Place-value label is 10 to the exponent: 1, 0.1 or 0.01.
		upTextGo.transform.Find ("Num").GetComponent<TextMesh>().text = Mathf.Pow(10, decimalArr[m_currentTest]).ToString();
		numGo.GetComponent<TextMesh> ().text = numArr [m_currentTest].ToString();
		// Splits the number into digits. temp is the number times 1000, and child i gets (temp %
		// 10^(4-i)) / 10^(3-i). For 5.372, temp is 5372, which gives 5, 3, 7 and 2 in children "0"
		// to "3", so a child's name counts places after the point.
		for (int i = 0; i < 4; i++) {
			int temp = int.Parse ((numArr [m_currentTest] * 1000).ToString ());
			numGo.transform.Find (i.ToString()).GetComponent<TextMesh> ().text = ((temp % (int)Mathf.Pow (10, 4 - i)) / (int)Mathf.Pow (10, 3 - i)).ToString();
		}
		// Levels below 2 answer by picking one of four buttons; the number line stays hidden until
		// MoveNum shows it.
		if (m_currentLevel < 2) {
			groundGo.SetActive (false);

			numButtonGo = Instantiate (NumButtonPrefab);
			numButtonGo.transform.position = new Vector3 (0, -2.7f, 0);
			float[] tempArr = new float[4];
			List<float> resultList = new List<float>();

			float selectNum = numArr [m_currentTest];
			if (decimalArr [m_currentTest] == 0) {
				// Ones place: the candidates are the whole part minus one, the whole part, plus
				// one and plus two. For 5.372 these are 4, 5, 6 and 7.
				resultList.Add ((int)selectNum - 1);
				resultList.Add ((int)selectNum);
				resultList.Add ((int)selectNum + 1);
				resultList.Add ((int)selectNum + 2);
			} else {
				for (int i = 0; i < 4; i++) {
					//都转成int计算
					int temp = int.Parse ((numArr [m_currentTest] * 1000).ToString ());
					// For exponent d, temp / 10^(3+d) cuts the number at the place, dividing by
					// 10^(-d) restores the point, and then (i-1) steps of 10^d are added. For
					// 5.372 at hundredths: 5372/10 = 537, then /100 = 5.37, giving 5.36, 5.37,
					// 5.38 and 5.39. The rounded answer is the cut value or one step above, so it
					// is among the four.
					decimal recentResult = (decimal)(temp / (int)Mathf.Pow(10, (3 - -1 * decimalArr [m_currentTest]))) / (decimal)Mathf.Pow(10, (3 - (3 - -1 * decimalArr [m_currentTest]))) + (i - 1) * (decimal)Mathf.Pow(10, decimalArr [m_currentTest]);
					float result = float.Parse(recentResult.ToString());
					resultList.Add (result);
				}
			}
			for (int i = 0; i < 4; i++) {
				// Shuffles by drawing a random index from the candidates still left and removing
				// it. The exclusive bound 4 - i matches the shrinking list size.
				int position = Random.Range (0, 4 - i);
				tempArr [i] = resultList [position];
				resultList.Remove (resultList [position]);
			}
			for (int i = 0; i < 4; i++) {
				numButtonGo.transform.Find (i.ToString() + "/Num").GetComponent<TextMesh> ().text = tempArr [i].ToString();
			}
		} else {
			// At higher levels the player first picks the digit at the rounding place. Only digit
			// "0" is visible at start, and the ground stays hidden until the digit pick is right.
			groundGo.SetActive (false);
			numGo.transform.Find ("SelectSprite").gameObject.SetActive (true);
			numGo.transform.Find ("SelectSprite").position = new Vector3 (numGo.transform.Find ("0").position.x, numGo.transform.Find ("SelectSprite").position.y, 0);
			for (int i = 0; i < 4; i++) {
				numGo.transform.Find (i.ToString()).gameObject.SetActive (true);
				numGo.transform.Find (i.ToString()).GetComponent<MeshRenderer> ().enabled = false;
			}
			numGo.transform.Find ("0").GetComponent<MeshRenderer> ().enabled = true;
			// Random.Range(1, 6) gives 1-5, so tick positionNum + 1 is at most 6, the last tick.
			positionNum = Random.Range (1, 6);
			float result = 0;
			for (int i = 0; i < 7; i++) {
				// Tick i is labelled with the cut value minus positionNum steps plus i steps, so
				// tick positionNum shows the cut value. For 5.37 with positionNum 3, the ticks run
				// from 5.34 to 5.40.
				result = int.Parse ((numArr [m_currentTest] * 1000) .ToString ()) / (int)Mathf.Pow (10, 3 - -1 * decimalArr [m_currentTest]) / Mathf.Pow (10, 3 - (3 - -1 * decimalArr [m_currentTest])) - (positionNum * Mathf.Pow (10, decimalArr [m_currentTest]));
				string temp = ((decimal)result + i * (decimal)Mathf.Pow (10, decimalArr [m_currentTest])).ToString ();
				// A label longer than four characters keeps its first four, and 0.01 is added when
				// its last character is 5 or more. For example, "5.369999" becomes 5.36 + 0.01 =
				// 5.37. Each such change is logged.
				if (temp.Length > 4) {
					if (int.Parse(temp.Substring (temp.Length - 1, 1)) < 5) {
						temp = temp.Substring (0, 4);
					} else {
						temp = (decimal.Parse(temp.Substring (0, 4)) + 0.01M).ToString ();
					}
					Debug.Log ("强制修改");
				}
				groundGo.transform.Find ("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh> ().text = temp;
			}
		}
	}

	/// <summary>
	/// Tablet input, where there is no hover, so highlighting is driven by presses.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		// Levels 2 and up use select-then-confirm: entering an object highlights and remembers it,
		// and only the confirm button's "down" passes it to MouseDown.
		if (m_currentLevel > 1) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "enter") {
					if (m_confirmedResult) {
						MouseExit (m_confirmedResult);
					}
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
		} else {
			// Lower levels: "down" highlights the object and records it in m_obj. Lifting on that
			// same object completes the press, so releasing over another object does nothing.
			if (eventString == "down") {
				MouseEnter (sender);
			}
			if (eventString == "up" && m_obj == sender) {
				MouseDown (sender);
			}
			if (eventString == "exit" && m_obj == sender) {
				MouseExit (sender);
			}
		}
	}
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is dropped while an animation runs, before even the base handler sees it.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}
		if (sender == p_redo) {
			if (eventString == "down") {
				RedoCurrentTest ();
			}
		}
		// Status bar children are handled only by the base class and the redo check above.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {
			if(eventString == "enter")
			{
				MouseEnter(sender);
			}
			else if(eventString == "down")
			{
				MouseDown(sender);
			}
			else
			{
				// On desktop, any event other than "enter" or "down", such as "up", is treated as
				// leaving the object.
				MouseExit(sender);
			}
		}
	}

	/// <summary>
	/// Tells senders apart by their place in the hierarchy: digit children of numGo, tick objects
	/// under groundGo's NumberOfLine, and answer buttons under numButtonGo.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		if (sender.transform.parent == numGo.transform) {
			// The right digit is the one whose name equals the negated exponent, for example "2"
			// for hundredths.
			if (sender.name != (decimalArr [m_currentTest] * -1).ToString ()) {
				m_currentTestIsCorrect = false;
			} else {
				m_currentTestIsCorrect = true;
				groundGo.SetActive (true);
			}
			StartCoroutine (ClickAnimation ());

		} else if (sender.transform.parent.parent == groundGo.transform) {
			// Finds the digit one place right of the rounding place: temp / 10^(d+2) % 10. For
			// 5.372 at hundredths this is 5372 % 10 = 2, and at tenths it is 537 % 10 = 7. Below 5
			// rounds down to tick positionNum; 5 or more rounds up to positionNum + 1.
			float qianmian =  int.Parse((numArr[m_currentTest] * 1000).ToString()) / (int)Mathf.Pow(10, ((decimalArr[m_currentTest] + 2))) % 10;
			if (qianmian < 5 && sender.name == ((positionNum)).ToString()) {
				m_currentTestIsCorrect = true;
			} else if (qianmian >= 5 && sender.name == ((positionNum + 1)).ToString()) {
				m_currentTestIsCorrect = true;
			} else {
				m_currentTestIsCorrect = false;
			}
			groundGo.transform.Find ("Dashed").gameObject.SetActive (false);
			// At lower levels this branch is reached from MoveNum's own call after the number is
			// placed, so it goes straight to the drop. At higher levels the player's tick click
			// runs MoveNum first.
			if (m_currentLevel < 2) {
				StartCoroutine (StartAnimation (sender));
			} else {
				StartCoroutine (MoveNum (sender));
			}
		} else if(numButtonGo && sender.transform.parent == numButtonGo.transform){
			// Correctness is not set here. It is decided later, when MoveNum feeds the tick
			// matching this button's value back into MouseDown.
			sender.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 1);
			clickButtonGo = sender;
			GameObject go;
			for (int i = 0; i < 4; i++) {
				go = numButtonGo.transform.Find (i.ToString ()).gameObject;
				if (go == sender) {

					go.transform.GetComponent<SpriteRenderer> ().enabled = false;
				} else {
					go.SetActive (false);
				}
			}
			StartCoroutine (MoveNum(sender));
		}
	}

	private void MouseExit(GameObject sender)
	{
		// Clears the press state. Answer buttons return to their dimmed alpha of 148/255.
		m_isDown = false;
		m_obj = null;
		if (numButtonGo && sender.transform.parent == numButtonGo.transform) {
			sender.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 148f / 255f);
		}
	}

	private void MouseEnter(GameObject sender)
	{
		m_isDown = true;
		m_obj = sender;
		// Only the hovered digit is shown, and SelectSprite moves under it.
		if (sender.transform.parent == numGo.transform) {
			for (int i = 0; i < 4; i++) {
				numGo.transform.Find (i.ToString()).GetComponent<MeshRenderer> ().enabled = false;
			}
			sender.transform.GetComponent<MeshRenderer> ().enabled = true;
			numGo.transform.Find ("SelectSprite").position = new Vector3 (sender.transform.position.x, numGo.transform.Find ("SelectSprite").position.y, 0);
		} else if (sender.transform.parent.parent == groundGo.transform) {
			// Hovering a tick moves the dashed marker to that tick's x.
			groundGo.transform.Find ("Dashed").position = new Vector3 (sender.transform.position.x, groundGo.transform.Find ("Dashed").position.y, 0);
		} else if (numButtonGo && sender.transform.parent == numButtonGo.transform) {
			sender.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 1);
		}
	}

	/// <summary>
	/// Shows the number sliding to its spot between the two candidate ticks. Afterward, lower
	/// levels carry the chosen button onto its tick and simulate that tick's click, while higher
	/// levels go to StartAnimation with the clicked tick.
	/// </summary>
	private IEnumerator MoveNum(GameObject sender)
	{
		m_duringAnimation = true;
		GameObject go;
		if (m_currentLevel < 2) {
			// A copy of the place-value label is pulsed and flown under the digit at the rounding
			// place; the original is greyed.
			go = Instantiate (upTextGo.transform.Find ("Num").gameObject);
			go.transform.position = upTextGo.transform.Find ("Num").position;

			iTween.ScaleTo (go, iTween.Hash ("x", 1.3f, "y", 1.3f, "easeType", "Linear", "time", 0.2f));
			yield return new WaitForSeconds (0.2f);
			iTween.ScaleTo (go, iTween.Hash ("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
			yield return new WaitForSeconds (0.3f);
			upTextGo.transform.Find ("Num").GetComponent<TextMesh> ().color = Color.gray;
			iTween.MoveTo (go, iTween.Hash ("x", numGo.transform.Find (Mathf.Abs (decimalArr [m_currentTest]).ToString ()).position.x, "y", numGo.transform.position.y - 0.8f, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			// Prepends two spaces per decimal place of the rounding place, offsetting the copied
			// label's text.
			for (int i = 0; i < Mathf.Abs (decimalArr [m_currentTest]); i++) {
				go.transform.GetComponent<TextMesh> ().text = "  " + go.transform.GetComponent<TextMesh> ().text;
			}

			// numGo is cloned so the copy can travel to the line while the original is hidden,
			// then shown again.
			GameObject go1 = Instantiate (numGo);
			numGo.SetActive (false);
			go1.transform.position = numGo.transform.position;
			go1.transform.Find ("SelectSprite").gameObject.SetActive (true);
			go1.transform.Find ("SelectSprite").position = new Vector3 (numGo.transform.Find (Mathf.Abs (decimalArr [m_currentTest]).ToString ()).position.x, numGo.transform.Find ("SelectSprite").position.y, 0);
			go1.transform.Find (Mathf.Abs (decimalArr [m_currentTest]).ToString ()).gameObject.SetActive (true);

			go.transform.parent = go1.transform;
			yield return new WaitForSeconds (0.5f);
			numGo.SetActive (true);
			// Random.Range(2, 5) gives 2-4. With ticks 0-6, this keeps ticks positionNum - 1
			// through positionNum + 2 on the line. Those hold the four button candidates, from one
			// step below the cut value to two above.
			positionNum = Random.Range (2, 5);
			float result = 0;
			for (int i = 0; i < 7; i++) {
				result = int.Parse ((numArr [m_currentTest] * 1000) .ToString ()) / (int)Mathf.Pow (10, 3 - -1 * decimalArr [m_currentTest]) / Mathf.Pow (10, 3 - (3 - -1 * decimalArr [m_currentTest])) - (positionNum * Mathf.Pow (10, decimalArr [m_currentTest]));
				string temp = ((decimal)result + i * (decimal)Mathf.Pow (10, decimalArr [m_currentTest])).ToString ();
				if (temp.Length > 4) {
					if (int.Parse(temp.Substring (temp.Length - 1, 1)) < 5) {
						temp = temp.Substring (0, 4);
					} else {
						temp = (decimal.Parse(temp.Substring (0, 4)) + 0.01M).ToString ();
					}
					Debug.Log ("强制修改");
				}
				groundGo.transform.Find ("NumberOfLine/" + i.ToString() + "/Num").GetComponent<TextMesh> ().text = temp;
			}

			// The number copy shrinks onto tick positionNum, the cut value, and is then destroyed.
			iTween.MoveTo (go1, iTween.Hash ("position", groundGo.transform.Find ("NumberOfLine/" + positionNum + "/Num").position, "easeType", "Linear", "time", 1));
			iTween.ScaleTo (go1, iTween.Hash ("x", 0.6f, "y", 0.6f, "easeType", "Linear", "time", 1));
			yield return new WaitForSeconds (1);
			yield return new WaitForSeconds (0.5f);
			Destroy (go1);
			groundGo.SetActive (true);
		} else {
			// Higher levels hide the digit the player already picked on numGo.
			numGo.transform.Find ((decimalArr [m_currentTest] * -1).ToString()).GetComponent<MeshRenderer> ().enabled = false;
		}
		// A copy of the number line without blue squares, colliders or hover colour rises to y 0.
		// It is parented to upTextGo, so NewTest's destruction of upTextGo also removes it.
		go = Instantiate (groundGo.transform.Find ("NumberOfLine").gameObject);
		go.transform.position = groundGo.transform.Find ("NumberOfLine").position;
		for (int i = 0; i < 7; i++) {
			go.transform.Find (i.ToString() + "/BlueSquare").gameObject.SetActive (false);
			go.transform.Find (i.ToString() + "/Num").GetComponent<TextMesh> ().color = new Vector4 (0, 92f / 255f, 143f / 255f, 1);
			go.transform.Find (i.ToString()).GetComponent<BoxCollider2D> ().enabled = false;
		}
		iTween.MoveTo (go, iTween.Hash ("y", 0 , "easeType", "Linear", "time", 1));
		yield return new WaitForSeconds (1);
		go.transform.parent = upTextGo.transform;
		GameObject go2 = Instantiate (numGo);
		numGo.transform.GetComponent<TextMesh>().color = Color.gray;
		go2.transform.parent = upTextGo.transform;
		go2.transform.position = numGo.transform.position;
		// go2's x is tick positionNum's x plus the tick spacing times the next digit over ten,
		// with integer division before the /10f. For 5.372 at hundredths, 5372 % 10 = 2 gives 0.2
		// of the way; at tenths, 72 / 10 = 7 gives 0.7.
		iTween.MoveTo (go2, iTween.Hash ("x", (go.transform.Find ((positionNum + 1).ToString()).position.x - go.transform.Find (positionNum.ToString ()).position.x) * (int.Parse((numArr[m_currentTest] * 1000).ToString()) %  (int)Mathf.Pow(10, (3 - -1 * decimalArr[m_currentTest])) / (int)Mathf.Pow(10, (2 - -1 * decimalArr[m_currentTest])) / 10f) + go.transform.Find (positionNum.ToString ()).position.x, "y", go.transform.Find ((positionNum + 1).ToString()).position.y + 0.6f, "easeType", "Linear", "time", 0.5f));
		iTween.ScaleTo (go2, iTween.Hash ("x", 0.7f, "y", 0.7f, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds (0.6f);
		// Sets the final position directly to the tween's target.
		go2.transform.position = new Vector3((go.transform.Find ((positionNum + 1).ToString()).position.x - go.transform.Find (positionNum.ToString ()).position.x) * (int.Parse((numArr[m_currentTest] * 1000).ToString()) %  (int)Mathf.Pow(10, (3 - -1 * decimalArr[m_currentTest])) / (int)Mathf.Pow(10, (2 - -1 * decimalArr[m_currentTest])) / 10f) + go.transform.Find (positionNum.ToString ()).position.x, go.transform.Find ((positionNum + 1).ToString()).position.y + 0.6f, 0); 

		// The red square starts at go2's x, just above tick height; StartAnimation drops it from
		// there.
		redSquareGo = Instantiate (RedSquarePrefab);
		redSquareGo.transform.position = new Vector3 (go2.transform.position.x, go.transform.Find ((positionNum + 1).ToString()).position.y + 0.06f, 0);
		groundGo.transform.Find ("Dashed").gameObject.SetActive (true);
		// Cleared here with no yield before the branch below. Lower levels set it again at once,
		// and at higher levels StartAnimation sets it.
		m_duringAnimation = false;
		if (m_currentLevel < 2) {
			m_duringAnimation = true;
			GameObject nextButtonGo = null;
			groundGo.transform.Find ("Dashed").gameObject.SetActive (false);
			for (int i = 0; i < 7; i++) {
				// Lower levels find the tick whose label matches the chosen button as a number, so
				// the tick "9.30" matches the button "9.3".
				if (float.Parse (groundGo.transform.Find ("NumberOfLine/" + i.ToString ()+ "/Num").GetComponent<TextMesh> ().text) == float.Parse (clickButtonGo.transform.Find ("Num").GetComponent<TextMesh> ().text)) {
					iTween.MoveTo (clickButtonGo.transform.Find ("Num").gameObject, iTween.Hash ("position", groundGo.transform.Find ("NumberOfLine/" + i.ToString ()+ "/Num").position, "easeType", "Linear", "time", 1f));
					iTween.ScaleTo (clickButtonGo.transform.Find ("Num").gameObject, iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 1f));
					groundGo.transform.Find ("Dashed").transform.position = new Vector3 (groundGo.transform.Find ("NumberOfLine/" + i.ToString () + "/Num").position.x, groundGo.transform.Find ("Dashed").transform.position.y, 0);
					nextButtonGo = groundGo.transform.Find ("NumberOfLine/" + i.ToString ()).gameObject;
					break;
				}
			}
			yield return new WaitForSeconds (1.2f);
			numButtonGo.SetActive (false);
			groundGo.transform.Find ("Dashed").gameObject.SetActive (true);
			yield return new WaitForSeconds (0.5f);
			// Passes the matched tick to MouseDown's tick branch, which sets correctness and
			// starts StartAnimation.
			MouseDown (nextButtonGo);
		} else {
			groundGo.transform.Find ("Dashed").gameObject.SetActive (false);
			StartCoroutine (StartAnimation (sender));
		}
	}

	/// <summary>
	/// Drops the red square toward a yellow bowl placed under the chosen tick. A right answer uses
	/// 2D physics; a wrong one plays a scripted tipping or a straight fall, and then Finish runs.
	/// </summary>
	private IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation = true;
		for (int i = 0; i < 7; i++) {
			groundGo.transform.Find ("NumberOfLine/" + i.ToString ()).GetComponent<BoxCollider2D> ().enabled = false;
		}
		// Puts the tick's blue square above the ground sprite so the square can settle into it.
		sender.transform.Find("BlueSquare").GetComponent<SpriteRenderer>().sortingOrder = 6;
		groundGo.transform.GetComponent<SpriteRenderer> ().sortingOrder = 5;
		GameObject yellowBowl = Instantiate (YellowBowlPrefab);
		yellowBowl.transform.GetComponent<PolygonCollider2D> ().enabled = false;
		yellowBowl.transform.position = new Vector3(sender.transform.position.x, -2, 0);
		if (m_currentTestIsCorrect) {
			yellowBowl.transform.GetComponent<PolygonCollider2D> ().enabled = true;
			// Adding a Rigidbody2D and BoxCollider2D lets physics drop the square onto the bowl's
			// now-enabled collider for two seconds. Physics is then removed, and the square is
			// straightened and moved into the tick's blue square.
			redSquareGo.AddComponent<Rigidbody2D> ();
			redSquareGo.AddComponent<BoxCollider2D> ();

			yield return new WaitForSeconds (2f);

			Destroy (redSquareGo.transform.GetComponent<Rigidbody2D> ());
			redSquareGo.transform.GetComponent<BoxCollider2D> ().enabled = false;
			yellowBowl.transform.GetComponent<PolygonCollider2D> ().enabled = false;
			redSquareGo.transform.eulerAngles = new Vector3 (0, 0, 0);
			redSquareGo.transform.position = new Vector3 (yellowBowl.transform.position.x, -1.98f, 0);
			iTween.MoveTo (redSquareGo, iTween.Hash ("position", sender.transform.Find("BlueSquare").position, "easeType", "Linear", "time", 1));

			yield return new WaitForSeconds (0.5f);
			redSquareGo.transform.GetComponent<SpriteRenderer> ().sortingOrder = 10;
			yield return new WaitForSeconds (0.5f);
			Destroy (yellowBowl);
			yield return new WaitForSeconds (0.5f);
		} else {
			bool landed = false;
			// Wrong tick to the right whose bowl reaches under the square's right edge: the square
			// rests on the bowl, turns and slides off its left side, then falls. The beacon marks
			// where it lands.
			if (int.Parse(sender.name) == (positionNum + 1)) {
				if (redSquareGo.transform.position.x + redSquareGo.transform.GetComponent<Renderer> ().bounds.size.x / 2 > yellowBowl.transform.position.x - yellowBowl.transform.GetComponent<Renderer> ().bounds.size.x / 2) {
					iTween.MoveTo (redSquareGo, iTween.Hash ("y", yellowBowl.transform.position.y + yellowBowl.transform.GetComponent<Renderer> ().bounds.size.y / 2 + redSquareGo.transform.GetComponent<Renderer> ().bounds.size.x / 2, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					iTween.RotateTo (redSquareGo, iTween.Hash ("z", 180, "time", 2f));
					iTween.MoveTo (redSquareGo, iTween.Hash ("x", yellowBowl.transform.position.x - yellowBowl.transform.GetComponent<Renderer> ().bounds.size.x / 2 - redSquareGo.transform.GetComponent<Renderer> ().bounds.size.x / 2, "easeType", "Linear", "time", 0.2f));
					yield return new WaitForSeconds (0.3f);
					iTween.MoveTo (redSquareGo, iTween.Hash ("y", sender.transform.Find ("BlueSquare").position.y + sender.transform.Find ("BlueSquare").GetComponent<Renderer> ().bounds.size.y, "easeType", "Linear", "time", 1.7f));
					yield return new WaitForSeconds (1.7f);
					p_beaconMiddle.transform.position = new Vector3 (redSquareGo.transform.position.x, 0, 0);
					landed = true;
				}
			}
			// Same case mirrored for the left tick, checked only when the right-hand case did not
			// run.
			if (!landed && int.Parse(sender.name) == (positionNum)) {
				if (redSquareGo.transform.position.x - redSquareGo.transform.GetComponent<Renderer> ().bounds.size.x / 2 < yellowBowl.transform.position.x + yellowBowl.transform.GetComponent<Renderer> ().bounds.size.x / 2) {
					iTween.MoveTo (redSquareGo, iTween.Hash ("y", yellowBowl.transform.position.y + yellowBowl.transform.GetComponent<Renderer> ().bounds.size.y / 2 + redSquareGo.transform.GetComponent<Renderer> ().bounds.size.x / 2, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds (0.5f);
					iTween.RotateTo (redSquareGo, iTween.Hash ("z", -180, "time", 2f));
					iTween.MoveTo (redSquareGo, iTween.Hash ("x", yellowBowl.transform.position.x + yellowBowl.transform.GetComponent<Renderer> ().bounds.size.x / 2 + redSquareGo.transform.GetComponent<Renderer> ().bounds.size.x / 2, "easeType", "Linear", "time", 0.2f));
					yield return new WaitForSeconds (0.3f);
					iTween.MoveTo (redSquareGo, iTween.Hash ("y", sender.transform.Find ("BlueSquare").position.y + sender.transform.Find ("BlueSquare").GetComponent<Renderer> ().bounds.size.y, "easeType", "Linear", "time", 1.7f));
					yield return new WaitForSeconds (1.7f);
					p_beaconMiddle.transform.position = new Vector3 (sender.transform.position.x, 0, 0);
					landed = true;
				}
			}
			// Otherwise the square falls straight to blue-square height, and the beacon goes to
			// the smaller x of the blue square and the red square.
			if (!landed) {
				iTween.MoveTo (redSquareGo, iTween.Hash ("y", sender.transform.Find ("BlueSquare").position.y + sender.transform.Find ("BlueSquare").GetComponent<Renderer> ().bounds.size.y, "easeType", "Linear", "time", 1.5f));
				yield return new WaitForSeconds (1.5f);
				float position = 0;
				if (sender.transform.Find ("BlueSquare").position.x < redSquareGo.transform.position.x) {
					position = sender.transform.Find ("BlueSquare").position.x;
				} else {
					position = redSquareGo.transform.position.x;
				}
				p_beaconMiddle.transform.position = new Vector3 (position, 0, 0);
			}
			yield return new WaitForSeconds (0.5f);
			Destroy (yellowBowl);
		}
		Finish ();
		yield return new WaitForSeconds (1f);
	}

	/// <summary>
	/// Plays the result of a digit pick at higher levels; digit colliders are turned off so the
	/// pick cannot change.
	/// </summary>
	private IEnumerator ClickAnimation()
	{
		m_duringAnimation = true;
		for (int i = 0; i < 4; i++) {
			numGo.transform.Find (i.ToString()).GetComponent<BoxCollider2D> ().enabled = false;
		}
		// Right digit: the number line and dashed marker appear, and input reopens for the tick
		// choice.
		if (m_currentTestIsCorrect) {
			numGo.transform.Find ("SelectSprite").gameObject.SetActive (false);
			upTextGo.transform.Find ("Num").GetComponent<TextMesh> ().color = Color.gray;
			groundGo.SetActive (true);
			groundGo.transform.Find ("Dashed").gameObject.SetActive (true);
			m_duringAnimation = false;
		} else {
			// Wrong digit: a blue copy of the place label flies under the right digit, then drops
			// to y -4 with the number line hidden. The beacon goes to its x before Finish.
			GameObject go = Instantiate (upTextGo.transform.Find ("Num").gameObject);
			go.transform.position = upTextGo.transform.Find ("Num").position;
			go.transform.GetComponent<TextMesh> ().color = new Vector4 (0, 92f / 255f, 143f / 255f, 1);

			iTween.ScaleTo (go, iTween.Hash ("x", 1.3f, "y", 1.3f, "easeType", "Linear", "time", 0.2f));
			yield return new WaitForSeconds (0.2f);
			iTween.ScaleTo (go, iTween.Hash ("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
			yield return new WaitForSeconds (0.3f);
			upTextGo.transform.Find ("Num").GetComponent<TextMesh> ().color = Color.gray;
			iTween.MoveTo (go, iTween.Hash ("x", numGo.transform.Find (Mathf.Abs (decimalArr [m_currentTest]).ToString ()).position.x, "y", numGo.transform.position.y - 0.8f, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			yield return new WaitForSeconds (0.5f);
			go.transform.parent = groundGo.transform;
			groundGo.SetActive (true);
			groundGo.transform.Find ("NumberOfLine").gameObject.SetActive (false);
			iTween.MoveTo (go, iTween.Hash ("y", -4 , "easeType", "Linear", "time", 1f));
			yield return new WaitForSeconds (1f);
			p_beaconMiddle.transform.position = new Vector3 (go.transform.position.x, 0, 0);
			Finish ();
		}
	}

	private void Finish()
	{
		// Only success advances m_currentTest, so a later BuildSectionUI shows the next test,
		// while a failure leaves the same one. Progress after the third success at level 0 is 3/9,
		// about 0.33.
		if (m_currentTestIsCorrect) {
			m_currentTest = m_currentTest + 1;
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	private IEnumerator WaitOnFailure()
	{
		// Waits one second, then calls OnTestFinished.
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
	}
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure ();
	}
	protected override void NewTest()
	{
		// Destroys this test's objects, along with any copies parented to them, then rebuilds for
		// the current m_currentTest.
		Destroy (groundGo);
		Destroy (redSquareGo);
		Destroy (upTextGo);
		Destroy (numGo);
		Destroy (numButtonGo);
		BuildSectionUI ();
	}
	private void RedoCurrentTest()
	{
		// Ignored during animations. Otherwise it hides the confirm button, clears the result and
		// rebuilds the same test, since m_currentTest is unchanged.
		if (m_duringAnimation) {
			return;
		}
		ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	private void InitBarrier()
	{
	}
}
