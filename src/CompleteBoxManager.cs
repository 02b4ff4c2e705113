/*
 * Runs a counting exercise of seven tests: each shows an orange target grid of m_Num columns by
 * m_Num1 rows, with dimension lines labelled with those counts, and the player answers how many
 * cells it needs. On even levels the answer is picked by hovering and clicking in a 10-wide grid
 * that lights every cell up to the hovered one. On odd levels it is typed as a tens digit and a
 * ones digit, then linked to the revealed cells by blue Vectrosity lines. MouseActions routes
 * pointer and tablet events to MouseEnter, MouseExit and MouseDown, and MouseDown trims m_rect to
 * the answer and hands off to MoveRect, which flies answer cells onto targets and gathers
 * leftovers into m_errors. PlayerGo or MoveErrorRect then lifts the grid and calls Finish;
 * m_duringAnimation blocks input from the commit until NewTest rebuilds the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class CompleteBoxManager : SectionManager {
	// gameobject
	GameObject m_parent;
	GameObject m_tip;
	GameObject m_lineLeft;
	GameObject m_lineDown;
	GameObject m_lineLeftUp;
	GameObject m_lineDownUp;
	GameObject m_error;
	GameObject m_lable;
	GameObject m_inputButton;
	GameObject m_Button;
	/// <summary>
	/// Tablet only: the cell or key currently highlighted by touch, held until a release or the
	/// confirm button commits it.
	/// </summary>
	GameObject m_iosClickObj;
	/// <summary>
	/// Answer cells: 99 are built per test, each named by its index; after a commit only the first
	/// N remain, where N is the answer.
	/// </summary>
	List<GameObject> m_rect = new List<GameObject>();
	/// <summary>
	/// Target grid cells, named by index, laid out row by row from the bottom row upward.
	/// </summary>
	List<GameObject> m_rectDown = new List<GameObject>();
	/// <summary>
	/// Extra target cells placed beside the grid, named with a trailing "000"; MoveRect fills them
	/// after m_rectDown.
	/// </summary>
	List<GameObject> m_testRect = new List<GameObject>();
	/// <summary>
	/// Cells left over by MoveRect, reduced to one lowest cell per column, with the rest of that
	/// column parented under it.
	/// </summary>
	List<GameObject> m_errors = new List<GameObject>();
	
	// int 
	int m_currentTest;
	int m_maxTest = 7;
	
	// bool
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Set from the moment an answer is committed until NewTest; while set, MouseActions ignores
	/// all input, including redo.
	/// </summary>
	bool m_duringAnimation;
	
	// int
	int m_currentLevel;
	/// <summary>
	/// Per-test sizes indexed by m_currentTest: m_Num is the column count and m_Num1 the row count
	/// of the target grid.
	/// </summary>
	int[] m_Num;
	int[] m_Num1;
	int[] m_Num2;
	int[] m_Num3;
	
	// float
	float m_rectSize;	

	// GameObject
	GameObject m_BK;
	GameObject m_BK_Up;
	GameObject m_BKsPrefab;
	GameObject m_rectPrefab;
	GameObject m_tipPrefab;
	GameObject m_lineLeftPrefab;
	GameObject m_lineDownPrefab;
	GameObject m_lablePrifab;
	GameObject m_inputButtonPrefab;

	/// <summary>
	/// Blue lines from the typed label to the answer cells; drawBundleLines rebuilds them and
	/// FoundRect destroys them.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	VectorLine line;
	/// <summary>
	/// Endpoint buffer that is overwritten for every line drawn.
	/// </summary>
	Vector2[] linePoints = new Vector2[2]{
		Vector2.zero,
		Vector2.zero,
	};
	
	/// <summary>
	/// Order matters: prefabs must be loaded before InitGameVariables measures m_rectSize and swaps
	/// the background, and both must happen before BuildSectionUI lays out test 0.
	/// </summary>
	void Start () {

		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Assigns the default Chinese font and its material to every TextMesh on the loaded prefabs,
	/// including the ten digit keys 0–9 of the input panel, so later instances render with that
	/// font.
	/// </summary>
	protected override void LoadAssetBundle () {
		
		Font font = ResourceManager.Instance.defaultChineseFont;
		
		m_BK = p_assetBundle.LoadAsset<GameObject> ("Section4_BK");
		m_BK_Up = p_assetBundle.LoadAsset<GameObject>("Section4_BK_0");
		m_BKsPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_BKs");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_rect");
		m_tipPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_tip");
		m_tipPrefab.transform.Find("num").GetComponent<TextMesh>().font = font;
		m_tipPrefab.transform.Find("num").GetComponent<MeshRenderer>().material = font.material;
		m_lineLeftPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_lineLeft");
		m_lineLeftPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
		m_lineLeftPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;
		m_lineDownPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_lineDown");
		m_lineDownPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
		m_lineDownPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;
		m_lablePrifab = p_assetBundle.LoadAsset<GameObject>("Lable");
		m_lablePrifab.GetComponent<TextMesh>().font = font;
		m_lablePrifab.GetComponent<MeshRenderer>().material = font.material;
		m_inputButtonPrefab = p_assetBundle.LoadAsset<GameObject>("InputLine");
		m_inputButtonPrefab.transform.Find("one").Find("text").GetComponent<TextMesh>().font = font;
		m_inputButtonPrefab.transform.Find("one").Find("text").GetComponent<MeshRenderer>().material = font.material;
		m_inputButtonPrefab.transform.Find("ten").Find("text").GetComponent<TextMesh>().font = font;
		m_inputButtonPrefab.transform.Find("ten").Find("text").GetComponent<MeshRenderer>().material = font.material;
		m_inputButtonPrefab.transform.Find("inputButton").Find("text").GetComponent<TextMesh>().font = font;
		m_inputButtonPrefab.transform.Find("inputButton").Find("text").GetComponent<MeshRenderer>().material = font.material;
		for (int i = 0; i< 10; i++) {
			m_inputButtonPrefab.transform.Find("inputButton").Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = font;
			m_inputButtonPrefab.transform.Find("inputButton").Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = font.material;
		}
	}
	
	protected override void InitGameVariables () {
		
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_Num = new int[m_maxTest];
		m_Num1 = new int[m_maxTest];
		m_Num2 = new int[m_maxTest];
		m_Num3 = new int[m_maxTest];
		
		// Random.Range with ints excludes the upper bound, so columns are 3–6 and rows 2–5; a draw
		// whose total exceeds 30 is repeated at the same index by stepping i back.
		for (int i = 0; i < m_maxTest; i++) {
			m_Num [i] = Random.Range (3, 7);
			m_Num1 [i] = Random.Range (2, 6);
			if (m_currentLevel > 0) {
				m_Num2 [i] = 0;
			}
			if ((m_Num [i] * m_Num1 [i]) + m_Num2 [i] - m_Num3 [i]> 30) {
				i--;
				continue;
			}
		}
		
		// Cell pitch is the rect sprite's width plus 0.01; the target grid steps by m_rectSize -
		// 0.02, which is 0.01 less than the width, while the answer grid steps by the full
		// m_rectSize.
		m_rectSize = m_rectPrefab.transform.Find("rect").GetComponent<Renderer>().bounds.size.x + 0.01f;
		
		m_currentTestIsCorrect = true;
		// Replaces the scene's Background sprite and adds two decoration instances; these are not
		// under m_parent, so NewTest keeps them.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		GameObject g = Instantiate(m_BK_Up);
		g.transform.position = new Vector3(0, 5.6f, 0);
		g = Instantiate(m_BKsPrefab);
	}
	
	protected override void BuildSectionUI () {

		// All per-test objects are parented here, so NewTest can remove them with one Destroy and
		// PlayerGo can lift them together.
		m_parent = new GameObject("Parent");

		for(int i =0;i<m_Num[m_currentTest]*m_Num1[m_currentTest];i++){
			m_rectDown.Add(Instantiate(m_rectPrefab));
			m_rectDown[i].transform.SetParent(m_parent.transform);
			m_rectDown[i].name = i.ToString();
			// Cell i goes to column i % m_Num and row i / m_Num, with rows stacking upward from y
			// = -4.5 and columns starting half a grid width left of x = 0; with 4 columns, cell 5
			// lands in column 1 of the second row.
			m_rectDown[i].transform.position = new Vector3(-m_Num[m_currentTest] * m_rectSize / 2 + (m_rectSize-0.02f) * (i % m_Num[m_currentTest]),
			                                               -4.5f + (m_rectSize-0.02f) * (i / m_Num[m_currentTest]),
			                                               0);
			m_rectDown[i].transform.Find("orange").gameObject.SetActive(true);
			m_rectDown[i].transform.Find("rect").gameObject.SetActive(false);
		}

		// 组合下边框
		m_lineDown = Instantiate(m_lineDownPrefab);
		// Bottom dimension line: its left end sits 0.4 left of and 0.6 below cell 0, and its R end
		// sits 0.4 right of the last bottom-row cell, index m_Num - 1.
		m_lineDown.transform.position = new Vector3(m_rectDown[0].transform.position.x - 0.4f, 
		                                            m_rectDown[0].transform.position.y - 0.6f, 
		                                            0);
		m_lineDown.transform.Find("R").transform.position = new Vector3( m_rectDown[m_Num[m_currentTest] - 1].transform.position.x + 0.4f,
		                                                                m_rectDown[0].transform.position.y - 0.6f,
		                                                                0);
		// R's local x is its distance from the line's origin; less a fixed 0.32, divided by the
		// bar's current rendered width, it gives the scale that makes the bar span the gap.
		float tempFloat = (m_lineDown.transform.Find("R").localPosition.x - 0.32f) / m_lineDown.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
		m_lineDown.transform.Find("line").localScale = new Vector3(tempFloat, 1, 1);
		
		m_lineDown.transform.SetParent(m_parent.transform);
		m_lineDown.transform.Find("text").GetComponent<TextMesh>().text =m_Num[m_currentTest].ToString();
		// Centres the column count over the bar, using the bar's width after scaling.
		m_lineDown.transform.Find("text").position = new Vector3(m_lineDown.transform.Find("line").position.x + m_lineDown.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2,
		                                                         m_lineDown.transform.Find("text").position.y,
		                                                         0);
		
		// 组合左边框
		m_lineLeft = Instantiate(m_lineLeftPrefab);
		// Left dimension line, 0.6 left of the grid, runs from 0.4 below cell 0 to 0.4 above the
		// top-row cell and shows the row count.
		m_lineLeft.transform.position = new Vector3(m_rectDown[0].transform.position.x - 0.6f, 
		                                            m_rectDown[0].transform.position.y - 0.4f, 0);
		m_lineLeft.transform.Find("R").transform.position = new Vector3(m_rectDown[0].transform.position.x - 0.6f,
		                                                                m_rectDown[m_rectDown.Count-1].transform.position.y + 0.4f,
		                                                                0);
		// Vertical distance from L to R, less 0.32, divided by the bar's rendered height; the
		// ratio goes into the x scale.
		tempFloat = (m_lineLeft.transform.Find("R").position.y - m_lineLeft.transform.Find("L").position.y - 0.32f) / m_lineLeft.transform.Find("line").GetComponent<Renderer>().bounds.size.y;
		m_lineLeft.transform.Find("line").localScale = new Vector3(tempFloat, 1, 1);
		
		m_lineLeft.transform.SetParent(m_parent.transform);
		m_lineLeft.transform.Find("text").GetComponent<TextMesh>().text = m_Num1[m_currentTest].ToString();
		m_lineLeft.transform.Find("text").position = new Vector3(m_lineLeft.transform.Find("text").position.x,
		                                                         m_lineLeft.transform.Find("line").position.y + m_lineLeft.transform.Find("line").GetComponent<Renderer>().bounds.size.y / 2,
		                                                         0); 
		
		for (int i = 0; i < m_Num2[m_currentTest]; i++) {
			m_testRect.Add(Instantiate(m_rectPrefab));
			m_testRect[m_testRect.Count - 1].transform.SetParent(m_parent.transform);
			m_testRect[m_testRect.Count-1].name = (i).ToString()+"000";
			// Extra cells continue to the right of the last target cell, one column per index,
			// wrapping to the next row down every m_Num cells.
			m_testRect[m_testRect.Count - 1].transform.position = new Vector3(m_rectDown[m_rectDown.Count - 1].transform.position.x + ((i % m_Num[m_currentTest]) + 1) * (m_rectSize-0.02f),
			                                                     				m_rectDown[m_rectDown.Count - 1].transform.position.y - (m_rectSize-0.02f) * (i / m_Num[m_currentTest]),
			                                                     				0);
			m_testRect[m_testRect.Count - 1].transform.Find("orange").gameObject.SetActive(true);
			m_testRect[m_testRect.Count - 1].transform.Find("rect").gameObject.SetActive(false);
		}
		
		// Builds 99 answer cells in a 10-wide grid running downward from y = 3.5; naming each by
		// its index makes int.Parse(name) + 1 the count up to and including it.
		for(int i = 0;i < 99;i++){
			m_rect.Add(Instantiate(m_rectPrefab));
			m_rect[i].transform.SetParent(m_parent.transform);
			m_rect[i].name = i.ToString();
			m_rect[i].transform.position = new Vector3(-10*m_rectSize / 2 + m_rectSize * (i % 10), 3.5f - m_rectSize * (i / 10), 0);

			// Odd levels (typed answer): every cell starts hidden with its highlight on, to be
			// revealed by FoundRect after trimming. Even levels (picked answer): only the first 30
			// (three rows) are visible, and each gets a collider and OnMouseAction so it can be
			// hovered and clicked.
			if(m_currentLevel % 2 ==1){
				m_rect[i].transform.Find("enter").gameObject.SetActive(true);
				m_rect[i].SetActive(false);
			}else{
				if (i >= 30) {
					m_rect [i].SetActive (false);
				}
				m_rect[i].AddComponent<BoxCollider2D>().size = new Vector2(m_rectSize,m_rectSize);
				m_rect[i].AddComponent<OnMouseAction>();
			}
		}
		
		// Odd levels add an empty answer label with the digit input panel over it; m_Button is the
		// panel's inputButton, which MouseDown moves between the tens and ones slots.
		if(m_currentLevel % 2 == 1){

			m_lable =Instantiate(m_lablePrifab);
			m_lable.transform.position = new Vector3(0, 2.2f, 0);
			m_lable.GetComponent<TextMesh>().text = string.Empty;
			m_inputButton=Instantiate(m_inputButtonPrefab);
			m_inputButton.transform.position = m_lable.transform.position;
			m_Button = m_inputButton.transform.Find("inputButton").gameObject;
		}
		
		m_currentTestIsCorrect = true;
		
		p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
		p_player.transform.position = new Vector3(-9, -5, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
		
	}
	
	protected override void MouseActions (GameObject sender, string eventString) {
		
		// Once an answer is committed, nothing, not even redo, is handled until NewTest clears
		// m_duringAnimation.
		if (m_duringAnimation) {
			return;
		}
		
		base.MouseActions(sender, eventString);
		
		if (p_blocked) {
			return;
		}
		
		if (sender == p_redo && eventString == "down") {
			
			this.RedoCurrentTest();
		}
		
		// Status-bar children stop here after the base call and the redo check, so they never
		// reach the cell handlers.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		if(ResourceManager.Instance.isTablet){
			if(sender != p_iOSConfirmButton){
				// Odd levels: touching a key highlights it and moves the highlight off any earlier
				// key, sliding off clears it, and lifting commits the key still held in
				// m_iosClickObj.
				if(m_currentLevel % 2 == 1)	{
					if(eventString == "down"){
						if(m_iosClickObj){
							MouseExit(m_iosClickObj);
						}
						MouseEnter(sender);
						m_iosClickObj = sender;
					}
					if(eventString == "exit" && m_iosClickObj && m_iosClickObj == sender) {
						MouseExit(m_iosClickObj);
						m_iosClickObj = null;
					}
					if(eventString == "up" && m_iosClickObj){
						MouseDown(m_iosClickObj);
						m_iosClickObj = null;
					}
				}else{
					// Even levels: enter or down moves the highlight and count tip to the touched
					// cell and shows the confirm button; nothing commits until confirm is pressed.
					if(eventString == "enter" || eventString == "down"){
						if(m_iosClickObj){
							MouseExit(m_iosClickObj);
						}
						m_iosClickObj = sender;
						MouseEnter(sender);
						ChangeiOSConfirmButton(true);
					}
				}
			}

			// Commits the remembered cell and locks input.
			if(sender == p_iOSConfirmButton && eventString == "down"){
				MouseDown(m_iosClickObj);
				m_duringAnimation = true;
				ChangeiOSConfirmButton(false);
			}
		}else{
			// On desktop the events map one to one to the handlers.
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
	
	void MouseDown (GameObject sender) {
		
		// Even levels: the clicked cell's index + 1 is the answer, so clicking cell "11" answers
		// 12.
		if(m_currentLevel % 2 == 0){
			
			m_duringAnimation = true;
			int tempInt;
			tempInt = int.Parse (sender.name) + 1;
			
			m_tip.SetActive(false);
			// Strips input components from every cell so no second pick is possible, keeps cells
			// 0..answer-1 lit and destroys the rest; i-- revisits the index that Remove shifted
			// down.
			for (int i = 0; i < m_rect.Count; i++) {
				
				Destroy(m_rect[i].GetComponent<BoxCollider2D>());
				Destroy(m_rect[i].GetComponent<OnMouseAction>());
				
				if(i < tempInt){
					m_rect[i].transform.Find("enter").gameObject.SetActive(true);
				}else{
					Destroy(m_rect[i]);
					m_rect.Remove (m_rect[i]);
					i--;
				}
			}

			// A tween with no target values acts as a 0.5 s timer; on completion it invokes
			// MoveRect on this object.
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, 
			                                             "oncomplete", "MoveRect",
			                                             "onCompleteTarget", this.gameObject));
			
		}else{
			
			// Odd levels: sender is a key of the input panel, so its hover highlight is cleared
			// first.
			MouseExit(sender);
			
			// The "break" key under m_Button sends entry back to the tens slot: it hides itself,
			// clears the ones digit and swaps which slot's inpu object is shown.
			if(sender.name == "break"){
				
				sender.transform.Find("enter").gameObject.SetActive(false);
				sender.SetActive(false);
				m_Button.transform.position = new Vector3(m_inputButton.transform.Find("ten").position.x, m_Button.transform.position.y, 0);
				m_Button.transform.Find("text").GetComponent<TextMesh>().text = "十位";
				
				m_inputButton.transform.Find("one").Find("text").GetComponent<TextMesh>().text = string.Empty;
				m_inputButton.transform.Find("one").Find("inpu").gameObject.SetActive(false);
				m_inputButton.transform.Find("ten").Find("inpu").gameObject.SetActive(true);
				
				
			}else if(m_Button.transform.Find("text").GetComponent<TextMesh>().text == "十位"){

				// While m_Button reads 十位, the pressed digit becomes the tens digit and entry
				// moves to the ones slot, where break becomes available.
				m_Button.transform.position = new Vector3(m_inputButton.transform.Find("one").position.x, m_Button.transform.position.y, 0);
				m_Button.transform.Find("text").GetComponent<TextMesh>().text = "个位";
				m_Button.transform.Find("break").gameObject.SetActive(true);
				
				m_inputButton.transform.Find("ten").Find("text").GetComponent<TextMesh>().text = sender.name;
				
				m_inputButton.transform.Find("ten").Find("inpu").gameObject.SetActive(false);
				m_inputButton.transform.Find("one").Find("inpu").gameObject.SetActive(true);
				
			}else{
				
				// Otherwise the digit is the ones value, and the answer is committed.
				m_duringAnimation = true;
				
				m_inputButton.transform.Find("one").Find("text").GetComponent<TextMesh>().text = sender.name;
				
				// For example, tens 1 and ones 2 give 12, so the loop keeps m_rect[0..11] and
				// destroys the rest.
				int tempNum = int.Parse(m_inputButton.transform.Find("ten").Find("text").GetComponent<TextMesh>().text) * 10 + int.Parse(sender.name);
				
				for (int i = 0; i < m_rect.Count; i++) {
					
					if(i < tempNum){
						continue;
					}
					
					Destroy(m_rect[i]);
					m_rect.Remove (m_rect[i]);
					i--;
				}
				
				m_lable.GetComponent<TextMesh>().text = tempNum.ToString();
				Destroy(m_inputButton);
				
				StartCoroutine(FoundRect());

			}
			
		}
	}

	void MouseEnter (GameObject sender) {

		// Even levels: hovering cell n shows a tip reading n + 1 at that cell and lights cells
		// 0..n; the tip is created on first use and reused after that.
		if(m_currentLevel % 2 == 0){
			// 显示点亮的框数量
			int tempInt;
			tempInt = int.Parse (sender.name) + 1;
			
			// 赋值tip文字
			if(!m_tip){
				m_tip = Instantiate(m_tipPrefab);
			}else{
				m_tip.SetActive(true);
			}
			m_tip.transform.Find("num").GetComponent<TextMesh>().text = tempInt.ToString();
			m_tip.transform.position = sender.transform.position;
			
			for (int i = 0; i < tempInt; i++) {
				
				m_rect[i].transform.Find("enter").gameObject.SetActive(true);
			}
		}else{
			
			sender.transform.Find("enter").gameObject.SetActive(true);
		}
	}
	
	void MouseExit (GameObject sender) {
		
		// Even levels clear every cell's highlight, not just the sender's, because MouseEnter lit
		// a whole run of cells.
		if(m_currentLevel % 2 == 0){
			if(m_tip){
				m_tip.SetActive(false);
			}
			
			for (int i = 0; i < m_rect.Count; i++) {
				
				m_rect[i].transform.Find("enter").gameObject.SetActive(false);
			}
		}else{
			
			sender.transform.Find("enter").gameObject.SetActive(false);
		}
		
	}
	
	protected override void NewTest () {

		// Destroying m_parent removes every cell and dimension line of the test, and the lists,
		// which only held references, are emptied to match; m_error lives outside m_parent, so it
		// is destroyed separately.
		Destroy(m_parent);
		if(m_error){

			Destroy(m_error);
		}
		m_rect.Clear();
		m_rectDown.Clear();
		m_errors.Clear();
		m_testRect.Clear();
		if(m_tip){
			m_tip.SetActive(false);
		}
		if(m_inputButton){
			Destroy(m_inputButton);
		}
		
		// Rebuilds from m_Num[m_currentTest], so the same sizes come back unless Finish advanced
		// m_currentTest.
		BuildSectionUI();
		
		// Input unlocks only after the new layout exists.
		m_duringAnimation = false;
	}
	
	void RedoCurrentTest () {
		// On tablets the confirm button is hidden before the test is rebuilt in place.
		if(ResourceManager.Instance.isTablet){
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	void UpdatePlayerOnFailure () {
		
		base.UpdatePlayerOnFailure();
	}
	
	// 结局动画
	void Finish () {
		
		// 激活角色
		p_player.SetActive(true);
		

		float tempProgress;
		// 判断是否成功
		if (m_currentTestIsCorrect) {

			
			
			// Success moves on to the next test and reports progress as tests done over 7;
			// finishing the third test gives 3 / 7 ≈ 0.43. Failure leaves m_currentTest unchanged.
			m_currentTest ++;
			tempProgress = (float)m_currentTest / (float) m_maxTest;
			UpdatePlayerOnSuccess ();			
			UpdateStatusBarOnSuccess(tempProgress);
		
		}
		else {

			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure();
		}
	}
	
	// 衔接动画
	IEnumerator FoundRect (){
		
		// Pauses, slides the label 2.5 down over 0.5 s, then waits a little longer than the slide
		// so the lines start from the label's final position.
		yield return new WaitForSeconds(0.25f);
		iTween.MoveBy(m_lable, iTween.Hash("y", -2.5f, "easeType", "linear", "time", 0.5
		                            , "oncomplete", "DrawLine"
		                            , "onCompleteTarget", this.gameObject));
		yield return new WaitForSeconds(0.55f);

		// Lines fan out from the label to each kept cell, which are still hidden at this point.
		drawBundleLines(m_rect,m_lable);
		
		yield return new WaitForSeconds(0.1f);

		// Reveals the trimmed answer cells.
		for (int i = 0; i < m_rect.Count; i++) {
			m_rect[i].SetActive(true);
		}
		
		yield return new WaitForSeconds(0.5f);

		// Lines and label are discarded before the cells start moving.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		Destroy(m_lable);
		
		StartCoroutine(MoveRect());
		
	}
	
	// 小框运动动画
	IEnumerator MoveRect () {
		
		// Any difference between the answer count and the target count is a failure; m_error holds
		// leftover cells outside m_parent, so they stay behind when the grid is lifted.
		if (m_rect.Count != m_rectDown.Count + m_testRect.Count) {

			m_currentTestIsCorrect = false;
			m_error = new GameObject("ErrorRect");
		}

		// Too few answer cells: each answer cell i flies onto target i, grid cells first and then
		// extra cells, and the unmatched targets become errors.
		if (m_rectDown.Count + m_testRect.Count > m_rect.Count) {
			
			for (int i = 0; i < m_rectDown.Count + m_testRect.Count; i++) {
				
				if(i < m_rect.Count){
					
					if(i < m_rectDown.Count){
						iTween.MoveTo(m_rect[i],
						              iTween.Hash("position", m_rectDown[i].transform.position,
						                          "easeType", "linear", "time",1));
					}else{
						
						iTween.MoveTo(m_rect[i],
						              iTween.Hash("position", m_testRect[i - m_rectDown.Count].transform.position,
						                          "easeType", "linear", "time", 1));
					}
					
					// After the last grid target, waits 1.25 s (the 1 s flight plus a margin)
					// before the extra cells move.
					if(i == m_rectDown.Count - 1){
						yield return new WaitForSeconds(1.25f);
					}
				}else {
					
					if(i < m_rectDown.Count){
	
						m_rectDown[i].transform.SetParent(m_error.transform);
						m_errors.Add(m_rectDown[i]);
					}else{

						m_testRect[i - m_rectDown.Count].transform.SetParent(m_error.transform);
						m_errors.Add(m_testRect[i - m_rectDown.Count]);
					}
				}
			}
			
			// Groups missing targets by column (name % m_Num). Of two cells in one column, the
			// lower one becomes the parent and the other leaves the list, with j3-- rechecking the
			// shifted slot. With 4 columns and missing cells 9 and 13, cell 13 goes under cell 9.
			// Names of 100 or more are never grouped as the child.
			for (int j2 = 0; j2 < m_errors.Count; j2++) {
				
				for (int j3 = j2 + 1; j3 < m_errors.Count; j3++) {
					
				if(int.Parse(m_errors[j2].name) % m_Num[m_currentTest] == int.Parse(m_errors[j3].name)% m_Num[m_currentTest]&& int.Parse(m_errors[j3].name) < 100){
						if(m_errors[j2].transform.position.y < m_errors[j3].transform.position.y ){

							m_errors[j3].transform.SetParent(m_errors[j2].transform);
						}else{
							GameObject Temp = m_errors[j2];
							m_errors[j2] = m_errors[j3];
							m_errors[j3] = Temp;
							m_errors[j3].transform.SetParent(m_errors[j2].transform);
						}
						
						m_errors.Remove(m_errors[j3]);
						j3--;
						
					}
				}
			}
		}else{
			
			// Enough or too many: the first cells fill the targets, and every surplus answer cell
			// becomes an error.
			for (int i = 0; i < m_rect.Count; i++) {
				
				if(i < (m_rectDown.Count + m_testRect.Count)){
					if(i < m_rectDown.Count){
						
						iTween.MoveTo(m_rect[i],
						              iTween.Hash("position", m_rectDown[i].transform.position,
						                          "easeType", "linear", "time",1));
					}else{
						
						iTween.MoveTo(m_rect[i],
						              iTween.Hash("position", m_testRect[i - m_rectDown.Count].transform.position,
						                          "easeType", "linear", "time", 1));
					}
					
					if(i == m_rectDown.Count - 1){
						yield return new WaitForSeconds(1.25f);
					}
					
				}else{
					
					m_rect[i].transform.SetParent(m_error.transform);
					m_errors.Add(m_rect[i]);
					
				}
			}
			
			
			// Surplus cells come from the 10-wide answer grid, so they are grouped by name % 10,
			// with the same lower-cell-as-parent rule.
			for (int j2 = 0; j2 < m_errors.Count; j2++) {
				
				for (int j3 = j2 + 1; j3 < m_errors.Count; j3++) {
					
					if(int.Parse(m_errors[j2].name) % 10 == int.Parse(m_errors[j3].name) % 10){
						if(m_errors[j2].transform.position.y < m_errors[j3].transform.position.y ){

							m_errors[j3].transform.SetParent(m_errors[j2].transform);
						}else{
							GameObject Temp = m_errors[j2];
							m_errors[j2] = m_errors[j3];
							m_errors[j3] = Temp;
							m_errors[j3].transform.SetParent(m_errors[j2].transform);
						}
						
						m_errors.Remove(m_errors[j3]);
						j3--;
						
					}
				}
			}
			
		}
		
		// An empty m_errors means the answer matched the target count exactly.
		if (m_errors.Count > 0) {

			m_currentTestIsCorrect = false;
		} else {

			m_currentTestIsCorrect = true;
		}
		
		// A 1 s timer tween then continues with PlayerGo on success or MoveErrorRect otherwise.
		if(m_currentTestIsCorrect){
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1,
			                                             "oncomplete", "PlayerGo",
			                                             "onCompleteTarget", this.gameObject));
			
		}else{
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1,
			                                             "oncomplete", "MoveErrorRect",
			                                             "onCompleteTarget", this.gameObject));
		}
		
	}

	void PlayerGo () {

		// Lifts m_parent, with the filled grid, to world y = 3 over 1 s, then calls Finish.
		iTween.MoveTo(m_parent,
		              iTween.Hash("y", 3f,
		                          "easeType", "linear",
		                          "time", 1,
		                          "oncomplete", "Finish",
		                          "onCompleteTarget", this.gameObject));
	}
	
	void MoveErrorRect () {
		
		// Reached only on failure, when m_errors has at least one entry, so index 0 exists.
		float minX = m_errors[0].transform.position.x;
		for (int i = 0; i < m_errors.Count; i++) {
			
			// Each column root drops to y = -5.4 and its children follow; x is untouched, so the
			// current x is already the final x.
			iTween.MoveTo(m_errors[i], iTween.Hash("y", -5.4f,
			                                       "easeType", "linear", "time", 1));
			if(minX > m_errors[i].transform.position.x){
				minX = m_errors[i].transform.position.x;
			}
		}
		
		// Marks the leftmost dropped column with p_beaconMiddle.
		p_beaconMiddle.transform.position = new Vector3(minX, 0, 0);
		
		// Error cells sit under m_error rather than m_parent, so they stay down while the rest of
		// the test rises.
		iTween.MoveTo(m_parent,
		              iTween.Hash("y", 3f,
		                          "easeType", "linear",
		                          "time", 1,
		                          "oncomplete", "Finish",
		                          "onCompleteTarget", this.gameObject));
	}
	
	/// <summary>
	/// Replaces any existing lines with one blue line, 0.025 wide, per cell in t1, running from 0.5
	/// above t2 to 0.4 below the cell.
	/// </summary>
	void drawBundleLines(List<GameObject> t1, GameObject t2){

		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for (int i =0;i<t1.Count;i++){
			linePoints[0] = new Vector2(t2.transform.position.x,t2.transform.position.y+0.5f);
			linePoints[1] = new Vector2(t1[i].transform.position.x,t1[i].transform.position.y-0.4f);
			
				line= new VectorLine("Line",linePoints,p_defaultMaterial,0.025f);
				line.SetColor(Color.blue);
				line.Draw();
				ListLines.Add(line);
		}
		// If a canvas named VectorCanvas exists, it is switched to world space with sorting order
		// 11.
		if(GameObject.Find("VectorCanvas")){
			GameObject temp = GameObject.Find("VectorCanvas");
			temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			temp.GetComponent<Canvas>().sortingOrder = 11;
			}
	}
	
}
