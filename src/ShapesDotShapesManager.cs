/*
 * Runs a shape-tracing exercise over seven tests: each test shows one or two quadrilaterals or
 * triangles on a strip, lifts and hides their outlines, and lets the player join the outline's
 * corner dots with stretchable line segments. Clicks flow from MouseActions into MouseDown, which
 * grows the current path; clicking the path's first dot again closes it into one of four stored
 * groups. Pressing the go object runs PlayerGo, which checks each group in SetMoveRect and then
 * chains MoveCorrectLienDown, MoveCorrectLineUp and MoveErrorLineDown to animate the outcome
 * before Finish reports success or failure. NewTest tears down the Parent object and every list
 * before BuildSectionUI builds the next test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class ShapesDotShapesManager : SectionManager {

	/// <summary>
	/// Holds the objects built for one test (shapes, drawn segments, error holders), so NewTest can
	/// discard them all with a single Destroy.
	/// </summary>
	private GameObject m_parent;

	/// <summary>
	/// Shape instances for the current test; only one of the two lists is filled, chosen by m_Num.
	/// MoveErrorLineDown removes correctly traced shapes, so whatever remains counts as not traced.
	/// </summary>
	private List<GameObject> m_quadrilateral = new List<GameObject>();
	private List<GameObject> m_triangle = new List<GameObject>();

	/// <summary>
	/// Dots of the path being traced, in click order; the first entry keeps its collider so that
	/// clicking it again closes the path.
	/// </summary>
	private List<GameObject> m_dot = new List<GameObject>();
	/// <summary>
	/// Closed paths, filled by MouseDown as m_clickNun goes from 1 to 4; m_dotLine1 to m_dotLine4
	/// hold the matching segments at the same indices.
	/// </summary>
	private List<GameObject> m_dot1 = new List<GameObject>();
	private List<GameObject> m_dot2 = new List<GameObject>();
	private List<GameObject> m_dot3 = new List<GameObject>();
	private List<GameObject> m_dot4 = new List<GameObject>();

	/// <summary>
	/// Segments of the open path; the last one is still following the pointer, and each is named
	/// after the dot it starts from.
	/// </summary>
	private List<GameObject> m_dotLine = new List<GameObject>();
	private List<GameObject> m_dotLine1 = new List<GameObject>();
	private List<GameObject> m_dotLine2 = new List<GameObject>();
	private List<GameObject> m_dotLine3 = new List<GameObject>();
	private List<GameObject> m_dotLine4 = new List<GameObject>();


	/// <summary>
	/// Dots not yet clicked in this test; PlayerGo destroys whatever is left here.
	/// </summary>
	private List<GameObject> m_dotArray = new List<GameObject>();
	/// <summary>
	/// Pointer lines built in SetMoveRect, one per checked group, kept hidden until
	/// MoveCorrectLienDown shows them.
	/// </summary>
	private List<GameObject> m_moveLine = new List<GameObject>();
	/// <summary>
	/// Holders named "error" that gather the dots and segments of each wrongly traced group.
	/// </summary>
	private List<GameObject> m_error = new List<GameObject> ();


	private GameObject m_rectPrefab;
	private GameObject m_LinePrefab;
	private GameObject m_bluePrefab;
	private GameObject m_linesPrefab;

	private GameObject m_BK;
	private GameObject m_BK1;

	private GameObject m_blue;

	private GameObject m_go;
	private GameObject m_goPrefab;
	/// <summary>
	/// Object that got the last enter or down event; an up event acts on it, and an exit on the
	/// same object clears it.
	/// </summary>
	private GameObject m_iosClickObj;

	private int m_currentTest;

	/// <summary>
	/// Set to true for each test and cleared by any failed check; Finish reads it.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Blocks MouseActions and the pointer-following in Update while tweens or coroutines run.
	/// </summary>
	private bool m_duringAnimation;

	/// <summary>
	/// Objects animated after go: the outline objects named "line" of correct paths and the "error"
	/// holders of wrong ones.
	/// </summary>
	private List<GameObject> m_moveRect = new List<GameObject>();

	private int m_maxTest = 7;
	private int m_currentLevel;

	private List<GameObject> m_quadrilateralPrefabs = new List<GameObject>();
	private List<GameObject> m_trianglePrefabs = new List<GameObject> ();

	/// <summary>
	/// Per test, 0 selects quadrilaterals and 1 selects triangles.
	/// </summary>
	private int[] m_Num;
	/// <summary>
	/// Per test and per shape, an index into the prefab list that m_Num selects.
	/// </summary>
	private int[][] m_rectIndex;

	/// <summary>
	/// True while the newest segment follows the pointer.
	/// </summary>
	private bool m_isDrawLine;

	/// <summary>
	/// Slot (1 to 4) that the next closed path is copied into; BuildSectionUI resets it to 1.
	/// </summary>
	private int m_clickNun;

	/// <summary>
	/// Per test and per shape, the target position and z rotation of that shape's outline.
	/// </summary>
	private Vector3[][] m_setPos;
	private float[][] m_setRotate;


	// Unity methods
	void Start () {
		// Order matters: LoadAssetBundle fills the prefab lists that InitGameVariables counts, and
		// BuildSectionUI reads the per-test arrays that InitGameVariables allocates.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;

		BuildSectionUI ();
	}

	/// <summary>
	/// Stretches the newest segment from its start to the pointer each frame: it turns to the atan2
	/// angle of the direction and scales x by distance over the prefab's world width, so a 3-unit
	/// gap with a 1.5-unit-wide prefab gives an x scale of 2. The z of 10 is how far in front of
	/// the camera the screen point is projected.
	/// </summary>
	void Update(){
		if (!m_duringAnimation && m_isDrawLine && m_dotLine.Count > 0 && !p_blocked) {
			Vector3 diff = (Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10.0f)) - m_dotLine [m_dotLine.Count - 1].transform.position);
			diff.Normalize();
			float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
			m_dotLine[m_dotLine.Count - 1].transform.rotation = Quaternion.Euler(0f, 0f, rot_z);
			float Distance = Vector3.Distance (m_dotLine [m_dotLine.Count - 1].transform.position, Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10.0f)));
			m_dotLine [m_dotLine.Count - 1].transform.localScale = new Vector3 (Mathf.Abs (Distance) / m_linesPrefab.GetComponent<Renderer> ().bounds.size.x, 1, 1);
		}
	}


	protected override void LoadAssetBundle(){
		m_BK = p_assetBundle.LoadAsset<GameObject> ("Section3_BJ");
		m_BK1 = p_assetBundle.LoadAsset<GameObject> ("Section3_BJ_1");
		m_LinePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_Line");
		m_bluePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_blue");
		m_linesPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_lines");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_rect");
		// Children named 1 to 11 of the rect prefab: 1–5 become quadrilateral prefabs and 7–11
		// triangle prefabs, while child 6 only gets its collider radius set. The radius is changed
		// on the loaded prefab, so every instance inherits it.
		for (int i = 1; i <= 11; i++) {
			foreach(Transform child in m_rectPrefab.transform.Find(i.ToString()).Find("line")){
				child.gameObject.GetComponent<CircleCollider2D> ().radius = 0.2f;
			}
			if (i < 6) {
				m_quadrilateralPrefabs.Add (m_rectPrefab.transform.Find (i.ToString ()).gameObject);
			} else if (i > 6) {
				m_trianglePrefabs.Add (m_rectPrefab.transform.Find (i.ToString ()).gameObject);
			}
		}
		m_goPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_go");
	}

	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		int m_quadrilateralCount = m_quadrilateralPrefabs.Count;
		int m_triangleCount = m_trianglePrefabs.Count;
		m_setPos = new Vector3[m_maxTest][];
		m_setRotate = new float[m_maxTest][];
		m_Num = new int[m_maxTest];
		m_rectIndex = new int[m_maxTest][];
		for (int i = 0; i < m_maxTest; i++) {
			// Level 0 always uses quadrilaterals, level 1 triangles, and higher levels pick per
			// test; the int Random.Range excludes its upper bound, so it returns 0 or 1.
			if (m_currentLevel == 0) {
				m_Num [i] = 0;
			} else if (m_currentLevel == 1) {
				m_Num [i] = 1;
			} else {
				m_Num [i] = Random.Range (0, 2);
			}
			// Level 0 gets one unrotated shape, level 1 two unrotated shapes, and higher levels
			// two shapes rotated anywhere from 0 to 360 degrees. Random.Range(0f, 0f) always
			// yields 0.
			if (m_currentLevel == 0) {
				m_rectIndex [i] = new int[1];
				m_setRotate [i] = new float[1];
				m_setPos [i] = new Vector3[1];
				for (int j = 0; j < 1; j++) {
					m_rectIndex [i] [j] = Random.Range (0, m_Num [i] == 0 ? m_quadrilateralCount : m_triangleCount);
					m_setRotate [i] [j] = Random.Range (0f, 0f);
					// The first shape targets x = -4 and the second x = 0, each at a random height
					// between -1 and 1.5.
					m_setPos [i] [j] = new Vector3 (-4 + j * 4, Random.Range (-1f, 1.5f), 0);
				}
			} else if (m_currentLevel == 1) {
				m_rectIndex [i] = new int[2];
				m_setRotate [i] = new float[2];
				m_setPos [i] = new Vector3[2];
				for (int j = 0; j < 2; j++) {
					m_rectIndex [i] [j] = Random.Range (0, m_Num [i] == 0 ? m_quadrilateralCount : m_triangleCount);
					m_setRotate [i] [j] = Random.Range (0f, 0f);
					m_setPos [i] [j] = new Vector3 (-4 + j * 4, Random.Range (-1f, 1.5f), 0);
				}
			} else {
				m_rectIndex [i] = new int[2];
				m_setRotate [i] = new float[2];
				m_setPos [i] = new Vector3[2];
				for (int j = 0; j < 2; j++) {
					m_rectIndex [i] [j] = Random.Range (0, m_Num [i] == 0 ? m_quadrilateralCount : m_triangleCount);
					m_setRotate [i] [j] = Random.Range (0f, 360f);
					m_setPos [i] [j] = new Vector3 (-4 + j * 4, Random.Range (-1f, 1.5f), 0);
				}
			}
		}

		m_currentTestIsCorrect = true;
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;

		m_blue = Instantiate (m_bluePrefab);
		// Raises the strip by its own height from y = -6; shapes and the player are later placed
		// on its y.
		m_blue.transform.position = new Vector3 (0, -6 + m_blue.GetComponent<Renderer> ().bounds.size.y, 0);

		GameObject tempGO = Instantiate (m_BK1);
		tempGO.transform.position = new Vector3 (0, 5.6f, 0);
	}

	protected override void BuildSectionUI(){

		m_parent = new GameObject ("Parent");
		m_duringAnimation = true;
		m_isDrawLine = false;
		m_clickNun = 1;

		// Index i addresses the item just added, which holds because NewTest empties the shape
		// lists first. Quadrilaterals sit 4 units apart from x = -3, triangles 3 units apart, and
		// every dot under each shape's "line" child is recorded as clickable.
		for (int i = 0; i < m_rectIndex[m_currentTest].Length; i++) {
			if (m_Num [m_currentTest] == 0) {
				m_quadrilateral.Add (Instantiate (m_quadrilateralPrefabs [m_rectIndex [m_currentTest] [i]]));
				m_quadrilateral [i].transform.position = new Vector3 (-3 + i * 4, m_blue.transform.position.y, 0);
				m_quadrilateral [i].transform.SetParent (m_parent.transform);
				foreach (Transform child in m_quadrilateral[i].transform.Find("line")){
					m_dotArray.Add (child.gameObject);
				}
			} else if(m_Num[m_currentTest] == 1){
				m_triangle.Add (Instantiate (m_trianglePrefabs [m_rectIndex [m_currentTest] [i]]));
				m_triangle [i].transform.position = new Vector3 (-3 + i*3, m_blue.transform.position.y, 0);
				m_triangle [i].transform.SetParent (m_parent.transform);
				foreach (Transform child in m_triangle[i].transform.Find("line")){
					m_dotArray.Add (child.gameObject);
				}
			}
		}

		// Levels 0 to 2 tween each outline to its target over 1.1 s, and IsClick hides the
		// outlines and unlocks input 0.05 s after the tweens end. Levels 0 and 1 change only y, so
		// the outline rises straight above its shape; level 2 also moves x. Higher levels place
		// the outlines hidden at once and unlock input immediately.
		if (m_currentLevel < 3) {
			for (int i = 0; i < m_quadrilateral.Count; i++) {
				iTween.RotateTo (m_quadrilateral [i].transform.Find ("line").gameObject, iTween.Hash ("z", m_setRotate [m_currentTest] [i], "easeType", "linear", "time", 1.1f));
				if (m_currentLevel < 2) {
					iTween.MoveTo (m_quadrilateral [i].transform.Find ("line").gameObject, iTween.Hash ("y", m_setPos [m_currentTest] [i].y, "easeType", "linear", "time", 1.1f));
				} else {
					iTween.MoveTo (m_quadrilateral [i].transform.Find ("line").gameObject, iTween.Hash ("x", m_setPos [m_currentTest] [i].x, "y", m_setPos [m_currentTest] [i].y, "easeType", "linear", "time", 1.1f));
				}

			}
			for (int i = 0; i < m_triangle.Count; i++) {
				iTween.RotateTo (m_triangle [i].transform.Find ("line").gameObject, iTween.Hash ("z", m_setRotate [m_currentTest] [i], "easeType", "linear", "time", 1.1f));
				if (m_currentLevel < 2) {
					iTween.MoveTo (m_triangle [i].transform.Find ("line").gameObject, iTween.Hash ("y", m_setPos [m_currentTest] [i].y, "easeType", "linear", "time", 1.1f));
				} else {
					iTween.MoveTo (m_triangle [i].transform.Find ("line").gameObject, iTween.Hash ("x", m_setPos [m_currentTest] [i].x, "y", m_setPos [m_currentTest] [i].y, "easeType", "linear", "time", 1.1f));
				}
			}
			Invoke ("IsClick", 1.15f);
		} else {
			for (int i = 0; i < m_quadrilateral.Count; i++) {
				m_quadrilateral [i].transform.Find ("line").GetComponent<SpriteRenderer> ().enabled = false;
				m_quadrilateral [i].transform.Find ("line").eulerAngles = new Vector3 (0, 0, m_setRotate [m_currentTest] [i]);
				m_quadrilateral [i].transform.Find ("line").position = m_setPos [m_currentTest] [i];
			}
			for (int i = 0; i < m_triangle.Count; i++) {
				m_triangle [i].transform.Find ("line").GetComponent<SpriteRenderer> ().enabled = false;
				m_triangle [i].transform.Find ("line").eulerAngles = new Vector3 (0, 0, m_setRotate [m_currentTest] [i]);
				m_triangle [i].transform.Find ("line").position = m_setPos [m_currentTest] [i];
			}

			m_duringAnimation = false;
		}

		// Created once and kept across tests, because it is not under Parent.
		if (!m_go) {
			m_go = Instantiate (m_goPrefab);
			m_go.transform.position = new Vector3 (7, -3.5f);
		}
		m_go.SetActive (false);

		// Shrinks the player and stands it on the strip at x = -7.
		p_player.transform.localScale = new Vector3 (0.7f, 0.7f, 1);
		p_player.transform.position = new Vector3 (-7, m_blue.transform.position.y + p_player.GetComponent<Renderer> ().bounds.size.y / 2 - 0.04f, 0);

		m_currentTestIsCorrect = true;

		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}
	}

	/// <summary>
	/// Hides only the outline sprites; the dots stay visible and clickable.
	/// </summary>
	private void IsClick(){
		for (int i = 0; i < m_quadrilateral.Count; i++) {
			m_quadrilateral [i].transform.Find ("line").GetComponent<SpriteRenderer> ().enabled = false;
		}
		for (int i = 0; i < m_triangle.Count; i++) {
			m_triangle [i].transform.Find ("line").GetComponent<SpriteRenderer> ().enabled = false;
		}
		m_duringAnimation = false;
	}

	protected override void MouseActions(GameObject sender, string eventString){
		if (m_duringAnimation) {
			return;
		}

		base.MouseActions (sender, eventString);

		if (p_blocked) {
			return;
		}

		// A redo does not return, so the same event still passes through the checks below.
		if (sender == p_redo) {
			if (eventString == "down") {
				RedoCurrentTest ();
			}
		}

		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		// Enter and down only highlight: a dot grows to 1.25 scale, the go object shows its
		// "enter" child.
		if (eventString == "enter" || eventString == "down") {
			if (sender != m_go) {
				MouseEnter (sender);
			} else {
				m_go.transform.Find ("enter").gameObject.SetActive (true);
			}
			m_iosClickObj = sender;
		}

		if (eventString == "exit" && m_iosClickObj == sender) {
			if (m_iosClickObj != m_go) {
				MouseExit (m_iosClickObj);
			} else {
				m_go.transform.Find ("enter").gameObject.SetActive (false);
			}
			m_iosClickObj = null;
		}

		// Release acts on the remembered object: a dot goes to MouseDown, while the go object
		// locks input and starts the check.
		if (eventString == "up" && m_iosClickObj) {
			if (m_iosClickObj != m_go) {
				MouseDown (m_iosClickObj);
			} else {
				m_duringAnimation = true;
				PlayerGo ();
			}
		}
	}
		
	private void MouseDown(GameObject sender){
		// A path of one or two dots cannot close, so clicking its first dot then is ignored.
		if (m_dot.Count > 0 && m_dot.Count < 3 && sender == m_dot [0]) {
			return;
		}
		sender.transform.localScale = new Vector3 (1, 1, 1);
		sender.transform.Find ("enter").gameObject.SetActive (true);
		bool isNeedNewLine = false;
		// Once a path has started, each new dot loses its click handler and collider so it cannot
		// be reused; the first dot keeps them because the path was empty when it was clicked.
		if (m_dot.Count > 0) {
				Destroy (sender.GetComponent<OnMouseAction> ());
				Destroy (sender.GetComponent<CircleCollider2D> ());
		}

		// Only the first dot can still be clicked while it is in m_dot, so a match means the
		// player is closing the path.
		for (int i = 0; i < m_dot.Count; i++) {
			if (m_dot [i] == sender) {
				isNeedNewLine = true;
			}
		}

		// Pins the open segment to the clicked dot; on a close this makes the last segment end
		// exactly at the first dot, leaving one segment per dot.
		if (m_dotLine.Count > 0) {
			Vector3 diff = (sender.transform.position - m_dotLine [m_dotLine.Count - 1].transform.position);
			diff.Normalize();
			float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
			m_dotLine[m_dotLine.Count - 1].transform.rotation = Quaternion.Euler(0f, 0f, rot_z);
			float Distance = Vector3.Distance (m_dotLine [m_dotLine.Count - 1].transform.position, sender.transform.position);
			m_dotLine [m_dotLine.Count - 1].transform.localScale = new Vector3 (Mathf.Abs (Distance) / m_linesPrefab.GetComponent<Renderer> ().bounds.size.x, 1, 1);
		}

		if (!isNeedNewLine) {
			// Taking the dot out of m_dotArray keeps PlayerGo from destroying it.
			for (int i = 0; i < m_dotArray.Count; i++) {
				if (sender == m_dotArray [i]) {
					m_dotArray.Remove (m_dotArray [i]);
				}
			}
			m_dot.Add (sender);
			m_dotLine.Add( Instantiate (m_linesPrefab));
			m_dotLine[m_dotLine.Count - 1].transform.SetParent(m_parent.transform);
			m_dotLine [m_dotLine.Count - 1].name = sender.name;
			m_dotLine [m_dotLine.Count - 1].transform.position = sender.transform.position;
			m_isDrawLine = true;
			m_go.SetActive (false);

		} else {
		
			// Copies the closed path into slot m_clickNun; a fifth or later path goes into no
			// slot, so only four paths ever reach SetMoveRect.
			for (int i = 0; i < m_dot.Count; i++) {
				if (m_clickNun == 1) {
					m_dot1.Add (m_dot [i]);
					m_dotLine1.Add (m_dotLine [i]);
				}
				if (m_clickNun == 2) {
					m_dot2.Add (m_dot [i]);
					m_dotLine2.Add (m_dotLine [i]);
				}
				if (m_clickNun == 3) {
					m_dot3.Add (m_dot [i]);
					m_dotLine3.Add (m_dotLine [i]);
				}
				if (m_clickNun == 4) {
					m_dot4.Add (m_dot [i]);
					m_dotLine4.Add (m_dotLine [i]);
				}
			}
			m_clickNun++;
			m_isDrawLine = false;
			m_dot.Clear ();
			m_dotLine.Clear ();
			// The go object is shown only while no path is open.
			m_go.SetActive (true);

		}
	}

	private void MouseEnter(GameObject sender){
		sender.transform.localScale = new Vector3 (1.25f, 1.25f, 1.25f);
	}
	private void MouseExit(GameObject sender){
		sender.transform.localScale = new Vector3 (1, 1, 1);
	}

	/// <summary>
	/// Destroying Parent removes shapes, segments, pointer lines and error holders together;
	/// clearing the lists drops the references to them.
	/// </summary>
	protected override void NewTest(){
		Destroy (m_parent);

		m_quadrilateral.Clear ();
		m_triangle.Clear ();

		m_dot.Clear ();
		m_dot1.Clear ();
		m_dot2.Clear ();
		m_dot3.Clear ();
		m_dotLine.Clear ();
		m_dotLine1.Clear ();
		m_dotLine2.Clear ();
		m_dotLine3.Clear ();
		m_dot4.Clear ();
		m_dotLine4.Clear ();
		m_dotArray.Clear ();
		m_moveLine.Clear ();
		m_moveRect.Clear ();
		m_error.Clear ();

		m_duringAnimation = false;

		BuildSectionUI ();
	}

	private void RedoCurrentTest(){

		// A redo always counts the test as failed. The flag is cleared after the rebuild, because
		// BuildSectionUI sets it to true.
		NewTest ();
		m_currentTestIsCorrect = false;
	}

	private void UpdatePlayerOnFailure(){

		base.UpdatePlayerOnFailure ();


	}

	private void Finish(){
		
		p_player.SetActive(true);

		if (m_currentTestIsCorrect) {

			m_currentTest++;

			// Progress is the fraction of tests done, e.g. 3 of 7 gives about 0.43.
			float progressTillNow = (float)m_currentTest / (float)m_maxTest;

			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess (progressTillNow);

		} else {
			
			UpdatePlayerOnFailure ();
			base.UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Unclicked dots are destroyed first, so only traced dots remain; slots with fewer than two
	/// dots are skipped inside SetMoveRect.
	/// </summary>
	private void PlayerGo(){
		m_go.SetActive (false);

		for (int i = 0; i < m_dotArray.Count; i++) {
			Destroy (m_dotArray [i]);
		}
		m_dotArray.Clear ();

		SetMoveRect (m_dot1, m_dotLine1);
		SetMoveRect (m_dot2, m_dotLine2);
		SetMoveRect (m_dot3, m_dotLine3);
		SetMoveRect (m_dot4, m_dotLine4);

		StartCoroutine (MoveCorrectLienDown());
	}

	/// <summary>
	/// A path passes when its numeric dot names span exactly 3 (quadrilateral) or 2 (triangle), it
	/// has 4 or 3 dots, all dots share one outline, and each consecutive pair is adjacent on that
	/// outline. Any failed check clears m_currentTestIsCorrect for the whole test.
	/// </summary>
	private void SetMoveRect(List<GameObject> dot, List<GameObject> dotLine){
		float LineWidth = m_LinePrefab.GetComponent<Renderer> ().bounds.size.x;
		float TempNumMax = 0;
		float TempNumMin = 0;
		bool IsCorrect = true;
		Vector3 TempVec3 = Vector3.zero;
		if (dot.Count > 1) {
			for (int j = 0; j < dot.Count; j++) {
				if (TempNumMax < float.Parse (dot [j].name)) {
					TempNumMax = float.Parse (dot [j].name);
				}
				// 0 serves as the not-yet-set marker for the minimum.
				if (TempNumMin == 0 || TempNumMin > float.Parse (dot [j].name)) {
					TempNumMin = float.Parse (dot [j].name);
				}
			}

			if (TempNumMax - TempNumMin == (m_Num [m_currentTest] == 0 ? 3 : 2)) {
				if (dot.Count == (m_Num [m_currentTest] == 0 ? 4 : 3)) {
					GameObject TagName = dot [0].transform.parent.gameObject;
					for (int j = 1; j < dot.Count; j++) {
						if (dot [j].transform.parent.gameObject == TagName) {
							// Adjacency compares names modulo the corner count: names 1, 2, 3, 4
							// on a quadrilateral give remainders 1, 2, 3, 0 and steps of 1, 1 and
							// 3, where 3 is the wrap-around step; 1, 3, 2, 4 fails on the first
							// step of 2.
							if (Mathf.Abs (int.Parse (dot [j].name) % (m_Num [m_currentTest] == 0 ? 4 : 3) - int.Parse (dot [j - 1].name) % (m_Num [m_currentTest] == 0 ? 4 : 3)) == 1 || Mathf.Abs (int.Parse (dot [j].name) % (m_Num [m_currentTest] == 0 ? 4 : 3) - int.Parse (dot [j - 1].name) % (m_Num [m_currentTest] == 0 ? 4 : 3)) == (m_Num [m_currentTest] == 0 ? 3 : 2)) {
								continue;
							} else {
								IsCorrect = false;
								m_currentTestIsCorrect = false;
							}
						} else {
							IsCorrect = false;
							m_currentTestIsCorrect = false;
						}
					}
				} else {
					IsCorrect = false;
					m_currentTestIsCorrect = false;
				}
			} else {
				IsCorrect = false;
				m_currentTestIsCorrect = false;
			}

			// A correct path shows its outline again and loses its drawn segments; the outline's
			// rotation is zeroed so SetPos measures the unrotated shape, and it is restored at the
			// end.
			if (IsCorrect) {
				dot [0].transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
				for (int i = 0; i < dotLine.Count; i++) {
					Destroy (dotLine [i]);
				}
				dotLine.Clear ();
				TempVec3 = dot [0].transform.parent.eulerAngles;
				dot [0].transform.parent.eulerAngles = Vector3.zero;
				m_moveRect.Add (dot [0].transform.parent.gameObject);
			} else {
				// A wrong path goes into a holder placed at its highest dot, so its dots and
				// segments travel as one; dotLine[i] relies on one segment per dot.
				m_error.Add (new GameObject ("error"));
				m_error [m_error.Count - 1].transform.position = SetErrorPos (dot);
				m_error [m_error.Count - 1].transform.SetParent (m_parent.transform);
				for (int i = 0; i < dot.Count; i++) {
					dot [i].transform.SetParent (m_error [m_error.Count - 1].transform);
					dotLine [i].transform.SetParent (m_error [m_error.Count - 1].transform);
				}
				m_moveRect.Add (m_error [m_error.Count - 1]);
			}

			Vector3 theEndPos;
			if (IsCorrect) {
				theEndPos = SetPos (dot);
			} else {
				theEndPos = SetErrorPos (dot);
			}
			m_moveLine.Add (Instantiate (m_LinePrefab));
			// This reduces to end x minus the prefab width, so the "dot" child, placed one width
			// to the right, lands above the target: an end x of 2 with width 1.5 puts the line at
			// 0.5.
			float moveWidth = m_moveLine [m_moveLine.Count - 1].transform.position.x - (m_moveLine [m_moveLine.Count - 1].transform.position.x + LineWidth - theEndPos.x);
			// Each further pointer line sits 0.5 higher (4.0, 4.5, ...) so stacked lines do not
			// overlap.
			m_moveLine [m_moveLine.Count - 1].transform.position = new Vector3 (moveWidth, 3.5f + m_moveLine.Count*0.5f, 0);
			m_moveLine [m_moveLine.Count - 1].transform.Find ("dot").localPosition = new Vector3(LineWidth / m_moveLine [m_moveLine.Count - 1].transform.localScale.x, 0, 0);
			// Vertical scale is the gap from the dot down to the target over the line's height; a
			// 2-unit gap and a 0.5-unit line give a scale of 4.
			float lineHeight = Mathf.Abs (m_moveLine [m_moveLine.Count - 1].transform.Find ("dot").Find ("line").position.y - theEndPos.y) / m_moveLine [m_moveLine.Count - 1].transform.Find ("dot").Find ("line").GetComponent<Renderer> ().bounds.size.y;
			m_moveLine [m_moveLine.Count - 1].transform.Find ("dot").Find ("line").localScale = new Vector3 (1, lineHeight, 1);
			m_moveLine [m_moveLine.Count - 1].name = "moveLine";
			// Parented under the object it marks so both move together.
			m_moveLine [m_moveLine.Count - 1].transform.SetParent(m_moveRect[m_moveRect.Count - 1].transform);
			m_moveLine [m_moveLine.Count - 1].SetActive (false);

			if (IsCorrect) {
				dot [0].transform.parent.eulerAngles = TempVec3;
			}
		}
	}

	private Vector3 SetPos(List<GameObject> D){

		for (int i = 0; i < D.Count; i++) {
			float x = D[i].transform.localPosition.x;
			float y = D[i].transform.localPosition.y;
			// Rounding to 3 decimals lets coordinates that ought to match compare equal in the
			// checks below.
			x = (float)System.Math.Round(x, 3);
			y = (float)System.Math.Round(y, 3);
			D[i].transform.localPosition = new Vector3 (x, y);
		}

		float TempX1, TempY2;
		float MaxX = D[0].transform.position.x;
		float MinX = D[0].transform.position.x;
		List<GameObject> TempD = new List<GameObject> ();
		for (int i = 0; i < D.Count; i++) {
			TempD.Add (D [i]);
			if (MaxX < D [i].transform.position.x) {
				MaxX = D [i].transform.position.x;
			}
			if (MinX > D [i].transform.position.x) {
				MinX = D [i].transform.position.x;
			}
		}
		// x is the midpoint of the extreme x values; dots at -1 and 3 give 1.
		TempX1 = MinX + (MaxX - MinX) / 2;


		float TempMaxY = TempD [0].transform.position.y;
		float TempLocalXY = TempD [0].transform.position.x;
		for (int i = 0; i < TempD.Count; i++) {
			if (TempMaxY < TempD [i].transform.position.y) {
				TempMaxY = TempD [i].transform.position.y;
				TempLocalXY = TempD [i].transform.position.x;
			}
		}
		// Removes only the first dot found at the top height.
		for (int i = 0; i < TempD.Count; i++) {
			if (TempMaxY == TempD [i].transform.position.y) {
				TempD.Remove (TempD [i]);
				break;
			}
		}
		// Two dots left means a triangle: if neither shares the top corner's x, the top height is
		// used; otherwise y lies midway between the top and the chosen corner.
		if (TempD.Count == 2) {
			if (TempD [0].transform.position.x != TempLocalXY && TempD [1].transform.position.x != TempLocalXY) {
				TempY2 = TempMaxY;
			} else {
				float TempLocalXY2;
				if (Mathf.Abs (TempD [0].transform.localPosition.x) - TempLocalXY > Mathf.Abs (TempD [1].transform.localPosition.x) - TempLocalXY) {
					TempLocalXY2 = TempD [0].transform.position.y;
				} else {
					TempLocalXY2 = TempD [1].transform.position.y;
				}
				TempY2 = TempLocalXY2 + (TempMaxY - TempLocalXY2) / 2;
			}
		}else{
			// This loop keeps the highest y left, so y lies midway between the two highest
			// corners; for an unrotated square both match and y is the top edge.
			float TempMinY = TempD [0].transform.position.y;
			for (int i = 0; i < TempD.Count; i++) {
				if (TempMinY < TempD [i].transform.position.y) {
					TempMinY = TempD [i].transform.position.y;
				}
			}
			TempY2 = TempMinY + (TempMaxY - TempMinY) / 2;
		}

		return new Vector3(TempX1, TempY2, 0);
	}
	/// <summary>
	/// Returns the position of the highest dot, the first one on ties.
	/// </summary>
	private Vector3 SetErrorPos(List<GameObject> D){
		Vector3 EndPos = D [0].transform.position;
		for (int i = 0; i < D.Count; i++) {
			if (EndPos.y < D [i].transform.position.y) {
				EndPos = D [i].transform.position;
			}
		}
		return EndPos;
	}


	/// <summary>
	/// Objects named "line" are correct outlines, "error" ones are holders. Correct outlines rotate
	/// back to 0, with the 0.55 s wait only when at least one exists; then the pointer lines appear
	/// and each outline tweens onto its shape's position.
	/// </summary>
	IEnumerator MoveCorrectLienDown(){
		int TenpInt = 0;
		for (int i = 0; i < m_moveRect.Count; i++) {
			if (m_moveRect [i].name == "line") {
				TenpInt++;
				iTween.RotateTo (m_moveRect[i], iTween.Hash ("z", 0, "easeType", "linear", "time", 0.5f));
			}
		}
		if (TenpInt > 0) {
			yield return new WaitForSeconds (0.55f);
		}

		for (int i = 0; i < m_moveLine.Count; i++) {
			m_moveLine [i].SetActive (true);
		}

		for (int i = 0; i < m_moveRect.Count; i++) {
			if (m_moveRect [i].name == "line") {
				iTween.MoveTo (m_moveRect [i], iTween.Hash ("x", m_moveRect [i].transform.parent.position.x, "y", m_moveRect [i].transform.parent.position.y, "easeType", "linear",  "time", 1.1f));
			}
		}
		// Without correct outlines the error pass starts at once; otherwise a 1.5 s iTween on this
		// object with no target acts as a timer whose oncomplete calls MoveCorrectLineUp by name.
		if (TenpInt == 0) {
			StartCoroutine (MoveErrorLineDown());
		} else {
			iTween.MoveTo (gameObject, iTween.Hash ("time", 1.5f, "oncomplete", "MoveCorrectLineUp", "onCompleteTarget", gameObject));

		}

	}
	/// <summary>
	/// Lifts each correctly traced shape 5.5 units, then another 1.5 s timer calls
	/// MoveErrorLineDown by name.
	/// </summary>
	void MoveCorrectLineUp(){
		for (int i = 0; i < m_moveRect.Count; i++) {
			if (m_moveRect [i].name == "line") {
				iTween.MoveBy (m_moveRect [i].transform.parent.gameObject, iTween.Hash ("y", 5.5f, "easeType", "linear", "time", 1.1f));
			}
		}

		iTween.MoveTo (gameObject, iTween.Hash ("time", 1.5f, "oncomplete", "MoveErrorLineDown", "onCompleteTarget", gameObject));
	}

	IEnumerator MoveErrorLineDown(){

		// Drops correct outlines from m_moveRect and their shapes from the shape lists; i--
		// revisits the index that now holds the next item.
		for (int i = 0; i < m_moveRect.Count; i++) {
			if (m_moveRect [i].name == "line") {
				for (int j = 0; j < m_quadrilateral.Count; j++) {
					if (m_moveRect [i].transform.parent.gameObject == m_quadrilateral [j]) {
						m_quadrilateral.Remove (m_quadrilateral [j]);
					}
				}
				for (int j = 0; j < m_triangle.Count; j++) {
					if (m_moveRect [i].transform.parent.gameObject == m_triangle [j]) {
						m_triangle.Remove (m_triangle [j]);
					}
				}
				m_moveRect.Remove (m_moveRect [i]);
				i--;
			}
		}
		// Any shape left was not traced correctly, which fails the test and moves p_beaconMiddle
		// half a unit inside the left edge of the leftmost remaining shape lying left of the
		// beacon.
		if (m_quadrilateral.Count > 0 || m_triangle.Count > 0) {
			m_currentTestIsCorrect = false;
			float MinX = p_beaconMiddle.transform.position.x;
			for (int i = 0; i < m_quadrilateral.Count; i++) {
				if (m_quadrilateral [i].transform.position.x < MinX) {
					MinX = m_quadrilateral [i].transform.position.x - m_quadrilateral [i].GetComponent<Renderer> ().bounds.size.x / 2 + 0.5f;
				}
			}
			for (int i = 0; i < m_triangle.Count; i++) {
				if (m_triangle [i].transform.position.x < MinX) {
					MinX = m_triangle [i].transform.position.x - m_triangle [i].GetComponent<Renderer> ().bounds.size.x / 2 + 0.5f;
				}
			}
			p_beaconMiddle.transform.position = new Vector3 (MinX, 0, 0);
		}

		// With no error holders the test finishes now. Otherwise each holder visits every
		// remaining shape, dropping to its top and rising again, then flies off to y = 10; a
		// quadrilateral visit takes 2.45 s and returns to y = 3, a triangle visit takes 2.15 s and
		// rises 3 units by MoveBy.
		if (m_moveRect.Count < 1) {
			Finish ();
		} else {
			for (int i = 0; i < m_moveRect.Count; i++) {
				for (int j = 0; j < m_quadrilateral.Count; j++) {
					iTween.MoveTo (m_moveRect [i], iTween.Hash ("x", m_quadrilateral [j].transform.position.x, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds (0.8f);
					iTween.MoveTo (m_moveRect [i], iTween.Hash ("y", m_quadrilateral [j].transform.position.y + m_quadrilateral [j].GetComponent<Renderer> ().bounds.size.y, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds (1.1f);
					iTween.MoveTo (m_moveRect [i], iTween.Hash ("y", 3f, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds (0.55f);
				}
				for (int j = 0; j < m_triangle.Count; j++) {
					iTween.MoveTo (m_moveRect [i], iTween.Hash ("x", m_triangle [j].transform.position.x, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds (0.8f);
					iTween.MoveTo (m_moveRect [i], iTween.Hash ("y", m_triangle [j].transform.position.y + m_triangle [j].GetComponent<Renderer> ().bounds.size.y, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds (0.8f);
					iTween.MoveBy (m_moveRect [i], iTween.Hash ("y", 3f, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds (0.55f);

				}
				iTween.MoveTo (m_moveRect [i], iTween.Hash ("y", 10f, "easeType", "linear", "time", 0.75f));
			}

			Finish ();

		}
	}
}
