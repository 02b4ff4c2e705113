/*
 * Runs a counting round in which the player picks the die whose count matches a finger picture.
 * Start loads prefabs from the bundle, draws a target count and a picture variant for every test,
 * then builds the scene. On level 0 a cloud fades in over the finger; on other levels the finger
 * is shown on a card that flips to its back. After that intro the dice fade in and become
 * clickable. MouseActions highlights dice cumulatively and, on a pick, keeps the chosen dice as
 * squares, then runs CorrectAnimation or ErrorAnimation (turning the card back first off level 0).
 * Both end in Finish, and NewTest tears the scene down and rebuilds it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SubitizingFingerAndDiceManager : SectionManager{

	private GameObject m_greenGround;
	private GameObject m_dice;
	private GameObject m_blueFinger;
	private GameObject m_greenSquare;
	private GameObject m_pinkSquare;
	private GameObject m_cloud;
	private GameObject m_parent;
	private GameObject m_diceParent;
	private GameObject m_squareParent;
	private GameObject m_pointParent;

	private GameObject m_bgForMenu;

	private GameObject m_iosObj;
	/// <summary>
	/// Die last entered on a tablet, which the confirm button commits; Unity's bool conversion
	/// treats it as false until it is set.
	/// </summary>
	private GameObject m_iosClick;

	private GameObject m_greenGroundPrefab;
	private GameObject m_dicePrefab;
	private GameObject m_blueFingerPrefab;
	private GameObject m_cloudPrefab;
	private GameObject m_cloud1Prefab;
	private GameObject m_greenSquarePrefab;
	private GameObject m_pinkSquarePrefab;
	private Sprite m_BGPrefab;

	private GameObject m_bgForMenuPrefab;

	/// <summary>
	/// Children of the dice object in hierarchy order. Index 0 is handled on its own in
	/// MouseActions, and picking index i keeps dice 1 through i on screen.
	/// </summary>
	List<GameObject> m_diceList = new List<GameObject>();
	List<GameObject> m_showFingerList = new List<GameObject>();
	/// <summary>
	/// Dice kept after a pick (dice 1 through i), later moved onto the finger's marker children;
	/// its Count is the number of squares the player chose.
	/// </summary>
	List<GameObject> m_squareList = new List<GameObject>();
	List<GameObject> m_greenSquareList = new List<GameObject>();
	List<GameObject> m_birdList = new List<GameObject>();
	List<GameObject> m_pointList = new List<GameObject>();

	/// <summary>
	/// Index into both per-test arrays; only Finish increments it, so redo and failures replay the
	/// same entry.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Sizes both per-test arrays and is the divisor of the progress fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Set once a pick is accepted; MouseActions ignores every event until NewTest clears it.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;
	/// <summary>
	/// Target count per test; each value names a child of the blue finger prefab.
	/// </summary>
	private int[] m_blueFingerNum;
	/// <summary>
	/// Variant index per test, naming a grandchild under that count's child.
	/// </summary>
	private int[] m_randomNumForBlue;
	private int m_fingerNum;
	private GameObject m_confirmedResult;
	private int m_confirmTemp;
	/// <summary>
	/// True while the intro or result animations run; it blocks redo and the return, info and gold
	/// buttons.
	/// </summary>
	private bool m_controlRodo;



	void Start () {

		BuildCommonUI ();

		// Must come before InitGameVariables, which counts children of m_blueFingerPrefab.
		LoadAssetBundle ();
		LoadFont ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	protected override void LoadAssetBundle(){
		
		m_greenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("GreenGround");
		
		m_dicePrefab =  p_assetBundle.LoadAsset<GameObject>("Dice");
		
		m_blueFingerPrefab = p_assetBundle.LoadAsset<GameObject>("BlueFinger");
		
		m_cloudPrefab = p_assetBundle.LoadAsset<GameObject>("Cloud");
		
		m_cloud1Prefab = p_assetBundle.LoadAsset<GameObject>("Cloud1");
		
		m_greenSquarePrefab =  p_assetBundle.LoadAsset<GameObject>("GreenSquare");
		
		m_pinkSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Square");
		
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("Bg_ForMenu");
		
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ("Bg_Section1");
		
	}

	protected void LoadFont(){
		Font MyFont = ResourceManager.Instance.defaultChineseFont;
	}

	protected override void InitGameVariables(){
		
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_blueFingerNum = new int[m_maxTest];
		
		m_randomNumForBlue = new int[m_maxTest];
		
		// Fills one count and one variant per test, redrawing a slot whenever it repeats its
		// neighbour.
		for(int i = 0; i < m_maxTest; i++)
		{
			
			// Integer Random.Range excludes its upper bound: levels 0 and 2+ draw 0 to 5, and
			// level 1 draws 0 to 3.
			if (m_currentLevel == 0){
				
				m_blueFingerNum[i] = UnityEngine.Random.Range (0, 6);
				
			}else if(m_currentLevel == 1){
				
				m_blueFingerNum[i] = UnityEngine.Random.Range (0, 4);
				
			}else{
				
				m_blueFingerNum[i] = UnityEngine.Random.Range (0, 6);
				
			}
			
			// The variant is drawn among the children of the prefab child named after the count;
			// if "3" has four children, the draw is 0 to 3.
			m_randomNumForBlue[i] = UnityEngine.Random.Range (0, m_blueFingerPrefab.transform.Find (m_blueFingerNum[i].ToString()).childCount);
			
			if(i != 0)
			{
				// A count equal to the previous test's steps i back, so both count and variant are
				// redrawn; neighbouring tests never share a count, and because each range holds
				// several values the loop ends.
				if(m_blueFingerNum[i] == m_blueFingerNum[i - 1])
				{
					i--;
					continue;
				}
			}
		}// for
	}

	protected override void BuildSectionUI(){
		
		ChangeiOSConfirmButton (false);
		
		m_bgForMenu = Instantiate(m_bgForMenuPrefab);
		
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		
		// Copies of the background at x -16 and +16 (the right one mirrored) extend it on both
		// sides.
		GameObject LeftCover = new GameObject("LeftCover");
		LeftCover.AddComponent<SpriteRenderer>().sprite = m_BGPrefab;
		LeftCover.transform.position = new Vector3(-16.0f, 0.0f, 0.0f);
		
		GameObject RightCover = new GameObject("RightCover");
		RightCover.AddComponent<SpriteRenderer>().sprite = m_BGPrefab;
		RightCover.transform.position = new Vector3(16.0f, 0.0f, 0.0f);
		RightCover.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
		
		m_greenGround = Instantiate(m_greenGroundPrefab);
		m_greenGround.name = "GreenGround";
		
		p_player.transform.position = new Vector3(-7.0f, -3.2f, 0.0f);

		m_dice = Instantiate (m_dicePrefab);
		m_dice.name = "Dice";

		// Dice start fully transparent with collider and OnMouseAction off, so they can't be
		// picked until the intro coroutine fades them in and turns both back on.
		for (int i = 0; i < m_dicePrefab.transform.childCount; i++){
			
			m_diceList.Add(m_dice.transform.GetChild(i).gameObject);
			
			m_dice.transform.GetChild (i).GetComponent<SpriteRenderer> ().material.color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
			
			m_dice.transform.GetChild (i).GetComponent<BoxCollider2D> ().enabled = false;
			
			m_dice.transform.GetChild (i).GetComponent<OnMouseAction> ().enabled = false;
			
		}
		
		
		
		m_dice.transform.position = new Vector3 (m_dice.transform.position.x, m_dice.transform.position.y - 1.8f, 0.0f);
		
		m_blueFinger = Instantiate (m_blueFingerPrefab);
		m_blueFinger.name = "bluefinger";
		
		
		// Only the current test's variant is activated, found through names built from the two
		// per-test arrays.
		m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).Find (m_randomNumForBlue [m_currentTest].ToString()).gameObject.SetActive (true);
		m_blueFinger.transform.position = new Vector3 (m_blueFinger.transform.position.x, m_blueFinger.transform.position.y + 2.0f, 0.0f);
		
		
		if (m_currentLevel == 0) {
			
			m_cloud = Instantiate (m_cloudPrefab);
			
		} else {
			
			m_cloud = Instantiate (m_cloud1Prefab);
			
		}
		
		m_cloud.name = "Cloud";
		
		// The cloud sits exactly over the finger.
		m_cloud.transform.position = new Vector3 (m_blueFinger.transform.position.x, m_blueFinger.transform.position.y, 0.0f);
		
		// Cleared only at the end of ChangeCloudColor or TurnCard.
		m_controlRodo = true;
		
		if (m_currentLevel == 0) {
			
			// Only alpha is zeroed; the sprite keeps its colour for the fade-in.
			m_cloud.GetComponent<SpriteRenderer> ().material.color = new Vector4(m_cloud.GetComponent<SpriteRenderer> ().material.color.r, m_cloud.GetComponent<SpriteRenderer> ().material.color.g, m_cloud.GetComponent<SpriteRenderer> ().material.color.b, 0.0f);
			
			StartCoroutine(ChangeCloudColor());
			
		} else {
			
			// Parenting makes the finger turn with the cloud in TurnCard.
			m_blueFinger.transform.SetParent(m_cloud.transform);
			
			StartCoroutine(TurnCard ());
			
		}
		
		
	}


	/// <summary>
	/// Level 0 intro: after 1 s the cloud fades in over 1 s; 0.5 s into that the dice fade in over
	/// 0.5 s, and 0.5 s later (2 s after start) their colliders and OnMouseAction are enabled and
	/// m_controlRodo is cleared.
	/// </summary>
	private IEnumerator ChangeCloudColor(){

		yield return new WaitForSeconds(1.0f);
		iTween.ColorTo(m_cloud, iTween.Hash("a",1,"time",1.0f, "EaseType", "linear"));

		yield return new WaitForSeconds(0.5f);
		iTween.ColorTo(m_dice, iTween.Hash("a",1,"time",0.5f, "EaseType", "linear"));

		yield return new WaitForSeconds(0.5f);
		for (int j = 0; j < m_diceList.Count; j++){
			m_dice.transform.GetChild (j).GetComponent<BoxCollider2D> ().enabled = true;
			m_dice.transform.GetChild (j).GetComponent<OnMouseAction> ().enabled = true;
		}

		m_controlRodo = false;
	}

	/// <summary>
	/// Other levels: the finger shows for 1 s, then the card turns edge-on at -90 degrees. At that
	/// moment the finger is hidden and the Bg back shown, and the turn continues to -180 so the
	/// back faces the viewer. Dice fade and are enabled as in ChangeCloudColor, 2.5 s after start.
	/// </summary>
	private IEnumerator TurnCard(){

		yield return new WaitForSeconds(1.0f);
		iTween.RotateTo(m_cloud, iTween.Hash("y",-90, "time",0.5f, "EaseType", "linear"));

		yield return new WaitForSeconds(0.5f);
		m_blueFinger.SetActive (false);
		m_cloud.transform.Find ("Bg").gameObject.SetActive (true);
		iTween.RotateTo(m_cloud, iTween.Hash("y",-180, "time",0.5f, "EaseType", "linear"));

		yield return new WaitForSeconds(0.5f);
		iTween.ColorTo(m_dice, iTween.Hash("a",1,"time",0.5f, "EaseType", "linear"));
		
		yield return new WaitForSeconds(0.5f);
		for (int j = 0; j < m_diceList.Count; j++){
			m_dice.transform.GetChild (j).GetComponent<BoxCollider2D> ().enabled = true;
			m_dice.transform.GetChild (j).GetComponent<OnMouseAction> ().enabled = true;
		}
		
		m_controlRodo = false;
		
	}


	protected override void MouseActions(GameObject sender, string eventString) {
		
		if (m_duringAnimation) {
			return;
		}
		
		// During animations the menu buttons return before the base handler even sees them.
		if(m_controlRodo){
			
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold){
				return;
			}
		}


		base.MouseActions(sender, eventString);


		if (p_blocked){
			return;
		}

		// Redo is handled before the status-bar return below and only when no animation holds
		// m_controlRodo.
		if (sender == p_redo && eventString == "down" && !m_controlRodo) {
		
			RedoCurrentTest ();

		}

		if (sender.transform.parent == p_statusBar.transform){
			return;
		}
		


		for (int i = 0; i < m_diceList.Count; i++) {


			// Die 0 highlights only itself and adds nothing to m_squareList, so picking it means
			// zero squares.
			if (i == 0) {

				if (sender == m_diceList [i] && eventString == "enter") {

					// On tablets exit doesn't clear highlights, so entering a new die first clears
					// those left by the previous selection.
					if(m_iosClick){
						for (int j = 1; j < m_diceList.Count; j++){
							m_diceList[j].transform.Find("Blue").gameObject.SetActive(false);
						}
					}
					
					m_diceList [0].transform.Find ("Blue").gameObject.SetActive (true);


					// On tablets entering only selects; the confirm button commits.
					if (ResourceManager.Instance.isTablet){
						ChangeiOSConfirmButton (true);
						m_iosClick = sender;
					}

				}

				if (sender == m_diceList [i] && eventString == "exit" && !ResourceManager.Instance.isTablet) {

					m_diceList [0].transform.Find ("Blue").gameObject.SetActive (false);

				}
				
				// A pick is a desktop down on this die, or a tablet down on the confirm button
				// while this die is selected.
				if ((!ResourceManager.Instance.isTablet && sender == m_diceList [i] && eventString == "down") || 
				   (ResourceManager.Instance.isTablet && eventString == "down" && m_iosClick == m_diceList[i] && sender == p_iOSConfirmButton)) {

					m_duringAnimation = true;
					m_controlRodo = true;

					if (ResourceManager.Instance.isTablet){
						ChangeiOSConfirmButton(false);
						// Swaps the confirm button for the selected die so the name parse below
						// reads the die.
						sender = m_iosClick;
					}
					
					m_diceList [0].SetActive (false);

					// With i = 0 every die is hidden.
					for (int j = i + 1; j < m_diceList.Count; j++) {

						m_diceList [j].SetActive (false);
					}

					// Level 0 judges at once; other levels flip the card back first.
					if (m_currentLevel == 0) {
						// The die's name must parse as an integer, or int.Parse throws; it is
						// compared with the target count.
						if (int.Parse (sender.name) == m_blueFingerNum [m_currentTest]) {

							StartCoroutine (CorrectAnimation (sender));
						} else {

							StartCoroutine (ErrorAnimation (sender));
						}
					} else {

					
						StartCoroutine(TurnBackCard (sender));

					}



				}

			} else {

				if (sender == m_diceList [i] && eventString == "enter") {
					if(m_iosClick){
						for (int j = 0; j < m_diceList.Count; j++){
							m_diceList[j].transform.Find("Blue").gameObject.SetActive(false);
						}
					}
					// Highlight is cumulative: entering die 3 lights dice 1, 2 and 3.
					for (int j = 1; j <= i; j++) {

						m_diceList [j].transform.Find("Blue").gameObject.SetActive (true);

					}
					
					if (ResourceManager.Instance.isTablet){
						ChangeiOSConfirmButton (true);
						m_iosClick = sender;
					}

				}

				// On desktops exit clears the same range that enter lit.
				if (sender == m_diceList [i] && eventString == "exit" && !ResourceManager.Instance.isTablet) {

					for (int j = 1; j <= i; j++) {

						m_diceList [j].transform.Find("Blue").gameObject.SetActive (false);
					}

				}

				if ((!ResourceManager.Instance.isTablet && sender == m_diceList [i] && eventString == "down") || 
				   (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" && m_iosClick == m_diceList[i])) {
					m_duringAnimation = true;
					m_controlRodo = true;

					if (ResourceManager.Instance.isTablet){
						ChangeiOSConfirmButton(false);
						sender = m_iosClick;
					}

					m_diceList [0].SetActive (false);

					// Hides every die above i, keeping dice 1 through i.
					for (int j = i + 1; j < m_diceList.Count; j++) {

						m_diceList [j].SetActive (false);
					}

					// With i = 3, dice 1, 2 and 3 are added in order, so index 0 of m_squareList
					// is die 1.
					for (int j = 1; j <= i; j++) {

						m_squareList.Add (m_diceList [j]);
					}
					

					if (m_currentLevel == 0) {
						if (int.Parse (sender.name) == m_blueFingerNum [m_currentTest]) {

							StartCoroutine (CorrectAnimation (sender));
						} else {

							StartCoroutine (ErrorAnimation (sender));
						}
					} else {

						StartCoroutine(TurnBackCard (sender));

					}
				}
			}
		}// for


	}// mouse act

	/// <summary>
	/// Destroys what BuildSectionUI and the result animations created, empties the lists so indices
	/// restart at zero, resets both flags and rebuilds. m_currentTest isn't touched, so the rebuilt
	/// scene shows whichever entry Finish left.
	/// </summary>
	protected override void NewTest(){

		Destroy (m_greenGround);
		Destroy (m_cloud);
		Destroy (m_parent);
		Destroy (m_diceParent);
		Destroy (m_squareParent);
		Destroy (m_pointParent);
		Destroy (m_blueFinger);
		Destroy (m_bgForMenu);
		Destroy (m_dice);

		for (int i = 0; i < m_diceList.Count; i++){

			Destroy(m_diceList[i]);

		}
		
		for (int i=0; i< m_showFingerList.Count;i++){
			
			Destroy(m_showFingerList[i]);
			
		}
		
		for(int i=0; i<m_squareList.Count; i++)
		{
			Destroy(m_squareList[i]);
		}
		
		for(int i=0; i<m_greenSquareList.Count; i++)
		{
			Destroy(m_greenSquareList[i]);
		}
		
		for(int i=0; i<m_birdList.Count; i++)
		{
			Destroy(m_birdList[i]);
		}
		
		for(int i = 0; i < m_pointList.Count; i++)
		{
			Destroy(m_pointList[i]);
		}

		m_pointList.Clear ();
		m_diceList.Clear ();
		m_showFingerList.Clear ();
		m_squareList.Clear ();
		m_greenSquareList.Clear ();
		m_birdList.Clear ();

		m_duringAnimation = false;
		m_controlRodo = false;

		BuildSectionUI();
	}


	/// <summary>
	/// Rebuilds the same test without calling Finish, so progress and status bar don't change.
	/// </summary>
	private void RedoCurrentTest(){
		m_currentTestIsCorrect = false;
		NewTest ();
	}



	private void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure ();
	}


	/// <summary>
	/// On success the index advances before the fraction is taken: after the third success 3 / 7 ≈
	/// 0.43 goes to the status bar. On failure the index stays put.
	/// </summary>
	private void Finish(){
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float percentage = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (percentage);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	/// <summary>
	/// Waits 1 s, then hands over to the base OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds(1.0f);
		base.OnTestFinished();
	}

	/// <summary>
	/// Reverses TurnCard: turns edge-on, swaps the Bg back for the finger, turns to 0, then judges
	/// the pick like level 0 does.
	/// </summary>
	private IEnumerator TurnBackCard(GameObject m_sender){

		iTween.RotateTo (m_cloud, iTween.Hash ("y", -90, "time", 0.5f, "EaseType", "linear"));

		yield return new WaitForSeconds (0.5f);
		m_blueFinger.SetActive (true);
		m_cloud.transform.Find ("Bg").gameObject.SetActive (false);
		iTween.RotateTo (m_cloud, iTween.Hash ("y", 0, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.51f); //0.51 because there's some errors if 0.55f
		// Detached so the cloud's alpha fades in the result animations don't reach it through the
		// parent (iTween colour tweens include children by default), as on level 0 where it was
		// never parented.
		m_blueFinger.transform.parent = null;


		if(int.Parse(m_sender.name) == m_blueFingerNum [m_currentTest]){
			StartCoroutine(CorrectAnimation (m_sender));

		}else{

			StartCoroutine(ErrorAnimation (m_sender));
		}



	}

	/// <summary>
	/// Square i moves to the marker named i in the active variant and shrinks to 0.3825 over 0.5 s.
	/// Markers 0 to Count-1 must exist or Find returns null and the access throws. After a die 0
	/// pick the list is empty and only the fade runs.
	/// </summary>
	private IEnumerator CorrectAnimation(GameObject m_sender){

		for (int i = 0; i < m_squareList.Count; i++) {
			iTween.MoveTo (m_squareList[i], iTween.Hash ("position", m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).
			                                                                                                                 Find (m_randomNumForBlue [m_currentTest].ToString()).Find(i.ToString()).transform.position
			                                                                                                                 , "time", 0.5f, "EaseType", "linear"));
			iTween.ScaleTo (m_squareList[i], iTween.Hash ("x", 0.3825f,"y", 0.3825f, "time", 0.5f, "EaseType", "linear"));
		}

		yield return new WaitForSeconds (0.5f);
		iTween.ColorTo (m_cloud, iTween.Hash ("a", 0, "time", 0.5f, "EaseType", "linear"));

		// 0.6 s outlasts the 0.5 s cloud fade before Finish.
		yield return new WaitForSeconds (0.6f);
		m_currentTestIsCorrect = true;
		Finish ();
	}
	
	/// <summary>
	/// Reached only on a mismatch, so the else branch means the pick was below the target.
	/// </summary>
	private IEnumerator ErrorAnimation(GameObject m_sender){

		if (int.Parse (m_sender.name) > m_blueFingerNum [m_currentTest]) {

			// Overshoot: only as many squares as markers are placed; with 3 markers and a pick of
			// 5, squares 0 to 2 land.
			for(int i = 0; i < m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).Find (m_randomNumForBlue [m_currentTest].ToString()).childCount; i++){

				iTween.MoveTo(m_squareList[i], iTween.Hash("position", m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).
				                                           Find (m_randomNumForBlue [m_currentTest].ToString()).Find(i.ToString()).transform.position
				                                           , "time", 0.5f, "EaseType", "linear"));


				iTween.ScaleTo(m_squareList[i], iTween.Hash("x", 0.3825f, "y", 0.3825f, "time", 0.5f, "EaseType", "linear"));
			}

			yield return new WaitForSeconds (0.5f);
			iTween.ColorTo (m_cloud, iTween.Hash ("a", 0, "time", 0.5f, "EaseType", "linear"));

			yield return new WaitForSeconds (0.6f);

			// Surplus squares (3 and 4 in that example) drop to y -4, keeping their x.
			for (int i = m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).Find (m_randomNumForBlue [m_currentTest].ToString()).childCount; i < m_squareList.Count; i++) {

				iTween.MoveTo (m_squareList [i], iTween.Hash ("y", -4.0f, "time", 0.5f, "EaseType", "linear"));
			
			}
			yield return new WaitForSeconds (0.5f);
			
			
			m_currentTestIsCorrect = false;
			// The beacon goes 0.15 right of the first surplus square (square 3 in the example).
			p_beaconMiddle.transform.position = new Vector3(m_squareList [m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).
				                                                                                                            Find (m_randomNumForBlue [m_currentTest].ToString()).childCount].transform.position.x + 0.15f, 0, 0);
			
			
			
			Finish ();


		} else {

			// Undershoot: every square lands on markers 0 to Count-1.
			for(int i = 0; i < m_squareList.Count; i++){
				
				iTween.MoveTo(m_squareList[i], iTween.Hash("position", m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).Find (m_randomNumForBlue [m_currentTest].ToString()).Find(i.ToString()).transform.position
				                                           , "time", 0.5f, "EaseType", "linear"));
				
				iTween.ScaleTo(m_squareList[i], iTween.Hash("x", 0.3825f, "y", 0.3825f, "time", 0.5f, "EaseType", "linear"));
			}
			
			// Waits only when squares moved, so a die 0 pick goes straight to the blink.
			if (m_squareList.Count > 0) 
			{
				yield return new WaitForSeconds (0.55f);
			}

			// shakes
			for (int i = m_squareList.Count; i < m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).Find (m_randomNumForBlue [m_currentTest].ToString()).childCount; i++) {
				// Markers from Count upward, the ones left uncovered, go on, off after 0.3 s and
				// on again after another 0.3 s, as a blink.
				m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).Find (m_randomNumForBlue [m_currentTest].ToString()).Find(i.ToString()).gameObject.SetActive(true);
			}
			
			yield return new WaitForSeconds (0.3f);
			for (int i = m_squareList.Count; i < m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).Find (m_randomNumForBlue [m_currentTest].ToString()).childCount; i++) {
				m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).Find (m_randomNumForBlue [m_currentTest].ToString()).Find(i.ToString()).gameObject.SetActive(false);
			}

			yield return new WaitForSeconds (0.3f);
			for (int i = m_squareList.Count; i < m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).Find (m_randomNumForBlue [m_currentTest].ToString()).childCount; i++) {
				m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).Find (m_randomNumForBlue [m_currentTest].ToString()).Find(i.ToString()).gameObject.SetActive(true);
			}
			
			yield return new WaitForSeconds (0.3f);
			// cloud dissapear
			iTween.ColorTo (m_cloud, iTween.Hash ("a", 0, "time", 0.5f, "EaseType", "linear"));
			
			// finger dissapear
			for (int i = m_squareList.Count; i < m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).Find (m_randomNumForBlue [m_currentTest].ToString()).childCount; i++) {
				
				// The uncovered markers fall to y -4.5 over 0.8 s while the cloud fades.
				iTween.MoveTo (m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).Find (m_randomNumForBlue [m_currentTest].ToString()).Find(i.ToString()).gameObject, iTween.Hash ("y", -4.5f, "time", 0.8f, "EaseType", "linear"));

			}
			yield return new WaitForSeconds (0.8f);

			m_currentTestIsCorrect = false;

			// The beacon goes 0.25 right of the first uncovered marker; with 4 markers and a pick
			// of 2 that is marker "2".
			p_beaconMiddle.transform.position = new Vector3(m_blueFinger.transform.Find (m_blueFingerNum [m_currentTest].ToString()).
			                                                                                                                Find (m_randomNumForBlue [m_currentTest].ToString()).
			                                                                                                      Find(m_squareList.Count.ToString()).transform.position.x + 0.25f, 0, 0);
			
			Finish ();
		}

	}
	


}
