/*
 * Runs a linear-pattern exercise of seven tests, in one of two modes. Below level 2 the player
 * fills hidden lantern columns whose counts change by a fixed step; at level 2 and above the
 * player types missing products into a table of value and value times 1, 2 or 4. InitGameVariables
 * generates every test up front, BuildSectionUI builds one test, and MouseActions routes pointer
 * events to MouseEnetr, MouseExit and MouseDown. In table mode an iTween chain (MoveTextR,
 * SetLantern, MoveLantern, then MoveTextR again) turns each row into a column. Both modes end in
 * judge, which checks the counts and calls Finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class SASPMakeItLinearManager : SectionManager
{		
	/// <summary>
	/// m_parent owns everything one test builds, so NewTest can delete it with one call. m_clickObj
	/// is the element waiting for a tablet commit, m_hideObj is the table cell being answered, and
	/// m_moveText is the text clone carried by the row animation.
	/// </summary>
	GameObject 				m_parent, m_clickObj, m_BK, m_lineW, m_inputFloor, m_digitButton, m_hideObj, m_text, m_moveText;
	/// <summary>
	/// One hanger per column at a fixed x. MoveLantern uses hanger m_loop-1 as the target for the
	/// column built from table row m_loop.
	/// </summary>
	List<GameObject> 		m_lanternUp = new List<GameObject>();
	/// <summary>
	/// Lanterns per column, indexed like m_Num[m_currentTest]; judge reads each inner list's Count
	/// as the player's answer for that column.
	/// </summary>
	List<List<GameObject>> 	m_lantern = new List<List<GameObject>>();
	/// <summary>
	/// Left cells here and right cells below, used at level 2 and above. Index 0 is the header row,
	/// so data row r shows m_Num[m_currentTest][r-1].
	/// </summary>
	List<GameObject> 		m_Lrect = new List<GameObject>();
	List<GameObject> 		m_Rrect = new List<GameObject>();
	/// <summary>
	/// Input boxes are added in ascending row order, so entry k belongs to row
	/// m_hide[m_currentTest][k] as long as that row list is ascending.
	/// </summary>
	List<GameObject> 		m_input = new List<GameObject>();
	/// <summary>
	/// Bottom lanterns of wrongly sized columns. The other lanterns of each such column are
	/// parented to it, so one tween moves the whole column.
	/// </summary>
	List<GameObject> m_error = new List<GameObject>();
	
	/// <summary>
	/// m_maxTest is both the number of pre-generated tests and the denominator of the success
	/// fraction in Finish.
	/// </summary>
	int 	m_maxTest = 7, m_currentTest, m_currentLevel;
	
	bool 	m_currentTestIsCorrect, m_duringAnimation;
	
	/// <summary>
	/// Per test, m_Num holds each column's base value and m_hide which entries are hidden. Below
	/// level 2 m_hide holds 0-based column indices; at level 2 and above it holds 1-based table row
	/// indices, because row 0 is the header.
	/// </summary>
	int[][] m_Num, m_hide, m_RNum;
	/// <summary>
	/// Per test, m_index is the step between rows at level 2 and m_Rindex is the multiplier 1, 2 or
	/// 4 applied to the right column.
	/// </summary>
	int[] 	m_index, m_Rindex;
	
	/// <summary>
	/// Below level 2 this is the position in m_hide of the column being filled. At level 2 and
	/// above it counts digits typed into the current box: 0 for tens, 1 for ones, 2 for done.
	/// </summary>
	int 	m_clickNum;
	float 	m_lanternSizeY;
	/// <summary>
	/// At level 2 and above this is first the index of the input box being answered. After
	/// SetDigitButton resets it, it becomes the table row being animated.
	/// </summary>
	int 	m_loop;
	
	private GameObject 	m_BKPrefab, m_lanternUpPrefab, m_lanternPrefab, m_linePrefab, m_inputFloorPrefab, m_LRectPrefab, m_RRectPrefab, m_rectPrefab, m_inputBoxPrefab, m_inputPrefab, m_textPrefab;
	VectorLine line;
	/// <summary>
	/// Lines drawn by drawBundleLines, kept so the next call can destroy them before drawing again.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2[] linePoints = {Vector2.zero, Vector2.zero};
	
	// Use this for initialization
	void Start ()
	{
		// Prefabs must be loaded before InitGameVariables reads the lantern prefab's height. All
		// tests must also be generated before BuildSectionUI reads m_Num[m_currentTest].
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	/// <summary>
	/// Loads every prefab and sets the default Chinese font and its material on each TextMesh of
	/// the prefab assets themselves, so instances made later need no font setup of their own.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Font defaultFont = ResourceManager.Instance.defaultChineseFont;

		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_BK");
		m_lanternUpPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_up");
		m_lanternPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_lantern");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section6_line");
		m_linePrefab.GetComponent<SpriteRenderer>().sortingOrder = 13;
		m_inputFloorPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_inputFloor");	

		m_LRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_LRect");
		m_LRectPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultFont;
		m_LRectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
		m_RRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_RRect");
		m_RRectPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultFont;
		m_RRectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_Rect");
		m_rectPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultFont;
		m_rectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;

		m_inputBoxPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_inputBox");
		// The input box prefab holds digit buttons named 0 to 9, and MouseDown uses those names
		// directly as the typed digit.
		for(int i = 0; i < 10; i++) {
			m_inputBoxPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = defaultFont;
			m_inputBoxPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
		}
		m_inputBoxPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultFont;
		m_inputBoxPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
		// The inputBox child, with a tens slot and a ones slot, is the part BuildSectionUI clones
		// into the table cells.
		GameObject temp = m_inputBoxPrefab.transform.Find("inputBox").gameObject;
		temp.transform.Find("ten").Find("text").GetComponent<TextMesh>().font = defaultFont;
		temp.transform.Find("ten").Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
		temp.transform.Find("one").Find("text").GetComponent<TextMesh>().font = defaultFont;
		temp.transform.Find("one").Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;

		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_text");
		m_textPrefab.GetComponent<TextMesh>().font = defaultFont;
		m_textPrefab.GetComponent<MeshRenderer>().material = defaultFont.material;
	}
	
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_duringAnimation = false;
		// Every test's numbers are generated here up front; BuildSectionUI reads only the entry
		// for m_currentTest.
		m_Num = new int[m_maxTest][];
		m_hide = new int[m_maxTest][];
		m_index = new int[m_maxTest];
		m_Rindex = new int[m_maxTest];

		if(m_currentLevel > 1) {
			for(int i = 0; i < m_maxTest; i++) {
				// Range(1, 4) yields 1, 2 or 3, and 3 is remapped to 4. The multiplier is
				// therefore 1, 2 or 4, matching the tail, ear and leg labels in BuildSectionUI.
				m_Rindex[i] = UnityEngine.Random.Range(1, 4);
				if(m_Rindex[i] == 3) m_Rindex[i] = 4;
				if(m_currentLevel == 2) {
					m_index[i] = UnityEngine.Random.Range(1, 4);
					if(i > 0) {
						// Rerolls both values while the drawn pair equals the previous test's
						// pair.
						while(m_index[i-1] == m_index[i] && m_Rindex[i] == m_Rindex[i-1]) {
							m_index[i] = UnityEngine.Random.Range(1, 4);
							m_Rindex[i] = UnityEngine.Random.Range(1, 4);
							if(m_Rindex[i] == 3) m_Rindex[i] = 4;
						}	
					}
					// With multiplier 4 the table has three rows and a step of 3 is lowered to 2,
					// which caps the largest product at 5 × 4 = 20. Otherwise four rows are used.
					if(m_Rindex[i] == 4) {
						m_Num[i] = new int[3];
						m_hide[i] = new int[2];
						if(m_index[i] == 3) m_index[i] = 2;
					} else {
						m_Num[i] = new int[4];
						m_hide[i] = new int[3];
					}
					// Row j holds 1 + (j-1)·step, so step 3 gives 1, 4, 7, 10. Every row from 2
					// upward is hidden, so only the first row shows its product.
					for(int j = 1; j <= m_Num[i].Length; j++) {
						m_Num[i][j-1] = 1 + (j-1) * m_index[i];
						if(j > 1) {
							m_hide[i][j-2] = j;
						}
					}
				} else {
					// Above level 2 the left column is always 1 to 5, and two distinct rows are
					// hidden, sorted ascending. The multiplier is rerolled until it differs from
					// the previous test's.
					m_index[i] = 1;
					if(i > 0) {
						while(m_Rindex[i] == m_Rindex[i-1]) {
							m_Rindex[i] = UnityEngine.Random.Range(1, 4);
							if(m_Rindex[i] == 3) m_Rindex[i] = 4;
						}
					}
					m_Num[i] = new int[5];
					m_hide[i] = new int[2];
					m_hide[i][0] = UnityEngine.Random.Range(1, 6);
					m_hide[i][1] = UnityEngine.Random.Range(1, 6);
					while(m_hide[i][0] == m_hide[i][1]) {
						m_hide[i][0] = UnityEngine.Random.Range(1, 6);
						m_hide[i][1] = UnityEngine.Random.Range(1, 6);	
					}
					if(m_hide[i][0] > m_hide[i][1]) {
						int temp = m_hide[i][0];
						m_hide[i][0] = m_hide[i][1];
						m_hide[i][1] = temp;	
					}
					for(int j = 1; j <= 5; j++) m_Num[i][j-1] = j;
				}
			}	
		}		
		if(m_currentLevel < 2) {
			for(int i = 0; i < m_maxTest; i++) {
				// Within this branch the array always has six columns, one per hanger.
				m_Num[i] = new int[m_currentLevel < 2 ? 6 : 5];
				// temp is the step, 1 to 3, and it is rerolled while it equals the previous test's
				// first count.
				int temp = UnityEngine.Random.Range(1, 4);
				if(i > 0) while(temp == m_Num[i-1][0]) temp = UnityEngine.Random.Range(1, 4);
				for(int j = 0; j < (m_currentLevel < 2 ? 6 : 5); j++) {
					// Tests where i/7 exceeds one half (zero-based tests 4 to 6) count down from
					// 6·step; the rest count up from step. Step 2 gives 2, 4, …, 12 or 12, 10, …,
					// 2. The largest count, 18, fits in the 22 slots BuildSectionUI gives a hidden
					// column.
					if((float)i/m_maxTest > 0.5f) m_Num[i][j] = temp * (6-j);
					else m_Num[i][j] = temp + j * temp;
				}	
				// Level 0 always hides the last column; level 1 hides two distinct random columns.
				if(m_currentLevel == 0) {
					m_hide[i] = new int[1];
					m_hide[i][0] = 5;
				} else if(m_currentLevel == 1) {
					m_hide[i] = new int[2];
					m_hide[i][0] = UnityEngine.Random.Range(0, 6);
					m_hide[i][1] = UnityEngine.Random.Range(0, 6);
					while(m_hide[i][0] == m_hide[i][1]) {
						m_hide[i][0] = UnityEngine.Random.Range(0, 6);
						m_hide[i][1] = UnityEngine.Random.Range(0, 6);	
					}
				}
			}
			// When two columns are hidden this puts the smaller index first, so the player fills
			// columns left to right in MouseDown.
			for(int i = 0; i < m_maxTest; i++) {
				if(m_hide[i].Length > 1) {
					for(int j = 1; j < m_hide[m_currentTest].Length; j++) {
						if(m_hide[i][0] > m_hide[i][j]) {
							int temp = m_hide[i][0];
							m_hide[i][0] = m_hide[i][1];
							m_hide[i][1] = temp;	
						}
					}
				}
			}	
		}

		// Lantern height is read once from the prefab and used as the vertical spacing of every
		// stacked lantern.
		m_lanternSizeY = m_lanternPrefab.GetComponent<Renderer>().bounds.size.y;
		m_BK = UnityEngine.Object.Instantiate(m_BKPrefab);
		// One background image is shown per mode.
		if(m_currentLevel < 2) {
			m_BK.transform.Find("BK2").gameObject.SetActive(false);	
		} else {
			m_BK.transform.Find("BK1").gameObject.SetActive(false);	
		}
	}
	
	protected override void BuildSectionUI()
	{
		// Everything built for a test is parented here so NewTest can remove it with one Destroy;
		// the background stays outside it.
		m_parent = new GameObject("Parent");
		m_clickNum = 0;
		m_loop = 0;
		// Lantern mode: each column hangs at x = -5 + 2i, with its lanterns stacked down from y
		// 2.5. Each lantern is named by its index so a click can be parsed back into a count.
		if(m_currentLevel < 2) {
			for(int i = 0; i < m_Num[m_currentTest].Length; i++) {
				m_lanternUp.Add(UnityEngine.Object.Instantiate(m_lanternUpPrefab));
				m_lanternUp[i].transform.position = new Vector3(-5 + i*2,2.5f,0);
				m_lanternUp[i].transform.Find("line").localScale = new Vector3(1,9,1);
				if(i > 0) {
					m_lanternUp[i].transform.Find("line").localScale = new Vector3(1,6,1);
					if(i == 4) {
						m_lanternUp[i].transform.Find("line").localScale = new Vector3(1,3,1);
					}
				}
				m_lanternUp[i].transform.SetParent(m_parent.transform);
				m_lantern.Add(new List<GameObject>());
				for(int j = 0; j < m_Num[m_currentTest][i]; j++) {
					m_lantern[i].Add(UnityEngine.Object.Instantiate(m_lanternPrefab));
					m_lantern[i][j].name = j.ToString();
					m_lantern[i][j].transform.position = new Vector3(m_lanternUp[i].transform.position.x, 2.5f - j * m_lantern[i][j].GetComponent<Renderer>().bounds.size.y, 0);
					m_lantern[i][j].transform.SetParent(m_parent.transform);
					// Only the bottom lantern of a column shows its down marker.
					if(j == m_Num[m_currentTest][i] - 1) {
						m_lantern[i][j].transform.Find("down").gameObject.SetActive(true);	
					}
				}
			}
			// Hidden columns are made invisible and padded to 22 invisible slots; clicking slot j
			// later sets that column to j + 1 lanterns. Colliders and OnMouseAction start disabled
			// so that only one column is clickable at a time.
			for(int i = 0; i < m_hide[m_currentTest].Length; i++) {
				for(int j = 0; j < m_lantern[m_hide[m_currentTest][i]].Count; j++) {
					m_lantern[m_hide[m_currentTest][i]][j].GetComponent<SpriteRenderer>().enabled = false;
					m_lantern[m_hide[m_currentTest][i]][j].AddComponent<BoxCollider2D>().enabled = false;
					m_lantern[m_hide[m_currentTest][i]][j].AddComponent<OnMouseAction>().enabled = false;
					m_lantern[m_hide[m_currentTest][i]][j].transform.Find("down").gameObject.SetActive(false);
				}
				for(int j = m_lantern[m_hide[m_currentTest][i]].Count; j < 22; j++) {
					m_lantern[m_hide[m_currentTest][i]].Add(UnityEngine.Object.Instantiate(m_lanternPrefab));
					m_lantern[m_hide[m_currentTest][i]][j].name = j.ToString();
					m_lantern[m_hide[m_currentTest][i]][j].transform.position = new Vector3(m_lantern[m_hide[m_currentTest][i]][0].transform.position.x, 2.5f - j * m_lantern[m_hide[m_currentTest][i]][j].GetComponent<Renderer>().bounds.size.y, 0);
					m_lantern[m_hide[m_currentTest][i]][j].transform.SetParent(m_parent.transform);
					m_lantern[m_hide[m_currentTest][i]][j].GetComponent<SpriteRenderer>().enabled = false;
					m_lantern[m_hide[m_currentTest][i]][j].AddComponent<BoxCollider2D>().enabled = false;
					m_lantern[m_hide[m_currentTest][i]][j].AddComponent<OnMouseAction>().enabled = false;
				}
			}
			// Enables input for the first hidden column only; MouseDown moves it on to the next
			// one.
			for(int i = 0; i < m_lantern[m_hide[m_currentTest][m_clickNum]].Count; i++) {
				m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<BoxCollider2D>().enabled = true;
				m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<OnMouseAction>().enabled = true;
			}
			m_inputFloor = UnityEngine.Object.Instantiate(m_inputFloorPrefab);	
			m_inputFloor.transform.SetParent(m_parent.transform);
			// The input floor marks the column to fill. MouseDown moves it to each next column and
			// destroys it after the last one.
			m_inputFloor.transform.position = new Vector3(m_lantern[m_hide[m_currentTest][0]][0].transform.position.x,-1,0);
		} else {
			// Table mode: rows run from 0 to Length inclusive because row 0 is the header, and one
			// hanger is built for each data row.
			for(int i = 0; i <= m_Num[m_currentTest].Length; i++) {
				if(i == 0) {
					m_Lrect.Add(UnityEngine.Object.Instantiate(m_LRectPrefab));
					m_Lrect[i].transform.SetParent(m_parent.transform);
					m_Lrect[i].transform.position = new Vector3(-7, 2.5f, 0);
					m_Rrect.Add(UnityEngine.Object.Instantiate(m_RRectPrefab));
					m_Rrect[i].transform.SetParent(m_parent.transform);
					// The right cell sits one left-cell width to the right, overlapping it by
					// 0.07.
					m_Rrect[i].transform.position = new Vector3(m_Lrect[i].transform.position.x + m_Lrect[i].GetComponent<Renderer>().bounds.size.x - 0.07f,m_Lrect[i].transform.position.y,0);
					
					m_text = UnityEngine.Object.Instantiate(m_textPrefab);
					// The header and sentence name a dog's tail, ears or legs, matching the
					// multiplier 1, 2 or 4 that fills the right column.
					if(m_Rindex[m_currentTest] == 1) {
						m_Rrect[i].transform.Find("text").GetComponent<TextMesh>().text = "尾巴";
						m_text.GetComponent<TextMesh>().text = "一只狗有1条尾巴";
					} else if(m_Rindex[m_currentTest] == 2) {
						m_Rrect[i].transform.Find("text").GetComponent<TextMesh>().text = "耳朵";
						m_text.GetComponent<TextMesh>().text = "一只狗有2只耳朵";
					} else {
						m_Rrect[i].transform.Find("text").GetComponent<TextMesh>().text = "腿";
						m_text.GetComponent<TextMesh>().text = "一只狗有4条腿";
					}
					m_text.transform.SetParent(m_parent.transform);
				} else {
					m_Lrect.Add(UnityEngine.Object.Instantiate(m_rectPrefab));
					m_Lrect[i].transform.SetParent(m_parent.transform);
					// Rows step down by half the cell's x size plus 0.105, so the cell's width
					// sets the row spacing.
					m_Lrect[i].transform.position = new Vector3(-7, m_Lrect[i-1].transform.position.y - m_Lrect[i].GetComponent<Renderer>().bounds.size.x/2 - 0.105f, 0);
					m_Lrect[i].transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest][i-1].ToString();
					m_Rrect.Add(UnityEngine.Object.Instantiate(m_rectPrefab));
					m_Rrect[i].transform.SetParent(m_parent.transform);
					m_Rrect[i].transform.position = new Vector3(m_Lrect[i].transform.position.x + m_Lrect[i].GetComponent<Renderer>().bounds.size.x - 0.07f,m_Lrect[i].transform.position.y,0);
					// The right cell shows left value × multiplier, for example 3 × 4 = 12.
					m_Rrect[i].transform.Find("text").GetComponent<TextMesh>().text = (m_Num[m_currentTest][i-1] * m_Rindex[m_currentTest]).ToString();
					// A hidden row has its text turned off and gets an input box child named D,
					// which MouseDown destroys once the answer is entered.
					for(int j = 0; j < m_hide[m_currentTest].Length; j++) {
						if(i == m_hide[m_currentTest][j]) {
							m_Rrect[i].transform.Find("text").gameObject.SetActive(false);
							m_input.Add(UnityEngine.Object.Instantiate(m_inputBoxPrefab.transform.Find("inputBox").gameObject));		
							m_input[m_input.Count-1].transform.SetParent(m_Rrect[i].transform);
							m_input[m_input.Count-1].transform.localPosition = Vector3.zero;
							m_input[m_input.Count-1].name = "D";
						}
					}
				}
				if(i < m_Num[m_currentTest].Length) {
					m_lanternUp.Add(UnityEngine.Object.Instantiate(m_lanternUpPrefab));
					m_lanternUp[i].transform.position = new Vector3(-1 + i*2,2.5f,0);
					if(i == 0) {
						m_lanternUp[i].transform.Find("line").localScale = new Vector3(1,9,1);
					} else if(i == 1) {
						m_lanternUp[i].transform.Find("line").localScale = new Vector3(1,5,1);
					} else if(i == 3) {
						m_lanternUp[i].transform.Find("line").localScale = new Vector3(1,5.2f,1);
					} else {
						m_lanternUp[i].transform.Find("line").localScale = new Vector3(1,6.5f,1);
					}
					m_lanternUp[i].transform.SetParent(m_parent.transform);
				}
			}
			// Opens the keypad for the first input box; if there are no input boxes, it goes
			// straight to the row animation.
			SetDigitButton();
		}			
		// Each newly built test starts as correct; judge sets it false when a column count is
		// wrong.
		m_currentTestIsCorrect = true;
		ChangeiOSConfirmButton(false);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 99;
		// The player stays hidden until Finish shows it.
		p_player.SetActive(false);
		p_player.transform.position = new Vector3(-9,-4.3f,0);
	}

	/// <summary>
	/// Clones the full input box prefab as a keypad beside the row of box m_loop, highlights that
	/// box's tens slot and clears the cell that will take the answer. Once every box has an answer,
	/// it resets m_loop to 0 and starts MoveTextR, which begins at row 1.
	/// </summary>
	void SetDigitButton() {
		m_clickNum = 0;
		if(m_loop < m_input.Count) {
			m_duringAnimation = false;
			m_digitButton = UnityEngine.Object.Instantiate(m_inputBoxPrefab);
			m_input[m_loop].transform.Find("line").gameObject.SetActive(true);
			m_input[m_loop].transform.Find("ten").Find("enter").gameObject.SetActive(true);
			m_input[m_loop].transform.Find("ten").Find("down").gameObject.SetActive(false);
			m_digitButton.transform.position = new Vector3(1.75f, m_input[m_loop].transform.position.y,0);
			m_digitButton.transform.SetParent(m_parent.transform);
			// The keypad clone hides its own input box copy; the box the player fills is the one
			// already inside the table cell.
			m_digitButton.transform.Find("inputBox").gameObject.SetActive(false);
			m_digitButton.transform.Find("index").localScale = new Vector3(10,1,1);
			// Indexing m_Rrect through m_hide relies on m_input and m_hide sharing ascending row
			// order.
			m_hideObj = m_Rrect[m_hide[m_currentTest][m_loop]];
			m_hideObj.transform.Find("text").GetComponent<TextMesh>().text = string.Empty;
		} else {
			m_loop = 0;
			MoveTextR();
		}
	}
	
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// All events are dropped while an animation or judging is running.
		if(m_duringAnimation) return;
		base.MouseActions(sender, eventString);
		
		if(p_blocked)
		{
			return;
		}
		
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();	
		}
		
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;	
		}
		// On tablets, a tap only previews. Below level 2 the confirm button commits the previewed
		// lantern count; at level 2 and above, releasing over the previewed key commits it. On
		// other devices enter, exit and down map straight to preview, clear and commit.
		if(ResourceManager.Instance.isTablet) {
			if(m_currentLevel < 2) {
				if(sender != p_iOSConfirmButton) {
					if(eventString == "enter" || eventString == "down") {
						// Clears the earlier preview before showing the new one, so only one
						// preview is visible.
						if(m_clickObj) MouseExit(m_clickObj);
						m_clickObj = sender;
						MouseEnetr(sender);
						ChangeiOSConfirmButton(true);
					}
				}
				if(sender == p_iOSConfirmButton && eventString == "down") {
					MouseDown(m_clickObj);
					ChangeiOSConfirmButton(false);
					m_clickObj = null;
				}
			} else {
				if(sender != p_iOSConfirmButton) {
					if(eventString == "enter" || eventString == "down") {
						if(m_clickObj) MouseExit(m_clickObj);
						m_clickObj = sender;
						MouseEnetr(sender);
					}
					if(eventString == "exit" && m_clickObj && sender == m_clickObj) {
						MouseExit(m_clickObj);
						m_clickObj = null;
					}
					if(eventString == "up" && m_clickObj) {
						MouseExit(m_clickObj);
						MouseDown(m_clickObj);
						m_clickObj = null;
					}
				}
			}
		} else {
			if(eventString == "enter") MouseEnetr(sender);
			if(eventString == "exit") MouseExit(sender);
			if(eventString == "down") MouseDown(sender);
		}
	}
	
	/// <summary>
	/// Commits a choice. In lantern mode, clicked slot index k sets the current hidden column to k
	/// + 1 lanterns; in table mode, it handles a digit or back key for the current input box.
	/// </summary>
	void MouseDown(GameObject sender) {
		if(m_currentLevel < 2) {
			// Blocks further events until the column is settled.
			m_duringAnimation = true;
			int clickIndex = int.Parse(sender.name);
			for(int i = 0; i < m_lantern[m_hide[m_currentTest][m_clickNum]].Count; i++) {
				if(i <= clickIndex) {
					m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<SpriteRenderer>().enabled = true;
					m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("enter").gameObject.SetActive(false);
					UnityEngine.Object.Destroy(m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<BoxCollider2D>());
					UnityEngine.Object.Destroy(m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<OnMouseAction>());
					if(i == clickIndex) m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("down").gameObject.SetActive(true);
					else m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("down").gameObject.SetActive(false);
				} else {
					// Removing an item shifts the rest down, so i is decremented to revisit the
					// same index. Afterwards the column's Count is exactly clickIndex + 1, the
					// value judge checks.
					UnityEngine.Object.Destroy(m_lantern[m_hide[m_currentTest][m_clickNum]][i]);
					m_lantern[m_hide[m_currentTest][m_clickNum]].Remove(m_lantern[m_hide[m_currentTest][m_clickNum]][i]);
					i--;
				}
			}
			m_clickNum++;
			// After the last hidden column, judge starts and input stays blocked. Otherwise the
			// floor moves to the next hidden column and its slots become clickable.
			if(m_hide[m_currentTest].Length == m_clickNum) {
				m_duringAnimation = true;
				UnityEngine.Object.Destroy(m_inputFloor);
				StartCoroutine(judge());
			} else {
				m_duringAnimation = false;
				m_inputFloor.transform.position = new Vector3(m_lantern[m_hide[m_currentTest][m_clickNum]][0].transform.position.x,-1.5f,0);
				for(int i = 0; i < m_lantern[m_hide[m_currentTest][m_clickNum]].Count; i++) {
					m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<BoxCollider2D>().enabled = true;
					m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<OnMouseAction>().enabled = true;
				}
			}
		} else {	
			// Back returns to tens entry: both digits are cleared, the 0 key is re-enabled and the
			// label switches back to the tens prompt.
			if(sender.name == "back") {
				m_input[m_loop].transform.Find("ten").Find("enter").gameObject.SetActive(true);
				m_input[m_loop].transform.Find("ten").Find("down").gameObject.SetActive(false);
				m_input[m_loop].transform.Find("one").Find("enter").gameObject.SetActive(false);
				m_input[m_loop].transform.Find("one").Find("down").gameObject.SetActive(true);
				m_input[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text = string.Empty;
				m_input[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text = string.Empty;
				m_digitButton.transform.Find("index").localScale = new Vector3(10,1,1);
				m_digitButton.transform.Find("back").gameObject.SetActive(false);
				m_digitButton.transform.Find("0").Find("down").gameObject.SetActive(false);
				m_digitButton.transform.Find("0").GetComponent<BoxCollider2D>().enabled = true;
				m_digitButton.transform.Find("0").GetComponent<OnMouseAction>().enabled = true;
				m_digitButton.transform.Find("text").GetComponent<TextMesh>().text = "十位";
				// Undoes the increment made when the tens digit was typed.
				m_clickNum--;
			} else {
				if(m_clickNum == 0) {
					m_input[m_loop].transform.Find("ten").Find("enter").gameObject.SetActive(false);
					m_input[m_loop].transform.Find("ten").Find("down").gameObject.SetActive(false);
					m_input[m_loop].transform.Find("one").Find("enter").gameObject.SetActive(true);
					m_input[m_loop].transform.Find("one").Find("down").gameObject.SetActive(false);
					m_input[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text = sender.name;
					// Choosing 0 for tens disables the 0 key, so the ones digit cannot also be 0;
					// a leading 0 is shown in gray.
					if(sender.name == "0") {
						sender.transform.Find("down").gameObject.SetActive(true);	
						sender.GetComponent<BoxCollider2D>().enabled = false;
						sender.GetComponent<OnMouseAction>().enabled = false;
					}
					m_input[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text = string.Empty;
					m_digitButton.transform.Find("index").localScale = new Vector3(8,1,1);
					m_digitButton.transform.Find("back").gameObject.SetActive(true);
					m_digitButton.transform.Find("back").Find("enter").gameObject.SetActive(false);
					m_digitButton.transform.Find("text").GetComponent<TextMesh>().text = "个位";
					if(sender.name == "0") {
						m_input[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().color = Color.gray;
					} else {
						m_input[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().color = Color.black;
					}
					m_clickNum++;
				} else if(m_clickNum == 1) {
					m_input[m_loop].transform.Find("one").Find("enter").gameObject.SetActive(false);
					m_input[m_loop].transform.Find("one").Find("down").gameObject.SetActive(false);
					m_input[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text = sender.name;
					m_clickNum++;
				}	
				// With both digits in, the answer replaces the cell text. int.Parse drops a
				// leading zero, so tens 0 and ones 7 show as 7. SetLantern later parses this text
				// as the column's lantern count.
				if(m_clickNum > 1) {
					m_duringAnimation = true;
					m_hideObj.transform.Find("text").GetComponent<TextMesh>().text = m_input[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text + m_input[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text;
					m_hideObj.transform.Find("text").GetComponent<TextMesh>().text = int.Parse(m_hideObj.transform.Find("text").GetComponent<TextMesh>().text).ToString();
					m_hideObj.transform.Find("text").gameObject.SetActive(true);
					// The keypad and the cell's D box are removed before SetDigitButton moves on
					// to the next box.
					UnityEngine.Object.Destroy(m_digitButton);
					UnityEngine.Object.Destroy(m_hideObj.transform.Find("D").gameObject);
					m_loop++;
					SetDigitButton();
				}
			}
		}
	}
	
	/// <summary>
	/// Preview: lantern mode shows the slots up to the hovered index with their highlight and hides
	/// the rest; table mode highlights the hovered key.
	/// </summary>
	void MouseEnetr(GameObject sender) {
		if(m_currentLevel < 2) {
			int clickIndex = int.Parse(sender.name);
			for(int i = 0; i < m_lantern[m_hide[m_currentTest][m_clickNum]].Count; i++) {
				if(i <= clickIndex) {
					m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<SpriteRenderer>().enabled = true;
					m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("enter").gameObject.SetActive(true);
					if(i == clickIndex) m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("down").gameObject.SetActive(true);
					else m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("down").gameObject.SetActive(false);
				} else {
					m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<SpriteRenderer>().enabled = false;
					m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("enter").gameObject.SetActive(false);
				}
			}
		} else {
			sender.transform.Find("enter").gameObject.SetActive(true);
		}
	}
	
	void MouseExit(GameObject sender) {
		if(m_currentLevel < 2) {
			// Hides every slot of the current column, since nothing in it is committed yet.
			for(int i = 0; i < m_lantern[m_hide[m_currentTest][m_clickNum]].Count; i++) {
				m_lantern[m_hide[m_currentTest][m_clickNum]][i].GetComponent<SpriteRenderer>().enabled = false;
				m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("enter").gameObject.SetActive(false);
				m_lantern[m_hide[m_currentTest][m_clickNum]][i].transform.Find("down").gameObject.SetActive(false);
			}
		} else {
			sender.transform.Find("enter").gameObject.SetActive(false);	
		}
	}

	/// <summary>
	/// Rebuilds for m_currentTest, which this method does not change; a new test appears only after
	/// Finish has advanced it.
	/// </summary>
	protected override void NewTest()
	{
		UnityEngine.Object.Destroy(m_parent);
		// Destroying m_parent removes every test object, so the lists are cleared of those
		// destroyed references before BuildSectionUI refills them.
		m_lanternUp.Clear();
		m_lantern.Clear();
		m_error.Clear();
		m_Lrect.Clear();
		m_Rrect.Clear();
		m_input.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
	}
	
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// A success advances m_currentTest and reports the fraction done, for example 3/7 ≈ 0.43 after
	/// the third success. A failure keeps the same test index.
	/// </summary>
	private void Finish()
	{
		p_player.SetActive(true);
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			float successPercentage = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(successPercentage);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// One step of the row animation: advances to the next table row, moves the highlight from the
	/// previous row to it, and slides a blue copy of the right cell's text 1.7 units right over 0.5
	/// s before calling SetLantern. After the last row, judge runs.
	/// </summary>
	void MoveTextR() {
		m_loop += 1;
		// Row 1 has no earlier data row to clear, because row 0 is the header.
		if(m_loop > 1) {
			m_Rrect[m_loop-1].transform.Find("enter").gameObject.SetActive(false);
			m_Lrect[m_loop-1].transform.Find("enter").gameObject.SetActive(false);
		}
		if(m_Rrect.Count > m_loop) {
			m_Rrect[m_loop].transform.Find("enter").gameObject.SetActive(true);
			m_Lrect[m_loop].transform.Find("enter").gameObject.SetActive(true);
			m_moveText = UnityEngine.Object.Instantiate(m_Rrect[m_loop].transform.Find("text").gameObject);
			m_moveText.transform.position = m_Rrect[m_loop].transform.Find("text").position;
			m_moveText.GetComponent<TextMesh>().color = Color.blue;
			iTween.MoveBy(m_moveText, iTween.Hash("x",1.7f, "easeType", "linear", "time", 0.5f, "oncomplete", "SetLantern", "onCompleteTarget", gameObject));	
		} else {
			StartCoroutine(judge());
		}
	}
	
	/// <summary>
	/// Builds a column with as many lanterns as the moved text shows, centred vertically on it,
	/// then sends a copy of the left cell's value under the bottom lantern before MoveLantern.
	/// Columns are appended in row order, so row r becomes m_lantern[r-1].
	/// </summary>
	void SetLantern() {
		m_lantern.Add(new List<GameObject>());
		// A wrong entry gives a wrong count here, which judge detects later.
		int count = int.Parse (m_moveText.GetComponent<TextMesh>().text);
		for(int i = 0; i < count; i++) {
			GameObject lantern = UnityEngine.Object.Instantiate(m_lanternPrefab);
			lantern.transform.SetParent(m_parent.transform);
			lantern.transform.position = new Vector3(m_moveText.transform.position.x, m_moveText.transform.position.y+ m_lanternSizeY * count / 2 - i * m_lanternSizeY + m_lanternSizeY, 0);
			m_lantern[m_lantern.Count-1].Add(lantern);
			if(i == count-1) {
				lantern.transform.Find("down").gameObject.SetActive(true);
			}
		}
		UnityEngine.Object.Destroy(m_moveText);
		m_moveText = UnityEngine.Object.Instantiate(m_Lrect[m_loop].transform.Find("text").gameObject);
		m_moveText.transform.position = m_Lrect[m_loop].transform.Find("text").position;
		m_moveText.GetComponent<TextMesh>().color = Color.blue;
		// Parented to the bottom lantern and named text, so it moves with the column and judge can
		// recolour it red.
		m_moveText.transform.SetParent(m_lantern[m_lantern.Count-1][m_lantern[m_lantern.Count-1].Count-1].transform);
		m_moveText.name = "text";
		iTween.MoveTo(m_moveText, iTween.Hash("x", m_lantern[m_lantern.Count-1][m_lantern[m_lantern.Count-1].Count-1].transform.position.x, "y",  m_lantern[m_lantern.Count-1][m_lantern[m_lantern.Count-1].Count-1].transform.position.y-1f, "easeType", "linear", "time", 0.75f, "oncomplete", "MoveLantern", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Hangs the newest column under hanger m_loop-1, spacing lanterns one lantern height apart
	/// down from the hanger's y, the layout judge assumes.
	/// </summary>
	void MoveLantern() {
		for(int i = 0; i < m_lantern[m_lantern.Count-1].Count; i++) {
			iTween.MoveTo(m_lantern[m_lantern.Count-1][i], iTween.Hash("x", m_lanternUp[m_loop-1].transform.position.x, "y", m_lanternUp[m_loop-1].transform.position.y - i * m_lanternSizeY, "easeType", "linear", "time", 0.75f));	
		}
		// This tween on the manager carries only a time, so it works as a one-second pause before
		// MoveTextR handles the next row.
		iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "MoveTextR", "onCompleteTarget", gameObject));		
	}
	
	/// <summary>
	/// Checks each column against its expected count: base value × multiplier at level 2 and above,
	/// base value below. It then draws the line through the expected bottoms and reports the
	/// result.
	/// </summary>
	IEnumerator judge() {
		for(int i = 0; i < m_Num[m_currentTest].Length; i++) {
			if(m_lantern[i].Count != m_Num[m_currentTest][i] * (m_currentLevel > 1 ? m_Rindex[m_currentTest] : 1)) {
				// Walks up from the bottom lantern: the bottom one joins m_error and the rest
				// become its children, so the column falls as one piece.
				for(int j = m_lantern[i].Count-1; j >= 0; j--) {
					if(j == m_lantern[i].Count-1) {
						m_error.Add(m_lantern[i][j]);
					} else {
						m_lantern[i][j].transform.SetParent(m_error[m_error.Count-1].transform);	
					}
				}	
			}
		}
		
		// The endpoints are where correct bottoms lie, 2.5 minus count × lantern height, at the
		// first and last column. Because counts change by a fixed step, every correct bottom lies
		// on this line; counts 2, 4, …, 12 drop by two lantern heights per column.
		m_lineW = UnityEngine.Object.Instantiate(m_linePrefab);
		m_lineW.transform.SetParent(m_parent.transform);
		m_lineW.transform.position = new Vector3(m_lantern[0][0].transform.position.x,2.5f - m_Num[m_currentTest][0] * (m_currentLevel > 1 ? m_Rindex[m_currentTest] : 1) * m_lanternSizeY,0);
		Vector3 A = new Vector3(m_lantern[0][0].transform.position.x, 2.5f - m_Num[m_currentTest][0] * (m_currentLevel > 1 ? m_Rindex[m_currentTest] : 1) * m_lanternSizeY, 0);
		Vector3 B = new Vector3(m_lantern[m_Num[m_currentTest].Length-1][0].transform.position.x, 2.5f - m_Num[m_currentTest][m_Num[m_currentTest].Length-1] * (m_currentLevel > 1 ? m_Rindex[m_currentTest] : 1) * m_lanternSizeY, 0);
		// The target scale is the endpoint distance divided by the sprite's width. Scale starts at
		// 0.01 and grows to it over one second, and the 1.1 second wait lets it finish.
		float ScX = Vector3.Distance(B, A) / m_lineW.GetComponent<SpriteRenderer>().bounds.size.x;
		Vector3 v3 = B - A;
		v3.Normalize(); 
		float rotZ = Mathf.Atan2(v3.y, v3.x) * Mathf.Rad2Deg;
		m_lineW.transform.rotation = Quaternion.Euler(0,0,rotZ);
		m_lineW.transform.localScale = new Vector3(0.01f, 1, 1);
		iTween.ScaleTo(m_lineW, iTween.Hash("x", ScX, "easeType", "linear", "time", 1));
		
		yield return new WaitForSeconds(1.1f);
		if(m_error.Count > 0) {
			m_currentTestIsCorrect = false;
			for(int i = 0; i < m_error.Count; i++) {
				iTween.MoveTo(m_error[i], iTween.Hash("y", -4.7f, "easeType", "linear", "time", 1));
				// Only table mode puts a text label under the bottom lantern, so recolouring
				// happens only at level 2 and above.
				if(m_currentLevel > 1) m_error[i].transform.Find("text").GetComponent<TextMesh>().color = Color.red;
			}	
			yield return new WaitForSeconds(1);

			// The marker moves to the first wrong column.
			p_beaconMiddle.transform.position = new Vector3(m_error[0].transform.position.x,0,0);
		} else {
			m_currentTestIsCorrect = true;	
		}
		
		Finish();
	}
	

	/// <summary>
	/// Draws one blue Vectrosity line from 0.5 above t2 to each object in t1, destroying the
	/// previous call's lines first.
	/// </summary>
	private void drawBundleLines(List<GameObject> t1, GameObject t2)
	{
		VectorLine.Destroy(ListLines);
		ListLines.Clear(); 
		for(int i = 0; i < t1.Count; i++) {
			linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y + 0.5f);
			linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}
		
		// Switches Vectrosity's canvas to world space with sorting order 4, so the lines are
		// placed in the scene alongside the sprites.
		if(GameObject.Find("VectorCanvas")){
			var go = GameObject.Find("VectorCanvas");
			go.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			go.GetComponent<Canvas>().sortingOrder = 4;
		}
	}
}
