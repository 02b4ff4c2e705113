/*
 * Runs a grid puzzle in which the player steers a marker over a 10 by 10 board using four
 * direction buttons. InitGameVariables precomputes seven tests, each a start cell plus six
 * direction codes forming a repeating pattern. BuildSectionUI lays out the board for the current
 * test. On levels above 0 it draws the patterned route and asks for its remaining steps; on level
 * 0 it lets the player walk freely from cell 45 to a flag. A press travels from MouseActions to
 * MouseDown, which starts the MoveRect coroutine; that coroutine checks the step and either waits
 * for the next press or calls Finish. NewTest destroys the shared parent object and rebuilds the
 * board, so objects placed under m_parent disappear with it.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class PatternDirectionsManager : SectionManager {
	/// <summary>
	/// Root of all per-test objects; destroying it in NewTest clears the whole board at once.
	/// </summary>
	private GameObject m_parent;
	private GameObject m_BKL;
	private GameObject m_MuBiao;
	private GameObject m_play;
	private GameObject m_WenHao;
	/// <summary>
	/// Clone of the pressed button that is animated onto the board to show the chosen step.
	/// </summary>
	private GameObject m_moveRect;
	/// <summary>
	/// Tablet only: the object pressed and highlighted, waiting for a release to count as a click.
	/// </summary>
	private GameObject m_iosClickObj;
	
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set while a move is animating; MouseActions ignores all input until MoveRect clears it or a
	/// new test is built.
	/// </summary>
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	
	/// <summary>
	/// Per test, six direction codes: 1 = +1 (one row up), 2 = -10 (one column left), 3 = +10 (one
	/// column right), 4 = -1 (one row down).
	/// </summary>
	private int[][] m_Num;
	/// <summary>
	/// Per test, the name of the start cell the six steps are applied from.
	/// </summary>
	private int[] m_Num1; 
	
	private List <GameObject> m_rect = new List <GameObject>();
	private List <GameObject> m_Button = new List <GameObject>();
	/// <summary>
	/// Cells of the current route: the start cell and then each cell reached. On level 0 it starts
	/// at 45 and grows with every valid move.
	/// </summary>
	private List <GameObject> m_path = new List <GameObject>();
	
	/// <summary>
	/// Distance between neighbouring cell centres, used both to lay out the grid and to move the
	/// button clone by one cell.
	/// </summary>
	private float m_rectSize;
	
	private int m_maxTest = 7;
	
	/// <summary>
	/// Index into m_path of the cell the next move starts from; it goes up by one after every move.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// Level 0 only: direction codes of the moves actually made, later passed to SetLine to draw
	/// the walked corridor.
	/// </summary>
	private List <int> m_AddNum = new List <int>();
	
	private GameObject m_BK;
	private GameObject m_rectPrefab;
	private GameObject m_BKLPrefab;
	private GameObject m_WenHaoPrefab;
	private GameObject m_playPrefab;
	private GameObject m_LuPrefab;
	private GameObject m_HongQiPrefab;
	private GameObject m_directionPrefab;
	
	void Start () {
		base.BuildCommonUI();
		// Assets must be loaded before InitGameVariables, which reads the rect prefab's size, and
		// before BuildSectionUI instantiates them.
		LoadAssetBundle();
		
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update () {
		
	}
	
	protected override void LoadAssetBundle () {
		m_BK = p_assetBundle.LoadAsset <GameObject> ("SC_BK");
		m_rectPrefab = p_assetBundle.LoadAsset <GameObject> ("SC_rect");
		m_BKLPrefab = p_assetBundle.LoadAsset <GameObject> ("SC_BKL");
		m_WenHaoPrefab = p_assetBundle.LoadAsset <GameObject> ("SC_W");
		m_playPrefab = p_assetBundle.LoadAsset <GameObject> ("SC_play");
		m_LuPrefab = p_assetBundle.LoadAsset <GameObject> ("SC_Lu");
		m_HongQiPrefab = p_assetBundle.LoadAsset <GameObject> ("SC_HQ");
		m_directionPrefab = p_assetBundle.LoadAsset <GameObject> ("SC_1234");
	}
	
	/// <summary>
	/// Fills m_Num and m_Num1 for all seven tests up front, so rebuilding a test always shows the
	/// same puzzle.
	/// </summary>
	protected override void InitGameVariables () {
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest];
		
		for (int k=0;k<m_maxTest;k++) {
			m_Num[k] = new int[6];
			
			// Unity's integer Random.Range excludes the upper bound, so this picks pattern type 0,
			// 1 or 2; levels 1 and 3 only get types 0 and 1.
			int i = UnityEngine.Random.Range (0,3);
			
			if (m_currentLevel == 1 || m_currentLevel == 3) {
				i = UnityEngine.Random.Range (0,2);
			}
			
			
			
			switch (i) {
			case 0:
				//1111
				int temp = UnityEngine.Random.Range (1,5);
				
				if (temp == 1) {
					m_Num1[k] = 42;
				} else if (temp == 2) {
					m_Num1[k] = 75;
				} else if (temp == 3) {
					m_Num1[k] = 15;
				} else {
					m_Num1[k] = 48;
				}
				
				for (int i1=0;i1<6;i1++) {
					m_Num[k][i1] = temp;
				}
				break;
			case 1:
				//10101
				int j = UnityEngine.Random.Range (0,10);
				
				switch (UnityEngine.Random.Range(1,5)) {
				case 1:
					// Example with even j: codes 1,2,1,2,1,2 from 72 visit 73, 63, 64, 54, 55, 45.
					for (int i2=0;i2<6;i2++) {
						if ((i2+j)%2 == 0) {
							m_Num[k][i2] = 1;
						} else {
							m_Num[k][i2] = 2;
						}
					}
					m_Num1[k] = 72;
					break;
				case 2:
					for (int i3=0;i3<6;i3++) {
						if ((i3+j)%2 == 0) {
							m_Num[k][i3] = 3;
						} else {
							m_Num[k][i3] = 4;
						}
					}
					m_Num1[k] = 18;
					break;
				case 3:
					for (int i4=0;i4<6;i4++) {
						if ((i4+j)%2 == 0) {
							m_Num[k][i4] = 1;
						} else {
							m_Num[k][i4] = 3;
						}
					}
					m_Num1[k] = 12;
					break;
				case 4:
					for (int i5=0;i5<6;i5++) {
						if ((i5+j)%2 == 0) {
							m_Num[k][i5] = 2;
						} else {
							m_Num[k][i5] = 4;
						}
					}
					m_Num1[k] = 78;
					break;
				default :
					break;
				}
				
				break;
			case 2:
				// Period-three patterns: two steps of one direction, then one of another, repeated
				// twice. The start cell is picked so that all six steps stay on the board.
				switch (UnityEngine.Random.Range(0,8)) {
				case 0:
					for (int i7=0;i7<6;i7++) {
						if (i7%3 == 2) {
							m_Num[k][i7] = 1;
						} else {
							m_Num[k][i7] = 2;
						}
					}
					m_Num1[k] = 72;
					break;
				case 1:
					for (int i8=0;i8<6;i8++) {
						if (i8%3 == 2) {
							m_Num[k][i8] = 3;
						} else {
							m_Num[k][i8] = 1;
						}
					}
					m_Num1[k] = 12;
					break;
				case 2:
					for (int i9=0;i9<6;i9++) {
						if (i9%3 == 2) {
							m_Num[k][i9] = 2;
						} else {
							m_Num[k][i9] = 1;
						}
					}
					m_Num1[k] = 72;
					break;
				case 3:
					for (int i10=0;i10<6;i10++) {
						if (i10%3 == 2) {
							m_Num[k][i10] = 1;
						} else {
							m_Num[k][i10] = 3;
						}
					}
					m_Num1[k] = 12;
					break;
				case 4:
					for (int i11=0;i11<6;i11++) {
						if (i11%3 == 2) {
							m_Num[k][i11] = 4;
						} else {
							m_Num[k][i11] = 3;
						}
					}
					m_Num1[k] = 18;
					break;
				case 5:
					for (int i12=0;i12<6;i12++) {
						if (i12%3 == 2) {
							m_Num[k][i12] = 3;
						} else {
							m_Num[k][i12] = 4;
						}
					}
					m_Num1[k] = 18;
					break;
				case 6:
					for (int i13=0;i13<6;i13++) {
						if (i13%3 == 2) {
							m_Num[k][i13] = 4;
						} else {
							m_Num[k][i13] = 2;
						}
					}
					m_Num1[k] = 78;
					break;
				case 7:
					for (int i13=0;i13<6;i13++) {
						if (i13%3 == 2) {
							m_Num[k][i13] = 2;
						} else {
							m_Num[k][i13] = 4;
						}
					}
					m_Num1[k] = 78;
					break;
				default :
					break;
				}
				break;
			default :
				break;
			}
			
			// If this test's first four codes equal those of the previous test, k is stepped back
			// so this slot is generated again. Only adjacent tests are compared.
			if (k > 0) {
				if (m_Num[k][0] == m_Num[k-1][0] && m_Num[k][1] == m_Num[k-1][1] && m_Num[k][2] == m_Num[k-1][2] && m_Num[k][3] == m_Num[k-1][3]) {
					k--;
				}
			}
		}
		
		// The 0.02 subtraction makes neighbouring cells overlap slightly instead of leaving gaps.
		m_rectSize = m_rectPrefab.GetComponent <Renderer>().bounds.size.x-0.02f;
		
		GameObject bk = Instantiate (m_BK);
	}
	
	/// <summary>
	/// Builds the board for m_currentTest. It is called again from NewTest, so it must only rely on
	/// state that NewTest resets.
	/// </summary>
	protected override void BuildSectionUI () {
		
		m_parent = new GameObject("Parent");
		
		m_BKL = Instantiate (m_BKLPrefab);
		m_BKL.transform.position = new Vector3 (-6.4f,0);
		m_BKL.transform.SetParent (m_parent.transform);
		
		// Cell name is column*10 + row + 1, so a +1 name change is one row up and +10 is one
		// column right, matching the direction codes.
		for (int j=0;j<10;j++) {
			for (int i=0;i<10;i++) {
				m_rect.Add (Instantiate (m_rectPrefab));
				m_rect[m_rect.Count-1].name = ((j*10)+i+1).ToString();
				m_rect[m_rect.Count-1].transform.position = new Vector3 (-2.95f+(j*m_rectSize),-5.35f+(i*m_rectSize));
				m_rect[m_rect.Count-1].transform.SetParent (m_parent.transform);
				
				// The top row (names that are multiples of 10) and the right column (91 to 100)
				// are dimmed. Level 0 treats these as off the board.
				if (j == 9 || i == 9) {
					m_rect[m_rect.Count-1].GetComponent <SpriteRenderer> ().color = new Color (0,0,0,0.25f);
				}
			}
		}
		
		for (int i=0;i<4;i++) {
			m_Button.Add (Instantiate (m_directionPrefab));
			// Lays the buttons out in a 2 by 2 block: L top-left, R top-right, U bottom-left, D
			// bottom-right.
			m_Button[i].transform.position = new Vector3 (-7.095f+((i%2)*1.41f),0.41f-((i/2)*1.41f));
			m_Button[i].transform.SetParent (m_parent.transform);
			m_Button[i].AddComponent <BoxCollider2D> ();
			m_Button[i].AddComponent <OnMouseAction> ();
		}
		
		// Each button shows the child sprite named after its direction code, and MoveRect later
		// reads these names to decide the step.
		m_Button[0].name = "L";
		m_Button[0].transform.Find ("2").gameObject.SetActive (true);
		m_Button[1].name = "R";
		m_Button[1].transform.Find ("3").gameObject.SetActive (true);
		m_Button[2].name = "U";
		m_Button[2].transform.Find ("1").gameObject.SetActive (true);
		m_Button[3].name = "D";
		m_Button[3].transform.Find ("4").gameObject.SetActive (true);
		
		
		m_play = Instantiate (m_playPrefab);
		
		m_play.transform.SetParent (m_parent.transform);
		
		if (m_currentLevel == 0) {
			m_play.transform.position = m_parent.transform.Find ("45").position;
		} else {
			m_play.transform.position = m_parent.transform.Find (m_Num1[m_currentTest].ToString()).position;
		}
		
		// The route is always built from the generated test, even on level 0, where it only serves
		// to place the flag.
		m_path.Add (m_parent.transform.Find (m_Num1[m_currentTest].ToString()).gameObject);
		
		for (int i=0;i<6;i++) {
			int temp1 = int.Parse(m_path[i].name);
			
			// Applies each code to the previous cell name, following the numbering rule above, to
			// yield seven cells in total.
			if (m_Num[m_currentTest][i] == 1) {
				m_path.Add (m_parent.transform.Find ((temp1+1).ToString()).gameObject);
			} else if (m_Num[m_currentTest][i] == 2) {
				m_path.Add (m_parent.transform.Find ((temp1-10).ToString()).gameObject);
			} else if (m_Num[m_currentTest][i] == 3) {
				m_path.Add (m_parent.transform.Find ((temp1+10).ToString()).gameObject);
			} else {
				m_path.Add (m_parent.transform.Find ((temp1-1).ToString()).gameObject);
			}
		}
		
		// The flag is parented to the goal cell; later checks compare the flag's parent name with
		// the current cell to detect arrival.
		m_MuBiao = Instantiate (m_HongQiPrefab);
		m_MuBiao.transform.position = m_path[m_path.Count-1].transform.position;
		m_MuBiao.transform.SetParent (m_path[m_path.Count-1].transform);
		
		if (m_currentLevel == 0) {
			m_clickNum = 0;
		} else if (m_currentLevel < 3) {
			
			// Levels 1 and 2 show the first three steps as small arrows and start input at
			// path[3], so the player supplies the last three steps. The question mark marks the
			// next cell to fill.
			m_clickNum = 3;
			m_WenHao = Instantiate (m_WenHaoPrefab);
			m_WenHao.transform.SetParent (m_parent.transform);
			m_WenHao.transform.position = m_path[4].transform.position;
			
			GameObject temp = null;
			
			for (int i=1;i<=3;i++) {
				temp = Instantiate (m_directionPrefab);
				temp.transform.position = m_path[i].transform.position;
				temp.transform.SetParent (m_parent.transform);
				temp.transform.Find (m_Num[m_currentTest][i-1].ToString()).gameObject.SetActive (true);
				temp.transform.localScale = new Vector3 (0.6f,0.6f);
			}
			
		} else {
			// Level 3 and above show no arrows: the player enters all six steps from the start
			// cell.
			m_clickNum = 0;
			
			m_WenHao = Instantiate (m_WenHaoPrefab);
			m_WenHao.transform.SetParent (m_parent.transform);
			m_WenHao.transform.position = m_path[1].transform.position;
		}
		
		if (m_currentLevel > 0) {
			SetLine (m_Num[m_currentTest]);
		} else {
			// Level 0 moves the flag to the first cell of the generated route and restarts the
			// route at 45, where the player marker stands.
			m_MuBiao.transform.position = m_path[1].transform.position;
			m_MuBiao.transform.SetParent (m_path[1].transform);
			m_path.Clear ();
			m_path.Add (m_parent.transform.Find ("45").gameObject);
		}
		
		GameObject lu = Instantiate (m_LuPrefab);
		lu.transform.position = new Vector3 (0,-7.55f);
		lu.transform.SetParent (m_parent.transform);
		
		
		// Each build begins as correct; any wrong move in MoveRect turns it false.
		m_currentTestIsCorrect = true;
		p_player.transform.localScale = new Vector3 (0.6f,0.6f,0);
		p_player.transform.position = new Vector3 (-9.0f,-4.7f,0f);
		// Draws the player sprite above the board's sprites.
		p_player.GetComponent <SpriteRenderer> ().sortingOrder = 100;
	}
	
	/// <summary>
	/// Routes pointer events. On tablets, down only highlights and remembers the object, exit
	/// releases it, and up performs the click. Elsewhere, enter, exit and down act directly.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString) {
		if (m_duringAnimation) {
			return;
		}
		
		base.MouseActions (sender, eventString);
		
		if (p_blocked) {
			return;
		}
		
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}
		
		// Status bar children are handled entirely by the base class.
		if (sender.transform.parent == p_statusBar.transform) 
			return;
		
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "down") {
					// A new press cancels the highlight on any object held from an earlier press.
					if (m_iosClickObj) {
						MouseExit (m_iosClickObj);
					}
					
					m_iosClickObj = sender;
					
					MouseEnter (sender);
				}
				
				if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj) {
					MouseExit (m_iosClickObj);
					
					m_iosClickObj = null;
				}
				
				if (eventString == "up" && m_iosClickObj) {
					MouseDown (m_iosClickObj);
					
					m_iosClickObj = null;
				}
			}
		} else {
			if (eventString == "enter") {
				MouseEnter (sender);
			}
			
			if (eventString == "exit") {
				MouseExit (sender);
			}
			
			if (eventString == "down") {
				MouseDown (sender);
			}
		}
	}
	
	private void MouseEnter (GameObject sender) {
		if (sender.name == "L") {
			m_Button[0].transform.Find ("2").GetComponent <SpriteRenderer> ().color = Color.gray;
		}
		
		if (sender.name == "R") {
			m_Button[1].transform.Find ("3").GetComponent <SpriteRenderer> ().color = Color.gray;
		}
		
		if (sender.name == "U") {
			m_Button[2].transform.Find ("1").GetComponent <SpriteRenderer> ().color = Color.gray;
		}
		
		if (sender.name == "D") {
			m_Button[3].transform.Find ("4").GetComponent <SpriteRenderer> ().color = Color.gray;
		}
	}
	
	private void MouseExit (GameObject sender) {
		if (sender.name == "L") {
			m_Button[0].transform.Find ("2").GetComponent <SpriteRenderer> ().color = Color.white;
		}
		
		if (sender.name == "R") {
			m_Button[1].transform.Find ("3").GetComponent <SpriteRenderer> ().color = Color.white;
		}
		
		if (sender.name == "U") {
			m_Button[2].transform.Find ("1").GetComponent <SpriteRenderer> ().color = Color.white;
		}
		
		if (sender.name == "D") {
			m_Button[3].transform.Find ("4").GetComponent <SpriteRenderer> ().color = Color.white;
		}
	}
	
	/// <summary>
	/// Starts one move. It first clears the blocks set by the previous level-0 move, since MoveRect
	/// recomputes which directions are closed after each step.
	/// </summary>
	private void MouseDown (GameObject sender) {
		m_duringAnimation = true;
		
		for (int i=0;i<m_Button.Count;i++) {
			m_Button[i].GetComponent <BoxCollider2D> ().enabled = true;
			m_Button[i].transform.Find ("enter").gameObject.SetActive (false);
		}
		
		m_Button[0].transform.Find ("2").GetComponent <SpriteRenderer> ().color = Color.white;
		m_Button[1].transform.Find ("3").GetComponent <SpriteRenderer> ().color = Color.white;
		m_Button[2].transform.Find ("1").GetComponent <SpriteRenderer> ().color = Color.white;
		m_Button[3].transform.Find ("4").GetComponent <SpriteRenderer> ().color = Color.white;
		
		// The clone keeps the pressed button's name, which MoveRect uses to pick the direction.
		// Removing its collider and click handler keeps it from receiving input.
		m_moveRect = Instantiate (sender);
		m_moveRect.name = sender.name;
		m_moveRect.transform.SetParent (m_parent.transform);
		Destroy (m_moveRect.GetComponent <BoxCollider2D> ());
		Destroy (m_moveRect.GetComponent <OnMouseAction> ());
		
		StartCoroutine (MoveRect ());
	}
	
	/// <summary>
	/// Rebuilds the board for the current m_currentTest. The lists are cleared because their
	/// objects were destroyed with m_parent.
	/// </summary>
	protected override void NewTest () {
		Destroy (m_parent);
		m_rect.Clear ();
		m_Button.Clear ();
		m_path.Clear ();
		m_AddNum.Clear ();
		
		m_duringAnimation = false;
		
		BuildSectionUI ();
	}
	
	/// <summary>
	/// Rebuilds the same test: m_currentTest is not changed here.
	/// </summary>
	private void RedoCurrentTest () {
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}

		m_currentTestIsCorrect = false;
		
		NewTest ();
	}
	
	private void UpdatePlayerOnFailure () {
		base.UpdatePlayerOnFailure ();
	}
	
	private void Finish () {
		p_player.SetActive (true);
		
		if (m_currentTestIsCorrect) {
			
			m_currentTest ++;
			// Fraction of tests completed, e.g. after the third success 3/7 ≈ 0.43.
			float newStarScaleYTo = (float)m_currentTest / (float)m_maxTest;
			
			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess (newStarScaleYTo);
			
		} else {
			UpdatePlayerOnFailure ();
			
			base.UpdateStatusBarOnFailure ();
		}
	}
	
	/// <summary>
	/// For each route cell after the first, turns on the walls on every side except the one it was
	/// entered from. It then removes the wall on the previous cell facing the direction of travel,
	/// leaving an open corridor. The first cell gets no walls and the last keeps three.
	/// </summary>
	private void SetLine (int[] num) {
		for (int i=1;i<m_path.Count;i++) {
			// Code 1 (up) means the cell was entered from below, so its lower wall stays off.
			if (num[i-1] == 1) {
				m_path[i].transform.Find ("lineU").Find ("L").gameObject.SetActive (true);
				m_path[i].transform.Find ("lineL").Find ("L").gameObject.SetActive (true);
				m_path[i].transform.Find ("lineR").Find ("L").gameObject.SetActive (true);
			} else if (num[i-1] == 2) {
				m_path[i].transform.Find ("lineU").Find ("L").gameObject.SetActive (true);
				m_path[i].transform.Find ("lineL").Find ("L").gameObject.SetActive (true);
				m_path[i].transform.Find ("lineD").Find ("L").gameObject.SetActive (true);
			} else if (num[i-1] == 3) {
				m_path[i].transform.Find ("lineU").Find ("L").gameObject.SetActive (true);
				m_path[i].transform.Find ("lineR").Find ("L").gameObject.SetActive (true);
				m_path[i].transform.Find ("lineD").Find ("L").gameObject.SetActive (true);
			} else {
				m_path[i].transform.Find ("lineR").Find ("L").gameObject.SetActive (true);
				m_path[i].transform.Find ("lineL").Find ("L").gameObject.SetActive (true);
				m_path[i].transform.Find ("lineD").Find ("L").gameObject.SetActive (true);
			}
			
			// Example: codes 1 then 3. Cell 1 gets U, L and R walls; cell 2 gets U, R and D walls,
			// and cell 1 then loses its R wall, the side used to leave it.
			if (i > 1) {
				if (num[i-1] == 1) {
					m_path[i-1].transform.Find ("lineU").Find ("L").gameObject.SetActive (false);
				} else if (num[i-1] == 2) {
					m_path[i-1].transform.Find ("lineL").Find ("L").gameObject.SetActive (false);
				} else if (num[i-1] == 3) {
					m_path[i-1].transform.Find ("lineR").Find ("L").gameObject.SetActive (false);
				} else {
					m_path[i-1].transform.Find ("lineD").Find ("L").gameObject.SetActive (false);
				}
			}
		}
	}
	
	/// <summary>
	/// Animates the clone one cell from m_path[m_clickNum], then checks the step. On levels above 0
	/// the cell reached must match the next route cell. On level 0 it must stay on the board, and
	/// further moves are restricted as described below.
	/// </summary>
	private IEnumerator MoveRect () {
		// Target cell name computed with the same rule as the route: U +1, D -1, L -10, R +10.
		int num = int.Parse (m_path[m_clickNum].name);
		
		iTween.ScaleTo (m_moveRect, iTween.Hash ("x",0.6f,"y",0.6f,"easeType","linear","time",1f));
		
		if (m_moveRect.name == "U") {
			num ++;
			iTween.MoveTo (m_moveRect, iTween.Hash ("x",m_path[m_clickNum].transform.position.x,"y",m_path[m_clickNum].transform.position.y+m_rectSize,"easeType","linear","time",1f));
		} else if (m_moveRect.name == "D") {
			num --;
			iTween.MoveTo (m_moveRect, iTween.Hash ("x",m_path[m_clickNum].transform.position.x,"y",m_path[m_clickNum].transform.position.y-m_rectSize,"easeType","linear","time",1f));
		} else if (m_moveRect.name == "L") {
			num -= 10;
			iTween.MoveTo (m_moveRect, iTween.Hash ("x",m_path[m_clickNum].transform.position.x-m_rectSize,"y",m_path[m_clickNum].transform.position.y,"easeType","linear","time",1f));
		} else {
			num += 10;
			iTween.MoveTo (m_moveRect, iTween.Hash ("x",m_path[m_clickNum].transform.position.x+m_rectSize,"y",m_path[m_clickNum].transform.position.y,"easeType","linear","time",1f));
		}
		
		// Waits slightly longer than the 1 s tweens so they have finished before the result is
		// shown.
		yield return new WaitForSeconds (1.1f);
		
		m_clickNum ++;
		
		if (m_currentLevel != 0) {
			if (m_path[m_clickNum].name != num.ToString ()) {
				m_currentTestIsCorrect = false;
			}
		} else {
			// Rejects moves onto the dimmed border or off the grid. For example, from 49, U gives
			// 50, which is a multiple of 10, so the move fails.
			if (num < 1 || num%10 == 0 || num > 90) {
				m_currentTestIsCorrect = false;
			} else {
				m_path.Add (m_parent.transform.Find (num.ToString()).gameObject);
				// Disables the button that would lead straight back, e.g. after U from 45 to 46, D
				// is blocked.
				if (m_moveRect.name == "U") {
					m_Button[3].GetComponent <BoxCollider2D> ().enabled = false;
					m_Button[3].transform.Find ("enter").gameObject.SetActive (true);
					m_AddNum.Add (1);
				} else if (m_moveRect.name == "D") {
					m_Button[2].GetComponent <BoxCollider2D> ().enabled = false;
					m_Button[2].transform.Find ("enter").gameObject.SetActive (true);
					m_AddNum.Add (4);
				} else if (m_moveRect.name == "L") {
					m_Button[1].GetComponent <BoxCollider2D> ().enabled = false;
					m_Button[1].transform.Find ("enter").gameObject.SetActive (true);
					m_AddNum.Add (2);
				} else {
					m_Button[0].GetComponent <BoxCollider2D> ().enabled = false;
					m_Button[0].transform.Find ("enter").gameObject.SetActive (true);
					m_AddNum.Add (3);
				}
				
				int countForFleeBooldGood = 0;
				
				// Blocks every direction leading to a cell already on the route and counts them.
				// When all four neighbours are taken and this is not the flag cell, the player is
				// trapped and the test fails.
				for (int i=0;i<m_path.Count-1;i++) {
					if((int.Parse (m_path[m_path.Count-1].name)+1) == int.Parse (m_path[i].name)) {
						m_Button[2].GetComponent <BoxCollider2D> ().enabled = false;
						m_Button[2].transform.Find ("enter").gameObject.SetActive (true);
						
						countForFleeBooldGood ++;
					}
					
					if ((int.Parse (m_path[m_path.Count-1].name)-1) == int.Parse (m_path[i].name)) {
						m_Button[3].GetComponent <BoxCollider2D> ().enabled = false;
						m_Button[3].transform.Find ("enter").gameObject.SetActive (true);
						
						countForFleeBooldGood ++;
					}
					
					if ((int.Parse (m_path[m_path.Count-1].name)+10) == int.Parse (m_path[i].name)) {
						m_Button[1].GetComponent <BoxCollider2D> ().enabled = false;
						m_Button[1].transform.Find ("enter").gameObject.SetActive (true);
						
						countForFleeBooldGood ++;
					}
					
					if ((int.Parse (m_path[m_path.Count-1].name)-10) == int.Parse (m_path[i].name)) {
						m_Button[0].GetComponent <BoxCollider2D> ().enabled = false;
						m_Button[0].transform.Find ("enter").gameObject.SetActive (true);
						
						countForFleeBooldGood ++;
					}
					
					if (countForFleeBooldGood == 4 && m_path[m_clickNum].name != m_MuBiao.transform.parent.name) {
						m_currentTestIsCorrect = false;
					}
				}
			}
		}
		
		// Moves the question mark ahead to the next cell to fill. On level 0 the route length
		// always equals m_clickNum + 1, so this never runs there.
		if (m_clickNum+1 < m_path.Count && m_currentTestIsCorrect) {
			m_WenHao.transform.position = m_path[m_clickNum+1].transform.position;
		}
		
		if (!m_currentTestIsCorrect) {
			// On failure, slides the board up and drops the player marker to a fixed height. It
			// also places the beacon under it before reporting the result.
			iTween.MoveTo (m_parent, iTween.Hash ("y",1.75f,"easeType","linear","time",0.5f));
			
			m_play.transform.parent = null;
			iTween.MoveTo (m_play, iTween.Hash ("y",-5.06f,"easeType","linear","time",0.5f));
			yield return new WaitForSeconds (0.5f);
			
			m_play.transform.SetParent (m_parent.transform);
			
			p_beaconMiddle.transform.position = new Vector3 (m_play.transform.position.x-0.1f,0);
			
			Finish ();
		} else if (m_path[m_clickNum].name == m_MuBiao.transform.parent.name) {
			
			if (m_currentLevel == 0) {
				int[] clickNum = new int[m_AddNum.Count];
				
				for (int i=0;i<m_AddNum.Count;i++) {
					clickNum[i] = m_AddNum[i];
				}
				
				SetLine (clickNum);
			}
			
			yield return new WaitForSeconds (0.5f);
			
			m_currentTestIsCorrect = true;
			
			for (int i=1;i<m_path.Count;i++) {
				iTween.MoveTo (m_play,iTween.Hash ("x",m_path[i].transform.position.x,"y",m_path[i].transform.position.y,"easeType","linear","time",0.25f));
				yield return new WaitForSeconds (0.25f);
			}
			iTween.MoveTo (m_parent, iTween.Hash ("y",1.75f,"easeType","linear","time",0.5f));
			yield return new WaitForSeconds (0.5f);
			
			Finish ();
		} else {
			// Neither failed nor finished: unlocks input for the next press.
			m_duringAnimation = false;
		}
		
		
	}
}
