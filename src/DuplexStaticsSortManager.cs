/*
 * Runs a counting exercise over seven tests. Each test scatters figures of one or two shapes in
 * three or four colours across a grid, the player enters a digit for each shape-and-colour group,
 * and an animation then counts the figures and checks each answer. Start rolls all test data and
 * builds the first test. Digit presses go from MouseActions through MouseDown to SetInputBox,
 * which opens the next box or, after the last one, starts MoveObj. The MoveObj coroutines advance
 * group by group via m_loopNum and end in Finish. NewTest destroys everything under m_parent and
 * rebuilds.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class DuplexStaticsSortManager:SectionManager  {
	#region Private GameObjects
    /// <summary>
    /// Root of everything built for one test (frame, figures, counters), so NewTest can destroy it
    /// all with one Destroy.
    /// </summary>
    GameObject m_parent;
	GameObject m_kuang;
	/// <summary>
	/// Figures per answer group, indexed the same way as m_inputBox, m_inputNum and m_Num1 of the
	/// current test.
	/// </summary>
	List<List<GameObject>> m_moveObj = new List<List<GameObject>>(); 
	List<GameObject> m_inputBox = new List<GameObject>();
	/// <summary>
	/// The frame slots whose TextMesh receives the player's digit; the animation compares against
	/// these texts.
	/// </summary>
	List<GameObject> m_inputNum = new List<GameObject>();
	/// <summary>
	/// Button pressed but not yet released on tablets; the digit is committed only on release.
	/// </summary>
	GameObject m_iosClickObj;
	/// <summary>
	/// Counter text objects spawned by MoveObj, one per group already animated, so index m_loopNum
	/// is the newest.
	/// </summary>
	List<GameObject> m_loopObj = new List<GameObject>();
	#endregion
	#region Private GameVariables
	int m_currentTest;
	int m_maxTest = 7;
	bool m_currentTestIsCorrect;
	bool m_duringAnimation;
	/// <summary>
	/// Figure positions of the current test in creation order, kept so a retry shows the same
	/// layout.
	/// </summary>
	List<Vector3> m_posIndex = new List<Vector3>();
	int m_currentLevel;
	int[][] m_Num;
	int[][] m_Num1;
	int[][] m_color;
	Vector3[] m_pos;
	/// <summary>
	/// Index of the input box awaiting a digit; reaching m_inputBox.Count starts the animation.
	/// </summary>
	int m_clickNum;
	int m_loopNum;
	#endregion
	#region Private Assets
    GameObject m_BK;
    GameObject m_BK1;
	GameObject m_SCPrefab;
	GameObject m_inputBoxPrefab;
	GameObject m_kuang1Prefab;
	GameObject m_kuang2Prefab;
	GameObject m_kuang3Prefab;
	#endregion

	void Start () {
		BuildCommonUI();
		// Must run before InitGameVariables, which reads m_BK and m_BK1.
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update () {
		
	}
	#region Load AssetBundle
	protected override void LoadAssetBundle() {
		Font mFont = ResourceManager.Instance.defaultChineseFont;
		m_BK  = p_assetBundle.LoadAsset<GameObject>("Section2_bj_0");
		m_BK1  = p_assetBundle.LoadAsset<GameObject>("Section2_bj_1");
		m_SCPrefab  = p_assetBundle.LoadAsset<GameObject>("Section1_SC");
		m_inputBoxPrefab  = p_assetBundle.LoadAsset<GameObject>("Section2_inputBox");
		m_kuang1Prefab  = p_assetBundle.LoadAsset<GameObject>("Section2_kuang1");
		m_kuang2Prefab  = p_assetBundle.LoadAsset<GameObject>("Section2_kuang2");
		m_kuang3Prefab  = p_assetBundle.LoadAsset<GameObject>("Section2_kuang3");
		//Special Case input box
		for (int i=0;i<10;i++){
			// The input pad holds ten digit buttons named "0" to "9"; MouseDown later uses the
			// button name as the entered answer.
			SetFont (m_inputBoxPrefab.transform.Find("input").Find(i.ToString()).Find("text"),mFont);
		}
		SetFont (m_kuang1Prefab.transform.Find("text0"),mFont);
		SetFont (m_kuang1Prefab.transform.Find("text1"),mFont);
		SetFont (m_kuang1Prefab.transform.Find("1_0"),mFont);
		SetFont (m_kuang1Prefab.transform.Find("1_1"),mFont);
		SetFont (m_kuang1Prefab.transform.Find("1_2"),mFont);
		SetFont (m_kuang2Prefab.transform.Find("text4"),mFont);
		SetFont (m_kuang2Prefab.transform.Find("text5"),mFont);
		SetFont (m_kuang3Prefab.transform.Find("text4"),mFont);
		SetFont (m_kuang3Prefab.transform.Find("text5"),mFont);
		for (int i = 1; i < 4; i++) {
			SetFont (m_kuang2Prefab.transform.Find("text"+i.ToString()),mFont);
			SetFont (m_kuang2Prefab.transform.Find("1_"+i.ToString()),mFont);
			SetFont (m_kuang2Prefab.transform.Find("2_"+i.ToString()),mFont);
			SetFont (m_kuang3Prefab.transform.Find("text"+i.ToString()),mFont);
			SetFont (m_kuang3Prefab.transform.Find("1_"+i.ToString()),mFont);
			SetFont (m_kuang3Prefab.transform.Find("2_"+i.ToString()),mFont);
		}
		SetFont (m_kuang3Prefab.transform.Find("1_4"),mFont);
		SetFont (m_kuang3Prefab.transform.Find("2_4"),mFont);
	}
	void SetFont(Transform T ,Font font){
		// The renderer material is replaced together with the font, since a TextMesh draws through
		// its font's material.
		T.GetComponent<TextMesh> ().font = font;
		T.GetComponent<MeshRenderer> ().material = font.material;
	}
	#endregion

	#region Build&Init
	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int [m_maxTest][];
		m_Num1 = new int[m_maxTest][];
		m_color  = new int[m_maxTest][];
		for (int i = 0; i < m_maxTest; i++) {
			// Level 0 uses one shape per test, higher levels two; level 2 also gets a fourth
			// colour below.
			m_Num[i] = new int[m_currentLevel==0?1:2];
			for (int j = 0; j < m_Num[i].Length; j++) {
				// Shapes are drawn from 0 to 7 without repeats: on a clash j is decremented so the
				// outer loop redraws that slot.
				m_Num [i] [j] = Random.Range (0, 8);
				for (int k = 0; k < j; k++) {
					if (m_Num [i] [j] == m_Num [i] [k])
						j--;
				}
			}
			m_color[i] = new int[m_currentLevel<2?3:4];
			for(int j=0;j<m_color[i].Length;j++){
				m_color[i][j] = Random.Range (0,4);
				for (int k = 0; k < j; k++) {
					if (m_color [i] [j] == m_color [i] [k])
						j--;
				}
			}
			// One expected count per shape-and-colour pair, each 1 to 5 (Random.Range excludes the
			// upper bound). At most 8 groups times 5 gives 40 figures, which fits the 44 grid
			// positions.
			m_Num1[i] = new int[m_Num[i].Length*m_color[i].Length];
			for (int j = 0; j < m_Num1[i].Length; j++) {
				m_Num1[i][j] = Random.Range (1,6);
			}
		}
		m_pos = new Vector3[11*4];
		int index = 0;
		for (int i = 0; i < 4; i++) {
			for (int j = 0; j <= 10; j++) {
				// Grid of 4 rows by 11 columns, 1.2 apart, with alternate cells nudged 0.1 up or
				// down. For example, index 12 (row 1, column 1) gives x = -4.8 and y = -1.2 - 0.1
				// = -1.3, or -1.6 on levels above 0.
				m_pos[index] = new Vector3 (-6 + j * 1.2f, -i * 1.2f + (index%2==0?-0.1f:0.1f) - (m_currentLevel>0?0.3f:0), 0);
				index++;
			}
		}
		m_currentTestIsCorrect = true;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
        GameObject tempBK1 = Instantiate(m_BK1);
        tempBK1.transform.position = new Vector3(0, 5.6f, 0);
	}
	protected override void BuildSectionUI(){
		m_parent = new GameObject ("Parent");
		m_clickNum = 0;
		m_loopNum = 0;
		List<Vector3> posTemp = new List<Vector3>();
		for (int i = 0; i < m_pos.Length; i++) {
			posTemp.Add(new Vector3(m_pos[i].x,m_pos[i].y,0));
		}
		// After a wrong answer or redo the old positions stay, and the figures below reuse them in
		// the same order.
		if (m_currentTestIsCorrect)
			m_posIndex.Clear ();
		GameObject tempSC = null;
		if (m_currentLevel == 0) {
			m_kuang = Instantiate (m_kuang1Prefab);
			for (int i = 0; i < 3; i++) {
				// Level 0 frame: slots "0_0" to "0_2" show the test's single shape in each of its
				// three colours.
				m_kuang.transform.Find ("0_" + i.ToString ()).GetComponent<SpriteRenderer> ().sprite = m_SCPrefab.transform.Find (m_Num [m_currentTest] [0].ToString ()).Find (m_color [m_currentTest] [i].ToString ()).GetComponent<SpriteRenderer> ().sprite;
			}
		} else if (m_currentLevel == 1) {
			m_kuang = Instantiate (m_kuang2Prefab);
		} else {
			m_kuang = Instantiate (m_kuang3Prefab);
		}
		if (m_currentLevel != 0) {
			for (int i = 1; i <= m_color [m_currentTest].Length; i++) {
				// Other levels: the slots "0_1" onward take the colour's sprite from the prefab
				// child "8", and the row headers "1_0" and "2_0" show each shape using its child
				// "4".
				m_kuang.transform.Find ("0_" + i.ToString ()).GetComponent<SpriteRenderer> ().sprite = m_SCPrefab.transform.Find ("8").Find (m_color [m_currentTest] [i - 1].ToString ()).GetComponent<SpriteRenderer> ().sprite;
			}
			m_kuang.transform.Find ("1_0").GetComponent<SpriteRenderer> ().sprite = m_SCPrefab.transform.Find (m_Num [m_currentTest] [0].ToString ()).Find ("4").GetComponent<SpriteRenderer>().sprite;
			m_kuang.transform.Find ("2_0").GetComponent<SpriteRenderer> ().sprite = m_SCPrefab.transform.Find (m_Num [m_currentTest] [1].ToString ()).Find ("4").GetComponent<SpriteRenderer>().sprite;
		}
		m_kuang.transform.position = new Vector3 (0, 3);
		m_kuang.transform.SetParent (m_parent.transform);
		
		int indexTemp = 0;
		for (int i = 0; i < m_Num1[m_currentTest].Length; i++) {
			// Groups run colour-fastest. With 4 colours, i = 5 gives worldIndex 1 and ColorIndex
			// 1, so the box goes into slot "2_2".
			int worldIndex = i / m_color [m_currentTest].Length;
			int ColorIndex = i % m_color [m_currentTest].Length;
			m_inputBox.Add (Instantiate (m_inputBoxPrefab));
			if (m_currentLevel == 0) {
				m_inputBox [i].transform.position = m_kuang.transform.Find ("1_" + i).position;
				m_inputBox [i].transform.SetParent (m_kuang.transform.Find ("1_" + i));
				m_inputNum.Add (m_kuang.transform.Find ("1_" + i).gameObject);
			} else {
				m_inputBox [i].transform.position = m_kuang.transform.Find ((worldIndex + 1).ToString () + "_" + (ColorIndex + 1).ToString ()).position;
				m_inputBox [i].transform.SetParent (m_kuang.transform.Find ((worldIndex + 1).ToString () + "_" + (ColorIndex + 1).ToString ()));
				m_inputNum.Add (m_kuang.transform.Find ((worldIndex + 1).ToString () + "_" + (ColorIndex + 1).ToString ()).gameObject);
			}
			m_moveObj.Add(new List<GameObject>());
			for (int j = 0; j < m_Num1 [m_currentTest] [i]; j++) {
				tempSC = Instantiate (m_SCPrefab.transform.Find (m_Num [m_currentTest] [worldIndex].ToString ()).Find (m_color [m_currentTest] [ColorIndex].ToString ()).gameObject);
				// The collider is removed so scattered figures never receive clicks meant for the
				// digit buttons.
				Destroy (tempSC.GetComponent<BoxCollider2D>());
				tempSC.transform.localScale = new Vector3 (0.6f, 0.6f);
				tempSC.transform.SetParent (m_parent.transform);
				m_moveObj[i].Add(tempSC);
				if (!m_currentTestIsCorrect) {
					m_moveObj [i] [j].transform.position = m_posIndex [indexTemp];
					indexTemp++;
				} else {
					// Draws positions without replacement from posTemp so no two figures share a
					// cell.
					int temp = Random.Range (0, posTemp.Count);
					m_posIndex.Add (new Vector3 (posTemp [temp].x, posTemp[temp].y, 0));
					posTemp.Remove (posTemp [temp]);
					m_moveObj [i] [j].transform.position = m_posIndex [m_posIndex.Count - 1];
				}
			}
		}
		SetInputBox();
		// Reset only after the layout has used the flag, so the next build makes a fresh layout
		// unless a redo or failure clears it again.
		m_currentTestIsCorrect = true;
		p_player.SetActive(false);
		p_player.transform.position = new Vector3(-9,-4);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}
	void SetInputBox(){
		//进入动画阶段
		if(m_clickNum<m_inputBox.Count){
			m_inputBox[m_clickNum].transform.Find("enter").gameObject.SetActive(true);
			m_inputBox[m_clickNum].transform.Find("input").gameObject.SetActive(true);
			//check input position
			if (m_inputBox[m_clickNum].transform.Find("input").position.x>3.5f){
				m_inputBox[m_clickNum].transform.Find("input").position = new Vector3(3.5f,m_inputBox[m_clickNum].transform.Find("input").position.y);
				m_inputBox[m_clickNum].transform.Find("input").Find("index").position = new Vector3(m_inputBox[m_clickNum].transform.Find("input").parent.position.x,m_inputBox[m_clickNum].transform.Find("input").Find("index").position.y);
			}
			if (m_inputBox[m_clickNum].transform.Find("input").position.x<-3.5f){
				m_inputBox[m_clickNum].transform.Find("input").position = new Vector3(-3.5f,m_inputBox[m_clickNum].transform.Find("input").position.y);
				m_inputBox[m_clickNum].transform.Find("input").Find("index").position = new Vector3(m_inputBox[m_clickNum].transform.Find("input").parent.position.x,m_inputBox[m_clickNum].transform.Find("input").Find("index").position.y);
			}
			
		}else{
			//开始动画效果
			m_duringAnimation = true;
			MoveObj();
		}
	}
    #endregion
    #region Actions
	protected override void MouseActions(GameObject sender, string eventString){
		// Ignores all input while figures are being counted.
		if(m_duringAnimation)
			return;
		base.MouseActions (sender, eventString);
		if(p_blocked)
			return;
		if(sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}
		if(sender.transform.parent == p_statusBar.transform){
			return;
		}
		if(ResourceManager.Instance.isTablet){
			if(eventString == "down"){
				// On tablets a press only highlights; pressing another button first clears the old
				// highlight.
				if(m_iosClickObj){
					MouseExit(m_iosClickObj);
				}
				m_iosClickObj = sender;
				MouseEnter(sender);
			}
			if(eventString=="exit" && m_iosClickObj && sender == m_iosClickObj){
				MouseExit(sender);
				m_iosClickObj = null;
			}
			// Releasing commits the button remembered from the press, not the object under the
			// finger.
			if(eventString == "up" && m_iosClickObj){
				MouseExit(m_iosClickObj);
				MouseDown(m_iosClickObj);
				m_iosClickObj = null;
			}
		}else{
			if(eventString == "enter"){
				MouseEnter(sender);
			}
			if(eventString == "down"){
				MouseDown(sender);
			}
			if(eventString == "exit"){
				MouseExit(sender);
			}
		}
	}
	#region Mouse Response
	void MouseEnter(GameObject sender){
		sender.transform.Find("enter").gameObject.SetActive(true);
	}
	void MouseExit(GameObject sender){
		sender.transform.Find("enter").gameObject.SetActive(false);
	}
	void MouseDown(GameObject sender){
		// Writes the pressed button's name into the slot that owns the box, then hides the box and
		// moves on.
		m_inputBox [m_clickNum].transform.parent.GetComponent<TextMesh> ().text = sender.name;
		m_inputBox [m_clickNum].SetActive (false);
		m_clickNum++;
		SetInputBox ();
	}
	#endregion
	//开始下一个测试
	protected override void NewTest(){
		// Destroying m_parent also removes the input boxes, because they are parented to the
		// frame's slots; the lists are cleared so indexes start at 0 again.
		Destroy (m_parent);
		m_inputBox.Clear();
		m_moveObj.Clear();
		m_inputNum.Clear();
		m_loopObj.Clear();
		m_duringAnimation = false;
		BuildSectionUI();
	}
	#region Status Actions
	//重做
	void RedoCurrentTest(){
		if(ResourceManager.Instance.isTablet){
			ChangeiOSConfirmButton(false);
		}
		// Marking the test incorrect makes BuildSectionUI reuse the stored figure positions.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	void Finish(){
		p_player.SetActive(true);
		if(m_currentTestIsCorrect ){
			m_currentTest++;
			// Progress fraction after this test; for example, the third correct test gives 3/7,
			// about 0.43.
			float value = (float)m_currentTest/m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(value);
		}else{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
    #endregion
    #endregion
    #region Moving&Animation
	void MoveObj(){
		//第一组动画
		float x = 0;
		float y = 0;
		if(m_currentLevel == 0){
			m_loopObj.Add(Instantiate(m_inputNum[m_loopNum]));
			m_loopObj[m_loopNum].transform.SetParent(m_parent.transform);
			// The counter is a copy of the answer slot's text object, reset to "0" and drawn above
			// the figures.
			m_loopObj[m_loopNum].AddComponent<SetSortingOrder>().sortingOrder = 10;
			m_loopObj[m_loopNum].GetComponent<TextMesh>().text = "0";
			x = m_kuang.transform.Find("0_"+m_loopNum).position.x;
			y = m_kuang.transform.Find("0_"+m_loopNum).position.y + 1.1f;
			m_loopObj[m_loopNum].transform.position = new Vector3(x,y);
			StartCoroutine(MoveLv1());
		}else{
			m_loopObj.Add(Instantiate(m_inputNum[m_loopNum]));
			m_loopObj[m_loopNum].transform.SetParent(m_parent.transform);
			m_loopObj[m_loopNum].AddComponent<SetSortingOrder>().sortingOrder = 10;
			m_loopObj[m_loopNum].GetComponent<TextMesh>().text = "0";
			// The row header is chosen by shape: on level 1 with 3 colours, group 4 gives 1 + 4/3
			// = 2, so "2_0".
			x = m_kuang.transform.Find((1+m_loopNum/m_color[m_currentTest].Length).ToString()+"_0").position.x - 1.5f;
			y = m_kuang.transform.Find((1+m_loopNum/m_color[m_currentTest].Length).ToString()+"_0").position.y;
			m_loopObj[m_loopNum].transform.position = new Vector3(x,y);
			StartCoroutine(MoveLv2());
		}
	}
	IEnumerator MoveLv1(){
		for(int i=0;i<m_moveObj[m_loopNum].Count;i++){
			iTween.MoveTo(m_moveObj[m_loopNum][i],iTween.Hash(
				"position",m_kuang.transform.Find("0_"+m_loopNum).position,
				"easeType","linear",
				"time",1f
			));
			yield return new WaitForSeconds(1f);
			// Each figure is destroyed only after its 1-second move ends, then the counter shows
			// how many have arrived.
			Destroy(m_moveObj[m_loopNum][i]);
			m_loopObj[m_loopNum].GetComponent<TextMesh>().text = (i+1).ToString();
		}
		yield return new WaitForSeconds(0.5f);
		m_loopNum++;
		// Level 0 counts every group before checking any answer.
		if(m_loopNum<m_inputNum.Count){
			MoveObj();
		}else{
			List<GameObject> error= new List<GameObject>();
			//第二组动画
			for(int i=0;i<m_loopObj.Count;i++){
				iTween.MoveTo(m_loopObj[i],iTween.Hash(
					"position",m_inputNum[i].transform.position,
					"easeType","linear",
					"time",0.5f
				));
				m_inputNum[i].AddComponent<SetSortingOrder>().sortingOrder = 11;
				// Compares strings: the player's digit against the counted number, which equals
				// m_Num1 for that group.
				if(m_inputNum[i].transform.GetComponent<TextMesh>().text!=m_loopObj[i].GetComponent<TextMesh>().text){
					error.Add(m_inputNum[i]);
				}
			}
			yield return new WaitForSeconds(0.6f);
			if(error.Count>0){
				m_currentTestIsCorrect = false;
				for(int i=0;i<error.Count;i++){
					error[i].GetComponent<TextMesh>().color = Color.red;
				}
				yield return new WaitForSeconds(0.5f);
				for(int i=0;i<error.Count;i++){
					iTween.MoveTo(error[i],iTween.Hash(
						"y",-5.25f,
						"easeType","linear",
						"time",1f
					));
				}
				// The beacon is placed at the first wrong answer's x before the wrong answers drop
				// away.
				p_beaconMiddle.transform.position = new Vector3(error[0].transform.position.x,0,0);
				yield return new WaitForSeconds(1f);
				Finish ();
			}else{
				m_currentTestIsCorrect = true;
				Finish ();
			}
		}
	}
	
	IEnumerator MoveLv2(){
		for(int i=0;i<m_moveObj[m_loopNum].Count;i++){
			// Raises each moving figure one sorting step so it passes over figures still lying in
			// the grid.
			m_moveObj[m_loopNum][i].GetComponent<SpriteRenderer>().sortingOrder++;
			iTween.MoveTo(m_moveObj[m_loopNum][i],iTween.Hash(
				"position",m_kuang.transform.Find((1+m_loopNum/m_color[m_currentTest].Length).ToString()+"_0").position,
				"easeType","linear",
				"time",0.5f
			));
			yield return new WaitForSeconds(0.5f);
			m_loopObj[m_loopNum].GetComponent<TextMesh>().text = (i+1).ToString();
		}
		yield return new WaitForSeconds(0.5f);
		
		// The newest counter belongs to the group just counted, so it moves onto that group's
		// answer slot.
		iTween.MoveTo(m_loopObj[m_loopObj.Count-1],iTween.Hash(
			"position",m_inputNum[m_loopObj.Count-1].transform.position,
			"easeType","linear",
			"time",1f
		));
		yield return new WaitForSeconds(1f);
		m_inputNum[m_loopObj.Count-1].AddComponent<SetSortingOrder>().sortingOrder = 11;
		// Unlike level 0, each group is checked right away, and a mismatch ends the test without
		// counting the remaining groups.
		if(m_inputNum[m_loopObj.Count-1].transform.GetComponent<TextMesh>().text!=m_loopObj[m_loopObj.Count-1].GetComponent<TextMesh>().text){
			m_currentTestIsCorrect = false;
			m_inputNum[m_loopObj.Count-1].transform.GetComponent<TextMesh>().color = Color.red;
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(m_inputNum[m_loopObj.Count-1],iTween.Hash(
				"y",-5.25f,
				"easeType","linear",
				"time",1f
			));
			p_beaconMiddle.transform.position = new Vector3(m_inputNum[m_loopObj.Count-1].transform.position.x,0,0);
			yield return new WaitForSeconds(1f);
			Finish ();
		}else{
			yield return new WaitForSeconds(0.5f);
			// The figures stay piled on the header until the answer is confirmed, then they are
			// removed before the next group starts.
			for(int i=0;i<m_moveObj[m_loopNum].Count;i++){
				Destroy (m_moveObj[m_loopNum][i]);
			}
			m_loopNum++;
			if(m_loopNum<m_inputNum.Count){
				MoveObj();
			}else{
				Finish ();
			}
		}
	}
    #endregion
}
