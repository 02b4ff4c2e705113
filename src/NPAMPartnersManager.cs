/*
 * Runs a number-pair puzzle on top of SectionManager. Each test shows a target number on an arrow
 * and scatters number squares whose values come in pairs that add up to that target. Start loads
 * the prefabs, InitGameVariables generates the target, values and positions for every test up
 * front, and BuildSectionUI lays out the current test. Picking two squares turns them into a pink
 * and a yellow bar whose widths are proportional to value divided by target, and iTween completion
 * callbacks chain ChangeToLeftSquare, ChangeToRightSquare and then CorrectAnimation or
 * ErrorAnimation. m_index, m_correctIndex, m_duringAnimation and m_controlRodo are shared by these
 * steps to gate input, and NewTest rebuilds the current test from the stored data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Vectrosity;

/// <summary>
/// Relies on base-class members prefixed p_ (asset bundle, player, buttons, status bar, beacon) and
/// on base.MouseActions for the shared input handling.
/// </summary>
public class NPAMPartnersManager : SectionManager {

	/*Lokale Bilder */
	private GameObject m_ground,m_line,m_SquareToPlus,m_numSquare,m_arrow,m_pinkSquare,m_yellowSquare,m_redSquare,m_parent,m_pos,m_topWood;

	
	/* Prefab zum Aufbau */
	private GameObject m_groundPrefab,m_linePrefab,m_SquareToPlusPrefab,m_numSquarePrefab,m_arrowPrefab,
	m_pinkSquarePrefab,m_yellowSquarePrefab,m_squarePosPrefab;
	/// <summary>
	/// Sprite that replaces the scene object "Background" when the section UI is built.
	/// </summary>
	private Sprite m_BGPrefab;
	private GameObject m_posPrefab,m_topWoodPrefab;


	/* Speichert den Status der einzelnen Durchgäne ab */
	private List<Vector3> m_squarePosList = new List<Vector3>();
	/// <summary>
	/// Number squares recorded by some layouts so NewTest can destroy them; the squares are also
	/// children of m_parent.
	/// </summary>
	private List<GameObject> m_squareList = new List<GameObject>();
	/// <summary>
	/// Scratch list for one test's pair values, copied into m_randomSquareNum and then emptied.
	/// </summary>
	private List<int> m_tempList = new List<int>();
	/// <summary>
	/// Squares picked for the current pair: entry 0 is the first pick (pink bar), entry 1 the
	/// second pick (yellow bar); cleared after each correct pair.
	/// </summary>
	private List<GameObject> m_clickSquareList = new List<GameObject>();
	/// <summary>
	/// Bars created for the current pair; the change callbacks only show entry 0, since the lists
	/// are cleared between pairs.
	/// </summary>
	private List<GameObject> m_pinkList = new List<GameObject>();
	private List<GameObject> m_yellowList = new List<GameObject>();
	/// <summary>
	/// Index into the per-test arrays; Finish advances it only on success, so a failure or redo
	/// rebuilds the same test.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// 7 is the size used to allocate the per-test arrays; InitGameVariables lowers it afterwards
	/// for levels 1, 2, 4 and 5, so those arrays keep seven slots but only the first m_maxTest are
	/// filled.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// True from the second pick until the pair's outcome is handled; MouseActions ignores all
	/// input meanwhile.
	/// </summary>
	private bool m_duringAnimation;

	
	/* Stand der gerade aktiven Ebene */
	private int m_currentLevel;

	/// <summary>
	/// Target number of each test, shown on the arrow.
	/// </summary>
	private int[] m_randomNum;
	/// <summary>
	/// Square values of each test, stored as consecutive pairs (b, c) with b + c equal to the
	/// test's target.
	/// </summary>
	private List<int>[] m_randomSquareNum;
	/// <summary>
	/// Square positions of each test, index-aligned with m_randomSquareNum.
	/// </summary>
	private List<Vector3>[] m_randomPos;
	/// <summary>
	/// Height of one bar row, used as the step when stacking correct pairs.
	/// </summary>
	private float m_squareHeight;
	/// <summary>
	/// m_index counts picks in the current pair (1 or 2); m_correctIndex counts correct pairs
	/// stacked so far and so also gives the next row.
	/// </summary>
	private int m_index,m_correctIndex;

	/// <summary>
	/// True while a picked square is flying to its bar; blocks the redo button and the return, info
	/// and gold buttons until ChangeToLeftSquare clears it.
	/// </summary>
	private bool m_controlRodo;
	/// <summary>
	/// Square pressed on a tablet and waiting for its release to count as a pick.
	/// </summary>
	private GameObject m_iosObj,m_confirmedResult;


	void Start () {		
	
		// Load UI
		BuildCommonUI();
		
		// Reloal loading
		LoadAssetBundle();
		
		// Setup entire game
		LoadFont();
		// Must follow LoadAssetBundle, because it reads m_pinkSquarePrefab and m_squarePosPrefab.
		InitGameVariables();
		// Set before BuildSectionUI, which indexes the per-test arrays with it.
		m_currentTest = 0;
		
		// Setup current test
		BuildSectionUI();
	}


	void Update()
	{
	}

	/* Alle Objekte von assetBundle werden hinzugefuegt */
	protected override void LoadAssetBundle()
	{
		m_groundPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Car");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject> ("Line");
		m_SquareToPlusPrefab = p_assetBundle.LoadAsset<GameObject> ("SquareToPlus");
		m_numSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("Number");
		m_arrowPrefab = p_assetBundle.LoadAsset<GameObject> ("Arrow");
		m_pinkSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("PinkSquare");
		m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("YellowSquare");
		// Children of this prefab, named "0", "1", "2" and so on, supply the candidate square
		// positions.
		m_squarePosPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Pos");
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ("BG1");
		m_posPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Pos");
		m_topWoodPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_TopWood");
	}

	protected void LoadFont()
	{
		Font kimaFont = ResourceManager.Instance.defaultChineseFont;
	}
	
	protected override void InitGameVariables()
	{
		/* Stand der einzelnen Ebene wird von GameController abgeholt */
		m_currentLevel = GameController.Instance.currentLevel;
		
		/* Abhaengig vom aktuellen Stand wird die Menge der Durchgaenge bestimmt */
		m_randomNum = new int[m_maxTest];
		m_randomPos = new List<Vector3>[m_maxTest];
		m_randomSquareNum = new List<int>[m_maxTest];
		// Row height is the world-space height of the pink bar's "Middle" part.
		m_squareHeight = m_pinkSquarePrefab.transform.Find ("Middle").GetComponent<Renderer> ().bounds.size.y;
		int a = 0,b = 0,c = 0;


		/* Abhaengig vom aktuellen Stand wird die Menge der Durchgaenge bestimmt */
		if ((m_currentLevel == 1)) {
			// Tests per round: three on level 1, two on levels 2 and 4, one on level 5, seven
			// otherwise.
			m_maxTest = 3;
		}else if((m_currentLevel == 2) || (m_currentLevel == 4)){
			m_maxTest = 2;
		}else if((m_currentLevel == 5)){
			m_maxTest = 1;
		}		



		// Integer Random.Range excludes its upper bound, so targets are 3–5 on level 0, 6–7 on
		// level 1, 8–9 on level 2, 3–9 on level 3 and 10 on every other level.
		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel == 0) {
				m_randomNum[i] = Random.Range (3, 6);
			}else if(m_currentLevel == 1){
				m_randomNum[i] = Random.Range (6, 8);
			}else if (m_currentLevel == 2) {
				m_randomNum[i] = Random.Range (8, 10);
			}else if (m_currentLevel == 3) {
				m_randomNum[i] = Random.Range (3, 10);
			}else {
				m_randomNum[i] = 10;
			}

			
			/* Speichert den Status von der random Position und 'randomNum abgeholt im Durchgaenge mehr als ein Mal verwendet hat,
			 * Speichert hinzugefuegt 'random Menge' im Position
			 */
			m_randomPos[i] = new List<Vector3> ();
			m_randomSquareNum[i] = new List<int>();
			
			/* m_squarePosList speichert alle Position Prefab hinzu,danach wird es nur einmal von einzelnen random Position eingesetzt */
			for(int s = 0; s < m_squarePosPrefab.transform.childCount; s++){
				
				// Refilled for every test and cleared at its end, so positions never repeat within
				// a test but may recur across tests.
				m_squarePosList.Add(m_squarePosPrefab.transform.Find(s.ToString()).position);
			}
				
			// Square counts: 6 for target 5 (levels 0 and 3) or 10 (level 4), 4 for targets 3, 4
			// and 6, 8 for targets 7–9, 10 on level 5; each branch draws half as many pairs.
			if((m_currentLevel == 0) || (m_currentLevel == 3 && m_randomNum[i] < 6) || (m_currentLevel == 4)){
				if ((m_randomNum[i] == 5) || (m_randomNum[i] == 10)) {
						for(int j = 0; j < 6; j++){
							// Each drawn position is removed so no two squares of a test overlap;
							// with an exclusive upper bound the index runs from 0 to Count-2.
							a = Random.Range(0, m_squarePosList.Count -1);
							m_randomPos[i].Add(m_squarePosList[a]);
							m_squarePosList.Remove(m_squarePosList[a]);
						}
						for(int j = 0; j < 3; j ++){
							// A pair is redrawn only while both of its values are already taken.
							// For target 5: (2,3) is accepted, a later (3,2) is rejected, (5,0) is
							// accepted; a pair sharing just one value with an earlier pair is
							// still accepted.
							b = Random.Range(0, m_randomNum[i]+1);
							c = m_randomNum[i] - b;
							while(m_tempList.Contains(b) && m_tempList.Contains(c)){
								b = Random.Range(0, m_randomNum[i]+1);
								c = m_randomNum[i] - b;
							}
							m_tempList.Add(b);
							m_tempList.Add(c);
						}
				}else{
					for(int j = 0; j < 4; j++){
						a = Random.Range(0, m_squarePosList.Count -1);
						m_randomPos[i].Add(m_squarePosList[a]);
						m_squarePosList.Remove(m_squarePosList[a]);
					}
					for(int j = 0; j < 2; j ++){
						b = Random.Range(0, m_randomNum[i]+1);
						c = m_randomNum[i] - b;
						while(m_tempList.Contains(b) && m_tempList.Contains(c)){
							b = Random.Range(0, m_randomNum[i]+1);
							c = m_randomNum[i] - b;
						}
						m_tempList.Add(b);
						m_tempList.Add(c);
					}
				}
			}else if((m_currentLevel == 1) || (m_currentLevel == 2) || (m_currentLevel == 3 && m_randomNum[i] < 10)){
				if (m_randomNum[i] == 6) {
					for(int j = 0; j < 4; j++){
						a = Random.Range(0, m_squarePosList.Count -1);
						m_randomPos[i].Add(m_squarePosList[a]);
						m_squarePosList.Remove(m_squarePosList[a]);
					}
					for(int j = 0; j < 2; j ++){
						b = Random.Range(0, m_randomNum[i]+1);
						c = m_randomNum[i] - b;
						while(m_tempList.Contains(b) && m_tempList.Contains(c)){
							b = Random.Range(0, m_randomNum[i]+1);
							c = m_randomNum[i] - b;
						}
						m_tempList.Add(b);
						m_tempList.Add(c);
					}
				}else{
					for(int j = 0; j < 8; j++){
						a = Random.Range(0, m_squarePosList.Count -1);
						m_randomPos[i].Add(m_squarePosList[a]);
						m_squarePosList.Remove(m_squarePosList[a]);
					}
					for(int j = 0; j < 4; j++){
						b = Random.Range(0, m_randomNum[i]+1);
						c = m_randomNum[i] - b;
						while(m_tempList.Contains(b) && m_tempList.Contains(c)){
							b = Random.Range(0, m_randomNum[i]+1);
							c = m_randomNum[i] - b;
						}
						m_tempList.Add(b);
						m_tempList.Add(c);
					}
				}
			}else if(m_currentLevel == 5){
				for(int j = 0; j < 10; j++){
					a = Random.Range(0, m_squarePosList.Count -1);
					m_randomPos[i].Add(m_squarePosList[a]);
					m_squarePosList.Remove(m_squarePosList[a]);
				}
				for(int j = 0; j < 5; j ++){
					b = Random.Range(0, m_randomNum[i]+1);
					c = m_randomNum[i] - b;
					while(m_tempList.Contains(b) && m_tempList.Contains(c)){
						b = Random.Range(0, m_randomNum[i]+1);
						c = m_randomNum[i] - b;
					}
					m_tempList.Add(b);
					m_tempList.Add(c);
				}
			}
			
			// Moves the drawn values into this test's slot and empties the scratch lists for the
			// next test.
			for(int j = 0; j < m_tempList.Count; j++){
				m_randomSquareNum[i].Add(m_tempList[j]);
			}
			m_tempList.Clear();
			m_squarePosList.Clear();
			
			// Redraws this test when its target equals the previous one; level 4 is excluded
			// because its target is always 10, so the redraw would never end.
			if( i != 0 && m_randomNum[i] == m_randomNum[i-1] && m_currentLevel != 4){
				i--;
			}
		}
	}
	
	protected override void BuildSectionUI()
	{
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		
		// Lowers the player to stand level with the ground placed below.
		p_player.transform.position = new Vector3(p_player.transform.position.x, -3.35f, 0);
		
		/* groundPrefab aufbauen und Position definieren */
		m_ground = Instantiate(m_groundPrefab);
		m_ground.name = "Ground";
		m_ground.transform.position = new Vector3(m_ground.transform.position.x, m_ground.transform.position.y-3.5f, 0);
		// Draws the ground in front of lower sorting orders.
		m_ground.GetComponent<SpriteRenderer>().sortingOrder = 3;
		
		/* Update UI */
		if((m_randomNum[m_currentTest] == 5) || (m_randomNum[m_currentTest] == 10 && m_currentLevel == 4)){
			// Shows the ground child whose name is the number of pairs the test needs: "3" for
			// target 5 or level-4 ten, "5" for level-5 ten, "4" for 7–9, "2" for 3, 4 and 6.
			m_ground.transform.Find("3").gameObject.SetActive(true);
		}else if((m_randomNum[m_currentTest] == 10 && m_currentLevel == 5)){
			m_ground.transform.Find("5").gameObject.SetActive(true);
		}else if(m_randomNum[m_currentTest] > 6 && m_randomNum[m_currentTest] < 10){
			m_ground.transform.Find("4").gameObject.SetActive(true);
		}else{
			m_ground.transform.Find("2").gameObject.SetActive(true);
		}
				
		/* Pfeil aufbauen und Position bestimmen */
		m_arrow = Instantiate(m_arrowPrefab);
		m_arrow.name = "Arrow";
		m_arrow.transform.position = new Vector3(m_arrow.transform.position.x, m_ground.transform.position.y-0.5f, 0);
		m_arrow.transform.Find("Num").GetComponent<TextMesh>().text = m_randomNum[m_currentTest].ToString();
		// Parented to the ground so it leaves together with it when CorrectAnimation drives the
		// ground away.
		m_arrow.transform.SetParent(m_ground.transform);
		
		/* topWoodPrefab aufbauen */
		m_topWood = Instantiate(m_topWoodPrefab);
		m_topWood.name = "TopWood";

		/* m_parent eingebaut damit alle Quadrat besser verwalten kann */
		m_parent = new GameObject("Parent");

		/* 
		 * Alle 'Randommzahlen' von einzelnen Durchgängen werden überprüft und zugeordnet
		 * und rechnen, ob es geeignet, im vorlieger Fall Quatrat aufbauen 
		 * Jedes einzelnes Quadrat zeigt von 'randomSquareNum' an, 
		 * Das gebaute Quadrat mit random Position von 'randomPos' hinzugefügt  
		 */
		if((m_currentLevel == 0) || (m_currentLevel == 3 && m_randomNum[m_currentTest] < 6) || (m_currentLevel == 4)){
			// Uses the same branch tests as InitGameVariables, so the number of squares built
			// equals the number of stored values.
			if ((m_randomNum[m_currentTest] == 5) || (m_randomNum[m_currentTest] == 10)) {
				for(int i = 0; i < 6; i++){					
					m_numSquare = Instantiate(m_numSquarePrefab);
					m_numSquare.name = i.ToString();
					// The square is named by its index, but the activated digit child is named by
					// its value; that child is what the player clicks, so its name carries the
					// value used in MouseDown.
					m_numSquare.transform.Find(m_randomSquareNum[m_currentTest][i].ToString()).gameObject.SetActive(true);
					
					/* Das Quadrat soll als m_square verwaltet werden*/
					m_numSquare.transform.SetParent(m_parent.transform);
					m_numSquare.transform.position = m_randomPos[m_currentTest][i];
				}
			}else{
				for(int i = 0; i < 4; i++){
					m_numSquare = Instantiate(m_numSquarePrefab);
					m_numSquare.name = i.ToString();
					m_squareList.Add(m_numSquare);
					m_numSquare.transform.Find(m_randomSquareNum[m_currentTest][i].ToString()).gameObject.SetActive(true);
					
					/* Das Quadrat soll als m_square verwaltet werden*/
					m_numSquare.transform.SetParent (m_parent.transform);
					m_numSquare.transform.position = m_randomPos[m_currentTest][i];
				}
			}
		}else if((m_currentLevel == 1) || (m_currentLevel == 2) || (m_currentLevel == 3 && m_randomNum[m_currentTest] < 10)){
			if (m_randomNum[m_currentTest] == 6) {
				for(int i = 0; i < 4; i++){					
					m_numSquare = Instantiate(m_numSquarePrefab);
					m_numSquare.name = i.ToString();
					m_numSquare.transform.Find(m_randomSquareNum[m_currentTest][i].ToString()).gameObject.SetActive(true);

					/* Das Quadrat soll als m_square verwaltet werden*/
					m_numSquare.transform.SetParent (m_parent.transform);
					m_numSquare.transform.position = m_randomPos[m_currentTest][i];
				}
			}else{
				for(int i = 0; i < 8; i++){
					m_numSquare = Instantiate(m_numSquarePrefab);
					m_numSquare.name = i.ToString();
					m_squareList.Add(m_numSquare);
					m_numSquare.transform.Find(m_randomSquareNum[m_currentTest][i].ToString()).gameObject.SetActive(true);
					
					/* Das Quadrat soll als m_square verwaltet werden*/
					m_numSquare.transform.SetParent (m_parent.transform);
					m_numSquare.transform.position = m_randomPos[m_currentTest][i];
				}
			}
		}else if(m_currentLevel == 5){
			for(int i = 0; i < 10; i++){
				m_numSquare = Instantiate(m_numSquarePrefab);
				m_numSquare.name = i.ToString();
				m_squareList.Add(m_numSquare);
				m_numSquare.transform.Find(m_randomSquareNum[m_currentTest][i].ToString()).gameObject.SetActive(true);
				
				/* Das Quadrat soll als m_square verwaltet werden*/
				m_numSquare.transform.SetParent (m_parent.transform);
				m_numSquare.transform.position = m_randomPos[m_currentTest][i];
			}
		}
	}
	
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// While a pair's outcome is playing, every event is dropped before the base class sees it.
		if (m_duringAnimation) {
			return;
		}

		if (m_controlRodo) {
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold){
				return;
			}
		}
	
		base.MouseActions(sender, eventString);
		
		if(p_blocked) return;
		
		// Redo only reacts to a press, and not while a picked square is still moving.
		if(sender == p_redo && eventString == "down" && !m_controlRodo){
			RedoCurrentTest();
		}
		
		// Status bar buttons are handled by the base class only.
		if(sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		/* Wen Mouse geht auf einzelne Quadrat, moechte Mouse das Quadrat blau machen und wenn zweimal beruehrt hat,
		 * wird Quadrat bei Pink, sonst bei Gelb gewechselt.. 
		 * Wird empfohlen im Fall 'sender.transform.parent.parent' zu benutzen wegen Redo Button  
		 */
		if(sender.transform.parent != null && sender.transform.parent.parent == m_parent.transform){
			if(eventString == "enter") {
				if(!ResourceManager.Instance.isTablet)
				{
					MouseEnter(sender);
				}
			}
			if(eventString == "exit") {
				MouseExit(sender);

				if(ResourceManager.Instance.isTablet && sender == m_iosObj) m_iosObj = null;
			}

			
			// On tablets a press highlights and remembers the square and a release on it commits
			// the pick; on other devices hovering highlights and a press commits.
			if(ResourceManager.Instance.isTablet){
				if(eventString == "down") {
					MouseEnter(sender);
					m_iosObj = sender;
				}
				
				if(eventString == "up" && m_iosObj){
					// Set before the pick so redo and the status buttons stay blocked until the
					// square's flight ends.
					m_controlRodo = true;
					MouseExit (sender);
					MouseDown (sender);
					m_iosObj = null;
				}	
			}else{
				if(eventString == "down") {
					m_controlRodo = true;
					MouseDown(sender);
				}
			}
		}
	}


	/* Aktion durch MouseDown */
	void MouseDown(GameObject sender){
		// Counts this pick; a third pick cannot occur because the second sets m_duringAnimation.
		m_index++;
		m_clickSquareList.Add(sender);
		sender.transform.Find ("Blue").gameObject.SetActive (false);
		if (m_index == 1) {
			// Only the first pick's collider is turned off, so the same square cannot also be
			// picked as the second one.
			sender.GetComponent<BoxCollider2D> ().enabled = false;
			sender.transform.Find("Point").gameObject.SetActive(false);
			sender.GetComponent<SpriteRenderer>().enabled = false;
			
			// Bar width is the ground top width times value over target; with a top width of 6,
			// value 2 and target 5 it is 2.4, and the scale factor divides that by the prefab
			// bar's width.
			float m_massSquareX = m_groundPrefab.transform.Find("2").Find("Top").GetComponent<Renderer>().bounds.size.x*int.Parse(sender.name)/m_randomNum[m_currentTest];
			float m_pinkSquareWidth = m_pinkSquarePrefab.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x;
			float m_pinkSquareScaleX = m_massSquareX/m_pinkSquareWidth;	
			
			// A value of 0 gets no bar; the square just flies to the left edge and is hidden.
			if(sender.name != 0.ToString()){
				m_pinkSquare = Instantiate(m_pinkSquarePrefab);
				m_pinkSquare.name = "PinkSquare";
				// The bar starts at the ground's left edge and stays hidden until
				// ChangeToLeftSquare shows it.
				m_pinkSquare.transform.position = new Vector3(m_ground.transform.Find("2").Find("Left").position.x,0,0);
				m_pinkSquare.transform.Find("Middle").localScale =
					new Vector3(m_pinkSquare.transform.Find("Middle").localScale.x*m_pinkSquareScaleX,1,1);
				m_pinkSquare.transform.Find("Num").GetComponent<TextMesh>().text = m_clickSquareList[0].name;
				// Label sits at half the bar's width from the left edge, which is also where the
				// clicked square flies.
				m_pinkSquare.transform.Find("Num").position = new Vector3(m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x*0.5f+m_ground.transform.Find("2").Find("Left").position.x,0,0);
				m_pinkSquare.SetActive(false);
				m_pinkList.Add(m_pinkSquare);
			}

			if(sender.name == 0.ToString()){
				iTween.MoveTo(sender,iTween.Hash("x" , m_ground.transform.Find("2").Find("Left").position.x, "y" , 0,"time",0.5f,"EaseType",iTween.EaseType.linear,
				                                 "oncomplete","ChangeToLeftSquare","oncompletetarget",gameObject));
			}else{
				iTween.MoveTo(sender,iTween.Hash("x" , m_pinkSquare.transform.Find("Num").position.x, "y" , m_pinkSquare.transform.Find("Num").position.y,"time",0.5f,"EaseType",iTween.EaseType.linear,
				                                 "oncomplete","ChangeToLeftSquare","oncompletetarget",gameObject));
			}
		}else if(m_index == 2){
			// Locks input until CorrectAnimation or ErrorAnimation has finished with this pair.
			m_duringAnimation = true;

			sender.transform.Find("Point").gameObject.SetActive(false);
			sender.GetComponent<SpriteRenderer>().enabled = false;
			
			float m_massSquareX = m_groundPrefab.transform.Find("2").Find("Top").GetComponent<Renderer>().bounds.size.x*int.Parse(sender.name)/m_randomNum[m_currentTest];
			float m_pinkSquareWidth = m_pinkSquarePrefab.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x;
			float m_pinkSquareScaleX = m_massSquareX/m_pinkSquareWidth;
			if(sender.name != 0.ToString()){
				m_yellowSquare = Instantiate(m_yellowSquarePrefab);
				m_yellowSquare.name = "YellowSquare";
				// If the first pick was 0, m_pinkSquare does not belong to this pair, so the
				// yellow bar starts at the left edge instead of after the pink bar.
				if(m_clickSquareList[0].name != 0.ToString()){
					m_yellowSquare.transform.position = new Vector3(m_ground.transform.Find("2").Find("Left").position.x+m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x,0,0);
					m_yellowSquare.transform.Find("Middle").localScale =
						new Vector3(m_yellowSquare.transform.Find("Middle").localScale.x*m_pinkSquareScaleX,1,1);
					m_yellowSquare.transform.Find("Num").GetComponent<TextMesh>().text = m_clickSquareList[1].name;
					m_yellowSquare.transform.Find("Num").position = new Vector3(m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x*0.5f+m_ground.transform.Find("2").Find("Left").position.x+m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x,0,0);
				}else{
					m_yellowSquare.transform.position = new Vector3(m_ground.transform.Find("2").Find("Left").position.x,0,0);
					m_yellowSquare.transform.Find("Middle").localScale =
						new Vector3(m_yellowSquare.transform.Find("Middle").localScale.x*m_pinkSquareScaleX,1,1);
					m_yellowSquare.transform.Find("Num").GetComponent<TextMesh>().text = m_clickSquareList[1].name;
					m_yellowSquare.transform.Find("Num").position = new Vector3(m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x*0.5f+m_ground.transform.Find("2").Find("Left").position.x,0,0);
				}
				m_yellowSquare.SetActive(false);
				m_yellowList.Add(m_yellowSquare);
			}

			// A zero second pick flies to where its bar would have started: after the pink bar, or
			// at the left edge when the first pick was also zero.
			if(sender.name == 0.ToString()){
				if(m_clickSquareList[0].name != 0.ToString()){
					iTween.MoveTo(sender,iTween.Hash("x" , m_ground.transform.Find("2").Find("Left").position.x+m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x, "y" , 0,"time",0.5f,"EaseType",iTween.EaseType.linear,
					                                 "oncomplete","ChangeToRightSquare","oncompletetarget",gameObject));
				}else{
					iTween.MoveTo(sender,iTween.Hash("x" , m_ground.transform.Find("2").Find("Left").position.x, "y" , 0,"time",0.5f,"EaseType",iTween.EaseType.linear,
					                                 "oncomplete","ChangeToRightSquare","oncompletetarget",gameObject));
				}
			}else{
				iTween.MoveTo(sender,iTween.Hash("x" , m_yellowSquare.transform.Find("Num").position.x, "y" , m_yellowSquare.transform.Find("Num").position.y,"time",0.5f,"EaseType",iTween.EaseType.linear,
				                                 "oncomplete","ChangeToRightSquare","oncompletetarget",gameObject));
			}
		}
	}

	
	/* Mouse auf GameOBject machen und wenn aus GameOBject bewegt,Mouse dedektiert wird, blau zu setzen oder auszublenden von alle Quadrat  */
	void MouseEnter(GameObject sender){				
			// Shows the square's blue highlight; MouseExit hides it again.
			sender.transform.Find("Blue").gameObject.SetActive(true);								
	}

	void MouseExit(GameObject sender){

			sender.transform.Find("Blue").gameObject.SetActive(false);				
	}


	/* Mouse control zum Verbot auf Knopf Redo */
	void ControlRodo(){
		m_controlRodo = false;
	}


	/* Bei Nachstes Mal neue random Position und 'randomNum' */
	protected override void NewTest()
	{
		// Tears down the current test; number squares under m_parent and stacked bars parented to
		// m_ground are destroyed with their parents.
		Destroy(m_ground);
		Destroy(m_parent);
		Destroy(m_line);
		Destroy(m_SquareToPlus);
		Destroy(m_arrow);
		Destroy(m_topWood);
		for(int i = 0; i < m_squareList.Count; i++){
			Destroy(m_squareList[i]);
		}
		for(int i = 0; i < m_clickSquareList.Count; i++){
			Destroy(m_clickSquareList[i]);
		}
		for(int i = 0; i < m_pinkList.Count; i++){
			Destroy(m_pinkList[i]);
		}

		for(int i = 0; i < m_yellowList.Count; i++){
			Destroy(m_yellowList[i]);
		}

		m_squareList.Clear();
		m_clickSquareList.Clear();
		m_tempList.Clear();
		m_pinkList.Clear ();
		m_yellowList.Clear ();

		// Rebuilds m_currentTest from the stored values, so a redo or failure shows the same
		// squares at the same positions.
		BuildSectionUI();
		m_duringAnimation = false;

		m_index = 0;
		m_correctIndex = 0;
		m_controlRodo = false;
	}
	
	/* Wen zweimal Mouse geht auf Quadrat, bugchen Redo Knopf und Nachstes Mal Quadrat neu aufbauen */
	private void RedoCurrentTest()
	{
		// Marks the test as not solved before rebuilding it.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	private void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			// Advances to the next test; progress is tests done over tests in the round, e.g. 1/3
			// after the first of three.
			m_currentTest++;
			
			float progress = (float)m_currentTest / (float)(m_maxTest);
			
			base.UpdatePlayerOnSuccess();
			
			base.UpdateStatusBarOnSuccess(progress);
		}
		else 
		{
			// Failure keeps m_currentTest unchanged.
			UpdatePlayerOnFailure();	
			
			base.UpdateStatusBarOnFailure();
		}
	}

	private IEnumerator WaitOnFailure()
	{
		// Waits one second before telling the base class that the test has ended.
		yield return new WaitForSeconds(1.0f);

		base.OnTestFinished();
	}

	void ChangeToLeftSquare(){
		// Runs when the first square arrives: it hides the square and reveals its pink bar, or
		// only hides it for a zero.
		if(m_clickSquareList[0].name != 0.ToString()){
			m_clickSquareList[0].SetActive(false);
			m_pinkList[0].SetActive(true);
		}else{
			m_clickSquareList[0].SetActive(false);
		}
		// Ends the redo block that began with the first pick.
		m_controlRodo = false;
	}

	void ChangeToRightSquare(){
		// Runs when the second square arrives and swaps it for its yellow bar the same way.
		if(m_clickSquareList[1].name != 0.ToString()){
			m_clickSquareList[1].SetActive(false);
			m_yellowList[0].SetActive(true);
		}else{
			m_clickSquareList[1].SetActive(false);
		}

		// Compares the pair's sum with the target; the iTween move with only a time acts as a 0.5
		// s delay before the chosen animation.
		if(int.Parse(m_clickSquareList[0].name)+int.Parse(m_clickSquareList[1].name) == m_randomNum[m_currentTest]){
			iTween.MoveTo(gameObject,iTween.Hash("time" , 0.5f, "oncomplete","CorrectAnimation","oncompletetarget",gameObject));
		}else{
			iTween.MoveTo(gameObject,iTween.Hash("time" , 0.5f, "oncomplete","ErrorAnimation","oncompletetarget",gameObject));
		}
	}
	
	
	IEnumerator CorrectAnimation(){
		// Rows count from 1; each row's centre is ground y + h/2 + h*(row-1) - 0.31, so with h =
		// 0.8 and ground y = -3.5 row 1 is at -3.41 and row 2 at -2.61.
		m_correctIndex++;

		if(m_clickSquareList[0].name != 0.ToString()){
			iTween.MoveTo(m_pinkSquare,iTween.Hash("y" , m_ground.transform.position.y+(m_squareHeight*0.5f)+(m_squareHeight*(m_correctIndex-1))-0.31f, "time", 0.6f,"EaseType",iTween.EaseType.linear));
		}
		if(m_clickSquareList[1].name != 0.ToString()){
			iTween.MoveTo(m_yellowSquare,iTween.Hash("y" , m_ground.transform.position.y+(m_squareHeight*0.5f)+(m_squareHeight*(m_correctIndex-1))-0.31f, "time", 0.6f,"EaseType",iTween.EaseType.linear));
		}
		// Waits slightly longer than the 0.6 s drop so the bars are in place before being
		// reparented.
		yield return  new WaitForSeconds(0.7f);

		// Parenting to the ground keeps the stacked bars on it when it drives away.
		if(m_clickSquareList[0].name != 0.ToString()){
			m_pinkSquare.transform.SetParent(m_ground.transform);
		}

		if(m_clickSquareList[1].name != 0.ToString()){
			m_yellowSquare.transform.SetParent(m_ground.transform);
		}

		// Keeps playing while stacked rows are fewer than the pairs the test needs: 3 for target 5
		// or level-4 ten, 2 for targets below 5 or 6, 4 for 7–9, 5 on level 5.
		if(((m_randomNum[m_currentTest] == 5) || (m_randomNum[m_currentTest] == 10 && m_currentLevel == 4)) && m_correctIndex != 3 ||
		   ((m_randomNum[m_currentTest] < 5) || (m_randomNum[m_currentTest] == 6)) && m_correctIndex != 2 ||
		   (m_randomNum[m_currentTest] > 6 && m_randomNum[m_currentTest] < 10 && m_correctIndex != 4) ||
	   	(m_currentLevel == 5 && m_correctIndex != 5)){
			// Prepares for the next pair; placed bars stay on the ground and are destroyed with it
			// in NewTest.
			m_duringAnimation = false;

			m_index = 0;
			m_controlRodo = false;
			m_clickSquareList.Clear();
			m_pinkList.Clear ();
			m_yellowList.Clear ();
		}else{
			// All rows are filled: the ground, with arrow and bars, drives off to the right before
			// success is reported.
			iTween.MoveTo(m_ground,iTween.Hash("x" , 13.5f,"speed",5,"EaseType",iTween.EaseType.linear));
			yield return new WaitForSeconds(0.8f);
			m_currentTestIsCorrect = true;
			Finish();
		}
	}

	IEnumerator ErrorAnimation(){
		// Overshoot: the bars rise above the stack instead of landing, then the test fails.
		if(int.Parse(m_clickSquareList[0].name)+int.Parse(m_clickSquareList[1].name) > m_randomNum[m_currentTest]){
			if(m_clickSquareList[0].name != 0.ToString())
				iTween.MoveTo(m_pinkSquare,iTween.Hash("y" , m_ground.transform.position.y+(m_squareHeight*0.5f)+2.08f, "time", 0.6f,"EaseType",iTween.EaseType.linear));
			if(m_clickSquareList[1].name != 0.ToString())
				iTween.MoveTo(m_yellowSquare,iTween.Hash("y" , m_ground.transform.position.y+(m_squareHeight*0.5f)+2.08f, "time", 0.6f,"EaseType",iTween.EaseType.linear));
			yield return new WaitForSeconds(0.6f);
			m_currentTestIsCorrect = false;

			// Moves p_beaconMiddle before the failure is reported.
			p_beaconMiddle.transform.position = new Vector3(-4.3999996f ,0 ,0);
			Finish();
		}else{
			// Undershoot: the red gap fills the rest of the ground width; with top width 6, target
			// 5 and picks 1 and 2, pink is 1.2, yellow 2.4 and the gap 2.4.
			float m_redHoleWidht = 0;
			if(m_clickSquareList[0].name != 0.ToString() && m_clickSquareList[1].name == 0.ToString()){
				m_redHoleWidht = m_groundPrefab.transform.Find("2").Find("Top").GetComponent<Renderer>().bounds.size.x-m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x;

				// Bars drop to the next free row, h*m_correctIndex above the first, the row a
				// correct pair would take.
				iTween.MoveTo(m_pinkSquare,iTween.Hash("y" , m_ground.transform.position.y+(m_squareHeight*0.5f)+(m_squareHeight*m_correctIndex)-0.31f, "time", 0.6f,"EaseType",iTween.EaseType.linear));
			}else if(m_clickSquareList[1].name != 0.ToString() && m_clickSquareList[0].name == 0.ToString()){
				m_redHoleWidht = m_groundPrefab.transform.Find("2").Find("Top").GetComponent<Renderer>().bounds.size.x-m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x;

				iTween.MoveTo(m_yellowSquare,iTween.Hash("y" , m_ground.transform.position.y+(m_squareHeight*0.5f)+(m_squareHeight*m_correctIndex)-0.31f, "time", 0.6f,"EaseType",iTween.EaseType.linear));
			}else{
				m_redHoleWidht = m_groundPrefab.transform.Find("2").Find("Top").GetComponent<Renderer>().bounds.size.x-m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x-
					m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x;
				iTween.MoveTo(m_pinkSquare,iTween.Hash("y" , m_ground.transform.position.y+(m_squareHeight*0.5f)+(m_squareHeight*m_correctIndex)-0.31f, "time", 0.6f,"EaseType",iTween.EaseType.linear));
				iTween.MoveTo(m_yellowSquare,iTween.Hash("y" , m_ground.transform.position.y+(m_squareHeight*0.5f)+(m_squareHeight*m_correctIndex)-0.31f, "time", 0.6f,"EaseType",iTween.EaseType.linear));
			}
			yield return new WaitForSeconds(0.6f);
			
			float m_squareWidth = m_pinkSquarePrefab.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x;
			// The gap scale is set absolutely on "Middle" rather than multiplied into the prefab
			// scale as the pink and yellow bars are.
			float m_RedScale = m_redHoleWidht/m_squareWidth;
			// The red gap is a pink bar prefab recoloured red with its label hidden.
			m_redSquare  = Instantiate(m_pinkSquarePrefab);
			m_redSquare.transform.Find("Middle").GetComponent<SpriteRenderer>().color = Color.red;
			m_redSquare.transform.Find("Num").gameObject.SetActive(false);
			m_redSquare.transform.Find("Middle").localScale =
				new Vector3(m_RedScale,1,1);
			// The gap starts right after whichever bars exist, on the same row the bars dropped
			// to.
			if(m_clickSquareList[0].name != "0" && m_clickSquareList[1].name == "0"){
				m_redSquare.transform.position = new Vector3(m_ground.transform.Find("2").Find("Left").position.x+m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x,m_ground.transform.position.y+(m_squareHeight*0.5f)+(m_squareHeight*m_correctIndex)-0.31f,0);	
			}else if(m_clickSquareList[0].name == "0" && m_clickSquareList[1].name != "0"){
				m_redSquare.transform.position = new Vector3(m_ground.transform.Find("2").Find("Left").position.x+m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x,m_ground.transform.position.y+(m_squareHeight*0.5f)+(m_squareHeight*m_correctIndex)-0.31f,0);	
			}else{
				m_redSquare.transform.position = new Vector3(m_ground.transform.Find("2").Find("Left").position.x+m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x+m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x,m_ground.transform.position.y+(m_squareHeight*0.5f)+(m_squareHeight*m_correctIndex)-0.31f,0);
			}
			// Blinks the gap (shown, hidden, shown, 0.3 s each) and then destroys it before
			// reporting the failure.
			yield return new WaitForSeconds(0.3f);
			m_redSquare.SetActive(false);
			yield return new WaitForSeconds(0.3f);
			m_redSquare.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			Destroy(m_redSquare);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(-4.3999996f ,0 ,0);
			Finish();
		}
	}
}
