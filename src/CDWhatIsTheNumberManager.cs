/*
 * Runs a number-line cannon exercise: each test draws a target value for the current level, marks
 * it with a half-transparent bomb on the number line, and the player types the value digit by
 * digit on a keypad. Once the last digit is entered, StartCannon parses the typed digits, aims and
 * fires the cannon at that value's position, and leaves a labelled marker there. A hit ends the
 * test as a success, and running out of shots ends it as a failure. Finish reports the outcome,
 * and NewTest and RedoCurrentTest rebuild the whole scene from BuildSectionUI under one parent
 * object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CDWhatIsTheNumberManager : SectionManager {

	/// <summary>
	/// Number of target values drawn per session; sizes numArr and is the denominator of the
	/// progress ratio in Finish.
	/// </summary>
	private const int m_maxTest = 7;

	private GameObject cannonGo, groundGo, bombGo, numBorderGo, numGo, numberLineGo, parentGo, decimalGo, KeyboardGo;

	//Section4中的按钮点击次数，按一次加1，清除时减1
	private int clickNum;

	//炸弹的位置
	private Vector3 p_bomb;
	/// <summary>
	/// One target value per test, indexed by m_currentTest; the value's range also selects the
	/// keypad layout, the number-line scale and the starting shot count.
	/// </summary>
	private float[] numArr;

	/// <summary>
	/// Set by the hit test at the end of StartCannon and read by Finish to pick the success or
	/// failure path.
	/// </summary>
	bool currentTestIsCorrect;

	//真正的按下、抬起和移动的变量设置，对应MouseActions函数
	bool m_isDown; //鼠标按下

	/// <summary>
	/// The object that last received a "down" on a tablet; a later "up" counts as a click only if
	/// it lands on this same object.
	/// </summary>
	GameObject m_obj;

	/// <summary>
	/// Result markers already placed in this test, used to stack a new marker below nearby ones;
	/// NewTest replaces it with an empty list.
	/// </summary>
	private List<GameObject> borderList = new List<GameObject>();

	/// <summary>
	/// Index into numArr of the test being played; only Finish advances it, on a hit.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// True while the shot animation runs; MouseActions and RedoCurrentTest ignore all input while
	/// it is set.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Level copied from GameController; 0 is ones or tens, 1 is hundreds, 2 and 3 are two-decimal
	/// values below 1, 4 is two-decimal values below 3.
	/// </summary>
	private int m_currentLevel;

	/// <summary>
	/// Template holding every piece that is cloned with Instantiate: keypads, digit slots, cannon,
	/// bomb, number line, marker and ground.
	/// </summary>
	private GameObject Section4_Prefab;

	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;

	/// <summary>
	/// The order matters: LoadAssetBundle must fill Section4_Prefab before InitAllfont edits it,
	/// and InitGameVariables must fill numArr before BuildSectionUI reads numArr[m_currentTest].
	/// </summary>
	void Start () {
		BuildCommonUI();

		LoadAssetBundle();

		InitAllfont();
		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Loads the prefab named "Section3_Prefab" into Section4_Prefab.
	/// </summary>
	protected override void LoadAssetBundle() {
		//Section4
		Section4_Prefab = p_assetBundle.LoadAsset<GameObject>("Section3_Prefab");
		
		// Sets the text size on the template's marker label, so every NumBorder cloned later in
		// StartCannon inherits it.
		Section4_Prefab.transform.Find("NumBorder/Num").gameObject.GetComponent<TextMesh>().characterSize = 0.03f;
	}

	/// <summary>
	/// Fills numArr once per session; a redo rebuilds the scene but keeps the same values.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;

		numArr = new float[m_maxTest];
		for (int i = 0; i < m_maxTest; i ++) {
			if (m_currentLevel == 0) {
				// Level 0 picks one of two ranges with equal odds; the integer overload of
				// Random.Range excludes its maximum, so the values are 1 to 8 or 10 to 99.
				int num = Random.Range (0, 2);
				if (num == 1) {
					numArr [i] = Random.Range (1, 9);
				} else {
					numArr [i] = Random.Range (10, 100);
				}
			} else if (m_currentLevel == 1) {
				// Gives 100 to 999, again with an exclusive maximum.
				numArr [i] = Random.Range (100, 1000);
			} else if (m_currentLevel == 2 || m_currentLevel == 3) {
				// Truncates to hundredths: a draw of 0.4789 becomes 47.89, then 47 after the int
				// cast, then 0.47.
				numArr [i] = (int)(Random.Range (0f, 1f) * 100f) / 100f;
			} else if (m_currentLevel == 4) {
				// Adds a whole part of 0, 1 or 2 before truncating: 0.365 plus 2 gives 236.5,
				// which becomes 236 and then 2.36.
				numArr [i] = (int)((Random.Range (0f, 1f) + Random.Range (0, 3)) * 100f) / 100f;
			}
		}
	}

	/// <summary>
	/// Gives the tens keypad's hint label the shared Chinese font and that font's material; it
	/// edits the template, so every later clone of TensKeyboard already has it.
	/// </summary>
	void InitAllfont(){
		Font f = ResourceManager.Instance.defaultChineseFont;
		Section4_Prefab.transform.Find("Keyboard/TensKeyboard/Chinese").GetComponent<TextMesh>().font = f;
		Section4_Prefab.transform.Find("Keyboard/TensKeyboard/Chinese").GetComponent<MeshRenderer> ().material = f.material;
	}

	void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
	}

	/// <summary>
	/// Builds one test from scratch. Every clone is parented under parentGo so that NewTest can
	/// destroy the whole scene at once. The branches map the target to x = -7.5 + value * (15 /
	/// range), so the line always spans -7.5 to 7.5. They also set the end label, the keypad and
	/// digit slots, and the starting shot count shown on the cannon.
	/// </summary>
	protected override void BuildSectionUI() {
		// Resets the player's position for each new test.
		p_player.transform.position = new Vector3(-9f, -4.16f, 0f);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section3_Bg");
		m_duringAnimation = false;
		clickNum = 0;
		// Container for every object of this test.
		parentGo = new GameObject ("Parent");

		//Decimal:小数文本物体
		decimalGo = Instantiate (Section4_Prefab.transform.Find ("Decimal").gameObject);
		decimalGo.transform.parent = parentGo.transform;

		//Cannon:大炮物体
		cannonGo = Instantiate (Section4_Prefab.transform.Find ("Cannon").gameObject);
		cannonGo.transform.position = new Vector3 (0, -5.46f, 0);
		cannonGo.transform.parent = parentGo.transform;
		
		//NumberLine:数轴
		numberLineGo = Instantiate (Section4_Prefab.transform.Find ("NumberLine").gameObject);
		numberLineGo.transform.position = Vector3.zero;
		// Hides the intermediate ticks 1 to 9; only level 2 turns them back on.
		for (int i = 1; i < 10; i++) {
			numberLineGo.transform.Find(i.ToString()).gameObject.SetActive(false);
		}
		numberLineGo.transform.parent = parentGo.transform;

		//Bomb：炸弹
		bombGo = Instantiate (Section4_Prefab.transform.Find ("Bomb").gameObject);
		// Half alpha marks the bomb as the target to aim at.
		bombGo.transform.gameObject.GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,0.5f);

		// Tens keypad by default; the single-digit branch swaps it for the ones keypad.
		KeyboardGo = Instantiate (Section4_Prefab.transform.Find ("Keyboard/TensKeyboard").gameObject);
		KeyboardGo.transform.position = new Vector3(0,2.5f,0);
		KeyboardGo.transform.parent = parentGo.transform;

		//随机生成的数
		float num = numArr [m_currentTest];
		// Single-digit case, range 10: a target of 7 sits at -7.5 + 10.5 = 3.
		if (num < 10 && m_currentLevel == 0) {
			bombGo.transform.position = new Vector3 (-7.5f + num * 1.5f, numberLineGo.transform.localPosition.y, 0f);
			numberLineGo.transform.Find("10/Num").gameObject.GetComponent<TextMesh>().text = "10";

			Destroy(KeyboardGo);
			KeyboardGo = Instantiate (Section4_Prefab.transform.Find ("Keyboard/OnesKeyboard").gameObject);
			KeyboardGo.transform.position = new Vector3(0,2.5f,0);
			KeyboardGo.transform.parent = parentGo.transform;

			numGo = Instantiate (Section4_Prefab.transform.Find ("Keyboard/Ones").gameObject);
			numGo.transform.position = new Vector3 (0, 3.8f, 0);
			numGo.transform.parent = parentGo.transform;

			// The cannon label holds the shots left; StartCannon parses and decrements it after
			// each shot.
			cannonGo.transform.Find("Up/GameObject/Num").GetComponent<TextMesh>().text = "3";
		} else if (num < 100 && num >= 10) {
			// Range 100: a target of 42 sits at -7.5 + 6.3 = -1.2.
			bombGo.transform.position = new Vector3 (-7.5f + num * 0.15f, numberLineGo.transform.localPosition.y, 0f);
			bombGo.transform.localScale = new Vector3(0.5f,0.5f,0f);
			numberLineGo.transform.Find("10/Num").gameObject.GetComponent<TextMesh>().text = "100";
			// Shifts the end label left so that the longer text "100" stays over the end tick.
			numberLineGo.transform.Find("10/Num").localPosition = new Vector3(-0.37f, numberLineGo.transform.Find("10/Num").localPosition.y, 0);
			numGo = Instantiate (Section4_Prefab.transform.Find ("Keyboard/Tens").gameObject);
			numGo.transform.position = new Vector3 (0, 4.1f, 0);
			numGo.transform.parent = parentGo.transform;

			// The arrow sits above the digit slot being filled, and the hint text names that place
			// value.
			KeyboardGo.transform.Find("Arrow").position = new Vector3(numGo.transform.Find("Tens").position.x, KeyboardGo.transform.Find("Arrow").position.y, 0);
			KeyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十位";
			
			cannonGo.transform.Find("Up/GameObject/Num").GetComponent<TextMesh>().text = "5";
		} else if (num >= 100 && num < 1000) {
			// Range 1000: a target of 500 sits at -7.5 + 7.5 = 0.
			bombGo.transform.position = new Vector3 (-7.5f + num * 0.015f, numberLineGo.transform.localPosition.y, 0f);
			bombGo.transform.localScale = new Vector3(0.5f,0.5f,0f);
			numberLineGo.transform.Find("10/Num").gameObject.GetComponent<TextMesh>().text = "1000";
			numberLineGo.transform.Find("10/Num").localPosition = new Vector3(-0.6f, numberLineGo.transform.Find("10/Num").localPosition.y, 0);
			numGo = Instantiate (Section4_Prefab.transform.Find ("Keyboard/Hundreds").gameObject);
			numGo.transform.position = new Vector3 (0, 4.1f, 0);
			numGo.transform.parent = parentGo.transform;

			KeyboardGo.transform.Find("Arrow").position = new Vector3(numGo.transform.Find("Hundreds").position.x, KeyboardGo.transform.Find("Arrow").position.y, 0);
			KeyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "百位";

			cannonGo.transform.Find("Up/GameObject/Num").GetComponent<TextMesh>().text = "6";
		} else if (num >= 0 && num < 1 && m_currentLevel < 4) {
			//Num/Hundreds是0--1的个位
			//Num/Tens是0--1的十分位
			//Num/Ones是0--1的百分位
			cannonGo.transform.Find("Up/GameObject/Num").GetComponent<TextMesh>().text = "7";
			// Level 2 also shows the tenths ticks and gets 5 shots instead of 7.
			if (m_currentLevel == 2) {
				cannonGo.transform.Find("Up/GameObject/Num").GetComponent<TextMesh>().text = "5";

				for (int i = 1; i < 10; i++) {
					numberLineGo.transform.Find(i.ToString()).gameObject.SetActive(true);
				}
			}

			// Range 1: a target of 0.25 sits at -7.5 + 3.75 = -3.75.
			bombGo.transform.position = new Vector3 (-7.5f + num * 15f, numberLineGo.transform.localPosition.y, 0f);
			bombGo.transform.localScale = new Vector3(0.5f,0.5f,0f);
			numberLineGo.transform.Find("10/Num").gameObject.GetComponent<TextMesh>().text = "1";
		} else if (num >= 0 && num < 3 && m_currentLevel == 4) {
			//Num/Hundreds是0--3的个位
			//Num/Tens是0--3的十分位
			//Num/Ones是0--3的百分位
			cannonGo.transform.Find("Up/GameObject/Num").GetComponent<TextMesh>().text = "8";
			
			// Range 3: a target of 2.4 sits at -7.5 + 12 = 4.5.
			bombGo.transform.position = new Vector3 (-7.5f + num * 5f, numberLineGo.transform.localPosition.y, 0f);
			bombGo.transform.localScale = new Vector3(0.3f,0.3f,0f);
			numberLineGo.transform.Find("10/Num").gameObject.GetComponent<TextMesh>().text = "3";
		}

		// Decimal levels create the three-slot group with the decimal point shown: Hundreds holds
		// the ones digit, Tens the tenths and Ones the hundredths.
		if (m_currentLevel > 1) {
			numGo = Instantiate (Section4_Prefab.transform.Find ("Keyboard/Hundreds").gameObject);
			numGo.transform.position = new Vector3 (0, 4.1f, 0);
			//调整后面选择1行的位置
			numGo.transform.Find("Tens").localPosition = new Vector3(0.13f, 0, 0);
			numGo.transform.Find("Point").gameObject.SetActive(true);

			KeyboardGo.transform.Find("Arrow").position = new Vector3(numGo.transform.Find("Hundreds").position.x, KeyboardGo.transform.Find("Arrow").position.y, 0);
			KeyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "个位";

			// Below 1, the ones digit is fixed at "0", so entry starts at the tenths slot and
			// takes two keys.
			if (m_currentLevel < 4) {
				numGo.transform.Find("Hundreds/White").gameObject.SetActive(false);
				numGo.transform.Find ("Hundreds/Num").gameObject.GetComponent<TextMesh> ().text = "0";
				numGo.transform.Find ("Tens/Gray").gameObject.SetActive (false);
				numGo.transform.Find ("Tens/White").gameObject.SetActive (true);

				KeyboardGo.transform.Find("Arrow").position = new Vector3(numGo.transform.Find("Tens").position.x, KeyboardGo.transform.Find("Arrow").position.y, 0);
				KeyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十分位";
			} else {
				// At level 4 the ones digit can only be 0 to 2, so keys 3 to 9 lose their
				// colliders and show the disabled sprite; the first key press turns them back on.
				for (int i = 3; i < 10; i++) {
					KeyboardGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
					KeyboardGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = Section4_Prefab.transform.Find("Keyboard/UnClick").gameObject.GetComponent<SpriteRenderer>().sprite;
				}
			}
			
			numGo.transform.parent = parentGo.transform;
		}

		// Parenting the bomb here, after its position and scale are set, makes it part of what
		// NewTest destroys.
		bombGo.transform.parent = parentGo.transform;
	}

	/// <summary>
	/// Tablet click model: "down" highlights the key and remembers it, "up" on the same object
	/// clears the memory and performs the click, and "exit" on it removes the highlight. An "up"
	/// after the finger moved to another object does nothing.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString) {
		
		if (eventString == "down") {
			MouseEnter(sender);
		}

		if (eventString == "up" && m_obj == sender) {
			m_obj = null;
			MouseDown(sender);
		}

		if (eventString == "exit" && m_obj == sender) {
			MouseExit (sender);
		}
	}

	/// <summary>
	/// Drops all input during the shot animation, lets the base class handle its own controls
	/// first, then stops if it has blocked input. A "down" on the redo button rebuilds the test.
	/// Status-bar children go no further, and the rest are routed by device type.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);

		if (p_blocked) {
			return;
		}

		if (sender == p_redo) {

			if (eventString == "down") {
				RedoCurrentTest();
			}
		}

		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		// On desktop, "enter" highlights, "down" clicks and any other event clears the highlight.
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} else {
			if (eventString == "enter") {
				MouseEnter(sender);
			} else if (eventString == "down") {
				MouseDown(sender);
			} else {
				MouseExit (sender);
			}
		}
	}

	/// <summary>
	/// Handles one key press. clickNum counts the digits entered so far. Any key other than "Back"
	/// writes its own object name as the digit into the current slot, moves the arrow on, and calls
	/// StartCannon when the last slot is filled. "Back" lowers clickNum and reopens the slot it
	/// points to. The key's highlight is cleared at the end.
	/// </summary>
	void MouseDown(GameObject sender) {
		if (sender.name == "Back") {
			// Never lets the count drop below zero.
			if (clickNum > 0) {
				clickNum--;
			}
			// Three-slot entry back to nothing: hide Back, re-disable keys 3 to 9 at level 4, and
			// return the arrow and the white highlight to the first slot with its digit cleared.
			if (clickNum == 0 && (m_currentLevel == 4 || m_currentLevel == 1)) {
				sender.SetActive (false);
				if (m_currentLevel == 4) {
					for (int i = 3; i < 10; i++) {
						KeyboardGo.transform.Find (i.ToString ()).GetComponent<BoxCollider2D> ().enabled = false;
						KeyboardGo.transform.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = Section4_Prefab.transform.Find ("Keyboard/UnClick").gameObject.GetComponent<SpriteRenderer> ().sprite;
					}
				}
				KeyboardGo.transform.Find ("Arrow").position = new Vector3 (numGo.transform.Find ("Hundreds/White").position.x, KeyboardGo.transform.Find ("Arrow").position.y, 0);
				
				if (m_currentLevel == 1) {
					KeyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "百位";
				} else {
					KeyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "个位";
				}
				numGo.transform.Find ("Hundreds/White").gameObject.SetActive (true);
				numGo.transform.Find ("Hundreds/Num").gameObject.GetComponent<TextMesh> ().text = null;
				numGo.transform.Find ("Tens/Gray").gameObject.SetActive (true);
				numGo.transform.Find ("Tens/White").gameObject.SetActive (false);
			} else if (clickNum == 1 && (m_currentLevel == 4 || m_currentLevel == 1)) {
				KeyboardGo.transform.Find ("Arrow").position = new Vector3 (numGo.transform.Find ("Tens/White").position.x, KeyboardGo.transform.Find ("Arrow").position.y, 0);
				if (m_currentLevel == 1) {
					KeyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "十位";
				} else {
					KeyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "十分位";
				}
				numGo.transform.Find ("Tens/White").gameObject.SetActive (true);
				numGo.transform.Find ("Tens/Num").gameObject.GetComponent<TextMesh> ().text = null;
				numGo.transform.Find ("Ones/Gray").gameObject.SetActive (true);
				numGo.transform.Find ("Ones/White").gameObject.SetActive (false);
			} else if (clickNum == 0 && (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 0)) {
				KeyboardGo.transform.Find ("Arrow").position = new Vector3 (numGo.transform.Find ("Tens/White").position.x, KeyboardGo.transform.Find ("Arrow").position.y, 0);
				if (m_currentLevel == 0) {
					KeyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "十位";
				} else {
					KeyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "十分位";
				}
				sender.SetActive (false);

				numGo.transform.Find ("Tens/White").gameObject.SetActive (true);
				numGo.transform.Find ("Tens/Num").gameObject.GetComponent<TextMesh> ().text = null;
				numGo.transform.Find ("Ones/Gray").gameObject.SetActive (true);
				numGo.transform.Find ("Ones/White").gameObject.SetActive (false);
			}
		} else {
			clickNum++;
			// Two slots are entered at levels 2 and 3, whose ones digit is preset, and for level 0
			// targets from 10 to 99; three slots at levels 1 and 4.
			bool twoDigitMode = m_currentLevel == 2 || m_currentLevel == 3 || (m_currentLevel == 0 && numArr[m_currentTest] < 100 && numArr[m_currentTest] >= 10);
			bool threeDigitMode = m_currentLevel == 4 || m_currentLevel == 1;
			// A level 0 target below 10 needs a single key, so the first press fires at once.
			if (clickNum == 1 && numArr[m_currentTest] < 10 && numArr[m_currentTest] >= 0 && m_currentLevel == 0) {
				numGo.transform.Find ("Num").gameObject.GetComponent<TextMesh> ().text = sender.name;
				StartCoroutine(StartCannon());
			} else if (clickNum == 1 && twoDigitMode) {
				// The first of two digits goes to the Tens slot; the hint then names the ones
				// place at level 0 and the hundredths elsewhere, and Back becomes visible.
				KeyboardGo.transform.Find("Arrow").position = new Vector3(numGo.transform.Find("Ones/White").position.x, KeyboardGo.transform.Find("Arrow").position.y, 0);
				if (m_currentLevel == 0) {
					KeyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "个位";
				} else {
					KeyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "百分位";
				}
				sender.transform.parent.Find("Back").gameObject.SetActive(true);
				numGo.transform.Find ("Tens/White").gameObject.SetActive (false);
				numGo.transform.Find ("Tens/Num").gameObject.GetComponent<TextMesh> ().text = sender.name;
				numGo.transform.Find ("Ones/Gray").gameObject.SetActive (false);
				numGo.transform.Find ("Ones/White").gameObject.SetActive (true);
			} else if (clickNum == 2 && twoDigitMode) {
				numGo.transform.Find ("Ones/Num").gameObject.GetComponent<TextMesh> ().text = sender.name;
				StartCoroutine(StartCannon());
			} else if (clickNum == 1 && threeDigitMode) {
				// After the ones digit at level 4, every key is valid again for the decimal
				// places, so keys 3 to 9 are re-enabled and given the sprite of key 0.
				if (m_currentLevel == 4) {
					for (int i = 3; i < 10; i++) {
						KeyboardGo.transform.Find (i.ToString ()).GetComponent<BoxCollider2D> ().enabled = true;
						KeyboardGo.transform.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = KeyboardGo.transform.Find ("0").gameObject.GetComponent<SpriteRenderer> ().sprite;
					}
				}
				KeyboardGo.transform.Find("Arrow").position = new Vector3(numGo.transform.Find("Tens/White").position.x, KeyboardGo.transform.Find("Arrow").position.y, 0);
				if (m_currentLevel == 1) {
					KeyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十位";
				} else {
					KeyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十分位";
				}
				sender.transform.parent.Find("Back").gameObject.SetActive(true);
				numGo.transform.Find ("Hundreds/White").gameObject.SetActive (false);
				numGo.transform.Find ("Hundreds/Num").gameObject.GetComponent<TextMesh> ().text = sender.name;
				numGo.transform.Find ("Tens/Gray").gameObject.SetActive (false);
				numGo.transform.Find ("Tens/White").gameObject.SetActive (true);
			} else if (clickNum == 2 && threeDigitMode) {
				KeyboardGo.transform.Find("Arrow").position = new Vector3(numGo.transform.Find("Ones/White").position.x, KeyboardGo.transform.Find("Arrow").position.y, 0);
				if (m_currentLevel == 1) {
					KeyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "个位";
				} else {
					KeyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "百分位";
				}
				numGo.transform.Find ("Tens/White").gameObject.SetActive (false);
				numGo.transform.Find ("Tens/Num").gameObject.GetComponent<TextMesh> ().text = sender.name;
				numGo.transform.Find ("Ones/Gray").gameObject.SetActive (false);
				numGo.transform.Find ("Ones/White").gameObject.SetActive (true);
			} else if (clickNum == 3 && threeDigitMode) {
				// The third digit completes the entry and fires.
				numGo.transform.Find ("Ones/Num").gameObject.GetComponent<TextMesh> ().text = sender.name;
				StartCoroutine(StartCannon());
			}
		}

		// Clears the pressed key's highlight and m_obj after every press.
		MouseExit (sender);
	}

	/// <summary>
	/// Clears the press state, and removes the highlight only from objects that are direct children
	/// of the current keypad.
	/// </summary>
	void MouseExit(GameObject sender) {
		m_isDown = false;
		m_obj = null;
		if (sender.transform.parent == KeyboardGo.transform) {
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Records the object as pressed and highlights it if it is a keypad key.
	/// </summary>
	void MouseEnter(GameObject sender) {
		m_isDown = true;
		m_obj = sender;
		if (sender.transform.parent == KeyboardGo.transform) {
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Plays one shot, about two seconds of animation while input is locked. It rebuilds the typed
	/// value from the slot texts, aims the barrel at the matching number-line point, animates the
	/// shot, places a stacked result marker, and rebuilds a fresh keypad. It then spends a shot and
	/// tests for a hit. A hit or the last shot leads to Finish.
	/// </summary>
	IEnumerator StartCannon() {
		m_duringAnimation = true;
		numGo.SetActive (false);
		KeyboardGo.SetActive (false);
		//数值
		float num = numArr [m_currentTest];
		float result = 0;
		//大炮旋转中心坐标
		Vector3 point0 = cannonGo.transform.Find("Up").position;
		//炸弹停止位置坐标
		Vector3 point1 = new Vector3(0, 0, 0);

		// Branches on the target, not on what was typed, so the slots read and the scale match
		// those chosen in BuildSectionUI.
		if (num < 10 && m_currentLevel == 0) {
			result = float.Parse (numGo.transform.Find ("Num").GetComponent<TextMesh> ().text);
			point1 = new Vector3 (-7.5f + result * 1.5f, numberLineGo.transform.localPosition.y, 0f);
		} else if (num < 100 && num >= 10) {
			result = float.Parse (numGo.transform.Find ("Tens/Num").GetComponent<TextMesh> ().text + numGo.transform.Find ("Ones/Num").GetComponent<TextMesh> ().text);
			point1 = new Vector3 (-7.5f + result * 0.15f, numberLineGo.transform.localPosition.y, 0f);
		} else if (num < 1000 && num >= 100) {
			// Joins the digit texts: "3", "5" and "2" give 352, which lands at -7.5 + 5.28 =
			// -2.22.
			result = float.Parse (numGo.transform.Find ("Hundreds/Num").GetComponent<TextMesh> ().text + numGo.transform.Find ("Tens/Num").GetComponent<TextMesh> ().text + numGo.transform.Find ("Ones/Num").GetComponent<TextMesh> ().text);
			point1 = new Vector3 (-7.5f + result * 0.015f, numberLineGo.transform.localPosition.y, 0f);
		} else if (num >= 0 && num < 1 && m_currentLevel < 4) {
			// Inserts the point after the ones slot: "0", "4" and "7" give 0.47, which lands at
			// -7.5 + 7.05 = -0.45.
			result = float.Parse(numGo.transform.Find("Hundreds/Num").GetComponent<TextMesh>().text+ "."+ numGo.transform.Find("Tens/Num").GetComponent<TextMesh>().text + numGo.transform.Find("Ones/Num").GetComponent<TextMesh>().text); 
			point1 = new Vector3 (-7.5f + result * 15f, numberLineGo.transform.localPosition.y, 0f);
		} else if (num >= 0 && num < 3 && m_currentLevel == 4) {
			result = float.Parse(numGo.transform.Find("Hundreds/Num").GetComponent<TextMesh>().text+ "."+ numGo.transform.Find("Tens/Num").GetComponent<TextMesh>().text + numGo.transform.Find("Ones/Num").GetComponent<TextMesh>().text); 
			point1 = new Vector3 (-7.5f + result * 5f, numberLineGo.transform.localPosition.y, 0f);
		}

		// Shows the parsed value where the digit slots were; it is cleared again once the marker
		// is placed.
		decimalGo.transform.position = numGo.transform.position;
		decimalGo.GetComponent<TextMesh> ().text = result.ToString ();

		//根据两点求大炮在旋转时的直线方程
		float k;
		// Slope of the line from the barrel pivot to the impact point; an impact x of exactly 0 is
		// treated as slope 0, which points the barrel straight up.
		if (point1.x != 0) {
			k = (point0.y - point1.y) / (point0.x - point1.x);
		} else {
			k = 0;
		}
		float b = point0.y - point0.x * k;

		//根据斜率求大炮旋转角度
		float rotation_z;
		// Turns the slope into a Z rotation with 0 meaning upright: a slope of -1 gives -45 + 90 =
		// 45 degrees, tilting the barrel counterclockwise toward the left, and a slope of 1 gives
		// -45 degrees, tilting it right.
		if (k < 0) {
			rotation_z = Mathf.Atan (k) * 180 / Mathf.PI + 90;
		} else if (k > 0) {
			rotation_z = Mathf.Atan (k) * 180 / Mathf.PI - 90;
		} else {//k==0发送在大炮大概为竖直方向
			rotation_z = 0;
		}

		//把大炮欧拉角旋转为求得的角度值
		cannonGo.transform.Find ("Up").eulerAngles = new Vector3 (0, 0, rotation_z);

		//生成炸弹
		GameObject gg = Instantiate (Section4_Prefab.transform.Find ("Bomb").gameObject);
		// The flying bomb starts at the barrel's muzzle point, which already follows the new
		// rotation, and stays hidden until the recoil ends.
		gg.transform.position = cannonGo.transform.Find ("Up/FullLine/0").position;
		gg.SetActive (false);

		//大炮要发射炮弹的动画
		//  	   ～
		// __III__|O   发射的过程中大炮的状态
		iTween.ScaleTo (cannonGo.transform.Find ("Up").gameObject, iTween.Hash ("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
		yield return new WaitForSeconds (0.3f);
		iTween.ScaleTo (cannonGo.transform.Find ("Up").gameObject, iTween.Hash ("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
		yield return new WaitForSeconds (0.2f);

		//生成的炸弹出发去往数字线对应的位置
		gg.SetActive (true);
		// Linear flight to the impact point over 0.5 s.
		iTween.MoveTo (gg, iTween.Hash ("position", point1, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds (0.5f);

		numGo.SetActive (false);
		KeyboardGo.SetActive (false);
		//炸弹爆炸
		gg.transform.Find ("Explode").gameObject.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		gg.transform.Find ("Explode").gameObject.SetActive (false);
		// After the explosion child has shown for 0.5 s, the bomb takes the target bomb's
		// explosion sprite, grows to 1.5 times its size and fades out over the next 0.5 s.
		gg.GetComponent<SpriteRenderer> ().sprite = bombGo.transform.Find ("Explode").GetComponent<SpriteRenderer> ().sprite;
		iTween.ScaleTo (gg, iTween.Hash ("x", 1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.5f));
		iTween.ColorTo (gg, iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds (0.5f);

		//根据NumBorder的数据设定值的结果显示的大小
		numBorderGo = Instantiate (Section4_Prefab.transform.Find ("NumBorder").gameObject );
		numBorderGo.transform.position = point1;
		numBorderGo.transform.parent = parentGo.transform;
		numBorderGo.transform.Find ("Num").gameObject.GetComponent<TextMesh> ().text = result.ToString ();
			
		int numBorderNum = 0;
		float max = 0;

		//如果当前生成的NumBorder距离现有NumBorder较近，那么首先需要让他们之间的距离拉开
		for (int i = 0; i < borderList.Count; i++) {
			if (Vector3.Distance (borderList [i].transform.position, numBorderGo.transform.position) < numBorderGo.transform.Find ("Box").GetComponent<SpriteRenderer> ().bounds.size.x) {
				numBorderNum++;
				if (borderList [i].transform.Find ("Line").localScale.y > max) {
					max = borderList [i].transform.Find ("Line").localScale.y;
				}
			}
		}

		// New line scale: with no overlap, 0 becomes 1 (normal length); one overlap at scale 1
		// gives 2; one overlap at scale 2 gives 1; two overlaps with a tallest of 2 give 3.
		if (numBorderNum == 1 && max != 1) {
			max -= 1;
		} else {
			max += 1;
		}
			
		// Moves the line down by half its current height times (max - 1), using bounds read before
		// the new scale, so that after scaling its top stays at the impact point.
		numBorderGo.transform.Find ("Line").position = new Vector3 (numBorderGo.transform.Find ("Line").position.x, numBorderGo.transform.Find ("Line").position.y - numBorderGo.transform.Find ("Line").GetComponent<SpriteRenderer> ().bounds.size.y / 2 * (max - 1), 0);
		numBorderGo.transform.Find ("Line").localScale = new Vector3 (1, max, 0);
		// Puts the box just under the stretched line's lower end, then centres the number in the
		// box.
		numBorderGo.transform.Find ("Box").position = new Vector3 (numBorderGo.transform.Find ("Box").position.x, numBorderGo.transform.Find ("Line").position.y - numBorderGo.transform.Find ("Box").GetComponent<SpriteRenderer> ().bounds.size.y / 2 - numBorderGo.transform.Find ("Line").GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
		numBorderGo.transform.Find ("Num").position = numBorderGo.transform.Find ("Box").position;
			
		borderList.Add (numBorderGo);

		//根据以前的数据来销毁-恢复-再生成物体
		decimalGo.GetComponent<TextMesh> ().text = null;
		Destroy (numGo);
		Destroy (KeyboardGo);
		Destroy (gg);
		KeyboardGo = Instantiate (Section4_Prefab.transform.Find ("Keyboard/TensKeyboard").gameObject);
		KeyboardGo.transform.position = new Vector3 (0, 2.5f, 0);
		KeyboardGo.transform.parent = parentGo.transform;

		// Single-digit targets swap back to the ones keypad and the one-slot group.
		if (num < 10 && m_currentLevel == 0) {
			Destroy (KeyboardGo);
			KeyboardGo = Instantiate (Section4_Prefab.transform.Find ("Keyboard/OnesKeyboard").gameObject);
			KeyboardGo.transform.position = new Vector3 (0, 2.5f, 0);
			KeyboardGo.transform.parent = parentGo.transform;
			numGo = Instantiate (Section4_Prefab.transform.Find ("Keyboard/Ones").gameObject);
			numGo.transform.position = new Vector3 (0, 3.8f, 0);
			numGo.transform.parent = parentGo.transform;
		} else if (num < 100 && num >= 10) {
			numGo = Instantiate (Section4_Prefab.transform.Find ("Keyboard/Tens").gameObject);
			numGo.transform.position = new Vector3 (0, 4.1f, 0);
			numGo.transform.parent = parentGo.transform;

			KeyboardGo.transform.Find ("Arrow").position = new Vector3 (numGo.transform.Find ("Tens").position.x, KeyboardGo.transform.Find ("Arrow").position.y, 0);
			KeyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "十位";
		} else if (num >= 100 && num < 1000) {
			numberLineGo.transform.Find ("10/Num").gameObject.GetComponent<TextMesh> ().text = "1000";
			numberLineGo.transform.Find ("10/Num").localPosition = new Vector3 (-0.6f, numberLineGo.transform.Find ("10/Num").localPosition.y, 0);

			numGo = Instantiate (Section4_Prefab.transform.Find ("Keyboard/Hundreds").gameObject);
			numGo.transform.position = new Vector3 (0, 4.1f, 0);
			numGo.transform.parent = parentGo.transform;

			KeyboardGo.transform.Find ("Arrow").position = new Vector3 (numGo.transform.Find ("Hundreds").position.x, KeyboardGo.transform.Find ("Arrow").position.y, 0);
			KeyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "百位";
		} else if (num >= 0 && num < 1 && m_currentLevel < 4) {
			if (m_currentLevel == 2) {
				for (int i = 1; i < 10; i++) {
					numberLineGo.transform.Find (i.ToString ()).gameObject.SetActive (true);
				}
			}
			numberLineGo.transform.Find ("10/Num").gameObject.GetComponent<TextMesh> ().text = "1";
		} else if (num >= 0 && num < 3 && m_currentLevel == 4) {
			numberLineGo.transform.Find ("10/Num").gameObject.GetComponent<TextMesh> ().text = "3";
		}

		// Decimal levels rebuild the slot group with the decimal point, using the same presets and
		// key locks as in BuildSectionUI.
		if (m_currentLevel > 1) {
			numGo = Instantiate (Section4_Prefab.transform.Find ("Keyboard/Hundreds").gameObject);
			numGo.transform.position = new Vector3 (0, 4.1f, 0);
			numGo.transform.Find ("Tens").localPosition = new Vector3 (0.13f, 0, 0);
			numGo.transform.Find ("Point").gameObject.SetActive (true);
			KeyboardGo.transform.Find ("Arrow").position = new Vector3 (numGo.transform.Find ("Hundreds").position.x, KeyboardGo.transform.Find ("Arrow").position.y, 0);
			KeyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "个位";

			if (m_currentLevel < 4) {
				numGo.transform.Find ("Hundreds/White").gameObject.SetActive (false);
				numGo.transform.Find ("Hundreds/Num").gameObject.GetComponent<TextMesh> ().text = "0";
				numGo.transform.Find ("Tens/Gray").gameObject.SetActive (false);
				numGo.transform.Find ("Tens/White").gameObject.SetActive (true);

				KeyboardGo.transform.Find ("Arrow").position = new Vector3 (numGo.transform.Find ("Tens").position.x, KeyboardGo.transform.Find ("Arrow").position.y, 0);
				KeyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "十分位";
			} else {
				for (int i = 3; i < 10; i++) {
					KeyboardGo.transform.Find (i.ToString ()).GetComponent<BoxCollider2D> ().enabled = false;
					KeyboardGo.transform.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = Section4_Prefab.transform.Find ("Keyboard/UnClick").gameObject.GetComponent<SpriteRenderer> ().sprite;
				}
			}
			numGo.transform.parent = parentGo.transform;
		}

		//炮弹数-1
		int count = int.Parse (cannonGo.transform.Find ("Up/GameObject/Num").GetComponent<TextMesh> ().text);
		cannonGo.transform.Find ("Up/GameObject/Num").GetComponent<TextMesh> ().text = (count - 1).ToString ();

		//判断生成的结果的数据是否在炸弹的中心位置左右一个像素内
		if (point1.x <= bombGo.transform.position.x + bombGo.GetComponent<SpriteRenderer> ().bounds.size.x / 2 - 1 * 0.09f * (bombGo.transform.localScale.x/1f) && point1.x >= bombGo.transform.position.x  - bombGo.GetComponent<SpriteRenderer> ().bounds.size.x / 2) {
			currentTestIsCorrect = true;
			// Hides the rebuilt keypad, since no more input is wanted for this test.
			KeyboardGo.SetActive (false);
			numGo.SetActive (false);

			//生成土地
			groundGo = Instantiate (Section4_Prefab.transform.Find ("Ground").gameObject);
			groundGo.transform.parent = parentGo.transform;
			Vector3 groundPos = groundGo.transform.position;
			// The ground is moved to y = -6.5 and slides back up to its prefab position while the
			// cannon sinks to y = -7.7, both over 0.5 s.
			groundGo.transform.position = new Vector3 (0, -6.5f, 0);
			iTween.MoveTo (groundGo, iTween.Hash ("position", groundPos, "easeType", "Linear", "time", 0.5f));
			//大炮下落到土地上
			iTween.MoveTo (cannonGo, iTween.Hash ("y", -7.7f, "easeType", "Linear", "time", 0.5f));

			yield return new WaitForSeconds (0.5f);
				
			Finish ();
			// m_duringAnimation stays true on a hit; input stays locked until BuildSectionUI
			// builds the next test and clears it.
			yield break;
		} else {
			currentTestIsCorrect = false;
			
			//如果没有炮弹，那么生成土地
			if (count-1 == 0) {
				groundGo = Instantiate (Section4_Prefab.transform.Find ("Ground").gameObject);
				groundGo.transform.parent = parentGo.transform;
				Vector3 groundPos = groundGo.transform.position;
				groundGo.transform.position = new Vector3 (0, -6.5f, 0);
				iTween.MoveTo (groundGo, iTween.Hash ("position", groundPos, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);

				p_beaconMiddle.transform.position = new Vector3 (-1f, 0f, 0f);
				Finish ();
			} else {
				// With shots left, the count of entered digits starts over for the rebuilt keypad.
				clickNum = 0;
			}
		}

		// Reopens input after a miss, including after the failure path above.
		m_duringAnimation = false;
	}

	/// <summary>
	/// On success it advances to the next target and reports progress; otherwise it reports a
	/// failure through the base class.
	/// </summary>
	void Finish() {
		if (currentTestIsCorrect) {
			m_currentTest++;

			// Progress is tests passed over seven: after the third hit, 3 / 7 is about 0.43.
			float ratio = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess(ratio);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second, then hands over to the base class's end-of-test handling.
	/// </summary>
	IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1f);
		OnTestFinished ();
	}

	void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// Destroying parentGo removes every object of the previous test, including the markers; the
	/// list is replaced because it would otherwise hold destroyed objects.
	/// </summary>
	protected override void NewTest() {
		Destroy (parentGo);
		borderList = new List<GameObject> ();
		BuildSectionUI ();
	}

	/// <summary>
	/// Restarts the same target with full shots, since m_currentTest and numArr are unchanged; it
	/// does nothing during a shot.
	/// </summary>
	void RedoCurrentTest() {
		if (m_duringAnimation) {
			return;
		}
		if (m_confirmedResult) {
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		currentTestIsCorrect = false;
		NewTest ();
	}

	void InitBarrier() {
	}
}
