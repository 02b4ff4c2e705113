/*
 * Runs a hundreds-grid counting exercise: cells numbered 1 to 100 are laid out ten per row, the
 * first few are shown pre-filled, and the learner fills a box of fixed width and height by
 * clicking how far to count each time. InitGameVariables fixes, for each of seven puzzles, the
 * box's row width, its row count and the pre-filled count, all based on the level, and
 * BuildSectionUI draws the grid and box for the current puzzle. A click copies every cell from the
 * last taken one up to the clicked one and lifts the copies, and MoveR slides them into the box.
 * MoveDown then stacks a correct row, or MoveError marks excess or missing cells, while
 * m_duringAnimation blocks input. ToFinish reports progress and hands control back to the base
 * class, and NewTest tears the scene down and rebuilds it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Vectrosity;

public class SCHundredsPitManager : SectionManager {

	private GameObject m_parent;

	private GameObject m_kuang;
	private GameObject m_line;

	/// <summary>
	/// Tablet only: the cell under the finger while it is pressed; lifting the finger commits this
	/// cell.
	/// </summary>
	private GameObject m_iosClickObj;

	#region SC System

	/// <summary>
	/// Index into m_Num, m_Num1 and m_hide; only ToFinish advances it, and only after a correct
	/// answer.
	/// </summary>
	private int m_currentTest = 0;
	private bool m_currentTestIsCorrect = false;
	private bool m_duringAnimation = false;

	/// <summary>
	/// Number of puzzles; it sizes the per-puzzle arrays and is the denominator of the progress
	/// fraction.
	/// </summary>
	private int m_maxTest = 7;

	//0, 1, 2 level
	private int m_currentLevel;

	/// <summary>
	/// Per puzzle and per box: how many cells make one row of the box, which is the count the
	/// learner must click each time; slot 1 is a second box, and 0 there means there is none.
	/// </summary>
	private int[][] m_Num;
	/// <summary>
	/// Per puzzle and per box: how many rows the box holds, that is, how many correct clicks fill
	/// it.
	/// </summary>
	private int[][] m_Num1;
	/// <summary>
	/// Per puzzle: how many leading grid cells are shown pre-filled and can't be clicked.
	/// </summary>
	private int[]   m_hide;
	/// <summary>
	/// How many m_rect cells have been taken so far; a click counts only if it lands past them.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// Cell pitch in world units, used for grid spacing, box sizing and every tween target.
	/// </summary>
	private float m_rectSizeX;
	/// <summary>
	/// Row of the current box being filled, from 0 up to its row count minus one.
	/// </summary>
	private int m_loop;
	/// <summary>
	/// Which box is being filled: 0 for the first, 1 after SetScene.
	/// </summary>
	private int m_setKuangNum;

	/// <summary>
	/// Tablet only: true while a press is held, so dragging onto a cell previews it.
	/// </summary>
	private bool m_isDown;

	#endregion

	#region Resource

	private GameObject m_BK;

	private GameObject m_rectPrefab;
	private GameObject m_kuangPrefab;
	private GameObject m_linePrefab;

	/// <summary>
	/// Clickable cells in grid order; index k holds cell number m_hide + k + 1.
	/// </summary>
	private List<GameObject> m_rect = new List<GameObject>();
	private List<GameObject> m_hideRect = new List<GameObject>();
	/// <summary>
	/// Copies made by the latest click; MoveDown empties it when it hands them to the box.
	/// </summary>
	private List<GameObject> m_clickRect = new List<GameObject>();

	#endregion

	/// <summary>
	/// Assets must load before InitGameVariables reads the cell prefab's size, and both must run
	/// before BuildSectionUI lays out puzzle 0.
	/// </summary>
	void Start()
	{
		BuildCommonUI();

		LoadAssetBundle();

		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update()
	{
	}

	protected override void LoadAssetBundle()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;

		m_BK = p_assetBundle.LoadAsset("Section1_BK") as GameObject;

		m_kuangPrefab = p_assetBundle.LoadAsset("Section1_kuang") as GameObject;

		m_rectPrefab = p_assetBundle.LoadAsset("Section1_Rect") as GameObject;
		// Setting the font on the prefab makes every instance inherit it.
		m_rectPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
		m_rectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

		m_linePrefab = p_assetBundle.LoadAsset("Section1_line") as GameObject;
		m_linePrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
		m_linePrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

	}

	/// <summary>
	/// All seven puzzles are drawn up front, so rebuilding a puzzle reuses the same numbers.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		#region 题目规则

		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest][];
		m_hide = new int[m_maxTest];
		for (int i = 0;i < m_maxTest;i++) {
			m_Num[i] = new int[2];
			m_Num1[i] = new int[2];
			// Level 1 pre-fills 2, 3 or 5 cells, each with chance 1 in 3 (0-4, 5-9, 10-14); level
			// 0 leaves m_hide at 0.
			if (m_currentLevel == 1) {
				int index = Random.Range(0,15);
				if (index < 5)
					m_hide[i] = 2;
				else if (index < 10)
					m_hide[i] = 3;
				else
					m_hide[i] = 5;
			}
			if (m_currentLevel == 2) {
				// An integer from 10 to 59 divided by 5 and truncated gives 2 to 11, so 10 to 55
				// cells are pre-filled in steps of 5; for example, 37 gives 7.4, then 7, then 35.
				float temp = Random.Range(10,60)/5.0f;
				m_hide[i] = ((int)temp)*5;
			}
			for (int j = 0;j < 2; j++) {
				if (m_currentLevel == 0) {
					if (j==0) {
						int index = Random.Range(0,15);
						if (index < 5)
							m_Num[i][j] = 2;
						else if (index < 10)
							m_Num[i][j] = 3;
						else
							m_Num[i][j] = 5;
						m_Num1[i][j] = 10;
						// If the box's cells would not fit in the grid after the pre-filled ones,
						// decrementing j redraws the same slot; level 0 boxes hold at most 5 * 10
						// = 50 cells.
						if ((m_Num[i][j]*m_Num1[i][j]) > (99-m_hide[i]))
							j--;
					} else {
						//1个框

						m_Num[i][j] = 0;
						m_Num1[i][j] = 0;
					}
				} else if (m_currentLevel == 1) {
					if (j==0) {
						// Level 1 cycles the row width 2, 3, 5 over the puzzles with five rows
						// each, so boxes hold 10, 15 or 25 cells.
						if (i%3==0)
							m_Num[i][j] = 2;
						else if (i%3==1)
							m_Num[i][j] = 3;
						else if (i%3==2)
							m_Num[i][j] = 5;
						else
							m_Num[i][j] = 5;
						m_Num1[i][j] = 5;
						if ((m_Num[i][j]*m_Num1[i][j]) > (99 - m_hide[i]))
							j--;
					} else {
						//1个框

						m_Num[i][j] = 0;
						m_Num1[i][j] = 0;
					}
				} else {
					if (j==0) {
						// Level 2 cycles widths 2, 5 and 10 with 3 to 9 rows, and the retry
						// redraws only the row count; for example, width 10 with 55 pre-filled
						// allows at most 4 rows, since 40 ≤ 44.
						if (i%3==0)
							m_Num[i][j] = 2;
						else if (i%3==1)
							m_Num[i][j] = 5;
						else if (i%3==2)
							m_Num[i][j] = 10;
						else
							m_Num[i][j] = 5;
						m_Num1[i][j] = Random.Range(3,10);
						if ((m_Num[i][j]*m_Num1[i][j]) > (99 - m_hide[i]))
							j--;
					} else {
						//1个框

						m_Num[i][j] = 0;
						m_Num1[i][j] = 0;
					}
				}
			}
		}

		#endregion

		m_currentTestIsCorrect = true;
		// Neighbouring cells overlap by 0.025, because the pitch is slightly less than the sprite
		// width.
		m_rectSizeX = m_rectPrefab.transform.Find("index").GetComponent<SpriteRenderer>().bounds.size.x - 0.025f;

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}

	protected override void BuildSectionUI()
	{
		// Everything built for a puzzle hangs under this root, so NewTest removes it with one
		// Destroy.
		m_parent = new GameObject("Parent");

		m_clickNum = 0;
		m_loop = 0;
		m_setKuangNum = 0;

		m_isDown = false;

		#region 数轴

		for (int i = 0; i < 100; i++) {
			// The first m_hide cells go to m_hideRect, so their list index equals their grid
			// index; all later cells are appended to m_rect.
			if (m_hide[m_currentTest] > i) {
				m_hideRect.Add(Instantiate(m_rectPrefab));
				m_hideRect[i].name = (i+1).ToString();
				m_hideRect[i].transform.Find("text").GetComponent<TextMesh>().text = m_hideRect[i].name;
				// Cells fill ten per row from the top left; for example, i = 23 sits in column 3,
				// row 2.
				m_hideRect[i].transform.position = new Vector3(-7.5f+(i%10)*m_rectSizeX, 2.75f - (i / 10)*m_rectSizeX,0);
				m_hideRect[i].transform.Find("down").gameObject.SetActive(true);
				m_hideRect[i].transform.SetParent(m_parent.transform);

				// Pre-filled cells lose their collider and mouse handler, so they raise no clicks.
				Destroy(m_hideRect[i].GetComponent<BoxCollider2D>());
				Destroy(m_hideRect[i].GetComponent<OnMouseAction>());
			} else {
				m_rect.Add(Instantiate(m_rectPrefab));
				m_rect[m_rect.Count-1].name = (i+1).ToString();
				m_rect[m_rect.Count-1].transform.Find("text").GetComponent<TextMesh>().text = m_rect[m_rect.Count-1].name;
				m_rect[m_rect.Count-1].transform.position = new Vector3(-7.5f+(i%10)*m_rectSizeX, 2.75f - (i / 10)*m_rectSizeX,0);
				m_rect[m_rect.Count-1].transform.SetParent(m_parent.transform);

			}
		}

		#endregion



		#region 框
		m_kuang = Instantiate(m_kuangPrefab);
		// The box origin is its bottom left corner; widths above 10 cells start further left.
		m_kuang.transform.position = new Vector3((m_Num[m_currentTest][0])>10 ? -0.6f : 0.2f, -3.5f, 0);
		m_kuang.transform.SetParent(m_parent.transform);
		// Dividing the wanted world size by the piece's current rendered size gives the scale
		// factor, so the bottom edge spans m_Num cells and the sides span m_Num1 cells.
		m_kuang.transform.Find("down").localScale = new Vector3(m_rectSizeX*m_Num[m_currentTest][0] / m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, 1, 1);
		m_kuang.transform.Find("L").localScale = new Vector3(1, (m_rectSizeX * m_Num1[m_currentTest][0]) / m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 1);
		m_kuang.transform.Find("R").localScale = new Vector3(1, (m_rectSizeX * m_Num1[m_currentTest][0]) / m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 1);
		// The sides and corners are then snapped to the ends of the resized bottom edge and to the
		// tops of the sides.
		m_kuang.transform.Find("L").position = m_kuang.transform.Find("down").position;
		m_kuang.transform.Find("LD").position = m_kuang.transform.Find("down").position;
		m_kuang.transform.Find("LU").position = new Vector3(m_kuang.transform.Find("L").position.x, m_kuang.transform.Find("L").position.y + m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y,0);
		m_kuang.transform.Find("R").position = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y,0);
		m_kuang.transform.Find("RD").position = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y,0);
		m_kuang.transform.Find("RU").position = new Vector3(m_kuang.transform.Find("R").position.x, m_kuang.transform.Find("R").position.y + m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y,0);


        m_line = Instantiate(m_linePrefab);
		// The count line is stretched to the box width and centred at the top of the sides. It is
		// labelled with the row width and parented to the box, so it moves with it.
		float f = (m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x) / m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
		m_line.transform.Find("line").localScale = new Vector3(f,1,1);
		float m_xx = (m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x) /2 + m_kuang.transform.Find("down").position.x;
		float m_yy = (m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y) + m_kuang.transform.Find("down").position.y;
		m_line.transform.position = new Vector3(m_xx,m_yy,0);
		m_line.transform.Find("L").localPosition = new Vector3((float)-m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2,0,0);
		m_line.transform.Find("R").localPosition = new Vector3(m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2,0,0);
		m_line.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][0].ToString();
		m_line.transform.SetParent(m_kuang.transform);
		#endregion

		m_currentTestIsCorrect = true;

		p_player.transform.localScale = new Vector3(0.6f,0.6f,0.0f);
		p_player.transform.position = new Vector3(-8.6f, -1.7f, 0.0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	protected override void MouseActions(GameObject sender,string eventString)
	{
		// Input is ignored while cells are moving.
		if (m_duringAnimation)
			return;
		
		base.MouseActions(sender,eventString);

		if (p_blocked)
			return;

		#region redo
		if ( sender == p_redo &&
		    eventString == "down")
		{
			RedoCurrentTest();
		}
		#endregion

		#region status bar
		// Status bar buttons are left to the base class.
		if (sender.transform.parent == p_statusBar.transform)
			return;
		#endregion

		// On tablets a press, or a drag onto a cell, only previews it; the cell under the finger
		// when it lifts is the one clicked. The confirm button is excluded.
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton)
			{
				if ((eventString == "enter" && m_isDown) || eventString == "down") {
					m_isDown = true;
					if (m_iosClickObj) {
						MouseExit (sender);
					}
					MouseEnter (sender);
					m_iosClickObj = sender;
				}
				if (eventString == "exit" && m_iosClickObj == sender) {
					MouseExit (m_iosClickObj);
					m_iosClickObj = null;
				}
				if (eventString == "up") {
					if (m_iosClickObj) {
						m_isDown = false;
						MouseDown (m_iosClickObj);
						m_iosClickObj = null;
					}
				}
			}
		} else {
			// With a mouse, hovering previews a cell and the press commits it.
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

	/// <summary>
	/// Cell names are their numbers, so subtracting the pre-filled count gives a 1-based position
	/// in m_rect, and clicks on taken cells are ignored. For example, with 5 pre-filled and 3
	/// taken, clicking cell 12 gives position 7, so m_rect 3 to 6 (cells 9 to 12) are copied.
	/// </summary>
	private void MouseDown(GameObject sender) {
		if (int.Parse(sender.name) - m_hideRect.Count - m_clickNum <= 0)
			return;

		m_duringAnimation = true;
		int num = int.Parse (sender.name) - m_hideRect.Count;
		for (int i = m_clickNum;i < (m_rect.Count);i++) {
			if (i < num && i >= m_clickNum) {
				m_rect[i].transform.Find("enter").gameObject.SetActive(true);

				// The copy, stripped of its collider and handler, is what moves, while the grid
				// cell stays highlighted.
				m_clickRect.Add(Instantiate(m_rect[i]));
				m_clickRect[m_clickRect.Count-1].transform.Find("enter").gameObject.SetActive(false);
				m_clickRect[m_clickRect.Count-1].transform.position = m_rect[i].transform.position;
				m_clickRect[m_clickRect.Count-1].transform.SetParent(m_parent.transform);

				Destroy(m_clickRect[m_clickRect.Count-1].GetComponent<BoxCollider2D>());
				Destroy(m_clickRect[m_clickRect.Count-1].GetComponent<OnMouseAction>());

				m_clickNum++;
				// The last selected cell is marked blue for the first box and yellow for the
				// second.
				if (i == num-1) {
					m_rect[i].transform.Find("blue").gameObject.SetActive(true);
					if (m_setKuangNum == 1) {
						m_rect[i].transform.Find("blue").gameObject.SetActive(false);
						m_rect[i].transform.Find("yellow").gameObject.SetActive(true);
					}
				}
			} else if (i > m_clickNum) {
				m_rect[i].transform.Find("enter").gameObject.SetActive(false);
			}
		}
		// Both branches use cell 1 as the reference and lift the copies 1.5 cells above the top
		// row. Up to ten copies keep their columns, since ten consecutive cells never share one;
		// longer runs are also lined up from column 0.
		for (int j = 0; j < (m_clickRect.Count); j++) {
			if (m_hideRect.Count > 0) {
				if (m_clickRect.Count <= 10) {
					iTween.MoveTo(m_clickRect[j],iTween.Hash("y",m_hideRect[0].transform.position.y + m_rectSizeX*1.5f,"easeType","linear","time",0.5f));
				} else {
					iTween.MoveTo(m_clickRect[j],iTween.Hash("x",m_hideRect[0].transform.position.x + j*m_rectSizeX, "y",m_hideRect[0].transform.position.y+ m_rectSizeX*1.5f,"easeType","linear","time",0.5f));
				}
			} else {
				if (m_clickRect.Count <= 10) {
					iTween.MoveTo(m_clickRect[j],iTween.Hash("y",m_rect[0].transform.position.y + m_rectSizeX*1.5f,"easeType","linear","time",0.5f));
				} else {
					iTween.MoveTo(m_clickRect[j],iTween.Hash("x",m_rect[0].transform.position.x + j*m_rectSizeX, "y",m_rect[0].transform.position.y + m_rectSizeX*1.5f,"easeType","linear","time",0.5f));
				}
			}
			// Numbers fade out over the same 0.5 s as the lift.
			iTween.ColorTo(m_clickRect[j].transform.Find("text").gameObject,iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));
		}

		// MoveR starts just after the lift ends.
		Invoke("MoveR",0.55f);
	}

	/// <summary>
	/// Highlights the cells from the first untaken one through the hovered one and clears the
	/// highlight beyond it.
	/// </summary>
	private void MouseEnter(GameObject sender) {
		int num = int.Parse (sender.name) - m_hideRect.Count;
		for (int i = m_clickNum;i < (m_rect.Count);i++) {
			if (i < num && i >= m_clickNum) {
				m_rect[i].transform.Find("enter").gameObject.SetActive(true);
			} else if (i >= num) {
				m_rect[i].transform.Find("enter").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Clears the preview on every untaken cell.
	/// </summary>
	private void MouseExit(GameObject sender) {
		for (int i = 0;i < (m_rect.Count);i++) {
			if (i >= m_clickNum) {
				m_rect[i].transform.Find("enter").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Destroying the root removes the grid, the copies and the boxes. The lists are cleared so
	/// they hold no destroyed objects, and the rebuild uses m_currentTest, which advances only
	/// after a correct answer.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_parent);
		m_rect.Clear();
		m_hideRect.Clear();
		m_clickRect.Clear();
		BuildSectionUI();

		m_duringAnimation = false;
	}

	/// <summary>
	/// Rebuilds the current puzzle from scratch without advancing m_currentTest.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet)
			ChangeiOSConfirmButton(false);
		
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Moves the middle beacon before the base failure update runs.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		p_beaconMiddle.transform.position = new Vector3(-1.1f, 0.0f, 0.0f);
		base.UpdatePlayerOnFailure();
	}

	private void Finish() {
		base.OnTestFinished();
	}


	/// <summary>
	/// Lines the copies up from the box's left edge, half a cell in, then judges the click: it is
	/// correct only if exactly the row width was selected.
	/// </summary>
	private void MoveR() {
		for (int i = 0;i < m_clickRect.Count;i++) {
			iTween.MoveTo(m_clickRect[i],iTween.Hash("x",m_kuang.transform.position.x+m_rectSizeX/2+i*m_rectSizeX, "easeType","linear","time",0.5f));
		}
		if (m_clickRect.Count == m_Num[m_currentTest][m_setKuangNum]) {
			m_currentTestIsCorrect = true;
		} else {
			m_currentTestIsCorrect = false;
		}
		if (m_currentTestIsCorrect) 
			StartCoroutine(MoveDown());
		else
			StartCoroutine(MoveError());
	}

	/// <summary>
	/// Waits for the slide to finish, hands the copies to the box and drops them to row m_loop.
	/// Emptying m_clickRect first makes the next click start a fresh run.
	/// </summary>
	private IEnumerator MoveDown() {
		yield return new WaitForSeconds(0.55f);

		List<GameObject> tempList = new List<GameObject>();
		for (int i = 0; i < m_clickRect.Count;i++ ) {
			tempList.Add(m_clickRect[i]);
		}

		m_clickRect.Clear();

		for (int i = 0;i < tempList.Count;i++) {
			tempList[i].transform.SetParent(m_kuang.transform);
			iTween.MoveTo(tempList[i], iTween.Hash("y",m_kuang.transform.position.y + m_rectSizeX/3 + m_loop*m_rectSizeX,"easeType","linear","time",0.5f));
		}
		// If rows remain, input is unlocked; for example, with 5 rows m_loop goes 0 to 4. After
		// the last row, input stays locked until ContinueClick or NewTest unlocks it.
		if (m_loop < (m_Num1[m_currentTest][m_setKuangNum]-1)) {
			m_duringAnimation = false;
			m_loop++;
		} else {
			yield return new WaitForSeconds(0.5f);
			// A second box is built only if this puzzle defines one and the first box was just
			// filled.
			if (m_Num[m_currentTest][1] > 0 && m_setKuangNum < 1) {
				SetScene();
			} else {
				StartCoroutine(ToFinish());
			}
		}
	}

	/// <summary>
	/// Shows what was wrong, then reports failure through ToFinish; m_currentTestIsCorrect is
	/// already false.
	/// </summary>
	private IEnumerator MoveError() {
		yield return new WaitForSeconds(0.55f);
		// Too many: the run is lifted above the count line, and every cell beyond the row width is
		// marked red.
		if (m_clickRect.Count > m_Num[m_currentTest][m_setKuangNum]) {
			for (int i = 0; i < m_clickRect.Count;i++) {
				iTween.MoveTo(m_clickRect[i], iTween.Hash("y",m_line.transform.position.y + m_rectSizeX,"easeType","linear","time",0.5f));
			}
			yield return new WaitForSeconds(0.55f);
			for (int i = 0; i < m_clickRect.Count;i++) {
				if (i >= m_Num[m_currentTest][m_setKuangNum]) {
					m_clickRect[i].transform.Find("red2").gameObject.SetActive(true);
				}
			}
		} else {
			
			// Too few: the run drops into the current row, and placeholders, each one cell right
			// of the previous, are appended up to the row width. For example, width 5 with 3
			// selected adds two. The list can't be empty, since MoveR runs only after MouseDown
			// has copied at least one cell.
			for (int i = 0; i < m_clickRect.Count;i++) {
				iTween.MoveTo(m_clickRect[i], iTween.Hash("y",m_kuang.transform.position.y + m_rectSizeX/2 + m_loop*m_rectSizeX,"easeType","linear","time",0.5f));
			}
			yield return new WaitForSeconds(0.55f);
			for (int i = 0;i < m_Num[m_currentTest][m_setKuangNum];i++) {
				if (i > m_clickRect.Count - 1) {
					m_clickRect.Add(Instantiate(m_rectPrefab));
					m_clickRect[m_clickRect.Count-1].transform.SetParent(m_parent.transform);
					m_clickRect[m_clickRect.Count-1].transform.position = new Vector3(m_clickRect[m_clickRect.Count-2].transform.position.x + m_rectSizeX, m_clickRect[m_clickRect.Count-2].transform.position.y,0);
					m_clickRect[m_clickRect.Count-1].transform.Find("red1").gameObject.SetActive(true);
					m_clickRect[m_clickRect.Count-1].transform.Find("index").gameObject.SetActive(false);
					m_clickRect[m_clickRect.Count-1].transform.Find("text").gameObject.SetActive(false);
				}
			}
		}

		StartCoroutine(ToFinish());
	}

	/// <summary>
	/// On success, advances the puzzle index and reports the fraction done (after the third puzzle,
	/// 3/7 ≈ 0.43); otherwise reports failure. After 2 seconds, the base class takes over.
	/// </summary>
	private IEnumerator ToFinish() {
		if (m_currentTestIsCorrect) {
			++m_currentTest;
			float percentage = (float)m_currentTest / (float)m_maxTest;
			UpdateStatusBarOnSuccess(percentage);
		} else {
			UpdateStatusBarOnFailure();
		}
		yield return new WaitForSeconds(2);
		Finish();
	}

	/// <summary>
	/// Prepares the second box: resets the run counters and builds the box from slot 1 the same way
	/// BuildSectionUI does, then parks it at x = 9 before sliding it in.
	/// </summary>
	private void SetScene() {
		m_clickNum = 0;
		m_loop = 0;
		m_setKuangNum = 1;

		GameObject temp = m_kuang;

		m_kuang = Instantiate(m_kuangPrefab);
		m_kuang.transform.position = new Vector3(1f, -3.5f, 0);
		m_kuang.transform.SetParent(m_parent.transform);
		m_kuang.transform.Find("down").localScale = new Vector3(m_rectSizeX*m_Num[m_currentTest][1] / m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, 1, 1);
		m_kuang.transform.Find("L").localScale = new Vector3(1, (m_rectSizeX * m_Num1[m_currentTest][1]) / m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y, 1);
		m_kuang.transform.Find("R").localScale = new Vector3(1, (m_rectSizeX * m_Num1[m_currentTest][1]) / m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y, 1);
		m_kuang.transform.Find("L").position = m_kuang.transform.Find("down").position;
		m_kuang.transform.Find("LD").position = m_kuang.transform.Find("down").position;
		m_kuang.transform.Find("LU").position = new Vector3(m_kuang.transform.Find("L").position.x, m_kuang.transform.Find("L").position.y + m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y,0);
		m_kuang.transform.Find("R").position = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y,0);
		m_kuang.transform.Find("RD").position = new Vector3(m_kuang.transform.Find("down").position.x + m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x, m_kuang.transform.Find("down").position.y,0);
		m_kuang.transform.Find("RU").position = new Vector3(m_kuang.transform.Find("R").position.x, m_kuang.transform.Find("R").position.y + m_kuang.transform.Find("R").GetComponent<Renderer>().bounds.size.y,0);


		m_line = Instantiate(m_linePrefab);
		float f = (m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x) / m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
		m_line.transform.Find("line").localScale = new Vector3(f,1,1);
		float m_xx = (m_kuang.transform.Find("down").GetComponent<Renderer>().bounds.size.x) /2 + m_kuang.transform.Find("down").position.x;
		float m_yy = (m_kuang.transform.Find("L").GetComponent<Renderer>().bounds.size.y) + m_kuang.transform.Find("down").position.y;
		m_line.transform.position = new Vector3(m_xx,m_yy,0);
		m_line.transform.Find("L").localPosition = new Vector3((float)-m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2,0,0);
		m_line.transform.Find("R").localPosition = new Vector3(m_line.transform.Find("line").GetComponent<Renderer>().bounds.size.x / 2,0,0);
		m_line.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][1].ToString();
		m_line.transform.SetParent(m_kuang.transform);
		m_kuang.transform.position = new Vector3(9f,-3.5f,0.0f);

		// Every cell is highlighted again, and every m_Num[0]-th cell of m_rect is marked blue;
		// for example, width 5 marks indices 4, 9, 14 and so on.
		for (int i = 0; i < m_rect.Count; i++)
		{
			m_rect[i].transform.Find("enter").gameObject.SetActive(true);
			if (i > 0 && (i+1)%m_Num[m_currentTest][0] == 0)
				m_rect[i].transform.Find("blue").gameObject.SetActive(true);
		}

		// Level 2 fades the old box and moves the new one into its place; other levels place the
		// new box 1.5 corner widths right of the old box's top right corner.
		if (m_currentLevel == 2) {
			iTween.ColorTo(temp, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(m_kuang,iTween.Hash("x",temp.transform.position.x,"easeType","linear","time",0.5f));
		} else
			iTween.MoveTo(m_kuang,iTween.Hash("x",temp.transform.Find("RU").position.x + temp.transform.Find("RU").GetComponent<Renderer>().bounds.size.x*1.5f,"easeType","linear","time",0.5f));
		// Input is unlocked once the 0.5 s slide is over.
		Invoke("ContinueClick",0.55f);
	}

	private void ContinueClick()
	{
		m_duringAnimation = false;
	}
}
