/*
 * Runs a long-division drill: for each of five tests it builds a board from a prefab in the
 * section asset bundle, shows the divisor and dividend, and has the player pick one quotient digit
 * at a time. Start must call LoadAssetBundle, InitAllfont, InitGameVariables and BuildSectionUI in
 * that order, because each step reads what the one before it set. A pick goes from MouseActions to
 * MouseDown, which increments clickNum and starts the StartAnimation coroutine. That coroutine
 * groups the current working value into sets of the divisor, compares the pick with the true
 * quotient digit, and then either carries the remainder in ysNum to the next digit or calls
 * Finish. NewTest destroys parentGo and rebuilds the board for the current test index.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Everything built for one test is parented under parentGo, so destroying that one object clears
/// the board.
/// </summary>
public class MoneyDivisionLIManager : SectionManager {

	/// <summary>
	/// Root of the per-test board. Button columns are named "1" to "3" and step containers "g_n",
	/// and lookups such as parentGo.transform.Find("2/5") depend on those names.
	/// </summary>
	private GameObject parentGo;
    private GameObject keyboardGo;
    private GameObject barBgGo;
    private GameObject whiteBgGo;
    private GameObject hundredsGo, tensGo, onesGo;
    private GameObject decimal_tensGo, decimal_onesGo;
    private GameObject numBorderGo;
	/// <summary>
	/// Number of quotient digits entered so far in this test. It is also the name of the active
	/// button column and decides which dividend slot is processed.
	/// </summary>
	private int clickNum;
	/// <summary>
	/// Remainder left after the last correct digit; the next working value is ysNum * 10 plus the
	/// next dividend digit, e.g. remainder 1 and digit 5 give 15.
	/// </summary>
	private int ysNum;
	//leftLineList：回收带有小数点时的黄色线
	private bool isDraw;
	private List<GameObject> leftLineList;
	/// <summary>
	/// VectorLines currently drawn by drawBundleLines; they are replaced on every redraw and
	/// cleared by DestroyLines.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Origin object for the lines that Update redraws while isDraw is set.
	/// </summary>
	private GameObject _go;
	/// <summary>
	/// Two-point buffer reused for every VectorLine that drawBundleLines builds.
	/// </summary>
	private Vector2[] linePoints = new Vector2[2]{Vector2.zero, Vector2.zero};
	/// <summary>
	/// Dividend and divisor for each test, indexed by m_currentTest.
	/// </summary>
	private int[] downNumArr, middleNumArr;
	private int m_currentLevel;
	private int m_maxTest = 5;
	/// <summary>
	/// Advanced only when a test finishes correctly, so a failed test is rebuilt with the same
	/// numbers.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_isDown;
	/// <summary>
	/// Set while a pick is being animated; MouseActions and RedoCurrentTest ignore input while it
	/// is set.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Object pressed on a tablet; an "up" or "exit" event counts only when it arrives on this same
	/// object.
	/// </summary>
	private GameObject m_obj;
	// Reference to game content assetbundle
	private GameObject Section_Prefab;
	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;

	private VectorLine line;
	/// <summary>
	/// True once the VectorCanvas has been switched to world space in this drawing cycle;
	/// DestroyLines clears it so the next draw sets the canvas up again.
	/// </summary>
	private bool draw;

	private void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();


	}

	/// <summary>
	/// Lines are redrawn only in the short window when StartAnimation sets isDraw, and not while
	/// the section is blocked.
	/// </summary>
	private void Update() {
		if(!p_blocked && isDraw){
			drawBundleLines (leftLineList, _go);
		}
	}

	protected override void LoadAssetBundle() {
		Section_Prefab = p_assetBundle.LoadAsset("Section1_Prefab") as GameObject;
	}

	/// <summary>
	/// Builds all five divisor/dividend pairs up front; the int overload of Random.Range excludes
	/// its upper bound. Levels 0 and 1 make the dividend an exact multiple of a divisor from 2 to
	/// 9. The quotient is at least (10+d)/d, so the dividend always has two digits: d=3 gives
	/// quotient 4..9 (dividend 12..27) on level 0, and 4..32 (up to 96) on level 1. Levels 2 to 4
	/// use a one-digit dividend with divisor 2 or 4, so the answer can need decimal places.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		downNumArr = new int[m_maxTest];
		middleNumArr = new int[m_maxTest];
		for (int a = 0; a < m_maxTest; a++) {
			if (m_currentLevel == 0) {
				middleNumArr [a] = UnityEngine.Random.Range (2, 10);
				downNumArr [a] = UnityEngine.Random.Range ((10 + middleNumArr[a]) / middleNumArr[a], 10) * middleNumArr [a];
			} else if (m_currentLevel == 1) {
				middleNumArr [a] = UnityEngine.Random.Range (2, 10);
				downNumArr [a] = UnityEngine.Random.Range ((10 + middleNumArr[a]) / middleNumArr[a], 100 / middleNumArr[a]) * middleNumArr [a];
			} else if (m_currentLevel == 2) {
				middleNumArr [a] = 2;
				downNumArr [a] = UnityEngine.Random.Range (1, 10);
			} else if (m_currentLevel == 3 || m_currentLevel == 4) {
				middleNumArr [a] = 4;
				downNumArr [a] = UnityEngine.Random.Range (1, 10);
			}
		}
	}
	/// <summary>
	/// Changes the prefab itself, not a clone, so every later Instantiate of Keyboard carries the
	/// font. It must run after LoadAssetBundle has set Section_Prefab.
	/// </summary>
	private void InitAllfont(){
		Font myfont = ResourceManager.Instance.defaultChineseFont;
		Section_Prefab.transform.Find("Keyboard/Chinese").GetComponent<TextMesh>().font=myfont;
		Section_Prefab.transform.Find ("Keyboard/Chinese").GetComponent<MeshRenderer> ().material = myfont.material;
	}
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale){
	}



	/// <summary>
	/// Also resets clickNum, ysNum and m_duringAnimation, which makes it the reset point that
	/// NewTest relies on between tests.
	/// </summary>
	protected override void BuildSectionUI() {
			p_player.transform.position = new Vector3(-9f, -3.7f, 0f);
			p_player.transform.GetComponent<SpriteRenderer> ().sortingOrder = 99;
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset ("section1_Bg") as Sprite;
		// Do any section specific initializations and position gameObjects
		m_duringAnimation = false;
		clickNum = 0;
		ysNum=0;
		parentGo=new GameObject("Parent");
		whiteBgGo = GameObject.Instantiate(Section_Prefab.transform.Find("WhiteBg").gameObject);
		whiteBgGo.transform.parent = parentGo.transform;
		//the middle number
		whiteBgGo.transform.Find("Middle").GetComponent<TextMesh>().text=middleNumArr[m_currentTest].ToString();
		//the down number
		if (m_currentLevel == 0 || m_currentLevel == 1) {
			for (int a = 1; a <= 4; a++) {
				whiteBgGo.transform.Find ("Down/" + a.ToString ()).position = new Vector3 (whiteBgGo.transform.Find ("Down/" + a.ToString ()).position.x - 0.6f, whiteBgGo.transform.Find ("Down/" + a.ToString ()).position.y, 0);
				whiteBgGo.transform.Find ("Up/" + a.ToString ()).position = new Vector3 (whiteBgGo.transform.Find ("Up/" + a.ToString ()).position.x - 0.6f, whiteBgGo.transform.Find ("Up/" + a.ToString ()).position.y, 0);
			}
			whiteBgGo.transform.Find ("Down/4").GetComponent<TextMesh> ().text = (downNumArr [m_currentTest] / 10).ToString ();
			whiteBgGo.transform.Find ("Down/3").GetComponent<TextMesh> ().text = (downNumArr [m_currentTest] % 10).ToString ();
		} else {
			for (int a = 1; a <= 3; a++) {
				whiteBgGo.transform.Find ("Down/" + a.ToString ()).position = new Vector3 (whiteBgGo.transform.Find ("Down/" + a.ToString ()).position.x - 1.2f, whiteBgGo.transform.Find ("Down/" + a.ToString ()).position.y, 0);
				whiteBgGo.transform.Find ("Up/" + a.ToString ()).position = new Vector3 (whiteBgGo.transform.Find ("Up/" + a.ToString ()).position.x - 1.2f, whiteBgGo.transform.Find ("Up/" + a.ToString ()).position.y, 0);
			}
			whiteBgGo.transform.Find ("Down/3").GetComponent<TextMesh> ().text = downNumArr[m_currentTest].ToString ();
		}

		barBgGo = GameObject.Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
		barBgGo.transform.parent = parentGo.transform;

		numBorderGo = GameObject.Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
		numBorderGo.transform.parent = parentGo.transform;
		numBorderGo.SetActive(false);
		// Column names "1" to "3" match clickNum. Levels 0 and 1 get tens and ones, level 2 gets
		// ones and tenths, and levels 3 and 4 add hundredths.
		if (m_currentLevel == 0 || m_currentLevel == 1) {
			CreateButtonGo (tensGo, "1", new Vector3 (-2.5f, -4.7f, 0f), "Ten", 0.7f);
			CreateButtonGo (onesGo, "2", new Vector3 (0.2f, -4.7f, 0f), "One", 0.7f);
		} else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4) {
			CreateButtonGo (onesGo, "1", new Vector3 (-2.7f, -4.7f, 0f), "One", 0.7f);
			CreateButtonGo (decimal_onesGo, "2", new Vector3 (-0.7f, -4.7f, 0f), "Decimal_Ten", 1f);
			if (m_currentLevel != 2) {
				CreateButtonGo (decimal_tensGo, "3", new Vector3 (0.7f, -4.7f, 0f), "Decimal_Hundred", 1f);
			}
		}
		keyboardGo= GameObject.Instantiate(Section_Prefab.transform.Find("Keyboard").gameObject);
		keyboardGo.transform.parent=parentGo.transform;
		// The label names the place of the first digit: tens place for the two-digit levels, ones
		// place for the rest.
		if (m_currentLevel < 2) {
			keyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "十位";
		} else {
			keyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "个位";
		}
	}

	/// <summary>
	/// Builds a column of ten bars named "0" to "9" above point p, with bar a raised by a times the
	/// prefab sprite height times hightScale; bar 0 uses the Zero sprite. All bars start
	/// half-transparent with their colliders off; StartAnimation changes them later, finding the
	/// column by name under parentGo.
	/// </summary>
	private void CreateButtonGo(GameObject p_Go, string name, Vector3 p, string button_name, float hightScale){
		p_Go=new GameObject(name);
		p_Go.transform.parent=parentGo.transform;
		p_Go.transform.position=p;
		for (int a = 0; a < 10; a++) {
			GameObject n_Go;
			if (a == 0) {
				n_Go = GameObject.Instantiate (Section_Prefab.transform.Find ("Zero").gameObject);
			} else {
				n_Go = GameObject.Instantiate (Section_Prefab.transform.Find (button_name).gameObject);
			}
			n_Go.name = a.ToString();
			n_Go.transform.position = new Vector3 (p.x, p.y + a * Section_Prefab.transform.Find (button_name).GetComponent<SpriteRenderer> ().bounds.size.y * hightScale, 0);
			n_Go.transform.parent = p_Go.transform;
		}
		foreach (Transform child in p_Go.transform) {
			child.GetComponent<PolygonCollider2D> ().enabled = false;
			child.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 0.5f);
		}
	}


	/// <summary>
	/// On touch, "down" highlights and records the object, and "up" on that same object counts as a
	/// pick and then clears the highlight. Lifting over a different object does nothing.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString) {

		if (eventString == "down") { MouseEnter (sender); }
		if (eventString == "up" && m_obj == sender) {
			MouseDown(sender);
		MouseExit(sender); }
		if (eventString == "exit" && m_obj == sender) { MouseExit(sender); }


	}
	/// <summary>
	/// The animation guard runs before the base call, so during an animation the base class sees no
	/// events either. Redo is handled before the status-bar filter returns.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation) {return;}
		base.MouseActions(sender, eventString);
		if (p_blocked) { return; }
		if (sender == p_redo && eventString == "down") { RedoCurrentTest(); }
		if (sender.transform.parent == p_statusBar.transform) { return; } // Ignore statusbar icons
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} else {
			// On desktop, hovering highlights, pressing picks, and every other event except "up"
			// clears the highlight.
			if (eventString == "enter") { MouseEnter(sender); }
			else if (eventString == "down") { MouseDown(sender); }
			else if (eventString != "up") { MouseExit(sender); }
		}
	}



	/// <summary>
	/// clickNum is incremented before the coroutine starts, because StartAnimation uses it to
	/// choose the column and the dividend slot.
	/// </summary>
	private void MouseDown(GameObject sender){
		clickNum++;
		StartCoroutine(StartAnimation(sender));
	}
	/// <summary>
	/// Requires the sender to have an "Enter" child, which is used as its highlight.
	/// </summary>
	private void MouseExit(GameObject sender){
		m_isDown = false;
		m_obj = null;
		sender.transform.Find("Enter").gameObject.SetActive(false);
	}
	private void MouseEnter(GameObject sender){
		m_isDown = true;
		m_obj = sender;
		sender.transform.Find("Enter").gameObject.SetActive(true);
	}
	/// <summary>
	/// Animates one long-division step for the picked digit. It groups the working value into sets
	/// of the divisor, writes product and remainder rows, and then branches on whether the pick is
	/// too large, too small or exact. The waits are sized to the 0.5 s tweens, so later steps read
	/// positions the tweens have already reached.
	/// </summary>
	private IEnumerator StartAnimation(GameObject sender){
		MouseExit (sender);
		m_duringAnimation = true;
		// The sender's name is the picked digit, 0 to 9.
		int downNum = int.Parse (sender.name);
		int num = 0;
		// Dividend slot for this step: levels 0 and 1 use slot 4 and then 3; other levels use 3
		// (ones), then 2 and 1 (decimal places).
		if(m_currentLevel==0||m_currentLevel==1){
			num = 5 - clickNum;
		}
		else{
			num=4-clickNum;
		}
		int tempNum =int.Parse (whiteBgGo.transform.Find ("Down/" +num.ToString()).GetComponent<TextMesh> ().text);
		int middle_num = int.Parse (whiteBgGo.transform.Find ("Middle").GetComponent<TextMesh> ().text);
		keyboardGo.SetActive (false);

		whiteBgGo.transform.Find ("Up/" + num.ToString()).GetComponent<TextMesh> ().text = sender.name;
		// Picking 0 keeps the zero bar visible and highlighted; any other pick hides it.
		if (sender.name != "0") {
			parentGo.transform.Find (clickNum.ToString () + "/0").gameObject.SetActive (false);
		} else {
			parentGo.transform.Find (clickNum.ToString () + "/0/Enter").gameObject.SetActive (true);
			parentGo.transform.Find (clickNum.ToString () + "/0").gameObject.SetActive (true);
		}
		// From here on, sender is the bar for the picked digit in the active column, so
		// sender.transform.parent is that column.
		sender = parentGo.transform.Find (clickNum.ToString () + "/" + sender.name).gameObject;

		// Bars above the pick are hidden and bars up to the pick become opaque. All colliders are
		// turned off so the column cannot be pressed again.
		for (int a = 0; a < 10; a++) {
			sender.transform.parent.Find (a.ToString ()).GetComponent<PolygonCollider2D> ().enabled = false;
			if (a > downNum) {
				parentGo.transform.Find (clickNum.ToString () + "/" + a.ToString ()).gameObject.SetActive (false);
			} else {
				parentGo.transform.Find (clickNum.ToString () + "/" + a.ToString ()).GetComponent<SpriteRenderer> ().color = Color.white;
			}
		}
		yield return new WaitForSeconds (0.5f);
		foreach (Transform child in whiteBgGo.transform) {
			iTween.MoveTo (child.gameObject, iTween.Hash ("y", child.position.y + 2.3f, "easeType", "Linear", "time", 0.5f));
		}
		yield return new WaitForSeconds (0.6f);
		// A blue copy of the divisor becomes go1, which anchors one guide line for each unit of
		// the divisor.
		GameObject go1 = Instantiate (whiteBgGo.transform.Find ("Middle").gameObject);
		go1.transform.position = whiteBgGo.transform.Find ("Middle").position;
		go1.transform.GetComponent<TextMesh> ().color = new Vector4 (70f / 255f, 123f / 255f, 212f / 255f, 1);
		go1.transform.parent = parentGo.transform;


		GameObject go2 = Instantiate (Section_Prefab.transform.Find ("LeftLine").gameObject);
		float scale_y = 0.2f;
		go2.transform.localScale = new Vector3 (0.5f, scale_y, 0);
		go2.transform.position = new Vector3 (go1.transform.position.x + 0.5f + go2.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2, go1.transform.position.y, 0);
		go2.transform.parent = go1.transform;
		iTween.MoveTo (go1, iTween.Hash ("y", -2.3f, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds (0.5f);

		// Spreads middle_num copies around go2, spaced by sprite height plus 0.1. Naming makes "1"
		// the topmost: with divisor 3 the offsets are -1, 0 and +1 spacing, named "3", "2" and
		// "1". Grid rows are looked up by these names later.
		leftLineList=new List<GameObject> ();
		float distance = go2.transform.GetComponent<SpriteRenderer> ().bounds.size.y + 0.1f;
		for (int a = 1; a <= middle_num; a++) {
			GameObject gg = Instantiate (go2);
			gg.transform.position = go2.transform.position;
			gg.name = (middle_num + 1 - a).ToString ();
			gg.transform.parent = go1.transform;
			leftLineList.Add (gg);
			iTween.MoveTo (gg, iTween.Hash ("y", go2.transform.position.y + (a - middle_num / 2f - 0.5f) * distance, "easeType", "Linear", "time", 0.5f));
		}
		Destroy (go2);
		_go = go1;
		// The connector lines follow the spreading copies only for this 0.5 s, then DestroyLines
		// removes them.
		isDraw = true;
		yield return new WaitForSeconds (0.5f);
		isDraw = false;
		StartCoroutine (DestroyLines ());


		yield return new WaitForSeconds (0.5f);
		leftLineList = new List<GameObject> ();
		// Both branches make the same blue copy of the current dividend slot and move it to the
		// right-hand work area.
		if (clickNum == 1) {
			go2 = Instantiate (whiteBgGo.transform.Find ("Down/" + num.ToString()).gameObject);
			go2.transform.parent = parentGo.transform;
			go2.transform.GetComponent<TextMesh> ().color = new Vector4 (70f / 255f, 123f / 255f, 212f / 255f, 1);
			go2.transform.position = whiteBgGo.transform.Find ("Down/" + num.ToString()).position;
			iTween.MoveTo (go2, iTween.Hash ("x", 5f, "y", -0.5f, "easeType", "Linear", "time", 0.5f));
		} else {
			go2 = Instantiate (whiteBgGo.transform.Find ("Down/" + num.ToString()).gameObject);
			go2.transform.parent = parentGo.transform;
			go2.transform.GetComponent<TextMesh> ().color = new Vector4 (70f / 255f, 123f / 255f, 212f / 255f, 1);
			go2.transform.position = whiteBgGo.transform.Find ("Down/" + num.ToString()).position;
			iTween.MoveTo (go2, iTween.Hash ("x", 5f, "y", -0.5f, "easeType", "Linear", "time", 0.5f));
		}
		// Shows the working value, e.g. remainder 1 and digit 5 give 15.
		go2.transform.GetComponent<TextMesh> ().text = (ysNum * 10 + tempNum).ToString ();
		//方便排序
		go2.transform.GetComponent<SetSortingOrder> ().sortingOrder = 99;
		yield return new WaitForSeconds (0.5f);
		//黄色线
		for (int a = 1; a <= ysNum * 10 + tempNum; a++) {
			GameObject gg = Instantiate (sender.transform.parent.Find ("1/Enter").gameObject);
			gg.SetActive (true);
			float height = 4f;
			float scale = height / (gg.transform.GetComponent<SpriteRenderer> ().bounds.size.y * 0.4f * (ysNum * 10 + tempNum));
			if (scale > 1) {
				scale = 1f;
			}

			gg.transform.localScale = new Vector3 (scale, scale, 0);
			gg.name = a.ToString ();
			gg.transform.GetComponent<SpriteRenderer> ().sortingOrder = ysNum * 10 + tempNum + 3 - a;
			gg.transform.position = new Vector3 (
				go2.transform.position.x + gg.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2 + 0.5f,
				go2.transform.position.y + (a - (ysNum * 10 + tempNum) / 2f - 0.5f) * gg.transform.GetComponent<SpriteRenderer> ().bounds.size.y * 0.4f, 0);
			leftLineList.Add (gg);
		}
		// Drawn once rather than every frame, since isDraw is false here; DestroyLines clears
		// these lines after 0.5 s.
		drawBundleLines (leftLineList, go2);

		StartCoroutine (DestroyLines ());

		yield return new WaitForSeconds (0.5f);
		go2.transform.position = new Vector3 (5f, -4.55f, 0f);
		// The copy now shows the largest multiple of the divisor not above the value, e.g. 15/4*4
		// = 12.
		go2.transform.GetComponent<TextMesh> ().text = ((ysNum * 10 + tempNum) / middle_num * middle_num).ToString ();
		int h_num = 0;
		float scale_x;
		// h_num is the number of columns, the working value divided by the divisor rounded up (15
		// over 4 gives 4). scale_x fits those columns into 3.5 units.
		if ((ysNum * 10 + tempNum) % middle_num == 0) {
			scale_x = 3.5f / ((ysNum * 10 + tempNum) / middle_num) / sender.transform.parent.Find ("1/Enter").GetComponent<SpriteRenderer> ().bounds.size.x;
			h_num = (ysNum * 10 + tempNum) / middle_num;
		} else {
			scale_x = 3.5f / ((ysNum * 10 + tempNum) / middle_num + 1) / sender.transform.parent.Find ("1/Enter").GetComponent<SpriteRenderer> ().bounds.size.x;
			h_num = (ysNum * 10 + tempNum) / middle_num + 1;
		}
		// scale_y matches a unit's height to a guide line's height (prefab height times the 0.2
		// scale that go2 used); the smaller of the two scales is used, capped at 1.
		scale_y = Section_Prefab.transform.Find ("LeftLine").GetComponent<SpriteRenderer> ().bounds.size.y * scale_y / sender.transform.parent.Find ("1/Enter").GetComponent<SpriteRenderer> ().bounds.size.y;
		if (scale_x > 1) {
			scale_x = 1;
		}
		float _scale = 0;
		if (scale_x > scale_y) {
			_scale = scale_y;
		} else {
			_scale = scale_x;
		}
		if (_scale > 1) {
			_scale = 1;
		}
		//需要缩小
		for (int a = 1; a <= h_num; a++) {
			for (int i = 1; i <= middle_num; i++) {
				if ((a - 1) * middle_num + (i - 1) < leftLineList.Count) {
					iTween.MoveTo (leftLineList [(a - 1) * middle_num + (i - 1)], iTween.Hash ("y", go1.transform.Find (i.ToString ()).position.y,
						"x", go1.transform.Find (i.ToString ()).position.x + go1.transform.Find (i.ToString ()).GetComponent<SpriteRenderer> ().bounds.size.x / 2 +
						sender.transform.parent.Find ("1/Enter").GetComponent<SpriteRenderer> ().bounds.size.x * _scale * (a - 0.5f),
						"easeType", "Linear", "time", 0.5f));
					iTween.ScaleTo (leftLineList [(a - 1) * middle_num + (i - 1)], iTween.Hash ("x", _scale, "y", _scale, "easeType", "Linear", "time", 0.5f));
				} else {
					break;
				}
			}
		}


		yield return new WaitForSeconds (0.7f);




		//新的引导线
		List<GameObject> destroyList = new List<GameObject> ();
		// One bracket Line sits above the top unit of each full group: three brackets for 15 over
		// 4.
		for (int a = 1; a <= (ysNum * 10 + tempNum) / middle_num; a++) {
			GameObject gg = Instantiate (Section_Prefab.transform.Find ("Line").gameObject);
			gg.transform.position = new Vector3 (leftLineList [(a - 1) * middle_num].transform.position.x, leftLineList [(a - 1) * middle_num].transform.position.y + 0.3f, 0f);
			gg.transform.localScale = new Vector3 (leftLineList [(a - 1) * middle_num].transform.GetComponent<SpriteRenderer> ().bounds.size.x / gg.transform.GetComponent<SpriteRenderer> ().bounds.size.x * 0.95f, 0.5f, 0);
			gg.transform.parent = parentGo.transform;
			destroyList.Add (gg);
		}
		Vector3 localpo;
		// A two-digit product moves 0.3 left so its digits line up under the slot.
		if ((ysNum * 10 + tempNum) / middle_num * middle_num < 10) {
			localpo = whiteBgGo.transform.Find ("Down/" + num.ToString()).position;
		} else {
			localpo = whiteBgGo.transform.Find ("Down/" + num.ToString()).position - new Vector3 (0.3f, 0, 0);
		}
		// The product row is (2*clickNum-1)*0.9 below the slot: 0.9 for step 1 and 2.7 for step 2,
		// leaving a row for the remainder in between.
		float go2_y = whiteBgGo.transform.Find ("Down/" + num.ToString()).position.y - (clickNum * 2 - 1) * 0.9f;
		iTween.MoveTo (go2, iTween.Hash ("x", localpo.x, "y", go2_y, "easeType", "Linear", "time", 0.5f));
		go2.transform.GetComponent<TextMesh> ().color = Color.black;
		yield return new WaitForSeconds (0.6f);
		go2.transform.parent = whiteBgGo.transform;
		//底下的小横线
		GameObject go3 = Instantiate (Section_Prefab.transform.Find ("Line").gameObject);
		go3.transform.GetComponent<SpriteRenderer> ().sortingOrder = 99;
		go3.transform.parent = whiteBgGo.transform;
		go3.transform.position = new Vector3 (go2.transform.position.x, go2_y - 0.45f, 0f);
		go3.transform.localScale = new Vector3 (0.3f, 1f, 1f);
		//左侧引导线回去，分母，或中间数缩小消失
		for (int a = (ysNum * 10 + tempNum) / middle_num * middle_num; a < leftLineList.Count; a++) {
			iTween.MoveTo (leftLineList [a], iTween.Hash ("x", whiteBgGo.transform.Find ("Down/" + num.ToString()).position.x, "y", go2.transform.position.y - 0.9f,
				"easeType", "Linear", "time", 0.5f));
			iTween.ScaleTo (leftLineList [a], iTween.Hash ("x", 0, "y", 0, "easeType", "Linear", "time", 0.5f));
		}
		yield return new WaitForSeconds (0.6f);
		for (int a = (ysNum * 10 + tempNum) / middle_num * middle_num; a < leftLineList.Count; a++) {
			Destroy (leftLineList [a]);
		}
		//分子同理
		GameObject go4 = Instantiate (go2);
		go4.transform.position = new Vector3 (
			whiteBgGo.transform.Find ("Down/" + num.ToString()).position.x,
			go2.transform.position.y - 0.9f, 0);
		int num4 = ysNum * 10 + tempNum - int.Parse (go2.transform.GetComponent<TextMesh> ().text);
		go4.transform.GetComponent<TextMesh> ().text = num4.ToString ();
		go4.transform.parent = whiteBgGo.transform;

		//减法的黄线
		GameObject go7 = Instantiate (Section_Prefab.transform.Find ("Line").gameObject);
		go7.transform.GetComponent<SpriteRenderer> ().sortingOrder = 99;
		go7.transform.parent = whiteBgGo.transform;
		go7.transform.localScale = new Vector3 (0.1f, 0.5f, 0);
		go7.transform.position = new Vector3 (go2.transform.position.x - 0.7f, go2.transform.position.y, 0f);

		//新建的整个引导线为这次clickNum重新命名
		GameObject go5 = new GameObject ("g_" + clickNum);
		go5.transform.parent = parentGo.transform;

		//如果为0就不要动了，因为最后会返回这个数的
		if (go2.transform.GetComponent<TextMesh> ().text == "0") {
		} else {
			//不能动的线先收起来
			for (int a = 0; a < (ysNum * 10 + tempNum) / middle_num * middle_num; a++) {
				if (a % middle_num != 0) {
					destroyList.Add (leftLineList [a]);
				} else {
					//给不能动的引导线重命名，这步很关键
					leftLineList [a].name = (a / middle_num + 1).ToString ();
					leftLineList [a].transform.parent = go5.transform;
				}
				iTween.MoveTo (leftLineList [a], iTween.Hash ("position", leftLineList [a / middle_num * middle_num].transform.position, "easeType", "Linear", "time", 0.5f));
			}

			yield return new WaitForSeconds (0.5f);
			foreach (GameObject gg in destroyList) {
				Destroy (gg);
			}
		}

		// Destroying go1 also removes its guide lines, which are its children.
		Destroy (go1);
		// The pick is compared with q, the working value divided by the divisor: too large, too
		// small, or exact.
		if (downNum > (ysNum * 10 + tempNum) / middle_num) {
			//如果中间数不够
			if (((ysNum * 10 + tempNum) / middle_num) != 0) {
				//如果需要退回来，退回来
				for (int i = 1; i <= (ysNum * 10 + tempNum) / middle_num; i++) {
					go5.transform.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = sender.transform.parent.Find (i.ToString () + "/Enter").GetComponent<SpriteRenderer> ().sortingOrder;
					iTween.MoveTo (go5.transform.Find (i.ToString ()).gameObject, iTween.Hash ("position", sender.transform.parent.Find (i.ToString () + "/Enter").position, "easeType", "Linear", "time", 0.5f));
					iTween.ScaleTo (go5.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.5f);
			}

			//后面的消失
			for (int i = (ysNum * 10 + tempNum) / middle_num + 1; i <= downNum; i++) {
				iTween.MoveTo (sender.transform.parent.Find (i.ToString ()).gameObject, iTween.Hash ("y", -5f, "easeType", "Linear", "time", 0.5f));
				// The tilt is applied only when num is greater than 2.
				if (num > 2) {
					iTween.RotateTo (sender.transform.parent.Find (i.ToString ()).gameObject, iTween.Hash ("z", -15, "easeType", "Linear", "time", 0.5f));
				}
			}
			yield return new WaitForSeconds (0.5f);
			m_currentTestIsCorrect = false;
			// Marks the left edge of the highest picked bar, then finishes the test as wrong.
			p_beaconMiddle.transform.position = new Vector3 (sender.transform.parent.Find (downNum.ToString ()).position.x -
			sender.transform.parent.Find (downNum.ToString ()).GetComponent<SpriteRenderer> ().bounds.size.x / 2, 0, 0);
			Finish ();
		}else if (downNum < (ysNum * 10 + tempNum) / middle_num) {
			for (int i = 1; i <= downNum; i++) {
				go5.transform.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = sender.transform.parent.Find (i.ToString () + "/Enter").GetComponent<SpriteRenderer> ().sortingOrder;
				iTween.MoveTo (go5.transform.Find (i.ToString ()).gameObject, iTween.Hash ("position", sender.transform.parent.Find (i.ToString () + "/Enter").position, "easeType", "Linear", "time", 0.5f));
				iTween.ScaleTo (go5.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.5f);
			//后面的消失
			for (int i = downNum + 1; i <= (ysNum * 10 + tempNum) / middle_num; i++) {
				iTween.MoveTo (go5.transform.Find (i.ToString ()).gameObject, iTween.Hash ("y", -5f, "easeType", "Linear", "time", 0.5f));
				iTween.ScaleTo (go5.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
				if (num > 2) {
					iTween.RotateTo (go5.transform.Find (i.ToString ()).gameObject, iTween.Hash ("z", -15, "easeType", "Linear", "time", 0.5f));
				}
			}
			yield return new WaitForSeconds (0.5f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (go5.transform.Find ((downNum + 1).ToString ()).position.x -
			go5.transform.Find ((downNum + 1).ToString ()).GetComponent<SpriteRenderer> ().bounds.size.x / 2, 0, 0);
			Finish ();
		} else {
			//刚好够
			if (((ysNum * 10 + tempNum) / middle_num) != 0) {
				//如果需要退回来，退回来
				for (int i = 1; i <= downNum; i++) {
					go5.transform.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = sender.transform.parent.Find (i.ToString () + "/Enter").GetComponent<SpriteRenderer> ().sortingOrder;
					iTween.MoveTo (go5.transform.Find (i.ToString ()).gameObject, iTween.Hash ("position", sender.transform.parent.Find (i.ToString () + "/Enter").position, "easeType", "Linear", "time", 0.5f));
					iTween.ScaleTo (go5.transform.Find (i.ToString ()).gameObject, iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));

				}
				yield return new WaitForSeconds (0.5f);
			}
			// The remainder becomes the carry for the next step's working value.
			ysNum = int.Parse (go4.transform.GetComponent<TextMesh> ().text);

			//分子到下一位精确位上面的数字去
			GameObject go6 = Instantiate (go4);
			go6.transform.position = go4.transform.position + new Vector3 (0.6f, 0, 0);
			go6.transform.parent = whiteBgGo.transform;
			if (num - 1 > 0) {
				go6.transform.GetComponent<TextMesh> ().text = whiteBgGo.transform.Find ("Down/" + (num - 1).ToString ()).GetComponent<TextMesh> ().text;
			}
			if ((m_currentLevel == 2 && clickNum < 2) || (m_currentLevel > 2 && clickNum < 3)) {
				go6.transform.GetComponent<TextMesh> ().text = "0";
			} else {
				if (m_currentLevel > 1) {
					go6.transform.GetComponent<TextMesh> ().text = null;
				}
			}
			m_currentTestIsCorrect = true;
			// Step counts: levels 0 to 2 take two steps and levels 3 and 4 take three, e.g. 9 over
			// 4 = 2.25 needs ones, tenths and hundredths.
			if (((m_currentLevel == 0 || m_currentLevel == 1) && clickNum + 1 < 3) || (m_currentLevel == 2 && clickNum + 1 < 3) || ((m_currentLevel == 3 || m_currentLevel == 4) && clickNum + 1 <4)) {

				// The next column turns fully opaque; its colliders stay off here.
				foreach (Transform child in parentGo.transform.Find (clickNum + 1 + "")) {
					child.GetComponent<PolygonCollider2D> ().enabled = false;
					child.GetComponent<SpriteRenderer> ().color = new Vector4 (1, 1, 1, 1);
				}
				leftLineList=new List<GameObject> ();
				// The confirmed digit turns green and the Up/Bg highlight moves to the next slot.
				whiteBgGo.transform.Find ("Up/" + num.ToString()).GetComponent<TextMesh> ().color = new Vector4 (167 / 255f, 1, 105 / 255f, 1);
				whiteBgGo.transform.Find ("Up/Bg").transform.position = whiteBgGo.transform.Find ("Up/" + (num - 1).ToString ()).position;
				if (m_currentLevel > 1) {
					// Decimal levels write 0 into the next dividend slot, so the next tempNum
					// parses as 0.
					whiteBgGo.transform.Find ("Down/" + (num - 1).ToString ()).GetComponent<TextMesh> ().text = "0";
				}
				if (clickNum == 1 && m_currentLevel > 1) {
					whiteBgGo.transform.Find ("Down/Point").gameObject.SetActive (true);
					whiteBgGo.transform.Find ("Up/Point").gameObject.SetActive (true);
				}
				// The board slides back down to its normal position before the keyboard returns.
				foreach (Transform child in whiteBgGo.transform) {
					iTween.MoveTo (child.gameObject, iTween.Hash ("y", child.position.y - 2.3f, "easeType", "Linear", "time", 0.5f));

				}
				yield return new WaitForSeconds (0.6f);

				// The label names the place of the next digit: after slot 2 comes hundredths,
				// after 3 tenths, after 4 ones.
				if (num == 2) {
					keyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "百分位";
				} else if (num == 3) {
					keyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "十分位";
				} else if (num == 4) {
					keyboardGo.transform.Find ("Chinese").GetComponent<TextMesh> ().text = "个位";
				}
				keyboardGo.transform.Find ("Arrow").position = new Vector3 (whiteBgGo.transform.Find ("Up/Bg").position.x, keyboardGo.transform.Find ("Arrow").position.y, 0);
				keyboardGo.SetActive (true);
				// This is the only path that clears the flag; the finishing paths leave it set
				// until BuildSectionUI runs again.
				m_duringAnimation = false;
			} else {
				// Last digit correct: it turns green, the highlight is hidden, and the test is
				// scored.
				whiteBgGo.transform.Find ("Up/" + num.ToString()).GetComponent<TextMesh> ().color = new Vector4 (167 / 255f, 1, 105 / 255f, 1);
				whiteBgGo.transform.Find ("Up/Bg").gameObject.SetActive (false);
				Finish ();
			}
		}
	}



	/// <summary>
	/// Replaces the previous set of lines with one line per object, running from 0.3 right of go to
	/// the object's left edge. The VectorCanvas is switched to world space at sort order 2 once per
	/// drawing cycle.
	/// </summary>
	private  void drawBundleLines(List<GameObject> array, GameObject go){

		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();
		for (int i = 0; i <  array.Count; i++) {
			linePoints [0] = new Vector2 (go.transform.position.x + 0.3f, go.transform.position.y);
			linePoints [1] = new Vector2 (array [i].transform.position.x- array [i].transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2, array [i].transform.position.y);
			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor (new Vector4 (73 / 255f, 122f / 255f, 213f / 255f, 1));
			line.Draw ();
			ListLines.Add (line);
		}
		if (GameObject.Find ("VectorCanvas")&&!draw) {
			draw = true;
			GameObject go1 = GameObject.Find ("VectorCanvas");
			go1.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			go1.GetComponent<Canvas> ().sortingOrder = 2;
		}

	}
	/// <summary>
	/// Keeps m_duringAnimation set, waits half a second, clears draw so the next draw sets up the
	/// canvas again, and removes the current lines.
	/// </summary>
	private IEnumerator DestroyLines(){
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.5f);
		draw = false;
		VectorLine.Destroy (ListLines);
	}

	/// <summary>
	/// Only a correct test advances m_currentTest, and the progress passed on is the fraction done,
	/// e.g. 0.6 after the third correct test. Both success branches make the same calls. A failure
	/// keeps the index, so the rebuilt board repeats the same numbers.
	/// </summary>
	private void Finish(){
		if(m_currentTestIsCorrect){
			m_currentTest ++;
			if(m_currentTest < m_maxTest){
				// there are more test to do, update status bar
				float newValue = (float)m_currentTest / (float)m_maxTest;
				UpdatePlayerOnSuccess();
				UpdateStatusBarOnSuccess(newValue);
			}else if(m_currentTest > (m_maxTest -1)){
				// all tests finished, update status bar indicator then exit
				UpdatePlayerOnSuccess();
				UpdateStatusBarOnSuccess((float)m_currentTest / (float)m_maxTest);
			}
		}else{
			// Burst player
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second before calling OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}

	/// <summary>
	/// Hides the base method and only forwards to it.
	/// </summary>
	private void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Destroying parentGo takes the whole board with it; BuildSectionUI then rebuilds using the
	/// current m_currentTest.
	/// </summary>
	protected override void NewTest() {
		// Cleanup before starting new test
		GameObject.Destroy(parentGo);
		GameObject.Destroy(barBgGo);
		BuildSectionUI();
	}
	/// <summary>
	/// Ignored while a pick is animating; otherwise it rebuilds the same test from scratch.
	/// </summary>
	private void RedoCurrentTest(){
		if(m_duringAnimation) { return; }
		if(m_confirmedResult) { MouseExit(m_confirmedResult);}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect=false;
		NewTest();
	}
	private void InitBarrier(){
	}
}
