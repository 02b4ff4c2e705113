/*
 * Runs a multiplication-law exercise. The player fills the blank slots of an expression by picking
 * number tiles (and, in one level 3 variant, an operator tile). A reference expression then slides
 * over the player's answer to show whether it matches. Start loads prefabs, generates seven tests
 * of random two-digit numbers with shuffled tile positions, fixes fonts and builds the first test.
 * Each click or tap that MouseActions accepts starts MoveNum, which fills one blank per pick and,
 * after the last pick, builds the reference, compares strings, animates the result and calls
 * Finish to report to the base SectionManager. NewTest tears the UI down and rebuilds it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MultiplicationLawManager : SectionManager {
	
	/// <summary>
	/// Live instances that BuildSectionUI creates and NewTest destroys; m_description is not built
	/// at level 3, where BuildSectionUI skips it.
	/// </summary>
	private GameObject m_description;
	private GameObject m_expression;
	private GameObject m_choice;
	private GameObject m_arrow;
	/// <summary>
	/// Reference copy of the expression that holds the expected answers; MoveNum builds it after
	/// the last pick and compares the player's slots against it.
	/// </summary>
	private GameObject m_tempExpression;
	/// <summary>
	/// Assets loaded by name from p_assetBundle; LoadFont edits the text prefabs in place, so every
	/// later Instantiate inherits the font and sign changes.
	/// </summary>
	private Sprite m_BGPrefab;
	private GameObject m_descriptionPrefab;
	private GameObject m_expressionPrefab;
	private GameObject m_choicePrefab;
	private GameObject m_arrowPrefab;
	/// <summary>
	/// Choice tile instances, added in child-name order "0" to "3", so list index i is the tile
	/// named i; cleared and refilled on every rebuild.
	/// </summary>
	private List<GameObject> m_choiceList = new List<GameObject>();
	/// <summary>
	/// Holds the two reference clones built at level 1 (or level 3 variant 1), so the one matching
	/// the player's order can be chosen.
	/// </summary>
	private List<GameObject> m_tempExpressionList = new List<GameObject>();
	
	/// <summary>
	/// Tests per session; sizes every per-test array and is the denominator of the progress
	/// fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Index of the test whose numbers BuildSectionUI and MoveNum read; only a correct answer in
	/// Finish advances it.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores all input. It is set at each pick and cleared after the
	/// first pick's animation (and after variant 4's second pick); after the final pick it stays
	/// set until NewTest clears it.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// While true, redo and the return, info and gold buttons are ignored; it is set and cleared
	/// together with m_duringAnimation.
	/// </summary>
	private bool m_controlRedo;
	
	/// <summary>
	/// Per-test numbers from 10 to 99, distinct within a test, one for each choice tile "0" to "3"
	/// (tile texts are remapped at level 3 variant 4).
	/// </summary>
	private int[] m_num0;
	private int[] m_num1;
	private int[] m_num2;
	private int[] m_num3;
	/// <summary>
	/// Per-test list of the four choice slot positions in random order; element i is where tile i
	/// is placed.
	/// </summary>
	private List<Vector3>[] m_pos;
	/// <summary>
	/// Per-test value 0 to 9 whose parity decides which level 1 reference clone holds the swapped
	/// order.
	/// </summary>
	private int[] m_random;
	/// <summary>
	/// Per-test level 3 variant, read as value % 5: 0 follows the level 0 branches, 1 the level 1
	/// branches, 3 the level 2 branches, and 2 and 4 have their own. InitGameVariables sets every
	/// entry to 3.
	/// </summary>
	private int[] m_randomLv3;
	/// <summary>
	/// Count of picks made in the current test (1 after the first); it decides which blank the next
	/// tile flies to, and NewTest resets it to 0.
	/// </summary>
	private int m_index;
	/// <summary>
	/// On tablets, the tile pressed down and not yet dragged off; a release on a tile counts as a
	/// pick only while this is set.
	/// </summary>
	private GameObject m_iosObj;

	public MultiplicationLawManager() { }
	
	/// <summary>
	/// Call order is required: InitGameVariables needs m_choicePrefab from LoadAssetBundle,
	/// LoadFont reads m_currentLevel and m_randomLv3 from InitGameVariables, and BuildSectionUI
	/// needs all of these plus m_currentTest.
	/// </summary>
	private void Start() {
		base.BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		LoadFont();
		BuildSectionUI();
	}

	private void Update() { }

	/// <summary>
	/// Fills the sprite and prefab fields by asset name; this must run before InitGameVariables and
	/// LoadFont, which read the prefabs.
	/// </summary>
	protected override void LoadAssetBundle() {
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section1");
		m_descriptionPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Description");
		m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Expression");
		m_choicePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Choice");
		m_arrowPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Arrow");
	}

	/// <summary>
	/// Applies the default Chinese font and its material to every TextMesh in the description,
	/// choice and expression prefabs. Children are looked up as "0", "1" and so on up to
	/// childCount, so their names must be consecutive integers. The MeshRenderer material has to be
	/// the font's material for the TextMesh to render that font's glyphs.
	/// </summary>
	protected void LoadFont() {
		Font m_font = ResourceManager.Instance.defaultChineseFont;
		for (int i = 0; i < m_descriptionPrefab.transform.childCount; i++) {
			m_descriptionPrefab.transform.Find(i.ToString()).GetComponent<TextMesh>().font = m_font;	
			m_descriptionPrefab.transform.Find(i.ToString()).GetComponent<MeshRenderer>().material = m_font.material;	
		}
		for (int i = 0; i < m_choicePrefab.transform.childCount; i++) {
			m_choicePrefab.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().font = m_font;
			m_choicePrefab.transform.Find(i.ToString() + "/Num").GetComponent<MeshRenderer>().material = m_font.material;	
		}
		for (int i = 0; i < m_expressionPrefab.transform.childCount; i++) {
			for (int j = 0; j < m_expressionPrefab.transform.Find(i.ToString() + "/Num").childCount; j++) {
				m_expressionPrefab.transform.Find(i.ToString() + "/Num/" + j.ToString()).GetComponent<TextMesh>().font = m_font;
				m_expressionPrefab.transform.Find(i.ToString() + "/Num/" + j.ToString()).GetComponent<MeshRenderer>().material = m_font.material;	
			}
			for (int j = 0; j < m_expressionPrefab.transform.Find(i.ToString() + "/Sign").childCount; j++) {
				// Outside level 2 (and level 3 variant 3), each "+" in the expression templates
				// becomes "×". Because the prefab itself is edited, every later expression
				// inherits the change. LoadFont runs once from Start, so at level 3 only test 0's
				// variant decides this.
				if (m_currentLevel < 2 || (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 != 3)) {
					if (m_expressionPrefab.transform.Find(i.ToString() + "/Sign/" + j.ToString()).GetComponent<TextMesh>().text == "+") {
						m_expressionPrefab.transform.Find(i.ToString() + "/Sign/" + j.ToString()).GetComponent<TextMesh>().text = "×";
					}
				}
				m_expressionPrefab.transform.Find(i.ToString() + "/Sign/" + j.ToString()).GetComponent<TextMesh>().font = m_font;
				m_expressionPrefab.transform.Find(i.ToString() + "/Sign/" + j.ToString()).GetComponent<MeshRenderer>().material = m_font.material;	
			}
		}
	}
	
	/// <summary>
	/// Builds all per-test data up front, so redoing a test shows the same numbers and tile layout.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_num0 = new int[m_maxTest];
		m_num1 = new int[m_maxTest];
		m_num2 = new int[m_maxTest];
		m_num3 = new int[m_maxTest];
		m_pos = new List<Vector3>[m_maxTest];
		m_random = new int[m_maxTest];
		m_randomLv3 = new int[m_maxTest];
		Vector3 temp = new Vector3();
		for (int i = 0; i < m_maxTest; i++) {
			m_pos[i] = new List<Vector3>();
			// Random.Range with ints excludes the upper bound, so every number is two-digit, 10
			// through 99.
			m_num0[i] = Random.Range(10, 100);
			m_num1[i] = Random.Range(10, 100); 
			m_num2[i] = Random.Range(10, 100); 
			m_num3[i] = Random.Range(10, 100);
			// Values 0 to 9; only their parity is used, at level 1.
			m_random[i] = Random.Range(0, 10);
			// Every test gets variant 3, so level 3 tests use the level 2 template and branches.
			m_randomLv3[i] = 3;
			// Draws random choice children "0" to "3" until one has an unused position, which
			// builds a random order of the four positions, e.g. [pos2, pos0, pos3, pos1]. This
			// relies on the four child positions being different.
			for (int j = 0; j < 4; j++) {
				temp = m_choicePrefab.transform.Find(Random.Range(0, 4).ToString()).position;
				while (m_pos[i].Contains(temp)) {
					temp = m_choicePrefab.transform.Find(Random.Range(0, 4).ToString()).position;
				}
				m_pos[i].Add(temp);
			}
			// If any two numbers coincide, i-- repeats this test index; the next pass gives
			// m_pos[i] a fresh list, so the discarded positions do not pile up.
			if (m_num0[i] == m_num1[i] || m_num0[i] == m_num2[i] || m_num0[i] == m_num3[i] || 
				m_num1[i] == m_num2[i] || m_num1[i] == m_num3[i] || m_num2[i] == m_num3[i] || 
				(m_currentLevel == 3 && m_randomLv3[i] % 5 == 4 && m_num0[0] - m_num1[0] - m_num2[0] < 0)) {
				i--;
			}
		}
	}

	/// <summary>
	/// Builds the whole UI for test m_currentTest; it is called from Start and again by NewTest for
	/// redo or the next test.
	/// </summary>
	protected override void BuildSectionUI() {
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		// Keeps the player's x and fixes its height for this section.
		p_player.transform.position = new Vector3(p_player.transform.position.x, -3.9f, 0.0f);
		if (m_currentLevel < 3) {
			m_description = Instantiate(m_descriptionPrefab);
			m_description.name = "Description";
			// Description children are named by level; only the current level's child is shown,
			// and levels 0 and 1 get the commutative and associative law formula text.
			m_description.transform.Find(m_currentLevel.ToString()).gameObject.SetActive(true);
			if (m_currentLevel == 0) {
				m_description.transform.Find("0").GetComponent<TextMesh>().text = "乘法交换律: a × b = b × a";
			} else if (m_currentLevel == 1) {
				m_description.transform.Find("1").GetComponent<TextMesh>().text = "乘法结合律:(a×b)×c=a×(b×c)";
			}
		}
		// Chooses the expression template child: 0 for level 0 and the default, 1 for level 1 or
		// variant 1, 4 for level 2 or variant 3, 2 for variant 2, 5 for variant 4.
		int m_temp = 0;
		if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 1)) {
			m_temp = 1;
		} else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 3)) {
			m_temp = 4;
		} else if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 2) {
			m_temp = 2;
		} else if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 4) {
			m_temp = 5;
		}
		m_expression = Instantiate(m_expressionPrefab.transform.Find(m_temp.ToString()).gameObject);
		m_expression.name = "Expression";
		// The branches below fill fixed slots per template. The blanks MoveNum fills are Num/2–3
		// at level 0, Num/4–5 at levels 1 and 2, Num/5–6 at variant 2, and Num/3, Sign/5 and Num/5
		// at variant 4, where Num/3 is set here and overwritten by the first pick.
		m_expression.transform.Find("Num/0").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
		m_expression.transform.Find("Num/1").GetComponent<TextMesh>().text = m_num1[m_currentTest].ToString();
		// For example, level 1 with numbers 23, 45, 67 gives Num/0 to Num/3 the values 23, 45, 67,
		// 23.
		if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 1)) {
			m_expression.transform.Find("Num/2").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
			m_expression.transform.Find("Num/3").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
		} else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 3)) {
			m_expression.transform.Find("Num/2").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
			m_expression.transform.Find("Num/3").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
			m_expression.transform.Find("Num/6").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
		} else if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 2) {
			m_expression.transform.Find("Num/2").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
			m_expression.transform.Find("Num/3").GetComponent<TextMesh>().text = m_num3[m_currentTest].ToString();
			m_expression.transform.Find("Num/4").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
			m_expression.transform.Find("Num/7").GetComponent<TextMesh>().text = m_num3[m_currentTest].ToString();
		} else if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 4) {
			m_expression.transform.Find("Num/2").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
			m_expression.transform.Find("Num/3").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
			m_expression.transform.Find("Num/4").GetComponent<TextMesh>().text = m_num1[m_currentTest].ToString();
		}

		// The tiles keep their values bound to their names "0" to "3"; only their on-screen
		// positions are shuffled.
		m_choice = Instantiate(m_choicePrefab);
		m_choice.name = "Choice";
		// Child i goes to m_pos[m_currentTest][i].
		for (int i = 0; i < m_choice.transform.childCount; i++) {
			m_choiceList.Add(m_choice.transform.Find(i.ToString()).gameObject);
			m_choice.transform.Find(i.ToString()).position = m_pos[m_currentTest][i];
		}
		m_choice.transform.Find("0/Num").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
		m_choice.transform.Find("1/Num").GetComponent<TextMesh>().text = m_num1[m_currentTest].ToString();
		m_choice.transform.Find("2/Num").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
		m_choice.transform.Find("3/Num").GetComponent<TextMesh>().text = m_num3[m_currentTest].ToString();
		// Variant 4 offers two numbers and two operators; the operator tiles stay inert until
		// MoveNum enables them after the first number is placed.
		if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 4) {
			m_choice.transform.Find("0/Num").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
			m_choice.transform.Find("1/Num").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
			m_choice.transform.Find("2/Num").GetComponent<TextMesh>().text = "×";
			m_choice.transform.Find("3/Num").GetComponent<TextMesh>().text = "÷";
			m_choice.transform.Find("2").GetComponent<BoxCollider2D>().enabled = false;
			m_choice.transform.Find("3").GetComponent<BoxCollider2D>().enabled = false;
			m_choice.transform.Find("2").GetComponent<OnMouseAction>().enabled = false;
			m_choice.transform.Find("3").GetComponent<OnMouseAction>().enabled = false;
		} 
		// Each arrow starts at alpha 0 so MoveNum's iTween.ColorTo on the arrow can fade it in.
		// Level 1 swaps to child "1" with its two sub-arrows, and the other layouts shift child
		// "0" to a per-template x.
		m_arrow = Instantiate(m_arrowPrefab);
		m_arrow.name = "Arrow";
		if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 0)) {
			m_arrow.transform.Find("0").GetComponent<SpriteRenderer>().material.color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
		} else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 1)) {
			m_arrow.transform.Find("0").gameObject.SetActive(false);
			m_arrow.transform.Find("1").gameObject.gameObject.SetActive(true);
			m_arrow.transform.Find("1").GetComponent<SpriteRenderer>().material.color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
			m_arrow.transform.Find("1/0").GetComponent<SpriteRenderer>().material.color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
			m_arrow.transform.Find("1/1").GetComponent<SpriteRenderer>().material.color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
		} else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 3)) {
			m_arrow.transform.Find("0").GetComponent<SpriteRenderer>().material.color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
			m_arrow.transform.Find("0").position = new Vector3(-2.9f, m_arrow.transform.Find("0").position.y, 0.0f);
		} else if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 2) {
			m_arrow.transform.Find("0").GetComponent<SpriteRenderer>().material.color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
			m_arrow.transform.Find("0").position = new Vector3(-3.6f, m_arrow.transform.Find("0").position.y, 0.0f);
		} else if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 4) {
			m_arrow.transform.Find("0").GetComponent<SpriteRenderer>().material.color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
			m_arrow.transform.Find("0").position = new Vector3(-2.75f, m_arrow.transform.Find("0").position.y, 0.0f);
		}
	}

	/// <summary>
	/// Handles input for the common buttons through the base class and for the choice tiles here. A
	/// desktop press, or a tablet press followed by a release, turns into one pick.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
    	// While m_duringAnimation is set, input returns before base.MouseActions, so even the
    	// common buttons do nothing. While only m_controlRedo is set, just the return, info and
    	// gold buttons are dropped here.
    	if (m_duringAnimation) { return; }
    	if (m_controlRedo) {
    		if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
    			return;
    		}
    	}
		base.MouseActions(sender, eventString);
		if (p_blocked) { return; }
		// Redo acts on press and is ignored while a pick is locked in.
		if (sender == p_redo) {
			if (eventString == "down") {
				if (!m_controlRedo) {
					RedoCurrentTest();
				}
			}
		}
		// Several independent checks run for each tile, so one event can both update the highlight
		// and make a pick.
		for (int i = 0; i < m_choiceList.Count; i++) {
			if (sender == m_choiceList[i]) {
				if (eventString == "enter") {
					// On desktop, hovering shows the tile's Enter highlight; on tablets the
					// highlight follows the press instead.
					if (!ResourceManager.Instance.isTablet) {
						m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
					}
				}
			}
			if (sender == m_choiceList[i]) {
				if (eventString == "exit") {
					m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);
					// On a tablet, dragging off the pressed tile forgets it, so a later release
					// does not count as a pick.
					if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
						m_iosObj = null;
					}
				}
			}
			// On a tablet, pressing a tile highlights it and remembers it for the release check.
			if (ResourceManager.Instance.isTablet && sender == m_choiceList[i]) {
				if (eventString == "down") {
					m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
					m_iosObj = sender;
				}
			}
			// A desktop press picks the tile; a tablet release picks it only while a pressed tile
			// is remembered. A pick locks input, bumps m_index (1, 2, and 3 for variant 4's third
			// pick) and passes the tile's index to MoveNum.
			if ((!ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "down") ||
				(ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "up" && m_iosObj)) {
				m_duringAnimation = true;
				m_controlRedo = true;
				if (ResourceManager.Instance.isTablet) {
					m_iosObj = null;
				}
				m_index++;
				StartCoroutine(MoveNum(i));
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the same test, because m_currentTest is unchanged, so the same numbers and tile
	/// positions return.
	/// </summary>
	private void RedoCurrentTest() {
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Destroys every object of the current test, clears the lists that referenced them and
	/// rebuilds from m_currentTest. Only then does it unlock input and reset m_index, so the next
	/// pick counts as the first.
	/// </summary>
	protected override void NewTest() {
		Destroy(m_description);
		Destroy(m_expression);
		Destroy(m_tempExpression);
		Destroy(m_choice);
		Destroy(m_arrow);
		// The level 1 clones live only in this list; m_tempExpression may point at one of them.
		for (int i = 0; i < m_tempExpressionList.Count; i++) {
			Destroy(m_tempExpressionList[i]);
		}
		m_choiceList.Clear();
		m_tempExpressionList.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
		m_controlRedo = false;
		m_index = 0;
	}
	
	/// <summary>
	/// Forwards to the base failure handler; Finish calls it on a wrong answer.
	/// </summary>
	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Reports the outcome stored in m_currentTestIsCorrect to the base class.
	/// </summary>
	private void Finish() {
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// The cast avoids integer division; after the third correct test this gives 3/7, about
			// 0.43.
			float m_progress = (float)m_currentTest/(float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(m_progress);
		} else {
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second, then calls base.OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1.0f);
		base.OnTestFinished();
	}

	/// <summary>
	/// Animates tile m_temp into the next blank. Depending on m_index it either prepares the next
	/// pick or, after the last pick, checks the answer against a reference expression. m_temp0 and
	/// m_temp1 are the slot indices of the blanks being filled.
	/// </summary>
	private IEnumerator MoveNum(int m_temp) {
		int m_temp0 = 0;
		int m_temp1 = 0;
		// Blank slot indices: 2 and 3 at level 0; 4 and 5 at levels 1 and 2; 5 and 6 at variant 2;
		// at variant 4, Num/3 (index 3), then Sign/5 and Num/5 (both index 5).
		if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 0)) {
			m_temp0 = 2;
			m_temp1 = 3;
		} else if (m_currentLevel == 1 || m_currentLevel == 2 || 
			(m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 1) || 
			(m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 3)) {
			m_temp0 = 4;
			m_temp1 = 5;
		} else if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 2) {
			m_temp0 = 5;
			m_temp1 = 6;
		} else if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 4) {
			m_temp0 = 3;
			m_temp1 = 5;
		}
		// Hides the tile's sprite, highlight and input so it cannot be picked again; the
		// SpriteRenderer's enabled flag later tells which tiles are unused.
		m_choiceList[m_temp].GetComponent<SpriteRenderer>().enabled = false;
		m_choiceList[m_temp].transform.Find("Enter").gameObject.SetActive(false);
		m_choiceList[m_temp].GetComponent<BoxCollider2D>().enabled = false;
		m_choiceList[m_temp].GetComponent<OnMouseAction>().enabled = false;
		// At level 0 the first pick (m_index 1) flies to Num/2 and the second to Num/3; at levels
		// 1 and 2 the offset 3 gives Num/4 then Num/5, and at variant 2 the offset 4 gives Num/5
		// then Num/6.
		if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 0)) {
			iTween.MoveTo(m_choiceList[m_temp], iTween.Hash("position", m_expression.transform.Find("Num/" + (m_index + 1).ToString()).position, "time", 0.8f, "EaseType", "linear"));
		} else if (m_currentLevel == 1 || m_currentLevel == 2 || 
			(m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 1) || 
			(m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 3)) {
			iTween.MoveTo(m_choiceList[m_temp], iTween.Hash("position", m_expression.transform.Find("Num/" + (m_index + 3).ToString()).position, "time", 0.8f, "EaseType", "linear"));
		} else if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 2) {
			iTween.MoveTo(m_choiceList[m_temp], iTween.Hash("position", m_expression.transform.Find("Num/" + (m_index + 4).ToString()).position, "time", 0.8f, "EaseType", "linear"));
		} else if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 4) {
			// Variant 4 has three picks: number to Num/3, operator to Sign/5, number to Num/5.
			if (m_index == 1) {
				iTween.MoveTo(m_choiceList[m_temp], iTween.Hash("position", m_expression.transform.Find("Num/3").position, "time", 0.8f, "EaseType", "linear"));
			} else if (m_index == 2) {
				iTween.MoveTo(m_choiceList[m_temp], iTween.Hash("position", m_expression.transform.Find("Sign/5").position, "time", 0.8f, "EaseType", "linear"));
			} else {
				iTween.MoveTo(m_choiceList[m_temp], iTween.Hash("position", m_expression.transform.Find("Num/5").position, "time", 0.8f, "EaseType", "linear"));
			}
		}
		// Waits for the 0.8 s tween so the slot is filled only after the tile lands.
		yield return new WaitForSeconds(0.8f);
		// After the first pick, input is unlocked and the tile's text is copied into the first
		// blank, which replaces the hidden tile.
		if (m_index == 1) {
			m_duringAnimation = false;
			m_controlRedo = false;
			m_choiceList[m_temp].SetActive(false);
			m_expression.transform.Find("Num/" + m_temp0.ToString() + "/Down").GetComponent<SpriteRenderer>().sortingOrder = 3;
			m_expression.transform.Find("Num/" + m_temp0.ToString()).GetComponent<TextMesh>().text = m_choiceList[m_temp].transform.Find("Num").GetComponent<TextMesh>().text;
			// For variant 4, the operator tiles become active and the other number tile is
			// disabled. For example, placing tile "1" disables tile "0", so the next pick must be
			// an operator.
			if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 4) {
				m_expression.transform.Find("Sign/" + m_temp1.ToString() + "/Bg").gameObject.SetActive(false);
				m_expression.transform.Find("Sign/" + m_temp1.ToString() + "/Down").gameObject.SetActive(true);
				m_choice.transform.Find("2").GetComponent<BoxCollider2D>().enabled = true;
				m_choice.transform.Find("3").GetComponent<BoxCollider2D>().enabled = true;
				m_choice.transform.Find("2").GetComponent<OnMouseAction>().enabled = true;
				m_choice.transform.Find("3").GetComponent<OnMouseAction>().enabled = true;
				if (m_choiceList[m_temp].name == "1") {
					m_choice.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
					m_choice.transform.Find("0").GetComponent<OnMouseAction>().enabled = false;
				} else if (m_choiceList[m_temp].name == "0") {
					m_choice.transform.Find("1").GetComponent<BoxCollider2D>().enabled = false;
					m_choice.transform.Find("1").GetComponent<OnMouseAction>().enabled = false;
				}
			} else {
				// Outside variant 4, the second blank switches its Bg marker off and its Down
				// marker on.
				m_expression.transform.Find("Num/" + m_temp1.ToString() + "/Bg").gameObject.SetActive(false);
				m_expression.transform.Find("Num/" + m_temp1.ToString() + "/Down").gameObject.SetActive(true);
			}
		} else if (m_index == 2 || (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 4 && m_index == 3)) {
			// The operator goes into Sign/5, and only number tiles "0" and "1" that still show
			// their sprite are re-enabled. For example, if "1" was placed first, "0" is now the
			// only active tile; Num/5 becomes the next blank.
			if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 4 && m_index == 2) {
				m_duringAnimation = false;
				m_controlRedo = false;
				m_choiceList[m_temp].SetActive(false);
				m_expression.transform.Find("Sign/" + m_temp1.ToString() + "/Down").GetComponent<SpriteRenderer>().sortingOrder = 3;
				m_expression.transform.Find("Sign/" + m_temp1.ToString()).GetComponent<TextMesh>().text = m_choiceList[m_temp].transform.Find("Num").GetComponent<TextMesh>().text;
				for (int i = 0; i < m_choiceList.Count; i++) {
					if (m_choiceList[i].GetComponent<SpriteRenderer>().enabled && int.Parse(m_choiceList[i].name) < 2) {
						m_choiceList[i].GetComponent<BoxCollider2D>().enabled = true;
						m_choiceList[i].GetComponent<OnMouseAction>().enabled = true;
					} else {
						m_choiceList[i].GetComponent<BoxCollider2D>().enabled = false;
						m_choiceList[i].GetComponent<OnMouseAction>().enabled = false;
					}
				}
				m_expression.transform.Find("Num/" + m_temp1.ToString() + "/Bg").gameObject.SetActive(false);
				m_expression.transform.Find("Num/" + m_temp1.ToString() + "/Down").gameObject.SetActive(true);
			} else {
				// The final pick fills the second blank and hides every tile. m_duringAnimation
				// and m_controlRedo are not cleared on this path, so input stays locked until
				// NewTest.
				m_expression.transform.Find("Num/" + m_temp1.ToString() + "/Down").GetComponent<SpriteRenderer>().sortingOrder = 3;
				m_expression.transform.Find("Num/" + m_temp1.ToString()).GetComponent<TextMesh>().text = m_choiceList[m_temp].transform.Find("Num").GetComponent<TextMesh>().text;
				for (int i = 0; i < m_choiceList.Count; i++) {
					m_choiceList[i].SetActive(false);
				}
				// The level 0 reference drops the left-hand side and expects Num/2 to equal Num/1
				// and Num/3 to equal Num/0; for 23 × 45 it expects 45 then 23. It is whitened,
				// given sorting order 5 and kept inactive until revealed.
				if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 0)) {
					m_tempExpression = Instantiate(m_expression);
					m_tempExpression.name = "TempExpression";
					Destroy(m_tempExpression.transform.Find("Num/0").gameObject);
					Destroy(m_tempExpression.transform.Find("Num/1").gameObject);
					Destroy(m_tempExpression.transform.Find("Sign/0").gameObject);
					Destroy(m_tempExpression.transform.Find("Sign/1").gameObject);
					m_tempExpression.transform.Find("Num/2/Down").gameObject.SetActive(false);
					m_tempExpression.transform.Find("Num/3/Down").gameObject.SetActive(false);
					m_tempExpression.transform.Find("Num/2").GetComponent<TextMesh>().color = Color.white;
					m_tempExpression.transform.Find("Num/3").GetComponent<TextMesh>().color = Color.white;
					m_tempExpression.transform.Find("Sign/2").GetComponent<TextMesh>().color = Color.white;
					m_tempExpression.transform.Find("Num/2").GetComponent<SetSortingOrder>().sortingOrder = 5;
					m_tempExpression.transform.Find("Num/3").GetComponent<SetSortingOrder>().sortingOrder = 5;
					m_tempExpression.transform.Find("Sign/2").GetComponent<SetSortingOrder>().sortingOrder = 5;
					m_tempExpression.transform.Find("Num/2").GetComponent<TextMesh>().text = m_expression.transform.Find("Num/1").GetComponent<TextMesh>().text;
					m_tempExpression.transform.Find("Num/3").GetComponent<TextMesh>().text = m_expression.transform.Find("Num/0").GetComponent<TextMesh>().text;
					m_tempExpression.transform.position = new Vector3(-5.6f, 1.4f, 0.0f);
					m_tempExpression.SetActive(false);
				} else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 1)) {
					string m_tempText = string.Empty;
					for (int i = 0; i < 2; i++) {
						m_tempExpression = Instantiate(m_expression);
						m_tempExpression.name = "TempExpression";
						for (int j = 0; j < 3; j++) {
							// Removing Num/0–2 and Sign/0–4 leaves only the right-hand side, whose
							// remaining slots are whitened and raised.
							Destroy(m_tempExpression.transform.Find("Num/" + j.ToString()).gameObject);
							m_tempExpression.transform.Find("Num/" + (j + 3).ToString()).GetComponent<TextMesh>().color = Color.white;
							m_tempExpression.transform.Find("Num/" + (j + 3).ToString()).GetComponent<SetSortingOrder>().sortingOrder = 5;
						}
						for (int j = 0; j < 5; j++) {
							Destroy(m_tempExpression.transform.Find("Sign/" + j.ToString()).gameObject);
						}
						for (int j = 5; j < 9; j++) {
							m_tempExpression.transform.Find("Sign/" + j.ToString()).GetComponent<TextMesh>().color = Color.white;
							m_tempExpression.transform.Find("Sign/" + j.ToString()).GetComponent<SetSortingOrder>().sortingOrder = 5;
						}
						m_tempExpression.transform.Find("Num/4/Down").gameObject.SetActive(false);
						m_tempExpression.transform.Find("Num/5/Down").gameObject.SetActive(false);
						m_tempExpression.transform.Find("Num/4").GetComponent<TextMesh>().text = m_expression.transform.Find("Num/1").GetComponent<TextMesh>().text;
						m_tempExpression.transform.Find("Num/5").GetComponent<TextMesh>().text = m_expression.transform.Find("Num/2").GetComponent<TextMesh>().text;
						if (i == 0) {
							m_tempExpression.transform.position = new Vector3(-12.5f, 2.5f, 0.0f);
							if (m_random[m_currentTest] % 2 == 0) {
								m_tempText = m_tempExpression.transform.Find("Num/4").GetComponent<TextMesh>().text;
								m_tempExpression.transform.Find("Num/4").GetComponent<TextMesh>().text = m_tempExpression.transform.Find("Num/5").GetComponent<TextMesh>().text;
								m_tempExpression.transform.Find("Num/5").GetComponent<TextMesh>().text = m_tempText;
							}
						} else {
							m_tempExpression.transform.position = new Vector3(-7.0f, 2.5f, 0.0f);
							if (m_random[m_currentTest] % 2 != 0) {
								m_tempText = m_tempExpression.transform.Find("Num/4").GetComponent<TextMesh>().text;
								m_tempExpression.transform.Find("Num/4").GetComponent<TextMesh>().text = m_tempExpression.transform.Find("Num/5").GetComponent<TextMesh>().text;
								m_tempExpression.transform.Find("Num/5").GetComponent<TextMesh>().text = m_tempText;
							}
						}
						m_tempExpressionList.Add(m_tempExpression);
					}
				} else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 3)) {
					m_tempExpression = Instantiate(m_expression);
					m_tempExpression.name = "TempExpression";
					for (int i = 0; i < 3; i++) {
						Destroy(m_tempExpression.transform.Find("Num/" + i.ToString()).gameObject);
					}
					for (int i = 0; i < 5; i++) {
						Destroy(m_tempExpression.transform.Find("Sign/" + i.ToString()).gameObject);
					}
					m_tempExpression.transform.Find("Num/4/Down").gameObject.SetActive(false);
					m_tempExpression.transform.Find("Num/5/Down").gameObject.SetActive(false);
					for (int i = 3; i < 7; i++) {
						m_tempExpression.transform.Find("Num/" + i.ToString()).GetComponent<TextMesh>().color = Color.white;
						m_tempExpression.transform.Find("Num/" + i.ToString()).GetComponent<SetSortingOrder>().sortingOrder = 5;
					}
					for (int i = 5; i < 8; i++) {
						m_tempExpression.transform.Find("Sign/" + i.ToString()).GetComponent<TextMesh>().color = Color.white;
						m_tempExpression.transform.Find("Sign/" + i.ToString()).GetComponent<SetSortingOrder>().sortingOrder = 5;
					}
					m_tempExpression.transform.Find("Num/4").GetComponent<TextMesh>().text = m_expression.transform.Find("Num/2").GetComponent<TextMesh>().text;
					m_tempExpression.transform.Find("Num/5").GetComponent<TextMesh>().text = m_expression.transform.Find("Num/1").GetComponent<TextMesh>().text;
					m_tempExpression.transform.position = new Vector3(-10.6f, 1.4f, 0.0f);
					m_tempExpression.SetActive(false);
				} else if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 2) {
					m_tempExpression = Instantiate(m_expression);
					m_tempExpression.name = "TempExpression";
					for (int i = 0; i < 4; i++) {
						Destroy(m_tempExpression.transform.Find("Num/" + i.ToString()).gameObject);
						Destroy(m_tempExpression.transform.Find("Sign/" + i.ToString()).gameObject);
					}
					m_tempExpression.transform.Find("Num/5/Down").gameObject.SetActive(false);
					m_tempExpression.transform.Find("Num/6/Down").gameObject.SetActive(false);
					for (int i = 4; i < 8; i++) {
						m_tempExpression.transform.Find("Num/" + i.ToString()).GetComponent<TextMesh>().color = Color.white;
						m_tempExpression.transform.Find("Num/" + i.ToString()).GetComponent<SetSortingOrder>().sortingOrder = 5;
					}
					for (int i = 4; i < 11; i++) {
						m_tempExpression.transform.Find("Sign/" + i.ToString()).GetComponent<TextMesh>().color = Color.white;
						m_tempExpression.transform.Find("Sign/" + i.ToString()).GetComponent<SetSortingOrder>().sortingOrder = 5;
					}
					m_tempExpression.transform.Find("Num/5").GetComponent<TextMesh>().text = m_expression.transform.Find("Num/1").GetComponent<TextMesh>().text;
					m_tempExpression.transform.Find("Num/6").GetComponent<TextMesh>().text = m_expression.transform.Find("Num/2").GetComponent<TextMesh>().text;
					m_tempExpression.transform.position = new Vector3(-12.6f, 1.4f, 0.0f);
					m_tempExpression.SetActive(false);
				} else if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 4) {
					m_tempExpression = Instantiate(m_expression);
					m_tempExpression.name = "TempExpression";
					for (int i = 0; i < 3; i++) {
						Destroy(m_tempExpression.transform.Find("Num/" + i.ToString()).gameObject);
						Destroy(m_tempExpression.transform.Find("Sign/" + i.ToString()).gameObject);
					}
					m_tempExpression.transform.Find("Num/3/Down").gameObject.SetActive(false);
					m_tempExpression.transform.Find("Sign/5/Down").gameObject.SetActive(false);
					m_tempExpression.transform.Find("Num/5/Down").gameObject.SetActive(false);
					for (int i = 3; i < 6; i++) {
						m_tempExpression.transform.Find("Num/" + i.ToString()).GetComponent<TextMesh>().color = Color.white;
						m_tempExpression.transform.Find("Num/" + i.ToString()).GetComponent<SetSortingOrder>().sortingOrder = 5;
					}
					for (int i = 3; i < 7; i++) {
						m_tempExpression.transform.Find("Sign/" + i.ToString()).GetComponent<TextMesh>().color = Color.white;
						m_tempExpression.transform.Find("Sign/" + i.ToString()).GetComponent<SetSortingOrder>().sortingOrder = 5;
					}
					m_tempExpression.transform.Find("Num/3").GetComponent<TextMesh>().text = m_expression.transform.Find("Num/0").GetComponent<TextMesh>().text;
					m_tempExpression.transform.Find("Sign/5").GetComponent<TextMesh>().text = m_expression.transform.Find("Sign/" + 1).GetComponent<TextMesh>().text;
					m_tempExpression.transform.Find("Num/5").GetComponent<TextMesh>().text = m_expression.transform.Find("Num/2").GetComponent<TextMesh>().text;
					m_tempExpression.transform.position = new Vector3(-9.45f, 1.4f, 0.0f);
					m_tempExpression.SetActive(false);
				}
				// Short pause after the last tile lands, before checking.
				yield return new WaitForSeconds(0.3f);
				string m_str0 = string.Empty;
				string m_str1 = string.Empty;
				string m_str2 = string.Empty;
				string m_str3 = string.Empty;
				string m_str4 = string.Empty;
				string m_str5 = string.Empty;
				// str0 and str1 are the player's blanks; str2 and str3 come from the reference at
				// the same slot names, which the clone keeps.
				m_str0 = m_expression.transform.Find("Num/" + m_temp0.ToString()).GetComponent<TextMesh>().text;
				m_str1 = m_expression.transform.Find("Num/" + m_temp1.ToString()).GetComponent<TextMesh>().text;
				if (m_currentLevel == 0 || m_currentLevel == 2 || 
					(m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 0) || 
					(m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 2) || 
					(m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 3)) {
					m_str2 = m_tempExpression.transform.Find("Num/" + m_temp0.ToString()).GetComponent<TextMesh>().text;
					m_str3 = m_tempExpression.transform.Find("Num/" + m_temp1.ToString()).GetComponent<TextMesh>().text;
				} else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 1)) {
					m_str2 = m_tempExpressionList[0].transform.Find("Num/4").GetComponent<TextMesh>().text;
					m_str3 = m_tempExpressionList[0].transform.Find("Num/5").GetComponent<TextMesh>().text;
					if (m_str0 == m_str2 && m_str1 == m_str3) {
						m_tempExpression = m_tempExpressionList[0];
					} else {
						m_str2 = m_tempExpressionList[1].transform.Find("Num/4").GetComponent<TextMesh>().text;
						m_str3 = m_tempExpressionList[1].transform.Find("Num/5").GetComponent<TextMesh>().text;
						if (m_str0 == m_str2 && m_str1 == m_str3) {
							m_tempExpression = m_tempExpressionList[1];
						} else if (m_random[m_currentTest] % 2 == 0) {
							m_str2 = m_tempExpressionList[0].transform.Find("Num/4").GetComponent<TextMesh>().text;
							m_str3 = m_tempExpressionList[0].transform.Find("Num/5").GetComponent<TextMesh>().text;
							m_tempExpression = m_tempExpressionList[0];
						} else {
							m_tempExpression = m_tempExpressionList[1];
						}
					}
				} else if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 4) {
					m_str0 = m_expression.transform.Find("Num/3").GetComponent<TextMesh>().text;
					m_str1 = m_expression.transform.Find("Sign/" + m_temp1.ToString()).GetComponent<TextMesh>().text;
					m_str2 = m_expression.transform.Find("Num/" + m_temp1.ToString()).GetComponent<TextMesh>().text;
					m_str3 = m_tempExpression.transform.Find("Num/" + m_temp0.ToString()).GetComponent<TextMesh>().text;
					m_str4 = m_tempExpression.transform.Find("Sign/" + m_temp1.ToString()).GetComponent<TextMesh>().text;
					m_str5 = m_tempExpression.transform.Find("Num/" + m_temp1.ToString()).GetComponent<TextMesh>().text;
				}
				// Arrow fades in over 0.5 s, the reference appears, then it glides 0.8 s to 1.2
				// units above the Num group. The waits of 0.51 s and 0.81 s slightly outlast the
				// tweens, so each tween ends before the next step.
				iTween.ColorTo(m_arrow, iTween.Hash("a", 1, "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				m_tempExpression.SetActive(true);
				yield return new WaitForSeconds(0.51f);
				iTween.MoveTo(m_tempExpression, iTween.Hash("position", m_expression.transform.Find("Num").position + new Vector3(0.0f, 1.2f, 0.0f), "time", 0.8f, "EaseType", "linear"));
				// The arrow fades back out in every layout except level 1 and variant 1, where it
				// stays visible.
				if (m_currentLevel == 0 || m_currentLevel == 2 || 
					(m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 0) || 
					(m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 2) || 
					(m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 4) || 
					(m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 3)) {
					iTween.ColorTo(m_arrow, iTween.Hash("a", 0, "time", 0.5f));
				}
				yield return new WaitForSeconds(0.81f);
				// Full match: the reference settles onto the expression and the test counts as
				// correct.
				if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 4) {
					if (m_str0 == m_str3 && m_str1 == m_str4 && m_str2 == m_str5) {
						iTween.MoveTo(m_tempExpression, iTween.Hash("position", m_expression.transform.Find("Num").position, "time", 0.5f, "EaseType", "linear"));
						yield return new WaitForSeconds(0.5f);
						m_currentTestIsCorrect = true;
						Finish();
					} else {
						// Detaching the Down markers to the expression root keeps them in place
						// when a wrong slot is dropped to y -5.5.
						m_expression.transform.Find("Num/" + m_temp0.ToString() + "/Down").SetParent(m_expression.transform);
						m_expression.transform.Find("Sign/" + m_temp1.ToString() + "/Down").SetParent(m_expression.transform);
						m_expression.transform.Find("Num/" + m_temp1.ToString() + "/Down").SetParent(m_expression.transform);
						// Exactly one wrong slot turns red and drops, and p_beaconMiddle moves to
						// the matching reference slot. Any other mismatch, including two wrong of
						// three, marks and drops all three.
						if (m_str0 != m_str3 && m_str1 == m_str4 && m_str2 == m_str5) {
							m_expression.transform.Find("Num/" + m_temp0.ToString()).GetComponent<TextMesh>().color = Color.red;
							iTween.MoveTo(m_tempExpression, iTween.Hash("position", m_expression.transform.Find("Num").position, "time", 0.5f, "EaseType", "linear"));
							iTween.MoveTo(m_expression.transform.Find("Num/" + m_temp0.ToString()).gameObject, iTween.Hash("y", -5.5f, "time", 0.8f, "EaseType", "linear"));
							// The beacon is placed at the reference slot's x plus 0.25, at y 0.
							p_beaconMiddle.transform.position = new Vector3(m_tempExpression.transform.Find("Num/" + m_temp0.ToString()).position.x + 0.25f, 0.0f, 0.0f);
						} else if (m_str0 == m_str3 && m_str1 != m_str4 && m_str2 == m_str5) {
							m_expression.transform.Find("Sign/" + m_temp1.ToString()).GetComponent<TextMesh>().color = Color.red;
							// When only the operator is wrong, the reference is aligned with the
							// Sign group instead of the Num group.
							iTween.MoveTo(m_tempExpression, iTween.Hash("position", m_expression.transform.Find("Sign").position, "time", 0.5f, "EaseType", "linear"));
							iTween.MoveTo(m_expression.transform.Find("Sign/" + m_temp1.ToString()).gameObject, iTween.Hash("y", -5.5f, "time", 0.8f, "EaseType", "linear"));
							p_beaconMiddle.transform.position = new Vector3(m_tempExpression.transform.Find("Sign/" + m_temp1.ToString()).position.x + 0.25f, 0.0f, 0.0f);
						} else if (m_str0 == m_str3 && m_str1 == m_str4 && m_str2 != m_str5) {
							m_expression.transform.Find("Num/" + m_temp1.ToString()).GetComponent<TextMesh>().color = Color.red;
							iTween.MoveTo(m_tempExpression, iTween.Hash("position", m_expression.transform.Find("Num").position, "time", 0.5f, "EaseType", "linear"));
							iTween.MoveTo(m_expression.transform.Find("Num/" + m_temp1.ToString()).gameObject, iTween.Hash("y", -5.5f, "time", 0.8f, "EaseType", "linear"));
							p_beaconMiddle.transform.position = new Vector3(m_tempExpression.transform.Find("Num/" + m_temp1.ToString()).position.x + 0.25f, 0.0f, 0.0f);
						} else {
							m_expression.transform.Find("Num/" + m_temp0.ToString()).GetComponent<TextMesh>().color = Color.red;
							m_expression.transform.Find("Sign/" + m_temp1.ToString()).GetComponent<TextMesh>().color = Color.red;
							m_expression.transform.Find("Num/" + m_temp1.ToString()).GetComponent<TextMesh>().color = Color.red;
							iTween.MoveTo(m_tempExpression, iTween.Hash("position", m_expression.transform.Find("Num").position, "time", 0.5f, "EaseType", "linear"));
							iTween.MoveTo(m_expression.transform.Find("Num/" + m_temp0.ToString()).gameObject, iTween.Hash("y", -5.5f, "time", 0.8f, "EaseType", "linear"));
							iTween.MoveTo(m_expression.transform.Find("Sign/" + m_temp1.ToString()).gameObject, iTween.Hash("y", -5.5f, "time", 0.8f, "EaseType", "linear"));
							iTween.MoveTo(m_expression.transform.Find("Num/" + m_temp1.ToString()).gameObject, iTween.Hash("y", -5.5f, "time", 0.8f, "EaseType", "linear"));
							p_beaconMiddle.transform.position = new Vector3(m_tempExpression.transform.Find("Num/" + m_temp0.ToString()).position.x + 0.25f, 0.0f, 0.0f);
						}
						// Waits for the 0.8 s drop, then reports failure.
						yield return new WaitForSeconds(0.8f);
						m_currentTestIsCorrect = false;
						Finish();
					}
				} else if (m_str0 == m_str2 && m_str1 == m_str3) {
					// The reference settles onto the Num group before Finish reports success.
					iTween.MoveTo(m_tempExpression, iTween.Hash("position", m_expression.transform.Find("Num").position, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f);
					m_currentTestIsCorrect = true;
					Finish();
				} else {
					// m_tempStr selects the group of the first blank; the Down markers are
					// detached so they stay put while wrong slots fall.
					string m_tempStr = "Num";
					if (m_currentLevel == 3 && m_randomLv3[m_currentTest] % 5 == 4) {
						m_expression.transform.Find("Sign/" + m_temp0.ToString() + "/Down").SetParent(m_expression.transform);
						m_expression.transform.Find("Num/" + m_temp1.ToString() + "/Down").SetParent(m_expression.transform);
						m_tempStr = "Sign";
					} else {
						m_expression.transform.Find("Num/" + m_temp0.ToString() + "/Down").SetParent(m_expression.transform);
						m_expression.transform.Find("Num/" + m_temp1.ToString() + "/Down").SetParent(m_expression.transform);
					}
					// Only the first blank wrong, only the second wrong, or both: each wrong slot
					// turns red and drops, and the beacon marks the first wrong reference slot.
					if (m_str0 != m_str2 && m_str1 == m_str3) {
						m_expression.transform.Find(m_tempStr + "/" + m_temp0.ToString()).GetComponent<TextMesh>().color = Color.red;
						iTween.MoveTo(m_tempExpression, iTween.Hash("position", m_expression.transform.Find(m_tempStr).position, "time", 0.5f, "EaseType", "linear"));
						iTween.MoveTo(m_expression.transform.Find(m_tempStr + "/" + m_temp0.ToString()).gameObject, iTween.Hash("y", -5.5f, "time", 0.8f, "EaseType", "linear"));
						p_beaconMiddle.transform.position = new Vector3(m_tempExpression.transform.Find(m_tempStr + "/" + m_temp0.ToString()).position.x + 0.25f, 0.0f, 0.0f);
					} else if (m_str0 == m_str2 && m_str1 != m_str3) {
						m_expression.transform.Find("Num/" + m_temp1.ToString()).GetComponent<TextMesh>().color = Color.red;
						iTween.MoveTo(m_tempExpression, iTween.Hash("position", m_expression.transform.Find("Num").position, "time", 0.5f, "EaseType", "linear"));
						iTween.MoveTo(m_expression.transform.Find("Num/" + m_temp1.ToString()).gameObject, iTween.Hash("y", -5.5f, "time", 0.8f, "EaseType", "linear"));
						p_beaconMiddle.transform.position = new Vector3(m_tempExpression.transform.Find("Num/" + m_temp1.ToString()).position.x + 0.25f, 0.0f, 0.0f);
					} else {
						m_expression.transform.Find(m_tempStr + "/" + m_temp0.ToString()).GetComponent<TextMesh>().color = Color.red;
						m_expression.transform.Find("Num/" + m_temp1.ToString()).GetComponent<TextMesh>().color = Color.red;
						iTween.MoveTo(m_tempExpression, iTween.Hash("position", m_expression.transform.Find("Num").position, "time", 0.5f, "EaseType", "linear"));
						iTween.MoveTo(m_expression.transform.Find(m_tempStr + "/" + m_temp0.ToString()).gameObject, iTween.Hash("y", -5.5f, "time", 0.8f, "EaseType", "linear"));
						iTween.MoveTo(m_expression.transform.Find("Num/" + m_temp1.ToString()).gameObject, iTween.Hash("y", -5.5f, "time", 0.8f, "EaseType", "linear"));
						p_beaconMiddle.transform.position = new Vector3(m_tempExpression.transform.Find(m_tempStr + "/" + m_temp0.ToString()).position.x + 0.25f, 0.0f, 0.0f);
					}
					// Waits for the drop animation, then reports failure.
					yield return new WaitForSeconds(0.8f);
					m_currentTestIsCorrect = false;
					Finish();
				}
			}
		}
	}
	
}
