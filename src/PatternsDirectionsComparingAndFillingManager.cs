/*
 * Runs a grid-route puzzle of seven tests: each route is six steps across a 10x10 grid of numbered
 * cells, from a start cell to a flag. InitGameVariables generates all routes up front, and
 * BuildSectionUI builds the scene for m_currentTest under one parent, showing the first three
 * steps as cards below level 3. Each press clones the pressed button into the answer column via
 * MoveRect; at six cards, Loop and MoveRect1 replay them one cell at a time against the route. A
 * wrong step or reaching the flag calls Finish, which reports to the base SectionManager; NewTest
 * rebuilds the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class PatternsDirectionsComparingAndFillingManager : SectionManager {
	
	private GameObject m_parent;
	private GameObject m_BKL, m_MuBiao, m_play, m_WenHao, m_moveRect, m_iosClickObj;
	
	private List<GameObject> m_rect = new List<GameObject> ();
	private List<GameObject> m_Button = new List<GameObject> ();
	private List<GameObject> m_path = new List<GameObject> ();
	private List<GameObject> m_clickButton = new List<GameObject> (); 
	
	/// <summary>
	/// m_maxTest routes are generated; m_currentTest indexes them and only advances on a correct
	/// answer in Finish.
	/// </summary>
	private int m_maxTest = 7, m_currentTest, m_currentLevel;
	private bool m_currentTestIsCorrect, m_duringAnimation;
	/// <summary>
	/// m_Num[test] holds six direction codes: 1 up (cell name +1), 2 left (-10), 3 right (+10), 4
	/// down (-1). m_Num1[test] is the name of that route's start cell.
	/// </summary>
	private int[][] m_Num;
	private int[] m_Num1;
	private float m_rectSize;
	/// <summary>
	/// Index of the card being played back; it also indexes m_path, so card k is checked against
	/// the move from m_path[k] to m_path[k+1].
	/// </summary>
	private int m_clickNum;
	private GameObject m_BK, m_rectPrefab, m_BKLPrefab, m_WenHaoPrefab, m_playPrefab, m_LuPrefab, m_HongQiPrefab, m_directionPrefab;
	
	/// <summary>
	/// Order matters: prefabs must be loaded before InitGameVariables measures the cell prefab, and
	/// BuildSectionUI needs the generated routes and cell size.
	/// </summary>
	private void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	private void Update () {
		
	}
	
	protected override void LoadAssetBundle(){
		m_BK = p_assetBundle.LoadAsset<GameObject>("SC_BK");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("SC_rect");
		m_BKLPrefab = p_assetBundle.LoadAsset<GameObject>("SC_BKL");
		m_WenHaoPrefab = p_assetBundle.LoadAsset<GameObject>("SC_W");
		m_playPrefab = p_assetBundle.LoadAsset<GameObject>("SC_play");
		m_LuPrefab = p_assetBundle.LoadAsset<GameObject>("SC_Lu");
		m_HongQiPrefab = p_assetBundle.LoadAsset<GameObject>("SC_HQ");
		m_directionPrefab = p_assetBundle.LoadAsset<GameObject>("SC_1234");
	}
	
	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			m_Num[i] = new int[6];
			// k picks the pattern family; level 0 excludes family 2.
			int k = Random.Range(0, 3);
			if (m_currentLevel == 0){
				k = Random.Range(0, 2);
			}
			switch (k){
			case 0:	
				// Family 0: all six steps share one direction, and the start cell leaves room for
				// it; e.g. kk 2 (left) starts at 75 (column 7, row 4) and six -10 steps end at 15.
				int kk = Random.Range(1, 5);
				if (kk ==1) m_Num1[i] = 42;
				else if (kk == 2) m_Num1[i] = 75;
				else if (kk == 3) m_Num1[i] = 15;
				else m_Num1[i] = 48;
				for (int j = 0; j < 6; j++) {
					m_Num[i][j] = kk;
				} 
				break;
			case 1:				
				// Family 1: two directions alternate and the parity of k1 decides which comes
				// first. Each pairing is of two non-opposite directions, so the route never turns
				// back on itself.
				int k1 = Random.Range(0 , 10);
				int k2 = Random.Range(1, 5);
				switch (k2){
				case 1:	
					for (int j = 0; j < 6; j++) {
						if ((j + k1) % 2 == 0){
							m_Num[i][j] = 1;
						}else{
							m_Num[i][j] = 2;
						}
					} 
					m_Num1[i] = 72;
					break;
				case 2:	
					for (int j = 0; j < 6; j++) {
						if ((j + k1) % 2 == 0){
							m_Num[i][j] = 3;
						}else{
							m_Num[i][j] = 4;
						}
					} 
					m_Num1[i] = 18;
					break;
				case 3:	
					for (int j = 0; j < 6; j++) {
						if ((j + k1) % 2 == 0){
							m_Num[i][j] = 1;
						}else{
							m_Num[i][j] = 3;
						}
					} 
					m_Num1[i] = 12;
					break;
				case 4:	
					for (int j = 0; j < 6; j++) {
						if ((j + k1) % 2 == 0){
							m_Num[i][j] = 2;
						}else{
							m_Num[i][j] = 4;
						}
					} 
					m_Num1[i] = 78;
					break;
				default:
					break;
				}
				break;
			case 2:	
				// Family 2: steps where j % 3 == 2 use one direction and the rest another; e.g.
				// case 0 gives left, left, up, left, left, up, taking 72 to 34.
				int kkk = Random.Range(0, 8);
				switch (kkk){
				case 0:	
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2){
							m_Num[i][j] = 1;
						}else{
							m_Num[i][j] = 2;
						}
					} 
					m_Num1[i] = 72;
					break;
				case 1:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2){
							m_Num[i][j] = 3;
						}else{
							m_Num[i][j] = 1;
						}
					} 
					m_Num1[i] = 12;
					break;
				case 2:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2){
							m_Num[i][j] = 2;
						}else{
							m_Num[i][j] = 1;
						}
					} 
					m_Num1[i] = 72;
					break;
				case 3:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2){
							m_Num[i][j] = 1;
						}else{
							m_Num[i][j] = 3;
						}
					} 
					m_Num1[i] = 12;
					break;
				case 4:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2){
							m_Num[i][j] = 4;
						}else{
							m_Num[i][j] = 3;
						}
					} 
					m_Num1[i] = 18;
					break;
				case 5:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2){
							m_Num[i][j] = 3;
						}else{
							m_Num[i][j] = 4;
						}
					} 
					m_Num1[i] = 18;
					break;
				case 6:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2){
							m_Num[i][j] = 4;
						}else{
							m_Num[i][j] = 2;
						}
					} 
					m_Num1[i] = 78;
					break;
				case 7:
					for (int j = 0; j < 6; j++) {
						if (j % 3 == 2){
							m_Num[i][j] = 2;
						}else{
							m_Num[i][j] = 4;
						}
					} 
					m_Num1[i] = 78;
					break;
				default:
					break;
				}
				break;
			default:
				break;
			}
			// If the first four steps repeat the previous test's, i-- makes the loop regenerate
			// this test; only the immediately preceding test is compared, and the last two steps
			// are not checked.
			if (i > 0 && m_Num[i][0] == m_Num[i-1][0] && m_Num[i][1] == m_Num[i-1][1] && m_Num[i][2] == m_Num[i-1][2] && m_Num[i][3] == m_Num[i-1][3]){
				i--;}
		}
		
		// Grid spacing: the cell sprite's world width minus 0.02; MoveRect1 also uses it to move a
		// card one cell.
		m_rectSize = m_rectPrefab.GetComponent<Renderer>().bounds.size.x - 0.02f;
		// The background is created here, outside m_parent, so it survives the teardown in
		// NewTest.
		GameObject b = Instantiate (m_BK);
		
	}
	
	protected override void BuildSectionUI () {
		
		// Everything built below hangs under m_parent so NewTest can destroy a whole test at once.
		m_parent = new GameObject("Parent");
		m_BKL = Instantiate (m_BKLPrefab);
		m_BKL.transform.position = new Vector3 (-6.4f, 0);
		m_BKL.transform.SetParent(m_parent.transform);
		// Cell name is j*10 + i + 1 with column j along x and row i along y, so 1 is bottom-left,
		// +1 is one row up and +10 one column right. The top row and right column are dimmed.
		for (int j = 0; j < 10; j++) {
			for (int i = 0; i < 10; i++) {
				m_rect.Add(Instantiate (m_rectPrefab)); 
				m_rect[m_rect.Count -1].name = (j*10 + i + 1).ToString();
				m_rect[m_rect.Count -1].transform.position = new Vector3 (-2.95f + j * m_rectSize, -5.35f + i * m_rectSize);
				m_rect[m_rect.Count -1].transform.SetParent(m_parent.transform);
				if (j == 9 || i == 9){
					m_rect[m_rect.Count -1].GetComponent<SpriteRenderer>().color = new Color (0, 0, 0, 0.25f); 
				}
			}
		}
		
		for (int i = 0; i < 4; i++) {
			m_Button.Add(Instantiate (m_directionPrefab)); 
			// Direction buttons form a 2x2 block: i%2 picks the column, i/2 the row. Each prefab
			// carries icons named by direction code; only the matching one is shown, and the
			// button's letter name is what MouseEnter, MouseExit and MoveRect1 read.
			m_Button[i].transform.position = new Vector3 (-7.095f + i%2 * 1.41f, 0.41f - i/2 * 1.41f);
			m_Button[i].transform.SetParent(m_parent.transform);
			m_Button[i].AddComponent<BoxCollider2D>();
			m_Button[i].AddComponent<OnMouseAction>();
		}
		m_Button[0].name = "L";
		m_Button[0].transform.Find("2").gameObject.SetActive(true);
		m_Button[1].name = "R";
		m_Button[1].transform.Find("3").gameObject.SetActive(true);
		m_Button[2].name = "U";
		m_Button[2].transform.Find("1").gameObject.SetActive(true);
		m_Button[3].name = "D";
		m_Button[3].transform.Find("4").gameObject.SetActive(true);
		
		m_play = Instantiate (m_playPrefab);
		m_play.transform.SetParent(m_parent.transform);
		// Find by name works because grid cells are named by number; the token starts on the start
		// cell, which becomes m_path[0].
		m_play.transform.position = m_parent.transform.Find (m_Num1[m_currentTest].ToString()).position;
		m_path.Add(m_parent.transform.Find (m_Num1[m_currentTest].ToString()).gameObject);
		
		// Extends the route one cell per code from the previous cell's name, giving seven cells;
		// the start cells chosen in InitGameVariables keep every lookup inside the grid.
		for (int i = 0; i < 6; i++) {
			int jj = int.Parse(m_path[i].name);
			if(m_Num[m_currentTest][i] == 1){
				m_path.Add(m_parent.transform.Find ((jj + 1).ToString()).gameObject);
			}else if(m_Num[m_currentTest][i] == 2){
				m_path.Add(m_parent.transform.Find ((jj - 10).ToString()).gameObject);
			}else if(m_Num[m_currentTest][i] == 3){
				m_path.Add(m_parent.transform.Find ((jj + 10).ToString()).gameObject);
			}else{
				m_path.Add(m_parent.transform.Find ((jj - 1).ToString()).gameObject);
			}
		}
		
		// The flag is parented to the final cell so MoveRect1 can recognise the goal by comparing
		// with its parent's name.
		m_MuBiao = Instantiate (m_HongQiPrefab);
		m_MuBiao.transform.position = m_path[m_path.Count -1].transform.position;
		m_MuBiao.transform.SetParent(m_path[m_path.Count -1].transform);
		
		// Below level 3 the first three steps are shown as cards at 60% scale in a column at x
		// -4.2 (y 2.5, 1.5, 0.5) and added to m_clickButton, so only three answers are needed; the
		// question mark sits one unit under the last card.
		if (m_currentLevel < 3) {
			m_clickNum = 3;
			GameObject gameButton = null;
			for (int i = 1; i <= 3; i++) {
				gameButton = Instantiate (m_directionPrefab); 
				gameButton.transform.position = new Vector3 (-4.2f, 2.5f - (i-1)*1);
				gameButton.transform.SetParent(m_parent.transform);
				gameButton.transform.Find(m_Num[m_currentTest][i-1].ToString()).gameObject.SetActive(true);
				
				if (m_Num[m_currentTest][i-1] == 1){
					gameButton.name = "U";
				}else if (m_Num[m_currentTest][i-1] == 2){
					gameButton.name = "L";
				}else if (m_Num[m_currentTest][i-1] == 3){
					gameButton.name = "R";
				}else{
					gameButton.name = "D";
				}
				m_clickButton.Add (gameButton);
				gameButton.transform.localScale = new Vector3 (0.6f, 0.6f);
			}
			
			m_WenHao = Instantiate (m_WenHaoPrefab); 
			m_WenHao.transform.SetParent(m_parent.transform);
			m_WenHao.transform.position = new Vector3 (gameButton.transform.position.x, gameButton.transform.position.y - 1);
			
		}
		
		SetLine(m_Num[m_currentTest]);
		GameObject m_Lu = Instantiate (m_LuPrefab);
		m_Lu.transform.position = new Vector3 (0, -7.55f);
		m_Lu.transform.SetParent(m_parent.transform);
		
		// Reset on every build so a rebuilt test starts as correct; MoveRect1 clears it on the
		// first wrong step.
		m_currentTestIsCorrect = true;
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0f);
		p_player.transform.position = new Vector3 (-9, -4.7f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}
	
	protected override void MouseActions (GameObject sender,string eventString) {
		
		// Input is ignored while a card flies or playback runs; MoveRect clears the flag only
		// while answers are still missing.
		if (m_duringAnimation){	return; }
		base.MouseActions(sender, eventString);
		if (p_blocked) { return; }
		
		if (sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}
		
		if (sender.transform.parent == p_statusBar.transform) {return;}
		
		// On tablets a press only highlights and remembers its object, and the action fires on
		// release; sliding off that same object cancels it, and a new press un-highlights and
		// replaces the remembered one.
		if (ResourceManager.Instance.isTablet)
		{
			if (sender != p_iOSConfirmButton)   
			{
				if (eventString == "down")
				{
					if (m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
						m_iosClickObj = null;
					}
					m_iosClickObj = sender;
					MouseEnter(sender);
				}
				if (eventString == "exit")
				{
					if (m_iosClickObj)
					{
						if (sender == m_iosClickObj)
						{
							MouseExit(m_iosClickObj);
							m_iosClickObj = null;
						}
					}
				}
				if (eventString == "up")
				{
					if (m_iosClickObj)
					{
						MouseDown(m_iosClickObj);
						m_iosClickObj = null;
					}
				}
			}
		}
		else
		{
			// Elsewhere hover highlights and a press acts at once.
			if (eventString == "enter")
				MouseEnter(sender);
			if (eventString == "exit")
				MouseExit(sender);
			if (eventString == "down")
				MouseDown(sender);
		}
		
	}
	
	/// <summary>
	/// Matches by name, so any sender named L, R, U or D greys the icon of the direction button
	/// with that name.
	/// </summary>
	private void MouseEnter(GameObject sender){
		if (sender.name == "L")
			m_Button[0].transform.Find("2").GetComponent<SpriteRenderer>().color = Color.gray;
		if (sender.name == "R")
			m_Button[1].transform.Find("3").GetComponent<SpriteRenderer>().color = Color.gray;
		if (sender.name == "U")
			m_Button[2].transform.Find("1").GetComponent<SpriteRenderer>().color = Color.gray;
		if (sender.name == "D")
			m_Button[3].transform.Find("4").GetComponent<SpriteRenderer>().color = Color.gray;
	}
	
	private void MouseExit(GameObject sender){
		if (sender.name == "L")
			m_Button[0].transform.Find("2").GetComponent<SpriteRenderer>().color = Color.white;
		if (sender.name == "R")
			m_Button[1].transform.Find("3").GetComponent<SpriteRenderer>().color = Color.white;
		if (sender.name == "U")
			m_Button[2].transform.Find("1").GetComponent<SpriteRenderer>().color = Color.white;
		if (sender.name == "D")
			m_Button[3].transform.Find("4").GetComponent<SpriteRenderer>().color = Color.white;
	}
	
	/// <summary>
	/// Locks input and restores all four buttons to their idle look, then clones the pressed object
	/// as the answer card; the clone loses its collider and OnMouseAction so it can't be pressed
	/// again.
	/// </summary>
	private void MouseDown(GameObject sender){
		
		m_duringAnimation = true;
		for (int i = 0; i < m_Button.Count; i++) {
			m_Button[i].GetComponent<BoxCollider2D>().enabled = true;
			m_Button[i].transform.Find("enter").gameObject.SetActive(false);
		}
		m_Button[0].transform.Find("2").GetComponent<SpriteRenderer>().color = Color.white;
		m_Button[1].transform.Find("3").GetComponent<SpriteRenderer>().color = Color.white;
		m_Button[2].transform.Find("1").GetComponent<SpriteRenderer>().color = Color.white;
		m_Button[3].transform.Find("4").GetComponent<SpriteRenderer>().color = Color.white;
		
		m_moveRect = Instantiate (sender);
		m_moveRect.name = sender.name;
		m_moveRect.transform.SetParent(m_parent.transform);
		Destroy(m_moveRect.GetComponent<BoxCollider2D>());
		Destroy (m_moveRect.GetComponent <OnMouseAction>());
		
		StartCoroutine(MoveRect());
	}
	
	/// <summary>
	/// Destroying m_parent removes the grid, buttons, cards and token; the lists must be cleared
	/// because BuildSectionUI appends and then indexes from 0. m_currentTest is untouched, so a
	/// rebuild after a failure shows the same route.
	/// </summary>
	protected override void NewTest () {
		
		Destroy (m_parent);
		m_rect.Clear();
		m_Button.Clear();
		m_path.Clear();
		m_clickButton.Clear();
		m_duringAnimation = false;
		BuildSectionUI ();
	}
	
	private void RedoCurrentTest(){
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	private void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure();
	}
	
	private void Finish () {
		p_player.SetActive(true);
		if (m_currentTestIsCorrect){
			m_currentTest++;
			// Progress counts only correct tests, e.g. the third success reports 3/7, about 0.43.
			float percantageComplete = ((float) m_currentTest)/((float) m_maxTest);
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(percantageComplete);
		}else{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure(); 
		}
	}
	
	/// <summary>
	/// Outlines the route: each cell after the start shows three borders, all except the one it was
	/// entered through (code 1, moving up, leaves lineD off), and the previous cell then hides its
	/// border facing this cell. The start cell gets no borders.
	/// </summary>
	private void SetLine(int[] num){
		for (int i = 1; i < m_path.Count; i++) {
			if (num[i-1] == 1){
				m_path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
			}else if (num[i-1] == 2){
				m_path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
			}else if (num[i-1] == 3){
				m_path[i].transform.Find("lineU").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
			}else{
				m_path[i].transform.Find("lineR").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineL").Find("L").gameObject.SetActive(true);
				m_path[i].transform.Find("lineD").Find("L").gameObject.SetActive(true);
			}
			if (i > 1){
				if (num[i-1] == 1){
					m_path[i-1].transform.Find("lineU").Find("L").gameObject.SetActive(false);
				}else if (num[i-1] == 2){
					m_path[i-1].transform.Find("lineL").Find("L").gameObject.SetActive(false);
				}else if (num[i-1] == 3){
					m_path[i-1].transform.Find("lineR").Find("L").gameObject.SetActive(false);
				}else{
					m_path[i-1].transform.Find("lineD").Find("L").gameObject.SetActive(false);
				}
			}
		}
	}
	
	private IEnumerator MoveRect(){
		
		// The card joins m_clickButton before it flies, so the count includes it; with three
		// preset cards the sixth entry arrives after three answers.
		m_clickButton.Add(m_moveRect);
		iTween.ScaleTo (m_moveRect, iTween.Hash("x", 0.6f, "y", 0.6f, "easeType", "linear", "time", 0.5f));
		iTween.MoveTo (m_moveRect, iTween.Hash("x", m_WenHao.transform.position.x, "y", m_WenHao.transform.position.y, "easeType", "linear", "time", 0.5f));
		
		yield return new WaitForSeconds(0.5f);
		if (m_clickButton.Count < 6){
			m_duringAnimation = false;
			// Moves the question mark down one slot to where the next card will land.
			m_WenHao.transform.position = new Vector3 (m_WenHao.transform.position.x, m_WenHao.transform.position.y - 1);
		}else{
			m_WenHao.SetActive(false);
			// Playback starts from card 0, checked against m_path[0].
			m_clickNum = 0;
			Loop();
		}
	}
	
	/// <summary>
	/// Plays card m_clickNum; running out of cards without MoveRect1 reaching the flag counts as a
	/// failure.
	/// </summary>
	private void Loop(){
		if (m_clickNum < m_clickButton.Count){
			m_moveRect = m_clickButton[m_clickNum];
			StartCoroutine(MoveRect1());
		}else{
			m_currentTestIsCorrect = false;
			Finish();
		}
	}
	
	private IEnumerator MoveRect1(){
		
		// Expected next cell is the current route cell's name shifted by the card's direction;
		// e.g. from 42 a U card expects 43 and an L card expects 32.
		int num = int.Parse(m_path[m_clickNum].name);
		
		iTween.ScaleTo (m_moveRect, iTween.Hash("x", 0.6f, "y", 0.6f, "easeType", "linear", "time", 1f));
		if (m_moveRect.name == "U"){
			num = num+1;
			iTween.MoveTo (m_moveRect, iTween.Hash("x", m_path[m_clickNum].transform.position.x, "y", m_path[m_clickNum].transform.position.y + m_rectSize, "easeType", "linear", "time", 1f));
		}else if (m_moveRect.name == "D"){
			num = num-1;
			iTween.MoveTo (m_moveRect, iTween.Hash("x", m_path[m_clickNum].transform.position.x, "y", m_path[m_clickNum].transform.position.y - m_rectSize, "easeType", "linear", "time", 1f));
		}else if (m_moveRect.name == "L"){
			num = num-10;
			iTween.MoveTo (m_moveRect, iTween.Hash("x", m_path[m_clickNum].transform.position.x - m_rectSize, "y", m_path[m_clickNum].transform.position.y, "easeType", "linear", "time", 1f));
		}else{
			num = num+10;
			iTween.MoveTo (m_moveRect, iTween.Hash("x", m_path[m_clickNum].transform.position.x + m_rectSize, "y", m_path[m_clickNum].transform.position.y, "easeType", "linear", "time", 1f));
		}
		
		// Waits slightly longer than the 1 s tween so the card has landed.
		yield return new WaitForSeconds(1.1f);
		m_clickNum++;
		
		// After the increment m_path[m_clickNum] is the route's next cell; a different name means
		// the card left the route.
		if (m_path[m_clickNum].name != num.ToString()){
			m_currentTestIsCorrect = false;
		}
		
		if (!m_currentTestIsCorrect){
			// On failure the board slides up while the token, detached so it doesn't follow its
			// parent, slides to y -5.06; it is reattached after the 0.5 s tweens and the beacon is
			// placed at its x.
			iTween.MoveTo (m_parent, iTween.Hash("y", 1.75f, "easeType", "linear", "time", 0.5f));
			m_play.transform.parent = null;
			iTween.MoveTo (m_play, iTween.Hash("y", -5.06f, "easeType", "linear", "time", 0.5f));
			
			yield return new WaitForSeconds(0.5f);
			m_play.transform.SetParent(m_parent.transform);
			p_beaconMiddle.transform.position = new Vector3(m_play.transform.position.x - 0.1f, 0);
			Finish();
		}else{
			// Reaching the flag's cell means every card matched: the token walks each route cell
			// in 0.25 s hops, then the board slides up and the test finishes as correct. Otherwise
			// the next card is played.
			if (m_path[m_clickNum].name == m_MuBiao.transform.parent.name){
				yield return new WaitForSeconds(0.5f);
				m_currentTestIsCorrect = true;
				for (int i = 1; i < m_path.Count; i++) {
					iTween.MoveTo (m_play, iTween.Hash("x", m_path[i].transform.position.x, "y", m_path[i].transform.position.y, "easeType", "linear", "time", 0.25f));
					yield return new WaitForSeconds(0.25f);
				}
				iTween.MoveTo (m_parent, iTween.Hash("y", 1.75f, "easeType", "linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				Finish();
			}else{
				Loop();
			}
		}
	}
	
}
