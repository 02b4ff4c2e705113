/*
 * Runs a hundred-square arithmetic level. It draws a 10 by 10 grid of numbered cubes, shows a sum
 * or difference with its answer hidden, and the player clicks the cube that holds the answer.
 * InitGameVariables draws six random start and operand pairs for the current level once, in Start.
 * For each test, the InitTopicCurrN builder for that level lays out the expression texts and
 * stores the signed step in m_count. A cube click starts SubmitAnswer, which walks a highlight
 * from the start cube by tens, ones, nines or elevens, then hands over to SubmitAnswer1, which
 * judges the click and ends in Finish. NewTest destroys everything spawned and rebuilds the scene
 * for the current test from the same stored pairs, and m_duringAnimation blocks input from the
 * click until that rebuild.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Relies on SectionManager members such as p_assetBundle, p_player, p_redo, p_blocked, p_statusBar
/// and the UpdatePlayer and UpdateStatusBar hooks, which Start and the handlers below use.
/// </summary>
public class TableDirectionsManager : SectionManager {

	/// <summary>
	/// Scene instances made in BuildSectionUI from the prefab fields below; NewTest destroys each
	/// of them before rebuilding.
	/// </summary>
	GameObject  m_bj;
	GameObject  m_cube;//方块预制件
	GameObject  m_wire;//电线
	GameObject  m_flag;
	GameObject  m_thunder;
	GameObject  m_border;
	GameObject  m_table;
	GameObject  m_text;
	GameObject  m_decorate;

	/// <summary>
	/// Size of one grid square, read from the template cube's child 0 sprite bounds; InitCube
	/// spaces the whole grid by these two values.
	/// </summary>
	float       m_cubeW;
	float       m_cubeH;

	GameObject m_obj;//储存鼠标敲到的物体
	/// <summary>
	/// Cube last handed to SubmitAnswer on the desktop path.
	/// </summary>
	GameObject m_obj2;
	GameObject m_enter;//储存鼠标进入的物体
	/// <summary>
	/// Signed amount the current expression adds to its start number, negative for subtraction:
	/// 25+10+10+10 stores 30 and 85−30−7 stores −37. SubmitAnswer reads it to decide how many cubes
	/// to step through and in which direction.
	/// </summary>
	int         m_count;
	/// <summary>
	/// Grouping parents such as the "topic" object; NewTest empties this list together with the
	/// three below.
	/// </summary>
	List<GameObject> m_listEmpty  = new List<GameObject>();
	/// <summary>
	/// The 100 grid cubes in number order, so cube n sits at index n−1 and index+10 is the cube
	/// directly below it.
	/// </summary>
	List<GameObject> m_listcube   = new List<GameObject>();
	/// <summary>
	/// Texts of the current expression from left to right; every builder sets the last two to "="
	/// and the result, and the result text is what an answer is checked against.
	/// </summary>
	List<GameObject> m_listtext   = new List<GameObject>();
	/// <summary>
	/// Number texts spawned during the answer animation, kept here so NewTest can destroy them.
	/// </summary>
	List<GameObject> m_listtext1  = new List<GameObject>();

	/// <summary>
	/// Start number of each of the six tests, filled by InitGameVariables; several tests read
	/// another test's entry, e.g. level 0 tests 0 and 1 both use index 0.
	/// </summary>
	List<int>        m_listtopic  = new List<int>();
	/// <summary>
	/// Operand matching m_listtopic by index: a two-digit addend or subtrahend, or for the eleven
	/// and nine tests the number of repeated steps.
	/// </summary>
	List<int>        m_listtopic1 = new List<int>();
	int         m_currentTest;
	/// <summary>
	/// Six tests per level; Finish divides by this for the progress fraction.
	/// </summary>
	int         m_maxTest = 6;
	/// <summary>
	/// Set by PassTrouble or Failing and read by Finish to choose the success or failure updates.
	/// </summary>
	bool        m_currentTestIsCorrect;
	/// <summary>
	/// True from the moment a cube answer is submitted until NewTest clears it; while set,
	/// MouseActions ignores every event.
	/// </summary>
	bool        m_duringAnimation;

	/// <summary>
	/// Read once in InitGameVariables; selects the number generator, topic builder and animation
	/// branch, and which cube child (level + 1) serves as the highlight sprite.
	/// </summary>
	int         m_currentLevel;

	GameObject  m_bjPrefabs;
	GameObject  m_cubePrefabs;
	GameObject  m_wirePrefabs;
	GameObject  m_flagPrefabs;
	GameObject  m_thunderPrefabs;
	GameObject  m_borderPrefabs;
	GameObject  m_tablePrefabs;
	GameObject  m_textPrefabs;

	/// <summary>
	/// The order matters: the bundle must be loaded before InitAllfont sets the font on the text
	/// prefab, and the font must be set before BuildSectionUI instantiates m_text from that prefab,
	/// because every expression text is cloned from m_text.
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
	/// Only fetches prefab assets; nothing is instantiated until BuildSectionUI.
	/// </summary>
	protected override void LoadAssetBundle() {
		m_bjPrefabs       = p_assetBundle.LoadAsset<GameObject>("BG_section6_bj");
		m_cubePrefabs     = p_assetBundle.LoadAsset<GameObject>("section6_cube");
		m_wirePrefabs     = p_assetBundle.LoadAsset<GameObject>("section6_closebuilt");
		m_flagPrefabs     = p_assetBundle.LoadAsset<GameObject>("section6_flag");
		m_thunderPrefabs  = p_assetBundle.LoadAsset<GameObject>("section6_bomb");
		m_borderPrefabs   = p_assetBundle.LoadAsset<GameObject>("section6_cube_border1");
		m_tablePrefabs    = p_assetBundle.LoadAsset<GameObject>("section6_table");
		m_textPrefabs     = p_assetBundle.LoadAsset<GameObject>("section6_text");
	}

	protected override void InitGameVariables() {

		m_currentLevel = GameController.Instance.currentLevel;

		for (int i = 0; i < m_maxTest; i++) {//每种关卡有6道题
			// Level 0: tests 2 and 3 get a start of 60–100 and an operand of 20–59 for
			// subtraction, so taking away its tens leaves at least 10. The other tests get a start
			// of 1–70 and an operand from 20 up to 100 minus the start, so the sum never passes
			// 100.
			if (m_currentLevel == 0) {
				if (i == 2 || i == 3) {
					int num   = Random.Range(60,101);   //在60和100之间取随机数，包括60，不包括101
					int num2  = Random.Range(20,60);
					m_listtopic.Add(num);
					m_listtopic1.Add(num2);
				}

				else {
					int num   = Random.Range(1,71);     //在1和70之间取随机数，包括1，不包括71
					int num2  = Random.Range(20,101-num);
					m_listtopic.Add(num);
					m_listtopic1.Add(num2);
				}
			}

			// Level 1 follows the same pattern, but operands start at 10 and addition starts run
			// 1–80, so sums still stay within 100.
			if (m_currentLevel == 1) {
				if (i == 2 || i == 3) {
					int num   = Random.Range(60,101);   //在60和100之间取随机数，包括60，不包括101
					int num2  = Random.Range(10,60);
					m_listtopic.Add(num);
					m_listtopic1.Add(num2);
				}

				else {
					int num   = Random.Range(1,81);     //在1和80之间取随机数，包括1，不包括81
					int num2  = Random.Range(10,101-num);
					m_listtopic.Add(num);
					m_listtopic1.Add(num2);
				}
			}

			// Level 2 uses double-digit starts. Tests 0 and 4 get 11, 22, 33 or 44 with 2–4
			// elevens added (44+44 = 88 at most). Tests 1 and 5 get 55 to 99 with 2–4 elevens
			// taken away (55−44 = 11 at least). Tests 2 and 3 get a start of 1–69 and 2 or 3 nines
			// (69+27 = 96).
			if (m_currentLevel == 2) {
				if (i == 0 || i == 4) {
					int n  = Random.Range(1,5); 
					int num2 = Random.Range(2,5);
					m_listtopic.Add(n*10+n);
					m_listtopic1.Add(num2);
				}

				if (i == 1 || i == 5) {
					int n  = Random.Range(5,10); 
					int num2 = Random.Range(2,5);
					m_listtopic.Add(n*10+n);
					m_listtopic1.Add(num2);
				}

				if (i == 2 || i == 3) {
					int num   = Random.Range(1,70);   //在1和69之间取随机数，包括1，不包括70
					int num2  = Random.Range(2,4);
					m_listtopic.Add(num);
					m_listtopic1.Add(num2);
				}
			}

			// Level 3 mixes the others: tests 0–3 use the level 0 addition ranges, and tests 4 and
			// 5 use the level 2 eleven-step ranges.
			if (m_currentLevel == 3) {
				int num = 0;
				int num2 = 0;
				switch (i) {
				case 0:
					num   = Random.Range(1,71);     //在1和70之间取随机数，包括1，不包括71
					num2  = Random.Range(20,101-num);
					m_listtopic.Add(num);
					m_listtopic1.Add(num2);
					break;
				case 1:
					num   = Random.Range(1,71);     //在1和70之间取随机数，包括1，不包括71
					num2  = Random.Range(20,101-num);
					m_listtopic.Add(num);
					m_listtopic1.Add(num2);
					break;
				case 2:
					num   = Random.Range(1,71);     //在1和70之间取随机数，包括1，不包括71
					num2  = Random.Range(20,101-num);
					m_listtopic.Add(num);
					m_listtopic1.Add(num2);
					break;
				case 3:
					num   = Random.Range(1,71);     //在1和70之间取随机数，包括1，不包括71
					num2  = Random.Range(20,101-num);
					m_listtopic.Add(num);
					m_listtopic1.Add(num2);
					break;
				case 4:
					num  = Random.Range(1,5); 
					num2 = Random.Range(2,5);
					m_listtopic.Add(num*10+num);
					m_listtopic1.Add(num2);
					break;
				case 5:
					num  = Random.Range(5,10); 
					num2 = Random.Range(2,5);
					m_listtopic.Add(num*10+num);
					m_listtopic1.Add(num2);
					break;
				default:
					break;
				}
			}
		}
	}
	//得出方块列表，方块文本位置
	void InitCube() {

		// Builds cubes 1 to 100 row by row: i % 10 is the column and i / 10 the row, each row one
		// cube height lower, inset 0.2 from the border's top-left. For i = 23 the cube is named
		// CC24, sits in column 3 of row 2 and shows the label 24.
		for (int i = 0; i < 100; i++ ) {
			GameObject obj = Instantiate(m_cube);//实例化方块
			obj.transform.position = new Vector2(m_border.transform.position.x+m_cubeW/2+0.2f+m_cubeW*(i%10),m_border.transform.position.y-0.2f-m_cubeH/2-m_cubeH*(i/10));//位置
			// The "CC" prefix is what both mouse handlers test for to recognise a grid cube.
			obj.name = "CC"+(i+1)+"";
			//字体位置
			obj.transform.GetChild(6).GetComponent<TextMesh>().text = (i+1)+"";
			// Parenting to the border keeps the whole grid under one object.
			obj.transform.parent = m_border.transform;
			m_listcube.Add(obj);
			// SubmitAnswer1 disables every collider once an answer is judged, so each freshly
			// built grid starts out clickable again.
			obj.GetComponent<BoxCollider2D>().enabled =true;
		}
		// Only cube 100, the one three-digit label, gets font size 40 and is nudged down by 0.07.
		m_listcube[m_listcube.Count-1].transform.GetChild(6).GetComponent<TextMesh>().fontSize = 40;
		m_listcube[m_listcube.Count-1].transform.GetChild(6).transform.position = new Vector2(m_listcube[m_listcube.Count-1].transform.GetChild(6).transform.position.x,m_listcube[m_listcube.Count-1].transform.GetChild(6).transform.position.y-0.07f);
	}
	//新建+和-的题目，不同的关卡页面不一样
	void InitTopicCurr0() {
		// Each InitTopicCurrN acts only when m_currentLevel equals N, so InitTopic can call all
		// four and only one of them builds texts.
		if (m_currentLevel == 0) {
			if (m_currentTest == 0) {
				// The operand is cut to whole tens: 37 gives num = 3, so 2*num+3 = 9 texts are
				// made. Odd slots become "+" and even slots "10", then slot 0 takes the start, the
				// second-last "=" and the last the result. A start of 25 reads 25+10+10+10=55, and
				// m_count is 30.
				int num = m_listtopic1[0]/10;
				for (int i = 0; i < 2*num+3; i++) {
					GameObject obj = Instantiate(m_text);
					// (num+3)/2 is integer division, so for num = 3 the first text sits at x = −4
					// and each next one 0.5 further right.
					obj.transform.position = new Vector2(-1-((num+3)/2)+i*0.5f,4.8f);
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "+";
					}
					if (i % 2 ==0) {
						m_listtext[i].GetComponent<TextMesh>().text = 10+"";
					}
				}

				m_listtext[0].GetComponent<TextMesh>().text = m_listtopic[0]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[0]+num*10)+"";

				m_count = num*10;

			}
			// Test 1 shows the same tens as one term, start + 30 = result, in five texts.
			if (m_currentTest == 1) {
				int num = m_listtopic1[0]/10;
				for (int i = 0; i < 5; i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-2+i*0.5f,4.8f);
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "+";
					}
					if (i % 2 ==0) {
						m_listtext[i].GetComponent<TextMesh>().text = (num*10)+"";
					}
				}

				m_listtext[0].GetComponent<TextMesh>().text = m_listtopic[0]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[0]+num*10)+"";

				m_count = num*10;                                                      //把相加得到的值储存到m_count

			}
			// Subtracts whole tens from the 60–100 start, shown one −10 at a time; m_count is
			// negative, so SubmitAnswer steps up the grid.
			if (m_currentTest == 2) {
				int num = m_listtopic1[2]/10;
				for(int i = 0; i < 2*num+3;i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-1-((num+3)/2)+i*0.5f,4.8f);
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "-";
					}
					if (i % 2 ==0) {
						m_listtext[i].GetComponent<TextMesh>().text = 10+"";
					}
				}
				m_listtext[0].GetComponent<TextMesh>().text = m_listtopic[2]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[2]-num*10)+"";

				m_count = (-num*10);

			}
			// Test 3 shows the same subtraction as one term: start − tens = result.
			if (m_currentTest == 3) {
				int num = m_listtopic1[2]/10;
				for (int i = 0; i < 5; i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-2+i*0.5f,4.8f);
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "-";
					}
					if (i % 2 ==0) {
						m_listtext[i].GetComponent<TextMesh>().text = (num*10)+"";
					}
				}

				m_listtext[0].GetComponent<TextMesh>().text =  m_listtopic[2]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[2]-num*10)+"";
					
				m_count = -m_listtopic1[2];

			}
			// Tests 4 and 5 repeat the layouts of tests 0 and 1 on the index-4 pair.
			if (m_currentTest == 4) {
				int num = m_listtopic1[4]/10;
				for (int i = 0; i < 2*num+3; i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-1-((num+3)/2)+i*0.5f,4.8f);
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "+";
					}
					if (i % 2 ==0) {
						m_listtext[i].GetComponent<TextMesh>().text = 10+"";
					}
				}

				m_listtext[0].GetComponent<TextMesh>().text = m_listtopic[4]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[4]+num*10)+"";

				m_count = num*10;

			}
			if (m_currentTest == 5) {
				int num = m_listtopic1[4]/10;
				for (int i = 0; i < 5; i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-1+i*0.5f,4.8f);
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "+";
					}
					if (i % 2 ==0) {
						m_listtext[i].GetComponent<TextMesh>().text = (num*10)+"";
					}
				}
				m_listtext[0].GetComponent<TextMesh>().text = m_listtopic[4]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[4]+num*10)+"";

				m_count = num*10;

			}
		}
	}

	void InitTopicCurr1() {

		// Level 1 writes the operand as tens and ones: a start of 42 with operand 37 gives seven
		// texts reading 42+30+7=79, and m_count is 37. The loop fills only the operator slots, so
		// slots 2 and 4 are set explicitly.
		if (m_currentLevel == 1) {
			if (m_currentTest == 0) {
				int num =  m_listtopic1[0]/10;
				int num1 = m_listtopic1[0]%10;
				for (int i = 0; i < 7; i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-4+i*0.5f,4.8f);  
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "+";
					}
				}
				print (num1);
				m_listtext[0].GetComponent<TextMesh>().text =  m_listtopic[0]+"";
				m_listtext[2].GetComponent<TextMesh>().text =  num*10+"";
				m_listtext[4].GetComponent<TextMesh>().text =  num1+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[0]+num*10+num1)+"";

				m_count = num*10+num1;
			}
			// Test 1 shows the whole operand as one term, and m_count is the operand itself.
			if (m_currentTest == 1) {
				int num = m_listtopic1[0];
				for (int i = 0; i < 5; i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-1+i*0.5f,4.8f);  
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "+";
					}
					if (i % 2 ==0) {
						m_listtext[i].GetComponent<TextMesh>().text = num+"";
					}
				}

				m_listtext[0].GetComponent<TextMesh>().text = m_listtopic[0]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[0]+m_listtopic1[0])+"";

				m_count = m_listtopic1[0];

			}
			// Test 2 subtracts tens and then ones from the 60–100 start, e.g. 85−30−7=48, storing
			// m_count = −37.
			if (m_currentTest == 2) {
				int num =  m_listtopic1[2]/10;
				int num1 = m_listtopic1[2]%10;
				for (int i = 0; i < 7; i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-4+i*0.5f,4.8f);  
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "-";
					}
				}
				print (num1);
				m_listtext[0].GetComponent<TextMesh>().text =  m_listtopic[2]+"";
				m_listtext[2].GetComponent<TextMesh>().text =  num*10+"";
				m_listtext[4].GetComponent<TextMesh>().text =  num1+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[2]-num*10-num1)+"";

				m_count = -(num*10+num1);

			}
			if (m_currentTest == 3) {
				int num = m_listtopic1[2];
				for (int i = 0; i < 5; i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-1+i*0.5f,4.8f);  
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "-";
					}
					if (i % 2 ==0) {
						m_listtext[i].GetComponent<TextMesh>().text = num+"";
					}
				}

				m_listtext[0].GetComponent<TextMesh>().text = m_listtopic[2]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[2]-m_listtopic1[2])+"";

				m_count = -m_listtopic1[2];

			}
			if (m_currentTest == 4) {
				int num =  m_listtopic1[4]/10;
				int num1 = m_listtopic1[4]%10;
				for (int i = 0; i < 7; i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-4+i*0.5f,4.8f);  
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "+";
					}
				}
				m_listtext[0].GetComponent<TextMesh>().text = m_listtopic[4]+"";
				m_listtext[2].GetComponent<TextMesh>().text = num*10+"";
				m_listtext[4].GetComponent<TextMesh>().text = num1+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[4]+num*10+num1)+"";

				m_count = num*10+num1;

			}
			if (m_currentTest == 5) {
				int num = m_listtopic1[4];
				for (int i = 0; i < 5; i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-1+i*0.5f,4.8f);  
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "+";
					}
					if (i % 2 ==0) {
						m_listtext[i].GetComponent<TextMesh>().text = num+"";
					}
				}
				m_listtext[0].GetComponent<TextMesh>().text = m_listtopic[4]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[4]+m_listtopic1[4])+"";

				m_count = m_listtopic1[4];

			}
		}
	}

	void InitTopicCurr2() {

		// Level 2 adds or subtracts elevens written as +10+1 pairs. For num steps there are
		// 3+4*num texts; the loop fills slot i+1 from i % 4 as operator, 10, operator, 1, and then
		// the last two slots are overwritten. So num = 2 with a start of 22 reads 22+10+1+10+1=44,
		// and m_count is 22.
		if (m_currentLevel == 2) {
			if (m_currentTest == 0) {
				int num = m_listtopic1[0];
				for (int i = 0; i < (3+num*4); i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-1-((3+num*4)/4)+i*0.5f,4.8f);
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count-1; i++) {
					if (i%4 == 0) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "+";
					}
					if (i%4 == 1) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "10";
					}
					if (i%4 == 2) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "+";
					}
					if (i%4 == 3) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "1";
					}
				}
				m_listtext[0].GetComponent<TextMesh>().text  = m_listtopic[0]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text  = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text  = (m_listtopic[0]+num*11)+"";

				m_count = m_listtopic1[0]*11;
			}
			// Same layout with minus signs for the 55–99 starts; m_count is −11 per step.
			if (m_currentTest == 1) {
				int num = m_listtopic1[1];
				for (int i = 0; i < (3+num*4); i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-1-((3+num*4)/4)+ i*0.5f,4.8f);
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count-1; i++) {
					if (i%4 == 0) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "-";
					}
					if (i%4 == 1) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "10";
					}
					if (i%4 == 2) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "-";
					}
					if (i%4 == 3) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "1";
					}
				}
				m_listtext[0].GetComponent<TextMesh>().text  =  m_listtopic[1]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text  = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text  = (m_listtopic[1]-num*11)+"";

				m_count = -m_listtopic1[1]*11;
			}
			// The nine-step test shown as one term: 2 steps read start + 18 = result.
			if (m_currentTest == 2) {
				int num = m_listtopic1[2]*9;    //第二种情况是满9进1
				for (int i = 0; i < 5; i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-4+i*0.5f,4.8f);  
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "+";
					}
				}
				m_listtext[0].GetComponent<TextMesh>().text =  m_listtopic[2]+"";
				m_listtext[2].GetComponent<TextMesh>().text =  num+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[2]+m_listtopic1[2]*9)+"";

				m_count = m_listtopic1[2]*9;
			}
			// The same nines written out one by one, in 3 + 2*steps texts, so 2 steps read
			// start+9+9=result.
			if (m_currentTest == 3) {
				int num2 = m_listtopic1[2]*9;
				for (int i = 0; i < (3+m_listtopic1[2]*2); i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-4+i*0.5f,4.8f);  
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "+";
					}
					if (i % 2 ==0) {
						m_listtext[i].GetComponent<TextMesh>().text = 9+"";
					}
				}
				m_listtext[0].GetComponent<TextMesh>().text = m_listtopic[2]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[2]+m_listtopic1[2]*9)+"";

				m_count = m_listtopic1[2]*9;

			}
			// Tests 4 and 5 read the same index-0 and index-1 pairs as tests 0 and 1, so their
			// numbers match those tests.
			if (m_currentTest == 4) {
				int num = m_listtopic1[0];
				for(int i = 0; i < (3+num*4);i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-1-((3+num*4)/4)+i*0.5f,4.8f);
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count-1; i++) {
					if (i%4 == 0) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "+";
					}
					if (i%4 == 1) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "10";
					}
					if (i%4 == 2) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "+";
					}
					if (i%4 == 3) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "1";
					}
				}
				m_listtext[0].GetComponent<TextMesh>().text  =  m_listtopic[0]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text  = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text  = (m_listtopic[0]+num*11)+"";

				m_count = m_listtopic1[0]*11;
			}
			if (m_currentTest == 5) {
				int num = m_listtopic1[1];
				for (int i = 0; i < (3+num*4); i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-1-((3+num*4)/4)+ i*0.5f,4.8f);
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count-1; i++) {
					if (i%4 == 0) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "-";
					}
					if (i%4 == 1) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "10";
					}
					if (i%4 == 2) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "-";
					}
					if (i%4 == 3) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "1";
					}
				}
				m_listtext[0].GetComponent<TextMesh>().text  =  m_listtopic[1]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text  = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text  = (m_listtopic[1]-num*11)+"";

				m_count = -m_listtopic1[1]*11;
			}
		}
	}

	void InitTopicCurr3() {

		// Level 3 reads its own pair for each test through m_currentTest and reuses the layouts
		// above: tens for tests 0 and 1, tens and ones for tests 2 and 3, elevens added for test 4
		// and subtracted for test 5.
		if (m_currentLevel == 3) {
			if (m_currentTest == 0) {
				int num = m_listtopic1[m_currentTest]/10;
				for (int i = 0; i < 2*num+3; i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-1-((num+3)/2)+i*0.5f,4.8f);
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "+";
					}
					if (i % 2 ==0) {
						m_listtext[i].GetComponent<TextMesh>().text = 10+"";
					}
				}

				m_listtext[0].GetComponent<TextMesh>().text = m_listtopic[m_currentTest]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[m_currentTest]+num*10)+"";

				m_count = num*10;
			}
			if (m_currentTest == 1) {
				int num = m_listtopic1[m_currentTest]/10;
				for (int i = 0; i < 2*num+3; i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-1-((num+3)/2)+i*0.5f,4.8f);
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "+";
					}
					if (i % 2 ==0) {
						m_listtext[i].GetComponent<TextMesh>().text = 10+"";
					}
				}

				m_listtext[0].GetComponent<TextMesh>().text = m_listtopic[m_currentTest]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[m_currentTest]+num*10)+"";

				m_count = num*10;
			}
			if (m_currentTest == 2) {
				int num =  m_listtopic1[m_currentTest]/10;
				int num1 = m_listtopic1[m_currentTest]%10;
				for (int i = 0; i < 7; i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-4+i*0.5f,4.8f);  
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "+";
					}
				}
				m_listtext[0].GetComponent<TextMesh>().text = m_listtopic[m_currentTest]+"";
				m_listtext[2].GetComponent<TextMesh>().text = num*10+"";
				m_listtext[4].GetComponent<TextMesh>().text = num1+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[m_currentTest]+num*10+num1)+"";

				m_count = num*10+num1;

			}
			if (m_currentTest == 3) {
				int num =  m_listtopic1[m_currentTest]/10;
				int num1 = m_listtopic1[m_currentTest]%10;
				for (int i = 0; i < 7; i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-4+i*0.5f,4.8f);  
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count; i++) {
					if (i %2 ==1) {
						m_listtext[i].GetComponent<TextMesh>().text = "+";
					}
				}
				m_listtext[0].GetComponent<TextMesh>().text = m_listtopic[m_currentTest]+"";
				m_listtext[2].GetComponent<TextMesh>().text = num*10+"";
				m_listtext[4].GetComponent<TextMesh>().text = num1+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text = (m_listtopic[m_currentTest]+num*10+num1)+"";

				m_count = num*10+num1;

			}
			if (m_currentTest == 4) {
				int num = m_listtopic1[m_currentTest];
				for (int i = 0; i < (3+num*4); i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-1-((3+num*4)/4)+i*0.5f,4.8f);
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count-1; i++) {
					if (i%4 == 0) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "+";
					}
					if (i%4 == 1) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "10";
					}
					if (i%4 == 2) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "+";
					}
					if (i%4 == 3) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "1";
					}
				}
				m_listtext[0].GetComponent<TextMesh>().text  =  m_listtopic[m_currentTest]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text  = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text  = (m_listtopic[m_currentTest]+num*11)+"";

				m_count = m_listtopic1[m_currentTest]*11;
			}
			if (m_currentTest == 5) {
				int num = m_listtopic1[m_currentTest];
				for (int i = 0; i < (3+num*4); i++) {
					GameObject obj = Instantiate(m_text);
					obj.transform.position = new Vector2(-1-((3+num*4)/4)+ i*0.5f,4.8f);
					m_listtext.Add(obj);
				}
				for (int i = 0; i < m_listtext.Count-1; i++) {
					if (i%4 == 0) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "-";
					}
					if (i%4 == 1) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "10";
					}
					if (i%4 == 2) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "-";
					}
					if (i%4 == 3) {
						m_listtext[i+1].GetComponent<TextMesh>().text = "1";
					}
				}
				m_listtext[0].GetComponent<TextMesh>().text  =  m_listtopic[m_currentTest]+"";
				m_listtext[m_listtext.Count-2].GetComponent<TextMesh>().text  = "=";
				m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text  = (m_listtopic[m_currentTest]-num*11)+"";

				m_count = -m_listtopic1[m_currentTest]*11;
			}
		}
	}

	/// <summary>
	/// Only the builder whose number matches m_currentLevel adds texts, so m_listtext holds exactly
	/// one expression afterwards.
	/// </summary>
	void InitTopic() {
		InitTopicCurr0();
		InitTopicCurr1();
		InitTopicCurr2();
		InitTopicCurr3();
		//把后面的两个位置隐藏
		for (int i = m_listtext.Count-2; i < m_listtext.Count; i++) {
			// Hides "=" and the result so the player has to find the answer; SubmitAnswer1 shows
			// them again.
			m_listtext[i].GetComponent<MeshRenderer>().enabled = false;
		}
		//建一个topic的空物体，体现出他的层次关系
		GameObject obj = new GameObject();
		// The parent is kept in m_listEmpty, so NewTest destroys it along with its children.
		obj.name = "topic";
		m_listEmpty.Add(obj);
		for (int i = 0; i < m_listtext.Count; i++) {
			m_listtext[i].transform.parent = obj.transform;
		}
	}

	protected override void BuildSectionUI() {

		p_player.transform.position = new Vector2(-9,-3.8f);//修改玩家的位置

		// The background instance is placed off-screen, and only its sprite is copied onto the
		// scene object named "Background", which is looked up by name on each build.
		m_bj          = Instantiate(m_bjPrefabs, new Vector2(100,100),Quaternion.identity);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
		// m_cube, m_thunder and m_text are off-screen templates: InitCube clones m_cube, the topic
		// builders and animations clone m_text, and m_thunder is moved onto a wrongly chosen cube.
		m_cube        = Instantiate(m_cubePrefabs, new Vector2(100,100),Quaternion.identity);
		m_wire        = Instantiate(m_wirePrefabs, new Vector2(-4.94f,2.83f),Quaternion.identity);
		m_flag        = Instantiate(m_flagPrefabs, new Vector2(-4.47f,2.34f),Quaternion.identity);
		m_thunder     = Instantiate(m_thunderPrefabs, new Vector2(100,100),Quaternion.identity);
		m_border      = Instantiate(m_borderPrefabs, new Vector2(0.22f,3.86f),Quaternion.identity);
		m_table       = Instantiate(m_tablePrefabs, new Vector2(-4.65f,-2.48f),Quaternion.identity);
		m_text        = Instantiate(m_textPrefabs, new Vector2(100,100),Quaternion.identity);
		// m_decorate is a copy of the template cube's child 1 with its sprite turned on, placed at
		// a fixed spot.
		m_decorate    = Instantiate(m_cube.transform.GetChild(1).gameObject);
		m_decorate.transform.position = new Vector2(-3.155f,1.818f);
		m_decorate.GetComponent<SpriteRenderer>().enabled = true;

		//确定方块的宽和高
		m_cubeW       = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
		// Both sizes must be set before InitCube, which lays out the grid from them; NewTest
		// zeroes them and then comes back here.
		m_cubeH       = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y;

		// InitTopic reads m_currentTest, so a rebuild shows the expression for the test in
		// progress.
		InitCube();
		InitTopic();
	}

	/// <summary>
	/// Marks the test as not passed and rebuilds it; the random pairs are not redrawn, so the same
	/// numbers come back.
	/// </summary>
	void RedoCurrentTest() {
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Tablet path: a press highlights the cube and records it in m_enter, and a release submits
	/// only while m_enter is still set. Leaving the pressed cube clears m_enter and resets every
	/// cube, so sliding off before lifting cancels the answer.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString) {

		//对iOS进行单独的mouseaction
		if  (sender != p_iOSConfirmButton) {
			m_obj = sender;
		}
		// Every sender arriving here needs a name of at least two characters, because Substring(0,
		// 2) throws otherwise.
		string text1 = sender.name.Substring(0,2);

		if (text1 == "CC") {
			if(eventString == "down" ) {
				m_enter = sender;
				m_obj = sender;
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				//自动判断遍历到当前等级
				m_obj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
			}		

			// m_enter is tested as a Unity object, which counts as false when null or destroyed.
			if(eventString == "up" && m_enter) {
				// Locks input before the coroutine starts; only NewTest clears the lock.
				m_duringAnimation = true;
				m_obj = sender;
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				m_obj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
				StartCoroutine(SubmitAnswer(m_obj));
			}	

			if (eventString == "exit" && sender == m_enter) {
				m_enter = null;
				for (int i = 0; i < m_listcube.Count; i++) {  //不确定文本物体的个数，需要遍历方块，把文本探出后，只隐藏其他物体
					// Hides the sprite of every child except the last, then shows child 0, the
					// default sprite.
					for (int j = 0; j < m_listcube[i].transform.childCount-1; j++) {
						m_listcube[i].transform.GetChild(j).GetComponent<SpriteRenderer>().enabled = false;
					}
						m_listcube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				}
				m_obj = null;
			}
		}
	}

	/// <summary>
	/// Checks run in this order: a running answer animation swallows the event, the base handler
	/// runs, a blocked state stops here, the redo button rebuilds on press, status-bar children are
	/// ignored, and only then is the event routed to tablet or desktop cube handling.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
	
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);
		//新增加重做按钮
		if (p_blocked) {
			return;
		}
		if (sender == p_redo && eventString == "down") {

			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		// isTablet chooses press-and-release handling; otherwise hovering highlights a cube and a
		// press submits at once.
		if (ResourceManager.Instance.isTablet ) {
			iOSMouseActions(sender, eventString);
		
		}
		else {
			string text1 = sender.name.Substring(0,2);

			if (text1 == "CC") {
				// Hovering swaps child 0 for the level's highlight sprite, child m_currentLevel +
				// 1.
				if(eventString == "enter" ) {
					m_obj                                     = sender;
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					//自动判断遍历到当前等级
					m_obj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					m_obj2                                    = m_obj;
				}		

				// A press submits immediately, and setting m_duringAnimation makes every later
				// event return early.
				if(eventString == "down" ) {
					m_duringAnimation                         = true;
					m_obj2                                    = sender;
					m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_obj2.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					StartCoroutine(SubmitAnswer(m_obj2));
				}	

				// Leaving any cube resets the whole grid, not just the cube that was left.
				if(eventString == "exit" ) {
					for (int i = 0; i < m_listcube.Count; i++) {  //不确定文本物体的个数，需要遍历方块，把文本探出后，只隐藏其他物体
						for (int j = 0; j < m_listcube[i].transform.childCount-1; j++) {
							m_listcube[i].transform.GetChild(j).GetComponent<SpriteRenderer>().enabled = false;
						}
						m_listcube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					}
				}
			}
		}
	}
	//关卡不同，题目作答的动画也不同
	IEnumerator SubmitAnswer(GameObject gameobj) {

		// count is the start number of the current test, taken from the same m_listtopic entry its
		// builder used; it is also the number of the cube the walk starts from, m_listcube[count −
		// 1].
		int count = 0;
		//根据关卡和题目取出起始数字
		if (m_currentLevel == 0 || m_currentLevel == 1) {
			if (m_currentTest == 0 || m_currentTest == 1) {
				count = m_listtopic[0];
			}
			if (m_currentTest == 2 || m_currentTest == 3) {
				count = m_listtopic[2];
			}
			if (m_currentTest == 4 || m_currentTest == 5) {
				count = m_listtopic[4];
			}
		}
		// Level 2 pairs tests 0 and 4, 1 and 5, and 2 and 3 on shared entries, matching
		// InitTopicCurr2.
		if (m_currentLevel == 2) {

			if (m_currentTest == 0 || m_currentTest == 4) {
				count = m_listtopic[0];
			}
			if (m_currentTest == 2 || m_currentTest == 3) {
				count = m_listtopic[2];
			}
			if (m_currentTest == 1 || m_currentTest == 5) {
				count = m_listtopic[1];
			}
		}
		if (m_currentLevel == 3) {
			count = m_listtopic[m_currentTest];
		}

		int cubeNum = int.Parse(gameobj.transform.GetChild(6).GetComponent<TextMesh>().text);
		int num2 = int.Parse(m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text); //将最后一个位置的数字转化为整数

		//题目开始作答
		yield return new WaitForSeconds(0.1f);

		// A copy of the start number moves from the first expression text down 1 unit and then
		// onto the start cube's label, then is parked off-screen at (100,100) while that cube
		// lights up.
		GameObject obj  = Instantiate(m_text);

		obj.name = "obj";
		obj.transform.GetComponent<TextMesh>().text = count+"";
		obj.transform.position              = m_listtext[0].transform.position;
		m_listtext1.Add(obj);
		iTween.MoveTo(obj, iTween.Hash("y", obj.transform.position.y - 1f, "time", 0.3f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.3f); //把数字向下移动1
		// The move lasts 1 second and the wait 1.05, so the text has landed before it is parked.
		iTween.MoveTo(obj, iTween.Hash("x",m_listcube[count-1].transform.GetChild(6).position.x,"y",m_listcube[count-1].transform.GetChild(6).position.y,"time",1f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(1.05f);
		obj.transform.position = new Vector2(100,100);
		m_listcube[count-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForSeconds(0.1f); 
//关卡迭代开始
		if (m_currentLevel == 0 || (m_currentLevel == 3 && m_currentTest == 0) || (m_currentLevel == 3 && m_currentTest == 1)) {
			//count就是方块的首地址，count - 1就是方块将要指向的位置，i*10是方块的高度差
			if (m_count > 0) {
				// Tens walk: each pass returns the start cube to its default sprite and lights the
				// cube i rows below, keeping the clicked cube lit. For count 25 and m_count 30 the
				// loop runs 4 times and lights 25, 35, 45 and 55.
				for (int i = 0; i < (m_count/10 + 1); i++) { 
					m_listcube[count-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
					m_listcube[count-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listcube[count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					m_listcube[count+(i*10)-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					yield return new WaitForSeconds(0.15f);
					m_listcube[count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
					m_listcube[count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					gameobj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					yield return new WaitForSeconds(0.15f);
				} 
			}
			else {
				// For subtraction m_count/10 is negative and i counts down, so count 75 with
				// m_count −30 lights 75, 65, 55 and 45, moving up the grid.
				for (int i = 0; i > (m_count/10 - 1); i--) {
					m_listcube[count-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
					m_listcube[count-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listcube[count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					m_listcube[count+(i*10)-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					yield return new WaitForSeconds(0.15f);
					m_listcube[count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
					m_listcube[count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					gameobj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					yield return new WaitForSeconds(0.15f);
				}
			} 
			// An extra pause scaled by the number of tens, then the check runs in its own
			// coroutine.
			yield return new WaitForSeconds((Mathf.Abs(m_count/10)-1)*0.15f);
			StartCoroutine(SubmitAnswer1(gameobj));
		}

		// Tens-then-ones walk, used for level 1 and for level 3 tests 2 and 3.
		if (m_currentLevel == 1 || (m_currentLevel == 3 && m_currentTest == 2)||(m_currentLevel == 3 && m_currentTest == 3)) {
			// C# division and remainder keep the sign, so m_count −37 gives num −3 and num1 −7,
			// and the same index formulas then walk backwards.
			int num = m_count/10;
			int num1 = m_count%10;

			if (m_count > 0) {
				// For start 42 and m_count 37, this tens loop lights 42, 52, 62 and 72.
				for (int i = 0; i < num+1; i++) {
					m_listcube[count-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
					m_listcube[count-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listcube[count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					m_listcube[count+(i*10)-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					yield return new WaitForSeconds(0.15f);
					m_listcube[count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
					m_listcube[count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					gameobj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					yield return new WaitForSeconds(0.15f);
				}
				yield return new WaitForSeconds((num-1)*0.15f);
				// The ones loop then lights cube num*10 + count + i, here 72 through 79, the
				// answer.
				for (int i = 0; i < num1+1; i++) {
					m_listcube[num*10+count+i-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					m_listcube[num*10+count+i-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					yield return new WaitForSeconds(0.15f);
					m_listcube[num*10+count+i-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
					m_listcube[num*10+count+i-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					gameobj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					yield return new WaitForSeconds(0.15f);
				}
			} else {
				// For start 85 and m_count −37, the tens light 85, 75, 65 and 55, and the ones
				// light 55 down to 48.
				for (int i = 0; i > num-1; i--) {
					m_listcube[count-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
					m_listcube[count-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listcube[count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					m_listcube[count+(i*10)-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					yield return new WaitForSeconds(0.15f);
					m_listcube[count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
					m_listcube[count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					gameobj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					yield return new WaitForSeconds(0.15f);
				}
				yield return new WaitForSeconds((Mathf.Abs(num)-1)*0.15f);
				for (int i = 0; i > num1-1; i--) {
					m_listcube[num*10+count+i-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					m_listcube[num*10+count+i-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					yield return new WaitForSeconds(0.15f);
					m_listcube[num*10+count+i-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
					m_listcube[num*10+count+i-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					gameobj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					yield return new WaitForSeconds(0.15f);
				}
			}
			yield return new WaitForSeconds((Mathf.Abs(num)*0.15f+0.1f+(Mathf.Abs(num1)-1)*0.15f));
			StartCoroutine(SubmitAnswer1(gameobj));
		}

		if (m_currentLevel == 2) {
			if (m_currentTest == 2 || m_currentTest == 3) {
				// Nines are walked one cube at a time with shorter 0.1 s pauses: start 40 with
				// m_count 18 lights 40 through 58.
				int num = m_count;
				for (int i = 0; i < num+1; i++) {
					m_listcube[count-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
					m_listcube[count-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listcube[count+i-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					m_listcube[count+i-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					yield return new WaitForSeconds(0.1f);
					m_listcube[count+i-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
					m_listcube[count+i-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					gameobj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					yield return new WaitForSeconds(0.1f);
				}
				yield return new WaitForSeconds((num-1)*0.1f);
				StartCoroutine(SubmitAnswer1(gameobj));
			} else {
				// Each eleven is walked as one row down, then one step right; m_count/11 is the
				// signed number of elevens.
				int num = m_count/11;
				if (m_count > 0) {
					for (int i = 1; i < num+1; i++) {
						m_listcube[count-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
						m_listcube[count-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						// Index (i−1)+count+10i−1 is the cube 10 past the previous stop, and index
						// 10i+count+(i−1) is the next stop itself. For start 22 and m_count 22 the
						// walk lights 32, 33, then 43, 44.
						m_listcube[(i-1)+count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						m_listcube[(i-1)+count+(i*10)-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						yield return new WaitForSeconds(0.15f);
						m_listcube[(i-1)+count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
						m_listcube[(i-1)+count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						yield return new WaitForSeconds(0.15f);
						m_listcube[i*10+count+(i-1)].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						m_listcube[i*10+count+(i-1)].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						yield return new WaitForSeconds(0.15f);
						m_listcube[i*10+count+(i-1)].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
						m_listcube[i*10+count+(i-1)].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						gameobj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						yield return new WaitForSeconds(0.15f);
					}
				} else {
					// Backwards, index count+11i is the cube just right of the next stop and index
					// count+11i−1 is the stop itself, so start 77 with m_count −22 lights 67, 66,
					// 56, 55.
					for (int i = -1; i > num-1; i--) {
						m_listcube[count-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
						m_listcube[count-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listcube[i+count+(i*10-1)+1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						m_listcube[i+count+(i*10-1)+1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						yield return new WaitForSeconds(0.15f);
						m_listcube[i+count+(i*10-1)+1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
						m_listcube[i+count+(i*10-1)+1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						gameobj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						yield return new WaitForSeconds(0.15f);
						m_listcube[i*10+count+(i-1)].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						m_listcube[i*10+count+(i-1)].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						yield return new WaitForSeconds(0.15f);
						m_listcube[i*10+count+(i-1)].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
						m_listcube[i*10+count+(i-1)].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						gameobj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						yield return new WaitForSeconds(0.15f);
					}
				}
				yield return new WaitForSeconds(Mathf.Abs(num)*0.15f+0.1f);
				StartCoroutine(SubmitAnswer1(gameobj));
			}
		}

		if (m_currentLevel == 3) {
			// Level 3 tests 4 and 5 reuse the eleven walk unchanged; its other tests were handled
			// by the tens and tens-then-ones branches above.
			if (m_currentTest == 4 || m_currentTest == 5) {
				int num = m_count/11;
				if (m_count > 0) {
					for (int i = 1; i < num+1; i++) {
						m_listcube[count-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
						m_listcube[count-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listcube[(i-1)+count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						m_listcube[(i-1)+count+(i*10)-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						yield return new WaitForSeconds(0.15f);
						m_listcube[(i-1)+count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
						m_listcube[(i-1)+count+(i*10)-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						yield return new WaitForSeconds(0.15f);
						m_listcube[i*10+count+(i-1)].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						m_listcube[i*10+count+(i-1)].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						yield return new WaitForSeconds(0.15f);
						m_listcube[i*10+count+(i-1)].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
						m_listcube[i*10+count+(i-1)].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						gameobj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						yield return new WaitForSeconds(0.15f);
					}
				} else {
					for (int i = -1; i > num-1; i--) {
						m_listcube[count-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
						m_listcube[count-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						m_listcube[i+count+(i*10-1)+1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						m_listcube[i+count+(i*10-1)+1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						yield return new WaitForSeconds(0.15f);
						m_listcube[i+count+(i*10-1)+1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
						m_listcube[i+count+(i*10-1)+1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						gameobj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						yield return new WaitForSeconds(0.15f);
						m_listcube[i*10+count+(i-1)].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						m_listcube[i*10+count+(i-1)].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
						yield return new WaitForSeconds(0.15f);
						m_listcube[i*10+count+(i-1)].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
						m_listcube[i*10+count+(i-1)].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						gameobj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
						yield return new WaitForSeconds(0.15f);
					}
				}
				yield return new WaitForSeconds(Mathf.Abs(num)*0.15f+0.1f);
				StartCoroutine(SubmitAnswer1(gameobj));
			}
		}
	}

	/// <summary>
	/// Judges the answer by comparing the clicked cube's label with the hidden result text, both
	/// parsed as integers, so both must be plain digit strings.
	/// </summary>
	IEnumerator SubmitAnswer1(GameObject gameobj) {

		int num1 = int.Parse(gameobj.transform.GetChild(6).GetComponent<TextMesh>().text);//取方块的数字
		int num2 = int.Parse(m_listtext[m_listtext.Count-1].GetComponent<TextMesh>().text); //将最后一个位置的数字转化为整数

		// Disables every cube collider so no second answer can be clicked; they return only when
		// InitCube rebuilds the grid.
		for (int i = 0; i < m_listcube.Count; i++) {
			m_listcube[i].GetComponent<BoxCollider2D>().enabled = false;
		}
		if (num1 == num2) {
			// The loop covers only the second-last slot, so just "=" is shown; the result position
			// is filled by the flying copy of the cube label.
			for (int i = m_listtext.Count-2; i < m_listtext.Count-1; i++) {
				m_listtext[i].GetComponent<MeshRenderer>().enabled = true;
			}
			GameObject obj1 = Instantiate(m_text);

			obj1.transform.position = gameobj.transform.GetChild(6).transform.position;
			obj1.GetComponent<TextMesh>().text = gameobj.transform.GetChild(6).GetComponent<TextMesh>().text;//位置的文字

			m_listtext1.Add(obj1);
			iTween.MoveTo(obj1,iTween.Hash("x",m_listtext[m_listtext.Count-1].transform.position.x,"y",m_listtext[m_listtext.Count-1].transform.position.y,"time",1f,"easetype",iTween.EaseType.linear));

			yield return new WaitForSeconds(1.05f);
			// The flag sets off after the 1 s label move, and the pass is reported after the
			// flag's 1.2 s move.
			iTween.MoveTo(m_flag,iTween.Hash("x",gameobj.transform.position.x,"y",gameobj.transform.position.y,"time",1.2f,"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds(1.25f);
			PassTrouble();
		}
		else {
			//答错时把最后两个位置的题目都显示出来
			for (int i = m_listtext.Count-2; i < m_listtext.Count; i++) {
				// On a miss, both "=" and the true result are shown.
				m_listtext[i].GetComponent<MeshRenderer>().enabled = true;
			}
			// The thunder template is moved onto the clicked cube, swaps its child 0 sprite for
			// child 1, and is parented to the cube so it falls with it to y −4.78.
			m_thunder.transform.position = gameobj.transform.position;
			yield return new WaitForSeconds(0.2f);
			m_thunder.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			m_thunder.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			yield return new WaitForSeconds(0.25f);
			m_thunder.transform.parent = gameobj.transform;
			yield return new WaitForSeconds(0.1f);
			iTween.MoveTo(gameobj,iTween.Hash("y",-4.78f,"time",1f,"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds(1f);
			// p_beaconMiddle is placed at the fallen cube's left edge (centre x minus half a cube
			// width), at y 0.
			p_beaconMiddle.transform.position = new Vector2(gameobj.transform.position.x - m_cubeW / 2f,0);
			yield return new WaitForSeconds(0.3f);
			Failing();
		}
	}

	/// <summary>
	/// Both outcomes keep m_duringAnimation set, so no input is handled until NewTest rebuilds the
	/// scene.
	/// </summary>
	void PassTrouble() {
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish();
	}

	void Failing() {
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		Finish();
	}
	//字体初始化
	void InitAllfont () {

		// Writes the font onto the prefab asset itself, so every clone of m_text made afterwards
		// shares it.
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Destroys the list contents, then the scene instances, resets per-build state and rebuilds.
	/// m_currentTest and the random pairs are kept, so the rebuild shows whichever test Finish last
	/// advanced to.
	/// </summary>
	protected override void NewTest() {

		DesstroyList(m_listcube);
		DesstroyList(m_listtext);
		DesstroyList(m_listtext1);
		DesstroyList(m_listEmpty);

		Destroy(m_bj);
		Destroy(m_cube);
		Destroy(m_wire);
		Destroy(m_flag);
		Destroy(m_thunder);
		Destroy(m_border);
		Destroy(m_table);
		Destroy(m_text);
		Destroy(m_decorate);

		m_cubeW                 = 0;
		m_cubeH                 = 0;
		m_enter                 = null;
		m_duringAnimation       = false;
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}

	/// <summary>
	/// Destroys each object and then clears the list, so the next build starts again at index 0, as
	/// the index arithmetic in InitTopic and SubmitAnswer expects.
	/// </summary>
	void DesstroyList(List<GameObject> list) {

		for (int i = 0; i < list.Count; i++) {
			Destroy(list[i]);
		}
		list.Clear();
	}

	void UpdatePlayerOnFailure() {

		base.UpdatePlayerOnFailure();
	}

	void StartAnimation() {

	}
//完成当前题目，更新玩家和进度条
	void Finish() {

		// A pass advances m_currentTest before computing progress, so after the third pass
		// progress is 3/6 = 0.5 and after the sixth it is 1.0. A failure leaves m_currentTest
		// unchanged, so the same test comes back.
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float progress = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
}
