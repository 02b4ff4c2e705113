/*
 * Runs a fraction exercise over twelve squares laid out in six columns of two. Each of seven tests
 * has a fraction with denominator 2, 3, 6 or 12. Below level 2 the player selects that fraction of
 * the squares; from level 2 the squares come preselected and the player enters the matching
 * fraction. Start loads prefabs, draws the test list and builds the UI under one parent object,
 * which NewTest destroys and rebuilds. Input flows from MouseActions into MouseEnetr, MouseExit
 * and MouseDown, and a final commit tweens a copy of the fraction into place so that DrawLine can
 * check the answer and call Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class FractionEggsManager : SectionManager {
	/// <summary>
	/// Root of every per-test object (fraction text, squares, moved text, line segments), so
	/// destroying it in NewTest removes the whole test at once.
	/// </summary>
	GameObject				m_parent;
	GameObject				m_text, m_moveText, m_inputBox;
	/// <summary>
	/// Square touched on a tablet and waiting to be committed, either by the confirm button or by a
	/// release; null when nothing is pending.
	/// </summary>
	GameObject				m_iosClickObj;
	int						m_currentTest;
	/// <summary>
	/// The twelve squares, where index i holds the object named i+1, so a square's name gives how
	/// many squares lie up to and including it.
	/// </summary>
	List<GameObject>		m_rect = new List<GameObject>();
	/// <summary>
	/// Selected squares, always the leading run of m_rect; its Count is the answer DrawLine checks.
	/// </summary>
	List<GameObject>		m_sclectRect = new List<GameObject>();
	List<GameObject>		m_lineRect = new List<GameObject>();
	/// <summary>
	/// Error lists filled by DrawLine: m_errorRectD holds selected squares beyond the expected
	/// count, and m_errorRectX holds missing squares up to the expected count.
	/// </summary>
	List<GameObject>		m_errorRectX = new List<GameObject>();
	List<GameObject>		m_errorRectD = new List<GameObject>();
	bool					m_currentTestIsCorrect, m_duringAnimation;
	int						m_maxTest = 7, m_currentLevel;
	/// <summary>
	/// Per-test denominators (m_Num) and numerators (m_Num1), both of length m_maxTest and indexed
	/// by m_currentTest.
	/// </summary>
	int[]					m_Num, m_Num1;
	/// <summary>
	/// Counts fraction entries on levels 2 and up: 0 before the denominator is chosen, 1 after it.
	/// </summary>
	int						m_inputNum;
	//Vecterosity
	VectorLine				line;
	/// <summary>
	/// Reused two-point buffer for each connector line.
	/// </summary>
	Vector2[]				linePoints = new Vector2[] {Vector2.zero, Vector2.zero};
	List<VectorLine>		ListLines = new List<VectorLine>();
	//prefab
	GameObject				m_BK;
	GameObject				m_rectPrefab;
	GameObject				m_textPrefab, m_text1Prefab;
	GameObject				m_linePrefab;

	#region Functions called by Unity
	// Use this for initialization
	void Start () {
		// Order matters: InitGameVariables reads m_BK from the asset bundle, and BuildSectionUI
		// needs the prefabs, m_Num and m_currentTest.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	#endregion

	#region SectionManager implementation
	protected override void LoadAssetBundle () {
		// The loaded prefab assets are edited in place, so every instance made later already
		// carries the shared font and its material on the fraction and both digits.
		Font F = ResourceManager.Instance.defaultChineseFont;
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section2_BK");
		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Text");
		m_textPrefab.GetComponent<TextMesh>().font = F;
		m_textPrefab.GetComponent<MeshRenderer>().material = F.material;
		m_textPrefab.transform.Find("line").Find("1").GetComponent<TextMesh>().font = F;
		m_textPrefab.transform.Find("line").Find("1").GetComponent<MeshRenderer>().material = F.material;
		m_textPrefab.transform.Find("line").Find("2").GetComponent<TextMesh>().font = F;
		m_textPrefab.transform.Find("line").Find("2").GetComponent<MeshRenderer>().material = F.material;
		m_text1Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Text1");
		m_text1Prefab.GetComponent<TextMesh>().font = F;
		m_text1Prefab.GetComponent<MeshRenderer>().material = F.material;
		m_text1Prefab.transform.Find("line").Find("1").GetComponent<TextMesh>().font = F;
		m_text1Prefab.transform.Find("line").Find("1").GetComponent<MeshRenderer>().material = F.material;
		m_text1Prefab.transform.Find("line").Find("2").GetComponent<TextMesh>().font = F;
		m_text1Prefab.transform.Find("line").Find("2").GetComponent<MeshRenderer>().material = F.material;
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_rect");
		// Set on the prefab so that every instantiated square inherits the sorting order.
		m_rectPrefab.transform.Find("RedX").GetComponent<SpriteRenderer>().sortingOrder = 4;
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_line");
	}
	protected override void InitGameVariables () {
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest];
		m_Num1 = new int[m_maxTest];
		// Random.Range(0, 4) yields 0 to 3, so the denominator is 2, 3, 6 or 12.
		for (int i = 0; i < m_maxTest; i++) {
			switch(Random.Range(0, 4)){
			case 0:m_Num[i] = 2;break;
			case 1:m_Num[i] = 3;break;
			case 2:m_Num[i] = 6;break;
			case 3:m_Num[i] = 12;break;
			default:m_Num[i] = 2;break;
			}

			if(m_currentLevel == 0){
				m_Num1[i] = 1;
			}else{
				// The integer Random.Range excludes its upper bound, so the numerator runs from 1
				// to denominator−1.
				m_Num1[i] = Random.Range(1, m_Num[i]);
			}

			// Rejected draws repeat the same index by decrementing i. The numerator must divide
			// 12, so 6 allows 1 to 4 and 12 allows 1, 2, 3, 4 or 6; for example, 6 with 5 is
			// redrawn. Two consecutive tests with the same fraction are also redrawn.
			if(12%m_Num[i] != 0 || 12%m_Num1[i] != 0 || ( i>0 && m_Num[i] == m_Num[i-1] && m_Num1[i] == m_Num1[i-1] )|| m_Num[i] == 4)
				i--;
		}
		m_currentTestIsCorrect = true;
		//change background
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}
	protected override void BuildSectionUI () {
		m_parent = new GameObject ("Parent");
		// Levels 0 and 1 show the fraction and let the player pick squares; higher levels use the
		// other text prefab with blank digits that the player fills in.
		if (m_currentLevel < 2) {
			m_text = GameObject.Instantiate (m_textPrefab);
		} else {
			m_text = GameObject.Instantiate (m_text1Prefab);
		}
		m_text.transform.SetParent (m_parent.transform);
		m_inputNum = 0;
		if(m_currentLevel < 2){
			m_text.transform.Find("line").Find("1").GetComponent<TextMesh>().text = m_Num1[m_currentTest].ToString();
			m_text.transform.Find("line").Find("2").GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
		}else {
			m_text.transform.Find("line").Find("1").GetComponent<TextMesh>().text = string.Empty;
			m_text.transform.Find("line").Find("2").GetComponent<TextMesh>().text = string.Empty;
		}
		// Even indices go in the top row at y −0.25 and odd ones in the bottom row at y −2.25. The
		// column is i/2 in integer division, so i=5 lands at x = −3.45 + 2×1.38 = −0.69.
		for (int i = 0; i < 12; i ++) {
			m_rect.Add(GameObject.Instantiate(m_rectPrefab));
			if(i%2 == 0){
				m_rect[i].transform.position = new Vector3(-3.45f + i /2 * 1.38f, -0.25f, 0f);
			}else{
				m_rect[i].transform.position = new Vector3(-3.45f + i /2 * 1.38f, -2.25f, 0f);
			}
			m_rect[i].name = (i+1).ToString();
			m_rect[i].transform.SetParent(m_parent.transform);
			if(m_currentLevel < 2){
				m_rect[i].AddComponent<OnMouseAction>();
			}else{
				// From level 2 on, squares are display only, so removing their colliders stops
				// them from raising mouse events.
				Destroy(m_rect[i].GetComponent<BoxCollider2D>());
			}
		}
		
		if (m_currentLevel > 1) {
			// Preselects (12/denominator)×numerator leading squares; for 2/3 that gives 4×2 = 8.
			// This relies on m_sclectRect being empty so that index i matches the new entry.
			for (int i = 0; i < (12/m_Num[m_currentTest])*m_Num1[m_currentTest]; i ++) {
				m_rect[i].transform.Find("A").GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
				m_sclectRect.Add(m_rect[i]);
				m_sclectRect[i].transform.Find("down").gameObject.SetActive(true);
				m_sclectRect[i].GetComponent<SpriteRenderer>().enabled = false;
			}
		}
		if(ResourceManager.Instance.isTablet){
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = true;
		p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
		p_player.transform.position = new Vector3(-8.6f, -4.5f, 0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}
	protected override void MouseActions (GameObject sender, string eventString) {
		if(m_duringAnimation){return;}
		base.MouseActions (sender, eventString);
		if(p_blocked) {return;}
		if(sender == p_redo && eventString == "down") {RedoCurrentTest();}
		if(sender.transform.parent == p_statusBar.transform) {return;}
		// On tablets below level 2, a tap or enter only previews a square and turns on the confirm
		// button, and pressing confirm commits it. From level 2, a press previews, leaving the
		// object cancels, and a release commits.
		if(ResourceManager.Instance.isTablet){
			if(m_currentLevel <2){
				if(sender != p_iOSConfirmButton){
					if(eventString == "enter" || eventString == "down"){
						// Clears the previous preview before showing the new one, so only one
						// square range stays highlighted.
						if(m_iosClickObj) MouseExit(m_iosClickObj);
						m_iosClickObj = sender;
						MouseEnetr(sender);
						ChangeiOSConfirmButton(true);
					}
				}
				if(sender == p_iOSConfirmButton && eventString == "down" && m_iosClickObj){
					MouseDown(m_iosClickObj);
					ChangeiOSConfirmButton(false);
					m_iosClickObj = null;
				}
			}else {
				if(sender != p_iOSConfirmButton){
					if(eventString == "down"){
						m_iosClickObj = sender;
						MouseEnetr(m_iosClickObj);
					}
					if(eventString == "exit" && m_iosClickObj == sender){
						MouseExit(m_iosClickObj);
						m_iosClickObj = null;
					}
					if(eventString == "up" && m_iosClickObj){
						MouseDown(m_iosClickObj);
						m_iosClickObj = null;
					}
				}
			}

		}else {
			// On desktop, events map straight to preview, clear and commit.
			if(eventString == "enter") MouseEnetr(sender);
			if(eventString == "exit") MouseExit(sender);
			if(eventString == "down") MouseDown(sender);
		}
	}

	void MouseEnetr(GameObject sender){
		if (m_currentLevel < 2) {
			// Brightens every square up to the hovered one; hovering square "5" lights indices 0
			// to 4.
			int num = int.Parse(sender.name);
			for (int i = 0; i < num; i ++) {
				m_rect [i].transform.Find ("A").GetComponent<SpriteRenderer> ().color = new Color(1,1,1,1);
			}
		} else {
			sender.transform.Find("enter").gameObject.SetActive(true);
		}
	}
	void MouseExit(GameObject sender){
		if (m_currentLevel < 2) {
			// Resets all squares to half alpha, undoing any preview.
			for (int i = 0; i < m_rect.Count; i ++) {
				m_rect[i].transform.Find("A").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
			}
		} else {
			sender.transform.Find("enter").gameObject.SetActive(false);
		}
	}
	void MouseDown(GameObject sender){
		// Blocks all further input until NewTest clears the flag; only the denominator step below
		// clears it early.
		m_duringAnimation = true;
		if (m_currentLevel < 2) {
			// Clears the half-alpha preview before marking the chosen leading run as selected.
			MouseExit (sender);
			int num = int.Parse(sender.name);
			for (int i = 0;i < num;i ++) {
				m_rect [i].transform.Find ("A").GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
				m_sclectRect.Add (m_rect [i]);
				m_sclectRect [i].transform.Find ("down").gameObject.SetActive (true);
				m_sclectRect [i].GetComponent<SpriteRenderer> ().enabled = false;
			}
			// Removing colliders and handlers freezes the selection for the rest of the test.
			for (int i = 0; i < m_rect.Count; i ++) {
				Destroy (m_rect [i].GetComponent<BoxCollider2D> ());
				Destroy (m_rect [i].GetComponent<OnMouseAction> ());
			}
			// A copy of the fraction moves to the centre while the original is greyed; DrawLine is
			// named as the tween's completion target.
			m_moveText = GameObject.Instantiate (m_text.transform.Find ("line").gameObject);
			m_moveText.transform.SetParent (m_parent.transform);
			m_moveText.transform.position = m_text.transform.Find ("line").position;
			m_text.transform.Find ("line").GetComponent<SpriteRenderer> ().color = Color.gray;
			m_text.transform.Find ("line").Find ("1").GetComponent<TextMesh> ().color = Color.gray;
			m_text.transform.Find ("line").Find ("2").GetComponent<TextMesh> ().color = Color.gray;

			iTween.MoveTo (m_moveText, iTween.Hash ("x", 0, "y", 1.5f, "easeType", "linear", "time", 0.5, "oncomplete", "DrawLine", "onCompleteTarget", this.gameObject));
		} else {
			int num = int.Parse(sender.name);
			// The first entry is the denominator; it then reveals the numerator boxes.
			if (m_inputNum == 0) {
				m_inputNum ++;
				m_text.transform.Find("line").Find("2").GetComponent<TextMesh>().text = sender.name;
				m_text.transform.Find("inputDown").gameObject.SetActive(false);
				m_text.transform.Find("inputUp").Find("enter").gameObject.SetActive(false);
				m_text.transform.Find("inputUp").Find("line").gameObject.SetActive(true);
				m_text.transform.Find("inputUp").Find("box").gameObject.SetActive(true);
				for (int i = 0; i < 13; i ++) {
					// Greys and disables numerator boxes above the chosen denominator; with
					// denominator 6, boxes 7 to 12 become unusable.
					if(i > num){
						m_text.transform.Find("inputUp").Find("box").Find(i.ToString()).Find("down").gameObject.SetActive(true);
						m_text.transform.Find("inputUp").Find("box").Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
						m_text.transform.Find("inputUp").Find("box").Find(i.ToString()).GetComponent<OnMouseAction>().enabled = false;
					}
				}
				// Input is allowed again so that the numerator can be chosen.
				m_duringAnimation = false;
			}else{

				m_text.transform.Find("line").Find("1").GetComponent<TextMesh>().text = sender.name;
				m_text.transform.Find("inputUp").gameObject.SetActive(false);
				m_moveText = GameObject.Instantiate (m_text.transform.Find ("line").gameObject);
				m_moveText.transform.SetParent (m_parent.transform);
				m_moveText.transform.position = m_text.transform.Find ("line").position;
				m_text.transform.Find ("line").GetComponent<SpriteRenderer> ().color = Color.gray;
				m_text.transform.Find ("line").Find ("1").GetComponent<TextMesh> ().color = Color.gray;
				m_text.transform.Find ("line").Find ("2").GetComponent<TextMesh> ().color = Color.gray;
				
				iTween.MoveTo (m_moveText, iTween.Hash ("x", 0, "y", 1.5f, "easeType", "linear", "time", 0.5, "oncomplete", "DrawLine", "onCompleteTarget", this.gameObject));

			}

		}
		
	}
	protected override void NewTest(){
		// All lists are cleared because their objects die with m_parent, and BuildSectionUI fills
		// m_rect and m_sclectRect by index, starting from empty.
		Destroy(m_parent);
		m_rect.Clear();
		m_lineRect.Clear();
		m_sclectRect.Clear();
		m_errorRectD.Clear ();
		m_errorRectX.Clear ();
		BuildSectionUI();
		m_duringAnimation = false;
	}
	#endregion

	#region Non-overriding methods
	void RedoCurrentTest(){
		if(ResourceManager.Instance.isTablet){
			ChangeiOSConfirmButton(false);
		}
		// m_currentTest is left unchanged, so NewTest rebuilds the same fraction.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure();
	}
	
	void Finish(){
		p_player.SetActive(true);
		if(m_currentTestIsCorrect){
			m_currentTest++;
			// Progress is the share of tests passed; after the third success it is 3/7 ≈ 0.43.
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
			
		}else{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	IEnumerator DrawLine(){
		m_moveText.GetComponent<SpriteRenderer>().color = Color.gray;
		m_moveText.transform.Find("1").GetComponent<TextMesh>().color = Color.gray;
		m_moveText.transform.Find("2").GetComponent<TextMesh>().color = Color.gray;
		
		yield return new WaitForSeconds(0.25f);
		m_moveText.transform.Find("2").GetComponent<TextMesh>().color = Color.white;
		// The denominator picks the child group of m_linePrefab with the same name, which has one
		// segment per part, named 1 to d.
		int temp = int.Parse(m_moveText.transform.Find("2").GetComponent<TextMesh>().text);
		for (int i = 0; i < temp; i ++) {
			m_lineRect.Add(GameObject.Instantiate(m_linePrefab.transform.Find(temp.ToString()).Find((i+1).ToString()).gameObject));
			m_lineRect[i].transform.SetParent(m_parent.transform);
			// Each segment's local offset is shifted by its group's position to get its place in
			// the scene.
			m_lineRect[i].transform.position = new Vector3(m_lineRect[i].transform.position.x + m_linePrefab.transform.Find(temp.ToString()).position.x, m_lineRect[i].transform.position.y + m_linePrefab.transform.Find(temp.ToString()).position.y, 0f);
		}
		// Draws a line from the denominator to every segment, then removes the lines after one
		// second.
		drawBundleLines (m_lineRect, m_moveText.transform.Find ("2").gameObject);
		yield return new WaitForSeconds(1f);
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		m_moveText.GetComponent<SpriteRenderer>().color = Color.gray;
		m_moveText.transform.Find("1").GetComponent<TextMesh>().color = Color.gray;
		m_moveText.transform.Find("2").GetComponent<TextMesh>().color = Color.gray;
		
		yield return new WaitForSeconds(0.25f);
		m_moveText.transform.Find ("1").GetComponent<TextMesh> ().color = Color.white;
		List<GameObject> tempList = new List<GameObject> ();
		temp = int.Parse (m_moveText.transform.Find ("1").GetComponent<TextMesh> ().text);
		// The numerator's lines go to the first n segments only, showing n of the d parts.
		for (int i = 0; i< temp; i ++) {
			tempList.Add(m_lineRect[i]);
		}
		drawBundleLines (tempList, m_moveText.transform.Find ("1").gameObject);
		yield return new WaitForSeconds(1f);
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		m_moveText.transform.Find("1").GetComponent<TextMesh>().color = Color.gray;
		// Expected square count is (12/d)×n; with 3/4 that gives 3×3 = 9, compared with the number
		// of squares selected.
		temp = (12/int.Parse(m_moveText.transform.Find("2").GetComponent<TextMesh>().text)) * int.Parse(m_moveText.transform.Find("1").GetComponent<TextMesh>().text);
		if(temp == m_sclectRect.Count){
			m_currentTestIsCorrect = true;
		}else{
			m_currentTestIsCorrect = false;
		}
		if(m_currentTestIsCorrect){
			Finish();
		}else {
			for (int i = 0; i < m_rect.Count; i ++) {
				// Selecting 9 when 6 are expected puts indices 6 to 8 in m_errorRectD; selecting 4
				// when 6 are expected puts indices 4 and 5 in m_errorRectX.
				if(temp < m_sclectRect.Count && i >= temp && i <m_sclectRect.Count ){
					m_errorRectD.Add(m_rect[i]);
				}
				if(temp > m_sclectRect.Count && i >= m_sclectRect.Count && i< temp){
					m_errorRectX.Add(m_rect[i]);
				}
			}
			if(m_errorRectD.Count > 0){
				p_beaconMiddle.transform.position = new Vector3(m_errorRectD[0].transform.position.x, 0f, 0f);
			}
			// When an X list exists it wins, but only one of the two lists can be non-empty.
			if(m_errorRectX.Count > 0){
				p_beaconMiddle.transform.position = new Vector3(m_errorRectX[0].transform.position.x, 0f, 0f);
			}
			// Five blink cycles of 0.4 seconds each toggle the marker on the erroneous squares.
			for (int i = 0; i < 5; i ++) {
				if(m_errorRectD.Count > 0){
					for (int j = 0; j < m_errorRectD.Count; j ++) {
						m_errorRectD[j].transform.Find("RedX").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.2f);
					for (int j = 0; j < m_errorRectD.Count; j ++) {
						m_errorRectD[j].transform.Find("RedX").gameObject.SetActive(true);
					}
					yield return new WaitForSeconds(0.2f);
				}
				if(m_errorRectX.Count > 0){
					for (int j = 0; j < m_errorRectX.Count; j ++) {
						m_errorRectX[j].transform.Find("RedD").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.2f);
					for (int j = 0; j < m_errorRectX.Count; j ++) {
						m_errorRectX[j].transform.Find("RedD").gameObject.SetActive(true);
					}
					yield return new WaitForSeconds(0.2f);
				}
			}
			// The wrong squares slide down to y −5.4, and Finish runs after the 0.5-second tween.
			for (int i = 0; i < m_errorRectD.Count; i ++) {
				iTween.MoveTo(m_errorRectD[i], iTween.Hash("y", -5.4f, "easeType", "linear","time",0.5));
			}
			for (int i = 0; i < m_errorRectX.Count; i ++) {
				iTween.MoveTo(m_errorRectX[i], iTween.Hash("y", -5.4f, "easeType", "linear","time",0.5));
			}
			yield return new WaitForSeconds(0.5f);
			Finish();
		}
		
	}
	void drawBundleLines (List<GameObject>t1, GameObject t2) {
		// Destroys any lines still showing, so each call leaves exactly one line per entry of t1.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for (int i = 0; i < t1.Count; i ++) {
			// Each line starts just below the digit t2 and ends at the right edge of the target's
			// "1" sprite, half its bounds width to the right of its centre.
			linePoints [0] = new Vector2 (t2.transform.position.x, t2.transform.position.y - 0.25f);
			linePoints [1] = new Vector2 (t1 [i].transform.Find ("1").position.x + t1 [i].transform.Find ("1").GetComponent<SpriteRenderer> ().bounds.size.x / 2, t1 [i].transform.Find ("1").position.y);
			line = new VectorLine ("Line", linePoints, p_defaultMaterial, 0.025f);
			line.SetColor (Color.white);
			line.Draw ();
			ListLines.Add (line);
		}
		// The canvas the lines are drawn on is switched to world space with sorting order 4, the
		// same order given to the squares' RedX marker.
		if (GameObject.Find ("VectorCanvas")) {
			GameObject obj = GameObject.Find ("VectorCanvas");
			obj.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			obj.GetComponent<Canvas> ().sortingOrder = 4;
		}
	}
	#endregion

}
