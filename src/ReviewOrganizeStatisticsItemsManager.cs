/*
 * Runs a counting exercise over seven rounds: a table shows one item kind per column with an input
 * box beneath, and items of those kinds are scattered in slots below. The player enters a count
 * for each column on a digit pad, one box at a time. Once every box is filled, MoveObj sorts the
 * items into rows, lays out as many copies as each typed number, pairs copies with items and fades
 * the matched ones. Any leftover copy or item is marked and fails the round, and Finish reports
 * the result. A redo rebuilds the round with the same scattered positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Vectrosity;

public class ReviewOrganizeStatisticsItemsManager : SectionManager {
	
	// objects
	GameObject m_parent;
	GameObject m_grid;
	/// <summary>
	/// On tablets, the object currently pressed; it is highlighted on "down" and only committed as
	/// a choice on "up".
	/// </summary>
	GameObject m_iosClickObj;
	
	// game variables
	int m_currentTest;
	int m_maxTest = 7;
	bool m_currentTestIsCorrect;
	bool m_duringAnimation;
	int m_currentLevel;
	


	/// <summary>
	/// Item kind per column for each round, used as the child name looked up in the Section3_sc
	/// prefab.
	/// </summary>
	int[][] m_Num;
	/// <summary>
	/// Correct item count per column for each round; the input box for that column is named after
	/// it.
	/// </summary>
	int[][] m_Num1;
	
	/// <summary>
	/// Scatter positions in the order items were built; a redo reads them back in the same order,
	/// so each item returns to its old slot.
	/// </summary>
	List<Vector3> m_posIndex = new List<Vector3>();
	List<GameObject> m_inputBox = new List<GameObject>();
	/// <summary>
	/// Scattered items grouped by column, so m_objNum[i] holds every item of the kind shown in
	/// column i.
	/// </summary>
	List<List<GameObject>> m_objNum = new List<List<GameObject>>();
	/// <summary>
	/// Items and copies left without a partner during MoveObj, collected across all columns of the
	/// round.
	/// </summary>
	List<GameObject> m_error = new List<GameObject>();
	
	Vector3[] m_pos;

	/// <summary>
	/// Index of the input box currently being filled; once it reaches m_inputBox.Count the check
	/// animation starts.
	/// </summary>
	int m_clickNum;
	
	bool m_isDown;
	Vector3 m_isPos;

	//data structure for line configuration
	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
	
	// asset bundle
	GameObject m_BK;
	GameObject m_BK1;
	GameObject m_gridPrefab;
	GameObject m_SCPrefab;
	GameObject m_inputBoxPrefab;

	VectorLine line;

	// Use this for initialization
	void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
		
	}
	
	/// <summary>
	/// While the m_isDown flag is set, the held tablet object follows the pointer, projected onto
	/// the z = 0 plane by using the camera's distance as depth.
	/// </summary>
	void Update() {
		if(!p_blocked) {
			if(m_isDown){
				
				if (m_iosClickObj) {
					
					Vector3 tempPos = Camera.main.ScreenToWorldPoint( new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
					m_iosClickObj.transform.position = tempPos;
				}
			}
		}
		
	}
	
	
	protected override void LoadAssetBundle() {
		Font cf = ResourceManager.Instance.defaultChineseFont;
		
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section4_BG_1");
		m_BK1 = p_assetBundle.LoadAsset<GameObject>("Section4_BG_0");
		m_gridPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_grid");
		SetFont (m_gridPrefab.transform.Find ("1_text1"), cf);
		SetFont (m_gridPrefab.transform.Find ("2_text1"), cf);
		m_inputBoxPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_inputBox");
		SetFont (m_inputBoxPrefab.transform.Find ("text"), cf);
		// Each input box holds a pad of ten digit buttons named "0" to "9", and every one needs
		// the font.
		for (int i = 0; i < 10; i++) {
			SetFont (m_inputBoxPrefab.transform.Find ("input").Find(i.ToString()).Find("text"), cf);
		}
		m_SCPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_sc");
	}
	
	private void SetFont(Transform T, Font font) {
		T.GetComponent<TextMesh>().font = font;
		T.GetComponent<MeshRenderer>().material = font.material;
	}
	
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;

		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest][];
		// Each round has m_currentLevel + 2 columns; for example, level 1 gives three columns.
		for(int j = 0;j < m_maxTest;j++){
			m_Num[j] = new int[m_currentLevel + 2];
			m_Num1[j] = new int[m_currentLevel + 2];
			for (int i = 0; i < m_Num[j].Length; i++) {
				// Kinds are drawn from 1 to 5 (Random.Range with ints excludes the upper bound).
				m_Num[j][i] = Random.Range (1, 6);
				// Counts run from 1 to 9 at levels 0 and 1 and from 1 to 4 at higher levels, so
				// every column has at least one item.
				if (m_currentLevel < 2) {
					m_Num1 [j] [i] = Random.Range (1, 10);
				} else {
					m_Num1 [j] [i] = Random.Range (1, 5);
				}

				// A repeated kind steps i back so the outer loop redraws that column, keeping
				// kinds distinct within a round; with only five kinds, a round can finish only
				// with five or fewer columns.
				for(int k = 0;k < i;k++){
					if(m_Num[j][i] == m_Num[j][k]){
						i--;
					}
				}
			}
		}
		
		// Thirty scatter slots in three rows of ten: x runs from -6.75 to 6.75 in steps of 1.5,
		// and y starts at -1.8, drops 1.5 per row and is nudged by 0.1 with alternating sign. For
		// example, slot 0 is (-6.75, -1.9) and slot 1 is (-5.25, -1.7).
		m_pos = new Vector3[30];
		int index = 0;
		for (int j = 0; j < 3; j++) {
			for (int i = 0; i < 10; i++) {
				
				m_pos [index] = new Vector3 (-6.75f + (float)i * 1.5f, -1.8f - 1.5f * (float)j
				                            + ((j * 10 + i) % 2 == 0 ? -0.1f : 0.1f), 0f);
				index++;
			}
		}
		
		m_currentTestIsCorrect = true;
		
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
		GameObject temp = Instantiate (m_BK1);
		temp.transform.position = new Vector3 (0f, 5.6f, 0f);
	}
	
	protected override void BuildSectionUI() {
		m_parent = new GameObject ("Parent");
		// A working copy of the free slots; slots are removed as they are taken, so no two items
		// share one.
		List<Vector3> temPos = new List<Vector3> ();
		for (int i = 0; i < m_pos.Length; i++) {
			temPos.Add(new Vector3(m_pos[i].x,m_pos[i].y,0f));
		}
		// After a redo the flag is false, so the stored positions are kept and reused below.
		if (m_currentTestIsCorrect) {
			m_posIndex.Clear();
		}

		GameObject temp = null;
		// The grid is built once and survives NewTest, since it is not parented to m_parent.
		if (!m_grid) {
			m_grid = Instantiate (m_gridPrefab);
			m_grid.transform.position = new Vector3 (0f, 2.5f);

			// These bounds are used as world x coordinates, which relies on the grid sitting at x
			// = 0.
			float x1 = m_grid.GetComponent<Renderer>().bounds.size.x / 2f;
			float y1 = m_grid.GetComponent<Renderer>().bounds.size.y / 2f;
			// w0 is the width of the label column, from the grid's left edge to line1; both row
			// labels are centred in it.
			float w0 = m_grid.transform.Find ("line1").position.x - -x1;
			m_grid.transform.Find ("1_text1").position = new Vector3 (-x1 + w0 / 2, m_grid.transform.position.y + y1 / 2f);
			m_grid.transform.Find ("2_text1").position = new Vector3 (-x1 + w0 / 2, m_grid.transform.position.y - y1 / 2f);
			// The rest of the width is split into one column per item kind. line1 is cloned level
			// + 1 times, so line1 to line(level+2) mark the left edge of each column.
			float w1 = (x1 - m_grid.transform.Find ("line1").position.x) / (m_currentLevel + 2);
			for(int i = 0;i < m_currentLevel + 1;i ++) {
				temp = Instantiate (m_grid.transform.Find ("line1").gameObject);
				temp.transform.SetParent(m_grid.transform);
				temp.name = "line" + (i + 2);
				temp.transform.position = new Vector3 (m_grid.transform.Find ("line1").position.x + (i + 1) * w1, m_grid.transform.Find ("line1").position.y, 0f);
			}
		}
		// w2 is half a column width, added to a column's left line to reach its centre.
		float w2 = (m_grid.GetComponent<Renderer>().bounds.size.x / 2f - m_grid.transform.Find ("line1").position.x) / (m_currentLevel + 2) / 2f;
		
		int tempT = 0;
		for (int i = 0; i < m_Num [m_currentTest].Length; i++) {
			m_inputBox.Add(Instantiate (m_inputBoxPrefab));
			m_inputBox[i].name = m_Num1 [m_currentTest] [i].ToString ();
			m_inputBox[i].transform.position = new Vector3 (m_grid.transform.Find ("line" + (i + 1)).position.x + w2, m_grid.transform.Find ("2_text1").position.y);
			m_inputBox[i].transform.SetParent(m_parent.transform);
			// The digit pad is kept within x from -3 to 3, while its "index" child is moved back
			// so it still lines up with the box.
			if (m_inputBox[i].transform.Find ("input").position.x < -3) {
				m_inputBox[i].transform.Find ("input").position = new Vector3 (-3f, m_inputBox[i].transform.Find ("input").position.y);
				m_inputBox[i].transform.Find ("input").Find ("index").position = new Vector3 (m_inputBox[i].transform.position.x, m_inputBox[i].transform.Find ("input").Find ("index").position.y);
			}
			if (m_inputBox[i].transform.Find ("input").position.x > 3) {
				m_inputBox[i].transform.Find ("input").position = new Vector3 (3f, m_inputBox[i].transform.Find ("input").position.y);
				m_inputBox[i].transform.Find ("input").Find ("index").position = new Vector3 (m_inputBox[i].transform.position.x, m_inputBox[i].transform.Find ("input").Find ("index").position.y);
			}
			
			temp = Instantiate (m_SCPrefab.transform.Find ((m_Num [m_currentTest] [i]).ToString ()).gameObject);
			temp.transform.localScale = new Vector3 (0.75f, 0.75f);
			temp.transform.SetParent(m_parent.transform);
			temp.transform.position = new Vector3 (m_grid.transform.Find ("line" + (i + 1)).position.x + w2, m_grid.transform.Find ("1_text1").position.y);

			temp.GetComponent<SpriteRenderer>().sortingOrder = 6;
			m_objNum.Add(new List<GameObject>());
			// Each column gets one scattered item per unit of its correct count; at most 3 × 9 =
			// 27 items, within the 30 slots.
			for(int j = 0;j < m_Num1[m_currentTest][i];j++){
				temp = Instantiate (m_SCPrefab.transform.Find ((m_Num [m_currentTest] [i]).ToString ()).gameObject);
				temp.name = m_Num [m_currentTest] [i].ToString();
				temp.transform.SetParent(m_parent.transform);
				if(m_currentLevel > 1){
					temp.transform.localScale = new Vector3 (0.75f, 0.75f);
				}
				
				m_objNum[i].Add(temp);
				if(!m_currentTestIsCorrect){
					// On a redo, tempT walks m_posIndex in build order, restoring every item to
					// its earlier slot.
					m_objNum [i] [m_objNum [i].Count - 1].transform.position = m_posIndex [tempT];
					tempT ++;
				}else{
					int w3 = Random.Range (0,temPos.Count);
					m_posIndex.Add(new Vector3 (temPos[w3].x,temPos[w3].y,0f));
					temPos.Remove(temPos[w3]);
					m_objNum [i] [m_objNum [i].Count - 1].transform.position = m_posIndex [m_posIndex.Count-1];
				}
			}
		}
		
		m_clickNum = 0;
		SetInputBox ();
		
		// Reset here so the next rebuild picks fresh positions unless a redo clears the flag
		// again.
		m_currentTestIsCorrect = true;
		p_player.transform.position = new Vector3 (-9f, -4f, 0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}
	
	
	
	
	/// <summary>
	/// Shows the pad on the current box and makes its digit buttons clickable; when no box is left,
	/// locks input and starts the check.
	/// </summary>
	private void SetInputBox(){
		if (m_clickNum < m_inputBox.Count) {
			m_inputBox[m_clickNum].transform.Find("1").gameObject.SetActive(true);
			m_inputBox[m_clickNum].transform.Find("2").gameObject.SetActive(false);
			m_inputBox[m_clickNum].transform.Find("input").gameObject.SetActive(true);
			for (int i = 0; i < 10; i++) {
				m_inputBox [m_clickNum].transform.Find ("input").Find (i.ToString ()).gameObject.AddComponent<OnMouseAction>();
			}
		}else{
			m_duringAnimation = true;
			StartCoroutine(MoveObj());
		}
	}
	
	
	
	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation) {
			return;
		}
		
		base.MouseActions (sender, eventString);
		
		if(p_blocked) return;
		
		if(sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}
		
		// do nothing more when user clicks on status bar
		if(sender.transform.parent == p_statusBar.transform) return;

		if (ResourceManager.Instance.isTablet) {
			if (eventString == "down") {
				// if there is already a mouse down on an object then we treat the old one as mouse exit
				if(m_iosClickObj) {
					MouseExit(m_iosClickObj);
				}
				m_iosClickObj = sender;
				MouseEnter(sender);
			}

			if(eventString == "exit" && m_iosClickObj && sender == m_iosClickObj) {
				MouseExit(sender);
				m_iosClickObj = null;
			}
			
			if(eventString == "up" && m_iosClickObj) {
				MouseDown(m_iosClickObj);
				m_iosClickObj = null;
			}
		} else {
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
	
	
	private void MouseEnter(GameObject sender){
		sender.transform.Find("enter").gameObject.SetActive(true);
	}
	
	private void MouseExit(GameObject sender){
		sender.transform.Find("enter").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The digit button's name is its digit, so it becomes the box's text and is later parsed by
	/// MoveObj.
	/// </summary>
	private void MouseDown(GameObject sender){
		m_inputBox[m_clickNum].transform.Find ("text").GetComponent<TextMesh>().text = sender.name;
		m_inputBox [m_clickNum].transform.Find ("input").gameObject.SetActive (false);
		m_inputBox [m_clickNum].transform.Find ("1").gameObject.SetActive (false);
		m_clickNum++;
		SetInputBox ();
	}
	
	protected override void NewTest() {
		// Destroying m_parent removes all boxes, items and copies of the round, so the lists must
		// be cleared before rebuilding.
		Destroy (m_parent);
		m_inputBox.Clear ();
		m_objNum.Clear ();
		m_error.Clear();
		BuildSectionUI();
		
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// m_currentTest is left unchanged, and the false flag makes BuildSectionUI reuse the same
	/// layout.
	/// </summary>
	private void RedoCurrentTest() {
		if (ResourceManager.Instance.isTablet) {	
			ChangeiOSConfirmButton(false);
		}
		
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	private void Finish() {
		p_player.SetActive(true);
		
		if(m_currentTestIsCorrect) {
			m_currentTest++;
			
			// The fraction of rounds passed; for example, after the third success it is 3/7.
			float progress = ((float)m_currentTest / (float)m_maxTest);
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
		
	}
	
	
	/// <summary>
	/// Lines up the items of column i in row i: spacing is 1.5 with up to three columns, otherwise
	/// a tighter 1.2 by 1.1.
	/// </summary>
	IEnumerator MoveObj(){
		for(int i = 0;i < m_objNum.Count;i++){
			for(int j = 0;j < m_objNum[i].Count;j++){
				if(m_objNum.Count < 4){
					iTween.MoveTo(m_objNum[i][j],iTween.Hash("x",-6.75f + j * 1.5f,"y",-1.8f - i * 1.5f,"easeType","linear","time",1f));
				}else{
					iTween.MoveTo(m_objNum[i][j],iTween.Hash("x",-6.75f + j * 1.2f,"y",-1.65f - i * 1.1f,"easeType","linear","time",1f));
				}
			}
		}
		// Waits a little longer than the one-second tweens so the rows are in place.
		yield return new WaitForSeconds(1.1f);
		
		List<GameObject> moveObj = new List<GameObject>();
		for(int j = 0;j < m_inputBox.Count;j++){
			
			moveObj.Clear();
			// Every box has text by now, since MoveObj only starts after the last digit is
			// entered.
			int T = int.Parse(m_inputBox[j].transform.Find("text").GetComponent<TextMesh>().text);
			for(int i = 0;i < T;i ++){
				moveObj.Add(Instantiate(m_objNum[j][0]));
				moveObj[i].transform.SetParent(m_parent.transform);
				moveObj[i].transform.localScale = new Vector3(0.75f,0.75f,0.75f);
				// The T copies are centred 1.6 below the box with 1.15 spacing. For example, with
				// T = 3 and the box at x = 2, they go to 0.85, 2.0 and 3.15.
				moveObj[i].transform.position = new Vector3(m_inputBox[j].transform.position.x - 1.15f * (T - 1)/2f + 1.15f * i,m_inputBox[j].transform.position.y - 1.6f);
				// A row starting left of -6 is moved to start at -6. A row ending past 6 is moved
				// left by the overflow; for example, with the box at 5 and T = 3, the overflow is
				// 0.15, giving 3.7, 4.85 and 6.0.
				if(m_inputBox[j].transform.position.x - 1.15f * (T - 1)/2f < -6){
					moveObj[i].transform.position = new Vector3(-6f + 1.15f * i,m_inputBox[j].transform.position.y - 1.6f);
				}
				if(m_inputBox[j].transform.position.x + 1.15f * (T - 1)/2f > 6){
					float temp = m_inputBox[j].transform.position.x + 1.15f * (T - 1)/2f - 6f;
					moveObj[i].transform.position = new Vector3(m_inputBox[j].transform.position.x - 1.15f * (T - 1)/2f + 1.15f * i - temp,m_inputBox[j].transform.position.y - 1.6f);
				}
				
			}
			if(T != 0){
				drawBundleLines(moveObj,m_inputBox[j]);
				yield return new WaitForSeconds(1f);
				VectorLine.Destroy(ListLines);
				ListLines.Clear();
				// Copies are paired one-to-one with the sorted items. Extra copies continue the
				// row to the right of the items and count as errors.
				if(moveObj.Count >= m_objNum[j].Count){
					for(int i = 0;i < moveObj.Count;i ++){
						if(i < m_objNum[j].Count){
							iTween.MoveTo(moveObj[i],iTween.Hash("x",m_objNum[j][i].transform.position.x,"y",m_objNum[j][i].transform.position.y,"easeType","linear","time",1f));
							// At low levels the items keep full scale, so copies grow from 0.75 to
							// match them.
							if(m_currentLevel < 2){
								iTween.ScaleTo(moveObj[i],iTween.Hash("x",1f,"y",1f,"easeType","linear","time",1f));
							}
						}else{
							iTween.MoveTo(moveObj[i],iTween.Hash("x",m_objNum[j][0].transform.position.x + i * (m_currentLevel < 2 ? 1.5f:1.2f),"y",m_objNum[j][0].transform.position.y,"easeType","linear","time",1f));
							if(m_currentLevel < 2){
								iTween.ScaleTo(moveObj[i],iTween.Hash("x",1f,"y",1f,"easeType","linear","time",1f));
							}
							m_error.Add(moveObj[i]);
						}
					}
				}else{
					// With fewer copies than items, the unpaired items become the errors.
					for(int i = 0;i < m_objNum[j].Count;i ++){
						if(i < moveObj.Count){
							iTween.MoveTo(moveObj[i],iTween.Hash("x",m_objNum[j][i].transform.position.x,"y",m_objNum[j][i].transform.position.y,"easeType","linear","time",1f));
							if(m_currentLevel < 2){
								iTween.ScaleTo(moveObj[i],iTween.Hash("x",1f,"y",1f,"easeType","linear","time",1f));
							}
						}else{
							m_error.Add(m_objNum[j][i]);
						}
					}
				}
				
				yield return new WaitForSeconds(1f);
				
				// Only paired items and copies fade out; anything in m_error stays visible.
				bool tempB = false;
				for(int i = 0;i < m_objNum[j].Count;i++){
					tempB = false;
					for(int k = 0;k < m_error.Count;k++){
						if(m_objNum[j][i] == m_error[k]){
							tempB = true;
						}
					}
					if(!tempB){
						iTween.ColorTo(m_objNum[j][i],iTween.Hash("a",0f,"easeType","linear","time",1f));
					}
				}
				
				for(int i = 0;i < moveObj.Count;i++){
					tempB = false;
					for(int k = 0;k < m_error.Count;k++){
						if(moveObj[i] == m_error[k]){
							tempB = true;
						}
					}

					if(!tempB){
						iTween.ColorTo(moveObj[i],iTween.Hash("a",0f,"easeType","linear","time",1f));
					}
				}
				yield return new WaitForSeconds(1.1f);
			}else{
				// A typed zero leaves the whole column unpaired.
				for(int i = 0;i < m_objNum[j].Count;i++){
					m_error.Add(m_objNum[j][i]);
				}
			}
		}
		
		// Every error object is highlighted, and the beacon and player are placed beside the
		// leftmost one, with the player no lower than y = -4.
		if(m_error.Count > 0){
			m_currentTestIsCorrect = false;
			GameObject tempGameObj = m_error[0];
			for(int i = 0;i < m_error.Count;i++){
				m_error[i].transform.Find("enter").gameObject.SetActive(true);
				if(tempGameObj.transform.position.x > m_error[i].transform.position.x){
					tempGameObj = m_error[i];
				}
			}
			p_beaconMiddle.transform.position = new Vector3(tempGameObj.transform.position.x - tempGameObj.GetComponent<Renderer>().bounds.size.x / 2f + 0.5f,0f,0f);
			p_player.transform.position = new Vector3(-9f,tempGameObj.transform.position.y < -4f ? -4f : tempGameObj.transform.position.y ,0f);
		}else{
			m_currentTestIsCorrect = true;
		}
		
		Finish();
	}
	
	// draws lines from the input box to each item
	void drawBundleLines(List<GameObject> t1,GameObject t2){		
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for (int i = 0; i < t1.Count; i++) {
			linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y - 0.4f);
			linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y + t1[i].GetComponent<Renderer>().bounds.size.y / 2);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
			
			line.SetColor(m_inputBox[0].transform.Find ("text").GetComponent<TextMesh>().color);
			
			line.Draw();
			ListLines.Add(line);
		}
		// The Vectrosity canvas is switched to world space with sorting order 10 so the lines draw
		// among the scene's sprites.
		if(GameObject.Find("VectorCanvas")) {
			GameObject temp = GameObject.Find("VectorCanvas");
			temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			temp.GetComponent<Canvas>().sortingOrder = 10;
		}
	}
}
