/*
 * Runs a column-by-column three-digit subtraction exercise using flower pictures.
 * InitGameVariables draws seven random problems whose ranges depend on the level, and
 * BuildSectionUI builds the written sum and three flower columns for the problem at m_currentTest.
 * MouseActions routes every click. Committing a flower count starts a chain of iTween oncomplete
 * callbacks (ClickOneJudge, MoveOnePetals, then ShowNumButton or MoveErrorObject) that animates
 * the column and judges it. A typed digit goes through JudgeInputNun, which either accepts the
 * column with ShowFlowerButton or replays the right count through SetErrorNum, ShowErrorNum,
 * MoveErrorNum and CompareNum. All of these share m_clickNum, m_TempNum, the per-row object lists
 * and the two input locks, and each problem ends in Finish.
 */
using UnityEngine;
using Vectrosity;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs one session of seven three-digit subtraction problems. The "addend" fields hold the top
/// number (the minuend) and the "augend" fields hold the number taken away. The child works through
/// the ones, tens and hundreds columns in that order. m_clickNum counts the columns already
/// answered, and on level 0 m_TempNum counts the digits typed so far.
/// </summary>
public class RCISWRegroupingDualModeManager : SectionManager
{
	/// <summary>
	/// Created on the first build and kept for the whole session, because NewTest destroys only the
	/// two per-problem parents. Each later build snaps it back to y -7.5, which undoes the drop to
	/// -5.6 given by the success and failure endings. Its top edge is both where the player stands
	/// and where MoveErrorObject drops the error objects.
	/// </summary>
	private GameObject m_walkingPath;
	/// <summary>
	/// Column objects for the hundreds, tens and ones. Each has a TransparentUp and a
	/// TransparentDown area that all layout maths is measured from. Each also has Up, Down, Zero,
	/// Flower and WhiteBox children, which are switched on and off as the answered column moves
	/// from ones to tens to hundreds.
	/// </summary>
	private GameObject m_hundred;
	private GameObject m_ten;
	private GameObject m_one;
	/// <summary>
	/// Rule line drawn between the two flower rows. BuildSectionUI gives it a fixed x-scale of 2.4
	/// and puts its x at the right edge of the ones column.
	/// </summary>
	private GameObject m_line;
	/// <summary>
	/// Flower-side minus sign. Its BlueSub, BlueTenSub and BlueHundredSub children slide into a
	/// column when that column is judged. The matching Move...Petals coroutine hides each one once
	/// its slide has ended.
	/// </summary>
	private GameObject m_subSign;
	/// <summary>
	/// Count badge shown while a flower count or Zero is previewed. It sits at the top-left corner
	/// of the answered column's lower area, and its Text child shows the previewed number, or that
	/// number modulo 10 after a borrow.
	/// </summary>
	private GameObject m_tips;
	/// <summary>
	/// Root of the fixed pieces of the current problem: the columns, white box, line, sign, tips
	/// and borrow buttons. BuildSectionUI makes a new one on each build and NewTest destroys it, so
	/// anything parented here lives for one problem only.
	/// </summary>
	private GameObject m_fixedParent;
	/// <summary>
	/// Root for every petal, flower and bundle spawned for the problem, and for the correct-count
	/// number once it is shown. MoveErrorObject and the success branch of ShowFlowerButton tween it
	/// to y 2.5 together with m_fixedParent, so both halves of the scene rise as one.
	/// </summary>
	private GameObject m_removeParent;
	/// <summary>
	/// Borrow buttons over the columns. ComposeTen and ComposeHundred get a BoxCollider2D and
	/// OnMouseAction at run time in BuildSectionUI. ComposeThousand is only positioned and hidden
	/// there.
	/// </summary>
	private GameObject m_composeThousand;
	private GameObject m_composeTen;
	private GameObject m_composeHundred;
	/// <summary>
	/// Correct-count number made by SetErrorNum or AnotherMoveErrorNum. It is then shown by
	/// ShowErrorNum, flown by MoveErrorNum and coloured by CompareNum. A new one is instantiated
	/// for each error, and ShowErrorNum parents it to m_removeParent so NewTest removes it.
	/// </summary>
	private GameObject m_sumNum;
	/// <summary>
	/// Warning overlays spawned when a borrow is asked of an empty tens or hundreds column.
	/// TenFlowerIsZero and HundredFlowerIsZero destroy them once their child has finished sliding
	/// into place.
	/// </summary>
	private GameObject m_flowerIsZero;
	private GameObject m_hundredFlowerIsZero;
	private GameObject	m_OneFlowerToZero;
	/// <summary>
	/// Menu background instantiated in InitGameVariables. Only Start calls that method here, so
	/// this background is made once per session and is not rebuilt per problem.
	/// </summary>
	private GameObject m_bgForMenu;
	/// <summary>
	/// Step counter for typing digits on level 0. Values 1 to 3 are the top number's ones, tens and
	/// hundreds; values 4 to 6 are the bottom number's ones, tens and hundreds. MouseActions
	/// increments it only on level 0, and NewTest and InitGameVariables reset it to 0.
	/// </summary>
	private int m_TempNum = 0;
	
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
	/// Instance of the written-sum prefab. Digits, keypads, input boxes, borrow backgrounds, the
	/// yellow highlight and the level-0 placeholders are all found by child name under it. A
	/// renamed child therefore makes those Find calls return null and throw on first use.
	/// </summary>
	private GameObject m_whiteBox;
	
	/// <summary>
	/// Session length. Every per-problem array is sized from this value, and Finish divides by it
	/// to get progress.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Index of the problem being shown, used in every per-problem array. Start sets it to 0,
	/// Finish increments it only after a correct problem, and RedoCurrentTest rebuilds the same
	/// index. After a failure the same numbers are therefore used again.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Set true by ShowFlowerButton whenever a column is accepted. It is set false by
	/// RedoCurrentTest, MoveErrorObject, SetErrorNum and AnotherMoveErrorNum. Finish reads it once
	/// per problem to choose between the success and failure updates.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While this is true, MouseActions ignores every event. A borrow sets it, and ControlRodo or
	/// NewTest clears it.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Copied from GameController in InitGameVariables and read throughout. Level 0 adds the
	/// six-digit typing stage and hides the pickers until it is done. Levels 0, 1 and 2 have their
	/// own number ranges, and every other value takes the last range.
	/// </summary>
	private int m_currentLevel;
	
	private int[] m_randomPetal;
	/// <summary>
	/// World sizes of the TransparentUp areas of the hundreds, tens and ones columns. Every petal
	/// and flower grid is built from them. BuildSectionUI measures them once, while m_oX is still
	/// 0, and MoveComposeFloaer measures the ones pair again before laying out borrowed petals.
	/// </summary>
	private float m_hY;
	private float m_hX;
	private float m_tY;
	private float m_tX;
	private float m_oY;
	private float m_oX;
	/// <summary>
	/// World width of the yellow highlight box, which serves as the column pitch of the written
	/// sum. The tens digits sit one width left of the ones, the hundreds two widths, and the rule
	/// line is scaled to four widths.
	/// </summary>
	private float m_YellowBoxSizeX;

	/// <summary>
	/// Top-number digits, one slot per problem. BuildSectionUI reads slot m_currentTest to decide
	/// how many objects to spawn. ShowNumButton and ShowFlowerButton compare the live list counts
	/// with these digits to tell whether a borrowed piece is present.
	/// </summary>
	private int[] m_addendOne;
	private int[] m_addendTen;
	private int[] m_addendHundred;

	/// <summary>
	/// Bottom-number digits, indexed the same way as the top ones. On level 0 the tens and hundreds
	/// slots are always 0.
	/// </summary>
	private int[] m_augendOne;
	private int[] m_augendTen;
	private int[] m_augendHundred;

	/// <summary>
	/// Colour name per problem. It names the child switched on inside every petal, flower and
	/// bundle. It also names the child of the bundle prefab whose sprite is used when a hundreds
	/// picker entry is coloured.
	/// </summary>
	private string[] m_color;
	
	/// <summary>
	/// Tablet only: the count or Zero button currently being previewed. A confirm press replaces
	/// the sender with this object. Any new preview, and any borrow press, first undoes the
	/// colouring this object caused.
	/// </summary>
	private GameObject m_clickObj;
	/// <summary>
	/// Tablet only: the keypad key or borrow button that got a down event. The following up acts
	/// only while this is still set. An exit from the same object clears it, so sliding off a
	/// button cancels the press.
	/// </summary>
	private GameObject m_iosObj;
	
	/// <summary>
	/// Number of columns already committed: 0 means the ones are still open, 1 the tens, 2 the
	/// hundreds, 3 all done. Column logic throughout the class branches on this value.
	/// </summary>
	private int m_clickNum = 0;
	
	/// <summary>
	/// Set once a borrow button has been pressed. The counter tips then show the count modulo 10,
	/// because the column now holds ten or more flowers.
	/// </summary>
	private bool m_clickComposeButton = false;

	/// <summary>
	/// Prefabs filled by LoadAssetBundle. LoadFont edits the tips and white-box prefabs in place
	/// before any copy is made, so the copies carry the font without further work.
	/// </summary>
	private GameObject m_walkingPathPrefab;
	private GameObject m_hundredPrefab;
	private GameObject m_tenPrefab;
	private GameObject m_onePrefab;
	private GameObject m_flowerBindPrefab;
	private GameObject	m_flowerPrefab;
	private GameObject m_petalPrefab;
	private GameObject m_linePrefab;
	private GameObject m_addPrefab;
	private GameObject m_composeThousandPrefab;
	private GameObject m_composeTenPrefab;
	private GameObject m_composeHundredPrefab;
	private GameObject m_tipsPrefab;
	private GameObject m_whiteBoxPrefab;
	private GameObject m_flowerIsZeroPrefab;
	private GameObject m_hundredFlowerIsZeroPrefab;
	private GameObject	m_bgForMenuPrefab;
	
	/// <summary>
	/// Spawned objects per row and column: addend lists are the top row and augend lists the bottom
	/// row. A borrow adds ten new pieces to the receiving top list and removes the lent piece from
	/// the giving one. The judgements therefore compare list counts rather than the digit arrays.
	/// </summary>
	private List<GameObject> m_addendOneArray = new List<GameObject>();
	private List<GameObject> m_augendOneArray = new List<GameObject>();
	private List<GameObject> m_addendTenArray = new List<GameObject>();
	private List<GameObject> m_augendTenArray = new List<GameObject>();
	private List<GameObject> m_addendHundredArray = new List<GameObject>();
	private List<GameObject> m_augendHundredArray = new List<GameObject>();
	/// <summary>
	/// Flowers the child committed for the current column, so its Count is the child's answer. The
	/// Move...Petals coroutines compare it with the real difference, and JudgeInputNun compares the
	/// typed digit with it. ShowFlowerButton and NewTest empty it.
	/// </summary>
	private List<GameObject> m_clickFlowerArray = new List<GameObject>();
	private List<GameObject> m_moveFlowerArray = new List<GameObject>();
	/// <summary>
	/// Objects that MoveErrorObject drops to the path. They can be surplus top pieces, surplus
	/// chosen flowers, surplus bottom pieces, a disabled borrow button or a red number from
	/// CompareNum. UpdatePlayerOnFailure also takes the beacon's x from them.
	/// </summary>
	private List<GameObject> m_errorFlowerArray = new List<GameObject>();
	
	/// <summary>
	/// Background sprite loaded from the bundle and assigned to the scene's Background object in
	/// InitGameVariables.
	/// </summary>
	private Sprite m_bgPrefab;
	
	/// <summary>
	/// Lock set whenever an animation or a judgement is pending. While it is set, the redo,
	/// level-return, info and gold buttons are ignored, so the scene cannot be rebuilt in the
	/// middle of a tween.
	/// </summary>
	private bool m_controlRodo;
	/// <summary>
	/// Set after the first hundreds-to-tens borrow, so that borrow can run only once per problem.
	/// NewTest clears it.
	/// </summary>
	private bool m_clickFlag1;
	
