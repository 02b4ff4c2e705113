/*
 * Runs a place-value exercise: for each of six tests a random multi-digit number is shown at the
 * top, and the player builds it on bead columns, one column per digit, or marks a column as zero.
 * Start loads prefabs, draws every test's digits up front into per-place lists, and then
 * BuildSectionUI lays out the columns, labels and target digits for m_currentTest. MouseActions
 * sends pointer events to a hover-and-click path, or on tablets to iOSMouseActions, where choices
 * wait for a confirm button; each commit writes one digit into m_listText3. SubmitAnswer compares
 * those digits with the target, animates the result and calls Failing or PassTrouble, which both
 * end in Finish. NewTest destroys every spawned object and rebuilds the layout.
 */
using System;
using UnityEngine;
using Vectrosity;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Levels 0 and 2 use four columns; levels 1 and 3 use five for tests 0 to 2 and six for tests 3 to
/// 5. Levels 2 and 3 relabel the rightmost columns as decimal places and add a decimal point, so
/// the same bead logic serves both whole and decimal numbers.
/// </summary>
public class DecimalPlaceValueManager : SectionManager {
	
	
	/// <summary>
	/// Object the pointer last entered. The desktop "down" handlers act on this object rather than
	/// on the sender, so a press only registers correctly after an "enter" on the same object.
	/// </summary>
	private	GameObject m_obj; 		
	/// <summary>
	/// Background clone. Only its sprite is used, copied onto the scene object named Background.
	/// </summary>
	private GameObject m_bj2p;
	private GameObject m_bj_green;
	private GameObject m_bj_blue;
	private GameObject m_bj_pink1;
	private GameObject m_bj_pink2;
	/// <summary>
	/// m_brace, m_zero, m_text and m_breads are templates spawned at (100,100). Their clones copy
	/// that position until BuildSectionUI moves them.
	/// </summary>
	private GameObject m_brace;
	private GameObject m_bj_tree;
	/// <summary>
	/// Its children are the per-place bead templates, index 0 for ones up to index 5. InitBreads
	/// gathers them into m_listBreads.
	/// </summary>
	private GameObject m_breads;
	private GameObject m_zero;
	private GameObject m_text;


	/// <summary>
	/// Prefabs loaded from p_assetBundle. The matching fields without "Prefabs" in the name hold
	/// the live clones.
	/// </summary>
	private GameObject m_bj2pPrefabs;
	private GameObject m_bj_greenPrefabs;
	private GameObject m_bj_bluePrefabs;
	private GameObject m_bj_pink1Prefabs;
	private GameObject m_bj_pink2Prefabs;
	private GameObject m_bracePrefabs;
	private GameObject m_bj_treePrefabs;
	private GameObject m_breadsPrefabs;
	private GameObject m_zeroPrefabs;
	private GameObject m_textPrefabs;
	private GameObject m_obj2;


	/// <summary>
	/// Index of the test being played, from 0 to m_maxTest-1. It picks the digit from each
	/// per-place list and, at levels 1 and 3, whether the sixth column appears (when the index is
	/// above 2).
	/// </summary>
	private int m_currentTest;
	private int m_maxTest = 6;

	/// <summary>
	/// Set by PassTrouble or Failing and read by Finish; RedoCurrentTest clears it.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While this is true, MouseActions ignores every event. It is set when an answer is submitted
	/// and cleared only by NewTest.
	/// </summary>
	private bool m_duringAnimation;


	/// <summary>
	/// Copied from GameController in InitGameVariables. Values 0 to 3 select the column count, the
	/// labels and the decimal point.
	/// </summary>
	private int m_currentLevel;
	/// <summary>
	/// Scratch values for the digit draws. After InitGameVariables, only the per-place lists below
	/// are read.
	/// </summary>
	private int m_a0;
	private int m_a1;
	private int m_a2;
	private int m_a3;
	private int m_a4;
	private int m_a5;
	private int m_objnumber;
	private string m_objstr;
	/// <summary>
	/// Column count for the current test, 4, 5 or 6, set in BuildSectionUI. It sizes the brace,
	/// text and zero-button lists.
	/// </summary>
	private int m_init;
	/// <summary>
	/// Number of columns committed on the desktop path. When it reaches the column count, the
	/// answer is submitted.
	/// </summary>
	private int m_click;
	/// <summary>
	/// Result marker for SubmitAnswer: 100 means every digit matched, 60 means at least one
	/// mismatch. NewTest restores 100.
	/// </summary>
	private int m_countcorrect = 100;
	/// <summary>
	/// These two flags keep Failing and PassTrouble to at most one call each per test. NewTest
	/// resets both.
	/// </summary>
	private bool m_enteronce = false;
	private bool m_enteronce1 = false;
	/// <summary>
	/// One brace clone per column, indexed from the rightmost place (0) leftward. Their x positions
	/// anchor the beads, the zero buttons and the flying answer digits.
	/// </summary>
	private List<GameObject> m_listBraces = new List<GameObject>();
	private List<GameObject> m_listBreads = new List<GameObject>();
	/// <summary>
	/// Nine bead clones per place, named with a letter and an index: A0..A8 for ones, B for tens,
	/// up to F. The digit after the letter tells how far up the column a hover or click reaches.
	/// </summary>
	private List<GameObject> m_listIndividual = new List<GameObject>(); 
	private List<GameObject> m_listTen = new List<GameObject>();
	private List<GameObject> m_listHundred = new List<GameObject>();
	private List<GameObject> m_listThousand = new List<GameObject>();
	private List<GameObject> m_listTenThousand = new List<GameObject>();
	private List<GameObject> m_listLakh = new List<GameObject>();
	/// <summary>
	/// Text1 holds the target digits, Text2 the place labels under the columns, and Text3 the
	/// player's answer digits. All three are indexed like m_listBraces.
	/// </summary>
	private List<GameObject> m_listText1 = new List<GameObject>();
	private List<GameObject> m_listText2 = new List<GameObject>();
	private List<GameObject> m_listText3 = new List<GameObject>();
	/// <summary>
	/// Zero buttons named zero0 up to zero5, one per column, which let the player enter 0 for that
	/// place.
	/// </summary>
	private List<GameObject> m_listzero = new List<GameObject>();
	/// <summary>
	/// Decimal-point texts. BuildSectionUI adds one for the target, and SubmitAnswer adds a second
	/// beside the answer digits.
	/// </summary>
	private List<GameObject> m_listpoint = new List<GameObject>();
	/// <summary>
	/// Digits for all tests, drawn once; element k belongs to test k. Lists for places a level does
	/// not use stay empty.
	/// </summary>
	private List<int> m_listindividual = new List<int>();
	private List<int> m_listten = new List<int>();
	private List<int> m_listhundred = new List<int>();
	private List<int> m_listthousand = new List<int>();
	private List<int> m_listtenthousand = new List<int>();
	private List<int> m_listlakh = new List<int>();
 




	/// <summary>
	/// The order matters. Prefabs must be loaded before InitAllfont changes the text prefab, and
	/// the digit lists and m_currentTest must be set before BuildSectionUI reads them.
	/// </summary>
	void Start () {
		BuildCommonUI();
	  	LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		InitAllfont(); 	
		BuildSectionUI();
	}
	

	void Update () {
	}
	
