/*
 * Runs a long-division exercise with a randomly generated set of problems, each a dividend that is
 * an exact multiple of a single-digit divisor. Start builds the UI, loads the prefab, rolls every
 * problem and then lays out the first one. The player works one place column at a time, from
 * hundreds to tens to ones. For each column they pick a quotient digit from a digit picker, and
 * StartAnimation plays groups of divisor-many cubes through a machine, one group per quotient
 * unit. Any remainder is regrouped into ten cubes of the next column, which are carried into the
 * next column's stack. A wrong digit ends the problem with Finish reporting failure, and finishing
 * the ones column reports success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Scene logic for one division section. It relies on base-class members such as p_assetBundle,
/// p_player, p_redo, p_statusBar, p_blocked, p_beaconMiddle and p_iOSConfirmButton being ready
/// before Start runs.
/// </summary>
public class ReviewLongDivisionManager : SectionManager
{

	/// <summary>
	/// Root for nearly every object built per problem, so NewTest can clear a problem by destroying
	/// this one object.
	/// </summary>
	private GameObject parentGo;
	private GameObject machineGo;
	/// <summary>
	/// Digit picker for the current column, with children "0".."9" (each with an "Enter"
	/// highlight), "Bottom" and "FullLine"; CreateButton replaces it at each column step.
	/// </summary>
	private GameObject buttonGo;
	/// <summary>
	/// Container for the current column's cubes, named "1".."n" so StartAnimation can fetch them by
	/// number.
	/// </summary>
	private GameObject cubeGo;
	/// <summary>
	/// Worked-example panel showing the divisor, the dividend digits and the quotient digits chosen
	/// so far.
	/// </summary>
	private GameObject samllMapGo;
	/// <summary>
	/// Hover label that shows the value of the digit under the pointer.
	/// </summary>
	private GameObject numBorderGo;
	/// <summary>
	/// Hover label under the cube stack that shows the whole value being divided in this column.
	/// </summary>
	private GameObject allNumBorderGo;
	private GameObject bottomSymbolGo;
	private GameObject barBgGo;

	/// <summary>
	/// Column index: 0 hundreds, 1 tens, 2 ones. MouseDown increments it before the animation, so
	/// StartAnimation sees the column being finished plus one, and 3 means the ones column is done.
	/// </summary>
	private int click_Num = 0;
	/// <summary>
	/// Cubes carried into the current column from the previous remainder, always remainder × 10; it
	/// is reset to 0 for each new problem.
	/// </summary>
	private int numOfCube = 0;
	/// <summary>
	/// Divisor per problem, 2 to 8.
	/// </summary>
	private int[] leftNumArr;
	/// <summary>
	/// Dividend per problem, always a positive multiple of the matching divisor and below 999.
	/// </summary>
	private int[] rightNumArr;
	private int m_maxTest = 5;

	/// <summary>
	/// Index of the problem on screen; only Finish advances it, and only on success.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Blocks all input while StartAnimation runs.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;

	private bool m_isDown;
	private GameObject Section_Prefab;
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// On tablets, the picker digit chosen by "enter" that the confirm button will submit.
	/// </summary>
	private GameObject m_confirmedResult;

	// Use this for initialization

	void Start()
	{
		// The order matters: the asset bundle and variables must be ready before BuildSectionUI
		// reads Section_Prefab and the number arrays.
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	protected override void LoadAssetBundle()
	{
		// Every later lookup copies children out of this template by path, so it must load before
		// any UI is built.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section1_Prefab");
	}
	protected override void InitGameVariables()
	{
		// Per problem, Random.Range with ints excludes the upper bound, so the divisor is 2..8,
		// and the dividend is divisor × 1..(999/divisor − 1). For example, a divisor of 7 gives
		// 999/7 = 142, a factor from 1 to 141, and a dividend from 7 to 987. Because the dividend
		// divides exactly, the ones column always ends with no remainder.
		m_currentLevel = GameController.Instance.currentLevel;
		leftNumArr = new int[m_maxTest];
		rightNumArr = new int[m_maxTest];
		for (int num = 0; num < m_maxTest; num++) {
			leftNumArr [num] = UnityEngine.Random.Range (2, 9);
			rightNumArr [num] = UnityEngine.Random.Range (1, 999 / leftNumArr [num]) * leftNumArr [num];
		}
	}
	/// <summary>
	/// Reads the default font into a local only; no object is given it here.
	/// </summary>
	private void InitAllfont(){
		Font font = ResourceManager.Instance.defaultChineseFont;
	}

	private void InitiOSConfirmButton( Vector3 pos, Vector3 scale)
	{
	}

	/// <summary>
	/// Lays out the problem at m_currentTest and resets the carry, then starts at the dividend's
	/// leading column.
	/// </summary>
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3 (-9f, -3.7f, 0f);
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("section1_Bg");
		m_duringAnimation = false;
		barBgGo = GameObject.Instantiate (Section_Prefab.transform.Find ("BarBg").gameObject);
		numOfCube = 0;
		parentGo = new GameObject ("Parent");
		GameObject divisionGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Division").gameObject);
		divisionGo.transform.position = new Vector3 (1.3f, -2.7f, 0f);
		divisionGo.transform.parent = parentGo.transform;
		//创建解题步骤样例
		samllMapGo = GameObject.Instantiate (Section_Prefab.transform.Find ("SmallMap").gameObject);
		samllMapGo.transform.Find ("LeftNum").GetComponent<TextMesh> ().text = leftNumArr [m_currentTest].ToString ();
		if (rightNumArr [m_currentTest] >= 100) {
			samllMapGo.transform.Find ("RightNum/Hundreds").GetComponent<TextMesh> ().text = (rightNumArr [m_currentTest] / 100).ToString ();
			samllMapGo.transform.Find ("RightNum/Tens").GetComponent<TextMesh> ().color = new Vector4 (0, 0, 0, 0.5f);
			samllMapGo.transform.Find ("RightNum/Ones").GetComponent<TextMesh> ().color = new Vector4 (0, 0, 0, 0.5f);
		}
		if (rightNumArr [m_currentTest] >= 10) {
			samllMapGo.transform.Find ("RightNum/Tens").GetComponent<TextMesh> ().text = (rightNumArr [m_currentTest] % 100 / 10).ToString ();
			samllMapGo.transform.Find ("RightNum/Ones").GetComponent<TextMesh> ().color = new Vector4 (0, 0, 0, 0.5f);
		}

		samllMapGo.transform.Find ("RightNum/Ones").GetComponent<TextMesh> ().text = (rightNumArr [m_currentTest] % 10).ToString ();
		samllMapGo.transform.position = new Vector3 (-6.5f, 4f, 0f);
		samllMapGo.transform.parent = parentGo.transform;
		//创建机器
		machineGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Machine").gameObject);
		machineGo.transform.position = new Vector3 (-6.4f, -3.7f, 0f);
		machineGo.transform.Find ("Head/Num").GetComponent<TextMesh> ().text = leftNumArr [m_currentTest].ToString ();
		// The ratio is the machine point sprite's height over one hundreds cube's height. Scaling
		// the y axis by divisor / ratio makes the point's y scale divisor × cube/point. For
		// example, a divisor of 4 with a point twice a cube's height gives a scale of 2.
		float hight = (machineGo.transform.Find ("Point/GameObject").GetComponent<SpriteRenderer> ().bounds.size.y) / (Section_Prefab.transform.Find ("Hundreds/1").GetComponent<SpriteRenderer> ().bounds.size.y);
		machineGo.transform.Find ("Point/GameObject").transform.localScale = new Vector3 (1f, leftNumArr [m_currentTest] / hight, 0f);
		machineGo.transform.parent = parentGo.transform;

		//左右边框
		numBorderGo = GameObject.Instantiate (Section_Prefab.transform.Find ("NumBorder").gameObject);
		numBorderGo.transform.parent = parentGo.transform;
		// Both labels are hidden until a hover shows them; they share one prefab and differ only
		// in which handler fills them.
		numBorderGo.SetActive (false);

		allNumBorderGo = GameObject.Instantiate (Section_Prefab.transform.Find ("NumBorder").gameObject);
		allNumBorderGo.transform.parent = parentGo.transform;
		allNumBorderGo.SetActive (false);

		bottomSymbolGo = GameObject.Instantiate (Section_Prefab.transform.Find ("BottomSymbol").gameObject);
		bottomSymbolGo.transform.parent = parentGo.transform;
		// The first column is the dividend's leading digit: 0 for three digits, 1 for two, 2 for
		// one.
		if (rightNumArr [m_currentTest] >= 100) {
			click_Num = 0;
		} else if (rightNumArr [m_currentTest] >= 10) {
			click_Num = 1;
		} else {
			click_Num = 2;
		}
		CreateCubeOfNum (click_Num);
		CreateButton (click_Num);
	}

	/// <summary>
	/// Places a fresh picker for column num (0, 1 or 2) at that column's fixed x; other values
	/// create nothing and leave buttonGo unchanged.
	/// </summary>
	private void CreateButton(int num){
		if (num == 0) {
			buttonGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Hundreds").gameObject);
			buttonGo.name = "Hundreds";
			buttonGo.transform.parent = parentGo.transform;
			buttonGo.transform.position = new Vector3 (-0.3f, 0.3f, 0f);
		} else if (num == 1) {
			buttonGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Tens").gameObject);
			buttonGo.name = "Tens";
			buttonGo.transform.parent = parentGo.transform;
			buttonGo.transform.position = new Vector3 (3.8f, 0.3f, 0f);
		} else if (num == 2) {
			buttonGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Ones").gameObject);
			buttonGo.name = "Ones";
			buttonGo.transform.parent = parentGo.transform;
			buttonGo.transform.position = new Vector3 (6.5f, 0.3f, 0f);
		}
	}
	/// <summary>
	/// Builds the stack for column num with one cube per digit of the dividend in that column,
	/// copied from the picker's "Enter" highlights. Carried cubes are not made here; StartAnimation
	/// reparents them into cubeGo after this call.
	/// </summary>
	private void CreateCubeOfNum(int num){
		if (num == 0) {
			cubeGo = new GameObject ("Hundreds_Cube");
			for (int i = 1; i <= rightNumArr [m_currentTest] / 100; i++) {
				GameObject go = GameObject.Instantiate (Section_Prefab.transform.Find ("Hundreds/" + i.ToString () + "/Enter").gameObject);
				// Rebuilds the cube's placement by adding the slot and column offsets read from
				// the prefab to the copy's own position.
				go.transform.position = new Vector3 (go.transform.position.x + Section_Prefab.transform.Find ("Hundreds/" + i.ToString ()).position.x + Section_Prefab.transform.Find ("Hundreds").position.x, go.transform.position.y + Section_Prefab.transform.Find ("Hundreds/" + i.ToString ()).position.y + Section_Prefab.transform.Find ("Hundreds").position.y, 0f);
				go.SetActive (true);
				go.name = i.ToString ();
				if (i == 1) {
					// Moving the empty parent to the first cube's bottom-left corner before any
					// child is attached makes that corner the pivot. The later move to the fixed
					// anchor then lands the stack's corner exactly on the anchor.
					cubeGo.transform.position = new Vector3 (go.transform.position.x - go.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2f,go.transform.position.y - go.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2f, 0f);
				}
				go.transform.parent = cubeGo.transform;
			}
			cubeGo.transform.position = new Vector3 (-2.9f, -5.4f, 0f);
			cubeGo.transform.parent = parentGo.transform;
			// With a zero digit the loop makes no cubes, so the bottom symbol is hidden and the
			// stack has no hover target.
			if (rightNumArr [m_currentTest] / 100 != 0) {
				bottomSymbolGo.SetActive (true);
				bottomSymbolGo.transform.position = new Vector3 (cubeGo.transform.position.x + Section_Prefab.transform.Find ("Hundreds/1/Enter").GetComponent<SpriteRenderer> ().bounds.size.x / 2f, cubeGo.transform.position.y-0.2f, 0f);
			} else {
				bottomSymbolGo.SetActive (false);
			}
		} else if (num == 1) {
			cubeGo = new GameObject ("Tens_Cube");
			for (int i = 1; i <= rightNumArr [m_currentTest] % 100 / 10; i++) {
				GameObject go = GameObject.Instantiate (Section_Prefab.transform.Find ("Tens/" + i.ToString () + "/Enter").gameObject);
				go.transform.position = new Vector3 (go.transform.position.x + Section_Prefab.transform.Find ("Tens/" + i.ToString ()).position.x + Section_Prefab.transform.Find ("Tens").position.x, go.transform.position.y + Section_Prefab.transform.Find ("Tens/" + i.ToString ()).position.y + Section_Prefab.transform.Find ("Tens").position.y, 0f);
				go.SetActive (true);
				go.name = i.ToString ();
				if (i == 1) {
					cubeGo.transform.position = new Vector3 (go.transform.position.x - go.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2f,go.transform.position.y - go.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2f, 0f);
				}
				go.transform.parent = cubeGo.transform;
			}
			cubeGo.transform.position = new Vector3 (1.9f, -5.4f, 0f);
			cubeGo.transform.parent = parentGo.transform;
			if (rightNumArr [m_currentTest] % 100 / 10 != 0) {
				bottomSymbolGo.SetActive (true);
				bottomSymbolGo.transform.position = new Vector3 (cubeGo.transform.position.x + Section_Prefab.transform.Find ("Tens/1/Enter").GetComponent<SpriteRenderer> ().bounds.size.x / 2f, cubeGo.transform.position.y-0.2f, 0f);
			} else {
				bottomSymbolGo.SetActive (false);
			}
		} else if (num == 2) {
			cubeGo = new GameObject ("Ones_Cube");
			for (int i = 1; i <= rightNumArr [m_currentTest] % 10; i++) {
				GameObject go = GameObject.Instantiate (Section_Prefab.transform.Find ("Ones/" + i.ToString () + "/Enter").gameObject);
				go.transform.position = new Vector3 (go.transform.position.x + Section_Prefab.transform.Find ("Ones/" + i.ToString ()).position.x + Section_Prefab.transform.Find ("Ones").position.x, go.transform.position.y + Section_Prefab.transform.Find ("Ones/" + i.ToString ()).position.y + Section_Prefab.transform.Find ("Ones").position.y, 0f);
				go.SetActive (true);
				go.name = i.ToString ();
				if (i == 1) {
					cubeGo.transform.position = new Vector3 (go.transform.position.x - go.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2f,go.transform.position.y - go.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2f, 0f);
				}
				go.transform.parent = cubeGo.transform;
			}
			cubeGo.transform.position = new Vector3 (6.2f, -5.4f, 0f);
			cubeGo.transform.parent = parentGo.transform;
			if (rightNumArr [m_currentTest] % 10 != 0) {
				bottomSymbolGo.SetActive (true);
				bottomSymbolGo.transform.position = new Vector3 (cubeGo.transform.position.x + Section_Prefab.transform.Find ("Ones/1/Enter").GetComponent<SpriteRenderer> ().bounds.size.x / 2f, cubeGo.transform.position.y-0.2f, 0f);
			} else {
				bottomSymbolGo.SetActive (false);
			}
		}
		// Shows the whole amount in this column at its place value: 10^(2−num) × (carry + digit).
		// For example, with 252 in the tens column and 20 carried cubes, it shows 10 × (20 + 5) =
		// 250.
		allNumBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = ((int)Mathf.Pow (10, (2 - num)) * (numOfCube + rightNumArr [m_currentTest] % (int)Mathf.Pow (10, (3 - num)) / (int)Mathf.Pow (10, (2 - num)))).ToString();

	}
	/// <summary>
	/// Tablet path: "enter" only previews and arms the confirm button, and pressing the confirm
	/// button submits the remembered digit through MouseDown. On the bottom symbol, "down" shows
	/// its label and any other event hides it.
	/// </summary>
	private void iOSMouseActions (GameObject sender, string eventString) {
		if (sender != bottomSymbolGo) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "enter") {
					// Clears the previous preview first, so only one digit range is highlighted at
					// a time.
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
			if (sender == p_iOSConfirmButton) {
				if (eventString == "down" ) {
					MouseDown (m_confirmedResult);
					ChangeiOSConfirmButton (false);
				}
			}
		} else if (sender == bottomSymbolGo) {
			if (eventString == "down" ) {
				MouseEnter (sender);
			}
			else {
				MouseExit (sender);
			}
		}
	}
	/// <summary>
	/// Input is ignored during an animation and when the base handler sets p_blocked. Redo is
	/// checked before the status-bar filter, because the redo button may sit under the status bar.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {
			if (eventString == "enter") {
				MouseEnter (sender);
			} else if (eventString == "down") {
				// On desktop a press submits at once, "up" is ignored, and any other event is
				// treated as leaving.
				MouseDown (sender);
			} else if (eventString == "up")
			{
				
			} else
			{
				MouseExit (sender);
			}
		}
	}

	/// <summary>
	/// Pressing the bottom symbol does nothing; any other sender is taken as the chosen digit and
	/// moves the column on before animating.
	/// </summary>
	private void MouseDown(GameObject sender){
		
		if (sender != bottomSymbolGo) {
			click_Num++;
			bottomSymbolGo.SetActive (false);
			StartCoroutine (StartAnimation (sender));
		}

	}

	/// <summary>
	/// Hides all ten highlights under the sender's parent, so the sender must be a picker digit
	/// that has siblings "0".."9".
	/// </summary>
	private void MouseExit(GameObject sender){
		m_isDown = false;
		if (sender != bottomSymbolGo) {
			numBorderGo.SetActive (false);
			for (int i = 0; i < 10; i++) {
				sender.transform.parent.Find (i.ToString () + "/Enter").gameObject.SetActive (false);
			}
		} else {
			allNumBorderGo.SetActive (false);
		}
	}

	/// <summary>
	/// Highlights slots 0 through the hovered digit and hides the ones above. Slot 0 stays lit only
	/// when 0 itself is hovered.
	/// </summary>
	private void MouseEnter(GameObject sender){
		m_isDown = true;
		if (sender != bottomSymbolGo) {
			for (int i = 0; i < 10; i++) {
				if (i > int.Parse (sender.name)) {
					sender.transform.parent.Find (i.ToString () + "/Enter").gameObject.SetActive (false);
				} else {
					sender.transform.parent.Find (i.ToString () + "/Enter").gameObject.SetActive (true);
					if (sender.name != "0") {
						sender.transform.parent.Find ("0/Enter").gameObject.SetActive (false);
					}
				}
			}
			// click_Num is not yet incremented here, so this is the digit at place value. For
			// example, hovering 2 in the hundreds column shows 200.
			numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = (int.Parse (sender.name) * (int)Mathf.Pow (10, (2 - click_Num))).ToString ();
			numBorderGo.transform.position = new Vector3 (sender.transform.position.x + sender.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2f + numBorderGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2f, sender.transform.position.y, 0f);
			numBorderGo.SetActive (true);
		} else {
			allNumBorderGo.transform.position = new Vector3 (bottomSymbolGo.transform.position.x + 0.3f + allNumBorderGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2f, bottomSymbolGo.transform.position.y, 0f);
			allNumBorderGo.SetActive (true);
		}
	}


	/// <summary>
	/// Plays one column step after a digit is picked. It checks the pick against num / divisor,
	/// where num is the carry plus this column's digit, by filling picker slots one group at a
	/// time. On a correct pick it either carries the remainder into the next column or, after the
	/// ones column, finishes with success.
	/// </summary>
	IEnumerator StartAnimation(GameObject sender){
		m_duringAnimation = true;
		numBorderGo.SetActive (false);
		sender.transform.parent.Find ("Bottom").gameObject.SetActive (false);
		sender.transform.parent.Find ("0").gameObject.SetActive (false);
		// Because click_Num is already incremented, this reads the digit of the column being
		// finished. For example, 252 with a carry of 20 in the tens step gives 20 + 252 % 100 / 10
		// = 25. Since the carry is below 10 × divisor, num / divisor never exceeds 9.
		int num = numOfCube + rightNumArr [m_currentTest] % (int)Mathf.Pow(10,(4 - click_Num))/ (int)Mathf.Pow(10,(3 - click_Num));
		for (int i = 1; i < 10; i++) {
			sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
			sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
		}
		yield return new WaitForSeconds (0.5f);

		// A quotient digit of 0 with a nonzero pick skips to the failure branch below; a 0 pick
		// with a 0 quotient falls through to the regrouping code.
		if (num / leftNumArr[m_currentTest] != 0) {
			//先创建一个模板
			GameObject FullLine = sender.transform.parent.Find ("FullLine").gameObject;	
			// 0.35 is the vertical step between stacked cubes used throughout. The outline's top
			// sits pick × 0.35 above its bottom, and one bar is shown per picked unit.
			FullLine.transform.Find ("Top").position = new Vector3 (FullLine.transform.Find ("Bottom").position.x, FullLine.transform.Find ("Bottom").position.y+0.35f*int.Parse (sender.name), 0);
			for (int i = 1; i <= int.Parse (sender.name); i++) {
				FullLine.transform.Find ("Hight/"+i.ToString ()).gameObject.SetActive (true);
			}
			FullLine.SetActive (true);
			//变色
			for (int i = 1; i <= int.Parse (sender.name); i++) {
				iTween.ColorTo (sender.transform.parent.Find(i.ToString()+"/Enter").gameObject, iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.5f);

			// One pass per unit of the true quotient digit. Each pass feeds one group into the
			// machine and delivers one output cube to picker slot i+1.
			for (int i = 0; i < (num / leftNumArr [m_currentTest]); i++) {
				//除法创建立方体
				float bottom_x = machineGo.transform.Find ("Point/GameObject").position.x+machineGo.transform.Find ("Point/GameObject").GetComponent<SpriteRenderer> ().bounds.size.x/2;
				float bottom_y = machineGo.transform.Find ("Point/GameObject").position.y-machineGo.transform.Find ("Point/GameObject").GetComponent<SpriteRenderer> ().bounds.size.y/2;
				GameObject go = new GameObject ("P_Cube");
				go.transform.position = new Vector3 (bottom_x, bottom_y, 0f);
				go.transform.parent = parentGo.transform;
				for (int j = 0; j < leftNumArr [m_currentTest]; j++) {
					// Takes the highest-numbered cubes first: with num 25 and divisor 4, the first
					// group is cubes 25, 24, 23 and 22.
					GameObject gg = cubeGo.transform.Find ((num - i * leftNumArr [m_currentTest] - j).ToString ()).gameObject;	
					iTween.MoveTo (gg, iTween.Hash ("x", bottom_x+gg.GetComponent<SpriteRenderer>().bounds.size.x/2,"y", bottom_y+gg.GetComponent<SpriteRenderer>().bounds.size.y/2+(leftNumArr [m_currentTest]-1-j)*0.35f, "easeType", "Linear", "time", 0.5f));
					// Renames each cube to its stack level (divisor−1 down to 0), so the sprite
					// swaps below can recompute heights from the name.
					gg.name = (leftNumArr[m_currentTest]-1-j).ToString();
					gg.transform.parent = go.transform;
				}

				yield return new WaitForSeconds (0.6f);
				//转换
				foreach (Transform child in go.transform) {
					child.transform.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Sprite/" + click_Num.ToString () + "_1"). GetComponent<SpriteRenderer> ().sprite;
					child.transform.position = new Vector3 (bottom_x+child.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,
						bottom_y+child.transform.GetComponent<SpriteRenderer>().bounds.size.y/2+int.Parse(child.name)*0.35f,0);
				}
				yield return new WaitForSeconds (0.1f);
				foreach (Transform child in go.transform) {
					child.transform.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find ("Sprite/" + click_Num.ToString () + "_2"). GetComponent<SpriteRenderer> ().sprite;
					child.transform.position = new Vector3 (bottom_x+child.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,
						bottom_y+child.transform.GetComponent<SpriteRenderer>().bounds.size.y/2+int.Parse(child.name)*0.35f,0);
				}
				yield return new WaitForSeconds (0.1f);
				// Squeezing the group to zero width before destroying it shows it being absorbed
				// by the machine.
				iTween.ScaleTo (go, iTween.Hash ("x", 0, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				Destroy (go);
				//执行机器动画
				float time = 0.2f;
				float rotate_z = 10f;
				StartCoroutine (MachineGoAnimation (rotate_z,time,"1"));
				yield return new WaitForSeconds (time);
				StartCoroutine (MachineGoAnimation (-rotate_z,time,"2"));
				yield return new WaitForSeconds (time);
				StartCoroutine (MachineGoAnimation (rotate_z,time,"3"));
				yield return new WaitForSeconds (time);
				StartCoroutine (MachineGoAnimation (-rotate_z,time,"4"));
				yield return new WaitForSeconds (time);
				StartCoroutine (MachineGoAnimation (0,time,"1"));
				yield return new WaitForSeconds (time);
				//动画Part2
				float bottom_x1 = machineGo.transform.Find ("Head/Point").position.x;
				float bottom_y1 = machineGo.transform.Find ("Head/Point").position.y;
				go = GameObject.Instantiate (Section_Prefab.transform.Find ("Sprite/" + click_Num.ToString () + "_2").gameObject);
				go.GetComponent<SpriteRenderer> ().sortingOrder = sender.transform.parent.Find ((i + 1).ToString () + "/Enter").GetComponent<SpriteRenderer> ().sortingOrder;
				// The copied Head/Point serves as a temporary parent: growing its y scale from 0
				// to 1 makes the output cube appear to emerge from the head.
				GameObject go1 = GameObject.Instantiate (machineGo.transform.Find ("Head/Point").gameObject);
				go1.transform.position = machineGo.transform.Find ("Head/Point").position;
				go.transform.parent = go1.transform;
				// Width and height are swapped in this offset because the cube is turned 90
				// degrees on the next line.
				go.transform.position = new Vector3 (bottom_x1 - go.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, bottom_y1 + go.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2, 0);
				go.transform.eulerAngles = new Vector3 (0, 0, 90);
				go1.transform.localScale = new Vector3 (1, 0, 1);
				iTween.ScaleTo (go1, iTween.Hash ("y", 1, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				yield return new WaitForSeconds (0.3f);
				go.transform.parent = parentGo.transform;
				Destroy (go1);
				// Each sprite swap is followed by a reposition, so the cube stays anchored beside
				// Head/Point while its size changes.
				go.transform.GetComponent<SpriteRenderer> ().sprite = Section_Prefab.transform.Find("Sprite/"+click_Num.ToString()+"_1").GetComponent<SpriteRenderer>().sprite;
				go.transform.position = new Vector3 (bottom_x1 - go.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2, bottom_y1 + go.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
				yield return new WaitForSeconds (0.1f);
				go.transform.GetComponent<SpriteRenderer> ().sprite = sender.transform.parent.Find("1/Enter").GetComponent<SpriteRenderer>().sprite;
				go.transform.position = new Vector3 (bottom_x1 - go.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2, bottom_y1 + go.transform.GetComponent<SpriteRenderer> ().bounds.size.y / 2, 0);
				yield return new WaitForSeconds (0.1f);
				iTween.MoveTo (go, iTween.Hash ("y", 4.5f, "x", -4f, "easeType", "Linear", "time", 0.5f));
				iTween.RotateTo (go, iTween.Hash ("z", 0, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				iTween.MoveTo (go, iTween.Hash ("x", sender.transform.parent.Find((i+1).ToString()+"/Enter").position.x, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				iTween.MoveTo (go, iTween.Hash ("position", sender.transform.parent.Find((i+1).ToString()+"/Enter").position, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);

				// Raises the outline's bottom one step and removes one bar, so the outline covers
				// only the slots not yet filled.
				buttonGo.transform.Find ("FullLine/Bottom").position = new Vector3 (buttonGo.transform.Find ("FullLine/Bottom").position.x, buttonGo.transform.Find ("FullLine/Bottom").position.y+0.35f, 0);
				buttonGo.transform.Find ("FullLine/Hight/"+(i+1).ToString()).gameObject.SetActive (false);

				if ((i+1) == int.Parse (sender.name)) {
					buttonGo.transform.Find ("FullLine").gameObject.SetActive (false);
				}
				// Reaching an index at or past the pick means more groups exist than were picked.
				// The extra cube flashes, drops, and the problem fails; a pick of 0 against a
				// nonzero quotient fails on the first group.
				if(i >= int.Parse(sender.name) ){
					go.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f,0.39215687f,0.23137255f,1);
					yield return new WaitForSeconds(0.2f);
					go.transform.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
					yield return new WaitForSeconds(0.2f);
					go.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f,0.39215687f,0.23137255f,1);
					yield return new WaitForSeconds(0.2f);
					go.transform.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
					yield return new WaitForSeconds(0.2f);
					m_currentTestIsCorrect = false;
					iTween.MoveTo (go, iTween.Hash ("y",-5f+go.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,"easeType", "Linear", "time", 1f));
					iTween.MoveTo (parentGo, iTween.Hash ("y", 2,"easeType", "Linear", "time", 1f));

					yield return new WaitForSeconds (1f);
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector3 (go.transform.position.x-go.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,0,0);

					Finish ();
					yield break;
				} else if (i == num / leftNumArr [m_currentTest]-1 && (i+1) < int.Parse(sender.name)) {
					yield return new WaitForSeconds (0.5f);
					// The offset is Bottom.y − (−5.5). For example, with Bottom at 0.3 the outline
					// moves down 5.8.
					iTween.MoveTo (buttonGo.transform.Find ("FullLine").gameObject, iTween.Hash ("y", buttonGo.transform.Find ("FullLine").position.y-(buttonGo.transform.Find ("FullLine/Bottom").position.y- -5.5f), "easeType", "Linear", "time", 1f));
					iTween.MoveTo (parentGo, iTween.Hash ("y", 2,"easeType", "Linear", "time",1f));
					yield return new WaitForSeconds (1f);
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector3 (buttonGo.transform.Find ("1/Enter").position.x-buttonGo.transform.Find ("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x/2,0,0);
					Finish ();
					yield break;
				}
			}
		} else if(sender.name != "0") {
			//先创建一个模板
			GameObject FullLine = sender.transform.parent.Find ("FullLine").gameObject;	
			FullLine.transform.Find ("Top").position = new Vector3 (FullLine.transform.Find ("Bottom").position.x, FullLine.transform.Find ("Bottom").position.y+0.35f*int.Parse(sender.name), 0);
			for (int i = 1; i <= int.Parse (sender.name); i++) {
				FullLine.transform.Find ("Hight/"+i.ToString ()).gameObject.SetActive (true);
			}
			FullLine.SetActive (true);
			//变色
			for (int i = 1; i <= int.Parse (sender.name); i++) {
				iTween.ColorTo (sender.transform.parent.Find(i.ToString()+"/Enter").gameObject, iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.5f);
			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo (buttonGo.transform.Find ("FullLine").gameObject, iTween.Hash ("y", buttonGo.transform.Find ("FullLine").position.y-(buttonGo.transform.Find ("FullLine/Bottom").position.y- -5.5f), "easeType", "Linear", "time", 1f));
			iTween.MoveTo (parentGo, iTween.Hash ("y", 2,"easeType", "Linear", "time", 1f));
			yield return new WaitForSeconds (1f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (buttonGo.transform.Find ("1").position.x-buttonGo.transform.Find ("1").GetComponent<SpriteRenderer>().bounds.size.x/2,0,0);
			Finish ();
			yield break;
		}
		// The pick is written into the panel's quotient slot for this step, and the next column's
		// dividend digit is shown at full alpha.
		samllMapGo.transform.Find ("UpNum/"+click_Num.ToString()).GetComponent<TextMesh>().text = sender.name;
		List<GameObject> goList = new List<GameObject>();
		GameObject go2;
		if (click_Num == 1) {
			samllMapGo.transform.Find ("RightNum/Tens").GetComponent<TextMesh>().color = new Vector4 (0, 0, 0, 1);
			//numOfCube 是下面的目标立方体数目
			for (int i = 1; i <= num % leftNumArr [m_currentTest]; i++) {
				float point_x = cubeGo.transform.Find (i.ToString ()).position.x - cubeGo.transform.Find (i.ToString()).GetComponent<SpriteRenderer>().bounds.size.x/2f;
				float point_y = cubeGo.transform.Find (i.ToString ()).position.y - cubeGo.transform.Find (i.ToString()).GetComponent<SpriteRenderer>().bounds.size.y/2f;
				float original_width = buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x;
				float original_hight = buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.y;
				float width = buttonGo.transform.Find ("1/Enter").GetComponent<SpriteRenderer> ().bounds.size.x-buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x;
				float hight = buttonGo.transform.Find ("1/Enter").GetComponent<SpriteRenderer> ().bounds.size.y-buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.y;
				for (int j = 1; j <= 10; j++) {
					go2 = GameObject.Instantiate (Section_Prefab.transform.Find ("Tens/1/Enter").gameObject);
					go2.SetActive (true);
					float num1 = rightNumArr [m_currentTest] % (int)Mathf.Pow (10, (3 - click_Num)) / (int)Mathf.Pow (10, (2 - click_Num));
					// New cubes are numbered after the next column's own cubes. For example, with
					// tens digit 5 and remainder 2, they are 6..15 and 16..25, so the new column
					// holds cubes 1..25 and the next step's num is 25.
					go2.name = (num1 + (i-1)*10+(11-j)).ToString();
					go2.GetComponent<SpriteRenderer> ().sortingOrder = Section_Prefab.transform.Find ("Tens/" + num1 + "/Enter").GetComponent<SpriteRenderer> ().sortingOrder + (i-1)*10+(11-j);
					// The ten cubes fan out diagonally across the size difference between a
					// highlight and a plain slot sprite.
					go2.transform.position = new Vector3 (point_x + original_width / 2f + (j - 0.5f) * (width / 10f), point_y + original_hight / 2f + (j -0.5f) * (hight / 10f), 0f);
					go2.transform.parent = parentGo.transform;
					goList.Add (go2);
				}
			}
			// Old cubes fade out while the new ones fade in, to show the exchange.
			foreach (Transform go1 in cubeGo.transform) {
				iTween.ColorTo (go1.gameObject,iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.5f));
			}
			foreach (GameObject go1 in goList) {
				iTween.ColorFrom (go1, iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.6f);
			// The carry is fixed before the stack is rebuilt, so CreateCubeOfNum's total label
			// already includes it.
			numOfCube = ((num % leftNumArr [m_currentTest])*10);
			Destroy (cubeGo);
			CreateCubeOfNum (click_Num);
			CreateButton (click_Num);	
			foreach (GameObject go1 in goList) {
				// Reparenting into the new container lets the next step find carried cubes by
				// name, and lets NewTest destroy them with the stack.
				go1.transform.parent = cubeGo.transform;
			}

			m_duringAnimation = false;

		} else if(click_Num == 2) {
			samllMapGo.transform.Find ("RightNum/Ones").GetComponent<TextMesh>().color = new Vector4 (0, 0, 0, 1);
			for (int i = 1; i <= num % leftNumArr [m_currentTest]; i++) {
				float point_x = cubeGo.transform.Find (i.ToString ()).position.x - cubeGo.transform.Find (i.ToString()).GetComponent<SpriteRenderer>().bounds.size.x/2f;
				float point_y = cubeGo.transform.Find (i.ToString ()).position.y - cubeGo.transform.Find (i.ToString()).GetComponent<SpriteRenderer>().bounds.size.y/2f;
				float original_width = buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x;
				float original_hight = buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.y;
				float width = buttonGo.transform.Find ("1/Enter").GetComponent<SpriteRenderer> ().bounds.size.x-buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x;
				float hight = buttonGo.transform.Find ("1/Enter").GetComponent<SpriteRenderer> ().bounds.size.y-buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.y;
				for (int j = 1; j <= 10; j++) {
					go2 = GameObject.Instantiate (Section_Prefab.transform.Find ("Ones/1/Enter").gameObject);
					go2.SetActive (true);
					float num1 = rightNumArr [m_currentTest] % (int)Mathf.Pow (10, (3 -click_Num)) / (int)Mathf.Pow (10, (2 - click_Num));
					go2.name = (num1 + (i-1)*10+(11-j)).ToString();
					go2.GetComponent<SpriteRenderer> ().sortingOrder = Section_Prefab.transform.Find ("Ones/" + num1 + "/Enter").GetComponent<SpriteRenderer> ().sortingOrder + (i-1)*10+(11-j);
					// For the ones column the ten cubes lie in a single row instead of the
					// diagonal used for tens.
					go2.transform.position = new Vector3 (point_x + (original_width/10f)*(10-j)+(original_width/10f + width)/2f, point_y + (original_hight + hight) / 2f, 0f);
					go2.transform.parent = parentGo.transform;
					goList.Add (go2);
				}
			}
			foreach (Transform go1 in cubeGo.transform) {
				iTween.ColorTo (go1.gameObject,iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.5f));
			}
			foreach (GameObject go1 in goList) {
				iTween.ColorFrom (go1, iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.6f);
			numOfCube = ((num % leftNumArr [m_currentTest]) * 10);
			Destroy (cubeGo);
			CreateCubeOfNum (click_Num);
			CreateButton (click_Num);
			foreach (GameObject go1 in goList) {
				go1.transform.parent = cubeGo.transform;
			}

			m_duringAnimation = false;
		} else if (click_Num == 3) {
			m_currentTestIsCorrect = true;
			iTween.MoveTo (parentGo, iTween.Hash ("y", 2,"easeType", "Linear", "time", 1f));
			yield return new WaitForSeconds (1f);

			Finish ();
		}
	}

	/// <summary>
	/// Rotates head and point to rotate_z and the body the opposite way. It shows only the Pipe
	/// child named name, then waits for the tween's duration.
	/// </summary>
	private IEnumerator MachineGoAnimation(float rotate_z, float time, string name){
		iTween.RotateTo (machineGo.transform.Find("Head").gameObject, iTween.Hash("z", rotate_z, "easeType", "Linear", "time", time));
		iTween.RotateTo (machineGo.transform.Find("Body").gameObject, iTween.Hash("z", -rotate_z, "easeType", "Linear", "time", time));
		iTween.RotateTo (machineGo.transform.Find("Point").gameObject, iTween.Hash("z", rotate_z, "easeType", "Linear", "time", time));
		foreach (Transform go in machineGo.transform.Find("Pipe")) {
			if (go.name == name) {
				go.gameObject.SetActive (true);
			} else {
				go.gameObject.SetActive (false);
			}
		}
		yield return new WaitForSeconds (time);
	}
	/// <summary>
	/// On success the problem index advances before the progress fraction is computed. For example,
	/// finishing the third of five reports 3/5 = 0.6.
	/// </summary>
	private void Finish(){
		if(m_currentTestIsCorrect){
			m_currentTest++;
			float percentage = ((float)m_currentTest / (float)m_maxTest);
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		}else{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1f);
		
		OnTestFinished();
	}
	
	private void UpdatePlayerOnFailure() {
		
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Destroying parentGo removes every object parented to it, including the current cubes and
	/// picker. BuildSectionUI then lays out whichever problem m_currentTest points to.
	/// </summary>
	protected override void NewTest() {
		Destroy (parentGo);
		Destroy (barBgGo);
		BuildSectionUI ();
	}

	/// <summary>
	/// Leaves m_currentTest unchanged, so the same problem is rebuilt from its first column; this
	/// does nothing while an animation runs.
	/// </summary>
	private void RedoCurrentTest(){
		if (m_duringAnimation) {
			return;
		}
		if (m_confirmedResult) {
			MouseExit (m_confirmedResult);
		}
		ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;

		NewTest();
	}
	void InitBarrier(){
	}
}
