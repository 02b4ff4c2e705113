/*
 * Runs a division exercise: it makes seven dividend and divisor pairs for the current level, shows
 * one pair with twenty numbered boxes labelled with the divisor, and the player picks the box
 * whose count equals the quotient. Start loads the prefabs, sets their font, generates the numbers
 * and builds the scene. MouseActions handles hover, tap and confirm on the boxes, then starts the
 * ShowExpression coroutine. That coroutine animates the numbers into an expression, compares the
 * quotient with the chosen box and calls Finish. NewTest tears down and rebuilds the scene for
 * m_currentTest, which Finish advances only on a correct answer.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic; 

public class SimpleDivisorDoubleDigitDivisionManager : SectionManager {
	// GameObject instances 
	private GameObject m_bg; 
	private GameObject m_box; 
	private GameObject m_expression; 
	private GameObject m_parent; 
	/// <summary>
	/// Box picked by a tap on tablets, held until the confirm button is pressed; Unity's implicit
	/// bool makes it test false once null.
	/// </summary>
	private GameObject m_clickIos; 
	// Prefabs 
	private Sprite m_BGPrefab; 
	private GameObject m_bgPrefab; 
	private GameObject m_boxPrefab; 
	private GameObject m_expressionPrefab; 
	// Game logic variables 
	private int m_currentTest; 
	private bool m_currentTestIsCorrect; 
	/// <summary>
	/// Tests per section; sizes both number arrays and is the denominator of the progress fraction.
	/// </summary>
	private int m_maxTest = 7; 
	/// <summary>
	/// Set when an answer is committed and cleared only in NewTest; while true, MouseActions
	/// ignores every event.
	/// </summary>
	private bool m_duringAnimation; 
	private int m_currentLevel; 
	/// <summary>
	/// Set together with m_duringAnimation; while true, redo, return, info and gold presses are
	/// dropped.
	/// </summary>
	private bool m_controlRedo; 
	private int[] m_dividendNum; 
	private int[] m_divisorNum; 
	/// <summary>
	/// Holds the twenty boxes in creation order, so the box at index i shows the count i + 1.
	/// </summary>
	private List<GameObject> m_boxList = new List<GameObject>(); 

	private void Start() {
		// Prefabs must be loaded before LoadFont edits them, and the numbers must exist before
		// BuildSectionUI reads m_currentTest from them.
		BuildCommonUI(); 
		LoadAssetBundle(); 
		LoadFont(); 
		InitGameVariables(); 
		m_currentTest = 0; 
		BuildSectionUI(); 
	} 
	
	private void Update() {
	}

	protected override void LoadAssetBundle() {
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section2"); 
		m_bgPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Bg"); 
		m_boxPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Box"); 
		m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Expression"); 
	}

	protected void LoadFont() {
		Font tmpFont = ResourceManager.Instance.defaultChineseFont; 

		for(int i = 0; i < 2; ++i) {
			for(int j = 0; j < 3; ++j) {
				// Edits the prefab assets themselves, so every later instance already carries the
				// font; the material is swapped too so the renderer uses the new font's glyph
				// texture.
				m_bgPrefab.transform.GetChild(i).GetChild(j).GetComponent<TextMesh>().font = tmpFont; 
				m_bgPrefab.transform.GetChild(i).GetChild(j).GetComponent<MeshRenderer>().material = tmpFont.material; 
			}
		}
		
		m_boxPrefab.transform.Find("Num").GetComponent<TextMesh>().font = tmpFont; 
		m_boxPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = tmpFont.material; 
		m_boxPrefab.transform.Find("Show/Num").GetComponent<TextMesh>().font = tmpFont; 
		m_boxPrefab.transform.Find("Show/Num").GetComponent<MeshRenderer>().material = tmpFont.material; 

		for(int i = 0; i < m_expressionPrefab.transform.childCount; ++i) {
			m_expressionPrefab.transform.GetChild(i).GetComponent<TextMesh>().font = tmpFont; 
			m_expressionPrefab.transform.GetChild(i).GetComponent<MeshRenderer>().material = tmpFont.material; 
		}
	}

	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel; 
		
		// Only levels 0 and 1 assign values; any other level leaves both arrays at their default
		// zeros.
		m_dividendNum = new int[m_maxTest]; 
		m_divisorNum = new int[m_maxTest]; 
		
		for(int i = 0; i < m_maxTest; ++i) {
			if(m_currentLevel == 0) {
				// Random.Range with ints excludes the maximum, so this gives multiples of ten from
				// 10 to 990, and the divisor below gives 10 to 90.
				m_dividendNum[i] = Random.Range(1, 100) * 10; 
				m_divisorNum[i] = Random.Range(1, 10) * 10; 

				// Redraws until the division is exact with a quotient of at most 10, for example
				// 120 / 30 = 4.
				while(m_dividendNum[i] % m_divisorNum[i] != 0 || (m_dividendNum[i] / m_divisorNum[i] > 10)) {
					m_dividendNum[i] = Random.Range(1, 100) * 10; 
					m_divisorNum[i] = Random.Range(1, 10) * 10; 
				}
			}
			else if(m_currentLevel == 1) {
				m_dividendNum[i] = Random.Range(1, 1000); 
				m_divisorNum[i] = Random.Range(1, 100); 
				
				// Keeps only exact divisions whose quotient lies from 11 to 20; redraws use
				// divisors 10 to 99, for example 336 / 21 = 16.
				while(m_dividendNum[i] % m_divisorNum[i] != 0 || (m_dividendNum[i] / m_divisorNum[i] <= 10 || m_dividendNum[i] / m_divisorNum[i] > 20)) {
					m_dividendNum[i] = Random.Range(1, 1000); 
					m_divisorNum[i] = Random.Range(10, 100); 
				}
			}
		}
	}

	protected override void BuildSectionUI() {
		// For iOS version only 
		ChangeiOSConfirmButton(false); 
		
		// Background 
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab; 
		// Places the player at a fixed height for this section and keeps its current x.
		p_player.transform.position = new Vector3(p_player.transform.position.x, -3.8f, 0.0f); 

		// Instantiate all the prefabs and set them on screen. 
		m_bg = Instantiate(m_bgPrefab); 
		m_bg.name = "Bg"; 

		// "Num" holds the static labels; the "Move" copies are what ShowExpression later animates
		// into the expression.
		m_bg.transform.Find("0/Num").GetComponent<TextMesh>().text = "" + (m_dividendNum[m_currentTest]); 
		m_bg.transform.Find("1/Num").GetComponent<TextMesh>().text = "" + (m_divisorNum[m_currentTest]); 

		m_bg.transform.Find("0/Move").GetComponent<TextMesh>().text = "" + (m_dividendNum[m_currentTest]); 
		m_bg.transform.Find("1/Move").GetComponent<TextMesh>().text = "" + (m_divisorNum[m_currentTest]); 
		
		m_parent = new GameObject("Parent"); 

		float boxWidth = m_boxPrefab.GetComponent<Renderer>().bounds.size.x; 
		
		for(int i = 0; i < 20; ++i) {
			m_box = Instantiate(m_boxPrefab); 
			m_box.name = "Box" + i; 
			// Lays out two rows of ten; box 13 goes to column 3 of the second row, at x = 3 *
			// (boxWidth + 0.2) and y = 1.3 - 2 = -0.7.
			m_box.transform.position = new Vector3((i % 10) * (boxWidth + 0.2f), 1.3f - (i/10) * 2, 0.0f); 
			m_box.transform.Find("Num").GetComponent<TextMesh>().text = "" + (m_divisorNum[m_currentTest]); 
			m_box.transform.Find("Show/Num").GetComponent<TextMesh>().text = "" + (i + 1); 

			// Boxes at the row ends get narrower colliders shifted inward, while the middle boxes
			// use wider colliders.
			if(i % 10 == 0) {
				m_box.GetComponent<BoxCollider2D>().offset = new Vector2(0.05f, 0); 
				m_box.GetComponent<BoxCollider2D>().size = new Vector2(1.68f, 1); 
			}
			else if(i % 10 == 9) {
				m_box.GetComponent<BoxCollider2D>().offset = new Vector2(-0.05f, 0); 
				m_box.GetComponent<BoxCollider2D>().size = new Vector2(1.68f, 1); 
			}
			else {
				m_box.GetComponent<BoxCollider2D>().offset = new Vector2(-0.022f, 0); 
				m_box.GetComponent<BoxCollider2D>().size = new Vector2(1.83f, 1); 
			}
			
			m_box.transform.parent = m_parent.transform; 
			m_boxList.Add(m_box); 
		}

		// Centres the row: the columns span 0 to 9 * (boxWidth + 0.2), so shifting by half of that
		// puts the middle at x = 0.
		m_parent.transform.position = new Vector3(-9 * (boxWidth + 0.2f) * 0.5f, 0.4f, 0.0f); 
		
		m_expression = Instantiate(m_expressionPrefab); 
		m_expression.name = "Expression"; 
	}

	protected override void MouseActions(GameObject sender, string eventString) {
		if(m_duringAnimation) 
			return; 

		if(m_controlRedo) {
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold) return; 
		}

		base.MouseActions(sender, eventString); 

		if(p_blocked) return; 

		if(sender == p_redo && eventString == "down" && !m_controlRedo)
			RedoCurrentTest(); 

		// Hovering or tapping box i lights boxes 0 to i and shows box i's count, which shows the
		// player how many copies of the divisor that choice covers.
		for(int i = 0; i < m_boxList.Count; ++i) {
			// iOS 
			if(sender == m_boxList[i] && eventString == "enter") {
				// On a new tap, clears the highlight left by the earlier pick before drawing the
				// new one.
				if(m_clickIos) {
					for(int j = 0; j < m_boxList.Count; ++j) {
						m_boxList[j].transform.Find("Enter").gameObject.SetActive(false); 
						m_boxList[j].transform.Find("Show").gameObject.SetActive(false); 
					}
				}

				for(int j = 0; j <= i; ++j) {
					m_boxList[j].transform.Find("Enter").gameObject.SetActive(true); 
				}
				m_boxList[i].transform.Find("Show").gameObject.SetActive(true); 
				
				// For iOS version only 
				if(ResourceManager.Instance.isTablet) {
					ChangeiOSConfirmButton(true); 
					m_clickIos = sender; 
				}
			}

			// Web 
			if(sender == m_boxList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet) {
				for(int j = 0; j <= i; ++j) {
					m_boxList[j].transform.Find("Enter").gameObject.SetActive(false); 
				}
				m_boxList[i].transform.Find("Show").gameObject.SetActive(false); 
			}
			
			// iOS 
			if(ResourceManager.Instance.isTablet && sender == m_boxList[i] && eventString == "down") {
				if(m_clickIos) {
					for(int j = 0; j < m_boxList.Count; ++j) {
						m_boxList[j].transform.Find("Enter").gameObject.SetActive(false); 
						m_boxList[j].transform.Find("Show").gameObject.SetActive(false); 
					}
				}

				for(int j = 0; j <= i; ++j) {
					m_boxList[j].transform.Find("Enter").gameObject.SetActive(true); 
				}
				m_boxList[i].transform.Find("Show").gameObject.SetActive(true); 
				
				// For iOS version only 
				if(ResourceManager.Instance.isTablet) {
					ChangeiOSConfirmButton(true); 
					m_clickIos = sender; 
				}
			}

			// Web && iOS 
			if((!ResourceManager.Instance.isTablet && sender == m_boxList[i] && eventString == "down")
			   || (ResourceManager.Instance.isTablet && m_clickIos == m_boxList[i] && eventString == "down" && sender == p_iOSConfirmButton)) {
				m_controlRedo = true; 
				m_duringAnimation = true; 
				
				// For iOS version only 
				if(ResourceManager.Instance.isTablet) {
					ChangeiOSConfirmButton(false); 
					// Makes sender the chosen box and clears the pick, so no later index in this
					// loop matches again.
					sender = m_clickIos; 
					m_clickIos = null; 
				}
				
				// Hides every box after the chosen one, leaving exactly i + 1 boxes on screen.
				for(int j = i + 1; j < m_boxList.Count; ++j) {
					m_boxList[j].SetActive(false); 
				}

				StartCoroutine(ShowExpression(i)); 
			}
		}
	}
	
	private void RedoCurrentTest() {
		// Rebuilds the same test: m_currentTest is unchanged, so the same numbers come back.
		m_currentTestIsCorrect = false; 
		NewTest(); 
	}
	
	protected override void NewTest() {
		Destroy(m_parent); 
		Destroy(m_bg); 
		Destroy(m_expression); 

		// BuildSectionUI appends twenty new boxes, so the old references must go first or indices
		// would point at destroyed boxes.
		m_boxList.Clear(); 
		
		BuildSectionUI(); 
		
		m_duringAnimation = false; 
		m_controlRedo = false; 
	}
	
	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure(); 
	}

	private void Finish() {
		if(m_currentTestIsCorrect) {
			++m_currentTest; 
			// After the first correct answer this gives 1 / 7, about 0.143.
			float percentage = (float)m_currentTest / (float)m_maxTest; 
			
			base.UpdatePlayerOnSuccess(); 
			base.UpdateStatusBarOnSuccess(percentage); 
		}
		else {
			UpdatePlayerOnFailure(); 
			base.UpdateStatusBarOnFailure(); 
		}
	}

	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1.0f); 

		base.OnTestFinished(); 
	}

	private IEnumerator ShowExpression(int m_para) {
		m_bg.transform.Find("0/Move").GetComponent<TextMesh>().color = m_expression.transform.Find("Num0").GetComponent<TextMesh>().color; 
		m_bg.transform.Find("1/Move").GetComponent<TextMesh>().color = m_expression.transform.Find("Num0").GetComponent<TextMesh>().color; 

		// Each wait runs slightly longer than the tween before it, so the next step starts from
		// the tween's final position.
		yield return new WaitForSeconds(0.5f); 
		iTween.MoveTo(m_bg.transform.Find("0/Move").gameObject, iTween.Hash("y", m_bg.transform.Find("0/Move").position.y - 0.5f, "time", 0.5f, "EaseType", "linear")); 
		iTween.MoveTo(m_bg.transform.Find("1/Move").gameObject, iTween.Hash("y", m_bg.transform.Find("1/Move").position.y - 0.25f, "time", 0.5f, "EaseType", "linear")); 

		yield return new WaitForSeconds(0.51f); 

		iTween.MoveTo(m_bg.transform.Find("0/Move").gameObject, iTween.Hash("position", m_expression.transform.Find("Num0").position + new Vector3(0.5f, 0, 0), "time", 0.8f, "EaseType", "linear")); 
		iTween.MoveTo(m_bg.transform.Find("1/Move").gameObject, iTween.Hash("position", m_expression.transform.Find("Num2").position, "time", 0.8f, "EaseType", "linear")); 
		iTween.ScaleTo(m_bg.transform.Find("1/Move").gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "EaseType", "linear")); 

		yield return new WaitForSeconds(0.81f); 
		m_expression.transform.Find("Num1").gameObject.SetActive(true); 
		m_expression.transform.Find("Num3").gameObject.SetActive(true); 
		m_expression.transform.Find("Answer").gameObject.SetActive(true); 
		// The numbers were generated to divide exactly, so integer division gives the true
		// quotient.
		m_expression.transform.Find("Answer").GetComponent<TextMesh>().text = "" + (m_dividendNum[m_currentTest] / m_divisorNum[m_currentTest]); 

		yield return new WaitForSeconds(0.3f); 
		iTween.ColorTo(m_expression.transform.Find("Num3").gameObject, iTween.Hash("a", 0, "time", 0.5f)); 
		iTween.MoveTo(m_expression.transform.Find("Answer").gameObject, iTween.Hash("position", m_boxList[m_para].transform.Find("Show/Num").position - new Vector3(0, 0.4f, 0), "time", 0.8f, "EaseType", "linear")); 
		iTween.ScaleTo(m_expression.transform.Find("Answer").gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.8f, "EaseType", "linear")); 

		yield return new WaitForSeconds(0.85f); 

		// Check validation. 
		string m_str0 = m_boxList[m_para].transform.Find("Show/Num").GetComponent<TextMesh>().text; 
		string m_str1 = m_expression.transform.Find("Answer").GetComponent<TextMesh>().text; 

		if(m_str0 == m_str1) {
			// right answer 
			iTween.MoveTo(m_expression.transform.Find("Answer").gameObject, iTween.Hash("position", m_boxList[m_para].transform.Find("Show/Num").position, "time", 0.5f, "EaseType", "linear")); 

			yield return new WaitForSeconds(0.5f); 
			m_expression.SetActive(false); 
			m_bg.transform.Find("0/Move").gameObject.SetActive(false); 
			m_bg.transform.Find("1/Move").gameObject.SetActive(false); 
			
			m_currentTestIsCorrect = true; 
			Finish(); 
		}
		else {
			// Wrong answer. 
			iTween.MoveTo(m_expression.transform.Find("Answer").gameObject, iTween.Hash("position", m_boxList[m_para].transform.Find("Show/Num").position - new Vector3(0, 0.2f, 0), "time", 0.5f, "EaseType", "linear")); 

			yield return new WaitForSeconds(0.5f); 
			m_expression.transform.Find("Answer").GetComponent<TextMesh>().color = Color.red; 
			iTween.MoveTo(m_expression.transform.Find("Answer").gameObject, iTween.Hash("y", -5.2f, "time", 0.8f, "EaseType", "linear")); 

			yield return new WaitForSeconds(0.8f); 
			
			m_currentTestIsCorrect = false; 
			// Puts the beacon just right of where the rejected answer landed.
			p_beaconMiddle.transform.position = new Vector3(m_expression.transform.Find("Answer").position.x + 0.5f, 0, 0); 
			Finish(); 
		}
	}
}
