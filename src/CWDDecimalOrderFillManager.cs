/*
 * Runs a bar-ordering exercise over seven rounds, each showing four bars on even levels or five on
 * odd levels, with lengths proportional to random values; the player clicks the number labels to
 * stack the bars from shortest at the bottom to longest. InitGameVariables draws every round's
 * values, colours and offsets up front, and BuildSectionUI lays out the current round from them.
 * MouseActions routes clicks through MouseDown and Click into the iTween callback chain MoveRect,
 * MoveRectDown and, for a wrong order, ToFInish. m_duringAnimation blocks input while a tween
 * runs, m_MoveRect tracks the top of the stack, and m_currentTestIsCorrect decides in Finish
 * whether the round counter advances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CWDDecimalOrderFillManager : SectionManager {

		/// <summary>
		/// Marker object created once and kept across rounds; its children "0".."4" are moved in
		/// BuildSectionUI and used as tip-over pivots in MoveRectDown.
		/// </summary>
		GameObject				m_greedRect;
		/// <summary>
		/// Root of one round's bars and buttons; destroying it in NewTest removes all of them at
		/// once.
		/// </summary>
		GameObject				m_parent;
		/// <summary>
		/// On tablets, the object highlighted by the last "down" event, which the next "up"
		/// activates.
		/// </summary>
		GameObject 				m_iosClickObj;
		List<GameObject>		m_Rect = new List<GameObject>();
		List<GameObject>		m_clickRectArray = new List<GameObject>();
		/// <summary>
		/// Bars placed out of order during the current round, in click order; MoveRectDown and
		/// ToFInish compare the last two.
		/// </summary>
		List<GameObject>		m_error = new List<GameObject>();
		int						m_currentTest;
		int						m_maxTest = 7;
		bool					m_currentTestIsCorrect;
		bool					m_duringAnimation;
		/// <summary>
		/// Current round's values sorted ascending; the last entry is the maximum that every bar
		/// length is scaled against.
		/// </summary>
		List<int>				m_recordNum = new List<int>();
		int						m_currentLevel;
		/// <summary>
		/// Per round and per bar integer value, displayed divided by 10 on levels 0 and 1 and by
		/// 100 on levels 2 and 3.
		/// </summary>
		int[][]					m_Num;//current test Num for rect
		/// <summary>
		/// Per round and per bar index into the three seven-entry palettes below; indices within
		/// one round are distinct.
		/// </summary>
		int[][]					m_color;
		/// <summary>
		/// For one palette index, m_color1 holds the main shade, m_color2 the light shade and
		/// m_color3 the dark shade.
		/// </summary>
		Color[]					m_color1;
		Color[]					m_color2;
		Color[]					m_color3;
		/// <summary>
		/// Bars clicked this round; the round ends when this reaches the bar count.
		/// </summary>
		int						m_clickNum;
		/// <summary>
		/// Name, that is the ascending rank, of the bar currently on top of the stack; empty before
		/// the first placement.
		/// </summary>
		string					m_MoveRect;
		/// <summary>
		/// Per round and per bar horizontal offset in [-2, 2], added to the base x of -4.
		/// </summary>
		float[][]				m_posX;
		GameObject 				m_greedRectPrefab;
		GameObject 				m_rectPrefab;
		GameObject 				m_numButtonPrefab;
		GameObject				m_BK;

		/// <summary>
		/// Order matters: InitGameVariables reads m_BK loaded by LoadAssetBundle, and
		/// BuildSectionUI reads the arrays InitGameVariables fills, indexed by m_currentTest.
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
		#region utility functions
		/// <summary>
		/// Assigns the default Chinese font and its material to the TextMesh of the loaded prefabs,
		/// so every instance made from them afterwards renders text with that font.
		/// </summary>
		protected override void LoadAssetBundle(){
				Font font = ResourceManager.Instance.defaultChineseFont;
				
				m_greedRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_LvRect");
				
				m_rectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_Rect");
				m_rectPrefab.transform.Find("text").GetComponent<TextMesh> ().font = font;
				m_rectPrefab.transform.Find("text").GetComponent<MeshRenderer> ().material = font.material;
				
				m_numButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_NumButton");
				m_numButtonPrefab.transform.Find("text").GetComponent<TextMesh> ().font = font;
				m_numButtonPrefab.transform.Find("text").GetComponent<MeshRenderer> ().material = font.material;

				m_BK = p_assetBundle.LoadAsset<GameObject> ("Section3_BK");
		}

		/// <summary>
		/// Generates all seven rounds in advance, so redoing a round rebuilds it with the same
		/// values, colours and offsets.
		/// </summary>
		protected override void InitGameVariables(){
				m_currentLevel = GameController.Instance.currentLevel;

				m_Num = new int[m_maxTest][];
				m_color = new int[m_maxTest][];
				m_posX = new float[m_maxTest][];
				
				m_color1 = new Color[7];
				m_color2 = new Color[7];
				m_color3 = new Color[7];
				m_color1 [0] = Color.red;
				m_color2 [0] = new Color32 (255, 130, 130, 255);
				m_color3 [0] = new Color32 (210, 0, 0, 255);
				
				m_color1 [1] = new Color32 (255, 0, 190, 255);
				m_color2 [1] = new Color32 (255, 130, 224, 255);
				m_color3 [1] = new Color32 (210, 4, 162, 255);
				
				m_color1 [2] = new Color32 (174, 0, 255, 255);
				m_color2 [2] = new Color32 (218, 140, 255, 255);
				m_color3 [2] = new Color32 (150, 0, 217, 255);
				
				m_color1 [3] = new Color32 (0, 138, 255, 255);
				m_color2 [3] = new Color32 (130, 198, 255, 255);
				m_color3 [3] = new Color32 (0, 117, 217, 255);
				
				m_color1 [4] = new Color32 (56, 215, 7, 255);
				m_color2 [4] = new Color32 (157, 235, 133, 255);
				m_color3 [4] = new Color32 (48, 183, 6, 255);
				
				m_color1 [5] = new Color32 (255, 246, 0, 255);
				m_color2 [5] = new Color32 (255, 251, 130, 255);
				m_color3 [5] = new Color32 (218, 209, 0, 255);
				
				m_color1 [6] = new Color32 (255, 156, 0, 255);
				m_color2 [6] = new Color32 (255, 206, 130, 255);
				m_color3 [6] = new Color32 (218, 133, 0, 255);

				// Picks a palette index per bar by redrawing: when the new index equals an earlier
				// one, j is decremented so the same slot is drawn again.
				for (int i = 0; i<m_maxTest; i++){
						m_color [i] = new int[m_currentLevel % 2 == 0 ? 4 : 5];
						for (int j =0; j < (m_currentLevel % 2 == 0 ? 4 : 5); j++){
								m_color [i] [j] = Random.Range (0, 7);
								if (j > 0){
										for (int k = 0; k < j; k++){
												if (m_color [i] [j] == m_color [i] [k]){
														j --;
												}
										}
								}
						}
				}
				
				for (int i = 0; i<m_maxTest; i++){
						m_Num[i] = new int[m_currentLevel % 2 == 0 ? 4 : 5];
						m_posX [i] = new float[m_currentLevel % 2 == 0 ? 4 : 5];
						// Random.Range with int arguments excludes the upper bound, so both error
						// slots fall in 1..3 with four bars or 1..4 with five, never slot 0, which
						// lets them read the previous bar's value; rectCorr is redrawn until it
						// differs from both.
						int rectError = Random.Range (1,m_currentLevel % 2 == 0 ? 4 : 5);
						int rectError2 = Random.Range (1,m_currentLevel % 2 == 0 ? 4 : 5);
						int rectCorr = Random.Range (0,m_currentLevel % 2 == 0 ? 4 : 5);
						while (rectError == rectCorr || rectError2 ==rectCorr ){
								rectCorr = Random.Range (0,m_currentLevel % 2 == 0 ? 4 : 5);
						}
						for (int j = 0; j < (m_currentLevel % 2 == 0 ? 4 : 5); j++){
								// Ordinary bars get a multiple of ten from 10 to 90; an error slot
								// takes the previous bar's tens plus 1..9, e.g. a previous 40
								// gives 41..49, so it lands close to its neighbour. Levels 0 and 2
								// use one error slot, levels 1 and 3 use two.
								if ( m_currentLevel < 2 ){//1.0   0.1
										m_Num [i] [j] = Random.Range (10, 100);
										if (m_currentLevel == 0 ){//1.0
												if (rectError == j){
														m_Num [i] [j] = ((m_Num [i] [j-1] / 10) * 10) + Random.Range (1,10);
												} else{
														m_Num [i] [j] = (m_Num [i] [j] / 10) * 10;
												}
										} else {//0.1
												if (rectError == j){
														m_Num [i] [j] =  ((m_Num [i] [j-1] / 10) * 10)+ Random.Range (1,10);
												} else if (rectError2 == j){
														m_Num [i] [j] = ((m_Num [i] [j-1] / 10) * 10) + Random.Range (1,10);
												} else{
														m_Num [i] [j] = (m_Num [i] [j] / 10) * 10;
												}
										}
								} else {//10-1  1-0.1
										m_Num [i] [j] = Random.Range (10, 100);
										// On levels 2 and 3 slot rectCorr is set to 100, which
										// survives the rounding below and displays as 1.
										if (m_currentLevel == 2 ){//10-1
								if (rectCorr == j ){
									m_Num [i] [j] = 100;
								}
												if (rectError == j){
														m_Num [i] [j] =((m_Num [i] [j-1] /10)*10) + Random.Range (1,10);
												} else{
														m_Num [i] [j] = (m_Num [i] [j] / 10) * 10;
												}
										} else {//1-0.1
								if (rectCorr == j ){
									m_Num [i] [j] = 100;
								}
												if (rectError == j){
														m_Num [i] [j] = ((m_Num [i] [j-1] /10)*10) + Random.Range (1,10);
												} else if (rectError2 == j ){
														m_Num [i] [j] = ((m_Num [i] [j-1] /10)*10) + Random.Range (1,10);
												} else{
														m_Num [i] [j] = (m_Num [i] [j] / 10) * 10;
												}
										}
								}
								// A value equal to an earlier one in the round steps j back so the
								// slot is redrawn; values in a round stay distinct, which the rank
								// names given in BuildSectionUI rely on.
								if ( j > 0 ){
										for (int k = 0; k < j; k ++){
												if (m_Num [i] [j] == m_Num [i] [k]){
														j --;
												}
										}
								}
								// Float Random.Range gives a magnitude in [0, 2], and a coin flip
								// picks the sign.
								m_posX [i] [j] = Random.Range (0, 2f);
								if (Random.Range (0, 10) < 5){
										m_posX [i] [j] = -m_posX [i] [j];
								}
						}
				}
				
				m_currentTestIsCorrect = true;

				GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
		}

		protected override void BuildSectionUI(){
				m_parent = new GameObject ("Parend");
				// Copies the round's values and exchange-sorts them ascending: 30, 70, 41, 20
				// becomes 20, 30, 41, 70.
				for (int i = 0; i < (m_currentLevel % 2 == 0 ? 4 : 5); i++){
						m_recordNum.Add (m_Num [m_currentTest] [i]);
				}
				for (int i = 0; i<m_recordNum.Count; i++){
						for (int j = i+1; j<m_recordNum.Count; j ++){
								if (m_recordNum [i] > m_recordNum[j]){
										int temp = m_recordNum[j];
										m_recordNum[j] = m_recordNum[i];
										m_recordNum[i] = temp;
								}
						}
				}

				for (int i = 0; i<(m_currentLevel % 2 == 0 ? 4 : 5); i++){
						m_Rect.Add (Instantiate (m_rectPrefab));
						
						// Bar length is value over the round maximum, so the longest bar has scale
						// 1; in the example above 41 scales to about 0.586.
						m_Rect [i].transform.Find ("M").localScale = new Vector3 ((float)m_Num[m_currentTest][i] / (float)m_recordNum[m_recordNum.Count-1], 1, 1);
						// Each bar is named by its rank in ascending order, "0" being the
						// shortest; MoveRectDown and the marker placement below parse these names.
						for (int j = 0; j < m_recordNum.Count; j ++){
								if (m_Num[m_currentTest][i] == m_recordNum[j]){
										m_Rect [i].name = j.ToString ();
								}
						}
						if (m_currentLevel < 2){
								m_Rect [i].transform.Find ("M").gameObject.AddComponent<BoxCollider2D>();
								m_Rect [i].transform.Find ("M").gameObject.AddComponent<OnMouseAction>();
						}
						
						// Bars start one unit apart downward from y 3.5 in generation order,
						// shifted by the round's offsets.
						m_Rect [i].transform.position = new Vector3 (-4 + m_posX [m_currentTest] [i], 3.5f - i * 1.0f, 0);
						
						m_Rect [i].transform.Find ("M").GetComponent<SpriteRenderer> ().color = m_color1 [m_color [m_currentTest] [i]];
						m_Rect [i].transform.Find ("R").GetComponent<SpriteRenderer> ().color = m_color3 [m_color [m_currentTest] [i]];
						m_Rect [i].transform.Find ("MP").GetComponent<SpriteRenderer> ().color = m_color2 [m_color [m_currentTest] [i]];
						m_Rect [i].transform.Find ("LMUP").GetComponent<SpriteRenderer> ().color = m_color2 [m_color [m_currentTest] [i]];
						m_Rect [i].transform.Find ("RMUP").GetComponent<SpriteRenderer> ().color = m_color2 [m_color [m_currentTest] [i]];
						
						
						// Scales MP so that, starting at its local offset, it covers the rest of
						// M's width; R and RMUP are then placed at MP's right end.
						float mpSize = (m_Rect [i].transform.Find ("M").GetComponent<Renderer> ().bounds.size.x - m_Rect [i].transform.Find ("MP").localPosition.x) / m_Rect [i].transform.Find ("MP").GetComponent<Renderer> ().bounds.size.x;
						m_Rect [i].transform.Find ("MP").localScale = new Vector3 (mpSize, 1.02f, 1);
						
						m_Rect [i].transform.Find ("R").transform.position = new Vector3 (m_Rect [i].transform.Find ("MP").position.x + m_Rect [i].transform.Find ("MP").GetComponent<Renderer> ().bounds.size.x + m_Rect [i].transform.Find ("R").GetComponent<Renderer> ().bounds.size.x, m_Rect [i].transform.Find ("R").transform.position.y, 0);
						m_Rect [i].transform.Find ("RMUP").transform.position = new Vector3 (m_Rect [i].transform.Find ("MP").position.x + m_Rect [i].transform.Find ("MP").GetComponent<Renderer> ().bounds.size.x, m_Rect [i].transform.Find ("RMUP").transform.position.y, 0);
						
						
						m_Rect [i].transform.Find ("text").gameObject.SetActive (true);
						m_Rect [i].transform.Find ("text").position = new Vector3 (m_Rect [i].transform.Find ("M").position.x + m_Rect [i].transform.Find ("M").GetComponent<Renderer> ().bounds.size.x/2, m_Rect [i].transform.Find ("M").position.y, 0);
						
						// Example: value 47 shows as 4.7 on levels 0 and 1, and value 100 shows as
						// 1 on levels 2 and 3.
						float num = ((float)m_Num [m_currentTest] [i]) / (m_currentLevel<2 ? 10.0f : 100.0f);
						m_Rect [i].transform.Find ("text").GetComponent<TextMesh> ().text = num.ToString ();
						m_Rect [i].transform.Find ("text").SetParent (m_Rect [i].transform.Find ("M"));
						
						// The number button sits at the top centre of M and becomes a child of the
						// bar root, which MouseDown relies on to reach M through the button's
						// parent.
						GameObject numButton = Instantiate (m_numButtonPrefab);
						numButton.transform.position = new Vector3 (m_Rect [i].transform.Find ("M").position.x + m_Rect [i].transform.Find ("M").GetComponent<Renderer> ().bounds.size.x/2, m_Rect [i].transform.Find ("M").position.y + m_Rect [i].transform.Find ("M").GetComponent<Renderer> ().bounds.size.y /2, 0 );
						
						numButton.name = "button";
						numButton.transform.Find ("text").GetComponent<TextMesh> ().text = num.ToString ();
						
						// M, MP, R and LMUP stay hidden until MouseDown shows them; RMUP moves
						// under MP so it appears together with it.
						m_Rect [i].transform.Find ("M").gameObject.SetActive (false);
						m_Rect [i].transform.Find ("MP").gameObject.SetActive (false);
						m_Rect [i].transform.Find ("R").gameObject.SetActive (false);
						m_Rect [i].transform.Find ("RMUP").gameObject.SetActive (true);
						m_Rect [i].transform.Find ("LMUP").gameObject.SetActive (false);
						m_Rect [i].transform.Find ("RMUP").SetParent (m_Rect [i].transform.Find ("MP"));
						numButton.transform.SetParent (m_Rect [i].transform);
						
						numButton.AddComponent<OnMouseAction>();
						numButton.AddComponent<BoxCollider2D>();
						
						m_Rect [i].transform.SetParent (m_parent.transform);
				}
				m_MoveRect = string.Empty;
				m_clickNum = 0;
				
				// Created only once; it survives NewTest because it is not a child of m_parent.
				if (!m_greedRect){
						m_greedRect = Instantiate (m_greedRectPrefab);
				}
				List<GameObject> greedRect = new List<GameObject> ();
				
				// The list holds the marker children in descending name order, so index r
				// addresses child "3" minus r on even levels and "4" minus r on odd levels; each
				// is moved to -3.85 plus the M width of the bar ranked r, and -3.85 is also the x
				// that bars are moved to when stacked.
				if (m_currentLevel%2 != 0 ){
						greedRect.Add (m_greedRect.transform.Find ("4").gameObject);
				}
				greedRect.Add (m_greedRect.transform.Find ("3").gameObject);
				greedRect.Add (m_greedRect.transform.Find ("2").gameObject);
				greedRect.Add (m_greedRect.transform.Find ("1").gameObject);
				greedRect.Add (m_greedRect.transform.Find ("0").gameObject);
				for (int i = 0; i < m_Rect.Count; i++){
						if (m_Rect [i].name == "0"){
								greedRect [0].transform.position = new Vector3 (-3.85f + m_Rect [i].transform.Find ("M").GetComponent<Renderer> ().bounds.size.x, greedRect [0].transform.position.y, 0);
						}
						if (m_Rect [i].name == "1"){
								greedRect [1].transform.position = new Vector3 (-3.85f + m_Rect [i].transform.Find ("M").GetComponent<Renderer> ().bounds.size.x, greedRect [1].transform.position.y, 0);
						}
						if (m_Rect [i].name == "2"){
								greedRect [2].transform.position = new Vector3 (-3.85f + m_Rect [i].transform.Find ("M").GetComponent<Renderer> ().bounds.size.x, greedRect [2].transform.position.y, 0);
						}
						if (m_Rect [i].name == "3"){
								greedRect [3].transform.position = new Vector3 (-3.85f + m_Rect [i].transform.Find ("M").GetComponent<Renderer> ().bounds.size.x, greedRect [3].transform.position.y, 0);
						}
						if (m_Rect [i].name == "4"){
								greedRect [4].transform.position = new Vector3 (-3.85f + m_Rect [i].transform.Find ("M").GetComponent<Renderer> ().bounds.size.x, greedRect [4].transform.position.y, 0);
						}
				}
				
				// Resets correctness on every build; RedoCurrentTest sets it back to false
				// afterwards.
				m_currentTestIsCorrect = true;
				p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0f);
				p_player.transform.position = new Vector3 (-7.0f, -1.7f, 0);
				p_player.GetComponent<SpriteRenderer> ().sortingOrder = 100;
		}

		protected override void MouseActions(GameObject sender, string eventString){
				
				// Any input, redo included, is ignored while a bar is moving.
				if (m_duringAnimation) {
						return;
				}
				base.MouseActions(sender,eventString);
				if (p_blocked) {
						return;
				}
				if (sender == p_redo && eventString == "down" && !m_duringAnimation){
						RedoCurrentTest();
				}
				// Status bar children get only the base class handling.
				if (sender.transform.parent == p_statusBar.transform) {
						return;
				}
				// On tablets "down" highlights the touched object, "exit" on that same object
				// clears it, and "up" activates whatever is still highlighted, so sliding off
				// before lifting cancels the click; the confirm button is excluded.
				if (ResourceManager.Instance.isTablet) {
						if (sender != p_iOSConfirmButton) {
								if (eventString == "down") {
										if (m_iosClickObj) {
												MouseExit(m_iosClickObj);
										}
										MouseEnter (sender);
										m_iosClickObj = sender;
								}
								if (eventString == "exit") {
										if (m_iosClickObj && sender == m_iosClickObj) {
												MouseExit (m_iosClickObj);
												m_iosClickObj = null;
										}
								}
								if (eventString == "up") {
										if (m_iosClickObj) {
												MouseDown (m_iosClickObj);
												m_iosClickObj = null;
										}
								}
						}
				} else {
						if (eventString == "enter") {
								MouseEnter(sender);
						} else if (eventString == "exit") {
								MouseExit (sender);
						} else if (eventString == "down") {
								MouseDown (sender);
						}
				}
		}

		/// <summary>
		/// Receives a number button: hides it and shows its bar's M, MP, R and LMUP, then removes
		/// the click components from M so the bar cannot be clicked again.
		/// </summary>
		void MouseDown(GameObject sender){
				
				// m_duringAnimation stays set until MoveRectDown clears it, blocking clicks during
				// the half-second delay and the move.
				m_clickNum++;
				m_duringAnimation = true;
				sender.SetActive (false);
				sender = sender.transform.parent.Find ("M").gameObject;
				sender.SetActive (true);
				sender.transform.parent.Find ("MP").gameObject.SetActive (true);
				sender.transform.parent.Find ("R").gameObject.SetActive (true);
				sender.transform.parent.Find ("LMUP").gameObject.SetActive (true);
				
				Destroy (sender.GetComponent<OnMouseAction>());
				Destroy (sender.GetComponent<BoxCollider2D>());
				
				// Each part's sorting order rises by one so the moving bar draws above bars still
				// in place.
				SpriteRenderer temp = sender.GetComponent<SpriteRenderer>();
				temp.sortingOrder += 1;
				
				SpriteRenderer tempRP = sender.transform.parent.Find("MP").GetComponent<SpriteRenderer>();
				tempRP.sortingOrder += 1;
				
				SpriteRenderer tempR = sender.transform.parent.Find("R").GetComponent<SpriteRenderer>();
				tempR.sortingOrder += 1;
				
				SpriteRenderer tempM = sender.transform.parent.Find ("MP").Find("RMUP").GetComponent<SpriteRenderer>();
				tempM.sortingOrder += 1;
				
				SpriteRenderer tempL = sender.transform.parent.Find ("LMUP").GetComponent<SpriteRenderer>();
				tempL.sortingOrder += 1;
				
				Click(sender);
		}

		/// <summary>
		/// Highlighting toggles an "enter" child, which every clickable object must have.
		/// </summary>
		void MouseEnter(GameObject sender){
				sender.transform.Find("enter").gameObject.SetActive (true);
		}
		
		void MouseExit(GameObject sender){
				sender.transform.Find("enter").gameObject.SetActive (false);
		}

		protected override void NewTest(){
				
				// Destroying m_parent removes every bar and button of the round; the lists must be
				// cleared because BuildSectionUI appends to them and indexes them from 0.
				Destroy (m_parent);
				
				m_Rect.Clear ();
				m_recordNum.Clear ();
				m_clickRectArray.Clear ();
				m_error.Clear ();
				
				BuildSectionUI ();
				m_duringAnimation = false;
		}
		
		void RedoCurrentTest(){
				if (ResourceManager.Instance.isTablet) {
						ChangeiOSConfirmButton(false);
				}
				// Redo marks the round as failed after rebuilding it (BuildSectionUI resets the
				// flag), so the round does not advance.
				NewTest ();
				m_currentTestIsCorrect = false;
		}

		/// <summary>
		/// Moves the beacon to a fixed position before the base failure handling runs.
		/// </summary>
		void UpdatePlayerOnFailure(){
				p_beaconMiddle.transform.position = new Vector3 (-3.35f, 0, 0);
				base.UpdatePlayerOnFailure();
		}

		void Finish(){
				p_player.SetActive (true);
				
				if (m_currentTestIsCorrect) {
						m_currentTest ++;
						
						// Only a correct round advances m_currentTest; progress is rounds done
						// over seven, e.g. 3/7, about 0.43, after the third.
						float percentage = (float)m_currentTest / (float)m_maxTest;
						UpdatePlayerOnSuccess ();
						UpdateStatusBarOnSuccess (percentage);
				} else {
						UpdatePlayerOnFailure ();
						UpdateStatusBarOnFailure ();
				}
		}

		/// <summary>
		/// Tweens the manager's own object with no target position, acting as a half-second delay
		/// before MoveRect receives the bar root.
		/// </summary>
		void Click(GameObject sender){
				iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f,
				                                        "oncomplete", "MoveRect",
				                                        "onCompleteTarget", gameObject,
				                                        "oncompleteparams", sender.transform.parent.gameObject));
		}
		
		void MoveRect(GameObject T){
				// The condition reduces to m_MoveRect being 4 or more: for "4", -1.86 - (3-5)*0.54
				// = -0.78 > -1.1, so the bar goes straight to MoveRectDown; for "3", -1.32 fails
				// and the bar first slides to (-3.85, -1.1) for 0.5 s. Both sides of the level
				// test give -1.1.
				if (m_MoveRect != string.Empty && ((-1.86f - (3-(int.Parse (m_MoveRect)+1))*0.54f) >((m_currentLevel%2 == 0 )? -1.1f : -1.1f ))){
						MoveRectDown(T);
				}else{
						iTween.MoveTo (T, iTween.Hash ("x", -3.85f, 
						                               "y", (m_currentLevel%2 == 0 )? -1.1f : -1.1f,
						                               "easeType", "linear",
						                               "time", 0.5,
						                               "oncomplete", "MoveRectDown",
						                               "onCompleteTarget", gameObject,
						                               "oncompleteparams", T));
				}
		}

		void MoveRectDown (GameObject T ){
				
				// Unlocks input; later branches lock it again when the round ends or a bar tips.
				m_duringAnimation = false;
				
				// && binds tighter than ||: the placement is wrong if it is the first one and not
				// rank 0, or if it is not exactly one rank above the top bar.
				if (m_MoveRect == string.Empty && T.name != "0" || m_MoveRect != string.Empty && (int.Parse (T.name) - int.Parse(m_MoveRect)) != 1){
						m_currentTestIsCorrect = false;
				}
				
				// A bar ranked above the top goes to its own slot at y = -2.97 - 0.54*(bar count -
				// 1 - rank), so with four bars rank 0 lands at -4.59 and rank 3 at -2.97; its
				// sorting order is rank*2+3, with rank raised by one on even levels.
				if (m_MoveRect == string.Empty || int.Parse (T.name) > int.Parse(m_MoveRect)){
						int renderQueue = int.Parse (T.name);
						if (m_currentLevel%2 == 0){
								renderQueue ++;
						}
						
						T.transform.Find ("M").GetComponent<SpriteRenderer>().sortingOrder = renderQueue * 2 + 3;
						T.transform.Find ("MP").GetComponent<SpriteRenderer>().sortingOrder = renderQueue * 2 + 3;
						T.transform.Find ("R").GetComponent<SpriteRenderer>().sortingOrder = renderQueue * 2 + 3;
						T.transform.Find ("MP").Find ("RMUP").GetComponent<SpriteRenderer>().sortingOrder = renderQueue * 2 + 3;
						T.transform.Find ("LMUP").GetComponent<SpriteRenderer>().sortingOrder = renderQueue * 2 + 3;
						
						if (T.name == "0"){
								
								iTween.MoveTo (T, iTween.Hash ("x", -3.85f, "y", -2.97f - (0.54f * ((m_currentLevel%2 == 0) ? 3 : 4)), "easeType", "linear", "time", 0.5));	
						}
						if (T.name == "1"){
								iTween.MoveTo (T, iTween.Hash ("x", -3.85f, "y", -2.97f - (0.54f * ((m_currentLevel%2 == 0) ? 2 : 3)), "easeType", "linear", "time", 0.5));
						} 
						if (T.name == "2"){
								iTween.MoveTo (T, iTween.Hash ("x", -3.85f, "y", -2.97f - (0.54f * ((m_currentLevel%2 == 0) ? 1 : 2)), "easeType", "linear", "time", 0.5));
						}
						if (T.name == "3"){
								iTween.MoveTo (T, iTween.Hash ("x", -3.85f, "y", -2.97f - (0.54f * ((m_currentLevel%2 == 0) ? 0 : 1)), "easeType", "linear", "time", 0.5));
						}
						if (T.name == "4"){
								iTween.MoveTo (T, iTween.Hash ("x", -3.85f, "y", -2.97f, "easeType", "linear", "time", 0.5));
						}
						m_MoveRect = T.name;
				}else{
						// A bar not above the top goes into the slot just above the top bar, drawn
						// two orders above it, and becomes the new top: with four bars and top "1"
						// it lands at -2.97 - 0.54*(3-2) = -3.51 and m_MoveRect becomes "2".
						int renderQueue = int.Parse(m_MoveRect);
						if (m_currentLevel%2 == 0 ){
								renderQueue++;
						}
						m_currentTestIsCorrect = false;
						T.transform.Find ("M").GetComponent<SpriteRenderer>().sortingOrder = renderQueue * 2 + 5;
						T.transform.Find ("MP").GetComponent<SpriteRenderer>().sortingOrder = renderQueue * 2 + 5;
						T.transform.Find ("R").GetComponent<SpriteRenderer>().sortingOrder = renderQueue * 2 + 5;
						T.transform.Find ("MP").Find ("RMUP").GetComponent<SpriteRenderer>().sortingOrder = renderQueue * 2 + 5;
						T.transform.Find ("LMUP").GetComponent<SpriteRenderer>().sortingOrder = renderQueue * 2 + 5;
						
						iTween.MoveTo (T, iTween.Hash ("x", -3.85f, "y", -2.97f - (0.54f * ((m_currentLevel%2 == 0 ? 3:4) - (int.Parse(m_MoveRect) + 1))), "easeType", "linear", "time", 0.5));
						m_MoveRect = ((int.Parse(m_MoveRect) + 1)).ToString();	
				}
				
				// While the round is still correct, only the last click ends it, after a
				// half-second delay; otherwise the next click is awaited.
				if (m_currentTestIsCorrect){
						if (m_clickNum == (m_currentLevel%2 == 0 ? 4 : 5) ){
								m_duringAnimation = true;
								iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
						}
				}else{
						// Maps the bar's rank to the marker child used as its pivot: on even
						// levels 1 and 3 swap, on odd levels 1 and 4 swap and 2 and 3 swap; rank
						// 0, and rank 2 on even levels, keep their own name.
						int temp = int.Parse (T.name);
						if (m_currentLevel%2 == 0){
								if (temp == 3){
										temp = 1;
								}else if (temp == 1){
										temp = 3;
								}
						}
						else {
								if (temp == 1){
										temp = 4;
								} else if (temp == 3){
										temp = 2;
								} else if (temp == 2){
										temp = 3;
								} else if (temp == 4){
										temp = 1;
								}
						}
						m_error.Add (T);
						if (m_clickNum == (m_currentLevel%2 == 0 ? 4 : 5) ){
								m_duringAnimation = true;
								iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
						} else {
								// When the bar root is more than half of M's width from the marker
								// in x, the root x plus M's width passes the marker, and this is
								// not the second-to-last click, the bar tips only if there are
								// fewer than two errors or the last two error ranks differ by more
								// than 1; either way the method returns here.
								if (Mathf.Abs (m_greedRect.transform.Find (temp.ToString ()).transform.position.x - T.transform.position.x) > T.transform.Find ("M").GetComponent<Renderer> ().bounds.size.x/2 ){
										if ((T.transform.position.x + T.transform.Find ("M").GetComponent<Renderer>().bounds.size.x) > m_greedRect.transform.Find(temp.ToString()).transform.position.x ){
												if (m_clickNum != (m_currentLevel % 2 == 0 ? 3: 4)){
														if (m_clickNum == (m_currentLevel % 2 == 0 ? 4 : 5)){
																m_duringAnimation = true;
																iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
														}else if(m_error.Count < 2 || ((m_error.Count > 1) && ((int.Parse(m_error[m_error.Count-1].name) - int.Parse (m_error[m_error.Count-2].name) > 1)))){
																m_duringAnimation = true;
																StartCoroutine(ToFInish(T,temp));
														}
														return;
												}
										}
								}
								// Otherwise, including on the second-to-last click, the bar tips
								// whenever its root is more than half of M's width from the
								// marker.
								if (Mathf.Abs (m_greedRect.transform.Find(temp.ToString()).transform.position.x - T.transform.position.x) > T.transform.Find ("M").GetComponent<Renderer>().bounds.size.x/2){
										StartCoroutine (ToFInish(T,temp));
								}
						}
				}
		}
		
		IEnumerator ToFInish(GameObject T, int temp)
		{
				// 0.51 s lets the 0.5 s MoveTo started in MoveRectDown finish before positions are
				// read.
				yield return new WaitForSeconds(0.51f);
				
				// If the newest error bar sits less than one unit above the previous one, nothing
				// tips and input is unlocked so the player can continue.
				if (m_error.Count > 1){
						if (m_error[m_error.Count -1].transform.position.y - m_error [m_error.Count -2].transform.position.y < 1 ){
								m_duringAnimation = false;
								yield break;
						}
				}
				m_duringAnimation = true;
				// Takes the angle in degrees of the vector from the marker to the bar's position
				// after a 0.54 drop; the bar drops and rotates to 180 plus that angle plus 1.08
				// degrees, and Finish follows after 0.5 s.
				Vector3 targetVect = new Vector3 (T.transform.position.x, T.transform.position.y -0.54f,0) - m_greedRect.transform.Find (temp.ToString()).position;
				targetVect.Normalize();
				float rotZ = Mathf.Atan2(targetVect.y, targetVect.x) * Mathf.Rad2Deg;
				
				iTween.MoveTo (T, iTween.Hash ("y", T.transform.position.y - 0.54f, "easeType", "linear", "time", 0.5));
				iTween.RotateTo(T, iTween.Hash("z", (180 + rotZ) + 1.08f , "easeType", "linear", "time", 0.5));
				iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
		}
		
		/// <summary>
		/// Inserts one comma before the last three digits: 12345 gives "12,345" (12, then 3, 4, 5),
		/// values under 1000 are unchanged, and 1234567 gives "1234,567".
		/// </summary>
		string IntToString(int T){
				if (T >= 1000){
						return (T/1000).ToString () + ","+ (T % 1000 /100).ToString () +  (T%100/10).ToString () + (T%10).ToString ();
				}else{
						return T.ToString();
				}
		}
		#endregion
}
