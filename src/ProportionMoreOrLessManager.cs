/*
 * Runs a seven-test ratio comparison quiz. At level 0 the player compares two fractions and picks
 * More, Equal or Less; at higher levels three fractions are shown and the player picks the largest
 * on even-numbered tests and the smallest on odd ones. InitGameVariables draws every fraction and
 * correct answer up front, and BuildSectionUI builds the scene for m_currentTest under one parent
 * object. Input passes through MouseActions to MouseEnter and MouseDown, and MouseDown starts
 * StartAnimation, which draws the ratios as bars, judges the choice and calls Finish. NewTest
 * destroys the parent object and rebuilds it from the stored arrays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
public class ProportionMoreOrLessManager : SectionManager {
	/// <summary>
	/// Number of tests per session; it sizes every per-test array and is the denominator of the
	/// progress fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private GameObject parentGo;
	private GameObject SelectButtonGo;
	private GameObject StageGo;
	private GameObject MiddleGo;
	/// <summary>
	/// Fractions are stored per test as "numerator/denominator" strings and later split on '/' and
	/// parsed back; middleRatioArr is only allocated when the level is above zero.
	/// </summary>
	private string[] leftRatioArr;
	private string[] rightRatioArr;
	private string[] middleRatioArr;
	/// <summary>
	/// Correct answer per test: "More", "Equal" or "Less" at level 0, otherwise "Left", "Middle" or
	/// "Right"; these strings are matched against object names and prefab child names.
	/// </summary>
	private string[] typeArr;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Blocks MouseActions and RedoCurrentTest; it is set at the start of StartAnimation and
	/// cleared only in BuildSectionUI, so input returns only once the scene is rebuilt.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Object currently highlighted; on tablets a release only counts as a choice when it lands on
	/// this same object.
	/// </summary>
	GameObject m_obj;
	private GameObject Section_Prefab;
	GameObject m_iOSConfirmButton;
	GameObject m_confirmedResult;
	/// <summary>
	/// State for drawBundleLines: the drawn lines, a reused two-point buffer, and a flag so the
	/// vector canvas is configured once per batch.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine> ();
	VectorLine line;
	Vector2[] linePoints = new Vector2[] {Vector2.zero, Vector2.zero};
	bool draw;

	// Use this for initialization
	void Start () 
	{
		// Order matters: Section_Prefab must be loaded and the arrays filled before BuildSectionUI
		// reads them.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitAllfont ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	protected override void LoadAssetBundle()
	{
		// Every piece of section UI is cloned from a child of this prefab, found by name.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section3_Prefab");

	}
	protected override void InitGameVariables()
	{
		// The level is read once, so it fixes two or three ratios for the whole session.
		m_currentLevel = GameController.Instance.currentLevel;
		leftRatioArr = new string[m_maxTest];
		rightRatioArr = new string[m_maxTest];
		typeArr = new string[m_maxTest];
		if (m_currentLevel > 0) {
			middleRatioArr = new string[m_maxTest];
		}
		for (int i = 0; i < m_maxTest; i++) {
			// Random.Range on ints excludes its maximum, so a is 1..29 and b is a+1..30; each
			// fraction is proper and lies strictly between 0 and 1.
			int a = Random.Range (1, 30);
			int b = Random.Range (a+1, 31);
			int c = Random.Range (1, 30);
			int d = Random.Range (c+1, 31);
			if (m_currentLevel == 0) {
				// Equality uses float division, so 1/2 and 2/4 both give 0.5 and yield "Equal";
				// level 0 does not force distinct values.
				if ((float)a / (float)b == (float)c / (float)d) {
					typeArr [i] = "Equal";
				} else if ((float)a / (float)b > (float)c / (float)d) {
					typeArr [i] = "More";
				} else {
					typeArr [i] = "Less";
				}
			} else {
				// Above level 0, c/d is redrawn until it differs from a/b, and e/f until it
				// differs from both, so all three values are distinct.
				while ((float)a / (float)b == (float)c / (float)d) {
					c = Random.Range (1, 30);
					d = Random.Range (c+1, 31);
				}
				int e = Random.Range (1, 30);
				int f = Random.Range (e+1, 31);
				while ((float)e / (float)f == (float)a / (float)b || (float)e / (float)f == (float)c / (float)d) {
					e = Random.Range (1, 30);
					f = Random.Range (e+1, 31);
				}
				middleRatioArr [i] = e.ToString () + "/" + f.ToString ();
				// Even tests look for the largest ratio and odd tests for the smallest, matching
				// the question text chosen by parity in BuildSectionUI. Example on an even test:
				// 1/2, 3/4 and middle 2/3 give "Right" because 0.75 beats both. "Middle" is the
				// fallback when neither side wins, which with distinct values means the middle one
				// does.
				if (i % 2 == 0) {
					if ((float)a / (float)b > (float)c / (float)d && (float)a / (float)b > (float)e / (float)f) {
						typeArr [i] = "Left";
					} else if ((float)c / (float)d > (float)a / (float)b && (float)c / (float)d > (float)e / (float)f) {
						typeArr [i] = "Right";
					} else {
						typeArr [i] = "Middle";
					}
				} else {
					if ((float)a / (float)b < (float)c / (float)d && (float)a / (float)b < (float)e / (float)f) {
						typeArr [i] = "Left";
					} else if ((float)c / (float)d < (float)a / (float)b && (float)c / (float)d < (float)e / (float)f) {
						typeArr [i] = "Right";
					} else {
						typeArr [i] = "Middle";
					}
				}
			}

			leftRatioArr [i] = a.ToString () + "/" + b.ToString ();
			rightRatioArr [i] = c.ToString () + "/" + d.ToString ();
		}
	}
	
	private void InitAllfont()
	{

	}
	void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}
	protected override void BuildSectionUI()
	{
		// Places the player sprite at the lower left and draws it above the section graphics.
		p_player.transform.position = new Vector3 (-9f, -4.05f, 0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("section2_Bg");
		m_duringAnimation = false;
		// parentGo owns everything built for one test, so destroying it in NewTest clears the
		// whole scene.
		parentGo = new GameObject ("Parent");
		SelectButtonGo = new GameObject ("SelectButton");
		SelectButtonGo.transform.parent = parentGo.transform;
		if (m_currentLevel == 0) {
			GameObject RatioBg = GameObject.Instantiate (Section_Prefab.transform.Find ("RatioBg").gameObject);
			RatioBg.transform.name = "RatioBg";
			RatioBg.transform.parent = parentGo.transform;
			RatioBg.transform.position = new Vector3 (0f, -0.68f, -0f);
		}else{
			GameObject Question = GameObject.Instantiate (Section_Prefab.transform.Find ("Question").gameObject);
			Question.transform.parent = parentGo.transform;
			Question.transform.name = "Question";
			// Even tests ask for the largest ratio and odd tests for the smallest, the same parity
			// rule used when typeArr was filled.
			if (m_currentTest % 2 == 0) {
				Question.GetComponent<TextMesh> ().text = "下面比值最大的一组是?";
			} else {
				Question.GetComponent<TextMesh> ().text = "下面比值最小的一组是?";
			}
		}
		GameObject Ground = GameObject.Instantiate (Section_Prefab.transform.Find ("Ground").gameObject);
		Ground.transform.name = "Ground";
		Ground.transform.parent = parentGo.transform;
		MiddleGo = GameObject.Instantiate (Section_Prefab.transform.Find ("Middle").gameObject);
		MiddleGo.transform.position = new Vector3 (0f, -0.56f, 0f);
		MiddleGo.transform.parent = parentGo.transform;
		// Square, Num and Up stay hidden until the answer animation; the hidden Square is also the
		// template for every bar.
		MiddleGo.transform.Find ("Square").gameObject.SetActive (false);
		MiddleGo.transform.Find ("Num").gameObject.SetActive (false);
		MiddleGo.transform.Find ("Up").gameObject.SetActive (false);
		
		if (m_currentLevel == 0) {
			// Three answer buttons sit at x = -4, 0 and 4, each named by its answer type;
			// StartAnimation compares that name with typeArr.
			for (int i = 0; i < 3; i++) {
				string type = null;
				if (i == 0) {
					type = "More";
				} else if (i == 1) {
					type = "Equal";
				} else {
					type = "Less";
				}
				GameObject cgo = GameObject.Instantiate (Section_Prefab.transform.Find ("CircleButton").gameObject);
				cgo.transform.position = new Vector3 (-4f + i * 4f, 3.96f, 1f);
				cgo.transform.parent = SelectButtonGo.transform;
				cgo.transform.name = type;
				
				// The prefab child named by the type replaces the button's placeholder Symbol,
				// taking its local position and name so hover code can still find "Symbol/Enter".
				GameObject sgo = GameObject.Instantiate (Section_Prefab.transform.Find (type.ToString ()).gameObject);
				sgo.transform.parent = cgo.transform;
				sgo.transform.localPosition = cgo.transform.Find ("Symbol").localPosition;
				Destroy (cgo.transform.Find ("Symbol").gameObject);
				sgo.transform.name = "Symbol";

			}
		}
		
		StageGo = new GameObject ("AllStage");
		StageGo.transform.parent = parentGo.transform;
		if (m_currentLevel == 0) {
			for (int i = 0; i < 2; i++) {
				string name = null;
				string ratio = null;
				if (i == 0) {
					name = "Left";
					ratio = leftRatioArr [m_currentTest];
				} else {
					name = "Right";
					ratio = rightRatioArr [m_currentTest];
				}
				string[] cs = ratio.Split (new char[] {'/'});
				GameObject go = GameObject.Instantiate (Section_Prefab.transform.Find ("Stage").gameObject);
				// The y places each stage on the ground: ground centre plus half the ground height
				// plus half the stage height, less 0.005 to overlap slightly. Level 0 stages sit
				// at x = -4 and 4.
				go.transform.position = new Vector3 (-4f + i * 8f, Ground.transform.position.y + Ground.GetComponent<SpriteRenderer> ().bounds.size.y / 2f + go.GetComponent<SpriteRenderer> ().bounds.size.y / 2f - 0.005f, 1f);
				go.transform.parent = StageGo.transform;
				go.transform.name = name;
				// The Left text holds the numerator and the Right text the denominator; both are
				// parsed later for mark counts and bar heights.
				go.transform.Find ("Left").GetComponent<TextMesh> ().text = cs [0];
				go.transform.Find ("Right").GetComponent<TextMesh> ().text = cs [1];
				// At level 0 the Ratio child is hidden. At other levels it stays active, and its
				// collider is the click target that StartAnimation disables.
				go.transform.Find ("Ratio").gameObject.SetActive (false);
			}
		} else {
			for (int i = 0; i < 3; i++) {
				string name = null;
				string ratio = null;
				if (i == 0) {
					name = "Left";
					ratio = leftRatioArr [m_currentTest];
				} else if (i == 1) {
					name = "Middle";
					ratio = middleRatioArr [m_currentTest];
				} else {
					name = "Right";
					ratio = rightRatioArr [m_currentTest];
				}
				string[] cs = ratio.Split (new char[] {'/'});
				GameObject go = GameObject.Instantiate (Section_Prefab.transform.Find ("Stage").gameObject);
				// Three stages at x = -4, 0 and 4, named so that a clicked Ratio child's parent
				// name matches a typeArr value.
				go.transform.position = new Vector3 (-4f + i * 4f, Ground.transform.position.y + Ground.GetComponent<SpriteRenderer> ().bounds.size.y / 2f + go.GetComponent<SpriteRenderer> ().bounds.size.y / 2f - 0.005f, 1f);
				go.transform.parent = StageGo.transform;
				go.transform.name = name;
				go.transform.Find ("Left").GetComponent<TextMesh> ().text = cs [0];
				go.transform.Find ("Right").GetComponent<TextMesh> ().text = cs [1];

			}
		}
	}
	/// <summary>
	/// On tablets, a press highlights and records the object. A release selects only if it lands on
	/// that same object, and m_obj is cleared first so a second release is ignored. An exit
	/// unhighlights only the recorded object.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if (eventString == "down") {
			MouseEnter (sender);
		}
		if (eventString == "up" && m_obj == sender) {
			m_obj = null;
			MouseDown (sender);
		}
		if (eventString == "exit" && m_obj == sender) {
			MouseExit (sender);
		}
	}
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Guard order: the animation lock, then the base handling, then p_blocked, then redo;
		// status bar events never reach answer handling.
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
			iOSMouseActions(sender, eventString);
		}else{
			// On desktop, any event other than enter or down is treated as an exit.
			if (eventString == "enter") {
				MouseEnter (sender);
			} else if (eventString == "down") {
				MouseDown (sender);
			} else {
				MouseExit (sender);
			}
		}
	}
	void MouseDown(GameObject sender)
	{
		// StartAnimation sets m_duringAnimation before its first yield, so the lock is already on
		// when later mouse events arrive.
		StartCoroutine (StartAnimation (sender));
	}
	void MouseExit(GameObject sender)
	{
		m_obj = null;
		// Stage children, the level-above-zero targets, have only an Enter highlight; answer
		// buttons also carry one inside Symbol.
		if (sender.transform.parent.parent == StageGo.transform) {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
		} else {
			sender.transform.Find ("Enter").gameObject.SetActive (false);
			sender.transform.Find ("Symbol/Enter").gameObject.SetActive (false);
		}
	}
	void MouseEnter(GameObject sender)
	{
		m_obj = sender;
		if (sender.transform.parent.parent == StageGo.transform) {
			sender.transform.Find ("Enter").gameObject.SetActive (true);
		} else {
			sender.transform.Find ("Enter").gameObject.SetActive (true);
			sender.transform.Find ("Symbol/Enter").gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// Draws a cyan line from 0.4 below go to each object in array, then schedules their removal
	/// after one second.
	/// </summary>
	void drawBundleLines(List<GameObject> array, GameObject go){
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();
		for (int i = 0; i < array.Count; i++) {
			linePoints[0] = new Vector2 (go.transform.position.x, go.transform.position.y - 0.4f);
			linePoints[1] = new Vector2 (array[i].transform.position.x, array[i].transform.position.y);
			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor(new Vector4 (47.0f / 255.0f, 227.0f / 255.0f, 1.0f, 1.0f));
			line.Draw ();
			ListLines.Add (line);
		}
		// The vector canvas is switched to world space and given a sorting order once, while draw
		// is set.
		if (GameObject.Find ("VectorCanvas") && !draw) {
			draw = true;
			GameObject go1 = GameObject.Find("VectorCanvas");
			go1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			go1.GetComponent<Canvas> ().sortingOrder = 2;
		}
		StartCoroutine (DestroyLines ());
	}
	/// <summary>
	/// Holds the input lock for the one-second display and then destroys the lines; it does not
	/// release the lock.
	/// </summary>
	IEnumerator DestroyLines()
	{
		m_duringAnimation = true;
		yield return new WaitForSeconds (1f);
		draw = false;
		VectorLine.Destroy (ListLines);
	}
	IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation = true;
		if (m_currentLevel == 0) {
			// The chosen symbol is detached from its button and renamed to the answer type; the
			// final check compares this name with typeArr.
			GameObject symbolGo = sender.transform.Find ("Symbol").gameObject;
			symbolGo.name = sender.name;
			symbolGo.transform.Find ("Enter").gameObject.SetActive (false);
			symbolGo.transform.parent = parentGo.transform;
			// Hiding the button group removes the remaining choices during the animation.
			SelectButtonGo.SetActive (false);
			// The symbol moves onto RatioBg and doubles in size over 0.7 s; the 0.8 s wait gives
			// the tween time to end.
			iTween.MoveTo (symbolGo, iTween.Hash ("x", parentGo.transform.Find ("RatioBg").position.x, "y", parentGo.transform.Find ("RatioBg").position.y - 0.07f, "easeType", "Linear", "time", 0.7f));
			iTween.ScaleTo (symbolGo, iTween.Hash ("x", 2, "y", 2, "easeType", "Linear", "time", 0.7f));
			yield return new WaitForSeconds (0.8f);
			MiddleGo.transform.Find ("Num").gameObject.SetActive (true);
			MiddleGo.transform.Find ("Up").gameObject.SetActive (true);
			for (int i = 0; i < 2; i++) {
				string type = null;
				if (i == 0) {
					type = "Left";
				} else {
					type = "Right";
				}
				// For each stage, an empty bar cloned from Square sits under MiddleGo at the
				// stage's x and is named by type so Find(type) locates it later.
				GameObject go = GameObject.Instantiate (MiddleGo.transform.Find ("Square").gameObject);
				go.transform.parent = MiddleGo.transform;
				go.SetActive (true);
				go.transform.name = type;
				go.transform.position = new Vector3 (StageGo.transform.Find (type).position.x, MiddleGo.transform.Find ("Square").position.y, 1f);
				int count = int.Parse (StageGo.transform.Find (type+"/Right").GetComponent<TextMesh> ().text);
				// The denominator splits the height from the bar base to the Up line into equal
				// parts, and j runs 1..count-1 for the inner marks. Example: denominator 4 and
				// height 2 give marks at 0.5, 1.0 and 1.5.
				float distance = (MiddleGo.transform.Find ("Up").position.y - go.transform.position.y) / (float)count;
				for (int j = 1; j < count; j++){
					GameObject line = GameObject.Instantiate (Section_Prefab.transform.Find ("Line").gameObject);
					line.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y + j * distance, 0f);
					line.transform.parent = go.transform;
					line.transform.name = j.ToString();
					iTween.ColorFrom(line, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.8f));
				}
			}
			yield return new WaitForSeconds (0.8f);
			GameObject leftShieldGo = null;
			GameObject rightShieldGo = null;
			for (int i = 0; i < 2; i++) {
				GameObject go = GameObject.Instantiate (MiddleGo.transform.Find ("Square").gameObject);
				go.SetActive (true);
				string type = null;
				if (i == 0) {
					type = "Left";
					leftShieldGo = go;
				} else {
					type = "Right";
					rightShieldGo = go;
				}
				go.transform.parent = parentGo.transform;
				go.transform.position = MiddleGo.transform.Find (type).position;
				// A second, light green bar is overlaid with y scale numerator/denominator, so 3/4
				// fills 0.75 of the full bar.
				go.transform.localScale = new Vector3 (1f, float.Parse (StageGo.transform.Find (type + "/Left").GetComponent<TextMesh> ().text) / float.Parse (StageGo.transform.Find (type + "/Right").GetComponent<TextMesh> ().text), 1f);
				go.transform.Find ("0").GetComponent<SpriteRenderer> ().color = new Vector4 (230.0f / 255.0f, 245.0f / 255.0f, 184.0f / 255.0f, 1f);
			}
			
			GameObject compareLineGo = GameObject.Instantiate (MiddleGo.transform.Find ("Up").gameObject);
			compareLineGo.transform.name = "Up";
			compareLineGo.transform.position = MiddleGo.transform.Find ("Up").position;
			compareLineGo.transform.parent = parentGo.transform;
			// The top of each filled bar is its position plus its rendered height, which already
			// includes the scale.
			Vector3 p_Left = new Vector3 (leftShieldGo.transform.position.x, leftShieldGo.transform.position.y + leftShieldGo.transform.Find ("0").GetComponent<SpriteRenderer> ().bounds.size.y, 0f);
			Vector3 p_Right = new Vector3 (rightShieldGo.transform.position.x, rightShieldGo.transform.position.y + rightShieldGo.transform.Find ("0").GetComponent<SpriteRenderer> ().bounds.size.y, 0f);
			Vector3 max_hight;
			Vector3 min_hight;
			// The taller top becomes max_hight. Both endpoints shift by half a line width in the
			// same direction, so their x distance stays the stage spacing of 8.
			if (p_Left.y > p_Right.y) {
				max_hight = new Vector3 (p_Left.x + Section_Prefab.transform.Find ("Line").GetComponent<SpriteRenderer> ().bounds.size.x/2f, p_Left.y, 0f);
				min_hight = new Vector3 (p_Right.x + Section_Prefab.transform.Find ("Line").GetComponent<SpriteRenderer> ().bounds.size.x/2f, p_Right.y, 0f);
			} else {
				min_hight = new Vector3 (p_Left.x - Section_Prefab.transform.Find ("Line").GetComponent<SpriteRenderer> ().bounds.size.x/2f, p_Left.y, 0f);
				max_hight = new Vector3 (p_Right.x - Section_Prefab.transform.Find ("Line").GetComponent<SpriteRenderer> ().bounds.size.x/2f, p_Right.y, 0f);
			}
			// The comparison line first slides up to the taller top. Then it is reparented under
			// gg1, which sits at that top and acts as the pivot for the tilt.
			iTween.MoveTo (compareLineGo, iTween.Hash ("y", max_hight.y, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			GameObject gg1 = new GameObject ("CompareLine");
			gg1.transform.parent = parentGo.transform;
			gg1.transform.position = max_hight;
			compareLineGo.transform.parent = gg1.transform;
			// Tilt angle in degrees through both tops. Example: max (-3.9, 1.0) and min (4.1, 0.5)
			// give atan(0.5 / -8), about -3.6°. Equal heights give 0°.
			float z = Mathf.Atan((max_hight.y - min_hight.y)/(max_hight.x - min_hight.x)) * 180f / Mathf.PI;
			iTween.RotateTo (gg1, iTween.Hash ("z", z, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (1f);

			// The correct symbol is cloned from the prefab child typeArr/Enter. It fades in at the
			// lower left while the tilted line fades out, then grows and moves next to the
			// player's symbol.
			GameObject symbol_go = GameObject.Instantiate (Section_Prefab.transform.Find (typeArr [m_currentTest] + "/Enter").gameObject);
			symbol_go.SetActive (true);
			symbol_go.transform.parent = parentGo.transform;
			symbol_go.transform.position = new Vector3 (-6.8f, -2.35f, 0f);
			iTween.ColorTo (gg1.transform.Find ("Up").gameObject, iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.5f));
			iTween.ColorFrom (symbol_go, iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.5f));

			yield return new WaitForSeconds (0.5f);
			iTween.ScaleTo (symbol_go, iTween.Hash ("x", 2, "y", 2, "easeType", "Linear", "time", 0.5f));
			iTween.MoveTo (symbol_go, iTween.Hash ("x", symbolGo.transform.position.x - 1f, "y", symbolGo.transform.position.y, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			// On a match, the correct symbol slides onto the chosen one. Otherwise it hops over
			// it, the chosen symbol drops to y = -5.3, and p_beaconMiddle moves to the symbol's x.
			// Finish runs in both cases.
			if (symbolGo.name == typeArr [m_currentTest]) {
				m_currentTestIsCorrect = true;
				iTween.MoveTo (symbol_go, iTween.Hash ("position", symbolGo.transform.position, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				symbolGo.SetActive (false);
				Finish ();
			} else {
				m_currentTestIsCorrect = false;
				iTween.MoveTo (symbol_go, iTween.Hash ("x", symbolGo.transform.position.x, "y", symbolGo.transform.position.y + 1f, "easeType", "Linear", "time", 0.3f));
				yield return new WaitForSeconds (0.3f);
				iTween.MoveTo (symbol_go, iTween.Hash ("position", symbolGo.transform.position, "easeType", "Linear", "time", 0.2f));
				iTween.MoveTo (symbolGo, iTween.Hash ("y", -5.3f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				p_beaconMiddle.transform.position = new Vector3 (symbol_go.transform.position.x, 0f, 0f);
				Finish ();
			}
		} else {
			// Disabling every Ratio collider prevents another choice while the animation runs.
			foreach (Transform child in StageGo.transform) {
				child.transform.Find ("Ratio").GetComponent<BoxCollider2D> ().enabled = false;
			}
			sender.transform.Find ("Enter").gameObject.SetActive (false);
			MiddleGo.transform.Find ("Num").gameObject.SetActive (true);
			MiddleGo.transform.Find ("Up").gameObject.SetActive (true);
			for (int i = 0; i < 3; i++) {
				string type = null;
				if (i == 0) {
					type = "Left";
				} else if (i == 1){
					type = "Middle";
				}else{
					type = "Right";
				}
				GameObject go = GameObject.Instantiate (MiddleGo.transform.Find ("Square").gameObject);
				go.transform.parent = MiddleGo.transform;
				go.SetActive (true);
				go.transform.name = type;
				go.transform.position = new Vector3 (StageGo.transform.Find (type).position.x, MiddleGo.transform.Find ("Square").position.y, 1f);
				// Each empty bar grows from zero height over 0.7 s.
				iTween.ScaleFrom(go, iTween.Hash("y", 0, "easeType", "Linear", "time", 0.7f));
			}
			yield return new WaitForSeconds(0.8f);
			for (int a = 0; a < 3; a++) {
				string type = null;
				if (a == 0) {
					type = "Left";
				} else if (a == 1){
					type = "Middle";
				}else{
					type = "Right";
				}
				// Same mark spacing as level 0; each mark is named by its index so it can be found
				// again below.
				int count = int.Parse (StageGo.transform.Find (type+"/Right").GetComponent<TextMesh> ().text);
				GameObject del = MiddleGo.transform.Find (type).gameObject;
				float distance = (MiddleGo.transform.Find ("Up").position.y - del.transform.position.y) / (float)count;
				for (int j = 1; j < count; j++){
					GameObject line = GameObject.Instantiate (Section_Prefab.transform.Find ("Line").gameObject);
					line.transform.position = new Vector3 (del.transform.position.x, del.transform.position.y + j * distance, 0f);
					line.transform.parent = del.transform;
					line.transform.name = j.ToString();
					iTween.ColorFrom(line, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.8f));
				}
			}
			yield return new WaitForSeconds(0.8f);
			GameObject leftShieldGo = null;
			GameObject rightShieldGo = null;
			GameObject middleShieldGo = null;
			// Filled bars scaled by their fraction. Each gets a hidden "Compare" marker cloned
			// from Up at its filled top, whose y sets the dashed line level and the wrong-answer
			// block.
			for (int i = 0; i < 3; i++) {
				GameObject go = GameObject.Instantiate (MiddleGo.transform.Find ("Square").gameObject);
				go.SetActive (true);
				string type = null;
				if (i == 0) {
					type = "Left";
					leftShieldGo = go;
				} else if(i == 1){
					type = "Middle";
					middleShieldGo = go;
				}else{
					type = "Right";
					rightShieldGo = go;
				}
				go.transform.parent = parentGo.transform;
				go.transform.position = MiddleGo.transform.Find (type).position;
				go.transform.localScale = new Vector3 (1f, float.Parse (StageGo.transform.Find (type + "/Left").GetComponent<TextMesh> ().text) / float.Parse (StageGo.transform.Find (type + "/Right").GetComponent<TextMesh> ().text), 1f);
				go.transform.Find ("0").GetComponent<SpriteRenderer> ().color = new Vector4 (230.0f / 255.0f, 245.0f / 255.0f, 184.0f / 255.0f, 1f);
				GameObject go1 = GameObject.Instantiate (MiddleGo.transform.Find ("Up").gameObject);
				go1.transform.position = new Vector3 (0f, go.transform.position.y + go.transform.Find ("0").GetComponent<SpriteRenderer> ().bounds.size.y, 0f);
				go1.transform.name = "Compare";
				go1.transform.parent = go.transform;
				go1.SetActive (false);
				go.transform.name = type;

			}
			yield return new WaitForSeconds(0.5f);
			for (int a = 0; a < 3; a++) {
				string type = null;
				if (a == 0) {
					type = "Left";
				} else if (a == 1){
					type = "Middle";
				}else{
					type = "Right";
				}
				int count = int.Parse (StageGo.transform.Find (type+"/Right").GetComponent<TextMesh> ().text);
				GameObject del = MiddleGo.transform.Find (type).gameObject;
				float distance = (MiddleGo.transform.Find ("Up").position.y - del.transform.position.y) / (float)count;
				for (int j = 1; j < count; j++){
					// Every mark fades except the one whose index equals the numerator, which
					// lines up with the filled top. Example: for 3/5, marks 1, 2 and 4 fade and 3
					// stays.
					if(j.ToString() != StageGo.transform.Find (type+"/Left").GetComponent<TextMesh> ().text) {
						GameObject line = del.transform.Find (j.ToString ()).gameObject;
						iTween.ColorTo (line, iTween.Hash ("a", 0, "easeType", "Linear", "time", 0.8f));
					}
				}
			}
			yield return new WaitForSeconds(0.8f);
			GameObject FullGo = new GameObject ("FullLine");
			FullGo.transform.parent = parentGo.transform;
			// Dashes are one FullLine width apart plus a 0.2 gap, one every 0.05 s, capped at 100.
			// For "Left" they run right from the left bar's edge at its filled height. The first
			// dash past the right bar's edge is still placed, and then the loop stops.
			float distance_l = 0.2f;
			if(typeArr[m_currentTest] == "Left"){
				FullGo.transform.position = new Vector3 (leftShieldGo.transform.position.x - rightShieldGo.transform.Find("0").GetComponent<SpriteRenderer>().bounds.size.x/2f, leftShieldGo.transform.Find ("Compare").position.y, 0f);
				for (int i = 0; i < 100; i++) {
					float line_x = FullGo.transform.position.x + (Section_Prefab.transform.Find("FullLine").GetComponent<SpriteRenderer>().bounds.size.x + distance_l) * i;
					if(line_x < (rightShieldGo.transform.position.x + rightShieldGo.transform.Find("0").GetComponent<SpriteRenderer>().bounds.size.x/2f)){
						GameObject gg = GameObject.Instantiate (Section_Prefab.transform.Find("FullLine").gameObject);
						gg.transform.parent = FullGo.transform;
						gg.transform.position = new Vector3 (line_x, FullGo.transform.position.y, 0f);
						yield return new WaitForSeconds (0.05f);
					}else{
						GameObject gg = GameObject.Instantiate (Section_Prefab.transform.Find("FullLine").gameObject);
						gg.transform.parent = FullGo.transform;
						gg.transform.position = new Vector3 (line_x, FullGo.transform.position.y, 0f);
						break;
					}
				}
			}else if(typeArr[m_currentTest] == "Right"){
				// Mirror of the "Left" case: dashes run left from the right bar's edge until they
				// pass the left bar's edge.
				FullGo.transform.position = new Vector3 (rightShieldGo.transform.position.x + rightShieldGo.transform.Find("0").GetComponent<SpriteRenderer>().bounds.size.x/2f, rightShieldGo.transform.Find ("Compare").position.y, 0f);
				for (int i = 0; i < 100; i++) {
					float line_x = FullGo.transform.position.x - (Section_Prefab.transform.Find("FullLine").GetComponent<SpriteRenderer>().bounds.size.x + distance_l) * i;
					if(line_x > (leftShieldGo.transform.position.x - rightShieldGo.transform.Find("0").GetComponent<SpriteRenderer>().bounds.size.x/2f)){
						GameObject gg = GameObject.Instantiate (Section_Prefab.transform.Find("FullLine").gameObject);
						gg.transform.parent = FullGo.transform;
						gg.transform.position = new Vector3 (line_x, FullGo.transform.position.y, 0f);
						yield return new WaitForSeconds (0.05f);
					}else{
						GameObject gg = GameObject.Instantiate (Section_Prefab.transform.Find("FullLine").gameObject);
						gg.transform.parent = FullGo.transform;
						gg.transform.position = new Vector3 (line_x, FullGo.transform.position.y, 0f);
						break;
					}
				}
			}else{
				// For "Middle", dashes spread both ways from the centre bar at once. At i = 0 both
				// land at the centre. Only the left bound is tested, because the stages are
				// symmetric about x = 0.
				FullGo.transform.position = new Vector3 (middleShieldGo.transform.position.x, middleShieldGo.transform.Find ("Compare").position.y, 0f);
				for (int i = 0; i < 100; i++) {
					float line_x1 = FullGo.transform.position.x - (Section_Prefab.transform.Find("FullLine").GetComponent<SpriteRenderer>().bounds.size.x + distance_l) * i;
					float line_x2 = FullGo.transform.position.x + (Section_Prefab.transform.Find("FullLine").GetComponent<SpriteRenderer>().bounds.size.x + distance_l) * i;
				
					if(line_x1 > (leftShieldGo.transform.position.x - rightShieldGo.transform.Find("0").GetComponent<SpriteRenderer>().bounds.size.x/2f)){
						GameObject gg = GameObject.Instantiate (Section_Prefab.transform.Find("FullLine").gameObject);
						gg.transform.parent = FullGo.transform;
						gg.transform.position = new Vector3 (line_x1, FullGo.transform.position.y, 0f);
						gg = GameObject.Instantiate (gg);
						gg.transform.parent = FullGo.transform;
						gg.transform.position = new Vector3 (line_x2, FullGo.transform.position.y, 0f);

						yield return new WaitForSeconds (0.05f);
					}else{
						GameObject gg = GameObject.Instantiate (Section_Prefab.transform.Find("FullLine").gameObject);
						gg.transform.parent = FullGo.transform;
						gg.transform.position = new Vector3 (line_x1, FullGo.transform.position.y, 0f);
						gg = GameObject.Instantiate (gg);
						gg.transform.parent = FullGo.transform;
						gg.transform.position = new Vector3 (line_x2, FullGo.transform.position.y, 0f);
						break;
					}
				}
			}
			Debug.Log (typeArr [m_currentTest]);
			// The sender is a Ratio child, so its parent's name (Left, Middle or Right) is the
			// player's choice.
			if (sender.transform.parent.name == typeArr [m_currentTest]) {
				m_currentTestIsCorrect = true;
				Finish();
			} else {
				// Correct ratio minus chosen ratio. Example: on an even test with 3/4 correct and
				// 1/2 chosen, this is 0.25, a block a quarter of a full bar high placed at the
				// chosen bar's filled level. On odd tests the difference is negative and the
				// negative scale mirrors the block.
				float difference = float.Parse(StageGo.transform.Find(typeArr[m_currentTest]+"/Left").GetComponent<TextMesh>().text)/float.Parse(StageGo.transform.Find(typeArr[m_currentTest]+"/Right").GetComponent<TextMesh>().text) - float.Parse(sender.transform.parent.Find("Left").GetComponent<TextMesh>().text)/float.Parse(sender.transform.parent.Find("Right").GetComponent<TextMesh>().text);
				GameObject falseGo = GameObject.Instantiate (MiddleGo.transform.Find ("Square").gameObject);
				falseGo.SetActive (true);
				falseGo.transform.parent = parentGo.transform;
				falseGo.transform.localScale = new Vector3 (1f, difference, 0f);
				falseGo.transform.Find ("0").GetComponent<SpriteRenderer> ().sortingOrder = 15;
				if (sender.transform.parent.name == "Left") {
					falseGo.transform.position = new Vector3 (sender.transform.position.x, leftShieldGo.transform.Find ("Compare").position.y, 0f);
				} else if (sender.transform.parent.name == "Middle") {
					falseGo.transform.position = new Vector3 (sender.transform.position.x, middleShieldGo.transform.Find ("Compare").position.y, 0f);
				} else {
					falseGo.transform.position = new Vector3 (sender.transform.position.x, rightShieldGo.transform.Find ("Compare").position.y, 0f);
				}
				// Blinks red and hidden alternately, five steps of 0.2 s, ending on i = 4, which
				// is visible and red.
				for (int i = 0; i < 5; i++){
					Vector4 color_s;
					bool isAppear;
					if(i % 2 == 0){
						color_s = Color.red;
						isAppear = true;
					}else{
						color_s = Color.white;
						isAppear = false;
					}
					falseGo.transform.Find ("0").GetComponent<SpriteRenderer>().color = color_s;
					falseGo.SetActive (isAppear);
					yield return new WaitForSeconds (0.2f);
				}
				// The block moves 1.6 right and down to y = -5.5; for a negative scale, its
				// rendered height is added to that target y.
				if (falseGo.transform.localScale.y < 0) {
					iTween.MoveTo (falseGo, iTween.Hash ("x", falseGo.transform.position.x + 1.6f, "y", -5.5f + falseGo.transform.Find ("0").GetComponent<SpriteRenderer> ().bounds.size.y, "easeType", "Linear", "time", 0.5f));
				} else {
					iTween.MoveTo (falseGo, iTween.Hash ("x", falseGo.transform.position.x + 1.6f, "y", -5.5f, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.5f);
				// The beacon is placed 0.3 left of the dropped block.
				p_beaconMiddle.transform.position = new Vector3 (falseGo.transform.position.x - 0.3f, 0f, 0f);
				m_currentTestIsCorrect = false;
				Finish();
			}
		}
	}

	void Finish()
	{
		// On success, the index advances before progress is computed; after the third correct test
		// this gives 3/7, about 0.43. On failure the index stays, so a rebuild shows the same
		// ratios again.
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float temp = (float)m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (temp);
		}else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}

	}
	/// <summary>
	/// Waits one second, then hands control to OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
	}
	void UpdatePlayerOnFailure()
	{
		// Delegates entirely to the base class version.
		base.UpdatePlayerOnFailure ();
		
	}
	
	protected override void NewTest()
	{
		// Clears the whole current scene and rebuilds it for m_currentTest; BuildSectionUI also
		// releases the animation lock.
		Destroy (parentGo);
		BuildSectionUI ();
	}
	
	private void RedoCurrentTest()
	{
		// Ignored during an animation. Otherwise it clears any highlight on m_confirmedResult,
		// resets the confirm button, marks the test unanswered and rebuilds the same test.
		if (m_duringAnimation) {
			return;
		}
		if (m_confirmedResult) {
			MouseExit (m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	void InitBarrier()
	{
	}
}
