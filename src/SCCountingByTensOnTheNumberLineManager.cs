/*
 * Runs a counting-by-tens number-line exercise with two modes chosen by the current level. At
 * level 0 the player aims a cannon at a point on a 0–100 line, and firing lays out one square per
 * ten of the target value; the shot counts as correct when the squares end inside the bomb's
 * width. At higher levels a start value plus one to three tens is shown, the player drags a
 * balloon along the line, and confirming draws one arc per hop before comparing the balloon's x
 * with the tick of the sum. Update polls dragging, MouseActions routes clicks to StartAnimation,
 * Finish reports the result, and NewTest destroys the "Parent" root and rebuilds. m_currentTest
 * indexes numArr and typeArr, and m_duringAnimation locks input until the next build clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class SCCountingByTensOnTheNumberLineManager: SectionManager
{
	private GameObject cannonGo;
	private GameObject groundGo;
	private GameObject bombGo;
	private GameObject numBorderGo;
	private GameObject numGo;
	private GameObject numberLineGo;
	private GameObject parentGo;
	private GameObject decimalGo;
	private GameObject ballonGo;
	private bool isMove = false;
	/// <summary>
	/// Reset to 0 on each level-0 build; after a correct shot it grows, and the next marker line is
	/// stretched by clickNum + 2.
	/// </summary>
	private int clickNum = 0;
	/// <summary>
	/// Point on the number line (y = 0) where the current aim crosses it; iOSMove sets it and the
	/// bomb flies to it when fired.
	/// </summary>
	private Vector3 p_bomb = Vector3.zero;
	/// <summary>
	/// One target per test, always a multiple of 10. At level 0 it is 10–90. At higher levels it is
	/// at most (8 - type) * 10, so the start plus type tens never exceeds 90.
	/// </summary>
	private float[] numArr;
	/// <summary>
	/// Number of tens added at levels above 0: 1–3 (the int upper bound of Random.Range is
	/// exclusive), forced to 1 at level 1, left at 0 at level 0.
	/// </summary>
	private int[] typeArr;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when an animation starts; MouseActions, iOSMove and RedoCurrentTest ignore input while
	/// it is true, and only BuildSectionUI clears it.
	/// </summary>
	private bool m_duringAnimation;
	private int m_maxTest = 7;
	private int m_currentLevel;
	private GameObject Section4_Prefab;
	private List<GameObject> borderList = new List<GameObject >();

	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;

	/// <summary>
	/// Vectrosity lines drawn during animations; draw keeps VectorCanvas from being reconfigured
	/// while lines are on screen.
	/// </summary>
	private VectorLine line;
	private List<VectorLine> ListLines = new List<VectorLine>();
	private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
	private bool draw = false;

/// <summary>
/// Order matters: the prefab must be loaded and numArr filled before BuildSectionUI instantiates
/// parts and reads numArr[m_currentTest].
/// </summary>
void Start ()
	{
		BuildCommonUI ();
		LoadAssetBundle ();
		InitAllfont ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	void Update()
	{	
		// Dragging is polled every frame rather than event-driven, and stops while the base class
		// reports input blocked.
		if (!p_blocked) {
			iOSMove ();		
		}
	}

	protected override void LoadAssetBundle()
	{
		// Every part built later is a child looked up by name under this loaded prefab.
		Section4_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section5_Prefab");
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		numArr = new float[m_maxTest];
		typeArr = new int[m_maxTest];

		// Only neighbouring tests are re-rolled until they differ; a value may still repeat two
		// tests apart, e.g. 30, 50, 30.
		for (int i = 0; i < m_maxTest; i++) 
		{
			if (m_currentLevel == 0) {
				numArr [i] = Random.Range (1, 10);
				numArr [i] = numArr [i] * 10;
				if (i > 0) {
					while (numArr [i] == numArr [i - 1]) {
						numArr [i] = Random.Range (1, 10);
						numArr [i] = numArr [i] * 10;
					}
				}
			} else 
			{
				int type = Random.Range (1, 4);
				if (m_currentLevel == 1) {
					type = 1;
				}
				typeArr [i] = type;
				numArr [i] = Random.Range (1, 10-type);
				numArr [i] = numArr [i] * 10;
				if (i > 0) {
					while (numArr [i] == numArr [i - 1]) {
						numArr [i] = Random.Range (1, 10-type);
						numArr [i] = numArr [i] * 10;
					}
				}
			}
		}
	}

	private void InitAllfont()
	{
	}

	void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}
	/// <summary>
	/// Builds one test's scene under a fresh "Parent" object so NewTest can tear it all down by
	/// destroying that root.
	/// </summary>
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3 (-9.0f, -3.7f, 0.0f);
		m_duringAnimation = false;
		if (m_currentLevel == 0) {
			GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("section5_Bg");
			clickNum = 0;
			p_bomb = Vector3.zero;
			parentGo = new GameObject ("Parent");
			cannonGo = Instantiate (Section4_Prefab.transform.Find ("Cannon").gameObject);
			cannonGo.transform.position = new Vector3 (0.0f, -5.46f, 0.0f);
			cannonGo.transform.parent = parentGo.transform;
			// The collider on Up/GameObject is the click target that MouseDown recognises through
			// its grandparent being the cannon; its child sprites stay hidden.
			cannonGo.transform.Find ("Up/FullLine").gameObject.SetActive (true);
			cannonGo.transform.Find ("Up/GameObject").GetComponent<BoxCollider2D>().enabled = true;
			foreach (Transform child in cannonGo.transform.Find("Up/GameObject")) {
				child.gameObject.SetActive (false);
			}

			numberLineGo = Instantiate (Section4_Prefab.transform.Find ("NumberLine").gameObject);
			numberLineGo.transform.position = Vector3.zero;
			numberLineGo.transform.parent = parentGo.transform;

			// Ticks 1–9 get a clone of tick 0's label showing i * 10, tick 10 shows "100", and all
			// eleven ticks get one scale.
			if (m_currentLevel == 0) {
				for (int i = 1; i <= 9; i++) {
					numberLineGo.transform.Find (i.ToString ()).localScale = numberLineGo.transform.Find ("0").localScale;
					GameObject lineNumGo = Instantiate (numberLineGo.transform.Find ("0/Num").gameObject);
					lineNumGo.name = "Num";
					lineNumGo.transform.parent = numberLineGo.transform.Find (i.ToString ());
					lineNumGo.transform.localPosition = numberLineGo.transform.Find ("0/Num").localPosition;
					lineNumGo.transform.localScale = numberLineGo.transform.Find ("0/Num").localScale;
					numberLineGo.transform.Find (i.ToString () + "/Num").GetComponent<TextMesh> ().text = (i * 10).ToString ();
				}
				numberLineGo.transform.Find ("10/Num").GetComponent<TextMesh> ().text = "100";
				for (int i = 0; i <= 10; i++) {
					numberLineGo.transform.Find (i.ToString ()).localScale = new Vector3 (0.06f, 1.2f, 0.0f);
				}
			}
			numberLineGo.transform.parent = parentGo.transform;

			numGo = Instantiate (Section4_Prefab.transform.Find ("Num").gameObject);
			numGo.GetComponent<TextMesh> ().text = numArr[m_currentTest].ToString();
			numGo.transform.position = new Vector3 (0.0f, 3.25f, 0.0f);
			numGo.transform.parent = parentGo.transform;

			bombGo = Instantiate (Section4_Prefab.transform.Find ("Bomb").gameObject);
			// The bomb starts half transparent as an aim preview; StartAnimation makes it opaque
			// when fired.
			bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1.0f, 1.0f, 1.0f, 0.5f);
			bombGo.transform.position = Vector3.zero;
			bombGo.transform.parent = parentGo.transform;

			// Only the first five aim-line dashes start visible; iOSMove recomputes all of them
			// once the player aims.
			for (int i = 0; i < 5; i++) {
				cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive(true);
			}
		} else  {
			isMove = false;
			GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("section5_Bg1");
			parentGo = new GameObject ("Parent");
			GameObject bgGo = Instantiate (Section4_Prefab.transform.Find ("BarBg").gameObject);
			bgGo.transform.parent = parentGo.transform;

			numberLineGo = Instantiate (Section4_Prefab.transform.Find ("NumberOfLight").gameObject);
			numberLineGo.transform.parent = parentGo.transform;

			ballonGo = Instantiate (Section4_Prefab.transform.Find ("Balloon").gameObject);
			ballonGo.transform.parent = parentGo.transform;

			numGo = new GameObject ("AddNum");
			numGo.transform.parent = parentGo.transform;
			float x = 1.0f;
			// Centres a row of 2 * type + 1 items spaced x apart. For type 2: posX = -(5 - 1) / 2
			// = -2, numbers at -2, 0, 2 and plus signs at -1, 1.
			float posX = -(x*(typeArr[m_currentTest]*2+1)-1)/2.0f;
			for (int i = 0; i <= typeArr [m_currentTest]; i++) 
			{
				GameObject numItemGo = Instantiate (Section4_Prefab.transform.Find ("Num").gameObject);
				numItemGo.GetComponent<TextMesh> ().characterSize = 0.08f;
				if(i == 0){
					numItemGo.GetComponent<TextMesh> ().text = numArr [m_currentTest].ToString ();
				}
				else{
					numItemGo.GetComponent<TextMesh> ().text = "10";
				}
				numItemGo.transform.position = new Vector3 (posX+i*2*x, 4.3f, 0.0f);
				numItemGo.transform.parent = numGo.transform;
				// Items are named "0".."type", each after the first with an "Add" child;
				// StartAnimation finds them by these names.
				numItemGo.name = i.ToString ();
				if (i != 0) {
					GameObject addGo = Instantiate (numItemGo);
					addGo.name = "Add";
					addGo.GetComponent<TextMesh> ().text = "+";
					addGo.transform.position = new Vector3 (numItemGo.transform.position.x - x, 4.3f, 0.0f);
					addGo.transform.parent = numItemGo.transform;
				}
			}
		}
	}

	/// <summary>
	/// Level 0 turns the cannon toward the held pointer and sets the landing point; higher levels
	/// slide the balloon while isMove is set.
	/// </summary>
	void iOSMove()
	{			
		Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		float s_mouseX = point.x;
		float s_mouseY = point.y;
		if (m_currentLevel == 0) 
		{
			if (Input.GetMouseButton(0) && m_duringAnimation == false && s_mouseY < 5.0f && s_mouseY > -5.0f) 
			{
				Vector3 startPos = cannonGo.transform.Find("Up").position;
				Vector3 intersectionPos = new Vector3(s_mouseX, s_mouseY, 0.0f);
				float k;
				// k is the slope from the cannon pivot to the pointer, newY its intercept at x =
				// 0, and -newY / k the x where it meets y = 0. With the pivot at (0, -5) and the
				// pointer at (2, 0): k = 2.5, newY = -5, landing x = 2.
				if (s_mouseX != 0)
					k = (startPos.y - intersectionPos.y) / (startPos.x - intersectionPos.x);
				else
					k = 0;
				float newY = startPos.y - startPos.x * k;
				// A shallow aim crosses y = 0 far off the line; the landing point is then pinned
				// to the nearer end, -7.5 or 7.5 by the slope's sign, and k is recomputed toward
				// it.
				if ((0 - newY) / k < -7.5f || (0 - newY) / k > 7.5f) {
					if (k < 0) {
						intersectionPos = new Vector3 (-7.5f, 0.0f, 0.0f);
					} else {
						intersectionPos = new Vector3 (7.5f, 0.0f, 0.0f);
					}
					k = (startPos.y - intersectionPos.y) / (startPos.x - intersectionPos.x);
					newY = startPos.y - startPos.x * k;
				}
				p_bomb = new Vector3 ((0 - newY) / k, 0.0f, 0.0f);
				bombGo.transform.position = p_bomb;
				float zValue;
				// Converts the slope to degrees and offsets by 90 so the upright barrel points
				// along the aim line; a slope of 0 leaves it upright.
				if (k < 0) {
					zValue = Mathf.Atan (k) * 180 / Mathf.PI + 90;
				} else if (k > 0) {
					zValue = Mathf.Atan (k) * 180 / Mathf.PI - 90;
				} else {
					zValue = 0.0f;
				}
				cannonGo.transform.Find ("Up").eulerAngles = new Vector3 (0.0f, 0.0f, zValue);

				// A dash is shown only when its far end is closer to the pivot than the bomb's
				// near edge, so the dotted line stops at the bomb. Dashes "0".."13" must exist.
				for (int i = 0; i < 14; i++) {
					float lenOfBomb = Vector3.Distance (cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).position, startPos) 
						+ cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).GetComponent<Renderer> ().bounds.size.y / 2.0f;
					float lenOfFixedLine = Vector3.Distance (bombGo.transform.position , startPos) 
						- bombGo.transform.GetComponent<Renderer>().bounds.size.y / 2.0f;
					if (lenOfBomb < lenOfFixedLine) {
						cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (true);
					} else {
						cannonGo.transform.Find ("Up/FullLine/" + i.ToString ()).gameObject.SetActive (false);
					}
				}
				ChangeiOSConfirmButton (true);
			}
		}
		else 
		{
			if (isMove == true && !m_duringAnimation) 
			{
				// The balloon's x is clamped to [-7, 7]; its y is kept.
				if (s_mouseX >= 7f) {
					s_mouseX = 7f;
				}
				if (s_mouseX <= -7f) {
					s_mouseX = -7f;
				}
				ballonGo.transform.position = new Vector3 (s_mouseX, ballonGo.transform.position.y, 0f);
			}
		}
	}

	/// <summary>
	/// Tablet flow: hovering or tapping selects a target, and the confirm button fires MouseDown on
	/// it. At level 0 the cannon's click target is always used.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if (sender != p_iOSConfirmButton) 
		{
			if (eventString == "enter") 
			{
				if (m_confirmedResult) 
				{
					MouseExit (m_confirmedResult);
				}
				MouseEnter (sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton (true);
			}
			if (eventString == "down") 
			{	
				m_confirmedResult = sender;
			}
		}

		if (sender == p_iOSConfirmButton && eventString == "down") 
		{			
			if (m_currentLevel == 0) {
				m_confirmedResult = cannonGo.transform.Find ("Up/GameObject").gameObject;
			}
			MouseDown (m_confirmedResult);
			ChangeiOSConfirmButton (false);
		}
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Base handling runs before the blocked check, so redo and status bar events reach the
		// base class even when this section ignores them.
		if (m_duringAnimation) 
		{
			return;
		}

		base.MouseActions (sender, eventString);
		if (p_blocked) 
		{
			return;
		}

		if (sender == p_redo && eventString == "down") 
		{
			RedoCurrentTest ();
		}

		if (sender.transform.parent == p_statusBar.transform) 
		{
			return;
		}	

		if (ResourceManager.Instance.isTablet) 
		{
			iOSMouseActions (sender, eventString);
		}
		else 
		{
			if (eventString == "enter") 
			{
				MouseEnter (sender);
			}
			else if (eventString == "down")
			{
				MouseDown (sender);
			}
			else 
			{
				MouseExit (sender);
			}
		}
	}

	void MouseDown(GameObject sender)
	{
		if (m_currentLevel == 0) {
			// Only the cannon's Up/GameObject has the cannon as grandparent, so clicks elsewhere
			// do not fire at level 0.
			if (sender.transform.parent.parent == cannonGo.transform) {
				StartCoroutine (StartAnimation ());
			}
		} else {
			StartCoroutine (StartAnimation ());
		}
	}

	void MouseExit(GameObject sender)
	{
		// At higher levels enter and exit toggle isMove, which iOSMove reads to let the balloon
		// follow the pointer.
		if (m_currentLevel > 0) {
			isMove = false;
		}
	}

	void MouseEnter(GameObject sender)
	{
		if (m_currentLevel > 0) {
			isMove = true;
		}
	}

	/// <summary>
	/// Draws one line from just below the tens label to the top of each of the first num squares,
	/// then schedules DestroyLines.
	/// </summary>
	private void drawBundleLines(List<GameObject> array,GameObject go,int num)
	{
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();

		for (int i = 0; i < num; i++) 
		{
			linePoints [0] = new Vector2 (go.transform.position.x, go.transform.position.y-0.4f);
			linePoints[1] = new Vector2(array [i].transform.position.x, array [i].transform.position.y+array [i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor (new Vector4(0.4745098f, 0.6470588f, 0.62352943f, 1.0f));
			line.Draw ();
			ListLines.Add (line);
		}
		// VectorCanvas is switched to world space with sorting order 2 so the lines are drawn in
		// scene space among the sprites.
		if (GameObject.Find ("VectorCanvas") && draw == false) {
			draw = true;
			GameObject VectorCanvas = GameObject.Find ("VectorCanvas");
			VectorCanvas.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			VectorCanvas.GetComponent<Canvas> ().sortingOrder = 2;
		}

		StartCoroutine (DestroyLines());
	}

	IEnumerator DestroyLines ()
	{
		m_duringAnimation = true;
		yield return new WaitForSeconds (0.7f);
		draw = false;
		VectorLine.Destroy (ListLines);
	}

	/// <summary>
	/// Removes the lines at once; NewTest uses it at higher levels, where arc lines stay on screen
	/// until the test is rebuilt.
	/// </summary>
	void DestroyLines1 ()
	{
		m_duringAnimation = true;
		draw = false;
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();
	}

	/// <summary>
	/// Joins consecutive points into white segments, 99 segments for the 100 points from
	/// GetPointOfLine, and keeps them in ListLines.
	/// </summary>
	private void drawBundleLines1(List<Vector3> array)
	{
		for (int i = 0; i < array.Count-1; i++) 
		{
			linePoints[0] = new Vector2(array [i].x, array [i].y);
			linePoints[1] = new Vector2(array [i+1].x, array [i+1].y);
			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor (Vector4.one);
			line.Draw ();
			ListLines.Add (line);
		}
		if (GameObject.Find ("VectorCanvas") && draw == false) {
			draw = true;
			GameObject VectorCanvas = GameObject.Find ("VectorCanvas");
			VectorCanvas.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			VectorCanvas.GetComponent<Canvas> ().sortingOrder = 4;
		}
	}

	IEnumerator StartAnimation()
	{
		m_duringAnimation = true;
		if (m_currentLevel == 0) {
			// The bomb is parked at the first dash and hidden during the barrel's squash (0.3 s)
			// and rebound (0.2 s), then shown and flown to p_bomb.
			bombGo.transform.position = cannonGo.transform.Find ("Up/FullLine/0").position;
			bombGo.SetActive (false);
			cannonGo.transform.Find ("Up/FullLine").gameObject.SetActive (false);
			bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);

			iTween.ScaleTo (cannonGo.transform.Find ("Up").gameObject, iTween.Hash ("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
			yield return new WaitForSeconds (0.3f);
			iTween.ScaleTo (cannonGo.transform.Find ("Up").gameObject, iTween.Hash ("x", 1.0f, "y", 1.0f, "easeType", "Linear", "time", 0.2f));
			yield return new WaitForSeconds (0.2f);

			bombGo.SetActive (true);
			iTween.MoveTo (bombGo, iTween.Hash ("position", p_bomb, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			List<GameObject> squareList = new List<GameObject> ();
			float distance = 0.0f;
			// Tens count of the target, e.g. 70 gives 7; each ten becomes one square distance
			// (1.5) wide starting at x = -7.5, so 7 squares end at 3.0.
			int num = (int)numArr [m_currentTest] / 10;
			if (m_currentLevel == 0) {
				distance = 1.5f;
			} 
			GameObject textGo = Instantiate (numGo);
			textGo.GetComponent<TextMesh> ().color = new Vector4 (0.39215687f, 0.78431374f, 1.0f, 1.0f);
			textGo.transform.parent = parentGo.transform;
			textGo.transform.position = numGo.transform.position;
			// The tens digit is shown with the "十位" label beside it, then moved to y = 2 over the
			// centre of the square row, -7.5 + num * distance / 2.
			textGo.GetComponent<TextMesh> ().text = num + "  ";
			GameObject tens_Go = Instantiate (textGo);
			tens_Go.transform.parent = numGo.transform;
			tens_Go.transform.position = textGo.transform.position;
			tens_Go.GetComponent<TextMesh> ().color = Color.gray;

			iTween.MoveTo (textGo, iTween.Hash  ("y", textGo.transform.position.y-1,"easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			GameObject chineseGo = Instantiate (tens_Go);
			chineseGo.GetComponent<TextMesh> ().color = new Vector4 (0.39215687f, 0.78431374f, 1.0f, 1.0f);
			chineseGo.transform.parent = textGo.transform;
			chineseGo.GetComponent<TextMesh> ().characterSize = 0.08f;
			chineseGo.GetComponent<TextMesh> ().text = "十位";
			chineseGo.transform.localPosition = new Vector3 (1.2f, 0, 0);
			iTween.MoveTo (textGo, iTween.Hash ("x", -7.5f+num*distance*0.5f,  "y", 2, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);

			for (int i = 0; i < num; i++) 
			{
				GameObject go = Instantiate (Section4_Prefab.transform.Find ("Square").gameObject);
				// Each square is scaled so its sprite is exactly distance wide and sits on top of
				// the number line.
				go.transform.localScale = new Vector3 (distance / go.transform.Find ("GameObject").GetComponent<Renderer> ().bounds.size.x, 1.0f, 1.0f);
				go.transform.position = new Vector3 (-7.5f + (i+0.5f) * distance,  numberLineGo.transform.position.y + go.transform.Find ("GameObject").GetComponent<Renderer> ().bounds.size.y / 2, 0f);
				squareList.Add (go);
			}
			drawBundleLines (squareList, textGo, squareList.Count);
			numBorderGo = Instantiate (Section4_Prefab.transform.Find ("NumBorder").gameObject);
			// The marker sits where the squares end and shows num * 10. Its line is stretched to
			// clickNum + 2 units and moved down by the extra length, and the box is hung below the
			// line's bottom.
			numBorderGo.transform.position = new Vector3 (-7.5f + distance * num, numberLineGo.transform.position.y, 1.0f);
			numBorderGo.transform.parent = parentGo.transform;
			numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = (num * 10).ToString ();
			numBorderGo.transform.Find ("Line").position = new Vector3 (numBorderGo.transform.Find ("Line").position.x,
				numBorderGo.transform.Find ("Line").position.y - numBorderGo.transform.Find ("Line").GetComponent<SpriteRenderer> ().bounds.size.y / 2 * (clickNum + 2 - 1), 0.0f);
			numBorderGo.transform.Find ("Line").localScale = new Vector3 (1.0f, clickNum + 2, 0.0f);
			numBorderGo.transform.Find ("Box").position = new Vector3 (numBorderGo.transform.Find ("Box").position.x,
				numBorderGo.transform.Find ("Line").position.y - numBorderGo.transform.Find ("Box").GetComponent<Renderer> ().bounds.size.y / 2 - 
				numBorderGo.transform.Find ("Line").GetComponent<Renderer> ().bounds.size.y / 2, 0.0f);
			numBorderGo.transform.Find ("Num").position = numBorderGo.transform.Find ("Box").position;
			borderList.Add (numBorderGo);
			yield return new WaitForSeconds (0.8f);
			Destroy (textGo);
			textGo = Instantiate (tens_Go);
			textGo.transform.position = numGo.transform.position;
			textGo.GetComponent<TextMesh> ().color = new Vector4 (0.39215687f, 0.78431374f, 1.0f, 1.0f);
			textGo.transform.parent = parentGo.transform;
			// A "0" with the "个位" label rises and fades, completing the written value from its
			// tens and ones places.
			textGo.GetComponent<TextMesh> ().text = "  0";
			chineseGo = Instantiate (textGo);
			chineseGo.GetComponent<TextMesh> ().color = new Vector4 (0.39215687f, 0.78431374f, 1.0f, 1.0f);
			chineseGo.transform.parent = textGo.transform;
			chineseGo.GetComponent<TextMesh> ().characterSize = 0.08f;
			chineseGo.GetComponent<TextMesh> ().text = "个位";
			chineseGo.transform.localPosition = new Vector3 (1.5f, 0, 0);
			iTween.MoveTo (textGo, iTween.Hash ("y", 2, "easeType", "Linear", "time", 0.5f));
			iTween.ColorTo (textGo, iTween.Hash ("a",0, "easeType", "Linear", "time", 0.5f));
			numGo.GetComponent<TextMesh> ().color = Color.gray;
			yield return new WaitForSeconds (0.5f);
			Destroy (textGo);
			foreach (GameObject go in squareList) {
				Destroy (go);
			}
			numGo.SetActive (false);
			// Correct when the squares' end lies within the bomb's horizontal bounds, with a small
			// inset on the right. For a bomb centred at 3.0, 1 unit wide and scaled 1: 2.5 ≤ end ≤
			// 3.41.
			if (-7.5f+num*distance <= bombGo.transform.position.x + bombGo.GetComponent<SpriteRenderer>().bounds.size.x/2-0.09f*bombGo.transform.localScale.x
				&& -7.5f+num*distance >= bombGo.transform.position.x-bombGo.GetComponent<SpriteRenderer>().bounds.size.x/2) {
				m_currentTestIsCorrect = true;
			} else {
				m_currentTestIsCorrect = false;
			}
			if (m_currentTestIsCorrect) {
				clickNum++;
				bombGo.transform.Find ("Explode").gameObject.SetActive (true);
				yield return new WaitForSeconds (0.5f);
				bombGo.transform.Find ("Explode").gameObject.SetActive (false);
				bombGo.transform.GetComponent<SpriteRenderer> ().sprite = bombGo.transform.Find ("Explode").GetComponent<SpriteRenderer> ().sprite;
				bombGo.transform.localScale = Vector3.one;
				iTween.ScaleTo (bombGo, iTween.Hash ("x", 2.0f, "y", 2.0f, "easeType", "Linear", "time", 0.5f));
				iTween.ColorTo (bombGo, iTween.Hash ("a",0, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				bombGo.SetActive (false);
				yield return new WaitForSeconds (1.0f);
				Finish ();
			} else {
				// On a miss a ground strip is spawned and the bomb drops to rest on top of it
				// before Finish.
				groundGo = Instantiate (Section4_Prefab.transform.Find ("Ground").gameObject);
				groundGo.transform.parent = parentGo.transform;
				iTween.MoveTo (bombGo, iTween.Hash ("y", groundGo.transform.position.y+bombGo.GetComponent<SpriteRenderer>().bounds.size.y/2, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				yield return new WaitForSeconds (1.0f);
				Finish ();
			}
		}
		else 
		{
			// One hop per addend: for 30 plus two tens the arcs run 0→30, 30→40, 40→50, each
			// greyed number copied and flown to its arc's midpoint.
			for (int i = 0; i <= typeArr [m_currentTest]; i++) 
			{
				List<Vector3> pointOfLine = GetPointOfLine (i,100);

				GameObject gg = Instantiate (numGo.transform.Find (i.ToString ()).gameObject);
				// 将数值置灰
				numGo.transform.Find (i.ToString ()).GetComponent<TextMesh> ().color = Color.gray;
				if (i != 0) {
					numGo.transform.Find (i.ToString () + "/Add").GetComponent<TextMesh> ().color = Color.gray;
				}
				gg.transform.position = numGo.transform.Find (i.ToString ()).position;
				gg.transform.parent = parentGo.transform;
				// Point 49 of the 100 points is at the middle of the arc, its apex; the copy rises
				// 0.3 above it.
				iTween.MoveTo (gg, iTween.Hash ("x", pointOfLine [49].x, "y", pointOfLine [49].y + 0.3f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				if (i == 0) {
					GameObject gg1 = Instantiate (numGo.transform.Find ("1/Add").gameObject);
					gg1.transform.parent = gg.transform;
					gg1.transform.localPosition = numGo.transform.Find ("1/Add").localPosition;
				}
				GameObject arrowGo = Instantiate (Section4_Prefab.transform.Find ("Arrow").gameObject);
				arrowGo.transform.parent = parentGo.transform;
				// The arrowhead sits on the last point and is turned by the slope between the last
				// two points.
				arrowGo.transform.position = pointOfLine [pointOfLine.Count - 1];
				Vector3 p_1 = pointOfLine[pointOfLine.Count-1];
				Vector3 p_2 = pointOfLine[pointOfLine.Count-2];
				float k = (p_1.y-p_2.y)/(p_1.x-p_2.x);
				float rotate_z = Mathf.Atan(k)*180/Mathf.PI;
				arrowGo.transform.eulerAngles = new Vector3 (0.0f,0.0f,rotate_z);	

				drawBundleLines1(pointOfLine);
			}

			float click_x = ballonGo.transform.position.x;
			// Tick names are the multiples of 10 as text; 30 + 2 * 10 = 50 looks up tick "50".
			// Tolerance is half the width of the balloon's "Down" sprite.
			float right_x = numberLineGo.transform.Find((numArr[m_currentTest]+typeArr[m_currentTest]*10).ToString()).position.x;
			float allowError = ballonGo.transform.Find("Down").GetComponent<SpriteRenderer>().bounds.size.x/2;

			if (Mathf.Abs (click_x - right_x) <= allowError) {
				m_currentTestIsCorrect = true;
				ballonGo.transform.Find ("Middle").gameObject.SetActive (true);
				GameObject gg = Instantiate (numGo);
				gg.transform.localScale = new Vector3 (0.2f, 0.2f,0.0f);
				gg.transform.parent = ballonGo.transform.Find ("Middle");
				gg.transform.localPosition = new Vector3 (0.0f,-0.85f,0.0f);

				yield return new WaitForSeconds (0.2f);
				iTween.MoveTo (ballonGo, iTween.Hash  ("y", 6, "easeType", "Linear", "time", 1.0f));
				yield return new WaitForSeconds (1.0f);
				ballonGo.SetActive (false);
			} else 
			{	
				// On a miss the "Up" part is detached and rises alone while the balloon falls to
				// (0, -5) and doubles in size.
				GameObject gg = ballonGo.transform.Find ("Up").gameObject;
				ballonGo.transform.Find ("Middle").gameObject.SetActive (true);
				gg.transform.parent = parentGo.transform;

				yield return new WaitForSeconds (0.2f);
				iTween.MoveTo (gg, iTween.Hash  ("y", 6, "easeType", "Linear", "time", 1.0f));
				iTween.MoveTo (ballonGo, iTween.Hash  ("y", -5, "x", 0, "easeType", "Linear", "time", 1.0f));
				iTween.ScaleTo (ballonGo, iTween.Hash  ("x", 2, "y", 2, "easeType", "Linear", "time", 1.0f));
				yield return new WaitForSeconds (1.0f);
				p_beaconMiddle.transform.position = new Vector3 (-1, 0, 0);
				m_currentTestIsCorrect = false;
			}
			Finish();
		}
	}

	//获得两个点之间特定个数的点的坐标（用于画抛物线）
	private List<Vector3> GetPointOfLine(float addNum,int pointNum)
	{
		// Builds a downward parabola between two ticks. For a hop addNum > 0 it starts at the
		// previous sum; the first hop starts at tick 0.
		List<Vector3> pointList = new List<Vector3> ();
		float startNum;
		if (addNum == 0) {
			startNum = 0;
		} else {
			startNum = numArr [m_currentTest] + (addNum - 1) * 10;
		}
		float endNum = numArr[m_currentTest] + addNum*10;
		startNum = numberLineGo.transform.Find (startNum.ToString ()).position.x;
		endNum = numberLineGo.transform.Find (endNum.ToString ()).position.x;
		float startY = 0.0f;
		// Apex height is addNum + 1, so later hops arc higher. Both ends sit at y = -1.1 because
		// (x - mid)² equals (length / 2)² there; the apex is at endY - 1.1.
		float endY = 0.0f + 1.0f*addNum+1.0f;
		float length = endNum - startNum;
		float height = endY - startY;
		float yalpha = (endY)/Mathf.Pow((length/2),2);
		for (int i = 0; i < pointNum; i++) {
			// Points step by length / pointNum for i below pointNum, so the last point is one step
			// short of the end tick.
			Vector3 point = new Vector3 (startNum + length / pointNum * i, 0, 0);
			point = new Vector3 (point.x, -yalpha*Mathf.Pow(point.x-(startNum+endNum)/2,2)+endY-1.1f, 0);
			pointList.Add (point);
		}
		return pointList;
	}

	void Finish()
	{
		if (m_currentTestIsCorrect == true)
		{
			if (m_currentLevel == 0) {
				p_player.transform.position = p_beaconRight.transform.position;
			}
			// Only a correct answer advances the test; after the 3rd correct test progress = 3 / 7
			// ≈ 0.43. A miss keeps m_currentTest, so the same target is rebuilt.
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			// At level 0 a miss leaves the player at the left beacon, since the second assignment
			// replaces the first.
			if (m_currentLevel == 0) {
				p_player.transform.position = p_beaconMiddle.transform.position;
				p_player.transform.position = p_beaconLeft.transform.position;
			}
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second before handing control to OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}

	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	protected override void NewTest()
	{
		// Destroying the root removes everything parented to it: cannon, number line, markers,
		// ground, arrows and flown number copies.
		Destroy(parentGo);
		if (m_currentLevel > 0) {
			DestroyLines1 ();
		}
		borderList = new List<GameObject> ();
		BuildSectionUI();
	}
	
	/// <summary>
	/// Ignored during an animation; clears the selection and confirm button, then rebuilds the
	/// current test unchanged.
	/// </summary>
	void RedoCurrentTest()
	{
		if (m_duringAnimation) 
		{
			return;
		}
		if (m_confirmedResult) 
		{
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;
		NewTest();
	}

	void InitBarrier()
	{
	}
}
