/*
 * Runs a section of six tests in which four coloured birds sit on random cells of a 4-by-2 grid,
 * each showing a random number, and the player taps them. InitGameVariables draws the numbers and
 * cells for all six tests up front. BuildSectionUI builds the scene for the test that
 * m_currentTest points at, and NewTest destroys that scene and builds it again. A tap locks input
 * and starts a chain of iTween callbacks: a wire drops onto the bird, and then either the bird's
 * number and one sprite are lifted away and the bird flies off to SSS, or the number turns red and
 * falls to PassN. Which of the two happens depends only on which side of the bird's visible sprite
 * its number was placed, and the second tap in a test that reaches SSS calls PassY.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Overrides the SectionManager hooks LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest, and Start calls the first of these itself.
/// </summary>
public class MoneyNotationManager : SectionManager {

	// Colours
	private Color32 m_color1; private Color32 m_color2; private Color32 m_color3; private Color32 m_color4;

	// Game Variables
	// Sprites
	private GameObject m_text1;private GameObject m_text2;private GameObject m_text3;private GameObject m_text4;
	/// <summary>
	/// m_text5 and m_text6 are replaced by a bird's detached number in MoveWord2 and MoveWord5, so
	/// NewTest destroys that falling number through them.
	/// </summary>
	private GameObject m_text5;private GameObject m_text6;

	private GameObject m_back; private GameObject m_back1;
	private GameObject m_wire; private GameObject m_wire1;
	private GameObject m_greenbird; private GameObject m_yellowbird; private GameObject m_bluebird; private GameObject m_pinkbird;

	/// <summary>
	/// The bird being hovered or pressed, and the bird that the whole wire-and-fly chain animates
	/// until SSS or PassN.
	/// </summary>
	private GameObject m_obj;
	/// <summary>
	/// Counts taps on birds in the current test; SSS ends the test as passed when it reaches 2, and
	/// NewTest resets it to 0.
	/// </summary>
	private int m_click; private bool m_enter;
	private GameObject m_gameobj; 
	// Progress Management
	private int m_currentTest;
	/// <summary>
	/// Read by Finish to choose between the success and failure updates; PassY and PassN set it
	/// just before calling Finish.
	/// </summary>
	private bool m_currentTestIsCorrect;

	// Animation Control
	private bool m_duringAnimation;

	
	// Game Management
	private int m_currentLevel;

	// Prefabs
	private GameObject m_textPrefabs;private GameObject m_back1Prefabs;private GameObject m_backPrefabs;private GameObject m_wirePrefabs;
	/// <summary>
	/// Four bird prefabs; each one gets a number text appended as a child in BuildSectionUI.
	/// </summary>
	private GameObject m_greenbirdPrefabs;private GameObject m_yellowbirdPrefabs;private GameObject m_bluebirdPrefabs;private GameObject m_pinkbirdPrefabs;

	// Private Fields
	private List<GameObject>m_listBird = new List<GameObject>();
	/// <summary>
	/// Per-test numbers indexed by m_currentTest: m_listCount is green's, m_listCount1 blue's,
	/// m_listCount2 pink's and m_listCount3 yellow's.
	/// </summary>
	private List<int>m_listCount = new List<int>();private List<int>m_listCount1 = new List<int>();private List<int>m_listCount2 = new List<int>();private List<int>m_listCount3 = new List<int>();
	/// <summary>
	/// The eight grid positions built by Pos; the slot lists below hold indices into this list.
	/// </summary>
	private List<Vector2>m_listVec = new List<Vector2>();
	/// <summary>
	/// Per-test grid slots: m_listVecCount places green, m_listVecCount1 pink, m_listVecCount2
	/// yellow and m_listVecCount3 blue.
	/// </summary>
	private List<int>m_listVecCount = new List<int>();private List<int>m_listVecCount1 = new List<int>();private List<int>m_listVecCount2 = new List<int>();private List<int>m_listVecCount3 = new List<int>();

	/// <summary>
	/// Scratch values for the draws in InitGameVariables, which stores them per test; 100 is only
	/// their starting value and the value NewTest resets them to.
	/// </summary>
	private int m_birdNumber0 = 100;private int m_birdNumber1 = 100;private int m_birdNumber2 = 100;private int m_birdNumber3 = 100;private int m_e = 100;private int m_f = 100;
	private int m_birdSlot0 = 100;private int m_birdSlot1 = 100;private int m_birdSlot2 = 100;private int m_birdSlot3 = 100;private int m_ee = 100;private int m_ff = 100;
	/// <summary>
	/// Number of tests in the section; it sizes the per-test lists and is the denominator of the
	/// progress passed to the status bar.
	/// </summary>
	private int m_maxTest = 6;

	// Use this for initialization
	private void Start () {

		// Build the common UI as from the parent class 
		BuildCommonUI();
		LoadAssetBundle();
		// Must run before BuildSectionUI, because BuildSectionUI reads the per-test lists at index
		// m_currentTest and those lists are empty until this fills them.
		InitGameVariables();
		m_currentTest = 0;

		// Load the game scene after you are done
		BuildSectionUI();
		InitAllfont();
	}
		
	// Update is called once per frame
	private void Update () {
	
	}

	protected override void LoadAssetBundle(){
		// Initialize Prefabs
		m_backPrefabs = p_assetBundle.LoadAsset<GameObject>("back");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("text");
		m_wirePrefabs = p_assetBundle.LoadAsset<GameObject>("wire");
		m_greenbirdPrefabs = p_assetBundle.LoadAsset<GameObject>("greenbird");
		m_pinkbirdPrefabs = p_assetBundle.LoadAsset<GameObject>("pinkbird"); 
		m_yellowbirdPrefabs = p_assetBundle.LoadAsset<GameObject>("yellowbird");
		m_bluebirdPrefabs = p_assetBundle.LoadAsset<GameObject>("bluebird");
		m_back1Prefabs = p_assetBundle.LoadAsset<GameObject>("bj111");
	}

	protected override void InitGameVariables(){
		// Initialize your game parameters and stuff here (Starting Positions, Paths, Colours, Targets)
		m_currentLevel = GameController.Instance.currentLevel;
		// Starting position of the player marker; PassY and PassN later move it to the bottom
		// left.
		p_player.transform.position = new Vector2(-3.72f,7.99f);

		// Fills the grid before any slot is drawn; each slot index in 0..7 points into the eight
		// cells it adds.
		Pos();

		// Draws every test's data once, so RedoCurrentTest and NewTest rebuild a test with the
		// same numbers and cells.
		for(int i = 0;i < m_maxTest;i++){
			do{
				// Random.Range with int bounds excludes the upper bound, so each number is in
				// 10..998. The loop below redraws all four until every pair differs.
				m_birdNumber0 = UnityEngine.Random.Range(10,999);
				m_birdNumber1 = UnityEngine.Random.Range(10,999);
				m_birdNumber2 = UnityEngine.Random.Range(10,999);
				m_birdNumber3 = UnityEngine.Random.Range(10,999);
				
			}while(m_birdNumber0 == m_birdNumber1 || m_birdNumber2 == m_birdNumber3 || m_birdNumber1 == m_birdNumber3 || m_birdNumber0 == m_birdNumber3 || m_birdNumber0 == m_birdNumber2 || m_birdNumber1 == m_birdNumber2);

			m_listCount.Add(m_birdNumber0);
			m_listCount1.Add(m_birdNumber1);
			m_listCount2.Add(m_birdNumber2);
			m_listCount3.Add(m_birdNumber3);

			do{
				// Slots are drawn in 0..7 and must be pairwise distinct, so no two birds share a
				// grid cell.
				m_birdSlot0 = UnityEngine.Random.Range(0, 8);
				m_birdSlot1 = UnityEngine.Random.Range(0, 8);
				m_birdSlot2 = UnityEngine.Random.Range(0, 8);
				m_birdSlot3 = UnityEngine.Random.Range(0, 8);
				
			}while(m_birdSlot0 == m_birdSlot1 || m_birdSlot0 == m_birdSlot2 || m_birdSlot0 == m_birdSlot3 || m_birdSlot1 == m_birdSlot2 || m_birdSlot1 == m_birdSlot3 || m_birdSlot2 == m_birdSlot3);
			m_listVecCount.Add(m_birdSlot0);
			m_listVecCount1.Add(m_birdSlot1);
			m_listVecCount2.Add(m_birdSlot2);
			m_listVecCount3.Add(m_birdSlot3);
			
		}
	}

	private void Pos(){
		// Columns are x = -4.5, -1.5, 1.5, 4.5 (7.5 exceeds 6.5) and rows are y = -0.45, 2.55
		// (5.55 exceeds 3.74), giving eight cells. Column is the outer loop, so index 1 is (-4.5,
		// 2.55) and index 7 is (4.5, 2.55).
		for(float j = -4.5f;j <= 6.5f;j+=3f){
			for(float i = -0.45f; i <= 3.74f;i+=3f){
				m_listVec.Add(new Vector2(j,i));
			}
		}
	}

	// Imports and inits the images
	protected override void BuildSectionUI () {
		// Sets the font on the text prefab before the six texts below are instantiated from it, so
		// every copy carries the font.
		InitAllfont();
		p_beaconLeft.transform.position = new Vector2(-12f,0f);
		m_back = Instantiate(m_backPrefabs,new Vector2(0f,0f),Quaternion.Euler(0f,0f,0f));
		// Objects placed at (100,100) are parked off-screen until a submit chain moves them into
		// view.
		m_wire = Instantiate(m_wirePrefabs,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
		m_back1 = Instantiate(m_back1Prefabs,new Vector2(0f,6f),Quaternion.Euler(0f,0f,0f));
		// Sorting order 50 draws this overlay above the birds and wires, which use orders between
		// 9 and 15.
		m_back1.GetComponent<SpriteRenderer>().sortingOrder = 50;

		m_text1 = Instantiate(m_textPrefabs,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
		m_text2 = Instantiate(m_textPrefabs,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
		m_text3 = Instantiate(m_textPrefabs,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
		m_text4 = Instantiate(m_textPrefabs,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
		m_text5 = Instantiate(m_textPrefabs,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
		m_text6 = Instantiate(m_textPrefabs,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));

		// Only texts 1 to 4 carry numbers; texts 5 and 6 stay empty until MoveWord2 or MoveWord5
		// reassigns those fields.
		m_text1.GetComponent<TextMesh>().text = m_listCount[m_currentTest].ToString();
		m_text2.GetComponent<TextMesh>().text = m_listCount1[m_currentTest].ToString();
		m_text3.GetComponent<TextMesh>().text = m_listCount2[m_currentTest].ToString();
		m_text4.GetComponent<TextMesh>().text = m_listCount3[m_currentTest].ToString();

		m_wire1 = Instantiate(m_wirePrefabs,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
		// Flips child 1 of the second wire horizontally, so wire1 mirrors wire for the green and
		// blue birds.
		m_wire1.transform.GetChild(1).transform.localScale = new Vector3(-1f,1f,1f);

		m_greenbird = Instantiate(m_greenbirdPrefabs,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
		// Assigning the parent appends the text as the bird's last child, and the rest of the
		// class reads the number as GetChild(6). The text sits 1 unit left of child 2 on green and
		// yellow and 1 unit right on blue and pink, and that side later decides the outcome of a
		// tap.
		m_text1.transform.parent = m_greenbird.transform; m_text1.transform.position = new Vector2(m_greenbird.transform.GetChild(2).transform.position.x - 1f,m_greenbird.transform.GetChild(2).transform.position.y+0.32f);
		m_text1.GetComponent<TextMesh>().color = new Color32(158,151,142,255);m_text1.GetComponent<TextMesh>().fontSize = 60;
		// m_listBird ends up in the order green, blue, pink, yellow; the loop at the end of this
		// method depends on that order.
		m_listBird.Add(m_greenbird);

		m_bluebird = Instantiate(m_bluebirdPrefabs,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
		m_text2.transform.parent = m_bluebird.transform;  m_text2.transform.position = new Vector2(m_bluebird.transform.GetChild(2).transform.position.x + 1f,m_bluebird.transform.GetChild(2).transform.position.y+0.29f);
		m_text2.GetComponent<TextMesh>().color = new Color32(158,151,142,255);m_text2.GetComponent<TextMesh>().fontSize = 60;
		m_listBird.Add(m_bluebird);

		m_pinkbird = Instantiate(m_pinkbirdPrefabs,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
		m_text3.transform.parent = m_pinkbird.transform; m_text3.transform.position = new Vector2(m_pinkbird.transform.GetChild(2).transform.position.x + 1f,m_pinkbird.transform.GetChild(2).transform.position.y+0.27f);
		m_text3.GetComponent<TextMesh>().color = new Color32(158,151,142,255);m_text3.GetComponent<TextMesh>().fontSize = 60;
		m_listBird.Add(m_pinkbird);

		m_yellowbird = Instantiate(m_yellowbirdPrefabs,new Vector2(100f,100f),Quaternion.Euler(0f,0f,0f));
		m_text4.transform.parent = m_yellowbird.transform; m_text4.transform.position = new Vector2(m_yellowbird.transform.GetChild(2).transform.position.x - 1f,m_yellowbird.transform.GetChild(2).transform.position.y+0.31f);
		m_text4.GetComponent<TextMesh>().color = new Color32(158,151,142,255);m_text4.GetComponent<TextMesh>().fontSize = 60;
		m_listBird.Add(m_yellowbird);

		// The original sprite colours are captured here, before the loop below greys every bird,
		// so that hover and press can restore each bird's own colour.
		m_color1 = m_greenbird.transform.GetChild(2).GetComponent<SpriteRenderer>().color;
		m_color2 = m_bluebird.transform.GetChild(2).GetComponent<SpriteRenderer>().color;
		m_color3 = m_pinkbird.transform.GetChild(2).GetComponent<SpriteRenderer>().color;
		m_color4 = m_yellowbird.transform.GetChild(2).GetComponent<SpriteRenderer>().color;

		// Because the four slots differ, the four birds land on four different cells, for example
		// slots 0 and 7 put birds at (-4.5,-0.45) and (4.5,2.55).
		m_greenbird.transform.position = m_listVec[m_listVecCount[m_currentTest]];
		m_pinkbird.transform.position = m_listVec[m_listVecCount1[m_currentTest]];
		m_yellowbird.transform.position = m_listVec[m_listVecCount2[m_currentTest]];
		m_bluebird.transform.position = m_listVec[m_listVecCount3[m_currentTest]];

		for(int i = 0; i < m_listBird.Count; i++){
			m_listBird[i].transform.GetChild(2).GetComponent<SpriteRenderer>().color = new Color32(158,151,142,255);
			m_listBird[i].transform.GetChild(3).GetComponent<SpriteRenderer>().color = new Color32(158,151,142,255);
			// With four birds, indices 0 and 1 (green, blue) keep only child 2 visible and indices
			// 2 and 3 (pink, yellow) keep only child 3. The submit chains move exactly those
			// visible sprites.
			if(i < m_listBird.Count/2){
				m_listBird[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
			}else{
				m_listBird[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
			}
			
		}

	}

	// Reset the current test
	private void RedoCurrentTest(){
		// m_currentTest is not changed, so the rebuilt test shows the same numbers in the same
		// cells.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void iOSMouseActions(GameObject sender,string eventString){
		// Birds are told apart by the first three characters of the object name.
		string Name = sender.name.Substring(0,3);
		if(Name == "gre" || Name == "blu" || Name == "pin" || Name == "yel"){
			// On tablet, a press only highlights: it greys all birds and then colours the pressed
			// bird's two sprites and number with its captured colour.
			if (eventString == "down") {
				m_obj = sender;
				m_enter = true;
				for(int i = 0; i < m_listBird.Count; i++){
					m_listBird[i].transform.GetChild(2).GetComponent<SpriteRenderer>().color = new Color32(158,151,142,255);
					m_listBird[i].transform.GetChild(3).GetComponent<SpriteRenderer>().color = new Color32(158,151,142,255);
					m_listBird[i].transform.GetChild(6).GetComponent<TextMesh>().color = new Color32(158,151,142,255);
				}
				if(Name == "gre"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color1;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color1;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color1;
					
				}else if(Name == "blu"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color2;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color2;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color2;
				}else if(Name == "pin"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color3;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color3;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color3;
				}else if(Name == "yel"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color4;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color4;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color4;
				}
			
			}
			
			// A release counts as a tap only when it happens on the bird recorded at press. It
			// locks input through m_duringAnimation until SSS or NewTest clears the lock.
			if (eventString == "up" && sender == m_obj) {
				m_duringAnimation = true;
				m_click += 1;
				if(Name == "gre"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color1;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color1;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color1;
				}else if(Name == "blu"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color2;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color2;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color2;
				}else if(Name == "pin"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color3;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color3;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color3;
				}else if(Name == "yel"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color4;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color4;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color4;
				}

				// Green and blue use wire1 and child 2, through SubmitBird1; pink and yellow use
				// wire and child 3, through SubmitBird.
				if(Name == "gre" || Name == "blu"){
					m_gameobj = m_obj;
					SubmitBird1();
				}else if(Name == "pin" || Name == "yel"){
					m_gameobj = m_obj;
					SubmitBird();

				} 
			
			}

			// Leaving the pressed bird cancels the tap: every bird goes back to grey and the
			// recorded bird is cleared, so the later release no longer matches.
			if (eventString == "exit" && sender == m_obj) {
				m_enter = false;
				for(int i = 0; i < m_listBird.Count; i++){
					m_listBird[i].transform.GetChild(2).GetComponent<SpriteRenderer>().color = new Color32(158,151,142,255);
					m_listBird[i].transform.GetChild(3).GetComponent<SpriteRenderer>().color = new Color32(158,151,142,255);
					m_listBird[i].transform.GetChild(6).GetComponent<TextMesh>().color = new Color32(158,151,142,255);
				}
				m_obj = null;
			}

			StartAnimation();
		}
	}

	protected override void MouseActions (GameObject sender, string eventString) {   //eventString include"blur enter   down   up   exit"
		// Also drops events for the redo button and status bar while a chain runs, because this
		// check comes before every other branch.
		if (m_duringAnimation) {
			return;   // Precaution , so that no mouse events get accepted while an animation is taking place
		}
		// Need to call/leave this line in!
		base.MouseActions(sender,eventString);
		// The base call may set p_blocked, and in that case nothing below runs.
		if (p_blocked) {
			return;
		}

		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}
		// Saftey net: if sender has the top level StatusBar as parent, just ignore it and leave function
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		// Tablet input goes through press and release pairing; the desktop path below uses hover
		// and single clicks.
		if(ResourceManager.Instance.isTablet){
			iOSMouseActions(sender,eventString);
			return;
		}
		string Name = sender.name.Substring(0,3);
		if(Name == "gre" || Name == "blu" || Name == "pin" || Name == "yel"){
			// On desktop every event from a bird updates m_obj, so the bird last hovered is the
			// one a click submits.
			m_obj = sender;

			// Hover shows one bird in colour at a time by greying all of them first.
			if (eventString == "enter") {
				for(int i = 0; i < m_listBird.Count; i++){
					m_listBird[i].transform.GetChild(2).GetComponent<SpriteRenderer>().color = new Color32(158,151,142,255);
					m_listBird[i].transform.GetChild(3).GetComponent<SpriteRenderer>().color = new Color32(158,151,142,255);
					m_listBird[i].transform.GetChild(6).GetComponent<TextMesh>().color = new Color32(158,151,142,255);
				}
				if(Name == "gre"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color1;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color1;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color1;
					
				}else if(Name == "blu"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color2;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color2;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color2;
				}else if(Name == "pin"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color3;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color3;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color3;
				}else if(Name == "yel"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color4;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color4;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color4;
				}
			}
			
			// On desktop a single mouse down submits at once and locks input until SSS or NewTest
			// unlocks it.
			if (eventString == "down") {
				m_duringAnimation = true;
				m_click += 1;
				if(Name == "gre"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color1;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color1;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color1;
				}else if(Name == "blu"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color2;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color2;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color2;
				}else if(Name == "pin"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color3;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color3;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color3;
				}else if(Name == "yel"){
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().color = m_color4;
					m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().color = m_color4;
					m_obj.transform.GetChild(6).GetComponent<TextMesh>().color = m_color4;
				}

				if(Name == "gre" || Name == "blu"){
					SubmitBird1();
				}else if(Name == "pin" || Name == "yel"){
					SubmitBird();
				}
				
				
			
			}

			// Leaving a bird on desktop only greys every bird again; m_obj keeps the bird.
			if (eventString == "exit") {
				for(int i = 0; i < m_listBird.Count; i++){
					m_listBird[i].transform.GetChild(2).GetComponent<SpriteRenderer>().color = new Color32(158,151,142,255);
					m_listBird[i].transform.GetChild(3).GetComponent<SpriteRenderer>().color = new Color32(158,151,142,255);
					m_listBird[i].transform.GetChild(6).GetComponent<TextMesh>().color = new Color32(158,151,142,255);
				}
			}

			StartAnimation();
		}
	}

	private void SubmitBird(){
		m_wire.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
		// Compares the number's x with the visible sprite (child 3) to choose where the wire
		// drops. The same comparison in MoveWord picks the branch that lets the bird fly off.
		if(m_obj.transform.GetChild(6).transform.position.x < m_obj.transform.GetChild(3).transform.position.x){
			m_wire.transform.position = new Vector2(m_obj.transform.position.x,7f);
		}else{
			m_wire.transform.position = new Vector2(m_obj.transform.position.x-1.8f,7f);
		}
		// Drops the wire from y=7 to 1 unit above the bird at 4 units per second. A bird at y=2.55
		// stops the wire at 3.55, so the drop of 3.45 units takes about 0.86 s before MoveWord
		// runs.
		iTween.MoveTo(m_wire.gameObject,
		              iTween.Hash(
						"y",m_obj.transform.position.y +1f,
						"speed",4,
						"easetype",iTween.EaseType.linear,
						"oncomplete","MoveWord",
						"oncompletetarget",gameObject
						));
	}

	private void MoveWord(){
		// These sorting orders layer the wire parts at 9 and 10 under the bird's sprites at 12
		// while the pieces are moved onto the wire.
		m_wire.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 9;
		m_wire.transform.GetChild(3).GetComponent<SpriteRenderer>().sortingOrder = 10;
		m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().sortingOrder = 12;
		m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 12;

		// Number left of the sprite: the number and sprite are both pulled onto the wire and
		// MoveWord1 flies the bird away. Otherwise the number only rises to the wire's height and
		// MoveWord2 drops it.
		if(m_obj.transform.GetChild(6).transform.position.x < m_obj.transform.GetChild(3).transform.position.x){
			iTween.MoveTo(m_obj.transform.GetChild(6).gameObject,
			              iTween.Hash(
			              		"x",m_wire.transform.GetChild(1).transform.position.x-0.5f,"y",m_wire.transform.GetChild(1).transform.position.y,
			              		"time",0.8f,
			              		"easetype",iTween.EaseType.linear
			              		));
			// Only this tween has a callback; both tweens take 0.8 s, so the number has also
			// arrived when MoveWord1 or MoveWord2 runs.
			iTween.MoveTo(m_obj.transform.GetChild(3).gameObject,
			              iTween.Hash(
			              		"x",m_wire.transform.GetChild(3).transform.position.x,"y",m_wire.transform.GetChild(3).transform.position.y,
			              		"time",0.8f,
			              		"easetype",iTween.EaseType.linear,
			              		"oncomplete","MoveWord1",
			              		"oncompletetarget",gameObject
			              		));
		}else{
			iTween.MoveTo(m_obj.transform.GetChild(6).gameObject,
			              iTween.Hash(
			              		"y",m_wire.transform.GetChild(1).transform.position.y,
			              		"time",0.8f,
			              		"easetype",iTween.EaseType.linear
			              		));
			iTween.MoveTo(m_obj.transform.GetChild(3).gameObject,
			              iTween.Hash(
			              		"x",m_wire.transform.GetChild(3).transform.position.x,"y",m_wire.transform.GetChild(3).transform.position.y,
			              		"time",0.8f,
			              		"easetype",iTween.EaseType.linear,
			              		"oncomplete","MoveWord2",
			              		"oncompletetarget",gameObject
			              		));
		}
	}

	private void MoveWord2(){
		// Detaching keeps the number's world position, so it falls from where it stopped beside
		// the wire.
		m_text5 = m_obj.transform.GetChild(6).gameObject;
		m_text5.transform.position = new Vector2(m_obj.transform.GetChild(6).gameObject.transform.position.x, m_obj.transform.GetChild(6).gameObject.transform.position.y);
		m_text5.transform.parent = null;
		m_text5.GetComponent<TextMesh>().color =  new Color32(255,0,0,255);
		// The middle beacon is placed under the falling number at y=-2 so the number drops past it
		// to y=-4.5.
		p_beaconMiddle.transform.transform.position = new Vector2(m_text5.transform.position.x,-2f);
		iTween.MoveTo(m_text5,
		              iTween.Hash(
					"y",-4.5f,
					"speed",5f,
					"easetype",iTween.EaseType.linear,
					"oncomplete","PassN",
					"oncompletetarget",gameObject
					));
	}
	private void MoveWord1(){
		// The number and sprite are reparented onto the wire before the wire is parked at
		// (100,100), so they leave the screen together with it.
		m_obj.transform.GetChild(6).gameObject.transform.parent = m_wire.transform;
		m_obj.transform.GetChild(3).gameObject.transform.parent = m_wire.transform;
		m_wire.transform.position = new Vector2(100f,100f);
		// Raises the bird's remaining two sprites to order 15 so they are drawn above everything
		// but the overlay while the bird flies.
		m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;
		m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 15;
		// No time or speed is given, so iTween's default duration applies; SSS runs on arrival at
		// (10,10).
		iTween.MoveTo(m_obj,
		              iTween.Hash(
					"x",10,"y",10,
					"easetype",iTween.EaseType.linear,
					"oncomplete","SSS",
					"oncompletetarget",gameObject
					));
	}
	private void SubmitBird1(){
		// Mirror of SubmitBird for green and blue: here the number must be right of child 2, and
		// the wire shifts +1.5 instead of -1.8 otherwise.
		if(m_obj.transform.GetChild(6).transform.position.x > m_obj.transform.GetChild(2).transform.position.x){
			m_wire1.transform.position = new Vector2(m_obj.transform.position.x,7f);
		}else{
			m_wire1.transform.position = new Vector2(m_obj.transform.position.x+1.5f,7f);
		}
		// Hides wire1's child 3, the counterpart of the child 2 that SubmitBird hides on wire.
		m_wire1.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
		iTween.MoveTo(m_wire1.gameObject,
		              iTween.Hash(
					"y",m_obj.transform.position.y +1f,
					"speed",4f,
					"easetype",iTween.EaseType.linear,
					"oncomplete","MoveWord3",
					"oncompletetarget",gameObject
					));
	}

	private void MoveWord3(){
		m_wire1.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 9;
		m_wire1.transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 10;
		m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().sortingOrder = 12;
		m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 12;

		// Number right of child 2, as placed for blue, goes to MoveWord4 and the fly-off. Number
		// left of it, as placed for green, goes to MoveWord5 and the fall.
		if(m_obj.transform.GetChild(6).transform.position.x > m_obj.transform.GetChild(2).transform.position.x){
			iTween.MoveTo(m_obj.transform.GetChild(6).gameObject,
			              iTween.Hash(
					"x",m_wire1.transform.GetChild(1).transform.position.x+0.3f,"y",m_wire1.transform.GetChild(1).transform.position.y,
					"time",0.8f,
					"easetype",iTween.EaseType.linear
					));
			iTween.MoveTo(m_obj.transform.GetChild(2).gameObject,
			              iTween.Hash(
					"x",m_wire1.transform.GetChild(2).transform.position.x,"y",m_wire1.transform.GetChild(2).transform.position.y,
					"time",0.8f,
					"easetype",iTween.EaseType.linear,
					"oncomplete","MoveWord4",
					"oncompletetarget",gameObject
					));
		}else{
			iTween.MoveTo(m_obj.transform.GetChild(6).gameObject,
			              iTween.Hash(
					"y",m_wire1.transform.GetChild(1).transform.position.y,
					"time",0.8f,
					"easetype",iTween.EaseType.linear
					));
			iTween.MoveTo(m_obj.transform.GetChild(2).gameObject,
			              iTween.Hash(
					"x",m_wire1.transform.GetChild(2).transform.position.x,"y",m_wire1.transform.GetChild(2).transform.position.y,
					"time",0.8f,
					"easetype",iTween.EaseType.linear,
					"oncomplete","MoveWord5",
					"oncompletetarget",gameObject
					));
		}
	}
	/// <summary>
	/// Same as MoveWord2, but the number falls to y=-4 instead of -4.5.
	/// </summary>
	private void MoveWord5(){
		m_text6 = m_obj.transform.GetChild(6).gameObject;
		m_text6.transform.position = new Vector2(m_obj.transform.GetChild(6).gameObject.transform.position.x, m_obj.transform.GetChild(6).gameObject.transform.position.y);
		m_text6.transform.parent = null;
		m_text6.GetComponent<TextMesh>().color =  new Color32(255,0,0,255);
		p_beaconMiddle.transform.transform.position = new Vector2(m_text6.transform.position.x,-2f);
		iTween.MoveTo(m_text6,
		              iTween.Hash(
					"y",-4,
					"speed",5f,
					"easetype",iTween.EaseType.linear,
					"oncomplete","PassN",
					"oncompletetarget",gameObject
					));
	}

	private void MoveWord4(){
		// Moves the number and child 2 onto wire1, then parks wire1 off-screen with them.
		m_obj.transform.GetChild(6).gameObject.transform.parent = m_wire1.transform;
		m_obj.transform.GetChild(2).gameObject.transform.parent = m_wire1.transform;
		m_wire1.transform.position = new Vector2(100f,100f);
		m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;
		m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 15;
		iTween.MoveTo(m_obj,
		              iTween.Hash(
					"x",10,
					"y",10,
					"easetype",iTween.EaseType.linear,
					"oncomplete","SSS",
					"oncompletetarget",gameObject
					));
	}

	private void SSS(){
		// Removing the bird keeps it out of later greying loops and out of the off-screen sweep
		// below.
		m_listBird.Remove(m_obj);
		// More than seven children is taken to mean the wire now holds a bird's number and sprite.
		// They were appended number first then sprite, so they are read as indices 6
		// (MeshRenderer) and 7 (SpriteRenderer). m_wire is checked before m_wire1.
		if(m_wire.transform.childCount>7){
			m_wire.transform.GetChild(6).GetComponent<MeshRenderer>().enabled = false;
			m_wire.transform.GetChild(7).GetComponent<SpriteRenderer>().enabled = false;
		}else if(m_wire1.transform.childCount>7){
			m_wire1.transform.GetChild(6).GetComponent<MeshRenderer>().enabled = false;
			m_wire1.transform.GetChild(7).GetComponent<SpriteRenderer>().enabled = false;
		}

		// When this is the second tap of the test, the birds still listed are parked at
		// (-100,-100) and the test passes. Otherwise input unlocks for the next tap.
		if(m_click == 2){
			for(int i = 0;i < m_listBird.Count;i++){
				m_listBird[i].transform.position = new Vector2(-100f,-100f);
			}
			PassY();
		}
		else{
			m_duringAnimation = false;
		}
	}

	

	// Used to initialize the font
	private void InitAllfont() {

		// Sets font, matching material and bold style on the prefab itself, so only texts
		// instantiated afterwards pick them up.
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
		m_textPrefabs.GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
	}

	// Destroy all the objects and create a new test, reset logged mouse actions
	protected override void NewTest () {
		// Destroy on a field that no longer holds an object is skipped, as with m_text5 and
		// m_text6 when no number has fallen.
		Destroy(m_text1);
		Destroy(m_text2);
		Destroy(m_text3);
		Destroy(m_text4);
		Destroy(m_text5);
		Destroy(m_text6);
		Destroy(m_back1);
		Destroy(m_back);
		Destroy(m_wire);
		Destroy(m_wire1);
		Destroy(m_greenbird);
		Destroy(m_yellowbird);
		Destroy(m_bluebird);
		Destroy(m_pinkbird);
		// Clears the list as well as destroying its entries, so BuildSectionUI starts again from
		// four birds in the expected order.
		DesstroyList(m_listBird);

		m_birdNumber0 = 100; m_birdNumber1 = 100; m_birdNumber2 = 100; m_birdNumber3 = 100;
		m_e = 100; m_f = 100;
		m_birdSlot0 = 100; m_birdSlot1 = 100; m_birdSlot2 = 100; m_birdSlot3 = 100;
		m_ee = 100; m_ff = 100;
		// Resetting the tap count and the animation lock makes the rebuilt test accept input
		// again.
		m_click = 0;
		m_enter = false;

		m_duringAnimation = false;
		// Build the new sceme
		BuildSectionUI();
		// BuildSectionUI uses the current m_currentTest, so after a success this shows the next
		// test's numbers and cells.
		ChangeiOSConfirmButton(false);
	}

	private void DesstroyList(List<GameObject>list){
		for(int i = 0;i < list.Count;i++){
			Destroy(list[i]);
		}
		list.Clear();
	}

	// What happens when you failed a test: animation + sound and so on..
	private void UpdatePlayerOnFailure () {
		base.UpdatePlayerOnFailure();
	}

	// Animations + sounds for your successes could come here
	private void StartAnimation () {
	
	}

	// This function is called after the animation is complete (hook it up at the end of the animation you want to wait for)
	private void Finish () {

		if (m_currentTestIsCorrect) {

			m_currentTest++;
			// Progress is the fraction of tests passed; after the first pass m_currentTest is 1
			// and p = 1/6 ≈ 0.167.
			float p = (float)m_currentTest / (float)m_maxTest;
			// update the player and the local status bar
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(p);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();

		}


	}

	// wait a tiny bit after you failed a test before the test is closed (you need to update the player and status bar for it to make sense to wait)
	IEnumerator WaitOnFailure () {
		// Holds for one second before OnTestFinished closes the test.
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}

	private void PassY(){
		// PassY and PassN differ only in where they put the player marker and in the result flag
		// they pass to Finish.
		p_player.transform.position = new Vector2(-8.62f,-4f);
		m_currentTestIsCorrect = true;
		Finish();
	}
	private void PassN(){
		p_player.transform.position = new Vector2(-9f,-4f);
		m_currentTestIsCorrect = false;
		Finish();
	}
}
