/*
 * Runs a counting exercise of seven tests. In each test five numbers step evenly by 2, 5 or 10,
 * one or two of them are blanked, and the player fills each blank through a keypad, tens digit
 * first and then ones. InitGameVariables generates every test's numbers and blanks up front.
 * BuildSectionUI lays out the test at m_currentTest under one parent object. After the last blank
 * is filled, SetRect turns each number into a hanging stack of lanterns, and judge draws a
 * straight line through where the correct stack bottoms lie, drops stacks of the wrong height and
 * calls Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MakeItLinearLIManager : SectionManager {
	/// <summary>
	/// m_clickObj holds the object pressed on a tablet between its down and up events; m_lineW is
	/// the line drawn in judge.
	/// </summary>
	GameObject m_parent,m_clickObj,m_BK,m_SZ,m_lineW;
	/// <summary>
	/// m_clickNum counts digit keys pressed in the active input box: 0 before the tens digit, 1
	/// after it.
	/// </summary>
	int m_currentTest, m_currentLevel, m_clickNum;
	/// <summary>
	/// m_Num[t] holds test t's five numbers; m_hide[t] holds the indices blanked in that test,
	/// sorted ascending when there are two.
	/// </summary>
	int[][] m_Num, m_hide;
	/// <summary>
	/// m_duringAnimation blocks all mouse input from the last digit entry until NewTest.
	/// </summary>
	bool m_currentTestIsCorrect, m_duringAnimation;
	int m_maxTest = 7;
	/// <summary>
	/// Column anchors taken from the SZ instance, one per number.
	/// </summary>
	List<GameObject> m_lanternUp = new List<GameObject>();
	/// <summary>
	/// m_lantern[i] holds column i's lanterns, top first.
	/// </summary>
	List<List<GameObject>> m_lantern = new List<List<GameObject>>();
	/// <summary>
	/// For each column whose lantern count is wrong, its bottom lantern, under which the rest of
	/// that column is regrouped so it moves as one.
	/// </summary>
	List<GameObject> m_error = new List<GameObject>();
	List<GameObject> m_text = new List<GameObject>();
	/// <summary>
	/// Input boxes still open, in m_hide order; MouseDown always serves index 0.
	/// </summary>
	List<GameObject> m_input = new List<GameObject>();
	/// <summary>
	/// Height of one lantern, the vertical step used both for stacking and for placing the line.
	/// </summary>
	float m_lanternSizeY;
	GameObject m_BKPrefab, m_lanternUpPrefab, m_lanternPrefab, m_linePrefab, m_textPrefab, m_inputBoxPrefab;
#region initial
	void Start () {
		base.BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	void Update () {
	}
	protected override void LoadAssetBundle() { 
		Font font = ResourceManager.Instance.defaultChineseFont;
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_bg_0");
		m_lanternUpPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_SZ");
		m_lanternPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_rect1");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_line");
		// Set on the prefab itself, so every line instantiated in judge inherits this sorting
		// order.
		m_linePrefab.GetComponent<SpriteRenderer> ().sortingOrder = 13;
		m_textPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_text");
		SetFont(m_textPrefab.transform,font);
		m_inputBoxPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_input");
		SetFont(m_inputBoxPrefab.transform.Find("ten").Find("text"),font);
		SetFont(m_inputBoxPrefab.transform.Find("one").Find("text"),font);
		GameObject numBox = m_inputBoxPrefab.transform.Find ("input").gameObject;
		for (int i = 0; i < 10; i++)
			SetFont(numBox.transform.Find(i.ToString()).Find("text"),font);
		SetFont(numBox.transform.Find("text"),font);
	}
	/// <summary>
	/// A TextMesh draws through its MeshRenderer, so the font's own material must be assigned along
	/// with the font.
	/// </summary>
	void SetFont(Transform T,Font font){
		T.GetComponent<TextMesh>().font = font;
		T.GetComponent<MeshRenderer>().material = font.material;
	}
	protected override void InitGameVariables () {
		m_currentLevel = GameController.Instance.currentLevel;
		m_duringAnimation = false;
		m_Num = new int[m_maxTest][];
		m_hide = new int[m_maxTest][];
		for (int t = 0; t < m_maxTest; t++) {
			m_Num [t] = new int[5];
			// Maps the roll 1, 2, 3 to a step of 2, 5 or 10.
			int nS = Random.Range (1, 4);
			if (nS == 1)
				nS = 2;
			else if (nS == 2)
				nS = 5;
			else
				nS = 10;
			// Re-rolls while the step equals the previous test's first number; e.g. a previous
			// test ascending by 5 starts at 5, so a step of 5 is rolled again.
			if (t > 0) {
				while (nS == m_Num [t - 1] [0]) {
					nS = Random.Range (1, 4);
					if (nS == 1)
						nS = 2;
					else if (nS == 2)
						nS = 5;
					else
						nS = 10;
				}
			}
			// Levels 0 and 1 fix the first three tests to steps 2, 5 and 10, overriding the roll.
			if (m_currentLevel < 2) {
				if (t == 0)
					nS = 2;
				else if (t == 1)
					nS = 5;
				else if (t == 2)
					nS = 10;
			}
			int upDown = Random.Range (0, 10);
			for (int i = 0; i < 5; i++) {
				// Level 0 always ascends, level 1 always descends, and higher levels ascend when
				// upDown is 0 to 4. A step of 5 gives 5,10,15,20,25 ascending or 25,20,15,10,5
				// descending.
				if (m_currentLevel == 0 || ((upDown < 5) && m_currentLevel != 1))
					m_Num [t] [i] = nS + i * nS;
				else
					m_Num [t] [i] = nS * (5 - i);
			}
			// Levels 0 and 1 blank only the last number, level 2 blanks one random slot, and level
			// 3 and up blank two distinct slots.
			if (m_currentLevel < 3) {
				m_hide [t] = new int[1];
				if (m_currentLevel < 2)
					m_hide [t] [0] = 4;
				else
					m_hide [t] [0] = Random.Range (0, 5);
			} else {
				m_hide [t] = new int[2];
				do {
					m_hide [t] [0] = Random.Range (0, 5);
					m_hide [t] [1] = Random.Range (0, 5);
				} while (m_hide [t] [0] == m_hide [t] [1]);
			}
		}
		for (int t = 0; t < m_maxTest; t++) {
			// Sorting keeps the two blanks in slot order, since the input boxes are created and
			// served in m_hide order.
			if (m_hide [t].Length > 1 && m_hide [t] [0] > m_hide [t] [1]) {
				int r = m_hide [t] [0];
				m_hide [t] [0] = m_hide [t] [1];
				m_hide [t] [1] = r;
			}
		}
		m_lanternSizeY = m_lanternPrefab.transform.Find ("1").GetComponent<Renderer> ().bounds.size.y;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
	}
#endregion
#region new
	/// <summary>
	/// Builds the current test's objects under a fresh Parent so that NewTest can remove them all
	/// with one Destroy.
	/// </summary>
	protected override void BuildSectionUI () {
		m_parent = new GameObject ("Parent");
		m_clickNum = 0;
		m_SZ = Instantiate (m_lanternUpPrefab);
		m_SZ.transform.SetParent (m_parent.transform);
		for (int i = 0; i < m_Num [m_currentTest].Length; i++) {
			// Anchors are the SZ children named "1" to "5" and stay hidden until SetRect.
			m_lanternUp.Add (m_SZ.transform.Find ((i + 1).ToString ()).gameObject);
			m_lanternUp [i].SetActive (false);
			m_lantern.Add (new List<GameObject> ());
			m_text.Add (Instantiate (m_textPrefab));
			m_text [i].transform.position = m_lanternUp [i].transform.position;
			m_text [i].GetComponent<TextMesh>().text = m_Num [m_currentTest] [i].ToString ();
			m_text [i].transform.SetParent (m_parent.transform);
		}
		for (int i = 0; i < m_hide[m_currentTest].Length; i++) {
			m_text [m_hide [m_currentTest] [i]].GetComponent<TextMesh>().text = string.Empty;
			m_input.Add (Instantiate (m_inputBoxPrefab));
			m_input [i].transform.position = m_text [m_hide [m_currentTest] [i]].transform.position;
			// The box is parented to the blanked text, which is how MouseDown finds the TextMesh
			// to write the answer into.
			m_input [i].transform.SetParent (m_text [m_hide [m_currentTest] [i]].transform);
			GameObject arrow = m_input [i].transform.Find ("input").gameObject;
			// Keeps the keypad's x between -3 and 3 even when its column lies further out, then
			// realigns its index marker with the tens slot.
			if (arrow.transform.position.x < -3f)
				arrow.transform.position = new Vector3 (-3f, arrow.transform.position.y);
			if (arrow.transform.position.x > 3f)
				arrow.transform.position = new Vector3 (3f, arrow.transform.position.y);
			arrow.transform.Find ("index").position = new Vector3 (arrow.transform.parent.Find ("ten").position.x, arrow.transform.Find ("index").position.y);
		}
		SetButton ();
		// The test starts out counted as correct; judge decides the outcome.
		m_currentTestIsCorrect = true;
		base.ChangeiOSConfirmButton (false);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 99;
		p_player.SetActive (false);
		p_player.transform.position = new Vector3 (-9f, -4.3f, 0f);
	}
	/// <summary>
	/// Readies m_input[0] for its tens digit; called for the first box and again after each box is
	/// completed.
	/// </summary>
	void SetButton(){
		m_clickNum = 0;
		m_input [0].transform.Find("ten").Find ("white").gameObject.SetActive (true);
		m_input [0].transform.Find("ten").Find ("gray").gameObject.SetActive (false);
		m_input [0].transform.Find ("input").gameObject.SetActive(true);
		m_input [0].transform.Find ("enter").gameObject.SetActive(true);
	}
	/// <summary>
	/// Each column's count comes from its text, either the given number or the player's answer. For
	/// example, an answer of 15 builds 15 lanterns, with the bottom one at the anchor's y minus 14
	/// heights showing the label 15.
	/// </summary>
	void SetRect(){
		for (int i = 0; i < m_text.Count; i++) {
			m_lanternUp [i].SetActive (true);
			iTween.ColorTo (m_text [i], iTween.Hash ("a", 0, "easeType", "linear", "time", 0.5));
			int count = int.Parse (m_text [i].GetComponent<TextMesh>().text);
			for (int j = 0; j < count; j++) {
				if (j % 2 == 0)
					m_lantern [i].Add (Instantiate (m_lanternPrefab.transform.Find ("1").gameObject));
				else
					m_lantern [i].Add (Instantiate (m_lanternPrefab.transform.Find ("2").gameObject));
				m_lantern [i] [j].name = j.ToString ();
				m_lantern [i] [j].transform.position = new Vector3 (m_lanternUp [i].transform.position.x, m_lanternUp [i].transform.position.y - j * m_lanternSizeY, 0f);
				m_lantern [i] [j].transform.SetParent (m_parent.transform);
				m_lantern [i] [j].transform.Find ("down").Find ("num").GetComponent<TextMesh> ().text = (j + 1).ToString ();
				m_lantern [i] [j].transform.Find ("down").gameObject.SetActive (false);
				if (j == count - 1)
					m_lantern [i] [j].transform.Find ("down").gameObject.SetActive (true);
			}
		}
		// The tween lists only a time and is used for its oncomplete, which names judge after 0.5
		// s.
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "judge", "onCompleteTarget", this.gameObject));
	}
#endregion
#region mouse actions
	protected override void MouseActions (GameObject sender, string eventString) {
		if(m_duringAnimation)
			return;
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}
		// Redo acts on press. The status bar check below keeps other status bar sends out of the
		// digit handling.
		if (sender == p_redo) {
			if (eventString == "down") {
				RedoCurrentTest ();
			}
		}
		if (sender.transform.parent == p_statusBar.transform)
			return;
		// On a tablet a press highlights the object and the release acts on it; leaving that
		// object first cancels the action.
		if (ResourceManager.Instance.isTablet) {		// mouse for tablets, no over just down
			if (eventString == "down"){
				if (m_clickObj) {
					MouseExit (m_clickObj);
				}
				m_clickObj=sender;
				MouseEnetr(sender);
			}
			if (eventString == "exit" && m_clickObj) {
				if (sender == m_clickObj) {
					MouseExit (m_clickObj);
					m_clickObj = null;
				}
			}
			if (eventString == "up" && m_clickObj) {
					MouseExit (m_clickObj);
					MouseDown (m_clickObj);
				m_clickObj = null;
			}

		}
		else {		// mouse for desktops, over and down
			if (eventString == "enter")
				MouseEnetr(sender);
			if (eventString == "exit")
				MouseExit(sender);
			if (eventString == "down")
				MouseDown(sender);
		}

	}
	void MouseDown (GameObject sender) {
		// "back" undoes the tens entry: the pointer returns to the tens slot, key 0 is re-enabled
		// in case a tens 0 disabled it, and the prompt shows the tens label again.
		if (sender.name == "back") {
			m_clickNum--;
			m_input [0].transform.Find("one").Find ("white").gameObject.SetActive (false);
			m_input [0].transform.Find("one").Find ("gray").gameObject.SetActive (true);
			m_input [0].transform.Find ("input").Find("back").gameObject.SetActive(false);
			m_input [0].transform.Find("input").Find("index").position = new Vector3 (m_input [0].transform.Find("ten").position.x, m_input [0].transform.Find("input").Find ("index").position.y);
			m_input [0].transform.Find ("ten").Find ("text").GetComponent<TextMesh> ().color = Color.black;
			m_input [0].transform.Find ("input/0/text").GetComponent<TextMesh> ().color = Color.black;
			m_input [0].transform.Find ("input").Find ("0").GetComponent<OnMouseAction> ().enabled = true;
			m_input [0].transform.Find ("input").Find ("0").GetComponent<BoxCollider2D> ().enabled = true;
			m_input [0].transform.Find ("input").Find ("0").Find ("text").GetComponent<TextMesh> ().color = Color.black;
			m_input [0].transform.Find ("input").Find ("text").GetComponent<TextMesh> ().text = "十位";
		} else {
			m_clickNum++;
			if (m_clickNum == 1) {
				m_input[0].transform.Find("one").Find ("white").gameObject.SetActive (true);
				m_input[0].transform.Find("one").Find ("gray").gameObject.SetActive (false);
				m_input[0].transform.Find ("ten").Find ("text").GetComponent<TextMesh> ().text = sender.name;
				// A tens digit of 0 disables key 0, so no answer can be 0.
				if (sender.name == "0") {
					m_input[0].transform.Find ("ten").Find ("text").GetComponent<TextMesh> ().color = Color.gray;
					m_input [0].transform.Find ("input").Find ("0").GetComponent<OnMouseAction> ().enabled = false;
					m_input [0].transform.Find ("input").Find ("0").GetComponent<BoxCollider2D> ().enabled = false;
					m_input [0].transform.Find ("input").Find ("0").Find ("text").GetComponent<TextMesh> ().color = Color.gray;
				}
				else
					m_input[0].transform.Find ("ten").Find ("text").GetComponent<TextMesh> ().color = Color.black;
				m_input [0].transform.Find ("input").Find ("index").position = new Vector3 (m_input [0].transform.Find ("one").position.x, m_input [0].transform.Find ("input").Find ("index").position.y);
				m_input [0].transform.Find ("input").Find ("back").gameObject.SetActive (true);
				m_input [0].transform.Find ("input").Find ("back").Find ("enter").gameObject.SetActive (false);
				m_input [0].transform.Find ("input").Find ("text").GetComponent<TextMesh> ().text = "个位";
			} else {
				// Tens "2" with ones "5" gives "25"; tens "0" with ones "7" gives "7" with no
				// leading zero, so every answer is from 1 to 99.
				string login = m_input [0].transform.Find ("ten").Find ("text").GetComponent<TextMesh> ().text;
				if (login == "0")
					login = sender.name;
				else
					login += sender.name;
				m_input [0].transform.parent.GetComponent<TextMesh> ().text = login;
				Destroy (m_input [0]);
				// Removing the box from the list makes the next box index 0 right away.
				m_input.Remove (m_input [0]);
				if (m_input.Count > 0) {
					SetButton ();
				} else {
					// Input stays locked from here until NewTest.
					m_duringAnimation = true;
					SetRect ();
				}
			}
		}
	}
	void MouseEnetr (GameObject sender) {
		sender.transform.Find ("enter").gameObject.SetActive (true);
	}
	void MouseExit (GameObject sender) {
		sender.transform.Find ("enter").gameObject.SetActive (false);
	}
#endregion
#region new test or end game
	protected override void NewTest () {
		// Destroying m_parent removes the texts, inputs, lanterns and line built for the test.
		// Because Finish advances m_currentTest only on success, a rebuild after a failure shows
		// the same numbers again.
		Destroy (m_parent);
		m_lanternUp.Clear ();
		m_lantern.Clear ();
		m_error.Clear ();
		m_text.Clear ();
		m_input.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;
	}

	void RedoCurrentTest () {
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	void Finish () {
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// For example, after the third success this is 3/7, about 0.43.
			float percentageComplete = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess (percentageComplete);
		}
		else {
			base.UpdatePlayerOnFailure ();
			base.UpdateStatusBarOnFailure ();
		}
	}
#endregion
#region do
	IEnumerator judge(){
		//find error
		for(int i=0;i<m_Num[m_currentTest].Length;i++){
			// Only blanked columns can fail, because the others were built from their correct
			// text.
			if(m_lantern[i].Count!=m_Num[m_currentTest][i]){
				for(int j=m_lantern[i].Count-1;j>=0;j--){
					// The bottom lantern becomes the group root, and the anchor and the other
					// lanterns are reparented under it.
					if(j==m_lantern[i].Count-1){
						m_error.Add(m_lantern[i][j]);
						m_lanternUp[i].transform.SetParent(m_error[m_error.Count-1].transform);
					}
					else
						m_lantern[i][j].transform.SetParent(m_error[m_error.Count-1].transform);
				}
			}
		}
		//build line
		m_lineW = Instantiate (m_linePrefab);
		m_lineW.transform.SetParent (m_parent.transform);
		// A is where the first column's bottom lies when correct: the column top minus its number
		// times the lantern height.
		m_lineW.transform.position = new Vector3(m_lantern[0][0].transform.position.x,m_lantern[0][0].transform.position.y-m_Num[m_currentTest][0]*m_lanternSizeY,0f);
		Vector3 A = new Vector3(m_lantern[0][0].transform.position.x,m_lantern[0][0].transform.position.y - (float)m_Num[m_currentTest][0] * m_lanternSizeY,0f);//燈籠要從第一個
		// B does the same for the last column. Because the numbers step evenly, every correct
		// column's bottom lies on AB. Each column has at least one lantern, so index 0 exists.
		Vector3 B = new Vector3(m_lantern[m_Num[m_currentTest].Length-1][0].transform.position.x,m_lantern[0][0].transform.position.y - (float)m_Num[m_currentTest][m_Num[m_currentTest].Length-1] * m_lanternSizeY,0f);
		// Scale factor equals the length of AB divided by the line's width, measured before its x
		// scale is shrunk.
		float ScX = Vector3.Distance(B,A)/m_lineW.GetComponent<SpriteRenderer>().bounds.size.x;
		Vector3 v3 = B-A;
		v3.Normalize();
		float rotZ=Mathf.Atan2(v3.y,v3.x)*Mathf.Rad2Deg;
		m_lineW.transform.rotation = Quaternion.Euler (0, 0, rotZ);
		m_lineW.transform.localScale = new Vector3(0.01f,1,1);
		// The line grows from 1% to full length over 1 s, and the 1.1 s wait lets it finish.
		iTween.ScaleTo(m_lineW, iTween.Hash("x", ScX, "easeType", "linear", "time",1f));
		yield return new WaitForSeconds(1.1f);
		if (m_error.Count > 0) {
			m_currentTestIsCorrect = false;
			for(int i=0;i<m_error.Count;i++)
				iTween.MoveTo (m_error[i], iTween.Hash ("y", - 10f / 2 + 0.3f, "easeType", "linear", "time", 1f));
			yield return new WaitForSeconds (1f);
			// The beacon goes to the first wrong stack's x, less half its width, plus 0.5.
			p_beaconMiddle.transform.position = new Vector3 (m_error [0].transform.position.x - m_error [0].GetComponent<Renderer> ().bounds.size.x / 2f + 0.5f, 0f, 0f);
		} else {
			m_currentTestIsCorrect = true;
		}
		Finish ();
	}
#endregion
}
