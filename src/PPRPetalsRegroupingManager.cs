/*
 * Runs a place-value regrouping exercise. Start builds the shared UI, loads this section's prefabs
 * and background sprite from an asset bundle, generates a fixed set of problems, and then builds
 * the section UI. Each problem is a set of thousand, hundred, ten and one counts in which at least
 * one place can hold more than nine units, so the shown total has to be regrouped. The raw counts
 * and the digits of the regrouped total are stored in parallel arrays indexed by test number. The
 * current level from GameController decides which places can overflow and by how much.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

public partial class PPRPetalsRegroupingManager : SectionManager {

	private List<GameObject> m_thousandFlowersList = new List<GameObject>();
	private List<GameObject> m_hundredFlowersList = new List<GameObject>();
	private List<GameObject> m_tenFlowerList = new List<GameObject>();
	private List<GameObject> m_onePetalList = new List<GameObject>();
	private List<GameObject> m_arrowList = new List<GameObject>();

	private GameObject m_greenGround;
	private GameObject m_randomNum;
	private GameObject m_oneArrow;
	private GameObject m_tenArrow;
	private GameObject m_hundredArrow;
	private GameObject m_thousandArrowFromTen;
	private GameObject m_thousandArrowFromHundred;
	private GameObject m_thousandPetals;
	private GameObject m_hundredPetals;
	private GameObject m_tenPetals;
	private GameObject m_onePetals;
	private GameObject m_rabbitGround;
	private GameObject m_arrow;
	private GameObject m_figureButton;
	/// <summary>
	/// Index of the problem being shown. Start resets it to 0 before the section UI is built.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Number of problems per session. It sets both the length of every per-test array and the
	/// number of passes of the generation loop in InitGameVariables.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;

	/// <summary>
	/// Digits of each problem's regrouped total, one array per place and one entry per test. Each
	/// entry is always 0..9 because of the final % 10.
	/// </summary>
	private int[] m_tempSaveThousandTest;
	private int[] m_tempSaveHundredTest;
	private int[] m_tempSaveTenTest;
	private int[] m_tempSaveOneTest;
	/// <summary>
	/// Raw per-place counts for each problem as generated. These can exceed 9, for example 45
	/// hundreds, unlike the regrouped digits above.
	/// </summary>
	private int[] m_saveThousandNum;
	private int[] m_saveHundredNum;
	private int[] m_saveTenNum;
	private int[] m_saveOneNum;
	/// <summary>
	/// Scratch counts for the problem being generated. They are copied into m_save*Num at the end
	/// of each loop pass and are not reset between passes.
	/// </summary>
	private int m_tempThousandNum;
	private int m_tempHundredNum;
	private int m_tempTenNum;
	private int m_tempOneNum;
	private int m_tempIndex;
	private int m_figureClickNum;
	private int m_maxFigureClickNum;

	private bool m_controlArrow;
	private bool m_controlRodo;

	GameObject m_iosObj;
	bool m_testEnded;

	/// <summary>
	/// Prefab and sprite references, filled by name from p_assetBundle in LoadAssetBundle.
	/// </summary>
	GameObject m_greenGroundPrefab;
	GameObject m_randomNumPrefab;
	GameObject m_oneArrowPrefab;
	GameObject m_tenArrowPrefab;
	GameObject m_hundredArrowPrefab;
	GameObject m_thousandPetalsPrefab;
	GameObject m_hundredPetalsPrefab;
	GameObject m_tenPetalsPrefab;
	GameObject m_onePetalsPrefab;
	GameObject m_rabbitGroundPrefab;
	GameObject m_arrowPrefab;
	GameObject m_figureButtonPrefab;
	Sprite m_bgPrefab;

	// Use this for initialization
	void Start () {
		BuildCommonUI (); //Build default UI
		// Must run before InitGameVariables, which reads a component from m_hundredPetalsPrefab
		// and would fail on an unloaded reference.
		LoadAssetBundle();
		// Generates all problems up front, so BuildSectionUI runs only after every per-test array
		// is filled.
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	// Update is called once per frame
	void Update () {

	}

	protected override void LoadAssetBundle () {

		// Each asset is fetched by its name in the bundle. The prefabs are kept as templates here,
		// and this method creates no scene objects.
		m_greenGroundPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_PRGreenGround");
		m_randomNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_PRRandomNum");
		m_oneArrowPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_OneArrow");
		m_tenArrowPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_TenArrow");
		m_hundredArrowPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_HundredArrow");
		m_thousandPetalsPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ThousandFlowerBg");
		m_hundredPetalsPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_PRFlowerBind");
		m_tenPetalsPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_PRFlower");
		m_onePetalsPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_PRPetal");
		m_rabbitGroundPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_RabbitGround");
		m_arrowPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_PRArrow");
		m_figureButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_FigureButton");
		// The background is loaded as a Sprite rather than a GameObject, unlike the other assets.
		m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section2");
	}

	/// <summary>
	/// Fills all per-test arrays in one pass per test. Each pass picks a case from the level, draws
	/// counts, and derives the regrouped digits by carrying from the ones upward. Any level other
	/// than 0 to 3 matches no branch. The m_temp fields then keep their previous values (zero on
	/// the first call), and the digit arrays keep their zero defaults.
	/// </summary>
	protected override void InitGameVariables () {
		
		m_currentLevel = GameController.Instance.currentLevel;

		// This edits the loaded prefab itself, so instances cloned from it afterwards start with a
		// trigger collider.
		m_hundredPetalsPrefab.GetComponent<BoxCollider2D>().isTrigger = true;
		m_maxFigureClickNum = 3;

		// All per-test arrays are sized by m_maxTest, so changing that count resizes them and the
		// loop together.
		m_tempSaveThousandTest = new int[m_maxTest];
		m_tempSaveHundredTest = new int[m_maxTest];
		m_tempSaveTenTest = new int[m_maxTest];
		m_tempSaveOneTest = new int[m_maxTest];
		m_tempSaveThousandTest = new int[m_maxTest];

		m_saveThousandNum = new int[m_maxTest];
		m_saveHundredNum = new int[m_maxTest];
		m_saveTenNum = new int[m_maxTest];
		m_saveOneNum = new int[m_maxTest];

		// One problem per pass. The result for index i is written only after the level and case
		// branches have finished.
		for (int i = 0; i < m_maxTest; i ++) {
			if (m_currentLevel == 0) {
				// Unity's integer Random.Range excludes its maximum, so this gives 0..9. Taking %
				// 3 maps 0, 3, 6 and 9 to case 0, which has a 40% chance, and cases 1 and 2 each
				// have 30%.
				int tempRand1 = Random.Range(0, 10);
				switch (tempRand1 % 3) {
				//ABC AB AC
				case 0:
					//speaker==A,B,C
					//arrow==A,B,C
					m_tempThousandNum = Random.Range(1, 10);
					// 1..7 tens of hundreds plus 1..9 gives 11..79 hundreds, so the hundreds place
					// always has to carry into the thousands.
					m_tempHundredNum = Random.Range(1, 8) * 10 + Random.Range(1, 10);
					m_tempTenNum = Random.Range(1, 10);
					m_tempOneNum = Random.Range(1, 10);

					// Each digit is found by adding the carry from the place below and taking %
					// 10. For example, thousand 3, hundred 45, ten 6 and one 2 give digits 2, 6, 5
					// and (4 + 3) = 7, which is 7562, matching 3000 + 4500 + 60 + 2.
					m_tempSaveThousandTest [i] = ((((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10);
					m_tempSaveHundredTest [i] = ((((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) ) % 10);
					m_tempSaveTenTest [i] = (((m_tempOneNum / 10 + m_tempTenNum)) % 10);
					m_tempSaveOneTest [i] = ((m_tempOneNum) % 10);

					// Draws new counts until the total fits in four digits. Before any reroll the
					// total can reach 9000 + 7900 + 99 = 16999. The digits are recomputed inside
					// the loop, so the stored digits always match the final counts.
					while (m_tempThousandNum * 1000 + m_tempHundredNum * 100 + m_tempTenNum * 10 + m_tempOneNum > 9999) {

						m_tempThousandNum = Random.Range(1, 10);
						m_tempHundredNum = Random.Range(1, 8) * 10 + Random.Range(1, 10);
						m_tempTenNum = Random.Range(1, 10);
						m_tempOneNum = Random.Range(1, 10);

						m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum)/10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
						m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
						m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
						m_tempSaveOneTest [i] = (m_tempOneNum) % 10;
					}

					break;
				case 1:
					//speaker==A,B
					//arrow==C
					m_tempThousandNum = Random.Range(1, 10);
					m_tempHundredNum = Random.Range(1, 10);
					// In this case only the tens overflow, with 11..79 tens, so the carry goes
					// into the hundreds. The total can reach 9000 + 900 + 790 + 9 = 10699, which
					// the loop below rejects.
					m_tempTenNum = Random.Range(1, 8) * 10 + Random.Range(1, 10);
					m_tempOneNum = Random.Range(1, 10);

					m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum)/10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
					m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
					m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
					m_tempSaveOneTest [i] = (m_tempOneNum) % 10;

					while (m_tempThousandNum * 1000 + m_tempHundredNum * 100 + m_tempTenNum * 10 + m_tempOneNum > 9999) {

						m_tempThousandNum = Random.Range(1, 10);
						m_tempHundredNum = Random.Range(1, 10);
						m_tempTenNum = Random.Range(1, 8) * 10 + Random.Range(1, 10);
						m_tempOneNum = Random.Range(1, 10);

						m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum)/10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
						m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
						m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
						m_tempSaveOneTest [i] = (m_tempOneNum) % 10;
					}
					break;
				case 2:
					//speaker==A
					//arrow==B,C
					m_tempThousandNum = Random.Range(1, 10);
					m_tempHundredNum = Random.Range(1, 10);
					m_tempTenNum = Random.Range(1, 10);
					// Random.Range(1, 11) gives 1..10, so there are 11..109 ones. Dividing by 10
					// can carry up to 10 tens. For example, one 104 with ten 9 gives ten digit (10
					// + 9) % 10 = 9 and a carry of 1 into the hundreds.
					m_tempOneNum = Random.Range(1, 11) * 10 + Random.Range(1, 10);

					m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum)/10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
					m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
					m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
					m_tempSaveOneTest [i] = (m_tempOneNum) % 10;

					while (m_tempThousandNum * 1000 + m_tempHundredNum * 100 + m_tempTenNum * 10 + m_tempOneNum > 9999) {

						m_tempThousandNum = Random.Range(1, 10);
						m_tempHundredNum = Random.Range(1, 10);
						m_tempTenNum = Random.Range(1, 10);
						m_tempOneNum = Random.Range(1, 11) * 10 + Random.Range(1, 10);

						m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum)/10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
						m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
						m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
						m_tempSaveOneTest [i] = (m_tempOneNum) % 10;
					}
					break;
				}//end of switch

			} else if (m_currentLevel == 1) {

				// Level 1 uses the same 40/30/30 case split. Each case makes two places overflow,
				// and the one place that does not overflow may be 0.
				int tempRand1 = Random.Range(0, 10);
				switch (tempRand1 % 3) {
					//AB AC BC
				case 0:
					//speaker==A,B
					//arrow==A,B
					m_tempThousandNum = Random.Range(1, 10);
					// Both hundreds and tens overflow here. For example, thousand 2, hundred 34,
					// ten 56 and one 0 give digits 0, 6, (5 + 34) % 10 = 9 and (3 + 2) = 5, which
					// is 5960.
					m_tempHundredNum = Random.Range(1, 8) * 10 + Random.Range(1, 10);
					m_tempTenNum = Random.Range(1, 8) * 10 + Random.Range(1, 10);
					// Random.Range(0, 10) allows zero ones, so this case can produce a total
					// ending in 0.
					m_tempOneNum = Random.Range(0, 10);

					m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum)/10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
					m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
					m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
					m_tempSaveOneTest [i] = (m_tempOneNum) % 10;

					while (m_tempThousandNum * 1000 + m_tempHundredNum * 100 + m_tempTenNum * 10 + m_tempOneNum > 9999) {

						m_tempThousandNum = Random.Range(1, 10);
						m_tempHundredNum = Random.Range(1, 8) * 10 + Random.Range(1, 10);
						m_tempTenNum = Random.Range(1, 8) * 10 + Random.Range(1, 10);
						m_tempOneNum = Random.Range(0, 10);

						m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum)/10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
						m_tempSaveHundredTest [i] = (((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) ) % 10;
						m_tempSaveTenTest [i] = ((m_tempOneNum / 10 + m_tempTenNum)) % 10;
						m_tempSaveOneTest [i] = ((m_tempOneNum) % 10);
					}
					break;
				case 1:
					//speaker==A,C
					//arrow==B,C
					m_tempThousandNum = Random.Range(1, 10);
					m_tempHundredNum = Random.Range(1, 8) * 10 + Random.Range(1, 10);
					m_tempTenNum = Random.Range(0, 10);
					// Hundreds (11..79) and ones (11..109) overflow while the tens stay 0..9. The
					// carry from the ones therefore lands in a single-digit tens count.
					m_tempOneNum = Random.Range(1, 11) * 10 + Random.Range(1, 10);

					m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum)/10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
					m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
					m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
					m_tempSaveOneTest [i] = (m_tempOneNum) % 10;

					while (m_tempThousandNum * 1000 + m_tempHundredNum * 100 + m_tempTenNum * 10 + m_tempOneNum > 9999) {

						m_tempThousandNum = Random.Range(1, 10);
						m_tempHundredNum = Random.Range(1, 8) * 10 + Random.Range(1, 10);
						m_tempTenNum = Random.Range(0, 10);
						m_tempOneNum = Random.Range(1, 11) * 10 + Random.Range(1, 10);

						m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum)/10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
						m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
						m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
						m_tempSaveOneTest [i] = (m_tempOneNum) % 10;
					}
					break;
				case 2:
					//speaker==B,C
					//arrow==A,B
					m_tempThousandNum = Random.Range(1, 10);
					// Both tens and ones overflow, so their carries chain. For example, thousand
					// 1, hundred 9, ten 75 and one 58 give ten digit (5 + 75) % 10 = 0 and hundred
					// digit (8 + 9) % 10 = 7, which carries 1 into the thousands and gives 2708.
					m_tempHundredNum = Random.Range(0, 10);
					m_tempTenNum = Random.Range(1, 8) * 10 + Random.Range(1, 10);
					m_tempOneNum = Random.Range(1, 11) * 10 + Random.Range(1, 10);

					m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum)/10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
					m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
					m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
					m_tempSaveOneTest [i] = (m_tempOneNum) % 10;

					while (m_tempThousandNum * 1000 + m_tempHundredNum * 100 + m_tempTenNum * 10 + m_tempOneNum > 9999) {

						m_tempThousandNum = Random.Range(1, 10);
						m_tempHundredNum = Random.Range(0, 10);
						m_tempTenNum = Random.Range(1, 8) * 10 + Random.Range(1, 10);
						m_tempOneNum = Random.Range(1, 11) * 10 + Random.Range(1, 10);

						m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum)/10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
						m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
						m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
						m_tempSaveOneTest [i] = (m_tempOneNum) % 10;
					}
					break;
				}//end of switch

			} else if (m_currentLevel == 2) {

				// Level 2 again has one overflowing place per case, but it is limited to a single
				// carry.
				int tempRand1 = Random.Range(0, 10);
				switch (tempRand1 % 3) {
					//A AB AC
				case 0:
					//speaker==A,B,C
					//arrow==A
					m_tempThousandNum = Random.Range(1, 10);
					// Random.Range(1, 2) always returns 1, so the hundreds count is 11..19. For
					// example, thousand 4, hundred 15, ten 3 and one 8 give 5538.
					m_tempHundredNum = Random.Range(1, 2) * 10 + Random.Range(1, 10);
					m_tempTenNum = Random.Range(1, 10);
					m_tempOneNum = Random.Range(1, 10);

					m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
					m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
					m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
					m_tempSaveOneTest [i] = (m_tempOneNum) % 10;

					// Even with a single carry the total can pass four digits, up to 9000 + 1900 +
					// 99 = 10999, so the reroll is still needed.
					while (m_tempThousandNum * 1000 + m_tempHundredNum * 100 + m_tempTenNum * 10 + m_tempOneNum > 9999) {

						m_tempThousandNum = Random.Range(1, 10);
						m_tempHundredNum = Random.Range(1, 2) * 10 + Random.Range(1, 10);
						m_tempTenNum = Random.Range(1, 10);
						m_tempOneNum = Random.Range(1, 10);

						m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
						m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
						m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
						m_tempSaveOneTest [i] = (m_tempOneNum) % 10;
					}
					break;
				case 1:
					//speaker==A,B
					//arrow == A
					m_tempThousandNum = Random.Range(1, 10);
					m_tempHundredNum = Random.Range(1, 10);
					// The tens count is 11..19, so exactly one hundred is carried.
					m_tempTenNum = Random.Range(1, 2) * 10 + Random.Range(1, 10);
					m_tempOneNum = Random.Range(1, 10);

					m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
					m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
					m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
					m_tempSaveOneTest [i] = (m_tempOneNum) % 10;

					while (m_tempThousandNum * 1000 + m_tempHundredNum * 100 + m_tempTenNum * 10 + m_tempOneNum > 9999) {

						m_tempThousandNum = Random.Range(1, 10);
						m_tempHundredNum = Random.Range(1, 10);
						m_tempTenNum = Random.Range(1, 2) * 10 + Random.Range(1, 10);
						m_tempOneNum = Random.Range(1, 10);

						m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
						m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
						m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
						m_tempSaveOneTest [i] = (m_tempOneNum) % 10;
					}
					break;
				case 2:
					//speaker==A,C
					//arrow==A
					m_tempThousandNum = Random.Range(1, 10);
					m_tempHundredNum = Random.Range(1, 10);
					m_tempTenNum = Random.Range(1, 10);
					// The ones count is 11..19, carrying one ten. The total can reach 9000 + 900 +
					// 90 + 19 = 10009, which is rejected by the loop below.
					m_tempOneNum = Random.Range(1, 2) * 10 + Random.Range(1, 10);

					m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
					m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
					m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
					m_tempSaveOneTest [i] = (m_tempOneNum) % 10;

					while (m_tempThousandNum * 1000 + m_tempHundredNum * 100 + m_tempTenNum * 10 + m_tempOneNum > 9999) {

						m_tempThousandNum = Random.Range(1, 10);
						m_tempHundredNum = Random.Range(1, 10);
						m_tempTenNum = Random.Range(1, 10);
						m_tempOneNum = Random.Range(1, 2) * 10 + Random.Range(1, 10);

						m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
						m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
						m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
						m_tempSaveOneTest [i] = (m_tempOneNum) % 10;
					}
					break;
				}//end of switch

			} else if (m_currentLevel == 3) {

				// Level 3 sets a single place to 11..49 and the other three to zero. The largest
				// total is 4900, so these cases have no reroll loop.
				int tempRand1 = Random.Range(0, 10);
				switch (tempRand1 % 3) {
					//A
				case 0:
					m_tempThousandNum = 0;
					// Only the hundreds are set. For example, 37 hundreds give hundred digit 7 and
					// thousand digit 3, which is 3700.
					m_tempHundredNum = Random.Range(1, 5) * 10 + Random.Range(1, 10);
					m_tempTenNum = 0;
					m_tempOneNum = 0;

					m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
					m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
					m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
					m_tempSaveOneTest [i] = (m_tempOneNum) % 10;
					break;
				case 1:
					m_tempThousandNum = 0;
					m_tempHundredNum = 0;
					// Only the tens are set. For example, 37 tens give ten digit 7 and hundred
					// digit 3, which is 370.
					m_tempTenNum = Random.Range(1, 5) * 10 + Random.Range(1, 10);
					m_tempOneNum = 0;

					m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
					m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
					m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
					m_tempSaveOneTest [i] = (m_tempOneNum) % 10;
					break;
				case 2:
					m_tempThousandNum = 0;
					m_tempHundredNum = 0;
					m_tempTenNum = 0;
					// Only the ones are set. For example, 23 ones give one digit 3 and ten digit
					// 2, which is 23.
					m_tempOneNum = Random.Range(1, 5) * 10 + Random.Range(1, 10);

					m_tempSaveThousandTest [i] = (((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) / 10 + m_tempThousandNum) % 10;
					m_tempSaveHundredTest [i] = ((m_tempOneNum / 10 + m_tempTenNum) / 10 + m_tempHundredNum) % 10;
					m_tempSaveTenTest [i] = (m_tempOneNum / 10 + m_tempTenNum) % 10;
					m_tempSaveOneTest [i] = (m_tempOneNum) % 10;
					break;
				}//end of switch
			}// end of if

			// Saves the counts that survived any reroll, so index i in these arrays lines up with
			// index i in the digit arrays.
			m_saveThousandNum[i] = m_tempThousandNum;
			m_saveHundredNum[i] = m_tempHundredNum;
			m_saveTenNum[i] = m_tempTenNum;
			m_saveOneNum[i] = m_tempOneNum;

		} // end of for
		// InitGameVariables leaves m_maxFigureClickNum at this value, not the 3 assigned near the
		// top of the method.
		m_maxFigureClickNum = 4;
	}

}
