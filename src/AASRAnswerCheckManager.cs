/*
 * Runs a six-question arithmetic exercise: one number of an addition or subtraction equation is
 * lifted out as a blank, and the player picks one of four holes whose option's hidden result fills
 * it. Start loads the prefabs and draws every question's numbers at once into per-test lists read
 * at m_currentTest. BuildSectionUI then clones templates and lays out the equation, the four
 * options and their shuffled holes. A click or touch on a hole starts SubmitAnswer, which animates
 * hammers, flies the chosen result to the blank and hands off to SubmitAnswer1, whose iTween
 * callbacks Passtrouble or Failing end in Finish. NewTest destroys everything built and clears the
 * object lists before rebuilding, so the same test index shows the same numbers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;

public class AASRAnswerCheckManager : SectionManager
{
	/// <summary>
	/// Scene clones of the loaded prefabs, created at (100, 100) in BuildSectionUI and used as
	/// sources for further Instantiate calls; NewTest destroys them all before each rebuild.
	/// </summary>
	private GameObject m_bj;
	private GameObject m_hole;
	private GameObject m_bigborder;
	private GameObject m_smallborder;
	private GameObject m_symbol;
	private GameObject m_emptynumber;
	private GameObject m_entitynumber;
	private GameObject m_empty;
	private GameObject m_bj_border;
	private GameObject m_text;
	private GameObject m_hammer;
	/// <summary>
	/// Equation row; its children are, in order, the first number's digits, the operator, the
	/// second number's digits, the equals sign and the result's digits.
	/// </summary>
	private GameObject m_top;
	/// <summary>
	/// Digit sprites built from the chosen option's result in SubmitAnswer; they fly to the blank
	/// and are recoloured by the outcome.
	/// </summary>
	private GameObject m_answer;
	/// <summary>
	/// Holds the empty-number digits of the blanked first number. Only the first InitNumber call of
	/// a topic fills it, so its child count (1 or 2) is that number's digit count and drives the
	/// border and layout choices.
	/// </summary>
	private GameObject m_empty2;

	/// <summary>
	/// Every clone of m_empty, kept so NewTest can destroy them in one pass.
	/// </summary>
	private List<GameObject> m_listempty = new List<GameObject> ();
	/// <summary>
	/// The four holes in creation order; index c holds option c even after RangePositon moves them
	/// on screen.
	/// </summary>
	private List<GameObject> m_listhole = new List<GameObject> ();

	/// <summary>
	/// The same hole objects as m_listhole, reordered by this test's permutation to set their
	/// screen slots.
	/// </summary>
	private List<GameObject> m_listholeRangposition = new List<GameObject> ();
	private List<GameObject> m_listhammer = new List<GameObject> ();
	/// <summary>
	/// Filled by Extract in child order, so the digit sprite for digit d is read at index d; symbol
	/// index 1 is the one AnswerAlternative treats as minus.
	/// </summary>
	private List<GameObject> m_listnumber = new List<GameObject> ();
	private List<GameObject> m_listsymbol = new List<GameObject> ();
	private List<GameObject> m_listemptynumber = new List<GameObject> ();
	private List<GameObject> m_listanswerAtlerRsult = new List<GameObject> ();

	/// <summary>
	/// One entry per test for all m_maxTest tests, read at m_currentTest; these lists are never
	/// cleared, so rebuilding a test repeats its numbers.
	/// </summary>
	private List<int> m_listadd1 = new List<int> ();
	private List<int> m_listadd2 = new List<int> ();
	private List<int> m_listsum = new List<int> ();
	private List<int> m_listminuend = new List<int> ();
    private List<int> m_listsubtractor = new List<int>();
    private List<int> m_listdiffer = new List<int>();
    /// <summary>
    /// Four entries per test: the hole permutation for test t sits at t*4 to t*4+3. Not the same
    /// list as m_listhole.
    /// </summary>
    private List<int> m_listHole = new List<int>();


    private bool m_click;
    /// <summary>
    /// Number of questions; Finish divides progress by it.
    /// </summary>
    private int m_maxTest = 6;
	/// <summary>
	/// Hole currently pressed or hovered, compared with the sender on touch release.
	/// </summary>
	private GameObject m_obj;
	/// <summary>
	/// Index into the per-test lists; only Finish advances it, on a correct answer.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Input gate checked first in MouseActions: set while a question is built and from a click
	/// onward, cleared by CanClick when the lift animation ends.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;

	// assets
	private GameObject m_bjPrefabs;
	private GameObject m_holePrefabs;
	private GameObject m_bigborderPrefabs;
	private GameObject m_smallborderPrefabs;
	private GameObject m_symbolPrefabs;
	private GameObject m_emptynumberPrefabs;
	private GameObject m_entitynumberPrefabs;
	private GameObject m_emptyPrefabs;
	private GameObject m_bj_borderPrefabs;
	private GameObject m_textPrefabs;
	private GameObject m_hammerPrefabs;


	//variables

	private int m_addend1;
	private int m_addend2;
	private int m_sum;

	//相同位置随机数
	private int m_holeIndex0;
	private int m_holeIndex1;
	private int m_holeIndex2;
	private int m_holeIndex3;
	/// <summary>
	/// World width of one digit sprite, the step for every digit layout; measured in BuildSectionUI
	/// before any topic is built.
	/// </summary>
	private float m_numberlength;
	private GameObject m_enter;

	/// <summary>
	/// Order matters: prefabs must be loaded and the text font set before BuildSectionUI clones
	/// them, and the per-test lists must exist before it reads index m_currentTest.
	/// </summary>
	private void Start ()
	{
		BuildCommonUI ();
        LoadAssetBundle ();
        InitGameVariables ();
		m_currentTest = 0;
		InitAllfont ();
		BuildSectionUI ();
	}

	// Update is called once per frame
	private void Update ()
	{
	
	}

	protected override void LoadAssetBundle ()
	{
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject> ("BG_section7_bj");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject> ("section7_text");
		m_holePrefabs = p_assetBundle.LoadAsset<GameObject> ("section7_hole");
		m_bigborderPrefabs = p_assetBundle.LoadAsset<GameObject> ("section7_bigborder");
		m_smallborderPrefabs = p_assetBundle.LoadAsset<GameObject> ("section7_smallborder");
		m_symbolPrefabs = p_assetBundle.LoadAsset<GameObject> ("section7_symbol");
		m_emptynumberPrefabs = p_assetBundle.LoadAsset<GameObject> ("section7_emptynumber");
		m_entitynumberPrefabs = p_assetBundle.LoadAsset<GameObject> ("section7_entitynumber");
		m_emptyPrefabs = p_assetBundle.LoadAsset<GameObject> ("section7_empty");
		m_bj_borderPrefabs = p_assetBundle.LoadAsset<GameObject> ("section7_bj_border");
		m_hammerPrefabs = p_assetBundle.LoadAsset<GameObject> ("section7_hammer");
	}

	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		for (int i = 0; i < m_maxTest; i++) {
			// Levels 0 and 1: m_addend1 is 1..7 and m_addend2 is 1..(10 - m_addend1), so the sum is at most 10. For
			// example m_addend1 = 3 gives m_addend2 in 1..7.
			if (m_currentLevel < 2) {
				m_addend1 = Random.Range (1, 8);
				m_listadd1.Add (m_addend1);

				m_addend2 = Random.Range (1, 11 - m_addend1);
				m_listadd2.Add (m_addend2);

				m_sum = m_addend1 + m_addend2;
				m_listsum.Add (m_sum);
				// Levels 0 and 1 reverse the addition directly, e.g. 3 + 5 = 8 becomes 8 - 3 = 5.
				m_listminuend.Add (m_sum);
				m_listsubtractor.Add (m_addend1);
				m_listdiffer.Add (m_addend2);

			} else {
				// Levels 2 and up: m_addend1 is 1..9 and m_addend2 is 1..(20 - m_addend1), so the sum is at most 20, which
				// keeps every number at two digits or fewer.
				m_addend1 = Random.Range (1, 10);
				m_listadd1.Add (m_addend1);
				
				m_addend2 = Random.Range (1, 21 - m_addend1);
				m_listadd2.Add (m_addend2);
				
				m_sum = m_addend1 + m_addend2;
				m_listsum.Add (m_sum);
                m_listminuend.Add(m_sum);
                // The larger addend becomes the subtractor, e.g. addends 4 and 9 give 13 - 9 = 4.
                if (m_addend1 > m_addend2)
                {
                    m_listsubtractor.Add(m_addend1);
                    m_listdiffer.Add(m_addend2);
                }
                else
                {
                    m_listsubtractor.Add(m_addend2);
                    m_listdiffer.Add(m_addend1);
                }
			}

			//产生相同位置随机数
			do {
				// Draws again until all four values differ, so m_holeIndex0..m_holeIndex3 is a permutation of 0..3
				// that shuffles the four candidate slots.
				m_holeIndex0 = Random.Range (0, 4);
				m_holeIndex1 = Random.Range (0, 4);
				m_holeIndex2 = Random.Range (0, 4);
				m_holeIndex3 = Random.Range (0, 4);
			} while(m_holeIndex0 == m_holeIndex1 || m_holeIndex0 == m_holeIndex2 || m_holeIndex0 == m_holeIndex3 || m_holeIndex1 == m_holeIndex2 || m_holeIndex1 == m_holeIndex3 || m_holeIndex2 == m_holeIndex3);

			// Four values per test keep test t's permutation at offset t*4, where RangePositon
			// reads it.
			m_listHole.Add (m_holeIndex0);
			m_listHole.Add (m_holeIndex1);
			m_listHole.Add (m_holeIndex2);
			m_listHole.Add (m_holeIndex3);
		}

	}

	/// <summary>
	/// Appends obj's children in hierarchy order so list index matches child index; it does not
	/// clear the list, which is why NewTest empties these lists before each rebuild.
	/// </summary>
	private void Extract (GameObject obj, List<GameObject> list)
	{
		for (int i = 0; i < obj.transform.childCount; i++) {
			list.Add (obj.transform.GetChild (i).gameObject);
		}
	}

	/// <summary>
	/// Adds one or two digit clones for a under gameobj, tens first, with the ones digit
	/// m_numberlength + 0.05 to its right; with bl it repeats this with empty-number sprites under
	/// gameobj2. Example a = 13 gives digits 1 and 3, a = 7 gives one digit. The tens digit itself
	/// indexes the sprite lists, so a is expected below 100.
	/// </summary>
	private void InitNumber (int a, GameObject gameobj, GameObject gameobj2, bool bl)
	{
		int i = a / 10;
		int j = a % 10;

		GameObject go = Instantiate (m_empty);
		m_listempty.Add (go);

		//判断十位上是否存在数字    如果存在则实例化空空数字
		if (i > 0) {

			GameObject gonumber = Instantiate (m_listnumber [i].gameObject);
			GameObject gonumber1 = Instantiate (m_listnumber [j].gameObject);
			gonumber1.transform.position = new Vector2 (gonumber.transform.position.x + m_numberlength + 0.05f, gonumber.transform.position.y);
			gonumber.transform.parent = gameobj.transform;
			gonumber1.transform.parent = gameobj.transform;

			if (bl) {
				GameObject gonumber2 = Instantiate (m_listemptynumber [i].gameObject);
				GameObject gonumber3 = Instantiate (m_listemptynumber [j].gameObject);
				gonumber3.transform.position = new Vector2 (gonumber2.transform.position.x + m_numberlength + 0.05f, gonumber2.transform.position.y);
				gonumber2.transform.parent = gameobj2.transform;
				gonumber3.transform.parent = gameobj2.transform;

			}
		} else {
			GameObject gonumber = Instantiate (m_listnumber [j].gameObject);
			gonumber.transform.parent = gameobj.transform;

			if (bl) {
				GameObject gonumber2 = Instantiate (m_listemptynumber [j].gameObject);
				gonumber2.transform.parent = gameobj2.transform;
			}
		}
	}

	/// <summary>
	/// Builds "first + second = sum" with the first addend as the blank. The right option is hole
	/// 1, sum - second, whose result is the first addend that SubmitAnswer1 checks; 3 + 5 = 8 gives
	/// options 3+5, 8-5, 8-3 and 8+3 with results 8, 3, 5 and 11.
	/// </summary>
	private void InitTopicAdd ()
	{
        m_empty2 = Instantiate (m_empty, new Vector2 (0, 0), Quaternion.Euler (0, 0, 0));
		m_listempty.Add (m_empty2);
		m_top = Instantiate (m_empty, new Vector2 (0, 0), Quaternion.Euler (0, 0, 0));
		m_listempty.Add (m_top);
		m_top.name = "top";
		
		//第一个数
		InitNumber (m_listadd1 [m_currentTest], m_top, m_empty2, true);
		
		
		//加号
		GameObject jiahao = Instantiate (m_listsymbol [0].gameObject);
		jiahao.transform.parent = m_top.transform;
		
		//第二个数
		InitNumber (m_listadd2 [m_currentTest], m_top, m_empty2, false);
		
		
		//等号
		GameObject dengyuhao = Instantiate (m_listsymbol [4].gameObject);
		dengyuhao.transform.parent = m_top.transform;
		
		//和
		InitNumber (m_listsum [m_currentTest], m_top, m_empty2, false);
		
		
		//position
		for (int i = 0; i < m_top.transform.childCount; i++) {
			m_top.transform.GetChild (i).transform.position = new Vector2 (-3.0f + (0.2f + m_numberlength) * i, 4);
		}
		
		//挖空文本位置
		m_empty2.transform.position = m_top.transform.GetChild (0).transform.position;
		
		
		//挖空选项
		AnswerAlternative (m_listadd1 [m_currentTest], m_listsymbol [0], m_listadd2 [m_currentTest], (Vector2)m_listhole [0].transform.position, 0);
		AnswerAlternative (m_listsum [m_currentTest], m_listsymbol [1], m_listadd2 [m_currentTest], (Vector2)m_listhole [1].transform.position, 1);
		AnswerAlternative (m_listsum [m_currentTest], m_listsymbol [1], m_listadd1 [m_currentTest], (Vector2)m_listhole [2].transform.position, 2);
		AnswerAlternative (m_listsum [m_currentTest], m_listsymbol [0], m_listadd1 [m_currentTest], (Vector2)m_listhole [3].transform.position, 3);
		
		
		//为了视觉效果 十位减一
		if (m_listadd1 [m_currentTest] > 9) {
			m_top.transform.GetChild (1).transform.position = new Vector2 (m_top.transform.GetChild (1).transform.position.x - 0.15f, m_top.transform.GetChild (1).transform.position.y);
		}
	}

	/// <summary>
	/// Builds "sum - subtractor = difference" with the minuend as the blank, reusing the addition
	/// topic's four options. The right one is hole 0, first + second, whose result is the minuend;
	/// addends 4 and 9 give 13 - 9 = 4 with results 13, 4, 9 and 17.
	/// </summary>
	private void InitTopicSub ()
	{
        m_empty2 = Instantiate (m_empty, new Vector2 (0, 0), Quaternion.Euler (0, 0, 0));
		m_listempty.Add (m_empty2);
		m_top = Instantiate (m_empty, new Vector2 (0, 0), Quaternion.Euler (0, 0, 0));
		m_listempty.Add (m_top);
		m_top.name = "top";
		
		//第一个数
		InitNumber (m_listminuend [m_currentTest], m_top, m_empty2, true);
		
		
		//减号
		GameObject jiahao = Instantiate (m_listsymbol [1].gameObject);
		jiahao.transform.parent = m_top.transform;
		
		//第二个数
		InitNumber (m_listsubtractor [m_currentTest], m_top, m_empty2, false);
		
		
		//等号
		GameObject dengyuhao = Instantiate (m_listsymbol [4].gameObject);
		dengyuhao.transform.parent = m_top.transform;
		
		//差
		InitNumber (m_listdiffer [m_currentTest], m_top, m_empty2, false);
		
		
		//position
		m_top.transform.GetChild (0).transform.position = new Vector2 (-3, 4);
		for (int i = 0; i < m_top.transform.childCount; i++) {
			m_top.transform.GetChild (i).transform.position = new Vector2 (-3.0f + (0.2f + m_numberlength) * i, 4);
		}
		// For a two-digit minuend the ones digit is pinned 0.96 right of the tens digit instead of
		// a full step; with the later 0.14 shift it ends 0.82 right.
		if (m_empty2.transform.childCount > 1) {
			m_top.transform.GetChild (1).transform.position = new Vector2 (m_top.transform.GetChild (0).transform.position.x + 0.96f, m_top.transform.GetChild (0).transform.position.y);
		}
		
		//挖空文本位置
		m_empty2.transform.position = m_top.transform.GetChild (0).transform.position;
		
		
		//挖空选项
		AnswerAlternative (m_listadd1 [m_currentTest], m_listsymbol [0], m_listadd2 [m_currentTest], (Vector2)m_listhole [0].transform.position, 0);
		AnswerAlternative (m_listsum [m_currentTest], m_listsymbol [1], m_listadd2 [m_currentTest], (Vector2)m_listhole [1].transform.position, 1);
		AnswerAlternative (m_listsum [m_currentTest], m_listsymbol [1], m_listadd1 [m_currentTest], (Vector2)m_listhole [2].transform.position, 2);
		AnswerAlternative (m_listsum [m_currentTest], m_listsymbol [0], m_listadd1 [m_currentTest], (Vector2)m_listhole [3].transform.position, 3);
		
		//为了视觉效果 十位减一
		if (m_listminuend [m_currentTest] > 9) {
			m_top.transform.GetChild (1).transform.position = new Vector2 (m_top.transform.GetChild (1).transform.position.x - 0.14f, m_top.transform.GetChild (1).transform.position.y);
		}

	}
    
	/// <summary>
	/// Creates four hole clones at x = -(8 - 2.1) + 4i, that is -5.9, -1.9, 2.1 and 6.1, all at y =
	/// -3.3.
	/// </summary>
	private void InitHole ()
	{
		for (int i = 0; i < 4; i++) {
			GameObject gohole = Instantiate (m_hole);
			m_listhole.Add (gohole);
		}

		for (int i = 0; i < m_listhole.Count; i++) {
			m_listhole [i].transform.position = new Vector2 (-(8 - 2.1f) + 4 * i, -3.3f);

		}
	}

	/// <summary>
	/// Moves hole m_listHole[t*4 + i] into screen slot i with InitHole's x formula, so options
	/// change place but not hole index. Permutation 2, 0, 3, 1 puts hole 2 at x = -5.9 and hole 0
	/// at -1.9. It appends, so m_listholeRangposition must be empty before each call.
	/// </summary>
	private void RangePositon ()
	{
		for (int i = 0; i < m_listhole.Count; i++) {
			m_listholeRangposition.Add (m_listhole [m_listHole [m_currentTest * 4 + i]].gameObject);
		}
		for (int i = 0; i < m_listholeRangposition.Count; i++) {
			m_listholeRangposition [i].transform.position = new Vector2 (-(8 - 2.1f) + 4 * i, -3.3f);
		}
	}

	/// <summary>
	/// Builds option "a op b" under hole c: a's digits, the operator clone, b's digits, then a
	/// hidden TextMesh with the result, a - b when obj1 is symbol 1 and a + b otherwise. The text
	/// is attached last, so it is the option's final child, where Concealhile, SubmitAnswer and
	/// SubmitAnswer1 read it.
	/// </summary>
	private void AnswerAlternative (int a, GameObject obj1, int b, Vector2 vec, int c)
	{

		GameObject go = Instantiate (m_empty, new Vector2 (vec.x - 1.4f - 0.72f, vec.y + 0.85f), Quaternion.Euler (0, 0, 0));
		m_listempty.Add (go);
		InitNumber (a, go, m_empty2, false);

		GameObject go1 = Instantiate (obj1, new Vector2 (0, 0), Quaternion.Euler (0, 0, 0));
		go1.transform.parent = go.transform;
		InitNumber (b, go, m_empty2, false);

		GameObject goText = Instantiate (m_text, new Vector2 (0, 0), Quaternion.Euler (0, 0, 0));

		goText.GetComponent<MeshRenderer> ().enabled = false;

		if (obj1 == m_listsymbol [1]) {
			// Whole-number floats convert to plain digit strings such as "4", which Int32.Parse
			// reads back later.
			goText.GetComponent<TextMesh> ().text = Convert.ToString ((float)a - (float)b);
		} else {
			goText.GetComponent<TextMesh> ().text = Convert.ToString ((float)a + (float)b);
		}

		//position
		if (go.transform.childCount == 3) {
			go.transform.GetChild (0).transform.position = new Vector2 (vec.x + 0.85f, vec.y);
		}
		if (go.transform.childCount == 4) {
			go.transform.GetChild (0).transform.position = new Vector2 (vec.x + 0.45f, vec.y);
		}
		if (go.transform.childCount == 5) {
			go.transform.GetChild (0).transform.position = new Vector2 (vec.x, vec.y);
		}

		// Each child goes one digit width plus 0.05 past the previous one, plus m_numberlength per
		// child of the previous object; the text is attached after this loop, so it is not laid
		// out.
		for (int i = 1; i < go.transform.childCount; i++) {
			go.transform.GetChild (i).transform.position = new Vector2 (go.transform.GetChild (i - 1).transform.position.x + go.transform.GetChild (i - 1).childCount * m_numberlength + m_numberlength + 0.05f, go.transform.GetChild (0).transform.position.y);
		}

		goText.transform.parent = go.transform;
		// Scaled before parenting; later code reads hole child 0 as this option group and hole
		// child 1 as the hammer added in BuildSectionUI.
		go.transform.localScale = new Vector2 (0.5f, 0.5f);
		go.transform.parent = m_listhole [c].transform; 
	}

	/// <summary>
	/// Deactivates a later hole whose hidden result equals an earlier one's, comparing hole 0 with
	/// 1 to 3, 1 with 2 and 3, and 2 with 3. With the options built here only holes 1 and 2 can
	/// match, when both operands are equal: 4 + 4 = 8 gives results 8, 4, 4 and 12, hiding hole 2.
	/// </summary>
	private void Concealhile ()
	{
		for (int i = 1; i < m_listhole.Count; i++) {
			if (m_listhole [0].transform.GetChild (0).GetChild (m_listhole [0].transform.GetChild (0).childCount - 1).GetComponent<TextMesh> ().text == m_listhole [i].transform.GetChild (0).GetChild (m_listhole [i].transform.GetChild (0).childCount - 1).GetComponent<TextMesh> ().text) {
				m_listhole [i].SetActive (false);
			}
		}
		for (int i = 2; i < m_listhole.Count; i++) {
			if (i != 1 && m_listhole [1].transform.GetChild (0).GetChild (m_listhole [1].transform.GetChild (0).childCount - 1).GetComponent<TextMesh> ().text == m_listhole [i].transform.GetChild (0).GetChild (m_listhole [i].transform.GetChild (0).childCount - 1).GetComponent<TextMesh> ().text) {
				m_listhole [i].SetActive (false);
			}
		}
		for (int i = 3; i < m_listhole.Count; i++) {
			if (i != 2 && m_listhole [2].transform.GetChild (0).GetChild (m_listhole [2].transform.GetChild (0).childCount - 1).GetComponent<TextMesh> ().text == m_listhole [i].transform.GetChild (0).GetChild (m_listhole [i].transform.GetChild (0).childCount - 1).GetComponent<TextMesh> ().text) {
				m_listhole [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// Lifts the blank's real digits 5 units at speed 4, exposing the placeholders in m_empty2, and
	/// frames them with the big border (0.45 right of their start) for a two-digit blank or the
	/// small one otherwise. Only the first tween's oncomplete calls CanClick to reopen input.
	/// </summary>
	private void MoveOneNumber ()
	{
        iTween.MoveTo (m_top.transform.GetChild (0).gameObject, iTween.Hash ("y", m_top.transform.GetChild (0).transform.position.y + 5.0f, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "CanClick", "oncompletetarget", gameObject));

		if (m_empty2.transform.childCount > 1) {
			iTween.MoveTo (m_top.transform.GetChild (1).gameObject, iTween.Hash ("y", m_top.transform.GetChild (1).transform.position.y + 5.0f, "speed", 4, "easetype", iTween.EaseType.linear));
		}

		if (m_empty2.transform.childCount > 1) {
			m_bigborder.transform.position = new Vector2 (m_empty2.transform.position.x + 0.45f, m_empty2.transform.position.y);
		} else if (m_empty2.transform.childCount <= 1) {
			m_smallborder.transform.position = m_empty2.transform.position;
		}
	}

	/// <summary>
	/// Invoked by name as the iTween oncomplete message from MoveOneNumber.
	/// </summary>
	private void CanClick ()
	{
		m_duringAnimation = false;
	}

	/// <summary>
	/// Builds the question at m_currentTest. Templates must exist before InitHole and Extract,
	/// m_numberlength must be measured before any layout, options must be attached before
	/// RangePositon moves the holes, and Concealhile needs their texts.
	/// </summary>
	protected override void BuildSectionUI ()
	{
        p_beaconLeft.transform.position = new Vector2(-12, 0);
        p_player.transform.position = new Vector2(-9.0f, -3.8f);

        m_bj = Instantiate (m_bjPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		// The background clone serves only as a sprite source; its sprite is copied onto the scene
		// object named Background.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_bj.GetComponent<SpriteRenderer> ().sprite;
		m_bj_border = Instantiate (m_bj_borderPrefabs, new Vector2 (0, 5.63f), Quaternion.Euler (0, 0, 0));

		m_text = Instantiate (m_textPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		m_hole = Instantiate (m_holePrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		m_bigborder = Instantiate (m_bigborderPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		m_smallborder = Instantiate (m_smallborderPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		m_symbol = Instantiate (m_symbolPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		m_emptynumber = Instantiate (m_emptynumberPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		m_entitynumber = Instantiate (m_entitynumberPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		m_empty = Instantiate (m_emptyPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));
		m_hammer = Instantiate (m_hammerPrefabs, new Vector2 (100, 100), Quaternion.Euler (0, 0, 0));

		InitHole ();
		m_duringAnimation = true;
		Extract (m_emptynumber, m_listemptynumber);
		Extract (m_entitynumber, m_listnumber);
		Extract (m_symbol, m_listsymbol);

		m_numberlength = m_listemptynumber [0].GetComponent<SpriteRenderer> ().bounds.size.x;

		// Level 0 is addition only and level 1 subtraction only; level 2 starts with addition and
		// alternates, level 3 starts with subtraction and alternates. SubmitAnswer1 repeats this
		// choice to pick its check.
		if (m_currentLevel == 0) {
			InitTopicAdd ();

		} else if (m_currentLevel == 1) {
			InitTopicSub ();

		} else if (m_currentLevel == 2) {
			if (m_currentTest % 2 == 0) {
				InitTopicAdd ();
			} else {
				InitTopicSub ();
			}
		} else if (m_currentLevel == 3) {
			if (m_currentTest % 2 == 0) {
				InitTopicSub ();
			} else
				InitTopicAdd ();
		}

		RangePositon ();
		MoveOneNumber ();
		Concealhile ();

		//创建锤子

		for (int i = 0; i < 4; i++) {
			GameObject hammer = Instantiate (m_hammer);
			hammer.transform.parent = m_listhole [i].transform;
			hammer.transform.position = new Vector2 (m_listhole [i].transform.position.x + 1.07f, m_listhole [i].transform.position.y + 1.6f);
			hammer.transform.rotation = Quaternion.Euler (0, 0, -30);
			hammer.transform.localScale = new Vector3 (0, 0, 0);
			m_listhammer.Add (hammer);
		}
	}

	/// <summary>
	/// m_currentTest and the per-test lists are unchanged, so the rebuilt question repeats its
	/// numbers and hole order.
	/// </summary>
	private void RedoCurrentTest ()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	/// <summary>
	/// Touch flow in two steps: down marks and enlarges a hole, only an up on that same hole
	/// submits, and exit cancels the press.
	/// </summary>
	private void iOSMouseActions (GameObject sender, string eventString)
	{
		// For clones of the section7_hole asset, characters 9 to 12 of the name read "hole";
		// Substring needs a name of at least 13 characters.
		string gameobjectName = sender.name.Substring (9, 4);
		if (gameobjectName == "hole") {
			if (eventString == "down") {
				m_obj = sender;
				m_obj.transform.localScale = new Vector2 (0.8f, 0.8f);
			}
			if (eventString == "up" && m_obj == sender) {

				m_duringAnimation = true;
				m_obj.transform.localScale = new Vector2 (0.7f, 0.7f);
                // The disabled collider marks the chosen hole, which SubmitAnswer skips in its
                // hammer loops.
                m_obj.GetComponent<BoxCollider2D>().enabled = false;

                StartCoroutine(SubmitAnswer(m_obj));
			}
			if (eventString == "exit" && m_obj == sender) {
				m_obj.transform.localScale = new Vector2 (0.7f, 0.7f);
				m_obj = null;
			}
		}
	}

	/// <summary>
	/// Drops all input while m_duringAnimation is set, then lets the base class handle common
	/// controls; p_blocked stops here too, and status-bar children are ignored.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{

		if (m_duringAnimation) {
			return;
		}

		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}

		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
			ChangeiOSConfirmButton (false);
		}

		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		// Tablets use the press-and-release flow; otherwise hovering enlarges a hole and a single
		// down submits it.
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {

			string gameobjectName = sender.name.Substring (9, 4);
			if (gameobjectName == "hole") {
				m_obj = sender;
				if (eventString == "enter") {
					m_obj.transform.localScale = new Vector2 (0.8f, 0.8f);
				}
				if (eventString == "down") {
					m_duringAnimation = true;
					
					m_obj.transform.localScale = new Vector2 (0.7f, 0.7f);
                    m_obj.GetComponent<BoxCollider2D>().enabled = false;

                    StartCoroutine(SubmitAnswer(m_obj));
				}
				if (eventString == "exit") {
					m_obj.transform.localScale = new Vector2 (0.7f, 0.7f);
				}
			}
		}
	}

	/// <summary>
	/// Hammers strike and shrink every hole whose collider is still enabled, which excludes the
	/// chosen one; then the chosen result is built as digit sprites and flown toward the blank
	/// before SubmitAnswer1 judges it.
	/// </summary>
	private IEnumerator SubmitAnswer (GameObject obj)
	{
		int entercount = 0;
        for (int i = 0; i < m_listhole.Count; i++)
        {
            if (m_listhole[i].GetComponent<BoxCollider2D>().enabled == true)
            {
                iTween.ScaleTo(m_listhole[i].transform.GetChild(1).gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.7f, "easetype", iTween.EaseType.easeOutBack));
                entercount++;
                yield return new WaitForSeconds(0.1f);
            }
        }

		// Waits grow with the number of holes animated; entercount keeps counting in the second
		// loop, so with three other holes the waits are 0.3 + 0.75 = 1.05 s and then 0.6 + 0.75 =
		// 1.35 s.
		yield return new WaitForSeconds (entercount * 0.1f + 0.75f);

        for (int i = 0; i < m_listhole.Count; i++)
        {
            if (m_listhole[i].GetComponent<BoxCollider2D>().enabled == true)
            {
                // The hammer drops 0.5 and turns to 15 degrees in 0.2 s, then the whole hole
                // shrinks to nothing.
                iTween.MoveTo(m_listhole[i].transform.GetChild(1).gameObject, iTween.Hash("y", m_listhole[i].transform.GetChild(1).transform.position.y - 0.5f, "time", 0.2f, "easetype", iTween.EaseType.linear));
                iTween.RotateTo(m_listhole[i].transform.GetChild(1).gameObject, iTween.Hash("z", 15, "time", 0.2f, "easetype", iTween.EaseType.linear));
                entercount++;
                yield return new WaitForSeconds(0.2f);
                iTween.ScaleTo(m_listhole[i].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.7f, "easetype", iTween.EaseType.easeOutBack));
                yield return new WaitForSeconds(0.1f);
            }
        }


        yield return new WaitForSeconds (entercount * 0.1f + 0.75f);

        // Hides every hole, then restores only the chosen one so its option stays visible.
        for (int i = 0; i < m_listhole.Count; i++)
        {
            m_listhole[i].GetComponent<SpriteRenderer>().enabled = false;
            m_listhole[i].GetComponent<BoxCollider2D>().enabled = false;
            m_listhole[i].transform.GetChild(0).gameObject.SetActive(false);
        }



		obj.GetComponent<SpriteRenderer> ().enabled = true;
		obj.transform.GetChild (0).gameObject.SetActive (true);

		// Splits the result into hundreds, tens and ones, e.g. 17 gives 0, 1 and 7 and takes the
		// two-digit branch.
		int a = Int32.Parse (obj.transform.GetChild (0).GetChild (obj.transform.GetChild (0).childCount - 1).GetComponent<TextMesh> ().text);
		
		int firstnumber = a / 100;
		int secondnumber = (a - 100 * firstnumber) / 10;
		int thirdnumber = a - 100 * firstnumber - 10 * secondnumber;
		
		m_answer = Instantiate (m_empty, obj.transform.position, Quaternion.Euler (0, 0, 0));
		
		m_listempty.Add (m_answer);
		m_answer.name = "answer";
		
		GameObject go4 = Instantiate (m_listnumber [thirdnumber].gameObject);
		if (firstnumber == 0 && secondnumber == 0 && thirdnumber != 0) {
			// Digits start at the x of the option's child 1, 0.425 lower; the next digit steps
			// m_numberlength + 0.05 right.
			go4.transform.position = new Vector2 (obj.transform.GetChild (0).GetChild (1).transform.position.x, obj.transform.GetChild (0).GetChild (1).transform.position.y - 0.425f);
			go4.transform.parent = m_answer.transform; 
		} else if (firstnumber == 0 && secondnumber != 0) {
			GameObject go3 = Instantiate (m_listnumber [secondnumber].gameObject);
			go3.transform.position = new Vector2 (obj.transform.GetChild (0).GetChild (1).transform.position.x, obj.transform.GetChild (0).GetChild (1).transform.position.y - 0.425f);
			go4.transform.position = new Vector2 (obj.transform.GetChild (0).GetChild (1).transform.position.x + m_numberlength + 0.05f, obj.transform.GetChild (0).GetChild (1).transform.position.y - 0.425f);
			go3.transform.parent = m_answer.transform;
			go4.transform.parent = m_answer.transform;
		} else if (firstnumber != 0) {
			GameObject go2 = Instantiate (m_listnumber [firstnumber].gameObject);
			GameObject go3 = Instantiate (m_listnumber [secondnumber].gameObject);
			go2.transform.position = new Vector2 (obj.transform.GetChild (0).GetChild (1).transform.position.x, obj.transform.GetChild (0).GetChild (1).transform.position.y - 0.425f);
			go3.transform.position = new Vector2 (obj.transform.GetChild (0).GetChild (1).transform.position.x + m_numberlength + 0.05f, obj.transform.GetChild (0).GetChild (1).transform.position.y - 0.425f);
			go4.transform.position = new Vector2 (obj.transform.GetChild (0).GetChild (1).transform.position.x + m_numberlength * 2 + 0.4f, obj.transform.GetChild (0).GetChild (1).transform.position.y - 0.425f);
			go2.transform.parent = m_answer.transform;
			go3.transform.parent = m_answer.transform;
			go4.transform.parent = m_answer.transform;
		}
		// Starts at scale 0 and grows to 1 over 1 s while moving so its first digit ends at the
		// blank's x, 1.5 below it; the 1.55 s wait outlasts the 1.5 s move.
		m_answer.transform.localScale = new Vector2 (0, 0);
		
        obj.GetComponent<SpriteRenderer>().enabled = true;
        obj.transform.GetChild(0).gameObject.SetActive(true);

		iTween.ScaleTo (m_answer, iTween.Hash ("x", 1, "y", 1, "time", 1.0f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (m_answer, iTween.Hash ("x",m_empty2.transform.position.x-m_answer.transform.GetChild(0).transform.localPosition.x, "y", m_empty2.transform.position.y - 1.5f, "time", 1.5f));
		
		yield return new WaitForSeconds (1.55f);
		SubmitAnswer1 (obj);
	}
	
	/// <summary>
	/// Re-reads the chosen result and compares it with the blanked number: the first addend for an
	/// addition question, the minuend for a subtraction one.
	/// </summary>
	private void SubmitAnswer1 (GameObject obj)
	{
		int a = Int32.Parse (obj.transform.GetChild (0).GetChild (obj.transform.GetChild (0).childCount - 1).GetComponent<TextMesh> ().text);

		// Same level and parity test as BuildSectionUI, so the check matches the topic that was
		// built.
		if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 1)) {
			if (a == m_listadd1 [m_currentTest]) {
				iTween.MoveTo (m_answer.gameObject, iTween.Hash ("y", m_empty2.transform.position.y, "speed", 3, "easetype", iTween.EaseType.linear, "oncomplete", "Passtrouble", "oncompletetarget", gameObject));
			} else {

                for (int i = 0; i < m_answer.gameObject.transform.childCount; i++)
                {
                    m_answer.gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>().color = Color.red;
                }

                // A wrong answer turns red, the middle beacon moves beside it and it falls to y =
                // -4.4 before Failing; a right one rises into the blank and calls Passtrouble.
                p_beaconMiddle.transform.position = new Vector2(m_answer.gameObject.transform.position.x - 0.5f, 0);
				iTween.MoveTo (m_answer.gameObject, iTween.Hash ("y", -4.4f, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", gameObject));
			}
		} else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_currentTest % 2 == 0) || (m_currentLevel == 2 && m_currentTest % 2 == 1)) {
			if (a == m_listminuend [m_currentTest]) {
				iTween.MoveTo (m_answer.gameObject, iTween.Hash ("y", m_empty2.transform.position.y, "speed", 3, "easetype", iTween.EaseType.linear, "oncomplete", "Passtrouble", "oncompletetarget", gameObject));
			} else {
                for (int i = 0; i < m_answer.gameObject.transform.childCount; i++)
                {
                    m_answer.gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>().color = Color.red;
                }

                p_beaconMiddle.transform.position = new Vector2(m_answer.gameObject.transform.position.x - 0.5f, 0);
                iTween.MoveTo (m_answer.gameObject, iTween.Hash ("y", -4.4f, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", gameObject));
			}
		}
		
	}
	
	/// <summary>
	/// Colours the answer magenta and moves the placeholder group off screen to (100, 100) so only
	/// the answer shows in the blank, then records success.
	/// </summary>
	private void Passtrouble ()
	{

		for (int i = 0; i < m_answer.gameObject.transform.childCount; i++) {
			m_answer.gameObject.transform.GetChild (i).GetComponent<SpriteRenderer> ().color = new Color32 (255, 0, 255, 255);
		}
		
		
		
		
		m_empty2.transform.position = new Vector2 (100, 100);
		m_currentTestIsCorrect = true;
		
		Finish ();
	}
	
	
	
	private void Failing ()
	{
		m_currentTestIsCorrect = false;
		Finish ();
	}
	
	/// <summary>
	/// Changes the loaded text prefab itself, so the clone BuildSectionUI makes later carries the
	/// font; Start calls this before that build.
	/// </summary>
	private void InitAllfont ()
	{
		m_textPrefabs.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Tears down everything from the last build and rebuilds for the current m_currentTest. The
	/// object lists must be cleared because InitHole, Extract and RangePositon append and later
	/// code indexes them from 0; the per-test number lists are left alone.
	/// </summary>
	protected override void NewTest ()
	{
		DesstroyList (m_listhammer);
		DesstroyList (m_listhole);
		DesstroyList (m_listholeRangposition);
		DesstroyList (m_listnumber);
		DesstroyList (m_listsymbol);
		DesstroyList (m_listanswerAtlerRsult);
		DesstroyList (m_listemptynumber);

		Destroy (m_bj);
		Destroy (m_hole);
		Destroy (m_bigborder);
		Destroy (m_smallborder);
		Destroy (m_symbol);
		Destroy (m_emptynumber);
		Destroy (m_entitynumber);
		Destroy (m_empty);
		Destroy (m_bj_border);
		Destroy (m_text);
		Destroy (m_hammer);
		
		if (m_empty2 != null) {
			Destroy (m_empty2);
		}
		if (m_top != null) {
			Destroy (m_top);
		}
		if (m_answer != null) {
			Destroy (m_answer);
		}
		
		DesstroyList (m_listempty);
		m_click = false;
		// BuildSectionUI sets the gate again straight away.
		m_duringAnimation = false;
		m_enter = null;
		m_numberlength = 0;
		BuildSectionUI ();
		ChangeiOSConfirmButton (false);
	}

	/// <summary>
	/// Destroys each object, then empties the list so the next build starts at index 0.
	/// </summary>
	private void DesstroyList (List<GameObject> list)
	{
		for (int i = 0; i < list.Count; i++) {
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
	/// Only a correct answer advances m_currentTest, and progress is its share of m_maxTest: the
	/// third success gives 3 / 6 = 0.5. A failure leaves the index unchanged.
	/// </summary>
	private void Finish ()
	{
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float percentage = (float)m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (percentage);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
		
	}

	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure ()
	{
		yield return new WaitForSeconds (1.0f);
		OnTestFinished ();
	}

}
