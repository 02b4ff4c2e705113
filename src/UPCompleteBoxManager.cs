/*
 * Runs one section of a counting game: each test shows a target block built from a columns-by-rows
 * grid with some extra rects added beside it and some grayed out, and the player must rebuild that
 * count. Start loads the prefabs and rolls every test in InitGameVariables, and BuildSectionUI
 * then lays out the target block at the bottom and the answer area at the top. Below level 2 the
 * player picks a count from a 30-cell grid; from level 2 on the player picks a sign, and FoundRect
 * animates the equation into an answer grid. Either path ends in MoveRect, which pairs answer
 * rects with target rects, then PlayerGo or MoveErrorRect, then Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class UPCompleteBoxManager : SectionManager {

	private GameObject m_parent;
	private GameObject m_equation;
	private GameObject m_tip;
	private GameObject m_tipSign;
	private GameObject m_lineLeft;
	private GameObject m_lineDown;
	private GameObject m_lineLeftUp;
	private GameObject m_lineDownUp;
	private GameObject m_error;
	/// <summary>
	/// Tablet only: the object currently previewed and waiting for confirmation or release.
	/// </summary>
	private GameObject m_iosClickObj;

	private int m_maxTest = 7;	//The number of tests within this section
	/// <summary>
	/// Index into the per-test arrays below; also the progress count passed on in Finish.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when the player commits an answer and cleared only by NewTest, so input stays locked for
	/// the whole animation.
	/// </summary>
	private bool m_duringAnimation;

	/// <summary>
	/// The player's answer rects; MoveRect compares their count with m_rectDown.
	/// </summary>
	private List<GameObject> m_rect = new List<GameObject>();
	/// <summary>
	/// Target rects: the grid in index order, minus the grayed ones, followed by the added ones.
	/// </summary>
	private List<GameObject> m_rectDown = new List<GameObject>();
	/// <summary>
	/// Rects for the shown difference, added to or removed from m_rect by FoundRect.
	/// </summary>
	private List<GameObject> m_testRect = new List<GameObject>();
	/// <summary>
	/// Rects that had no partner in MoveRect; MoveErrorRect drops them.
	/// </summary>
	private List<GameObject> m_errors = new List<GameObject>();

	private int m_currentLevel;
	/// <summary>
	/// Per test: column count (3 or 4), row count (4 or 5), added count and grayed count, each 0 to
	/// 5.
	/// </summary>
	private int[] m_Num;
	private int[] m_Num1;
	private int[] m_Num2;
	private int[] m_Num3;
	/// <summary>
	/// Per test: distinct grid indices, in 0 to columns times rows minus 1, beside which a rect is
	/// added (m_jia) or which are grayed out (m_jian).
	/// </summary>
	private int[][] m_jia;
	private int[][] m_jian;
	/// <summary>
	/// Rect pitch in world units; grids are laid out with rectSize - 0.02 spacing.
	/// </summary>
	private float m_rectSize;

	private GameObject m_BK;
	private GameObject m_BK_Up;
	private GameObject m_BKsPrefab;
	private GameObject m_equationPrefab;
	private GameObject m_rectPrefab;
	private GameObject m_tipPrefab;
	private GameObject m_tipSignPrefab;
	private GameObject m_lineLeftPrefab;
	private GameObject m_lineDownPrefab;

	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2[] linePoints = { Vector2.zero, Vector2.zero };
	VectorLine line;

	/// <summary>
	/// Order matters: prefabs must be loaded before InitGameVariables reads m_rectPrefab and m_BK,
	/// and the tests must be rolled before BuildSectionUI indexes them.
	/// </summary>
	void Start() {

		//Build the common part of the UI
		BuildCommonUI();

		//Load Asset Bundle
		LoadAssetBundle();

		//Initialize game variables
		InitGameVariables();

		//Set the progress to 0
		m_currentTest = 0;

		//Build the UI of the section
		BuildSectionUI();
	}

	void Update() {

	}

	//Get prefabs from AssetBundle
	protected override void LoadAssetBundle() {

		// Each TextMesh on the prefabs gets this font and the font's own material so the glyphs
		// render; instances inherit the settings.
		Font kaiti = ResourceManager.Instance.defaultChineseFont;

		m_BK = p_assetBundle.LoadAsset<GameObject>("Section2_BK");
		m_BK_Up = p_assetBundle.LoadAsset<GameObject>("Section2_BK_0");
		m_BKsPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_BKs");

		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_rect");

		m_tipPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_tip");
		m_tipPrefab.transform.Find("num").GetComponent<TextMesh>().font = kaiti;
		m_tipPrefab.transform.Find("num").GetComponent<MeshRenderer>().material = kaiti.material;

		m_lineLeftPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_lineLeft");
		m_lineLeftPrefab.transform.Find("text").GetComponent<TextMesh>().font = kaiti;
		m_lineLeftPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = kaiti.material;

		m_lineDownPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_lineDown");
		m_lineDownPrefab.transform.Find("text").GetComponent<TextMesh>().font = kaiti;
		m_lineDownPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = kaiti.material;

		m_tipSignPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_tipSign");
		m_tipSignPrefab.transform.Find("jia").Find("text").GetComponent<TextMesh>().font = kaiti;
		m_tipSignPrefab.transform.Find("jian").Find("text").GetComponent<TextMesh>().font = kaiti;
		m_tipSignPrefab.transform.Find("jia").Find("text").GetComponent<MeshRenderer>().material = kaiti.material;
		m_tipSignPrefab.transform.Find("jian").Find("text").GetComponent<MeshRenderer>().material = kaiti.material;

		m_equationPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_equation");
		// Every direct child of the equation prefab is expected to carry a TextMesh and
		// MeshRenderer.
		foreach (Transform o in m_equationPrefab.transform) {
			o.GetComponent<TextMesh>().font = kaiti;
			o.GetComponent<MeshRenderer>().material = kaiti.material;
		}
	}

	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest];
		m_Num1 = new int[m_maxTest];
		m_Num2 = new int[m_maxTest];
		m_Num3 = new int[m_maxTest];
		m_jia = new int[m_maxTest][];
		m_jian = new int[m_maxTest][];

		// Rolls all tests up front; the loop may step back to roll a test again.
		for (int i = 0; i < m_maxTest; i++) {
			// Random.Range with ints excludes the max, so columns are 3 or 4 and rows 4 or 5; a
			// pair equal to the previous test's pair is rolled again.
			do {
				m_Num[i] = Random.Range(3, 5);
				m_Num1[i] = Random.Range(4, 6);
			}
			while (i > 0 && m_Num[i] == m_Num[i - 1] && m_Num1[i] == m_Num1[i - 1]);
			// Level 0 adds and grays nothing; levels 1 and 2 do only one of the two, each half the
			// time (0 to 4 out of 0 to 9); level 3 and up may do both.
			if (m_currentLevel == 0) {
				m_Num2[i] = 0;
				m_Num3[i] = 0;
			}
			else if (m_currentLevel < 3) {
				if (Random.Range(0, 10) < 5) {
					m_Num2[i] = 0;
					m_Num3[i] = Random.Range(0, 6);
				}
				else {
					m_Num2[i] = Random.Range(0, 6);
					m_Num3[i] = 0;
				}
			}
			else {
				m_Num2[i] = Random.Range(0, 6);
				m_Num3[i] = Random.Range(0, 6);
			}
			// A duplicate index steps j back so the same slot is rolled again; at most one earlier
			// entry can match because earlier entries are distinct.
			m_jia[i] = new int[m_Num2[i]];
			for (int j = 0; j < m_Num2[i]; j++) {
				m_jia[i][j] = Random.Range(0, m_Num[i] * m_Num1[i]);
				for (int a = 0; a < j; a++) {
					if (m_jia[i][a] == m_jia[i][j]) {
						j--;
					}
				}
			}
			m_jian[i] = new int[m_Num3[i]];
			for (int j = 0; j < m_Num3[i]; j++) {
				m_jian[i][j] = Random.Range(0, m_Num[i] * m_Num1[i]);
				for (int a = 0; a < j; a++) {
					if (m_jian[i][a] == m_jian[i][j]) {
						j--;
					}
				}
			}
			// Rolls the test again if the target count would exceed 30, the size of the clickable
			// grid.
			if (m_Num[i] * m_Num1[i] + m_Num2[i] - m_Num3[i] > 30) {
				i--;
			}
		}

		// The 0.01 margin makes the grid pitch (rectSize - 0.02) one hundredth of a unit less than
		// the rect width, so neighbours overlap slightly.
		m_rectSize = m_rectPrefab.transform.Find("rect").GetComponent<Renderer>().bounds.size.x + 0.01f;

		m_currentTestIsCorrect = true;

		// Swaps the scene background sprite and adds the upper background pieces; these are not
		// under m_parent, so NewTest keeps them.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		GameObject BK_Up = Object.Instantiate(m_BK_Up);
		BK_Up.transform.position = new Vector3(0, 5.6f, 0);
		GameObject BK_Fs = Object.Instantiate(m_BKsPrefab);
	}

	protected override void BuildSectionUI() {

		m_parent = new GameObject("Parent");

		//Add orange rects
		for (int i = 0; i < m_Num[m_currentTest] * m_Num1[m_currentTest]; i++) {
			m_rectDown.Add(Object.Instantiate(m_rectPrefab));
			m_rectDown[i].transform.SetParent(m_parent.transform);
			m_rectDown[i].name = i.ToString();
			// Fills rows left to right from the bottom: with 4 columns, index 6 is column 2 (6 %
			// 4) of row 1 (6 / 4).
			m_rectDown[i].transform.position = new Vector3(-m_Num[m_currentTest] * m_rectSize / 2 + (m_rectSize - 0.02f) * (i % m_Num[m_currentTest]), -4.5f + (m_rectSize - 0.02f) * (i / m_Num[m_currentTest]), 0);
			m_rectDown[i].transform.Find("orange").gameObject.SetActive(true);
			m_rectDown[i].transform.Find("rect").gameObject.SetActive(false);
		}
		//Add rows and columns
		m_lineDown = Object.Instantiate(m_lineDownPrefab);
		// The column marker spans from just left of the first rect to just right of the last rect
		// of the bottom row, and is labelled with the column count.
		m_lineDown.transform.position = new Vector3(m_rectDown[0].transform.position.x - 0.4f, m_rectDown[0].transform.position.y - 0.6f, 0);
		m_lineDown.transform.Find("R").transform.position = new Vector3(m_rectDown[m_Num[m_currentTest] - 1].transform.position.x + 0.4f, m_rectDown[0].transform.position.y - 0.6f, 0);
		// The line child is scaled so its length fills the space between the end caps, 0.32 less
		// than the cap distance.
		float temp = (m_lineDown.transform.Find("R").localPosition.x - 0.32f) / m_lineDown.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
		m_lineDown.transform.Find("line").localScale = new Vector3(temp, 1, 1);
		m_lineDown.transform.SetParent(m_parent.transform);
		m_lineDown.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
		m_lineDown.transform.Find("text").position = new Vector3(m_lineDown.transform.Find("line").position.x + m_lineDown.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2, m_lineDown.transform.Find("text").position.y, 0);

		// Both markers are built before rects are added or removed, so index 0 and the last index
		// still refer to the bottom-left and top-right grid rects.
		m_lineLeft = Object.Instantiate(m_lineLeftPrefab);
		m_lineLeft.transform.position = new Vector3(m_rectDown[0].transform.position.x - 0.6f, m_rectDown[0].transform.position.y - 0.4f, 0);
		m_lineLeft.transform.Find("R").transform.position = new Vector3(m_rectDown[0].transform.position.x - 0.6f, m_rectDown[m_rectDown.Count - 1].transform.position.y + 0.4f, 0);
		temp = (m_lineLeft.transform.Find("R").position.y - m_lineLeft.transform.Find("L").position.y - 0.32f) / m_lineLeft.transform.Find("line").GetComponent<Renderer>().bounds.size.y;
		m_lineLeft.transform.Find("line").localScale = new Vector3(temp, 1, 1);
		m_lineLeft.transform.SetParent(m_parent.transform);
		m_lineLeft.transform.Find("text").GetComponent<TextMesh>().text = m_Num1[m_currentTest].ToString();
		m_lineLeft.transform.Find("text").position = new Vector3(m_lineLeft.transform.Find("text").position.x, m_lineLeft.transform.Find("line").position.y + m_lineLeft.transform.Find("line").GetComponent<Renderer>().bounds.size.y / 2, 0);

		//Add more rects
		for (int i = 0; i < m_Num2[m_currentTest]; i++) {
			for (int j = 0; j < m_rectDown.Count; j++) {
				// Grid rects are named by their index, so the rolled index finds its rect by name;
				// added rects are named "R" plus a number and never match.
				if (m_jia[m_currentTest][i].ToString() == m_rectDown[j].name) {
					m_rectDown.Add(Object.Instantiate(m_rectPrefab));
					m_rectDown[m_rectDown.Count - 1].transform.SetParent(m_parent.transform);
					m_rectDown[m_rectDown.Count - 1].name = "R" + i.ToString();
					// Each added rect sits one grid width to the right of its grid rect, forming a
					// second partial block beside the grid.
					m_rectDown[m_rectDown.Count - 1].transform.position = new Vector3(m_rectDown[j].transform.position.x + (m_rectSize - 0.02f) * m_Num[m_currentTest], m_rectDown[j].transform.position.y, 0);
					m_rectDown[m_rectDown.Count - 1].transform.Find("orange").gameObject.SetActive(true);
					m_rectDown[m_rectDown.Count - 1].transform.Find("rect").gameObject.SetActive(false);
				}
			}
		}
		//Remove some rects
		for (int i = 0; i < m_Num3[m_currentTest]; i++) {
			for (int j = 0; j < m_rectDown.Count; j++) {
				// The grayed rect stays visible but leaves the list, so m_rectDown.Count becomes
				// the target count.
				if (m_jian[m_currentTest][i].ToString() == m_rectDown[j].name) {
					m_rectDown[j].transform.Find("gray").gameObject.SetActive(true);
					m_rectDown[j].transform.Find("orange").gameObject.SetActive(false);
					m_rectDown.Remove(m_rectDown[j]);
				}
			}
		}

		// Below level 2 the player answers by picking a count; from level 2 on by picking the sign
		// of the difference.
		if (m_currentLevel < 2) {
			//Add rects for clicking
			for (int i = 0; i < 30; i++) {
				m_rect.Add(Object.Instantiate(m_rectPrefab));
				m_rect[i].transform.SetParent(m_parent.transform);
				m_rect[i].name = i.ToString();
				// Ten per row going downward from y 3.5; a cell's name is its index, and hovering
				// cell k previews k + 1 rects.
				m_rect[i].transform.position = new Vector3(-10 * m_rectSize / 2 + m_rectSize * (i % 10), 3.5f - m_rectSize * (i / 10), 0);
				m_rect[i].AddComponent<BoxCollider2D>().size = new Vector2(m_rectSize, m_rectSize);
				m_rect[i].AddComponent<OnMouseAction>();
			}
		}
		else {
			//Add teaser
			m_equation = Object.Instantiate(m_equationPrefab);
			m_equation.transform.position = new Vector3(0, 2, 0);
			m_equation.transform.SetParent(m_parent.transform);
			m_equation.transform.Find("text1").GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
			m_equation.transform.Find("text2").GetComponent<TextMesh>().text = m_Num1[m_currentTest].ToString();
			// Only the size of the difference between added and grayed counts is shown; the player
			// supplies the sign.
			int num = Mathf.Abs(m_Num2[m_currentTest] - m_Num3[m_currentTest]);
			m_equation.transform.Find("text3").GetComponent<TextMesh>().text = num.ToString();

			m_tipSign = Object.Instantiate(m_tipSignPrefab);
			m_tipSign.transform.position = new Vector3(0, 2.35f, 0);
			m_tipSign.transform.SetParent(m_parent.transform);

			for (int i = 0; i < m_Num[m_currentTest] * m_Num1[m_currentTest]; i++) {
				m_rect.Add(Object.Instantiate(m_rectPrefab));
				m_rect[i].transform.SetParent(m_parent.transform);
				m_rect[i].name = i.ToString();
				// The answer grid mirrors the target grid's layout above it and stays hidden until
				// FoundRect reveals it.
				m_rect[i].transform.position = new Vector3(-m_Num[m_currentTest] * m_rectSize / 2 + (m_rectSize - 0.02f) * (i % m_Num[m_currentTest]), 0.4f + (m_rectSize - 0.02f) * (i / m_Num[m_currentTest]), 0);
				m_rect[i].transform.Find("rect").gameObject.SetActive(true);
				m_rect[i].transform.Find("enter").gameObject.SetActive(true);
				m_rect[i].SetActive(false);
			}

			//Add rows and columns
			m_lineDownUp = Object.Instantiate(m_lineDownPrefab);
			m_lineDownUp.transform.position = new Vector3(m_rect[0].transform.position.x - 0.4f, m_rect[0].transform.position.y - 0.6f, 0);
			m_lineDownUp.transform.Find("R").transform.position = new Vector3(m_rect[m_Num[m_currentTest] - 1].transform.position.x + 0.4f, m_rect[0].transform.position.y - 0.6f, 0);
			temp = (m_lineDownUp.transform.Find("R").localPosition.x - 0.32f) / m_lineDownUp.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
			m_lineDownUp.transform.Find("line").localScale = new Vector3(temp, 1, 1);
			m_lineDownUp.transform.SetParent(m_parent.transform);
			m_lineDownUp.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
			m_lineDownUp.transform.Find("text").position = new Vector3(m_lineDownUp.transform.Find("line").position.x + m_lineDownUp.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2, m_lineDownUp.transform.Find("text").position.y, 0);
			m_lineDownUp.SetActive(false);
			m_lineLeftUp = Object.Instantiate(m_lineLeftPrefab);
			m_lineLeftUp.transform.position = new Vector3(m_rect[0].transform.position.x - 0.6f, m_rect[0].transform.position.y - 0.4f, 0);
			m_lineLeftUp.transform.Find("R").transform.position = new Vector3(m_rect[0].transform.position.x - 0.6f, m_rect[m_rect.Count - 1].transform.position.y + 0.4f, 0);
			temp = (m_lineLeftUp.transform.Find("R").position.y - m_lineLeftUp.transform.Find("L").position.y - 0.32f) / m_lineLeftUp.transform.Find("line").GetComponent<Renderer>().bounds.size.y;
			m_lineLeftUp.transform.Find("line").localScale = new Vector3(temp, 1, 1);
			m_lineLeftUp.transform.SetParent(m_parent.transform);
			m_lineLeftUp.transform.Find("text").GetComponent<TextMesh>().text = m_Num1[m_currentTest].ToString();
			m_lineLeftUp.transform.Find("text").position = new Vector3(m_lineLeftUp.transform.Find("text").position.x + 0.6f, m_lineLeftUp.transform.Find("line").position.y + m_lineLeftUp.transform.Find("line").GetComponent<Renderer>().bounds.size.y / 2, 0);
			// After its label is placed, the row marker is moved to the right of the answer grid.
			m_lineLeftUp.transform.position = new Vector3(m_rect[m_Num[m_currentTest] - 1].transform.position.x + 0.6f, m_rect[0].transform.position.y - 0.4f, 0);
			m_lineLeftUp.SetActive(false);

			//Add some rects for adding or subtracting
			for (int i = 0; i < num; i++) {
				m_testRect.Add(Object.Instantiate(m_rectPrefab));
				m_testRect[i].transform.SetParent(m_parent.transform);
				m_testRect[i].name = "E" + i.ToString();
				// Placed in a row at x -6, where FoundRect slides the equation.
				m_testRect[i].transform.position = new Vector3(-6 + m_rectSize * i, 3.5f, 0);
				m_testRect[i].transform.Find("rect").gameObject.SetActive(true);
				m_testRect[i].transform.Find("enter").gameObject.SetActive(true);
				m_testRect[i].SetActive(false);
			}
		}

		//Reset game play variables
		m_currentTestIsCorrect = true;

		p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
		p_player.transform.position = new Vector3(-9, -5, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	protected override void MouseActions(GameObject sender, string eventString) {
		// Any event during an answer animation is ignored, including redo.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);
		if (p_blocked) {
			return;
		}
		if (sender == p_redo) {
			if (eventString == "down" && !m_duringAnimation) {
				RedoCurrentTest();
			}
		}
		// Other status bar items are handled by the base class only.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		//If it's iOS, the operation will be a little different
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				// Below level 2 hovering or pressing previews a count and waits for the confirm
				// button.
				if (m_currentLevel < 2) {
					if (eventString == "enter" || eventString == "down") {
						if (m_iosClickObj) {
							MouseExit(m_iosClickObj);
						}
						m_iosClickObj = sender;
						MouseEnter(sender);
						ChangeiOSConfirmButton(true);
					}
				}
				else {
					// From level 2 on, press previews a sign, leaving it cancels, and releasing on
					// it commits without the confirm button.
					if (eventString == "down") {
						if (m_iosClickObj) {
							MouseExit(m_iosClickObj);
						}
						MouseEnter(sender);
						m_iosClickObj = sender;
					}
				    if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj) {
						MouseExit(m_iosClickObj);
						m_iosClickObj = null;
					}
				    if (eventString == "up" && m_iosClickObj) {
				        MouseDown(m_iosClickObj);
						m_iosClickObj = null;
				    }
				}
			}
			// Confirm commits the previewed object and locks input.
			if (sender == p_iOSConfirmButton) {
				if (eventString == "down") {
				    MouseDown(m_iosClickObj);
					m_duringAnimation = true;
					ChangeiOSConfirmButton(false);
				}
			}
		}
		//If it's not iOS, do operations when the mouse entering, exiting and clicking
		else {
			// On desktop hover previews, leaving clears, and a click commits at once.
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

	private void MouseDown(GameObject sender) {
		m_duringAnimation = true;
		if (m_currentLevel < 2) {
			// The cell's index plus one is the count chosen, e.g. cell 12 gives 13 rects.
			int num = int.Parse(sender.name) + 1;
			m_tip.SetActive(false);
			// Colliders and mouse handlers go from the kept cells so they can't be clicked again;
			// the rest are destroyed, and i steps back because Remove shifts the list.
			for (int i = 0; i < m_rect.Count; i++) {
				Destroy(m_rect[i].GetComponent<BoxCollider2D>());
				Destroy(m_rect[i].GetComponent<OnMouseAction>());
				if (i < num) {
					m_rect[i].transform.Find("enter").gameObject.SetActive(true);
				}
				else {
					Destroy(m_rect[i]);
					m_rect.Remove(m_rect[i]);
					i--;
				}
			}
			// The tween gives no destination, so it only serves as a 0.5-second timer that names
			// MoveRect as its oncomplete callback.
			iTween.MoveTo(gameObject, iTween.Hash(
				"time", 0.5f, 
				"oncomplete", "MoveRect",
				"onCompleteTarget", gameObject
			));
		}
		else {
			sender.transform.Find("enter").gameObject.SetActive(true);
			// The chosen sign's text moves under the equation, where FoundRect reads its "text"
			// child to tell adding from subtracting.
			GameObject objA = sender.transform.Find("text").gameObject;
			objA.transform.SetParent(m_equation.transform);
			iTween.ColorTo(m_tipSign, iTween.Hash(
				"a", 0, 
				"easeType", "linear",
				"time", 0.25f
			));
			iTween.MoveTo(objA, iTween.Hash(
				"position", m_equation.transform.position,
				"easeType", "linear",
				"time", 0.25f
			));
			StartCoroutine(FoundRect());
		}
	}

	private void MouseEnter(GameObject sender) {
		if (m_currentLevel < 2) {
			// Hovering cell k shows a tip at the cell with k + 1 and highlights the first k + 1
			// cells.
			int num = int.Parse(sender.name) + 1;
			if (!m_tip) {
				m_tip = Object.Instantiate(m_tipPrefab);
			}
			else {
				m_tip.SetActive(true);
			}
			m_tip.transform.Find("num").GetComponent<TextMesh>().text = num.ToString();
			m_tip.transform.position = sender.transform.position;
			for (int i = 0; i < num; i++) {
				m_rect[i].transform.Find("enter").gameObject.SetActive(true);
			}
		}
		else {
			sender.transform.Find("enter").gameObject.SetActive(true);
		}
	}

	private void MouseExit(GameObject sender) {
		if (m_currentLevel < 2) {
			if (m_tip) {
				m_tip.SetActive(false);
			}
			// Clears every highlight, since hover highlights a prefix of cells, not just the
			// sender.
			for (int i = 0; i < m_rect.Count; i++) {
				m_rect[i].transform.Find("enter").gameObject.SetActive(false);
			}
		}
		else {
			sender.transform.Find("enter").gameObject.SetActive(false);
		}
	}

	protected override void NewTest() {

		// Destroying m_parent removes every rect, marker and equation of the test; the error rects
		// sit under m_error and need their own Destroy.
		Destroy(m_parent);
		if (m_error) {
			Destroy(m_error);
		}
		m_rect.Clear();
		m_rectDown.Clear();
		m_errors.Clear();
		m_testRect.Clear();

		// The tip is created outside m_parent, so it survives and is only hidden.
		if (m_tip) {
			m_tip.SetActive(false);
		}

		BuildSectionUI();
		// The flag is cleared only after the new UI exists, so no input reaches a half-built test.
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
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Finish this section
	/// </summary>
	private void Finish() {

		p_player.SetActive(true);

		// Only a correct test advances m_currentTest, so a failed test is rolled out again from
		// the same slot.
		if (m_currentTestIsCorrect) {

			//Increment progress by 1
			m_currentTest++;

			//The displayed normalized progress
			float progressDisplayed = (float)m_currentTest / m_maxTest;

			//Update player and the status bar
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progressDisplayed);
		}
		else {

			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	private IEnumerator FoundRect() {
		// Each wait matches the length of the tweens started before it, so the steps play one
		// after another.
		yield return new WaitForSeconds(0.25f);
		m_equation.GetComponent<SpriteRenderer>().enabled = false;
		Destroy(m_tipSign);
		iTween.MoveTo(m_equation, iTween.Hash(
			"x", -6f,
			"easeType", "linear",
			"time", 0.75f
		));
		yield return new WaitForSeconds(1);
		m_equation.transform.Find("text1").GetComponent<TextMesh>().color = Color.blue;
		m_equation.transform.Find("text2").GetComponent<TextMesh>().color = Color.blue;
		m_equation.transform.Find("sign").GetComponent<TextMesh>().color = Color.blue;
		iTween.MoveTo(m_equation.transform.Find("text1").gameObject, iTween.Hash(
			"position", m_lineDownUp.transform.Find("text").position,
			"easeType", "linear",
			"time", 0.75f
		));
		iTween.MoveTo(m_equation.transform.Find("text2").gameObject, iTween.Hash(
			"position", m_lineLeftUp.transform.Find("text").position,
			"easeType", "linear",
			"time", 0.75f
		));
		// The multiplication sign flies to the middle answer rect and is hidden when the grid
		// appears.
		iTween.MoveTo(m_equation.transform.Find("sign").gameObject, iTween.Hash(
			"position", m_rect[m_rect.Count/2].transform.position,
			"easeType", "linear",
			"time", 0.75f
		));
		yield return new WaitForSeconds(0.75f);
		m_equation.transform.Find("sign").gameObject.SetActive(false);
		for (int i = 0; i < m_rect.Count; i++) {
			m_rect[i].SetActive(true);
		}
		m_lineDownUp.SetActive(true);
		m_lineLeftUp.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		m_equation.transform.Find("text1").gameObject.SetActive(false);
		m_equation.transform.Find("text2").gameObject.SetActive(false);
		//If the difference is zero
		if (m_equation.transform.Find("text3").GetComponent<TextMesh>().text == "0") {
			// A zero difference needs no change: the number and the operator just fade out.
			m_equation.transform.Find("text3").GetComponent<TextMesh>().color = Color.blue;
			m_equation.transform.Find("text").GetComponent<TextMesh>().color = Color.blue;
			iTween.ColorTo(m_equation.transform.Find("text3").gameObject, iTween.Hash(
				"a", 0,
				"easeType", "linear",
				"time", 0.5f
			));
			iTween.ColorTo(m_equation.transform.Find("text").gameObject, iTween.Hash(
				"a", 0,
				"easeType", "linear",
				"time", 0.5f
			));
			yield return new WaitForSeconds(0.55f);
		}
		//If the difference is not zero
		else {
			//Draw lines
			m_equation.transform.Find("text3").GetComponent<TextMesh>().color = Color.blue;
			// One line runs from the difference to each rect it stands for, shown briefly before
			// the rects appear.
			drawBundleLines(m_testRect, m_equation.transform.Find("text3").gameObject);
			yield return new WaitForSeconds(0.25f);
			for (int i = 0; i < m_testRect.Count; i++) {
				m_testRect[i].SetActive(true);
			}
			yield return new WaitForSeconds(0.25f);
			VectorLine.Destroy(ListLines);
			ListLines.Clear();
			m_equation.transform.Find("text3").gameObject.SetActive(false);
			m_equation.transform.Find("text").GetComponent<TextMesh>().color = Color.blue;
			iTween.MoveTo(m_equation.transform.Find("text").gameObject, iTween.Hash(
				"position", m_testRect[m_testRect.Count / 2].transform.position,
				"easeType", "linear",
				"time", 0.5f
			));
			yield return new WaitForSeconds(0.55f);
			m_equation.transform.Find("text").gameObject.SetActive(false);
			//If subtracting
			if (m_equation.transform.Find("text").GetComponent<TextMesh>().text == "－") {
				// The operator text "－" means subtract; any other text is treated as adding.
				for (int i = 0; i < m_testRect.Count; i++) {
					m_testRect[i].transform.Find("enter").gameObject.SetActive(false);
					// Each difference rect turns translucent red, drawn one order above, and lands
					// on the answer rect with the same index, so the first rects of the grid are
					// cancelled.
					m_testRect[i].transform.Find("rect").GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0.5f);
					m_testRect[i].transform.Find("rect").GetComponent<SpriteRenderer>().sortingOrder++;
					iTween.MoveTo(m_testRect[i], iTween.Hash(
						"position", m_rect[i].transform.position,
						"easeType", "linear",
						"time", 0.5f
					));
				}
				yield return new WaitForSeconds(0.55f);
				for (int i = 0; i < m_testRect.Count; i++) {
					iTween.ColorTo(m_testRect[i].transform.Find("rect").gameObject, iTween.Hash(
						"a", 0,
						"easeType", "linear",
						"time", 0.5f
					));
					iTween.ColorTo(m_rect[i].transform.Find("rect").gameObject, iTween.Hash(
						"a", 0,
						"easeType", "linear",
						"time", 0.5f
					));
					iTween.ColorTo(m_rect[i].transform.Find("enter").gameObject, iTween.Hash(
						"a", 0,
						"easeType", "linear",
						"time", 0.5f
					));
				}
				yield return new WaitForSeconds(0.55f);
				// Removing index i and stepping back always takes the current first entries, so
				// exactly m_testRect.Count rects leave both lists.
				for (int i = 0; i < m_testRect.Count; i++) {
					Destroy(m_testRect[i]);
					Destroy(m_rect[i]);
					m_testRect.Remove(m_testRect[i]);
					m_rect.Remove(m_rect[i]);
					i--;
				}
			}
			//If adding
			else {
				for (int i = 0; i < m_testRect.Count; i++) {
					// On adding, the difference rects join the answer while staying in m_testRect,
					// which MoveRect uses for its pauses.
					m_rect.Add(m_testRect[i]);
				}
			}
		}
		yield return new WaitForSeconds(0.25f);
		Destroy(m_equation);
		Destroy(m_lineDownUp);
		Destroy(m_lineLeftUp);
		// Both answer paths end here with m_rect holding the player's final set.
		StartCoroutine(MoveRect());
	}

	private IEnumerator MoveRect() {
		// Any count mismatch fails the test; the separate ErrorRect root holds the unpaired rects
		// so they stay behind when m_parent moves.
		if (m_rect.Count != m_rectDown.Count) {
			m_currentTestIsCorrect = false;
			m_error = new GameObject("ErrorRect");
		}
		// Too few answer rects: every target index is visited, and the targets left without a
		// partner become errors.
		if (m_rectDown.Count > m_rect.Count) {
			for (int i = 0; i < m_rectDown.Count; i++) {
				if (i < m_rect.Count) {
					// Target k = Count - 1 - i - added fills the grid part from the top-right
					// downward, then the negative cases take the added rects at their own index;
					// with Count 22 and 2 added, i 0 goes to 19, i 19 to 0, i 20 and 21 to
					// themselves.
					if (m_rectDown.Count - 1 - i - m_Num2[m_currentTest] < 0) {
						iTween.MoveTo(m_rect[i], iTween.Hash(
							"position", m_rectDown[i].transform.position,
							"easeType", "linear",
							"time", 1
						));
					}
					else {
						iTween.MoveTo(m_rect[i], iTween.Hash(
							"position", m_rectDown[m_rectDown.Count - 1 - i - m_Num2[m_currentTest]].transform.position,
							"easeType", "linear",
							"time", 1
						));
					}
					// Tweens in one group start in the same frame; the pause separates the grid
					// group from the added rects and from the rects after the player's own set.
					if (m_rectDown.Count - 1 - i - m_Num2[m_currentTest] == 0 || i == m_rect.Count - m_testRect.Count - 1) {
						yield return new WaitForSeconds(1.25f);
					}
				}
				else {
					if (m_rectDown.Count - 1 - i - m_Num2[m_currentTest] < 0) {
						// Unmatched targets use the same index mapping, so each target index is
						// visited once.
						m_rectDown[i].transform.SetParent(m_error.transform);
						m_errors.Add(m_rectDown[i]);
					}
					else {
						m_rectDown[m_rectDown.Count - 1 - i - m_Num2[m_currentTest]].transform.SetParent(m_error.transform);
						m_errors.Add(m_rectDown[m_rectDown.Count - 1 - i - m_Num2[m_currentTest]]);
					}
				}
			}
		}
		else {
			// Enough or too many answer rects: they fill targets in list order, and the surplus
			// becomes errors.
			for (int i = 0; i < m_rect.Count; i++) {
				if (i < m_rectDown.Count) {
					iTween.MoveTo(m_rect[i], iTween.Hash(
						"position", m_rectDown[i].transform.position,
						"easeType", "linear",
						"time", 1
					));
					// Pauses after the last grid target and after the last rect before the
					// difference rects.
					if (m_rectDown.Count - m_Num2[m_currentTest] - 1 == i || i == m_rect.Count - m_testRect.Count - 1) {
						yield return new WaitForSeconds(1.25f);
					}
				}
				else {
					m_rect[i].transform.SetParent(m_error.transform);
					m_errors.Add(m_rect[i]);
				}
			}
		}
		// One more second of waiting, then the success or error ending.
		if (m_currentTestIsCorrect) {
			iTween.MoveTo(gameObject, iTween.Hash(
				"time", 1,
				"oncomplete", "PlayerGo",
				"onCompleteTarget", gameObject
			));
		}
		else {
			iTween.MoveTo(gameObject, iTween.Hash(
				"time", 1,
				"oncomplete", "MoveErrorRect",
				"onCompleteTarget", gameObject
			));
		}
	}

	/// <summary>
	/// Slides the whole test up off the bottom area, then Finish records the result.
	/// </summary>
	private void PlayerGo() {
		iTween.MoveTo(m_parent, iTween.Hash(
			"y", 3f,
			"easeType", "linear",
			"time", 1,
			"oncomplete", "Finish",
			"onCompleteTarget", gameObject
		));
	}

	private void MoveErrorRect() {
		// Error rects are dropped to y -5.4, and the leftmost one's x is kept for the beacon.
		float x = m_errors[0].transform.position.x;
		for (int i = 0; i < m_errors.Count; i++) {
			iTween.MoveTo(m_errors[i], iTween.Hash(
				"y", -5.4f,
				"easeType", "linear",
				"time", 1
			));
			if (x > m_errors[i].transform.position.x) {
				x = m_errors[i].transform.position.x;
			}
		}
		// The middle beacon is placed at the leftmost error rect's x.
		p_beaconMiddle.transform.position = new Vector3(x, 0, 0);
		// Same exit as PlayerGo; the error rects stay behind because they are not under m_parent.
		iTween.MoveTo(m_parent, iTween.Hash(
			"y", 3f,
			"easeType", "linear",
			"time", 1,
			"oncomplete", "Finish",
			"onCompleteTarget", gameObject
		));
	}

	/// <summary>
	/// Replaces any lines drawn before: one blue line from just above t2 to just below each rect in
	/// t1, kept in ListLines so the caller can destroy them.
	/// </summary>
	private void drawBundleLines(List<GameObject> t1, GameObject t2) {
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for (int i = 0; i < t1.Count; i++) {
			// Starts 0.5 above the label and ends 0.4 below the rect, so the line doesn't cover
			// either.
			linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y + 0.5f);
			linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y - 0.4f);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}
		// The canvas holding the lines is switched to world space with sorting order 4 so the
		// lines are drawn in the scene with the sprites.
		if (GameObject.Find("VectorCanvas")) {
			GameObject go = GameObject.Find("VectorCanvas");
			go.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			go.GetComponent<Canvas>().sortingOrder = 4;
		}
	}
}