	/// <summary>
	/// Holds the Vectrosity lines drawn by drawBundleLines. Each redraw and MoveErrorNum destroy
	/// these lines and clear the list before anything new is added.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Latest VectorLine built by drawBundleLines. Every line is also kept in ListLines, which is
	/// what gets destroyed.
	/// </summary>
	private VectorLine line;
	/// <summary>
	/// Both points are reused for every line, because each VectorLine takes its points when it is
	/// constructed.
	/// </summary>
	private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero};
	
	// Use this for initialization
	void Start () 
	{
		// Order matters here. The asset bundle must load before LoadFont patches the prefabs, and
		// InitGameVariables must fill the problem arrays before BuildSectionUI reads index
		// m_currentTest.
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		// InitGameVariables does not touch this index, so it is set here before BuildSectionUI
		// reads the problem arrays at it.
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	// Load Prefabs for Buttons, Sprites and Sections
	protected override void LoadAssetBundle()
	{	
		// Each asset is cast with as. An asset name that the bundle does not hold, or one that is
		// not a GameObject, leaves the field null, and the failure appears later at Instantiate or
		// at a Find on the prefab.
		m_walkingPathPrefab = p_assetBundle.LoadAsset( "WalkingPath" ) as GameObject;
		m_hundredPrefab = p_assetBundle.LoadAsset( "SubHundred" ) as GameObject;
		m_tenPrefab = p_assetBundle.LoadAsset( "SubTen" ) as GameObject;
		m_onePrefab = p_assetBundle.LoadAsset( "SubOne" ) as GameObject;
		m_linePrefab = p_assetBundle.LoadAsset( "Line" ) as GameObject;
		m_addPrefab = p_assetBundle.LoadAsset( "Sub" ) as GameObject;
		m_flowerBindPrefab = p_assetBundle.LoadAsset( "FlowerBind" ) as GameObject;
		m_flowerPrefab = p_assetBundle.LoadAsset( "Flower" ) as GameObject;
		m_petalPrefab = p_assetBundle.LoadAsset( "SubPetal" ) as GameObject;
		m_composeThousandPrefab = p_assetBundle.LoadAsset( "ComposeThousand" ) as GameObject;
		m_composeHundredPrefab = p_assetBundle.LoadAsset( "ComposeHundred" ) as GameObject;
		m_composeTenPrefab = p_assetBundle.LoadAsset( "Composeten" ) as GameObject;
		m_tipsPrefab = p_assetBundle.LoadAsset( "Tips" ) as GameObject;
		m_whiteBoxPrefab = p_assetBundle.LoadAsset( "WhiteBox" ) as GameObject;
		m_flowerIsZeroPrefab = p_assetBundle.LoadAsset( "FlowerIsZeroBg" ) as GameObject;
		m_hundredFlowerIsZeroPrefab = p_assetBundle.LoadAsset( "HundredFlowerIsZeroBg" ) as GameObject;
		m_bgForMenuPrefab = p_assetBundle.LoadAsset( "BgForMenu" ) as GameObject;
		// BG is loaded with an explicit Sprite type because InitGameVariables assigns it straight
		// to a SpriteRenderer.
		m_bgPrefab = p_assetBundle.LoadAsset( "BG", typeof( Sprite ) ) as Sprite;
	}
	 
	/// <summary>
	/// Sets the shared Chinese font on every TextMesh in the tips and white-box prefabs. Because
	/// the prefabs are patched before they are instantiated, every copy inherits the font. A
	/// renamed child in the prefab makes Find return null and throws here.
	/// </summary>
	protected void LoadFont()
	{
		// One font is fetched here and applied to every TextMesh below. LoadFont must run after
		// LoadAssetBundle, because it edits the loaded prefabs.
		Font tempFont = ResourceManager.Instance.defaultChineseFont;
		// Each TextMesh gets both the font and the font's material. A TextMesh draws with its
		// MeshRenderer's material, so the glyph texture has to come from the same font.
		m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = tempFont;
		m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = tempFont.material;
		// The keypads have buttons named "0" to "9" under both ButtonBoxUp and ButtonBoxDown.
		for(int i = 0;i < 10;i++)
		{
			m_whiteBoxPrefab.transform.Find("ButtonBoxUp").Find(i.ToString()).Find("Text").GetComponent<TextMesh>().font = tempFont;
			m_whiteBoxPrefab.transform.Find("ButtonBoxUp").Find(i.ToString()).Find("Text").GetComponent<MeshRenderer>().material = tempFont.material;
			m_whiteBoxPrefab.transform.Find("ButtonBoxDown").Find(i.ToString()).Find("Text").GetComponent<TextMesh>().font = tempFont;
			m_whiteBoxPrefab.transform.Find("ButtonBoxDown").Find(i.ToString()).Find("Text").GetComponent<MeshRenderer>().material = tempFont.material;
		}
		// The written-sum digit slots follow. They include the MoveText, Remainder and
		// ShowMoveText children that MoveNum fills and moves during a borrow, so every text object
		// shown in the sum uses the same font.
		m_whiteBoxPrefab.transform.Find("AddendOneNum").GetComponent<TextMesh>().font = tempFont;
		m_whiteBoxPrefab.transform.Find("AddendOneNum").GetComponent<MeshRenderer>().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find("AddendOneNum").Find("MoveText").GetComponent<TextMesh>().font = tempFont;
		m_whiteBoxPrefab.transform.Find("AddendOneNum").Find("MoveText").GetComponent<MeshRenderer>().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find("AddendTenNum").GetComponent<TextMesh>().font = tempFont;
		m_whiteBoxPrefab.transform.Find("AddendTenNum").GetComponent<MeshRenderer>().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("MoveText").GetComponent<TextMesh>().font = tempFont;
		m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("MoveText").GetComponent<MeshRenderer>().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().font = tempFont;
		m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("Remainder").GetComponent<MeshRenderer>().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("ShowMoveText").GetComponent<TextMesh>().font = tempFont;
		m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("ShowMoveText").GetComponent<MeshRenderer>().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find("AddendHundredNum").GetComponent<TextMesh>().font = tempFont;
		m_whiteBoxPrefab.transform.Find("AddendHundredNum").GetComponent<MeshRenderer>().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find("AddendHundredNum").Find("MoveText").GetComponent<TextMesh>().font = tempFont;
		m_whiteBoxPrefab.transform.Find("AddendHundredNum").Find("MoveText").GetComponent<MeshRenderer>().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find("AddendHundredNum").Find("Remainder").GetComponent<TextMesh>().font = tempFont;
		m_whiteBoxPrefab.transform.Find("AddendHundredNum").Find("Remainder").GetComponent<MeshRenderer>().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find("AugendOneNum").GetComponent<TextMesh>().font = tempFont;
		m_whiteBoxPrefab.transform.Find("AugendOneNum").GetComponent<MeshRenderer>().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find("AugendTenNum").GetComponent<TextMesh>().font = tempFont;
		m_whiteBoxPrefab.transform.Find("AugendTenNum").GetComponent<MeshRenderer>().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find("AugendHundredNum").GetComponent<TextMesh>().font = tempFont;
		m_whiteBoxPrefab.transform.Find("AugendHundredNum").GetComponent<MeshRenderer>().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find("SumOneNum").GetComponent<TextMesh>().font = tempFont;
		m_whiteBoxPrefab.transform.Find("SumOneNum").GetComponent<MeshRenderer>().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find("SumTenNum").GetComponent<TextMesh>().font = tempFont;
		m_whiteBoxPrefab.transform.Find("SumTenNum").GetComponent<MeshRenderer>().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find("SumHundredNum").GetComponent<TextMesh>().font = tempFont;
		m_whiteBoxPrefab.transform.Find("SumHundredNum").GetComponent<MeshRenderer>().material = tempFont.material;
	}
	
	// Initiate game controller variables
	protected override void InitGameVariables()
	{
		// Finds the scene's Background by name. A scene without an object of that name throws here
		// before anything else is set up.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;
		m_bgForMenu = Instantiate(m_bgForMenuPrefab);
		// The level is read once, so all seven problems in the session use that level's ranges and
		// screens.
		m_currentLevel = GameController.Instance.currentLevel;
		// Seven-slot arrays, one slot per problem, filled by the loop below. Their length follows
		// m_maxTest.
		m_addendOne = new int[m_maxTest];
		m_addendTen = new int[m_maxTest];
		m_addendHundred = new int[m_maxTest];
		m_augendOne = new int[m_maxTest];
		m_augendTen = new int[m_maxTest];
		m_augendHundred = new int[m_maxTest];
		m_color = new string[m_maxTest];
		m_TempNum = 0;
		// Holds the top hundreds digit, so that level 2 and the last range can draw the bottom
		// hundreds strictly below it.
		int tempHundred = 0;
		for(int i = 0;i < m_maxTest;i++)
		{
			// Picks one of five flower colours per problem. The name must match a child of the
			// petal, flower and bound-flower prefabs, because they are looked up with
			// Find(m_color[...]).
			switch( Random.Range( 0, 5 ) )
			{
				case 0:
				{
					m_color[i] = "Blue";
				} break;
				case 1:
				{
					m_color[i] = "Yellow";
				} break;
				case 2:
				{
					m_color[i] = "Pink";
				} break;
				case 3:
				{
					m_color[i] = "Orange";
				} break;
				case 4:
				{
					m_color[i] = "Purple";
				} break;
				default:
				{
					m_color[i] = "Red";
				} break;
			}

			// Level 0 has only a ones digit and a tens digit on the bottom row, and its augend
			// tens and hundreds are both 0. The top hundreds digit is at least 1, so the
			// difference is always positive. For example, 3 4 7 minus 0 0 9 gives 347 - 9 = 338.
			if(m_currentLevel == 0)
			{
				// Random.Range with integer bounds excludes the upper bound. These draws therefore
				// give ones from 1 to 9 on both rows, top tens from 1 to 4 and top hundreds from 1
				// to 4.
				m_augendOne[i] = Random.Range(1,10);
				m_addendOne[i] = Random.Range(1,10);
				m_addendTen[i] = Random.Range(1,5);
				m_augendTen[i] = 0;
				tempHundred = Random.Range(1,5);
				m_addendHundred[i] = tempHundred;
				m_augendHundred[i] = 0;
			}
			else if(m_currentLevel == 1)
			{
				// Level 1 adds bottom tens from 1 to 5, which can exceed the top tens of 1 to 4
				// and then need a hundreds borrow. For example, 2 3 4 minus 0 5 6 is 234 - 56 =
				// 178, and 3 tens minus 5 tens needs that borrow.
				m_augendOne[i] = Random.Range(1,10);
				m_addendOne[i] = Random.Range(1,10);
				m_addendTen[i] = Random.Range(1,5);
				m_augendTen[i] = Random.Range(1,6);
				tempHundred = Random.Range(1,5);
				m_addendHundred[i] = tempHundred;
				m_augendHundred[i] = 0;
			}
			else if(m_currentLevel == 2)
			{
				// Level 2 draws the top hundreds from 2 to 5 and the bottom hundreds from 1 up to
				// one less than that. The bottom hundreds are thus never zero and always smaller.
				// For example, 4 1 3 minus 2 5 7 gives 413 - 257 = 156.
				m_augendOne[i] = Random.Range(1,10);
				m_addendOne[i] = Random.Range(1,10);
				m_addendTen[i] = Random.Range(1,5);
				m_augendTen[i] = Random.Range(1,6);
				tempHundred = Random.Range(2,6);
				m_addendHundred[i] = tempHundred;
				m_augendHundred[i] = Random.Range(1,tempHundred);
				
			}
			else
			{
				// The last range fixes the top tens at 0 and lets the top ones be 0. Because the
				// bottom tens run from 1 to 5, every problem here needs a hundreds borrow. For
				// example, 3 0 2 minus 1 4 8 gives 302 - 148 = 154.
				m_augendOne[i] = Random.Range(1,10);
				m_addendOne[i] = Random.Range(0,10);
				m_addendTen[i] = 0;
				m_augendTen[i] = Random.Range(1,6);
				tempHundred = Random.Range(2,5);
				m_addendHundred[i] = tempHundred;
				m_augendHundred[i] = Random.Range(1,tempHundred);
			}
			// Rejection loop. The problem is redrawn when it repeats the previous problem's ones
			// and tens, or when the difference would be negative. For example, 205 - 213 = -8 is
			// redrawn. Because i-- keeps the same slot, the loop runs until every slot holds a
			// valid problem.
			if( ( i != 0 && m_augendOne[ i ] == m_augendOne[ i - 1 ] && m_addendOne[ i ] == m_addendOne[ i - 1 ] 
			     && m_augendTen[ i ] == m_augendTen[ i - 1 ] && m_addendTen[ i ] == m_addendTen[ i - 1 ] ) 
			    || m_addendOne[ i ] + m_addendTen[ i ] * 10 + m_addendHundred[ i ] * 100 
			    - ( m_augendOne[ i ] + m_augendTen[ i ] * 10 + m_augendHundred[ i ] * 100 ) < 0 )
			{
				// The decrement cancels the loop's increment, so the same slot, colour included,
				// is drawn again on the next pass.
				i--;
			}
		}
	}
	
	// Constructs game skin according to game controller variables, including objects, text, buttons, etc.
	protected override void BuildSectionUI()
	{
		// Called with false at the start of every build, the same call the preview code makes when
		// a tablet preview is undone or committed.
		ChangeiOSConfirmButton( false );
		// The walking path outlives NewTest, so only the first build instantiates it. Later builds
		// only move it back.
		if(!m_walkingPath)
		{
			m_walkingPath = Instantiate( m_walkingPathPrefab );
		}
		else
		{
			m_walkingPath.transform.position = new Vector3(0,-7.5f,0);
		}
		// A new parent for this build. The previous one was handed to Destroy by NewTest just
		// before this call.
		m_fixedParent = new GameObject("Parent");
		// The white box is a fresh copy of the prefab, so every child starts in the prefab's
		// state. The toggles below then set the state this subtraction mode needs.
		m_whiteBox = Instantiate(m_whiteBoxPrefab);
		// Measured from the renderer bounds, so the column pitch follows both the sprite size and
		// the white box's scale.
		m_YellowBoxSizeX = m_whiteBox.transform.Find("YellowBox").GetComponent<Renderer>().bounds.size.x;
		// Places the yellow highlight box one and a half box widths to the right of the white
		// box's origin, over the ones column. Every later column position is measured from this
		// box.
		m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.position.x + m_YellowBoxSizeX/2 + m_YellowBoxSizeX
		                                                              ,m_whiteBox.transform.Find("YellowBox").position.y
		                                                              ,0);
		// The rule line starts at the right edge of the ones box, at a fixed world y of -1.5.
		m_whiteBox.transform.Find("Line").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x + m_YellowBoxSizeX/2
		                                                         ,-1.5f
		                                                         ,0);
		// Scales the rule line to four yellow-box widths, whatever the line sprite's own width is.
		m_whiteBox.transform.Find("Line").localScale = new Vector3(m_YellowBoxSizeX / m_whiteBox.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * 4
		                                                           ,m_whiteBox.transform.Find("Line").localScale.y
		                                                           ,1);
		// Both borrow backgrounds sit 2.8 above the white box's origin. The ten-to-one one is 1.2
		// to the right, and the hundred-to-ten one is 0.1 to the right.
		m_whiteBox.transform.Find("TenToOneBorrowBg").position = new Vector3(m_whiteBox.transform.position.x + 1.2f
		                                                                     ,m_whiteBox.transform.position.y + 2.8f
		                                                                     ,0);
		m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(true);
		m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(true);
		// The carry boxes and carry digits are switched off. This mode uses only the borrow
		// backgrounds above the written digits.
		m_whiteBox.transform.Find("InputBoxCarryTen").gameObject.SetActive(false);
		m_whiteBox.transform.Find("InputBoxCarryOne").gameObject.SetActive(false);
		m_whiteBox.transform.Find("CarryNumTen").gameObject.SetActive(false);
		m_whiteBox.transform.Find("CarryNumOne").gameObject.SetActive(false);
		m_whiteBox.transform.Find("HundredToTenBorrowBg").position = new Vector3(m_whiteBox.transform.position.x + 0.1f
		                                                                         ,m_whiteBox.transform.position.y + 2.8f
		                                                                         ,0);
		// SubSign is shown and Sign is hidden, which turns the written sum into a subtraction.
		m_whiteBox.transform.Find("SubSign").gameObject.SetActive(true);
		m_whiteBox.transform.Find("Sign").gameObject.SetActive(false);
		// On level 0 the child types both numbers first, so the borrow buttons and the answer
		// highlight stay hidden. JudgeInputNun turns them back on after the sixth correct digit.
		if(m_currentLevel == 0)
		{
			m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(false);
			m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(false);
			m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
			// CrossYellowBox marks the digit to be typed. It starts on the top row, and
			// JudgeInputNun moves it down to the bottom row after the third correct digit.
			m_whiteBox.transform.Find("CrossYellowBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
			GameObject tempCross = m_whiteBox.transform.Find("CrossYellowBox").gameObject;
			tempCross.transform.position = new Vector3(m_whiteBox.transform.position.x + 0.55f
			                                           ,m_whiteBox.transform.position.y + 1.2f
			                                           ,0);
			// The top keypad sits 1.8 above the cross, so it follows the cross when the cross
			// moves.
			m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.position.x + 0.1f
			                                                                ,tempCross.transform.position.y + 1.8f
			                                                                ,0);
			GameObject tempGuide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
			// The keypad guide is nudged 1.6 to the right of its prefab position. JudgeInputNun
			// then steps it left by 1.15 per correct digit and jumps it back by 2.3 when the
			// bottom row starts.
			tempGuide.transform.position = new Vector3(tempGuide.transform.position.x + 1.6f,tempGuide.transform.position.y,0);
		}
		// The answer row sits at y = -2.45. The top number is 3.6 box widths above it and the
		// bottom number 1.8 box widths above it.
		m_whiteBox.transform.Find("SumOneNum").localPosition = new Vector3(m_whiteBox.transform.Find("YellowBox").localPosition.x
		                                                                   ,-2.45f
		                                                                   ,0);
		// The answer slot is emptied, so JudgeInputNun's empty-text check sees no answer until a
		// digit is typed.
		m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text = string.Empty;
		if(m_currentLevel == 0)
		{
			// Level 0 places the digit slots exactly as the other levels do but keeps them hidden.
			// The Input placeholders are laid on the same spots and stay there until each digit is
			// typed.
			m_whiteBox.transform.Find("AddendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x
			                                                                 ,-2.45f + m_YellowBoxSizeX * 3.6f
			                                                                 ,0);
			m_whiteBox.transform.Find("AugendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x
			                                                                 ,-2.45f + m_YellowBoxSizeX * 1.8f
			                                                                 ,0);
			m_whiteBox.transform.Find("AddendOneNum").gameObject.SetActive(false);
			m_whiteBox.transform.Find("AugendOneNum").gameObject.SetActive(false);
			
			m_whiteBox.transform.Find("InputSubOne").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputMinuOne").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputSubOne").position = m_whiteBox.transform.Find("AddendOneNum").position;
			m_whiteBox.transform.Find("InputMinuOne").position = m_whiteBox.transform.Find("AugendOneNum").position;
			
			// Only the top ones placeholder gets the active look here. JudgeInputNun gives each
			// later placeholder the same sorting order, dotted line and text box when its step
			// comes.
			m_whiteBox.transform.Find("InputSubOne").GetComponent<SpriteRenderer>().sortingOrder = -1;
			m_whiteBox.transform.Find("InputSubOne").transform.Find("DottedLine").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputSubOne").transform.Find("TextBox").gameObject.SetActive(true);
			// The tens digit slots sit one box width left of the ones, at the same heights.
			m_whiteBox.transform.Find("AddendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX
			                                                                 ,m_whiteBox.transform.Find("AddendOneNum").position.y
			                                                                 ,0);
			m_whiteBox.transform.Find("AugendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX
			                                                                 ,m_whiteBox.transform.Find("AugendOneNum").position.y
			                                                                 ,0);
			m_whiteBox.transform.Find("AddendTenNum").gameObject.SetActive(false);
			m_whiteBox.transform.Find("AugendTenNum").gameObject.SetActive(false);


			m_whiteBox.transform.Find("InputSubTen").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputMinuTen").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputSubTen").position = m_whiteBox.transform.Find("AddendTenNum").position;
			m_whiteBox.transform.Find("InputMinuTen").position = m_whiteBox.transform.Find("AugendTenNum").position;
			m_whiteBox.transform.Find("SumTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX
			                                                              ,m_whiteBox.transform.Find("SumOneNum").position.y
			                                                              ,0);
			// On level 0 these blanks are later overwritten by whatever digit JudgeInputNun
			// writes. They only matter while the slot is hidden.
			m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = string.Empty;
			// A leading zero is left blank, so a tens digit shows only when the number has a tens
			// or a hundreds digit.
			if(m_addendHundred[m_currentTest] == 0 && m_addendTen[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = string.Empty;
			}
			if(m_augendHundred[m_currentTest] == 0 && m_augendTen[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = string.Empty;
			}
			// The hundreds digit slots sit two box widths left of the ones.
			m_whiteBox.transform.Find("AddendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2
			                                                                     ,m_whiteBox.transform.Find("AddendTenNum").position.y
			                                                                     ,0);
			m_whiteBox.transform.Find("AugendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2
			                                                                     ,m_whiteBox.transform.Find("AugendTenNum").position.y
			                                                                     ,0);

			m_whiteBox.transform.Find("AddendHundredNum").gameObject.SetActive(false);
			m_whiteBox.transform.Find("AugendHundredNum").gameObject.SetActive(false);
			
			// The hundreds placeholders are shown and placed on the hidden hundreds slots, as the
			// ones and tens were above.
			m_whiteBox.transform.Find("InputSubHundred").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputMinuHundred").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputSubHundred").position = m_whiteBox.transform.Find("AddendHundredNum").position;
			m_whiteBox.transform.Find("InputMinuHundred").position = m_whiteBox.transform.Find("AugendHundredNum").position;
			
			m_whiteBox.transform.Find("SumHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2
			                                                                  ,m_whiteBox.transform.Find("SumTenNum").position.y
			                                                                  ,0);
			m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = string.Empty;
			if(m_addendHundred[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = string.Empty;
			}
			if(m_augendHundred[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = string.Empty;
			}
		}
		else
		{
			// Above level 0 the numbers are written out at once from the problem arrays, and the
			// child starts straight with the flower pickers.
			m_whiteBox.transform.Find("AddendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x
			                                                                 ,-2.45f + m_YellowBoxSizeX * 3.6f
			                                                                 ,0);
			m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text = m_addendOne[m_currentTest].ToString();
			m_whiteBox.transform.Find("AugendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x
			                                                                 ,-2.45f + m_YellowBoxSizeX * 1.8f
			                                                                 ,0);
			m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text = m_augendOne[m_currentTest].ToString();
			m_whiteBox.transform.Find("AddendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX
			                                                                 ,m_whiteBox.transform.Find("AddendOneNum").position.y
			                                                                 ,0);
			m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = m_addendTen[m_currentTest].ToString();
			m_whiteBox.transform.Find("AugendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX
			                                                                 ,m_whiteBox.transform.Find("AugendOneNum").position.y
			                                                                 ,0);
			m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = m_augendTen[m_currentTest].ToString();
			m_whiteBox.transform.Find("SumTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX
			                                                              ,m_whiteBox.transform.Find("SumOneNum").position.y
			                                                              ,0);
			m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = string.Empty;
			if(m_addendHundred[m_currentTest] == 0 && m_addendTen[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = string.Empty;
			}
			if(m_augendHundred[m_currentTest] == 0 && m_augendTen[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = string.Empty;
			}
			m_whiteBox.transform.Find("AddendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2
			                                                                     ,m_whiteBox.transform.Find("AddendTenNum").position.y
			                                                                     ,0);
			m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = m_addendHundred[m_currentTest].ToString();
			m_whiteBox.transform.Find("AugendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2
			                                                                     ,m_whiteBox.transform.Find("AugendTenNum").position.y
			                                                                     ,0);
			m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = m_augendHundred[m_currentTest].ToString();
			m_whiteBox.transform.Find("SumHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2
			                                                                  ,m_whiteBox.transform.Find("SumTenNum").position.y
			                                                                  ,0);
			m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = string.Empty;
			if(m_addendHundred[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = string.Empty;
			}
			if(m_augendHundred[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = string.Empty;
			}
		}
		
		// The answer input boxes are stacked on the answer digits, so a typed digit appears inside
		// its box.
		m_whiteBox.transform.Find("InputBoxOne").position = m_whiteBox.transform.Find("SumOneNum").position;
		m_whiteBox.transform.Find("InputBoxTen").position = m_whiteBox.transform.Find("SumTenNum").position;
		m_whiteBox.transform.Find("InputBoxHundred").position = m_whiteBox.transform.Find("SumHundredNum").position;
		
		// The written minus sign goes one box width left of the bottom hundreds digit, on the same
		// row.
		m_whiteBox.transform.Find("SubSign").position = new Vector3(m_whiteBox.transform.Find("AugendHundredNum").position.x - m_YellowBoxSizeX
		                                                            ,m_whiteBox.transform.Find("AugendHundredNum").position.y
		                                                            ,0);
		
		// The answer keypad starts hidden. ShowNumButton shows it when a column has been judged
		// and its digit is due.
		m_whiteBox.transform.Find("ButtonBoxDown").localPosition = new Vector3(0
		                                                                       ,-3.95f,0);
		m_whiteBox.transform.Find("ButtonBoxDown").gameObject.SetActive(false);
		// New column objects are made on every build, because the old ones were destroyed with
		// their parent.
		m_hundred = Instantiate( m_hundredPrefab );
		
		m_ten = Instantiate( m_tenPrefab );
		
		m_one = Instantiate( m_onePrefab  );
		// The ones picker starts visible. Level 0 switches it off further down until both numbers
		// have been typed.
		m_one.transform.Find("Up").gameObject.SetActive(true);
		m_one.transform.Find("Down").gameObject.SetActive(true);
		m_one.transform.Find("Zero").gameObject.SetActive(true);
		m_one.transform.Find("Flower").gameObject.SetActive(true);
		// The column sizes are measured only once, on the first build. m_oX stays non-zero
		// afterwards, so later rebuilds reuse the cached sizes. MoveComposeFloaer remeasures m_oX
		// and m_oY.
		if(m_oX == 0)
		{
			// Sizes are taken from the freshly spawned columns, before they are moved or parented.
			m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
			m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
			m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
			m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
			m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
			m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		}
		// The hundreds column starts at the white box's left half-width. The tens and ones columns
		// are laid edge to edge to its right, using their half-widths.
		m_hundred.transform.position = new Vector3(-m_whiteBox.GetComponent<Renderer>().bounds.size.x/2
		                                           ,-0.85f
		                                           ,0);
		m_ten.transform.position = new Vector3(m_hundred.transform.position.x + m_hX/2 + m_tX/2
		                                       ,-0.85f
		                                       ,0);
		m_one.transform.position = new Vector3(m_ten.transform.position.x + m_tX/2 + m_oX/2
		                                       ,-0.85f
		                                       ,0);
		// The columns are parented before the group shift below, so that shift moves them too.
		m_hundred.transform.SetParent(m_fixedParent.transform);
		m_ten.transform.SetParent(m_fixedParent.transform);
		m_one.transform.SetParent(m_fixedParent.transform);

		// The line, sign and tips are instantiated here and parented to m_fixedParent further
		// down, after their positions are set.
		m_line = Instantiate( m_linePrefab );
		m_subSign = Instantiate( m_addPrefab );
		
		m_tips = Instantiate( m_tipsPrefab );
		
		// Y halfway across the gap between the bottom edge of the upper ones area and the top edge
		// of the lower one. The line and the minus sign are placed on this y.
		float tempOneDownY = m_one.transform.Find( "TransparentUp" ).position.y - m_oY/2 
			- ( m_one.transform.Find( "TransparentUp" ).position.y - m_one.transform.Find( "TransparentDown" ).position.y - m_oY/2
				- m_one.transform.Find( "TransparentDown" ).GetComponent<Renderer>().bounds.size.y/2 ) /2;

		// Shifts the whole group left by half the tens width plus half the ones width, so the
		// digits line up with the flowers. ShowFlowerButton uses the same offset.
		m_fixedParent.transform.position = new Vector3( -m_tX/2 - m_oX/2
		                                               ,0
		                                               ,0);
		// A fixed stretch for the rule line, independent of the column sizes.
		m_line.transform.localScale = new Vector3( 2.4f, 1, 1 );
		// The flower-side minus sign goes 0.3 left of the hundreds column's left edge and one unit
		// above the line.
		m_subSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX/2 - 0.3f
		                                           ,tempOneDownY + 1
		                                           ,0);

		// The line's x is the right edge of the already shifted ones column.
		m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX/2
		                                        ,tempOneDownY
		                                        ,0);
		// These pieces are parented after the group shift. SetParent keeps world positions, so
		// they stay where they were just placed.
		m_line.transform.SetParent(m_fixedParent.transform);
		m_subSign.transform.SetParent(m_fixedParent.transform);
		m_tips.transform.SetParent(m_fixedParent.transform);
		m_tips.SetActive(false);

		// The borrow buttons get their collider and mouse component at run time so that
		// MouseActions receives their events. Their names are fixed because MouseActions, MoveNum
		// and MoveComposeFloaer recognise the sender by name.
		m_composeTen = Instantiate( m_composeTenPrefab );
		m_composeTen.name = "ComposeTen";
		m_composeTen.AddComponent<BoxCollider2D>();
		m_composeTen.AddComponent<OnMouseAction>();
		// The borrow button is centred on the left edge of its column, 0.1 above the upper area.
		m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX/2	
		                                              ,m_one.transform.Find( "TransparentUp" ).position.y + m_oY/2 + m_composeTen.GetComponent<Renderer>().bounds.size.y/2 + 0.1f
		                                              ,0);
		m_composeTen.transform.SetParent(m_fixedParent.transform);
		// ComposeHundred is centred on the left edge of the tens column, 0.1 above its upper area.
		// It starts hidden, and levels above 0 enable it further down.
		m_composeHundred = Instantiate( m_composeHundredPrefab );
		m_composeHundred.name = "ComposeHundred";
		m_composeHundred.AddComponent<BoxCollider2D>();
		m_composeHundred.AddComponent<OnMouseAction>();
		m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - m_tX/2
		                                                  ,m_ten.transform.Find( "TransparentUp" ).position.y + m_tY/2 + m_composeHundred.GetComponent<Renderer>().bounds.size.y/2 + 0.1f
		                                                  ,0);
		m_composeHundred.transform.SetParent(m_fixedParent.transform);
		m_composeHundred.SetActive(false);
		// ComposeThousand is placed over the left edge of the hundreds column and stays hidden.
		m_composeThousand = Instantiate(m_composeThousandPrefab);
		m_composeThousand.name = "ComposeThousand";
		m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - m_hX/2
		                                                   ,m_hundred.transform.Find( "TransparentUp" ).position.y + m_hY/2 + m_composeThousand.GetComponent<Renderer>().bounds.size.y/2 + 0.1f
		                                                   ,0);
		m_composeThousand.transform.SetParent(m_fixedParent.transform);
		m_composeThousand.SetActive(false);
		
		// On level 0 the flower pickers are hidden and the "Top" digit hints shown until the
		// numbers have been typed.
		if(m_currentLevel == 0)
		{
			m_composeHundred.SetActive(false);
			m_composeTen.SetActive(false);
			m_one.transform.Find("Up").gameObject.SetActive(false);
			m_one.transform.Find("Down").gameObject.SetActive(false);
			m_one.transform.Find("OneTop").gameObject.SetActive(true);
			m_one.transform.Find("OneTop").Find("Bg").gameObject.SetActive(true);
			m_ten.transform.Find("TenTop").gameObject.SetActive(true);
			m_hundred.transform.Find("HundredTop").gameObject.SetActive(true);
		}
		// A new root for this problem's flowers, because NewTest destroyed the previous one.
		m_removeParent = new GameObject("RemoveObj");
		GameObject tempPetal;
		// Top-number ones petals are laid out five to a row: i/5 is the row and i%5 the column.
		// For example, petal 7 goes to row 1, column 2.
		for(int i = 0;i < m_addendOne[m_currentTest];i++)
		{
			tempPetal = Instantiate(m_petalPrefab);
			// For petal 7 the row is 1 and the column is 2. Its y is therefore one step of m_oY/8
			// below the first petal, and its x is two steps of m_oX/6, that is m_oX/3, to the
			// right.
			float addedY = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY/2 
				- m_oY/2/2/2 - m_oY/2/2/2 * (i/5)
					- tempPetal.GetComponent<Renderer>().bounds.size.y / 2;
			float addedX = m_one.transform.Find("TransparentUp").position.x - m_oX/2
				+ m_oX/2/2/1.5f * (i%5)
					+ tempPetal.GetComponent<Renderer>().bounds.size.x / 2;
			tempPetal.transform.position = new Vector3(addedX
			                                           ,addedY
			                                           ,0);
			// Only the child named by this problem's colour is switched on, so every petal of the
			// problem shows the same colour.
			tempPetal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendOneArray.Add(tempPetal);
			tempPetal.transform.SetParent(m_removeParent.transform);
		}
		// Bottom-number petals use the same grid, but start from the centre of the upper area
		// instead of its top edge, so they sit lower.
		for(int i = 0;i < m_augendOne[m_currentTest];i++)
		{
			// The bottom petals drop the m_oY/2 term, so their first row starts half an area
			// height below the top row's first row.
			tempPetal = Instantiate(m_petalPrefab);
			float addedY = m_one.transform.Find("TransparentUp").position.y + 0.3f
				- m_oY/2/2/2 - m_oY/2/2/2 * (i/5)
					- tempPetal.GetComponent<Renderer>().bounds.size.y / 2;
			float addedX = m_one.transform.Find("TransparentUp").position.x - m_oX/2
				+ m_oX/2/2/1.5f * (i%5)
					+ tempPetal.GetComponent<Renderer>().bounds.size.x / 2;
			tempPetal.transform.position = new Vector3(addedX 
			                                           ,addedY
			                                           ,0);
			tempPetal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendOneArray.Add(tempPetal);
			tempPetal.transform.SetParent(m_removeParent.transform);
		}
		// Ten-flowers and hundred-bundles are laid out three to a row.
		for(int i = 0;i < m_addendTen[m_currentTest];i++)
		{
			// Each column of the ten-flower grid is m_tX/3 - 0.15 wide and each row is m_tY/6 -
			// 0.15 high. The first flower is offset by half a step plus 0.15. Flower 4 lands in
			// row 1, column 1.
			tempPetal = Instantiate(m_flowerPrefab);
			float addedY = m_ten.transform.Find("TransparentUp").position.y + m_tY/2
				- (m_tY/2/3/2 + 0.15f) - (m_tY/2/3 - 0.15f) * (i/3);
			float addedX = m_ten.transform.Find("TransparentUp").position.x - m_tX/2
				+ (m_tX/3/2 + 0.15f) + (m_tX/3 - 0.15f) * (i%3);
			tempPetal.transform.position = new Vector3(addedX
			                                           ,addedY
			                                           ,0);
			
			tempPetal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendTenArray.Add(tempPetal);
			tempPetal.transform.SetParent(m_removeParent.transform);
		}
		// The bottom tens start at the centre of the upper area instead of its top edge, half an
		// area height lower than the top tens.
		for(int i = 0;i < m_augendTen[m_currentTest];i++)
		{
			tempPetal = Instantiate(m_flowerPrefab);
			float addedY = m_ten.transform.Find("TransparentUp").position.y
				- (m_tY/2/3/2 + 0.15f) - (m_tY/2/3 - 0.15f) * (i/3);
			float addedX = m_ten.transform.Find("TransparentUp").position.x - m_tX/2
				+ (m_tX/3/2 + 0.15f) + (m_tX/3 - 0.15f) * (i%3);
			tempPetal.transform.position = new Vector3(addedX
			                                           ,addedY
			                                           ,0);
			tempPetal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendTenArray.Add(tempPetal);
			tempPetal.transform.SetParent(m_removeParent.transform);
		}
		// Hundred-bundles use the same three-wide grid, sized from m_hX and m_hY.
		for(int i = 0;i < m_addendHundred[m_currentTest];i++)
		{
			tempPetal = Instantiate(m_flowerBindPrefab);
			float addedY = m_hundred.transform.Find("TransparentUp").position.y + m_hY/2
				- (m_hY/2/3/2 + 0.15f) - (m_hY/2/3 - 0.15f) * (i/3);
			float addedX = m_hundred.transform.Find("TransparentUp").position.x - m_hX/2
				+ (m_hX/3/2 + 0.15f) + (m_hX/3 - 0.15f) * (i%3);
			tempPetal.transform.position = new Vector3(addedX
			                                           ,addedY
			                                           ,0);
			tempPetal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendHundredArray.Add(tempPetal);
			tempPetal.transform.SetParent(m_removeParent.transform);
		}
		for(int i = 0;i < m_augendHundred[m_currentTest];i++)
		{
			tempPetal = Instantiate(m_flowerBindPrefab);
			float addedY = m_hundred.transform.Find("TransparentUp").position.y
				- (m_hY/2/3/2 + 0.15f) - (m_hY/2/3 - 0.15f) * (i/3);
			float addedX = m_hundred.transform.Find("TransparentUp").position.x - m_hX/2
				+ (m_hX/3/2 + 0.15f) + (m_hX/3 - 0.15f) * (i%3);
			tempPetal.transform.position = new Vector3(addedX
			                                           ,addedY
			                                           ,0);
			tempPetal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendHundredArray.Add(tempPetal);
			tempPetal.transform.SetParent(m_removeParent.transform);
		}
		
		// The hundreds borrow button is enabled from the start on every level except 0.
		if(m_currentLevel != 0)
		{
			// On level 0 ComposeHundred stays hidden here. JudgeInputNun shows it together with
			// the other pickers after the sixth correct digit.
			m_composeHundred.SetActive(true);
		}
		// On level 0 the ones picker stays unclickable, with its colliders off, until
		// JudgeInputNun re-enables it after the sixth digit.
		if(m_currentLevel == 0)
		{
			// The Zero button is hidden and its collider is turned off, so it cannot be pressed
			// even if something shows it.
			m_one.transform.Find("Zero").gameObject.SetActive(false);
			m_one.transform.Find("Zero").GetComponent<BoxCollider2D>().enabled = false;

			m_one.transform.Find("Flower").gameObject.SetActive(false);
			for(int i = 1;i < 10;i++)
			{
				// Picker flowers 1 to 9 lose their active PolygonCollider2D. JudgeInputNun turns
				// the same nine back on after the typing stage.
				m_one.transform.Find("Flower").Find(i.ToString()).GetComponent<PolygonCollider2D>().enabled = false;
			}
		}
		// The white box joins the group after the shift. SetParent keeps world position, so the
		// shift does not move it, but it does rise with m_fixedParent in the end animations and is
		// destroyed with it.
		m_whiteBox.transform.SetParent(m_fixedParent.transform);
		// Both column state fields are reset, so the ones column is the one open and the badge
		// shows full counts.
		m_clickNum = 0;
		m_clickComposeButton = false;
		
		// Stands the player on top of the walking path.
		p_player.transform.localScale = new Vector3(0.7f,0.7f,1);
		// The player's y is the top edge of the walking path. Its x is kept from wherever the last
		// problem left it.
		p_player.transform.position = new Vector3(p_player.transform.position.x
		                                         ,m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y
		                                         ,0);
	}
	
	// All mouse events come through here
	protected override void MouseActions( GameObject sender, string eventString )
	{
		
		// This check runs before base.MouseActions, so during a borrow animation even the base
		// buttons do nothing.
		if(m_duringAnimation)
		{
			// Everything is dropped while a borrow is animating, including redo and the base
			// buttons.
			return;
		}
		if(m_controlRodo)
		{
			// While the lock is set, only these three base buttons are swallowed. Any other
			// sender, redo included, still reaches the base handler.
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}
		// Handle base section mouse events if any
		base.MouseActions( sender, eventString );
		
		// p_blocked is read after the base handler has run, so base buttons are always handled
		// before this class's own buttons.
		if( p_blocked )
			return;
		
		// Handle redo button
		if( sender == p_redo && eventString == "down" )
		{
		   // Redo is ignored while the lock is set, so the scene is never rebuilt in the middle of
		   // a judgement.
		   if(!m_controlRodo)
			RedoCurrentTest();
		}
		// Keypad digits: the bottom keypad is used on every level, and the top keypad only on
		// level 0. The digit value is the button's name.
		if( sender != p_iOSConfirmButton && ( sender.transform.parent.name == "ButtonBoxDown" || ( sender.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0 ) ) )
		{
			// On desktop, hovering a key lights its Enter child. Tablets light it on down instead.
			if(eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find( "Enter" ).gameObject.SetActive( true );
			}
			if( eventString == "exit" )
			{
				sender.transform.Find( "Enter" ).gameObject.SetActive( false );
				// On tablets an exit forgets the pressed key, so the following up enters nothing.
				if(ResourceManager.Instance.isTablet && m_iosObj == sender)
				{
					m_iosObj = null;
				}
			}
			// A tablet down only lights the key and remembers it. The digit is taken on the
			// matching up.
			if(ResourceManager.Instance.isTablet && eventString == "down")
			{
				sender.transform.Find( "Enter" ).gameObject.SetActive( true );
				m_iosObj = sender;
			}
			// The operator precedence groups this as (desktop and down) or (tablet and up with the
			// same button still pressed). An "exit" in between clears m_iosObj and cancels a
			// tablet press.
			if(!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)
			{
				// The lock stays set until JudgeInputNun accepts the digit or the problem ends.
				m_controlRodo = true;
				// The remembered key is cleared, so a second up cannot enter the digit twice.
				if(ResourceManager.Instance.isTablet)
				{
					m_iosObj = null;
				}
				sender.transform.Find( "Enter" ).gameObject.SetActive( false );
				if(m_currentLevel == 0)
				{
					// On level 0 answer-keypad presses also increment this counter. From 7 upward
					// no entry step matches, so only the answer part of JudgeInputNun acts on
					// them.
					m_TempNum++;
				}
				JudgeInputNun(sender);
			}
			// Keypad presses stop here, so a key is never treated as a borrow or a count button.
			return;
		}
		// Borrow buttons: the compose buttons over the columns and the borrow backgrounds on the
		// written sum.
		if( sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand 
		   || sender == m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject 
		   || sender == m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject )
		{
			// Borrow buttons follow the same hover and tablet press rules as the keypad keys.
			if(eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find( "Enter" ).gameObject.SetActive( true );
			}
			
			if(eventString == "exit")
			{
				sender.transform.Find( "Enter" ).gameObject.SetActive( false );
				// The remembered object is only cleared when the exit comes from that same object.
				if(ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}
			
			// On tablets, a flower count that was previewed but not yet confirmed is undone first.
			// Each previewed flower is greyed back out, the tips are hidden and the confirm button
			// is withdrawn.
			if(ResourceManager.Instance.isTablet && eventString == "down")
			{
				// Only a tablet sets m_clickObj. Desktop previews are undone on exit instead, so
				// this block has no desktop case.
				if(m_clickObj)
				{
					// Zero counts as 0, so the reset loop below does nothing and only the badge
					// and highlights are cleared.
					int shijian = 0;
					if(m_clickObj.name == "Zero")
					{
						shijian = 0;
					}
					else
					{
						shijian = int.Parse(m_clickObj.name);
					}
					// Flowers 1 up to the previewed count are reset. Ones and tens flowers
					// (m_clickNum < 2) hide their colour child, while hundreds flowers swap back
					// to the plain bundle sprite. The nursery overlays for 10 and 20 are hidden
					// too.
					for(int i = 1;i <= shijian;i++)
					{
						if(m_clickNum < 2)
						{
							// The colour child is hidden, which leaves the grey picker flower.
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else
						{
							// Hundreds picker entries are plain sprites, so the grey bundle sprite
							// from the prefab is put back.
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							// The Nursery overlays are optional children. The Find check skips
							// pickers that do not have them.
							if(i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
							{
								m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
							}
							if(i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
							{
								m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
							}
						}
					}
					// The badge and all three Zero highlights are cleared, because the preview
					// could have been in any column.
					m_tips.SetActive(false);
					m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
					ChangeiOSConfirmButton( false );
				}
				// The pressed borrow button is lit and remembered for the matching up event.
				sender.transform.Find( "Enter" ).gameObject.SetActive( true );
				m_iosObj = sender;
			}
			if(!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)
			{
				// This lock is set before any branch below. ControlRodo clears it after a borrow,
				// and NewTest clears it after an empty-column failure.
				m_duringAnimation = true;
				if(ResourceManager.Instance.isTablet)
				{
					m_iosObj = null;
				}
				// The pressed borrow button is hidden so it cannot be used again. The "Zero" check
				// guards the shared code path.
				if(sender.name != "Zero")
				{
					sender.transform.Find( "Enter" ).gameObject.SetActive( false );
					sender.SetActive( false );
					// From now on the count badge shows counts modulo 10, until ShowFlowerButton
					// resets this flag.
					m_clickComposeButton = true;
				}
				// Ten-to-one borrow. The compose button and the written borrow background do the
				// same thing, so pressing one hides the other.
				if( sender.name == "ComposeTen" || sender.name == "TenToOneBorrowBg")
				{
					m_controlRodo = true;
					// The other control for the same borrow is hidden as well, so the borrow
					// cannot be started twice.
					if(sender.name == "ComposeTen")
					{
						m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(false);
					}
					else
					{
						m_composeTen.SetActive(false);
					}
					// Moves the last tens flower to the ones column. MoveComposeFloaer then breaks
					// it into ten petals, while the written tens digit is struck through and its
					// "1" flies over.
					if(m_addendTenArray.Count != 0)
					{
						// The last top ten-flower flies to the ones column, to twice the
						// TransparentUp y, over 0.5 s. MoveComposeFloaer receives the sender name
						// so it knows which column lent.
						iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count-1]
						              ,iTween.Hash( "x", m_one.transform.Find("TransparentUp").position.x
						                           ,"y", m_one.transform.Find("TransparentUp").position.y * 2
						                           ,"easeType", "linear"
						                           ,"time", 0.5f
						                           ,"oncomplete","MoveComposeFloaer"
						                           ,"oncompletetarget",gameObject
						                           ,"oncompleteparams",sender.name) );
						// The written tens digit is struck through, and its MoveText is shown to
						// carry the borrowed one across.
						m_whiteBox.transform.Find("AddendTenNum").transform.Find("RedLine").gameObject.SetActive(true);
						m_whiteBox.transform.Find("AddendTenNum").transform.Find("MoveText").gameObject.SetActive(true);

						iTween.MoveTo(m_whiteBox.transform.Find("AddendTenNum").transform.Find("MoveText").gameObject
				              			,iTween.Hash( "y", m_whiteBox.transform.Find("AddendTenNum").position.y + 1
				                           			,"time", 0.5f
				                           			,"easeType", "linear"
				                           			,"oncomplete","MoveNum"
				                           			,"oncompletetarget",gameObject
				                           			,"oncompleteparams",sender.name) );
					}
					else
					{
						// With no tens to lend, both borrow buttons are shown again with their
						// colliders off. They are visible but unclickable, and ComposeTen becomes
						// the error object in TenFlowerIsZero.
						m_composeTen.SetActive(true);
						m_composeHundred.SetActive(true);
						m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
						m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
						// The warning overlay appears above the tens column. Its FlowerIsZero
						// child starts 0.5 to the right and slides back into place before
						// TenFlowerIsZero runs.
						m_flowerIsZero = Instantiate(m_flowerIsZeroPrefab);
						m_flowerIsZero.transform.position = new Vector3(m_ten.transform.Find("TransparentUp").position.x
						                                                ,m_ten.transform.Find("TransparentUp").position.y * 2 - 0.5f
						                                                ,0);
						
						m_flowerIsZero.transform.Find("FlowerIsZero").position = new Vector3(m_ten.transform.Find("TransparentUp").position.x + 0.5f
						                                                                    ,m_ten.transform.Find("TransparentUp").position.y * 2
						                                                                    ,0);
						iTween.MoveTo(m_flowerIsZero.transform.Find("FlowerIsZero").gameObject
						              ,iTween.Hash("x",m_ten.transform.Find("TransparentUp").position.x
						                           ,"y",m_ten.transform.Find("TransparentUp").position.y * 2 - 0.5f
						                           ,"easeType", "linear"
						                           ,"time", 0.5f
						                           ,"oncomplete","TenFlowerIsZero"
						                           ,"oncompletetarget",gameObject));
					}
				}
				else if( sender.name == "ComposeHundred" || sender.name == "HundredToTenBorrowBg")
				{
					// A hundreds-to-tens borrow is allowed only once per problem.
					if(!m_clickFlag1)
					{
						// The lock and the once-only flag are both set before the animation
						// starts, so a second press cannot get through.
						m_controlRodo = true;
						m_clickFlag1 = true;
						if(sender.name == "ComposeHundred")
						{
							m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(false);
						}
						else
						{
							m_composeHundred.SetActive(false);
						}
						// The lent bundle is always the last one in the list, the same rule the
						// tens borrow uses.
						if(m_addendHundredArray.Count != 0)
						{
							// The last hundred-bundle flies to the tens column, where
							// MoveComposeFloaer breaks it into ten flowers.
							iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count-1]
							              ,iTween.Hash( "x", m_ten.transform.Find("TransparentUp").position.x
							                           ,"y", m_ten.transform.Find("TransparentUp").position.y * 2
							                           ,"easeType", "linear"
							                           ,"time", 0.5f
							                           ,"oncomplete","MoveComposeFloaer"
							                           ,"oncompletetarget",gameObject
							                           ,"oncompleteparams",sender.name) );
							// The written hundreds digit is struck through, and its MoveText is
							// shown.
							m_whiteBox.transform.Find("AddendHundredNum").transform.Find("RedLine").gameObject.SetActive(true);
							m_whiteBox.transform.Find("AddendHundredNum").transform.Find("MoveText").gameObject.SetActive(true);

							// Marks that the tens digit has received a borrowed hundred, so
							// MoveNum writes tens+10-1 instead of tens-1 when the tens later lend
							// to the ones.
							m_whiteBox.transform.Find("AddendTenNum").transform.Find("ShowMoveText").GetComponent<TextMesh>().text = 1.ToString();

							iTween.MoveTo(m_whiteBox.transform.Find("AddendHundredNum").transform.Find("MoveText").gameObject
					              			,iTween.Hash( "y", m_whiteBox.transform.Find("AddendHundredNum").position.y + 1
					                           			,"time", 0.5f
					                           			,"easeType", "linear"
					                           			,"oncomplete","MoveNum"
					                           			,"oncompletetarget",gameObject
					                           			,"oncompleteparams",sender.name) );
						}
						else
						{
							// With no hundreds to lend, ComposeHundred is shown again with its
							// collider off. HundredFlowerIsZero later adds it to the error objects
							// that drop.
							m_composeHundred.SetActive(true);
							m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
							// The hundreds overlay starts above the hundreds column, and its child
							// slides in from 0.5 right and 0.5 up.
							m_hundredFlowerIsZero = Instantiate(m_hundredFlowerIsZeroPrefab);
							m_hundredFlowerIsZero.transform.position = new Vector3(m_hundred.transform.Find("TransparentUp").position.x
							                                                       ,m_hundred.transform.Find("TransparentUp").position.y * 2
							                                                       ,0);
							
							m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").position = new Vector3(m_hundred.transform.Find("TransparentUp").position.x + 0.5f
							                                                                                  ,m_hundred.transform.Find("TransparentUp").position.y * 2 + 0.5f
							                                                                                  ,0);
							
							iTween.MoveTo(m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").gameObject
							              ,iTween.Hash("x",m_hundred.transform.Find("TransparentUp").position.x
							                           ,"y",m_hundred.transform.Find("TransparentUp").position.y * 2
							                           ,"easeType", "linear"
							                           ,"time", 0.5f
							                           ,"oncomplete","HundredFlowerIsZero"
							                           ,"oncompletetarget",gameObject));
						}
					}
				}
			}
		}
		else if( sender.name == "Zero" || ( sender == p_iOSConfirmButton && m_clickObj && m_clickObj.name == "Zero" ) )
		{
			// The tablet confirm button can also reach this branch, but it never previews. Only a
			// real Zero button lights up and shows the badge.
			if(eventString == "enter" && sender != p_iOSConfirmButton)
			{
				// Any earlier preview, in any column, is undone first, so only one count is
				// coloured at a time.
				if(m_clickObj)
				{
					int shijian = 0;
					if(m_clickObj.name == "Zero")
					{
						shijian = 0;
					}
					else
					{
						shijian = int.Parse(m_clickObj.name);
					}
					for(int i = 1;i <= shijian;i++)
					{
						if(m_clickNum < 2)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else
						{
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							if(i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
							{
								m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
							}
							if(i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
							{
								m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
							}
						}
					}
					m_tips.SetActive(false);
					m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
				}
				// The Zero button's Enter child is its highlight.
				sender.transform.Find( "Enter" ).gameObject.SetActive( true );
				// The tips badge is placed at the top-left corner of the lower area of the column
				// being answered.
				if(m_clickNum == 0) 
				{
					// The left edge plus half the badge width, and the top edge minus half the
					// badge height, put the badge in the corner of the lower area.
					m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x 
					                                        - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x/2
					                                        + m_tips.GetComponent<Renderer>().bounds.size.x/2
					                                        ,m_one.transform.Find("TransparentDown").position.y 
					                                        + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y/2
					                                        - m_tips.GetComponent<Renderer>().bounds.size.y/2);
				}
				if(m_clickNum == 1)
				{
					m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x 
					                                        - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x/2
					                                        + m_tips.GetComponent<Renderer>().bounds.size.x/2
					                                        ,m_ten.transform.Find("TransparentDown").position.y 
					                                        + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y/2
					                                        -m_tips.GetComponent<Renderer>().bounds.size.y/2);
				}
				if(m_clickNum == 2)
				{
					m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x 
					                                        - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x/2
					                                        + m_tips.GetComponent<Renderer>().bounds.size.x/2
					                                        ,m_hundred.transform.Find("TransparentDown").position.y 
					                                        + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y/2
					                                        - m_tips.GetComponent<Renderer>().bounds.size.y/2);
				}
				// A Zero preview always shows 0 on the badge, whether or not a borrow happened.
				m_tips.SetActive(true);
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 0.ToString();
				// On tablets the preview waits for the confirm button. The Zero button is
				// remembered through m_clickObj for that press.
				if(ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton( true );
					m_clickObj = sender;
				}
			}
			// On desktop a preview lasts only while the pointer is over the button.
			if(eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find( "Enter" ).gameObject.SetActive( false );
				m_tips.SetActive(false);
			}
			// Committing a zero. On tablets, sender is swapped for the remembered Zero button, so
			// the rest of the block handles the same object either way.
			if(!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "down" 
			  && sender == p_iOSConfirmButton && m_clickObj)
			{
				// On tablets the confirm press is swapped for the remembered Zero button before
				// any work is done.
				if(ResourceManager.Instance.isTablet)
				{
					sender = m_clickObj;
					m_clickObj = null;
					ChangeiOSConfirmButton( false );
				}
				// Moving to the next column. The value after incrementing selects which column's
				// judge runs below.
				m_clickNum++;  
				// Removing the collider and the mouse component makes this Zero button dead for
				// the rest of the problem.
				Destroy(sender.GetComponent<BoxCollider2D>());
				// Both input components of the Zero button are destroyed rather than disabled, so
				// nothing brings it back within the problem.
				Destroy(sender.GetComponent<OnMouseAction>());
				// Once a column is committed, both borrow routes close. ShowFlowerButton reopens
				// only what the next column needs.
				m_composeTen.SetActive(false);
				m_composeHundred.SetActive(false);
				m_tips.SetActive(false);
				// The Zero button itself is hidden along with its badge.
				sender.SetActive(false);
				// The lock stays set until ShowNumButton or the failure path releases it.
				m_controlRodo = true;
				m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(false);
				m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(false);
				// The picker of the column just committed is hidden: ones when the counter is 1,
				// tens when it is 2, and hundreds otherwise.
				if(m_clickNum == 1)
				{
					m_one.transform.Find("Flower").gameObject.SetActive(false);
					m_one.transform.Find("Zero").gameObject.SetActive(false);
				}
				else if(m_clickNum == 2)
				{
					m_ten.transform.Find("Flower").gameObject.SetActive(false);
					m_ten.transform.Find("Zero").gameObject.SetActive(false);
				}
				else
				{
					m_hundred.transform.Find("Flower").gameObject.SetActive(false);
					m_hundred.transform.Find("Zero").gameObject.SetActive(false);
				}
				// Committing zero leaves m_clickFlowerArray empty, so the judgement compares the
				// real difference with 0.
				if(m_clickNum == 1)
				{
					ClickOneJudge();
				}
				else if(m_clickNum == 2)
				{
					ClickTenJudge();
				}
				else
				{
					ClickHundredJudge();
				}
			}
		}
		else
		{
			// Flower-count buttons are named "1" to "20". Any other sender is ignored. Tablet
			// confirm presses skip the name check, because sender becomes m_clickObj further down.
			if(!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
			{
				// Scans the names 1 to 20. Any sender with another name ends MouseActions here
				// without further effect.
				bool flag = false;
				for(int i = 1;i <= 20;i++)
				{
					if(i.ToString() == sender.name)
					{
						flag = true;
					}
				}
				if(flag == false)
				{
					return;
				}
				// The badge is placed for the answered column on every event from a count button,
				// before the event type is checked.
				if(m_clickNum == 0) 
				{
					m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x 
					                                        - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x/2
					                                        + m_tips.GetComponent<Renderer>().bounds.size.x/2
					                                        ,m_one.transform.Find("TransparentDown").position.y 
					                                        + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y/2
					                                        - m_tips.GetComponent<Renderer>().bounds.size.y/2);
				}
				if(m_clickNum == 1)
				{
					m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x 
					                                        - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x/2
					                                        + m_tips.GetComponent<Renderer>().bounds.size.x/2
					                                        ,m_ten.transform.Find("TransparentDown").position.y 
					                                        + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y/2
					                                        -m_tips.GetComponent<Renderer>().bounds.size.y/2);
				}
				if(m_clickNum == 2)
				{
					m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x 
					                                        - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x/2
					                                        + m_tips.GetComponent<Renderer>().bounds.size.x/2
					                                        ,m_hundred.transform.Find("TransparentDown").position.y 
					                                        + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y/2
					                                        - m_tips.GetComponent<Renderer>().bounds.size.y/2);
				}
			}
			// An enter event from a count button previews that count in its column.
			if(eventString == "enter" && sender != p_iOSConfirmButton)
			{
				// Any earlier preview is undone first, exactly as in the Zero branch.
				if(m_clickObj)
				{
					int shijian = 0;
					if(m_clickObj.name == "Zero")
					{
						shijian = 0;
					}
					else
					{
						shijian = int.Parse(m_clickObj.name);
					}
					for(int i = 1;i <= shijian;i++)
					{
						if(m_clickNum < 2)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else
						{
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							if(i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
							{
								m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
							}
							if(i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
							{
								m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
							}
						}
					}
					m_tips.SetActive(false);
					m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
				}
				// Previews the chosen count by colouring flowers 1 to n. Hundreds (m_clickNum >=
				// 2) swap in the coloured bundle sprite and show the nursery overlay at 10 and 20.
				for(int i = 1;i <= int.Parse(sender.name);i++)
				{
					if(m_clickNum < 2)
					{
						sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					}
					else
					{
						sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
						if(i == 10 && sender.transform.parent.Find("Nursery1"))
						{
							sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
						}
						if(i == 20 && sender.transform.parent.Find("Nursery2"))
						{
							sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
						}
					}
				}
			   // The badge is shown after the flowers are coloured, and its text is set next.
			   m_tips.SetActive(true);
				// After a borrow, the tips show the count modulo 10. A multiple of ten shows "10"
				// instead of "0". For example, 13 shows "3" and 20 shows "10".
				if(m_clickComposeButton)
				{
					m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
					if(int.Parse(sender.name) % 10 == 0)
					{
						m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10";
					}
				}
				else
				{
					m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
				}
				// On tablets the preview is kept and must be confirmed with the confirm button.
				if(ResourceManager.Instance.isTablet)
				{
					m_clickObj = sender;
					ChangeiOSConfirmButton( true );
				}
			}
			// Leaving the button on desktop greys the same flowers again and hides the badge.
			if(eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				for(int i = 1;i <= int.Parse(sender.name);i++)
				{
					if(m_clickNum < 2)
					{
						sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
					}
					else
					{
						sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
						if(i < 10 && sender.transform.parent.Find("Nursery1"))
						{
							sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
						}
						if(i < 20 && sender.transform.parent.Find("Nursery2"))
						{
							sender.transform.parent.Find("Nursery2").gameObject.SetActive(false);
						}
					}
				}
				m_tips.SetActive(false);
			}
			// Committing a flower count. This branch mirrors the Zero branch, but also keeps the
			// chosen flowers.
			if(!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "down" 
			   && sender == p_iOSConfirmButton && m_clickObj)
			{
				// Tablets swap the confirm press for the remembered count button here as well.
				if(ResourceManager.Instance.isTablet)
				{
					sender = m_clickObj;
					m_clickObj = null;
					ChangeiOSConfirmButton( false );
				}
				m_tips.SetActive(false);
				m_composeTen.SetActive(false);
				m_composeHundred.SetActive(false);
				m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(false);
				m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(false);
				// The column counter moves on before the pickers are pruned, so every check below
				// sees the new value.
				m_clickNum++;
				// The sender's parent is the column's Flower group and its grandparent is the
				// column, so this reaches the column's Zero button.
				sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);
				// Only siblings "1" to "9" are handled here. Those above the chosen count are
				// destroyed, and the rest lose their input components and are collected in
				// m_clickFlowerArray. MoveOnePetals and its siblings compare this list's size with
				// the real difference.
				for(int i = 1;i < 10;i++)
				{
					// For a chosen count of 4, siblings 5 to 9 are destroyed and 1 to 4 are kept.
					if(i > int.Parse(sender.name))
					{
						Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
					}
					else
					{
						// Kept flowers lose OnMouseAction. Those without a BoxCollider2D also lose
						// their PolygonCollider2D, so they stop taking clicks.
						Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
						if(!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
						{
							Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
						}
						else
						{
							Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
						}
						// Siblings are added in name order, so list index i is picker flower i +
						// 1. That is the slot where the i-th surviving petal lands during the
						// judgement.
						m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
					}
				}
				// The chosen flowers are greyed out again, so the animation can fill them with the
				// real remaining flowers.
				for(int i = 0;i < m_clickFlowerArray.Count;i++)
				{
					// m_clickNum has already been incremented, so <= 2 here picks the same ones
					// and tens columns that < 2 picked in the preview code.
					if(m_clickNum <= 2)
					{
						m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
					}
					else
					{
						m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
					}
				}
				// The lock holds through the whole judgement animation.
				m_controlRodo = true;
				// Runs the judge for the column just committed: 1 for ones, 2 for tens, and
				// otherwise hundreds.
				if(m_clickNum == 1)
				{
					ClickOneJudge();
				}
				else if(m_clickNum == 2)
				{
					ClickTenJudge();
				}
				else
				{
					ClickHundredJudge();
				}
			}
		}
	}
	
	// Redo current test
	private void RedoCurrentTest()
	{
		// A redo counts as a wrong answer for this problem. The same m_currentTest is rebuilt.
		m_currentTestIsCorrect = false;
		// NewTest rebuilds the scene for the unchanged m_currentTest.
		NewTest();
	}
	
	// Start new test/redo current test
	protected override void NewTest()
	{
		// Everything built for the problem hangs under these two parents, so destroying them
		// clears the scene. The lists are then cleared so no entries point to destroyed objects.
		Destroy(m_fixedParent);
		// Destroy takes effect at the end of the frame, so the old objects still exist while
		// BuildSectionUI makes the new ones below.
		Destroy(m_removeParent);
		// The lists are cleared because they would otherwise keep pointing at the destroyed
		// objects.
		m_addendOneArray.Clear();
		m_addendTenArray.Clear();
		m_addendHundredArray.Clear();
		m_augendOneArray.Clear();
		m_augendTenArray.Clear();
		m_augendHundredArray.Clear();
		m_clickFlowerArray.Clear();
		m_moveFlowerArray.Clear();
		m_errorFlowerArray.Clear();
		// The once-per-problem hundreds borrow is allowed again.
		m_clickFlag1 = false;
		BuildSectionUI();
		
		// Inputs are unlocked only after the rebuild has finished.
		m_duringAnimation = false;
		// The typing step restarts at 0, so a redo on level 0 starts again from the top ones
		// digit.
		m_TempNum = 0;
		// Both locks are released only after the new scene exists.
		m_controlRodo = false;
	}
	
	
	// Update players on failture - do not update stars, beacomMiddle-x based on index of wrong tap.
	private void UpdatePlayerOnFailure()
	{
		// The beacon's x is taken from the first error object, and then replaced whenever an
		// object lies left of the one before it in the list. The base class then runs its own
		// failure handling.
		Vector3 tempVector = p_beaconMiddle.transform.position;
		// For error x values 2, -1 and 3 the beacon ends at -1. With an empty list the beacon
		// keeps its current x.
		for(int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			if(i == 0)
			{
				tempVector.x = m_errorFlowerArray[i].transform.position.x;
			}else if(m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i-1].transform.position.x)
			{
				tempVector.x = m_errorFlowerArray[i].transform.position.x;
			}
		}
		p_beaconMiddle.transform.position = tempVector;
		
		// The base failure handling runs after the beacon has been moved.
		base.UpdatePlayerOnFailure();                                  
	}
	
	private void Finish()
	{
		// Puts the player back at the left start, on top of the path. The base update calls then
		// move it.
		p_player.transform.position = new Vector3(-8.5f
		                                          ,m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y
		                                          ,0);
		if(m_currentTestIsCorrect)
		{
			// Only a correct problem moves the index on. A failed one leaves it, so the same
			// numbers come back.
			m_currentTest++;
			// Fraction of the session done. For example, after the third correct problem this is 3
			// / 7 ≈ 0.43.
			float progress = (float)( m_currentTest ) / ( m_maxTest );
			// After the seventh correct problem the progress is 7 / 7 = 1.
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess( progress );
			
		}
		else
		{
			// The local override moves the beacon before the base failure handling runs.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Releases both input locks one second after a borrow starts, which is roughly when its 0.5 s
	/// tweens have finished.
	/// </summary>
	IEnumerator ControlRodo()
	{
		// This coroutine is started at the end of MoveComposeFloaer, so the wait runs from the end
		// of the 0.5 s flight and outlasts the 0.5 s relayout.
		yield return new WaitForSeconds(1.0f);
		m_controlRodo = false;
		m_duringAnimation = false;
	}
	
	private void TenFlowerIsZero()
	{
		// The overlay has finished its slide and is removed.
		Destroy(m_flowerIsZero);
		// The disabled ComposeTen button becomes the object that drops to the path.
		m_errorFlowerArray.Add(m_composeTen);
		// A tween on the manager itself, with no target values, used only as a 0.5 s timer before
		// MoveErrorObject.
		iTween.MoveTo(gameObject
		              ,iTween.Hash("time",0.5f
		              ,"oncomplete","MoveErrorObject"
		              ,"oncompletetarget",gameObject));
	}
	
	private void HundredFlowerIsZero()
	{
		Destroy(m_hundredFlowerIsZero);
		// Likewise, the disabled ComposeHundred button becomes the dropped object.
		m_errorFlowerArray.Add(m_composeHundred);
		iTween.MoveTo(gameObject
		              ,iTween.Hash("time",0.5f
		              ,"oncomplete","MoveErrorObject"
		              ,"oncompletetarget",gameObject));
	}
	
	/// <summary>
	/// Called by iTween when the borrowed digit arrives. str is the name of the borrow button,
	/// which says which column lent.
	/// </summary>
	IEnumerator MoveNum(string str)
	{
		// str is compared with object names, so the compose button and the borrow background lead
		// into the same branch.
		if(str == m_composeTen.name || str == m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.name)
		{
			// The tens remainder is placed one unit above the tens digit.
			m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x , m_whiteBox.transform.Find("AddendTenNum").position.y + 1, 0);
			// When the tens digit has already received a hundred, the ones borrow leaves
			// tens+10-1. For example, a written 0 becomes 9. Otherwise it leaves tens-1, so 4
			// becomes 3.
			if(int.Parse(m_whiteBox.transform.Find("AddendTenNum").transform.Find("ShowMoveText").GetComponent<TextMesh>().text) == 1)
			{
				m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text) + 10 -1).ToString();
			}
			else
			{
				// With no earlier hundreds borrow, a written tens of 4 leaves 3.
				m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text) - 1).ToString();
			}
			// The moving 1 slides one unit right, toward the ones digit, while the remainder
			// appears.
			iTween.MoveTo(m_whiteBox.transform.Find("AddendTenNum").transform.Find("MoveText").gameObject
			              ,iTween.Hash( "x", m_whiteBox.transform.Find("AddendTenNum").position.x + 1
			                           ,"time", 0.5f
			                           ,"easeType", "linear"));
			// The short waits keep the remainder's appearance in step with the 0.5 s slide of the
			// moving "1".
			yield return new WaitForSeconds(0.05f);
			m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			// After the slide the moving 1 drops half a unit and is then hidden.
			iTween.MoveTo(m_whiteBox.transform.Find("AddendTenNum").transform.Find("MoveText").gameObject
			              ,iTween.Hash( "y", m_whiteBox.transform.Find("AddendTenNum").position.y + 0.5f
			                           ,"time", 0.5f
			                           ,"easeType", "linear"));
			yield return new WaitForSeconds(0.45f);
			m_whiteBox.transform.Find("AddendTenNum").transform.Find("MoveText").gameObject.SetActive(false);
			// The carried 1 reappears by the ones digit, 0.3 to its left and 0.5 above it.
			m_whiteBox.transform.Find("AddendOneNum").Find("MoveText").position = new Vector3(m_whiteBox.transform.Find("AddendOneNum").position.x - 0.3f
			                                                                , m_whiteBox.transform.Find("AddendOneNum").position.y + 0.5f
			                                                                , 0);
			m_whiteBox.transform.Find("AddendOneNum").Find("MoveText").gameObject.SetActive(true);
		}
		else if(str == m_composeHundred.name || str == m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.name)
		{
			m_whiteBox.transform.Find("AddendHundredNum").Find("Remainder").position = new Vector3(m_whiteBox.transform.Find("AddendHundredNum").position.x , m_whiteBox.transform.Find("AddendHundredNum").position.y + 1, 0);
			// The hundreds remainder is the written hundreds digit minus one, so 4 becomes 3.
			m_whiteBox.transform.Find("AddendHundredNum").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text) - 1).ToString();
			iTween.MoveTo(m_whiteBox.transform.Find("AddendHundredNum").transform.Find("MoveText").gameObject
			              ,iTween.Hash( "x", m_whiteBox.transform.Find("AddendHundredNum").position.x + 1
			                           ,"time", 0.5f
			                           ,"easeType", "linear"));
			yield return new WaitForSeconds(0.05f);
			m_whiteBox.transform.Find("AddendHundredNum").Find("Remainder").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(m_whiteBox.transform.Find("AddendHundredNum").transform.Find("MoveText").gameObject
			              ,iTween.Hash( "y", m_whiteBox.transform.Find("AddendHundredNum").position.y + 0.5f
			                           ,"time", 0.5f
			                           ,"easeType", "linear"));
			yield return new WaitForSeconds(0.45f);
			m_whiteBox.transform.Find("AddendHundredNum").transform.Find("MoveText").gameObject.SetActive(false);
			// The tens digit shows its borrowed 1 at the same offset the ones digit uses.
			m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x - 0.3f
			                                                                                 ,m_whiteBox.transform.Find("AddendTenNum").position.y + 0.5f
			                                                                                 ,0);
			m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").gameObject.SetActive(true);
			// After a hundreds borrow, the tens remainder is set to tens+10-1, ready for a later
			// ones borrow. For example, a written 0 becomes 9.
			m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text) + 10 -1).ToString();
		}
	}
	
	/// <summary>
	/// Runs when the borrowed flower reaches the next column. Ten replacement pieces are created,
	/// the borrowed original is hidden and dropped from its list, and the receiving column is
	/// relaid.
	/// </summary>
	private void MoveComposeFloaer(string str)
	{
		// The ones area is measured again before the new petals are laid out.
		m_oY = m_one.transform.Find( "TransparentUp" ).GetComponent<Renderer>().bounds.size.y;
		m_oX = m_one.transform.Find( "TransparentUp" ).GetComponent<Renderer>().bounds.size.x;		
		if(str == m_composeTen.name || str == m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.name)
		{
			// Ten petals are spawned for the ten that has just arrived.
			for(int i = 0;i < 10;i++)
			{
				GameObject tempPetal;
				tempPetal = Instantiate( m_petalPrefab );
				// The new petals start at the borrowed flower's Pos1 to Pos10 markers, so they
				// seem to fall out of the flower.
				tempPetal.transform.position = m_addendTenArray[m_addendTenArray.Count-1].transform.Find("Pos"+(i+1).ToString()).position;
				tempPetal.transform.eulerAngles = m_addendTenArray[m_addendTenArray.Count-1].transform.Find("Pos"+(i+1).ToString()).eulerAngles;
				tempPetal.transform.localScale = m_addendTenArray[m_addendTenArray.Count-1].transform.Find("Pos"+(i+1).ToString()).localScale;
				tempPetal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				// The new petals join the top ones list. With 3 petals before the borrow the list
				// then holds 13, and MoveOnePetals subtracts from 13.
				m_addendOneArray.Add(tempPetal);
				tempPetal.transform.SetParent(m_removeParent.transform);
			}
			
			// The lent flower is hidden and removed from the list, but it stays a child of
			// m_removeParent, so NewTest still destroys it.
			m_addendTenArray[m_addendTenArray.Count-1].SetActive(false);
			m_addendTenArray.Remove(m_addendTenArray[m_addendTenArray.Count-1]);
			// All top ones petals, old and new, are laid out again on the five-wide grid. Thirteen
			// petals fill rows 0 to 2.
			for(int i = 0;i < m_addendOneArray.Count;i++)
			{
				float addedY;
				float addedX;
				// Exactly 10 petals means the column was empty before the borrow, and those ten
				// use a higher grid.
				if(m_addendOneArray.Count == 10)
				{
					// This grid drops the 0.3 lift and is moved 0.15 to the right.
					addedY = m_one.transform.Find( "TransparentUp" ).position.y + m_oY/2
						- m_oY/2/2/2 - m_oY/2/2/2 * (i/5)
							- m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2;
					addedX = m_one.transform.Find( "TransparentUp" ).position.x + 0.15f - m_oX/2
						+ m_oX/2/2/1.5f * (i%5)
							+ m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f - 0.68f;
					
				}
				else
				{
					// With petals already present the usual 0.3 lift is kept.
					addedY = m_one.transform.Find( "TransparentUp" ).position.y + 0.3f + m_oY/2
						- m_oY/2/2/2 - m_oY/2/2/2 * (i/5)
							- m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2;
					addedX = m_one.transform.Find( "TransparentUp" ).position.x - m_oX/2
						+ m_oX/2/2/1.5f * (i%5)
							+ m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f - 0.68f;
				}
				
				// Each petal tweens to its grid slot while shrinking to 0.4 over the same 0.5 s.
				iTween.MoveTo(m_addendOneArray[i]
				              ,iTween.Hash("x",addedX
				                           ,"y",addedY
				                           ,"time", 0.5f
				                           ,"easeType","linear"));
				iTween.ScaleTo(m_addendOneArray[i]
				               ,iTween.Hash("x",0.4f
				                            ,"y",0.4f
				                            ,"time",0.5f
				                            ,"easeType","linear"));
				// Rotation is set at once, while the move and scale tweens run.
				m_addendOneArray[i].transform.eulerAngles = new Vector3(0, 0, -30);
			}
			// ControlRodo unlocks input one second after the relayout starts.
			StartCoroutine(ControlRodo());
		}
		else if(str == m_composeHundred.name || str == m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.name)
		{
			// Ten flowers appear at the lent bundle's position at quarter scale.
			for(int i = 0;i < 10;i++)
			{
				GameObject tempPetal;
				tempPetal = Instantiate( m_flowerPrefab );
				tempPetal.transform.position = m_addendHundredArray[m_addendHundredArray.Count-1].transform.position;
				tempPetal.transform.localScale = new Vector3(0.25f, 0.25f, 0);
				tempPetal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				
				// They join the top tens list, so a top tens of 2 becomes 12.
				m_addendTenArray.Add(tempPetal);
				tempPetal.transform.SetParent(m_removeParent.transform);
			}
			// The lent bundle is hidden and removed from its list.
			m_addendHundredArray[m_addendHundredArray.Count-1].SetActive(false);
			m_addendHundredArray.Remove(m_addendHundredArray[m_addendHundredArray.Count-1]);
			
			float addedY;
			float addedX;
			for(int i = 0;i < m_addendTenArray.Count;i++)
			{
				// More than 16 tens flowers after a hundreds borrow are relaid five to a row and
				// shrunk to 0.2, so they still fit. Up to 16 use four to a row at scale 0.25. For
				// example, 4 + 10 = 14 fits the four-column grid.
				if(m_addendTenArray.Count > 16)
				{
					addedY = m_ten.transform.Find( "TransparentUp" ).position.y + m_tY/2
						- (m_tY/2/5/2 + 0.15f) - (m_tY/2/5 - 0.1f) * (i/5);
					addedX = m_ten.transform.Find( "TransparentUp" ).position.x - m_tX/2
						+ (m_tX/5/2 + 0.15f) + (m_tX/5 - 0.1f) * (i%5);
				}
				else
				{
					addedY = m_ten.transform.Find( "TransparentUp" ).position.y + m_tY/2
						- (m_tY/2/4/2 + 0.15f) - (m_tY/2/4 - 0.15f) * (i/4);
					addedX = m_ten.transform.Find( "TransparentUp" ).position.x - m_tX/2
						+ (m_tX/4/2 + 0.15f) + (m_tX/4 - 0.15f) * (i%4);
				}
				// Every top tens flower, old and new, slides into the chosen grid.
				iTween.MoveTo(m_addendTenArray[i]
				              ,iTween.Hash("x", addedX
				                           ,"y", addedY
				                           ,"time", 0.5f
				                           ,"easeType","linear"));
				// The scale follows the same threshold of 16: 0.25 up to 16 flowers and 0.2 above.
				if(m_addendTenArray.Count <= 16)
				{
					iTween.ScaleTo(m_addendTenArray[i]
					               ,iTween.Hash("x",0.25f,"y",0.25f
					                            ,"time", 0.5f
					                            ,"easeType","linear"));
				}
				else
				{
					iTween.ScaleTo(m_addendTenArray[i]
					               ,iTween.Hash("x",0.2f,"y",0.2f
					                            ,"time", 0.5f
					                            ,"easeType","linear"));
				}
			}
			// The bottom tens are laid out again as well, starting from the centre of the upper
			// area.
			for(int i = 0;i < m_augendTenArray.Count;i++)
			{
				// The bottom-row tens follow the same grid choice as the top row, based on the top
				// row's new count.
				if(m_addendTenArray.Count > 16)
				{
					addedY = m_ten.transform.Find( "TransparentUp" ).position.y 
						- (m_tY/2/5/2 + 0.15f) - (m_tY/2/5 - 0.1f) * (i/5);
					addedX = m_ten.transform.Find( "TransparentUp" ).position.x - m_tX/2
						+ (m_tX/5/2 + 0.15f) + (m_tX/5 - 0.1f) * (i%5);
				}
				else
				{
					addedY = m_ten.transform.Find( "TransparentUp" ).position.y 
						- (m_tY/2/4/2 + 0.15f) - (m_tY/2/4 - 0.1f) * (i/4);
					addedX = m_ten.transform.Find( "TransparentUp" ).position.x - m_tX/2
						+ (m_tX/4/2 + 0.15f) + (m_tX/4 - 0.1f) * (i%4);
				}
				// The bottom row steps by 0.1 less than a cell in both grids, while the top
				// four-wide grid steps by 0.15 less.
				iTween.MoveTo(m_augendTenArray[i]
				              ,iTween.Hash("x",addedX
				                           ,"y",addedY
				                           ,"time", 0.5f
				                           ,"easeType", "linear"));
				if(m_augendTenArray.Count != 0)
				{
					if(m_addendTenArray.Count <= 16)
					{
						iTween.ScaleTo(m_augendTenArray[i]
						               ,iTween.Hash("x",0.25f,"y",0.25f
						                            ,"time", 0.5f
						                            ,"easeType","linear"));
					}
					else
					{
						iTween.ScaleTo(m_augendTenArray[i]
						               ,iTween.Hash("x",0.2f,"y",0.2f
						                            ,"time", 0.5f
						                            ,"easeType","linear"));
					}
				}
			}
			// ControlRodo releases the locks one second later.
			StartCoroutine(ControlRodo());
		}
	}
	
	/// <summary>
	/// Animates the ones subtraction and judges the chosen count. Each bottom petal is paired with
	/// one top petal, and both fade with a red balloon. The top petals left over are the true
	/// difference, and they fly onto the child's chosen flowers.
	/// </summary>
	IEnumerator MoveOnePetals()
	{
		// The blue sign has finished its slide into the ones column and is hidden.
		m_subSign.transform.Find("BlueSub").gameObject.SetActive(false);
		if(m_augendOneArray.Count != 0)
		{
			// Every bottom petal fades to alpha 0.4 and shows its red mesh, which then moves onto
			// a top petal.
			for(int i = 0;i < m_augendOneArray.Count;i++)
			{
				iTween.ColorTo(m_augendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject
				               ,iTween.Hash("a", 0.4f
				                            ,"time", 0.1f
				                            ,"easeType", "linear"));
				m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		// Enough top petals to cover the bottom ones.
		if(m_addendOneArray.Count >= m_augendOneArray.Count)
		{
			// With no bottom petals the pairing animation is skipped and the count check runs at
			// once.
			if(m_augendOneArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				for(int i = 0;i < m_augendOneArray.Count;i++)
				{
					// The index reduces to addCount - augCount + i, so the bottom petals pair with
					// the last augCount top petals. With 7 top and 3 bottom they pair with top
					// petals 4, 5 and 6. Petals 0 to 3 are left, which is the difference of 4.
					iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject
					              ,iTween.Hash("x",m_addendOneArray[m_addendOneArray.Count-1-m_augendOneArray.Count + i + 1].transform.Find("RedMesh").position.x
					                           ,"y",m_addendOneArray[m_addendOneArray.Count-1-m_augendOneArray.Count + i + 1].transform.Find("RedMesh").position.y
					                           ,"easeType", "linear", "time", 0.5f));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0;i < m_augendOneArray.Count;i++)
				{
					m_augendOneArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").gameObject.SetActive(true);
					// The sorting order goes up by one per petal, so later balloons draw over
					// earlier ones.
					m_augendOneArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					// Each balloon doubles in size over 0.5 s.
					iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").gameObject
					               ,iTween.Hash("x",2.0f
					                            ,"y",2.0f
					                            ,"time",0.5f
					                            ,"easeType","linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0;i < m_augendOneArray.Count;i++)
				{
					// The red meshes float up four units while the paired top petals fade to 0.4.
					iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject
					              ,iTween.Hash("y",m_augendOneArray[i].transform.Find("RedMesh").position.y + 4
					                           ,"time",0.5f
					                           ,"easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[m_addendOneArray.Count-1-m_augendOneArray.Count + i + 1]
					               ,iTween.Hash("a", 0.4f
					                            ,"time", 0.1f
					                            ,"easeType", "linear"));
				}
				yield return new WaitForSeconds(0.5f);
				// The red meshes are hidden once they have floated away.
				for(int i = 0;i < m_augendOneArray.Count;i++)
				{
					m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}
			// The chosen count equals the difference, so the column is accepted through
			// ShowNumButton.
			if(m_addendOneArray.Count - m_augendOneArray.Count == m_clickFlowerArray.Count)
			{
				// Surviving top petal i sends its inner colour child onto committed flower i. The
				// child matches that flower's rotation, scales to 1, and the outer petal fades.
				for(int i = 0;i < m_addendOneArray.Count - m_augendOneArray.Count;i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					              ,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x
					                           ,"y",m_clickFlowerArray[i].transform.position.y
					                           ,"time",0.5f
					                           ,"easeType","linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					                ,iTween.Hash("z"
					             ,m_clickFlowerArray[i].transform.eulerAngles.z
					             ,"time",0.5f
					             ,"easeType","linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("x",1,"y",1
					                            ,"time",0.5f
					                            ,"easeType","linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 0.4f
					                            ,"time", 0.1f
					                            ,"easeType", "linear"));
					// The inner child is set to full alpha at once, so it stays bright while its
					// parent fades.
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 1
					                            ,"time", 0
					                            ,"easeType", "linear"));
				}
				// The manager tween acts as a 0.5 s timer before the column opens for typing.
				iTween.MoveTo(gameObject,iTween.Hash("time",0.5 
				                                     ,"oncomplete","ShowNumButton"
				                                     ,"oncompletetarget",gameObject));
			}
			else if(m_addendOneArray.Count - m_augendOneArray.Count > m_clickFlowerArray.Count)
			{
				// This is the shortfall. With a difference of 6 and 4 chosen it is 2, so petals 0
				// to 3 fly to the four chosen flowers and petals 4 and 5 become error objects.
				int m_tempNum = m_addendOneArray.Count - m_augendOneArray.Count - m_clickFlowerArray.Count;
				// The bound reduces to the chosen count.
				for(int i = 0;i < m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum;i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					              ,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x
					                           ,"y",m_clickFlowerArray[i].transform.position.y
					                           ,"time",0.5f
					                           ,"easeType","linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					                ,iTween.Hash("z"
					             ,m_clickFlowerArray[i].transform.eulerAngles.z
					             ,"time",0.5f
					             ,"easeType","linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("x",1,"y",1
					                            ,"time",0.5f
					                            ,"easeType","linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 0.4f
					                            ,"time", 0.1f
					                            ,"easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 1
					                            ,"time", 0
					                            ,"easeType", "linear"));
				}
				// The top petals from the chosen count up to the difference are the error objects.
				for(int i = m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum;i < m_addendOneArray.Count - m_augendOneArray.Count;i++)
				{
					m_errorFlowerArray.Add(m_addendOneArray[i]);
				}
				// The failure sequence follows after a 0.5 s pause.
				iTween.MoveTo(gameObject,iTween.Hash("time",0.5f 
				                                     ,"oncomplete","MoveErrorObject"
				                                     ,"oncompletetarget",gameObject));
			}
			else
			{
				// Too many were chosen. Every surviving petal flies to a chosen flower, and the
				// chosen flowers left over become errors. With a difference of 3 and 5 chosen,
				// chosen flowers 3 and 4 drop.
				for(int i = 0;i < m_addendOneArray.Count - m_augendOneArray.Count;i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					              ,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x
					                           ,"y",m_clickFlowerArray[i].transform.position.y
					                           ,"time",0.5f
					                           ,"easeType","linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					                ,iTween.Hash("z"
					             ,m_clickFlowerArray[i].transform.eulerAngles.z
					             ,"time",0.5f
					             ,"easeType","linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("x",1,"y",1
					                            ,"time",0.5f
					                            ,"easeType","linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 0.4f
					                            ,"time", 0.1f
					                            ,"easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 1
					                            ,"time", 0
					                            ,"easeType", "linear"));
				}
				// Runs from the difference up to the chosen count.
				for(int i = m_addendOneArray.Count - m_augendOneArray.Count;i < m_clickFlowerArray.Count;i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				iTween.MoveTo(gameObject,iTween.Hash("time",0.5f 
				                                     ,"oncomplete","MoveErrorObject"
				                                     ,"oncompletetarget",gameObject));
			}
		}
		else
		{
			// More bottom petals than top means the column needed a borrow. With 3 top and 8
			// bottom the excess is 5: three pairs pop, and bottom petals 3 to 7 become errors
			// whatever count was chosen.
			int m_tempNum = m_augendOneArray.Count - m_addendOneArray.Count;
			yield return new WaitForSeconds(0.2f);
			// The bound reduces to the top count, so bottom petal i pairs with top petal i.
			for(int i = 0;i < m_augendOneArray.Count - m_tempNum;i++)
			{
				iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject
				              ,iTween.Hash("x",m_addendOneArray[i].transform.Find("RedMesh").position.x
				                           ,"y",m_addendOneArray[i].transform.Find("RedMesh").position.y
				                           ,"easeType", "linear", "time", 0.5f));	
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0;i < m_augendOneArray.Count - m_tempNum;i++) 
			{
				m_augendOneArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").gameObject.SetActive(true);
				m_augendOneArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
				iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").gameObject
				               ,iTween.Hash("x",2.0f
				                            ,"y",2.0f
				                            ,"time",0.5f
				                            ,"easeType","linear"));	
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0;i < m_augendOneArray.Count - m_tempNum;i++)
			{
				iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject
				              ,iTween.Hash("y",m_augendOneArray[i].transform.Find("RedMesh").position.y + 4
				                           ,"time",0.5f
				                           ,"easeType", "linear"));	
				// Here the top pieces themselves are faded, rather than their colour child.
				iTween.ColorTo(m_addendOneArray[i]
				               ,iTween.Hash("a", 0.4f
				                            ,"time", 0.1f
				                            ,"easeType", "linear"));	
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0;i < m_augendOneArray.Count - m_tempNum;i++)
			{
				m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}
			for(int i = m_augendOneArray.Count - m_tempNum;i < m_augendOneArray.Count;i++)
			{
				m_errorFlowerArray.Add(m_augendOneArray[i]);
			}
			// The failure sequence follows after 0.5 s.
			iTween.MoveTo(gameObject
			              ,iTween.Hash("time",0.5f
			                           ,"oncomplete","MoveErrorObject"
			                           ,"oncompletetarget",gameObject));
		}
	}
	
	/// <summary>
	/// The tens version of MoveOnePetals. Flowers are scaled to match the chosen flower's own
	/// scale.
	/// </summary>
	IEnumerator MoveTenPetals()  
	{
		// Same structure as MoveOnePetals, with balloons grown to 2.5 and a 1 s pause in the two
		// failure branches that involve chosen flowers.
		m_subSign.transform.Find("BlueTenSub").gameObject.SetActive(false);
		if(m_augendTenArray.Count != 0)
		{
			for(int i = 0;i < m_augendTenArray.Count;i++)
			{
				iTween.ColorTo(m_augendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject
				               ,iTween.Hash("a", 0.4f
				                            ,"time", 0.1f
				                            ,"easeType", "linear"));
				m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
			
		}
		// When the top tens are at least as many as the bottom, the flowers pair and pop, and then
		// the chosen count is judged.
		if(m_addendTenArray.Count >= m_augendTenArray.Count)
		{
			if(m_augendTenArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				for(int i = 0;i < m_augendTenArray.Count;i++)
				{
					// The same index rule as in the ones column: the bottom flowers pair with the
					// last top flowers.
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject
					              ,iTween.Hash("x",m_addendTenArray[m_addendTenArray.Count-1-m_augendTenArray.Count+i+1].transform.Find("RedMesh").position.x
					                           ,"y",m_addendTenArray[m_addendTenArray.Count-1-m_augendTenArray.Count+i+1].transform.Find("RedMesh").position.y
					                           ,"easeType", "linear", "time", 0.5f));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0;i < m_augendTenArray.Count;i++)
				{
					m_augendTenArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").gameObject.SetActive(true);
					m_augendTenArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					iTween.ScaleTo(m_augendTenArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").gameObject
					               ,iTween.Hash("x",2.5f
					                            ,"y",2.5f
					                            ,"time",0.5f
					                            ,"easeType","linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0;i < m_augendTenArray.Count;i++)
				{
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject
					              ,iTween.Hash("y",m_augendTenArray[i].transform.Find("RedMesh").position.y + 4
					                           ,"time",0.5f
					                           ,"easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[m_addendTenArray.Count-1-m_augendTenArray.Count+i+1]
					               ,iTween.Hash("a", 0.4f
					                            ,"time", 0.1f
					                            ,"easeType", "linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0;i < m_augendTenArray.Count;i++)
				{
					m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}	
			}
			// On a correct count the survivors fly to the chosen flowers and ShowNumButton
			// follows.
			if(m_addendTenArray.Count - m_augendTenArray.Count == m_clickFlowerArray.Count)
			{
				for(int i = 0;i < m_addendTenArray.Count - m_augendTenArray.Count;i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					              ,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x
					                           ,"y",m_clickFlowerArray[i].transform.position.y
					                           ,"time",0.5f
					                           ,"easeType","linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					                ,iTween.Hash("z"
					             ,m_clickFlowerArray[i].transform.eulerAngles.z
					             ,"time",0.5f
					             ,"easeType","linear"));

					// When the tens column did not get a borrowed hundred, or the counts make a
					// small layout, the moving flower is scaled from the chosen flower plus 0.35.
					// From the sixth one on, the chosen flower's y-scale is reduced instead of
					// increased. Otherwise a fixed 0.85 is used, with y negated from the sixth on.
					if(m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if( i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("scale",new Vector3(m_clickFlowerArray[i].transform.localScale.x + 0.35f
						                                             ,m_clickFlowerArray[i].transform.localScale.y + 0.35f
						                                             ,m_clickFlowerArray[i].transform.localScale.z)
						                            ,"time",0.5f
						                            ,"easeType","linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("scale",new Vector3(m_clickFlowerArray[i].transform.localScale.x + 0.35f
						                                            ,m_clickFlowerArray[i].transform.localScale.y - 0.35f
						                                            ,m_clickFlowerArray[i].transform.localScale.z)
						                            ,"time",0.5f
						                            ,"easeType","linear"));
						}
					}
					else
					{
						if( i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("x",0.85f,"y",0.85f
						                            ,"time",0.5f
						                            ,"easeType","linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("x",0.85f,"y",-0.85f
						                            ,"time",0.5f
						                            ,"easeType","linear"));
						}
					}
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 0.4f
					                            ,"time", 0.1f
					                            ,"easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 1
					                            ,"time", 0
					                            ,"easeType", "linear"));
				}
				iTween.MoveTo(gameObject,iTween.Hash("time",0.5 
				                     ,"oncomplete","ShowNumButton"
				                     ,"oncompletetarget",gameObject));
			}
			else if(m_addendTenArray.Count - m_augendTenArray.Count > m_clickFlowerArray.Count)
			{
				// The shortfall, worked out as in the ones column.
				int m_tempNum = m_addendTenArray.Count - m_augendTenArray.Count - m_clickFlowerArray.Count;
				for(int i = 0;i < m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum;i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					              ,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x
					                           ,"y",m_clickFlowerArray[i].transform.position.y
					                           ,"time",0.5f
					                           ,"easeType","linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					                ,iTween.Hash("z"
					             ,m_clickFlowerArray[i].transform.eulerAngles.z
					             ,"time",0.5f
					             ,"easeType","linear"));
					
					// In the shortfall branch the plain-layout case adds 0.65 instead of 0.35.
					if(m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if( i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("scale",new Vector3(m_clickFlowerArray[i].transform.localScale.x + 0.65f
						                                             ,m_clickFlowerArray[i].transform.localScale.y + 0.65f
						                                             ,m_clickFlowerArray[i].transform.localScale.z)
						                            ,"time",0.5f
						                            ,"easeType","linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("scale",new Vector3(m_clickFlowerArray[i].transform.localScale.x + 0.65f
						                                            ,m_clickFlowerArray[i].transform.localScale.y - 0.65f
						                                            ,m_clickFlowerArray[i].transform.localScale.z)
						                            ,"time",0.5f
						                            ,"easeType","linear"));
						}
					}
					else
					{
						// The packed-layout case here uses 0.85 on both axes for every flower,
						// with no flip.
						iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("x",0.85f
						                            ,"y",0.85f
						                            ,"time",0.5f
						                            ,"easeType","linear"));
				   }
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 0.4f
					                            ,"time", 0.1f
					                            ,"easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 1
					                            ,"time", 0
					                            ,"easeType", "linear"));
				}
				// The top flowers beyond the chosen count are the error objects.
				for(int i = m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum;i < m_addendTenArray.Count - m_augendTenArray.Count;i++)
				{
					m_errorFlowerArray.Add(m_addendTenArray[i]);
				}
				// Longer 1 s delay before the failure sequence, so the tens tweens can finish.
				iTween.MoveTo(gameObject,iTween.Hash("time",1.0f 
				                                     ,"oncomplete","MoveErrorObject"
				                                     ,"oncompletetarget",gameObject));
			}
			else
			{
				// Too many were chosen: the survivors fly, and the extra chosen flowers become the
				// error objects.
				for(int i = 0;i < m_addendTenArray.Count - m_augendTenArray.Count;i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					              ,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x
					                           ,"y",m_clickFlowerArray[i].transform.position.y
					                           ,"time",0.5f
					                           ,"easeType","linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					                ,iTween.Hash("z"
					             ,m_clickFlowerArray[i].transform.eulerAngles.z
					             ,"time",0.5f
					             ,"easeType","linear"));
					if(m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if( i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("scale",new Vector3(m_clickFlowerArray[i].transform.localScale.x + 0.35f
						                                             ,m_clickFlowerArray[i].transform.localScale.y + 0.35f
						                                             ,m_clickFlowerArray[i].transform.localScale.z)
						                            ,"time",0.5f
						                            ,"easeType","linear"));
						}
						else
						{ 
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("scale",new Vector3(m_clickFlowerArray[i].transform.localScale.x + 0.35f
						                                             ,m_clickFlowerArray[i].transform.localScale.y - 0.35f
						                                             ,m_clickFlowerArray[i].transform.localScale.z)
						                            ,"time",0.5f
						                            ,"easeType","linear"));
						}
					}
					else
					{
						if( i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("x",0.85f,"y",0.85f
						                            ,"time",0.5f
						                            ,"easeType","linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("x",0.85f,"y",-0.85f
						                            ,"time",0.5f
						                            ,"easeType","linear"));
						}
					}
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 0.4f
					                            ,"time", 0.1f
					                            ,"easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 1
					                            ,"time", 0
					                            ,"easeType", "linear"));
				}
				for(int i = m_addendTenArray.Count - m_augendTenArray.Count;i < m_clickFlowerArray.Count;i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				// The failure sequence follows after 1 s.
				iTween.MoveTo(gameObject,iTween.Hash("time",1.0f 
				                                     ,"oncomplete","MoveErrorObject"
				                                     ,"oncompletetarget",gameObject));
			}
		}
		else
		{
			// More bottom tens than top: the excess bottom flowers are the error objects.
			int m_tempNum = m_augendTenArray.Count - m_addendTenArray.Count;
			yield return new WaitForSeconds(0.2f);
			for(int i = 0;i < m_augendTenArray.Count - m_tempNum;i++)
			{
				iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject
				              ,iTween.Hash("x",m_addendTenArray[i].transform.Find("RedMesh").position.x
				                           ,"y",m_addendTenArray[i].transform.Find("RedMesh").position.y
				                           ,"easeType", "linear", "time", 0.5f));	
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0;i < m_augendTenArray.Count - m_tempNum;i++) 
			{
				m_augendTenArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").gameObject.SetActive(true);
				m_augendTenArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
				iTween.ScaleTo(m_augendTenArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").gameObject
				               ,iTween.Hash("x",2.5f
				                            ,"y",2.5f
				                            ,"time",0.5f
				                            ,"easeType","linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0;i < m_augendTenArray.Count - m_tempNum;i++)
			{
				iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject
				              ,iTween.Hash("y",m_augendTenArray[i].transform.Find("RedMesh").position.y + 4
				                           ,"time",0.5f
				                           ,"easeType", "linear"));
				iTween.ColorTo(m_addendTenArray[i]
				               ,iTween.Hash("a", 0.4f
				                            ,"time", 0.1f
				                            ,"easeType", "linear"));	
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0;i < m_augendTenArray.Count - m_tempNum;i++)
			{
				m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}
			for(int i = m_augendTenArray.Count - m_tempNum;i < m_augendTenArray.Count;i++)
			{
				m_errorFlowerArray.Add(m_augendTenArray[i]);
			}
			iTween.MoveTo(gameObject
			              ,iTween.Hash("time",0.5f
			                           ,"oncomplete","MoveErrorObject"
			                           ,"oncompletetarget",gameObject));
		}
	}
	
	/// <summary>
	/// The hundreds version. Bundles are scaled to a fixed 0.6.
	/// </summary>
	IEnumerator MoveHundredPetals()  
	{
		// The same structure again for the hundreds column. The blue hundreds sign is hidden
		// first.
		m_subSign.transform.Find("BlueHundredSub").gameObject.SetActive(false);
		if(m_augendHundredArray.Count != 0)
		{
			for(int i = 0;i < m_augendHundredArray.Count;i++)
			{
				iTween.ColorTo(m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject
				               ,iTween.Hash("a", 0.4f
				                            ,"time", 0.1f
				                            ,"easeType", "linear"));
				m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		// When the top hundreds are at least as many as the bottom, the bundles pair and pop, and
		// then the chosen count is judged.
		if(m_addendHundredArray.Count >= m_augendHundredArray.Count)
		{	
			if(m_augendHundredArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				for(int i = 0;i < m_augendHundredArray.Count;i++)
				{
					iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject
					              ,iTween.Hash("x",m_addendHundredArray[m_addendHundredArray.Count-1-m_augendHundredArray.Count+i+1].transform.Find("RedMesh").position.x
					                           ,"y",m_addendHundredArray[m_addendHundredArray.Count-1-m_augendHundredArray.Count+i+1].transform.Find("RedMesh").position.y
					                           ,"easeType", "linear", "time", 0.5f));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0;i < m_augendHundredArray.Count;i++)
				{
					m_augendHundredArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").gameObject.SetActive(true);
					m_augendHundredArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					// The hundreds balloons also grow to 2.5.
					iTween.ScaleTo(m_augendHundredArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").gameObject
					               ,iTween.Hash("x",2.5f
					                            ,"y",2.5f
					                            ,"time",0.5f
					                            ,"easeType","linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0;i < m_augendHundredArray.Count;i++)
				{
					iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject
					              ,iTween.Hash("y",m_augendHundredArray[i].transform.Find("RedMesh").position.y + 4
					                           ,"time",0.5f
					                           ,"easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[m_addendHundredArray.Count-1-m_augendHundredArray.Count+i+1]
					               ,iTween.Hash("a", 0.4f
					                            ,"time", 0.1f
					                            ,"easeType", "linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0;i < m_augendHundredArray.Count;i++)
				{
					m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			   }
			}
			// On a correct count the inner children fly to the chosen bundles at a fixed scale of
			// 0.6, and ShowNumButton follows.
			if(m_addendHundredArray.Count - m_augendHundredArray.Count == m_clickFlowerArray.Count)
			{
				for(int i = 0;i < m_addendHundredArray.Count - m_augendHundredArray.Count;i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					              ,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x
					                           ,"y",m_clickFlowerArray[i].transform.position.y
					                           ,"time",0.5f
					                           ,"easeType","linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					                ,iTween.Hash("z"
					             ,m_clickFlowerArray[i].transform.eulerAngles.z
					             ,"time",0.5f
					             ,"easeType","linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("x",0.6f,"y",0.6f
					                            ,"time",0.5f
					                            ,"easeType","linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 0.4f
					                            ,"time", 0.1f
					                            ,"easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 1
					                            ,"time", 0
					                            ,"easeType", "linear"));
				}
				iTween.MoveTo(gameObject,iTween.Hash("time",0.5f 
				                                     ,"oncomplete","ShowNumButton"
				                                     ,"oncompletetarget",gameObject));
			}
			else if(m_addendHundredArray.Count - m_augendHundredArray.Count > m_clickFlowerArray.Count)
			{
				// The shortfall: the surviving bundles beyond the chosen count become error
				// objects.
				int m_tempNum = m_addendHundredArray.Count - m_augendHundredArray.Count - m_clickFlowerArray.Count;
				for(int i = 0;i < m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum;i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					              ,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x
					                           ,"y",m_clickFlowerArray[i].transform.position.y
					                           ,"time",0.5f
					                           ,"easeType","linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					                ,iTween.Hash("z"
					             ,m_clickFlowerArray[i].transform.eulerAngles.z
					             ,"time",0.5f
					             ,"easeType","linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("x",0.6f,"y",0.6f
					                            ,"time",0.5f
					                            ,"easeType","linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 0.4f
					                            ,"time", 0.1f
					                            ,"easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 1
					                            ,"time", 0
					                            ,"easeType", "linear"));
				}
				for(int i = m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum;i < m_addendHundredArray.Count - m_augendHundredArray.Count;i++)
				{
					m_errorFlowerArray.Add(m_addendHundredArray[i]);
				}
				iTween.MoveTo(gameObject,iTween.Hash("time",1.0f 
				                                     ,"oncomplete","MoveErrorObject"
				                                     ,"oncompletetarget",gameObject));
			}
			else
			{
				// Too many were chosen: the extra chosen bundles become error objects.
				for(int i = 0;i < m_addendHundredArray.Count - m_augendHundredArray.Count;i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					              ,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x
					                           ,"y",m_clickFlowerArray[i].transform.position.y
					                           ,"time",0.5f
					                           ,"easeType","linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					                ,iTween.Hash("z"
					             ,m_clickFlowerArray[i].transform.eulerAngles.z
					             ,"time",0.5f
					             ,"easeType","linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("x",0.6f,"y",0.6f
					                            ,"time",0.5f
					                            ,"easeType","linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 0.4f
					                            ,"time", 0.1f
					                            ,"easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject
					               ,iTween.Hash("a", 1
					                            ,"time", 0
					                            ,"easeType", "linear"));
				}
				for(int i = m_addendHundredArray.Count - m_augendHundredArray.Count;i < m_clickFlowerArray.Count;i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				iTween.MoveTo(gameObject,iTween.Hash("time",1.0f 
				                                     ,"oncomplete","MoveErrorObject"
				                                     ,"oncompletetarget",gameObject));
			}
		}
		else
		{
			// More bottom hundreds than top: the excess bottom bundles are the error objects.
			int m_tempNum = m_augendHundredArray.Count - m_addendHundredArray.Count;
			yield return new WaitForSeconds(0.2f);
			for(int i = 0;i < m_augendHundredArray.Count - m_tempNum;i++)
			{
				iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject
				              ,iTween.Hash("x",m_addendHundredArray[i].transform.Find("RedMesh").position.x
				                           ,"y",m_addendHundredArray[i].transform.Find("RedMesh").position.y
				                           ,"easeType", "linear", "time", 0.5f));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0;i < m_augendHundredArray.Count - m_tempNum;i++) 
			{
				m_augendHundredArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").gameObject.SetActive(true);
				m_augendHundredArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
				iTween.ScaleTo(m_augendHundredArray[i].transform.Find("RedMesh").transform.Find("RedBalloon").gameObject
				               ,iTween.Hash("x",2.5f
				                            ,"y",2.5f
				                            ,"time",0.5f
				                            ,"easeType","linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0;i < m_augendHundredArray.Count - m_tempNum;i++)
			{
				iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject
				              ,iTween.Hash("y",m_augendHundredArray[i].transform.Find("RedMesh").position.y + 4
				                           ,"time",0.5f
				                           ,"easeType", "linear"));
				iTween.ColorTo(m_addendHundredArray[i]
				               ,iTween.Hash("a", 0.4f
				                            ,"time", 0.1f
				                            ,"easeType", "linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0;i < m_augendHundredArray.Count - m_tempNum;i++)
			{
				m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}
			for(int i = m_augendHundredArray.Count - m_tempNum;i < m_augendHundredArray.Count;i++)
			{
				m_errorFlowerArray.Add(m_augendHundredArray[i]);
			}
			iTween.MoveTo(gameObject
			              ,iTween.Hash("time",0.5f
			                           ,"oncomplete","MoveErrorObject"
			                           ,"oncompletetarget",gameObject));
		}
	}
	
	/// <summary>
	/// Slides the blue minus sign into the ones column and then starts the ones judgement. The
	/// judge methods run after this 0.5 s slide finishes.
	/// </summary>
	private void ClickOneJudge()
	{
		// The target is the ones area's x and half its y. MoveOnePetals runs when the tween
		// completes.
		iTween.MoveTo(m_subSign.transform.Find("BlueSub").gameObject
		              ,iTween.Hash("x",m_one.transform.Find( "TransparentUp").position.x
		                           ,"y",m_one.transform.Find( "TransparentUp" ).position.y/2
		                           ,"easeType","linear" 
		                           ,"time",0.5f
		                           ,"oncomplete","MoveOnePetals"
		                           ,"oncompletetarget",gameObject));
	}
	
	private void ClickTenJudge()
	{
		// The tens version: slides BlueTenSub, then runs MoveTenPetals.
		iTween.MoveTo(m_subSign.transform.Find("BlueTenSub").gameObject
		              ,iTween.Hash("x",m_ten.transform.Find( "TransparentUp").position.x
		                           ,"y",m_ten.transform.Find( "TransparentUp" ).position.y/2
		                           ,"easeType","linear" 
		                           ,"time",0.5f
		                           ,"oncomplete","MoveTenPetals"
		                           ,"oncompletetarget",gameObject));
	}
	
	private void ClickHundredJudge()
	{
		// The hundreds version: slides BlueHundredSub, then runs MoveHundredPetals.
		iTween.MoveTo(m_subSign.transform.Find("BlueHundredSub").gameObject
		              ,iTween.Hash("x",m_hundred.transform.Find( "TransparentUp").position.x
		                           ,"y",m_hundred.transform.Find( "TransparentUp" ).position.y/2
		                           ,"easeType","linear"
		                           ,"time", 0.5f
		                           ,"oncomplete","MoveHundredPetals"
		                           ,"oncompletetarget",gameObject));
	}
	
	/// <summary>
	/// Resizes the bottom tens flowers to fit the grid chosen by the borrow: 0.35 for 10 to 16 top
	/// flowers, or when the top tens digit was 0, and 0.2 above 16. The tens judgement then starts.
	/// </summary>
	IEnumerator ChangeFlowerSize()
	{
		// A top tens count of 9 or less with a nonzero top tens digit matches neither branch. No
		// flower is resized then, and the slide starts at once.
		if((m_addendTenArray.Count >= 10 && m_addendTenArray.Count <= 16) || m_addendTen[m_currentTest] == 0)
		{
			for(int i = 0;i < m_augendTenArray.Count;i++)
			{
				// The scale is assigned directly, not tweened. The 0.5 s wait leaves time for the
				// change to be seen before the sign slides.
				m_augendTenArray[i].transform.localScale = new Vector3( 0.35f, 0.35f, 0 );
			}
			yield return new WaitForSeconds(0.5f);
		}
		else if(m_addendTenArray.Count > 16)
		{
			for(int i = 0;i < m_augendTenArray.Count;i++)
			{
				m_augendTenArray[i].transform.localScale = new Vector3( 0.2f, 0.2f, 0 );
			}
			yield return new WaitForSeconds(0.5f);
		}
		// The rest matches ClickTenJudge.
		iTween.MoveTo(m_subSign.transform.Find("BlueTenSub").gameObject
		              ,iTween.Hash("x",m_ten.transform.Find( "TransparentUp").position.x
		                           ,"y",m_ten.transform.Find( "TransparentUp" ).position.y/2
		                           ,"easeType","linear" 
		                           ,"time",0.5f
		                           ,"oncomplete","MoveTenPetals"
		                           ,"oncompletetarget",gameObject));
	}
	
	/// <summary>
	/// Runs after a column's count was judged correct. The chosen flowers are recoloured and the
	/// written answer box for that column is opened on the bottom keypad.
	/// </summary>
	private void ShowNumButton()
	{
		// Releasing the lock lets the answer keypad and redo work again.
		m_controlRodo = false;
		for(int i = 0;i < m_clickFlowerArray.Count;i++)
		{
			// m_clickNum is 1 to 3 here. Ones and tens show their colour child, and hundreds get
			// the coloured bundle sprite.
			if(m_clickNum <= 2)
			{
				m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}
			else
			{
				m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
			}
		}
		// A ten that was borrowed but not passed down is shown again in colour. This happens only
		// when it is the first column.
		if(m_addendTenArray.Count > m_addendTen[m_currentTest] && m_clickNum == 1)
		{
			// A hundreds borrow can raise the tens count above the written digit. In that case the
			// last ten-flower is coloured again.
			m_addendTenArray[m_addendTenArray.Count-1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
		}
		if(m_addendHundredArray.Count > m_addendHundred[m_currentTest] && m_clickNum == 2)
		{
			m_addendHundredArray[m_addendHundredArray.Count-1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
		}
		// Any moved copies are destroyed before typing starts.
		for(int i = 0;i < m_moveFlowerArray.Count;i++)
		{
			Destroy(m_moveFlowerArray[i]);
		}
		
		// The answer keypad is shown. JudgeInputNun hides it again after each press.
		m_whiteBox.transform.Find("ButtonBoxDown").gameObject.SetActive(true);
		if(m_clickNum == 1)
		{
			m_composeTen.SetActive(false);
			// The column's WhiteBox backdrop marks which column is waiting for a digit.
			m_one.transform.Find("WhiteBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(true);
			// The box's own sprite is off, so only its dotted line and text box show.
			// JudgeInputNun swaps the dotted line for Box once a digit is typed.
			m_whiteBox.transform.Find("InputBoxOne").GetComponent<SpriteRenderer>().enabled = false;
			m_whiteBox.transform.Find("InputBoxOne").Find("DottedLine").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxOne").Find("TextBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxOne").Find("Box").gameObject.SetActive(false);
			// The keypad guide moves under the ones answer box and keeps its y.
			m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxOne").position.x
			                                                                                   , m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y
			                                                                                   , 0);
		}
		else if(m_clickNum == 2)
		{
			m_composeHundred.SetActive(false);
			m_ten.transform.Find("WhiteBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxTen").GetComponent<SpriteRenderer>().enabled = false;
			m_whiteBox.transform.Find("InputBoxTen").Find("DottedLine").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxTen").Find("TextBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxTen").Find("Box").gameObject.SetActive(false);
			m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxTen").position.x
			                                                                                   , m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y
			                                                                                   , 0);
		}
		else
		{
			m_hundred.transform.Find("WhiteBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxHundred").GetComponent<SpriteRenderer>().enabled = false;
			m_whiteBox.transform.Find("InputBoxHundred").Find("DottedLine").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxHundred").Find("TextBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxHundred").Find("Box").gameObject.SetActive(false);
			m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxHundred").position.x
			                                                                                   , m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y
			                                                                                   , 0);
		}
	}
	
	/// <summary>
	/// Checks one typed digit. Level 0 first runs a six-step entry of both numbers, with each digit
	/// compared against the flower count of its row. After that, m_clickNum selects which answer
	/// row the digit belongs to.
	/// </summary>
	private void JudgeInputNun(GameObject buttonName)
	{
		// The keypad is hidden after each press. It is shown again only when the next input is
		// due.
		buttonName.transform.parent.gameObject.SetActive(false);
		// Each entry step checks one digit of the level-0 typing stage. Above level 0 m_TempNum
		// stays 0, so none of these steps run.
		if(m_TempNum == 1)
		{
			// Only a top-keypad press on level 0 writes the digit. The check below then reads it
			// back from the slot.
			if(buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0)
			{
				m_whiteBox.transform.Find("InputSubOne").gameObject.SetActive(false);
				m_whiteBox.transform.Find("AddendOneNum").gameObject.SetActive(true);
				m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text = buttonName.name;
				m_one.transform.Find("OneTop").Find("Bg").gameObject.SetActive(false);
			}
			// On levels above 0, the written digits are prefilled and the typed digit goes into
			// the answer row, so this text check usually matches the flower count.
			if(m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text != string.Empty)
			{
				// Typing 7 with seven top ones petals passes.
				if(m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text == m_addendOneArray.Count.ToString())
				{
					// A correct digit unlocks input and opens the next step, with its hint
					// background, placeholder and keypad.
					m_controlRodo = false;
					m_ten.transform.Find("TenTop").Find("Bg").gameObject.SetActive(true);
					m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
					m_whiteBox.transform.Find("InputSubTen").GetComponent<SpriteRenderer>().sortingOrder = -1;
					m_whiteBox.transform.Find("InputSubTen").transform.Find("DottedLine").gameObject.SetActive(true);
					m_whiteBox.transform.Find("InputSubTen").transform.Find("TextBox").gameObject.SetActive(true);
					GameObject tempGuide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
					// The keypad guide moves one column left (1.15) for each digit entered on the
					// top row.
					tempGuide.transform.position = new Vector3(tempGuide.transform.position.x - 1.15f,tempGuide.transform.position.y,0);
				}
				else
				{
					// A wrong digit starts the level-0 error replay for step 1.
					AnotherMoveErrorNum();
				}
			}
		}
		else if(m_TempNum == 2)
		{
			// Step 2 is the top tens digit.
			if(buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0)
			{
				m_ten.transform.Find("TenTop").Find("Bg").gameObject.SetActive(false);
				m_whiteBox.transform.Find("InputSubTen").gameObject.SetActive(false);
				m_whiteBox.transform.Find("AddendTenNum").gameObject.SetActive(true);
				m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = buttonName.name;
			}
			if(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text != string.Empty)
			{
				if(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text == m_addendTenArray.Count.ToString())
				{
					m_controlRodo = false;
					m_hundred.transform.Find("HundredTop").Find("Bg").gameObject.SetActive(true);
					m_whiteBox.transform.Find("InputSubHundred").GetComponent<SpriteRenderer>().sortingOrder = -1;
					m_whiteBox.transform.Find("InputSubHundred").transform.Find("DottedLine").gameObject.SetActive(true);
					m_whiteBox.transform.Find("InputSubHundred").transform.Find("TextBox").gameObject.SetActive(true);
					m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
					GameObject tempGuide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
					tempGuide.transform.position = new Vector3(tempGuide.transform.position.x-1.15f,tempGuide.transform.position.y,0);
				}
				else
				{
					AnotherMoveErrorNum();
				}
			}
		}
		else if(m_TempNum == 3)
		{
			if(buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0)
			{
				m_whiteBox.transform.Find("InputSubHundred").gameObject.SetActive(false);
				m_whiteBox.transform.Find("AddendHundredNum").gameObject.SetActive(true);
				m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = buttonName.name;
				m_hundred.transform.Find("HundredTop").Find("Bg").gameObject.SetActive(false);
			}
			if(m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text != string.Empty)
			{
				// Step 3 is the top hundreds digit, and a match ends the top row.
				if(m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text == m_addendHundredArray.Count.ToString())
				{
					m_controlRodo = false;
					// All three top digits have been entered, so the guide and keypad move down
					// two units to the bottom row.
					m_one.transform.Find("OneMiddle").Find("Bg").gameObject.SetActive(true);
					m_one.transform.Find("OneTop").gameObject.SetActive(false);
					m_ten.transform.Find("TenTop").gameObject.SetActive(false);
					m_hundred.transform.Find("HundredTop").gameObject.SetActive(false);
					m_one.transform.Find("OneMiddle").gameObject.SetActive(true);
					m_ten.transform.Find("TenMiddle").gameObject.SetActive(true);
					m_hundred.transform.Find("HundredMiddle").gameObject.SetActive(true);
					m_whiteBox.transform.Find("InputMinuOne").GetComponent<SpriteRenderer>().sortingOrder = -1;
					m_whiteBox.transform.Find("InputMinuOne").transform.Find("DottedLine").gameObject.SetActive(true);
					m_whiteBox.transform.Find("InputMinuOne").transform.Find("TextBox").gameObject.SetActive(true);
					m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
					GameObject tempCross = m_whiteBox.transform.Find("CrossYellowBox").gameObject;
					tempCross.transform.position = new Vector3(m_whiteBox.transform.position.x + 0.55f
					                                           ,m_whiteBox.transform.position.y - 0.8f
					                                           ,0);
					m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.Find("ButtonBoxUp").position.x
					                                                                ,m_whiteBox.transform.Find("ButtonBoxUp").position.y-2
					                                                                ,0);
					GameObject tempGuideUp = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
					// The guide jumps back over to the ones column (+2.3 = two columns).
					tempGuideUp.transform.position = new Vector3(tempGuideUp.transform.position.x + 2.3f,tempGuideUp.transform.position.y,0);
				}
				else
				{
					AnotherMoveErrorNum();
				}
			}
		}
		else if(m_TempNum == 4)
		{
			if(buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0)
			{
				m_whiteBox.transform.Find("InputMinuOne").gameObject.SetActive(false);
				m_whiteBox.transform.Find("AugendOneNum").gameObject.SetActive(true);
				m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text = buttonName.name;
				m_one.transform.Find("OneMiddle").Find("Bg").gameObject.SetActive(false);
			}
			if(m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text != string.Empty)
			{
				// Step 4 is the bottom ones digit.
				if(m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text == m_augendOneArray.Count.ToString())
				{
					m_controlRodo = false;
					m_ten.transform.Find("TenMiddle").Find("Bg").gameObject.SetActive(true);
					m_whiteBox.transform.Find("InputMinuTen").GetComponent<SpriteRenderer>().sortingOrder = -1;
					m_whiteBox.transform.Find("InputMinuTen").transform.Find("DottedLine").gameObject.SetActive(true);
					m_whiteBox.transform.Find("InputMinuTen").transform.Find("TextBox").gameObject.SetActive(true);
					m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
					GameObject tempGuide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
					tempGuide.transform.position = new Vector3(tempGuide.transform.position.x - 1.15f,tempGuide.transform.position.y,0);
				}
				else
				{
					AnotherMoveErrorNum();
				}
			}
		}
		else if(m_TempNum == 5)
		{
			if(buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0)
			{
				m_whiteBox.transform.Find("InputMinuTen").gameObject.SetActive(false);
				m_whiteBox.transform.Find("AugendTenNum").gameObject.SetActive(true);
				m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = buttonName.name;
				m_ten.transform.Find("TenMiddle").Find("Bg").gameObject.SetActive(false);
			}
			if(m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text != string.Empty)
			{
				// Step 5 is the bottom tens digit.
				if(m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text == m_augendTenArray.Count.ToString())
				{
					m_controlRodo = false;
					m_hundred.transform.Find("HundredMiddle").Find("Bg").gameObject.SetActive(true);
					m_whiteBox.transform.Find("InputMinuHundred").GetComponent<SpriteRenderer>().sortingOrder = -1;
					m_whiteBox.transform.Find("InputMinuHundred").transform.Find("DottedLine").gameObject.SetActive(true);
					m_whiteBox.transform.Find("InputMinuHundred").transform.Find("TextBox").gameObject.SetActive(true);
					m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
					GameObject tempGuide = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
					tempGuide.transform.position = new Vector3(tempGuide.transform.position.x - 1.15f,tempGuide.transform.position.y,0);
				}
				else
				{
					AnotherMoveErrorNum();
				}
			}
		}
		else if(m_TempNum == 6)
		{
			if(buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0)
			{
				m_whiteBox.transform.Find("InputMinuHundred").gameObject.SetActive(false);
				m_whiteBox.transform.Find("AugendHundredNum").gameObject.SetActive(true);
				m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = buttonName.name;
				m_hundred.transform.Find("HundredMiddle").Find("Bg").gameObject.SetActive(false);
			}
			if(m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text != string.Empty)
			{
				// Step 6 is the bottom hundreds digit.
				if(m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text == m_augendHundredArray.Count.ToString())
				{
					// Both numbers are typed. The level-0 hints are replaced with the normal
					// pickers and borrow buttons, and the ones flowers are re-enabled.
					m_controlRodo = false;
					m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(false);
					m_whiteBox.transform.Find("CrossYellowBox").gameObject.SetActive(false);
					m_one.transform.Find("OneMiddle").gameObject.SetActive(false);
					m_ten.transform.Find("TenMiddle").gameObject.SetActive(false);
					m_hundred.transform.Find("HundredMiddle").gameObject.SetActive(false);
					m_one.transform.Find("Up").gameObject.SetActive(true);
					m_one.transform.Find("Down").gameObject.SetActive(true);
					m_one.transform.Find("Zero").gameObject.SetActive(true);
					// The Zero collider that BuildSectionUI turned off is turned back on.
					m_one.transform.Find("Zero").GetComponent<BoxCollider2D>().enabled = true;
					m_one.transform.Find("Flower").gameObject.SetActive(true);
					// Both borrow buttons and both borrow backgrounds appear, matching the start
					// state of the other levels.
					m_composeTen.SetActive(true);
					m_composeHundred.SetActive(true);
					m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.SetActive(true);
					m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(true);
					m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(true);
					for(int i = 1;i < 10;i++)
					{
						m_one.transform.Find("Flower").Find(i.ToString()).GetComponent<PolygonCollider2D>().enabled = true;
					}
				}
				else
				{
					AnotherMoveErrorNum();
				}
			}
		}
		// Answer row: the typed digit must equal the number of flowers the child committed in this
		// column.
		if(m_clickNum == 1)
		{
			// Only an answer-keypad press writes the answer digit.
			if(buttonName.transform.parent.name == "ButtonBoxDown")
			{
				m_whiteBox.transform.Find("InputBoxOne").Find("DottedLine").gameObject.SetActive(false);
				m_whiteBox.transform.Find("InputBoxOne").Find("Box").gameObject.SetActive(true);
				m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text = buttonName.name;
			}
			if(m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text != string.Empty)
			{
				// The typed digit is compared with the committed count, which the column's
				// judgement has already accepted as the difference, not with the arithmetic
				// result.
				if(m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString())
				{
					m_controlRodo = false;
					// A match accepts the column.
					ShowFlowerButton();
				}
				else
				{
					// A mismatch replays the committed count next to the typed answer.
					SetErrorNum();
				}
			}
		}
		else if(m_clickNum  == 2)
		{
			if(buttonName.transform.parent.name == "ButtonBoxDown")
			{
				m_whiteBox.transform.Find("InputBoxTen").Find("DottedLine").gameObject.SetActive(false);
				m_whiteBox.transform.Find("InputBoxTen").Find("Box").gameObject.SetActive(true);
				m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = buttonName.name;
			}	
			if(m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text != string.Empty)
			{
				if(m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString())
				{
					ShowFlowerButton();
				}
				else
				{
					SetErrorNum();
				}
			}
			else if(m_currentLevel == 0)
			{
				if(m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString())
				{
					m_controlRodo = false;
					ShowFlowerButton();
				}
				else
				{
					SetErrorNum();
				}
			}
		}
		else if(m_clickNum == 3)
		{
			// The hundreds step writes the pressed key directly.
			m_whiteBox.transform.Find("InputBoxHundred").Find("DottedLine").gameObject.SetActive(false);
			m_whiteBox.transform.Find("InputBoxHundred").Find("Box").gameObject.SetActive(true);
			m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = buttonName.name;
			if(m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString())
			{
				m_controlRodo = false;
				ShowFlowerButton();
			}
			else
			{
				SetErrorNum();
			}
		}
	}
	
	/// <summary>
	/// Failure sequence. The whole scene rises to y 2.5, the error objects drop onto the path, and
	/// Finish runs one second later.
	/// </summary>
	private void MoveErrorObject()
	{
		// Any failure marks the problem wrong.
		m_currentTestIsCorrect = false;
		// The scene rises over 0.5 s while the path drops to -5.6, the same moves as the success
		// ending.
		iTween.MoveTo(m_fixedParent
		              ,iTween.Hash("y",2.5f
		                           ,"easeType", "linear"
		                           ,"time",0.5));
		iTween.MoveTo(m_removeParent
		              ,iTween.Hash("y",2.5f
		                           ,"easeType", "linear"
		                           ,"time",0.5));
		// Each error object falls to a height built from y -6.5 plus the path's height.
		for(int i = 0;i < m_errorFlowerArray.Count;i++)
		{
			// In the ones column, flowers named 1, 2, 11 and 12 are raised by half their height
			// when there are fewer than three errors.
			if(m_errorFlowerArray.Count < 3 && m_clickNum == 1)
			{
				if(m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")
				{
					iTween.MoveTo(m_errorFlowerArray[i]
				              ,iTween.Hash("y",-6.5f + m_errorFlowerArray[0].GetComponent<Renderer>().bounds.size.y/2 + m_walkingPath.GetComponent<Renderer>().bounds.size.y
				                           ,"easeType", "linear"
				                           ,"time",0.5));
					continue;
				}
			}
			// The remaining objects move their centre to -6.5 plus the path height.
			iTween.MoveTo(m_errorFlowerArray[i]
			              ,iTween.Hash("y",-6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y
			                           ,"easeType", "linear"
			                           ,"time",0.5));
		}
		iTween.MoveTo(m_walkingPath
		              ,iTween.Hash("y",-5.6f
		                           ,"easeType", "linear"
		                           ,"time",0.5));
		// One second later the problem ends through Finish.
		iTween.MoveTo(gameObject,iTween.Hash("time",1.0f 
		                                     ,"oncomplete","Finish"
		                                     ,"oncompletetarget",gameObject));
	}
	
	/// <summary>
	/// Wrong written digit. A blue copy of the correct count is spawned by the column, lines are
	/// drawn from each chosen flower to it, and it then flies to the answer slot for comparison.
	/// </summary>
	private void SetErrorNum()
	{
		// A wrong answer digit marks the problem wrong before any replay.
		m_currentTestIsCorrect = false;
		List<GameObject> tempArray = new List<GameObject>();
		// Copied from the answer digit so that it uses the same font and style.
		m_sumNum = Instantiate(m_whiteBox.transform.Find("SumOneNum").gameObject);
		m_sumNum.name = "SumNum";
		// The number shows the committed count.
		m_sumNum.GetComponent<TextMesh>().text = m_clickFlowerArray.Count.ToString();
		m_sumNum.GetComponent<TextMesh>().color = Color.blue;
		m_sumNum.transform.localScale = new Vector3(1,1,1);
		if(m_clickNum == 1)
		{
			// The column's Up, Down and WhiteBox sprites are dimmed to half alpha.
			m_one.transform.Find("Up").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_one.transform.Find("Down").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_one.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			// With committed flowers the number sits 0.5 above the bottom of Up, measured with
			// m_oY. With none it goes to the Down area's y.
			if(m_clickFlowerArray.Count > 0)
			{
				m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x
				                                          ,m_one.transform.Find("Up").position.y - m_oY/2 + 0.5f
				                                          ,0);
			}
			else
			{
				m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x
				                                          ,m_one.transform.Find("Down").position.y
				                                          ,0);
			}
			// The input box is hidden while the number is replayed.
			m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(false);
		}
		else if(m_clickNum == 2)
		{
			m_ten.transform.Find("Up").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_ten.transform.Find("Down").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_ten.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			if(m_clickFlowerArray.Count > 0)
			{
				m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x
				                                          ,m_ten.transform.Find("Up").position.y - m_oY/2 + 0.5f
				                                          ,0);
			}
			else
			{
				m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x
				                                          ,m_ten.transform.Find("Down").position.y
				                                          ,0);
			}
			m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(false);
		}
		else
		{
			m_hundred.transform.Find("Up").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_hundred.transform.Find("Down").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_hundred.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			if(m_clickFlowerArray.Count > 0)
			{
				m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x
				                                          ,m_hundred.transform.Find("Up").position.y - m_oY/2 + 0.5f
				                                          ,0);
			}
			else
			{
				m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x
				                                          ,m_hundred.transform.Find("Down").position.y
				                                          ,0);
			}
			m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);	
		}
		// The list is shared with m_clickFlowerArray and is not copied.
		tempArray = m_clickFlowerArray;
		// The number stays hidden while the lines are drawn to its position. ShowErrorNum reveals
		// it 0.25 s later.
		m_sumNum.SetActive(false);
		drawBundleLines(tempArray,m_sumNum);
		iTween.MoveTo(gameObject,iTween.Hash("time",0.25 
		                                     ,"oncomplete","ShowErrorNum"
		                                     ,"oncompletetarget",gameObject));
	}
	
	/// <summary>
	/// The level-0 entry version of SetErrorNum. The correct count comes from the row being typed,
	/// as chosen by m_TempNum.
	/// </summary>
	private void AnotherMoveErrorNum()
	{
		// A wrong entry digit also marks the problem wrong.
		m_currentTestIsCorrect = false;
		List<GameObject> tempArray = new List<GameObject>();
		m_sumNum = Instantiate(m_whiteBox.transform.Find("SumOneNum").gameObject);
		m_sumNum.name = "SumNum";
		m_sumNum.GetComponent<TextMesh>().color = Color.blue;
		m_sumNum.transform.localScale = new Vector3(1,1,1);
		// Each step places the number by the column and row being typed and draws lines from that
		// row's pieces.
		if(m_TempNum == 1)
		{
			// With no flowers in the row, the number is drawn higher so it does not overlap the
			// empty area.
			if(m_addendOneArray.Count != 0)
			{
				// Top-row counts go 0.3 above Up, or 1.5 above it when the row is empty.
				m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x
				                                          ,m_one.transform.Find("Up").position.y + 0.3f
				                                          ,0);
			}
			else
			{
				m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x
				                                          ,m_one.transform.Find("Up").position.y + 1.5f
				                                          ,0);
			}
			m_sumNum.GetComponent<TextMesh>().text = m_addendOneArray.Count.ToString();	
			// The row's own list is passed to drawBundleLines.
			tempArray = m_addendOneArray;
		}
		else if(m_TempNum == 2)
		{
			if(m_addendTenArray.Count != 0)
			{
				m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x
				                                          ,m_ten.transform.Find("Up").position.y + 0.3f
				                                          ,0);
			}
			else
			{
				m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x
				                                          ,m_ten.transform.Find("Up").position.y + 1.5f
				                                          ,0);
			}
			m_sumNum.GetComponent<TextMesh>().text = m_addendTenArray.Count.ToString();	
			tempArray = m_addendTenArray;
		}
		else if(m_TempNum == 3)
		{
			if(m_addendHundredArray.Count != 0)
			{
				m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x
				                                          ,m_hundred.transform.Find("Up").position.y + 0.3f
				                                          ,0);
			}
			else
			{
				m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x
				                                          ,m_hundred.transform.Find("Up").position.y + 1.5f
				                                          ,0);
			}	
			m_sumNum.GetComponent<TextMesh>().text = m_addendHundredArray.Count.ToString();
			tempArray = m_addendHundredArray;
		}
		else if(m_TempNum == 4)
		{
			// Bottom-row counts go 2.5 below Up, or 1.5 below it when the row is empty.
			if(m_augendOneArray.Count != 0)
			{	
				m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x
				                                          ,m_one.transform.Find("Up").position.y - 2.5f
				                                          ,0);
			}
			else
			{
				m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x
				                                          ,m_one.transform.Find("Up").position.y - 1.5f
				                                          ,0);
			}
			m_sumNum.GetComponent<TextMesh>().text = m_augendOneArray.Count.ToString();
			tempArray = m_augendOneArray;
		}
		else if(m_TempNum == 5)
		{
			if(m_augendTenArray.Count != 0)
			{
				m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x
				                                          ,m_ten.transform.Find("Up").position.y - 2.5f
				                                          ,0);
			}
			else
			{
				m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x
				                                          ,m_ten.transform.Find("Up").position.y - 1.5f
				                                          ,0);
			}	
			m_sumNum.GetComponent<TextMesh>().text = m_augendTenArray.Count.ToString();
			tempArray = m_augendTenArray;
		}
		else if(m_TempNum == 6)
		{
			if(m_augendHundredArray.Count != 0)
			{	
				m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x
				                                          ,m_hundred.transform.Find("Up").position.y - 2.5f
				                                          ,0);
			}
			else
			{
				m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x
				                                          ,m_hundred.transform.Find("Up").position.y - 1.5f
				                                          ,0);
			}	
			m_sumNum.GetComponent<TextMesh>().text = m_augendHundredArray.Count.ToString();	
			tempArray = m_augendHundredArray;
		}
		m_sumNum.SetActive(false);
		drawBundleLines(tempArray,m_sumNum);
		iTween.MoveTo(gameObject,iTween.Hash("time",0.25f 
		                                     ,"oncomplete","ShowErrorNum"
		                                     ,"oncompletetarget",gameObject));
	}

	/// <summary>
	/// Shows the correct count and parents it to m_removeParent, so NewTest destroys it.
	/// </summary>
	private void ShowErrorNum()
	{
		m_sumNum.SetActive(true);
		// Parenting to m_removeParent lets NewTest destroy the number and makes it rise with the
		// scene in MoveErrorObject.
		m_sumNum.transform.SetParent(m_removeParent.transform);
		// Half a second later MoveErrorNum flies it toward the written digit.
		iTween.MoveTo(gameObject,iTween.Hash("time",0.5f 
		                                     ,"oncomplete","MoveErrorNum"
		                                     ,"oncompletetarget",gameObject));
	}
	
	private void MoveErrorNum()
	{
		// During level-0 entry the target is the slot being typed, 0.5 to its left.
		if(m_currentLevel == 0)	
		{
			if(m_TempNum == 1)
			{
				iTween.MoveTo(m_sumNum,iTween.Hash("x",m_whiteBox.transform.Find("AddendOneNum").position.x - 0.5f
				                                   ,"y",m_whiteBox.transform.Find("AddendOneNum").position.y
				                                   ,"easeType","linear","time", 0.5f));
			}
			else if(m_TempNum == 2)
			{
				iTween.MoveTo(m_sumNum,iTween.Hash("x",m_whiteBox.transform.Find("AddendTenNum").position.x - 0.5f
				                                   ,"y",m_whiteBox.transform.Find("AddendTenNum").position.y
				                                   ,"easeType","linear","time", 0.5f));
			}
			else if(m_TempNum == 3)
			{
				iTween.MoveTo(m_sumNum,iTween.Hash("x",m_whiteBox.transform.Find("AddendHundredNum").position.x - 0.5f
				                                   ,"y",m_whiteBox.transform.Find("AddendHundredNum").position.y
				                                   ,"easeType","linear","time", 0.5f));
			}
			else if(m_TempNum == 4)
			{
				iTween.MoveTo(m_sumNum,iTween.Hash("x",m_whiteBox.transform.Find("AugendOneNum").position.x - 0.5f
				                                   ,"y",m_whiteBox.transform.Find("AugendOneNum").position.y
				                                   ,"easeType","linear","time", 0.5f));
			}
			else if(m_TempNum == 5)
			{
				iTween.MoveTo(m_sumNum,iTween.Hash("x",m_whiteBox.transform.Find("AugendTenNum").position.x - 0.5f
				                                   ,"y",m_whiteBox.transform.Find("AugendTenNum").position.y
				                                   ,"easeType","linear","time", 0.5f));	
			}
			else if(m_TempNum == 6)
			{
				iTween.MoveTo(m_sumNum,iTween.Hash("x",m_whiteBox.transform.Find("AugendHundredNum").position.x - 0.5f
				                                   ,"y",m_whiteBox.transform.Find("AugendHundredNum").position.y
				                                   ,"easeType","linear","time", 0.5f));
			}
		}
		// During entry m_clickNum is 0, and after entry m_TempNum is past 6, so only one of the
		// two blocks moves the number.
		if(m_clickNum == 1)
		{
			iTween.MoveTo(m_sumNum,iTween.Hash("x",m_whiteBox.transform.Find("SumOneNum").position.x - 0.5f
			                                   ,"y",m_whiteBox.transform.Find("SumOneNum").position.y
			                                   ,"easeType","linear","time", 0.5f));	
		}
		else if(m_clickNum == 2)
		{
			iTween.MoveTo(m_sumNum,iTween.Hash("x",m_whiteBox.transform.Find("SumTenNum").position.x - 0.5f
			                                   ,"y",m_whiteBox.transform.Find("SumTenNum").position.y
			                                   ,"easeType","linear","time", 0.5f));
		}
		else if(m_clickNum == 3)
		{
			iTween.MoveTo(m_sumNum,iTween.Hash("x",m_whiteBox.transform.Find("SumHundredNum").position.x - 0.5f
			                                   ,"y",m_whiteBox.transform.Find("SumHundredNum").position.y
			                                   ,"easeType","linear","time", 0.5f));
		}
		// The bundle lines are removed as the number starts to fly.
		Vectrosity.VectorLine.Destroy(ListLines);
		ListLines.Clear();
		// CompareNum runs once the 0.5 s flight ends.
		iTween.MoveTo(gameObject,iTween.Hash("time",0.5f 
		                                     ,"oncomplete","CompareNum"
		                                     ,"oncompletetarget",gameObject));
	}
	
	/// <summary>
	/// Green and sliding into place when the typed digit matches the real count. Red and added to
	/// the error drop when it does not. In both cases the failure sequence follows, because a wrong
	/// digit has already been recorded.
	/// </summary>
	private void CompareNum()
	{
		// The number's text is compared with the typed answer text.
		if(m_clickNum == 1)
		{
			// A match slides the number onto the digit and turns it dark green.
			if(m_sumNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_sumNum,iTween.Hash("x",m_whiteBox.transform.Find("SumOneNum").position.x
				                                   ,"y",m_whiteBox.transform.Find("SumOneNum").position.y
				                                   ,"easeType","linear"
				                                   ,"time",0.25f));
				m_sumNum.GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
			}
			else
			{
				// A mismatch turns the number red and adds it to the objects that drop.
				m_sumNum.GetComponent<TextMesh>().color = Color.red;
				m_errorFlowerArray.Add(m_sumNum);
			}
		}
		else if(m_clickNum == 2)
		{
			if(m_sumNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_sumNum,iTween.Hash("x",m_whiteBox.transform.Find("SumTenNum").position.x
				                                   ,"y",m_whiteBox.transform.Find("SumTenNum").position.y
				                                   ,"easeType","linear"
				                                   ,"time",0.25f));
				m_sumNum.GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
			}
			else
			{
				m_sumNum.GetComponent<TextMesh>().color = Color.red;
				m_errorFlowerArray.Add(m_sumNum);
			}
		}
		else
		{
			if(m_sumNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_sumNum,iTween.Hash("x",m_whiteBox.transform.Find("SumHundredNum").position.x
				                                   ,"y",m_whiteBox.transform.Find("SumHundredNum").position.y
				                                   ,"easeType","linear"
				                                   ,"time",0.25f));
				m_sumNum.GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
			}
			else
			{
				m_sumNum.GetComponent<TextMesh>().color = Color.red;
				m_errorFlowerArray.Add(m_sumNum);
			}
		}
		// Either way the failure sequence starts 0.75 s later.
		iTween.MoveTo(gameObject,iTween.Hash("time",0.75f 
		                                     ,"oncomplete","MoveErrorObject"
		                                     ,"oncompletetarget",gameObject));
	}
	
	/// <summary>
	/// Accepts a column and opens the next one. Clearing the chosen flowers here is what lets the
	/// next column's judgement start from zero.
	/// </summary>
	private void ShowFlowerButton()
	{
		// Each accepted column sets this flag, but any later error sets it false again, so Finish
		// sees the outcome of the whole problem.
		m_currentTestIsCorrect = true;
		m_clickComposeButton = false;
		// The committed list is emptied, so the next column's judgement starts with no chosen
		// flowers.
		m_moveFlowerArray.Clear();
		m_clickFlowerArray.Clear();
		// When m_clickNum is 0, the pickers are reset to the ones column and the group offset is
		// restored.
		if(m_clickNum == 0)
		{
			m_one.transform.Find("Up").gameObject.SetActive(true);
			m_one.transform.Find("Down").gameObject.SetActive(true);
			m_one.transform.Find("Zero").gameObject.SetActive(true);
			m_one.transform.Find("Flower").gameObject.SetActive(true);
			
			m_ten.transform.Find("Up").gameObject.SetActive(false);
			m_ten.transform.Find("Down").gameObject.SetActive(false);
			m_ten.transform.Find("Zero").gameObject.SetActive(false);
			m_ten.transform.Find("Flower").gameObject.SetActive(false);
			
			m_hundred.transform.Find("Up").gameObject.SetActive(false);
			m_hundred.transform.Find("Down").gameObject.SetActive(false);
			m_hundred.transform.Find("Zero").gameObject.SetActive(false);
			m_hundred.transform.Find("Flower").gameObject.SetActive(false);
			m_tips.SetActive(false);
			
			m_fixedParent.transform.position = new Vector3(-m_tX/2 - m_oX/2
			                                               ,0
			                                               ,0);
 			m_composeTen.SetActive(true);
			m_composeTen.GetComponent<BoxCollider2D>().enabled = true;
			m_composeTen.GetComponent<OnMouseAction>().enabled = true;
			m_composeHundred.SetActive(false);
			m_composeHundred.GetComponent<BoxCollider2D>().enabled = true;
			m_composeHundred.GetComponent<OnMouseAction>().enabled = true;

			m_composeThousand.SetActive(false);
			m_composeThousand.GetComponent<BoxCollider2D>().enabled = true;
			m_composeThousand.GetComponent<OnMouseAction>().enabled = true;
		}
		else if(m_clickNum == 1)
		{
			// The ones have been accepted: the lock is released and the tens column opens.
			m_controlRodo = false;
			m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(false);
			// The yellow highlight moves to the tens digit.
			m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x
			                                                              ,m_whiteBox.transform.Find("YellowBox").position.y
			                                                              ,0);
			// A borrowed ten shown above the written digit is coloured again.
			if(m_addendTenArray.Count > m_addendTen[m_currentTest])
			{
				m_addendTenArray[m_addendTenArray.Count-1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}
			// The tens need a hundreds borrow only when the top tens are fewer than the bottom
			// tens, and no hundreds borrow has happened yet.
			if(m_addendTenArray.Count < m_augendTenArray.Count && !m_clickFlag1)
			{
				m_composeHundred.SetActive(true);
				m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.SetActive(true);
			}
			// ComposeTen is disabled once the ones are done.
			m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
			m_composeTen.GetComponent<OnMouseAction>().enabled = false;
			m_one.transform.Find("Up").gameObject.SetActive(false);
			m_one.transform.Find("Down").gameObject.SetActive(false);
			m_one.transform.Find("WhiteBox").gameObject.SetActive(false);
			m_ten.transform.Find("Up").gameObject.SetActive(true);
			m_ten.transform.Find("Down").gameObject.SetActive(true);
			m_ten.transform.Find("Zero").gameObject.SetActive(true);
			m_ten.transform.Find("Flower").gameObject.SetActive(true);
		}
		else if(m_clickNum == 2)
		{
			// The tens have been accepted: the lock is released and the hundreds column opens.
			m_controlRodo = false;
			if(m_addendHundredArray.Count > m_addendHundred[m_currentTest])
			{
				m_addendHundredArray[m_addendHundredArray.Count-1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);	
			}
			// Removes the leftover ten-flower that came from a ones borrow.
			if(m_addendTenArray.Count > m_addendTen[m_currentTest])
			{
				Destroy(m_addendTenArray[m_addendTenArray.Count-1]);
			}
			m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(false);
			m_ten.transform.Find("WhiteBox").gameObject.SetActive(false);
			m_ten.transform.Find("Up").gameObject.SetActive(false);
			m_ten.transform.Find("Down").gameObject.SetActive(false);
			m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.Find("AddendHundredNum").position.x
			                                                              ,m_whiteBox.transform.Find("YellowBox").position.y
			                                                              ,0);
		   
			// ComposeHundred is disabled once the tens are done.
			m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
			m_composeHundred.GetComponent<OnMouseAction>().enabled = false;
			m_hundred.transform.Find("Up").gameObject.SetActive(true);
			m_hundred.transform.Find("Down").gameObject.SetActive(true);
			m_hundred.transform.Find("Zero").gameObject.SetActive(true);
			m_hundred.transform.Find("Flower").gameObject.SetActive(true);
		}
		else
		{
			// The hundreds have been accepted. The lock stays set through the ending, so no button
			// can interrupt it.
			m_controlRodo = true;
			m_hundred.transform.Find("Up").gameObject.SetActive(false);
			m_hundred.transform.Find("Down").gameObject.SetActive(false);
			m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);
			m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
			m_hundred.transform.Find("WhiteBox").gameObject.SetActive(false);
			// The success ending rises and drops the same way as MoveErrorObject, but Finish runs
			// when the path tween completes.
			iTween.MoveTo(m_fixedParent
			              ,iTween.Hash("y",2.5f
			                           ,"easeType", "linear"
			                           ,"time",0.5));
			iTween.MoveTo(m_removeParent
			              ,iTween.Hash("y",2.5f
			                           ,"easeType", "linear"
			                           ,"time",0.5));
			iTween.MoveTo(m_walkingPath
			              ,iTween.Hash("y",-5.6f
			                           ,"easeType", "linear"
			                           ,"time",0.5,"oncomplete","Finish"
			                           ,"oncompletetarget",gameObject));
		}
	}
	
	/// <summary>
	/// Draws one blue line from each object in tempStart to tempEnd, offset by yy. The ones answer
	/// uses each flower's "Pos" child as the start point.
	/// </summary>
	private void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd)
	{
		// Old lines are removed first, so only one set is shown at a time.
		Vectrosity.VectorLine.Destroy(ListLines);
		ListLines.Clear();
		float xx = 0.0f;
		float yy = 0.0f;
		// On level 0, before any column is committed, the lines end 0.5 above the number.
		// Otherwise they end 0.4 below it.
		if(m_currentLevel == 0)
		{
			if(m_clickNum == 0)
			{
				xx = 0;
				yy = 0.5f;
			}
			else
			{
				xx = 0;
				yy = -0.4f;
			}
		}
		else
		{
			xx = 0;
			yy = -0.4f;
		}
		for(int i = 0;i < tempStart.Count;i++)
		{
			if(tempEnd.name == "SumNum" && m_clickNum == 1)
			{
				// In the ones answer, each flower's Pos child is the start point.
				linePoints[0] = new Vector2(tempStart[i].transform.Find("Pos").position.x
				                            ,tempStart[i].transform.Find("Pos").position.y);
			}
			else
			{
				// Everywhere else the object's own position is the start point.
				linePoints[0] = new Vector2(tempStart[i].transform.position.x
				                            ,tempStart[i].transform.position.y);	
			}
			// The end point is the number's position plus the offset.
			linePoints[1] = new Vector2(tempEnd.transform.position.x + xx
			                            ,tempEnd.transform.position.y + yy);
			
			// A new VectorLine is made per object, with width 0.05 and no material given.
			line = new VectorLine ("Line", linePoints, (Material)null, 0.05f);
			line.SetColor((Color)new Color32 (7, 120, 229, 255));
			// Each line is drawn at once and kept so MoveErrorNum can destroy it.
			line.Draw ();
			ListLines.Add(line);
		}
		// The Vectrosity canvas is moved to world space and sorting order 9 so the lines draw over
		// the sprites. Canvases already at 7 or above are left alone.
		if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 7)
		{
			// The canvas is found by name. If it does not exist, nothing here changes.
			GameObject canvas = GameObject.Find("VectorCanvas");
			canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			canvas.GetComponent<Canvas>().sortingOrder = 9;
		}
	}
}
