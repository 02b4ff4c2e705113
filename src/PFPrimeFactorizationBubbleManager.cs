/*
 * Runs a prime-factorization exercise. At level 0 it shows the product of three random primes from
 * {2, 3, 5} in a factor-tree expression, and the player builds the factorization by picking digits
 * from a number pad. Start loads assets and fonts, generates every test's primes up front in
 * InitGameVariables, then builds the expression and the number pad for m_currentTest. MouseActions
 * fills the answer slots one digit at a time; when the last slot is filled it starts the
 * MyAnimation coroutine. MyAnimation checks the product against the Sum text, either animates the
 * chosen digits into the tree or flashes the equals sign, and calls Finish to report the outcome
 * to the parent SectionManager. m_duringAnimation blocks input from the start of that check until
 * NewTest rebuilds the objects and resets m_index and m_posList.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class PFPrimeFactorizationBubbleManager : SectionManager {

	/// <summary>
	/// Instance of the menu background prefab, created once in InitGameVariables.
	/// </summary>
	private GameObject m_bgForMenu;
	/// <summary>
	/// Live instance of the factor-tree prefab for the current test; NewTest destroys it and
	/// BuildSectionUI creates it again.
	/// </summary>
	private GameObject m_expression;
	/// <summary>
	/// Live instance of the number-pad prefab; it holds the Sum text, the answer slots One to Five
	/// and the digit buttons under NumBg.
	/// </summary>
	private GameObject m_numExpression;
	/// <summary>
	/// On tablets, the digit button currently pressed. A release only commits a digit while this is
	/// non-null, and an exit from that button clears it, so sliding off a button cancels the
	/// choice.
	/// </summary>
	private GameObject m_iosObj;
	/// <summary>
	/// Assets loaded by name from p_assetBundle; LoadFont patches the prefab fonts before any
	/// instance is made.
	/// </summary>
	private Sprite m_BGPrefab;
	private GameObject m_bgForMenuPrefab;
	private GameObject m_expressionPrefab;
	private GameObject m_numExpressionPrefab;

	//variables for level
	private int m_currentTest;
	/// <summary>
	/// Set by MyAnimation, or cleared by RedoCurrentTest, before Finish reads it to choose the
	/// success or failure path.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Per-test prime factors, indexed by m_currentTest; after InitGameVariables each entry of
	/// m_prime0 to m_prime2 is 2, 3 or 5.
	/// </summary>
	private int[] m_prime0;
	private int[] m_prime1;
	private int[] m_prime2;
	private int[] m_prime3;
	private int[] m_prime4;
	/// <summary>
	/// Number of digits the player has entered for the current test; it selects which answer slot
	/// the next pick fills.
	/// </summary>
	private int m_index;
	/// <summary>
	/// True from the start of MyAnimation until NewTest; while it is set, MouseActions ignores
	/// every event.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Target slots in the expression for the three chosen digits, in pick order; filled by
	/// MyAnimation and cleared in NewTest.
	/// </summary>
	private List<GameObject> m_posList = new List<GameObject>();
	private int m_currentLevel;
	/// <summary>
	/// Tests per section; it sizes the prime arrays and is the denominator of the progress value.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Loop flags for the prime rejection loops in InitGameVariables; they are reset to true after
	/// each test so the next draws are checked again.
	/// </summary>
	private bool m_judePrime0 = true;
	private bool m_judePrime1 = true;
	private bool m_judePrime2 = true;
	private bool m_judePrime3 = true;
	private bool m_judePrime4 = true;

	// Use this for initialization
	void Start () {
		// The order matters: LoadFont patches prefabs that LoadAssetBundle has just loaded, and
		// BuildSectionUI reads the primes that InitGameVariables generates.
		BuildCommonUI ();  // From parent class, build p_statusBar, p_player and p_hintText
		// Load AssetBundle
		LoadAssetBundle();
		// Must run before any Instantiate so every copy of the expression and number pad inherits
		// the font.
		LoadFont ();
		// Initialize all important variables
		InitGameVariables ();
		// Set Current Test
		m_currentTest = 0;
		// Set Sction Theme
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Fetches the background sprite and the three prefabs from the section's asset bundle by asset
	/// name.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ("BG_section1_5");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject> ("BG_section1_5_BgForMenu");
		m_expressionPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_7_Expression");
		m_numExpressionPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_7_NumExpression");
	}

	/// <summary>
	/// Assigns the default Chinese font to each TextMesh in both prefabs together with the font's
	/// own material, which its MeshRenderer needs to draw the glyphs. The loop covers the pad
	/// buttons named 2 through 9.
	/// </summary>
	protected void LoadFont() {
		Font tempFont = ResourceManager.Instance.defaultChineseFont;
		m_expressionPrefab.transform.Find ("Top").GetComponent<TextMesh> ().font = tempFont;
		m_expressionPrefab.transform.Find ("Top").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_expressionPrefab.transform.Find ("Middle0").GetComponent<TextMesh> ().font = tempFont;
		m_expressionPrefab.transform.Find ("Middle0").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_expressionPrefab.transform.Find ("Middle1/Num").GetComponent<TextMesh> ().font = tempFont;
		m_expressionPrefab.transform.Find ("Middle1/Num").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_expressionPrefab.transform.Find ("Bottom0/Num").GetComponent<TextMesh> ().font = tempFont;
		m_expressionPrefab.transform.Find ("Bottom0/Num").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_expressionPrefab.transform.Find ("Bottom1/Num").GetComponent<TextMesh> ().font = tempFont;
		m_expressionPrefab.transform.Find ("Bottom1/Num").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_numExpressionPrefab.transform.Find ("Sum").GetComponent<TextMesh> ().font = tempFont;
		m_numExpressionPrefab.transform.Find ("Sum").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_numExpressionPrefab.transform.Find ("One/Num").GetComponent<TextMesh> ().font = tempFont;
		m_numExpressionPrefab.transform.Find ("One/Num").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_numExpressionPrefab.transform.Find ("Two/Num").GetComponent<TextMesh> ().font = tempFont;
		m_numExpressionPrefab.transform.Find ("Two/Num").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_numExpressionPrefab.transform.Find ("Three/Num").GetComponent<TextMesh> ().font = tempFont;
		m_numExpressionPrefab.transform.Find ("Three/Num").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_numExpressionPrefab.transform.Find ("Four/Num").GetComponent<TextMesh> ().font = tempFont;
		m_numExpressionPrefab.transform.Find ("Four/Num").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_numExpressionPrefab.transform.Find ("Five/Num").GetComponent<TextMesh> ().font = tempFont;
		m_numExpressionPrefab.transform.Find ("Five/Num").GetComponent<MeshRenderer> ().material = tempFont.material;
		for (int i = 2; i < 10; i++) {
			m_numExpressionPrefab.transform.Find ("NumBg/" + i.ToString () + "/Num").GetComponent<TextMesh> ().font = tempFont;
			m_numExpressionPrefab.transform.Find ("NumBg/" + i.ToString () + "/Num").GetComponent<MeshRenderer> ().material = tempFont.material;
		}
	}

	/// <summary>
	/// Generates the factors for all seven tests at once, so a redo of a test reuses the same
	/// primes.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_bgForMenu = Instantiate (m_bgForMenuPrefab);
		m_prime0 = new int[m_maxTest];
		m_prime1 = new int[m_maxTest];
		m_prime2 = new int[m_maxTest];
		m_prime3 = new int[m_maxTest];
		m_prime4 = new int[m_maxTest];

		for (int i = 0; i < m_maxTest; i++) {
			// Random.Range with int arguments excludes the upper bound, so draws are 2 to 5. The
			// loop rejects composites by trial division: 4 fails at j = 2 and is redrawn, 3 is
			// accepted when j reaches 2 (= 3 - 1), and 5 when j reaches 4, so only 2, 3 and 5
			// survive.
			m_prime0 [i] = UnityEngine.Random.Range (2, 6);
			while (m_judePrime0) {
				// 2 has no divisor in [2, n), so the for loop would never run for it; it is
				// accepted directly.
				if (m_prime0 [i] == 2) {
					m_judePrime0 = false;
				} else {
					for (int j = 2; j < m_prime0 [i]; j++) {
						if (m_prime0 [i] % j == 0) {
							m_prime0 [i] = UnityEngine.Random.Range (2, 6);
							break;
						} else if (j == m_prime0 [i] - 1) {
							m_judePrime0 = false;
						}
					}
				}
			}
			// Same rejection loop for the second factor, and below for the third.
			m_prime1 [i] = UnityEngine.Random.Range (2, 6);
			while (m_judePrime1) {
				if (m_prime1 [i] == 2) {
					m_judePrime1 = false;
				} else {
					for (int j = 2; j < m_prime1 [i]; j++) {
						if (m_prime1 [i] % j == 0) {
							m_prime1 [i] = UnityEngine.Random.Range (2, 6);
							break;
						} else if (j == m_prime1 [i] - 1) {
							m_judePrime1 = false;
						}
					}
				}
			}
			m_prime2 [i] = UnityEngine.Random.Range (2, 6);
			while (m_judePrime2) {
				if (m_prime2 [i] == 2) {
					m_judePrime2 = false;
				} else {
					for (int j = 2; j < m_prime2 [i]; j++) {
						if (m_prime2 [i] % j == 0) {
							m_prime2 [i] = UnityEngine.Random.Range (2, 6);
							break;
						} else if (j == m_prime2 [i] - 1) {
							m_judePrime2 = false;
						}
					}
				}
			}
			// Resets the flags so the while loops run again for the next test; without this, every
			// later draw would be kept unchecked, including 4.
			m_judePrime0 = true;
			m_judePrime1 = true;
			m_judePrime2 = true;
			m_judePrime3 = true;
			m_judePrime4 = true;
		}
	}

	/// <summary>
	/// Builds the scene objects for m_currentTest; NewTest calls it again after destroying the
	/// previous instances.
	/// </summary>
	protected override void BuildSectionUI() {
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		// Places the player above y = -5.5, offset by half the renderer's bounds width plus 0.3.
		p_player.transform.position = new Vector3 (p_player.transform.position.x, -5.5f + p_player.GetComponent<Renderer>().bounds.size.x * 0.5f + 0.3f, 0f);
		if (m_currentLevel == 0) {
			m_expression = Instantiate (m_expressionPrefab);
			m_expression.name = "Expression";
			// Top shows the product of all three primes and Middle0 the product of the first two;
			// for primes 2, 3, 5 that is 30 and 6. MyAnimation later reads Middle0 to find which
			// chosen digits form that pair.
			m_expression.transform.Find ("Top").GetComponent<TextMesh> ().text = (m_prime0 [m_currentTest] * m_prime1 [m_currentTest] * m_prime2 [m_currentTest]).ToString ();
			m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text = (m_prime0 [m_currentTest] * m_prime1 [m_currentTest]).ToString ();
		}	
		m_numExpression = Instantiate (m_numExpressionPrefab);
		m_numExpression.name = "NumExpression";
		// The pad's Sum copies Top, and MyAnimation compares the player's product against this
		// copy.
		m_numExpression.transform.Find ("Sum").GetComponent<TextMesh> ().text = m_expression.transform.Find ("Top").GetComponent<TextMesh> ().text;
	}

	/// <summary>
	/// Handles input for the number pad. Digits go into slots One, Two, Three (then Four, Five) in
	/// order, with m_index counting entries; on desktop a press commits a digit, on tablets a press
	/// highlights and the release commits.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		// Checked before the base call, so no event, redo included, is handled during the check
		// animation.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}
		if (sender == p_redo && eventString == "down" && !m_duringAnimation) {
			RedoCurrentTest ();
		}
		// Status-bar buttons are left to the base class.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		// Only the digit buttons under NumBg reach the slot logic; each button's name is the digit
		// it enters.
		if (sender.transform.parent == m_numExpression.transform.Find ("NumBg")) {
			if (eventString == "enter" && !ResourceManager.Instance.isTablet) {
				sender.transform.Find ("Bg").gameObject.SetActive (true);
			}
			if (eventString == "exit") {
				sender.transform.Find ("Bg").gameObject.SetActive (false);
				if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
					m_iosObj = null;
				}
			}
			if (ResourceManager.Instance.isTablet && eventString == "down") {
				sender.transform.Find ("Bg").gameObject.SetActive (true);
				m_iosObj = sender;
			}
			// Desktop commits on press; tablet commits on release only while m_iosObj is still
			// set, meaning the finger has not left the pressed button.
			if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
				m_index++;
				// First digit: written into One, the pad moves under Two, One stays highlighted
				// and Two is marked as the next choice. The second branch does the same one slot
				// further on.
				if (m_index == 1) {
					m_numExpression.transform.Find ("One").Find ("Num").GetComponent<TextMesh> ().text = sender.name;
					m_numExpression.transform.Find ("NumBg").position = new Vector3 (m_numExpression.transform.Find ("Two").position.x, m_numExpression.transform.Find ("NumBg").position.y, 0);
					m_numExpression.transform.Find ("One").GetComponent<SpriteRenderer> ().enabled = false;
					m_numExpression.transform.Find ("One").Find ("Bg").gameObject.SetActive (true);
					m_numExpression.transform.Find ("Two").Find ("ChoiceBg").gameObject.SetActive (true);
					m_numExpression.transform.Find ("Two").GetComponent<SpriteRenderer> ().enabled = false;
				} else if (m_index == 2) {
					m_numExpression.transform.Find ("Two").Find ("Num").GetComponent<TextMesh> ().text = sender.name;
					m_numExpression.transform.Find ("NumBg").position = new Vector3 (m_numExpression.transform.Find ("Three").position.x, m_numExpression.transform.Find ("NumBg").position.y, 0);
					m_numExpression.transform.Find ("Two").Find ("Bg").gameObject.SetActive (true);
					m_numExpression.transform.Find ("Two").Find ("ChoiceBg").gameObject.SetActive (false);
					m_numExpression.transform.Find ("Three").Find ("ChoiceBg").gameObject.SetActive (true);
					m_numExpression.transform.Find ("Three").GetComponent<SpriteRenderer> ().enabled = false;
				} else if (m_index == 3) {
					// The third digit completes a three-factor answer: the pad and highlights are
					// hidden, then MyAnimation checks it. The coroutine's first step sets
					// m_duringAnimation before this call returns.
					m_numExpression.transform.Find ("Three").Find ("Num").GetComponent<TextMesh> ().text = sender.name;
					m_numExpression.transform.Find ("NumBg").gameObject.SetActive (false);
					m_numExpression.transform.Find ("One").Find ("Bg").gameObject.SetActive (false);
					m_numExpression.transform.Find ("Two").Find ("Bg").gameObject.SetActive (false);
					m_numExpression.transform.Find ("Three").Find ("ChoiceBg").gameObject.SetActive (false);
					StartCoroutine (MyAnimation ());
				} else if (m_index == 4) {
					// A fourth digit ends input for tests before index 4 and otherwise opens a
					// fifth slot; a fifth digit always ends input.
					m_numExpression.transform.Find ("Four").Find ("Num").GetComponent<TextMesh> ().text = sender.name;
					if (m_currentTest < 4) {
						m_numExpression.transform.Find ("NumBg").gameObject.SetActive (false);
						m_numExpression.transform.Find ("One").Find ("Bg").gameObject.SetActive (false);
						m_numExpression.transform.Find ("Two").Find ("Bg").gameObject.SetActive (false);
						m_numExpression.transform.Find ("Three").Find ("Bg").gameObject.SetActive (false);
						m_numExpression.transform.Find ("Four").Find ("ChoiceBg").gameObject.SetActive (false);
						StartCoroutine (MyAnimation ());
					} else {
						m_numExpression.transform.Find ("NumBg").position = new Vector3 (m_numExpression.transform.Find ("Five").position.x, m_numExpression.transform.Find ("NumBg").position.y, 0);
						m_numExpression.transform.Find ("Four").Find ("Bg").gameObject.SetActive (true);
						m_numExpression.transform.Find ("Four").Find ("ChoiceBg").gameObject.SetActive (false);
						m_numExpression.transform.Find ("Five").Find ("ChoiceBg").gameObject.SetActive (true);
						m_numExpression.transform.Find ("Five").GetComponent<SpriteRenderer> ().enabled = false;
					}
				} else if (m_index == 5) {
					m_numExpression.transform.Find ("Five").Find ("Num").GetComponent<TextMesh> ().text = sender.name;
					m_numExpression.transform.Find ("NumBg").gameObject.SetActive (false);
					m_numExpression.transform.Find ("One").Find ("Bg").gameObject.SetActive (false);
					m_numExpression.transform.Find ("Two").Find ("Bg").gameObject.SetActive (false);
					m_numExpression.transform.Find ("Three").Find ("Bg").gameObject.SetActive (false);
					m_numExpression.transform.Find ("Four").Find ("Bg").gameObject.SetActive (false);
					m_numExpression.transform.Find ("Five").Find ("ChoiceBg").gameObject.SetActive (false);
					StartCoroutine (MyAnimation ());
				}
			}
		}
	}

	/// <summary>
	/// Marks the attempt wrong and rebuilds the same test, since m_currentTest is unchanged.
	/// </summary>
	private void RedoCurrentTest() {
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	/// <summary>
	/// Rebuilds the expression and pad for m_currentTest and resets per-attempt state so input is
	/// accepted again.
	/// </summary>
	protected override void NewTest() {
		Destroy (m_numExpression);
		Destroy (m_expression);
		BuildSectionUI ();
		m_duringAnimation = false;
		m_index = 0;
		// Must be emptied because MyAnimation appends three targets on each run and reads only
		// indices 0 to 2.
		m_posList.Clear ();
	}

	/// <summary>
	/// Delegates to the parent's failure update.
	/// </summary>
	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// On success, advances to the next test and reports progress as tests passed over m_maxTest,
	/// e.g. 3 / 7 ≈ 0.43 after the third. On failure the index stays, so a rebuild shows the same
	/// primes.
	/// </summary>
	private void Finish() {
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Waits one second, then hands control to the parent's OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
	}

	/// <summary>
	/// Checks the answer and animates the outcome. m_duringAnimation stays true at the end of both
	/// paths, so input remains blocked until NewTest.
	/// </summary>
	private IEnumerator MyAnimation() {
		m_duringAnimation = true;
		yield return new WaitForSeconds (0.5f);
		int temp0 = int.Parse (m_numExpression.transform.Find ("One").Find ("Num").GetComponent<TextMesh> ().text);
		int temp1 = int.Parse (m_numExpression.transform.Find ("Two").Find ("Num").GetComponent<TextMesh> ().text);
		int temp2 = int.Parse (m_numExpression.transform.Find ("Three").Find ("Num").GetComponent<TextMesh> ().text);
		// The fourth and fifth factors are fixed at 1, so only the three chosen digits affect the
		// product.
		int temp3 = 1;
		int temp4 = 1;
		// Finds which pair of chosen digits multiplies to Middle0 and reorders temp0..temp2 so
		// that temp0 and temp1 are that pair. m_posList receives, in pick order, the expression
		// slot each chosen digit flies to. Example: with Middle0 6 and picks 5, 2, 3, neither test
		// matches, so the else branch gives temp0 3, temp1 2, temp2 5 and targets Middle1,
		// Bottom1, Bottom0.
		if (int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text) == temp0 * temp1) {
			m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
			m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
			m_posList.Add (m_expression.transform.Find ("Middle1").gameObject);
		} else if (int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text) == temp0 * temp2) {
			int m_temp = temp1;
			temp1 = temp2;
			temp2 = m_temp;
			m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
			m_posList.Add (m_expression.transform.Find ("Middle1").gameObject);
			m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
		} else {
			// Reached whenever neither test matches, including wrong answers; those then fail the
			// Sum comparison below.
			int m_temp = temp0;
			temp0 = temp2;
			temp2 = m_temp;
			m_posList.Add (m_expression.transform.Find ("Middle1").gameObject);
			m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
			m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
		}
		int sum = int.Parse (m_numExpression.transform.Find ("Sum").GetComponent<TextMesh> ().text);
		// A correct answer needs the full product to equal Sum, e.g. 3 × 2 × 5 = 30.
		if (sum == temp0 * temp1 * temp2 * temp3 * temp4) {
			m_expression.transform.Find ("Bottom0").Find ("Num").Find (temp0.ToString ()).gameObject.SetActive (true);
			m_expression.transform.Find ("Bottom1").Find ("Num").Find (temp1.ToString ()).gameObject.SetActive (true);
			// Digit sprites are enabled fully transparent, then iTween fades them to alpha 1 over
			// 0.5 s.
			m_expression.transform.Find ("Bottom0").Find ("Num").Find (temp0.ToString ()).GetComponent<SpriteRenderer> ().material.color = new Vector4 (1f, 1f, 1f, 0f);
			m_expression.transform.Find ("Bottom1").Find ("Num").Find (temp1.ToString ()).GetComponent<SpriteRenderer> ().material.color = new Vector4 (1f, 1f, 1f, 0f);
			m_expression.transform.Find ("Middle1").Find ("Num").Find (temp2.ToString ()).gameObject.SetActive (true);
			m_expression.transform.Find ("Middle1").Find ("Num").Find (temp2.ToString ()).GetComponent<SpriteRenderer> ().material.color = new Vector4 (1f, 1f, 1f, 0f);
			iTween.ColorTo (m_expression.transform.Find ("Bottom0").Find ("Num").Find (temp0.ToString ()).gameObject, iTween.Hash ("a", 1, "time", 0.5f, "EaseType", "linear"));
			iTween.ColorTo (m_expression.transform.Find ("Bottom1").Find ("Num").Find (temp1.ToString ()).gameObject, iTween.Hash ("a", 1, "time", 0.5f, "EaseType", "linear"));
			// At level 0, Middle1 is the third slot; other levels fade Bottom2 and Bottom3, and
			// Bottom4 from test index 4 on.
			if (m_currentLevel == 0) {
				iTween.ColorTo (m_expression.transform.Find ("Middle1").Find ("Num").Find (temp2.ToString ()).gameObject, iTween.Hash ("a", 1, "time", 0.5f, "EaseType", "linear"));
			} else {
				iTween.ColorTo (m_expression.transform.Find ("Bottom2").Find ("Num").Find (temp2.ToString ()).gameObject, iTween.Hash ("a", 1, "time", 0.5f, "EaseType", "linear"));
				iTween.ColorTo (m_expression.transform.Find ("Bottom3").Find ("Num").Find (temp3.ToString ()).gameObject, iTween.Hash ("a", 1, "time", 0.5f, "EaseType", "linear"));
				if (m_currentTest > 3) {
					iTween.ColorTo (m_expression.transform.Find ("Bottom4").Find ("Num").Find (temp4.ToString ()).gameObject, iTween.Hash ("a", 1, "time", 0.5f, "EaseType", "linear"));
				}
			}
			// Waits just past the 0.5 s fade.
			yield return new WaitForSeconds (0.55f);
			GameObject m_tempObject = null;
			// Each chosen digit is cloned and flown to its target. The clone turns blue and the
			// pad original grey, and its sorting order is forced to 6 to draw above the tree. It
			// drops to 0.5 below the target digit over 0.8 s, then rises onto it over 0.5 s. Each
			// wait is 0.01 s longer than its tween, so the moves don't overlap.
			m_tempObject = Instantiate (m_numExpression.transform.Find ("One").Find ("Num").gameObject);
			m_tempObject.name = "Num0";
			m_tempObject.transform.position = m_numExpression.transform.Find ("One").Find ("Num").position;
			m_tempObject.GetComponent<TextMesh> ().color = Color.blue;
			m_numExpression.transform.Find ("One").Find ("Num").GetComponent<TextMesh> ().color = Color.grey;
			Destroy (m_tempObject.GetComponent<SetSortingOrder> ());
			m_tempObject.AddComponent<SetSortingOrder> ().sortingOrder = 6;
			iTween.MoveTo (m_tempObject, iTween.Hash ("position", m_posList [0].transform.Find ("Num").Find (temp0.ToString ()).position - new Vector3 (0f, 0.5f, 0f), "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.81f);
			iTween.MoveTo (m_tempObject, iTween.Hash ("position", m_posList [0].transform.Find ("Num").Find (temp0.ToString ()).position, "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.51f);
			// Swaps the slot's sprite for its Bg, turns the clone green and parents it under the
			// expression's Bottom0, so it is destroyed with m_expression. The faded digit sprites
			// under Num are hidden in its place.
			m_posList [0].GetComponent<SpriteRenderer> ().enabled = false;
			m_posList [0].transform.Find ("Bg").gameObject.SetActive (true);
			m_tempObject.GetComponent<TextMesh> ().color = Color.green;
			m_tempObject.transform.SetParent (m_expression.transform.Find ("Bottom0"));
			m_posList [0].transform.Find ("Num").gameObject.SetActive (false);

			// Same sequence for the second digit, targeting m_posList[1] and parented under
			// Bottom1.
			m_tempObject = Instantiate (m_numExpression.transform.Find ("Two").Find ("Num").gameObject);
			m_tempObject.name = "Num0";
			m_tempObject.transform.position = m_numExpression.transform.Find ("Two").Find ("Num").position;
			m_tempObject.GetComponent<TextMesh> ().color = Color.blue;
			m_numExpression.transform.Find ("Two").Find ("Num").GetComponent<TextMesh> ().color = Color.grey;
			Destroy (m_tempObject.GetComponent<SetSortingOrder> ());
			m_tempObject.AddComponent<SetSortingOrder> ().sortingOrder = 6;
			iTween.MoveTo (m_tempObject, iTween.Hash ("position", m_posList [1].transform.Find ("Num").Find (temp1.ToString ()).position - new Vector3 (0f, 0.5f, 0f), "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.81f);
			iTween.MoveTo (m_tempObject, iTween.Hash ("position", m_posList [1].transform.Find ("Num").Find (temp1.ToString ()).position, "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.51f);
			m_posList [1].GetComponent<SpriteRenderer> ().enabled = false;
			m_posList [1].transform.Find ("Bg").gameObject.SetActive (true);
			m_tempObject.GetComponent<TextMesh> ().color = Color.green;
			m_tempObject.transform.SetParent (m_expression.transform.Find ("Bottom1"));
			m_posList [1].transform.Find ("Num").gameObject.SetActive (false);

			// Third digit, targeting m_posList[2] and parented under Middle1.
			m_tempObject = Instantiate (m_numExpression.transform.Find ("Three").Find ("Num").gameObject);
			m_tempObject.name = "Num0";
			m_tempObject.transform.position = m_numExpression.transform.Find ("Three").Find ("Num").position;
			m_tempObject.GetComponent<TextMesh> ().color = Color.blue;
			m_numExpression.transform.Find ("Three").Find ("Num").GetComponent<TextMesh> ().color = Color.grey;
			Destroy (m_tempObject.GetComponent<SetSortingOrder> ());
			m_tempObject.AddComponent<SetSortingOrder> ().sortingOrder = 6;
			iTween.MoveTo (m_tempObject, iTween.Hash ("position", m_posList [2].transform.Find ("Num").Find (temp2.ToString ()).position - new Vector3 (0f, 0.5f, 0f), "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.81f);
			iTween.MoveTo (m_tempObject, iTween.Hash ("position", m_posList [2].transform.Find ("Num").Find (temp2.ToString ()).position, "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.51f);
			m_posList [2].GetComponent<SpriteRenderer> ().enabled = false;
			m_posList [2].transform.Find ("Bg").gameObject.SetActive (true);
			m_tempObject.GetComponent<TextMesh> ().color = Color.green;
			m_tempObject.transform.SetParent (m_expression.transform.Find ("Middle1"));
			m_posList [2].transform.Find ("Num").gameObject.SetActive (false);

			// Slides the pad to y = -2 before reporting success.
			iTween.MoveTo (m_numExpression, iTween.Hash ("y", -2f, "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.5f);
			m_currentTestIsCorrect = true;
			Finish ();
		} else {
			// Wrong product: the equals sign flashes red twice over about 1.4 s, then failure is
			// reported.
			m_numExpression.transform.Find ("Equal").GetComponent<SpriteRenderer> ().color = Color.red;
			yield return new WaitForSeconds (0.3f);
			m_numExpression.transform.Find ("Equal").GetComponent<SpriteRenderer> ().color = Color.black;
			yield return new WaitForSeconds (0.3f);
			m_numExpression.transform.Find ("Equal").GetComponent<SpriteRenderer> ().color = Color.red;
			yield return new WaitForSeconds (0.3f);
			m_numExpression.transform.Find ("Equal").GetComponent<SpriteRenderer> ().color = Color.black;
			yield return new WaitForSeconds (0.5f);
			m_currentTestIsCorrect = false;
			// Puts p_beaconMiddle just right of the Sum value, at y 0.
			p_beaconMiddle.transform.position = new Vector3 (m_numExpression.transform.Find ("Sum").position.x + 0.5f, 0, 0);
			Finish ();
		}
	}
}
