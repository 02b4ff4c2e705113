/*
 * Runs a seven-round counting exercise: each round shows a row of boxes, the player answers how
 * many there are, and one ball is carried into a box for each unit of the answer before the round
 * is scored. InitGameVariables generates every round's target, choices and answer mode up front.
 * BuildSectionUI then builds one round under a single parent object. MouseActions routes input to
 * MouseEnter, MouseExit and MouseDown. MouseDown starts a coroutine chain in which MoveButtonLeft
 * and RemoveButton call each other once per delivered ball, then score the round; NewTest destroys
 * the parent and rebuilds. The chain shares m_currentTest, m_loop, m_currentTestIsCorrect and
 * m_duringAnimation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class ObjectToTenTennisCountingManager : SectionManager {
	GameObject m_parent;
	GameObject m_iosClickObj;

	/// <summary>
	/// Number of rounds; it sizes m_Num and m_Num1 and is the denominator of the progress fraction.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;

	/// <summary>
	/// Set by MouseDown and cleared only by NewTest, so all input is ignored while an answer is
	/// being animated and scored.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;
	/// <summary>
	/// Target count per round, from 1 to 10; it is also the number of boxes built.
	/// </summary>
	private int[] m_Num ;
	/// <summary>
	/// Five ints per round: slots 0 to 3 are the answer choices, one of which holds the target, and
	/// slot 4 is the mode (0 means count on ten buttons, 1 means pick one of four number buttons).
	/// </summary>
	private int[][] m_Num1 ;

	/// <summary>
	/// Balls delivered so far this round, which is also the index of the next box to fill.
	/// </summary>
	private int m_loop ;


	List<GameObject> m_button = new List<GameObject> ();
	List<GameObject> m_textButton = new List<GameObject> ();
	List<GameObject> m_heZi = new List<GameObject> ();
	List<GameObject> m_qiu = new List<GameObject> ();
	/// <summary>
	/// Objects flashed red when a round fails.
	/// </summary>
	List<GameObject> m_error = new List<GameObject> ();

	GameObject m_BK;
	GameObject m_BKUp;
	GameObject m_BK_Up;
	GameObject m_buttonPrefab;
	GameObject m_textButtonPrefab;
	GameObject m_heziPrefab;
	GameObject m_huaLun;
	GameObject m_huaLunPrefab;
	GameObject m_qiuPrefab;

	float m_rectSc = 1f;

	VectorLine line;
	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2[] linePoints = { Vector2.zero, Vector2.zero };

	void Start () {
		base.BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	void Update () {

	}

	protected override void LoadAssetBundle()
	{
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section_bg");
		m_BK_Up = p_assetBundle.LoadAsset<GameObject>("Section_bgUp");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section_button");
		m_heziPrefab = p_assetBundle.LoadAsset<GameObject>("Section_HeZi");
		m_huaLunPrefab = p_assetBundle.LoadAsset<GameObject>("Section_HuaLun");
		m_qiuPrefab = p_assetBundle.LoadAsset<GameObject>("Section_Qiu");
		m_textButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section_textButton");

		// Setting the font on the prefab asset means every instantiated number button inherits it.
		TextMesh t_text = m_textButtonPrefab.transform.Find("text").GetComponent<TextMesh>();
		t_text.font = chineseFont;
		t_text.GetComponent<MeshRenderer>().material = chineseFont.material;
	}
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest];
		m_Num1 = new int[m_maxTest][] ;
		m_rectSc = 0.5f;
		for (int a = 0; a < m_maxTest; a++) {
			m_Num[a] = Random.Range (1, 11);
			m_Num1 [a] = new int[5];
			// Fills slots 0 to 3 with distinct values that differ from the target. A clash
			// decrements b, so the same slot is drawn again. One slot is overwritten with the
			// target below, so exactly one choice is right and the four stay distinct.
			for (int b = 0; b < 4; b++) {
				m_Num1[a][b] = Random.Range (1, 11);


				if (m_Num1[a][b] == m_Num[a]) {
					b--;
				} else {
					for (int c = 0; c < b; c++) {
						if (m_Num1[a][b] == m_Num1[a][c])
							b--;
					}
				}
			}
			// Level 0 always uses counting buttons and level 1 always uses number buttons; higher
			// levels pick the mode per round.
			if (m_currentLevel == 0) {
				m_Num1 [a][4] = 0;
			} else if (m_currentLevel == 1) {
				m_Num1 [a][4] = 1;
			} else {
				m_Num1 [a][4] = Random.Range (0, 2);
			}
			switch(Random.Range (0, 4))
			{
			case 0:
				m_Num1[a][0] = m_Num[a];
				break;
			case 1:
				m_Num1[a][1] = m_Num[a];
				break;
			case 2:
				m_Num1[a][2] = m_Num[a];
				break;
			case 3:
				m_Num1[a][3] = m_Num[a];
				break;
			default:
				m_Num1[a][0] = m_Num[a];
				break;
			}
			// A round equal to the previous one in both target and mode is regenerated by
			// repeating index a.
			if (a > 0 && m_Num [a] == m_Num [a - 1] && m_Num1 [a] [4] == m_Num1 [a - 1] [4]) {
				a--;
			}
		}

		m_currentTestIsCorrect = true;
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite ;
		// The upper band is created once and survives NewTest; its "L" child is the shelf the
		// balls rest on.
		m_BKUp = Instantiate (m_BK_Up);
		m_BKUp.transform.position = new Vector3 (0, 5.6f, 0);
	}
	protected override void BuildSectionUI()
	{
		m_parent = new GameObject ("Parent");
		m_loop = 0;
		// Ten buttons named "1" to "10" at x -6.75 to 6.75 in steps of 1.5; the name is parsed
		// later as the chosen count.
		if (m_Num1 [m_currentTest] [4] == 0) {
			for (int a = 0; a < 10; a++) {
				m_button.Add (Instantiate (m_buttonPrefab));
				m_button [a].transform.localScale = new Vector3 (m_rectSc, m_rectSc, 1);
				m_button [a].transform.position = new Vector3 (-6.75f+a*1.5f, 5.25f, 0);
				m_button [a].AddComponent<BoxCollider2D> ().size = new Vector2 (3, 1.65f);
				m_button [a].AddComponent<OnMouseAction> ();
				m_button [a].transform.SetParent (m_parent.transform);
				m_button [a].name = (a + 1).ToString ();
			}
		} else {
			// Four number buttons named by their value, at x -3.9, -1.3, 1.3 and 3.9.
			for (int a = 0; a < 4; a++) {
				m_textButton.Add (Instantiate (m_textButtonPrefab));
				m_textButton [a].transform.position = new Vector3 (-3.9f+a*2.6f, 3.75f, 0);
				m_textButton [a].AddComponent<BoxCollider2D> ();
				m_textButton [a].AddComponent<OnMouseAction> ();
				m_textButton [a].transform.SetParent (m_parent.transform);
				m_textButton [a].transform.Find ("text").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [a].ToString();
				m_textButton [a].name = m_Num1 [m_currentTest] [a].ToString();
			}
				
		}
		float temp = 0;
		// Places 25 balls from x 3.5 in steps of 1.5, each with its bottom on top of L; m_qiu[0]
		// is always the next ball picked up.
		for (int a = 0; a < 25; a++) {
			m_qiu.Add (Instantiate (m_qiuPrefab));
			m_qiu [a].transform.localScale = new Vector3 (m_rectSc, m_rectSc, 1);
			temp = m_BKUp.transform.Find ("L").position.y + m_BKUp.transform.Find ("L").GetComponent<Renderer> ().bounds.size.y / 2 + m_qiu [a].GetComponent<Renderer> ().bounds.size.y / 2;
			m_qiu [a].transform.position = new Vector3 (3.5f+a*1.5f, temp, 0 );
			m_qiu [a].transform.SetParent (m_parent.transform);

		}

		// The wheel is not parented to m_parent, so it survives NewTest and is created only once.
		if (!m_huaLun) {
			m_huaLun = Instantiate (m_huaLunPrefab);
			m_huaLun.transform.position = new Vector3 (0 , -3.6f, 0);
		}

		// One box per unit of the target sits on the wheel's top edge, spaced by box width plus
		// 0.3; indexes from 10 wrap to a second row 3 units lower.
		for (int a = 0; a < m_Num[m_currentTest]; a++) {
			m_heZi.Add (Instantiate (m_heziPrefab));

			m_heZi [a].transform.localScale = new Vector3 (m_rectSc, m_rectSc, 0);
			temp = m_huaLun.transform.position.y + m_huaLun.GetComponent<Renderer> ().bounds.size.y / 2 + m_heZi [a].GetComponent<Renderer> ().bounds.size.y / 2;
			m_heZi [a].transform.position = new Vector3 (-6.5f + a *(0.3f+m_heZi[a].GetComponent<Renderer>().bounds.size.x), temp , 0);
			if (a >= 10) {
				m_heZi [a].transform.position = new Vector3 (-6.5f + (a-10) *(0.3f+m_heZi[a].GetComponent<Renderer>().bounds.size.x), temp-3f , 0);
			}
			m_heZi [a].transform.SetParent (m_parent.transform);
		}

		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}
		// Reset because a failed round leaves the flag false.
		m_currentTestIsCorrect = true;
		p_player.SetActive (false);
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0);
		p_player.transform.position = new Vector3 (-8.6f, -1.7f, 0);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 100;
	}
	protected override void MouseActions(GameObject sender, string eventString)
	{		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked)
		{
			return;
		}
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		// On tablets, mode 0 uses two steps: touching a button highlights it and arms the confirm
		// button, and pressing confirm commits. Mode 1 highlights on press, cancels if the finger
		// leaves that button, and commits on release.
		if (ResourceManager.Instance.isTablet) {
			if (m_Num1 [m_currentTest] [4] == 0) {
				if (sender != p_iOSConfirmButton) {
					if (eventString == "enter" || eventString == "down") {
						if (m_iosClickObj) {
							MouseExit (m_iosClickObj);
						}
						MouseEnter (sender);
						m_iosClickObj = sender;
						ChangeiOSConfirmButton (true);
					}
				}
				if (eventString == "down" && sender == p_iOSConfirmButton) {
					MouseDown (m_iosClickObj);
					m_iosClickObj = null;
					ChangeiOSConfirmButton (false);
				}
			} else {
				if (sender != p_iOSConfirmButton) {
					if (eventString == "down") {
						if (m_iosClickObj) {
							MouseExit (m_iosClickObj);
						}
						MouseEnter (sender);
						m_iosClickObj = sender;
					}
					if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj) {
						MouseExit (m_iosClickObj);
						m_iosClickObj = null;
					}
					if (eventString == "up" && m_iosClickObj) {
						MouseDown (m_iosClickObj);
						m_iosClickObj = null;
					}
				}
			}
		} else {
			if (eventString == "enter") {
				MouseEnter (sender);
			}
			if (eventString == "exit") {
				MouseExit (sender);
			}
			if (eventString == "down") {
				MouseDown (sender);
			}
		}
	}
	private void MouseDown(GameObject sender){
		m_duringAnimation = true;
		// Parsing works because BuildSectionUI names every clickable answer with its number.
		int temp = int.Parse (sender.name);
		if (m_Num1 [m_currentTest] [4] == 0) {
			// Keeps the first temp entries, each replaced by its detached "enter" highlight, and
			// destroys the rest; a-- offsets each removal. Choosing 3 leaves highlights at x
			// -6.75, -5.25 and -3.75.
			for (int a = 0; a < m_button.Count; a++) {
				if (a < temp) {
					m_button [a].transform.Find ("enter").gameObject.SetActive (true);
					GameObject t1;
					t1 = m_button [a].transform.Find ("enter").gameObject;
					t1.transform.SetParent (m_parent.transform);
					Destroy (m_button [a]);
					m_button[a] = t1;
				} else {
					Destroy (m_button [a]);
					m_button.Remove (m_button [a]);
					a--;
				}
			}
			StartCoroutine (MoveButtonLeft ());
		}
		else{
			// The chosen number loses its collider and handler so it cannot be clicked again, and
			// the other three are destroyed.
			sender.transform.Find ("enter").gameObject.SetActive (true);
			Destroy (sender.GetComponent<BoxCollider2D> ());
			Destroy (sender.GetComponent<OnMouseAction> ());
			for (int a = 0; a < m_textButton.Count; a++) {
				if (m_textButton [a] != sender) {
					Destroy (m_textButton [a]);
				}
			}
			StartCoroutine (SetbuttonList (sender));
		}
	}
	private void MouseEnter(GameObject sender){
		// In counting mode, hovering over button n highlights buttons 1 to n.
		if (m_Num1 [m_currentTest] [4] == 0) {
			int temp = int.Parse (sender.name);
			for (int a = 0; a < m_button.Count; a++) {
				if (a < temp)
					m_button [a].transform.Find ("enter").gameObject.SetActive (true);
			}
		} else {
			sender.transform.Find ("enter").gameObject.SetActive (true);
		}
	}
	private void MouseExit(GameObject sender){
		if (m_Num1 [m_currentTest] [4] == 0) {
			for (int a = 0; a < m_button.Count; a++) {
				m_button [a].transform.Find ("enter").gameObject.SetActive (false);
			}
		} else {
			sender.transform.Find ("enter").gameObject.SetActive (false);
		}
	}
	protected override void NewTest()
	{
		// Destroying the parent removes every per-round object, including balls already dropped
		// into boxes; the lists are cleared because they hold those destroyed references.
		Destroy (m_parent);
		m_button.Clear ();
		m_textButton.Clear ();
		m_heZi.Clear ();
		m_qiu.Clear ();
		m_error.Clear ();
		BuildSectionUI ();
		// Input is unlocked only after the new round exists.
		m_duringAnimation = false;
	}
	private void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}
		// The flag is cleared after NewTest, because BuildSectionUI sets it to true.
		NewTest ();
		m_currentTestIsCorrect = false;
	}
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure ();
	}
	private void Finish()
	{
		base.OnTestFinished ();
	}
	/// <summary>
	/// Slides the chosen number to the centre, then builds that many highlight copies centred at
	/// the top: x = -(n-1)*0.75 + a*1.5, so n=3 gives -1.5, 0 and 1.5. Indexing from 0 relies on
	/// m_button being empty, which holds in number mode.
	/// </summary>
	IEnumerator SetbuttonList(GameObject sender){
		iTween.MoveTo (sender, iTween.Hash ("x", 0f,
			"easeType", "linear",
			"time", 0.5));
		yield return new WaitForSeconds (0.55f);
		int temp = int.Parse (sender.name);
		for (int a = 0; a < temp; a++) {
			m_button.Add (Instantiate (m_buttonPrefab.transform.Find ("enter").gameObject));
			m_button [a].transform.localScale = new Vector3 (m_rectSc, m_rectSc, 1);
			m_button [a].transform.position = new Vector3 (-(temp-1)*1.5f / 2 + a * 1.5f, 5.25f, 0);
			m_button [a].transform.SetParent (m_parent.transform);
			m_button [a].name = (a + 1).ToString ();
		}
		yield return new WaitForSeconds (0.25f);
		for (int a = 0; a < m_button.Count; a++) {
			m_button [a].SetActive (true);
		}
		Destroy (sender);
		StartCoroutine (MoveButtonLeft ());
	}
	/// <summary>
	/// Each pass uses the last button in m_button to carry m_qiu[0] to box m_loop, and repeats
	/// through RemoveButton. The loop stops once no button remains or a ball has gone past the last
	/// box; the round is then scored.
	/// </summary>
	IEnumerator MoveButtonLeft(){
		yield return new WaitForSeconds (0.5f);
		if (m_button.Count > 0 && m_currentTestIsCorrect) {
			iTween.MoveTo (m_button [m_button.Count - 1], iTween.Hash ("x", m_qiu [0].transform.position.x,
				"easeType", "linear",
				"time", 1f));
			yield return new WaitForSeconds (1.1f);
			m_button [m_button.Count - 1].transform.Find ("down").Find ("enter").gameObject.SetActive (true);
			m_button [m_button.Count - 1].transform.Find ("down").GetComponent<SpriteRenderer> ().enabled = false;
			// Local y scale that stretches "line" from its position down to the top of the ball:
			// the gap is divided by the line's current world height and multiplied by its current
			// local scale.
			float Scy = m_button [m_button.Count - 1].transform.Find ("line").position.y - (m_qiu [0].transform.position.y + m_qiu [0].GetComponent<Renderer> ().bounds.size.y);
			Scy = Scy / m_button [m_button.Count - 1].transform.Find ("line").GetComponent<Renderer> ().bounds.size.y * m_button [m_button.Count - 1].transform.Find ("line").transform.localScale.y;
			iTween.ScaleTo (m_button [m_button.Count - 1].transform.Find ("line").gameObject, iTween.Hash ("y", Scy,
				"easeType", "linear",
				"time", 0.5f));

			iTween.MoveTo (m_button [m_button.Count - 1].transform.Find ("down").gameObject, iTween.Hash ("y", m_qiu [0].transform.position.y + 0.35f*m_rectSc,
				"easeType", "linear",
				"time", 0.5f));
			yield return new WaitForSeconds (0.55f);
			// Parenting the ball to the button makes it travel with the button.
			m_qiu [0].transform.SetParent (m_button [m_button.Count-1].transform);
			// With a box left at m_loop the ball goes to it. Otherwise the ball is one too many:
			// the round is marked wrong and the ball lands just right of the last box, 0.1 lower.
			if (m_heZi.Count > m_loop) {
				iTween.MoveTo (m_button [m_button.Count - 1], iTween.Hash ("x", m_heZi [m_loop].transform.position.x,
					"easeType", "linear",
					"time", 0.5f));
			} else {
				m_currentTestIsCorrect = false;
				iTween.MoveTo (m_button [m_button.Count - 1], iTween.Hash ("x",m_heZi[m_loop-1].transform.position.x+0.5f+m_heZi[m_heZi.Count-1].GetComponent<Renderer>().bounds.size.x,
					"easeType", "linear",
					"time", 0.5f));
			}
			yield return new WaitForSeconds (0.55f);
			m_qiu [0].transform.SetParent (m_parent.transform);
			if (m_currentTestIsCorrect) {
				iTween.MoveTo (m_qiu [0], iTween.Hash ("y",m_heZi[0].transform.position.y,
					"easeType", "linear",
					"time", 0.5f));
			} else {
				iTween.MoveTo (m_qiu [0], iTween.Hash ("y",m_heZi[0].transform.position.y-0.1f,
					"easeType", "linear",
					"time", 0.5f));
			}
			yield return new WaitForSeconds (0.55f);
			iTween.MoveTo (m_button [m_button.Count - 1], iTween.Hash ("x", -9f,
				"easeType", "linear",
				"time", 0.5f));
			// The remaining balls shift left by one spacing, so the next ball sits at the pickup
			// spot.
			for (int a = 1; a < m_qiu.Count; a++) {
				iTween.MoveTo (m_qiu [a], iTween.Hash ("x", m_qiu [a].transform.position.x - 1.5f,
					"easeType", "linear",
					"time", 0.5f));
			}
			yield return new WaitForSeconds (0.55f);
			RemoveButton ();
		} else {
			// Scoring, for a target of 4: choosing 5 flags the extra ball, choosing 3 flags box
			// 3's highlight, and choosing 4 succeeds and advances m_currentTest.
			if (!m_currentTestIsCorrect) {
				m_error.Add (m_qiu [0]);
				UpdateStatusBarOnFailure ();
			} else if (m_loop != m_heZi.Count) {
				for (int a = 0; a < m_heZi.Count; a++) {
					if (a >= m_loop) {
						m_error.Add (m_heZi [a].transform.Find ("enter").gameObject);
					}
				}
				UpdateStatusBarOnFailure ();
				m_currentTestIsCorrect = false;
			} else {
				m_currentTest++;
				float percentage = (float)m_currentTest / (float)m_maxTest;
				UpdateStatusBarOnSuccess (percentage);
			}
			if (m_error.Count > 0) {
				StartCoroutine (Error ());
			}else {
				// A MoveTo with only a time acts as a two-second timer that calls Finish when it
				// completes.
				iTween.MoveTo (gameObject, iTween.Hash ("time", 2f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
			}
		}
	}
	private void RemoveButton(){
		m_loop++;
		Destroy (m_button [m_button.Count - 1]);
		m_button.Remove (m_button [m_button.Count - 1]);
		// A misplaced ball stays in the list as m_qiu[0] so the scoring branch can flag it.
		if(m_currentTestIsCorrect)
			m_qiu.Remove (m_qiu[0]);
		StartCoroutine (MoveButtonLeft());
	}
	IEnumerator Error(){
		// Flashes the flagged objects white and red three times at 0.25 s each, holds them red for
		// 2 s, then finishes.
		for (int a = 0; a < 3; a++) {
			for(int i=0;i<m_error.Count;i++)
				m_error [i].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
			yield return new WaitForSeconds (0.25f);
			for(int i=0;i<m_error.Count;i++)
				m_error [i].GetComponent<SpriteRenderer> ().color = new Color (1, 0, 0, 1);
			yield return new WaitForSeconds (0.25f);
		}
		yield return new WaitForSeconds (2);
		Finish ();
	}
	/// <summary>
	/// Replaces any previously drawn lines with one blue line per object in t1, running from the
	/// top centre of t2 to a point 0.85*m_rectSc below that object. The vector canvas is then
	/// switched to world space with sorting order 6 so the lines render among the scene sprites.
	/// </summary>
	void drawBundleLines(List <GameObject> t1,GameObject t2){
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		for (int a = 0; a < t1.Count; a++) {
			linePoints[0] = new Vector2 (t2.transform.position.x,   t2.transform.position.y + t2.GetComponent<Renderer>().bounds.size.y / 2);
			linePoints[1] = new Vector2 (t1[a].transform.position.x, t1[a].transform.position.y-0.85f*m_rectSc) ;

			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add (line);
		}
			if (GameObject.Find ("VectorCanvas")) {
				GameObject o = GameObject.Find ("VectorCanvas");
				o.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
				o.GetComponent<Canvas> ().sortingOrder = 6;
			}
	}
}
