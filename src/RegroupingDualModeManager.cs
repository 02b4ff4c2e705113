/*
 * Runs rounds of three-digit subtraction with regrouping, drawn as petals for ones, flowers for
 * tens and bundles for hundreds. Start loads assets and fonts, InitGameVariables draws seven
 * problems, and BuildSectionUI builds the board for m_currentTest. MouseActions then walks the
 * columns from ones to hundreds: an optional borrow through MoveComposeFloaer and MoveNum, a
 * flower pick, a crossing-out check in MoveOnePetals, MoveTenPetals or MoveHundredPetals, and a
 * typed digit checked in JudgeInputNun. iTween completion callbacks chain these steps. They share
 * m_clickNum and the input locks m_controlRodo and m_duringAnimation, and any wrong step leads
 * through MoveErrorObject to Finish.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;
using System.Collections.Generic;

/// <summary>
/// Extends SectionManager and uses its p_ members: the asset bundle, player, beacon, redo, info,
/// gold and confirm buttons, and the p_blocked flag. It overrides the base's asset loading,
/// variable setup, UI building, pointer handling and round reset, so the base decides when these
/// run beyond the calls made here.
/// </summary>
public class RegroupingDualModeManager : SectionManager {
	#region Private Variables

	/// <summary>
	/// Created on the first build and kept across rounds. Each rebuild puts it back at y -7.5,
	/// because MoveErrorObject and the success path in ShowFlowerButton raise it to -5.6.
	/// </summary>
	private GameObject m_walkingPath;
	/// <summary>
	/// The hundreds, tens and ones column objects. Each has TransparentUp and TransparentDown areas
	/// for the top and bottom numbers, and Up, Down, Zero, Flower and WhiteBox children that the
	/// picking steps switch on and off. They are rebuilt every round under m_fixedParent.
	/// </summary>
	private GameObject m_hundred;
	private GameObject m_ten;
	private GameObject m_one;
	private GameObject m_line;
	/// <summary>
	/// Holds the BlueSub, BlueTenSub and BlueHundredSub markers. ClickOneJudge, ClickTenJudge and
	/// ClickHundredJudge slide these onto a column before its crossing-out animation, and that
	/// animation hides the marker again.
	/// </summary>
	private GameObject m_subSign;
	/// <summary>
	/// Floating label that previews how many flowers a hovered or tapped choice would pick. It is
	/// placed over the column given by m_clickNum.
	/// </summary>
	private GameObject m_tips;
	/// <summary>
	/// Container for the columns, answer line, sign, tips, compose buttons and, from the end of
	/// BuildSectionUI, the white box. Moving it moves the whole board, and NewTest destroys it
	/// together with all of these.
	/// </summary>
	private GameObject m_fixedParent;
	/// <summary>
	/// Container for every petal, flower and bundle made in a round, and for the blue count number
	/// of an error display. It is kept apart from m_fixedParent so both can be lifted together in
	/// MoveErrorObject, and NewTest destroys it too.
	/// </summary>
	private GameObject m_removeParent;
	/// <summary>
	/// Buttons that break one unit of a higher column into ten of the next lower one. m_composeTen
	/// moves a ten into the ones and m_composeHundred moves a hundred into the tens.
	/// m_composeThousand is placed and kept hidden.
	/// </summary>
	private GameObject m_composeThousand;
	private GameObject m_composeTen;
	private GameObject m_composeHundred;
	/// <summary>
	/// A copy of the SumOneNum text, coloured blue, that shows the true count during an error
	/// display. SetErrorNum or AnotherMoveErrorNum creates it, and ShowErrorNum, MoveErrorNum and
	/// CompareNum show it, move it and colour it.
	/// </summary>
	private GameObject m_sumNum;
	/// <summary>
	/// Temporary "is zero" animations that appear when a borrow is asked of a column with no top
	/// items. TenFlowerIsZero and HundredFlowerIsZero destroy them when their move ends.
	/// </summary>
	private GameObject m_flowerIsZero;
	private GameObject m_hundredFlowerIsZero;
	private GameObject m_OneFlowerToZero;
	/// <summary>
	/// Instance of the BgForMenu prefab, made once in InitGameVariables.
	/// </summary>
	private GameObject m_bgForMenu;

	//inputnun
	private int m_TempNum;
	private GameObject m_addendOneNum;
	private GameObject m_augendOneNum;
	private GameObject m_addendTenNum;
	private GameObject m_augendTenNum;
	private GameObject m_addendHundredNum;
	private GameObject m_augendHundredNum;
	private GameObject m_sumOne;
	private GameObject m_sumTen;
	private GameObject m_sumhundred;
	/// <summary>
	/// Instance of the white box prefab. It holds the written problem, the answer input boxes, both
	/// number button boxes, the yellow column marker and the two borrow backgrounds, and nearly all
	/// of its layout is reached by child name.
	/// </summary>
	private GameObject m_whiteBox;

	//test
	private int m_currentTest;
	/// <summary>
	/// Number of problems drawn per session and the length of every per-problem array. Finish
	/// divides by it to fill the progress bar.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Scene items for the top (addend) and bottom (augend) number in each column. Judging compares
	/// their Count values, not the digit arrays, so borrowing changes them. Breaking a ten takes
	/// one item out of m_addendTenArray and adds ten to m_addendOneArray.
	/// </summary>
	private List<GameObject> m_addendOneArray = new List<GameObject> ();
	private List<GameObject> m_augendOneArray = new List<GameObject> ();
	private List<GameObject> m_addendTenArray = new List<GameObject> ();
	private List<GameObject> m_augendTenArray = new List<GameObject> ();
	private List<GameObject> m_addendHundredArray = new List<GameObject> ();
	private List<GameObject> m_augendHundredArray = new List<GameObject> ();
	/// <summary>
	/// Flowers committed by the child for the column being judged. Its Count is the child's answer
	/// for that column, and ShowFlowerButton clears it before the next column.
	/// </summary>
	private List<GameObject> m_clickFlowerArray = new List<GameObject> ();
	/// <summary>
	/// Cleared in NewTest and ShowFlowerButton, and ShowNumButton destroys whatever it holds.
	/// </summary>
	private List<GameObject> m_moveFlowerArray = new List<GameObject> ();
	/// <summary>
	/// Objects marked wrong in the current round. MoveErrorObject drops them onto the walking path,
	/// and UpdatePlayerOnFailure sets the beacon from their x positions.
	/// </summary>
	private List<GameObject> m_errorFlowerArray = new List<GameObject> ();
	/// <summary>
	/// ShowFlowerButton sets it true each time a column's typed digit is right. Any error path and
	/// RedoCurrentTest set it false, and Finish reads it to choose between success and failure.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores every event. It is set when a compose or borrow trigger
	/// fires, and cleared by ControlRodo once a borrow settles or by NewTest.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Copied from GameController.Instance.currentLevel. Level 0 adds a phase where the six problem
	/// digits are typed, and each level draws different digit ranges in InitGameVariables.
	/// </summary>
	private int m_currentLevel;
	private int [] m_randomPetal;
	/// <summary>
	/// Width and height of the TransparentUp area of the hundreds, tens and ones columns. These are
	/// the units for every grid of items and for the spacing between columns.
	/// </summary>
	private float m_hY;
	private float m_hX;
	private float m_tY;
	private float m_tX;
	private float m_oY;
	private float m_oX;
	/// <summary>
	/// Width of the YellowBox sprite, used as the column spacing of the written problem. The ones
	/// digits sit at the box, the tens one width to the left and the hundreds two widths to the
	/// left.
	/// </summary>
	private float m_YellowBoxSizeX;
	/// <summary>
	/// Digits per problem, indexed by m_currentTest. The addend arrays hold the top number's ones,
	/// tens and hundreds, and the augend arrays hold the bottom number's.
	/// </summary>
	private int [] m_addendOne;
	private int [] m_addendTen;
	private int [] m_addendHundred;
	private int [] m_augendOne;
	private int [] m_augendTen;
	private int [] m_augendHundred;
	/// <summary>
	/// Colour name per problem. It names the child of each petal, flower or bundle prefab that is
	/// switched on to tint the item, so every item in a round shares one colour.
	/// </summary>
	private string [] m_color;
	/// <summary>
	/// On a tablet, the flower or Zero choice that is shown but not yet confirmed. The confirm
	/// button commits it, and a new preview or a compose press first undoes its highlighting.
	/// </summary>
	private GameObject m_clickObj;
	/// <summary>
	/// On a tablet, the button that received "down" and is waiting for its "up". An "exit" clears
	/// it, so sliding off a button before lifting cancels the press.
	/// </summary>
	private GameObject m_iosObj;
	/// <summary>
	/// Columns committed in this round: 0 before any pick, then 1, 2 and 3 for ones, tens and
	/// hundreds. It selects the column for tips, judging, input boxes and error displays, and
	/// BuildSectionUI resets it to 0.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// Set once a borrow has been carried out and cleared in ShowFlowerButton. While it is set, the
	/// tip shows the chosen count modulo 10.
	/// </summary>
	private bool m_clickComposeButton;
	/// <summary>
	/// Vectrosity lines drawn from counted items to the blue count number. drawBundleLines and
	/// MoveErrorNum destroy and clear them, so only one set is on screen at a time.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	VectorLine line;
	/// <summary>
	/// Two-point buffer that drawBundleLines fills with a start and an end before it creates each
	/// new line.
	/// </summary>
	Vector2 [] linePoints = new Vector2[2] {Vector2.zero, Vector2.zero};

	//Asset Bundle
	GameObject m_walkingPathPrefab;
	/// <summary>
	/// Prefabs and the background sprite loaded by LoadAssetBundle. LoadFont edits m_tipsPrefab and
	/// m_whiteBoxPrefab in place, and m_flowerBindPrefab's sprites are also used to swap hundreds
	/// items between plain and coloured.
	/// </summary>
	GameObject m_hundredPrefab;
	GameObject m_tenPrefab;
	GameObject m_onePrefab;
	GameObject m_flowerBindPrefab;
	GameObject m_flowerPrefab;
	GameObject m_petalPrefab;
	GameObject m_linePrefab;
	GameObject m_addPrefab;
	GameObject m_composeThousandPrefab;
	GameObject m_composeTenPrefab;
	GameObject m_composeHundredPrefab;
	GameObject m_tipsPrefab;
	GameObject m_whiteBoxPrefab;
	GameObject m_flowerIsZeroPrefab;
	GameObject m_hundredFlowerIsZeroPrefab;
	GameObject m_bgForMenuPrefab;
	Sprite m_bgPrefab;

	/// <summary>
	/// Locks the redo button and the level, info and gold buttons while a step is in progress. Most
	/// committing actions set it. It is cleared where the next input is expected, by ControlRodo
	/// and by NewTest.
	/// </summary>
	private bool m_controlRodo;
	/// <summary>
	/// Also read by ShowFlowerButton, which offers the hundred borrow after the ones column only
	/// while this is false.
	/// </summary>
	private bool m_clickFlag1;
	#endregion //private

	#region Monobehaviour functions
	/// <summary>
	/// The order matters. LoadAssetBundle must fill the prefab fields before LoadFont edits them
	/// and before InitGameVariables and BuildSectionUI instantiate them. BuildSectionUI indexes the
	/// digit arrays with m_currentTest, so that is set to 0 first.
	/// </summary>
	void Start ()
	{
		BuildCommonUI ();
		LoadAssetBundle ();
		LoadFont ();

		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
	void Update ()
	{
	}
	#endregion //Monobehaviour functions

	#region Protected functions
	/// <summary>
	/// Loads each prefab by asset name from the base class's p_assetBundle. LoadAsset returns null
	/// for a name it cannot find, so a missing asset only fails later, when the field is edited or
	/// instantiated.
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject> ("WalkingPath");
		m_hundredPrefab = p_assetBundle.LoadAsset<GameObject> ("SubHundred");
		m_tenPrefab = p_assetBundle.LoadAsset<GameObject> ("SubTen");
		m_onePrefab = p_assetBundle.LoadAsset<GameObject> ("SubOne");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject> ("Line");
		m_addPrefab = p_assetBundle.LoadAsset<GameObject> ("Sub");
		m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject> ("FlowerBind");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject> ("Flower");
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject> ("SubPetal");
		m_composeThousandPrefab = p_assetBundle.LoadAsset<GameObject> ("ComposeThousand");
		m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject> ("ComposeHundred");
		m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject> ("Composeten");
		m_tipsPrefab = p_assetBundle.LoadAsset <GameObject> ("Tips");
		m_whiteBoxPrefab = p_assetBundle.LoadAsset<GameObject> ("WhiteBox");
		m_flowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject> ("FlowerIsZeroBg");
		m_hundredFlowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject> ("HundredFlowerIsZeroBg");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject> ("BgForMenu");
		m_bgPrefab = p_assetBundle.LoadAsset<Sprite> ("BG");
	}
	/// <summary>
	/// Gives ResourceManager.Instance.defaultChineseFont to every TextMesh in the tips and white
	/// box prefabs. It sets both the font and the MeshRenderer material, because a TextMesh draws
	/// with its renderer's material. The prefabs themselves are edited, so instances made from them
	/// afterwards carry the font.
	/// </summary>
	protected void LoadFont()
	{
		Font fonts = ResourceManager.Instance.defaultChineseFont;
		//load key
		m_tipsPrefab.transform.Find ("Text").GetComponent <TextMesh> ().font = fonts;
		m_tipsPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = fonts.material;

		//load ButtonBox
		for (int num = 0; num < 10; num++) {
			// The digit buttons in both boxes are children named "0" to "9". JudgeInputNun reads
			// the same names back as the typed digit.
			m_whiteBoxPrefab.transform.Find ("ButtonBoxUp").Find (num.ToString ()).Find ("Text").GetComponent <TextMesh> ().font = fonts;
			m_whiteBoxPrefab.transform.Find ("ButtonBoxUp").Find (num.ToString ()).Find ("Text").GetComponent<MeshRenderer> ().material = fonts.material;
			m_whiteBoxPrefab.transform.Find ("ButtonBoxDown").Find (num.ToString ()).Find ("Text").GetComponent <TextMesh> ().font = fonts;
			m_whiteBoxPrefab.transform.Find ("ButtonBoxDown").Find (num.ToString ()).Find ("Text").GetComponent <MeshRenderer> ().material = fonts.material;
		}

		//load Other Word
		m_whiteBoxPrefab.transform.Find ("AddendOneNum").GetComponent <TextMesh> ().font = fonts;
		// Each label of the written problem gets the font, including the MoveText, Remainder and
		// ShowMoveText children that MoveNum uses for the borrow animation.
		m_whiteBoxPrefab.transform.Find ("AddendOneNum").GetComponent<MeshRenderer> ().material = fonts.material;
		m_whiteBoxPrefab.transform.Find ("AddendOneNum").Find("MoveText").GetComponent <TextMesh> ().font = fonts;
		m_whiteBoxPrefab.transform.Find ("AddendOneNum").Find("MoveText").GetComponent<MeshRenderer> ().material = fonts.material;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").GetComponent <TextMesh> ().font = fonts;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").GetComponent<MeshRenderer> ().material = fonts.material;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").Find("MoveText").GetComponent <TextMesh> ().font = fonts;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").Find("MoveText").GetComponent<MeshRenderer> ().material = fonts.material;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").Find("Remainder").GetComponent <TextMesh> ().font = fonts;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").Find("Remainder").GetComponent<MeshRenderer> ().material = fonts.material;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").Find("ShowMoveText").GetComponent <TextMesh> ().font = fonts;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").Find("ShowMoveText").GetComponent<MeshRenderer> ().material = fonts.material;

		m_whiteBoxPrefab.transform.Find ("AddendHundredNum").GetComponent <TextMesh> ().font = fonts;
		m_whiteBoxPrefab.transform.Find ("AddendHundredNum").GetComponent<MeshRenderer> ().material = fonts.material;
		m_whiteBoxPrefab.transform.Find ("AddendHundredNum").Find("MoveText").GetComponent <TextMesh> ().font = fonts;
		m_whiteBoxPrefab.transform.Find ("AddendHundredNum").Find("MoveText").GetComponent<MeshRenderer> ().material = fonts.material;
		m_whiteBoxPrefab.transform.Find ("AddendHundredNum").Find("Remainder").GetComponent <TextMesh> ().font = fonts;
		m_whiteBoxPrefab.transform.Find ("AddendHundredNum").Find("Remainder").GetComponent<MeshRenderer> ().material = fonts.material;
		m_whiteBoxPrefab.transform.Find ("AugendOneNum").GetComponent <TextMesh> ().font = fonts;
		m_whiteBoxPrefab.transform.Find ("AugendOneNum").GetComponent<MeshRenderer> ().material = fonts.material;
		m_whiteBoxPrefab.transform.Find ("AugendTenNum").GetComponent <TextMesh> ().font = fonts;
		m_whiteBoxPrefab.transform.Find ("AugendTenNum").GetComponent<MeshRenderer> ().material = fonts.material;
		m_whiteBoxPrefab.transform.Find ("AugendHundredNum").GetComponent <TextMesh> ().font = fonts;
		m_whiteBoxPrefab.transform.Find ("AugendHundredNum").GetComponent<MeshRenderer> ().material = fonts.material;
		m_whiteBoxPrefab.transform.Find ("SumOneNum").GetComponent <TextMesh> ().font = fonts;
		m_whiteBoxPrefab.transform.Find ("SumOneNum").GetComponent<MeshRenderer> ().material = fonts.material;
		m_whiteBoxPrefab.transform.Find ("SumTenNum").GetComponent <TextMesh> ().font = fonts;
		m_whiteBoxPrefab.transform.Find ("SumTenNum").GetComponent<MeshRenderer> ().material = fonts.material;
		m_whiteBoxPrefab.transform.Find ("SumHundredNum").GetComponent <TextMesh> ().font = fonts;
		m_whiteBoxPrefab.transform.Find ("SumHundredNum").GetComponent<MeshRenderer> ().material = fonts.material;
	}
	/// <summary>
	/// Sets the background sprite and draws all seven problems up front, one per slot. The whole
	/// session's digits and colours are therefore fixed before the first board is built, and later
	/// rounds only read them.
	/// </summary>
	protected override void InitGameVariables ()
	{
		// The background is found by name among the scene's objects, so this needs a Background
		// object with a SpriteRenderer.
		GameObject.Find ("Background").GetComponent <SpriteRenderer> ().sprite = m_bgPrefab;

		m_bgForMenu = Instantiate (m_bgForMenuPrefab);
		m_currentLevel = GameController.Instance.currentLevel;
		// Every per-problem array has m_maxTest slots, indexed by m_currentTest.
		m_addendOne = new int [m_maxTest];
		m_addendTen = new int [m_maxTest];
		m_addendHundred = new int [m_maxTest];
		m_augendOne = new int [m_maxTest];
		m_augendTen = new int [m_maxTest];
		m_augendHundred = new int [m_maxTest];
		m_color = new string[m_maxTest];
		// The level 0 typing counter starts at zero. NewTest resets it again for each round.
		m_TempNum = 0;
		// Holds the top hundreds digit so that the bottom hundreds digit can be drawn below it at
		// levels 2 and up.
		int hundredNum = 0;
		for (int i = 0; i < m_maxTest; i++) {
			// Random.Range(0, 5) only returns 0 to 4, so the default "Red" branch is never taken.
			switch (Random.Range (0, 5)) {
			//Petal Color
			case 0: 
				m_color [i] = "Blue";
				break;
			case 1: 
				m_color [i] = "Yellow";
				break;
			case 2: 
				m_color [i] = "Pink";
				break;
			case 3: 
				m_color [i] = "Orange";
				break;
			case 4: 
				m_color [i] = "Purple";
				break;
			default: 
				m_color [i] = "Red";
				break;
			}
			//////base on level
			if (m_currentLevel == 0) {
				// Level 0: ones 1 to 9 on both rows, top tens 1 to 4 over an empty bottom tens,
				// and top hundreds 1 to 4 over an empty bottom hundreds. Only the ones column can
				// need a borrow, when the bottom ones digit is larger. Example: 437 minus 8 needs
				// a ten for the ones.
				m_augendOne [i] = Random.Range (1, 10);
				m_addendOne [i] = Random.Range (1, 10);
				m_addendTen [i] = Random.Range (1, 5);
				m_augendTen [i] = 0;
				hundredNum = Random.Range (1, 5);
				m_addendHundred [i] = hundredNum;
				m_augendHundred [i] = 0;
			} else if (m_currentLevel == 1) {
				// Level 1 adds bottom tens from 1 to 5, so the tens can need a hundred too.
				// Example: 318 minus 49 borrows a ten for the ones (18 - 9), which leaves 0 tens
				// under 4, so a hundred is broken, and the result is 269.
				m_augendOne [i] = Random.Range (1, 10);
				m_addendOne [i] = Random.Range (1, 10);
				m_addendTen [i] = Random.Range (1, 5);
				m_augendTen [i] = Random.Range (1, 6);
				hundredNum = Random.Range (1, 5);
				m_addendHundred [i] = hundredNum;
				m_augendHundred [i] = 0;
			} else if (m_currentLevel == 2) {
				// Level 2 raises the top hundreds to 2 to 5 and gives the bottom number a hundreds
				// digit below it.
				m_augendOne [i] = Random.Range (1, 10);
				m_addendOne [i] = Random.Range (1, 10);
				m_addendTen [i] = Random.Range (1, 5);
				m_augendTen [i] = Random.Range (1, 6);
				hundredNum = Random.Range (2, 6);
				m_addendHundred [i] = hundredNum;
				// Random.Range with ints excludes its upper bound, so the bottom hundreds digit is
				// always at least 1 and always less than the top hundreds digit. With a top digit
				// of 2 the only possible bottom digit is 1.
				m_augendHundred [i] = Random.Range (1, hundredNum);
			} else {
				// Other levels: the top tens digit is 0 and the bottom tens digit is 1 to 5, so
				// the tens column needs a hundred in every problem, and the top ones can be 0.
				// Example: 304 minus 127 gives 177.
				m_augendOne [i] = Random.Range (1, 10);
				m_addendOne [i] = Random.Range (0, 10);
				m_addendTen [i] = 0;
				m_augendTen [i] = Random.Range (1, 6);
				hundredNum = Random.Range (2, 5);
				m_addendHundred [i] = hundredNum;
				m_augendHundred [i] = Random.Range (1, hundredNum);
			}
			//排除同個數字.
			if(i!=0 && 
			   (m_augendOne [i]==m_augendOne [i-1] && m_addendOne [i]==m_addendOne [i-1]) && 
			   (m_augendTen [i]==m_augendTen [i-1] && m_addendTen [i]==m_addendTen [i-1]) ||
			   //不到0.
			   m_addendOne [i] + m_addendTen [i] * 10 + m_addendHundred [i] * 100 - (m_augendOne [i] + m_augendTen [i] * 10 + m_augendHundred [i] * 100) < 0 ){
				// Retries this slot by stepping the index back, so the loop only moves on once the
				// problem passes both checks. It rejects a problem that repeats the previous one
				// in the ones and tens digits, and any problem whose top number is smaller than
				// the bottom one. Because && binds tighter than ||, the repeat test needs i != 0
				// but the negative test runs for every slot. Example: top 3 4 2 (342) minus bottom
				// 1 5 6 (156) is kept, since 342 - 156 = 186.
				i--;
			}
		}
	}
	/// <summary>
	/// Builds the board for m_currentTest: the written problem in m_whiteBox, the three columns
	/// under a new m_fixedParent, one item per unit of each digit under a new m_removeParent, and
	/// the compose buttons. NewTest runs it again for every round, so everything made here is
	/// parented to one of the two containers that NewTest destroys.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		//////////////////////////////High//////////////////////////////
		ChangeiOSConfirmButton (false);
		// The walking path is the only object kept from an earlier build. It is reused instead of
		// instantiated again.
		if (!m_walkingPath) {
			m_walkingPath = Instantiate (m_walkingPathPrefab);
		} else {
			m_walkingPath.transform.position = new Vector3 (0, -7.5f, 0);
		}
		// A new container is made on each call. The previous one has already been destroyed by
		// NewTest.
		m_fixedParent = new GameObject ("Parent");
		//white box
		m_whiteBox = Instantiate (m_whiteBoxPrefab);
		// The yellow box width becomes the column unit. The box is placed one and a half widths
		// right of the white box centre, and the answer line is centred on the box's right edge
		// and scaled to four box widths.
		m_YellowBoxSizeX = m_whiteBox.transform.Find ("YellowBox").GetComponent <Renderer> ().bounds.size.x;
		m_whiteBox.transform.Find ("YellowBox").position = new Vector3 (m_whiteBox.transform.position.x + m_YellowBoxSizeX / 2 + m_YellowBoxSizeX, m_whiteBox.transform.Find ("YellowBox").position.y, 0);
		m_whiteBox.transform.Find ("Line").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x + m_YellowBoxSizeX / 2, -1.5f, 0);
		m_whiteBox.transform.Find ("Line").localScale = new Vector3 (m_YellowBoxSizeX / m_whiteBox.transform.Find ("Line").GetComponent<Renderer> ().bounds.size.x * 4, m_whiteBox.transform.Find ("Line").localScale.y, 1);
		// TenToOneBorrowBg and HundredToTenBorrowBg are borrow triggers beside the compose
		// buttons. MouseActions treats each like its compose button and hides the other of each
		// pair when one is used.
		m_whiteBox.transform.Find ("TenToOneBorrowBg").position = new Vector3 (m_whiteBox.transform.position.x + 1.2f, m_whiteBox.transform.position.y + 2.8f, 0);
		m_whiteBox.transform.Find ("TenToOneBorrowBg").gameObject.SetActive (true);
		m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject.SetActive (true);
		// The carry boxes and carry numbers belong to addition, so they are hidden, and SubSign is
		// shown in place of Sign.
		m_whiteBox.transform.Find ("InputBoxCarryTen").gameObject.SetActive (false);
		m_whiteBox.transform.Find ("InputBoxCarryOne").gameObject.SetActive (false);
		m_whiteBox.transform.Find ("CarryNumTen").gameObject.SetActive (false);
		m_whiteBox.transform.Find ("CarryNumOne").gameObject.SetActive (false);
		m_whiteBox.transform.Find ("HundredToTenBorrowBg").position = new Vector3 (m_whiteBox.transform.position.x + 0.1f, m_whiteBox.transform.position.y + 2.8f, 0);
		m_whiteBox.transform.Find ("SubSign").gameObject.SetActive (true);
		m_whiteBox.transform.Find ("Sign").gameObject.SetActive (false);
		// At level 0 the borrow triggers and the yellow box are hidden at first. CrossYellowBox
		// and ButtonBoxUp mark the digit being typed, starting at the top ones, and JudgeInputNun
		// moves them along.
		if (m_currentLevel == 0) {
			m_whiteBox.transform.Find ("TenToOneBorrowBg").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("YellowBox").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("CrossYellowBox").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (true);
			GameObject tempCross = m_whiteBox.transform.Find ("CrossYellowBox").gameObject;
			tempCross.transform.position = new Vector3 (m_whiteBox.transform.position.x + 0.55f, m_whiteBox.transform.position.y + 1.2f, 0);
			m_whiteBox.transform.Find ("ButtonBoxUp").position = new Vector3 (m_whiteBox.transform.position.x + 0.1f, tempCross.transform.position.y + 1.8f, 0);
			GameObject tempGuide = m_whiteBox.transform.Find ("ButtonBoxUp").Find ("GuideUp").gameObject;
			// GuideUp moves 1.6 right here. JudgeInputNun then moves it 1.15 left after each
			// correct top digit, so it walks from ones to tens to hundreds, and it jumps back 2.3
			// right when the bottom row starts.
			tempGuide.transform.position = new Vector3 (tempGuide.transform.position.x + 1.6f, tempGuide.transform.position.y, 0);
		}
		// Rows of the written problem: the answer row is at y -2.45, the bottom number 1.8
		// yellow-box widths above it and the top number 3.6 widths above it.
		m_whiteBox.transform.Find ("SumOneNum").localPosition = new Vector3 (m_whiteBox.transform.Find ("YellowBox").localPosition.x, -2.45f, 0);
		m_whiteBox.transform.Find ("SumOneNum").GetComponent<TextMesh> ().text = string.Empty;
		if (m_currentLevel == 0) {
			// At level 0 the digit texts are hidden and replaced by InputSub (top) and InputMinu
			// (bottom) placeholders at the same spots. The digits shown later come from the
			// buttons pressed in JudgeInputNun, not from the digit arrays.
			m_whiteBox.transform.Find ("AddendOneNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 3.6f, 0);
			m_whiteBox.transform.Find ("AugendOneNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 1.8f, 0);
			m_whiteBox.transform.Find ("AddendOneNum").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("AugendOneNum").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("InputSubOne").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputMinuOne").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputSubOne").position = m_whiteBox.transform.Find ("AddendOneNum").position;
			m_whiteBox.transform.Find ("InputMinuOne").position = m_whiteBox.transform.Find ("AugendOneNum").position;
			m_whiteBox.transform.Find ("InputSubOne").GetComponent <SpriteRenderer> ().sortingOrder = -1;
			m_whiteBox.transform.Find ("InputSubOne").transform.Find ("DottedLine").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputSubOne").transform.Find ("TextBox").gameObject.SetActive (true);

			m_whiteBox.transform.Find ("AddendTenNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find ("AddendOneNum").position.y, 0);
			m_whiteBox.transform.Find ("AugendTenNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find ("AugendOneNum").position.y, 0);
			m_whiteBox.transform.Find ("AddendTenNum").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("AugendTenNum").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("InputSubTen").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputMinuTen").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputSubTen").position = m_whiteBox.transform.Find ("AddendTenNum").position;
			m_whiteBox.transform.Find ("InputMinuTen").position = m_whiteBox.transform.Find ("AugendTenNum").position;
			m_whiteBox.transform.Find ("SumTenNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find ("SumOneNum").position.y, 0);
			m_whiteBox.transform.Find ("SumTenNum").GetComponent<TextMesh> ().text = string.Empty;
			// A zero tens digit is blanked only when the hundreds digit is also zero, so no
			// leading zero is written. With a hundreds digit present, a tens digit of 0 still
			// shows.
			if (m_addendHundred [m_currentTest] == 0 && m_addendTen [m_currentTest] == 0)
				m_whiteBox.transform.Find ("AddendTenNum").GetComponent<TextMesh> ().text = string.Empty;
			if (m_augendHundred [m_currentTest] == 0 && m_augendTen [m_currentTest] == 0)
				m_whiteBox.transform.Find ("AugendTenNum").GetComponent<TextMesh> ().text = string.Empty;

			m_whiteBox.transform.Find ("AddendHundredNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find ("AddendTenNum").position.y, 0);
			m_whiteBox.transform.Find ("AugendHundredNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find ("AugendTenNum").position.y, 0);
			m_whiteBox.transform.Find ("AddendHundredNum").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("AugendHundredNum").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("InputSubHundred").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputMinuHundred").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputSubHundred").position = m_whiteBox.transform.Find ("AddendHundredNum").position;
			m_whiteBox.transform.Find ("InputMinuHundred").position = m_whiteBox.transform.Find ("AugendHundredNum").position;
			m_whiteBox.transform.Find ("SumHundredNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find ("SumTenNum").position.y, 0);
			m_whiteBox.transform.Find ("SumHundredNum").GetComponent<TextMesh> ().text = string.Empty;
			// At levels 0 and 1 the bottom hundreds digit is 0, so its text is blanked here.
			if (m_addendHundred [m_currentTest] == 0)
				m_whiteBox.transform.Find ("AddendHundredNum").GetComponent<TextMesh> ().text = string.Empty;
			if (m_augendHundred [m_currentTest] == 0)
				m_whiteBox.transform.Find ("AugendHundredNum").GetComponent<TextMesh> ().text = string.Empty;
		} else {
			// Above level 0 the digit texts come straight from the arrays. Example: top digits 2,
			// 4 and 3 read as 342.
			m_whiteBox.transform.Find ("AddendOneNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 3.6f, 0);
			m_whiteBox.transform.Find ("AddendOneNum").GetComponent<TextMesh> ().text = m_addendOne [m_currentTest].ToString ();
			m_whiteBox.transform.Find ("AugendOneNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 1.8f, 0);
			m_whiteBox.transform.Find ("AugendOneNum").GetComponent<TextMesh> ().text = m_augendOne [m_currentTest].ToString ();

			m_whiteBox.transform.Find ("AddendTenNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find ("AddendOneNum").position.y, 0);
			m_whiteBox.transform.Find ("AddendTenNum").GetComponent<TextMesh> ().text = m_addendTen [m_currentTest].ToString ();
			m_whiteBox.transform.Find ("AugendTenNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find ("AugendOneNum").position.y, 0);
			m_whiteBox.transform.Find ("AugendTenNum").GetComponent<TextMesh> ().text = m_augendTen [m_currentTest].ToString ();
			m_whiteBox.transform.Find ("SumTenNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find ("SumOneNum").position.y, 0);
			m_whiteBox.transform.Find ("SumTenNum").GetComponent<TextMesh> ().text = string.Empty;
			if (m_addendHundred [m_currentTest] == 0 && m_addendTen [m_currentTest] == 0)
				m_whiteBox.transform.Find ("AddendTenNum").GetComponent<TextMesh> ().text = string.Empty;
			if (m_augendHundred [m_currentTest] == 0 && m_augendTen [m_currentTest] == 0)
				m_whiteBox.transform.Find ("AugendTenNum").GetComponent<TextMesh> ().text = string.Empty;

			m_whiteBox.transform.Find ("AddendHundredNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find ("AddendTenNum").position.y, 0);
			m_whiteBox.transform.Find ("AddendHundredNum").GetComponent<TextMesh> ().text = m_addendHundred [m_currentTest].ToString ();
			m_whiteBox.transform.Find ("AugendHundredNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find ("AugendTenNum").position.y, 0);
			m_whiteBox.transform.Find ("AugendHundredNum").GetComponent<TextMesh> ().text = m_augendHundred [m_currentTest].ToString ();
			m_whiteBox.transform.Find ("SumHundredNum").position = new Vector3 (m_whiteBox.transform.Find ("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find ("SumTenNum").position.y, 0);
			m_whiteBox.transform.Find ("SumHundredNum").GetComponent<TextMesh> ().text = string.Empty;
			if (m_addendHundred [m_currentTest] == 0)
				m_whiteBox.transform.Find ("AddendHundredNum").GetComponent<TextMesh> ().text = string.Empty;
			if (m_augendHundred [m_currentTest] == 0)
				m_whiteBox.transform.Find ("AugendHundredNum").GetComponent<TextMesh> ().text = string.Empty;
		}

		// The answer input boxes sit on the answer row, one per column.
		m_whiteBox.transform.Find ("InputBoxOne").position = m_whiteBox.transform.Find ("SumOneNum").position;
		m_whiteBox.transform.Find ("InputBoxTen").position = m_whiteBox.transform.Find ("SumTenNum").position;
		m_whiteBox.transform.Find ("InputBoxHundred").position = m_whiteBox.transform.Find ("SumHundredNum").position;

		// The minus sign is placed one column unit left of the bottom hundreds digit.
		m_whiteBox.transform.Find ("SubSign").position = new Vector3 (m_whiteBox.transform.Find ("AugendHundredNum").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find ("AugendHundredNum").position.y, 0);

		// The lower digit buttons stay hidden until ShowNumButton opens them after a column is
		// judged.
		m_whiteBox.transform.Find ("ButtonBoxDown").localPosition = new Vector3 (0, -3.95f, 0);
		m_whiteBox.transform.Find ("ButtonBoxDown").gameObject.SetActive (false);

		// Fresh column objects are made every round, and the picking children of the ones column
		// are switched on.
		m_hundred = Instantiate (m_hundredPrefab);
		m_ten = Instantiate (m_tenPrefab);
		m_one = Instantiate (m_onePrefab);

		m_one.transform.Find ("Up").gameObject.SetActive (true);
		m_one.transform.Find ("Down").gameObject.SetActive (true);
		m_one.transform.Find ("Zero").gameObject.SetActive (true);
		m_one.transform.Find ("Flower").gameObject.SetActive (true);

		// The unit sizes are measured only on the first build, while m_oX is still 0. Later rounds
		// reuse them, and MoveComposeFloaer measures m_oY and m_oX again.
		if (m_oX == 0) {
			m_hY = m_hundred.transform.Find ("TransparentUp").GetComponent <Renderer> ().bounds.size.y;
			m_hX = m_hundred.transform.Find ("TransparentUp").GetComponent <Renderer> ().bounds.size.x;
			m_tY = m_ten.transform.Find ("TransparentUp").GetComponent <Renderer> ().bounds.size.y;
			m_tX = m_ten.transform.Find ("TransparentUp").GetComponent <Renderer> ().bounds.size.x;
			m_oY = m_one.transform.Find ("TransparentUp").GetComponent <Renderer> ().bounds.size.y;
			m_oX = m_one.transform.Find ("TransparentUp").GetComponent <Renderer> ().bounds.size.x;
		}
		// The columns sit side by side. The hundreds is centred half a white box width left of 0,
		// and the tens and ones are each offset by half their widths so their edges touch.
		m_hundred.transform.position = new Vector3 (0 - m_whiteBox.GetComponent <Renderer> ().bounds.size.x / 2, -0.85f, 0);
		m_ten.transform.position = new Vector3 (m_hundred.transform.position.x + m_hX / 2 + m_tX / 2, -0.85f, 0);
		m_one.transform.position = new Vector3 (m_ten.transform.position.x + m_tX / 2 + m_oX / 2, -0.85f, 0);
		m_hundred.transform.SetParent (m_fixedParent.transform);
		m_ten.transform.SetParent (m_fixedParent.transform);
		m_one.transform.SetParent (m_fixedParent.transform);


		m_line = Instantiate (m_linePrefab);
		m_subSign = Instantiate (m_addPrefab);
		// A y midway through the gap between the bottom of the ones column's TransparentUp and the
		// top of its TransparentDown. The separating line is drawn there, and the sign sits one
		// unit above it, left of the hundreds.
		float position = m_one.transform.Find ("TransparentUp").position.y - m_oY / 2 - (m_one.transform.Find ("TransparentUp").position.y - m_one.transform.Find ("TransparentDown").position.y - m_oY / 2 - m_one.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.y / 2) / 2;
		// The shift is applied before any item is placed, so the world positions worked out below
		// already include it.
		m_fixedParent.transform.position = new Vector3 (-m_tX / 2 - m_oX / 2, 0, 0);
		m_line.transform.localScale = new Vector3 (2.4f, 1, 1);
		m_subSign.transform.position = new Vector3 (m_hundred.transform.position.x - m_hX / 2 - 0.3f, position + 1, 0);
		m_line.transform.position = new Vector3 (m_one.transform.position.x + m_oX / 2, position, 0);
		m_line.transform.SetParent (m_fixedParent.transform);
		m_subSign.transform.SetParent (m_fixedParent.transform);
		//Verification key
		m_tips = Instantiate (m_tipsPrefab);
		m_tips.transform.SetParent (m_fixedParent.transform);
		m_tips.SetActive (false);
		//Compose key
		m_composeTen = Instantiate (m_composeTenPrefab);
		// The name is set so that MoveNum and MoveComposeFloaer can match it against the string
		// passed through iTween. The button also gets a BoxCollider2D and an OnMouseAction
		// component.
		m_composeTen.name = "ComposeTen";
		m_composeTen.AddComponent<BoxCollider2D>();
		m_composeTen.AddComponent<OnMouseAction>();
		// Centred on the left edge of the ones column, which is its border with the tens, and 0.1
		// above the top area. m_composeHundred is placed the same way on the tens column's left
		// edge.
		m_composeTen.transform.position = new Vector3 (m_one.transform.position.x - m_oX / 2, m_one.transform.Find ("TransparentUp").position.y + m_oY / 2 + m_composeTen.GetComponent<Renderer> ().bounds.size.y / 2 + 0.1f, 0);
		m_composeTen.transform.SetParent (m_fixedParent.transform);

		m_composeHundred = Instantiate (m_composeHundredPrefab);
		m_composeHundred.name = "ComposeHundred";
		m_composeHundred.AddComponent<BoxCollider2D>();
		m_composeHundred.AddComponent<OnMouseAction>();
		m_composeHundred.transform.position = new Vector3 (m_ten.transform.position.x - m_tX / 2, m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 + m_composeHundred.GetComponent<Renderer> ().bounds.size.y / 2 + 0.1f, 0);
		m_composeHundred.transform.SetParent (m_fixedParent.transform);
		// The hundreds compose button starts hidden and is switched on later in this method above
		// level 0.
		m_composeHundred.SetActive (false);

		m_composeThousand = Instantiate (m_composeThousandPrefab);
		m_composeThousand.name = "ComposeThousand";
		// Placed in the same way on the hundreds column and kept hidden.
		m_composeThousand.transform.position = new Vector3 (m_hundred.transform.position.x - m_hX / 2, m_hundred.transform.Find ("TransparentUp").position.y + m_hY / 2 + m_composeThousand.GetComponent<Renderer> ().bounds.size.y / 2 + 0.1f, 0);
		m_composeThousand.transform.SetParent (m_fixedParent.transform);
		m_composeThousand.SetActive (false);

		// At level 0 both compose buttons and the ones pick areas are hidden. The Top markers on
		// each column show instead, with the Bg highlight on the ones as the first digit to type.
		if (m_currentLevel == 0) {
			m_composeHundred.SetActive (false);
			m_composeTen.SetActive (false);
			m_one.transform.Find ("Up").gameObject.SetActive (false);
			m_one.transform.Find ("Down").gameObject.SetActive (false);
			m_one.transform.Find ("OneTop").gameObject.SetActive (true);
			m_one.transform.Find ("OneTop").Find ("Bg").gameObject.SetActive (true);
			m_ten.transform.Find ("TenTop").gameObject.SetActive (true);
			m_hundred.transform.Find ("HundredTop").gameObject.SetActive (true);
		}

		//addend
		m_removeParent = new GameObject ("RemoveObj");
		// Each loop below makes one item per unit of a digit, tints it with the round's colour,
		// records it in the matching list and parents it to m_removeParent.
		GameObject petals;
		// Top ones petals go five per row, with rows m_oY/8 apart and columns m_oX/6 apart,
		// starting near the top of TransparentUp. Example: petal i = 7 goes to row 7/5 = 1 and
		// column 7%5 = 2.
		for (int i = 0; i < m_addendOne [m_currentTest]; i++) {
			petals = Instantiate (m_petalPrefab);
			float petalsCoordinatesY = m_one.transform.Find ("TransparentUp").position.y + 0.3f + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - petals.GetComponent <Renderer> ().bounds.size.y / 2;
			float petalsCoordinatesX = m_one.transform.Find ("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + petals.GetComponent <Renderer> ().bounds.size.x / 2;
			petals.transform.position = new Vector3 (petalsCoordinatesX, petalsCoordinatesY, 0);
			petals.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			m_addendOneArray.Add (petals);

			petals.transform.SetParent (m_removeParent.transform);
		}
		//augend
		for (int i = 0; i < m_augendOne [m_currentTest]; i++) {
			petals = Instantiate (m_petalPrefab);
			// Bottom ones petals use the same grid but start half a column height lower, so they
			// sit under the top rows.
			float petalsCoordinatesY = m_one.transform.Find ("TransparentUp").position.y + 0.3f - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - petals.GetComponent <Renderer> ().bounds.size.y / 2;
			float petalsCoordinatesX = m_one.transform.Find ("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + petals.GetComponent <Renderer> ().bounds.size.x / 2;
			petals.transform.position = new Vector3 (petalsCoordinatesX, petalsCoordinatesY, 0);
			petals.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			m_augendOneArray.Add (petals);

			petals.transform.SetParent (m_removeParent.transform);
		}
		//tenAddend
		for (int i = 0; i < m_addendTen [m_currentTest]; i++) {
			petals = Instantiate (m_flowerPrefab);
			// Top tens flowers go three per row, stepping (m_tY/6 - 0.15) down and (m_tX/3 - 0.15)
			// across. Example: flower i = 4 lands in row 1, column 1.
			float petalsCoordinatesY = m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
			float petalsCoordinatesX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
			petals.transform.position = new Vector3 (petalsCoordinatesX, petalsCoordinatesY, 0);
			petals.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			m_addendTenArray.Add (petals);

			petals.transform.SetParent (m_removeParent.transform);
		}
		//tenAugend
		for (int i = 0; i < m_augendTen [m_currentTest]; i++) {
			petals = Instantiate (m_flowerPrefab);
			// Bottom tens start from the middle of TransparentUp instead of its top edge, in the
			// same three-column grid.
			float petalsCoordinatesY = m_ten.transform.Find ("TransparentUp").position.y - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
			float petalsCoordinatesX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
			petals.transform.position = new Vector3 (petalsCoordinatesX, petalsCoordinatesY, 0);
			petals.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			m_augendTenArray.Add (petals);

			petals.transform.SetParent (m_removeParent.transform);
		}
		//hundredAddend
		for (int i = 0; i < m_addendHundred [m_currentTest]; i++) {
			// Top hundreds bundles use the same three-per-row grid in the hundreds column.
			petals = Instantiate (m_flowerBindPrefab);
			float petalsCoordinatesY = m_hundred.transform.Find ("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
			float petalsCoordinatesX = m_hundred.transform.Find ("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
			petals.transform.position = new Vector3 (petalsCoordinatesX, petalsCoordinatesY, 0);
			petals.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			m_addendHundredArray.Add (petals);

			petals.transform.SetParent (m_removeParent.transform);
		}
		//hundredAugend
		for (int i = 0; i < m_augendHundred [m_currentTest]; i++) {
			petals = Instantiate (m_flowerBindPrefab);
			float petalsCoordinatesY = m_hundred.transform.Find ("TransparentUp").position.y - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
			float petalsCoordinatesX = m_hundred.transform.Find ("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
			petals.transform.position = new Vector3 (petalsCoordinatesX, petalsCoordinatesY, 0);
			petals.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			m_augendHundredArray.Add (petals);

			petals.transform.SetParent (m_removeParent.transform);
		}

		// Above level 0 the hundreds compose button is offered from the start, and the tens
		// compose button is still active from its creation.
		if (m_currentLevel != 0) {
			m_composeHundred.SetActive (true);
		}

		if (m_currentLevel == 0) {
			m_one.transform.Find ("Zero").gameObject.SetActive (false);
			// At level 0 the Zero choice and the flower colliders 1 to 9 are turned off. The sixth
			// step of JudgeInputNun turns them on again once the problem has been typed.
			m_one.transform.Find ("Zero").GetComponent<BoxCollider2D> ().enabled = false;
			m_one.transform.Find ("Flower").gameObject.SetActive (false);
			for (int i = 1; i < 10; i++)
				m_one.transform.Find ("Flower").Find (i.ToString ()).GetComponent<PolygonCollider2D> ().enabled = false;
		}

		// The white box is parented only now, after the shift above, and SetParent keeps its world
		// position, so that shift did not move it.
		m_whiteBox.transform.SetParent (m_fixedParent.transform);
		// A new round starts with no column committed and no borrow carried out.
		m_clickNum = 0;
		//Player new Position
		m_clickComposeButton = false;
		// The player is shrunk to 0.7 and stood on the top edge of the walking path.
		p_player.transform.localScale = new Vector3 (0.7f, 0.7f, 1);
		p_player.transform.position = new Vector3 (p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent <Renderer> ().bounds.size.y, 0);
	}
	/// <summary>
	/// Entry point for pointer events, where sender is the object and eventString is "enter",
	/// "exit", "down" or "up". After the locks and the base handling, one of four routes runs by
	/// sender: number buttons, compose or borrow triggers, a Zero choice, or a numbered flower
	/// choice. A desktop commits on "down". A tablet previews first and commits on the confirm
	/// button or on "up".
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// During a borrow animation every event is dropped, including the base class's own
		// buttons.
		if (m_duringAnimation)
			return;
		// While a step is locked, the level, info and gold buttons are ignored before the base
		// class sees them.
		if (m_controlRodo) {
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
				return;
		}
		// The base class handles its own buttons first and can set p_blocked to stop this method.
		base.MouseActions (sender, eventString);
		if (p_blocked)
			return;
		// Redo restarts the round only when no step is locked.
		if (sender == p_redo && eventString == "down" && m_controlRodo == false) {
			RedoCurrentTest ();
		}
		// The number buttons react to "ButtonBoxDown" at every level, and to "ButtonBoxUp" only at
		// level 0, where the child types the problem digits. On a tablet a press only highlights
		// the button, and the answer is taken on the matching "up".
		if ((sender != p_iOSConfirmButton && (sender.transform.parent.name == "ButtonBoxDown" || (sender.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0)))) {
			// A desktop highlights on hover. A tablet highlights on "down" and records the button
			// so its "up" can commit it.
			if (eventString == "enter" && !ResourceManager.Instance.isTablet)
				sender.transform.Find ("Enter").gameObject.SetActive (true);
			else if (eventString == "exit") {
				sender.transform.Find ("Enter").gameObject.SetActive (false);
				if (ResourceManager.Instance.isTablet == true && m_iosObj == sender) 
					m_iosObj = null;
			} else if (ResourceManager.Instance.isTablet == true && eventString == "down") {
				sender.transform.Find ("Enter").gameObject.SetActive (true);
				m_iosObj = sender;
			}
			// The digit is taken on "down" on a desktop, or on "up" on a tablet if the same button
			// is still recorded.
			if ((!ResourceManager.Instance.isTablet && eventString == "down") ||
				(ResourceManager.Instance.isTablet == true && eventString == "up" && m_iosObj)) {			
				// Redo and navigation stay locked until JudgeInputNun decides whether the digit is
				// right.
				m_controlRodo = true;
				if (ResourceManager.Instance.isTablet == true)
					m_iosObj = null;
				sender.transform.Find ("Enter").gameObject.SetActive (false);
				// At level 0, m_TempNum counts the typed problem digits 1 to 6, and JudgeInputNun
				// uses it to decide which digit the button fills.
				if (m_currentLevel == 0)
					m_TempNum++;
				// Hands the pressed button to JudgeInputNun, which reads the digit from the
				// button's name.
				JudgeInputNun (sender);
			}
		} else if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand || 
			sender == m_whiteBox.transform.Find ("TenToOneBorrowBg").gameObject || sender == m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject) {
			// The compose and borrow triggers use the same desktop hover and tablet press pattern
			// as the number buttons.
			if (eventString == "enter" && !ResourceManager.Instance.isTablet)
				sender.transform.Find ("Enter").gameObject.SetActive (true);
			else if (eventString == "exit") {
				sender.transform.Find ("Enter").gameObject.SetActive (false);
				if (ResourceManager.Instance.isTablet == true && sender == m_iosObj) 
					m_iosObj = null;
			}
			if (ResourceManager.Instance.isTablet == true && eventString == "down") {
				// On a tablet, a pending selection made before the confirm button was pressed is
				// undone first, so its highlighted flowers, tips and confirm button do not stay on
				// screen.
				if (m_clickObj) {
					// The name of the pending choice is its flower count. "Zero" counts as 0 and
					// is handled before int.Parse.
					int count = 0;
					if (m_clickObj.name == "Zero")
						count = 0;
					else 
						count = int.Parse (m_clickObj.name);
					for (int j = 1; j <= count; j++) {
						// An m_clickNum below 2 means the pending pick is in the ones or tens,
						// whose flowers show their colour through a child. In the hundreds the
						// sprite is swapped back to the plain bundle.
						if (m_clickNum < 2)
							m_clickObj.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
						else {
							m_clickObj.transform.parent.Find (j.ToString ()).GetComponent <SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent <SpriteRenderer> ().sprite;
							// Both tests pass from the first pass of the loop, so the Nursery
							// marks are hidden whenever the pending pick had at least one flower.
							if (j < 10)
								if (m_clickObj.transform.parent.Find ("Nursery1"))
									m_clickObj.transform.parent.Find ("Nursery1").gameObject.SetActive (false);
							if (j < 20)
								if (m_clickObj.transform.parent.Find ("Nursery2"))
									m_clickObj.transform.parent.Find ("Nursery2").gameObject.SetActive (false);
						}
					}
					m_tips.SetActive (false);
					m_hundred.transform.Find ("Zero/Enter").gameObject.SetActive (false);
					m_ten.transform.Find ("Zero/Enter").gameObject.SetActive (false);
					m_one.transform.Find ("Zero/Enter").gameObject.SetActive (false);
					ChangeiOSConfirmButton (false);
				}
				sender.transform.Find ("Enter").gameObject.SetActive (true);
				m_iosObj = sender;
			}
			if ((!ResourceManager.Instance.isTablet && eventString == "down") ||
				(ResourceManager.Instance.isTablet == true && eventString == "up" && m_iosObj)) {
				// All input stays blocked until ControlRodo runs after a borrow, or until NewTest
				// builds the next round.
				m_duringAnimation = true;
				if (ResourceManager.Instance.isTablet == true)
					m_iosObj = null;
				// The pressed trigger is hidden, and m_clickComposeButton makes later tips show
				// counts modulo 10.
				if (sender.name != "Zero") {
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					sender.SetActive (false);
					m_clickComposeButton = true;
				}
				if (sender.name == "ComposeTen" || sender.name == "TenToOneBorrowBg") {
					m_controlRodo = true;
					// The compose button and the borrow background are two triggers for one
					// borrow, so the one not pressed is hidden as well.
					if (sender.name == "ComposeTen")
						m_whiteBox.transform.Find ("TenToOneBorrowBg").gameObject.SetActive (false);
					else
						m_composeTen.SetActive (false);
					if (m_addendTenArray.Count != 0) {
						// The last top ten flies to the ones column, to its TransparentUp x and
						// twice its y. When it lands, iTween calls MoveComposeFloaer with the
						// sender's name.
						iTween.MoveTo (m_addendTenArray [m_addendTenArray.Count - 1], iTween.Hash ("x", m_one.transform.Find ("TransparentUp").position.x, "y", m_one.transform.Find ("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
						// A red line crosses out the top tens digit, and its MoveText rises one
						// unit. MoveNum continues the written borrow from there.
						m_whiteBox.transform.Find ("AddendTenNum").Find ("RedLine").gameObject.SetActive (true);
						m_whiteBox.transform.Find ("AddendTenNum").Find ("MoveText").gameObject.SetActive (true);
						iTween.MoveTo (m_whiteBox.transform.Find ("AddendTenNum").Find ("MoveText").gameObject, iTween.Hash ("y", m_whiteBox.transform.Find ("AddendTenNum").position.y + 1, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveNum", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
					} else {
						// With no top tens to lend, both compose buttons are shown but lose their
						// colliders, so they cannot be pressed again. m_duringAnimation stays
						// true, and the round ends through TenFlowerIsZero.
						m_composeTen.SetActive (true);
						m_composeHundred.SetActive (true);
						m_composeTen.GetComponent <BoxCollider2D> ().enabled = false;
						m_composeHundred.GetComponent <BoxCollider2D> ().enabled = false;
						m_flowerIsZero = Instantiate (m_flowerIsZeroPrefab);
						// The "is zero" animation is placed over the tens column, and its child
						// slides in from 0.5 to the right.
						m_flowerIsZero.transform.position = new Vector3 (m_ten.transform.Find ("TransparentUp").position.x, m_ten.transform.Find ("TransparentUp").position.y * 2 - 0.5f, 0);
						m_flowerIsZero.transform.Find ("FlowerIsZero").position = new Vector3 (m_ten.transform.Find ("TransparentUp").position.x + 0.5f, m_ten.transform.Find ("TransparentUp").position.y * 2, 0);
						iTween.MoveTo (m_flowerIsZero.transform.Find ("FlowerIsZero").gameObject, iTween.Hash ("x", m_ten.transform.Find ("TransparentUp").position.x, "y", m_ten.transform.Find ("TransparentUp").position.y * 2 - 0.5f, "easeType", "linear", "time", 0.5f, "oncomplete", "TenFlowerIsZero", "onCompleteTarget", this.gameObject));
					}
				} else if (sender.name == "ComposeHundred" || sender.name == "HundredToTenBorrowBg") {
					// m_clickFlag1 keeps a hundred from being broken more than once in the same
					// round. NewTest clears it.
					if (m_clickFlag1 == false) {
						// Redo and navigation are locked while the hundred is broken.
						m_controlRodo = true;
						m_clickFlag1 = true;
						if (sender.name == "ComposeHundred")
							m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject.SetActive (false);
						else
							m_composeHundred.SetActive (false);
						if (m_addendHundredArray.Count != 0) {
							// The last top hundreds bundle flies to the tens column, to its
							// TransparentUp x and twice its y, and then MoveComposeFloaer spreads
							// ten flowers from it.
							iTween.MoveTo (m_addendHundredArray [m_addendHundredArray.Count - 1], iTween.Hash ("x", m_ten.transform.Find ("TransparentUp").position.x, "y", m_ten.transform.Find ("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
							m_whiteBox.transform.Find ("AddendHundredNum").Find ("RedLine").gameObject.SetActive (true);
							m_whiteBox.transform.Find ("AddendHundredNum").Find ("MoveText").gameObject.SetActive (true);
							// ShowMoveText set to "1" records for MoveNum that a hundred has gone
							// into the tens. MoveNum reads it to work out the tens remainder.
							m_whiteBox.transform.Find ("AddendTenNum").Find ("ShowMoveText").GetComponent <TextMesh>().text = 1.ToString ();
							iTween.MoveTo (m_whiteBox.transform.Find ("AddendHundredNum").Find ("MoveText").gameObject, iTween.Hash ("y", m_whiteBox.transform.Find ("AddendHundredNum").position.y + 1, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveNum", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
						} else {
							m_composeHundred.SetActive (true);
							// Breaking a column that has no addend flowers plays the "is zero"
							// animation, and the compose button is then counted as an error.
							m_composeHundred.GetComponent <BoxCollider2D> ().enabled = false;
							// With no top hundreds to lend, the hundreds "is zero" animation plays
							// over that column, and HundredFlowerIsZero ends the round.
							m_hundredFlowerIsZero = Instantiate (m_hundredFlowerIsZeroPrefab);
							m_hundredFlowerIsZero.transform.position = new Vector3 (m_hundred.transform.Find ("TransparentUp").position.x, m_hundred.transform.Find ("TransparentUp").position.y * 2, 0);
							m_hundredFlowerIsZero.transform.Find ("HundredFlowerIsZero").position = new Vector3 (m_hundred.transform.Find ("TransparentUp").position.x + 0.5f, m_hundred.transform.Find ("TransparentUp").position.y * 2 + 0.5f, 0);
							iTween.MoveTo (m_hundredFlowerIsZero.transform.Find ("HundredFlowerIsZero").gameObject, iTween.Hash ("x", m_hundred.transform.Find ("TransparentUp").position.x, "y", m_hundred.transform.Find ("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "HundredFlowerIsZero", "onCompleteTarget", this.gameObject));
						}
					}
				}
			}
		} else if (sender.name == "Zero" || (sender == p_iOSConfirmButton && m_clickObj && m_clickObj.name == "Zero")) {
			// Choosing Zero with the pointer: any pending preview is undone first, so only one
			// column's choice is lit at a time.
			if (eventString == "enter" && sender != p_iOSConfirmButton) {
				if (m_clickObj) {
					int count = 0; 
					if (m_clickObj.name == "Zero")
						count = 0;
					else 
						count = int.Parse (m_clickObj.name);
					for (int j = 1; j <= count; j++) {
						if (m_clickNum < 2)
							m_clickObj.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
						else {
							m_clickObj.transform.parent.Find (j.ToString ()).GetComponent <SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent <SpriteRenderer> ().sprite;
							if (j < 10)
								if (m_clickObj.transform.parent.Find ("Nursery1"))
									m_clickObj.transform.parent.Find ("Nursery1").gameObject.SetActive (false);
							if (j < 20)
								if (m_clickObj.transform.parent.Find ("Nursery2"))
									m_clickObj.transform.parent.Find ("Nursery2").gameObject.SetActive (false);
						}
					}
					m_tips.SetActive (false);
					m_hundred.transform.Find ("Zero/Enter").gameObject.SetActive (false);
					m_ten.transform.Find ("Zero/Enter").gameObject.SetActive (false);
					m_one.transform.Find ("Zero/Enter").gameObject.SetActive (false);
				}
				sender.transform.Find ("Enter").gameObject.SetActive (true);
				// The tip goes to the top-left corner of TransparentDown in the column given by
				// m_clickNum: 0 is ones, 1 is tens and 2 is hundreds.
				if (m_clickNum == 0)
					m_tips.transform.position = new Vector3 (m_one.transform.Find ("TransparentDown").position.x - m_one.transform.Find ("TransparentDown").GetComponent <Renderer> ().bounds.size.x / 2 + m_tips.GetComponent <Renderer> ().bounds.size.x / 2, m_one.transform.Find ("TransparentDown").position.y + m_one.transform.Find ("TransparentDown").GetComponent <Renderer> ().bounds.size.y / 2 - m_tips.GetComponent <Renderer> ().bounds.size.y / 2, 0);
				if (m_clickNum == 1)
					m_tips.transform.position = new Vector3 (m_ten.transform.Find ("TransparentDown").position.x - m_ten.transform.Find ("TransparentDown").GetComponent <Renderer> ().bounds.size.x / 2 + m_tips.GetComponent <Renderer> ().bounds.size.x / 2, m_ten.transform.Find ("TransparentDown").position.y + m_ten.transform.Find ("TransparentDown").GetComponent <Renderer> ().bounds.size.y / 2 - m_tips.GetComponent <Renderer> ().bounds.size.y / 2, 0);
				if (m_clickNum == 2)
					m_tips.transform.position = new Vector3 (m_hundred.transform.Find ("TransparentDown").position.x - m_hundred.transform.Find ("TransparentDown").GetComponent <Renderer> ().bounds.size.x / 2 + m_tips.GetComponent <Renderer> ().bounds.size.x / 2, m_hundred.transform.Find ("TransparentDown").position.y + m_hundred.transform.Find ("TransparentDown").GetComponent <Renderer> ().bounds.size.y / 2 - m_tips.GetComponent <Renderer> ().bounds.size.y / 2, 0);
				m_tips.SetActive (true);
				// The Zero choice picks nothing, so the tip reads 0.
				m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = 0.ToString ();
				// On a tablet this is only a preview. The Zero object is kept in m_clickObj until
				// the confirm button is pressed.
				if (ResourceManager.Instance.isTablet == true) {
					ChangeiOSConfirmButton (true);
					m_clickObj = sender;
				}
			}
			// On a desktop, leaving the Zero choice removes its highlight and the tip.
			if ((!ResourceManager.Instance.isTablet && eventString == "exit")) {
				sender.transform.Find ("Enter").gameObject.SetActive (false);
				m_tips.SetActive (false);
			}
			// Commit: "down" on a desktop, or "down" on the confirm button on a tablet while a
			// choice is pending.
			if ((!ResourceManager.Instance.isTablet && eventString == "down") ||
				(ResourceManager.Instance.isTablet == true && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj)) {
				if (ResourceManager.Instance.isTablet == true) {
					// On a tablet the real target is the object stored when the selection was
					// made. The confirm button itself is only the trigger.
					sender = m_clickObj;
					m_clickObj = null;
					ChangeiOSConfirmButton (false);
				}			
				// m_clickNum counts the columns judged so far: 1 is ones, 2 is tens and 3 is
				// hundreds. Choosing "Zero" still moves it on, with an empty pick.
				m_clickNum++;
				// The Zero object loses its collider and its OnMouseAction component, so it cannot
				// be chosen twice.
				Destroy (sender.GetComponent <BoxCollider2D> ());
				Destroy (sender.GetComponent <OnMouseAction> ());
				// Once a column is committed, every borrow trigger is hidden until
				// ShowFlowerButton offers the next one.
				m_composeTen.SetActive (false);
				m_composeHundred.SetActive (false);
				m_tips.SetActive (false);
				sender.SetActive (false);
				m_controlRodo = true;
				m_whiteBox.transform.Find ("TenToOneBorrowBg").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject.SetActive (false);
				// The committed column's choices are hidden. m_clickNum is already advanced, so 1
				// is ones, 2 is tens and anything higher is hundreds.
				if (m_clickNum == 1) {
					m_one.transform.Find ("Flower").gameObject.SetActive (false);
					m_one.transform.Find ("Zero").gameObject.SetActive (false);
				} else if (m_clickNum == 2) {
					m_ten.transform.Find ("Flower").gameObject.SetActive (false);
					m_ten.transform.Find ("Zero").gameObject.SetActive (false);
				} else {
					m_hundred.transform.Find ("Flower").gameObject.SetActive (false);
					m_hundred.transform.Find ("Zero").gameObject.SetActive (false);
				}

				// The column is judged with m_clickFlowerArray empty, so a Zero choice counts as a
				// difference of 0.
				if (m_clickNum == 1)
					ClickOneJudge ();
				else if (m_clickNum == 2)
					ClickTenJudge ();
				else
					ClickHundredJudge ();
			}
		} else {
			// Numbered flower choices. The tip is placed first, except for the tablet confirm
			// button, which carries no count in its name.
			if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton) {
				bool IsN = false;
				// Only the children named "1" to "20" count as flower choices. Anything else drops
				// out here.
				for (int i = 1; i <= 20; i++) {
					if (i.ToString () == sender.name)
						IsN = true;
				}
				if (!IsN)
					return;
				// The tip goes to the top-left of TransparentDown in the column given by
				// m_clickNum.
				if (m_clickNum == 0)
					m_tips.transform.position = new Vector3 (m_one.transform.Find ("TransparentDown").position.x - m_one.transform.Find ("TransparentDown").GetComponent <Renderer> ().bounds.size.x / 2 + m_tips.GetComponent <Renderer> ().bounds.size.x / 2, m_one.transform.Find ("TransparentDown").position.y + m_one.transform.Find ("TransparentDown").GetComponent <Renderer> ().bounds.size.y / 2 - m_tips.GetComponent <Renderer> ().bounds.size.y / 2, 0);
				if (m_clickNum == 1)
					m_tips.transform.position = new Vector3 (m_ten.transform.Find ("TransparentDown").position.x - m_ten.transform.Find ("TransparentDown").GetComponent <Renderer> ().bounds.size.x / 2 + m_tips.GetComponent <Renderer> ().bounds.size.x / 2, m_ten.transform.Find ("TransparentDown").position.y + m_ten.transform.Find ("TransparentDown").GetComponent <Renderer> ().bounds.size.y / 2 - m_tips.GetComponent <Renderer> ().bounds.size.y / 2, 0);
				if (m_clickNum == 2)
					m_tips.transform.position = new Vector3 (m_hundred.transform.Find ("TransparentDown").position.x - m_hundred.transform.Find ("TransparentDown").GetComponent <Renderer> ().bounds.size.x / 2 + m_tips.GetComponent <Renderer> ().bounds.size.x / 2, m_hundred.transform.Find ("TransparentDown").position.y + m_hundred.transform.Find ("TransparentDown").GetComponent <Renderer> ().bounds.size.y / 2 - m_tips.GetComponent <Renderer> ().bounds.size.y / 2, 0);
			}
			// Previewing a count: the earlier pending choice is undone, then flowers 1 to N of the
			// hovered or tapped choice are lit and the tip shows the count.
			if (eventString == "enter" && sender != p_iOSConfirmButton) {
				if (m_clickObj) {
					int count = 0; 
					if (m_clickObj.name == "Zero")
						count = 0;
					else 
						count = int.Parse (m_clickObj.name);
					for (int j = 1; j <= count; j++) {
						if (m_clickNum < 2)
							m_clickObj.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
						else {
							m_clickObj.transform.parent.Find (j.ToString ()).GetComponent <SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent <SpriteRenderer> ().sprite;
							if (j < 10)
								if (m_clickObj.transform.parent.Find ("Nursery1"))
									m_clickObj.transform.parent.Find ("Nursery1").gameObject.SetActive (false);
							if (j < 20)
								if (m_clickObj.transform.parent.Find ("Nursery2"))
									m_clickObj.transform.parent.Find ("Nursery2").gameObject.SetActive (false);
						}
					}
					m_tips.SetActive (false);
					m_hundred.transform.Find ("Zero/Enter").gameObject.SetActive (false);
					m_ten.transform.Find ("Zero/Enter").gameObject.SetActive (false);
					m_one.transform.Find ("Zero/Enter").gameObject.SetActive (false);
				}
				// Hovering colours flowers 1 to N in the ones and tens columns. The hundreds
				// column swaps sprites instead, and the "Nursery" marks appear at 10 and 20.
				for (int j = 1; j <= int.Parse (sender.name); j++) {
					// The ones and tens columns light a flower by switching on its colour child.
					// The hundreds column swaps in the coloured bundle sprite.
					if (m_clickNum < 2)
						sender.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					else {
						sender.transform.parent.Find (j.ToString ()).GetComponent <SpriteRenderer> ().sprite = m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).GetComponent <SpriteRenderer> ().sprite;
						if (j == 10) {
							if (sender.transform.parent.Find ("Nursery1"))
								sender.transform.parent.Find ("Nursery1").gameObject.SetActive (true);
						}
						if (j == 20) {
							if (sender.transform.parent.Find ("Nursery2"))
								sender.transform.parent.Find ("Nursery2").gameObject.SetActive (true);
						}
					}
				}
				// The tip is shown and its text set from the choice's name.
				m_tips.SetActive (true);
				// After a borrow the tip shows N mod 10, and a multiple of ten shows as "10", so
				// the tip keeps to one digit per column.
				if (m_clickComposeButton) {
					m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = (int.Parse (sender.name) % 10).ToString ();
					if (int.Parse (sender.name) % 10 == 0)
						m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = "10";
				} else
					m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = sender.name;
				// On a tablet the preview stays until confirmed, and the confirm button is shown
				// for it.
				if (ResourceManager.Instance.isTablet == true) {
					m_clickObj = sender;
					ChangeiOSConfirmButton (true);
				}
			}
			if ((!ResourceManager.Instance.isTablet && eventString == "exit")) {
				// On a desktop, moving off a choice turns flowers 1 to N plain again and hides the
				// tip.
				for (int j = 1; j <= int.Parse (sender.name); j++) {
					if (m_clickNum < 2)
						sender.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
					else {
						sender.transform.parent.Find (j.ToString ()).GetComponent <SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent <SpriteRenderer> ().sprite;
						if (j < 10)
							if (sender.transform.parent.Find ("Nursery1"))
								sender.transform.parent.Find ("Nursery1").gameObject.SetActive (false);
						if (j < 20)
							if (sender.transform.parent.Find ("Nursery2"))
								sender.transform.parent.Find ("Nursery2").gameObject.SetActive (false);
					}
				}
				m_tips.SetActive (false);
			}
			// Commit on "down" on a desktop, or on the confirm button on a tablet with the pending
			// choice put in as the sender.
			if ((!ResourceManager.Instance.isTablet && eventString == "down") ||
				(ResourceManager.Instance.isTablet == true && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj)) {
				if (ResourceManager.Instance.isTablet == true) {
					sender = m_clickObj;
					m_clickObj = null;
					ChangeiOSConfirmButton (false);
				}
				m_tips.SetActive (false);
				m_composeTen.SetActive (false);
				m_composeHundred.SetActive (false);
				m_whiteBox.transform.Find ("TenToOneBorrowBg").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject.SetActive (false);
				// Committing a count moves on to the next column, just as choosing Zero does.
				m_clickNum++;
				// The flower's parent is the column's Flower object, whose parent is the column,
				// so this hides that column's Zero choice.
				sender.transform.parent.parent.Find ("Zero").gameObject.SetActive (false);
				// Flowers numbered above the choice are destroyed. The chosen ones lose their
				// click handling and are collected in m_clickFlowerArray, which is the child's
				// answer for this column.
				for (int j = 1; j < 10; j++) {
					// Example: committing "4" in the ones destroys flowers 5 to 9 and keeps 1 to 4
					// as the answer, so m_clickFlowerArray.Count is 4.
					if (j > int.Parse (sender.name)) {
						Destroy (sender.transform.parent.Find (j.ToString ()).gameObject);
					} else {
						Destroy (sender.transform.parent.Find (j.ToString ()).GetComponent <OnMouseAction> ());
						// A flower without a BoxCollider2D loses its PolygonCollider2D, so it can
						// no longer be clicked.
						if (!sender.transform.parent.Find (j.ToString ()).GetComponent <BoxCollider2D> ()) {
							Destroy (sender.transform.parent.Find (j.ToString ()).GetComponent <PolygonCollider2D> ());
						} else {
							Destroy (sender.transform.parent.Find (j.ToString ()).GetComponent <OnMouseAction> ());
						}
						m_clickFlowerArray.Add (sender.transform.parent.Find (j.ToString ()).gameObject);
					}
				}
				// The picked flowers are shown plain while the column is judged. ShowNumButton
				// colours them again if the answer matches.
				for (int k = 0; k < m_clickFlowerArray.Count; k++) {
					if (m_clickNum <= 2)
						m_clickFlowerArray [k].transform.Find (m_color [m_currentTest]).gameObject.SetActive (false);
					else {
						m_clickFlowerArray [k].GetComponent <SpriteRenderer> ().sprite = m_flowerBindPrefab.GetComponent <SpriteRenderer> ().sprite;
					}
				}
				// Redo and navigation are locked until the judging animation finishes.
				m_controlRodo = true;
				// Each judge moves a blue marker onto its column first and then starts the
				// matching crossing-out coroutine.
				if (m_clickNum == 1)
					ClickOneJudge ();
				else if (m_clickNum == 2)
					ClickTenJudge ();
				else
					ClickHundredJudge ();
			}
		}
	}
	/// <summary>
	/// Restarts the same problem. The round is marked not correct, and NewTest rebuilds the board
	/// for the unchanged m_currentTest.
	/// </summary>
	void RedoCurrentTest ()
	{
		// Clearing the flag keeps an earlier correct column from counting for the restarted round.
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	/// <summary>
	/// Rebuilds the board for whatever m_currentTest now holds. Finish moves it on after a success
	/// and leaves it after a failure.
	/// </summary>
	protected override void NewTest ()
	{
		// A round rebuild destroys both parents, which removes every instantiated flower. The
		// lists are cleared because they still hold those destroyed objects.
		Destroy (m_fixedParent);
		Destroy (m_removeParent);
		m_addendOneArray.Clear ();
		m_addendTenArray.Clear ();
		m_addendHundredArray.Clear ();
		m_augendOneArray.Clear ();
		m_augendTenArray.Clear ();
		m_augendHundredArray.Clear ();
		m_clickFlowerArray.Clear ();
		m_moveFlowerArray.Clear ();
		m_errorFlowerArray.Clear ();
		// A hundred can be broken again in the new round.
		m_clickFlag1 = false;
		// The board is rebuilt before input is unlocked, so no event reaches the half-built scene.
		BuildSectionUI ();
		m_duringAnimation = false;
		// The typing counter restarts. Above level 0 it is never increased, so it stays 0 for the
		// whole round.
		m_TempNum = 0;
		m_controlRodo = false;
	}
	void UpdatePlayerOnFailure ()
	{
		Vector3 tempVector = p_beaconMiddle.transform.position;
		// Puts the beacon at the x of the error object that comes later in the list and is to the
		// left of the one before it. It does not search for the overall minimum.
		for (int i = 0; i < m_errorFlowerArray.Count; i++) {
			// The first error object sets the starting x. Example: errors at x 1, 3 and 2 end at
			// 2, because 2 is left of 3, the object before it.
			if (i == 0) {
				tempVector.x = m_errorFlowerArray [i].transform.position.x;
			} else if (m_errorFlowerArray [i].transform.position.x < m_errorFlowerArray [i - 1].transform.position.x) {
				tempVector.x = m_errorFlowerArray [i].transform.position.x;
			}
		}
		// Only the beacon's x changes. Its y and z keep their current values before the base class
		// takes over.
		p_beaconMiddle.transform.position = tempVector;
		base.UpdatePlayerOnFailure ();
	}
	/// <summary>
	/// Ends a round. On success it counts the round and reports the fraction done. On failure
	/// m_currentTest stays, so the next build uses the same problem.
	/// </summary>
	void Finish ()
	{
		// The player is placed back at the left of the path before success or failure is shown.
		p_player.transform.position = new Vector3 (-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent <Renderer> ().bounds.size.y, 0);
		if (m_currentTestIsCorrect == true) {
			// The counter is raised before the fraction is worked out, so the round just passed
			// counts.
			m_currentTest ++;
			// Progress is the fraction of rounds passed. For example, 3 of 7 gives about 0.43.
			float statusBarFilled = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (statusBarFilled);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		} 
	}
	/// <summary>
	/// Input stays blocked for one second while the regrouping animation settles.
	/// </summary>
	IEnumerator ControlRodo ()
	{
		yield return new WaitForSeconds (1f);
		// Clearing both flags reopens redo, navigation and all pointer input at once.
		m_controlRodo = false;
		m_duringAnimation = false;
	}
	/// <summary>
	/// Runs when the tens "is zero" animation lands. The tens compose button becomes the error
	/// object, and MoveErrorObject then ends the round as a failure.
	/// </summary>
	void TenFlowerIsZero()
	{
		Destroy (m_flowerIsZero);
		m_errorFlowerArray.Add (m_composeTen);
		// This MoveTo on the manager has no position, only a time and a callback, so it serves to
		// schedule MoveErrorObject 0.5 s later.
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// Same as TenFlowerIsZero for the hundreds column, with the hundreds compose button as the
	/// error object.
	/// </summary>
	void HundredFlowerIsZero()
	{
		Destroy (m_hundredFlowerIsZero);
		m_errorFlowerArray.Add (m_composeHundred);
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// Plays the written part of a borrow after MoveText has risen. The crossed digit gets its
	/// Remainder above it, MoveText slides right and settles, and a small label for the lent amount
	/// appears at the receiving column.
	/// </summary>
	IEnumerator MoveNum (string str)
	{
		// The sender name arrives through iTween's oncompleteparams, so this matches by name
		// against the compose button and the borrow background.
		if (str == m_composeTen.name || str == m_whiteBox.transform.Find ("TenToOneBorrowBg").gameObject.name) {
			// The Remainder label is placed one unit above the crossed tens digit.
			m_whiteBox.transform.Find ("AddendTenNum").Find ("Remainder").position = new Vector3(m_whiteBox.transform.Find ("AddendTenNum").position.x, m_whiteBox.transform.Find ("AddendTenNum").position.y + 1, 0);
			// ShowMoveText reads "1" only after a hundred has already been broken into tens. In
			// that case the tens column holds its digit plus 10, and taking one for the ones gives
			// digit + 10 - 1, so a top digit of 0 becomes 9. Otherwise it is just digit - 1. The
			// text must be an integer, or int.Parse throws.
			if (int.Parse (m_whiteBox.transform.Find ("AddendTenNum").Find ("ShowMoveText").GetComponent<TextMesh> ().text) == 1)
				m_whiteBox.transform.Find ("AddendTenNum").Find ("Remainder").GetComponent<TextMesh> ().text = (int.Parse (m_whiteBox.transform.Find ("AddendTenNum").GetComponent <TextMesh> ().text) + 10 - 1).ToString ();
			else
				m_whiteBox.transform.Find ("AddendTenNum").Find ("Remainder").GetComponent<TextMesh> ().text = (int.Parse (m_whiteBox.transform.Find ("AddendTenNum").GetComponent <TextMesh> ().text) - 1).ToString ();
			// MoveText slides one unit right over 0.5 s, and the Remainder is revealed 0.05 s
			// after that slide starts.
			iTween.MoveTo (m_whiteBox.transform.Find ("AddendTenNum").Find ("MoveText").gameObject, iTween.Hash ("x", m_whiteBox.transform.Find ("AddendTenNum").position.x + 1, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.05f);
			m_whiteBox.transform.Find ("AddendTenNum").Find ("Remainder").gameObject.SetActive (true);
			yield return new WaitForSeconds (0.5f);
			// After the slide, MoveText drops to 0.5 above the digit and is hidden 0.45 s later,
			// just before its drop ends.
			iTween.MoveTo (m_whiteBox.transform.Find ("AddendTenNum").Find ("MoveText").gameObject, iTween.Hash ("y", m_whiteBox.transform.Find ("AddendTenNum").position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.45f);
			m_whiteBox.transform.Find ("AddendTenNum").Find ("MoveText").gameObject.SetActive (false);
			// The ones MoveText appears 0.3 left of and 0.5 above the ones digit, marking the ten
			// it received.
			m_whiteBox.transform.Find ("AddendOneNum").Find ("MoveText").position = new Vector3 (m_whiteBox.transform.Find ("AddendOneNum").position.x - 0.3f, m_whiteBox.transform.Find ("AddendOneNum").position.y + 0.5f, 0);
			m_whiteBox.transform.Find ("AddendOneNum").Find ("MoveText").gameObject.SetActive (true);
		}
		else if (str == m_composeHundred.name || str == m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject.name) {
			m_whiteBox.transform.Find ("AddendHundredNum").Find ("Remainder").position = new Vector3(m_whiteBox.transform.Find ("AddendHundredNum").position.x, m_whiteBox.transform.Find ("AddendHundredNum").position.y + 1, 0);
			// The hundreds remainder is the digit minus 1, so a 3 reads 2. The digit text must be
			// an integer, or int.Parse throws.
			m_whiteBox.transform.Find ("AddendHundredNum").Find ("Remainder").GetComponent<TextMesh> ().text = (int.Parse (m_whiteBox.transform.Find ("AddendHundredNum").GetComponent <TextMesh> ().text) - 1).ToString ();
			iTween.MoveTo (m_whiteBox.transform.Find ("AddendHundredNum").Find ("MoveText").gameObject, iTween.Hash ("x", m_whiteBox.transform.Find ("AddendHundredNum").position.x + 1, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.05f);
			m_whiteBox.transform.Find ("AddendHundredNum").Find ("Remainder").gameObject.SetActive (true);
			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo (m_whiteBox.transform.Find ("AddendHundredNum").Find ("MoveText").gameObject, iTween.Hash ("y", m_whiteBox.transform.Find ("AddendHundredNum").position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.45f);
			m_whiteBox.transform.Find ("AddendHundredNum").Find ("MoveText").gameObject.SetActive (false);
			// ShowMoveText is placed 0.3 left of and 0.5 above the tens digit, marking the hundred
			// that went into the tens.
			m_whiteBox.transform.Find ("AddendTenNum").Find ("ShowMoveText").position = new Vector3 (m_whiteBox.transform.Find ("AddendTenNum").position.x - 0.3f, m_whiteBox.transform.Find ("AddendTenNum").position.y + 0.5f, 0);
			m_whiteBox.transform.Find ("AddendTenNum").Find ("ShowMoveText").gameObject.SetActive (true);
			// When a hundred is broken, the tens remainder is shown as digit + 10 - 1 ahead of
			// time, which assumes a ten will then be borrowed for the ones. Example: a top digit
			// of 0 reads 9.
			m_whiteBox.transform.Find ("AddendTenNum").Find ("Remainder").GetComponent<TextMesh> ().text = (int.Parse (m_whiteBox.transform.Find ("AddendTenNum").GetComponent <TextMesh> ().text) + 10 - 1).ToString ();
		}
	}
	/// <summary>
	/// Carries out a borrow once the moving item lands. The moved top item is replaced by ten items
	/// of the next column down, the lists are updated, and the receiving column's items move into a
	/// new grid. ControlRodo then unlocks input after one second. The ones column size is measured
	/// again before any placement.
	/// </summary>
	void MoveComposeFloaer (string str)
	{
		m_oY = m_one.transform.Find ("TransparentUp").GetComponent <Renderer> ().bounds.size.y;
		m_oX = m_one.transform.Find ("TransparentUp").GetComponent <Renderer> ().bounds.size.x;
		// Breaking a ten creates ten petals at the ten-flower's child markers "Pos1" to "Pos10"
		// and then removes that flower. The addend ten list therefore shrinks by one and the ones
		// list grows by ten.
		if (str == m_composeTen.name || str == m_whiteBox.transform.Find ("TenToOneBorrowBg").gameObject.name) {
			for (int j = 0; j < 10; j++) {
				GameObject tempFlower = Instantiate (m_petalPrefab);
				// Each new petal copies the position, rotation and scale of one of the
				// ten-flower's markers, so the flower seems to come apart into its petals.
				tempFlower.transform.position = m_addendTenArray [m_addendTenArray.Count - 1].transform.Find ("Pos" + (j + 1).ToString ()).position;
				tempFlower.transform.eulerAngles = m_addendTenArray [m_addendTenArray.Count - 1].transform.Find ("Pos" + (j + 1).ToString ()).eulerAngles;
				tempFlower.transform.localScale = m_addendTenArray [m_addendTenArray.Count - 1].transform.Find ("Pos" + (j + 1).ToString ()).localScale;
				tempFlower.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
				m_addendOneArray.Add (tempFlower);

				tempFlower.transform.SetParent (m_removeParent.transform);
			}
			// The lent flower is hidden and taken out of the list. It is not destroyed and stays
			// under m_removeParent until NewTest.
			m_addendTenArray [m_addendTenArray.Count - 1].SetActive (false);
			m_addendTenArray.Remove (m_addendTenArray [m_addendTenArray.Count - 1]);
			// All top petals, old and new, move into a grid of five per row. Example: 3 old petals
			// plus 10 new ones make 13, and the last, index 12, goes to row 2, column 2.
			for (int i = 0; i < m_addendOneArray.Count; i++) {
				float petalsCoordinatesY, petalsCoordinatesX;
				// At exactly 10 petals, a ones column that was empty and has just received a
				// borrowed ten, the 0.3 upward offset is dropped and the petals are nudged right
				// by 0.15 so that two rows of five fit.
				if (m_addendOneArray.Count == 10) {
					petalsCoordinatesY = m_one.transform.Find ("TransparentUp").position.y + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_addendOneArray [0].GetComponent <Renderer> ().bounds.size.y / 2;
					petalsCoordinatesX = m_one.transform.Find ("TransparentUp").position.x + 0.15f - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_addendOneArray [0].GetComponent <Renderer> ().bounds.size.x * 1.7f - 0.68f;

				} else {
					petalsCoordinatesY = m_one.transform.Find ("TransparentUp").position.y + 0.3f + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_addendOneArray [0].GetComponent <Renderer> ().bounds.size.y / 2;
					petalsCoordinatesX = m_one.transform.Find ("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_addendOneArray [0].GetComponent <Renderer> ().bounds.size.x * 1.7f - 0.68f;
				}
				iTween.MoveTo (m_addendOneArray [i], iTween.Hash ("x", petalsCoordinatesX, "y", petalsCoordinatesY, "time", 0.5f, "easeType", "linear"));
				// Every petal shrinks to 0.4 and turns to -30 degrees, so the fuller column still
				// fits.
				iTween.ScaleTo (m_addendOneArray [i], iTween.Hash ("x", 0.4f, "y", 0.4f, "time", 0.5f, "easeType", "linear"));
				m_addendOneArray [i].transform.eulerAngles = new Vector3 (0, 0, -30);
			}
			StartCoroutine (ControlRodo ());
		}
		else if (str == m_composeHundred.name || str == m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject.name) {
			for (int j = 0; j < 10; j++) {
				GameObject tempFlower = Instantiate (m_flowerPrefab);
				// All ten new flowers start stacked on the lent bundle at scale 0.25 and then
				// spread over the tens grid below.
				tempFlower.transform.position = m_addendHundredArray [m_addendHundredArray.Count - 1].transform.position;
				tempFlower.transform.localScale = new Vector3 (0.25f, 0.25f, 0);
				tempFlower.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
				m_addendTenArray.Add (tempFlower);

				tempFlower.transform.SetParent (m_removeParent.transform);
			}
			m_addendHundredArray [m_addendHundredArray.Count - 1].SetActive (false);
			m_addendHundredArray.Remove (m_addendHundredArray [m_addendHundredArray.Count - 1]);
			float petalsCoordinatesY;
			float petalsCoordinatesX;
			// Example: 4 top tens plus 10 make 14, which is at most 16, so the grid has four per
			// row and the last flower, index 13, lands in row 3, column 1.
			for (int i = 0; i < m_addendTenArray.Count; i++) {
				// More than 16 tens (the column's own flowers plus 10 borrowed) switches the grid
				// to 5 per row and a smaller scale. Otherwise the grid is 4 per row.
				if (m_addendTenArray.Count > 16) {
					petalsCoordinatesY = m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.1f) * (i / 5);
					petalsCoordinatesX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.1f) * (i % 5);
				} else {
					petalsCoordinatesY = m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
					petalsCoordinatesX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
				}
				iTween.MoveTo (m_addendTenArray [i], iTween.Hash ("x", petalsCoordinatesX, "y", petalsCoordinatesY, "time", 0.5f, "easeType", "linear"));
				if (m_addendTenArray.Count <= 16)
					iTween.ScaleTo (m_addendTenArray [i], iTween.Hash ("x", 0.25f, "y", 0.25f, "time", 0.5f, "easeType", "linear"));
				else
					iTween.ScaleTo (m_addendTenArray [i], iTween.Hash ("x", 0.2f, "y", 0.2f, "time", 0.5f, "easeType", "linear"));
			}
			// The bottom tens are laid out again with the same column count, starting from the
			// middle of the column, so both halves line up.
			for (int i = 0; i < m_augendTenArray.Count; i++) {
				if (m_addendTenArray.Count > 16) {
					petalsCoordinatesY = m_ten.transform.Find ("TransparentUp").position.y - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.1f) * (i / 5);
					petalsCoordinatesX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.1f) * (i % 5);
				} else {
					petalsCoordinatesY = m_ten.transform.Find ("TransparentUp").position.y - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.1f) * (i / 4);
					petalsCoordinatesX = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.1f) * (i % 4);
				}
				iTween.MoveTo (m_augendTenArray [i], iTween.Hash ("x", petalsCoordinatesX, "y", petalsCoordinatesY, "time", 0.5f, "easeType", "linear"));
				if (m_augendTenArray.Count != 0)
					if (m_addendTenArray.Count <= 16)
						iTween.ScaleTo (m_augendTenArray [i], iTween.Hash ("x", 0.25f, "y", 0.25f, "time", 0.5f, "easeType", "linear"));
					else
						iTween.ScaleTo (m_augendTenArray [i], iTween.Hash ("x", 0.2f, "y", 0.2f, "time", 0.5f, "easeType", "linear"));
			}
			StartCoroutine (ControlRodo ());
		}
	}
	/// <summary>
	/// Judges the ones column by animation once the BlueSub marker arrives. Bottom petals dim, and
	/// a RedMesh from each flies onto a top petal, grows a balloon and lifts away, dimming the
	/// petal it covered. The remaining top petals are then matched one to one with the picked
	/// flowers. A full match ends in ShowNumButton, and any mismatch records error objects and ends
	/// in MoveErrorObject.
	/// </summary>
	IEnumerator MoveOnePetals ()
	{
		m_subSign.transform.Find ("BlueSub").gameObject.SetActive (false);

		if (m_augendOneArray.Count != 0) {
			for (int i = 0; i < m_augendOneArray.Count; i++) {
				// Each bottom petal's colour fades to alpha 0.4 in 0.1 s, and its RedMesh is shown
				// ready to fly.
				iTween.ColorTo (m_augendOneArray [i].transform.Find(m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
				m_augendOneArray [i].transform.Find ("RedMesh").gameObject.SetActive (true);
			}
		}
		// When the top column has at least as many items as the bottom, each bottom item is
		// matched to one of the last Count(bottom) top items. Index Count(top) - Count(bottom) + i
		// walks the tail, so for 7 - 3 the top items at 4, 5 and 6 are crossed out.
		if (m_addendOneArray.Count >= m_augendOneArray.Count) {
			if (m_augendOneArray.Count != 0) {
				// Each wait lets the 0.5 s tween before it finish before the next stage starts.
				yield return new WaitForSeconds (0.2f);
				for (int i = 0; i < m_augendOneArray.Count; i++) {
					iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendOneArray [m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find ("RedMesh").position.x, "y", m_addendOneArray [m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendOneArray.Count; i++) {
					m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
					// Each balloon is drawn i + 1 above its petal's colour layer, so later
					// balloons overlap earlier ones.
					m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent <SpriteRenderer> ().sortingOrder = m_augendOneArray [i].transform.Find (m_color [m_currentTest]).GetComponent <SpriteRenderer> ().sortingOrder + i + 1;
					iTween.ScaleTo (m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2f, "y", 2f, "time", 0.5f, "easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendOneArray.Count; i++) {
					// The RedMeshes lift 4 units, and the top petals they covered fade to 0.4 as
					// they leave.
					iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendOneArray [i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1], iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendOneArray.Count; i++) {
					m_augendOneArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
				}
			}
			// The remainder Count(top) - Count(bottom) is compared with the number of flowers the
			// child picked. Equal means the step is correct. More means picked too few, and the
			// unmatched top items become errors. Fewer means picked too many, and the extra picked
			// flowers become errors.
			if (m_addendOneArray.Count - m_augendOneArray.Count == m_clickFlowerArray.Count) {
				// Example: 7 top, 3 bottom and 4 picked. Top petals 0 to 3 each send their inner
				// colour copy onto picked flowers 1 to 4.
				for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++) {
					// The nested child with the colour's own name is the copy that flies. The
					// outer colour is dimmed to 0.4, and the copy is set fully opaque in the same
					// step.
					m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, 
						"time", 0.5f, "easeType", "linear"
					));
					iTween.RotateTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"z", m_clickFlowerArray [i].transform.eulerAngles.z, 
						"time", 0.5f, "easeType", "linear"
					));
					iTween.ScaleTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));

					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
				}
				// A 0.5 s schedule lets the copies land before ShowNumButton opens the digit
				// buttons.
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowNumButton", "onCompleteTarget", this.gameObject));
			} else if (m_addendOneArray.Count - m_augendOneArray.Count > m_clickFlowerArray.Count) {
				// Example: 7 top, 3 bottom and 2 picked, so m_tempNum is 2. Petals 0 and 1 fly to
				// the picks, and petals 2 and 3 are recorded as errors.
				int m_tempNum = m_addendOneArray.Count - m_augendOneArray.Count - m_clickFlowerArray.Count;
				for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum; i++) {
					m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, 
						"time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"z", m_clickFlowerArray [i].transform.eulerAngles.z, 
						"time", 0.5f, "easeType", "linear"
					));
					iTween.ScaleTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));

					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
				}
				for (int i = m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum; i < m_addendOneArray.Count - m_augendOneArray.Count; i++) {
					m_errorFlowerArray.Add (m_addendOneArray [i]);
				}

				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			} else {
				// Example: 7 top, 3 bottom and 6 picked. Petals 0 to 3 fly to picks 1 to 4, and
				// the picked flowers at indexes 4 and 5 become errors.
				for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++) {
					m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, 
						"time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"z", m_clickFlowerArray [i].transform.eulerAngles.z, 
						"time", 0.5f, "easeType", "linear"
					));
					iTween.ScaleTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));

					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
				}
				for (int i = m_addendOneArray.Count - m_augendOneArray.Count; i < m_clickFlowerArray.Count; i++) {
					m_errorFlowerArray.Add (m_clickFlowerArray [i]);
				}

				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}
		} else {
			// The bottom number is larger than the top in this column, which means the child
			// skipped a needed borrow. Only the first Count(top) bottom items get matched, and the
			// rest are marked as errors.
			int m_tempNum = m_augendOneArray.Count - m_addendOneArray.Count;
			// Example: 2 top and 5 bottom, so m_tempNum is 3. Bottom petals 0 and 1 cover top
			// petals 0 and 1 from the front, and bottom petals 2 to 4 are errors. The picked
			// flowers are not compared in this case.
			yield return new WaitForSeconds (0.2f);
			for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++) {
				iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendOneArray [i].transform.Find ("RedMesh").position.x, "y", m_addendOneArray [i].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++) {
				m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
				m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent <SpriteRenderer> ().sortingOrder = m_augendOneArray [i].transform.Find (m_color [m_currentTest]).GetComponent <SpriteRenderer> ().sortingOrder + i + 1;
				iTween.ScaleTo (m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2f, "y", 2f, "time", 0.5f, "easeType", "linear"));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++) {
				iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendOneArray [i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
				iTween.ColorTo (m_addendOneArray [i], iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++) {
				m_augendOneArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
			}
			for (int i = m_augendOneArray.Count - m_tempNum; i < m_augendOneArray.Count; i++) {
				m_errorFlowerArray.Add (m_augendOneArray [i]);
			}
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
	}
	/// <summary>
	/// Same steps as MoveOnePetals for the tens column, using BlueTenSub, balloons of 2.5 and a
	/// scale rule for the flying copies. The paths where the pick count does not match wait 1 s
	/// before MoveErrorObject.
	/// </summary>
	IEnumerator MoveTenPetals ()
	{
		m_subSign.transform.Find ("BlueTenSub").gameObject.SetActive (false);
		if (m_augendTenArray.Count != 0) {
			for (int i = 0; i < m_augendTenArray.Count; i++) {
				iTween.ColorTo (m_augendTenArray [i].transform.Find(m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
				m_augendTenArray [i].transform.Find ("RedMesh").gameObject.SetActive (true);
			}
		}

		if (m_addendTenArray.Count >= m_augendTenArray.Count) {
			if (m_augendTenArray.Count != 0) {
				yield return new WaitForSeconds (0.2f);
				for (int i = 0; i < m_augendTenArray.Count; i++) {
					iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find ("RedMesh").position.x, "y", m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendTenArray.Count; i++) {
					m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
					m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent <SpriteRenderer> ().sortingOrder = m_augendTenArray [i].transform.Find (m_color [m_currentTest]).GetComponent <SpriteRenderer> ().sortingOrder + i + 1;
					iTween.ScaleTo (m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendTenArray.Count; i++) {
					iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendTenArray [i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1], iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendTenArray.Count; i++) {
					m_augendTenArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
				}
			}
			// Example: after a hundred is broken, 13 top tens minus 5 bottom leaves 8, so picking
			// 8 is correct.
			if (m_addendTenArray.Count - m_augendTenArray.Count == m_clickFlowerArray.Count) {
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++) {
					m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, 
						"time", 0.5f, "easeType", "linear"
					));
					iTween.RotateTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"z", m_clickFlowerArray [i].transform.eulerAngles.z, 
						"time", 0.5f, "easeType", "linear"
					));
					// The scale used while the remaining tens fly to the picked slots depends on
					// how crowded the column is. Slots 5 and up are mirrored vertically through a
					// negative y.
					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9) {
						// Example: 6 top over 2 bottom is under 9, so each copy takes its target's
						// scale plus 0.35. With 13 over 5 the fixed 0.85 is used instead.
						if (i < 5)
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
								"scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.35f, 0.35f), 
								"time", 0.5f, "easeType", "linear"
							));
						else
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
								"scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.35f, -0.35f), 
								"time", 0.5f, "easeType", "linear"
							));
					} else {
						if (i < 5)
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.85f, "y", 0.85f, "time", 0.5f, "easeType", "linear"));
						else
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.85f, "y", -0.85f, "time", 0.5f, "easeType", "linear"));
					}
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowNumButton", "onCompleteTarget", this.gameObject));
			} else if (m_addendTenArray.Count - m_augendTenArray.Count > m_clickFlowerArray.Count) {
				// For too few picks the copies grow by 0.65 instead of 0.35, and in a crowded
				// column they get 0.85 without the mirror for slots 5 and up.
				int m_tempNum = m_addendTenArray.Count - m_augendTenArray.Count - m_clickFlowerArray.Count;
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i++) {
					m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, 
						"time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"z", m_clickFlowerArray [i].transform.eulerAngles.z, 
						"time", 0.5f, "easeType", "linear"
					));
					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9) {
						if (i < 5)
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.65f, 0.65f), "time", 0.5f, "easeType", "linear"));
						else
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.65f, -0.65f), "time", 0.5f, "easeType", "linear"));
					} else 
						iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.85f, "y", 0.85f, "time", 0.5f, "easeType", "linear"));

					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
				}
				// The unmatched top tens between the picked count and the true remainder are
				// recorded as errors.
				for (int i = m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i < m_addendTenArray.Count - m_augendTenArray.Count; i++) {
					m_errorFlowerArray.Add (m_addendTenArray [i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			} else {
				for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++) {
					m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, 
						"time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"z", m_clickFlowerArray [i].transform.eulerAngles.z, 
						"time", 0.5f, "easeType", "linear"
					));
					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9) {
						if (i < 5)
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
								"scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.35f, 0.35f), 
								"time", 0.5f, "easeType", "linear"
							));
						else
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
								"scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.35f, -0.35f), 
								"time", 0.5f, "easeType", "linear"
							));
					} else {
						if (i < 5)
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
								"x", 0.85f, "y", 0.85f, 
								"time", 0.5f, "easeType", "linear"
							));
						else
							iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
								"x", 0.85f, "y", -0.85f, 
								"time", 0.5f, "easeType", "linear"
							));
					}
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
				}
				for (int i = m_addendTenArray.Count - m_augendTenArray.Count; i < m_clickFlowerArray.Count; i++) {
					m_errorFlowerArray.Add (m_clickFlowerArray [i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}
		} else {
			// The bottom tens outnumber the top ones, so this runs like the ones case: the front
			// items are matched and the extra bottom tens become errors.
			int m_tempNum = m_augendTenArray.Count - m_addendTenArray.Count;
			yield return new WaitForSeconds (0.2f);
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
				iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendTenArray [i].transform.Find ("RedMesh").position.x, "y", m_addendTenArray [i].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
				m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
				m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent <SpriteRenderer> ().sortingOrder = m_augendTenArray [i].transform.Find (m_color [m_currentTest]).GetComponent <SpriteRenderer> ().sortingOrder + i + 1;
				iTween.ScaleTo (m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
				iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendTenArray[i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
				iTween.ColorTo (m_addendTenArray [i], iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
				m_augendTenArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
			}
			for (int i = m_augendTenArray.Count - m_tempNum; i < m_augendTenArray.Count; i++) {
				m_errorFlowerArray.Add (m_augendTenArray [i]);
			}
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
	}
	/// <summary>
	/// Same steps as MoveOnePetals for the hundreds column, using BlueHundredSub and balloons of
	/// 2.5. The flying copies shrink to 0.6 and take no scale from their targets.
	/// </summary>
	IEnumerator MoveHundredPetals ()
	{
		m_subSign.transform.Find ("BlueHundredSub").gameObject.SetActive (false);

		if (m_augendHundredArray.Count != 0) {
			for (int i = 0; i < m_augendHundredArray.Count; i++) {
				iTween.ColorTo (m_augendHundredArray [i].transform.Find(m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
				m_augendHundredArray [i].transform.Find ("RedMesh").gameObject.SetActive (true);
			}
		}
		if (m_addendHundredArray.Count >= m_augendHundredArray.Count) {
			if (m_augendHundredArray.Count != 0) {
				yield return new WaitForSeconds (0.2f);
				for (int i = 0; i < m_augendHundredArray.Count; i++) {
					iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendHundredArray [m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find ("RedMesh").position.x, "y", m_addendHundredArray [m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendHundredArray.Count; i++) {
					m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
					m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent <SpriteRenderer> ().sortingOrder = m_augendHundredArray [i].transform.Find (m_color [m_currentTest]).GetComponent <SpriteRenderer> ().sortingOrder + i + 1;
					iTween.ScaleTo (m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendHundredArray.Count; i++) {
					iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendHundredArray [i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1], iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
				}
				yield return new WaitForSeconds (0.5f);
				for (int i = 0; i < m_augendHundredArray.Count; i++) {
					m_augendHundredArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
				}
			}
			// Example: 4 top hundreds minus 1 bottom leaves 3, so picking 3 bundles is correct.
			if (m_addendHundredArray.Count - m_augendHundredArray.Count == m_clickFlowerArray.Count) {
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++) {
					m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, 
						"time", 0.5f, "easeType", "linear"
					));
					iTween.RotateTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"z", m_clickFlowerArray [i].transform.eulerAngles.z, 
						"time", 0.5f, "easeType", "linear"
					));
					iTween.ScaleTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));

					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowNumButton", "onCompleteTarget", this.gameObject));
			} else if (m_addendHundredArray.Count - m_augendHundredArray.Count > m_clickFlowerArray.Count) {
				int m_tempNum = m_addendHundredArray.Count - m_augendHundredArray.Count - m_clickFlowerArray.Count;
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i++) {
					m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, 
						"time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"z", m_clickFlowerArray [i].transform.eulerAngles.z, 
						"time", 0.5f, "easeType", "linear"
					));
					iTween.ScaleTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));

					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
				}
				for (int i = m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++) {
					m_errorFlowerArray.Add (m_addendHundredArray [i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			} else {
				for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++) {
					m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
					iTween.MoveTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"x", m_clickFlowerArray [i].transform.position.x, 
						"y", m_clickFlowerArray [i].transform.position.y, 
						"time", 0.5f, "easeType", "linear"));
					iTween.RotateTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash (
						"z", m_clickFlowerArray [i].transform.eulerAngles.z, 
						"time", 0.5f, "easeType", "linear"
					));
					iTween.ScaleTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));

					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
				}
				for (int i = m_addendHundredArray.Count - m_augendHundredArray.Count; i < m_clickFlowerArray.Count; i++) {
					m_errorFlowerArray.Add (m_clickFlowerArray [i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}
		} else {
			// When there are more bottom hundreds than top, the extra bottom bundles become errors
			// and the picked bundles are not compared.
			int m_tempNum = m_augendHundredArray.Count - m_addendHundredArray.Count;
			yield return new WaitForSeconds (0.2f);
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
				iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendHundredArray [i].transform.Find ("RedMesh").position.x, "y", m_addendHundredArray [i].transform.Find ("RedMesh").position.y, "easeType", "linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
				m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
				m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent <SpriteRenderer> ().sortingOrder = m_augendHundredArray [i].transform.Find (m_color [m_currentTest]).GetComponent <SpriteRenderer> ().sortingOrder + i + 1;
				iTween.ScaleTo (m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
				iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendHundredArray[i].transform.Find ("RedMesh").position.y + 4, "time", 0.5f, "easeType", "linear"));
				iTween.ColorTo (m_addendHundredArray [i], iTween.Hash ("a", 0.4f, "time", 0.1f, "easeType", "linear"));
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
				m_augendHundredArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
			}
			for (int i = m_augendHundredArray.Count - m_tempNum; i < m_augendHundredArray.Count; i++) {
				m_errorFlowerArray.Add (m_augendHundredArray [i]);
			}
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
	}
	/// <summary>
	/// Slides the BlueSub marker in 0.5 s to the centre x of the ones column and to half its
	/// TransparentUp y, then iTween calls MoveOnePetals.
	/// </summary>
	void ClickOneJudge ()
	{
		iTween.MoveTo (m_subSign.transform.Find ("BlueSub").gameObject, iTween.Hash ("x", m_one.transform.Find ("TransparentUp").position.x, "y", m_one.transform.Find ("TransparentUp").position.y / 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveOnePetals", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// Same as ClickOneJudge for the tens, ending in MoveTenPetals.
	/// </summary>
	void ClickTenJudge ()
	{
		iTween.MoveTo (m_subSign.transform.Find ("BlueTenSub").gameObject, iTween.Hash ("x", m_ten.transform.Find ("TransparentUp").position.x, "y", m_ten.transform.Find ("TransparentUp").position.y / 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveTenPetals", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// Same as ClickOneJudge for the hundreds, ending in MoveHundredPetals.
	/// </summary>
	void ClickHundredJudge ()
	{
		iTween.MoveTo (m_subSign.transform.Find ("BlueHundredSub").gameObject, iTween.Hash ("x", m_hundred.transform.Find ("TransparentUp").position.x, "y", m_hundred.transform.Find ("TransparentUp").position.y / 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveHundredPetals", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// Shrinks the bottom tens to fit a crowded tens column and waits 0.5 s if it did. It then
	/// starts the tens judging the same way ClickTenJudge does. Because &amp;&amp; binds tighter
	/// than ||, a top tens digit of 0 selects the 0.35 scale whatever the count.
	/// </summary>
	IEnumerator ChangeFlowerSize ()
	{
		// Before the tens comparison, the bottom tens are shrunk to match a column that was
		// regrouped to 10 to 16 tens, or to more than 16.
		if (m_addendTenArray.Count >= 10 && m_addendTenArray.Count <= 16 || m_addendTen [m_currentTest] == 0) {
			for (int i = 0; i < m_augendTenArray.Count; i++) {
				m_augendTenArray [i].transform.localScale = new Vector3 (0.35f, 0.35f, 0);
			}
			yield return new WaitForSeconds (0.5f);
		} else if (m_addendTenArray.Count > 16) {
			for (int i = 0; i < m_augendTenArray.Count; i++) {
				m_augendTenArray [i].transform.localScale = new Vector3 (0.2f, 0.2f, 0);
			}
			yield return new WaitForSeconds (0.5f);
		}
		iTween.MoveTo (m_subSign.transform.Find ("BlueTenSub").gameObject, iTween.Hash ("x", m_ten.transform.Find ("TransparentUp").position.x, "y", m_ten.transform.Find ("TransparentUp").position.y / 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveTenPetals", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// Runs after a column's animation matches. It reopens redo and navigation, colours the picked
	/// flowers again, and shows the lower digit buttons with the input box and guide over the
	/// column just judged, so the child can type the difference.
	/// </summary>
	void ShowNumButton ()
	{
		m_controlRodo = false;
		// The ones and tens show colour through a child, and the hundreds (m_clickNum 3) swap in
		// the coloured bundle sprite.
		for (int i = 0; i < m_clickFlowerArray.Count; i++) {
			if (m_clickNum <= 2)
				m_clickFlowerArray [i].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			else
				m_clickFlowerArray [i].GetComponent <SpriteRenderer> ().sprite = m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).GetComponent <SpriteRenderer> ().sprite;
		}
		// After breaking, the last addend flower in the column above may be one created by a
		// borrow. Its colour child is shown again here.
		if (m_addendTenArray.Count > m_addendTen [m_currentTest])
			if (m_clickNum == 1)
				m_addendTenArray [m_addendTenArray.Count - 1].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
		// The same holds for the hundreds after the tens column, when the hundreds list is longer
		// than the original digit.
		if (m_addendHundredArray.Count > m_addendHundred [m_currentTest])
			if (m_clickNum == 2)
				m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
		// Anything left in m_moveFlowerArray is destroyed before input opens.
		for (int i = 0; i < m_moveFlowerArray.Count; i++) {
			Destroy (m_moveFlowerArray [i]);
		}
		//Show ButtonBoxDown and Num
		m_whiteBox.transform.Find ("ButtonBoxDown").gameObject.SetActive (true);
		// The input box's own sprite stays off and only its dotted line and text box show.
		// JudgeInputNun turns on Box once a digit is typed.
		if (m_clickNum == 1) {
			m_composeTen.SetActive (false);
			m_one.transform.Find ("WhiteBox").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxOne").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxOne").GetComponent <SpriteRenderer> ().enabled = false;
			m_whiteBox.transform.Find ("InputBoxOne").Find ("DottedLine").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxOne").Find ("TextBox").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxOne").Find ("Box").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("ButtonBoxDown").Find ("GuideDown").position = new Vector3 (m_whiteBox.transform.Find ("InputBoxOne").position.x, m_whiteBox.transform.Find ("ButtonBoxDown").Find ("GuideDown").position.y, 0);
		} else if (m_clickNum == 2) {
			m_composeHundred.SetActive (false);
			m_ten.transform.Find ("WhiteBox").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxTen").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxTen").GetComponent <SpriteRenderer> ().enabled = false;
			m_whiteBox.transform.Find ("InputBoxTen").Find ("DottedLine").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxTen").Find ("TextBox").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxTen").Find ("Box").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("ButtonBoxDown").Find ("GuideDown").position = new Vector3 (m_whiteBox.transform.Find ("InputBoxTen").position.x, m_whiteBox.transform.Find ("ButtonBoxDown").Find ("GuideDown").position.y, 0);
		} else {
			m_hundred.transform.Find ("WhiteBox").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxHundred").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxHundred").GetComponent <SpriteRenderer> ().enabled = false;
			m_whiteBox.transform.Find ("InputBoxHundred").Find ("DottedLine").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxHundred").Find ("TextBox").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("InputBoxHundred").Find ("Box").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("ButtonBoxDown").Find ("GuideDown").position = new Vector3 (m_whiteBox.transform.Find ("InputBoxHundred").position.x, m_whiteBox.transform.Find ("ButtonBoxDown").Find ("GuideDown").position.y, 0);
		}
	}
	/// <summary>
	/// Handles a pressed digit button. At level 0 it first runs the typing step given by m_TempNum:
	/// it writes the digit into the problem and checks it against the number of items shown. Once a
	/// column has been judged, it writes the digit into that column's answer slot and compares it
	/// with the number of picked flowers. Right answers open the next step, and wrong ones start
	/// AnotherMoveErrorNum or SetErrorNum.
	/// </summary>
	void JudgeInputNun (GameObject buttonName)
	{
		// The whole button box is hidden after a press. Later steps switch it back on only when
		// the answer given is right.
		buttonName.transform.parent.gameObject.SetActive (false);
		// At level 0 the six typed digits go in order: top ones, tens and hundreds, then bottom
		// ones, tens and hundreds. Each one is checked against the number of flowers shown.
		if (m_TempNum == 1) {
			if (buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0) {
				m_whiteBox.transform.Find ("InputSubOne").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("AddendOneNum").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("AddendOneNum").GetComponent<TextMesh> ().text = buttonName.name;
				m_one.transform.Find ("OneTop").Find ("Bg").gameObject.SetActive (false);
			}
			// The check compares strings, so typing "7" matches 7 items in the list, and any other
			// digit starts the error display.
			if (m_whiteBox.transform.Find ("AddendOneNum").GetComponent <TextMesh> ().text != string.Empty) {
				if (m_whiteBox.transform.Find ("AddendOneNum").GetComponent <TextMesh> ().text == m_addendOneArray.Count.ToString ()) {
					m_controlRodo = false;
					// A correct top ones digit moves the highlight, the button box and the dotted
					// placeholder on to the top tens.
					m_ten.transform.Find ("TenTop").Find ("Bg").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputSubTen").GetComponent <SpriteRenderer> ().sortingOrder = -1;
					m_whiteBox.transform.Find ("InputSubTen").transform.Find ("DottedLine").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputSubTen").transform.Find ("TextBox").gameObject.SetActive (true);
					GameObject tempGuide = m_whiteBox.transform.Find ("ButtonBoxUp").Find ("GuideUp").gameObject;
					tempGuide.transform.position = new Vector3 (tempGuide.transform.position.x - 1.15f, tempGuide.transform.position.y, 0);
				} else {
					AnotherMoveErrorNum ();
				}
			}
		} else if (m_TempNum == 2) {
			if (buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0) {
				m_ten.transform.Find ("TenTop").Find ("Bg").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("InputSubTen").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("AddendTenNum").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("AddendTenNum").GetComponent<TextMesh> ().text = buttonName.name;
			}
			if (m_whiteBox.transform.Find ("AddendTenNum").GetComponent <TextMesh> ().text != string.Empty) {
				if (m_whiteBox.transform.Find ("AddendTenNum").GetComponent <TextMesh> ().text == m_addendTenArray.Count.ToString ()) {
					m_controlRodo = false;
					m_hundred.transform.Find ("HundredTop").Find ("Bg").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputSubHundred").GetComponent <SpriteRenderer> ().sortingOrder = -1;
					m_whiteBox.transform.Find ("InputSubHundred").transform.Find ("DottedLine").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputSubHundred").transform.Find ("TextBox").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (true);
					GameObject tempGuide = m_whiteBox.transform.Find ("ButtonBoxUp").Find ("GuideUp").gameObject;
					tempGuide.transform.position = new Vector3 (tempGuide.transform.position.x - 1.15f, tempGuide.transform.position.y, 0);
				} else {
					AnotherMoveErrorNum ();
				}
			}
		} else if (m_TempNum == 3) {
			if (buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0) {
				m_whiteBox.transform.Find ("InputSubHundred").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("AddendHundredNum").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("AddendHundredNum").GetComponent<TextMesh> ().text = buttonName.name;
				m_hundred.transform.Find ("HundredTop").Find ("Bg").gameObject.SetActive (false);
			}
			if (m_whiteBox.transform.Find ("AddendHundredNum").GetComponent <TextMesh> ().text != string.Empty) {
				if (m_whiteBox.transform.Find ("AddendHundredNum").GetComponent <TextMesh> ().text == m_addendHundredArray.Count.ToString ()) {
					m_controlRodo = false;
					m_one.transform.Find ("OneMiddle").Find ("Bg").gameObject.SetActive (true);
					// After the top hundreds, the Top markers give way to the Middle markers for
					// the bottom row. CrossYellowBox and the buttons move 2 units down to that
					// row.
					m_one.transform.Find ("OneTop").gameObject.SetActive (false);
					m_ten.transform.Find ("TenTop").gameObject.SetActive (false);
					m_hundred.transform.Find ("HundredTop").gameObject.SetActive (false);
					m_one.transform.Find ("OneMiddle").gameObject.SetActive (true);
					m_ten.transform.Find ("TenMiddle").gameObject.SetActive (true);
					m_hundred.transform.Find ("HundredMiddle").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputMinuOne").GetComponent <SpriteRenderer> ().sortingOrder = -1;
					m_whiteBox.transform.Find ("InputMinuOne").transform.Find ("DottedLine").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputMinuOne").transform.Find ("TextBox").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (true);
					GameObject crossObj = m_whiteBox.transform.Find ("CrossYellowBox").gameObject;
					crossObj.transform.position = new Vector3 (m_whiteBox.transform.position.x + 0.55f, m_whiteBox.transform.position.y - 0.8f, 0);
					m_whiteBox.transform.Find ("ButtonBoxUp").position = new Vector3 (m_whiteBox.transform.Find ("ButtonBoxUp").position.x, m_whiteBox.transform.Find ("ButtonBoxUp").position.y - 2, 0);
					GameObject tempGuide = m_whiteBox.transform.Find ("ButtonBoxUp").Find ("GuideUp").gameObject;
					tempGuide.transform.position = new Vector3 (tempGuide.transform.position.x + 2.3f, tempGuide.transform.position.y, 0);
				} else {
					AnotherMoveErrorNum ();
				}
			}
		} else if (m_TempNum == 4) {
			if (buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0) {
				m_whiteBox.transform.Find ("InputMinuOne").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("AugendOneNum").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("AugendOneNum").GetComponent<TextMesh> ().text = buttonName.name;
				m_one.transform.Find ("OneMiddle").Find ("Bg").gameObject.SetActive (false);
			}
			if (m_whiteBox.transform.Find ("AugendOneNum").GetComponent <TextMesh> ().text != string.Empty) {
				if (m_whiteBox.transform.Find ("AugendOneNum").GetComponent <TextMesh> ().text == m_augendOneArray.Count.ToString ()) {
					m_controlRodo = false;
					m_ten.transform.Find ("TenMiddle").Find ("Bg").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputMinuTen").GetComponent <SpriteRenderer> ().sortingOrder = -1;
					m_whiteBox.transform.Find ("InputMinuTen").transform.Find ("DottedLine").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputMinuTen").transform.Find ("TextBox").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (true);
					GameObject tempGuide = m_whiteBox.transform.Find ("ButtonBoxUp").Find ("GuideUp").gameObject;
					tempGuide.transform.position = new Vector3 (tempGuide.transform.position.x - 1.15f, tempGuide.transform.position.y, 0);
				} else {
					AnotherMoveErrorNum ();
				}
			}
		} else if (m_TempNum == 5) {
			if (buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0) {
				m_whiteBox.transform.Find ("InputMinuTen").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("AugendTenNum").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("AugendTenNum").GetComponent<TextMesh> ().text = buttonName.name;
				m_ten.transform.Find ("TenMiddle").Find ("Bg").gameObject.SetActive (false);
			}
			if (m_whiteBox.transform.Find ("AugendTenNum").GetComponent <TextMesh> ().text != string.Empty) {
				if (m_whiteBox.transform.Find ("AugendTenNum").GetComponent <TextMesh> ().text == m_augendTenArray.Count.ToString ()) {
					m_controlRodo = false;
					m_hundred.transform.Find ("HundredMiddle").Find ("Bg").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputMinuHundred").GetComponent <SpriteRenderer> ().sortingOrder = -1;
					m_whiteBox.transform.Find ("InputMinuHundred").transform.Find ("DottedLine").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("InputMinuHundred").transform.Find ("TextBox").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (true);
					GameObject tempGuide = m_whiteBox.transform.Find ("ButtonBoxUp").Find ("GuideUp").gameObject;
					tempGuide.transform.position = new Vector3 (tempGuide.transform.position.x - 1.15f, tempGuide.transform.position.y, 0);
				} else {
					AnotherMoveErrorNum ();
				}
			}
		} else if (m_TempNum == 6) {
			if (buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0) {
				m_whiteBox.transform.Find ("InputMinuHundred").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("AugendHundredNum").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("AugendHundredNum").GetComponent<TextMesh> ().text = buttonName.name;
				m_hundred.transform.Find ("HundredMiddle").Find ("Bg").gameObject.SetActive (false);
			}
			if (m_whiteBox.transform.Find ("AugendHundredNum").GetComponent <TextMesh> ().text != string.Empty) {
				if (m_whiteBox.transform.Find ("AugendHundredNum").GetComponent <TextMesh> ().text == m_augendHundredArray.Count.ToString ()) {
					m_controlRodo = false;
					// After the sixth digit the typing aids are hidden, and the ones column opens
					// for picking with its Zero choice, flower colliders, borrow triggers and
					// yellow box.
					m_whiteBox.transform.Find ("ButtonBoxUp").gameObject.SetActive (false);
					m_whiteBox.transform.Find ("CrossYellowBox").gameObject.SetActive (false);
					m_one.transform.Find ("OneMiddle").gameObject.SetActive (false);
					m_ten.transform.Find ("TenMiddle").gameObject.SetActive (false);
					m_hundred.transform.Find ("HundredMiddle").gameObject.SetActive (false);
					m_one.transform.Find ("Up").gameObject.SetActive (true);
					m_one.transform.Find ("Down").gameObject.SetActive (true);
					m_one.transform.Find ("Zero").gameObject.SetActive (true);
					m_one.transform.Find ("Zero").GetComponent<BoxCollider2D> ().enabled = true;
					m_one.transform.Find ("Flower").gameObject.SetActive (true);
					m_composeTen.SetActive (true);
					m_composeHundred.SetActive (true);
					m_whiteBox.transform.Find ("TenToOneBorrowBg").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject.SetActive (true);
					m_whiteBox.transform.Find ("YellowBox").gameObject.SetActive (true);
					for (int i = 1; i < 10; i++)
						m_one.transform.Find ("Flower").Find (i.ToString ()).GetComponent<PolygonCollider2D> ().enabled = true;
				} else {
					AnotherMoveErrorNum ();
				}
			}
		}
		//Compare number
		if (m_clickNum == 1) {
			// Only buttons from the lower box fill the answer slot, so the level 0 typing buttons
			// cannot write an answer.
			if (buttonName.transform.parent.name == "ButtonBoxDown") {
				m_whiteBox.transform.Find ("InputBoxOne").Find ("DottedLine").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("InputBoxOne").Find ("Box").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("SumOneNum").GetComponent<TextMesh> ().text = buttonName.name;
			}
			if (m_whiteBox.transform.Find ("SumOneNum").GetComponent <TextMesh> ().text != string.Empty) {
				// Example: with 4 flowers picked, typing 4 moves on through ShowFlowerButton and
				// typing 5 goes to SetErrorNum.
				if (m_whiteBox.transform.Find ("SumOneNum").GetComponent <TextMesh> ().text == m_clickFlowerArray.Count.ToString ()) {
					m_controlRodo = false;
					ShowFlowerButton ();
				} else {
					SetErrorNum ();
				}
			}
		} else if (m_clickNum == 2) {
			if (buttonName.transform.parent.name == "ButtonBoxDown") {
				m_whiteBox.transform.Find ("InputBoxTen").Find ("DottedLine").gameObject.SetActive (false);
				m_whiteBox.transform.Find ("InputBoxTen").Find ("Box").gameObject.SetActive (true);
				m_whiteBox.transform.Find ("SumTenNum").GetComponent<TextMesh> ().text = buttonName.name;
			}
			if (m_whiteBox.transform.Find ("SumTenNum").GetComponent <TextMesh> ().text != string.Empty) {
				if (m_whiteBox.transform.Find ("SumTenNum").GetComponent <TextMesh> ().text == m_clickFlowerArray.Count.ToString ()) {
					ShowFlowerButton ();
				} else {
					SetErrorNum ();
				}
			} else if (m_currentLevel == 0) {
				if (m_whiteBox.transform.Find ("SumTenNum").GetComponent <TextMesh> ().text == m_clickFlowerArray.Count.ToString ()) {
					m_controlRodo = false;
					ShowFlowerButton ();
				} else {
					SetErrorNum ();
				}
			}
		} else if (m_clickNum == 3) {
			// The hundreds answer slot takes the digit from any button box.
			m_whiteBox.transform.Find ("InputBoxHundred").Find ("DottedLine").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("InputBoxHundred").Find ("Box").gameObject.SetActive (true);
			m_whiteBox.transform.Find ("SumHundredNum").GetComponent<TextMesh> ().text = buttonName.name;
			// The hundreds answer is checked straight away, without the empty-text check the other
			// columns use.
			if (m_whiteBox.transform.Find ("SumHundredNum").GetComponent <TextMesh> ().text == m_clickFlowerArray.Count.ToString ()) {
				m_controlRodo = false;
				ShowFlowerButton ();
			} else {
				SetErrorNum ();
			}
		}
	}
	/// <summary>
	/// Failure display. The round is marked wrong, the board lifts to y 2.5, the walking path rises
	/// to -5.6 and each error object drops to the path's top edge. Finish runs one second later.
	/// </summary>
	void MoveErrorObject ()
	{
		m_currentTestIsCorrect = false;
		// Both containers lift together so the items stay lined up with their columns.
		iTween.MoveTo (m_fixedParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5f));
		iTween.MoveTo (m_removeParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5f));
		for (int i = 0; i < m_errorFlowerArray.Count; i++) {
			// Error petals named 1, 2, 11 or 12 are raised by half a petal height when there are
			// fewer than three errors in the ones column.
			if (m_errorFlowerArray.Count < 3 && m_clickNum == 1)
				if (m_errorFlowerArray [i].name == "1" || m_errorFlowerArray [i].name == "2" || m_errorFlowerArray [i].name == "11" || m_errorFlowerArray [i].name == "12")
					iTween.MoveTo (m_errorFlowerArray [i], iTween.Hash ("y", -6.5f + m_errorFlowerArray [0].GetComponent <Renderer> ().bounds.size.y / 2 + m_walkingPath.GetComponent <Renderer> ().bounds.size.y, "easeType", "linear", "time", 0.5f));
				else
					iTween.MoveTo (m_errorFlowerArray [i], iTween.Hash ("y", -6.5f + m_walkingPath.GetComponent <Renderer> ().bounds.size.y, "easeType", "linear", "time", 0.5f));
			else
				iTween.MoveTo (m_errorFlowerArray [i], iTween.Hash ("y", -6.5f + m_walkingPath.GetComponent <Renderer> ().bounds.size.y, "easeType", "linear", "time", 0.5f));

		}
		iTween.MoveTo (m_walkingPath, iTween.Hash ("y", -5.6f, "easeType", "linear", "time", 0.5f));
		// The one-second schedule lets all 0.5 s moves finish before Finish moves the player.
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// Shows the true count after a wrong typed difference. A blue copy of the answer text with the
	/// picked count appears over the column, lines join each picked flower to it, and ShowErrorNum,
	/// MoveErrorNum and CompareNum take it to the answer row and end in MoveErrorObject.
	/// </summary>
	void SetErrorNum ()
	{
		m_currentTestIsCorrect = false;
		List<GameObject> tempListFlower = new List<GameObject> ();
		// The blue number is cloned from SumOneNum, so it has the same font and size, and it is
		// renamed so drawBundleLines can tell it apart.
		m_sumNum = Instantiate (m_whiteBox.transform.Find ("SumOneNum").gameObject);
		m_sumNum.name = "SumNum";
		m_sumNum.GetComponent <TextMesh> ().text = m_clickFlowerArray.Count.ToString ();
		m_sumNum.GetComponent <TextMesh> ().color = Color.blue;
		m_sumNum.transform.localScale = new Vector3 (1, 1, 1);
		if (m_clickNum == 1) {
			// The judged column's areas are faded to half alpha so the lines and number stand out.
			m_one.transform.Find ("Up").GetComponent <SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
			m_one.transform.Find ("Down").GetComponent <SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
			m_one.transform.Find ("WhiteBox").GetComponent <SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
			// With picks, the number sits half a ones height down from Up plus 0.5. With no picks
			// it sits level with Down, where there are no flowers to point from.
			if (m_clickFlowerArray.Count > 0)
				m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Up").position.y - m_oY / 2 + 0.5f, 0);
			else
				m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Down").position.y, 0);
			m_whiteBox.transform.Find ("InputBoxOne").gameObject.SetActive (false);
		} else if (m_clickNum == 2) {
			m_ten.transform.Find ("Up").GetComponent <SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
			m_ten.transform.Find ("Down").GetComponent <SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
			m_ten.transform.Find ("WhiteBox").GetComponent <SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
			if (m_clickFlowerArray.Count > 0)
				m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Up").position.y - m_oY / 2 + 0.5f, 0);
			else
				m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Down").position.y, 0);
			m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive (false);
		} else {
			m_hundred.transform.Find ("Up").GetComponent <SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
			m_hundred.transform.Find ("Down").GetComponent <SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
			m_hundred.transform.Find ("WhiteBox").GetComponent <SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
			if (m_clickFlowerArray.Count > 0)
				m_sumNum.transform.position = new Vector3 (m_hundred.transform.Find ("Up").position.x, m_hundred.transform.Find ("Up").position.y - m_oY / 2 + 0.5f, 0);
			else
				m_sumNum.transform.position = new Vector3 (m_hundred.transform.Find ("Up").position.x, m_hundred.transform.Find ("Down").position.y, 0);
			m_whiteBox.transform.Find ("InputBoxHundred").gameObject.SetActive (false);
		}

		// This holds the same list and does not copy it, so the lines are drawn from the picked
		// flowers themselves.
		tempListFlower = m_clickFlowerArray;
		// The number stays hidden for 0.25 s while the lines draw, and then ShowErrorNum reveals
		// it.
		m_sumNum.SetActive (false);
		drawBundleLines (tempListFlower, m_sumNum);
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.25, "oncomplete", "ShowErrorNum", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// Level 0 counterpart of SetErrorNum for a wrong typed problem digit. The blue number holds
	/// the true count of the row and column given by m_TempNum, and lines run from those items to
	/// it.
	/// </summary>
	void AnotherMoveErrorNum ()
	{
		m_currentTestIsCorrect = false;
		List<GameObject> tempListFlower = new List<GameObject> ();
		m_sumNum = Instantiate (m_whiteBox.transform.Find ("SumOneNum").gameObject);
		m_sumNum.name = "SumNum";
		m_sumNum.GetComponent <TextMesh> ().color = Color.blue;
		m_sumNum.transform.localScale = new Vector3 (1, 1, 1);
		if (m_TempNum == 1) {
			// Top row numbers go 0.3 above Up, or 1.5 above if the column is empty. Bottom row
			// numbers go 2.5 below Up, or 1.5 below if empty.
			if (m_addendOneArray.Count != 0)
				m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Up").position.y + 0.3f, 0);
			else 
				m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Up").position.y + 1.5f, 0);
			m_sumNum.GetComponent <TextMesh> ().text = m_addendOneArray.Count.ToString ();
			tempListFlower = m_addendOneArray;
		} else if (m_TempNum == 2) {
			if (m_addendTenArray.Count != 0)
				m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Up").position.y + 0.3f, 0);
			else 
				m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Up").position.y + 1.5f, 0);
			m_sumNum.GetComponent <TextMesh> ().text = m_addendTenArray.Count.ToString ();
			tempListFlower = m_addendTenArray;
		} else if (m_TempNum == 3) {
			if (m_addendHundredArray.Count != 0)
				m_sumNum.transform.position = new Vector3 (m_hundred.transform.Find ("Up").position.x, m_hundred.transform.Find ("Up").position.y + 0.3f, 0);
			else 
				m_sumNum.transform.position = new Vector3 (m_hundred.transform.Find ("Up").position.x, m_hundred.transform.Find ("Up").position.y + 1.5f, 0);
			m_sumNum.GetComponent <TextMesh> ().text = m_addendHundredArray.Count.ToString ();
			tempListFlower = m_addendHundredArray;
		} else if (m_TempNum == 4) {
			if (m_augendOneArray.Count != 0)
				m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Up").position.y - 2.5f, 0);
			else 
				m_sumNum.transform.position = new Vector3 (m_one.transform.Find ("Up").position.x, m_one.transform.Find ("Up").position.y - 1.5f, 0);
			m_sumNum.GetComponent <TextMesh> ().text = m_augendOneArray.Count.ToString ();
			tempListFlower = m_augendOneArray;
		} else if (m_TempNum == 5) {
			if (m_augendTenArray.Count != 0)
				m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Up").position.y - 2.5f, 0);
			else
				m_sumNum.transform.position = new Vector3 (m_ten.transform.Find ("Up").position.x, m_ten.transform.Find ("Up").position.y - 1.5f, 0);
			m_sumNum.GetComponent <TextMesh> ().text = m_augendTenArray.Count.ToString ();
			tempListFlower = m_augendTenArray;
		} else if (m_TempNum == 6) {
			if (m_augendHundredArray.Count != 0)
				m_sumNum.transform.position = new Vector3 (m_hundred.transform.Find ("Up").position.x, m_hundred.transform.Find ("Up").position.y - 2.5f, 0);
			else 
				m_sumNum.transform.position = new Vector3 (m_hundred.transform.Find ("Up").position.x, m_hundred.transform.Find ("Up").position.y - 1.5f, 0);
			m_sumNum.GetComponent <TextMesh> ().text = m_augendHundredArray.Count.ToString ();
			tempListFlower = m_augendHundredArray;
		}

		// The number is hidden until the lines are drawn, and ShowErrorNum reveals it after 0.25
		// s.
		m_sumNum.SetActive (false);
		drawBundleLines (tempListFlower, m_sumNum);
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.25, "oncomplete", "ShowErrorNum", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// Reveals the blue number and parents it to m_removeParent, so the failure lift in
	/// MoveErrorObject carries it with the items.
	/// </summary>
	void ShowErrorNum ()
	{
		m_sumNum.SetActive (true);
		m_sumNum.transform.SetParent (m_removeParent.transform);
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "MoveErrorNum", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// Slides the blue number to 0.5 left of the slot it explains and removes the lines, then
	/// CompareNum runs 0.5 s later.
	/// </summary>
	void MoveErrorNum ()
	{
		// During level 0 typing m_clickNum is still 0, so only this first block moves the number,
		// to the problem digit being typed.
		if (m_currentLevel == 0) {
			if (m_TempNum == 1) {
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("AddendOneNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("AddendOneNum").position.y, "easeType", "linear", "time", 0.5));
			} else if (m_TempNum == 2) {
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("AddendTenNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("AddendTenNum").position.y, "easeType", "linear", "time", 0.5));
			} else if (m_TempNum == 3) {
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("AddendHundredNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("AddendHundredNum").position.y, "easeType", "linear", "time", 0.5));
			} else if (m_TempNum == 4) {
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("AugendOneNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("AugendOneNum").position.y, "easeType", "linear", "time", 0.5));
			} else if (m_TempNum == 5) {
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("AugendTenNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("AugendTenNum").position.y, "easeType", "linear", "time", 0.5));
			} else if (m_TempNum == 6) {
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("AugendHundredNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("AugendHundredNum").position.y, "easeType", "linear", "time", 0.5));
			}
		}
		if (m_clickNum == 1) {
			iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("SumOneNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("SumOneNum").position.y, "easeType", "linear", "time", 0.5));
		} else if (m_clickNum == 2) {
			iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("SumTenNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("SumTenNum").position.y, "easeType", "linear", "time", 0.5));
		} else if (m_clickNum == 3) {
			iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("SumHundredNum").position.x - 0.5f, "y", m_whiteBox.transform.Find ("SumHundredNum").position.y, "easeType", "linear", "time", 0.5));
		}
		VectorLine.Destroy (ListLines);
		ListLines.Clear();

		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "CompareNum", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// Compares the blue number with the answer slot chosen by m_clickNum. A match turns it green
	/// and slides it into place. Otherwise it turns red and joins the error objects. During level 0
	/// typing m_clickNum is 0, so the hundreds slot is read, and it is still empty then.
	/// </summary>
	void CompareNum ()
	{
		if (m_clickNum == 1) {
			if (m_sumNum.GetComponent <TextMesh> ().text == m_whiteBox.transform.Find ("SumOneNum").GetComponent <TextMesh> ().text) {
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("SumOneNum").position.x, "y", m_whiteBox.transform.Find ("SumOneNum").position.y, "easeType", "linear", "time", 0.25));
				m_sumNum.GetComponent <TextMesh> ().color = new Color (0, 0.5f, 0, 1);
			} else {
				m_sumNum.GetComponent <TextMesh> ().color = Color.red;
				m_errorFlowerArray.Add (m_sumNum);
			}
		} else if (m_clickNum == 2) {
			if (m_sumNum.GetComponent <TextMesh> ().text == m_whiteBox.transform.Find ("SumTenNum").GetComponent <TextMesh> ().text) {
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("SumTenNum").position.x, "y", m_whiteBox.transform.Find ("SumTenNum").position.y, "easeType", "linear", "time", 0.25));
				m_sumNum.GetComponent <TextMesh> ().color = new Color (0, 0.5f, 0, 1);
			} else {
				m_sumNum.GetComponent <TextMesh> ().color = Color.red;
				m_errorFlowerArray.Add (m_sumNum);
			}
		} else {
			if (m_sumNum.GetComponent <TextMesh> ().text == m_whiteBox.transform.Find ("SumHundredNum").GetComponent <TextMesh> ().text) {
				iTween.MoveTo (m_sumNum, iTween.Hash ("x", m_whiteBox.transform.Find ("SumHundredNum").position.x, "y", m_whiteBox.transform.Find ("SumHundredNum").position.y, "easeType", "linear", "time", 0.25));
				m_sumNum.GetComponent <TextMesh> ().color = new Color (0, 0.5f, 0, 1);
			} else {
				m_sumNum.GetComponent <TextMesh> ().color = Color.red;
				m_errorFlowerArray.Add (m_sumNum);
			}
		}

		// Either outcome continues to MoveErrorObject after 0.75 s, so the round is lost.
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.75, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// Advances after a correct typed digit. Depending on how many columns are done, it sets up the
	/// next column for picking or slides the board away and runs Finish as a success.
	/// </summary>
	void ShowFlowerButton ()
	{
		// The round stays correct unless a later step calls one of the error paths.
		m_currentTestIsCorrect = true;
		m_clickComposeButton = false;
		//clear
		m_moveFlowerArray.Clear ();
		// The next column starts with no picked flowers.
		m_clickFlowerArray.Clear ();
		// The m_clickNum == 0 branch sets up the ones column for picking and resets the compose
		// buttons.
		if (m_clickNum == 0) {
			m_one.transform.Find ("Up").gameObject.SetActive (true);
			m_one.transform.Find ("Down").gameObject.SetActive (true);
			m_one.transform.Find ("Zero").gameObject.SetActive (true);
			m_one.transform.Find ("Flower").gameObject.SetActive (true);
			m_ten.transform.Find ("Up").gameObject.SetActive (false);
			m_ten.transform.Find ("Down").gameObject.SetActive (false);
			m_ten.transform.Find ("Zero").gameObject.SetActive (false);
			m_ten.transform.Find ("Flower").gameObject.SetActive (false);

			m_hundred.transform.Find ("Up").gameObject.SetActive (false);
			m_hundred.transform.Find ("Down").gameObject.SetActive (false);
			m_hundred.transform.Find ("Zero").gameObject.SetActive (false);
			m_hundred.transform.Find ("Flower").gameObject.SetActive (false);
			// Hide Tips 
			m_tips.SetActive (false);
			// The board is set back to its build position, matching the shift in BuildSectionUI.
			m_fixedParent.transform.position = new Vector3 (-m_tX / 2 - m_oX / 2, 0, 0);
			m_composeTen.SetActive (true);
			m_composeTen.GetComponent<BoxCollider2D> ().enabled = true;
			m_composeTen.GetComponent<OnMouseAction> ().enabled = true;
			m_composeHundred.SetActive (false);
			m_composeHundred.GetComponent<BoxCollider2D> ().enabled = true;
			m_composeHundred.GetComponent<OnMouseAction> ().enabled = true;
			m_composeThousand.SetActive (false);
			m_composeThousand.GetComponent<BoxCollider2D> ().enabled = true;
			m_composeThousand.GetComponent<OnMouseAction> ().enabled = true;
		} else if (m_clickNum == 1) {
			m_controlRodo = false;

			// Hide NumButtonBox
			m_whiteBox.transform.Find ("InputBoxOne").gameObject.SetActive (false);
			// The yellow marker moves to the tens, the next column to solve.
			m_whiteBox.transform.Find ("YellowBox").position = new Vector3 (m_whiteBox.transform.Find ("AddendTenNum").position.x, m_whiteBox.transform.Find ("YellowBox").position.y, 0);
			if (m_addendTenArray.Count > m_addendTen [m_currentTest])
				m_addendTenArray [m_addendTenArray.Count - 1].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			// Example: top tens digit 1 after lending a ten to the ones leaves 0 tens items.
			// Against 4 bottom tens that is too few, so the hundred borrow is offered.
			if (m_addendTenArray.Count < m_augendTenArray.Count && m_clickFlag1 == false) {
				m_composeHundred.SetActive (true);
				m_whiteBox.transform.Find ("HundredToTenBorrowBg").gameObject.SetActive (true);
			}
			// The ones are finished, so the ten borrow is switched off.
			m_composeTen.GetComponent<BoxCollider2D> ().enabled = false;
			m_composeTen.GetComponent<OnMouseAction> ().enabled = false;
			// Hide Flower Number
			m_one.transform.Find ("Up").gameObject.SetActive (false);
			m_one.transform.Find ("Down").gameObject.SetActive (false);
			m_one.transform.Find ("WhiteBox").gameObject.SetActive (false);
			m_ten.transform.Find ("Up").gameObject.SetActive (true);
			m_ten.transform.Find ("Down").gameObject.SetActive (true);
			m_ten.transform.Find ("Zero").gameObject.SetActive (true);
			m_ten.transform.Find ("Flower").gameObject.SetActive (true);
		} else if (m_clickNum == 2) {
			m_controlRodo = false;

			// The last bundle in the list has its colour shown again when the list is longer than
			// the original digit.
			if (m_addendHundredArray.Count > m_addendHundred [m_currentTest])
				m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
			// When the tens list is longer than the original digit, its last item is destroyed.
			if (m_addendTenArray.Count > m_addendTen [m_currentTest])
				Destroy (m_addendTenArray [m_addendTenArray.Count - 1]);
			// Hide NumButtonBox
			m_whiteBox.transform.Find ("InputBoxTen").gameObject.SetActive (false);
			m_ten.transform.Find ("WhiteBox").gameObject.SetActive (false);
			// Hide Flower Number
			m_ten.transform.Find ("Up").gameObject.SetActive (false);
			m_ten.transform.Find ("Down").gameObject.SetActive (false);
			// The yellow marker moves to the hundreds, the last column.
			m_whiteBox.transform.Find ("YellowBox").position = new Vector3 (m_whiteBox.transform.Find ("AddendHundredNum").position.x, m_whiteBox.transform.Find ("YellowBox").position.y, 0);
			// The tens are finished, so the hundred borrow is switched off.
			m_composeHundred.GetComponent<BoxCollider2D> ().enabled = false;
			m_composeHundred.GetComponent<OnMouseAction> ().enabled = false;
			m_hundred.transform.Find ("Up").gameObject.SetActive (true);
			m_hundred.transform.Find ("Down").gameObject.SetActive (true);
			m_hundred.transform.Find ("Zero").gameObject.SetActive (true);
			m_hundred.transform.Find ("Flower").gameObject.SetActive (true);
		} else {
			// With all three columns correct, input stays locked while the scene slides away.
			// Finish then runs as the success path.
			m_controlRodo = true;
			// All three columns are correct. The hundreds answer aids and the yellow marker are
			// cleared before the board slides up.
			m_hundred.transform.Find ("Up").gameObject.SetActive (false);
			m_hundred.transform.Find ("Down").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("InputBoxHundred").gameObject.SetActive (false);
			m_whiteBox.transform.Find ("YellowBox").gameObject.SetActive (false);
			m_hundred.transform.Find ("WhiteBox").gameObject.SetActive (false);
			iTween.MoveTo (m_fixedParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo (m_removeParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5f));
			// Finish runs when the walking path stops moving, after the board has lifted.
			iTween.MoveTo (m_walkingPath, iTween.Hash ("y", -5.6f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
		}
	}
	/// <summary>
	/// Draws one Vectrosity line from each object in tempStart to a point just above or below
	/// tempEnd, after removing the previous lines. The lines show which items make up the blue
	/// count number.
	/// </summary>
	void drawBundleLines (List<GameObject> tempStart, GameObject tempEnd)
	{
		VectorLine.Destroy (ListLines);
		ListLines.Clear();
		float posX = 0;
		float posY = 0;
		// At level 0 before any column is judged, the lines end 0.5 above the number, since it
		// sits above the items it counts. In every other case they end 0.4 below the number.
		if (m_currentLevel == 0) {
			if (m_clickNum == 0) {
				posX = 0;
				posY = 0.5f;
			} else {
				posX = 0;
				posY = -0.4f;
			}
		} else {
			posX = 0;
			posY = -0.4f;
		}
		for (int i = 0; i < tempStart.Count; i++) {
			// In the ones column the lines start at each petal's "Pos" child. Everything else
			// starts at the object's own position.
			if (tempEnd.name == "SumNum" && m_clickNum == 1) {
				// A blue number made by SetErrorNum with the ones column judged starts its lines
				// from each petal's Pos child instead of the petal's centre.
				linePoints [0] = new Vector2 (tempStart [i].transform.Find ("Pos").position.x, tempStart [i].transform.Find ("Pos").position.y);
			} else {
				linePoints [0] = new Vector2 (tempStart [i].transform.position.x, tempStart [i].transform.position.y);
			}
			linePoints [1] = new Vector2 (tempEnd.transform.position.x + posX, tempEnd.transform.position.y + posY);

			// Each line is 0.05 wide and drawn in one blue colour, and it is kept in ListLines so
			// that MoveErrorNum or the next call can remove it.
			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor (new Color32 (7, 120, 229, 255));
			line.Draw ();
			ListLines.Add (line);
		}
		// The line canvas is changed to world space and lifted to sorting order 9, so the lines
		// are drawn above the sprites.
		if (GameObject.Find ("VectorCanvas") && GameObject.Find ("VectorCanvas").GetComponent <Canvas> ().sortingOrder < 7) {
			GameObject tempObj = GameObject.Find ("VectorCanvas");
			tempObj.GetComponent<Canvas> ().renderMode = RenderMode.WorldSpace;
			tempObj.GetComponent<Canvas> ().sortingOrder = 9;
		}
	}
	#endregion //Protected functions
}