	/// <summary>
	/// A name not found in the bundle leaves its field null, because each asset is cast with "as".
	/// </summary>
	protected override void LoadAssetBundle() {
		m_bj2pPrefabs = p_assetBundle.LoadAsset("BG_section4_bj2p") as GameObject;
		m_bj_greenPrefabs = p_assetBundle.LoadAsset("sectino4_bj_green") as GameObject;
		m_bj_bluePrefabs = p_assetBundle.LoadAsset("sectino4_bj_blue") as GameObject;
		m_bj_pink1Prefabs = p_assetBundle.LoadAsset("sectino4_bj_pink1") as GameObject ;
		m_bj_pink2Prefabs = p_assetBundle.LoadAsset("sectino4_bj_pink2") as GameObject;
		m_bracePrefabs    = p_assetBundle.LoadAsset("sectino4_brace") as GameObject;
		m_bj_treePrefabs  = p_assetBundle.LoadAsset("sectino4_bj_tree") as GameObject;
		m_breadsPrefabs   = p_assetBundle.LoadAsset("sectino4_breads") as GameObject;
		m_zeroPrefabs     = p_assetBundle.LoadAsset("sectino4_zero") as GameObject;
		m_textPrefabs     = p_assetBundle.LoadAsset("sectino4_text") as GameObject;
	}
	
