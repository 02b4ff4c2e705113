/*
 * Runs a prime factorization quiz of seven tests. Each test shows a number built from small random
 * primes in a factor tree, and the learner picks its prime factors one at a time from a row of
 * number bubbles. Start loads the assets, draws every test's primes at once in InitGameVariables,
 * then has BuildSectionUI show the current test's tree and answer row. MouseActions writes each
 * pick into the next slot and, after the last slot, starts the MyAnimation coroutine. That
 * coroutine multiplies the picks, compares them with the shown number, and then either flies the
 * picks into the tree or flashes the equals sign before calling Finish. Level 0 uses three
 * factors; level 1 uses four on tests 0 to 3 and five on tests 4 to 6, and NewTest rebuilds the
 * display from m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Fields are shared by Start, MouseActions and the MyAnimation coroutine. m_expression,
/// m_numExpression and m_posList belong to a single test and are replaced in NewTest. The prime
/// arrays are filled once in InitGameVariables and then read by the index m_currentTest.
/// </summary>
public class PrimeFactorizationBubbleLIManager : SectionManager {

	/// <summary>
	/// Instantiated once in InitGameVariables from m_bgForMenuPrefab. NewTest does not touch it, so
	/// the same instance stays for the whole section.
	/// </summary>
	private GameObject m_bgForMenu;
	/// <summary>
	/// The factor tree for the current test, built from one of the three tree prefabs in
	/// BuildSectionUI. Its Top and Middle children hold the products that MyAnimation reads back.
	/// Its Bottom children (and Middle1 on level 0) are the slots the picks fly into.
	/// </summary>
	private GameObject m_expression;
	/// <summary>
	/// The answer row: slots One to Five, the Sum and Equal labels, and the NumBg group whose
	/// children are the clickable number bubbles. Like m_expression, it is destroyed and built
	/// again for every test.
	/// </summary>
	private GameObject m_numExpression;


	//Prefab
	private Sprite m_BGPrefab;
	/// <summary>
	/// Both background assets are fetched in LoadAssetBundle. This one is instantiated in
	/// InitGameVariables, so LoadAssetBundle must run first.
	/// </summary>
	private GameObject m_bgForMenuPrefab;
	/// <summary>
	/// The three-leaf tree, used on level 0.
	/// </summary>
	private GameObject m_expressionPrefab;
	/// <summary>
	/// Prefab of the answer row. A fresh copy is made in BuildSectionUI for each test.
	/// </summary>
	private GameObject m_numExpressionPrefab;
	/// <summary>
	/// Tree for four factors, used on level 1 tests 0 to 3.
	/// </summary>
	private GameObject m_expressionPrefab1;
	/// <summary>
	/// Tree for five factors, used on level 1 tests 4 to 6.
	/// </summary>
	private GameObject m_expressionPrefab2;


	/// <summary>
	/// Tree slots in the order the picks should land: entry k is where the copy of the k-th pick
	/// flies. MyAnimation appends to it, and in one branch it overwrites entry 1, so the list must
	/// be empty when a check starts. NewTest clears it.
	/// </summary>
	private List<GameObject> m_posList = new List<GameObject>();  

	/// <summary>
	/// Index of the test being shown, 0 to 6. It selects the column read from every m_prime array
	/// and decides between four and five factors on level 1. Only Finish advances it, and only on a
	/// correct answer.
	/// </summary>
	int m_currentTest = 0;
	/// <summary>
	/// Sets the length of all five prime arrays and is the denominator of the progress fraction in
	/// Finish.
	/// </summary>
	private int m_maxTest = 7;

	/// <summary>
	/// Written by MyAnimation just before it calls Finish, which reads it to choose the success or
	/// failure path.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Checked before anything else in MouseActions, so while it is true even the base handler
	/// never sees an event. NewTest sets it to false when a test is rebuilt.
	/// </summary>
	bool m_duringAnimation = false;

	/// <summary>
	/// 0 is the easy level with three factors and 1 is the advanced level with four or five.
	/// BuildSectionUI, MouseActions and MyAnimation branch only on these two values.
	/// </summary>
	int m_currentLevel;
	/// <summary>
	/// One array per factor position, each m_maxTest long and indexed by test. m_prime3 is filled
	/// only on level 1, and m_prime4 only at indices 4 to 6 on level 1. Every other entry keeps the
	/// default 0.
	/// </summary>
	private int[] m_prime0;
	private int[] m_prime1;
	private int[] m_prime2;
	private int[] m_prime3;
	private int[] m_prime4;
	/// <summary>
	/// Number of picks made in the current test. MouseActions increments it before choosing which
	/// slot to fill, so the first pick sees 1. NewTest resets it to 0.
	/// </summary>
	private int m_index = 0;
	/// <summary>
	/// While its flag is true, each prime-check loop in InitGameVariables keeps running, and the
	/// loop clears the flag once the drawn value passes. All five flags are set back to true at the
	/// end of each test's pass.
	/// </summary>
	private bool m_judePrime0 = true;
	private bool m_judePrime1 = true;
	private bool m_judePrime2 = true;
	private bool m_judePrime3 = true;
	private bool m_judePrime4 = true;
	/// <summary>
	/// Set when the last slot is filled and the check starts. While true, MouseActions drops the
	/// return, info and gold buttons and ignores redo. MyAnimation does not clear it, so the row
	/// stays locked after either outcome until NewTest resets it.
	/// </summary>
	private bool m_controlRodo = false;

	/// <summary>
	/// Tablet only: the bubble the current touch started on, or null. A pick on release requires it
	/// to be non-null.
	/// </summary>
	private GameObject m_iosObj = null;



	// Use this for initialization
	void Start () {
		//欄位初始化
		BuildCommonUI ();//建立共用元件

		// The order matters. InitGameVariables instantiates a prefab fetched by LoadAssetBundle,
		// and BuildSectionUI reads both the prefabs and the prime arrays that InitGameVariables
		// fills.
		LoadAssetBundle();
		LoadFont ();

		// All seven tests' factors are drawn here, once, before the first test is shown. Later
		// tests and redos reuse these values and do not draw again.
		InitGameVariables();
		
		// BuildSectionUI uses this as the column into the prime arrays, so the first test shown is
		// index 0.
		m_currentTest = 0; 
		BuildSectionUI ();
	}

	void Update () {

	}

	/// <summary>
	/// Looks up each asset by name in p_assetBundle, which comes from the base class. Here they are
	/// only fetched; Instantiate is called on them later, in InitGameVariables and BuildSectionUI.
	/// </summary>
	protected override void LoadAssetBundle() {
		// A sprite, not a prefab: BuildSectionUI assigns it straight to the scene's Background
		// renderer on every rebuild.
		m_BGPrefab = p_assetBundle.LoadAsset <Sprite> ("BG_section1_5"); 

		m_bgForMenuPrefab  = p_assetBundle.LoadAsset<GameObject> ("BG_section1_5_BgForMenu");
		m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_7_Expression");
		m_numExpressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_7_NumExpression");
		m_expressionPrefab1 = p_assetBundle.LoadAsset<GameObject>("Section1_7_Expression1");
		m_expressionPrefab2 = p_assetBundle.LoadAsset<GameObject>("Section1_7_Expression2");
	}

	protected void LoadFont()
	{
		Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
	}

	/// <summary>
	/// Reads the level first, because it decides whether the fourth and fifth factors are drawn.
	/// Each factor is drawn at random and rerolled until a trial-division loop accepts it as prime.
	/// A whole test is drawn again if its product equals the previous test's product.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_bgForMenu = Instantiate (m_bgForMenuPrefab);

		// All five arrays are created on both levels. Entries that a level or test does not use
		// stay 0.
		m_prime0 = new int[m_maxTest];
		m_prime1 = new int[m_maxTest];
		m_prime2 = new int[m_maxTest];
		m_prime3 = new int[m_maxTest];
		m_prime4 = new int[m_maxTest];

		//產生一個數字為10以下的質數
		for (int i = 0; i < m_maxTest; i++) {
			// Random.Range with int arguments excludes the upper bound, so this draws 2..5. The
			// loop below rerolls composites, which leaves only 2, 3 or 5 for the first three
			// factors.
			m_prime0[i] = Random.Range (2, 6);

			//用for使10以下的質數進行兩兩配對，有配對成功的代表非質數，反之則為質數
			while (m_judePrime0) {
				// 2 needs its own case. The trial-division loop starts at j = 2 and requires j <
				// value, so for 2 its body never runs, the flag would never clear, and the while
				// would spin forever.
				if (m_prime0[i] == 2) {
					m_judePrime0 = false;
				} else {
					// Trial division by every j from 2 to value - 1. A divisor rerolls the value
					// and starts a new pass of the while; reaching value - 1 with no divisor
					// accepts it. For example, a draw of 4 fails at j = 2 and is redrawn, while a
					// draw of 5 passes 2, 3 and 4 and is kept.
					for (int j = 2; j < m_prime0[i]; j++) {
						if (m_prime0[i] % j == 0) {
							m_prime0[i] = Random.Range (2, 6);
							break;
						} else if (j == m_prime0[i] - 1) {
							m_judePrime0 = false;
							break;
						}
					}
				}
			}
			// The second and third factors repeat the same draw and check, each with its own flag.
			// The three are independent and may be equal, as in 2 × 2 × 2 = 8.
			m_prime1[i] = Random.Range (2, 6);	
			while (m_judePrime1) {
				if (m_prime1[i] == 2) {
					m_judePrime1 = false;
				} else {
					for (int j = 2; j < m_prime1[i]; j++) {
						if (m_prime1[i] % j == 0) {
							m_prime1[i] = Random.Range (2, 6);
							break;
						} else if (j == m_prime1[i] - 1) {
							m_judePrime1 = false;
							break;
						}
					}
				}
			}
			// With three factors from 2, 3 and 5, a level-0 number lies between 8 (2 × 2 × 2) and
			// 125 (5 × 5 × 5).
			m_prime2[i] = Random.Range (2, 6);	
			while (m_judePrime2) {
				if (m_prime2[i] == 2) {
					m_judePrime2 = false;
				} else {
					for (int j = 2; j < m_prime2[i]; j++) {
						if (m_prime2[i] % j == 0) {
							m_prime2[i] = Random.Range (2, 6);
							break;
						} else if (j == m_prime2[i] - 1) {
							m_judePrime2 = false;
							break;
						}
					}
				}
			}
			//若為進階題，就另外再產生兩個數字為10以下的質數
			if (m_currentLevel == 1) {
				// The extra advanced-level factors draw from 2..9, so after the prime filter they
				// can also be 7, which the first three factors never are.
				m_prime3[i] = Random.Range (2, 10);	
				// Over 2 to 9, the rerolled draws are 4, 6, 8 and 9, so the kept value is 2, 3, 5
				// or 7.
				while (m_judePrime3) {
					if (m_prime3[i] == 2) {
						m_judePrime3 = false;
					} else {
						for (int j = 2; j < m_prime3[i]; j++) {
							if (m_prime3[i] % j == 0) {
								m_prime3[i] = Random.Range (2, 10);
								break;
							} else if (j == m_prime3[i] - 1) {
								m_judePrime3 = false;
								break;
							}
						}
					}
				}
				// Only indices 4, 5 and 6, the last three of the seven tests, get a fifth factor.
				// The first four advanced tests use four factors, matching the m_currentTest < 4
				// split in BuildSectionUI and MouseActions.
				if (i > 3) {
					// The largest five-factor number is 5 × 5 × 5 × 7 × 7 = 6125, well inside int
					// range for the products computed here and in BuildSectionUI.
					m_prime4[i] = Random.Range (2, 10);	
					while (m_judePrime4) {
						if (m_prime4[i] == 2) {
							m_judePrime4 = false;
						} else {
							for (int j = 2; j < m_prime4[i]; j++) {
								if (m_prime4[i] % j == 0) {
									m_prime4[i] = Random.Range (2, 10);
									break;
								} else if (j == m_prime4[i] - 1) {
									m_judePrime4 = false;
									break;
								}
							}
						}
					}
				}
			}
			// Writes the three-factor product to the Unity console on every pass, including passes
			// that the check below sends back for a redraw.
			print(m_prime0[i] * m_prime1[i] * m_prime2[i]);
			// This redraws the same index when its product equals the previous test's product, so
			// two consecutive tests never show the same number. Only neighbours are compared, so a
			// value can still reappear two or more tests later. The i-- is undone by the loop's
			// i++, and the flags below are reset before the redraw.
			if (i != 0 && m_currentLevel == 0 && m_prime0[i] * m_prime1[i] * m_prime2[i] == m_prime0[i-1] * m_prime1[i-1] * m_prime2[i-1] || 
			    i != 0 && m_currentLevel == 1 && i > 3 && m_prime0[i] * m_prime1[i] * m_prime2[i] * m_prime3[i] * m_prime4[i] == m_prime0[i-1] * m_prime1[i-1] * m_prime2[i-1] * m_prime3[i-1] * m_prime4[i-1] ||
			    i != 0 && m_currentLevel == 1 && i < 4 && m_prime0[i] * m_prime1[i] * m_prime2[i] * m_prime3[i] == m_prime0[i-1] * m_prime1[i-1] * m_prime2[i-1] * m_prime3[i-1]) {
				// For i == 4 on level 1, index 3 never got a fifth factor, so its m_prime4 entry
				// is 0. The five-factor product it is compared with is therefore 0 and never
				// matches. Every clause requires i != 0, so i never drops below 0 here.
				i--;
			}
			// These flags must be true again before the next pass, or the prime-check loops would
			// be skipped and raw, possibly composite, draws would remain.
			m_judePrime0 = true;
			m_judePrime1 = true;
			m_judePrime2 = true;
			m_judePrime3 = true;
			m_judePrime4 = true;
		}
	}

	/// <summary>
	/// Builds the display for test m_currentTest from the prime arrays. The tree's Top shows the
	/// full product and its Middle nodes show partial products, while the leaf slots wait for
	/// MyAnimation to fill them. It runs from Start and again from NewTest after the old objects
	/// are destroyed.
	/// </summary>
	protected override void BuildSectionUI() {
		// Needs a scene object named Background that has a SpriteRenderer. The same sprite is
		// assigned again on every rebuild.
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;
		// The player is pinned to y = -4.2 in this section, whatever its height was before.
		p_player.transform.position = new Vector3 (p_player.transform.position.x, -4.2f, 0);

		//產生第1題的表達式，第1題為3個質數相乘，因此產生出式子為兩個數字相乘再乘上一個數
		if (m_currentLevel == 0) {
			// Level 0 example: primes 2, 3 and 5 give Top 30 and Middle0 6. The third prime has no
			// Middle text set here; it is filled in at Middle1 by MyAnimation.
			m_expression = Instantiate (m_expressionPrefab);		
			m_expression.name = "Expression";
			m_expression.transform.Find ("Top").GetComponent <TextMesh> ().text = (m_prime0[m_currentTest] * m_prime1[m_currentTest] * m_prime2[m_currentTest]).ToString();
			m_expression.transform.Find ("Middle0").GetComponent <TextMesh> ().text = (m_prime0[m_currentTest] * m_prime1[m_currentTest]).ToString();
		} else if (m_currentLevel == 1) {
			// In the four-factor tree, Middle0 = p0*p1 and Middle1 = p2*p3. For example, 2, 3, 5,
			// 7 gives Top 210, Middle0 6 and Middle1 35.
			if (m_currentTest < 4) {//進階題的前4題有4個數相乘的表達式
				m_expression = Instantiate (m_expressionPrefab1);		
				m_expression.name = "Expression";
				m_expression.transform.Find ("Top").GetComponent <TextMesh> ().text = (m_prime0[m_currentTest] * m_prime1[m_currentTest] * m_prime2[m_currentTest] * m_prime3[m_currentTest]).ToString();
				m_expression.transform.Find ("Middle0").GetComponent <TextMesh> ().text = (m_prime0[m_currentTest] * m_prime1[m_currentTest]).ToString();
				m_expression.transform.Find ("Middle1").GetComponent <TextMesh> ().text = (m_prime2[m_currentTest] * m_prime3[m_currentTest]).ToString();
			} else {//進階題的最後3題有5個數相乘的表達式
				// Five-factor example: primes 2, 3, 5, 7 and 3 give Top 630, Middle0 30 (2 × 3 ×
				// 5), Middle1 21 (7 × 3) and Middle2 6 (2 × 3).
				m_expression = Instantiate (m_expressionPrefab2);		
				m_expression.name = "Expression";
				m_expression.transform.Find ("Top").GetComponent <TextMesh> ().text = (m_prime0[m_currentTest] * m_prime1[m_currentTest] * m_prime2[m_currentTest] * m_prime3[m_currentTest] * m_prime4[m_currentTest]).ToString();
				m_expression.transform.Find ("Middle0").GetComponent <TextMesh> ().text = (m_prime0[m_currentTest] * m_prime1[m_currentTest] * m_prime2[m_currentTest]).ToString();
				m_expression.transform.Find ("Middle1").GetComponent <TextMesh> ().text = (m_prime3[m_currentTest] * m_prime4[m_currentTest]).ToString();
				m_expression.transform.Find ("Middle2").GetComponent <TextMesh> ().text = (m_prime0[m_currentTest] * m_prime1[m_currentTest]).ToString();
			}
		}

		//產生所有數字及乘法符號按鈕
		m_numExpression = Instantiate (m_numExpressionPrefab);	
		m_numExpression.name = "NumExpression";
		// Sum mirrors Top's text. MyAnimation later parses this text as the target product, so
		// both must stay plain integers.
		m_numExpression.transform.Find ("Sum").GetComponent<TextMesh> ().text = m_expression.transform.Find ("Top").GetComponent <TextMesh> ().text;
		if (m_currentLevel == 1) {
			// The number row's prefab shows three slots by default. The advanced level turns on
			// the fourth slot, and tests 4 to 6 also turn on the fifth.
			m_numExpression.transform.Find ("MultSign2").gameObject.SetActive (true);
			m_numExpression.transform.Find ("Four").gameObject.SetActive (true);
			if (m_currentTest > 3) {
				m_numExpression.transform.Find ("MultSign3").gameObject.SetActive (true);
				m_numExpression.transform.Find ("Five").gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Handles every pointer event for the section, with the guards in a fixed order: the animation
	/// flag, the lock on return, info and gold, the base handler, the blocked flag, redo, and then
	/// status-bar buttons. Only number bubbles reach the picking logic at the end.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		// All input is ignored while m_duringAnimation is set.
		if (m_duringAnimation == true) {
			return;
		}
		//防止按到退出跟ㄛ撲，一進行小男孩比較時別人不可按其他按鈕
		if (m_controlRodo == true) {
			// These three are dropped before the base handler sees them, so they cannot act while
			// a check is running. Other buttons still reach the base handler.
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
				return;
			}
		}
		// The base handler runs for every event that passes the guards above. p_blocked is read
		// only after it returns, so the base handler's own work on this event happens even when
		// the rest is skipped.
		base.MouseActions(sender,eventString);
		if (p_blocked == true) {
			return;
		}		

		// Redo requires m_controlRodo to be false, so it cannot rebuild the test while MyAnimation
		// is still using the current objects.
		if (sender == p_redo && eventString == "down" && m_controlRodo == false) {
			RedoCurrentTest ();
		}
		// Other status-bar buttons stop here after the base handler has processed them, so they
		// never reach the bubble logic.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		//當兩個數字球結合後有變大效果
		if (sender.transform.parent == m_numExpression.transform.Find ("NumBg")) {
			// Hover highlight for mouse input only. A tablet has no hover, so it shows the
			// highlight on press instead, below.
			if (eventString == "enter" && ResourceManager.Instance.isTablet == false) {
				sender.transform.Find ("Bg").gameObject.SetActive (true);
			}
			// Leaving a bubble hides its highlight for both kinds of input.
			if (eventString == "exit") {
				sender.transform.Find ("Bg").gameObject.SetActive (false);
				// On a tablet, leaving the bubble before lifting the finger cancels the pick,
				// because m_iosObj is cleared and the "up" check below then fails.
				if (ResourceManager.Instance.isTablet == true && sender == m_iosObj) {
					m_iosObj = null;
				}
			}
			// On a tablet the press only highlights and records the bubble; the pick itself waits
			// for the release.
			if (eventString == "down" && ResourceManager.Instance.isTablet == true) {
				sender.transform.Find ("Bg").gameObject.SetActive (true);
				// m_iosObj is set only here and cleared only when the finger leaves that same
				// bubble. A completed pick leaves it set.
				m_iosObj = sender;
			}
			// A mouse picks on press. A tablet picks on release, and only if the press started on
			// a bubble and was not dragged off. This keeps a swipe across bubbles from choosing
			// them.
			if ((eventString == "down" && ResourceManager.Instance.isTablet == false) 
			    || (eventString == "up" && ResourceManager.Instance.isTablet == true && m_iosObj != null)) {
				// m_index is the number of picks so far: 1 to 3 on the easy level, up to 4 or 5 on
				// the advanced level. Each step writes the pick into the matching slot and moves
				// the NumBg highlight to the next slot. The last step hides the highlight and
				// starts the check.
				m_index++;
				if (m_index == 1) {
					// The bubble's name becomes the slot's text. MyAnimation parses these texts
					// with int.Parse and looks up tree children by the same string, so bubble
					// names must be plain integers.
					m_numExpression.transform.Find ("One").Find ("Num").GetComponent<TextMesh> ().text = sender.name;
					// Moving NumBg to the next slot's x carries all its child bubbles along, so
					// the choices sit under the slot to be filled next. The filled slot's sprite
					// is hidden and its Bg shown, and the next slot's ChoiceBg marks it as
					// current.
					m_numExpression.transform.Find ("NumBg").position = new Vector3 (m_numExpression.transform.Find ("Two").position.x, m_numExpression.transform.Find ("NumBg").position.y, 0);
					m_numExpression.transform.Find ("One").GetComponent<SpriteRenderer> ().enabled = false;
					m_numExpression.transform.Find ("One").Find ("Bg").gameObject.SetActive (true);
					m_numExpression.transform.Find ("Two").Find ("ChoiceBg").gameObject.SetActive (true);
					m_numExpression.transform.Find ("Two").GetComponent<SpriteRenderer> ().enabled = false;
				} else if (m_index == 2) {
					// The second pick moves the choices under Three and marks Three as current,
					// taking the mark off Two.
					m_numExpression.transform.Find ("Two").Find ("Num").GetComponent<TextMesh> ().text = sender.name;
					m_numExpression.transform.Find ("NumBg").position = new Vector3 (m_numExpression.transform.Find ("Three").position.x, m_numExpression.transform.Find ("NumBg").position.y, 0);
					m_numExpression.transform.Find ("Two").Find ("Bg").gameObject.SetActive (true);
					m_numExpression.transform.Find ("Two").Find ("ChoiceBg").gameObject.SetActive (false);
					m_numExpression.transform.Find ("Three").Find ("ChoiceBg").gameObject.SetActive (true);
					m_numExpression.transform.Find ("Three").GetComponent<SpriteRenderer> ().enabled = false;

				} else if (m_index == 3) {
					m_numExpression.transform.Find ("Three").Find ("Num").GetComponent<TextMesh> ().text = sender.name;
					// On level 0 the third pick is the last one. The highlight and slot
					// backgrounds are cleared, and hiding NumBg also deactivates its child
					// bubbles, so no further pick can arrive while MyAnimation runs.
					if (m_currentLevel == 0) {
						m_numExpression.transform.Find ("NumBg").gameObject.SetActive (false);
						m_numExpression.transform.Find ("One").Find ("Bg").gameObject.SetActive (false);
						m_numExpression.transform.Find ("Two").Find ("Bg").gameObject.SetActive (false);
						m_numExpression.transform.Find ("Three").Find ("ChoiceBg").gameObject.SetActive (false);
						m_controlRodo = true;
						StartCoroutine (MyAnimation ());
					} else if (m_currentLevel == 1)	{
						// On level 1 picking continues at the fourth slot, which BuildSectionUI
						// switched on for this level.
						m_numExpression.transform.Find ("NumBg").position = new Vector3 (m_numExpression.transform.Find ("Four").position.x, m_numExpression.transform.Find ("NumBg").position.y, 0);
						m_numExpression.transform.Find ("Three").Find ("Bg").gameObject.SetActive (true);
						m_numExpression.transform.Find ("Three").Find ("ChoiceBg").gameObject.SetActive (false);
						m_numExpression.transform.Find ("Four").Find ("ChoiceBg").gameObject.SetActive (true);
						m_numExpression.transform.Find ("Four").GetComponent<SpriteRenderer> ().enabled = false;
					}
				} else if (m_index == 4) {
					// The fourth pick is reachable only on level 1, because level 0 hides the
					// bubbles after three picks.
					m_numExpression.transform.Find ("Four").Find ("Num").GetComponent<TextMesh> ().text = sender.name;
					// Tests 0 to 3 end at the fourth pick, in the same way the three-pick case
					// ends. Later tests move on to the fifth slot.
					if (m_currentTest < 4) {
						m_numExpression.transform.Find ("NumBg").gameObject.SetActive (false);
						m_numExpression.transform.Find ("One").Find ("Bg").gameObject.SetActive (false);
						m_numExpression.transform.Find ("Two").Find ("Bg").gameObject.SetActive (false);
						m_numExpression.transform.Find ("Three").Find ("Bg").gameObject.SetActive (false);
						m_numExpression.transform.Find ("Four").Find ("ChoiceBg").gameObject.SetActive (false);
						m_controlRodo = true;
						StartCoroutine (MyAnimation ());
					} else {
						m_numExpression.transform.Find ("NumBg").position = new Vector3 (m_numExpression.transform.Find ("Five").position.x, m_numExpression.transform.Find ("NumBg").position.y, 0);
						m_numExpression.transform.Find ("Four").Find ("Bg").gameObject.SetActive (true);
						m_numExpression.transform.Find ("Four").Find ("ChoiceBg").gameObject.SetActive (false);
						m_numExpression.transform.Find ("Five").Find ("ChoiceBg").gameObject.SetActive (true);
						m_numExpression.transform.Find ("Five").GetComponent<SpriteRenderer> ().enabled = false;
					}
				} else if (m_index == 5) {
					// The fifth pick, reached only on level 1 tests 4 to 6, clears every slot
					// background and starts the check.
					m_numExpression.transform.Find ("Five").Find ("Num").GetComponent<TextMesh> ().text = sender.name;
					m_numExpression.transform.Find ("NumBg").gameObject.SetActive (false);
					m_numExpression.transform.Find ("One").Find ("Bg").gameObject.SetActive (false);
					m_numExpression.transform.Find ("Two").Find ("Bg").gameObject.SetActive (false);
					m_numExpression.transform.Find ("Three").Find ("Bg").gameObject.SetActive (false);
					m_numExpression.transform.Find ("Four").Find ("Bg").gameObject.SetActive (false);
					m_numExpression.transform.Find ("Five").Find ("ChoiceBg").gameObject.SetActive (false);
					m_controlRodo = true;
					StartCoroutine (MyAnimation ());
				}
			}
		}
	}
	/// <summary>
	/// Rebuilds the same test, because m_currentTest is unchanged. The prime arrays are not drawn
	/// again, so the learner sees the same number.
	/// </summary>
	private void RedoCurrentTest() {
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	/// <summary>
	/// Everything is rebuilt from the current m_currentTest. m_posList must be emptied because
	/// MyAnimation appends to it and indexes from 0. m_index and m_controlRodo are cleared so
	/// picking starts again at slot one with the buttons unlocked.
	/// </summary>
	protected override void NewTest() {
		// The fields are reassigned to the new objects that BuildSectionUI makes, so later code
		// never reaches the old ones. Unity destroys children with their parent, so the flown
		// copies that MyAnimation parented under the tree go with m_expression.
		Destroy (m_numExpression);
		Destroy (m_expression);
		m_posList.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;
		m_index = 0;
		m_controlRodo = false;
	}
	
	private void UpdatePlayerOnFailure ()
	{
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// Progress only advances on a correct answer. The status fraction counts finished tests out of
	/// seven, so after the third correct test it is 3/7, about 0.43.
	/// </summary>
	private void Finish()
	{
		// Finish runs once per check, at the end of MyAnimation.
		if (m_currentTestIsCorrect) {
			// A failed test keeps its index, so any later rebuild shows the same number. Only this
			// increment moves on to the next test's primes.
			m_currentTest++;
			float statusLevel = (float)m_currentTest/(float)m_maxTest;
			base.UpdatePlayerOnSuccess ();
			// After the seventh correct test, statusLevel reaches 7/7 = 1.
			base.UpdateStatusBarOnSuccess (statusLevel);
		} else {
			// Calls this class's own UpdatePlayerOnFailure, which only forwards to the base
			// version.
			UpdatePlayerOnFailure ();
			base.UpdateStatusBarOnFailure ();
		}

	}

	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds (1.0f);
		OnTestFinished();
	}

	/// <summary>
	/// Judges the picked factors and plays the result. The pause at the start lets the last pick
	/// show before the check runs.
	/// </summary>
	private IEnumerator MyAnimation()
	{
		yield return new WaitForSeconds (0.5f);
		//從數字按鈕取得選取的數字
		int temp0 = int.Parse (m_numExpression.transform.Find ("One").Find ("Num").GetComponent<TextMesh> ().text);
		int temp1 = int.Parse (m_numExpression.transform.Find ("Two").Find ("Num").GetComponent<TextMesh> ().text);
		int temp2 = int.Parse (m_numExpression.transform.Find ("Three").Find ("Num").GetComponent<TextMesh> ().text);
		// Unused factor slots stay at 1, so the single product check below works for three, four
		// or five factors.
		int temp3 = 1;
		int temp4 = 1;

		// The learner may pick the primes in any order. This step swaps them so temp0*temp1 equals
		// Middle0 and fills m_posList with the tree slot each pick should fly to, in pick order.
		// If no pairing matches, the last branch assumes the remaining pair and swaps anyway. The
		// product check below still decides right or wrong.
		if (m_currentLevel == 0) {//若選的數字中前兩個數字相乘會成為質因數的其中一個數
			// Example: Middle0 6 with picks 2, 3, 5. Since 2 × 3 = 6, the order stays, and the
			// picks fly to Bottom0, Bottom1 and Middle1 in turn.
			if (int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text) == temp0 * temp1) {//則依照正確的順序存放在陣列中
				m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
				m_posList.Add (m_expression.transform.Find ("Middle1").gameObject);

			} else if (int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text) == temp0 * temp2) {//若第一個數字與第三個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
				int m_temp = temp1;
				temp1 = temp2;
				temp2 = m_temp;

				//依照正確的順序存放在陣列中
				m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
				m_posList.Add (m_expression.transform.Find ("Middle1").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
			} else {//若第二個數字與第三個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
				int m_temp = temp0;
				temp0 = temp2;
				temp2 = m_temp;

				//依照正確的順序存放在陣列中
				m_posList.Add (m_expression.transform.Find ("Middle1").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
			}
		}

		if (m_currentLevel == 1) {//進階題要進行5個數的質因式分解
			// The fourth slot is parsed only on level 1. On level 0, temp3 keeps its value of 1.
			temp3 = int.Parse (m_numExpression.transform.Find ("Four").Find ("Num").GetComponent<TextMesh> ().text);//取得數字按鈕的第四個數字
			// The branches try every pair among the first four picks against Middle0 = p0*p1. The
			// first match wins, so with repeated primes several pairs can match and the earliest
			// listed one is used. If none matches, m_posList stays empty here.
			if (int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text) == temp0 * temp1) {//若選的數字中前兩個數字相乘會成為質因數的其中一個數
				//則依照正確的順序存放在陣列中
				m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
			} else if (int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text) == temp0 * temp2) {//若第一個數字與第三個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
				int m_temp = temp1;
				temp1 = temp2;
				temp2 = m_temp;

				//依照正確的順序存放在陣列中
				m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
			} else if (int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text) == temp0 * temp3) {//若第一個數字與第四個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
				int m_temp = temp1;
				temp1 = temp3;
				temp3 = m_temp;

				//依照正確的順序存放在陣列中
				m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
			} else if (int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text) == temp1 * temp2) {//若第二個數字與第三個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
				int m_temp = temp0;
				temp0 = temp2;
				temp2 = m_temp;

				//依照正確的順序存放在陣列中
				m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
			} else if (int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text) == temp1 * temp3) {//若第二個數字與第四個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
				int m_temp = temp0;
				temp0 = temp3;
				temp3 = m_temp;

				//依照正確的順序存放在陣列中
				m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
			} else if (int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text) == temp2 * temp3) {//若第三個數字與第四個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
				int m_temp = temp1;
				temp1 = temp3;
				temp3 = m_temp;

				m_temp = temp0;
				temp0 = temp2;
				temp2 = m_temp;
				//依照正確的順序存放在陣列中
				m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
				m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
			} 

			// For five factors, the pair is first matched against Middle2 = p0*p1. Then whichever
			// of the remaining picks times Middle2 gives Middle0 is taken as the third factor. For
			// example, with Middle2 6 and Middle0 30, the 5 is placed third.
			if (m_currentTest > 3) {//第五題到第七題要取出第五個數字
				temp4 = int.Parse (m_numExpression.transform.Find ("Five").Find ("Num").GetComponent<TextMesh> ().text);//取得數字按鈕的第五個數字

				// Ten pair tests follow, one for each pair of the five picks, tried against
				// Middle2 in a fixed order. The first match fixes the first two slots and swaps
				// that pair to the front.
				if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) == temp0 * temp1) {//若第一個數字與第二個數字相乘會成為質因數的其中一個數
					//則依照正確的順序存放在陣列中
					m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
					m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
					if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp2 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第三個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp3 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第四個數字會等於選的數字中前兩個數字相乘則為正確順序
						int m_temp = temp2;
						temp2 = temp3;
						temp3 = m_temp;
						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);

					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp4 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第五個數字會等於選的數字中前兩個數字相乘則為正確順序
						int m_temp = temp2;
						temp2 = temp4;
						temp4 = m_temp;
						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);

					}
				} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) == temp0 * temp2) {//若第一個數字與第三個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
					int m_temp = temp1;
					temp1 = temp2;
					temp2 = m_temp;

					//依照正確的順序存放在陣列中
					m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
					m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
					if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp2 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第三個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp3 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第四個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp3;
						temp3 = m_temp;
						//依照正確的順序存放在陣列中
						m_posList[1] = m_expression.transform.Find ("Bottom3").gameObject;
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);

					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp4 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第五個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp4;
						temp4 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);

					}
				} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) == temp0 * temp3) {//若第一個數字與第四個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
					int m_temp = temp1;
					temp1 = temp3;
					temp3 = m_temp;

					//依照正確的順序存放在陣列中
					m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
					m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
					if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp2 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第三個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp3 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第四個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp3;
						temp3 = m_temp;
						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);

					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp4 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第五個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp4;
						temp4 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);

					}
				} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) == temp0 * temp4) {//若第一個數字與第五個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
					// When the pair includes the fifth pick, that pick moves into second place and
					// the old second pick moves to fifth place, where the Middle0 tests below can
					// still find it.
					int m_temp = temp1;
					temp1 = temp4;
					temp4 = m_temp;

					//依照正確的順序存放在陣列中
					m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
					m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
					if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp2 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第三個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp3 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第四個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp3;
						temp3 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);

					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp4 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第五個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp4;
						temp4 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);

					}
				} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) == temp1 * temp2) {//若第二個數字與第三個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
					int m_temp = temp0;
					temp0 = temp2;
					temp2 = m_temp;

					//依照正確的順序存放在陣列中
					m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
					m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
					if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp2 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第三個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp3 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第四個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp3;
						temp3 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);

					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp4 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第五個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp4;
						temp4 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);

					}
				} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) == temp1 * temp3) {//若第二個數字與第四個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
					int m_temp = temp0;
					temp0 = temp3;
					temp3 = m_temp;

					//依照正確的順序存放在陣列中
					m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
					m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
					if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp2 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第三個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp3 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第四個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp3;
						temp3 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);

					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp4 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第五個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp4;
						temp4 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);

					}
				} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) == temp1 * temp4) {//若第二個數字與第五個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
					int m_temp = temp0;
					temp0 = temp4;
					temp4 = m_temp;

					//依照正確的順序存放在陣列中
					m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
					m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
					if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp2 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第三個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp3 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第四個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp3;
						temp3 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);

					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp4 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第五個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp4;
						temp4 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
					}
				} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) == temp2 * temp3) {//若第三個數字與第四個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
					int m_temp = temp1;
					temp1 = temp3;
					temp3 = m_temp;

					m_temp = temp0;
					temp0 = temp2;
					temp2 = m_temp;

					//依照正確的順序存放在陣列中
					m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
					m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
					if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp2 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第三個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp3 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第四個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp3;
						temp3 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);

					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp4 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第五個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp4;
						temp4 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
					}
				} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) == temp2 * temp4) {//若第三個數字與第五個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
					int m_temp = temp1;
					temp1 = temp4;
					temp4 = m_temp;

					m_temp = temp0;
					temp0 = temp2;
					temp2 = m_temp;

					//依照正確的順序存放在陣列中
					m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
					m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
					if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp2 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第三個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp3 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第四個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp3;
						temp3 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp4 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第五個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp4;
						temp4 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
					}
				} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) == temp3 * temp4) {//若第四個數字與第五個數字相乘會成為質因數的其中一個數，要對調他們的順序，為了陣列資料的正確性
					int m_temp = temp1;
					temp1 = temp4;
					temp4 = m_temp;

					m_temp = temp0;
					temp0 = temp3;
					temp3 = m_temp;

					//依照正確的順序存放在陣列中
					m_posList.Add (m_expression.transform.Find ("Bottom3").gameObject);
					m_posList.Add (m_expression.transform.Find ("Bottom4").gameObject);
					if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp2 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第三個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp3 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第四個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp3;
						temp3 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
					} else if (int.Parse (m_expression.transform.Find ("Middle2").GetComponent<TextMesh> ().text) * temp4 == int.Parse (m_expression.transform.Find ("Middle0").GetComponent<TextMesh> ().text)) {//若第一個數字與第二個數字相乘再乘上第五個數字會等於選的數字中前兩個數字相乘則為正確順序
						m_temp = temp2;
						temp2 = temp4;
						temp4 = m_temp;

						//依照正確的順序存放在陣列中
						m_posList.Add (m_expression.transform.Find ("Bottom1").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom0").gameObject);
						m_posList.Add (m_expression.transform.Find ("Bottom2").gameObject);
					}
				}			
			}
		}

		// Correctness depends only on the product matching Sum, not on order or tree placement.
		// For example, picks 5, 2, 3 for 30 are correct.
		int sum = int.Parse (m_numExpression.transform.Find ("Sum").GetComponent<TextMesh> ().text);
		//確認選擇的數字相乘是否等於表達式
		if (sum == temp0 * temp1 * temp2 * temp3 * temp4) {
			// Each tree slot has one child per digit, named by its value, and the matching child
			// is shown. Its alpha is set to 0 first so the ColorTo calls below can fade it in.
			m_expression.transform.Find ("Bottom0").Find("Num").Find (temp0.ToString ()).gameObject.SetActive (true);
			m_expression.transform.Find ("Bottom1").Find("Num").Find (temp1.ToString ()).gameObject.SetActive (true);
			// Vector4 converts to Color, so this sets white with alpha 0.
			m_expression.transform.Find ("Bottom0").Find("Num").Find (temp0.ToString ()).GetComponent<SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
			m_expression.transform.Find ("Bottom1").Find("Num").Find (temp1.ToString ()).GetComponent<SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);

			// On level 0 the third factor's digit goes in Middle1. Level 1 uses Bottom2 and
			// Bottom3, plus Bottom4 on tests 4 to 6, matching the tree prefab chosen in
			// BuildSectionUI.
			if (m_currentLevel == 0) {
				m_expression.transform.Find ("Middle1").Find("Num").Find (temp2.ToString ()).gameObject.SetActive (true);
				m_expression.transform.Find ("Middle1").Find("Num").Find (temp2.ToString ()).GetComponent<SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
			} else if (m_currentLevel == 1) {
				m_expression.transform.Find ("Bottom2").Find("Num").Find (temp2.ToString ()).gameObject.SetActive (true);
				m_expression.transform.Find ("Bottom3").Find("Num").Find (temp3.ToString ()).gameObject.SetActive (true);
				m_expression.transform.Find ("Bottom2").Find("Num").Find (temp2.ToString ()).GetComponent<SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
				m_expression.transform.Find ("Bottom3").Find("Num").Find (temp3.ToString ()).GetComponent<SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
				if (m_currentTest > 3) {
					m_expression.transform.Find ("Bottom4").Find("Num").Find (temp4.ToString ()).gameObject.SetActive (true);
					m_expression.transform.Find ("Bottom4").Find("Num").Find (temp4.ToString ()).GetComponent<SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
				}
			}

			// Each ColorTo fades its digit to full alpha over 0.5 s. All of them start in the same
			// frame and run together.
			iTween.ColorTo(m_expression.transform.Find ("Bottom0").Find("Num").Find(temp0.ToString ()).gameObject,iTween.Hash( "a",1,"time",0.5f,"EaseType","linear"));
			iTween.ColorTo(m_expression.transform.Find ("Bottom1").Find("Num").Find(temp1.ToString ()).gameObject,iTween.Hash( "a",1,"time",0.5f,"EaseType","linear"));
			if (m_currentLevel == 0) {
				iTween.ColorTo(m_expression.transform.Find ("Middle1").Find("Num").Find(temp2.ToString ()).gameObject,iTween.Hash( "a",1,"time",0.5f,"EaseType","linear"));
			} else {
				iTween.ColorTo(m_expression.transform.Find ("Bottom2").Find("Num").Find(temp2.ToString ()).gameObject,iTween.Hash( "a",1,"time",0.5f,"EaseType","linear"));
				iTween.ColorTo(m_expression.transform.Find ("Bottom3").Find("Num").Find(temp3.ToString ()).gameObject,iTween.Hash( "a",1,"time",0.5f,"EaseType","linear"));
				if (m_currentTest > 3) {
					iTween.ColorTo(m_expression.transform.Find ("Bottom4").Find("Num").Find(temp4.ToString ()).gameObject,iTween.Hash( "a",1,"time",0.5f,"EaseType","linear"));
				}
			}
			// The wait is slightly longer than the 0.5 s fades, so the fly-in starts after they
			// finish.
			yield return new WaitForSeconds (0.55f);

			//把第一個按鈕移動至正確的位置
			GameObject m_tempObject = null;
			// A copy of the picked number flies into the tree. The original stays in the row,
			// greyed out. The copy gets sorting order 6 so it draws above the tree while moving.
			m_tempObject = Instantiate (m_numExpression.transform.Find ("One").Find ("Num").gameObject);		
			// Every copy gets the same name, Num0. The code holds each one through m_tempObject
			// rather than finding it by name.
			m_tempObject.name = "Num0";
			// The copy starts exactly where the slot's number is, so it appears to lift off from
			// the row. The blue copy and the grey original tell the flying number apart from the
			// spent slot.
			m_tempObject.transform.position = m_numExpression.transform.Find ("One").Find ("Num").position;
			m_tempObject.GetComponent<TextMesh> ().color = Color.blue;
			m_numExpression.transform.Find ("One").Find ("Num").GetComponent<TextMesh> ().color = Color.grey;
			Destroy (m_tempObject.GetComponent<SetSortingOrder> ());
			m_tempObject.AddComponent<SetSortingOrder> ().sortingOrder = 6;
			// Each move has two stages: 0.8 s to a point 0.5 units below the slot, then 0.5 s up
			// into it. Each wait runs 0.01 s past its tween so the next step starts after the
			// tween ends.
			iTween.MoveTo (m_tempObject, iTween.Hash ("position", m_posList[0].transform.Find("Num").Find (temp0.ToString ()).position - new Vector3 (0, 0.5f, 0), "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.81f);
			iTween.MoveTo (m_tempObject, iTween.Hash ("position",  m_posList[0].transform.Find("Num").Find (temp0.ToString ()).position, "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.51f);
			// Once the copy lands, the slot's own sprite is hidden and its Bg shown, and the copy
			// turns green. The copy is then parented under the tree, so it is removed together
			// with m_expression.
			m_posList[0].GetComponent<SpriteRenderer>().enabled = false;
			m_posList[0].transform.Find ("Bg").gameObject.SetActive (true);
			m_tempObject.GetComponent<TextMesh> ().color = Color.green;
			m_tempObject.transform.SetParent (m_expression.transform.Find ("Bottom0"));
			// Hides the slot's digit sprites, including the one faded in above, so the copy's text
			// is the number left showing there.
			m_posList[0].transform.Find ("Num").gameObject.SetActive (false);


			//把第二個按鈕移動至正確的位置
			m_tempObject = Instantiate (m_numExpression.transform.Find ("Two").Find ("Num").gameObject);		
			m_tempObject.name = "Num0";
			m_tempObject.transform.position = m_numExpression.transform.Find ("Two").Find ("Num").position;
			m_tempObject.GetComponent<TextMesh> ().color = Color.blue;
			m_numExpression.transform.Find ("Two").Find ("Num").GetComponent<TextMesh> ().color = Color.grey;
			Destroy (m_tempObject.GetComponent<SetSortingOrder> ());
			m_tempObject.AddComponent<SetSortingOrder> ().sortingOrder = 6;
			iTween.MoveTo (m_tempObject, iTween.Hash ("position", m_posList[1].transform.Find("Num").Find (temp1.ToString ()).position - new Vector3 (0, 0.5f, 0), "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.81f);
			iTween.MoveTo (m_tempObject , iTween.Hash ("position", m_posList[1].transform.Find("Num").Find (temp1.ToString ()).position, "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.51f);
			m_posList[1].GetComponent<SpriteRenderer>().enabled = false;
			m_posList[1].transform.Find ("Bg").gameObject.SetActive (true);
			m_tempObject.GetComponent<TextMesh> ().color = Color.green;
			m_tempObject.transform.SetParent (m_expression.transform.Find ("Bottom1"));
			m_posList[1].transform.Find ("Num").gameObject.SetActive (false);

			//把第三個按鈕移動至正確的位置
			m_tempObject = Instantiate (m_numExpression.transform.Find ("Three").Find ("Num").gameObject);		
			m_tempObject.name = "Num0";
			m_tempObject.transform.position = m_numExpression.transform.Find ("Three").Find ("Num").position;
			m_tempObject.GetComponent<TextMesh> ().color = Color.blue;
			m_numExpression.transform.Find ("Three").Find ("Num").GetComponent<TextMesh> ().color = Color.grey;
			Destroy (m_tempObject.GetComponent<SetSortingOrder> ());
			m_tempObject.AddComponent<SetSortingOrder> ().sortingOrder = 6;
			// On level 0 the third target is m_posList[2], which may be Middle1 or a Bottom node,
			// depending on which pairing branch matched.
			if (m_currentLevel == 0) {				
				iTween.MoveTo (m_tempObject, iTween.Hash ("position", m_posList[2].transform.Find("Num").Find(temp2.ToString ()).position - new Vector3 (0, 0.5f, 0), "time", 0.8f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.81f);
				iTween.MoveTo (m_tempObject , iTween.Hash ("position", m_posList[2].transform.Find("Num").Find(temp2.ToString ()).position, "time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.51f);
				m_posList[2].GetComponent<SpriteRenderer>().enabled = false;
				m_posList[2].transform.Find ("Bg").gameObject.SetActive (true);
				m_tempObject.GetComponent<TextMesh> ().color = Color.green;
				m_tempObject.transform.SetParent (m_expression.transform.Find ("Middle1"));
				m_posList[2].transform.Find ("Num").gameObject.SetActive (false);
			} else if (m_currentLevel == 1) {
				iTween.MoveTo (m_tempObject, iTween.Hash ("position",  m_posList[2].transform.Find("Num").Find(temp2.ToString ()).position - new Vector3 (0, 0.5f, 0), "time", 0.8f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.81f);
				iTween.MoveTo (m_tempObject , iTween.Hash ("position", m_posList[2].transform.Find("Num").Find(temp2.ToString ()).position, "time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.51f);				
				m_posList[2].GetComponent<SpriteRenderer>().enabled = false;
				m_posList[2].transform.Find ("Bg").gameObject.SetActive (true);
				m_tempObject.GetComponent<TextMesh> ().color = Color.green;
				// On level 1 each copy from the third pick on is parented to its own target slot.
				m_tempObject.transform.SetParent (m_posList[2].transform);
				m_posList[2].transform.Find ("Num").gameObject.SetActive (false);

				//把第四個按鈕移動至正確的位置
				m_tempObject = Instantiate (m_numExpression.transform.Find ("Four").Find ("Num").gameObject);		
				m_tempObject.name = "Num0";
				m_tempObject.transform.position = m_numExpression.transform.Find ("Four").Find ("Num").position;
				m_tempObject.GetComponent<TextMesh> ().color = Color.blue;
				m_numExpression.transform.Find ("Four").Find ("Num").GetComponent<TextMesh> ().color = Color.grey;
				Destroy (m_tempObject.GetComponent<SetSortingOrder> ());	
				m_tempObject.AddComponent<SetSortingOrder> ().sortingOrder = 6;
				iTween.MoveTo (m_tempObject, iTween.Hash ("position",  m_posList[3].transform.Find("Num").Find(temp3.ToString ()).position - new Vector3 (0, 0.5f, 0), "time", 0.8f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.81f);
				iTween.MoveTo (m_tempObject , iTween.Hash ("position", m_posList[3].transform.Find("Num").Find(temp3.ToString ()).position, "time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.51f);
				m_posList[3].GetComponent<SpriteRenderer>().enabled = false;
				m_posList[3].transform.Find ("Bg").gameObject.SetActive (true);
				m_tempObject.GetComponent<TextMesh> ().color = Color.green;
				m_tempObject.transform.SetParent (m_posList[3].transform);
				m_posList[3].transform.Find ("Num").gameObject.SetActive (false);

				// Only tests 4 to 6 have a fifth pick to move.
				if (m_currentTest > 3) {
					//把第五個按鈕移動至正確的位置
					m_tempObject = Instantiate (m_numExpression.transform.Find ("Five").Find ("Num").gameObject);		
					m_tempObject.name = "Num0";
					m_tempObject.transform.position = m_numExpression.transform.Find ("Five").Find ("Num").position;
					m_tempObject.GetComponent<TextMesh> ().color = Color.blue;
					m_numExpression.transform.Find ("Five").Find ("Num").GetComponent<TextMesh> ().color = Color.grey;
					Destroy (m_tempObject.GetComponent<SetSortingOrder> ());
					m_tempObject.AddComponent<SetSortingOrder> ().sortingOrder = 6;
					iTween.MoveTo (m_tempObject, iTween.Hash ("position",  m_posList[4].transform.Find("Num").Find(temp4.ToString ()).position - new Vector3 (0, 0.5f, 0), "time", 0.8f, "EaseType", "linear"));
					yield return new WaitForSeconds (0.81f);
					iTween.MoveTo (m_tempObject , iTween.Hash ("position", m_posList[4].transform.Find("Num").Find(temp4.ToString ()).position, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds (0.51f);
					m_posList[4].GetComponent<SpriteRenderer>().enabled = false;
					m_posList[4].transform.Find ("Bg").gameObject.SetActive (true);
					m_tempObject.GetComponent<TextMesh> ().color = Color.green;
					m_tempObject.transform.SetParent (m_posList[4].transform);
					m_posList[4].transform.Find ("Num").gameObject.SetActive (false);
				}
			}
			// The number row slides down to y = -2 before Finish reports success.
			iTween.MoveTo (m_numExpression, iTween.Hash ("y", -2f, "time", 0.5f, "EaseType", "linear"));
			// Counting the 0.5 s start pause and the 0.55 s fade wait, each pick's 1.32 s move
			// gives about 5.51 s for three factors, 6.83 s for four and 8.15 s for five before
			// Finish.
			yield return new WaitForSeconds (0.5f);
			// Must be set before Finish, which reads it to choose the path.
			m_currentTestIsCorrect = true;
			Finish ();
		} else {//數字串聯起來不等於式子就閃爍粉等號
			// The equals sign blinks red twice. Counting the start pause, the failure path takes
			// 1.9 s before Finish.
			m_numExpression.transform.Find ("Equal").GetComponent<SpriteRenderer> ().color = Color.red;
			yield return new WaitForSeconds (0.3f);
			m_numExpression.transform.Find ("Equal").GetComponent<SpriteRenderer> ().color = Color.black;
			yield return new WaitForSeconds (0.3f);
			m_numExpression.transform.Find ("Equal").GetComponent<SpriteRenderer> ().color = Color.red;
			yield return new WaitForSeconds (0.3f);
			m_numExpression.transform.Find ("Equal").GetComponent<SpriteRenderer> ().color = Color.black;
			yield return new WaitForSeconds (0.5f);
			m_currentTestIsCorrect = false;
			// The beacon is moved just right of the Sum label before Finish.
			p_beaconMiddle.transform.position = new Vector3 (m_numExpression.transform.Find ("Sum").position.x+0.5f, 0, 0);
			// Finish takes the failure path here. m_index, m_controlRodo and the filled slot texts
			// stay as they are until NewTest rebuilds the row.
			Finish ();
		}
	}
}
