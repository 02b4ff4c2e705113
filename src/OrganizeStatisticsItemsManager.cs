/*
 * Runs a counting exercise in which several kinds of item sprites are scattered over three rows
 * and the player clicks digit buttons to enter, column by column, how many items of each kind
 * there are. Start loads the prefabs, rolls the kinds and counts for every round, then builds the
 * first round. BuildSectionUI fills the grid columns and input boxes, and SetInputBox and
 * MouseDown step through the boxes one digit at a time. After the last box, MoveObj sorts the
 * items into rows, lays out one clone per entered unit under each box, pairs clones with real
 * items and fades the matched pairs. Any unmatched item makes the round wrong, and Finish reports
 * the result; a redo rebuilds the same round from the saved positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class OrganizeStatisticsItemsManager : SectionManager {

	GameObject m_parent;
	GameObject m_grid;
	GameObject m_iosClickObj;
	List<GameObject> m_inputBox = new List<GameObject>();
	/// <summary>
	/// Per column, the scattered item objects of that column's kind, indexed like m_inputBox.
	/// </summary>
	List<List<GameObject>> m_objNum = new List<List<GameObject>>();	
	/// <summary>
	/// Items left unpaired after checking; a non-empty list at the end of MoveObj means a wrong
	/// answer.
	/// </summary>
	List<GameObject> m_error = new List<GameObject>();
	int m_currentTest;
	int m_maxTest = 7;
	/// <summary>
	/// Besides scoring, this decides whether BuildSectionUI rolls fresh positions (true) or replays
	/// m_posIndex (false, set by a redo).
	/// </summary>
	bool m_currentTestIsCorrect;
	bool m_duringAnimation;
	/// <summary>
	/// World position of each scattered item in creation order, so a redo can rebuild the same
	/// layout.
	/// </summary>
	private List<Vector3> m_posIndex = new List<Vector3>();
	int m_currentLevel;

	/// <summary>
	/// Per round, the item kind shown in each column, from 1 to 5 and distinct within a round; used
	/// as the child name looked up in the sc prefab.
	/// </summary>
	int[][] m_Num;
	/// <summary>
	/// Per round, how many items of each column's kind are scattered; this is also the correct
	/// answer for that column's box.
	/// </summary>
	int[][] m_Num1;
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Thirty candidate slots for scattered items, three rows of ten.
	/// </summary>
	Vector3[] m_pos;
	int m_clickNum;
	bool m_isDown;
	Vector2[] linePoints = { Vector2.zero, Vector2.zero };
	VectorLine line;
	Vector3 m_isPos;
	GameObject m_BK;
	GameObject m_BK1;

	GameObject m_gridPrefab;
	GameObject m_SCPrefab;
	GameObject m_inputBoxPrefab;

	void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	/// <summary>
	/// Converting with z = -camera z gives the point's distance from the camera, so the held object
	/// follows the pointer on the camera's target plane.
	/// </summary>
	void Update(){
		if(p_blocked == false && m_isDown && m_iosClickObj) {
			Vector3 screenMousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
			m_iosClickObj.transform.position = screenMousePos;
		}
	}

	protected override void LoadAssetBundle() {
		Font defaultFont = ResourceManager.Instance.defaultChineseFont;

		m_BK = p_assetBundle.LoadAsset<GameObject>("Section4_BG_1");
		m_BK1 = p_assetBundle.LoadAsset<GameObject>("Section4_BG_0");

		m_gridPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_grid");
		SetFont(m_gridPrefab.transform.Find("1_text1"), defaultFont);
		SetFont(m_gridPrefab.transform.Find("2_text1"), defaultFont);

		m_inputBoxPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_inputBox");
		SetFont(m_inputBoxPrefab.transform.Find("text"), defaultFont);
		// The input panel has ten digit buttons, named 0 to 9, each with its own label.
		for(int i = 0;i < 10;i ++) {
			SetFont(m_inputBoxPrefab.transform.Find("input").Find(i.ToString()).Find("text"), defaultFont);
		}

		m_SCPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_sc");
	}

	void SetFont(Transform T, Font font) {
		T.GetComponent<TextMesh>().font = font;
		T.GetComponent<MeshRenderer>().material = font.material;
	}

	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest][];
		for(int i = 0;i < m_maxTest;i ++) {
			// Each round has level + 2 columns, e.g. level 1 gives 3 columns.
			m_Num[i] = new int[m_currentLevel + 2];
			m_Num1[i] = new int[m_currentLevel + 2];
			for(int j = 0;j < m_Num[i].Length;j ++) {
				m_Num[i][j] = Random.Range(1, 6);
				// Levels 0 and 1 use counts from 1 to 9; higher levels use counts from 1 to 4.
				if(m_currentLevel < 2) {
					m_Num1[i][j] = Random.Range(1, 10);
				}
				else {
					m_Num1[i][j] = Random.Range(1, 5);
				}
				// If the new kind repeats an earlier column, j-- makes the outer loop roll this
				// column again, so kinds within a round stay distinct.
				for(int q = 0;q < j;q ++) {
					if(m_Num[i][j] == m_Num[i][q]) {
						j --;
					}
				}
			}
		}
		m_pos = new Vector3[30];

		int T = 0;
		for(int j = 0;j < 3;j ++) {
			for(int q = 0;q < 10;q ++) {
				// Rows sit 1.5 apart with alternating ±0.1 jitter, e.g. slot 0 is (-6.75, -1.9)
				// and slot 1 is (-5.25, -1.7).
				m_pos[T] = new Vector3(-6.75f + q * 1.5f,-1.8f - j * 1.5f +((j * 10 + q) % 2 == 0 ? -0.1f : 0.1f));
				T ++;
			}
		}
		m_currentTestIsCorrect = true;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;

		GameObject tempO;
		tempO = Instantiate(m_BK1);
		tempO.transform.position = new Vector3(0f, 5.6f, 0f);

	}

	protected override void  BuildSectionUI() {
		m_parent = new GameObject("Parent");
		List<Vector3> posZ = new List<Vector3>();
		for(int i = 0;i < m_pos.Length;i ++) {
			posZ.Add(new Vector3(m_pos[i].x, m_pos[i].y, 0));
		}
		// Positions are cleared only for a new round; after a redo they are kept and replayed
		// below.
		if(m_currentTestIsCorrect) {
			m_posIndex.Clear();
		}
		GameObject tempO = null;
		// The grid is built once and survives rounds, because NewTest destroys only m_parent.
		if(m_grid == null) {
			m_grid = Instantiate(m_gridPrefab);
			m_grid.transform.position = new Vector3(0, 2.5f, 0);
			float gridX = m_grid.GetComponent<Renderer>().bounds.size.x / 2;
			float gridY = m_grid.GetComponent<Renderer>().bounds.size.y / 2;
			// X is the width of the header column, measured from the grid's left edge to line1.
			float X = m_grid.transform.Find("line1").position.x - -gridX;
			m_grid.transform.Find("1_text1").position = new Vector3(-gridX + X / 2, m_grid.transform.position.y + gridY / 2);
			m_grid.transform.Find("2_text1").position = new Vector3(-gridX + X / 2, m_grid.transform.position.y - gridY / 2);
			// Y is the width of each item column, dividing the rest of the grid into level + 2
			// parts; level + 1 copies of line1 are added at steps of Y.
			float Y = (gridX - m_grid.transform.Find("line1").position.x) / (m_currentLevel + 2);
			for(int i = 0;i < m_currentLevel + 1;i ++) {
				tempO = Instantiate(m_grid.transform.Find("line1").gameObject);
				tempO.transform.SetParent(m_grid.transform);
				tempO.name = "line" + (i + 2).ToString();
				tempO.transform.position = new Vector3(m_grid.transform.Find("line1").position.x + (i + 1) * Y, m_grid.transform.Find("line1").position.y);
			}
		}
		// Half an item column's width, used to centre boxes and sprites between two lines.
		float tempX = (m_grid.GetComponent<Renderer>().bounds.size.x / 2 - m_grid.transform.Find("line1").position.x) / (m_currentLevel + 2) / 2;
		int T = 0;
		for(int i = 0;i < m_Num[m_currentTest].Length;i ++) {
			m_inputBox.Add(Instantiate(m_inputBoxPrefab));
			// The box is named with the correct count for its column.
			m_inputBox[i].name = m_Num1[m_currentTest][i].ToString();
			m_inputBox[i].transform.position = new Vector3(m_grid.transform.Find("line" + (i + 1).ToString()).position.x + tempX, m_grid.transform.Find("2_text1").position.y);
			m_inputBox[i].transform.SetParent(m_parent.transform);
			// Keeps the digit panel within x -3..3, while its index marker stays above the box
			// itself.
			if(m_inputBox[i].transform.Find("input").position.x < -3) {
				m_inputBox[i].transform.Find("input").position = new Vector3(-3, m_inputBox[i].transform.Find("input").position.y);
				m_inputBox[i].transform.Find("input").Find("index").position = new Vector3(m_inputBox[i].transform.position.x, m_inputBox[i].transform.Find("input").Find("index").position.y);
			}
			if(m_inputBox[i].transform.Find("input").position.x > 3) {
				m_inputBox[i].transform.Find("input").position = new Vector3(3, m_inputBox[i].transform.Find("input").position.y);
				m_inputBox[i].transform.Find("input").Find("index").position = new Vector3(m_inputBox[i].transform.position.x, m_inputBox[i].transform.Find("input").Find("index").position.y);
			}
			tempO = Instantiate(m_SCPrefab.transform.Find(m_Num[m_currentTest][i].ToString()).gameObject);
			tempO.transform.localScale = new Vector3(0.75f, 0.75f);
			tempO.transform.SetParent(m_parent.transform);
			tempO.transform.position = new Vector3(m_grid.transform.Find("line" + (i + 1).ToString()).position.x + tempX, m_grid.transform.Find("1_text1").position.y);
			tempO.GetComponent<SpriteRenderer>().sortingOrder = 6;
			m_objNum.Add(new List<GameObject>());
			// Scatters m_Num1 items of this column's kind.
			for(int j = 0;j < m_Num1[m_currentTest][i];j ++) {
				tempO = Instantiate(m_SCPrefab.transform.Find(m_Num[m_currentTest][i].ToString()).gameObject);
				tempO.name = m_Num[m_currentTest][i].ToString();
				tempO.transform.SetParent(m_parent.transform);
				if(m_currentLevel > 1) {
					tempO.transform.localScale = new Vector3(0.75f, 0.75f);
				}
				m_objNum[i].Add(tempO);
				if(m_currentTestIsCorrect == false) {
					// T walks m_posIndex in the same column-then-item order in which the first
					// build appended it.
					m_objNum[i][m_objNum[i].Count - 1].transform.position = m_posIndex[T];
					T ++;
				}
				else {
					int tempJ = UnityEngine.Random.Range(0, posZ.Count);
					m_posIndex.Add(new Vector3(posZ[tempJ].x, posZ[tempJ].y));
					// Removing the used slot keeps any two items from sharing a position.
					posZ.Remove(posZ[tempJ]);
					m_objNum[i][m_objNum[i].Count - 1].transform.position = m_posIndex[m_posIndex.Count - 1];
				}
			}
		}
		m_clickNum = 0;
		SetInputBox();
		m_currentTestIsCorrect = true;
		p_player.transform.position = new Vector3(-9f, -4f, 0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}
	/// <summary>
	/// Opens the next unanswered box and makes its digit buttons clickable; once every box is
	/// answered, input is locked and the check animation starts.
	/// </summary>
	void SetInputBox() {
		if(m_clickNum < m_inputBox.Count) {
			m_inputBox[m_clickNum].transform.Find("1").gameObject.SetActive(true);
			m_inputBox[m_clickNum].transform.Find("2").gameObject.SetActive(false);
			m_inputBox[m_clickNum].transform.Find("input").gameObject.SetActive(true);
			for(int i = 0;i < 10;i ++) {
				m_inputBox[m_clickNum].transform.Find("input").Find(i.ToString()).gameObject.AddComponent<OnMouseAction>();
			}
		}
		else {
			m_duringAnimation = true;
			StartCoroutine(MoveObj());
		}
	}
	protected override void MouseActions(GameObject sender, string eventString) {
		if(m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);
		if(p_blocked == true) return;
		if(sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}
		// Ignores clicks on status bar children apart from redo.
		if(sender.transform.parent == p_statusBar.transform) return;
		if (ResourceManager.Instance.isTablet)
		{
			// On tablets a press only highlights and remembers the button, and the value is
			// committed on release; leaving the button first cancels it.
			if (eventString == "down")
			{
				if(m_iosClickObj)
				{
					MouseExit(m_iosClickObj);
				}
				m_iosClickObj = sender;
				MouseEnter(sender);
			}
			if(eventString == "exit" && m_iosClickObj && sender == m_iosClickObj)
			{
				MouseExit(sender);
				m_iosClickObj = null;
			}
			if(eventString == "up" && m_iosClickObj)
			{
				MouseDown(m_iosClickObj);
				m_iosClickObj = null;
			}
		}
		else {
			if(eventString == "enter") {
				MouseEnter(sender);
			}
			if(eventString == "exit") {
				MouseExit(sender);
			}
			if(eventString == "down") {
				MouseDown(sender);
			}
		}
	}

	void MouseEnter(GameObject sender) {
		sender.transform.Find("enter").gameObject.SetActive(true);
	}
	void MouseExit(GameObject sender) {
		sender.transform.Find("enter").gameObject.SetActive(false);
	}
	void MouseDown(GameObject sender) {
		// sender is a digit button, so its name is the digit entered.
		m_inputBox[m_clickNum].transform.Find("text").GetComponent<TextMesh>().text = sender.name;
		m_inputBox[m_clickNum].transform.Find("input").gameObject.SetActive(false);
		m_inputBox[m_clickNum].transform.Find("1").gameObject.SetActive(false);
		m_clickNum ++;
		SetInputBox();
	}

	protected override void NewTest() {
		// Destroying m_parent removes every box, item and clone of the round, so the lists are
		// cleared to match.
		Destroy(m_parent);
		m_inputBox.Clear();
		m_objNum.Clear();
		m_error.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
	}
	void RedoCurrentTest() {
		if(ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}
		// Marks the round incorrect so the rebuild reuses the saved layout.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	void Finish() {
		p_player.SetActive(true);
		if(m_currentTestIsCorrect == true){
			m_currentTest ++;                  
			// Fraction of rounds completed, e.g. 3 of 7 gives about 0.43.
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	IEnumerator MoveObj() {
		for(int i = 0;i < m_objNum.Count;i ++) {
			for(int j = 0;j < m_objNum[i].Count;j ++) {
				// With fewer than 4 columns, rows are spaced 1.5 apart; with more, items use 1.2
				// and rows 1.1 so everything fits.
				if(m_objNum.Count < 4) {
					iTween.MoveTo(m_objNum[i][j], iTween.Hash("x", -6.75f + j * 1.5f, "y", -1.8f - i * 1.5f, "easeType", "linear", "time", 1f));
				}
				else {
					iTween.MoveTo(m_objNum[i][j], iTween.Hash("x", -6.75f + j * 1.2f, "y", -1.65f - i * 1.1f, "easeType", "linear", "time", 1f));
				}
			}
		}
		// Waits slightly longer than the 1 s tweens so the rows have settled.
		yield return new WaitForSeconds(1.1f);
		List<GameObject> moveObj = new List<GameObject>();
		for(int i = 0;i < m_inputBox.Count;i ++) {
			moveObj.Clear();
			int tempI = int.Parse(m_inputBox[i].transform.Find("text").GetComponent<TextMesh>().text);
			for(int j = 0;j < tempI;j ++) {
				moveObj.Add(Instantiate(m_objNum[i][0]));
				moveObj[j].transform.SetParent(m_parent.transform);
				moveObj[j].transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
				// Clones are centred under the box 1.15 apart, e.g. 3 clones under x = 0 land at
				// -1.15, 0 and 1.15.
				moveObj[j].transform.position = new Vector3(m_inputBox[i].transform.position.x - 1.15f * (tempI - 1) / 2 + 1.15f * j, m_inputBox[i].transform.position.y - 1.6f);
				// If the row would start left of -6, it starts at -6 instead.
				if(m_inputBox[i].transform.position.x - 1.15f * (tempI - 1) / 2 < -6) {
					moveObj[j].transform.position = new Vector3(-6f + 1.15f * j, m_inputBox[i].transform.position.y - 1.6f);
				}
				// If it would end right of 6, the whole row shifts left by the overflow: box x = 5
				// with 4 clones ends at 6.725, so it moves 0.725 left.
				if(m_inputBox[i].transform.position.x + 1.15f * (tempI - 1) / 2 > 6) {
					float temp = m_inputBox[i].transform.position.x + 1.15f * (tempI - 1) / 2 - 6;
					moveObj[j].transform.position = new Vector3(m_inputBox[i].transform.position.x - 1.15f * (tempI - 1) / 2 + 1.15f * j - temp, m_inputBox[i].transform.position.y - 1.6f);
				}
			}
			if(tempI != 0) {
				drawBundleLines(moveObj, m_inputBox[i]);
				yield return new WaitForSeconds(1f);

				VectorLine.Destroy(ListLines);
				ListLines.Clear();

				// Clones pair one to one with row items; surplus clones line up after the row's
				// first item and count as errors.
				if(moveObj.Count >= m_objNum[i].Count) {
					for(int j = 0;j < moveObj.Count;j ++) {
						if(j < m_objNum[i].Count) {
							iTween.MoveTo(moveObj[j], iTween.Hash("x", m_objNum[i][j].transform.position.x, "y", m_objNum[i][j].transform.position.y, "easeType", "linear", "time", 1f));
							if(m_currentLevel < 2)
								iTween.ScaleTo(moveObj[j], iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 1f));
						}
						else {
							iTween.MoveTo(moveObj[j], iTween.Hash("x", m_objNum[i][0].transform.position.x + j * (m_currentLevel < 2 ? 1.5f : 1.2f), "y", m_objNum[i][0].transform.position.y, "easeType", "linear", "time", 1f));
							if(m_currentLevel < 2)
								iTween.ScaleTo(moveObj[j], iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 1f));
							m_error.Add(moveObj[j]);
						}
					}
				}
				else {
					// Too few clones: the row items left unpaired count as errors.
					for(int j = 0;j < m_objNum[i].Count;j ++) {
						if(j < moveObj.Count) {
							iTween.MoveTo(moveObj[j], iTween.Hash("x", m_objNum[i][j].transform.position.x, "y", m_objNum[i][j].transform.position.y, "easeType", "linear", "time", 1f));
							if(m_currentLevel < 2)
								iTween.ScaleTo(moveObj[j], iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 1f));
						}
						else {
							m_error.Add(m_objNum[i][j]);
						}
					}
				}
				yield return new WaitForSeconds(1f);
				// Fades every paired item and clone, leaving only errors visible.
				bool tempB = false;
				for(int j = 0;j < m_objNum[i].Count;j ++) {
					tempB = false;
					for(int k = 0;k < m_error.Count;k ++) {
						if(m_objNum[i][j] == m_error[k]) {
							tempB = true;
						}
					}
					if(tempB == false) {
						iTween.ColorTo(m_objNum[i][j], iTween.Hash("a", 0f, "easeType", "linear", "time", 1f));
					}
				}
				for(int j = 0;j < moveObj.Count;j ++) {
					tempB = false;
					for(int k = 0;k < m_error.Count;k ++) {
						if(moveObj[j] == m_error[k]) {
							tempB = true;
						}
					}
					if(tempB == false) {
						iTween.ColorTo(moveObj[j], iTween.Hash("a", 0f, "easeType", "linear", "time", 1f));
					}
				}
				yield return new WaitForSeconds(1.1f);
			}
			else {
				// An answer of 0 draws no clones, so every item in the row is an error.
				for(int j = 0;j < m_objNum[i].Count;j ++) {
					m_error.Add(m_objNum[i][j]);
				}
			}
		}
		if(m_error.Count > 0) {
			m_currentTestIsCorrect = false;
			// Highlights each error and picks the leftmost one to place the beacon and player
			// beside it, with player y no lower than -4.
			GameObject tempO = m_error[0];
			for(int i = 0;i < m_error.Count;i ++) {
				m_error[i].transform.Find("enter").gameObject.SetActive(true);
				if(tempO.transform.position.x > m_error[i].transform.position.x) {
					tempO = m_error[i];
				}
			}
			p_beaconMiddle.transform.position = new Vector3(tempO.transform.position.x - tempO.GetComponent<Renderer>().bounds.size.x / 2 + 0.5f, 0, 0);
			p_player.transform.position = new Vector3(-9, tempO.transform.position.y < -4 ? -4 : tempO.transform.position.y);
		}
		else {
			m_currentTestIsCorrect = true;
		}
		Finish();
	}
	/// <summary>
	/// Draws a line from just below the box to the top of each clone, replacing any earlier lines;
	/// the colour follows the first box's text.
	/// </summary>
	void drawBundleLines(List<GameObject> t1, GameObject t2) {
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for(int i = 0; i < t1.Count; i++) {
			linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y - 0.4f);
			linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y + t1[i].GetComponent<Renderer>().bounds.size.y / 2);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
			line.SetColor(m_inputBox[0].transform.Find("text").GetComponent<TextMesh>().color);
			line.Draw();
			ListLines.Add(line);
		}
		// Puts the Vectrosity canvas in world space with sorting order 10 so the lines appear
		// among the sprites.
		if(GameObject.Find("VectorCanvas")) {
			GameObject tempO = GameObject.Find("VectorCanvas");
			tempO.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			tempO.GetComponent<Canvas>().sortingOrder = 10;
		}
	}
}
