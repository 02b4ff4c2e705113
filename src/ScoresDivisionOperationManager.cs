/*
 * Runs one exercise section built on a fraction division. The player sees an equation and picks,
 * from four sliding cards, the piece that completes the answer. Start loads and re-fonts the
 * prefabs and pre-generates seven random problems with shuffled card slots. BuildSectionUI then
 * instantiates the equation, the answer slot and the cards for m_currentTest under one parent
 * object. m_duringAnimation blocks input while cards slide in and after a pick; MouseActions
 * routes hover and clicks to MouseDown, which starts Judge, and Judge ends in Finish. NewTest
 * destroys that parent and rebuilds, so every per-test object must be parented to it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The p_-prefixed members and the overridden hooks come from SectionManager.
/// </summary>
public class ScoresDivisionOperationManager : SectionManager {
	GameObject m_parent; 
	/// <summary>
	/// Card root objects for the current test. Index 0 is built as the correct card, and m_posIndex
	/// decides where each card lands. After a pick, only the chosen card is left in the list.
	/// </summary>
	List<GameObject> m_button = new List<GameObject>();
	/// <summary>
	/// The five equation pieces in left-to-right order: dividend, "÷", divisor, "=" and the answer
	/// fraction. BuildSectionUI addresses them by index 0 to 4.
	/// </summary>
	List<GameObject> m_text = new List<GameObject>();
	GameObject m_upLine;
	GameObject m_kuang;
	GameObject m_WH2;
	/// <summary>
	/// On tablets, the object highlighted by the last "down", so that a later "up" can confirm it.
	/// It is null when no press is pending.
	/// </summary>
	GameObject m_iosClickObj;

	/// <summary>
	/// Number of problems generated per session. It is also the denominator of the progress value
	/// in Finish.
	/// </summary>
	int m_maxTest = 7;
	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Input lock: MouseActions ignores every event while this is true.
	/// </summary>
	bool m_duringAnimation;
	int m_currentLevel;
	/// <summary>
	/// Dividend per test, shown with [1] above [0]. [1] is always smaller than [0].
	/// </summary>
	int[][] m_Num;
	/// <summary>
	/// Divisor per test. When [0] is 1, the divisor is shown as the whole number [1]; otherwise it
	/// is shown as [1] over [0].
	/// </summary>
	int[][] m_Num1;
	/// <summary>
	/// Per test, a permutation of 0..3 giving each card's horizontal slot.
	/// </summary>
	int[][] m_posIndex;

	GameObject m_BK;
	GameObject m_BK_1;
	GameObject m_kuangPrefab;
	GameObject m_buttonPrefab;
	GameObject m_SiZiprefab;
	GameObject m_WHPrefab;

	/// <summary>
	/// The order matters. Prefabs must be loaded before InitGameVariables instantiates m_BK_1 and
	/// m_kuangPrefab, and BuildSectionUI reads the positions of m_kuang and m_upLine created there.
	/// </summary>
	private void Start () {
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
		
	void Update () {
	}

	protected override void LoadAssetBundle(){
		Font defaultChineseFont;

		defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
		m_BK = p_assetBundle.LoadAsset<GameObject> ("Section2_bg_0");
		m_BK_1 = p_assetBundle.LoadAsset<GameObject> ("Section2_bg_1");
		m_kuangPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_kuang");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_button");
		m_SiZiprefab = p_assetBundle.LoadAsset<GameObject> ("Section2_SZ");
		// Fonts are set on the prefab assets themselves, so every later Instantiate inherits them
		// without per-instance fixes.
		setFont (m_SiZiprefab.transform.Find ("text1"), defaultChineseFont);
		setFont (m_SiZiprefab.transform.Find ("text2"), defaultChineseFont);

		m_WHPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_W");
		setFont (m_WHPrefab.transform.Find ("f"), defaultChineseFont);
		for (int i = 1; i <= 3; i++) {
			setFont (m_WHPrefab.transform.Find ("1").Find ("text"+i), defaultChineseFont);
			setFont (m_WHPrefab.transform.Find ("2").Find ("text"+i), defaultChineseFont);
		}
		setFont (m_WHPrefab.transform.Find ("1").Find ("line").Find ("textD"), defaultChineseFont);
		setFont (m_WHPrefab.transform.Find ("1").Find ("line").Find ("textU"), defaultChineseFont);
		setFont (m_WHPrefab.transform.Find ("2").Find ("line").Find ("textD"), defaultChineseFont);
		setFont (m_WHPrefab.transform.Find ("2").Find ("line").Find ("textU"), defaultChineseFont);
		setFont (m_WHPrefab.transform.Find ("3").Find ("textD"), defaultChineseFont);
		setFont (m_WHPrefab.transform.Find ("3").Find ("textU"), defaultChineseFont);
	}

	/// <summary>
	/// Sets the font and also copies the font's material to the renderer. A TextMesh draws its
	/// glyphs from that material, so changing only the font would keep rendering the old texture.
	/// </summary>
	void setFont(Transform T, Font font){
		T.GetComponent<TextMesh> ().font = font;
		T.GetComponent<MeshRenderer> ().material = font.material;
	}

	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest][];
		m_Num1 = new int[m_maxTest][];
		m_posIndex = new int[m_maxTest][];
		// Generates all problems up front. Redos and retries reuse the stored values.
		for (int i = 0; i < m_maxTest; i++) {
			m_posIndex [i] = new int[4];
			for (int j = 0; j < 4; j++) {
				// Rejection sampling: a draw equal to an earlier one decrements j, so the same
				// position is drawn again. Earlier entries are distinct, so the result is a
				// permutation such as {2,0,3,1}.
				m_posIndex[i][j] = UnityEngine.Random.Range (0, 4);
				for (int k = 0; k < j; k++) {
					if (m_posIndex [i][j] == m_posIndex [i][k])
						j--;
				}
			}

			m_Num [i] = new int[2];
			m_Num1 [i] = new int[2];
			// Random.Range with ints excludes the maximum, so [0] is 2..9 and [1] is 1..[0]-1.
			m_Num [i] [0] = Random.Range (2, 10);
			m_Num [i] [1] = Random.Range (1, m_Num[i][0]);
			// While [1] is a divisor of [0] other than 1, [0] is divided by it and [1] is redrawn.
			// Example: 8 and 4 give [0]=2, then [1]=Range(1,2)=1, and the loop stops. The quotient
			// is at least 2, so the redraw range is never empty.
			while (m_Num[i][0] % m_Num[i][1] == 0 && m_Num[i][1] != 1) {
				m_Num [i][0] = m_Num[i][0] / m_Num[i][1];
				m_Num [i][1] = Random.Range (1, m_Num[i][0]);
			}

			m_Num1[i][0] = Random.Range (1, 10);
			// [0]==1 marks a whole-number divisor [1] in 2..9. Otherwise the same reduction as for
			// the dividend runs.
			if (m_Num1[i][0] == 1) {
				m_Num1[i][1] = Random.Range (2, 10);
			} else {
				m_Num1[i][1] = Random.Range (1, m_Num1[i][0]);
				while (m_Num1[i][0] % m_Num1[i][1] == 0 && m_Num1[i][1] != 1) {
					m_Num1 [i][0] = m_Num1[i][0] / m_Num1[i][1];
					m_Num1[i][1] = Random.Range (1, m_Num1[i][0]);
				}
			}
			// An identical dividend and divisor redraws test i entirely, including its card order.
			if (m_Num [i][0] == m_Num1[i][0] && m_Num[i][1] == m_Num1[i][1]) {
				i--;
			}
		}
		// The background, m_upLine and m_kuang are not parented to m_parent, so they survive every
		// NewTest.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
		m_upLine = Instantiate (m_BK_1);
		m_upLine.transform.position = new Vector3 (0, 5.6f);
		m_kuang = Instantiate (m_kuangPrefab);
		m_kuang.transform.position = new Vector3 (0, -1.5f);
	}

	protected override void BuildSectionUI(){
		// Container for everything built per test, so that NewTest can remove it all with one
		// Destroy.
		m_parent = new GameObject ("Parent");

		// Vertical offset for the whole equation row. It is nonzero only when the divisor is a
		// fraction: 0.5 at level 0 and -0.5 at level 1. With m_kuang at -1.5, the level-0 row sits
		// at -2.0 and the level-1 row at -1.0.
		float y = 0;

		m_text.Add(Instantiate (m_SiZiprefab));
		m_text [0].transform.Find ("text1").GetComponent<TextMesh> ().text = m_Num [m_currentTest][1] + "";
		m_text [0].transform.Find ("text2").GetComponent<TextMesh> ().text = m_Num [m_currentTest][0] + "";

		// Operators and whole numbers are single text nodes cloned from the fraction prefab's
		// "text1" child.
		m_text.Add(Instantiate (m_SiZiprefab.transform.Find ("text1").gameObject));
		m_text [1].GetComponent<TextMesh> ().text = "÷";

		if (m_Num1[m_currentTest][0] == 1) {
			m_text.Add(Instantiate (m_SiZiprefab.transform.Find ("text1").gameObject));
			m_text [2].GetComponent<TextMesh> ().text = "" + m_Num1 [m_currentTest][1];
		} else {
			m_text.Add(Instantiate (m_SiZiprefab));
			m_text [2].transform.Find ("text1").GetComponent<TextMesh> ().text = "" + m_Num1 [m_currentTest][1];
			m_text [2].transform.Find ("text2").GetComponent<TextMesh> ().text = "" + m_Num1 [m_currentTest][0];
			if (m_currentLevel == 0)
				y = 0.5f;
			if (m_currentLevel == 1)
				y = -0.5f;
		}

		m_text.Add(Instantiate (m_SiZiprefab.transform.Find ("text1").gameObject));
		m_text [3].GetComponent<TextMesh> ().text="=";
		m_text.Add(Instantiate (m_SiZiprefab));

		// x = -4 + 1.5i places the five pieces at -4, -2.5, -1, 0.5 and 2.
		for (int i = 0; i < m_text.Count; i++) {
			m_text [i].transform.position = new Vector3 (-4 + 1.5f * i, m_kuang.transform.position.y - y);
			m_text[i].transform.SetParent (m_parent.transform);
		}

		m_WH2 = Instantiate (m_WHPrefab);
		m_WH2.transform.SetParent (m_parent.transform);
		// Level 0 hides the answer's upper text and puts m_WH2 group "1" there, holding m_Num[1]
		// with the divisor. Level 1 does the same with the lower text and group "2". Other levels
		// show the full dividend and place group "3" 1.5 to the right.
		if (m_currentLevel == 0) {
			m_text [4].transform.Find ("line").localScale = new Vector3 (1.8f, 1f);
			m_text [4].transform.Find ("text1").gameObject.SetActive(false);
			m_text [4].transform.Find ("text2").GetComponent<TextMesh> ().text = m_Num [m_currentTest][0] + "";

			m_WH2.transform.position =m_text [4].transform.Find ("text1").position;
			m_WH2.transform.Find ("1").Find ("text1").GetComponent<TextMesh> ().text = m_Num [m_currentTest][1] + "";

			// At this point y is 0 only when the divisor is a whole number, which then goes in
			// text3 rather than in a stacked line.
			if (y == 0) {
				m_WH2.transform.Find ("1").Find ("text3").gameObject.SetActive (true);
				m_WH2.transform.Find ("1").Find ("text3").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest][1] + "";
			} else {
				m_WH2.transform.Find ("1").localPosition = new Vector3 (0, 0.5f);
				m_WH2.transform.Find ("1").Find ("line").gameObject.SetActive (true);
				m_WH2.transform.Find ("1").Find ("line").Find ("textU").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest][1] + "";
				m_WH2.transform.Find ("1").Find ("line").Find ("textD").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest][0] + "";
			}
		} else if (m_currentLevel == 1) {
			m_text [4].transform.Find ("line").localScale = new Vector3 (1.8f, 1f);
			m_text [4].transform.Find ("text1").GetComponent<TextMesh> ().text = m_Num [m_currentTest][1] + "";
			m_text [4].transform.Find ("text2").gameObject.SetActive(false);

			m_WH2.transform.position = m_text [4].transform.Find ("text2").position;
			m_WH2.transform.Find ("2").Find ("text1").GetComponent<TextMesh> ().text = m_Num [m_currentTest][0] + "";

			if (y == 0) {
				m_WH2.transform.Find ("2").Find ("text3").gameObject.SetActive (true);
				m_WH2.transform.Find ("2").Find ("text3").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest][1] + "";
			} else {
				m_WH2.transform.Find ("2").localPosition = new Vector3 (0, -0.5f);
				m_WH2.transform.Find ("2").Find ("line").gameObject.SetActive (true);
				m_WH2.transform.Find ("2").Find ("line").Find ("textU").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest][1] + "";
				m_WH2.transform.Find ("2").Find ("line").Find ("textD").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest][0] + "";
			}
		} else {
			m_text [4].transform.Find ("text1").GetComponent<TextMesh> ().text = m_Num [m_currentTest][1] + "";
			m_text [4].transform.Find ("text2").GetComponent<TextMesh> ().text = m_Num [m_currentTest][0] + "";

			m_WH2.transform.position = new Vector3 (m_text [4].transform.position.x + 1.5f, m_text [4].transform.position.y);
			// Group "3" puts m_Num1[0] above m_Num1[1], the reverse of how the divisor appears in
			// the equation.
			m_WH2.transform.Find ("3").Find ("textU").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest][0] + "";
			m_WH2.transform.Find ("3").Find ("textD").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest][1] + "";
			// A lower value of 1 hides the lower text and the line, and centres the upper value,
			// so it reads as a whole number.
			if (m_Num1 [m_currentTest][1] == 1) {
				m_WH2.transform.Find ("3").Find ("textD").gameObject.SetActive (false);
				m_WH2.transform.Find ("3").Find ("line").gameObject.SetActive (false);
				m_WH2.transform.Find ("3").Find ("textU").localPosition = new Vector3 (0, 0, 0);
			}
			m_WH2.transform.Find ("f").gameObject.SetActive (true);
		}

		// The correct card is named level+1. MouseDown compares this name to judge the pick. Its
		// content is copied from the m_WH2 group, so it matches the target slot exactly.
		m_button.Add(Instantiate(m_buttonPrefab));
		m_button [0].name = ""+(m_currentLevel+1) ;
		GameObject W = Instantiate (m_WH2.transform.Find ((m_currentLevel+1)+"").gameObject);
		W.name = "" + (m_currentLevel+1) ;
		W.transform.position = new Vector3 (m_button[0].transform.position.x, m_button[0].transform.Find("button").position.y-0.2f);
		W.transform.SetParent (m_button[0].transform);
		W.SetActive (true);

		// The three wrong cards are named level-1 ("-1" or "0"), which can never equal level+1.
		if (m_currentLevel<2) {

			int I = m_currentLevel == 0 ? m_Num [m_currentTest] [1] : m_Num [m_currentTest] [0];

			m_button.Add(Instantiate(m_buttonPrefab));
			m_button [1].name = "" + (m_currentLevel-1) ;
			W = Instantiate (m_WHPrefab.transform.Find ((m_currentLevel+1)+"").gameObject);
			W.name = "" + (m_currentLevel-1) ;
			// Card 1 keeps the divisor as shown and changes only the operator: "×" at level 0 and
			// "÷" at level 1. Cards 2 and 3 use the inverted divisor, with "×" and "÷"
			// respectively.
			W.transform.Find ("text2").GetComponent<TextMesh> ().text = m_currentLevel == 0 ? "×" : "÷" ;
			W.transform.Find ("text1").GetComponent<TextMesh> ().text = "" + I;
			if (y == 0) {
				W.transform.Find ("text3").gameObject.SetActive (true);
				W.transform.Find ("text3").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [1] + "";
			} else {
				W.transform.localPosition = new Vector3 (0, 0.5f);
				W.transform.Find ("line").gameObject.SetActive (true);
				W.transform.Find ("line").Find ("textU").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [1] + "";
				W.transform.Find ("line").Find ("textD").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [0] + "";
			}
			W.transform.position = new Vector3 (m_button[1].transform.position.x, m_button[1].transform.Find("button").position.y-0.2f);
			W.transform.SetParent (m_button[1].transform);
			W.SetActive (true);

			m_button.Add(Instantiate(m_buttonPrefab));
			m_button [2].name = "" + (m_currentLevel-1) ;
			W = Instantiate (m_WHPrefab.transform.Find ((m_currentLevel+1)+"").gameObject);
			W.name = "" + (m_currentLevel-1) ;
			W.transform.Find ("text2").GetComponent<TextMesh> ().text = "×" ;
			W.transform.Find ("text1").GetComponent<TextMesh> ().text = ""+I;
			// m_Num1[1]==1 means the inverted divisor is the whole number m_Num1[0].
			if (m_Num1 [m_currentTest] [1] == 1) {
				W.transform.Find ("text3").gameObject.SetActive (true);
				W.transform.Find ("text3").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [0] + "";
			}else{
				W.transform.localPosition = new Vector3 (0, 0.5f);
				W.transform.Find ("line").gameObject.SetActive (true);
				W.transform.Find ("line").Find ("textU").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [0] + "";
				W.transform.Find ("line").Find ("textD").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [1] + "";
			}
			W.transform.position = new Vector3 (m_button[2].transform.position.x, m_button[2].transform.Find("button").position.y-0.2f);
			W.transform.SetParent (m_button[2].transform);
			W.SetActive (true);

			m_button.Add(Instantiate(m_buttonPrefab));
			m_button [3].name = "" + (m_currentLevel-1) ;
			W = Instantiate (m_WHPrefab.transform.Find ((m_currentLevel+1)+"").gameObject);
			W.name = "" + (m_currentLevel-1) ;
			W.transform.Find ("text2").GetComponent<TextMesh> ().text = "÷" ;
			W.transform.Find ("text1").GetComponent<TextMesh> ().text = ""+I;
			if (m_Num1 [m_currentTest] [1] == 1) {
				W.transform.Find ("text3").gameObject.SetActive (true);
				W.transform.Find ("text3").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [0] + "";
			}else{
				W.transform.localPosition = new Vector3 (0, 0.5f);
				W.transform.Find ("line").gameObject.SetActive (true);
				W.transform.Find ("line").Find ("textU").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [0] + "";
				W.transform.Find ("line").Find ("textD").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [1] + "";
			}
			W.transform.position = new Vector3 (m_button[3].transform.position.x, m_button[3].transform.Find("button").position.y-0.2f);
			W.transform.SetParent (m_button[3].transform);
			W.SetActive (true);
		} else {
			m_button.Add(Instantiate(m_buttonPrefab));
			m_button [1].name = "" + (m_currentLevel-1) ;
			W = Instantiate (m_WHPrefab.transform.Find ((m_currentLevel+1)+"").gameObject);
			W.name = "" + (m_currentLevel-1) ;
			W.transform.Find ("textU").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [1] + "";
			W.transform.Find ("textD").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [0] + "";
			// An m_Num1[0] of 1 hides the lower text and the line, leaving the divisor as a whole
			// number.
			if (m_Num1 [m_currentTest] [0] == 1) {
				W.transform.Find ("textD").gameObject.SetActive (false);
				W.transform.Find ("line").gameObject.SetActive (false);
				W.transform.Find ("textU").localPosition = new Vector3 (0, 0, 0);
			}
			W.transform.position = new Vector3 (m_button[1].transform.position.x, m_button[1].transform.Find("button").position.y-0.2f);
			W.transform.SetParent (m_button[1].transform);
			W.SetActive (true);

			m_button.Add(Instantiate(m_buttonPrefab));
			m_button [2].name = "" + (m_currentLevel-1) ;
			W = Instantiate (m_WHPrefab.transform.Find ((m_currentLevel+1)+"").gameObject);
			W.name = "" + (m_currentLevel-1) ;
			W.transform.Find ("textU").GetComponent<TextMesh> ().text = m_Num [m_currentTest] [1] + "";
			W.transform.Find ("textD").GetComponent<TextMesh> ().text = m_Num [m_currentTest] [0] + "";
			if (m_Num [m_currentTest] [0] == 1) {
				W.transform.Find ("textD").gameObject.SetActive (false);
				W.transform.Find ("line").gameObject.SetActive (false);
				W.transform.Find ("textU").localPosition = new Vector3 (0, 0, 0);
			}
			W.transform.position = new Vector3 (m_button[2].transform.position.x, m_button[2].transform.Find("button").position.y-0.2f);
			W.transform.SetParent (m_button[2].transform);
			W.SetActive (true);

			m_button.Add(Instantiate(m_buttonPrefab));
			m_button [3].name = "" + (m_currentLevel-1) ;
			W = Instantiate (m_WHPrefab.transform.Find ((m_currentLevel+1)+"").gameObject);
			W.name = "" + (m_currentLevel-1) ;
			W.transform.Find ("textU").GetComponent<TextMesh> ().text = m_Num [m_currentTest] [0] + "";
			W.transform.Find ("textD").GetComponent<TextMesh> ().text = m_Num [m_currentTest] [1] + "";
			if (m_Num [m_currentTest] [1] == 1) {
				W.transform.Find ("textD").gameObject.SetActive (false);
				W.transform.Find ("line").gameObject.SetActive (false);
				W.transform.Find ("textU").localPosition = new Vector3 (0, 0, 0);
			}
			W.transform.position = new Vector3 (m_button[3].transform.position.x, m_button[3].transform.Find("button").position.y-0.2f);
			W.transform.SetParent (m_button[3].transform);
			W.SetActive (true);
		}

		// Tints the target group inside m_WH2 green. Its child structure differs at level 2, hence
		// the two branches.
		W = m_WH2.transform.Find((m_currentLevel+1)+"").gameObject;
		if(m_currentLevel < 2){
			W.transform.Find ("text1").GetComponent<TextMesh> ().color = new Color32 (0, 150, 0, 255);
			W.transform.Find ("text2").GetComponent<TextMesh> ().color = new Color32 (0, 150, 0, 255);
			W.transform.Find ("text3").GetComponent<TextMesh> ().color = new Color32 (0, 150, 0, 255);
			W.transform.Find ("line").GetComponent<SpriteRenderer> ().color = new Color32 (0, 150, 0, 255);
			W.transform.Find ("line").Find ("textD").GetComponent<TextMesh> ().color = new Color32 (0, 150, 0, 255);
			W.transform.Find ("line").Find ("textU").GetComponent<TextMesh> ().color = new Color32 (0, 150, 0, 255);
		}else{
			W.transform.Find ("line").GetComponent<SpriteRenderer> ().color = new Color32 (0, 150, 0, 255);
			W.transform.Find ("textD").GetComponent<TextMesh> ().color = new Color32 (0, 150, 0, 255);
			W.transform.Find ("textU").GetComponent<TextMesh> ().color = new Color32 (0, 150, 0, 255);
		}


		// Input stays locked until MoveButton finishes.
		m_duringAnimation = true;
		for (int i = 0; i < m_button.Count; i++) {
			// Cards start 15 units right of their final slot. Slot p ends at -5.4 + 3.6p, giving
			// -5.4, -1.8, 1.8 and 5.4.
			m_button [i].transform.position = new Vector3 (-5.4f + m_posIndex [m_currentTest] [i] * 3.6f+15, m_upLine.transform.Find("line").position.y);
			// The collider and OnMouseAction go on the "button" child. The sender in MouseActions
			// is therefore that child, and its parent is the card root.
			m_button [i].transform.Find ("button").gameObject.AddComponent<BoxCollider2D> ();
			m_button [i].transform.Find ("button").gameObject.AddComponent<OnMouseAction> ();
			m_button [i].transform.SetParent (m_parent.transform);
		}
		StartCoroutine (MoveButton ());
		m_currentTestIsCorrect = true;

		p_player.transform.localScale = new Vector3 (0.6f,0.6f, 0);
		p_player.transform.position = new Vector3 (-9,-4.2f,0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	/// <summary>
	/// Slides the cards 15 units left over 2 s while rocking them to 10°, 0°, -10° and 0° in 0.5 s
	/// steps. The four waits also total 2 s, so input unlocks when the cards arrive.
	/// </summary>
	IEnumerator MoveButton(){
		for (int i = 0; i < m_button.Count; i++) {
			iTween.MoveTo (m_button[i], iTween.Hash ("x", m_button[i].transform.position.x-15, "easeType", "linear",  "time", 2));
			iTween.RotateTo (m_button[i], iTween.Hash ("z", 10f, "easeType", "linear", "time", 0.5f));
		}
		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < m_button.Count; i++) {
			iTween.RotateTo (m_button[i], iTween.Hash ("z", 0f, "easeType", "linear", "time", 0.5f));
		}
		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < m_button.Count; i++) {
			iTween.RotateTo (m_button[i], iTween.Hash ("z", -10f, "easeType", "linear", "time", 0.5f));
		}
		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < m_button.Count; i++) {
			iTween.RotateTo (m_button[i], iTween.Hash ("z", 0f, "easeType", "linear", "time", 0.5f));
		}
		yield return new WaitForSeconds (0.5f);
		m_duringAnimation = false;
	}

	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation)
			return;
		base.MouseActions (sender, eventString);

		if (p_blocked) {
			return;
		}

		// Redo is checked before the status-bar filter below returns early.
		if (sender == p_redo && eventString  == "down" ) {
			RedoCurrentTest ();
		}

		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		// On tablets, a press highlights the target and clears any earlier highlight. Leaving the
		// highlighted object clears it, and a release after a highlight picks the object under the
		// release.
		if (ResourceManager.Instance.isTablet) {
			if (eventString == "down") {
				if (m_iosClickObj)
					MouseExit (m_iosClickObj);
				m_iosClickObj = sender;
				MouseEnter (sender);
			}
			if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj) {
				MouseExit (sender);
				m_iosClickObj = null;
			}
			if (eventString == "up" && m_iosClickObj) {
				MouseDown (sender);
				m_iosClickObj = null;
			}
		} else {
			// With a mouse, hover shows the highlight and a press picks immediately.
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
	/// Keeps only the chosen card. The others fade to transparent and leave the list, and i--
	/// compensates for the index shift. Faded cards stay under m_parent until NewTest.
	/// </summary>
	void MouseDown(GameObject sender){
		MouseExit (sender);
		m_duringAnimation = true;
		for (int i = 0; i < m_button.Count; i++) {
			if (sender.transform.parent.gameObject != m_button[i]) {
				iTween.ColorTo (m_button [i], iTween.Hash ("a", 0f, "easeType", "linear", "time", 0.5));
				m_button.Remove (m_button [i]);
				i--;
			}
		}
		m_WH2.transform.Find ((m_currentLevel+1)+"").gameObject.SetActive (true);
		m_WH2.GetComponent<SpriteRenderer> ().enabled = false;
		// The pick is correct when the card root's name equals level+1.
		if ((m_currentLevel + 1) + "" == sender.transform.parent.gameObject.name) {
			m_currentTestIsCorrect = true;
		}else{
			m_currentTestIsCorrect = false;
		}
		// Judge gets the card's content child, found by the root's name because each content copy
		// was given the same name.
		StartCoroutine (Judge (sender.transform.parent.Find(sender.transform.parent.gameObject.name).gameObject));
	}

	void MouseEnter(GameObject sender) {
		sender.transform.Find ("enter").gameObject.SetActive (true);
	}

	void MouseExit(GameObject sender) {
		sender.transform.Find ("enter").gameObject.SetActive (false);
	}

	/// <summary>
	/// Rebuilds with m_currentTest unchanged, so after a failure or a redo the same problem appears
	/// again.
	/// </summary>
	protected override void NewTest(){
		Destroy (m_parent);
		m_button.Clear ();
		m_text.Clear ();
		m_duringAnimation = false;
		BuildSectionUI ();
	}

	void RedoCurrentTest(){
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}
		// A redo counts the current problem as not answered correctly.
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	/// <summary>
	/// A success advances the problem count and reports progress. For example, after the third
	/// success the percentage is 3/7 ≈ 0.43. A failure leaves m_currentTest as it is.
	/// </summary>
	void Finish () {
		p_player.SetActive (true);
		if (m_currentTestIsCorrect == true) {
			m_currentTest++;
			float percentage = (float)(m_currentTest) / m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (percentage);
		} else {
			
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	IEnumerator Judge(GameObject sender){
		// The last element is always the "line" sprite and the rest are TextMesh objects. The
		// loops below depend on that order.
		List <GameObject> Error = new List<GameObject>();
		if (m_currentLevel < 2) {
			Error.Add (sender.transform.Find ("text1").gameObject);
			Error.Add (sender.transform.Find ("text2").gameObject);
			Error.Add (sender.transform.Find ("text3").gameObject);
			Error.Add (sender.transform.Find ("line").Find ("textU").gameObject);
			Error.Add (sender.transform.Find ("line").Find ("textD").gameObject);
			Error.Add (sender.transform.Find ("line").gameObject);
		} else {
			Error.Add (sender.transform.Find ("textU").gameObject);
			Error.Add (sender.transform.Find ("textD").gameObject);
			Error.Add (sender.transform.Find ("line").gameObject);
		}

		// Raises the card's parts to sorting order 10 so the moving card draws above the equation.
		// Texts get a fresh SetSortingOrder component rather than a changed one.
		for (int j = 0; j < Error.Count; j++) {
			if (j == Error.Count - 1) {
				Error [j].GetComponent<SpriteRenderer> ().sortingOrder = 10;
			} else {
				Destroy (Error [j].GetComponent<SetSortingOrder> ());
				Error [j].AddComponent<SetSortingOrder> ().sortingOrder = 10;
			}
		}

		yield return new WaitForSeconds (0.5f);
		// Moves the card onto the target group in m_WH2 over 1 s. The 1.1 s wait lets it land
		// first.
		iTween.MoveTo (sender,iTween.Hash ("x", m_WH2.transform.Find(m_currentLevel+1+"").position.x, "y", m_WH2.transform.Find(m_currentLevel+1+"").position.y, "easeType", "linear",  "time", 1));
		yield return new WaitForSeconds (1.1f);
		// A wrong card flashes black and red three times, 0.2 s per cycle, and ends red. It then
		// drops to y -4.75, and the beacon is placed just left of it.
		if (m_currentTestIsCorrect == false) {
			for (int i = 0; i < 3; i++) {
				for (int j = 0; j < Error.Count; j++) {
					if (j == Error.Count - 1) {
						Error [j].GetComponent<SpriteRenderer> ().color = Color.black;
					} else {
						Error [j].GetComponent<TextMesh> ().color = Color.black;
					}
				}
				yield return new WaitForSeconds (0.1f);
				for (int j = 0; j < Error.Count; j++) {
					if (j == Error.Count - 1) {
						Error [j].GetComponent<SpriteRenderer> ().color = Color.red;
					} else {
						Error [j].GetComponent<TextMesh> ().color = Color.red;
					}
				}
				yield return new WaitForSeconds (0.1f);
			}
			iTween.MoveTo (sender,iTween.Hash ("y", -4.75f, "easeType", "linear",  "time", 1));
			p_beaconMiddle.transform.position = new Vector3 (sender.transform.position.x-0.5f, 0);
			yield return new WaitForSeconds (1f);
		}
		Finish ();
	}
}
