/*
 * Runs a number-line exercise: each test places a faded bomb marker at a random whole number, and
 * the player types that number on an on-screen digit keyboard to aim and fire a cannon at the
 * line. Start loads the prefab, sets fonts, draws the random numbers and builds the scene.
 * MouseActions sends input to MouseEnter, MouseDown and MouseExit, which track the keyboard entry
 * in clickNum. A completed entry starts the StartCannon coroutine, which plays the shot, labels
 * where it landed and checks whether it hit the marker. Finish reports the result to the base
 * SectionManager, and NewTest tears down parentGo and rebuilds the scene for the next number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class MissingTickMarksBubbleSelectManager : SectionManager {
	private GameObject cannonGo;
	private GameObject groundGo;
	private GameObject bombGo;
	private GameObject numBorderGo;
	private GameObject numGo;
	private GameObject numberLineGo;
	private GameObject parentGo;
	private GameObject decimalGo;
	private GameObject KeyboardGo;
	
	/// <summary>
	/// Counts the digits entered for the current shot: one digit ends a one-digit answer, and two
	/// digits end a two-digit answer. Back lowers it and StartCannon resets it after a miss.
	/// </summary>
	private int clickNum = 0;
	private Vector3 p_bomb;
	/// <summary>
	/// Holds one target value per test, drawn once in InitGameVariables and indexed by
	/// m_currentTest. The values are whole numbers stored as floats.
	/// </summary>
	private float[] numArr;
	/// <summary>
	/// Index into numArr. Only Finish advances it, on a hit, so NewTest and RedoCurrentTest rebuild
	/// with the next number or the same one.
	/// </summary>
	private int m_currentTest = 0;
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set while StartCannon runs so that MouseActions and RedoCurrentTest ignore all input until
	/// the shot is resolved.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel = 0;
	private bool m_isDown;
	/// <summary>
	/// The object under the pointer or finger since the last MouseEnter. On tablets, a release only
	/// counts as a key press while this is still set.
	/// </summary>
	private GameObject m_obj;
	
	
	private GameObject Section4_Prefab;

	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;
	
	/// <summary>
	/// The number labels from earlier shots in this test. StartCannon measures against them to
	/// stack overlapping labels, and NewTest replaces the list when the scene is rebuilt.
	/// </summary>
	private List<GameObject> borderList = new List<GameObject>();
	
	
	private void Start() {
		// The order matters: InitAllfont needs the prefab that LoadAssetBundle loads, and
		// BuildSectionUI reads numArr, which InitGameVariables fills.
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	private void Update () {
		
	}
	
	protected override void LoadAssetBundle() {
		// Keeps the loaded prefab as the template that every later Instantiate call in this class
		// copies from.
		Section4_Prefab = p_assetBundle.LoadAsset("Section5_Prefab") as GameObject;
	}
	
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		
		// Random.Range with int arguments excludes the upper bound. Level 0 therefore gives 1 to
		// 9, so it always uses the one-digit path, and other levels give 1 to 19.
		numArr = new float[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel == 0) {
				numArr[i] = Random.Range(1, 10);
			} else {
				numArr[i] = Random.Range(1, 20);
			}
		}
	}
	
	private void InitAllfont() {
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;

		// Sets the font on the template rather than on a copy, so every TensKeyboard instantiated
		// later already carries it.
		Section4_Prefab.transform.Find("Keyboard/TensKeyboard/Chinese").GetComponent<TextMesh>().font = chineseFont;
		Section4_Prefab.transform.Find("Keyboard/TensKeyboard/Chinese").GetComponent<MeshRenderer>().material = chineseFont.material;
	}
	
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
	}
	
	protected override void BuildSectionUI() {
		//init level
		p_player.transform.position = new Vector3(-9.0f, -1.5f-2.66f, 0.0f);
			
		//init background
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset("section5_Bg") as Sprite;
		
		m_duringAnimation = false;
		clickNum = 0;
		//----setup-------------------------//
		parentGo = new GameObject("Parent");
		// All scene objects are parented under parentGo, so NewTest can clear a whole round with a
		// single Destroy.
		decimalGo = Object.Instantiate(Section4_Prefab.transform.Find("Decimal").gameObject);
		decimalGo.transform.parent = parentGo.transform;
		//----加農炮----------------------------
		cannonGo = Object.Instantiate(Section4_Prefab.transform.Find("Cannon").gameObject);
		cannonGo.transform.position = new Vector3(0f, -1.5f-3.96f, 0f);
		cannonGo.transform.parent = parentGo.transform;
		//----數線----------------------------
		numberLineGo = Object.Instantiate(Section4_Prefab.transform.Find("NumberLine").gameObject);
		numberLineGo.transform.position = Vector3.zero;
		// Removes ticks "1" to "9" and keeps only the "0" and "10" end ticks. Each level then adds
		// its own labelled ticks between them.
		for (int i = 1; i < 10; i++) {
			Destroy(numberLineGo.transform.Find(i.ToString()).gameObject);
		}
		if (m_currentLevel == 0) {
			GameObject five = Object.Instantiate(numberLineGo.transform.Find("0").gameObject);
			five.name = "5";
			five.transform.Find("Num").GetComponent<TextMesh>().text = five.name;
			// Puts the "5" tick at a quarter of the 0–10 distance times 2, which is the midpoint.
			// The copy of tick "0" keeps that tick's y and scale.
			five.transform.position = new Vector3(numberLineGo.transform.Find("0").position.x + Vector3.Distance(numberLineGo.transform.Find("0").position, numberLineGo.transform.Find("10").position)/4f*2f, numberLineGo.transform.Find("0").position.y, 0f);
			five.transform.parent = numberLineGo.transform;
			five.transform.localScale = numberLineGo.transform.Find("0").localScale;
		} else if (m_currentLevel == 1) {
			// For levels above 0 the right-hand end is relabelled 20, so the same line length now
			// spans 0–20.
			numberLineGo.transform.Find("10").name = "20";
			numberLineGo.transform.Find("20/Num").GetComponent<TextMesh>().text = "20";
			for (int i = 1; i <= 3; i++) {
				GameObject fiveWith = Object.Instantiate(numberLineGo.transform.Find("0").gameObject);
				fiveWith.name = (i*5).ToString();
				fiveWith.transform.Find("Num").GetComponent<TextMesh>().text = fiveWith.name;
				// Adds 5, 10 and 15 at one, two and three quarters of the 0–20 distance. For
				// example, i = 3 places "15" at 3/4 of the way along.
				fiveWith.transform.position = new Vector3(numberLineGo.transform.Find("0").position.x + Vector3.Distance(numberLineGo.transform.Find("0").position, numberLineGo.transform.Find("20").position)/4f*i, numberLineGo.transform.Find("0").position.y, 0f);
				fiveWith.transform.parent = numberLineGo.transform;
				fiveWith.transform.localScale = numberLineGo.transform.Find("0").localScale;
			}
		} else if (m_currentLevel == 2) {
			numberLineGo.transform.Find("10").name = "20";
			numberLineGo.transform.Find("20/Num").GetComponent<TextMesh>().text = "20";
			GameObject ten = Object.Instantiate(numberLineGo.transform.Find("0").gameObject);
			ten.name = "10";
			ten.transform.Find("Num").GetComponent<TextMesh>().text = ten.name;
			ten.transform.position = new Vector3(numberLineGo.transform.Find("0").position.x + Vector3.Distance(numberLineGo.transform.Find("0").position, numberLineGo.transform.Find("20").position)/4f*2f, numberLineGo.transform.Find("0").position.y, 0f);
			ten.transform.parent = numberLineGo.transform;
			ten.transform.localScale = numberLineGo.transform.Find("0").localScale;
		} else if (m_currentLevel > 2) {
			numberLineGo.transform.Find("10").name = "20";
			numberLineGo.transform.Find("20/Num").GetComponent<TextMesh>().text = "20";
		}
		numberLineGo.transform.parent = parentGo.transform;
		//----飛彈--------------
		bombGo = Object.Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
		// Half alpha marks the bomb as a target marker. The fired shell in StartCannon is a
		// separate copy of the same Bomb template.
		bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1.0f, 1.0f, 1.0f, 0.5f);
		//----鍵盤----------------------------
		KeyboardGo = Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/TensKeyboard").gameObject);
		KeyboardGo.transform.position = new Vector3(0f, 2.5f, 0f);
		KeyboardGo.transform.parent = parentGo.transform;
		float num = numArr[m_currentTest];
		if (num < 10) {
			if (m_currentLevel == 0) {
				// Maps a value to x: level 0 uses 1.5 units per step, so 0 sits at -7.5 and 10 at
				// 7.5. Other levels use 0.75, so 20 lands at 7.5. StartCannon uses the same
				// mapping, so an exact answer lands on the bomb's centre.
				bombGo.transform.position = new Vector3(-7.5f+num*1.5f, numberLineGo.transform.localPosition.y, 0f);
			} else {
				bombGo.transform.position = new Vector3(-7.5f+num*0.75f, numberLineGo.transform.localPosition.y, 0f);
			}
			// One-digit targets replace the tens keyboard with the ones keyboard and the
			// single-slot display.
			Destroy(KeyboardGo);
			KeyboardGo = Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/OnesKeyboard").gameObject);
			KeyboardGo.transform.position = new Vector3(0f, 2.5f, 0f);
			KeyboardGo.transform.parent = parentGo.transform;
			numGo = Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/Ones").gameObject);
			numGo.transform.position = new Vector3(0f, 3.8f, 0f);
			numGo.transform.parent = parentGo.transform;
		} else if (num <= 20 && num >= 10) {
			bombGo.transform.position = new Vector3(-7.5f+num*0.75f, numberLineGo.transform.localPosition.y, 0f);
			numGo = Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/Tens").gameObject);
			numGo.transform.position = new Vector3(0f, 4.1f, 0f);
			numGo.transform.parent = parentGo.transform;
			// Two-digit targets start on the tens slot. Keys 3–9 are greyed out and disabled
			// because a tens digit on the 0–20 line can only be 1 or 2.
			KeyboardGo.transform.Find("Arrow").position = new Vector3(numGo.transform.Find("Tens").position.x, KeyboardGo.transform.Find("Arrow").position.y, 0f);
			KeyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十位";
			for (int i = 3; i <= 9; i++) {
				KeyboardGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
				KeyboardGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
				KeyboardGo.transform.Find(i.ToString()+"/Num").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
			}
		}
		if (m_currentLevel < 2) {
			// Sets the shell count shown on the cannon: 3 on levels 0 and 1, and 5 otherwise.
			// StartCannon reads it back and lowers it after each shot.
			cannonGo.transform.Find("Up/GameObject/Num").GetComponent<TextMesh>().text = "3";
		} else {
			cannonGo.transform.Find("Up/GameObject/Num").GetComponent<TextMesh>().text = "5";
		}
		bombGo.transform.parent = parentGo.transform;
	}
	
	/// <summary>
	/// Touch flow: "down" highlights and tracks the key, and "up" commits it through MouseDown only
	/// if tracking was not cleared in between. "exit" clears tracking only when it comes from the
	/// tracked object.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString) {
		if (eventString == "down") {
			MouseEnter(sender);
		}
		if (eventString == "up") {
			if (m_obj) {
				MouseDown(sender);
			}
		}
		if (eventString == "exit") {
			if (sender == m_obj) {
				MouseExit(sender);
			}
		}
	}
	
	protected override void MouseActions(GameObject sender, string eventString) {
		// This check comes before the base call, so events during a shot never reach the shared
		// handling either.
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
		//if sender is on statusBar, return
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} else {
			// On desktop, any event other than "enter" or "down" is treated as leaving the object.
			if (eventString == "enter") {
				MouseEnter(sender);
			} else if (eventString == "down") {
				MouseDown(sender);
			} else {
				MouseExit(sender);
			}
		}
	}
	
	private void MouseDown(GameObject sender) {
		// Back is shown only after a tens digit is entered, so stepping back to zero digits
		// restores the whole tens-entry state. That means keys 1–2 on and 3–9 off, the arrow and
		// label on the tens slot, the tens digit cleared and the ones slot grey again.
		if (sender.name == "Back") {
			if (clickNum > 0) {
				clickNum--;
			}
			if (clickNum == 0) {
				for (int i = 1; i <= 2; i++) {
					KeyboardGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = true;
					KeyboardGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
					KeyboardGo.transform.Find(i.ToString()+"/Num").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 1f);
				}
				for (int i = 3; i <= 9; i++) {
					KeyboardGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
					KeyboardGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
					KeyboardGo.transform.Find(i.ToString()+"/Num").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
				}
				KeyboardGo.transform.Find("Arrow").position = new Vector3(numGo.transform.Find("Tens/White").position.x, KeyboardGo.transform.Find("Arrow").position.y, 0f);
				KeyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十位";
				sender.SetActive(false);
				numGo.transform.Find("Tens/White").gameObject.SetActive(true);
				numGo.transform.Find("Tens/Num").GetComponent<TextMesh>().text = null;
				numGo.transform.Find("Ones/Gray").gameObject.SetActive(true);
				numGo.transform.Find("Ones/White").gameObject.SetActive(false);
			}
		} else {
			// Every press other than Back counts as one digit. The key object's name is used as
			// the digit text.
			clickNum++;
			if (clickNum == 1 && numArr[m_currentTest] < 10) {
				numGo.transform.Find("Num").GetComponent<TextMesh>().text = sender.name;
				// A one-digit answer is complete after one press, so the shot starts right away.
				StartCoroutine(StartCannon());
			} else if (clickNum == 1 && numArr[m_currentTest] >= 10) {
				// After the tens digit, input moves to the ones slot.
				KeyboardGo.transform.Find("Arrow").position = new Vector3(numGo.transform.Find("Ones/White").position.x, KeyboardGo.transform.Find("Arrow").position.y, 0f);
				KeyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "个位";
				// A tens digit of 1 re-enables 3–9 for the ones place. After a 2, keys 1–2 are
				// disabled as well and 3–9 stay disabled, so no ones digit from 1 to 9 can push
				// the entry past 20.
				if (sender.name != "2") {
					for (int i = 3; i <= 9; i++) {
						KeyboardGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = true;
						KeyboardGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
						KeyboardGo.transform.Find(i.ToString()+"/Num").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 1f);
					}
				} else {
					for (int i = 1; i <= 2; i++) {
						KeyboardGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
						KeyboardGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
						KeyboardGo.transform.Find(i.ToString()+"/Num").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
					}
				}
				// Back is a sibling of the pressed key inside the keyboard, and it becomes usable
				// only once a tens digit exists.
				sender.transform.parent.Find("Back").gameObject.SetActive(true);
				numGo.transform.Find("Tens/White").gameObject.SetActive(false);
				numGo.transform.Find("Tens/Num").GetComponent<TextMesh>().text = sender.name;
				numGo.transform.Find("Ones/Gray").gameObject.SetActive(false);
				numGo.transform.Find("Ones/White").gameObject.SetActive(true);
			} else if (clickNum == 2 && numArr[m_currentTest] >= 10) {
				numGo.transform.Find("Ones/Num").GetComponent<TextMesh>().text = sender.name;
				StartCoroutine(StartCannon());
			}
		}
		// Called after every press to clear the key highlight and m_obj, so a press is never
		// counted twice on release.
		MouseExit(sender);
	}
	
	private void MouseExit(GameObject sender) {
		m_isDown = false;
		m_obj = null;
		// Only keyboard keys have an "Enter" highlight child, so other senders are left alone.
		if (sender.transform.parent == KeyboardGo.transform) {
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
	}
	
	private void MouseEnter(GameObject sender) {
		m_isDown = true;
		m_obj = sender;
		
		if (sender.transform.parent == KeyboardGo.transform) {
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Plays one shot from start to finish: it aims the barrel, animates recoil, flight and
	/// explosion, places a label at the landing point, rebuilds the input, then checks for a hit or
	/// for running out of shells. The yields wait exactly as long as each tween runs before the
	/// next step starts.
	/// </summary>
	private IEnumerator StartCannon() {
		m_duringAnimation = true;
		numGo.SetActive(false);
		KeyboardGo.SetActive(false);
		float num = numArr[m_currentTest];
		float decimalNum = 0;
		Vector3 point0 = cannonGo.transform.Find("Up").position;
		Vector3 point1 = new Vector3(0, 0, 0);
		
		if (num < 10) {
			decimalNum = float.Parse(numGo.transform.Find("Num").GetComponent<TextMesh>().text);
			if (m_currentLevel == 0) {
				point1 = new Vector3(-7.5f+decimalNum*1.5f, numberLineGo.transform.localPosition.y, 0f);
			} else {
				point1 = new Vector3(-7.5f+decimalNum*0.75f, numberLineGo.transform.localPosition.y, 0f);
			}
		} else if (num <= 20 && num >= 10) {
			// Joins the two digit texts before parsing. For example, "1" + "4" gives 14, which
			// lands at x = -7.5 + 14 × 0.75 = 3.
			decimalNum = float.Parse(numGo.transform.Find("Tens/Num").GetComponent<TextMesh>().text + numGo.transform.Find("Ones/Num").GetComponent<TextMesh>().text);
			point1 = new Vector3(-7.5f+decimalNum*0.75f, numberLineGo.transform.localPosition.y, 0f);
		}
		decimalGo.transform.position = numGo.transform.position;
		decimalGo.GetComponent<TextMesh>().text = decimalNum.ToString();
		float mySlope;
		// When the landing x is 0, the slope is forced to 0 and the barrel is left unrotated
		// below.
		if (point1.x != 0) {
			mySlope = (point0.y-point1.y)/(point0.x-point1.x);
		} else {
			mySlope = 0f;
		}
		//y = mx + b
		//b = y - mx
		float myB = point0.y - (point0.x*mySlope);
		
		float r_z = 0f;
		if (mySlope < 0) {
			// Turns the line's slope into a barrel angle by adding or subtracting 90°. For
			// example, with the pivot at (0,-4) and the target at (-4,0), the slope is -1, atan
			// gives -45°, and adding 90 gives 45°, which in Unity rotates counterclockwise toward
			// the left.
			r_z = Mathf.Atan(mySlope)*180/Mathf.PI + 90;
		} else if (mySlope > 0) {
			r_z = Mathf.Atan(mySlope)*180/Mathf.PI - 90;
		} else {
			r_z = 0;
		}
		
		cannonGo.transform.Find("Up").eulerAngles = new Vector3(0, 0, r_z);
		GameObject gg = Object.Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
		gg.transform.position = cannonGo.transform.Find("Up/FullLine/0").position;
		// The shell starts at the barrel tip but stays hidden until the recoil has finished.
		gg.SetActive(false);
		
		// Recoil squashes the barrel to 1.2 × 0.8 for 0.3 s, then restores it over 0.2 s.
		iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
		yield return new WaitForSeconds(0.3f);
		iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", "Linear", "time", 0.2f));
		yield return new WaitForSeconds(0.2f);
		gg.SetActive(true);
		iTween.MoveTo(gg, iTween.Hash("position", point1, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		numGo.SetActive(false);
		KeyboardGo.SetActive(false);
		gg.transform.Find("Explode").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		gg.transform.Find("Explode").gameObject.SetActive(false);
		// Swaps in the bomb marker's explosion sprite, then grows and fades the shell over 0.5 s.
		gg.transform.GetComponent<SpriteRenderer>().sprite = bombGo.transform.Find("Explode").GetComponent<SpriteRenderer>().sprite;
		iTween.ScaleTo(gg, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.5f));
		iTween.ColorTo(gg, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		
		numBorderGo = Object.Instantiate(Section4_Prefab.transform.Find("NumBorder").gameObject);
		numBorderGo.transform.position = point1;
		numBorderGo.transform.parent = parentGo.transform;
		numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = decimalNum.ToString();
		int cnt = 0;
		float borderLen = 0f;
		// Finds earlier labels closer than one box width and takes the longest line scale among
		// them, so overlapping labels are staggered.
		for (int i = 0; i < borderList.Count; i++) {
			if (Vector3.Distance(borderList[i].transform.position, numBorderGo.transform.position) < numBorderGo.transform.Find("Box").GetComponent<SpriteRenderer>().bounds.size.x) {
				cnt++;
				if (borderList[i].transform.Find("Line").localScale.y > borderLen) {
					borderLen = borderList[i].transform.Find("Line").localScale.y;
				}
			}
		}
		// With no neighbours, borderLen goes from 0 to 1 and the line is unchanged. With one
		// neighbour of length 1 it becomes 2, and with one of length 2 it becomes 1. With two
		// neighbours whose longest is 2, it becomes 3.
		if (cnt == 1 && borderLen != 1) {
			borderLen--;
		} else {
			borderLen++;
		}
		// The bounds are read before scaling. Moving the line down by h/2 × (len−1) and then
		// stretching it to len keeps its top edge fixed. For example, with len 2 the centre drops
		// by h/2, the height becomes 2h, and the top stays at the old centre plus h/2.
		numBorderGo.transform.Find("Line").position = new Vector3(numBorderGo.transform.Find("Line").position.x, numBorderGo.transform.Find("Line").position.y - (numBorderGo.transform.Find("Line").GetComponent<SpriteRenderer>().bounds.size.y/2f * (borderLen-1f)), 0);
		numBorderGo.transform.Find("Line").localScale = new Vector3(1f, borderLen, 0f);
		// Hangs the box just below the stretched line's bottom edge, and the number text follows
		// the box.
		numBorderGo.transform.Find("Box").position = new Vector3(numBorderGo.transform.Find("Box").position.x, numBorderGo.transform.Find("Line").position.y - numBorderGo.transform.Find("Box").GetComponent<Renderer>().bounds.size.y/2f - numBorderGo.transform.Find("Line").GetComponent<Renderer>().bounds.size.y/2f, 0f);
		numBorderGo.transform.Find("Num").position = numBorderGo.transform.Find("Box").position;
		borderList.Add(numBorderGo);
		
		decimalGo.GetComponent<TextMesh>().text = null;
		Destroy(numGo);
		Destroy(KeyboardGo);
		Destroy(gg);
		// Rebuilds a fresh keyboard and display exactly as BuildSectionUI does, so the next
		// attempt starts from an empty entry.
		KeyboardGo = Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/TensKeyboard").gameObject);
		KeyboardGo.transform.position = new Vector3(0f, 2.5f, 0f);
		KeyboardGo.transform.parent = parentGo.transform;
		if (num < 10) {
			Destroy(KeyboardGo);
			KeyboardGo = Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/OnesKeyboard").gameObject);
			KeyboardGo.transform.position = new Vector3(0f, 2.5f, 0f);
			KeyboardGo.transform.parent = parentGo.transform;
			numGo = Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/Ones").gameObject);
			numGo.transform.position = new Vector3(0f, 3.8f, 0f);
			numGo.transform.parent = parentGo.transform;
		} else if (num <= 100 && num >= 10) {
			numGo = Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/Tens").gameObject);
			numGo.transform.position = new Vector3(0f, 4.1f, 0f);
			numGo.transform.parent = parentGo.transform;
			KeyboardGo.transform.Find("Arrow").position = new Vector3(numGo.transform.Find("Tens").position.x, KeyboardGo.transform.Find("Arrow").position.y, 0f);
			KeyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十位";
			for (int i = 3; i <= 9; i++) {
				KeyboardGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
				KeyboardGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
				KeyboardGo.transform.Find(i.ToString()+"/Num").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
			}
		}
		// Reads the shell counter back from its text and writes it back one lower. leftNum keeps
		// the value from before this shot.
		int leftNum = int.Parse(cannonGo.transform.Find("Up/GameObject/Num").GetComponent<TextMesh>().text);
		cannonGo.transform.Find("Up/GameObject/Num").GetComponent<TextMesh>().text = (leftNum - 1).ToString();
		
		float bombHalfWidth = bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x/2f;
		// A hit means the landing x lies within the bomb sprite's width, from its left edge to
		// just short of its right edge, with 0.09 × scale trimmed off the right. An exact answer
		// lands on the centre and always counts.
		if (point1.x <= bombGo.transform.position.x+bombHalfWidth-0.09f*bombGo.transform.localScale.x && point1.x >= bombGo.transform.position.x-bombHalfWidth) {
			m_currentTestIsCorrect = true;
			KeyboardGo.SetActive(false);
			numGo.SetActive(false);
			// The ground slides up from y -6.5 to its template position while the cannon sinks to
			// y -7.7, and then Finish reports the hit.
			groundGo = Object.Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
			groundGo.transform.parent = parentGo.transform;
			Vector3 ooo = groundGo.transform.position;
			groundGo.transform.position = new Vector3(0, -1.5f-5.0f, 0);
			iTween.MoveTo(groundGo, iTween.Hash("position", ooo, "easeType", "Linear", "time", 0.5f));
			iTween.MoveTo(cannonGo, iTween.Hash("y", -7.7f, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			Finish();
		} else {
			m_currentTestIsCorrect = false;
			// On a miss with the last shell used, the ground still slides in and the test is
			// finished as a failure.
			if (leftNum-1 == 0) {
				groundGo = Object.Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
				groundGo.transform.parent = parentGo.transform;
				Vector3 ooo = groundGo.transform.position;
				groundGo.transform.position = new Vector3(0, -1.5f-5.0f, 0);
				iTween.MoveTo(groundGo, iTween.Hash("position", ooo, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				p_beaconMiddle.transform.position = new Vector3(-1.0f, 0, 0);
				Finish();
			} else {
				// On a miss with shells left, the player may enter another number on the fresh
				// keyboard.
				clickNum = 0;
				m_duringAnimation = false;
			}
		}
	}

	private void Finish() {
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Progress is the share of tests passed. For example, after the third hit it is 3/7 ≈
			// 0.43.
			float statusRatio = (float)m_currentTest/m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(statusRatio);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	private IEnumerator WaitOnFailure() {
		// Waits one second before passing control to OnTestFinished.
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}
	
	private void UpdatePlayerOnFailure() {
		// Forwards to the SectionManager implementation.
		base.UpdatePlayerOnFailure();
	}
	
	protected override void NewTest() {
		// Destroying parentGo removes every object parented under it, so the rebuild starts from
		// an empty scene. The list is replaced so that stacking ignores the old labels.
		Destroy(parentGo);
		m_obj = null;
		borderList = new List<GameObject>();
		BuildSectionUI();
	}
	
	private void RedoCurrentTest() {
		if (m_duringAnimation) {
			return;
		}
		// Clears any remaining highlight before the scene is rebuilt.
		if (m_confirmedResult) {
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		// m_currentTest is unchanged, so the same target number is rebuilt with a full shell
		// count.
		NewTest();
	}
	
	private void InitBarrier() {
		
	}
}