	/// <summary>
	/// Draws the digits for all six tests. Random.Range(0, 10) yields 0 to 9. Each branch redraws
	/// one digit so that the two leftmost shown places are never both zero, which keeps the target
	/// from starting with two zeros.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		for(int i = 0; i < m_maxTest; i++) {
			m_a0 = UnityEngine.Random.Range (0, 10);
			m_listindividual.Add(m_a0);
			m_a1 = UnityEngine.Random.Range (0, 10);
			m_listten.Add(m_a1);
			// Four-column levels: the hundred is redrawn while both it and the thousand are 0. For
			// example, thousand 0 and hundred 0 forces another draw, while thousand 0 and hundred
			// 7 is kept and shows a three-digit number.
			if(m_currentLevel == 0 || m_currentLevel == 2) {
				m_a3 = UnityEngine.Random.Range (0, 10);
				m_listthousand.Add(m_a3);
				do{
					m_a2 = UnityEngine.Random.Range (0, 10);
				}while(m_a3 == 0 && m_a2 == 0);
					m_listhundred.Add(m_a2);
			}
			// Levels 1 and 3 draw the sixth place for every test, although only tests 3 to 5 show
			// it. Tests 0 to 2 show five columns, so the ten-thousand and thousand may not both be
			// 0; tests 3 to 5 show six, so the check moves to the sixth place and the
			// ten-thousand.
			if(m_currentLevel == 1 || m_currentLevel == 3) {
				if(i < 3) {
					m_a2 = UnityEngine.Random.Range (0, 10);
					m_listhundred.Add(m_a2);
					m_a4 = UnityEngine.Random.Range (0, 10);
					m_listtenthousand.Add(m_a4);
					do{
						m_a3 = UnityEngine.Random.Range (0, 10);
					}while(m_a4 == 0 && m_a3 == 0);
						m_listthousand.Add(m_a3);
					m_a5 = UnityEngine.Random.Range(0, 10);
					m_listlakh.Add(m_a5);					
				}	
				else {
					m_a2 = UnityEngine.Random.Range (0, 10);
					m_listhundred.Add(m_a2);
					m_a3 = UnityEngine.Random.Range (0, 10);
					m_listthousand.Add(m_a3);
					m_a5 = UnityEngine.Random.Range (0, 10);
					m_listlakh.Add(m_a5);
					do{
						m_a4 = UnityEngine.Random.Range (0, 10);
					}while(m_a5 == 0 && m_a4 == 0);
						m_listtenthousand.Add(m_a4);
				}
			}
		}
	}
 
	/// <summary>
	/// Gathers the bead templates from the children of m_breads, then clones nine beads per place
	/// and gives each a letter-and-index name that the mouse handlers parse. It must run after
	/// m_breads is spawned and before BracePos positions the clones. Templates 4 and 5 are cloned
	/// only at levels 1 and 3, and template 5 only when m_currentTest is above 2.
	/// </summary>
	private void InitBreads() {
		for(int i = 0; i < m_breads.transform.transform.childCount; i++) {
			m_listBreads.Add(m_breads.transform.GetChild(i).gameObject);
		}
		// The loop index becomes the name suffix, so the suffix is always a single digit from 0 to
		// 8 and Substring(1, 1) recovers it.
		for(int n = 0; n < 9; n++) {
			GameObject item = GameObject.Instantiate(m_listBreads[0].gameObject);
			item.name = "A" + n;
			m_listIndividual.Add(item);
			
			GameObject item1 = GameObject.Instantiate(m_listBreads[1].gameObject);
			item1.name = "B" + n;
			m_listTen.Add(item1);
			
			GameObject item2 = GameObject.Instantiate(m_listBreads[2].gameObject);
			item2.name = "C" + n;
			m_listHundred.Add(item2);
			
			GameObject item3 = GameObject.Instantiate(m_listBreads[3].gameObject);
			item3.name = "D" + n;
			m_listThousand.Add(item3);
			
			if(m_currentLevel == 1 || m_currentLevel == 3) {
				GameObject item4 = GameObject.Instantiate(m_listBreads[4].gameObject);
				item4.name = "E" + n;
				m_listTenThousand.Add(item4);
				if(m_currentTest > 2) {
					GameObject item5 = GameObject.Instantiate(m_listBreads[5].gameObject);
					item5.name = "F" + n;
					m_listLakh.Add(item5);
				}
			}
		}
	}
		
	/// <summary>
	/// Spawns the scene pieces for the current test, picks the column count, fills the digit, label
	/// and answer texts, and positions everything. It is called from Start and again by NewTest
	/// after everything has been destroyed.
	/// </summary>
	protected override void BuildSectionUI() {
		// The player is parked at (-9, 9) during a test; PassTrouble and Failing later set it to
		// (-7.4, -4.26).
		p_player.transform.position = new Vector2(-9,9);
		
		m_bj2p = GameObject.Instantiate(m_bj2pPrefabs, new Vector2(100,100), Quaternion.Euler(0, 0, 0));	
		// Only the clone's sprite is reused. The clone itself stays at (100,100) until NewTest
		// destroys it.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj2p.GetComponent<SpriteRenderer>().sprite;

		m_bj_green = GameObject.Instantiate(m_bj_greenPrefabs, new Vector2(0,-3.76f), Quaternion.Euler(0, 0, 0));
		
		m_bj_blue = GameObject.Instantiate(m_bj_bluePrefabs, new Vector3(0,-3.68f,-1), Quaternion.Euler(0, 0, 0));
		
		m_bj_pink1 = GameObject.Instantiate(m_bj_pink1Prefabs, new Vector2(0,-6.05f), Quaternion.Euler(0, 0, 0));
		
		m_bj_pink2 = GameObject.Instantiate(m_bj_pink2Prefabs, new Vector3(0,-6.2f,-1), Quaternion.Euler(0, 0, 0));
		
		m_brace = GameObject.Instantiate(m_bracePrefabs, new Vector2(100,100), Quaternion.Euler(0, 0, 0));
		
		m_bj_tree = GameObject.Instantiate(m_bj_treePrefabs, new Vector2(0,-2.9f), Quaternion.Euler(0, 0, 0));
	
		m_breads = GameObject.Instantiate(m_breadsPrefabs, new Vector2(100,100), Quaternion.Euler(0, 0, 0));
		
		m_zero = GameObject.Instantiate(m_zeroPrefabs, new Vector2(100,100), Quaternion.Euler(0, 0, 0));
		
		m_text = GameObject.Instantiate(m_textPrefabs, new Vector2(100,100), Quaternion.Euler(0, 0, 0));
		
		
		// Beads are created before m_init is set. Their counts come straight from the level and
		// m_currentTest, using the same rule as the branch below.
		InitBreads();
				
		if(m_currentLevel == 0 || m_currentLevel == 2) {
			m_init = 4;
		}
		else if(m_currentLevel == 1 || m_currentLevel == 3) {
			if(m_currentTest < 3) {
				m_init = 5;
			}
			else {
				m_init = 6;
			}				
		}
		
		for(int i = 0; i < m_init; i++) {
			GameObject item = GameObject.Instantiate(m_brace);
			m_listBraces.Add(item);
			
			GameObject item1 = GameObject.Instantiate(m_text);
			m_listText1.Add(item1);
			
			GameObject item2 = GameObject.Instantiate(m_text);
			m_listText2.Add(item2);
			
			GameObject item3 = GameObject.Instantiate(m_text);
			m_listText3.Add(item3);
			
			GameObject item4 = GameObject.Instantiate(m_zero);
			item4.name = "zero" + i;
			m_listzero.Add(item4);
		}
		
		// Every label starts at font size 40; the two-line decimal labels below are set back to
		// 25.
		for(int i = 0; i < m_listText2.Count; i++) {
			m_listText2[i].GetComponent<TextMesh>().fontSize = 40;
			m_listText2[i].GetComponent<TextMesh>().color = new Color(255, 255, 255, 255);
		}

		// Target digits, rightmost place first. Index 0 is ones at levels 0 and 1, and the
		// smallest decimal place at levels 2 and 3.
		m_listText1[0].GetComponent<TextMesh>().text = m_listindividual[m_currentTest].ToString();
		m_listText1[1].GetComponent<TextMesh>().text = m_listten[m_currentTest].ToString();
		m_listText1[2].GetComponent<TextMesh>().text = m_listhundred[m_currentTest].ToString();
		m_listText1[3].GetComponent<TextMesh>().text = m_listthousand[m_currentTest].ToString();
		// Indices 4 and 5 exist only when m_init is 5 or 6; these guards follow the same rule.
		if(m_currentLevel == 1 || m_currentLevel == 3) {
			m_listText1[4].GetComponent<TextMesh>().text = m_listtenthousand[m_currentTest].ToString();
			if(m_currentTest > 2) {
				m_listText1[5].GetComponent<TextMesh>().text = m_listlakh[m_currentTest].ToString();
			}
		}
	
		// Place labels per level. Level 2 relabels the two right columns as hundredths and tenths,
		// and level 3 relabels the three right columns as thousandths, hundredths and tenths, so
		// the same beads model a decimal number.
		switch(m_currentLevel) {
		case 0:
			m_listText2[0].GetComponent<TextMesh>().text = "个";
			m_listText2[1].GetComponent<TextMesh>().text = "十";
			m_listText2[2].GetComponent<TextMesh>().text = "百";
			m_listText2[3].GetComponent<TextMesh>().text = "千";
			break;
		case 1:
			m_listText2[0].GetComponent<TextMesh>().text = "个";
			m_listText2[1].GetComponent<TextMesh>().text = "十";
			m_listText2[2].GetComponent<TextMesh>().text = "百";
			m_listText2[3].GetComponent<TextMesh>().text = "千";
			m_listText2[4].GetComponent<TextMesh>().text = "万";
			if(m_currentTest > 2) {
				m_listText2[5].GetComponent<TextMesh>().text = "十\n万";
				m_listText2[5].GetComponent<TextMesh>().fontSize = 25;
			}	
			break;
		case 2:
			m_listText2[0].GetComponent<TextMesh>().text = "百\n分";
			m_listText2[0].GetComponent<TextMesh>().fontSize = 25;
			m_listText2[1].GetComponent<TextMesh>().text = "十\n分";
			m_listText2[1].GetComponent<TextMesh>().fontSize = 25;
			m_listText2[2].GetComponent<TextMesh>().text = "个";
			m_listText2[3].GetComponent<TextMesh>().text = "十";
			break;
		case 3:
			m_listText2[0].GetComponent<TextMesh>().text = "千\n分";
			m_listText2[0].GetComponent<TextMesh>().fontSize = 25;
			m_listText2[1].GetComponent<TextMesh>().text = "百\n分";
			m_listText2[1].GetComponent<TextMesh>().fontSize = 25;
			m_listText2[2].GetComponent<TextMesh>().text = "十\n分";
			m_listText2[2].GetComponent<TextMesh>().fontSize = 25;
			m_listText2[3].GetComponent<TextMesh>().text = "个";
			m_listText2[4].GetComponent<TextMesh>().text = "十";
			if(m_currentTest > 2) {
				m_listText2[5].GetComponent<TextMesh>().text = "百";
			}	
			break;
		default:
			break;
		}
		
		// Four columns: brace i sits at x = 2.2 - 1.5i, so ones are at 2.2 and thousands at -2.3.
		// The zero buttons share those x values at y -2.6.
		if(m_currentLevel == 0 || m_currentLevel == 2) {
			for(int i = m_listBraces.Count-1; i > -1; i--) {
				m_listBraces[i].transform.position = new Vector2(2.2f - (1.5f * i), -0.49f);
				m_listzero[i].transform.position = new Vector2(2.2f - (1.5f * i), -2.6f);
			}
			// BracePos reads the braces' x positions, so the braces must be placed first.
			BracePos();
			
			// Target digits sit 0.7 apart at the top with index 0 rightmost: x = 0.8, 0.1, -0.6
			// and -1.3 for four columns. Labels follow the braces, 0.2 to the left of each.
			for(int i = m_listText1.Count-1; i > -1; i--) {
				m_listText1[i].transform.position = new Vector2(0.8f - (i * 0.7f), 5.2f);
				m_listText2[i].transform.position = new Vector2(2.0f - (1.5f * i), -2.9f);
			}
			// A leading 0 in the target is hidden, but its text stays "0", so SubmitAnswer still
			// expects a zero answer for that column.
			if(m_listthousand[m_currentTest] == 0) {
				m_listText1[3].GetComponent<MeshRenderer>().enabled = false;
			}
		}
		
		else if(m_currentLevel == 1 || m_currentLevel == 3) {
			if(m_currentTest < 3) {
				// The tree is widened 1.2 times horizontally to span five columns, which start
				// further right at 2.9.
				m_bj_tree.transform.localScale = new Vector2(1.2f, 1);
				for(int i = m_listBraces.Count-1; i > -1; i--) {
					m_listBraces[i].transform.position = new Vector2(2.9f - (1.5f * i), -0.49f);
					m_listzero[i].transform.position = new Vector2(2.9f - (1.5f * i), -2.6f);
				}	
				BracePos();
							
				// BracePos covers only the first four places. The ten-thousand beads use the same
				// stacking formula against brace 4.
				for(int i = 0; i < m_listTenThousand.Count; i++) {
					m_listTenThousand[i].transform.position = new Vector2(m_listBraces[4].transform.position.x, 
				                       			                     m_bj_tree.transform.position.y + (m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y/2)
																	 + (m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i+0.5f)));
				}
				
				for(int i = m_listText1.Count-1; i > -1; i--) {
					m_listText1[i].transform.position = new Vector2(1.2f - (i * 0.7f), 5.2f);
					m_listText2[i].transform.position = new Vector2(2.7f - (1.5f * i), -2.9f);
				}
				if(m_listtenthousand[m_currentTest] == 0) {
					m_listText1[4].GetComponent<MeshRenderer>().enabled = false;
				}
			}
			else {
				// Six columns: the tree is scaled 1.4 and the columns start at 3.7, so the sixth
				// brace lands at 3.7 - 7.5 = -3.8.
				m_bj_tree.transform.localScale = new Vector2(1.4f, 1);
				for(int i = m_listBraces.Count-1; i > -1; i--) {
					m_listBraces[i].transform.position = new Vector2(3.7f - (1.5f * i), -0.49f);
					m_listzero[i].transform.position = new Vector2(3.7f - (1.5f * i), -2.6f);
				}	
				BracePos();
							
				for(int i = 0; i < m_listTenThousand.Count; i++) {
					m_listTenThousand[i].transform.position = new Vector2(m_listBraces[4].transform.position.x, 
				                       			                     m_bj_tree.transform.position.y + (m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y/2)
																	 + (m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i+0.5f)));
				}
				for(int i = 0; i < m_listLakh.Count; i++) {
					m_listLakh[i].transform.position = new Vector2(m_listBraces[5].transform.position.x, 
				                       			                     m_bj_tree.transform.position.y + (m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y/2)
																	 + (m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i+0.5f)));
				}
				for(int i = m_listText1.Count-1; i > -1; i--) {
					m_listText1[i].transform.position = new Vector2(1.4f - (i * 0.7f), 5.2f);
					m_listText2[i].transform.position = new Vector2(3.5f - (1.5f * i), -2.9f);
				}	
				// At level 1, the two-line label in the sixth column is nudged 0.08 on both axes,
				// as level 3's decimal labels are below.
				if(m_currentLevel == 1) {
					m_listText2[5].transform.position = new Vector2(m_listText2[5].transform.position.x + 0.08f, m_listText2[5].transform.position.y + 0.08f);
				}
				if(m_listlakh[m_currentTest] == 0) {
					m_listText1[5].GetComponent<MeshRenderer>().enabled = false;
				}	
			}
		}
				
		// Level 3's three two-line decimal labels get the same 0.08 nudge.
		if(m_currentLevel == 3) {
			m_listText2[0].transform.position = new Vector2(m_listText2[0].transform.position.x + 0.08f, m_listText2[0].transform.position.y + 0.08f);
			m_listText2[1].transform.position = new Vector2(m_listText2[1].transform.position.x + 0.08f, m_listText2[1].transform.position.y + 0.08f);
			m_listText2[2].transform.position = new Vector2(m_listText2[2].transform.position.x + 0.08f, m_listText2[2].transform.position.y + 0.08f);
		}
		
		// Decimal point of the target number. At level 2 it goes 0.45 right of index 2 (the ones),
		// which puts it between the ones and the tenths; at level 3 it goes right of index 3. At
		// levels 0 and 1 it is still created but keeps the (100,100) position copied from m_text.
		GameObject point = GameObject.Instantiate(m_text);
		point.GetComponent<TextMesh>().text = ".";
		m_listpoint.Add(point);
		if(m_currentLevel == 2) {
			point.transform.position = new Vector2(m_listText1[2].transform.position.x + 0.45f, m_listText1[2].transform.position.y);
		}
		else if(m_currentLevel == 3) {
			point.transform.position = new Vector2(m_listText1[3].transform.position.x + 0.45f, m_listText1[3].transform.position.y);
		}
				
	}
	
	
	/// <summary>
	/// Stacks the ones-to-thousands bead columns above braces 0 to 3. Bead i's y is the tree's top
	/// edge plus (i + 0.5) bead heights, so bead 0 is centred half a bead above the tree and bead 8
	/// at 8.5 heights. Every column takes its bead height from child 1 of the first bead template.
	/// </summary>
	private void BracePos() {
		for(int i = 0; i < m_listIndividual.Count; i++) {
			m_listIndividual[i].transform.position = new Vector2(m_listBraces[0].transform.position.x, 
				                       			    m_bj_tree.transform.position.y + (m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y/2)
				                        				+ (m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i+0.5f)));		
		}

		for(int i = 0; i < m_listTen.Count; i++) {
			m_listTen[i].transform.position = new Vector2(m_listBraces[1].transform.position.x, 
				                       			    m_bj_tree.transform.position.y + (m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y/2)
				                        				+ (m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i+0.5f)));		
		}
		
		for(int i = 0; i < m_listHundred.Count; i++) {
			m_listHundred[i].transform.position = new Vector2(m_listBraces[2].transform.position.x, 
				                       			    m_bj_tree.transform.position.y + (m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y/2)
				                        				+ (m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i+0.5f)));		
		}
		
		for(int i = 0; i < m_listThousand.Count; i++) {
			m_listThousand[i].transform.position = new Vector2(m_listBraces[3].transform.position.x, 
				                       			    m_bj_tree.transform.position.y + (m_bj_tree.GetComponent<SpriteRenderer>().bounds.size.y/2)
				                        				+ (m_listBreads[0].transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.y * (i+0.5f)));		
		}
	}
		
	/// <summary>
	/// Rebuilds the same test. m_currentTest is unchanged, so the same digits come back.
	/// </summary>
	private void RedoCurrentTest() {
		m_currentTestIsCorrect = false;
		NewTest();	
	}
	
	/// <summary>
	/// Tablet input. Touching a bead only previews a count for its column, and touching a zero
	/// button clears that column's preview. Nothing is committed until the confirm button is
	/// pressed, which commits every column at once and submits. Any sender other than the confirm
	/// button becomes m_obj.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString) {	
		
		if(sender != p_iOSConfirmButton) {
			m_obj = sender;
		}
		
		// Every sender's name needs at least two characters, for this Substring and for the
		// two-character one further down.
		string s = sender.name.Substring(0, 1);
		if(sender != p_iOSConfirmButton) {
			if(s == "A" || s == "B" || s == "C" || s == "D" || s == "E" || s == "F") {
				// Only "enter" acts on beads here. There is no "down" branch, so a touch changes
				// the preview without committing it.
				if(eventString == "enter") {
					ChangeiOSConfirmButton(true);
					m_obj = sender;
					// For the touched column, the zero button keeps child 0 if that is showing,
					// and otherwise switches to child 1. All nine beads then return to idle (child
					// 0), unless the column is committed (bead 0 shows child 1) or its zero
					// button's collider is off; in those cases the beads are hidden.
					if(s == "A") {
						if(!m_listzero[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) {
						m_listzero[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						}	
						else if(m_listzero[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) {
						m_listzero[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listzero[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						}		
						
						for(int i = 0; i < 9; i++) {
							if(m_listIndividual[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[0].GetComponent<BoxCollider2D>().enabled == false) {
							m_listIndividual[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							m_listIndividual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
							}
							else {
							m_listIndividual[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
							m_listIndividual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
							}
						}
					}
					
					if(s == "B") {
						if(!m_listzero[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) {
						m_listzero[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[1].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						}	
						else if(m_listzero[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) {
						m_listzero[1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listzero[1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[1].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						}		
						for(int i = 0; i < 9; i++) {
							if(m_listTen[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[1].GetComponent<BoxCollider2D>().enabled == false) {
							m_listTen[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							m_listTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
							}
							else {
							m_listTen[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
							m_listTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
							}
						}
					}
					
					if(s == "C") {
						if(!m_listzero[2].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) {
						m_listzero[2].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[2].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[2].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						}	
						else if(m_listzero[2].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) {
						m_listzero[2].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listzero[2].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[2].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						}		
						for(int i = 0; i < 9; i++) {
							if(m_listHundred[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[2].GetComponent<BoxCollider2D>().enabled == false) {
							m_listHundred[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							m_listHundred[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
							}
							else {
							m_listHundred[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
							m_listHundred[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
							}
						}
					}
					
					if(s == "D") {
						if(!m_listzero[3].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) {
						m_listzero[3].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[3].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[3].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						}	
						else if(m_listzero[3].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) {
						m_listzero[3].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listzero[3].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[3].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						}
						for(int i = 0; i < 9; i++) {
							if(m_listThousand[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[3].GetComponent<BoxCollider2D>().enabled == false) {
							m_listThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							m_listThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
							}
							else {
							m_listThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
							m_listThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
							}
						}
					}
					
					if(s == "E") {
						if(!m_listzero[4].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) {
						m_listzero[4].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[4].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[4].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						}	
						else if(m_listzero[4].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) {
						m_listzero[4].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listzero[4].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[4].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						}
						for(int i = 0; i < 9; i++) {
							// Columns E and F exist only at levels 1 and 3.
							if(m_currentLevel == 1 || m_currentLevel == 3) {
								if(m_listTenThousand[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[4].GetComponent<BoxCollider2D>().enabled == false) {
								m_listTenThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
								m_listTenThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
								}
								else {
								m_listTenThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
								m_listTenThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
								}
							}
						}
					}
					
					if(s == "F") {
						if(!m_listzero[5].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) {
						m_listzero[5].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[5].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[5].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
						}	
						else if(m_listzero[5].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) {
						m_listzero[5].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listzero[5].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						m_listzero[5].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						}
						for(int i = 0; i < 9; i++) {
							if(m_currentLevel == 3 || m_currentLevel == 1) {
								if(m_listLakh[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[5].GetComponent<BoxCollider2D>().enabled == false) {
								m_listLakh[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
								m_listLakh[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
								}
								else {
								m_listLakh[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
								m_listLakh[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
								}
							}
						}
					}
				
					// After the reset, the touched bead and all beads below it show child 2. For
					// example, touching C4 lights C0 to C4, which the confirm step counts as five.
					if(m_obj.name.Substring(0, 1) == "A") {
						FlashButton(m_listIndividual, int.Parse(m_obj.name.Substring(1, 1)));
					}
					if(m_obj.name.Substring(0, 1) == "B") {
						FlashButton(m_listTen, int.Parse(m_obj.name.Substring(1, 1)));
					}
					if(m_obj.name.Substring(0, 1) == "C") {
						FlashButton(m_listHundred, int.Parse(m_obj.name.Substring(1, 1)));
					}
					if(m_obj.name.Substring(0, 1) == "D") {
						FlashButton(m_listThousand, int.Parse(m_obj.name.Substring(1, 1)));
					}
					if(m_currentLevel == 1 || m_currentLevel == 3) {
						if(m_obj.name.Substring(0, 1) == "E") {
							FlashButton(m_listTenThousand, int.Parse(m_obj.name.Substring(1, 1)));
						}
						if(m_currentTest > 2) {
							if(m_obj.name.Substring(0, 1) == "F") {
							FlashButton(m_listLakh, int.Parse(m_obj.name.Substring(1, 1)));
							}
						}
					}
				}
			}
		}
		
		// Zero button touched: the column named by the fifth character of its name (zero3 means
		// thousands) gets the same reset, with nothing lit. The confirm step therefore finds no
		// lit bead there and records 0. The button itself ends with only child 2 visible.
		string s1 = sender.name.Substring(0, 2);
		if(sender != p_iOSConfirmButton && s1 == "ze" && eventString == "enter") {
			m_objnumber = -1;
			m_objstr = "ze";
			ChangeiOSConfirmButton(true);
			m_obj = sender;
			for(int i = 0; i < 9; i++) {
				if(m_obj.name.Substring(4, 1) == "0") {
					if(m_listIndividual[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[0].GetComponent<BoxCollider2D>().enabled == false) {
					m_listIndividual[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_listIndividual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					}
					else {
					m_listIndividual[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listIndividual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					}
				}	

				if(m_obj.name.Substring(4, 1) == "1") {
					if(m_listTen[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[1].GetComponent<BoxCollider2D>().enabled == false) {
					m_listTen[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_listTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					}
					else {
					m_listTen[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					}
				}

				if(m_obj.name.Substring(4, 1) == "2") {
					if(m_listHundred[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[2].GetComponent<BoxCollider2D>().enabled == false) {
					m_listHundred[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_listHundred[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					}
					else {
					m_listHundred[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listHundred[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					}
				}

				if(m_obj.name.Substring(4, 1) == "3") {
					if(m_listThousand[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[3].GetComponent<BoxCollider2D>().enabled == false) {
					m_listThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_listThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					}
					else {
					m_listThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					}
				}

				if(m_obj.name.Substring(4, 1) == "4") {
					if(m_listTenThousand[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[4].GetComponent<BoxCollider2D>().enabled == false) {
					m_listTenThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_listTenThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					}
					else {
					m_listTenThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listTenThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					}
				}

				if(m_obj.name.Substring(4, 1) == "5") {
					if(m_listLakh[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[5].GetComponent<BoxCollider2D>().enabled == false) {
					m_listLakh[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_listLakh[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					}
					else {
					m_listLakh[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listLakh[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					}
				}
			}
				
			
			if(m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) {
			m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
			m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			}
			else {
			m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
			m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			}	
			m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;				
			m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			m_objstr = m_obj.name;
			m_obj2 = m_obj;
		}				
		
		// Confirm press. For each column, lit beads (child 2) are counted from -1, so five lit
		// beads give 4, the index of the top one. A result of -1 records 0 through FlashButton2
		// and RecordNumber(-1, …). Any other result commits the column with FlashButton1 and
		// disables its zero button. After every present column is handled, SubmitAnswer starts.
		if(sender == p_iOSConfirmButton && eventString == "down") {
			ChangeiOSConfirmButton(false);
			int indivi = -1;
			for(int i = 0; i < m_listIndividual.Count; i++) {
				if(m_listIndividual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled) {
					indivi++;
				}
			}
			if(indivi != -1) {
				FlashButton1(m_listIndividual, indivi);
				m_listzero[0].GetComponent<BoxCollider2D>().enabled = false;
				RecordNumber(indivi, 0);
			}
			else {
				FlashButton2(m_listIndividual);
				RecordNumber(-1, 0);
			}
			
			int ten = -1;
			for(int i = 0; i < m_listTen.Count; i++) {
				if(m_listTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled) {
					ten++;
				}
			}
			if(ten != -1) {
				FlashButton1(m_listTen, ten);
				m_listzero[1].GetComponent<BoxCollider2D>().enabled = false;
				RecordNumber(ten, 1);
			}
			else {
				FlashButton2(m_listTen);
				RecordNumber(-1, 1);
			}
			
			int hundred = -1;
			for(int i = 0; i < m_listHundred.Count; i++) {
				if(m_listHundred[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled) {
					hundred++;
				}
			}
			if(hundred != -1) {
				FlashButton1(m_listHundred, hundred);
				m_listzero[2].GetComponent<BoxCollider2D>().enabled = false;
				RecordNumber(hundred, 2);
			}
			else {
				FlashButton2(m_listHundred);
				RecordNumber(-1, 2);
			}
			
			int Thousand = -1;
			for(int i = 0; i < m_listThousand.Count; i++) {
				if(m_listThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled) {
					Thousand++;
				}
			}
			if(Thousand != -1) {
				FlashButton1(m_listThousand, Thousand);
				m_listzero[3].GetComponent<BoxCollider2D>().enabled = false;
				RecordNumber(Thousand, 3);
			}
			else {
				FlashButton2(m_listThousand);
				RecordNumber(-1, 3);
			}
		
			// The ten-thousand column is handled only at levels 1 and 3, and the sixth column only
			// when m_currentTest is above 2, matching InitBreads.
			if(m_currentLevel == 1 || m_currentLevel == 3) {
				int tenthousand = -1;
				for(int i = 0; i < m_listTenThousand.Count; i++) {
					if(m_listTenThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled) {
						tenthousand++;
					}
				}
				if(tenthousand != -1) {
					FlashButton1(m_listTenThousand, tenthousand);
					m_listzero[4].GetComponent<BoxCollider2D>().enabled = false;
					RecordNumber(tenthousand, 4);
				}
				else {
					FlashButton2(m_listTenThousand);
					RecordNumber(-1, 4);
				}	
			
				if(m_currentTest > 2) {
				int lakh = -1;
				for(int i = 0; i < m_listLakh.Count; i++) {
					if(m_listLakh[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled) {
						lakh++;
						}
					}
					if(lakh != -1) {
						FlashButton1(m_listLakh, lakh);
						m_listzero[5].GetComponent<BoxCollider2D>().enabled = false;
						RecordNumber(lakh, 5);
					}
					else {
						FlashButton2(m_listLakh);
						RecordNumber(-1, 5);
					}	
				}
			}	
			StartCoroutine(SubmitAnswer());	
		}		
	}

	/// <summary>
	/// Preview: beads 0 to a show only child 2, so a = 3 lights four beads. Beads above a are not
	/// touched, which is why the exit and tablet paths reset the column.
	/// </summary>
	private void FlashButton(List<GameObject> list, int a) {
		for(int i = 0; i < a+1; i++) {
			list[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
			list[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
		}
	}
	
	/// <summary>
	/// Commit: beads 0 to a show child 1. Then every bead in the list loses its collider and its
	/// child 0 and 2 sprites, so beads above a become invisible and the column cannot be clicked
	/// again. Other handlers check for bead 0 showing child 1 to tell that a column is committed.
	/// </summary>
	private void FlashButton1(List<GameObject> list, int a) {
		for(int i = 0; i < a+1; i++) {
			list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
		}
		for(int i = 0; i < list.Count; i++) {
			list[i].GetComponent<BoxCollider2D>().enabled = false;
			list[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
			list[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		}
	}
	
	/// <summary>
	/// Zero commit: hides all three sprites and the collider of every bead, so the column appears
	/// empty and bead 0's child 1 stays off.
	/// </summary>
	private void FlashButton2(List<GameObject> list) {
		for(int i = 0; i < list.Count; i++) {
			list[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
			list[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			list[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			list[i].GetComponent<BoxCollider2D>().enabled = false;
		}
	}	
	
	/// <summary>
	/// Entry point for every pointer event. The checks run in order: ignore events while animating,
	/// let the base class handle the event, stop if p_blocked, handle redo, ignore children of the
	/// status bar, then dispatch to the tablet or desktop path.
	/// </summary>
	protected override void MouseActions(GameObject sender, String eventString) {
		
		if(m_duringAnimation) {
			return;
		}
		
		base.MouseActions(sender, eventString);
		
		if(p_blocked) {
			return;
		}
		
		// Redo rebuilds the test and hides the confirm button. The method does not return here, so
		// the same event still runs through the checks below.
		if(sender == p_redo && eventString == "down") {
			RedoCurrentTest();								
			ChangeiOSConfirmButton(false);
		}		
		
		if(sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		// Desktop path below: hovering previews a column, a click commits it, and leaving restores
		// the uncommitted columns.
		if(ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		}
		else {
			
			string s = sender.name.Substring(0, 1);

			if(s == "A" || s == "B" || s == "C" || s == "D" || s == "E" || s == "F") {
				if(eventString == "enter") {
					m_obj = sender;
					if(m_obj.name.Substring(0, 1) == "A") {
						FlashButton(m_listIndividual, int.Parse(m_obj.name.Substring(1, 1)));
					}
					if(m_obj.name.Substring(0, 1) == "B") {
						FlashButton(m_listTen, int.Parse(m_obj.name.Substring(1, 1)));
					}
					if(m_obj.name.Substring(0, 1) == "C") {
						FlashButton(m_listHundred, int.Parse(m_obj.name.Substring(1, 1)));
					}
					if(m_obj.name.Substring(0, 1) == "D") {
						FlashButton(m_listThousand, int.Parse(m_obj.name.Substring(1, 1)));
					}				
					if(m_currentLevel == 1 || m_currentLevel == 3) {
						if(m_obj.name.Substring(0, 1) == "E") {
							FlashButton(m_listTenThousand, int.Parse(m_obj.name.Substring(1, 1)));
						}
						if(m_currentTest > 2) {
							if(m_obj.name.Substring(0, 1) == "F") {
								FlashButton(m_listLakh, int.Parse(m_obj.name.Substring(1, 1)));
							}
						}
					}
				}
				
				// A click commits using m_obj from the preceding enter. For example, clicking D6
				// commits seven thousands, disables zero3 and writes "7" into answer slot 3.
				if(eventString == "down") {
					++m_click;
					if(m_obj.name.Substring(0, 1) == "A") {
						FlashButton1(m_listIndividual, int.Parse(m_obj.name.Substring(1, 1)));
						m_listzero[0].GetComponent<BoxCollider2D>().enabled = false;
						RecordNumber(int.Parse(m_obj.name.Substring(1, 1)), 0);
					}
					if(m_obj.name.Substring(0, 1) == "B") {
						FlashButton1(m_listTen, int.Parse(m_obj.name.Substring(1, 1)));
						m_listzero[1].GetComponent<BoxCollider2D>().enabled = false;
						RecordNumber(int.Parse(m_obj.name.Substring(1, 1)), 1);
					}
					if(m_obj.name.Substring(0, 1) == "C") {
						FlashButton1(m_listHundred, int.Parse(m_obj.name.Substring(1, 1)));
						m_listzero[2].GetComponent<BoxCollider2D>().enabled = false;
						RecordNumber(int.Parse(m_obj.name.Substring(1, 1)), 2);
					}
					if(m_obj.name.Substring(0, 1) == "D") {
						FlashButton1(m_listThousand, int.Parse(m_obj.name.Substring(1, 1)));
						m_listzero[3].GetComponent<BoxCollider2D>().enabled = false;
						RecordNumber(int.Parse(m_obj.name.Substring(1, 1)), 3);
					}
					if(m_currentLevel == 1 || m_currentLevel == 3) {
						if(m_obj.name.Substring(0, 1) == "E") {
							FlashButton1(m_listTenThousand, int.Parse(m_obj.name.Substring(1, 1)));
							m_listzero[4].GetComponent<BoxCollider2D>().enabled = false;
							RecordNumber(int.Parse(m_obj.name.Substring(1, 1)), 4);
						}
						if(m_currentTest > 2) {
							if(m_obj.name.Substring(0, 1) == "F") {
							FlashButton1(m_listLakh, int.Parse(m_obj.name.Substring(1, 1)));
							m_listzero[5].GetComponent<BoxCollider2D>().enabled = false;
							RecordNumber(int.Parse(m_obj.name.Substring(1, 1)), 5);
							}
						}
					}
				}
				
				// Leaving any bead refreshes every column. Uncommitted columns return to idle
				// child 0, while committed ones keep only their child 1 beads visible.
				if(eventString == "exit") {
					for(int i = 0; i < 9; i++) {
						if(m_listIndividual[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[0].GetComponent<BoxCollider2D>().enabled == false) {
						m_listIndividual[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listIndividual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						}
						else {
						m_listIndividual[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listIndividual[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						}
						
						if(m_listTen[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[1].GetComponent<BoxCollider2D>().enabled == false) {
						m_listTen[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						}
						else {
						m_listTen[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listTen[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						}

						if(m_listHundred[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[2].GetComponent<BoxCollider2D>().enabled == false) {
						m_listHundred[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listHundred[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						}
						else {
						m_listHundred[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listHundred[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						}

						if(m_listThousand[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[3].GetComponent<BoxCollider2D>().enabled == false) {
						m_listThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						m_listThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						}
						else {
						m_listThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
						}
						
						if(m_currentLevel == 1 || m_currentLevel == 3) {
							if(m_listTenThousand[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[4].GetComponent<BoxCollider2D>().enabled == false) {
							m_listTenThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							m_listTenThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
							}
							else {
							m_listTenThousand[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
							m_listTenThousand[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
							}

							if(m_currentTest > 2) {
								if(m_listLakh[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled || m_listzero[5].GetComponent<BoxCollider2D>().enabled == false) {
								m_listLakh[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
								m_listLakh[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
								}
								else {
								m_listLakh[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
								m_listLakh[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
								}
							}
						}					
					}
				}
			}
			

			// Zero buttons: enter shows child 2, and a click commits 0 for that column, disables
			// the button and shows child 0. On exit the button shows child 0 if it was clicked and
			// child 1 otherwise.
			string s1 = sender.name.Substring(0, 2);
			if(s1 == "ze") {
				
				if(eventString == "enter") {
					m_obj = sender;
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				}
				
				if(eventString == "down") {
					++m_click;
					m_obj.GetComponent<BoxCollider2D>().enabled = false;
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					// The fifth character of the name selects the column. For example, zero2
					// clears the hundreds beads and writes "0" into answer slot 2.
					if(m_obj.name == "zero0") {
						FlashButton2(m_listIndividual);
						RecordNumber(-1, 0);
					}
					else if(m_obj.name == "zero1") {
						FlashButton2(m_listTen);
						RecordNumber(-1, 1);
					}
					else if(m_obj.name == "zero2") {
						FlashButton2(m_listHundred);
						RecordNumber(-1, 2);
					}
					else if(m_obj.name == "zero3") {
						FlashButton2(m_listThousand);
						RecordNumber(-1, 3);
					}
					else if(m_obj.name == "zero4") {
						FlashButton2(m_listTenThousand);
						RecordNumber(-1, 4);
					}
					else if(m_obj.name == "zero5") {
						FlashButton2(m_listLakh);
						RecordNumber(-1, 5);
					}
				}
				
				if(eventString == "exit") {
					if(m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) {
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
					else {
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
					m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					}
				}
			}


			// Submits once every column is committed: after 4 clicks at levels 0 and 2, and after
			// 5 or 6 at levels 1 and 3 depending on m_currentTest. Each commit switches off that
			// column's colliders.
			if(m_currentLevel == 0 || m_currentLevel == 2) {
				if(m_click == 4) {
					m_duringAnimation = true;
					StartCoroutine(SubmitAnswer());
				}	
			}
			else if(m_currentLevel == 1 || m_currentLevel == 3) {
				if(m_currentTest < 3 && m_click == 5) {
					m_duringAnimation = true;
					StartCoroutine(SubmitAnswer());	
				}
				if(m_currentTest > 2 && m_click == 6) {
					m_duringAnimation = true;
					StartCoroutine(SubmitAnswer());	
				}
			}
		}
	}
	
	/// <summary>
	/// Stores a column's answer in m_listText3[n] as m + 1, so a bead index from 0 to 8 becomes "1"
	/// to "9" and -1 (zero) becomes "0".
	/// </summary>
	private void RecordNumber(int m, int n) {
		int a = m + 1;
		m_listText3[n].GetComponent<TextMesh>().text = a + "";
	}
	
	/// <summary>
	/// Sets the font on the text prefab itself, so every later clone made from m_text in
	/// BuildSectionUI and SubmitAnswer inherits it. It must run before those clones are made.
	/// </summary>
	private void InitAllfont() {
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;	
	}
	
	/// <summary>
	/// Destroys every clone and list this class spawned, resets the per-test state, and rebuilds
	/// through BuildSectionUI for the current m_currentTest. m_listBreads is emptied too, so
	/// InitBreads refills it from the fresh m_breads.
	/// </summary>
	protected override void NewTest() {
		DesstroyList(m_listBraces);
		DesstroyList(m_listBreads);
		DesstroyList(m_listpoint);
		DesstroyList(m_listIndividual);
		DesstroyList(m_listTen);
		DesstroyList(m_listHundred);
		DesstroyList(m_listThousand);
		DesstroyList(m_listTenThousand);
		DesstroyList(m_listLakh);
		DesstroyList(m_listzero);
		DesstroyList(m_listText1);
		DesstroyList(m_listText2);
		DesstroyList(m_listText3);
		GameObject.Destroy(m_bj2p);
		GameObject.Destroy(m_bj_green);
		GameObject.Destroy(m_bj_blue);
		GameObject.Destroy(m_bj_pink1);
		GameObject.Destroy(m_bj_pink2);
		GameObject.Destroy(m_brace);
		GameObject.Destroy(m_bj_tree);
		GameObject.Destroy(m_breads);
		GameObject.Destroy(m_zero);
		GameObject.Destroy(m_text);
		// m_duringAnimation is cleared only here, so input stays blocked from submission until the
		// next rebuild.
		m_duringAnimation = false;
		m_init = 0;
		m_click = 0;
		m_countcorrect = 100;
		m_enteronce = false;
		m_enteronce1 = false;
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}
	
	/// <summary>
	/// Destroys each element, then clears the list so the next Add starts at index 0, which the
	/// index-based layout code relies on.
	/// </summary>
	private void DesstroyList(List<GameObject> list) {
		for(int i = 0; i < list.Count; i++) {
			GameObject.Destroy(list[i]);
		}
		list.Clear();
	}
			
	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}
	
	private void StartAnimation() {

	}
	
	/// <summary>
	/// Success advances m_currentTest before computing progress, so passing the third test gives 3
	/// / 6 = 0.5 for the status bar. Failure leaves m_currentTest unchanged.
	/// </summary>
	private void Finish() {
		if(m_currentTestIsCorrect) {
			m_currentTest++;
			float s = (float) m_currentTest / (float) m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(s);
		}
		else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}

	/// <summary>
	/// Runs once per answer. After 0.1 s it switches off every collider and blocks input. It then
	/// flies each answer digit from its brace to one unit below its target digit, adds a second
	/// decimal point, and compares the two rows as strings before branching to the failure or
	/// success animation.
	/// </summary>
	private IEnumerator SubmitAnswer() {
			yield return new WaitForSeconds(0.1f);
			for(int i = 0; i < m_listzero.Count; i++) {
				m_listzero[i].GetComponent<BoxCollider2D>().enabled = false;
			}
			for(int i = 0; i < m_listIndividual.Count; i++) {
				m_listIndividual[i].GetComponent<BoxCollider2D>().enabled = false;
			}
			for(int i = 0; i < m_listTen.Count; i++) {
				m_listTen[i].GetComponent<BoxCollider2D>().enabled = false;
			}
			for(int i = 0; i < m_listHundred.Count; i++) {
				m_listHundred[i].GetComponent<BoxCollider2D>().enabled = false;
			}
			for(int i = 0; i < m_listThousand.Count; i++) {
				m_listThousand[i].GetComponent<BoxCollider2D>().enabled = false;
			}
			for(int i = 0; i < m_listTenThousand.Count; i++) {
				m_listTenThousand[i].GetComponent<BoxCollider2D>().enabled = false;
			}
			for(int i = 0; i < m_listLakh.Count; i++) {
				m_listLakh[i].GetComponent<BoxCollider2D>().enabled = false;
			}
		m_duringAnimation = true;
		for(int i = 0; i < m_listText3.Count; i++) {
			m_listText3[i].transform.localScale = new Vector2(0, 0);
			// Each digit starts at scale 0 on the top edge of its brace and grows to full size
			// over 0.5 s while moving for 1 s. The 1 s wait below lets the move finish.
			m_listText3[i].transform.position = new Vector2(m_listBraces[i].transform.position.x, m_listBraces[i].transform.position.y + (m_listBraces[i].GetComponent<SpriteRenderer>().bounds.size.y/2));
			iTween.ScaleTo(m_listText3[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(m_listText3[i].gameObject, iTween.Hash("x", m_listText1[i].transform.position.x, "y", m_listText1[i].transform.position.y - 1, "time", 1, "easetype", iTween.EaseType.linear));
		}
			yield return new WaitForSeconds(1);
			// This point is placed 0.45 right of the answer digit for the ones place, as in
			// BuildSectionUI. At levels 0 and 1 it stays at (100,100).
			GameObject point = GameObject.Instantiate(m_text);
			point.GetComponent<TextMesh>().text = ".";
			m_listpoint.Add(point);
		if(m_currentLevel == 2) {
			point.transform.position = new Vector2(m_listText3[2].transform.position.x + 0.45f, m_listText3[2].transform.position.y);
		}
		else if(m_currentLevel == 3) {
			point.transform.position = new Vector2(m_listText3[3].transform.position.x + 0.45f, m_listText3[3].transform.position.y);
		}			
			// Texts are compared, not numbers. A hidden leading target zero still holds "0", so
			// that column needs a zero answer. Any mismatch sets the 60 marker.
			for(int i = 0; i < m_listText3.Count; i++) {
				if(m_listText3[i].GetComponent<TextMesh>().text != m_listText1[i].GetComponent<TextMesh>().text) {
					m_countcorrect = 60;
				}
			}
			// Mismatch: the answer row and its point blink red and black 0.2 s apart and end red.
			// After a 0.5 s pause they slide to y -5 over 1.5 s, and then Failing runs.
			if(m_countcorrect == 60) {
				yield return new WaitForSeconds(0.2f);
				for(int i = 0; i < m_listText3.Count; i++) {
					m_listText3[i].GetComponent<TextMesh>().color = Color.red;
					point.GetComponent<TextMesh>().color = Color.red;
				}	
				yield return new WaitForSeconds(0.2f);
				for(int i = 0; i < m_listText3.Count; i++) {
					m_listText3[i].GetComponent<TextMesh>().color = Color.black;
					point.GetComponent<TextMesh>().color = Color.black;
				}			
				yield return new WaitForSeconds(0.2f);
				for(int i = 0; i < m_listText3.Count; i++) {
					m_listText3[i].GetComponent<TextMesh>().color = Color.red;
					point.GetComponent<TextMesh>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = 0; i < m_listText3.Count; i++) {
					m_listText3[i].GetComponent<TextMesh>().color = Color.black;
					point.GetComponent<TextMesh>().color = Color.black;
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = 0; i < m_listText3.Count; i++) {
					m_listText3[i].GetComponent<TextMesh>().color = Color.red;
					point.GetComponent<TextMesh>().color = Color.red;
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = 0; i < m_listText3.Count; i++) {
					m_listText3[i].GetComponent<TextMesh>().color = Color.black;
					point.GetComponent<TextMesh>().color = Color.black;
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = 0; i < m_listText3.Count; i++) {
					m_listText3[i].GetComponent<TextMesh>().color = Color.red;
					point.GetComponent<TextMesh>().color = Color.red;
				}
				yield return new WaitForSeconds(0.5f);

				iTween.MoveTo(point.gameObject, iTween.Hash("y", -5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
				for(int i = 0; i < m_listText3.Count; i++) {
					iTween.MoveTo(m_listText3[i].gameObject, iTween.Hash("y", -5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
				}
				yield return new WaitForSeconds(1.5f);
					// m_enteronce keeps Failing to one call per test.
					if(!m_enteronce) {
						Failing();
					}
			}
			else {
				// Match: a "0" in the last answer slot is hidden, like the target's leading zero.
				// The answer row then rises onto the target row, and both rows and every point
				// turn green.
				yield return new WaitForSeconds(0.5f);
				if(m_listText3[m_listText3.Count-1].GetComponent<TextMesh>().text == "0") {
					m_listText3[m_listText3.Count-1].GetComponent<MeshRenderer>().enabled = false;
				}
				for(int i = 0; i < m_listText3.Count; i++) {
				iTween.MoveTo(m_listText3[i].gameObject, iTween.Hash("y", m_listText1[i].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
				}
				// The answer point moves to the y of the target's point, which m_listpoint[0]
				// holds; its x already matches because the answer digits took the target digits'
				// x.
				iTween.MoveTo(point.gameObject, iTween.Hash("y", m_listpoint[0].transform.position.y, "time", 0.5f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds(1);
				for(int i = 0; i < m_listText3.Count; i++) {
					m_listText1[i].GetComponent<TextMesh>().color = new Color32(104, 206, 142, 255);
					m_listText3[i].GetComponent<TextMesh>().color = new Color32(104, 206, 142, 255);
					
				}
				for(int i = 0; i < m_listpoint.Count; i++) {
					m_listpoint[i].GetComponent<TextMesh>().color = new Color32(104, 206, 142, 255);
				}
				yield return new WaitForSeconds(0.1f);
					if(!m_enteronce1) {
						PassTrouble();
					}
			}			
	}	
	
	/// <summary>
	/// Marks the test correct, moves the player to (-7.4, -4.26) and lets Finish advance the test.
	/// m_enteronce1 blocks a second call.
	/// </summary>
	private void PassTrouble() {
		m_enteronce1 = true;
		p_player.transform.position = new Vector2(-7.4f, -4.26f);
		m_currentTestIsCorrect = true;
		Finish();
	}
	
	
	/// <summary>
	/// Marks the test failed and puts p_beaconMiddle 0.3 right of the last, leftmost answer digit
	/// at y 0. It then moves the player to the same spot as on success and lets Finish report the
	/// failure.
	/// </summary>
	private void Failing() {
		m_enteronce = true;
		m_currentTestIsCorrect = false;
		p_beaconMiddle.transform.position = new Vector2(m_listText3[m_listText3.Count-1].transform.position.x+0.3f, 0);
		p_player.transform.position = new Vector2(-7.4f, -4.26f);	
		Finish();
	}
}
