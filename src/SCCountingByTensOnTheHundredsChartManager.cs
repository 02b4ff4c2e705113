/*
 * Runs a counting-by-tens exercise on a hundreds chart. Six questions are drawn up front, each a
 * starting multiple of ten followed by one to four added tens depending on the level. A 10x10 grid
 * of numbered cells and an equation row are then built for the current question. A click on a cell
 * starts a coroutine that animates the count down the start cell's column, compares the clicked
 * label with the expected sum and reports success or failure to the SectionManager base.
 * m_currentTest picks the question's pair in m_listtopic, and m_duringAnimation blocks all input
 * from the moment an answer is submitted until NewTest rebuilds the board.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SCCountingByTensOnTheHundredsChartManager : SectionManager
{
		
		/// <summary>
		/// Scene objects cloned from the loaded prefabs; m_cube, m_text and m_thunder are parked at
		/// (100,100) and used as templates or moved into view later.
		/// </summary>
		GameObject m_bj,m_cube,m_wire,m_flag,m_thunder,m_border,m_table,m_text;
	
		
		/// <summary>
		/// Set from the cube's first child sprite bounds and used to lay out the grid, so they must
		/// be filled before InitCube runs.
		/// </summary>
		float m_cubeW,m_cubeH;      //内部小方块的宽高
		GameObject m_obj,m_obj2,m_enter;  //m_obj  点击的obj  m_obj2点击的对象
		
		
	List<GameObject> m_listcube = new List<GameObject>(); //内部小方块
		List<GameObject> m_listtext = new List<GameObject>(); //题目显示
		List<GameObject> m_listtext1 = new List<GameObject>();
		/// <summary>
		/// Two entries per question: index 2n is the start value for question n and 2n+1 is always
		/// 10, so six questions give twelve entries.
		/// </summary>
		List<int> m_listtopic = new List<int>();  //存放数字
		
	int m_maxTest = 6;  //关卡数
		/// <summary>
		/// Each m_lastLevelNTens starts at 0, which no draw can produce, so the first draw for a
		/// level is never rejected.
		/// </summary>
		int m_level0Tens,m_lastLevel0Tens,m_level1Tens,m_lastLevel1Tens,m_level3Tens,m_lastLevel3Tens,m_level2Tens,m_lastLevel2Tens;
	
		int m_currentTest;  //当前关卡
		bool m_currentTestIsCorrect;
		/// <summary>
		/// Set when an answer is submitted and cleared only in NewTest; while true, MouseActions
		/// ignores every event.
		/// </summary>
		bool m_duringAnimation = false;
		int m_currentLevel;  //记录关卡
		
		

		GameObject m_bjPrefabs, m_cubePrefabs,m_wirePrefabs,m_flagPrefabs,m_thunderPrefabs,m_borderPrefabs,m_tablePrefabs,m_textPrefabs;
		
		/// <summary>
		/// The order matters: the prefabs must be loaded before InitAllfont sets the text prefab's
		/// font, and that font must be set before BuildSectionUI clones m_text, so every label
		/// inherits it.
		/// </summary>
		void Start ()
		{
				BuildCommonUI ();
				LoadAssetBundle ();
				InitGameVariables ();
				m_currentTest = 0;
				InitAllfont ();
				BuildSectionUI ();
		}
	
		void Update ()
		{
	
		}
	
		protected override void LoadAssetBundle ()
		{
				m_bjPrefabs = p_assetBundle.LoadAsset<GameObject> ("BG_section3_bj");
				m_cubePrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_cube");
				m_wirePrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_wire");
				m_flagPrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_flag");
				m_thunderPrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_thunder");
				m_borderPrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_border");
				m_tablePrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_table");
				m_textPrefabs = p_assetBundle.LoadAsset<GameObject> ("section3_text");
				
			
		}
	
		/// <summary>
		/// Draws all m_maxTest questions at once, so a retried question keeps its numbers.
		/// </summary>
		protected override void InitGameVariables ()
		{
				m_currentLevel = GameController.Instance.currentLevel;
				for(int i=0;i<m_maxTest;i++)
				{
						InitTopicnumber ();
	
				}
			
		}
		/// <summary>
		/// Random.Range with ints excludes the upper bound, so the start tens run 1..9, 1..8, 1..7
		/// or 1..6 for levels 0 to 3. This keeps start plus (level+1) tens at or below 100: for
		/// example 60 + 4×10 = 100 at level 3. The do-while loop keeps two consecutive questions
		/// from having the same start. Only levels 0 to 3 add any entries.
		/// </summary>
		void InitTopicnumber ()
		{
			
				if (m_currentLevel == 0) {
						do {
								m_level0Tens = Random.Range (1, 10);
	
						
						} while(m_level0Tens == m_lastLevel0Tens);

						m_lastLevel0Tens = m_level0Tens;
						m_listtopic.Add (m_lastLevel0Tens * 10);
						m_listtopic.Add (10);
	
				}
		if (m_currentLevel == 1) {
			do {
				m_level1Tens = Random.Range (1, 9);
				
				
			} while(m_level1Tens == m_lastLevel1Tens);
			
			m_lastLevel1Tens = m_level1Tens;
			m_listtopic.Add (m_lastLevel1Tens * 10);
			m_listtopic.Add (10);
			
		}
		if (m_currentLevel == 2) {
			do {
				m_level2Tens = Random.Range (1, 8);
				
				
			} while(m_level2Tens == m_lastLevel2Tens);
			
			m_lastLevel2Tens = m_level2Tens;
			m_listtopic.Add (m_lastLevel2Tens * 10);
			m_listtopic.Add (10);
			
		}
		if (m_currentLevel == 3) {
			do {
				m_level3Tens = Random.Range (1, 7);
				
				
			} while(m_level3Tens == m_lastLevel3Tens);
			
			m_lastLevel3Tens = m_level3Tens;
			m_listtopic.Add (m_lastLevel3Tens * 10);
			m_listtopic.Add (10);
			
		}
	
		}
		/// <summary>
		/// Cell i sits in column i%10 and row i/10, counting downward from the border's top-left
		/// corner with a 0.2 margin. It is labelled i+1 on child 6, so m_listcube[n-1] is the cell
		/// showing n. For example, i=23 lands in column 3, row 2 and shows 24.
		/// </summary>
		void InitCube ()
		{
				for (int i=0; i<100; i++) {
						GameObject cube = Instantiate (m_cube);
						cube.transform.position = new Vector2 (m_border.transform.position.x + m_cubeW / 2 + 0.2f + m_cubeW * (i % 10), m_border.transform.position.y - 0.2f - (m_cubeH / 2) - m_cubeH * (i / 10));
						// The "CC" prefix is how MouseActions and iOSMouseActions recognise a grid
						// cell.
						cube.name = "CC" + (i + 1) + "";
						cube.transform.GetChild (6).GetComponent<TextMesh> ().text = "" + (i + 1) + "";
						cube.transform.parent = m_border.transform;
						m_listcube.Add (cube);
						
				}
				
				
		}
		/// <summary>
		/// Builds the row "start + 10 + … + 10 =" with level+1 copies of "+10". That needs
		/// 4+level×2 slots, spaced one unit apart and shifted left by the level; level 2, for
		/// instance, uses x = -4 to 3.
		/// </summary>
		void InitTopic ()  //初始化题目
		{
				for (int i =0; i<4+m_currentLevel*2; i++) 
				{
			
						GameObject text = Instantiate (m_text);
						text.transform.position = new Vector2 (-2-m_currentLevel + i, 4.8f);
						m_listtext.Add (text);
				}
				
				// In every case the last slot, at index 3+level×2, holds "=" and stays hidden
				// until SubmitAnswer reveals it after the count animation.
				switch (m_currentLevel) 
				{
				case 0:
						m_listtext [0].GetComponent<TextMesh> ().text =""+m_listtopic [m_currentTest*2] + "";
						m_listtext [1].GetComponent<TextMesh> ().text = "+";
						m_listtext [2].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest*2 + 1] + "";
						m_listtext [3].GetComponent<TextMesh> ().text = "=";
						m_listtext [3].GetComponent<MeshRenderer> ().enabled = false;
						break;
						
				case 1:
						
						m_listtext [0].GetComponent<TextMesh> ().text ="" + m_listtopic [m_currentTest*2]+ "";
						m_listtext [1].GetComponent<TextMesh> ().text = "+";
						m_listtext [2].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest*2 + 1]+ "";
						m_listtext [3].GetComponent<TextMesh> ().text ="+";
						m_listtext [4].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest*2 + 1] + "";
						m_listtext [5].GetComponent<TextMesh> ().text ="=";
						m_listtext [5].GetComponent<MeshRenderer> ().enabled = false;
						break;
		case 2:
			
						 
			m_listtext [0].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2] + "";
						m_listtext [1].GetComponent<TextMesh> ().text = "+";
						m_listtext [2].GetComponent<TextMesh> ().text =""+ m_listtopic [m_currentTest * 2 + 1] + "";
						m_listtext [3].GetComponent<TextMesh> ().text = "+";
						m_listtext [4].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
						m_listtext [5].GetComponent<TextMesh> ().text = "+";
						m_listtext [6].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
						m_listtext [7].GetComponent<TextMesh> ().text = "=";
						m_listtext [7].GetComponent<MeshRenderer> ().enabled = false;
						break;
			
		case 3:
			m_listtext [0].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2] + "";
			m_listtext [1].GetComponent<TextMesh> ().text = "+";
			m_listtext [2].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
			m_listtext [3].GetComponent<TextMesh> ().text = "+";
			m_listtext [4].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
			m_listtext [5].GetComponent<TextMesh> ().text = "+";
			m_listtext [6].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
			m_listtext [7].GetComponent<TextMesh> ().text = "+";
			m_listtext [8].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
			m_listtext [9].GetComponent<TextMesh> ().text = "=";
			m_listtext [9].GetComponent<MeshRenderer> ().enabled = false;
			break;
				}
				
		}
		
		/// <summary>
		/// Called both at start and from NewTest, so it recreates every scene object from scratch;
		/// the cube size must be measured before InitCube and InitTopic reads m_currentTest to pick
		/// the question.
		/// </summary>
		protected override void BuildSectionUI ()
		{
				p_player.transform.position = new Vector2 (-9f, -3.8f);
				m_bj = Instantiate (m_bjPrefabs, new Vector2 (100, 100), Quaternion.identity);
				// Only the sprite of the background clone is used; the clone itself stays
				// off-screen at (100,100).
				GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_bj.GetComponent<SpriteRenderer> ().sprite;
				m_cube = Instantiate (m_cubePrefabs, new Vector2 (100, 100), Quaternion.identity);
				m_wire = Instantiate (m_wirePrefabs, new Vector2 (-4.94f, 2.83f), Quaternion.identity);
				m_flag = Instantiate (m_flagPrefabs, new Vector2 (-3.97f, 2.23f), Quaternion.identity);
				m_thunder = Instantiate (m_thunderPrefabs, new Vector2 (100, 100), Quaternion.identity);
				m_border = Instantiate (m_borderPrefabs, new Vector2 (0.22f, 3.86f), Quaternion.identity);
				m_table = Instantiate (m_tablePrefabs, new Vector2 (-4.65f, -2.48f), Quaternion.identity);
				m_text = Instantiate (m_textPrefabs, new Vector2 (100, 100), Quaternion.identity);
				m_cubeW = m_cube.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.x;
				m_cubeH = m_cube.transform.GetChild (0).GetComponent<SpriteRenderer> ().bounds.size.y;
				InitCube ();
				InitTopic ();
				
				
				
				
				
		}
	void RedoCurrentTest ()
		{
				m_currentTestIsCorrect = false;
				NewTest ();
		}
		/// <summary>
		/// Tablet input: pressing a cell highlights it by swapping child 0 for the level's child
		/// level+1, and releasing on that same cell submits it. Dragging off the pressed cell
		/// cancels, restoring every cell; the loop leaves each cell's last child untouched.
		/// </summary>
		void iOSMouseActions (GameObject sender, string eventString)
		{
				string str = sender.name.Substring (0, 2);
				if (str == "CC") {
						if (eventString == "down") {
						
					
								m_obj = sender;
								m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
								m_obj.transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer> ().enabled = true;
								m_obj2 = m_obj;
								
								
						}
						// The sender == m_obj2 check means a release only counts on the cell that
						// was pressed.
						if (eventString == "up" && sender == m_obj2) {
								m_duringAnimation = true;
								m_obj2 = sender;
								m_obj2.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
								m_obj2.transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer> ().enabled = true;
								
								StartCoroutine (SubmitAnswer (m_obj2));
								
						}
						if (eventString == "exit" && sender == m_obj2) {
								m_obj2 = null;
								for (int i=0; i<m_listcube.Count; i++) {
										for (int j=0; j<m_listcube[i].transform.childCount-1; j++) {
												m_listcube [i].transform.GetChild (j).GetComponent<SpriteRenderer> ().enabled = false;
										}
										m_listcube [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
								}
				
						}
				}
		}
		/// <summary>
		/// The base handler runs first and may set p_blocked, and clicks on status bar children are
		/// dropped before any cell logic. Non-tablet input highlights on hover and submits on the
		/// first press, with no press-release pairing.
		/// </summary>
		protected override void MouseActions (GameObject sender, string eventString)
		{

				if (m_duringAnimation)
					return;
				
				base.MouseActions (sender, eventString);
				
				if (p_blocked)
					return;
				// Redo is handled before the status bar check; since the redo button is tested by
				// reference, its parent does not matter here.
				if (sender == p_redo && eventString == "down") {
						RedoCurrentTest ();
						ChangeiOSConfirmButton (false);
				}
				
				if (sender.transform.parent == p_statusBar.transform) {
						return;
				}
				if (ResourceManager.Instance.isTablet) {
						iOSMouseActions (sender, eventString);
				} else {
						string str = sender.name.Substring (0, 2);
						if (str == "CC") {
								if (eventString == "enter") {
										
										m_obj = sender;
										m_obj.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
										m_obj.transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer> ().enabled = true;
										m_obj2 = m_obj;
								}
								if (eventString == "down") {
										m_duringAnimation = true;
										m_obj2 = sender;
										m_obj2.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
										m_obj2.transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer> ().enabled = true;
							
										StartCoroutine (SubmitAnswer (m_obj2));
								}
								if (eventString == "exit") {
										for (int i=0; i<m_listcube.Count; i++) {
												for (int j=0; j<m_listcube[i].transform.childCount-1; j++) {
														m_listcube [i].transform.GetChild (j).GetComponent<SpriteRenderer> ().enabled = false;
												}
												m_listcube [i].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
										}
								
								}
						}
				}
				
				
				
		}
		/// <summary>
		/// num is the clicked cell's label and k is the correct sum, start + 10×(level+1). For
		/// example, at level 1 with start 30, k = 50 and the animation walks cells 30, 40 and 50.
		/// </summary>
		IEnumerator SubmitAnswer (GameObject gameobj)
		{
				int num = int.Parse (gameobj.transform.GetChild (6).GetComponent<TextMesh> ().text);
				int k = (m_listtopic [m_currentTest * 2] + 10 * (m_currentLevel+1));
				yield return new WaitForSeconds (0.1f);
				GameObject a = Instantiate (m_text);
				a.transform.GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2] + "";
				a.transform.position = m_listtext [0].transform.position;
	
				m_listtext1.Add (a);
				iTween.MoveTo (a, iTween.Hash ("y", a.transform.position.y - 1, "time", 0.3f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.3f);
				// The copied start number flies to the label of the cell showing the start value,
				// at index start-1.
				iTween.MoveTo (a, iTween.Hash ("x", m_listcube [m_listtopic [m_currentTest * 2] - 1].transform.GetChild (6).position.x, 
			       "y", m_listcube [m_listtopic [m_currentTest * 2] - 1].transform.GetChild (6).position.y, "time", 1f, "easetype", iTween.EaseType.linear));
		
				yield return new WaitForSeconds (1.05f);
				a.transform.position = new Vector2 (100, 100);
				m_listcube [m_listtopic [m_currentTest * 2] - 1].transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer> ().enabled = true;
				
				yield return new WaitForSeconds (0.1f);
				// Runs level+2 times, lighting cell start+10i each step, which moves one row down
				// the same column. Each step returns the start cell to its normal sprite while
				// earlier steps stay lit, so the last step lands on cell k. The clicked cell is
				// re-lit every step.
				for (int i=0; i<m_currentLevel+2; i++) {
				m_listcube [m_listtopic [m_currentTest * 2] - 1].transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer> ().enabled = false;
						m_listcube [m_listtopic [m_currentTest * 2] - 1].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
					m_listcube [m_listtopic [m_currentTest * 2] + i * 10 - 1].transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer> ().enabled = true;
						m_listcube [m_listtopic [m_currentTest * 2] + i * 10 - 1].transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
					yield return new WaitForSeconds (0.2f);
					m_listcube [m_listtopic [m_currentTest * 2] + i * 10 - 1].transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer> ().enabled = false;
					m_listcube [m_listtopic [m_currentTest * 2] + i * 10 - 1].transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer> ().enabled = true;
						gameobj.transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer> ().enabled = true;
					yield return new WaitForSeconds (0.2f);
				}
				
				yield return new WaitForSeconds ((m_currentLevel+1)*0.2f+0.1f);
				// Index 3+level×2 is the hidden "=" slot from InitTopic.
				m_listtext [3 + m_currentLevel * 2].GetComponent<MeshRenderer> ().enabled = true;
				// The colliders are disabled so no further cell can be submitted; the cells are
				// destroyed and rebuilt in NewTest.
				for (int i=0; i<m_listcube.Count; i++) {
						m_listcube [i].GetComponent<BoxCollider2D> ().enabled = false; 
				}
				if (num == k) {
						GameObject b = Instantiate (m_text);
						b.transform.position = gameobj.transform.GetChild (6).transform.position;
						b.GetComponent<TextMesh> ().text = gameobj.transform.GetChild (6).GetComponent<TextMesh> ().text;
						m_listtext1.Add (b);
						// The answer is placed one unit to the right of "=", the same spot where
						// the failure branch writes k.
						iTween.MoveTo (b, iTween.Hash ("x", m_listtext [3 + m_currentLevel * 2].transform.position.x + 1f, "y", m_listtext [3 + m_currentLevel * 2].transform.position.y, "time", 1f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (1.05f);
						iTween.MoveTo (m_flag, iTween.Hash ("x", gameobj.transform.position.x, "y", gameobj.transform.position.y, "time", 1.2f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (1.25f);
						PassTrouble ();
						
				
				} else {
						
						// Failure path: the thunder clone is moved onto the cell and switched from
						// its first to its second sprite. It is then parented to the cell, and the
						// cell's renderers are raised in sorting order so that the falling cell
						// draws above the grid.
						m_thunder.transform.position = gameobj.transform.position;
						yield return new WaitForSeconds (0.2f);
						m_thunder.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
						m_thunder.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
						yield return new WaitForSeconds (0.25f);
						
						m_thunder.transform.parent = gameobj.transform;
			
						for (int i=0; i<gameobj.transform.childCount; i++) {
				
								if (gameobj.transform.GetChild (i).GetComponent<SpriteRenderer> () != null) {
										gameobj.transform.GetChild (i).GetComponent<SpriteRenderer> ().sortingOrder = gameobj.transform.GetChild (i).GetComponent<SpriteRenderer> ().sortingOrder + 6;
								}
								if (gameobj.transform.GetChild (i).GetComponent<SetSortingOrder> () != null) {
										Destroy (gameobj.transform.GetChild (i).GetComponent<SetSortingOrder> ());
										gameobj.transform.GetChild (i).GetComponent<Renderer> ().sortingOrder = 12;
								}
						}
			
			
						m_thunder.transform.GetChild (1).GetComponent<SpriteRenderer> ().sortingOrder = m_thunder.transform.GetChild (1).GetComponent<SpriteRenderer> ().sortingOrder + 6;
						yield return new WaitForSeconds (0.1f);
						iTween.MoveTo (gameobj, iTween.Hash ("y", -4.78f, "time", 1f, "easetype", iTween.EaseType.linear));
						yield return new WaitForSeconds (1f);
						// The beacon is placed at the left edge of the fallen cell's column.
						p_beaconMiddle.transform.position = new Vector2 (gameobj.transform.position.x - m_cubeW / 2, 0f);
			
						GameObject b = Instantiate (m_text);
						b.transform.position = new Vector2 (m_listtext [3 + m_currentLevel * 2].transform.position.x + 1f, m_listtext [3 + m_currentLevel * 2].transform.position.y);
						// Shows the expected sum k, not the clicked value.
						b.GetComponent<TextMesh> ().text = "" + k + "";
						m_listtext1.Add (b);
			yield return new WaitForSeconds (0.3f);
						Failing ();
						
			
				}
		}
		
		//过关
		void PassTrouble ()
		{
				// m_duringAnimation is set again so input stays blocked until NewTest.
				m_duringAnimation = true;
				m_currentTestIsCorrect = true;
				Finish ();
		}
		
		
		/// <summary>
		/// 失败
		/// </summary>
		void Failing ()
		{
				m_duringAnimation = true;
			
				m_currentTestIsCorrect = false;
				Finish ();
		}
		
		/// <summary>
		/// Changes the prefab itself rather than a clone, so every later Instantiate of
		/// m_textPrefabs gets the font.
		/// </summary>
		void InitAllfont ()
		{
				m_textPrefabs.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
				m_textPrefabs.GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
		}

		
		/// <summary>
		/// Rebuilds the board for m_currentTest: after a success Finish has already advanced it to
		/// the next question, while after a failure or a redo the same question is shown again.
		/// </summary>
		protected override void NewTest ()
		{
				//删除上一关卡对象
				DesstroyList (m_listcube);
				DesstroyList (m_listtext);
				DesstroyList (m_listtext1);
				Destroy (m_bj);
				Destroy (m_cube);
				Destroy (m_wire);
				Destroy (m_flag);
				Destroy (m_thunder);
				Destroy (m_border);
				Destroy (m_table);
				Destroy (m_text);
				m_cubeW = 0;
				m_cubeH = 0;
				m_enter = null;
				m_duringAnimation = false;
				BuildSectionUI ();
				ChangeiOSConfirmButton (false);
				
		}
		/// <summary>
		/// Clearing matters because InitCube and InitTopic add from an empty list and the rest of
		/// the code indexes from 0.
		/// </summary>
		void DesstroyList (List<GameObject> list)
		{
				for (int i=0; i<list.Count; i++) {
						Destroy (list [i]);
				}
				list.Clear ();
		}
		private void UpdatePlayerOnFailure ()
		{
				base.UpdatePlayerOnFailure ();
		}
		
		private void StartAnimation ()
		{
	
	
		}
	
		/// <summary>
		/// Only a correct answer advances m_currentTest. Progress is then the fraction of m_maxTest
		/// completed: after the third correct answer it is 3/6 = 0.5.
		/// </summary>
		private void Finish ()   //完成关卡
		{
	
				if (m_currentTestIsCorrect) {
						m_currentTest++;
						float intervalOfProgress = ((float)m_currentTest) / ((float)m_maxTest);
						base.UpdatePlayerOnSuccess ();
						base.UpdateStatusBarOnSuccess (intervalOfProgress);
				} else {
						UpdatePlayerOnFailure ();
						base.UpdateStatusBarOnFailure ();
				}
	
		}
	
		private IEnumerator WaitOnFailure ()
		{
				yield return new WaitForSeconds (1f);
				base.OnTestFinished ();
		}
	
}
