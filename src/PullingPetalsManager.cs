/*
 * Runs a place-value counting exercise: a pile of petals is built, and the player clears it with
 * hundred, ten and one buttons that fly 100, 10 or 1 petals onto a branch, flower or single-petal
 * slot. Start loads the prefabs, rolls seven target counts and calls BuildSectionUI, which lays
 * out the buttons, the arrow move budget and the pile. A click passes through MouseActions and
 * MouseDown into MovePetal, whose tweens end in ShowFlowerExcept scoring the move. A short group
 * is flickered and put back by PetalFlicker, and ten full units are merged by PetalCombining.
 * Finish reports the result, and NewTest rebuilds the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PullingPetalsManager : SectionManager {
	/// <summary>
	/// The three answer buttons, rebuilt for each test; composed branch, flower and petal clones
	/// are parented under them, so destroying a button also removes its clones.
	/// </summary>
	private GameObject m_hundredButton;
	private GameObject m_tenButton;
	private GameObject m_oneButton;

	/// <summary>
	/// Parent of every pile petal made by InstantiatePetal; petals stay parented here even after
	/// flying onto a button, so destroying it in NewTest removes them all.
	/// </summary>
	private GameObject m_petalParent;
	/// <summary>
	/// Parent of the 30-arrow pool; it is created once and NewTest never destroys it, so the pool
	/// is reused by later tests.
	/// </summary>
	private GameObject m_arrowsParent;

	/// <summary>
	/// Tablet only: the object last pressed and highlighted, which is committed on release and
	/// cleared on exit.
	/// </summary>
	private GameObject m_clickObj;

	/// <summary>
	/// Index into m_randomPetal and m_randomColor; only Finish advances it, and only on a correct
	/// answer, so a failed test is rebuilt with the same count.
	/// </summary>
	private int m_currentTest = 0;
	private bool m_currentTestIsCorrect = false;
	/// <summary>
	/// Set by Finish and cleared only at the end of NewTest; while it is true MouseActions drops
	/// all input.
	/// </summary>
	private bool m_duringAnimation = false;
	/// <summary>
	/// Number of tests, length of both per-test arrays and the denominator of the progress
	/// fraction.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Read once from GameController; 0 means one colour per pile and no arrow limit, and 2
	/// reshapes the targets in InitGameVariables.
	/// </summary>
	private int m_currentLevel;

	/// <summary>
	/// Target petal count per test, 100–999 unless level 2 reshapes it.
	/// </summary>
	private int[] m_randomPetal;
	/// <summary>
	/// Count of trailing petals left out of one-moves; it is fixed on the first one-click after the
	/// one slots were emptied, so later one-clicks keep picking from the same spot.
	/// </summary>
	private int m_remainder;
	/// <summary>
	/// Colour code 0–4 per test, read only at level 0.
	/// </summary>
	private int[] m_randomColor;

	/// <summary>
	/// White-sprite petals gathered from the button icons by SetFlowerColorToAshen.
	/// </summary>
	private List<GameObject> m_whitePetal = new List<GameObject>();
	/// <summary>
	/// Petals still in the pile. m_petalPos, m_petalRotation and m_petalScale run parallel to it:
	/// each removal drops the same index from all four, and PetalFlicker relies on that to restore
	/// petals.
	/// </summary>
	private List<GameObject> m_petalObject = new List<GameObject>();
	/// <summary>
	/// Branch clones on the hundred button; the list count picks the next Pos slot.
	/// </summary>
	private List<GameObject> m_composeHundredArray = new List<GameObject>();
	/// <summary>
	/// Flower clones on the ten button; PetalCombining merges ten of them into one branch.
	/// </summary>
	private List<GameObject> m_composeTenArray = new List<GameObject>();
	/// <summary>
	/// Single-petal clones on the one button; PetalCombining merges ten of them into one flower.
	/// </summary>
	private List<GameObject> m_composeOneArray = new List<GameObject>();
	/// <summary>
	/// Slots of the last branch or flower clone that had no petal to fill them; a non-empty list
	/// marks the move as failed.
	/// </summary>
	private List<GameObject> m_errorPetalArray = new List<GameObject>();
	/// <summary>
	/// Petals resting on the ten button's flowers, ten per flower in flower order, so a merge into
	/// a branch finds exactly 100 entries.
	/// </summary>
	private List<GameObject> m_composeTenPetalArray = new List<GameObject>();
	/// <summary>
	/// Petals resting on the one button's slots, in the same order as m_composeOneArray.
	/// </summary>
	private List<GameObject> m_composeOnePetalArray = new List<GameObject>();
	/// <summary>
	/// Pool of 30 arrows, more than the largest digit sum of a three-digit count (9 + 9 + 9 = 27).
	/// </summary>
	private List<GameObject> m_arrows = new List<GameObject>();
	/// <summary>
	/// Move budget left for this test; index 0 is the arrow that the next click animates.
	/// </summary>
	private List<GameObject> m_arrowsTemp = new List<GameObject>();
	private List<Vector3> m_petalPos = new List<Vector3>();
	private List<Vector3> m_petalRotation = new List<Vector3>();
	private List<Vector3> m_petalScale = new List<Vector3>();

	private GameObject m_hundredButtonPrefab;
	private GameObject m_tenButtonPrefab;
	private GameObject m_oneButtonPrefab;
	private GameObject m_petalPrefab;
	private GameObject m_arrowsPrefab;
	private GameObject m_BKPrefab;

	/// <summary>
	/// Gate for answer clicks: MouseDown clears it, and it is set again only after the move has
	/// been scored and any flicker or merge has finished.
	/// </summary>
	private bool m_isClick = true;

	/// <summary>
	/// LoadAssetBundle has to come first, because InitGameVariables reads the background prefab and
	/// BuildSectionUI instantiates the button and petal prefabs.
	/// </summary>
	void Start(){
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();

		m_currentTest = 0;

		BuildSectionUI();
	}

	void Update(){
		
	}
	
	/// <summary>
	/// Edits the loaded prefabs themselves, so every later Instantiate already has the default
	/// Chinese font and its material on the text child.
	/// </summary>
	protected override void LoadAssetBundle() {
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;

		// div button
		m_hundredButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Hundred");
		m_hundredButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = chineseFont;
		m_hundredButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_tenButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Ten");
		m_tenButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = chineseFont;
		m_tenButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_oneButtonPrefab = p_assetBundle.LoadAsset<GameObject>("One");
		m_oneButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = chineseFont;
		m_oneButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;

		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
		m_arrowsPrefab = p_assetBundle.LoadAsset<GameObject>("Arrows");
		m_BKPrefab= p_assetBundle.LoadAsset<GameObject>("BK");
	}

	/// <summary>
	/// Rolls all seven targets up front, each starting in 100–999. At level 2 one of three cuts
	/// applies; for 347, case 0 gives 34, case 1 clears the ones to give 340 and case 2 clears the
	/// tens to give 307.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;

		m_randomPetal = new int[m_maxTest];
		m_randomColor = new int[m_maxTest];
		for(int i = 0; i < m_maxTest; i++){
			int m_randomPetalTemp = Random.Range(100, 1000);
			if(m_currentLevel == 2){
				switch(Random.Range( 0 , 3 )){
				case 0:
					m_randomPetalTemp /= 10;
					break;
				case 1:
					m_randomPetalTemp -= m_randomPetalTemp % 10;
					break;
				case 2:
					m_randomPetalTemp -= m_randomPetalTemp % 100 / 10 * 10;
					break;
				}
			}
			m_randomPetal[i] = m_randomPetalTemp;
			// A count equal to the previous test's is rerolled by stepping i back. The colour line
			// below then rewrites the colour of test i-1, which is harmless. Only adjacent repeats
			// are rejected.
			if(i > 0 && m_randomPetal[i] == m_randomPetal[i-1]) {
				i--;
			}
			m_randomColor[i] = Random.Range(0, 5);
		}
		// Copies the BK prefab's sprite onto the scene's Background object.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
	}

	/// <summary>
	/// Builds the test at m_currentTest: three buttons laid out left to right, the arrow budget and
	/// the petal pile. Start calls it, and so does NewTest once it has destroyed the previous
	/// test's objects.
	/// </summary>
	protected override void BuildSectionUI() {
		if(ResourceManager.Instance.isTablet){
			ChangeiOSConfirmButton(false);
		}
		m_isClick = true;
		m_petalParent = new GameObject("Parent");

		// hundredFrame
		m_hundredButton = Instantiate(m_hundredButtonPrefab);
		m_hundredButton.name = m_hundredButtonPrefab.name;
		m_hundredButton.transform.position = new Vector3(-3.25f, 0.5f,0f);
		// The divider line sits 0.15 units left of the button's left edge.
		m_hundredButton.transform.Find("Line").transform.position = new Vector3(m_hundredButton.transform.position.x - m_hundredButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, 0.5f, 0f);
		// The branch icon is turned ashen and hidden. Every hundred click clones it, so the clones
		// inherit the ashen look, and hovering shows it.
		SetFlowerColorToAshen(m_hundredButton.transform.Find("Branch").gameObject);
		m_hundredButton.transform.Find("Branch").gameObject.SetActive(false);
		m_hundredButton.transform.Find("Branch").localScale = new Vector3(0.4f , 0.4f , 1f);

		m_hundredButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;

		// tenFrame
		m_tenButton = Instantiate(m_tenButtonPrefab);
		m_tenButton.name = m_tenButtonPrefab.name;
		// Next centre = previous centre + half of each width + 0.3, which leaves a 0.3-unit gap;
		// widths of 2 and 1.6 place ten at -3.25 + 1.8 + 0.3 = -1.15.
		float posX = m_hundredButton.transform.position.x + (m_hundredButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2 + 0.3f;
		// The button sprite is hidden only after its bounds have been read for the layout;
		// MouseEnter shows it again on hover.
		m_hundredButton.GetComponent<SpriteRenderer>().enabled = false;
		m_tenButton.transform.position = new Vector3(posX, 0.5f, 0);
		m_tenButton.transform.Find("Line").transform.position = new Vector3(m_tenButton.transform.position.x - m_tenButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, 0.5f, 0f);
		SetFlowerColorToAshen(m_tenButton.transform.Find("Flower").gameObject);
		m_tenButton.transform.Find("Flower").gameObject.SetActive(false);

		m_tenButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;

		// onePetal
		m_oneButton = Instantiate(m_oneButtonPrefab);
		m_oneButton.name = m_oneButtonPrefab.name;
		posX = m_tenButton.transform.position.x + (m_oneButton.GetComponent<Renderer>().bounds.size.x + m_tenButton.GetComponent<Renderer>().bounds.size.x) / 2 + 0.3f;
		m_tenButton.GetComponent<SpriteRenderer>().enabled = false;
		m_oneButton.transform.position = new Vector3(posX, 0.5f, 0f);
		m_oneButton.transform.Find("Line").transform.position = new Vector3(m_oneButton.transform.position.x - m_oneButton.GetComponent<Renderer>().bounds.size.x / 2 - 0.15f, 0.5f, 0f);
		SetFlowerColorToAshen(m_oneButton.transform.Find("Petal").gameObject);
		m_oneButton.transform.Find("Petal").gameObject.SetActive(false);

		m_oneButton.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_oneButton.GetComponent<SpriteRenderer>().enabled = false;

		// Level 0 gets no arrows and so no move limit. Otherwise 30 arrows are made once, in rows
		// of five that run left from x = -5.5 and down from y = 0 in 0.5 steps; i = 7 sits in
		// column 2, row 1, at (-6.5, -0.5).
		if(m_currentLevel != 0 && m_arrows.Count < 1){
			m_arrowsParent = new GameObject("arrowsParent");
			for(int i = 0; i < 30; i++){
				GameObject tempArrows = Instantiate(m_arrowsPrefab);
				tempArrows.transform.position = new Vector3(-5.5f - 0.5f * (i % 5), 0 - 0.5f * (i / 5), 0);
				m_arrows.Add(tempArrows);
				tempArrows.transform.SetParent(m_arrowsParent.transform);
			}
		}
		for(int i = 0; i < m_arrows.Count; i++){
			// The budget is the target's digit sum, which is the fewest clicks that can reach it;
			// 347 activates 3 + 4 + 7 = 14 arrows. Spent arrows were spun and shrunk, so their
			// rotation and scale are reset here.
			if(i < (m_randomPetal[m_currentTest] / 100 + (m_randomPetal[m_currentTest] % 100 / 10) + m_randomPetal[m_currentTest] % 10)){
				m_arrows[i].transform.eulerAngles = Vector3.zero;
				m_arrows[i].transform.localScale = new Vector3(1, 1, 1);
				m_arrows[i].SetActive(true);
				m_arrowsTemp.Add(m_arrows[i]);
			}else{
				m_arrows[i].SetActive(false);
			}
		}
		//Beacon
		p_player.transform.localScale = new Vector3(0.7f,0.7f,1f);
		p_player.transform.position = new Vector3 (-7f,-4.5f,0f);
		InstantiatePetal(m_randomPetal[m_currentTest]);
	}

	/// <summary>
	/// Routes pointer events to the answer buttons. Input is dropped during the end-of-test
	/// animation and while a move is running, and the base handler runs first and may block the
	/// rest.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if(m_duringAnimation || !m_isClick) return;
		
		base.MouseActions(sender, eventString);
		if(p_blocked) return;
		
		if(sender == p_redo && eventString == "down" && m_isClick) {
			RedoCurrentTest();
		}
		
		// Status-bar controls are left to the base class.
		if(sender.transform.parent == p_statusBar.transform) return;
		// On tablets a press only highlights, and a new press un-highlights the previous object.
		// Release commits whatever was last pressed, and exiting that object first cancels. With a
		// mouse, hover highlights and a press highlights and commits at once.
		if(ResourceManager.Instance.isTablet){
			if(eventString == "down"){
				if(m_clickObj != null) {
					MouseExit(m_clickObj);
					m_clickObj = null;
				}
				m_clickObj = sender;
				MouseEnter(sender);
			}
			if(eventString == "exit" && m_clickObj && m_clickObj == sender) {
				MouseExit(m_clickObj);
				m_clickObj = null;
			}
			if(eventString == "up" && m_clickObj) {
				MouseDown(m_clickObj);
				m_clickObj = null;
			}
		}else{
			if(eventString == "enter") {
				MouseEnter(sender);
			}
			if(eventString == "down") {
				MouseEnter(sender);
				MouseDown(sender);
			}
			if(eventString == "exit") {
				MouseExit(sender);
			}
		}
	}

	/// <summary>
	/// Closes the click gate before the move starts, so repeated events cannot start overlapping
	/// tweens.
	/// </summary>
	private void MouseDown(GameObject sender){
		if(m_isClick){
			m_isClick = false;
			MovePetal(sender);
		}

	}

	/// <summary>
	/// Highlights the button with a black label, a visible sprite and the icon that matches its
	/// name; MouseExit reverses each of these.
	/// </summary>
	private void MouseEnter(GameObject sender){
		sender.transform.Find("text").GetComponent<TextMesh>().color = Color.black;
		sender.GetComponent<SpriteRenderer>().enabled = true;

		switch (sender.name){
		case "Hundred":
			sender.transform.Find("Branch").gameObject.SetActive(true);
			break;
		case "Ten":
			sender.transform.Find("Flower").gameObject.SetActive(true);
			break;
		case "One":
			sender.transform.Find("Petal").gameObject.SetActive(true);
			break;
		}
	}
	
	private void MouseExit(GameObject sender){
		sender.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
		sender.GetComponent<SpriteRenderer>().enabled = false;
		switch (sender.name){
		case "Hundred":
			sender.transform.Find("Branch").gameObject.SetActive(false);
			break;
		case "Ten":
			sender.transform.Find("Flower").gameObject.SetActive(false);
			break;
		case "One":
			sender.transform.Find("Petal").gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Destroying the buttons and the petal parent removes every clone and petal; the lists only
	/// hold references and are cleared so the rebuilt test starts empty. The arrow pool is kept.
	/// m_duringAnimation is lowered only after the rebuild, so input stays blocked until it is
	/// done.
	/// </summary>
	protected override void NewTest() {
		Destroy( m_hundredButton );
		Destroy( m_tenButton );
		Destroy( m_oneButton );
		Destroy( m_petalParent );

		m_whitePetal.Clear();
		m_petalObject.Clear();
		m_composeHundredArray.Clear();
		m_composeTenArray.Clear();
		m_composeOneArray.Clear();
		m_errorPetalArray.Clear();
		m_composeTenPetalArray.Clear();
		m_composeOnePetalArray.Clear();
		m_petalPos.Clear();
		m_petalRotation.Clear();
		m_petalScale.Clear();
		m_arrowsTemp.Clear();

		BuildSectionUI();
		m_duringAnimation = false;
	}

	/// <summary>
	/// Restarts the same test, because m_currentTest is not changed.
	/// </summary>
	private void RedoCurrentTest() {
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Places the middle beacon on the leftmost petal still in the pile (lowest x, the first one on
	/// ties), or at the origin when the pile is empty, then runs the base failure handling.
	/// </summary>
	private void UpdatePlayerOnFailure() {
		Vector3 playerBeaconPos = Vector3.zero;

		for (int i = 0; i < m_petalObject.Count; i++) {
			if (i == 0)
				playerBeaconPos = m_petalObject [i].transform.position;
			else {
				if(playerBeaconPos.x > m_petalObject [i].transform.position.x)
					playerBeaconPos = m_petalObject [i].transform.position;
			}
		}

		p_beaconMiddle.transform.position = playerBeaconPos;

		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Blocks input and reports the outcome. Only a correct result advances the index; after the
	/// third correct test the progress is 3 / 7 ≈ 0.43.
	/// </summary>
	private void Finish() {
		m_duringAnimation = true;

		if(m_currentTestIsCorrect) {
			m_currentTest++;
			
			float progress = (float)m_currentTest / m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}else{
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Switches an icon hierarchy to its uncoloured form, chosen by the object's name, and collects
	/// each petal it touches. A flower has petals named 1–10, a branch has Flower1–Flower10 (100
	/// petals) and a nursery has ten branches (1000 petals). Any other object just gets the white
	/// sprite, which always comes from the petal prefab's White child.
	/// </summary>
	private void SetFlowerColorToAshen(GameObject temp){
		switch(temp.name){
		case "Petal":
			temp.transform.Find("White").gameObject.SetActive(true);
			m_whitePetal.Add(temp.transform.Find("White").gameObject);
			break;
		case "Flower":
			temp.transform.Find("Yellow").gameObject.SetActive(false);
			for(int i = 0; i < 10; i++){
				temp.transform.Find( (i+1).ToString() ).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
				m_whitePetal.Add(temp.transform.Find( (i+1).ToString() ).gameObject);
			}
			break;
		case "Branch":
			temp.transform.Find("GrayBranch").gameObject.SetActive(true);
			temp.transform.Find("GreenBranch").gameObject.SetActive(false);
			for (int i = 0; i < 10; i++ ){
				temp.transform.Find("Flower" + (i+1).ToString()).Find("Yellow").gameObject.SetActive(false);
				for(int j = 0; j < 10; j++){
					temp.transform.Find("Flower" + (i+1).ToString()).Find( (j+1).ToString() ).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
					m_whitePetal.Add(temp.transform.Find("Flower" + (i+1).ToString()).Find( (j+1).ToString() ).gameObject);
				}
			}
			break;
		case "FlowerNursery":
			temp.transform.Find("White").gameObject.SetActive(true);
			temp.transform.Find("Green").gameObject.SetActive(false);
			for (int i = 0; i < 10; i++ ){
				temp.transform.Find("Branch" + (i+1).ToString()).Find("GrayBranch").gameObject.SetActive(true);
				temp.transform.Find("Branch" + (i+1).ToString()).Find("GreenBranch").gameObject.SetActive(false);
				for (int j = 0; j < 10; j++){
					temp.transform.Find("Branch" + (i+1).ToString()).Find("Flower" + (j+1).ToString()).Find("Yellow").gameObject.SetActive(false);
					for(int k = 0; k < 10; k++){
						temp.transform.Find("Branch" + (i+1).ToString()).Find("Flower" + (j+1).ToString()).Find( (k+1).ToString() ).GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
						m_whitePetal.Add(temp.transform.Find("Branch" + (i+1).ToString()).Find("Flower" + (j+1).ToString()).Find( (k+1).ToString() ).gameObject);
					}
				}
			}
			break;
		default:
			temp.GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
			break;
		}
	}

	/// <summary>
	/// Creates the pile of petalNum petals, colours and scatters them, and records each petal's
	/// start position, rotation and scale in the parallel lists.
	/// </summary>
	private void InstantiatePetal(int petalNum){
		int tempPetalNum = petalNum;
		GameObject petal;
		int colorIndex = 0;
		for(int i = 0; i < petalNum; i++){
			petal = Instantiate(m_petalPrefab);

			// Each colour child is drawn one sorting step above its prefab value.
			petal.transform.Find("Yellow").GetComponent<SpriteRenderer>().sortingOrder = petal.transform.Find("Yellow").GetComponent<SpriteRenderer>().sortingOrder + 1;
			petal.transform.Find("Blue").GetComponent<SpriteRenderer>().sortingOrder = petal.transform.Find("Blue").GetComponent<SpriteRenderer>().sortingOrder + 1;
			petal.transform.Find("Orange").GetComponent<SpriteRenderer>().sortingOrder = petal.transform.Find("Orange").GetComponent<SpriteRenderer>().sortingOrder + 1;
			petal.transform.Find("Pink").GetComponent<SpriteRenderer>().sortingOrder = petal.transform.Find("Pink").GetComponent<SpriteRenderer>().sortingOrder + 1;
			petal.transform.Find("Red").GetComponent<SpriteRenderer>().sortingOrder = petal.transform.Find("Red").GetComponent<SpriteRenderer>().sortingOrder + 1;
			petal.transform.Find("Purple").GetComponent<SpriteRenderer>().sortingOrder = petal.transform.Find("Purple").GetComponent<SpriteRenderer>().sortingOrder + 1;
			petal.transform.Find("Gray").GetComponent<SpriteRenderer>().sortingOrder = petal.transform.Find("Gray").GetComponent<SpriteRenderer>().sortingOrder + 1;
			petal.transform.Find("White").GetComponent<SpriteRenderer>().sortingOrder = petal.transform.Find("White").GetComponent<SpriteRenderer>().sortingOrder + 1;

			// All colour children are hidden so that one colour can be shown below.
			petal.transform.Find("Yellow").gameObject.SetActive(false);
			petal.transform.Find("Blue").gameObject.SetActive(false);
			petal.transform.Find("Orange").gameObject.SetActive(false);
			petal.transform.Find("Pink").gameObject.SetActive(false);
			petal.transform.Find("Red").gameObject.SetActive(false);
			petal.transform.Find("Purple").gameObject.SetActive(false);
			petal.transform.Find("Gray").gameObject.SetActive(false);
			petal.transform.Find("White").gameObject.SetActive(false);
			// colorIndex runs 0–99 and then wraps, so the colour and position bands below repeat
			// for every hundred petals.
			if(colorIndex == 100) colorIndex = 0;
			int tempColor;
			if(m_currentLevel == 0){
				tempColor = m_randomColor[m_currentTest];
				switch(tempColor){
				case 0:
					petal.transform.Find("Yellow").gameObject.SetActive(true);
					break;
				case 1:
					petal.transform.Find("Blue").gameObject.SetActive(true);
					break;
				case 2:
					petal.transform.Find("Orange").gameObject.SetActive(true);
					break;
				case 3:
					petal.transform.Find("Pink").gameObject.SetActive(true);
					break;
				case 4:
					petal.transform.Find("Purple").gameObject.SetActive(true);
					break;
				}
			}else if( colorIndex < 10 || (colorIndex >= 50 && colorIndex < 60) ){
				petal.transform.Find("Pink").gameObject.SetActive(true);
			}else if( colorIndex < 20 || (colorIndex >= 60 && colorIndex < 70) ){
				petal.transform.Find("Orange").gameObject.SetActive(true);
			}else if( colorIndex < 30 || (colorIndex >= 70 && colorIndex < 80) ){
				petal.transform.Find("Yellow").gameObject.SetActive(true);
			}else if( colorIndex < 40 || (colorIndex >= 80 && colorIndex < 90) ){
				petal.transform.Find("Blue").gameObject.SetActive(true);
			}else{
				petal.transform.Find("Purple").gameObject.SetActive(true);
			}
			colorIndex++;
			// The name is the digit sum of i + 1 while i + 1 is below 100; i = 13 gives 1 + 4 =
			// "5".
			petal.name = ( (i + 1)/10 + (i + 1)%10 ).ToString();
			petal.transform.eulerAngles = new Vector3(0, 0, Random.Range(0f , 360f));
			petal.transform.localScale = new Vector3(0.25f, 0.25f, 0);
			if(tempPetalNum > 100){
				petal.transform.localScale = new Vector3(0.25f, 0.25f, 0);
			}
			// The first petal sits at (0, -5). Counts under 10 form a small three-row heap, and
			// Random.Range(0f, 0f) adds nothing to y.
			if( i == 0 ){
				petal.transform.position = new Vector3(0 , -5, 0);
			}else if( tempPetalNum < 10 ){
				if( i < 5 ){
					petal.transform.position = new Vector3(Random.Range(-0.9f , 0.9f) , -5 + Random.Range(0f, 0f), 0);
				}else if( i < 8 ){
					petal.transform.position = new Vector3(Random.Range(-0.6f , 0.6f) , -4.8f + Random.Range(0f, 0f), 0);
				}else{
					petal.transform.position = new Vector3(Random.Range(-0.3f , 0.3f) , -4.6f + Random.Range(0f, 0f), 0);
				}
			}else if( colorIndex < 30 ){
				petal.transform.position = new Vector3(Random.Range(-4f , 4f) , -5.2f + Random.Range(-0.2f , 0.2f), 0);
			}else if( colorIndex < 55 ){
				petal.transform.position = new Vector3(Random.Range(-3.5f , 3.5f) , -5 + Random.Range(-0.2f , 0.2f), 0);
			}else if( colorIndex < 75 ){
				petal.transform.position = new Vector3(Random.Range(-3f , 3f) , -4.8f + Random.Range(-0.2f , 0.2f), 0);
			}else if( colorIndex < 90 ){
				petal.transform.position = new Vector3(Random.Range(-2.5f , 2.5f) , -4.6f + Random.Range(-0.2f , 0.2f), 0);
			}else if( colorIndex < 95 ){
				petal.transform.position = new Vector3(Random.Range(-2f , 2f) , -4.4f + Random.Range(-0.2f , 0.2f), 0);
			}else{
				petal.transform.position = new Vector3(Random.Range(-1.7f , 1.7f) , -4.2f + Random.Range(-0.2f , 0.2f), 0);
			}
			// The same index in all four lists now describes this petal.
			m_petalObject.Add(petal);
			m_petalPos.Add(petal.transform.position);
			m_petalRotation.Add(petal.transform.eulerAngles);
			m_petalScale.Add(petal.transform.localScale);
			petal.transform.SetParent(m_petalParent.transform);
		}
	}

	/// <summary>
	/// Starts one move. The clicked button's icon is cloned into its next Pos slot (Pos1 first) and
	/// kept hidden. Up to 100, 10 or 1 pile petals then tween to it over 0.5 seconds, taking each
	/// slot's world position, scale and z rotation.
	/// </summary>
	private void MovePetal(GameObject temp){
		switch(temp.name){
		case "Hundred":
			GameObject tempBranch = Instantiate(temp.transform.Find("Branch").gameObject);
			m_composeHundredArray.Add(tempBranch);
			tempBranch.transform.SetParent(temp.transform);
			tempBranch.transform.position = temp.transform.Find("Pos" + m_composeHundredArray.Count.ToString()).position;
			tempBranch.SetActive(false);

			int k = 0;
			// Slot i is flower i / 10 + 1, petal i % 10 + 1; i = 37 is Flower4, petal 8. A slot
			// with no petal is recorded as an error, which happens only when fewer than 100 petals
			// remain.
			for( int i = 0; i < 100; i++ ){
				k = i / 10 + 1;
				if(m_petalObject.Count > i){
					iTween.MoveTo(m_petalObject[i], iTween.Hash("x", tempBranch.transform.Find("Flower"  + k.ToString()).Find( (i % 10 + 1).ToString() ).position.x, "y", tempBranch.transform.Find("Flower" + k.ToString()).Find( (i % 10 + 1).ToString() ).position.y, "easeType", "linear", "time", 0.5 ) );
					iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", tempBranch.transform.Find("Flower"  + k.ToString()).Find( (i % 10 + 1).ToString() ).lossyScale.x, "y", tempBranch.transform.Find("Flower" + k.ToString()).Find( (i % 10 + 1).ToString() ).lossyScale.y, "easeType", "linear", "time", 0.5 ) );
					iTween.RotateTo(m_petalObject[i], iTween.Hash("z", tempBranch.transform.Find("Flower"  + k.ToString()).Find( (i % 10 + 1).ToString() ).eulerAngles.z, "easeType", "linear", "time", 0.5 ) );
				}else{
					m_errorPetalArray.Add(tempBranch.transform.Find("Flower"  + k.ToString()).Find( (i % 10 + 1).ToString() ).gameObject);
				}
			}
			break;
		case "Ten":
			GameObject tempFlower = Instantiate(temp.transform.Find("Flower").gameObject);
			m_composeTenArray.Add(tempFlower);
			tempFlower.transform.SetParent(temp.transform);
			tempFlower.transform.position = temp.transform.Find("Pos" + m_composeTenArray.Count.ToString()).position;
			tempFlower.SetActive(false);
			// Slots past the remaining count are recorded as errors, so a ten-move with fewer than
			// 10 petals fails.
			for( int i = 0; i < 10; i++ ){
				if(m_petalObject.Count > i){
					iTween.MoveTo(m_petalObject[i], iTween.Hash("x", tempFlower.transform.Find( (i + 1).ToString() ).position.x, "y", tempFlower.transform.Find( ( i + 1).ToString() ).position.y, "easeType", "linear", "time", 0.5 ) );
					iTween.ScaleTo(m_petalObject[i], iTween.Hash("x", tempFlower.transform.Find( (i + 1).ToString() ).lossyScale.x, "y", tempFlower.transform.Find( ( i + 1).ToString() ).lossyScale.y, "easeType", "linear", "time", 0.5 ) );
					iTween.RotateTo(m_petalObject[i], iTween.Hash("z", tempFlower.transform.Find( (i + 1).ToString() ).eulerAngles.z, "easeType", "linear", "time", 0.5 ) );
				}else{
					m_errorPetalArray.Add(tempFlower.transform.Find( (i + 1).ToString() ).gameObject);
				}
			}
			break;
		case "One":
			GameObject tempPetal = Instantiate(temp.transform.Find("Petal").gameObject);
			tempPetal.SetActive(false);
			m_composeOneArray.Add(tempPetal);
			tempPetal.transform.SetParent(temp.transform);
			tempPetal.transform.position = temp.transform.Find("Pos" + m_composeOneArray.Count.ToString()).position;

			// With more than ten petals, the petal taken is the one just before the last
			// m_remainder petals, so that trailing group stays in place. For 347, m_remainder is
			// 7, so the first pick is index 339, and the next is 338 once 346 petals remain. With
			// ten or fewer, the front petal is taken.
			if(m_petalObject.Count > 10){
				if(m_composeOneArray.Count == 1){
					m_remainder = m_petalObject.Count % 10;
				}
				iTween.MoveTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.x, "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5 ) );
				iTween.ScaleTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.lossyScale.x, "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.lossyScale.y, "easeType", "linear", "time", 0.5 ) );
				iTween.RotateTo(m_petalObject[m_petalObject.Count - m_remainder - 1], iTween.Hash("z", m_composeOneArray[m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5 ) );
			}else{
				iTween.MoveTo(m_petalObject[0], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.x, "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5 ) );
				iTween.ScaleTo(m_petalObject[0], iTween.Hash("x", m_composeOneArray[m_composeOneArray.Count - 1].transform.lossyScale.x, "y", m_composeOneArray[m_composeOneArray.Count - 1].transform.lossyScale.y, "easeType", "linear", "time", 0.5 ) );
				iTween.RotateTo(m_petalObject[0], iTween.Hash("z", m_composeOneArray[m_composeOneArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5 ) );
			}
			break;
		}

		// Spends the next arrow visually. It leaves m_arrowsTemp only when ShowFlowerExcept
		// accepts the move, and PetalFlicker regrows it on failure.
		if(m_arrowsTemp.Count > 0){
			iTween.RotateTo(m_arrowsTemp[0], iTween.Hash("z", -70f, "easeType", "linear", "time", 0.5 ) );
			iTween.ScaleTo(m_arrowsTemp[0], iTween.Hash("x", 0, "y", 0, "easeType", "linear", "time", 0.5 ) );
		}

		// This MoveTo has no target and serves only as a 0.5-second timer. When it completes it
		// calls ShowFlowerExcept with the clicked button, in step with the petal tweens.
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowFlowerExcept", "onCompleteTarget", gameObject, "oncompleteparams", temp ));
	}

	/// <summary>
	/// Scores the finished move. Empty slots mean failure and hand over to PetalFlicker. Otherwise
	/// the arrow leaves the budget and the moved petals leave the pile lists. Then: no arrows left
	/// with more than one petal above level 0 ends the test as wrong, ten full units start
	/// PetalCombining, remaining petals reopen clicks, and an empty pile ends the test as correct.
	/// </summary>
	private void ShowFlowerExcept(GameObject temp){
		MouseExit(temp);
		switch(temp.name){
		case "Hundred":
			m_composeHundredArray[m_composeHundredArray.Count - 1].SetActive(true);
			if(m_errorPetalArray.Count > 0){
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(true);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(false);

				StartCoroutine(PetalFlicker( temp ));
			}else{
				if(m_arrowsTemp.Count > 0){
					m_arrowsTemp.Remove(m_arrowsTemp[0]);
				}
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
				// The first 100 pile petals are exactly the ones that flew onto this branch. They
				// stay in the scene but leave all four pile lists together.
				for(int i = 0; i < 100; i++){
					m_petalObject.Remove(m_petalObject[0]);					
					m_petalPos.Remove(m_petalPos[0]);					
					m_petalRotation.Remove(m_petalRotation[0]);					
					m_petalScale.Remove(m_petalScale[0]);
				}
				// The exhausted-budget check runs before the other outcomes.
				if(m_currentLevel > 0 && m_arrowsTemp.Count < 1 && m_petalObject.Count > 1){
					m_currentTestIsCorrect = false;
					// Removing the button colliders stops clicks until NewTest rebuilds the
					// buttons.
					Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
					Destroy(m_tenButton.GetComponent<BoxCollider2D>());
					Destroy(m_oneButton.GetComponent<BoxCollider2D>());
					Finish();
				}else if(m_petalObject.Count > 0){
					m_isClick = true;
				}else{
					m_currentTestIsCorrect = true;
					Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
					Destroy(m_tenButton.GetComponent<BoxCollider2D>());
					Destroy(m_oneButton.GetComponent<BoxCollider2D>());
					Finish();
				}
			}
			break;
		case "Ten":
			m_composeTenArray[m_composeTenArray.Count - 1].SetActive(true);
			if(m_errorPetalArray.Count > 0){
				m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(false);
				StartCoroutine(PetalFlicker(temp ));
			}else{
				if(m_arrowsTemp.Count > 0){
					m_arrowsTemp.Remove(m_arrowsTemp[0]);
				}
				m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(true);
				
				// These ten petals are kept so that a later merge can carry them onto a branch.
				for(int i = 0; i < 10; i++){
					m_composeTenPetalArray.Add(m_petalObject[0]);
					m_petalObject.Remove(m_petalObject[0]);
					m_petalPos.Remove(m_petalPos[0]);
					m_petalRotation.Remove(m_petalRotation[0]);
					m_petalScale.Remove(m_petalScale[0]);
				}
				if(m_currentLevel > 0 && m_arrowsTemp.Count < 1 && m_petalObject.Count > 1){
					m_currentTestIsCorrect = false;
					Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
					Destroy(m_tenButton.GetComponent<BoxCollider2D>());
					Destroy(m_oneButton.GetComponent<BoxCollider2D>());
					Finish();
				}else if(m_composeTenArray.Count >= 10){
					StartCoroutine(PetalCombining( temp ));
				}else if(m_petalObject.Count > 0){
					m_isClick = true;
				}else{
					m_currentTestIsCorrect = true;
					Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
					Destroy(m_tenButton.GetComponent<BoxCollider2D>());
					Destroy(m_oneButton.GetComponent<BoxCollider2D>());
					Finish();
				}
			}
			break;
		case "One":
			// Uses the same index rule as MovePetal; the pile has not changed since then, so it
			// picks the petal that just moved.
			if(m_petalObject.Count > 10){
				int petalIndex = m_petalObject.Count - m_remainder - 1;
				m_composeOnePetalArray.Add(m_petalObject[petalIndex]);
				m_petalObject.Remove(m_petalObject[petalIndex]);
				m_petalPos.Remove(m_petalPos[petalIndex]);
				m_petalRotation.Remove(m_petalRotation[petalIndex]);
				m_petalScale.Remove(m_petalScale[petalIndex]);
			}else{
				m_composeOnePetalArray.Add(m_petalObject[0]);
				m_petalObject.Remove(m_petalObject[0]);
				m_petalPos.Remove(m_petalPos[0]);
				m_petalRotation.Remove(m_petalRotation[0]);
				m_petalScale.Remove(m_petalScale[0]);
			}
			if(m_arrowsTemp.Count > 0){
				m_arrowsTemp.Remove(m_arrowsTemp[0]);
			}
			if(m_currentLevel > 0 && m_arrowsTemp.Count < 1 && m_petalObject.Count > 1){
				m_currentTestIsCorrect = false;
				Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
				Destroy(m_tenButton.GetComponent<BoxCollider2D>());
				Destroy(m_oneButton.GetComponent<BoxCollider2D>());
				Finish();
			}else if(m_composeOneArray.Count >= 10){
				StartCoroutine(PetalCombining( temp ));
			}else if(m_petalObject.Count > 0){
				m_isClick = true;
			}else{
				m_currentTestIsCorrect = true;
				Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
				Destroy(m_tenButton.GetComponent<BoxCollider2D>());
				Destroy(m_oneButton.GetComponent<BoxCollider2D>());
				Finish();
			}
			break;
		}
	}

	/// <summary>
	/// Merges ten finished units into one of the next place. Ten flowers become a branch; ten
	/// single petals become a flower, and if that is the tenth flower the merge continues into a
	/// branch. Each stage builds a hidden clone in the next Pos slot, destroys the old clones,
	/// tweens their petals onto it, waits 0.6 seconds for the 0.5-second tweens and shows the clone
	/// completed.
	/// </summary>
	private IEnumerator PetalCombining(GameObject temp){
		GameObject tempIset;
		int k;
		switch(temp.name){
		case "Ten":
			tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);
			m_composeHundredArray.Add(tempIset);
			tempIset.transform.SetParent(m_hundredButton.transform);
			tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count.ToString()).position;
			tempIset.SetActive(false);
			
			for(int i = 0; i < 10; i++){
				// Only the flower clones are destroyed; their petals are parented to the pile
				// parent, so they remain and move on.
				Destroy(m_composeTenArray[i]);
			}
			k = 0;
			for( int i = 0; i < 100; i++ ){
				k = i / 10 + 1;
				// The 100 entries run in flower order, so entry i lands on Flower(i / 10 + 1),
				// petal i % 10 + 1; entry 37 goes to Flower4, petal 8.
				iTween.MoveTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower"  + k.ToString()).Find( (i % 10 + 1).ToString() ).position.x, "y", tempIset.transform.Find("Flower" + k.ToString()).Find( (i % 10 + 1).ToString() ).position.y, "easeType", "linear", "time", 0.5 ) );
				iTween.ScaleTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower"  + k.ToString()).Find( (i % 10 + 1).ToString() ).lossyScale.x, "y", tempIset.transform.Find("Flower" + k.ToString()).Find( (i % 10 + 1).ToString() ).lossyScale.y, "easeType", "linear", "time", 0.5 ) );
				iTween.RotateTo(m_composeTenPetalArray[i], iTween.Hash("z", tempIset.transform.Find("Flower"  + k.ToString()).Find( (i % 10 + 1).ToString() ).eulerAngles.z, "easeType", "linear", "time", 0.5 ) );
			}

			yield return new WaitForSeconds(0.6f);
			
			m_composeTenArray.Clear();
			m_composeTenPetalArray.Clear();
			
			tempIset.SetActive(true);
			m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
			m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
			m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
			break;
		case "One":
			tempIset = Instantiate(m_tenButton.transform.Find("Flower").gameObject);
			m_composeTenArray.Add(tempIset);
			tempIset.transform.SetParent(m_tenButton.transform);
			tempIset.transform.position = m_tenButton.transform.Find("Pos" + m_composeTenArray.Count.ToString()).position;
			tempIset.SetActive(false);
			
			for(int i = 0; i < 10; i++){
				if(m_composeOnePetalArray.Count > i){
					Destroy(m_composeOneArray[i]);
					// Each petal also joins m_composeTenPetalArray, which keeps the count at ten
					// per flower for a later branch merge.
					m_composeTenPetalArray.Add(m_composeOnePetalArray[i]);
					iTween.MoveTo(m_composeOnePetalArray[i], iTween.Hash("x", tempIset.transform.Find( (i + 1).ToString()).position.x, "y", tempIset.transform.Find( (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5 ) );
					iTween.ScaleTo(m_composeOnePetalArray[i], iTween.Hash("x", tempIset.transform.Find( (i + 1).ToString()).lossyScale.x, "y", tempIset.transform.Find( (i + 1).ToString()).lossyScale.y, "easeType", "linear", "time", 0.5 ) );
					iTween.RotateTo(m_composeOnePetalArray[i], iTween.Hash("z", tempIset.transform.Find( (i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5 ) );
				}
			}

			yield return new WaitForSeconds(0.6f);
			
			m_composeOneArray.Clear();
			m_composeOnePetalArray.Clear();
			
			tempIset.SetActive(true);
			m_composeTenArray[m_composeTenArray.Count - 1].transform.Find("Yellow").gameObject.SetActive(true);
			
			if(m_composeTenArray.Count >= 10){
				tempIset = Instantiate(m_hundredButton.transform.Find("Branch").gameObject);
				m_composeHundredArray.Add(tempIset);
				tempIset.transform.SetParent(m_hundredButton.transform);
				tempIset.transform.position = m_hundredButton.transform.Find("Pos" + m_composeHundredArray.Count.ToString()).position;
				tempIset.SetActive(false);
				
				for(int i = 0; i < 10; i++){
					Destroy(m_composeTenArray[i]);
				}
				k = 0;
				for( int i = 0; i < 100; i++ ){
					k = i / 10 + 1;
					iTween.MoveTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower"  + k.ToString()).Find( (i % 10 + 1).ToString() ).position.x, "y", tempIset.transform.Find("Flower" + k.ToString()).Find( (i % 10 + 1).ToString() ).position.y, "easeType", "linear", "time", 0.5 ) );
					iTween.ScaleTo(m_composeTenPetalArray[i], iTween.Hash("x", tempIset.transform.Find("Flower"  + k.ToString()).Find( (i % 10 + 1).ToString() ).lossyScale.x, "y", tempIset.transform.Find("Flower" + k.ToString()).Find( (i % 10 + 1).ToString() ).lossyScale.y, "easeType", "linear", "time", 0.5 ) );
					iTween.RotateTo(m_composeTenPetalArray[i], iTween.Hash("z", tempIset.transform.Find("Flower"  + k.ToString()).Find( (i % 10 + 1).ToString() ).eulerAngles.z, "easeType", "linear", "time", 0.5 ) );
				}

				yield return new WaitForSeconds(0.6f);
				
				m_composeTenArray.Clear();
				m_composeTenPetalArray.Clear();
				
				tempIset.SetActive(true);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GrayBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("RedBranch").gameObject.SetActive(false);
				m_composeHundredArray[m_composeHundredArray.Count - 1].transform.Find("GreenBranch").gameObject.SetActive(true);
			}
			break;
		}
		// After a merge the test goes on while petals remain; otherwise it ends as correct.
		if(m_petalObject.Count > 0){
			m_isClick = true;
		}else{
			Destroy(m_hundredButton.GetComponent<BoxCollider2D>());
			Destroy(m_tenButton.GetComponent<BoxCollider2D>());
			Destroy(m_oneButton.GetComponent<BoxCollider2D>());
			m_currentTestIsCorrect = true;
			Finish();
		}

	}

	/// <summary>
	/// Shows a failed move and undoes it. The empty slots blink red and white four times, 0.2
	/// seconds per phase. A failure means the pile was smaller than the unit, so every pile petal
	/// sits on the failed clone. The petals ride it back to (0, -5) while the arrow regrows, and
	/// after 0.6 seconds each returns to its recorded transform. The clone is then destroyed and
	/// clicks reopen.
	/// </summary>
	private IEnumerator PetalFlicker(GameObject temp){
		int flickerNum = 4;
		while(flickerNum > 0){
			flickerNum--;
			for(int i = 0; i < m_errorPetalArray.Count; i++){
				m_errorPetalArray[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("Red").GetComponent<SpriteRenderer>().sprite;
			}
			yield return new WaitForSeconds(0.2f);
			for(int i = 0; i < m_errorPetalArray.Count; i++){
				m_errorPetalArray[i].GetComponent<SpriteRenderer>().sprite = m_petalPrefab.transform.Find("White").GetComponent<SpriteRenderer>().sprite;
			}
			yield return new WaitForSeconds(0.2f);
		}
		m_errorPetalArray.Clear();
		switch(temp.name){
		case "Hundred":
			for(int i = 0; i < m_petalObject.Count; i++){
				m_petalObject[i].transform.SetParent( m_composeHundredArray[m_composeHundredArray.Count - 1].transform );
			}
			iTween.MoveTo(m_composeHundredArray[m_composeHundredArray.Count - 1] , iTween.Hash("x", 0 , "y", -5f, "easeType", "linear", "time", 0.5) );
			if(m_arrowsTemp.Count > 0){
				iTween.RotateTo(m_arrowsTemp[0], iTween.Hash("z", 0f, "easeType", "linear", "time", 0.5 ) );
				iTween.ScaleTo(m_arrowsTemp[0], iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5 ) );
			}
			yield return new WaitForSeconds(0.6f);
			for(int i = 0; i < m_petalObject.Count; i++){
				m_petalObject[i].transform.SetParent ( m_petalParent.transform );
				// Index i still matches across the four lists, because a failed move removes
				// nothing from them.
				m_petalObject[i].transform.position = m_petalPos[i];
				m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
				m_petalObject[i].transform.localScale = m_petalScale[i];
			}

			Destroy( m_composeHundredArray[m_composeHundredArray.Count - 1] );
			m_composeHundredArray.Remove( m_composeHundredArray[m_composeHundredArray.Count - 1] );
			break;
		case "Ten":
			for(int i = 0; i < m_petalObject.Count; i++){
				m_petalObject[i].transform.SetParent( m_composeTenArray[m_composeTenArray.Count - 1].transform );
			}
			iTween.MoveTo(m_composeTenArray[m_composeTenArray.Count - 1] , iTween.Hash("x", 0 , "y", -5f, "easeType", "linear", "time", 0.5) );
			if(m_arrowsTemp.Count > 0){
				iTween.RotateTo(m_arrowsTemp[0], iTween.Hash("z", 0f, "easeType", "linear", "time", 0.5 ) );
				iTween.ScaleTo(m_arrowsTemp[0], iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5 ) );
			}
			yield return new WaitForSeconds(0.6f);
			for(int i = 0; i < m_petalObject.Count; i++){
				m_petalObject[i].transform.SetParent ( m_petalParent.transform );
				m_petalObject[i].transform.position = m_petalPos[i];
				m_petalObject[i].transform.eulerAngles = m_petalRotation[i];
				m_petalObject[i].transform.localScale = m_petalScale[i];
			}
			Destroy( m_composeTenArray[m_composeTenArray.Count - 1] );
			m_composeTenArray.Remove( m_composeTenArray[m_composeTenArray.Count - 1] );
			break;
		}
		m_isClick = true;
	}
}
