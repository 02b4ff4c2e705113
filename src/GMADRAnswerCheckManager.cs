/*
 * Runs a six-question multiplication and division round in Unity. The top equation has one number
 * lifted out, and the player picks from up to four small expression cards whose hidden value must
 * fill the gap. Start loads prefabs from the asset bundle and generates every question and card
 * order up front. BuildSectionUI then clones templates, builds the equation through InitTopicMul
 * or InitTopicDiv and the cards through AnswerAlternative, and shuffles and dedupes the cards. A
 * click on a card starts SubmitAnswer, which hammers away the other cards, flies the chosen value
 * to the gap and passes to SubmitAnswer1; its iTween callback runs Passtrouble or Failing, then
 * Finish. m_duringAnimation is the shared lock that makes MouseActions ignore input while
 * animations run, and NewTest tears down and rebuilds the whole scene for the current question.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Uses SectionManager's p_assetBundle, player, beacons, status bar and redo button, and calls its
/// success, failure and finish hooks.
/// </summary>
public class GMADRAnswerCheckManager : SectionManager
{
	/// <summary>
	/// Scene copies of the bundle prefabs, made in BuildSectionUI. Most are parked at (100,100),
	/// off screen, and act only as templates that other objects are cloned from.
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
	/// Container for the whole top equation; its child 0 is the number the player must find.
	/// </summary>
	private GameObject m_top;
	/// <summary>
	/// Digits of the picked value, built in SubmitAnswer, that fly from the chosen card to the gap.
	/// </summary>
	private GameObject m_answer;
	/// <summary>
	/// Outline digits of the missing number, set at the gap's position. SubmitAnswer aims at it and
	/// Passtrouble moves it off screen.
	/// </summary>
	private GameObject m_empty2;
	private bool m_click=false;
	/// <summary>
	/// Card currently pressed (tablet) or hovered (desktop).
	/// </summary>
	private GameObject m_obj;

	private List<GameObject> m_listhole = new List<GameObject>();
	/// <summary>
	/// The same four card objects as m_listhole, reordered by this question's permutation.
	/// </summary>
	private List<GameObject> m_listholeRangposition = new List<GameObject>();
	private List<GameObject> m_listhammer = new List<GameObject>();
	/// <summary>
	/// Digit sprites, indexed directly by digit value wherever a number is drawn.
	/// </summary>
	private List<GameObject> m_listnumber = new List<GameObject>();
	/// <summary>
	/// Index 2 is treated as multiply and 3 as divide by AnswerAlternative's value calculation;
	/// index 4 is placed before the result in the top equation.
	/// </summary>
	private List<GameObject> m_listsymbol = new List<GameObject>();
	private List<GameObject> m_listemptynumber = new List<GameObject>();
	private List<GameObject> m_listanswerAtlerRsult = new List<GameObject>();

	private List<int> m_listmultiplier1 = new List<int>();//乘数1
	private List<int> m_listmultiplier2 = new List<int>();//乘数2
	private List<int> m_listmultresult = new List<int>();//乘积
	private List<int> m_listdividend = new List<int>();//被除数
	private List<int> m_listdivisior = new List<int>();//除数
	private List<int> m_listdivireult = new List<int>();//商
	/// <summary>
	/// Four entries per question, each group a permutation of 0..3; question t uses entries 4t to
	/// 4t+3.
	/// </summary>
	private List<int> m_listHole = new List<int>();
	private int m_maxTest = 6;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Input lock: while true, MouseActions returns at once.
	/// </summary>
	private bool m_duringAnimation=false;
	private int m_currentLevel;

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
	private int m_multiplier1;
	private int m_multiplier2;
	private int m_product;
	private int m_holeIndex0;
	private int m_holeIndex1;
	private int m_holeIndex2;
	private int m_holeIndex3;
	/// <summary>
	/// Width of one digit sprite; used as the spacing unit in every layout below.
	/// </summary>
	private float m_numberlength;

	void Start () 
	{
		// Order matters: bundle prefabs must load before the font is set on the text prefab, and
		// the question lists must exist before BuildSectionUI reads them.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		InitAllfont ();
		BuildSectionUI();
	}
	
	void Update () 
	{
	}

	protected override void LoadAssetBundle()
	{
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section3_bj");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_text");
		m_holePrefabs = p_assetBundle.LoadAsset<GameObject>("section3_hole");
		m_bigborderPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_bigborder");
		m_smallborderPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_smallborder");
		m_symbolPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_symbol");
		m_emptynumberPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_emptynumber");
		m_entitynumberPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_entitynumber");
		m_emptyPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_empty");
		m_bj_borderPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_bj_border");
		m_hammerPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_hammer");
	}

	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		for (int i = 0; i < m_maxTest; i++) {
			// Random.Range with ints excludes the upper bound, so the first factor is 1..9 and the
			// second 2..9. The product is therefore 2..81, never more than two digits, which the
			// tens/ones splitting relies on.
			m_multiplier1 = UnityEngine.Random.Range (1, 10);
			m_listmultiplier1.Add (m_multiplier1);
			m_multiplier2 = UnityEngine.Random.Range (2, 10);
			m_listmultiplier2.Add (m_multiplier2);
			m_product = m_multiplier1 * m_multiplier2;
			m_listmultresult.Add (m_product);

			// The division question reuses the same triple, e.g. 4 × 7 = 28 becomes 28 ÷ 4 = 7.
			m_listdividend.Add (m_product);
			m_listdivisior.Add (m_multiplier1);
			m_listdivireult.Add (m_multiplier2);

			// Draws four indices until all differ, which gives a random ordering of the four
			// cards.
			do {
				m_holeIndex0 = UnityEngine.Random.Range (0, 4);
				m_holeIndex1 = UnityEngine.Random.Range (0, 4);
				m_holeIndex2 = UnityEngine.Random.Range (0, 4);
				m_holeIndex3 = UnityEngine.Random.Range (0, 4);
			} while(m_holeIndex0 == m_holeIndex1 || m_holeIndex0 == m_holeIndex2 || m_holeIndex0 == m_holeIndex3 || m_holeIndex1 == m_holeIndex2 || m_holeIndex1 == m_holeIndex3 || m_holeIndex2 == m_holeIndex3);
			m_listHole.Add (m_holeIndex0);
			m_listHole.Add (m_holeIndex1);
			m_listHole.Add (m_holeIndex2);
			m_listHole.Add (m_holeIndex3);
		}
	}

	/// <summary>
	/// Copies the direct children of obj into list in child order, so list index matches sibling
	/// index.
	/// </summary>
	void Extract(GameObject obj,List<GameObject> list){
		for (int i = 0; i < obj.transform.childCount; i++) {
			list.Add(obj.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Builds "factor1 × factor2 = product" with factor1 as the blank. m_empty2 holds factor1's
	/// outline digit at the same spot.
	/// </summary>
	void InitTopicMul()
	{
		//乘数1的初始化
		GameObject objnumber1 = GameObject.Instantiate (m_listnumber[m_listmultiplier1[m_currentTest]].gameObject);

		m_empty2 = GameObject.Instantiate (m_empty, new Vector2 (0, 0), Quaternion.Euler(0, 0, 0));
		GameObject objnumber12 = GameObject.Instantiate (m_listemptynumber [m_listmultiplier1 [m_currentTest]].gameObject);
		objnumber12.transform.parent = m_empty2.transform;
		m_empty2.name = "empty2";
		//乘数2的初始
		GameObject objnumber2 = GameObject.Instantiate (m_listnumber[m_listmultiplier2[m_currentTest]].gameObject);
		//乘积的初始化
		GameObject objempty = GameObject.Instantiate (m_empty);
		objempty.transform.position = new Vector2 (0, 0);
		// Splits the product into tens and ones, e.g. 56 gives 5 and 6; a one-digit product gives
		// tens 0, so only the ones digit is drawn.
		int numberone1 = m_listmultresult [m_currentTest] / 10;
		int numberone2 = m_listmultresult [m_currentTest] % 10;
		if (numberone1 > 0) {
			GameObject objnumber3 = GameObject.Instantiate (m_listnumber [numberone1].gameObject);
			GameObject objnumber5 = GameObject.Instantiate (m_listnumber [numberone2].gameObject);
			objnumber5.transform.position = new Vector2 (objnumber3.transform.position.x + m_numberlength + 0.2f, objnumber3.transform.position.y);
			objnumber3.transform.parent = objempty.transform;
			objnumber5.transform.parent = objempty.transform;
		} else {
			GameObject objnumber5 = GameObject.Instantiate (m_listnumber [numberone2].gameObject);
			objnumber5.transform.parent = objempty.transform;
		}

		GameObject objsymbol1 = GameObject.Instantiate (m_listsymbol [2].gameObject);
		GameObject objsymbol2 = GameObject.Instantiate (m_listsymbol [4].gameObject);

		m_top = GameObject.Instantiate (m_empty, new Vector2 (0, 0), Quaternion.Euler(0, 0, 0));
		m_top.name = "top";
		objnumber1.transform.parent = m_top.transform;
		objsymbol1.transform.parent = m_top.transform;
		objnumber2.transform.parent = m_top.transform;
		objsymbol2.transform.parent = m_top.transform;
		objempty.transform.parent = m_top.transform;
		for (int i = 0; i < m_top.transform.childCount; i++) {
			// Evenly spaces the five parts from x = -3, e.g. part 2 sits at -3 + 2 × (0.5 +
			// width).
			m_top.transform.GetChild (i).transform.position = new Vector2 (-3f+(0.5f+m_numberlength)*i,4f);
		}

		// The outline stays where factor1 sat, because MoveOneNumber later lifts factor1 away.
		m_empty2.transform.position = m_top.transform.GetChild (0).transform.position;

		// Hidden card values are product, product ÷ factor2 (= factor1, the correct card here),
		// product ÷ factor1 and product × factor1. For 3 and 4 that is 12, 3, 4 and 36.
		AnswerAlternative (m_listmultiplier1 [m_currentTest], m_listsymbol [2],m_listmultiplier2 [m_currentTest], m_listhole[0].transform.position,0);
		AnswerAlternative (m_listmultresult [m_currentTest], m_listsymbol [3],m_listmultiplier2 [m_currentTest], m_listhole[1].transform.position,1);
		AnswerAlternative (m_listmultresult [m_currentTest], m_listsymbol [3],m_listmultiplier1 [m_currentTest], m_listhole[2].transform.position,2);
		AnswerAlternative (m_listmultresult [m_currentTest], m_listsymbol [2],m_listmultiplier1 [m_currentTest], m_listhole[3].transform.position,3);
	}
	//除法题目的初始化
	void InitTopicDiv()
	{
		GameObject objempty = GameObject.Instantiate (m_empty, new Vector2 (0, 0), Quaternion.Euler(0, 0, 0));
		//被除数的初始化
		int numberone1 = m_listdividend [m_currentTest] / 10;
		int numberone2 = m_listdividend [m_currentTest] % 10;
		if (numberone1 > 0) {
			GameObject objnumber3 = GameObject.Instantiate (m_listnumber [numberone1].gameObject);
			GameObject objnumber5 = GameObject.Instantiate (m_listnumber [numberone2].gameObject);
			objnumber5.transform.position = new Vector2 (objnumber3.transform.position.x + m_numberlength + 0.2f, objnumber3.transform.position.y);
			objnumber3.transform.parent = objempty.transform;
			objnumber5.transform.parent = objempty.transform;
		} else {
			GameObject objnumber5 = GameObject.Instantiate (m_listnumber [numberone2].gameObject);
			objnumber5.transform.parent = objempty.transform;
		}

		// Outline digits of the dividend, laid out like the real digits so the gap matches its
		// width.
		m_empty2 = GameObject.Instantiate (m_empty, new Vector2 (0, 0), Quaternion.Euler(0, 0, 0));
		m_empty2.name = "empty2";
		//被除数的空位数字初始化
		if (numberone1 > 0) {
			GameObject objnumber3 = GameObject.Instantiate (m_listemptynumber [numberone1].gameObject);
			GameObject objnumber5 = GameObject.Instantiate (m_listemptynumber [numberone2].gameObject);
			objnumber5.transform.position = new Vector2 (objnumber3.transform.position.x + m_numberlength + 0.2f, objnumber3.transform.position.y);
			objnumber3.transform.parent = m_empty2.transform;
			objnumber5.transform.parent = m_empty2.transform;
		} else {
			GameObject objnumber5 = GameObject.Instantiate (m_listemptynumber [numberone2].gameObject);
			objnumber5.transform.parent = m_empty2.transform;
		}

		GameObject objsymbol1 = GameObject.Instantiate (m_listsymbol [3].gameObject);
		GameObject objnumber2 = GameObject.Instantiate (m_listnumber[m_listdivisior[m_currentTest]].gameObject);
		GameObject objsymbol2 = GameObject.Instantiate (m_listsymbol [4].gameObject);
		GameObject objnumber4 = GameObject.Instantiate (m_listnumber[m_listdivireult[m_currentTest]].gameObject);

		m_top = GameObject.Instantiate (m_empty, new Vector2 (0, 0), Quaternion.Euler(0, 0, 0));
		m_top.name = "top";
		objempty.transform.parent = m_top.transform;
		objsymbol1.transform.parent = m_top.transform;
		objnumber2.transform.parent = m_top.transform;
		objsymbol2.transform.parent = m_top.transform;
		objnumber4.transform.parent = m_top.transform;

		m_top.transform.GetChild (0).transform.position = new Vector2 (-3f, 4f);

		// Both branches reduce to previous x + max(childCount, 1) × width + 0.5, so a two-digit
		// dividend at -3 pushes the ÷ sign to -3 + 2 × width + 0.5.
		for (int i = 1; i < m_top.transform.childCount; i++) {
			if(m_top.transform.GetChild (i - 1).transform.childCount>0)
			{
				m_top.transform.GetChild (i).transform.position = new Vector2 (
					m_top.transform.GetChild (i - 1).transform.position.x - m_numberlength + m_top.transform.GetChild (i - 1).transform.childCount * m_numberlength + m_numberlength + 0.5f, m_top.transform.GetChild (0).transform.position.y);
			}
			else
			{
				m_top.transform.GetChild (i).transform.position = new Vector2 (
					m_top.transform.GetChild (i - 1).transform.position.x + m_top.transform.GetChild (i - 1).transform.childCount * m_numberlength + m_numberlength + 0.5f, m_top.transform.GetChild (0).transform.position.y);
			}
		}

		m_empty2.transform.position = m_top.transform.GetChild (0).transform.position;
		// Same four cards as for multiplication; here card 0 (the product, equal to the dividend)
		// is the one SubmitAnswer1 accepts.
		AnswerAlternative (m_listmultiplier1 [m_currentTest], m_listsymbol [2],m_listmultiplier2 [m_currentTest], m_listhole[0].transform.position,0);
		AnswerAlternative (m_listmultresult [m_currentTest], m_listsymbol [3],m_listmultiplier2 [m_currentTest], m_listhole[1].transform.position,1);
		AnswerAlternative (m_listmultresult [m_currentTest], m_listsymbol [3],m_listmultiplier1 [m_currentTest], m_listhole[2].transform.position,2);
		AnswerAlternative (m_listmultresult [m_currentTest], m_listsymbol [2],m_listmultiplier1 [m_currentTest], m_listhole[3].transform.position,3);
	}
		//初始化选项
	void InitHole()
	{
		// Creates four card bases from the hole template, in index order, left to right.
		for (int i = 0; i < 4; i++) {
			GameObject obj = GameObject.Instantiate (m_hole);
			m_listhole.Add (obj);
		}
		for (int i = 0; i < m_listhole.Count; i++) {
			m_listhole [i].transform.position = new Vector2 (-5.9f + 4 * i, -3.3f);
		}
	}

	/// <summary>
	/// Runs after AnswerAlternative has parented each expression to its card, so moving a card
	/// carries its expression along.
	/// </summary>
	void RangePositon()
	{
		for(int i=0;i<m_listhole.Count;i++)
		{
			// Slot i takes the card named by the permutation, e.g. [2,0,3,1] puts card 2 at x
			// -5.9, card 0 at -1.9, card 3 at 2.1 and card 1 at 6.1.
			m_listholeRangposition.Add (m_listhole[m_listHole[m_currentTest*4+i]].gameObject);
		}
		for (int i = 0; i < m_listholeRangposition.Count; i++) {
			m_listholeRangposition[i].transform.position = new Vector2 (-5.9f + 4 * i, -3.3f);
		}
	}

	/// <summary>
	/// Builds a small "a op b" expression with a hidden value, scales it to half size and attaches
	/// it to card c, placed around vec.
	/// </summary>
	void AnswerAlternative(int a,GameObject obj1,int b,Vector2 vec,int c)
	{
		GameObject objempty = GameObject.Instantiate (m_empty, new Vector2 (0, 0), Quaternion.Euler(0, 0, 0));
		int numberone1 = a / 10;
		int numberone2 = a % 10;
		if (numberone1 > 0) {
			GameObject objnumber3 = GameObject.Instantiate (m_listnumber [numberone1].gameObject);
			GameObject objnumber5 = GameObject.Instantiate (m_listnumber [numberone2].gameObject);
			objnumber5.transform.position = new Vector2 (objnumber3.transform.position.x + m_numberlength + 0.2f, objnumber3.transform.position.y);
			objnumber3.transform.parent = objempty.transform;
			objnumber5.transform.parent = objempty.transform;
		} else {
			GameObject objnumber5 = GameObject.Instantiate (m_listnumber [numberone2].gameObject, new Vector2 (0, 0), Quaternion.Euler(0, 0, 0));
			objnumber5.transform.parent = objempty.transform;
		}
		GameObject objsymbol = GameObject.Instantiate (obj1, new Vector2 (0, 0), Quaternion.Euler(0, 0, 0));
		GameObject objnumber2 = GameObject.Instantiate (m_listnumber [b].gameObject , new Vector2 (0, 0), Quaternion.Euler(0, 0, 0));
		GameObject objtext = GameObject.Instantiate (m_text, new Vector2 (0, 0), Quaternion.Euler(0, 0, 0));
		// The computed value is never shown; Concealhile and SubmitAnswer read it back from the
		// text.
		objtext.GetComponent<MeshRenderer> ().enabled = false;
		// Reference comparison against the list element; callers pass m_listsymbol entries
		// directly, not clones.
		if (obj1 == m_listsymbol [3]) {
			// Callers only divide exactly, so the float prints as a whole number, e.g. 12 / 3
			// gives "4", which int.Parse later accepts.
			objtext.GetComponent<TextMesh> ().text = (float)a / (float)b + "";
		} else {
			objtext.GetComponent<TextMesh> ().text = (float)a * (float)b + "";
		}
		GameObject objhole = GameObject.Instantiate (m_empty, new Vector2 (vec.x - 1.4f, vec.y + 0.85f), Quaternion.Euler(0, 0, 0));
		objhole.name = "obj2";
		objempty.transform.parent = objhole.transform;
		objsymbol.transform.parent = objhole.transform;
		objnumber2.transform.parent = objhole.transform;
		// A two-digit first number is shifted left by half a digit so the expression stays centred
		// on vec.
		if (objhole.transform.GetChild (0).transform.childCount > 1) {
			objhole.transform.GetChild (0).transform.position = new Vector2 (vec.x - m_numberlength/2, vec.y);
		} else {
			objhole.transform.GetChild (0).transform.position = vec;
		}

		// Same spacing rule as the division equation, applied to the three visible parts only.
		for (int i = 1; i < objhole.transform.childCount; i++) {
			if(objhole.transform.GetChild (i - 1).transform.childCount>0)
			{
				objhole.transform.GetChild (i).transform.position = new Vector2 (
					objhole.transform.GetChild (i - 1).transform.position.x - m_numberlength + objhole.transform.GetChild (i - 1).transform.childCount * m_numberlength + m_numberlength + 0.5f, objhole.transform.GetChild (0).transform.position.y);
			}
			else
			{
				objhole.transform.GetChild (i).transform.position = new Vector2 (
					objhole.transform.GetChild (i - 1).transform.position.x + objhole.transform.GetChild (i - 1).transform.childCount * m_numberlength + m_numberlength + 0.5f, objhole.transform.GetChild (0).transform.position.y);
			}
		}
		// The text is attached after layout, so the loop never spaces it; it becomes child 3 of
		// the expression.
		objtext.transform.parent = objhole.transform;
		objhole.transform.localScale=new Vector2(0.5f,0.5f);
		// The expression becomes child 0 of the card, which is why other methods read the value
		// via GetChild(0).GetChild(3).
		objhole.transform.parent = m_listhole [c].transform;
	}

	/// <summary>
	/// Hides every card whose hidden value repeats an earlier card's value. For factors 1 and 5,
	/// the values are 5, 1, 5 and 5, so cards 2 and 3 are hidden and only 5 and 1 remain.
	/// </summary>
	void Concealhile()
	{
		for (int i = 1; i < m_listhole.Count; i++) {
			if(m_listhole[0].transform.GetChild (0).GetChild (3).GetComponent<TextMesh>().text==m_listhole[i].transform.GetChild (0).GetChild (3).GetComponent<TextMesh>().text)
			{
				m_listhole [i].SetActive (false);
			}
		}
		for (int i = 2; i < m_listhole.Count; i++) {
			if(i!=1&&m_listhole[1].transform.GetChild (0).GetChild (3).GetComponent<TextMesh>().text==m_listhole[i].transform.GetChild (0).GetChild (3).GetComponent<TextMesh>().text)
			{
				m_listhole [i].SetActive (false);
			}
		}
		for (int i = 3; i < m_listhole.Count; i++) {
			if(i!=2&&m_listhole[2].transform.GetChild (0).GetChild (3).GetComponent<TextMesh>().text==m_listhole[i].transform.GetChild (0).GetChild (3).GetComponent<TextMesh>().text)
			{
				m_listhole [i].SetActive (false);
			}
		}
	}


	//把数字往上移
	void MoveOneNumber()
	{
		// Locks input until the lift finishes; iTween calls CanClick on this object when done.
		m_duringAnimation = true;
		iTween.MoveTo(m_top.transform.GetChild (0).gameObject,iTween.Hash("y", m_top.transform.GetChild (0).transform.position.y+5f,"speed",4,"easetype",iTween.EaseType.easeOutQuad,"oncomplete", "CanClick", "oncompletetarget", this.gameObject));  
		// A two-child outline (two-digit number) gets the wide frame shifted 0.45 right; a
		// one-digit outline gets the small frame.
		if (m_empty2.transform.childCount > 1) {
			m_bigborder.transform.position = new Vector2 (m_empty2.transform.position.x+0.45f, m_empty2.transform.position.y );			
		} else if(m_empty2.transform.childCount<=1){
			m_smallborder.transform.position = m_empty2.transform.position;
		}

	}
	/// <summary>
	/// iTween completion target that releases the input lock.
	/// </summary>
	void CanClick()
	{
		m_duringAnimation = false;
	}

	/// <summary>
	/// Builds one question's scene from m_currentTest and m_currentLevel; NewTest calls it again
	/// after destroying everything.
	/// </summary>
	protected override void BuildSectionUI()
	{
		p_beaconLeft.transform.position = new Vector2 (-12, 0);
		p_player.transform.position = new Vector2 (-9, -3.8f);
		// The background clone only provides its sprite to the scene object named "Background".
		m_bj = GameObject.Instantiate (m_bjPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
		m_bj_border =GameObject.Instantiate (m_bj_borderPrefabs, new Vector2 (0f, 5.63f), Quaternion.Euler(0, 0, 0));
		m_text = GameObject.Instantiate (m_textPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_hole = GameObject.Instantiate (m_holePrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_bigborder = GameObject.Instantiate (m_bigborderPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_smallborder = GameObject.Instantiate (m_smallborderPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_symbol = GameObject.Instantiate (m_symbolPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_emptynumber = GameObject.Instantiate (m_emptynumberPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_entitynumber = GameObject.Instantiate (m_entitynumberPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_empty = GameObject.Instantiate (m_emptyPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		m_hammer = GameObject.Instantiate (m_hammerPrefabs, new Vector2 (100, 100), Quaternion.Euler(0, 0, 0));
		// Cards are created before the digit lists are filled, but digits are only needed from the
		// topic builders onward.
		InitHole ();

		Extract (m_emptynumber, m_listemptynumber);
		Extract (m_entitynumber, m_listnumber);
		Extract (m_symbol, m_listsymbol);
		// Must be set before the topic builders, which use it for every offset.
		m_numberlength = m_listemptynumber [0].GetComponent<SpriteRenderer> ().bounds.size.x;

		//level0和level1是固定乘法或者除法的
		if (m_currentLevel == 0) {
			InitTopicMul ();
		} else if (m_currentLevel == 1) {
			InitTopicDiv ();
		} else if (m_currentLevel == 2) {
			//偶数的时候为乘法
			if (m_currentTest % 2 == 0) {
				InitTopicMul ();
			} else {
				InitTopicDiv ();
			}
		} else if (m_currentLevel == 3) {
			//偶数的时候为除法
			if (m_currentTest % 2 == 0) {
				InitTopicDiv ();	
			} else {
				InitTopicMul ();
			}
		}

		// Shuffle, then lift the blank number, then hide duplicate cards.
		RangePositon ();
		MoveOneNumber ();
		Concealhile ();
		// Each hammer becomes the card's child 1, after the expression, and starts at scale 0
		// until SubmitAnswer grows it.
		for (int i = 0; i < 4; i++) {
			GameObject objhammer = GameObject.Instantiate (m_hammer);
			objhammer.transform.parent = m_listhole[i].transform;
			objhammer.transform.position = new Vector2 (m_listhole [i].transform.position.x + 1.07f, m_listhole [i].transform.position.y + 1.6f);
			objhammer.transform.rotation = Quaternion.Euler (0, 0, -30);
			objhammer.transform.localScale = new Vector3 (0f, 0f, 0f);
			m_listhammer.Add (objhammer);
		}
	}

	/// <summary>
	/// Rebuilds the same question: m_currentTest and the pre-generated lists are left untouched.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Tablet flow: press marks a card, release on the same card submits it, and leaving it
	/// cancels.
	/// </summary>
	private void iOSMouseActions (GameObject sender, string eventString)
	{
		// Substring(9, 4) needs a name of at least 13 characters; card clones start with the
		// "section3_" prefix, so this yields "hole".
		string objName = sender.name.Substring (9,4);
		if (objName == "hole") {
			if(eventString == "down")
			{
				m_obj = sender;
				m_click =true;
				m_obj.transform.localScale = new Vector2 (0.8f, 0.8f);			
			}
			// Disabling the collider both stops further clicks and marks this card as the chosen
			// one for SubmitAnswer's loops.
			if (eventString == "up"&& sender == m_obj) {
				m_duringAnimation = true;
				m_obj.transform.localScale = new Vector2 (0.7f, 0.7f);
				m_obj.GetComponent<BoxCollider2D> ().enabled = false;
				StartCoroutine (SubmitAnswer (m_obj));
			}

			if (eventString == "exit"&& sender == m_obj) {
				m_click = false;
				m_obj.transform.localScale = new Vector2 (0.7f, 0.7f);
				m_obj = null;
			}
		}
	}

	/// <summary>
	/// Input entry point, called with an event name such as "down", "up", "enter" or "exit".
	/// </summary>
	protected override void MouseActions(GameObject sender,string eventString)
	{
		// Ignores all input, including the redo button, while an animation holds the lock.
		if(m_duringAnimation)
			return;
		base.MouseActions(sender,eventString);

		if(p_blocked)
			return;
			
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}
		// Status bar items are left to the base class.
		if (sender.transform.parent == p_statusBar.transform)
			return;

		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {

			string objName = sender.name.Substring (9, 4);
			if (objName == "hole") {

				m_obj = sender;
				if (eventString == "enter") {
					m_obj.transform.localScale = new Vector2 (0.8f, 0.8f);
				}
				// Desktop flow: a single press submits immediately, with no release step.
				if (eventString == "down") {
					m_duringAnimation = true;
					m_obj.transform.localScale = new Vector2 (0.7f, 0.7f);
					m_obj.GetComponent<BoxCollider2D> ().enabled = false;
					StartCoroutine (SubmitAnswer (m_obj));
				}

				if (eventString == "exit") {
					m_obj.transform.localScale = new Vector2 (0.7f, 0.7f);
				}
			}
		}
	}

	/// <summary>
	/// Coroutine that hammers away the cards not chosen, reveals the chosen card's value as digits
	/// and moves them toward the gap before judging.
	/// </summary>
	IEnumerator SubmitAnswer(GameObject obj)
	{
		int entercount = 0;
		// Only cards with an enabled collider get a hammer; the clicked card's collider was
		// disabled before this started.
		for (int i = 0; i < m_listhole.Count; i++) {
			if (m_listhole [i].GetComponent<BoxCollider2D> ().enabled == true)
			{
				iTween.ScaleTo(m_listhole[i].transform.GetChild (1).gameObject,iTween.Hash("x",1,"y",1,"z",1,"time",0.7f,"easetype",iTween.EaseType.easeOutElastic));
				entercount++;
				yield return new WaitForSeconds(0.1f);
			}
		}
		// Waits for the hammers to finish: 0.1 s per hammer plus 0.75 s.
		yield return new WaitForSeconds(entercount * 0.1f + 0.75f);
		for (int i = 0; i < m_listhole.Count; i++) {
			if (m_listhole [i].GetComponent<BoxCollider2D> ().enabled == true)
			{
				iTween.MoveTo(m_listhole[i].transform.GetChild (1).gameObject,iTween.Hash("y",m_listhole[i].transform.GetChild (1).transform.position.y-0.5f,"time",0.2f, "easetype",iTween.EaseType.easeOutQuad));  
				iTween.RotateTo (m_listhole[i].transform.GetChild(1).gameObject, iTween.Hash ("z", 15, "time", 0.2f, "easetype", iTween.EaseType.easeOutQuad));  
				entercount++;
				yield return new WaitForSeconds(0.2f);
				iTween.ScaleTo(m_listhole[i].gameObject,iTween.Hash("x",0,"y",0,"z",0,"time",0.7f,"easetype",iTween.EaseType.easeOutElastic));
				yield return new WaitForSeconds(0.1f);
			}
		}
		yield return new WaitForSeconds(entercount * 0.1f + 0.75f);
		// Hides every card base and expression, then brings back only the chosen one.
		for (int i = 0; i < m_listhole.Count; i++) {
			m_listhole [i].GetComponent<SpriteRenderer> ().enabled = false;
			m_listhole [i].GetComponent<BoxCollider2D> ().enabled = false;
			m_listhole [i].transform.GetChild (0).gameObject.SetActive (false);
		}
		obj.GetComponent<SpriteRenderer> ().enabled = true;
		obj.transform.GetChild (0).gameObject.SetActive (true);
		// Splits the value into hundreds, tens and ones (card values can reach 81 × 9 = 729), e.g.
		// 729 gives 7, 2, 9 and 45 gives 0, 4, 5.
		int objint = int.Parse (obj.transform.GetChild (0).GetChild (3).GetComponent<TextMesh> ().text);
		int numberone1 = objint / 100;
		int numberone2 = (objint - 100*numberone1) / 10;
		int numberone3 = objint - 100*numberone1 - 10*numberone2;
		m_answer = GameObject.Instantiate (m_empty, obj.transform.position, Quaternion.Euler(0, 0, 0));
		m_answer.name = "answer";
		GameObject objnumber7 = GameObject.Instantiate (m_listnumber [numberone3].gameObject);
		//答案显示的位置
		if (numberone1 == 0 && numberone2 == 0 && numberone3 != 0) {
			objnumber7.transform.position = new Vector2 (obj.transform.GetChild (0).GetChild (1).transform.position.x,obj.transform.GetChild (0).GetChild (1).transform.position.y-0.425f);
			objnumber7.transform.parent = m_answer.transform;
		} else if (numberone1 == 0 && numberone2!=0) {
			GameObject objnumber6 = GameObject.Instantiate (m_listnumber [numberone2].gameObject);
			objnumber6.transform.position = new Vector2 (obj.transform.GetChild (0).GetChild (1).transform.position.x,obj.transform.GetChild (0).GetChild (1).transform.position.y-0.425f);
			objnumber7.transform.position = new Vector2 (obj.transform.GetChild (0).GetChild (1).transform.position.x+m_numberlength+0.2f,obj.transform.GetChild (0).GetChild (1).transform.position.y-0.425f);
			objnumber6.transform.parent = m_answer.transform;
			objnumber7.transform.parent = m_answer.transform;
		} else if (numberone1 != 0) {
			GameObject objnumber5 = GameObject.Instantiate (m_listnumber [numberone1].gameObject);
			GameObject objnumber6 = GameObject.Instantiate (m_listnumber [numberone2].gameObject);
			objnumber5.transform.position = new Vector2 (obj.transform.GetChild (0).GetChild (1).transform.position.x,obj.transform.GetChild (0).GetChild (1).transform.position.y-0.425f);
			objnumber6.transform.position = new Vector2 (obj.transform.GetChild (0).GetChild (1).transform.position.x+m_numberlength+0.2f,obj.transform.GetChild (0).GetChild (1).transform.position.y-0.425f);
			objnumber7.transform.position = new Vector2 (obj.transform.GetChild (0).GetChild (1).transform.position.x + m_numberlength*2f+0.4f ,obj.transform.GetChild (0).GetChild (1).transform.position.y-0.425f);
			objnumber5.transform.parent = m_answer.transform;
			objnumber6.transform.parent = m_answer.transform;
			objnumber7.transform.parent = m_answer.transform;
		}
		// Starts at scale 0 so it can grow while it moves.
		m_answer.transform.localScale = new Vector2 (0, 0);
		obj.GetComponent<SpriteRenderer> ().enabled = true;
		obj.transform.GetChild (0).gameObject.SetActive (true);
		iTween.ScaleTo (m_answer, iTween.Hash ("x", 1, "y", 1, "time", 1f, "easetype", iTween.EaseType.easeOutQuad));  
		// Targets just below the gap, shifted by the first digit's local x so the digits line up
		// with the outline.
		iTween.MoveTo(m_answer,iTween.Hash("x", m_empty2.transform.position.x-m_answer.transform.GetChild(0).transform.localPosition.x,"y",m_empty2.transform.position.y-1.5f,"time",1.5f));  
		yield return new WaitForSeconds(1.55f);
		SubmitAnswer1(obj);
	}

	/// <summary>
	/// Judges the picked value; the level/parity tests mirror the question choice in
	/// BuildSectionUI.
	/// </summary>
	void SubmitAnswer1(GameObject obj)
	{
		int objint = int.Parse (obj.transform.GetChild (0).GetChild (3).GetComponent<TextMesh> ().text);


		// Multiplication questions blank factor1, so only that value is correct.
		if (m_currentLevel == 0||m_currentLevel==2&&m_currentTest%2==0||m_currentLevel==3&&m_currentTest%2==1) {
			if (objint == m_listmultiplier1 [m_currentTest]) {
				// A correct answer slides into the gap and Passtrouble runs when it arrives.
				iTween.MoveTo(m_answer.gameObject,iTween.Hash("y",m_empty2.transform.position.y,"speed",3,"easetype",iTween.EaseType.easeOutQuad,"oncomplete", "Passtrouble", "oncompletetarget", gameObject));  
			} else {
				for (int i = 0; i < m_answer.gameObject.transform.childCount; i++) {
					m_answer.gameObject.transform.GetChild (i).GetComponent<SpriteRenderer> ().color = Color.red;
				}
				// A wrong answer turns red, the middle beacon is moved to its x, and it drops to y
				// = -4.4 before Failing runs.
				p_beaconMiddle.transform.position = new Vector2 (m_answer.gameObject.transform.position.x, 0);
				iTween.MoveTo(m_answer.gameObject,iTween.Hash("y",-4.4f,"speed",4,"easetype",iTween.EaseType.easeOutQuad,"oncomplete", "Failing", "oncompletetarget", gameObject));  
			}
		} else if (m_currentLevel == 1 ||m_currentLevel==3&&m_currentTest%2==0||m_currentLevel==2&&m_currentTest%2==1) {
			//1为除法，就与被除数相比
			if (objint == m_listdividend [m_currentTest]) {
				iTween.MoveTo(m_answer.gameObject,iTween.Hash("y",m_empty2.transform.position.y,"speed",3,"easetype",iTween.EaseType.easeOutQuad,"oncomplete", "Passtrouble", "oncompletetarget", gameObject));  
			} else {
				for (int i = 0; i < m_answer.gameObject.transform.childCount; i++) {
					m_answer.gameObject.transform.GetChild (i).GetComponent<SpriteRenderer> ().color = Color.red;
				}
				p_beaconMiddle.transform.position = new Vector2 (m_answer.gameObject.transform.position.x, 0);
				iTween.MoveTo(m_answer.gameObject,iTween.Hash("y",-4.4f,"speed",4,"easetype",iTween.EaseType.easeOutQuad,"oncomplete", "Failing", "oncompletetarget", gameObject));  
			}
		}
	}

	/// <summary>
	/// Tints the answer magenta, moves the gap outline off screen so only the answer shows, then
	/// records success.
	/// </summary>
	void Passtrouble()
	{
		for (int i = 0; i < m_answer.gameObject.transform.childCount; i++) {
			m_answer.gameObject.transform.GetChild (i).GetComponent<SpriteRenderer> ().color = new Color32(255,0,255,255);
		}
		m_empty2.transform.position = new Vector2 (100, 100);
		m_currentTestIsCorrect = true;
		Finish();
	}

	void Failing()
	{
		m_currentTestIsCorrect = false;
		Finish();
	}

	/// <summary>
	/// Changes the text prefab asset itself, so it must run before BuildSectionUI clones m_text
	/// from it.
	/// </summary>
	void InitAllfont()
	{
		m_textPrefabs.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Destroys every object of the current question, including the template clones whose children
	/// fill the digit and symbol lists, then rebuilds. m_listHole and the number lists stay, so the
	/// same question comes back.
	/// </summary>
	protected override void NewTest()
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
		if (m_empty2 != null)
		{
			Destroy (m_empty2);
		}
		if (m_top != null)
		{
			Destroy (m_top);
		}
		if (m_answer != null)
		{
			Destroy (m_answer);
		}
		// Resets the lock and width so the rebuilt scene starts free for input; BuildSectionUI
		// recomputes the width.
		m_click = false;
		m_duringAnimation = false;
		m_numberlength = 0;
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}

	/// <summary>
	/// Destroys each object, then empties the list so the rebuild can refill it.
	/// </summary>
	void DesstroyList(List<GameObject> list)
	{
		for (int i = 0; i < list.Count; i++) {
			Destroy (list[i]);
		}
		list.Clear ();
	}

	/// <summary>
	/// Forwards to the base implementation; Finish calls this on a wrong answer.
	/// </summary>
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	void StartAnimation()
	{
	}

	/// <summary>
	/// A correct answer advances m_currentTest and reports progress; a wrong one leaves
	/// m_currentTest unchanged.
	/// </summary>
	void Finish()
	{
		if (m_currentTestIsCorrect == true)
		{

			m_currentTest += 1;
			// Progress fraction, e.g. after the third correct answer 3 / 6 = 0.5.
			float percentage = (float)m_currentTest / (float) m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess( percentage );
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second, then reports the test as finished to the base class.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		this.OnTestFinished();
	}
}
