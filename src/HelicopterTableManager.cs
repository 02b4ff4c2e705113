/*
 * Runs a multiplication-table exercise: each row pairs a multiplier on the left with its product
 * by a fixed block count on the right, some cells are hidden for the player to fill in with a
 * digit pad, and each row is then checked by animation. Start loads prefabs, builds the per-test
 * data in InitGameVariables and lays out the table in BuildSectionUI. ContinueClick and MouseDown
 * walk the hidden cells in order, using m_loop as the cell index. When every cell is filled,
 * m_loop becomes the row index, and SetRect, the iTween oncomplete callbacks and MoveButtonToRectX
 * carry block columns onto target slots and compare the delivered count with the right-hand
 * number. A match moves to the next row or ends the test with a success update; a mismatch runs
 * Error; both paths end in Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Vectrosity;

using Random = UnityEngine.Random;

public class HelicopterTableManager : SectionManager
{
	/// <summary>
	/// Root of every per-test object; NewTest destroys it, which removes everything parented under
	/// it in one call.
	/// </summary>
	GameObject m_parent;
	/// <summary>
	/// Tablet only: the object pressed and highlighted on "down", which is acted on when the next
	/// "up" arrives.
	/// </summary>
	GameObject m_clickObj;
	/// <summary>
	/// The hidden L or R cell being filled, taken from m_hideObjList[m_loop] in ContinueClick.
	/// </summary>
	GameObject m_hideObj;
	/// <summary>
	/// Digit pad instance for the current hidden cell; destroyed once that cell's value is
	/// complete.
	/// </summary>
	GameObject m_digitButton;
	/// <summary>
	/// Temporary copy of a cell's text that is animated and serves as the origin of the drawn
	/// lines.
	/// </summary>
	GameObject	m_moveText;

	int m_currentTest;
	/// <summary>
	/// Only a starting value; InitGameVariables sets it to 4 or 5 before any arrays are sized.
	/// </summary>
	int m_maxTest = 7;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores all input.
	/// </summary>
	bool m_duringAnimation;
	int m_currentLevel;
	
	/// <summary>
	/// Per test: the number of blocks in each column, which is also the fixed factor in every
	/// product (2 at level 0, otherwise 5).
	/// </summary>
	int[] m_Num;
	/// <summary>
	/// Per test: the multiplier of each data row, 1..3 for even tests and 1..4 for odd tests.
	/// </summary>
	int[][] m_indexNum;
	/// <summary>
	/// Per test: zero-based data-row indices whose right or left cell is hidden; data row k is
	/// m_R/m_L index k + 1, because index 0 is the header.
	/// </summary>
	int[][] m_hideNum;
	int[][] m_hideNumL;
	
	float m_rectSizeX;
	float m_rectSizeY;
	/// <summary>
	/// Has two roles: during entry it indexes m_inputBox/m_hideObjList, and during checking it
	/// indexes the m_L/m_R row (starting at 1).
	/// </summary>
	int m_loop;
	/// <summary>
	/// Number of columns already delivered in the current row; selects which group of m_hideRect
	/// the next column lands on.
	/// </summary>
	int m_helicopterNum;
	/// <summary>
	/// Digits entered into the current two-digit box: 0 none, 1 tens done, 2 complete.
	/// </summary>
	int m_clicNum;
	/// <summary>
	/// Update redraws lines to m_moveRect while m_isDrawLine is set and to m_button while
	/// m_isDrawLine1 is set; drawBundleLines also reads them to pick the line endpoints.
	/// </summary>
	bool m_isDrawLine;
	bool m_isDrawLine1;

	VectorLine line;
	/// <summary>
	/// Carrier objects for the current row; they are used from the end, so the last one added moves
	/// first.
	/// </summary>
	List<GameObject>  m_button = new List<GameObject> ();
	/// <summary>
	/// Column roots (the top block of each column); index 0 is always the next column to be picked
	/// up, because RemoveButton removes it and shifts the rest left.
	/// </summary>
	List<GameObject>  m_rectR = new List<GameObject> ();
	/// <summary>
	/// m_R and m_L hold one object per table row; index 0 is the header pair.
	/// </summary>
	List<GameObject>  m_R = new List<GameObject> ();
	List<GameObject>  m_L = new List<GameObject> ();
	/// <summary>
	/// Parallel to m_hideObjList: entry i is the input box attached to hidden cell i, in row order
	/// with L before R within a row.
	/// </summary>
	List<GameObject>  m_inputBox = new List<GameObject> ();
	/// <summary>
	/// Translucent target slots showing where the delivered blocks should end up for the current
	/// row.
	/// </summary>
	List<GameObject>  m_hideRect = new List<GameObject> ();
	/// <summary>
	/// Empty objects used as moving line endpoints while the target slots are being revealed.
	/// </summary>
	List<GameObject>  m_moveRect = new List<GameObject> ();
	List<GameObject>  m_hideObjList = new List<GameObject> ();
	/// <summary>
	/// Every block delivered in the current row; its Count is the value checked against the
	/// right-hand cell.
	/// </summary>
	List<GameObject>  m_RemoveRect = new List<GameObject> ();
	List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Shared two-point buffer refilled for each line in drawBundleLines.
	/// </summary>
	private Vector2[] linePoints = new Vector2[2] {Vector2.zero, Vector2.zero};
	
	GameObject m_BKPrefab;
	GameObject m_BK1Prefab;
	GameObject m_rectPrefab;
	GameObject m_digitButtonXPrefab;
	GameObject m_digitButtonDPrefab;
	GameObject	m_LRectPrefab;
	GameObject	m_RRectPrefab;
	GameObject	m_rectBoxPrefab;
	GameObject	m_numPrefab;
	
	void Start ()
	{
		// Order matters: InitGameVariables reads prefabs loaded by LoadAssetBundle, and
		// BuildSectionUI indexes the arrays by m_currentTest.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		this.BuildSectionUI();
	}
	
	void Update ()
	{
		// Lines are redrawn every frame only while an animation has the matching flag set, so they
		// follow the tweened objects.
		if(!p_blocked){
			if(m_isDrawLine){
				drawBundleLines(m_moveRect, m_moveText);
			}
			if(m_isDrawLine1){
				drawBundleLines(m_button, m_moveText);
			}
		}
	}
	
	protected override void LoadAssetBundle ()
	{
		// Each TextMesh needs both the font and the font's material, or the text would render with
		// a mismatched atlas.
		Font tempFont = ResourceManager.Instance.defaultChineseFont;

		m_BKPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_BG");
		m_BK1Prefab = p_assetBundle.LoadAsset<GameObject> ("Section2_BG_1");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_rect");
		
		m_LRectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_LRect");
		m_RRectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_RRect");
		m_rectBoxPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_Rect");
		m_numPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_num");

		// The X pad has one input box for single-digit answers; keys 0..9 are children named by
		// their digit.
		m_digitButtonXPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_inputBoxX");
		m_digitButtonXPrefab.transform.Find ("inputBox").Find ("text").GetComponent<TextMesh> ().font = tempFont;
		m_digitButtonXPrefab.transform.Find ("inputBox").Find ("text").GetComponent<MeshRenderer> ().material = tempFont.material;
		for (int i = 0; i < 10; i++) {
			m_digitButtonXPrefab.transform.Find (i.ToString()).Find ("text").GetComponent<TextMesh> ().font = tempFont;
			m_digitButtonXPrefab.transform.Find (i.ToString()).Find ("text").GetComponent<MeshRenderer> ().material = tempFont.material;
		}
		
		// The D pad has separate "ten" and "one" boxes for two-digit answers.
		m_digitButtonDPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_inputBoxD");
		m_digitButtonDPrefab.transform.Find ("inputBox").Find("ten").Find ("text").GetComponent<TextMesh> ().font = tempFont;
		m_digitButtonDPrefab.transform.Find ("inputBox").Find("ten").Find ("text").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_digitButtonDPrefab.transform.Find ("inputBox").Find("one").Find ("text").GetComponent<TextMesh> ().font = tempFont;
		m_digitButtonDPrefab.transform.Find ("inputBox").Find("one").Find ("text").GetComponent<MeshRenderer> ().material = tempFont.material;
		for (int i = 0; i < 10; i++) {
			m_digitButtonDPrefab.transform.Find (i.ToString()).Find ("text").GetComponent<TextMesh> ().font = tempFont;
			m_digitButtonDPrefab.transform.Find (i.ToString()).Find ("text").GetComponent<MeshRenderer> ().material = tempFont.material;
		}
	}
	
	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_duringAnimation = false;
		// Levels 0 and 1 get 4 tests; higher levels get 5.
		if (m_currentLevel < 2) {
			m_maxTest = 4;
		} else {
			m_maxTest = 5;
		}
		
		m_Num = new int[m_maxTest];
		m_indexNum = new int[m_maxTest][];
		m_hideNum = new int[m_maxTest][];
		m_hideNumL = new int[m_maxTest][];
		
		//题数
		for (int i = 0; i < m_maxTest; i++) {
			// Row count alternates: even tests have 3 data rows and odd tests have 4.
			m_Num [i] = m_currentLevel == 0 ? 2 : 5;
			
			if (i % 2 == 0) {
				m_indexNum [i] = new int[3];
			} else {
				m_indexNum [i] = new int[4];
			}

			m_hideNumL [i] = new int[0];
			m_hideNum [i] = new int[0];
			// Even tests hide one product, odd tests up to index 3 hide one multiplier, and a test
			// with index above 3 (only index 4, which is even) hides one of each. Random.Range on
			// ints excludes the maximum, so for example test 1 hides left row 0..3.
			if (i % 2 == 0 || i > 3) {
				m_hideNum [i] = new int[1];
				m_hideNum [i] [0] = Random.Range (0, i % 2 == 0 ? 3 : 4);

				if(i > 3){
					m_hideNumL [i] = new int[1];
					m_hideNumL [i] [0] = Random.Range (0, i % 2 == 0 ? 3 : 4);
				}
			}else{
				m_hideNumL [i] = new int[1];
				m_hideNumL [i] [0] = Random.Range (0, 4);
			}


			for (int n = 0; n < (i % 2 == 0 ? 3 : 4); n++) {
				m_indexNum [i] [n] = 1 + n;
			}
		}
		
		// Block size from the prefab's renderer bounds drives every column and slot layout below.
		m_rectSizeX = m_rectPrefab.GetComponent<Renderer> ().bounds.size.x;
		m_rectSizeY = m_rectPrefab.GetComponent<Renderer> ().bounds.size.y;
		
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BKPrefab.GetComponent<SpriteRenderer> ().sprite;
		GameObject temp = Instantiate (m_BK1Prefab);
		temp.transform.position = new Vector3 (0f, 5.6f, 0f);
	}
	
	protected override void BuildSectionUI ()
	{
		m_parent = new GameObject ("Parent");
		m_duringAnimation = true;
		m_loop = 0;
		m_isDrawLine = false;
		GameObject temp;
		
		// 50 columns, 2 units apart starting at x 4.75; with m_Num 5, j runs 5..1, and the top
		// block (j = 5, y = -0.2 + 4 * size) becomes the column root while the lower blocks are
		// parented under it and named by their j.
		for (int i = 0; i < 50; i++) {
			for (int j = m_Num[m_currentTest]; j > 0; j--) {
				temp = Instantiate (m_rectPrefab);
				temp.transform.position = new Vector3 (4.75f + i * 2, -0.2f + (j - 1) * m_rectSizeY, 0f);
				if (j == m_Num[m_currentTest]) {
					m_rectR.Add(temp);
					// Indexing by i relies on m_rectR being empty on entry, which NewTest ensures
					// by clearing it.
					m_rectR[i].name = i.ToString ();
					m_rectR[i].transform.SetParent (m_parent.transform);
				} else {
					temp.transform.SetParent (m_rectR[i].transform);
					temp.name = j.ToString ();
				}
			}
		}
		
		// Table row count is the header plus 3 or 4 data rows, matching m_indexNum's length for
		// this test.
		int count = 5;
		if (m_currentTest % 2 == 0) {
			count = 4;
		}
		
		for (int m = 0; m < count; m++) {
			if (m == 0) {
				m_L.Add(Instantiate (m_LRectPrefab));
				m_L[m].transform.position = new Vector3 (-7f, 2f, 0f);
				m_L[m].transform.SetParent (m_parent.transform);
				
				m_R.Add (Instantiate (m_RRectPrefab));
				// The right cell abuts the left cell's right edge, overlapping it by 0.07.
				m_R[m].transform.position = new Vector3 (m_L[m].transform.position.x + m_L[m].transform.GetComponent<Renderer> ().bounds.size.x - 0.07f, m_L[m].transform.position.y, 0f);
				m_R[m].transform.SetParent (m_parent.transform);	
				
			} else {
				m_L.Add(Instantiate (m_rectBoxPrefab));
				m_L[m].name = "L";
				// Each left box is stacked below the previous one by half of each height, again
				// overlapping by 0.07.
				m_L[m].transform.position = new Vector3 (-7f, m_L[m-1].transform.position.y - (m_L[m-1].GetComponent<Renderer>().bounds.size.y + m_L[m].GetComponent<Renderer>().bounds.size.y)/2 + 0.07f, 0f);
				m_L[m].transform.SetParent (m_parent.transform);
				m_L[m].transform.Find("text").GetComponent<TextMesh>().text = m_indexNum[m_currentTest][m-1].ToString();
				
				// The text is also drawn as a sprite copied from the m_numPrefab child named by
				// the digit.
				temp = Instantiate(m_numPrefab.transform.Find(m_indexNum[m_currentTest][m-1].ToString()).gameObject);
				temp.transform.SetParent(m_L[m].transform.Find("text"));
				temp.transform.localPosition = Vector3.zero;
				temp.name = m_indexNum[m_currentTest][m-1].ToString();
				
				// A hidden left cell keeps its value in the TextMesh but deactivates it, and gets
				// an X input box at the same spot.
				for(int i = 0; i < m_hideNumL[m_currentTest].Length; i++){
					if(m == m_hideNumL[m_currentTest][i] + 1){
						m_L[m].transform.Find("text").gameObject.SetActive(false);
						m_hideObjList.Add(m_L[m]);
						m_inputBox.Add(Instantiate (m_digitButtonXPrefab.transform.Find("inputBox").gameObject));
						m_inputBox[m_inputBox.Count - 1].name = "X";
						m_inputBox[m_inputBox.Count - 1].transform.position = m_L[m].transform.Find("text").position;
						m_inputBox[m_inputBox.Count - 1].transform.SetParent(m_L[m].transform);
					}
				}
				
				m_R.Add(Instantiate (m_rectBoxPrefab));
				m_R[m].name = "R";
				m_R[m].transform.position = new Vector3 (m_L[m].transform.position.x + m_L[m].transform.GetComponent<Renderer> ().bounds.size.x - 0.07f, m_L[m].transform.position.y, 0f);
				m_R[m].transform.SetParent (m_parent.transform);
				
				// Product for this row, e.g. multiplier 3 with m_Num 5 gives 15; the largest
				// possible is 4 * 5 = 20, so at most two digits.
				int num = m_indexNum[m_currentTest][m-1] * m_Num[m_currentTest];
				
				
				m_R[m].transform.Find("text").GetComponent<TextMesh>().text = num.ToString();
				temp = Instantiate(m_numPrefab.transform.Find((num % 10).ToString()).gameObject);
				temp.transform.SetParent(m_R[m].transform.Find("text"));
				temp.transform.localPosition = Vector3.zero;
				temp.name = (num % 10).ToString();
				// Two-digit numbers put the ones sprite 0.225 right of centre and the tens sprite
				// 0.225 left.
				if(num >= 10){
					temp.transform.localPosition = new Vector3((0.45f)/2, 0f, 0f);
					temp = Instantiate(m_numPrefab.transform.Find((num / 10).ToString()).gameObject);
					temp.transform.SetParent(m_R[m].transform.Find("text"));
					temp.transform.localPosition = new Vector3((-0.45f)/2, 0f, 0f);
					temp.name = (num / 10).ToString();
				}
				
				// A hidden product uses the X pad if it is below 10, otherwise the D pad.
				for(int i = 0; i < m_hideNum[m_currentTest].Length; i++){
					if(m == m_hideNum[m_currentTest][i] + 1){
						m_R[m].transform.Find("text").gameObject.SetActive(false);
						m_hideObjList.Add(m_R[m]);
						if(num < 10){
							m_inputBox.Add(Instantiate (m_digitButtonXPrefab.transform.Find("inputBox").gameObject));
							m_inputBox[m_inputBox.Count - 1].name = "X";
						}
						else{
							m_inputBox.Add(Instantiate (m_digitButtonDPrefab.transform.Find("inputBox").gameObject));
							m_inputBox[m_inputBox.Count - 1].name = "D";
						}
						
						m_inputBox[m_inputBox.Count - 1].transform.position = m_R[m].transform.Find("text").position;
						m_inputBox[m_inputBox.Count - 1].transform.SetParent(m_R[m].transform);
						
					}
				}
			}
		}
		
		m_currentTestIsCorrect = true;
		ChangeiOSConfirmButton (false);
		p_player.SetActive (false);
		
		// The table starts off-screen at x 16 and slides to 0 over 1 s; input stays blocked until
		// ContinueClick runs from the oncomplete callback.
		m_parent.transform.position = new Vector3 (16f, 0f, 0f);
		if(m_currentLevel < 3){
			p_player.transform.position = new Vector3 (-7.2f, -0.4f, 0f);
		}else{
			p_player.transform.position = new Vector3 (-8.65f, 0.5999999f, 0f);
		}
		
		iTween.MoveTo (m_parent, iTween.Hash ("x", 0f, "easeType", "linear", "time", 1f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));
	}
	
	void ContinueClick(){
		m_clicNum = 0;
		// While cells remain, this opens a pad for cell m_loop; after the last one it switches to
		// checking from row 1.
		if (m_loop < m_inputBox.Count) {
			m_duringAnimation = false;
			if (m_inputBox [m_loop].name == "X") {
				m_inputBox [m_loop].transform.Find ("line").gameObject.SetActive (true);
				m_inputBox [m_loop].transform.Find ("down").gameObject.SetActive (false);

				m_digitButton = Instantiate (m_digitButtonXPrefab);
			} else {
				m_digitButton = Instantiate (m_digitButtonDPrefab);
				
				m_inputBox [m_loop].transform.Find ("line").gameObject.SetActive (true);
				m_inputBox [m_loop].transform.Find ("ten").Find ("enter").gameObject.SetActive (true);
				m_inputBox [m_loop].transform.Find ("ten").Find ("down").gameObject.SetActive (false);
			}
			
			// The pad is placed at the input box's height, centred horizontally.
			m_digitButton.transform.position = new Vector3(0f, m_inputBox[m_loop].transform.position.y, 0f);
			m_digitButton.transform.SetParent(m_parent.transform);
			m_digitButton.transform.Find("inputBox").gameObject.SetActive(false);
			
			
			m_hideObj = m_hideObjList [m_loop];
			// For a left cell the pad's "index" child is widened, lowered by 0.6 and tilted by -10
			// degrees.
			if(m_hideObj.name == "L"){
				m_digitButton.transform.Find("index").localScale = new Vector3 (2f + 6.5f, 1f, 1f);
				m_digitButton.transform.position = new Vector3(m_digitButton.transform.position.x, m_digitButton.transform.position.y - 0.6f);
				m_digitButton.transform.Find("index").localEulerAngles = new Vector3(0f, 0f, -10f);
			}
			
			// The hidden cell's text and digit sprites are cleared so MouseDown can rebuild them
			// from the entry.
			m_hideObj.transform.Find ("text").GetComponent<TextMesh> ().text = "";
			foreach (Transform child in m_hideObj.transform.Find ("text")) {
				Destroy (child.gameObject);
			}
		} else {
			m_loop = 1;
			StartCoroutine (SetRect ());
		}
	}
	
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// base.MouseActions runs before the blocked check; input is dropped entirely during
		// animations.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		
		if (p_blocked)
			return;

		// Redo does not return, so the same event also goes through the tablet or desktop handling
		// below.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}

		if (sender.transform.parent == p_statusBar.transform) {
			// Clicked status bar!
			return;
		}
		
		#region TABLET
		// Tablet: a press highlights the sender, and the action fires on release; any "up"
		// triggers MouseDown on the pressed object, whatever object reports the release.
		if (ResourceManager.Instance.isTablet)
		{			
			
			if (sender != p_iOSConfirmButton) {
				if (eventString == "down") {
					//Destouch Last Obj
					if(m_clickObj){
						MouseExit(m_clickObj);
					}

					//Touch new obj
					m_clickObj = null;
					m_clickObj = sender;
					MouseEnetr (sender);
				}
				
				if (eventString == "exit" && m_clickObj) {
					if(sender == m_clickObj){
						MouseExit (m_clickObj);
						m_clickObj = null;
					}
				}

				if (eventString == "up" && m_clickObj) {
					MouseDown(m_clickObj);
					m_clickObj = null;
				}
			}
		}
		
		#endregion
		
		#region MACHINE
		else
		{			
			// Desktop Mouse Action
			if (eventString == "enter") {
				MouseEnetr (sender);
			}
			if (eventString == "exit") {
				MouseExit (sender);
			}
			if (eventString == "down") {
				MouseDown (sender);
			}
		}
		#endregion
	}
	
	void MouseDown (GameObject sender)
	{	
		// A child named "X" means the current cell takes one digit, so a single key press
		// completes it.
		if (m_hideObj.transform.Find ("X")) {
			m_duringAnimation = true;
			m_hideObj.transform.Find ("X").Find ("text").GetComponent<TextMesh> ().text = sender.name;
			
			// The digit sprite is placed at the cell's world position and then parented under its
			// text.
			GameObject temp = Instantiate (m_numPrefab.transform.Find (sender.name).gameObject);
			temp.name = sender.name;
			temp.transform.position = m_hideObj.transform.position;
			temp.transform.SetParent (m_hideObj.transform.Find ("text"));
			
			m_hideObj.transform.Find ("text").GetComponent<TextMesh> ().text = sender.name;
			m_hideObj.transform.Find ("text").gameObject.SetActive (true);
			
			
			Destroy (m_digitButton);
			Destroy (m_hideObj.transform.Find ("X").gameObject);
			
			// Advancing m_loop before ContinueClick moves to the next hidden cell, or to checking
			// if none remain.
			m_loop ++;
			ContinueClick();
		}else{
			//back
			if(sender.name == "back"){
				// Back returns to the tens step: it clears both digits, restores the tens
				// highlight, re-enables the 0 key and decrements m_clicNum from 1 to 0.
				m_inputBox [m_loop].transform.Find ("ten").Find ("enter").gameObject.SetActive (true);
				m_inputBox [m_loop].transform.Find ("ten").Find ("down").gameObject.SetActive (false);
				m_inputBox [m_loop].transform.Find ("one").Find ("enter").gameObject.SetActive (false);
				m_inputBox [m_loop].transform.Find ("one").Find ("down").gameObject.SetActive (true);
				
				m_inputBox [m_loop].transform.Find ("ten").Find ("text").GetComponent<TextMesh> ().text = "";
				m_inputBox [m_loop].transform.Find ("one").Find ("text").GetComponent<TextMesh> ().text = "";
				m_digitButton.transform.Find("index").localScale  = new Vector3(2f + 6.5f - 4.5f, 1f, 1f);
				
				m_digitButton.transform.Find("back").gameObject.SetActive(false);
				m_digitButton.transform.Find ("0").Find ("down").gameObject.SetActive (false);
				m_digitButton.transform.Find ("0").GetComponent<BoxCollider2D> ().enabled = true;
				m_digitButton.transform.Find ("0").GetComponent<OnMouseAction> ().enabled = true;
				
				m_digitButton.transform.Find("text").GetComponent<TextMesh>().text = "十位";
				
				m_clicNum--;
			}else{
				// First key of a two-digit entry sets the tens digit and moves the highlight to
				// the ones box.
				if(m_clicNum == 0){
					m_inputBox [m_loop].transform.Find ("ten").Find ("enter").gameObject.SetActive (false);
					m_inputBox [m_loop].transform.Find ("ten").Find ("down").gameObject.SetActive (false);
					m_inputBox [m_loop].transform.Find ("one").Find ("enter").gameObject.SetActive (true);
					m_inputBox [m_loop].transform.Find ("one").Find ("down").gameObject.SetActive (false);
					m_inputBox [m_loop].transform.Find ("ten").Find ("text").GetComponent<TextMesh> ().text = sender.name;
					// After a tens digit of 0 the 0 key is disabled, so "00" cannot be entered.
					if(sender.name == "0"){
						sender.transform.Find ("down").gameObject.SetActive(true);
						sender.GetComponent<BoxCollider2D> ().enabled = false;
						sender.GetComponent<OnMouseAction> ().enabled = false;
					}
					m_inputBox [m_loop].transform.Find ("one").Find ("text").GetComponent<TextMesh> ().text = "";

					m_digitButton.transform.Find("index").localScale  = new Vector3(2f, 1f, 1f);
					m_digitButton.transform.Find("back").gameObject.SetActive(true);
					m_digitButton.transform.Find("back").Find("enter").gameObject.SetActive(false);
					m_digitButton.transform.Find("text").GetComponent<TextMesh>().text = "个位";

					m_clicNum ++;
				}
				else if(m_clicNum == 1){
					m_inputBox [m_loop].transform.Find ("one").Find ("enter").gameObject.SetActive (false);
					m_inputBox [m_loop].transform.Find ("one").Find ("down").gameObject.SetActive (false);
					m_inputBox [m_loop].transform.Find ("one").Find ("text").GetComponent<TextMesh> ().text = sender.name;

					m_clicNum ++;
				}
				
				if(m_clicNum > 1){
					m_duringAnimation = true;

					// The ones sprite is centred when the tens digit is 0, so "07" shows a single
					// 7.
					GameObject temp = Instantiate (m_numPrefab.transform.Find (sender.name).gameObject);
					temp.name = sender.name;
					temp.transform.SetParent (m_hideObj.transform.Find ("text"));
					temp.transform.localPosition = Vector3.zero;

					// A non-zero tens digit uses the same ±0.225 layout as BuildSectionUI.
					if(m_inputBox [m_loop].transform.Find ("ten").Find ("text").GetComponent<TextMesh> ().text != "0"){
						temp.transform.localPosition = new Vector3((0.45f)/2, 0f, 0f);
						temp = Instantiate (m_numPrefab.transform.Find (m_inputBox [m_loop].transform.Find ("ten").Find ("text").GetComponent<TextMesh> ().text).gameObject);
						temp.name = m_inputBox [m_loop].transform.Find ("ten").Find ("text").GetComponent<TextMesh> ().text;
						temp.transform.SetParent (m_hideObj.transform.Find ("text"));
						temp.transform.localPosition = new Vector3((-0.45f)/2, 0f, 0f);
					}
					
					
					// The text is the raw concatenation, e.g. "1" + "5" = "15"; SetRect and the
					// comparison later read this string.
					m_hideObj.transform.Find ("text").GetComponent<TextMesh> ().text = m_inputBox [m_loop].transform.Find ("ten").Find ("text").GetComponent<TextMesh> ().text + m_inputBox [m_loop].transform.Find ("one").Find ("text").GetComponent<TextMesh> ().text;
					m_hideObj.transform.Find ("text").gameObject.SetActive (true);
					
					
					
					Destroy (m_digitButton);
					Destroy (m_hideObj.transform.Find ("D").gameObject);
					
					m_loop ++;
					ContinueClick();
				}
			}
		}
		
	}
	
	void MouseEnetr (GameObject sender)
	{
		// Every object reaching MouseEnetr or MouseExit must have a child named "enter", or Find
		// returns null and the call fails.
		sender.transform.Find ("enter").gameObject.SetActive (true);
	}
	
	void MouseExit (GameObject sender)
	{
		sender.transform.Find ("enter").gameObject.SetActive (false);
	}
	
	protected override void NewTest ()
	{
		// Only objects under m_parent are destroyed here; the lists are just emptied.
		Destroy (m_parent);
		m_button.Clear ();
		m_rectR.Clear ();
		m_R.Clear ();
		m_L.Clear ();
		m_inputBox.Clear ();
		m_hideRect.Clear ();
		m_moveRect.Clear ();
		m_RemoveRect.Clear ();
		m_hideObjList.Clear ();
		m_duringAnimation = false;
		BuildSectionUI ();
	}
	
	void RedoCurrentTest ()
	{
		// BuildSectionUI inside NewTest sets m_currentTestIsCorrect to true, so it must be cleared
		// afterwards; while false, MoveButtonToRectX skips the carrier moves and goes straight to
		// the count comparison.
		NewTest ();
		m_currentTestIsCorrect = false;
	}
	
	void Finish ()
	{
		base.OnTestFinished ();
	}
	
	#region 
	IEnumerator SetRect(){
		// Row m_loop is highlighted, and its product text is copied to lead the animation.
		m_L[m_loop].transform.Find("enter").gameObject.SetActive(true);
		m_R[m_loop].transform.Find("enter").gameObject.SetActive(true);
		m_moveText = Instantiate(m_R [m_loop].transform.Find ("text").gameObject);
		m_moveText.transform.position = m_R[m_loop].transform.Find("text").position;
		// RectNum is the right-hand value, e.g. 15, which is the number of target slots to lay
		// out.
		int RectNum = int.Parse(m_R[m_loop].transform.Find("text").GetComponent<TextMesh>().text);
		foreach(Transform T in m_R[m_loop].transform.Find("text")){
			T.Find(T.gameObject.name).gameObject.SetActive(true);
			T.GetComponent<SpriteRenderer>().enabled = false;
		}
		foreach(Transform T in m_moveText.transform){
			T.GetComponent<SpriteRenderer>().color = Color.blue;
		}
		// The copy slides 1.5 right over 0.5 s; the 0.55 s wait lets the tween finish.
		iTween.MoveTo(m_moveText, iTween.Hash("x", m_moveText.transform.position.x + 1.5f, "easeType", "linear", "time", 0.5f));
		yield return new WaitForSeconds(0.55f);
		
		// Largest multiple of m_Num not above 10 (10 for both 2 and 5); it caps a slot column's
		// height, and being a multiple of m_Num keeps each group of m_Num slots within one column.
		int maxNum = 10/m_Num[m_currentTest] * m_Num[m_currentTest];
		// The slot column is centred on the text: for 15 slots with maxNum 10 the height is 10
		// blocks, so the start is half of that below. It is then pushed down so the top stays at
		// 2.5 or below, and then held at -4 or above.
		float PosY = m_moveText.transform.position.y - (maxNum > RectNum? m_rectSizeY * RectNum / 2 : maxNum * m_rectSizeY / 2);
		if(maxNum >= RectNum && PosY + RectNum * m_rectSizeY > 2.5f){
			PosY -= PosY + RectNum * m_rectSizeY -2.5f;
		}
		if(maxNum < RectNum && PosY + maxNum * m_rectSizeY > 2.5f){
			PosY -= PosY + maxNum * m_rectSizeY - 2.5f;
		}
		if(PosY < -4f){
			PosY = -4f;
		}
		for(int i = 0; i < RectNum; i++){
			m_hideRect.Add(Instantiate(m_rectPrefab));
			m_hideRect[i].transform.SetParent(m_parent.transform);
			// Slot i goes in column i / maxNum, 1.5 apart, and row i mod min(maxNum, RectNum); for
			// 15 slots, i 0..9 fill column 0 and i 10..14 column 1.
			m_hideRect[i].transform.position = new Vector3(m_moveText.transform.position.x + 1.5f + 1.5f * (i/maxNum), PosY + m_rectSizeY * (i%(maxNum > RectNum? RectNum : maxNum)), 0);
			m_hideRect[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.25f);
			foreach(Transform T in m_hideRect[i].transform){
				T.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.25f);
			}
			m_hideRect[i].SetActive(false);
			// Each endpoint starts at the copy's right side and is tweened to its slot's top-left
			// corner while Update draws the lines.
			m_moveRect.Add(new GameObject("line"));
			m_moveRect[i].transform.position = new Vector3(m_moveText.transform.position.x + 0.5f, m_moveText.transform.position.y, 0f);
		}
		
		m_isDrawLine = true;
		for (int i = 0; i < m_moveRect.Count; i++) {
			iTween.MoveTo(m_moveRect[i], iTween.Hash("x", m_hideRect[i].transform.position.x - (m_rectSizeX/2), "y", m_hideRect[i].transform.position.y + (m_rectSizeY/2), "easeType", "linear", "time", 0.5f));
		}
		yield return new WaitForSeconds(0.55f);
		m_isDrawLine = false;
		
		// Slots become visible only after the lines reach them.
		for (int i = 0; i < m_hideRect.Count; i++) {
			m_hideRect[i].SetActive(true);
			Destroy(m_moveRect[i]);
		}
		m_moveRect.Clear();
		yield return new WaitForSeconds(0.25f);
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		
		Destroy(m_moveText);
		// Next the left multiplier is copied, and its value gives the number of carriers.
		m_moveText = Instantiate(m_L [m_loop].transform.Find ("text").gameObject);
		m_moveText.transform.position = m_L[m_loop].transform.Find("text").position;
		RectNum = int.Parse(m_L[m_loop].transform.Find("text").GetComponent<TextMesh>().text);
		foreach(Transform T in m_L[m_loop].transform.Find("text")){
			T.GetComponent<SpriteRenderer>().color = Color.gray;
		}
		foreach(Transform T in m_moveText.transform){
			T.GetComponent<SpriteRenderer>().color = Color.blue;
		}
		iTween.MoveTo(m_moveText, iTween.Hash("x", 0, "y", 3.2f, "easeType", "linear", "time", 0.5f));
		yield return new WaitForSeconds(0.55f);
		
		for (int i = 0; i < RectNum; i ++) {
			// Carriers are copies of the header cell's "enter" child, started at (0, 5.05).
			m_button.Add(Instantiate(m_L[0].transform.Find("enter").gameObject));
			m_button[i].transform.position = new Vector3(0, 5.05f, 0);
		}
		
		m_isDrawLine1 = true;
		// Carriers are spread 1.5555556 apart and centred on 0; for 3 carriers the x values are
		// -1.556, 0 and 1.556.
		float PosX = 1.5555556f * (m_button.Count - 1) / 2;
		for (int i = 0; i < m_button.Count; i++) {
			iTween.MoveTo(m_button[i], iTween.Hash("x", - PosX + i * 1.5555556f, "easeType", "linear", "time", 0.5f));
		}
		yield return new WaitForSeconds(0.55f);
		
		m_isDrawLine1 = false;
		Destroy(m_moveText);
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		
		m_helicopterNum = 0;
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(MoveButtonToRectX());
	}
	
	IEnumerator MoveButtonToRectX(){
		// While carriers remain and the flag is set, the last carrier flies to column 0's x and
		// starts the pick-up chain; otherwise the delivered blocks are counted and checked.
		if (m_button.Count > 0 && m_currentTestIsCorrect) {
			iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectR[0].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectY", "onCompleteTarget", gameObject));
			
		} else {
			
			m_moveText = Instantiate(m_R [m_loop].transform.Find ("text").gameObject);
			m_moveText.transform.position = new Vector3(m_R[m_loop].transform.Find("text").position.x + 1.5f, m_R[m_loop].transform.Find("text").position.y, 0);
			
			// Count of delivered blocks, e.g. 3 carriers × 5 blocks = 15.
			int RectNum = m_RemoveRect.Count;
			m_moveText.GetComponent<TextMesh>().text = RectNum.ToString();
			foreach(Transform T in m_moveText.transform){
				Destroy(T.gameObject);
			}
			m_moveText.transform.SetParent(m_parent.transform);
			
			// Both draw flags are false here, so the lines go to each delivered block's top-left
			// corner.
			drawBundleLines(m_RemoveRect, m_moveText);
			GameObject inset = Instantiate(m_numPrefab.transform.Find((RectNum % 10).ToString()).gameObject);
			inset.transform.SetParent(m_moveText.transform);
			inset.GetComponent<SpriteRenderer>().color = Color.blue;
			inset.transform.position = m_moveText.transform.position;
			// Count digits use the same two-sprite layout as the table cells.
			if(RectNum > 9){
				inset.transform.localPosition = new Vector3(0.45f/2, 0f, 0f);
				inset = Instantiate(m_numPrefab.transform.Find((RectNum / 10).ToString()).gameObject);
				inset.transform.SetParent(m_moveText.transform);
				inset.GetComponent<SpriteRenderer>().color = Color.blue;
				inset.transform.localPosition = new Vector3(-0.45f/2, 0f, 0f);
			}
			
			yield return new WaitForSeconds(0.5f);
			VectorLine.Destroy(ListLines);
			ListLines.Clear();
			
			iTween.MoveTo(m_moveText, iTween.Hash("x", m_R[m_loop].transform.Find("text").position.x + 0.5f, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			// String comparison of the right-hand text with the delivered count decides success.
			if(m_R[m_loop].transform.Find("text").GetComponent<TextMesh>().text == m_moveText.GetComponent<TextMesh>().text){
				iTween.MoveTo(m_moveText, iTween.Hash("x", m_R[m_loop].transform.Find("text").position.x, "easeType", "linear", "time", 0.1f));
				yield return new WaitForSeconds(0.15f);
				
				// On a match the cell's old digit sprites are replaced by the green count copy,
				// and this row's slots and blocks are destroyed.
				foreach(Transform T in m_R[m_loop].transform.Find("text")){
					Destroy(T.gameObject);
				}
				foreach(Transform T in m_moveText.transform){
					T.GetComponent<SpriteRenderer>().color = Color.green;
				}		     
				m_moveText.transform.SetParent(m_R[m_loop].transform.Find("text"));	
				for(int i = 0; i < m_hideRect.Count; i ++){
					Destroy(m_hideRect[i]);
				}
				m_hideRect.Clear();
				for(int i = 0; i < m_RemoveRect.Count; i++){
					Destroy(m_RemoveRect[i]);
				}
				m_RemoveRect.Clear();
				
				m_L[m_loop].transform.Find("enter").gameObject.SetActive(false);
				m_R[m_loop].transform.Find("enter").gameObject.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				
				m_loop ++;
				// m_L.Count includes the header, so the last data row is m_L.Count - 1.
				if (m_loop < m_L.Count) {
					StartCoroutine(SetRect());
				} 
				else {
					m_currentTest ++;
					
					// Progress fraction, e.g. finishing test 2 of 4 gives 0.5.
					float percentage = ((float)m_currentTest / (float)m_maxTest);
					UpdateStatusBarOnSuccess (percentage);
					
					// This tween on the manager itself is used only to call Finish after 1.5 s.
					iTween.MoveTo(gameObject, iTween.Hash("time", 1.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
				}
			}else{	
				StartCoroutine(Error());
			}
		}
	}
	
	IEnumerator Error(){
		UpdateStatusBarOnFailure ();
		// Three blink cycles of 0.5 s each alternate the cell digits black/red and the count
		// digits red/blue.
		for(int i = 0; i < 3; i ++){
			foreach(Transform T in m_R[m_loop].transform.Find("text")){
				T.Find(T.gameObject.name).GetComponent<SpriteRenderer>().color = Color.black;
			}	
			foreach(Transform T in m_moveText.transform){
				T.GetComponent<SpriteRenderer>().color = Color.red;
			}
			yield return new WaitForSeconds(0.25f);
			
			foreach(Transform T in m_R[m_loop].transform.Find("text")){
				T.Find(T.gameObject.name).GetComponent<SpriteRenderer>().color = Color.red;
			}
			foreach(Transform T in m_moveText.transform){
				T.GetComponent<SpriteRenderer>().color = Color.blue;
			}
			yield return new WaitForSeconds(0.25f);
		}
		yield return new WaitForSeconds(0.5f);
		Finish();
	}
	
	void MoveButtonToRectY(){
		// Converts the world distance from the line's current position to 1.48 above the column
		// top into a y scale: distance / world height × current scale; e.g. a distance of 3 with
		// height 1 at scale 1 gives 3.
		float Dis = m_button[m_button.Count - 1].transform.Find("line").position.y - (m_rectR[0].transform.position.y + 1.48f);
		Dis = Dis / m_button[m_button.Count - 1].transform.Find("line").GetComponent<Renderer>().bounds.size.y * m_button[m_button.Count - 1].transform.Find("line").localScale.y;
		iTween.ScaleTo(m_button[m_button.Count - 1].transform.Find("line").gameObject, iTween.Hash("y", Dis, "easeType", "linear", "time", 0.5f));
		
		iTween.MoveTo(m_button[m_button.Count - 1].transform.Find("down").gameObject, iTween.Hash("y", m_rectR[0].transform.position.y + 1.48f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectY1", "onCompleteTarget", gameObject));
	}
	
	void MoveButtonToRectY1(){
		// The column is parented to "down" so it rises with it to 4 above its starting top.
		m_rectR[0].transform.SetParent(m_button[m_button.Count - 1].transform.Find("down"));
		float Dis = m_button[m_button.Count - 1].transform.Find("line").position.y - (m_rectR[0].transform.position.y + 4f);
		Dis = Dis / m_button[m_button.Count - 1].transform.Find("line").GetComponent<Renderer>().bounds.size.y * m_button[m_button.Count - 1].transform.Find("line").localScale.y;
		iTween.ScaleTo(m_button[m_button.Count - 1].transform.Find("line").gameObject, iTween.Hash("y", Dis, "easeType", "linear", "time", 0.5f));
		iTween.MoveTo(m_button[m_button.Count - 1].transform.Find("down").gameObject, iTween.Hash("y", m_rectR[0].transform.position.y + 4f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDX", "onCompleteTarget", gameObject));
	}
	
	void MoveButtonToRectDX(){
		// Reparenting to the carrier root makes the column follow the carrier's horizontal move.
		m_rectR[0].transform.SetParent(m_button[m_button.Count - 1].transform);
		// The target is slot m_helicopterNum * m_Num + m_Num - 1, the highest slot of this
		// carrier's group; e.g. carrier 1 with m_Num 5 targets slot 9.
		if(m_helicopterNum * m_Num[m_currentTest] + m_Num[m_currentTest] - 1 < m_hideRect.Count){
			iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_hideRect[m_helicopterNum * m_Num[m_currentTest] + m_Num[m_currentTest] - 1].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", gameObject));
		}else{
			int maxNum = 10/m_Num[m_currentTest] * m_Num[m_currentTest];
			// Without a slot for this group, x is the first slot's x plus 1.5 per full maxNum in
			// (m_helicopterNum + 1) * m_Num; e.g. carrier 2 with m_Num 2 gives 6 / 10 = 0 columns.
			float PosX = ExtraRectBase().x + 1.5f * ((m_helicopterNum + 1) * m_Num[m_currentTest]/maxNum);
			iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", PosX, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", gameObject));
		}
	}
	
	void MoveButtonToRectDY(){
		// Returning the column to m_parent before the carrier is destroyed keeps the blocks alive
		// and lets the Redo path clean them up.
		m_rectR[0].transform.SetParent(m_parent.transform);
		
		// Aligning the column root (its top block) with the group's highest slot lays the m_Num
		// blocks over that group.
		if(m_helicopterNum * m_Num[m_currentTest] + m_Num[m_currentTest] - 1 < m_hideRect.Count){
			iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_hideRect[m_helicopterNum * m_Num[m_currentTest] + m_Num[m_currentTest] - 1].transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", gameObject));
		}else{
			int maxNum = 10/m_Num[m_currentTest] * m_Num[m_currentTest];
			// Without a slot, y goes one block below the position ((m_helicopterNum + 1) * m_Num)
			// mod maxNum; e.g. carrier 1 with m_Num 2 gives base + 3 blocks.
			float PosY = ExtraRectBase().y + m_rectSizeY * ((m_helicopterNum + 1) * m_Num[m_currentTest] % maxNum) - m_rectSizeY;
			iTween.MoveTo(m_rectR[0], iTween.Hash("y", PosY, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", gameObject));
		}
	}
	
	// Position of the first target block, or where it would have been placed by SetRect when
	// there are no target blocks.
	private Vector3 ExtraRectBase(){
		if(m_hideRect.Count > 0){
			return m_hideRect[0].transform.position;
		}
		// The +3 matches SetRect's layout: 1.5 for the copy's slide plus 1.5 to the first slot
		// column; y uses the same -4 to 2.5 limits.
		Vector3 p = m_R[m_loop].transform.Find("text").position;
		return new Vector3(p.x + 3f, Mathf.Clamp(p.y, -4f, 2.5f), 0f);
	}
	
	void RemoveButton(){
		// The column root and its stacked blocks are counted as delivered; children named U or R
		// are left out of the count.
		m_RemoveRect.Add (m_rectR [0]);
		foreach (Transform child in m_rectR[0].transform) {
			if(child.gameObject.name != "U" && child.gameObject.name != "R"){
				m_RemoveRect.Add (child.gameObject);
			}
		}
		m_rectR.Remove (m_rectR [0]);
		// Remaining columns shift left by 2, the column spacing, so the next one sits where column
		// 0 was.
		for (int i = 0; i < m_rectR.Count; i++) {
			iTween.MoveBy(m_rectR[i], iTween.Hash("x", -2f, "easeType", "linear", "time", 0.5f));
		}
		iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", -10f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButton", "onCompleteTarget", gameObject));
	}
	
	void MoveButton(){
		// The used carrier is removed from the end, and the next cycle starts with the following
		// carrier.
		Destroy (m_button [m_button.Count - 1]);
		m_button.Remove (m_button [m_button.Count - 1]);
		m_helicopterNum ++;
		StartCoroutine(MoveButtonToRectX());
	}
	
	void drawBundleLines(List<GameObject> t1, GameObject t2){
		// All lines are destroyed and recreated from the objects' current positions on each call.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for(int i = 0; i < t1.Count; i ++){
			if(m_isDrawLine){
				linePoints[0] = new Vector2(t2.transform.position.x + 0.5f, t2.transform.position.y);
				linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y);
			}else if(m_isDrawLine1){
				linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y + 0.25f);
				linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y - 1f);
			}else{
				linePoints[0] = new Vector2(t2.transform.position.x + 0.5f, t2.transform.position.y);
				linePoints[1] = new Vector2(t1[i].transform.position.x - m_rectSizeX/2, t1[i].transform.position.y + m_rectSizeY/2);
			}
			
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}
		
		// The Vectrosity canvas is switched to world space with sorting order 4 so the lines draw
		// among the scene sprites.
		if(GameObject.Find("VectorCanvas")){
			GameObject VectorCanvas = GameObject.Find("VectorCanvas");
			VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			VectorCanvas.GetComponent<Canvas>().sortingOrder = 4;
		}
	}
	
	#endregion
	
}
