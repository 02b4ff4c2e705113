/// <summary>
/// Sets the scene to Regrouping small add tasks.
/// </summary>

using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Runs one scene of three-digit addition with regrouping. Each task shows the addend and augend as
/// petals (ones), flowers (tens) and flower bundles (hundreds). The child goes column by column,
/// ones first. In each column they pick how many items make the sum, may bundle ten into the next
/// column, and enter the digit and the carry. Level 0 also has the child type both operands first.
/// Any mismatch runs a step-by-step error display, and then the task is replayed or the next one
/// starts.
/// </summary>
public class RegroupingDualMultipliersManager : SectionManager {
	/// <summary>
	/// Made once in BuildSectionUI and never put under either task root, so NewTest leaves it alive
	/// and BuildSectionUI only resets its y to -7.5. MoveErrorObject and the last branch of
	/// ShowFlowerButton raise it to -5.6. The player is always stood on its top edge, computed from
	/// its renderer height.
	/// </summary>
	private GameObject m_walkingPath;		 					//the ground tiles 
	/// <summary>
	/// The three column frames are rebuilt for every task. Their named children (Up, Down, Zero,
	/// Flower, WhiteBox, CarryBit, the Top and Middle overlays, TransparentUp and TransparentDown)
	/// are switched on and off to show which column the child may work in and to anchor items and
	/// labels.
	/// </summary>
	private GameObject m_hundred;								//hundred group flower
	private GameObject m_ten;									//ten group flower
	private GameObject m_one;									//one group flower
	/// <summary>
	/// The sum line and the plus sign are parented to m_fixedParent after they are placed, so they
	/// are destroyed with it when NewTest rebuilds the task.
	/// </summary>
	private GameObject m_line;									//draw the sum line
	private GameObject m_addSign;								//the addition sign
	/// <summary>
	/// One shared tip for the whole task. It is moved to the top-left corner of the current
	/// column's lower frame whenever a slot or Zero is hovered, shows the previewed count, and is
	/// hidden again when a pick is committed, undone or left.
	/// </summary>
	private GameObject m_tips;									//the input text box

	/// <summary>
	/// Root of the fixed layout of one task: the column frames, sum line, sign, tip, compose
	/// buttons and the written-sum pad. BuildSectionUI creates it fresh and shifts it to center the
	/// columns. NewTest destroys it. MoveErrorObject and the final ShowFlowerButton branch lift it
	/// to y 2.5.
	/// </summary>
	private GameObject m_fixedParent;							//the father of the default
	/// <summary>
	/// Root of every item made for a task: operand petals, flowers and bundles, items added by
	/// composing, moving clones and the blue error numbers. Because all of them sit under this one
	/// object, destroying it in NewTest removes them in a single call.
	/// </summary>
	private GameObject m_removeParent;							//the father of to be removed

	/// <summary>
	/// MouseActions and MoveComposeFloaer recognise the compose buttons by comparing against these
	/// fields and against the names set in BuildSectionUI. The ten and hundred buttons get a
	/// BoxCollider2D and an OnMouseAction there. The thousand button is only placed and hidden.
	/// </summary>
	private GameObject m_composeThousand;						//ten flower compose thousand ui
    private GameObject m_composeTen;							//five flower compose ten ui
    private GameObject m_composeHundred;						//ten flower compose hundred ui

	/// <summary>
	/// Blue text copies of the written-sum digits, made only when an answer is wrong. They stay
	/// hidden while the lines are drawn, are shown and parented to m_removeParent in ShowErrorNum,
	/// then flown to the child's digits and colored green or red by CompareNum.
	/// </summary>
	private GameObject m_carryNum;								//carry number
	private GameObject m_sumNum;								//sum number
	private GameObject m_flowerIsZero;							//if the flower is zero
	private GameObject m_hundredFlowerIsZero;					//if the hundred flower is zero
	private GameObject m_OneFlowerToZero;						//if the flower is zero move to compose
	/// <summary>
	/// Made once in InitGameVariables and not placed under either task root, so it survives every
	/// rebuild.
	/// </summary>
	private GameObject m_bgForMenu;								//background for menu

	/// <summary>
	/// On a tablet, the slot or Zero object last touched. The confirm button commits it, and a
	/// later touch first undoes its preview. It is set back to null when the pick is committed. On
	/// a desktop this stays null, because only the tablet branches assign it.
	/// </summary>
	private GameObject m_clickObj;								//the object of is clicking
	
	/// <summary>
	/// True once a compose button was pressed in the current column. While set, hover previews and
	/// the commit loop work on slots 11..20 only, and the tip shows the slot name modulo 10.
	/// ShowFlowerButton and BuildSectionUI clear it.
	/// </summary>
	private bool m_clickComposeButton;							//is clicking on compose button
	/// <summary>
	/// At level 0 this counts pad presses, so the values 1..6 are the operand steps read by
	/// JudgeInputNun and AnotherMoveErrorNum. Other levels set it to 7 on every press. NewTest and
	/// InitGameVariables reset it to 0.
	/// </summary>
	private int m_TempNum;										//the temp number of input
	/// <summary>
	/// Number of columns committed in the current task: 0 before the ones column, then 1, 2 and 3
	/// after ones, tens and hundreds. It chooses most branches in picking, judging, error display
	/// and the pad steps. It is incremented when a pick is committed, before the judge runs, and
	/// BuildSectionUI resets it.
	/// </summary>
	private int m_clickNum;										//number of click times

	private GameObject m_addendOneNum;					//addend one
	private GameObject m_augendOneNum;					//augend one
	private GameObject m_addendTenNum;					//addend ten
	private GameObject m_augendTenNum;					//augend ten
	private GameObject m_addendHundredNum;				//addend hundred
	private GameObject m_augendHundredNum;				//augend hundred

	private GameObject m_sumOne;						//sum one
	private GameObject m_sumTen;						//sum ten
	private GameObject m_sumhundred;					//sum hundred

	/// <summary>
	/// The written-sum pad. Its named children hold the operand, sum and carry digit texts, the
	/// dashed input boxes, the yellow column marker and both digit pads. The code finds them by
	/// name each time, so renaming a child in the prefab breaks every lookup of it.
	/// </summary>
	private GameObject m_whiteBox;						//number button ui

	/// <summary>
	/// One object per item on screen in each operand column. JudgeInputNun compares typed digits
	/// against these counts, and each judge clones every entry. Composing appends to the addend
	/// tens and hundreds lists, so Count minus the generated digit is the number of bundles made in
	/// that column.
	/// </summary>
	private List<GameObject> m_addendOneArray = new List<GameObject>();
	private List<GameObject> m_augendOneArray = new List<GameObject>();
	private List<GameObject> m_addendTenArray = new List<GameObject>();
	private List<GameObject> m_augendTenArray = new List<GameObject>();
	private List<GameObject> m_addendHundredArray = new List<GameObject>();
	private List<GameObject> m_augendHundredArray = new List<GameObject>();
	/// <summary>
	/// The slots the child committed in the current column. The commit loop in MouseActions fills
	/// it, a compose of ten removes slots 1..10 from it, and ShowFlowerButton, MoveMoreClick,
	/// MoveLessClick and NewTest clear it. Its Count is the digit the child must type for the
	/// column.
	/// </summary>
	private List<GameObject> m_clickFlowerArray = new List<GameObject>();
	/// <summary>
	/// Clones made by the judges, one per operand item, which fly onto the child's picks.
	/// ShowNumButton, MoveMoreClick and MoveLessClick destroy them.
	/// </summary>
	private List<GameObject> m_moveFlowerArray = new List<GameObject>();
	/// <summary>
	/// Items, clones and numbers that MoveErrorObject drops onto the walking path.
	/// UpdatePlayerOnFailure reads their x positions. Only NewTest clears it, so entries from all
	/// steps of one task add up.
	/// </summary>
	private List<GameObject> m_errorFlowerArray = new List<GameObject>();

	/// <summary>
	/// Sets the length of every digit array and the color array, and is the denominator of the
	/// progress ratio in Finish.
	/// </summary>
	private int m_maxTest = 7;							//max test times
	/// <summary>
	/// Index into all digit and color arrays. Start sets it to 0, and only a correct Finish
	/// increments it, so a failed or redone task is rebuilt from the same digits.
	/// </summary>
	private int m_currentTest;							//	each test
	/// <summary>
	/// Set by each judge, SetErrorNum, AnotherMoveErrorNum, MoveErrorObject, RedoCurrentTest and
	/// ShowFlowerButton. Finish reads it to choose the success or failure path.
	/// </summary>
	private bool m_currentTestIsCorrect;				//current test is correct or false

	/// <summary>
	/// While true, MouseActions returns before anything else, including the base handler. A compose
	/// press and a slot commit set it. ControlRodo, NewTest, ShowNumButton, ShowFlowerButton and
	/// the judges' ten-or-more branches clear it.
	/// </summary>
	private bool m_duringAnimation;						//is animation ing
	/// <summary>
	/// Read once from GameController in InitGameVariables. Level 0 adds the operand typing steps
	/// and changes the layout. The other levels differ only in how the digits are drawn.
	/// </summary>
	private int m_currentLevel;							//check the current game level
	private int[] m_randomPetal;						//random petal

	/// <summary>
	/// Width and height of each column's TransparentUp frame, taken from renderer bounds in
	/// BuildSectionUI. They drive column spacing, item rows, compose button heights and label
	/// positions.
	/// </summary>
	private float	m_hY;
	private float	m_hX;
	private float	m_tY;
	private float	m_tX;
	private float	m_oY;
	private float	m_oX;
	/// <summary>
	/// Width of the yellow column marker. It sets the spacing of the written digits: tens sit one
	/// width left of the ones, hundreds two, and the sign three.
	/// </summary>
	private float m_YellowBoxSizeX;

	/// <summary>
	/// One entry per task, indexed by m_currentTest. Each value is the number of items drawn for
	/// that column, so the ranges in InitGameVariables also cap how many petals, flowers and
	/// bundles appear.
	/// </summary>
	private int[] m_addendOne;							//one bit of addend
	private int[] m_addendTen;							//ten bit of addend
	private int[] m_addendHundred;						//hundred bit of addend
	private int[] m_augendOne;							//one bit of augend
	private int[] m_augendTen;							//ten bit of augend
	private int[] m_augendHundred;						//hundred bit of augend
	/// <summary>
	/// Each entry is the name of a child object that is switched on for every item of a task, so
	/// all items in one task share a color.
	/// </summary>
	private string[] m_color;							//flower color

	/// <summary>
	/// Positions of the first ten tens-column slots, saved when a hover goes past slot 10. The
	/// exit, reset and commit paths read them back by index 0..9. A desktop exit clears the list.
	/// </summary>
	private List <Vector3> m_saveTempPos = new List<Vector3>();
	/// <summary>
	/// Every line drawn by drawBundleLines. MoveErrorNum destroys them all together.
	/// </summary>
	private List <VectorLine> ListLines = new List<VectorLine>();

	/// <summary>
	/// Two-point buffer reused by drawBundleLines. Both points are overwritten before each line is
	/// made.
	/// </summary>
	private Vector2[] linePoints = {Vector2.zero,Vector2.zero};
	
	// Prefab, font and picture
    private GameObject m_walkingPathPrefab;
	private GameObject m_hundredPrefab;
	private GameObject m_tenPrefab;
	private GameObject m_onePrefab;

	/// <summary>
	/// Item prefabs: bundles for hundreds, flowers for tens and petals for ones. Each has one child
	/// per color name, which the code switches on by the task's color.
	/// </summary>
	private GameObject m_flowerBindPrefab;
	private GameObject m_flowerPrefab;					//flower prefab
	private GameObject m_petalPrefab;					//petal prefab
	private GameObject m_linePrefab;
	private GameObject m_addPrefab;

	private GameObject m_composeThousandPrefab;			//ten flower compose thousand ui prefab
    private GameObject m_composeTenPrefab;				//five flower compose ten ui prefab
    private GameObject m_composeHundredPrefab;			//ten flower compose hundred ui prefab

	private GameObject m_tipsPrefab;					//input number text prefab
	private GameObject m_whiteBoxPrefab;				//the ui prefab of number button

	private GameObject m_flowerIsZeroPrefab;			//flower is zero
 	private GameObject m_hundredFlowerIsZeroPrefab;		//hundred flower is zero
	private GameObject m_bgForMenuPrefab;				//background for menu prefab

	/// <summary>
	/// Sprite that InitGameVariables puts on the scene object named Background.
	/// </summary>
	private Sprite m_bgPrefab;
	/// <summary>
	/// Set by the first pad press, slot commit, Zero commit or compose of a task. While set,
	/// MouseActions ignores redo and the level menu, info and gold buttons. NewTest, ControlRodo,
	/// ShowNumButton, ShowFlowerButton and accepted pad steps clear it.
	/// </summary>
	private bool m_controlRodo;							//can redo

	/// <summary>
	/// On a tablet, the pad or compose button last pressed down. A touch-up only counts while this
	/// is set, and an exit from that button clears it.
	/// </summary>
	private GameObject m_iosObj;

	public RegroupingDualMultipliersManager ()
	{
	}

	/// <summary>
	/// The order matters. Assets must be loaded before fonts are set on prefabs, and digits must be
	/// generated before BuildSectionUI reads m_currentTest.
	/// </summary>
	private void Start()
	{
        BuildCommonUI();
		
		LoadAssetBundle();
		LoadFont();

		InitGameVariables();

		// BuildSectionUI indexes every digit array with m_currentTest, so it must be 0 before the
		// first build.
		m_currentTest = 0;
		BuildSectionUI();
	}

    private void Update()
    {
    }

    protected override void LoadAssetBundle ()
	{
        // Each asset is fetched by name from the base class's bundle. A name missing from the
        // bundle leaves its field null, and the first use of that field fails.
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>( "WalkingPath" );
        m_hundredPrefab = p_assetBundle.LoadAsset<GameObject>( "Hundred" );
        m_tenPrefab = p_assetBundle.LoadAsset<GameObject>( "Ten" );
        m_onePrefab = p_assetBundle.LoadAsset<GameObject>( "One" );
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>( "Line" );
        m_addPrefab = p_assetBundle.LoadAsset<GameObject>( "Add" );
		
		m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>( "FlowerBind" );
        m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>( "Flower" );
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>( "Petal" );

        m_composeThousandPrefab = p_assetBundle.LoadAsset<GameObject>( "ComposeThousand" );
        // The compose prefabs load from the assets named ComposeHundredAdd and ComposetenAdd.
        // BuildSectionUI renames each copy to ComposeHundred and ComposeTen, which are the names
        // the handlers compare.
        m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject>( "ComposeHundredAdd" );
        m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject>( "ComposetenAdd" );
		
        m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>( "Tips" );
		m_whiteBoxPrefab = p_assetBundle.LoadAsset<GameObject>( "WhiteBox" );

		m_flowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject>( "FlowerIsZeroBg" );
		m_hundredFlowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject>( "HundredFlowerIsZeroBg" );
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>( "BgForMenu" );

		m_bgPrefab = p_assetBundle.LoadAsset<Sprite>( "Bg" );
	}

	/// <summary>
	/// Fonts are set on the prefabs themselves, so every later copy of the pad and the tip picks
	/// them up. Each TextMesh also needs the font's material, or its glyphs will not show.
	/// </summary>
	protected void LoadFont()
	{
		// One font is shared by every text in the scene. It comes from the ResourceManager
		// singleton.
		Font tempFont = ResourceManager.Instance.defaultChineseFont;
		
		m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = tempFont;
		m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = tempFont.material;

		// Both pads have one child per digit, named "0" to "9".
		for(int i = 0;i < 10;i++)
		{
            // Each digit button on both pads keeps its label in a child called Text, which needs
            // both the font and the font's material.
            m_whiteBoxPrefab.transform.Find("ButtonBoxUp").Find (i.ToString()).Find("Text").GetComponent<TextMesh>().font = tempFont;
            m_whiteBoxPrefab.transform.Find("ButtonBoxUp").Find (i.ToString()).Find("Text").GetComponent<MeshRenderer>().material = tempFont.material;
			m_whiteBoxPrefab.transform.Find("ButtonBoxDown").Find (i.ToString()).Find("Text").GetComponent<TextMesh>().font = tempFont;
			m_whiteBoxPrefab.transform.Find("ButtonBoxDown").Find (i.ToString()).Find("Text").GetComponent<MeshRenderer>().material = tempFont.material;
		}

		// The addend digit texts have extra children (MoveText, Remainder, ShowMoveText) that
		// MoveNum animates, so those need the font as well.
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

    /// <summary>
    /// Generates all m_maxTest tasks at start. The level is read once, so a level change needs the
    /// scene to be rebuilt.
    /// </summary>
    protected override void InitGameVariables ()
	{
		// The sprite is set on a scene object found by name, so the scene must contain one called
		// Background with a SpriteRenderer.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;
		// Made here rather than in BuildSectionUI, so one copy exists for the whole scene and is
		// not remade per task.
		m_bgForMenu = Instantiate(m_bgForMenuPrefab);
		
		//check the game level
		m_currentLevel = GameController.Instance.currentLevel;
		// All seven per-task arrays share the length m_maxTest and are indexed together by task
		// number.
		m_addendOne = new int[m_maxTest];
		m_addendTen = new int[m_maxTest];
		m_addendHundred = new int[m_maxTest];
		m_augendOne = new int[m_maxTest];
		m_augendTen = new int[m_maxTest];
		m_augendHundred = new int[m_maxTest];
		m_color = new string[m_maxTest];
		m_TempNum = 0;

		// Holds the hundreds digit of the addend while the augend's hundreds digit is drawn below
		// it, so the augend's digit can be kept strictly smaller.
		int c = 0;
		// Random.Range(int,int) excludes its upper bound, so Range(1,5) gives 1..4 and Range(1,10)
		// gives 1..9. At level 0 the ones sum is at most 4+4=8, so it never carries. The tens loop
		// forces the tens sum to 10 or more, so every level-0 task has exactly one carry, from
		// tens into hundreds.
		for(int i=0; i<m_maxTest; i++)
		{
			if(m_currentLevel == 0)
			{
				// Level 0 draws ones digits from 1..4 and tens digits from 1..9. The hundreds are
				// set a few lines below.
				m_augendOne[i] = Random.Range(1,5);
				m_addendOne[i] = Random.Range(1,5);
				m_addendTen[i] = Random.Range(1,10);
				m_augendTen[i] = Random.Range(1,10);
				// Both tens digits are redrawn together until they reach 10 or more. For example,
				// 3 and 5 (8) are thrown away, while 6 and 7 (13) are kept.
				while(m_addendTen[i] + m_augendTen[i] < 10)
				{
					m_addendTen[i] =  Random.Range(1,10);
					m_augendTen[i] =  Random.Range(1,10);
				}
				// Level 0 gives the addend 1..4 hundreds and the augend none, so the hundreds of
				// the sum are at most 4 plus the carry, which is 5.
				c = Random.Range(1,5);
				m_addendHundred[i] = c;
				m_augendHundred[i] = 0;
			}
			else if(m_currentLevel == 1)
			{
				// Level 1 draws augend ones from 1..9 and addend ones from 0..9, so the ones can
				// carry, for example 9 + 8 = 17.
				m_augendOne[i] = Random.Range(1,10);
				m_addendOne[i] = Random.Range(0,10);
				m_addendTen[i] = Random.Range(0,10);
				m_augendTen[i] = Random.Range(1,10);
				// Redraws until the addend has a non-zero ones or tens digit. The next loop then
				// redraws the tens from 1..9 until they reach 10. An addend tens digit of 0 cannot
				// survive that loop, because the augend's tens are at most 9.
				while(m_addendTen[i] + m_addendOne[i] == 0)
				{
					m_addendOne[i] = Random.Range(0,10);
					m_addendTen[i] = Random.Range(0,10);
				}
				while(m_addendTen[i] + m_augendTen[i] < 10)
				{
					m_addendTen[i] =  Random.Range(1,10);
					m_augendTen[i] =  Random.Range(1,10);
				}
				// Range(1,9) gives 1..8. The augend has no hundreds at this level, so its hundreds
				// digit is left blank in the written sum.
				c = Random.Range(1,9);
				// Level 1 hundreds are at most 8, so even with a carry from the tens the hundreds
				// of the sum stay at 9 or below.
				m_addendHundred[i] = c;
				m_augendHundred[i] = 0;
			}
			else if(m_currentLevel == 2)
			{
				// Level 2 draws its ones and tens the same way as level 1. Only the hundreds
				// differ.
				m_augendOne[i] = Random.Range(1,10);
				m_addendOne[i] = Random.Range(0,10);
				m_addendTen[i] = Random.Range(0,10);
				m_augendTen[i] = Random.Range(1,10);
				while(m_addendTen[i] + m_addendOne[i] == 0)
				{
					m_addendOne[i] = Random.Range(0,10);
					m_addendTen[i] = Random.Range(0,10);
				}
				while(m_addendTen[i] + m_augendTen[i] < 10)
				{
					m_addendTen[i] =  Random.Range(1,10);
					m_augendTen[i] =  Random.Range(1,10);
				}
				// c is 2..5 and Range(1, c) gives 1..c-1, so the augend's hundreds digit is always
				// at least 1 and below the addend's. For example, c=3 allows 1 or 2.
				c = Random.Range(2,6);
				m_addendHundred[i] = c;
				// The largest level-2 hundreds total is 5 + 4 = 9, so the four-digit check below
				// can still reject a task here.
				m_augendHundred[i] = Random.Range(1, c);
			}
			else
			{
				// The final level fixes the addend's tens at 0 and keeps both tens digits below 6,
				// so the tens column never reaches 10 on its own.
				m_augendOne[i] = Random.Range(1,10);
				// In the final level the ones may carry, for example 9 + 9 = 18. The tens total is
				// at most 0 + 5 + 1 = 6. The hundreds total is at most 4 + 3 = 7.
				m_addendOne[i] = Random.Range(0,10);
				m_addendTen[i] = 0;
				m_augendTen[i] = Random.Range(1,6);
				c = Random.Range(2,5);
				m_addendHundred[i] = c;
				m_augendHundred[i] = Random.Range(1, c);
			}
			// Rejects a task that repeats the previous one exactly, or whose sum would reach four
			// digits. A hundreds total above 9 always overflows. A total of exactly 9 overflows
			// only when tens and ones add to 100 or more; for example, 9 hundreds plus (10 tens +
			// 5 ones = 105) gives 1005.
			if(i>0 && m_augendOne[i] == m_augendOne[i-1] && m_addendOne[i] == m_addendOne[i-1]
			   && m_augendTen[i] == m_augendTen[i-1] && m_addendTen[i] == m_addendTen[i-1]
			   && m_augendHundred[i] == m_augendHundred[i-1] && m_addendHundred[i] == m_addendHundred[i-1]
			   || m_addendHundred[i] + m_augendHundred[i] > 9
			   || m_addendHundred[i] + m_augendHundred[i] == 9
			   && ((m_addendTen[i] + m_augendTen[i]) * 10 + m_addendOne[i] + m_augendOne[i]) >= 100)
			{
				// Stepping i back makes the loop draw this slot again instead of keeping the
				// rejected task. Test 0 has no slot before it, so it is drawn again at once.
				i--;
				// When i stays at 0 or above, control falls through to the color switch with the
				// stepped-back index. That earlier slot gets a newly drawn color before i++ brings
				// the loop back to the rejected slot.
				if(i < 0) continue;
			}
			// The index passed to Range is 0..4, so the default branch is never reached. The name
			// chosen selects a same-named child object on each petal, flower and bundle prefab.
			switch(Random.Range(0,5))
			{
			case 0:
				m_color[i] = "Blue";
				break;
			case 1:
				m_color[i] = "Yellow";
				break;
			case 2:
				m_color[i] = "Pink";
				break;
			case 3:
				m_color[i] = "Orange";
				break;
			case 4:
				m_color[i] = "Purple";
				break;
			default:
				m_color[i] = "Red";
				break;
			}
		}
	}
	
    /// <summary>
    /// Builds one task's layout. It is also run from NewTest, so the walking path is kept and only
    /// reset, while everything else is remade.
    /// </summary>
    protected override void BuildSectionUI ()
	{
        // Hides the tablet confirm button at the start of each task, so none is left over from the
        // previous one.
        ChangeiOSConfirmButton(false);

		if(!m_walkingPath)
		{
			m_walkingPath = Instantiate(m_walkingPathPrefab);
		}
		else
		{
			// On a rebuild the path may have been raised to -5.6 by MoveErrorObject or
			// ShowFlowerButton. This puts it back at its starting height.
			m_walkingPath.transform.position = new Vector3(0f, -7.5f, 0f);
		}

		// A new empty root at the origin. The layout is parented to it first and then shifted, so
		// all of it moves together.
		m_fixedParent = new GameObject("Parent");

		m_whiteBox = Instantiate(m_whiteBoxPrefab);
		// The width is measured from this copy's renderer bounds, so it is in world units and
		// follows any scale set on the prefab.
		m_YellowBoxSizeX = m_whiteBox.transform.Find("YellowBox").GetComponent<Renderer>().bounds.size.x;
		// The yellow column marker starts 1.5 widths right of the pad's center, over the ones
		// column. Its width sets the column spacing: tens sit one width left, hundreds two, and
		// the sign three.
		m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.position.x + m_YellowBoxSizeX / 2 + m_YellowBoxSizeX, 
		                                                        m_whiteBox.transform.Find("YellowBox").position.y, 
		                                                        0f);
		// The sum line starts at the right edge of the yellow box, at a fixed y of -1.5.
		m_whiteBox.transform.Find("Line").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x + m_YellowBoxSizeX / 2,
		                                                   -1.5f,
		                                                   0f);
		// Stretches the sum line to four box widths, whatever the sprite's own width is.
		m_whiteBox.transform.Find("Line").localScale = new Vector3((m_YellowBoxSizeX / m_whiteBox.transform.Find("Line").GetComponent<Renderer>().bounds.size.x) * 4,
		                                                     m_whiteBox.transform.Find("Line").localScale.y,
		                                                     1f);

		// The carry input boxes appear only in ShowNumButton, after a column's picks have passed
		// the judge.
		m_whiteBox.transform.Find("InputBoxCarryOne").gameObject.SetActive(false);
		m_whiteBox.transform.Find("InputBoxCarryTen").gameObject.SetActive(false);

		// At level 0 the operand digits are typed by the child, so the carry boxes stay hidden,
		// and a cross-shaped marker and the upper pad start near the ones column.
		if(m_currentLevel == 0)
		{
			m_whiteBox.transform.Find("CarryNumTen").gameObject.SetActive(false);
			m_whiteBox.transform.Find("CarryNumOne").gameObject.SetActive(false);
			m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
			m_whiteBox.transform.Find("CrossYellowBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
			GameObject crossYellowBox = m_whiteBox.transform.Find("CrossYellowBox").gameObject;
			// The cross marker sits 0.55 right of the pad center and 1.2 above it, and the upper
			// pad 1.8 above the marker. JudgeInputNun moves the guide 1.15 left after each correct
			// digit and shifts the marker and pad down for the augend row.
			crossYellowBox.transform.position = new Vector3(m_whiteBox.transform.position.x + 0.55f,
			                                                m_whiteBox.transform.position.y + 1.2f,
			                                                0f);
			m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.position.x + 0.1f,
			                                                                crossYellowBox.transform.position.y + 1.8f,
			                                                                0f);
			GameObject guideSign = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
			guideSign.transform.position = new Vector3(guideSign.transform.position.x + 1.6f, guideSign.transform.position.y, 0f);
		}

		// SumOneNum is placed by the marker's local x. The other digit texts are placed by world
		// x, computed from the marker's world position.
		m_whiteBox.transform.Find("SumOneNum").localPosition = new Vector3(m_whiteBox.transform.Find("YellowBox").localPosition.x,-2.45f,0f);
		m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text = string.Empty;

		if(m_currentLevel == 0)
		{
			// The operand rows sit 3.6 and 1.8 marker widths above the sum row at -2.45. For a
			// marker width of 1, that is y 1.15 for the addend and y -0.65 for the augend.
			m_whiteBox.transform.Find("AddendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x,-2.45f + (m_YellowBoxSizeX * 3.6f),0f);
			m_whiteBox.transform.Find("AugendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x,-2.45f + (m_YellowBoxSizeX * 1.8f),0f);

			// At level 0 the operand texts start hidden. The InputSub boxes (addend row) and
			// InputMinu boxes (augend row) stand in their places until each digit is typed.
			m_whiteBox.transform.Find("AddendOneNum").gameObject.SetActive(false);
			m_whiteBox.transform.Find("AugendOneNum").gameObject.SetActive(false);

			m_whiteBox.transform.Find("InputSubOne").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputMinuOne").gameObject.SetActive(true);

			m_whiteBox.transform.Find("InputSubOne").position = m_whiteBox.transform.Find("AddendOneNum").position;
			m_whiteBox.transform.Find("InputMinuOne").position = m_whiteBox.transform.Find("AugendOneNum").position;

			// Only the addend ones box is opened here, with its dotted line and text box.
			// JudgeInputNun opens the later boxes one by one as each step passes.
			m_whiteBox.transform.Find("InputSubOne").GetComponent<SpriteRenderer>().sortingOrder = -1;
			m_whiteBox.transform.Find("InputSubOne").transform.Find("DottedLine").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputSubOne").transform.Find("TextBox").gameObject.SetActive(true);

			m_whiteBox.transform.Find("AddendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX,m_whiteBox.transform.Find("AddendOneNum").position.y,0f);
			m_whiteBox.transform.Find("AugendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX,m_whiteBox.transform.Find("AugendOneNum").position.y,0f);

			m_whiteBox.transform.Find("AddendTenNum").gameObject.SetActive(false);
			m_whiteBox.transform.Find("AugendTenNum").gameObject.SetActive(false);

			m_whiteBox.transform.Find("InputSubTen").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputMinuTen").gameObject.SetActive(true);
			
			m_whiteBox.transform.Find("InputSubTen").position = m_whiteBox.transform.Find("AddendTenNum").position;
			m_whiteBox.transform.Find("InputMinuTen").position = m_whiteBox.transform.Find("AugendTenNum").position;

			m_whiteBox.transform.Find("SumTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX,m_whiteBox.transform.Find("SumOneNum").position.y,0f);
			m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = string.Empty;

			// A tens digit with nothing to its left is a leading zero and is left blank.
			if(m_addendHundred[m_currentTest] == 0 && m_addendTen[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = string.Empty;
			}
			if(m_augendHundred[m_currentTest] == 0 && m_augendTen[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = string.Empty;
			}

			m_whiteBox.transform.Find("AddendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - (m_YellowBoxSizeX * 2),m_whiteBox.transform.Find("AddendTenNum").position.y,0f);
			m_whiteBox.transform.Find("AugendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - (m_YellowBoxSizeX * 2),m_whiteBox.transform.Find("AugendTenNum").position.y,0f);

			m_whiteBox.transform.Find("AddendHundredNum").gameObject.SetActive(false);
			m_whiteBox.transform.Find("AugendHundredNum").gameObject.SetActive(false);

			m_whiteBox.transform.Find("InputSubHundred").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputMinuHundred").gameObject.SetActive(true);

			m_whiteBox.transform.Find("InputSubHundred").position = m_whiteBox.transform.Find("AddendHundredNum").position;
			m_whiteBox.transform.Find("InputMinuHundred").position = m_whiteBox.transform.Find("AugendHundredNum").position;

			m_whiteBox.transform.Find("SumHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - (m_YellowBoxSizeX * 2),m_whiteBox.transform.Find("SumTenNum").position.y,0f);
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
			// Above level 0 the generated digits are written into the operand texts straight away.
			// The six typing steps of JudgeInputNun never run at these levels, because m_TempNum
			// is 7 on every press.
			m_whiteBox.transform.Find("AddendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x,-2.45f + (m_YellowBoxSizeX * 3.6f),0f);
			m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text = m_addendOne[m_currentTest].ToString();
			m_whiteBox.transform.Find("AugendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x,-2.45f + (m_YellowBoxSizeX * 1.8f),0f);
			m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text = m_augendOne[m_currentTest].ToString();

			m_whiteBox.transform.Find("AddendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX,m_whiteBox.transform.Find("AddendOneNum").position.y,0f);
			m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = m_addendTen[m_currentTest].ToString();
			m_whiteBox.transform.Find("AugendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX,m_whiteBox.transform.Find("AugendOneNum").position.y,0f);
			m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = m_augendTen[m_currentTest].ToString();

			m_whiteBox.transform.Find("SumTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX,m_whiteBox.transform.Find("SumOneNum").position.y,0f);
			m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = string.Empty;

			if(m_addendHundred[m_currentTest] == 0 && m_addendTen[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = string.Empty;
			}
			if(m_augendHundred[m_currentTest] == 0 && m_augendTen[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = string.Empty;
			}

			m_whiteBox.transform.Find("AddendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - (m_YellowBoxSizeX * 2),m_whiteBox.transform.Find("AddendTenNum").position.y,0f);
			m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = m_addendHundred[m_currentTest].ToString();
			m_whiteBox.transform.Find("AugendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - (m_YellowBoxSizeX * 2),m_whiteBox.transform.Find("AugendTenNum").position.y,0f);
			m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = m_augendHundred[m_currentTest].ToString();

			m_whiteBox.transform.Find("SumHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - (m_YellowBoxSizeX * 2),m_whiteBox.transform.Find("SumTenNum").position.y,0f);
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

		// The three answer boxes sit exactly on the sum digits, so a typed digit appears inside
		// its box.
		m_whiteBox.transform.Find("InputBoxOne").position = m_whiteBox.transform.Find("SumOneNum").position;
		m_whiteBox.transform.Find("InputBoxTen").position = m_whiteBox.transform.Find("SumTenNum").position;
		m_whiteBox.transform.Find("InputBoxHundred").position = m_whiteBox.transform.Find("SumHundredNum").position;

		// The sign sits one marker width left of the augend's hundreds digit, on the same row.
		m_whiteBox.transform.Find("Sign").position = new Vector3(m_whiteBox.transform.Find("AugendHundredNum").position.x - m_YellowBoxSizeX,
		                                                         m_whiteBox.transform.Find("AugendHundredNum").position.y,
		                                                         0f);

		// The lower pad sits 3.95 below the pad's center. It stays hidden until ShowNumButton
		// opens it after a column passes.
		m_whiteBox.transform.Find("ButtonBoxDown").localPosition = new Vector3(0f,-3.95f,0f);
		m_whiteBox.transform.Find("ButtonBoxDown").gameObject.SetActive(false);

		m_hundred = Instantiate(m_hundredPrefab);
		m_ten = Instantiate(m_tenPrefab);
		m_one = Instantiate(m_onePrefab);
		
		// Only the ones column is opened at build time. ShowFlowerButton turns on the frames, Zero
		// and slots of the tens and hundreds when work moves to them.
		m_one.transform.Find("Up").gameObject.SetActive(true);
		m_one.transform.Find("Down").gameObject.SetActive(true);
		m_one.transform.Find("Zero").gameObject.SetActive(true);
		m_one.transform.Find("Flower").gameObject.SetActive(true);
		
		// Column sizes are measured once. m_oX stays non-zero after the first build, so rebuilds
		// reuse the stored sizes.
		if(m_oX == 0)
		{
			m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
			m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
			m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
			m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
			m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
			m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		}

        // The columns are laid side by side from the left edge of the pad's renderer. Each center
        // is the previous center plus half of each width. For widths of 3 and a pad width of 8,
        // the hundreds sit at -4, the tens at -1 and the ones at 2.
        m_hundred.transform.position = new Vector3((-(m_whiteBox.GetComponent<Renderer>().bounds.size.x / 2)), -0.85f, 0f);
        m_ten.transform.position = new Vector3(m_hundred.transform.position.x + (m_hX / 2) + (m_tX / 2), -0.85f, 0f);
        m_one.transform.position = new Vector3(m_ten.transform.position.x + (m_tX / 2) + (m_oX / 2), -0.85f, 0f);

		// SetParent keeps world positions, so the columns stay where they are here. They move only
		// when the parent is shifted a few lines below.
		m_hundred.transform.SetParent(m_fixedParent.transform);
		m_ten.transform.SetParent(m_fixedParent.transform);
		m_one.transform.SetParent(m_fixedParent.transform);

        m_line = Instantiate(m_linePrefab);
		m_addSign = Instantiate(m_addPrefab);

		// y is the midpoint of the gap between the upper and lower item areas of the ones column.
		// The sum line and the plus sign are placed from it.
		float y = m_one.transform.Find("TransparentUp").position.y - (m_oY / 2) - ((m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y - (m_oY / 2) - (m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2)) / 2);
		
		// Shifts the group left by half a ten plus half a one column, so the three columns sit
		// centered on screen.
		m_fixedParent.transform.position = new Vector3(-m_tX / 2 - m_oX / 2, 0f, 0f);
		// The sum line's width is a fixed scale of 2.3, not measured from the columns.
		m_line.transform.localScale = new Vector3(2.3f,1f,1f);

		// The sign sits 0.3 left of the hundreds column's left edge and 1 above the gap midpoint
		// y.
		m_addSign.transform.position = new Vector3 (m_hundred.transform.position.x - (m_hX / 2) - 0.3f,
                                                    y + 1f,
		                                            0f);
		// The line is anchored at the right edge of the ones column, at the gap midpoint. These
		// are world positions taken after the parent shift, so the line lines up with the shifted
		// columns.
		m_line.transform.position = new Vector3(m_one.transform.position.x + (m_oX / 2),
                                                y,
		                                        0f);

		m_line.transform.SetParent(m_fixedParent.transform);
		m_addSign.transform.SetParent(m_fixedParent.transform);

        m_tips = Instantiate(m_tipsPrefab);
		m_tips.transform.SetParent(m_fixedParent.transform);
		m_tips.SetActive(false);

        // The copy is renamed because MouseActions, MoveNum and MoveComposeFloaer compare sender
        // and argument names against this name.
        m_composeTen = Instantiate(m_composeTenPrefab);
        m_composeTen.name = "ComposeTen";
        // The collider and OnMouseAction are added at runtime so that this copy can report input
        // events. MouseActions recognises it by comparing sender against m_composeTen.
        m_composeTen.AddComponent<BoxCollider2D>();
        m_composeTen.AddComponent<OnMouseAction>();

        // Placed at the ones column's left edge, 0.1 above the top of its upper frame plus half
        // the button's own height, so its bottom clears the frame.
        m_composeTen.transform.position = new Vector3(m_one.transform.position.x - (m_oX / 2),
                                                        m_one.transform.Find("TransparentUp").position.y + (m_oY / 2) + (m_composeTen.GetComponent<Renderer>().bounds.size.y / 2) + 0.1f,
                                                        0f);
        m_composeTen.transform.SetParent(m_fixedParent.transform);

        // Hidden at build time. ShowFlowerButton shows it when the addend has fewer tens than the
        // augend, and JudgeInputNun shows it once both ones answers are entered.
        m_composeHundred = Instantiate(m_composeHundredPrefab);
        m_composeHundred.name = "ComposeHundred";
        m_composeHundred.AddComponent<BoxCollider2D>();
        m_composeHundred.AddComponent<OnMouseAction>();

        m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - (m_tX / 2),
                                                            m_ten.transform.Find("TransparentUp").position.y + (m_tY / 2) + (m_composeHundred.GetComponent<Renderer>().bounds.size.y / 2) + 0.1f,
                                                            0f);
        m_composeHundred.transform.SetParent(m_fixedParent.transform);
        m_composeHundred.SetActive(false);

        // The thousand button gets no collider or OnMouseAction here. It is only placed above the
        // hundreds column and hidden.
        m_composeThousand = Instantiate(m_composeThousandPrefab);
        m_composeThousand.name = "ComposeThousand";
        
        m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - (m_hX / 2),
                                                            m_hundred.transform.Find("TransparentUp").position.y + (m_hY / 2) + (m_composeThousand.GetComponent<Renderer>().bounds.size.y / 2) + 0.1f,
                                                            0f);
        m_composeThousand.transform.SetParent(m_fixedParent.transform);
        m_composeThousand.SetActive(false);

        // At level 0 bundling stays hidden until both operands are typed. The top overlays mark
        // which item group to count.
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

        // A new item root for each build. Every operand item made below is parented to it.
        m_removeParent = new GameObject("RemoveObj");
		
		// Switching on the prefab's own renderer means every copy made from it after this starts
		// with its base sprite visible.
		m_petalPrefab.GetComponent<SpriteRenderer>().enabled = true;

		// Petals are laid out in rows of five: i % 5 picks the column and i / 5 the row. For
		// example, petal 7 is in column 2, row 1.
		for(int i=0; i < m_addendOne[m_currentTest]; i++)
		{
            // One petal per addend ones unit, each with the task's color child switched on and
            // added to m_addendOneArray.
            GameObject m_tempPetal = Instantiate(m_petalPrefab);

            // Rows are oY/8 apart, starting an eighth below the frame's top edge and lifted by
            // 0.3. Columns are oX/6 apart from the left edge. For i = 7: row 1 and column 2, so
            // the petal sits at left + 2·oX/6 plus half its width.
            float tempY = m_one.transform.Find("TransparentUp").position.y + (m_oY / 2) - (m_oY / 2 / 2 / 2) - ((m_oY / 2 / 2 / 2) * (i / 5)) - (m_tempPetal.GetComponent<Renderer>().bounds.size.y / 2) + 0.3f;
            float tempX = m_one.transform.Find("TransparentUp").position.x - (m_oX / 2) + (m_oX / 2 / 2 / 1.5f) * (i%5) + (m_tempPetal.GetComponent<Renderer>().bounds.size.x / 2);
            m_tempPetal.transform.position = new Vector3(tempX, tempY, 0f);
			m_tempPetal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendOneArray.Add(m_tempPetal);

			m_tempPetal.transform.SetParent(m_removeParent.transform);
		}

		for(int i=0; i < m_augendOne[m_currentTest]; i++)
		{
            GameObject m_tempPetal = Instantiate(m_petalPrefab);

            // Augend petals use the frame's center instead of its top edge, so their rows start
            // oY/2 lower than the addend's.
            float tempY = m_one.transform.Find("TransparentUp").position.y - (m_oY / 2 / 2 / 2) - ((m_oY / 2 / 2 / 2) * (i / 5)) - (m_tempPetal.GetComponent<Renderer>().bounds.size.y / 2) + 0.3f;
            float tempX = m_one.transform.Find("TransparentUp").position.x - (m_oX / 2) + (m_oX / 2 / 2 / 1.5f) * (i%5) + (m_tempPetal.GetComponent<Renderer>().bounds.size.x / 2);
            m_tempPetal.transform.position = new Vector3(tempX,tempY,0f);
			m_tempPetal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendOneArray.Add(m_tempPetal);
			
			m_tempPetal.transform.SetParent(m_removeParent.transform);
		}
		
		m_flowerPrefab.GetComponent<SpriteRenderer>().enabled = true;
	
		// Flowers and bundles are laid out in rows of three, with the 0.15 inset taken from the
		// gaps.
		for(int i=0; i < m_addendTen[m_currentTest]; i++)
		{
            // One flower per addend tens unit, laid out in the tens column's upper frame.
            GameObject m_tempFlower = Instantiate(m_flowerPrefab);
			
            // Rows step by tY/6 - 0.15 and columns by tX/3 - 0.15, with the first row and column
            // inset by a sixth plus 0.15. For i = 4: row 1 and column 1.
            float tempY = m_ten.transform.Find("TransparentUp").position.y + (m_tY / 2) - ((m_tY / 2 / 3 / 2) + 0.15f) - (((m_tY / 2 / 3) - 0.15f) * (i / 3));
            float tempX = m_ten.transform.Find("TransparentUp").position.x - (m_tX / 2) + ((m_tX / 3 / 2) + 0.15f) + ((m_tX / 3) - 0.15f) * (i%3);
            m_tempFlower.transform.position = new Vector3(tempX, tempY, 0f);
			m_tempFlower.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendTenArray.Add(m_tempFlower);
			
			m_tempFlower.transform.SetParent(m_removeParent.transform);
		}

		for(int i=0; i < m_augendTen[m_currentTest]; i++)
		{
            GameObject m_tempFlower = Instantiate(m_flowerPrefab);
			
            // As with the petals, augend flowers start from the frame's center, half a frame lower
            // than the addend's.
            float tempY = m_ten.transform.Find("TransparentUp").position.y - ((m_tY / 2 / 3 / 2) + 0.15f) - (((m_tY / 2 / 3) - 0.15f) * (i / 3));
            float tempX = m_ten.transform.Find("TransparentUp").position.x - (m_tX / 2) + ((m_tX / 3 / 2) + 0.15f) + ((m_tX / 3) - 0.15f) * (i%3);
            m_tempFlower.transform.position = new Vector3(tempX,tempY,0f);
			m_tempFlower.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendTenArray.Add(m_tempFlower);
			
			m_tempFlower.transform.SetParent(m_removeParent.transform);
		}

		m_flowerBindPrefab.GetComponent<SpriteRenderer>().enabled = true;

		for(int i=0; i < m_addendHundred[m_currentTest]; i++)
		{
            // Bundles use the same three-per-row grid, scaled by the hundreds frame size.
            GameObject m_tempFlowerBind = Instantiate(m_flowerBindPrefab);
			
            float tempY = m_hundred.transform.Find("TransparentUp").position.y + (m_hY / 2) - ((m_hY / 2 / 3 / 2) + 0.15f) - (((m_hY / 2 / 3) - 0.15f) * (i / 3));
            float tempX = m_hundred.transform.Find("TransparentUp").position.x - (m_hX / 2) + ((m_hX / 3 / 2) + 0.15f) + ((m_hX / 3) - 0.15f) * (i%3);
            m_tempFlowerBind.transform.position = new Vector3(tempX, tempY, 0f);
			m_tempFlowerBind.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendHundredArray.Add(m_tempFlowerBind);
			
			m_tempFlowerBind.transform.SetParent(m_removeParent.transform);
		}

		for(int i=0; i < m_augendHundred[m_currentTest]; i++)
		{
			GameObject m_tempFlowerBind = Instantiate(m_flowerBindPrefab);

            float tempY = m_hundred.transform.Find("TransparentUp").position.y - ((m_hY / 2 / 3 / 2) + 0.15f) - (((m_hY / 2 / 3) - 0.15f) * (i / 3));
            float tempX = m_hundred.transform.Find("TransparentUp").position.x - (m_hX / 2) + ((m_hX / 3 / 2) + 0.15f) + ((m_hX / 3) - 0.15f) * (i%3);
            m_tempFlowerBind.transform.position = new Vector3(tempX,tempY,0f);
			m_tempFlowerBind.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendHundredArray.Add(m_tempFlowerBind);
			
			m_tempFlowerBind.transform.SetParent(m_removeParent.transform);
		}

		// Level 0 disables the ones column's Zero and slots 1..9 until the augend's hundreds digit
		// is accepted in JudgeInputNun.
		if(m_currentLevel == 0)
		{
			m_one.transform.Find("Zero").gameObject.SetActive(false);
			m_one.transform.Find("Zero").GetComponent<BoxCollider2D>().enabled = false;
			m_one.transform.Find("Flower").gameObject.SetActive(false);

			// Slots 1..9 of the ones column have their PolygonCollider2D switched off.
			// JudgeInputNun switches them back on after the sixth operand step.
			for(int i = 1;i<10;i++)
			{
				m_one.transform.Find("Flower").Find(i.ToString()).GetComponent<PolygonCollider2D>().enabled = false;
			}
		}

		// The pad is parented last, after all its children are placed.
		m_whiteBox.transform.SetParent(m_fixedParent.transform);

		// Every build starts at the ones column with no compose pressed.
		m_clickNum = 0;
		m_clickComposeButton = false;

		// Puts the player on top of the walking path.
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		// The player stands on the top edge of the walking path, whose y comes from its renderer
		// height.
		p_player.transform.position = new Vector3(p_player.transform.position.x,
		                                          m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y,
		                                          0f);
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// All input is ignored while a move or judge animation runs. The flag is cleared by
		// NewTest, ControlRodo, ShowNumButton or ShowFlowerButton.
		if(m_duringAnimation)
		{
			return;
		}
		// Once an answer is in progress, the level menu, info and gold buttons are ignored. The
		// same flag also blocks redo.
		if(m_controlRodo)
		{
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}

		// The base handler runs only after both guards above have passed.
		base.MouseActions(sender, eventString);
		
		// p_blocked comes from the base class. When it is set, none of this scene's own input
		// handling runs.
		if(p_blocked)
		{
			return;
		}

		// Redo fires on a press only, and only before any answer in the task has begun.
		if(sender == p_redo && eventString == "down" && !m_controlRodo)
		{
			RedoCurrentTest();
		}

		// Digit pads. On a tablet a touch-down only marks the pad and stores it in m_iosObj; the
		// press counts on touch-up, and only if the touch did not leave the pad first. On a
		// desktop a mouse-down counts at once.
		if(sender != p_iOSConfirmButton && (sender.transform.parent.name == "ButtonBoxDown" || sender.transform.parent.name == "ButtonBoxUp"))
		{
			// The hover highlight is shown only on a desktop. A tablet shows it on touch-down
			// instead.
			if (eventString == "enter" && ! ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}				
			else if (eventString == "exit")
			{
				// An exit removes the highlight. On a tablet, it also cancels the pending press if
				// the touch left the very button that was pressed.
				sender.transform.Find("Enter").gameObject.SetActive(false);

				if (ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}
			else if (ResourceManager.Instance.isTablet && eventString == "down")
			{
				// A tablet touch-down only highlights and remembers the button. The press itself
				// counts on the following touch-up.
				sender.transform.Find("Enter").gameObject.SetActive(true);
				m_iosObj = sender;
			}				
			else if (!ResourceManager.Instance.isTablet && eventString == "down" || 
			         (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
			{
				// The first pad press locks redo and the menu buttons for the rest of the task.
				m_controlRodo = true;
				sender.transform.Find("Enter").gameObject.SetActive(false);
				// Level 0 counts pad presses through the six operand steps. Other levels jump
				// straight to 7, which JudgeInputNun reads as the sum stage.
				if(m_currentLevel == 0)
				{
					m_TempNum ++;
				}
				else
				{
					m_TempNum = 7;
				}
				
				// JudgeInputNun hides the pressed pad as its first step, so each press enters
				// exactly one digit.
				JudgeInputNun (sender);
			}
		}
		else if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand)
		{
			if (eventString == "enter" && ! ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}					
			else if (eventString == "exit")
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);

				if (ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}
			else if (ResourceManager.Instance.isTablet && eventString == "down")
			{
				//reset num 0
				if(m_clickObj)
				{
					// A preview after a compose starts at slot 11, matching the highlight logic
					// further down.
					int start = 1;

					if(m_clickComposeButton)
					{
						start = 11;
					}

					int end = 0;

					if(m_clickObj.name == "Zero")
					{
						// A stored Zero gives an end of 0, so the undo loop below does not run.
						end = 0;
					}
					else
					{
						end = int.Parse(m_clickObj.name);
					}
					
					for(int i = start;i <= end;i++)
					{
						// The undo differs by column: the ones hide the color layers, the tens do
						// the same and also restore the pushed-back first ten when the preview
						// went past slot 10, and the hundreds swap back to the plain bundle sprite
						// and hide the Nursery overlays.
						if(m_clickNum == 0)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else if(m_clickNum == 1)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							
							if(i > 10)
							{
								for(int j=1; j<11; j++)
								{
									m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
									m_ten.transform.Find("Flower").Find(j.ToString()).position = m_saveTempPos[j-1];
									m_clickObj.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
								}
								m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
						}
						else
						{
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							
							if(i < 10)
							{
								if(m_clickObj.transform.parent.Find("Nursery1"))
								{
									m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
								}
							}
							if(i < 20)
							{
								if(m_clickObj.transform.parent.Find("Nursery2"))
								{
									m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
								}
							}
						}
					}
					
					m_tips.SetActive(false);
					// The "Zero/Enter" path reaches the Zero highlight in each column, so all
					// three are cleared whichever column is active.
					m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
					//remove confirm button
					ChangeiOSConfirmButton(false);
				}
				
				sender.transform.Find("Enter").gameObject.SetActive(true);
				m_iosObj = sender;
			}
			// This is not an else-if. On a tablet the down branch above only marks the button, and
			// the compose fires on the later touch-up.
			if (!ResourceManager.Instance.isTablet && eventString == "down" || 
			    (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
			{
				// Blocks all input until ControlRodo clears the flag after the new item's slide.
				m_duringAnimation = true;

				if(ResourceManager.Instance.isTablet)
				{
					m_iosObj = null;
				}

				sender.transform.Find("Enter").gameObject.SetActive(false);
				// The button hides itself, so each compose works once per display.
				// ShowFlowerButton and JudgeInputNun show it again.
				sender.SetActive(false);
				m_clickComposeButton = true;

				// Bundling ten ones into a ten: the ten petal slots are hidden and taken out of
				// the answer, and a new flower is made at the one column's "pos" marker. It rises
				// to the button, and MoveComposeFloaer then slides it into the tens column.
				if(sender.name == "ComposeTen")
				{
					m_controlRodo = true;

					for(int i=1;i<=10;i++)
					{
						m_one.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
						// List.Remove does nothing for an item that is not in the list, so this
						// works before and after the column is committed. For a committed pick of
						// 12, slots 1..10 leave the list and 11 and 12 stay, so the answer becomes
						// one new ten plus 2.
						m_clickFlowerArray.Remove(m_one.transform.Find("Flower").Find(i.ToString()).gameObject);
					}
					
					// The new flower is added to the addend tens list on purpose. How far that
					// list has grown past the generated digit is how the carry is counted later.
					m_addendTenArray.Add(Instantiate(m_flowerPrefab));
					m_addendTenArray[m_addendTenArray.Count - 1].transform.position = m_one.transform.Find("pos").position;
					// The new flower is shrunk to 0.45 while it rises. MoveComposeFloaer then
					// slides it to the tens column's center.
					m_addendTenArray[m_addendTenArray.Count - 1].transform.localScale = new Vector3(0.45f, 0.45f, 0f);
					m_addendTenArray[m_addendTenArray.Count - 1].transform.SetParent(m_removeParent.transform);
					
					// The color layer is shown straight away only if this compose happens after
					// the ones column was committed.
					if(m_clickNum == 1)
					{
						m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
					}
					
					// The flower rises only in y, for 0.5 s. Then iTween calls MoveComposeFloaer
					// on this object, passing the button's name.
					iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], 
					              iTween.Hash("y", sender.transform.position.y, "easeType", "linear", "time", 0.5, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams",sender.name));
				}
				else if(sender.name == "ComposeHundred")
				{
					m_controlRodo = true;

					for(int i=1;i<=10;i++)
					{
						m_ten.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
						m_clickFlowerArray.Remove(m_ten.transform.Find("Flower").Find(i.ToString()).gameObject);
					}
					
					// Bundling ten tens into a hundred works the same way, one column up, and is
					// counted by how far the hundreds list has grown.
					m_addendHundredArray.Add(Instantiate(m_flowerBindPrefab));
					// The new bundle starts at the tens column's Down marker, at scale 0.6.
					// MoveComposeFloaer shrinks it to 0.3 as it slides into the hundreds column.
					m_addendHundredArray[m_addendHundredArray.Count - 1].transform.position = m_ten.transform.Find("Down").position;
					m_addendHundredArray[m_addendHundredArray.Count - 1].transform.localScale = new Vector3(0.6f, 0.6f, 0f);
					m_addendHundredArray[m_addendHundredArray.Count - 1].transform.SetParent(m_removeParent.transform);

					if(m_clickNum == 2)
					{
						m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
					}
					
					// It rises to 0.15 above the button.
					iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], 
					              iTween.Hash("y", sender.transform.position.y + 0.15f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams",sender.name));
				}
				else if(sender.name == "ComposeThousand")
				{ }
			}
		}
		else if (sender.name == "Zero" || sender == p_iOSConfirmButton && m_clickObj && m_clickObj.name == "Zero")
		{
			// Hovering over Zero (on a tablet, touching it) first undoes any earlier slot preview,
			// then previews a count of 0.
			if (eventString == "enter" && sender != p_iOSConfirmButton)
			{
				//reset num 0
				if(m_clickObj)
				{
					int start = 1;
					
					if(m_clickComposeButton)
					{
						start = 11;
					}
					
					int end = 0;
						
					if(m_clickObj.name == "Zero")
					{
						end = 0;
					}
					else
					{
						end = int.Parse(m_clickObj.name);
					}
					
					for(int i = start;i <= end;i++)
					{
						if(m_clickNum == 0)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else if(m_clickNum == 1)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							
							if(i > 10)
							{
								for(int j=1; j<11; j++)
								{
									m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
									m_ten.transform.Find("Flower").Find(j.ToString()).position = m_saveTempPos[j-1];
									m_clickObj.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
								}
								m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
						}
						else
						{
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							
							if(i < 10)
							{
								if(m_clickObj.transform.parent.Find("Nursery1"))
								{
									m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
								}
							}
							if(i < 20)
							{
								if(m_clickObj.transform.parent.Find("Nursery2"))
								{
									m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
								}
							}
						}
					}
					
					m_tips.SetActive(false);
				}
				
				sender.transform.Find("Enter").gameObject.SetActive(true);

				if(m_clickNum == 0)
				{
					// The tip goes to the top-left corner of the current column's lower frame. For
					// a frame centered at x 0 that is 4 wide and a tip 1 wide, the tip's x is 0 -
					// 2 + 0.5 = -1.5.
					m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - (m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2) + (m_tips.GetComponent<Renderer>().bounds.size.x / 2),
					                                        m_one.transform.Find("TransparentDown").position.y + (m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2) - (m_tips.GetComponent<Renderer>().bounds.size.y / 2));
				}
				if(m_clickNum == 1)
				{
                    m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - (m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2) + (m_tips.GetComponent<Renderer>().bounds.size.x / 2),
                                                            m_ten.transform.Find("TransparentDown").position.y + (m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2) - (m_tips.GetComponent<Renderer>().bounds.size.y / 2));
				}
				if(m_clickNum == 2)
				{
                    m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - (m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2) + (m_tips.GetComponent<Renderer>().bounds.size.x / 2),
                                                            m_hundred.transform.Find("TransparentDown").position.y + (m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2) - (m_tips.GetComponent<Renderer>().bounds.size.y / 2));
				}
				
				m_tips.SetActive(true);
				// Zero always previews the count 0.
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = ( 0).ToString();
				
				if(ResourceManager.Instance.isTablet)
				{
					// On a tablet the Zero is remembered, and the confirm button is shown to
					// commit it.
					ChangeiOSConfirmButton(true);
					m_clickObj = sender;
				}
			}
			// The exit handling is for desktops only. On a tablet the preview stays until the next
			// touch or the confirm.
			if (eventString == "exit" && ! ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				m_tips.SetActive(false);
			}
			// A desktop click, or the tablet confirm button while a Zero is stored, commits the
			// column with nothing picked.
			if (!ResourceManager.Instance.isTablet && eventString == "down" || 
			    (ResourceManager.Instance.isTablet && 
			 	(eventString == "down" && sender == p_iOSConfirmButton && m_clickObj)))
			{
				// Picking Zero commits the column with nothing picked. Zero's own collider and
				// handler are destroyed so it cannot fire twice.
				m_clickNum ++;

				if(ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(false);
					// On tablets the confirm button is the sender, so the stored Zero object is
					// put back in its place before the rest of this block runs.
					sender = m_clickObj;
					m_clickObj = null;
				}

				Destroy (sender.GetComponent<BoxCollider2D>());
				Destroy (sender.GetComponent<OnMouseAction>());
				m_tips.SetActive(false);
				sender.SetActive(false);

				// Locks redo and the menu buttons, then hides the slot group of the column just
				// committed. m_clickNum has already been incremented here, so 1 means the ones
				// column.
				m_controlRodo = true;
				if(m_clickNum == 1)
				{
					m_one.transform.Find("Flower").gameObject.SetActive(false);
				}
				else if(m_clickNum == 2)
				{
					m_ten.transform.Find("Flower").gameObject.SetActive(false);
				}
				else
				{
					m_hundred.transform.Find("Flower").gameObject.SetActive(false);
				}

                // The judge runs with whatever m_clickFlowerArray holds. After a compose the
                // bundle still counts: for 6 + 4, one bundle plus Zero gives 10 + 0 = 10, which
                // matches the 10 moving petals.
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
			// Any other sender must be a digit-named flower slot from 1 to 20. Other objects stop
			// here, so int.Parse(sender.name) below only ever sees those names.
			if (!ResourceManager.Instance.isTablet || (sender != p_iOSConfirmButton))
			{
				//error number check
				bool canChange = false;
				// Only the slot names "1" to "20" pass this test.
				for(int i = 1;i <= 20;i++)
				{
					if(i.ToString() == sender.name)
					{
						canChange = true;
					}
				}
				
				if(!canChange)
				{
					return;
				}
				
				// The tip is placed on every event that reaches here, not only on enter, using the
				// same corner formula as the Zero branch.
				if(m_clickNum == 0)
				{
					m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - (m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2) + (m_tips.GetComponent<Renderer>().bounds.size.x / 2),
					                                        m_one.transform.Find("TransparentDown").position.y + (m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2) - (m_tips.GetComponent<Renderer>().bounds.size.y / 2));
				}
				if(m_clickNum == 1)
				{
                    m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - (m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2) + (m_tips.GetComponent<Renderer>().bounds.size.x / 2),
                                                            m_ten.transform.Find("TransparentDown").position.y + (m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2) - (m_tips.GetComponent<Renderer>().bounds.size.y / 2));
				}
				if(m_clickNum == 2)
				{
                    m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - (m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2) + (m_tips.GetComponent<Renderer>().bounds.size.x / 2),
                                                            m_hundred.transform.Find("TransparentDown").position.y + (m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2) - (m_tips.GetComponent<Renderer>().bounds.size.y / 2));
				}
			}

			if (eventString == "enter" && sender != p_iOSConfirmButton)
			{
				//reset num 0
				if(m_clickObj)
				{
					int start = 1;
						
					if(m_clickComposeButton)
					{
						start = 11;
					}
						
					int end = 0;
					
					if(m_clickObj.name == "Zero")
					{
						end = 0;
					}
					else
					{
						end = int.Parse(m_clickObj.name);
					}
					
					for(int i = start;i <= end;i++)
					{
						if(m_clickNum == 0)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else if(m_clickNum == 1)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							
							if(i > 10 && m_composeHundred.activeSelf == true)
							{
								for(int j=1; j<11; j++)
								{
									m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
									m_ten.transform.Find("Flower").Find(j.ToString()).position = m_saveTempPos[j-1];
									m_clickObj.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
								}
								m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
						}
						else
						{
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
						
							if(i < 10)
							{
								if(m_clickObj.transform.parent.Find("Nursery1"))
								{
									m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
								}
							}
							if(i < 20)
							{
								if(m_clickObj.transform.parent.Find("Nursery2"))
								{
									m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
								}
							}
						}
					}
					
					m_tips.SetActive(false);
					m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
				}
				
				// After a compose, slots 1..10 already stand for the bundled ten, so hover
				// previews start at 11. The tip then shows name % 10, with 20 shown as "10"; for
				// example, slot 13 shows 3.
				int changeStart = 1;
				
				if(m_clickComposeButton)
				{
					changeStart = 11;
				}
				
				// Lights every slot up to the hovered one, so the preview shows the whole count
				// rather than one item.
				for(int i = changeStart;i <= int.Parse(sender.name);i++)	
				{
					if(m_clickNum == 0)
					{
						sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					}
					else if(m_clickNum == 1)
					{
						sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
						
						// Going past slot 10 while the tens-to-hundreds compose is offered starts
						// a second ten. The first ten's flowers are pushed behind (sorting order
						// -1) and their positions saved, so the exit and reset paths can put them
						// back from m_saveTempPos.
						if(i > 10 && m_composeHundred.activeSelf == true)
						{
							for(int j=1; j<11; j++)
							{
								m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = -1;
								m_saveTempPos.Add(m_ten.transform.Find("Flower").Find(j.ToString()).position);
								sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
							m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(true);
						}
					}
					else
					{
						// A hundreds preview swaps each slot's sprite for the colored child's
						// sprite. The undo paths swap back to the prefab's plain sprite.
						sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
					
						// Nursery1 appears once the tenth slot is lit, and Nursery2 at the
						// twentieth.
						if(i == 10)
						{
							if(sender.transform.parent.Find("Nursery1"))
							{
								sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
							}
						}
						if(i == 20)
						{
							if(sender.transform.parent.Find("Nursery2"))
							{
								sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
							}
						}
					}
				}

				m_tips.SetActive(true);

				if(m_clickComposeButton)
				{
					m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();

					if(int.Parse(sender.name) % 10 == 0)
					{
						m_tips.transform.Find("Text").GetComponent<TextMesh>().text = ("10");
					}
				}
				else
				{
					m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (sender.name).ToString();
				}
				
				// On a tablet the hovered slot is remembered, and the confirm button is shown to
				// commit it.
				if(ResourceManager.Instance.isTablet)
				{
					m_clickObj = sender;
					ChangeiOSConfirmButton(true);
				}
			}
			// A desktop exit turns off every slot the matching enter lit and puts back any
			// pushed-back first ten.
			if (eventString == "exit" && ! ResourceManager.Instance.isTablet)
			{
				int start = 1;
				
				if(m_clickComposeButton)
				{
					start = 11;
				}
				
				for(int i = start;i <= int.Parse(sender.name);i++)	
				{
					if(m_clickNum == 0)
					{
						sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
					}
					else if(m_clickNum == 1)
					{
						sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						
						if(i > 10 && m_composeHundred.activeSelf == true)
						{
							for(int j=1; j<11; j++)
							{
								m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
								m_ten.transform.Find("Flower").Find(j.ToString()).position = m_saveTempPos[j-1];
								sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
							m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
					}
					else
					{
						sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
						
						if(i < 10)
						{
							if(sender.transform.parent.Find("Nursery1"))
							{
								sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
							}
						}
						if(i < 20)
						{
							if(sender.transform.parent.Find("Nursery2"))
							{
								sender.transform.parent.Find("Nursery2").gameObject.SetActive(false);
							}
						}
					}
				}
				
				m_tips.SetActive(false);
				// The saved positions belong to this hover only, so they are dropped on exit,
				// before the next hover adds ten more.
				m_saveTempPos.Clear();
			}
			// A desktop click, or the tablet confirm button while a slot is stored, commits the
			// previewed count.
			if (!ResourceManager.Instance.isTablet && eventString == "down" || 
			    (ResourceManager.Instance.isTablet && 
			 	(eventString == "down" && sender == p_iOSConfirmButton && m_clickObj)))
			{
				// On a tablet the confirm button is the sender, so the stored slot takes its place
				// for the rest of this block.
				if(ResourceManager.Instance.isTablet)
				{
					sender = m_clickObj;
					m_clickObj = null;
					ChangeiOSConfirmButton(false);
				}

				m_tips.SetActive(false);
				// The column count goes up before the judge runs, so 1 below means the ones
				// column.
				m_clickNum ++;

				// Zero is removed from the column as soon as a number is committed, so a column
				// cannot be answered twice.
				sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);

				// Confirming the pick: slots above the chosen number are destroyed, and those at
				// or below lose their input components and join m_clickFlowerArray. That list then
				// holds exactly the child's answer for this column.
				if(m_clickComposeButton)
				{
					for(int i = 11;i <= 20;i++)
					{
						if(i > int.Parse(sender.name))
						{
							Destroy (sender.transform.parent.Find(i.ToString()).gameObject);
						}
						else
						{
							// Each kept slot loses its OnMouseAction. Slots that use a
							// PolygonCollider2D also lose it. Slots with a BoxCollider2D keep
							// their collider.
							Destroy (sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());

							if(!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
							{
								Destroy (sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
							}
							else
							{
								Destroy (sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
							}
							
							m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
						}
					}
				}
				else
				{
					// Without a compose, a pick of 7 destroys slots 8..20 and adds slots 1..7 to
					// the list.
					for(int i = 1;i <= 20;i++)
					{
						if(i > int.Parse(sender.name))
						{
							Destroy (sender.transform.parent.Find(i.ToString()).gameObject);
						}
						else
						{
							Destroy (sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());

							if(!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
							{
								Destroy (sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
							}
							else
							{
								Destroy (sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
							}

							m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
						}
					}
				}

				// The color layers of picked items are hidden before judging. They come back in
				// ShowNumButton, or are left off when the answer is wrong.
				for(int i = 0;i < m_clickFlowerArray.Count;i++)
				{
					if(m_clickNum == 1)
					{
                        m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
					}
					else if(m_clickNum == 2)
					{
                        m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
						
						// When the tens pick went past slot 10, the first ten are put back at
						// their saved positions and drawn in front again before judging.
						if(m_clickFlowerArray.Count > 10)
						{
							for(int j=1; j<11; j++)
							{
								m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
								m_ten.transform.Find("Flower").Find(j.ToString()).position = m_saveTempPos[j-1];
								sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
							m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
					}
					else
					{
                        // Picked hundreds slots go back to the plain bundle sprite until the
                        // judge's result is known.
                        m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
					}
				}
				
                // Input stays locked until the judging animation ends and one of ShowNumButton,
                // ControlRodo or Finish clears these flags.
                m_controlRodo = true;
                m_duringAnimation = true;

				// The judge for the column just committed starts its fly-in animation.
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

	/// <summary>
	/// Clearing the result first means a redone task is never counted as a success.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

    /// <summary>
    /// Rebuilds the whole task from its stored digits. Destroying both parents removes every object
    /// made for the task, and the lists are cleared because they still refer to those destroyed
    /// objects.
    /// </summary>
    protected override void NewTest ()
	{
		// Unity destroys these at the end of the frame, so the old and new roots briefly exist
		// side by side.
		Destroy(m_fixedParent);
		Destroy(m_removeParent);

		// The lists are emptied because every entry points at an object that is being destroyed
		// with the roots.
		m_addendOneArray.Clear();
		m_addendTenArray.Clear();
		m_addendHundredArray.Clear();
		m_augendOneArray.Clear();
		m_augendTenArray.Clear();
		m_augendHundredArray.Clear();

		m_clickFlowerArray.Clear();
		m_moveFlowerArray.Clear();
		m_errorFlowerArray.Clear();
				
		// BuildSectionUI also resets m_clickNum and m_clickComposeButton, while this method resets
		// the input locks and the level-0 step counter.
		BuildSectionUI();
		m_duringAnimation = false;

        m_TempNum = 0;
        m_controlRodo = false;
	}

	/// <summary>
	/// Places the middle beacon at the x of an error object before the base class moves the player
	/// there.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		Vector3 tempPos = p_beaconMiddle.transform.position;
		// Each error object replaces the x only when it lies left of the one just before it in the
		// list. For x values 3, 1, 2 the beacon ends at 1. With an empty list the beacon keeps its
		// position.
		for(int i = 0;i < m_errorFlowerArray.Count;i++)
		{
			if(i == 0)
			{
                tempPos.x = m_errorFlowerArray[i].transform.position.x;
			}
			else
			{
                if(m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i - 1].transform.position.x)
				{
                    tempPos.x = m_errorFlowerArray[i].transform.position.x;
				}
			}
		}
		
		p_beaconMiddle.transform.position = tempPos;
		
		// The base class uses the beacon that was just placed.
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Runs after a result animation. Only a correct answer advances m_currentTest and adds
	/// progress; for example, after the 3rd correct task the ratio is 3/7 ≈ 0.43.
	/// </summary>
	private void Finish()
	{
		// The player is put back at x -8.5, standing on the path, before either result is
		// reported.
		p_player.transform.position = new Vector3(-8.5f, 
		                                          m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y,
		                                          0f);
		//check the answer 
		if(m_currentTestIsCorrect)
		{
			// Only a correct task advances to the next one. A failed task keeps its index, so the
			// same digits come back.
			m_currentTest ++;

			// Call parent functions
			float progressRatio = (float)( m_currentTest ) / (float)( m_maxTest );
			
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(progressRatio);
		}
		else
		{
			// Failure first runs this class's override, which places the beacon, then reports to
			// the status bar.
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Unlocks input a short time after a compose slide, which is longer than the 0.1 s slide
	/// itself.
	/// </summary>
	private IEnumerator ControlRodo()
	{
		// The 0.2 s wait outlasts the 0.1 s slide started in MoveComposeFloaer.
		yield return new WaitForSeconds(0.2f);
		m_controlRodo = false;
		m_duringAnimation = false;
	}

	/// <summary>
	/// Animates borrowing on the written number: a digit slides off and a remainder one lower
	/// appears in its place. When a digit has been moved in from the left, the remainder starts
	/// from that digit plus 10; for example, 3 becomes 13-1=12.
	/// </summary>
	private IEnumerator MoveNum(string str)
	{
		// The tens branch runs for the ten-compose button's name or the TenToOneBorrowBg child's
		// name. The hundreds branch runs for the hundred-compose button or HundredToTenBorrowBg.
		if(str == m_composeTen.name || str == m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.name)
		{
			m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x,
			                                                                                   m_whiteBox.transform.Find("AddendTenNum").position.y + 1,
			                                                                                   0f);

			// A ShowMoveText of "1" marks that a ten was already moved in from the hundreds, so
			// the remainder counts from the digit plus 10.
			if(int.Parse(m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").GetComponent<TextMesh>().text) == 1)
			{
				m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().text = ((int.Parse(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text) + 10) - 1).ToString();
			}
			else
			{
				m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text) - 1).ToString();
			}

			// MoveText slides 1 right over 0.5 s. The remainder appears 0.05 s in. After 0.5 s
			// MoveText rises 0.5, and 0.45 s later it is hidden.
			iTween.MoveTo(m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject, iTween.Hash("x", m_whiteBox.transform.Find("AddendTenNum").position.x + 1f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds(0.05f);
			m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject, iTween.Hash("y", m_whiteBox.transform.Find("AddendTenNum").position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds(0.45f);

			m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject.SetActive(false);
			
			// The ones' MoveText then appears 0.3 left of the ones digit and 0.5 above it.
			m_whiteBox.transform.Find("AddendOneNum").Find("MoveText").position = new Vector3(m_whiteBox.transform.Find("AddendOneNum").position.x - 0.3f,
			                                                                                  m_whiteBox.transform.Find("AddendOneNum").position.y + 0.5f,
			                                                                                  0f);
			m_whiteBox.transform.Find("AddendOneNum").Find("MoveText").gameObject.SetActive(true);
		}
		
		else if(str == m_composeHundred.name || str == m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.name)
		{
			m_whiteBox.transform.Find("AddendHundredNum").Find("Remainder").position = new Vector3(m_whiteBox.transform.Find("AddendHundredNum").position.x,
			                                                                                       m_whiteBox.transform.Find("AddendHundredNum").position.y + 1,
			                                                                                       0f);
			// The hundreds remainder is the digit minus one. For example, 4 shows 3.
			m_whiteBox.transform.Find("AddendHundredNum").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text) - 1).ToString();
			iTween.MoveTo(m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject, iTween.Hash("x", m_whiteBox.transform.Find("AddendHundredNum").position.x + 1f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds(0.05f);
			m_whiteBox.transform.Find("AddendHundredNum").Find("Remainder").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject, iTween.Hash("y", m_whiteBox.transform.Find("AddendHundredNum").position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds(0.45f);

			m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject.SetActive(false);
			
			// After the hundreds animation, the tens' ShowMoveText appears 0.3 left of the tens
			// digit and 0.5 above it.
			m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x - 0.3f,
			                                                                                      m_whiteBox.transform.Find("AddendTenNum").position.y + 0.5f,
			                                                                                      0f);
			m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").gameObject.SetActive(true);

			m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().text = ((int.Parse(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text) + 10) - 1).ToString();
		}
	}

	/// <summary>
	/// Called by iTween when the new item reaches the compose button. It slides the item into the
	/// next column, then unlocks input after 0.2 s through ControlRodo.
	/// </summary>
	private void MoveComposeFloaer(string str)
	{
		if(str == m_composeTen.name)
		{
			// The new flower slides in x to the tens column's center over 0.1 s.
			iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], 
			              iTween.Hash("x", m_ten.transform.position.x, "easeType", "linear", "time", 0.1));

			// Opens the answer pads only when the compose happens after its column was committed.
			// A compose made before committing is judged together with the pick.
			if(m_clickNum == 1)
			{
			    // This MoveTo on this object has no target position, so it works as a 0.1 s timer
			    // that calls ShowNumButton.
			    iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.1, "oncomplete", "ShowNumButton","onCompleteTarget",this.gameObject));
			}
			// Input is unlocked 0.2 s later, whether or not the pads open.
			StartCoroutine(ControlRodo());
		}
		else if(str == m_composeHundred.name)
		{
			// The new bundle slides to the hundreds column's center and shrinks from 0.6 to 0.3
			// over 0.1 s.
			iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], 
			              iTween.Hash("x", m_hundred.transform.position.x, "easeType", "linear", "time", 0.1));
			iTween.ScaleTo(m_addendHundredArray[m_addendHundredArray.Count - 1], 
			               iTween.Hash("x",0.3f,"y", 0.3f,"easeType", "linear", "time", 0.1));

			if(m_clickNum == 2)
			{
			    iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.1, "oncomplete", "ShowNumButton","onCompleteTarget",this.gameObject));
			}
			StartCoroutine(ControlRodo());
		}
	}

    /// <summary>
    /// Judges the ones column. Clones of every addend and augend petal fly onto the child's answer
    /// while the originals fade to 40%, so the counts can be seen to line up or not.
    /// </summary>
    private void ClickOneJudge()
    {
        for(int i=0; i < m_addendOneArray.Count; i++)
        {
            // The base sprite is switched off before cloning, so the clone's is off too. The clone
            // is made before the fade, so it keeps full opacity while the original dims to 0.4.
            m_addendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
            // m_moveFlowerArray is empty before this loop, so index i of the addend list is also
            // the clone's index.
            m_moveFlowerArray.Add(Instantiate(m_addendOneArray[i]));
            m_addendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.4f);
            m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
        }

        // Augend clones are added after all addend clones, so indexes run addend first, then
        // augend.
        for(int j=0 ;j < m_augendOneArray.Count; j++)
        {
            m_augendOneArray[j].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_augendOneArray[j]));
            m_augendOneArray[j].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.4f);
            m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
        }
        
        // The count of tens the child made by bundling is how far m_addendTenArray has grown past
        // the generated addend tens digit. The child's ones total is that count times ten plus the
        // petals picked in the answer area. For 7+5: one bundle plus 2 picked gives 10+2=12,
        // matching the 12 moving petals, so the else branch below treats the answer as right.
        if(((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10) + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
        {
            //error
            m_currentTestIsCorrect = false;
            // Too few: for 7 + 5, picking 8 with no bundle gives 8 against 12 moving petals.
            // Petals 0..7 fly onto the picks and petals 8..11 go to the error list.
            for(int i=0;i < m_moveFlowerArray.Count;i++)
            {
                if(i < ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10) + m_clickFlowerArray.Count)
                {
                    // With one new ten, moving petals 0..9 fly into the new flower's Pos1..Pos10
                    // slots and become its children, so they move and vanish with it. Petals from
                    // index 10 on map onto picked petals 0, 1, ….
                    if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) == 1)
                    {
                        if(i < 10)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], 
                                          iTween.Hash("x",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
                                                      "y",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
                                                      "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], 
                                           iTween.Hash("x",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
                                                       "y",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y,
                                                       "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30,"easeType", "linear", "time", 0.5));
                            m_moveFlowerArray[i].transform.SetParent(m_addendTenArray[m_addendTenArray.Count - 1].transform);
                        }
                        else
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], 
                                          iTween.Hash("x",m_clickFlowerArray[i - 10].transform.position.x,
                                                      "y",m_clickFlowerArray[i - 10].transform.position.y,
                                                      "easeType", "linear", "time", 0.5));       
                            iTween.ScaleTo(m_moveFlowerArray[i], 
                                           iTween.Hash("x",m_clickFlowerArray[i - 10].transform.localScale.x,
                                                       "y",m_clickFlowerArray[i - 10].transform.localScale.y,
                                                       "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z,"easeType", "linear", "time", 0.5));
                        }
                    }
                    else
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], 
                                      iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
                                                  "y",m_clickFlowerArray[i].transform.position.y,
                                                  "easeType", "linear", "time", 0.5));    
                        iTween.ScaleTo(m_moveFlowerArray[i], 
                                       iTween.Hash("x",m_clickFlowerArray[i].transform.localScale.x,
                                                   "y",m_clickFlowerArray[i].transform.localScale.y,
                                                   "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,"easeType", "linear", "time", 0.5));
                    }
                }
                else
                {
                    // Moving petals beyond the child's total have no target, so they stay put and
                    // are shown as errors.
                    m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                }
            }
            // A 1 s timer hands over to MoveErrorObject after the fly-in.
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject","onCompleteTarget",this.gameObject));
        }
        else if(((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10) + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
        {
            //error
            m_currentTestIsCorrect = false;
            // Too many: the loop runs over the child's total, so the child's extra picks can be
            // listed as errors.
            for(int i=0;i < ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10) + m_clickFlowerArray.Count;i++)
            {
                if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) == 1)
                {
                    // A bundled ten with fewer than 10 petals available is itself wrong, so the
                    // new flower is listed as an error once, on the first pass.
                    if(m_moveFlowerArray.Count < 10)
                    {
                        if(i == 0)
                        {
                            m_errorFlowerArray.Add(m_addendTenArray[m_addendTenArray.Count - 1]);
                        }
                        if(i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], 
                                          iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
                                                      "y",m_clickFlowerArray[i].transform.position.y,
                                                      "easeType", "linear", "time", 0.5));    
                            iTween.ScaleTo(m_moveFlowerArray[i], 
                                           iTween.Hash("x",m_clickFlowerArray[i].transform.localScale.x,
                                                       "y",m_clickFlowerArray[i].transform.localScale.y,
                                                       "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,"easeType", "linear", "time", 0.5));
                        }
                        else
                        {
                            if(i >= m_clickFlowerArray.Count && 
                               i < m_moveFlowerArray.Count)
                            {
                                iTween.MoveTo(m_moveFlowerArray[i], 
                                              iTween.Hash("x",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
                                                          "y",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
                                                          "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo(m_moveFlowerArray[i], 
                                               iTween.Hash("x",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
                                                           "y",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y,
                                                           "easeType", "linear", "time", 0.5));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30,
                                                                                              "easeType", "linear", "time", 0.5));
                                m_moveFlowerArray[i].transform.SetParent(m_addendTenArray[m_addendTenArray.Count - 1].transform);
                            }
                            else if(i < m_clickFlowerArray.Count)
                            {
                                m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                            }
                        }
                    }
                    else
                    {
                        // With a bundle and 10 or more moving petals: for 12 moving against a
                        // bundle plus 4 picks (14), petals 0..9 fill the flower, petals 10 and 11
                        // land on picks 0 and 1, and picks 2 and 3 become errors.
                        if(i < m_moveFlowerArray.Count)
                        {
                            if(i < 10)
                            {
                                iTween.MoveTo(m_moveFlowerArray[i], 
                                              iTween.Hash("x",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
                                                          "y",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
                                                          "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo(m_moveFlowerArray[i], 
                                               iTween.Hash("x",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
                                                           "y",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y,
                                                           "easeType", "linear", "time", 0.5));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30,
                                                                                              "easeType", "linear", "time", 0.5));
                                m_moveFlowerArray[i].transform.SetParent(m_addendTenArray[m_addendTenArray.Count - 1].transform);
                            }
                            else
                            {
                                iTween.MoveTo(m_moveFlowerArray[i], 
                                              iTween.Hash("x",m_clickFlowerArray[i - 10].transform.position.x,
                                                          "y",m_clickFlowerArray[i - 10].transform.position.y,
                                                          "easeType", "linear", "time", 0.5));       
                                iTween.ScaleTo(m_moveFlowerArray[i], 
                                               iTween.Hash("x",m_clickFlowerArray[i - 10].transform.localScale.x,
                                                           "y",m_clickFlowerArray[i - 10].transform.localScale.y,
                                                           "easeType", "linear", "time", 0.5));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z,
                                                                                              "easeType", "linear", "time", 0.5));
                            }
                        }
                        else
                        {
                            m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
                        }
                    }
                }
                else
                {
                    // Without a bundle, picks beyond the moving count are errors. For example, 9
                    // picks against 7 petals leave picks 7 and 8.
                    if(i < m_moveFlowerArray.Count)
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], 
                                      iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
                                                  "y",m_clickFlowerArray[i].transform.position.y,
                                                  "easeType", "linear", "time", 0.5));    
                        iTween.ScaleTo(m_moveFlowerArray[i], 
                                       iTween.Hash("x",m_clickFlowerArray[i].transform.localScale.x,
                                                   "y",m_clickFlowerArray[i].transform.localScale.y,
                                                   "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
                                                                                      "easeType", "linear", "time", 0.5));
                    }
                    else
                    {
                        m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                    }
                }
            }
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject","onCompleteTarget",this.gameObject));
        }
        //right
        else
        {
            // The ones total matches. The new ten, if any, keeps the first ten petals, scaled by
            // 0.45 to fit its slots. The rest land on the picked petals.
            m_currentTestIsCorrect = true;
            // Correct: every moving petal has a target, either a slot in the new flower or a
            // picked petal.
            for(int i=0;i<m_moveFlowerArray.Count;i++)
            {
                if(i < 10 && (m_addendTenArray.Count - m_addendTen[m_currentTest]) == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], 
                                  iTween.Hash("x",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
                                              "y",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
                                              "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], 
                                   iTween.Hash("x",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x * 0.45f,
                                               "y",m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y * 0.45f,
                                               "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30,
                                                                                  "easeType", "linear", "time", 0.5));
                }
                else if((m_addendTenArray.Count - m_addendTen[m_currentTest]) == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i],                  
                                  iTween.Hash("x",m_clickFlowerArray[i - 10].transform.position.x,
                                              "y",m_clickFlowerArray[i - 10].transform.position.y,
                                              "easeType", "linear", "time", 0.5));    
                    iTween.ScaleTo(m_moveFlowerArray[i], 
                                   iTween.Hash("x",m_clickFlowerArray[i - 10].transform.localScale.x,
                                               "y",m_clickFlowerArray[i - 10].transform.localScale.y,
                                               "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z,"easeType", "linear", "time", 0.5));
                }
                else
                {
                    iTween.MoveTo(m_moveFlowerArray[i], 
                                  iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
                                              "y",m_clickFlowerArray[i].transform.position.y,
                                              "easeType", "linear", "time", 0.5));    
                    iTween.ScaleTo(m_moveFlowerArray[i], 
                                   iTween.Hash("x",m_clickFlowerArray[i].transform.localScale.x,
                                               "y",m_clickFlowerArray[i].transform.localScale.y,
                                               "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
                                                                                  "easeType", "linear", "time", 0.5));
                }
            }
            
            // With fewer than 10 picked, the answer boxes open after the fly-in. With 10 or more,
            // input is just unlocked again so the remaining ten can be bundled before moving on.
            if(m_clickFlowerArray.Count < 10)
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowNumButton","onCompleteTarget",this.gameObject));
            }
            else
            {
                // For 7 + 5 with 12 picked and no bundle, the counts match and input is freed.
                // Pressing the ten-compose button then turns slots 1..10 into a flower, and
                // MoveComposeFloaer opens the pads because m_clickNum is 1.
                m_duringAnimation = false;
				m_controlRodo = false;
            }
        }
    }

    /// <summary>
    /// Judges the tens column the same way as the ones, with flowers and new hundreds.
    /// </summary>
    private void ClickTenJudge()
    {
        // The flower made by bundling ones is in m_addendTenArray, so it is cloned here too and
        // the carried ten joins the tens total.
        for(int i=0; i < m_addendTenArray.Count; i++)
        {
            m_addendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_addendTenArray[i]));
            m_addendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.4f);
            m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
        }

        for(int j=0; j < m_augendTenArray.Count; j++)
        {
            m_augendTenArray[j].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_augendTenArray[j]));
            m_augendTenArray[j].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.4f);
            m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
        }
        
        // Same count check as the ones column, one place up. Bundles made is how far the hundreds
        // list has grown past the generated hundreds digit.
        if(((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10) + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
        {
            //error
            m_currentTestIsCorrect = false;
            for(int i=0;i < m_moveFlowerArray.Count;i++)
            {
                if(i < ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10) + m_clickFlowerArray.Count)
                {
                    if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) == 1)
                    {
                        if(i < 10)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], 
                                          iTween.Hash("x",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
                                                      "y",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
                                                      "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], 
                                           iTween.Hash("x",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
                                                       "y",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y,
                                                       "easeType", "linear", "time", 0.5));
                            // Flowers are turned by 90 minus the slot angle rather than the slot
                            // angle plus 30 used for petals. The flower and petal sprites start in
                            // different orientations.
                            iTween.RotateTo(m_moveFlowerArray[i], 
                                            iTween.Hash("z", 90-m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z, "easeType", "linear", "time", 0.5));
                            m_moveFlowerArray[i].transform.SetParent(m_addendHundredArray[m_addendHundredArray.Count - 1].transform);
                        }
                        else
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], 
                                          iTween.Hash("x",m_clickFlowerArray[i - 10].transform.position.x,
                                                      "y",m_clickFlowerArray[i - 10].transform.position.y,
                                                       "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], 
                                           iTween.Hash("x",m_clickFlowerArray[i - 10].transform.localScale.x,
                                                       "y",m_clickFlowerArray[i - 10].transform.localScale.y,
                                                       "easeType", "linear", "time", 0.5));
                        }
                    }
                    else
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], 
                                      iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
                                                  "y",m_clickFlowerArray[i].transform.position.y,
                                                  "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_moveFlowerArray[i], 
                                       iTween.Hash("x",m_clickFlowerArray[i].transform.localScale.x,
                                                   "y",m_clickFlowerArray[i].transform.localScale.y,
                                                    "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 
                                                                                      90-m_clickFlowerArray[i].transform.localEulerAngles.z, 
                                                                                      "easeType", "linear", "time", 0.5));
                    }
                }
                else
                {
                    // Moving flowers beyond the child's total stay put as errors.
                    m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                }
            }
            // A 1 s timer hands over to MoveErrorObject.
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject","onCompleteTarget",this.gameObject));
        }
        else if(((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10) + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
        {
            //error
            m_currentTestIsCorrect = false;
            for(int i=0;i < ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10) + m_clickFlowerArray.Count;i++)
            {
                if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) == 1)
                {
                    // A hundreds bundle made with fewer than 10 flowers available is listed as an
                    // error once, on the first pass.
                    if(m_moveFlowerArray.Count < 10)
                    {
                        if(i == 0)
                        {
                            m_errorFlowerArray.Add(m_addendHundredArray[m_addendHundredArray.Count - 1]);
                        }
                        if(i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], 
                                          iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
                                                      "y",m_clickFlowerArray[i].transform.position.y,
                                                       "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], 
                                           iTween.Hash("x",m_clickFlowerArray[i].transform.localScale.x,
                                                       "y",m_clickFlowerArray[i].transform.localScale.y,
                                                       "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 
                                                                                          90-m_clickFlowerArray[i].transform.localEulerAngles.z, 
                                                                                          "easeType", "linear", "time", 0.5));
                        }
                        else
                        {
                            if(i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                            {
                                iTween.MoveTo(m_moveFlowerArray[i], 
                                              iTween.Hash("x",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
                                                          "y",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
                                                          "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo(m_moveFlowerArray[i], 
                                               iTween.Hash("x",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
                                                           "y",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y,
                                                           "easeType", "linear", "time", 0.5));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90-m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z, "easeType", "linear", "time", 0.5));
                                m_moveFlowerArray[i].transform.SetParent(m_addendHundredArray[m_addendHundredArray.Count - 1].transform);
                            }
                            else if(i < m_clickFlowerArray.Count)
                            {
                                m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                            }
                        }
                    }
                    else
                    {
                        if(i < m_moveFlowerArray.Count)
                        {
                            if(i < 10)
                            {
                                iTween.MoveTo(m_moveFlowerArray[i], 
                                              iTween.Hash("x",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
                                                          "y",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
                                                          "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo(m_moveFlowerArray[i], 
                                               iTween.Hash("x",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
                                                           "y",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y,
                                                            "easeType", "linear", "time", 0.5));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z, "easeType", "linear", "time", 0.5));

                                m_moveFlowerArray[i].transform.SetParent(m_addendHundredArray[m_addendHundredArray.Count - 1].transform);
                            }
                            else
                            {
                                iTween.MoveTo(m_moveFlowerArray[i], 
                                              iTween.Hash("x",m_clickFlowerArray[i - 10].transform.position.x,
                                                          "y",m_clickFlowerArray[i - 10].transform.position.y,
                                                          "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo(m_moveFlowerArray[i], 
                                               iTween.Hash("x",m_clickFlowerArray[i - 10].transform.localScale.x,
                                                           "y",m_clickFlowerArray[i - 10].transform.localScale.y,
                                                            "easeType", "linear", "time", 0.5));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90-m_clickFlowerArray[i - 10].transform.localEulerAngles.z, 
                                                                                              "easeType", "linear", "time", 0.5));
                            }
                        }
                        else
                        {
                            // With a bundle and 10 or more moving flowers, each pick past the
                            // moving count (index i - 10) is an error.
                            m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
                        }
                    }
                }
                else
                {
                    if(i < m_moveFlowerArray.Count)
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], 
                                      iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
                                                  "y",m_clickFlowerArray[i].transform.position.y,
                                                   "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_moveFlowerArray[i], 
                                       iTween.Hash("x",m_clickFlowerArray[i].transform.localScale.x,
                                                   "y",m_clickFlowerArray[i].transform.localScale.y,
                                                   "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 
                                                                                      90-m_clickFlowerArray[i].transform.localEulerAngles.z, 
                                                                                      "easeType", "linear", "time", 0.5));
                    }
                    else
                    {
                        // Without a bundle, the child's extra picks are the errors.
                        m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                    }
                }
            }
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject","onCompleteTarget",this.gameObject));
        }
        else
        {
            m_currentTestIsCorrect = true;

            // Once the tens answer is accepted, the flower that was bundled into a ten in the ones
            // step has already been counted, so it is hidden.
            if(m_addendTenArray.Count > 0)
            {
                m_addendTenArray[m_addendTenArray.Count - 1].gameObject.SetActive(false);
            }
            
            for(int i=0;i<m_moveFlowerArray.Count;i++)
            {
                if(i < 10 && (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], 
                                  iTween.Hash("x",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
                                              "y",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
                                              "easeType", "linear", "time", 0.5));
                    // Flowers landing in the new bundle shrink to 0.3 of the slot scale to fit it.
                    iTween.ScaleTo(m_moveFlowerArray[i], 
                                   iTween.Hash("x",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x * 0.3f,
                                               "y",m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y * 0.3f,
                                               "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90-m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z,
                                                                                  "easeType", "linear", "time", 0.5));
                }
                else if((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], 
                                  iTween.Hash("x",m_clickFlowerArray[i - 10].transform.position.x,
                                              "y",m_clickFlowerArray[i - 10].transform.position.y,
                                              "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], 
                                   iTween.Hash("x",m_clickFlowerArray[i - 10].transform.localScale.x,
                                               "y",m_clickFlowerArray[i - 10].transform.localScale.y,
                                               "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 
                                                                                  90-m_clickFlowerArray[i - 10].transform.localEulerAngles.z, 
                                                                                  "easeType", "linear", "time", 0.5));
                }
                else
                {
                    iTween.MoveTo(m_moveFlowerArray[i], 
                                  iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
                                              "y",m_clickFlowerArray[i].transform.position.y,
                                              "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], 
                                   iTween.Hash("x",m_clickFlowerArray[i].transform.localScale.x,
                                               "y",m_clickFlowerArray[i].transform.localScale.y,
                                               "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 
                                                                                  90-m_clickFlowerArray[i].transform.localEulerAngles.z, 
                                                                                  "easeType", "linear", "time", 0.5));
                }
            }
            
            // Fewer than 10 picks opens the pads. With 10 or more, input is freed so the child can
            // bundle a hundred first.
            if(m_clickFlowerArray.Count < 10)
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowNumButton","onCompleteTarget",this.gameObject));
            }
            else
            {
                m_duringAnimation = false;
				m_controlRodo = false;
            }
        }
    }
    
    /// <summary>
    /// Judges the hundreds column: bundles are matched one to one with the picked slots.
    /// </summary>
    private void ClickHundredJudge()
    {
        // As in the ones and tens, originals lose their base sprite and dim to 0.4, while
        // full-opacity clones are made to fly.
        for(int i=0; i < m_addendHundredArray.Count; i++)
        {
            m_addendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_addendHundredArray[i]));
            m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.4f);
            m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
        }
        
        for(int j=0 ;j < m_augendHundredArray.Count; j++)
        {
            m_augendHundredArray[j].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_augendHundredArray[j]));
            m_augendHundredArray[j].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.4f);
            m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
        }
        
        // Hundreds are never regrouped, because task generation keeps the total below 1000. So the
        // count is a plain comparison of picked bundles against moving bundles, and each mismatch
        // direction has its own follow-up.
        if(m_clickFlowerArray.Count < m_moveFlowerArray.Count)
        {
            //error
            m_currentTestIsCorrect = false;
            // Too few: for 5 moving bundles and 3 picks, clones 0..2 fly onto the picks and clones
            // 3 and 4 become errors.
            for(int i=0;i < m_moveFlowerArray.Count;i++)
            {
                if(i < m_clickFlowerArray.Count)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], 
                                  iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
                                              "y",m_clickFlowerArray[i].transform.position.y,
                                              "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], 
                                   iTween.Hash("x",m_clickFlowerArray[i].transform.localScale.x,
                                               "y",m_clickFlowerArray[i].transform.localScale.y,
                                               "easeType", "linear", "time", 0.5));
                }
                else
                {
                    m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                }
            }
            // MoveMoreClick cleans up the matched clones before the errors drop.
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveMoreClick","onCompleteTarget",this.gameObject));
        }
        else if(m_clickFlowerArray.Count > m_moveFlowerArray.Count)
        {
            //error
            m_currentTestIsCorrect = false;
            // Too many: for 5 moving and 6 picked, the sixth pick becomes an error.
            for(int i=0;i < m_clickFlowerArray.Count;i++)
            {
                if(i < m_moveFlowerArray.Count)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], 
                                  iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
                                              "y",m_clickFlowerArray[i].transform.position.y,
                                              "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], 
                                   iTween.Hash("x",m_clickFlowerArray[i].transform.localScale.x,
                                               "y",m_clickFlowerArray[i].transform.localScale.y,
                                               "easeType", "linear", "time", 0.5));
                }
                else
                {
                    m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                }
            }
            // MoveLessClick cleans up every clone before the errors drop.
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveLessClick","onCompleteTarget",this.gameObject));
        }
        else
        {
            // Correct hundreds: the last addend bundle is hidden, and each clone lands on its
            // picked slot one to one.
            m_currentTestIsCorrect = true;

            if(m_addendHundredArray.Count > 0)
            {
                m_addendHundredArray[m_addendHundredArray.Count - 1].gameObject.SetActive(false);
            }

            for(int i=0;i<m_moveFlowerArray.Count;i++)
            {
                iTween.MoveTo(m_moveFlowerArray[i], 
                              iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
                                          "y",m_clickFlowerArray[i].transform.position.y,
                                          "easeType", "linear", "time", 0.5));
                iTween.ScaleTo(m_moveFlowerArray[i], 
                               iTween.Hash("x",m_clickFlowerArray[i].transform.localScale.x,
                                           "y",m_clickFlowerArray[i].transform.localScale.y,
                                           "easeType", "linear", "time", 0.5));
            }
            
            if(m_clickFlowerArray.Count < 10)
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowNumButton","onCompleteTarget",this.gameObject));
            }
            else
            {
                m_duringAnimation = false;
				m_controlRodo = false;
            }
        }
    }

    /// <summary>
    /// Runs after too few bundles were picked. The first loop goes only up to the picked count, so
    /// the surplus moving copies stay visible as the error objects, while the matched copies are
    /// removed.
    /// </summary>
    private void MoveMoreClick()
    {
        // Destroys only the clones that landed on picks. The surplus clones are already in
        // m_errorFlowerArray and stay for MoveErrorObject.
        for(int i =0; i < m_clickFlowerArray.Count; i++)
        {
            Destroy(m_moveFlowerArray[i]);
        }

        for(int i =0; i < m_clickFlowerArray.Count; i++)
        {
            // Picked bundles get their colored sprite back.
            m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
        }

        m_moveFlowerArray.Clear();
        m_clickFlowerArray.Clear();

        // A 0.5 s timer hands over to MoveErrorObject.
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject","onCompleteTarget",this.gameObject));
    }
    
    /// <summary>
    /// The mirror case: every moving copy had a matching picked bundle, so all copies go. The
    /// picked bundles beyond them stay in m_errorFlowerArray.
    /// </summary>
    private void MoveLessClick()
    {
        // Every clone had a matching pick, so all of them are destroyed. The extra picks in the
        // error list stay.
        for(int i =0; i < m_moveFlowerArray.Count; i++)
        {
            Destroy(m_moveFlowerArray[i]);
        }
        
        for(int i =0; i < m_moveFlowerArray.Count; i++)
        {
            // Only the first picks, one per clone, are recolored. The extra picks keep their plain
            // sprite.
            m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
        }
        
        m_moveFlowerArray.Clear();
        m_clickFlowerArray.Clear();
        
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject","onCompleteTarget",this.gameObject));
    }

    /// <summary>
    /// Runs after a correct judge animation: it restores the picked items' colors, removes the
    /// moving copies and opens the digit pads for this column.
    /// </summary>
    private void ShowNumButton()
    {
	    // Frees redo and the menu buttons. m_duringAnimation is cleared in the column branches
	    // below.
	    m_controlRodo = false;

        for(int i=0; i<m_clickFlowerArray.Count; i++)
        {
            // Ones and tens items get their color layer back. Hundreds slots take the colored
            // bundle sprite instead.
            if(m_clickNum <= 2)
            {
                m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
            else
            {
                m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
            }
        }

        // The new ten's color layer is shown only after the ones-step animation, so its petals
        // land before it appears.
        if(m_addendTenArray.Count > m_addendTen[m_currentTest])
        {
            if(m_clickNum == 1)
            {
                m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
        }

        if(m_addendHundredArray.Count > m_addendHundred[m_currentTest])
        {
            if(m_clickNum == 2)
            {
                m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
        }

        // The clones are destroyed here, but the list itself is cleared later in ShowFlowerButton.
        for(int i =0; i < m_moveFlowerArray.Count; i++)
        {
            Destroy(m_moveFlowerArray[i]);
        }

        // After the hundreds column there is no carry to enter, so only the lower digit pad opens.
        if(m_clickNum < 3)
        {
            m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
            // The upper pad sits 0.5 left of the tens addend digit and 2.5 above it.
            m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x - 0.5f, m_whiteBox.transform.Find("AddendTenNum").position.y + 2.5f, 0f);

        }
        // The lower pad, for the column's sum digit, opens for every column.
        m_whiteBox.transform.Find("ButtonBoxDown").gameObject.SetActive(true);

		// m_clickNum counts committed columns: 1 is ones, 2 is tens, 3 is hundreds. Each branch
		// opens that column's digit box, and the carry box where there is one.
		if(m_clickNum == 1)
		{
			m_duringAnimation = false;

            m_composeTen.SetActive(false);
            // The tens column's CarryBit marker is shown while the ones carry is entered.
            // JudgeInputNun hides it once both digits are in.
            m_ten.transform.Find("CarryBit").gameObject.SetActive(true);
            m_one.transform.Find("WhiteBox").gameObject.SetActive(true);
            
            m_whiteBox.transform.Find("InputBoxCarryOne").gameObject.SetActive(true);
            // The carry box is written one unit above the tens addend digit, where a carried 1
            // sits in column addition.
            m_whiteBox.transform.Find("InputBoxCarryOne").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x, m_whiteBox.transform.Find("AddendTenNum").position.y + 1, 0f);
            // The box shows only its dotted line and text box. JudgeInputNun swaps those for the
            // solid Box when the digit is typed.
            m_whiteBox.transform.Find("InputBoxCarryOne").GetComponent<SpriteRenderer>().enabled = false;
            m_whiteBox.transform.Find("InputBoxCarryOne").Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxCarryOne").Find("TextBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxCarryOne").Find("Box").gameObject.SetActive(false);

            // GuideUp lines up with the carry box and GuideDown with the ones sum box, so each pad
            // points at the digit it fills.
            m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").position = new Vector3(m_whiteBox.transform.Find("InputBoxCarryOne").position.x,m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").position.y,0f);


            m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxOne").GetComponent<SpriteRenderer>().enabled = false;
            m_whiteBox.transform.Find("InputBoxOne").Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxOne").Find("TextBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxOne").Find("Box").gameObject.SetActive(false);

            m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxOne").position.x,m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y,0f);
		}
		else if(m_clickNum == 2)
		{
			m_duringAnimation = false;
            // The hundred-compose button is hidden while the tens answer is being entered.
            m_composeHundred.SetActive(false);
			
            m_ten.transform.Find("WhiteBox").gameObject.SetActive(true);
            
            m_whiteBox.transform.Find("InputBoxCarryTen").gameObject.SetActive(true);
            // The tens carry box sits one unit above the hundreds addend digit.
            m_whiteBox.transform.Find("InputBoxCarryTen").position = new Vector3(m_whiteBox.transform.Find("AddendHundredNum").position.x, m_whiteBox.transform.Find("AddendHundredNum").position.y + 1, 0f);
            m_whiteBox.transform.Find("InputBoxCarryTen").GetComponent<SpriteRenderer>().enabled = false;
            m_whiteBox.transform.Find("InputBoxCarryTen").Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxCarryTen").Find("TextBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxCarryTen").Find("Box").gameObject.SetActive(false);

            m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").position = new Vector3(m_whiteBox.transform.Find("InputBoxCarryTen").position.x,m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").position.y,0f);


            // The hundreds column's CarryBit marker is shown while the tens carry is entered.
            m_hundred.transform.Find("CarryBit").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxTen").GetComponent<SpriteRenderer>().enabled = false;
            m_whiteBox.transform.Find("InputBoxTen").Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxTen").Find("TextBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxTen").Find("Box").gameObject.SetActive(false);

            m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxTen").position.x,m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y,0f);
		}
		else
		{
			m_duringAnimation = false;

            // The hundreds column has no carry box. Only its sum box opens.
            m_hundred.transform.Find("WhiteBox").gameObject.SetActive(true);

            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxHundred").GetComponent<SpriteRenderer>().enabled = false;
            m_whiteBox.transform.Find("InputBoxHundred").Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxHundred").Find("TextBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxHundred").Find("Box").gameObject.SetActive(false);

            m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxHundred").position.x,m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y,0f);
		}
    }

	/// <summary>
	/// Handles a digit pressed on either pad. m_TempNum 1..6 are the level-0 steps for typing the
	/// operands: addend ones, tens, hundreds, then augend ones, tens, hundreds. Each correct digit
	/// moves the yellow guide one column left, and a wrong one shows the count through
	/// AnotherMoveErrorNum. Values above 6 mean the sum stage.
	/// </summary>
	private void JudgeInputNun(GameObject buttonName)
	{
        // The pad that was pressed hides itself, so each press is one digit. A correct step turns
        // the pad back on.
        buttonName.transform.parent.gameObject.SetActive(false);

        //input One
        if (m_TempNum == 1)
        {
	        // At level 0 only the upper pad writes operand digits. A lower-pad press in these
	        // steps reaches only the checks.
	        if (buttonName.transform.parent.name == "ButtonBoxUp")
	        {
		        if(m_currentLevel == 0)
		        {
					m_whiteBox.transform.Find("InputSubOne").gameObject.SetActive(false);
					m_whiteBox.transform.Find("AddendOneNum").gameObject.SetActive(true);
					m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text = buttonName.name;
					// The highlight over the addend ones is turned off once its digit is typed.
					m_one.transform.Find("OneTop").Find("Bg").gameObject.SetActive(false);
		        }
			}

            // At levels above 0 the operand texts are set when the scene is built. An empty text
            // only occurs for a leading-zero digit, which skips the check.
            if (m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text != string.Empty)
            {
                // Compares the typed text with the number of items on screen. Comparing against
                // the count rather than the generated digit keeps the check tied to what the child
                // can see.
                if (m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text == m_addendOneArray.Count.ToString())
                {
                    // A correct digit frees input, highlights the next column's items, reopens the
                    // upper pad and opens the next dashed box.
                    m_controlRodo = false;
                    m_ten.transform.Find("TenTop").Find("Bg").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("InputSubTen").GetComponent<SpriteRenderer>().sortingOrder = -1;
                    m_whiteBox.transform.Find("InputSubTen").transform.Find("DottedLine").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("InputSubTen").transform.Find("TextBox").gameObject.SetActive(true);

                    GameObject guideSignL = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                    // The guide moves 1.15 left, one column over, to the next digit.
                    guideSignL.transform.position = new Vector3(guideSignL.transform.position.x - 1.15f, guideSignL.transform.position.y, 0f);
                }
                else
                {
                    // A wrong digit leaves the pad hidden and input locked. AnotherMoveErrorNum
                    // then shows the true count and, through the error chain, ends in Finish.
                    AnotherMoveErrorNum();
                }
            }
        }
        //input Ten
		else if (m_TempNum == 2)
        {
	        if (buttonName.transform.parent.name == "ButtonBoxUp")
	        {
		        if(m_currentLevel == 0)
		        {
					m_ten.transform.Find("TenTop").Find("Bg").gameObject.SetActive(false);
					m_whiteBox.transform.Find("InputSubTen").gameObject.SetActive(false);
					m_whiteBox.transform.Find("AddendTenNum").gameObject.SetActive(true);
					m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = buttonName.name;
		        }
			}

            if (m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text != string.Empty)
            {
                // The typed tens digit must equal the number of flowers shown for the addend.
                if (m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text == m_addendTenArray.Count.ToString())
                {
                    m_controlRodo = false;
                    m_hundred.transform.Find("HundredTop").Find("Bg").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("InputSubHundred").GetComponent<SpriteRenderer>().sortingOrder = -1;
                    m_whiteBox.transform.Find("InputSubHundred").transform.Find("DottedLine").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("InputSubHundred").transform.Find("TextBox").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);

                    GameObject guideSignL = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                    guideSignL.transform.position = new Vector3(guideSignL.transform.position.x - 1.15f, guideSignL.transform.position.y, 0f);
                }
                else
                {
                    AnotherMoveErrorNum();
                }
            }
        }
        //input Hundred
		else if (m_TempNum == 3)
        {
	        if (buttonName.transform.parent.name == "ButtonBoxUp")
	        {
		        if(m_currentLevel == 0)
		        {
					m_whiteBox.transform.Find("InputSubHundred").gameObject.SetActive(false);
					m_whiteBox.transform.Find("AddendHundredNum").gameObject.SetActive(true);
					m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = buttonName.name;
					m_hundred.transform.Find("HundredTop").Find("Bg").gameObject.SetActive(false);
		        }
			}

            if (m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text != string.Empty)
            {
                if (m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text == m_addendHundredArray.Count.ToString())
                {
                    m_controlRodo = false;
                    // After the addend row, the Top overlays give way to the Middle overlays,
                    // which mark the augend items.
                    m_one.transform.Find("OneMiddle").Find("Bg").gameObject.SetActive(true);

					m_one.transform.Find("OneTop").gameObject.SetActive(false);
					m_ten.transform.Find("TenTop").gameObject.SetActive(false);
					m_hundred.transform.Find("HundredTop").gameObject.SetActive(false);
					
					m_one.transform.Find("OneMiddle").gameObject.SetActive(true);
					m_ten.transform.Find("TenMiddle").gameObject.SetActive(true);
					m_hundred.transform.Find("HundredMiddle").gameObject.SetActive(true);

                    //input One
                    m_whiteBox.transform.Find("InputMinuOne").GetComponent<SpriteRenderer>().sortingOrder = -1;
                    m_whiteBox.transform.Find("InputMinuOne").transform.Find("DottedLine").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("InputMinuOne").transform.Find("TextBox").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);

                    GameObject crossYellowBoxLeft = m_whiteBox.transform.Find("CrossYellowBox").gameObject;
                    // The cross marker drops to 0.8 below the pad center, and the pad moves 2
                    // lower for the augend row.
                    crossYellowBoxLeft.transform.position = new Vector3(m_whiteBox.transform.position.x + 0.55f,m_whiteBox.transform.position.y - 0.8f,0f);
                    m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.Find("ButtonBoxUp").position.x,m_whiteBox.transform.Find("ButtonBoxUp").position.y - 2f,0f);

                    GameObject guideSignL = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                    // Moves the guide 2.3 to the right, back over the ones column after the
                    // addend's hundreds, as the layout switches to the augend row.
                    guideSignL.transform.position = new Vector3(guideSignL.transform.position.x + 2.3f, guideSignL.transform.position.y, 0f);
                }
                else
                {
                    AnotherMoveErrorNum();
                }
            }
        }
        //input augend one 
		else if (m_TempNum == 4)
        {
			if (buttonName.transform.parent.name == "ButtonBoxUp")
			{
				if(m_currentLevel == 0)
				{
					m_whiteBox.transform.Find("InputMinuOne").gameObject.SetActive(false);
					m_whiteBox.transform.Find("AugendOneNum").gameObject.SetActive(true);
					m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text = buttonName.name;
					m_one.transform.Find("OneMiddle").Find("Bg").gameObject.SetActive(false);
				}
			}

            if (m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text != string.Empty)
            {
                // The typed digit must equal the number of augend petals shown.
                if (m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text == m_augendOneArray.Count.ToString())
                {
                    m_controlRodo = false;
                    m_ten.transform.Find("TenMiddle").Find("Bg").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("InputMinuTen").GetComponent<SpriteRenderer>().sortingOrder = -1;
                    m_whiteBox.transform.Find("InputMinuTen").transform.Find("DottedLine").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("InputMinuTen").transform.Find("TextBox").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);

                    GameObject guideSignL = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                    guideSignL.transform.position = new Vector3(guideSignL.transform.position.x - 1.15f, guideSignL.transform.position.y, 0f);
                }
                else
                {
                    AnotherMoveErrorNum();
                }
            }
        }
        //input augend ten 
		else if (m_TempNum == 5)
        {
	        if (buttonName.transform.parent.name == "ButtonBoxUp")
	        {
		        if(m_currentLevel == 0)
		        {
					m_whiteBox.transform.Find("InputMinuTen").gameObject.SetActive(false);
					m_whiteBox.transform.Find("AugendTenNum").gameObject.SetActive(true);
					m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = buttonName.name;
					m_ten.transform.Find("TenMiddle").Find("Bg").gameObject.SetActive(false);
		        }
			}

            if (m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text != string.Empty)
            {
                // The typed tens digit must equal the number of augend flowers shown.
                if (m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text == m_augendTenArray.Count.ToString())
                {
                    m_controlRodo = false;
                    m_hundred.transform.Find("HundredMiddle").Find("Bg").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("InputMinuHundred").GetComponent<SpriteRenderer>().sortingOrder = -1;
                    m_whiteBox.transform.Find("InputMinuHundred").transform.Find("DottedLine").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("InputMinuHundred").transform.Find("TextBox").gameObject.SetActive(true);
                    m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);

                    GameObject guideSignL = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
                    guideSignL.transform.position = new Vector3(guideSignL.transform.position.x - 1.15f, guideSignL.transform.position.y, 0f);
                }
                else
                {
                    AnotherMoveErrorNum();
                }
            }
        }
        //input augend hundred 
		else if (m_TempNum == 6)
        {
	        if (buttonName.transform.parent.name == "ButtonBoxUp")
	        {
		        if(m_currentLevel == 0)
		        {
					m_whiteBox.transform.Find("InputMinuHundred").gameObject.SetActive(false);
					m_whiteBox.transform.Find("AugendHundredNum").gameObject.SetActive(true);
					m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = buttonName.name;
					m_hundred.transform.Find("HundredMiddle").Find("Bg").gameObject.SetActive(false);
		        }
			}

            if (m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text != string.Empty)
            {
                // The last operand step: a correct hundreds digit ends typing and opens the ones
                // column for picking.
                if (m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text == m_augendHundredArray.Count.ToString())
                {
                    m_controlRodo = false;
                    // The upper pad and cross marker go away, and the usual yellow column marker
                    // takes their place.
                    m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(false);
                    m_whiteBox.transform.Find("CrossYellowBox").gameObject.SetActive(false);

					m_one.transform.Find("OneMiddle").gameObject.SetActive(false);
					m_ten.transform.Find("TenMiddle").gameObject.SetActive(false);
					m_hundred.transform.Find("HundredMiddle").gameObject.SetActive(false);

					m_one.transform.Find("Up").gameObject.SetActive(true);
					m_one.transform.Find("Down").gameObject.SetActive(true);
					m_one.transform.Find("Zero").gameObject.SetActive(true);
					m_one.transform.Find("Zero").GetComponent<BoxCollider2D>().enabled = true;
					m_one.transform.Find("Flower").gameObject.SetActive(true);

                    // Both compose buttons stay hidden until JudgeInputNun's ones block shows them
                    // again.
                    m_composeTen.SetActive(false);
                    m_composeHundred.SetActive(false);

                    m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(true);

                    // Unlocks flower slots 1..9 in the ones column. These were disabled at level 0
                    // so picking could not start before both operands were typed.
                    for(int i = 1;i<10;i++)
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
        ///////////////////the methods of left up
        if(m_clickNum == 1)
        {
            // At level 0, m_TempNum keeps rising after the sixth press, so every later press
            // passes the > 6 test. Other levels set it to 7 on each press.
            if (buttonName.transform.parent.name == "ButtonBoxUp" && m_TempNum > 6)
            {
	            m_controlRodo = false;
                m_whiteBox.transform.Find("InputBoxCarryOne").gameObject.SetActive(false);
                // The carry digit appears exactly where its dashed box was.
                m_whiteBox.transform.Find("CarryNumOne").gameObject.SetActive(true);
                m_whiteBox.transform.Find("CarryNumOne").position = m_whiteBox.transform.Find("InputBoxCarryOne").position;
                m_whiteBox.transform.Find("CarryNumOne").GetComponent<TextMesh>().text = buttonName.name;
            }
		
            if (buttonName.transform.parent.name == "ButtonBoxDown")
            {
	            m_controlRodo = false;
                // The dashed outline is swapped for the solid Box, and the typed ones digit is
                // shown.
                m_whiteBox.transform.Find("InputBoxOne").Find("DottedLine").gameObject.SetActive(false);
                m_whiteBox.transform.Find("InputBoxOne").Find("TextBox").gameObject.SetActive(false);
                m_whiteBox.transform.Find("InputBoxOne").Find("Box").gameObject.SetActive(true);
                m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text = buttonName.name;
            }
            // The ones column is judged only after both the carry digit and the ones digit have
            // been entered, in either order.
            if (m_whiteBox.transform.Find("CarryNumOne").GetComponent<TextMesh>().text != string.Empty && m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text != string.Empty)
            {
                // At level 0 the ten-compose button comes back while the child works on the ones
                // column.
                if(m_currentLevel == 0)
                {
                    m_composeTen.SetActive(true);
                }
                // The hundred-compose button is shown here, before the ones answer is judged.
                m_composeHundred.SetActive(true);
                m_ten.transform.Find("CarryBit").gameObject.SetActive(false);

				// For 7 + 5 with one bundle and 2 picks, the ones digit "2" matches the 2 picks
				// and the carry "1" matches the one bundle, so ShowFlowerButton runs.
				if(m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString())
				{
					// The carry must equal the number of tens made by bundling, 0 or 1, not the
					// true carry of the sum. A correct digit with a wrong bundle count is still
					// rejected.
					if(m_whiteBox.transform.Find("CarryNumOne").GetComponent<TextMesh>().text == (m_addendTenArray.Count - m_addendTen[m_currentTest]).ToString())
					{
						ShowFlowerButton();
					}
					else
					{
						m_controlRodo = true;
						// Input stays locked while SetErrorNum runs the error display.
						SetErrorNum();
					}
				}
				else
				{
					m_controlRodo = true;
					SetErrorNum();
				}
            }
        }
        ///////////////////the methods of left down
        else if(m_clickNum == 2)
        {
			if (buttonName.transform.parent.name == "ButtonBoxUp" && m_TempNum > 6)
			{
				m_controlRodo = false;
				m_whiteBox.transform.Find("InputBoxCarryTen").gameObject.SetActive(false);
				m_whiteBox.transform.Find("CarryNumTen").gameObject.SetActive(true);
				m_whiteBox.transform.Find("CarryNumTen").position = m_whiteBox.transform.Find("InputBoxCarryTen").position;
				m_whiteBox.transform.Find("CarryNumTen").GetComponent<TextMesh>().text = buttonName.name;
				// The hundreds CarryBit marker goes away once the tens carry is typed.
				m_hundred.transform.Find("CarryBit").gameObject.SetActive(false);
			}
		
			if (buttonName.transform.parent.name == "ButtonBoxDown")
			{
				m_controlRodo = false;
				m_whiteBox.transform.Find("InputBoxTen").Find("DottedLine").gameObject.SetActive(false);
				m_whiteBox.transform.Find("InputBoxTen").Find("TextBox").gameObject.SetActive(false);
				m_whiteBox.transform.Find("InputBoxTen").Find("Box").gameObject.SetActive(true);
				// The typed tens digit appears in the tens sum box.
				m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = buttonName.name;
			}
            // Same pairing for the tens column. The carry is checked against how many bundles of
            // hundreds were made.
            if (m_whiteBox.transform.Find("CarryNumTen").GetComponent<TextMesh>().text != string.Empty && m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text != string.Empty)
            {
                // The ten-compose button is hidden once both tens answers are in.
                m_composeTen.SetActive(false);

			    if(m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString())
			    {
				    if(m_whiteBox.transform.Find("CarryNumTen").GetComponent<TextMesh>().text == (m_addendHundredArray.Count - m_addendHundred[m_currentTest]).ToString())
				    {
					    ShowFlowerButton();
				    }
				    else
				    {
					    m_controlRodo = true;
					    SetErrorNum();
				    }
			    }
			    else
			    {
				    m_controlRodo = true;
				    SetErrorNum();
			    }
            }
        }
        ///////////////////the methods of left hundred
        else if(m_clickNum == 3)
        {
			// The hundreds column has no carry, so one digit settles it.
			m_controlRodo = false;
			m_whiteBox.transform.Find("InputBoxHundred").Find("DottedLine").gameObject.SetActive(false);
			m_whiteBox.transform.Find("InputBoxHundred").Find("Box").gameObject.SetActive(true);
			m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = buttonName.name;
			
			// The typed hundreds digit must equal the number of bundles picked.
			if(m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString())
			{
				ShowFlowerButton();
			}
			else
			{
				m_controlRodo = true;
				SetErrorNum();
			}
        }
	}

    /// <summary>
    /// Moves the whole task up by 2.5 and drops each error object toward the walking path, so the
    /// wrong items are shown on the ground before Finish runs.
    /// </summary>
    private void MoveErrorObject()
    {
        m_currentTestIsCorrect = false;
        
        // Both task roots rise to an absolute y of 2.5 over 0.5 s, clearing space above the path.
        iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
		iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
		
		for(int i=0; i<m_errorFlowerArray.Count; i++)
		{
			// With fewer than three errors in the ones column, petals named 1, 2, 11 or 12 are
			// raised by half their height so they rest on the path rather than sink into it.
			if(m_errorFlowerArray.Count < 3 && m_clickNum == 1)
			{
				if(m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" ||
				   m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")
				{
					// These petals land at -6.5 plus the path height plus half the height of the
					// first error object.
					iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_errorFlowerArray[0].GetComponent<Renderer>().bounds.size.y / 2 + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 
					"easeType", "linear", "time", 0.5));
				}
                else
                {
                    iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 
                                                                                 "easeType", "linear", "time", 0.5));
                }
			}
			else
			{
				iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 
				"easeType", "linear", "time", 0.5));
			}
		}
		
		// The path rises to -5.6, and a 1 s timer then calls Finish.
		iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5));
		iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "Finish","onCompleteTarget",this.gameObject));
    }

    /// <summary>
    /// Draws blue lines from each picked item, and from the carry marker, to floating numbers that
    /// show the true count. ShowErrorNum and MoveErrorNum then fly those numbers to the child's
    /// digits, and CompareNum colors each one.
    /// </summary>
    private void SetErrorNum()
    {
		/////////////make sure that the men is wrong
		m_currentTestIsCorrect = false;
		Debug.Log ("false  ::" + "Error");
		List<GameObject> tempFlower = new List<GameObject>();
		/////////////make sure the object 
		List<GameObject> tempf = new List<GameObject>();
		
		/////////////get the NUM ready
		m_sumNum = Instantiate(m_whiteBox.transform.Find("SumOneNum").gameObject);
		m_sumNum.name = "SumNum";
		// The number shown is the count of picked items, which CompareNum checks against the typed
		// digit.
		m_sumNum.GetComponent<TextMesh>().text = m_clickFlowerArray.Count.ToString();
		m_sumNum.GetComponent<TextMesh>().color = Color.blue;
		m_sumNum.transform.localScale = new Vector3(1,1,1);
		
		if(m_clickNum == 1)
		{
            // The column's frames dim to half opacity so the lines and numbers stand out.
            m_one.transform.Find("Up").GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.5f);
            m_one.transform.Find("Down").GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.5f);
			m_one.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.5f);

			// With picks, the number sits just inside the upper frame. With none, it sits at the
			// lower frame's position.
			if(m_clickFlowerArray.Count > 0)
			{
                m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x,
                                                        m_one.transform.Find("Up").position.y - (m_oY / 2) + 0.5f,
                                                        0f);
			}
			else
			{
                m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x,
                                                        m_one.transform.Find("Down").position.y,
                                                        0f);
			}

			m_carryNum = Instantiate(m_whiteBox.transform.Find("CarryNumOne").gameObject);
			m_carryNum.name = "CarryNum";
			// The carry shown is the number of tens actually bundled, the same value the check
			// used.
			m_carryNum.GetComponent<TextMesh>().text = (m_addendTenArray.Count - m_addendTen[m_currentTest]).ToString();
			m_carryNum.GetComponent<TextMesh>().color = Color.blue;
			// The carry number sits near the right edge of the tens column, level with its
			// CarryBit marker. The marker is the start point of its line.
			m_carryNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x + m_tX / 2 - 0.35f,m_ten.transform.Find("CarryBit").position.y,0f);
			tempf.Add(m_ten.transform.Find("CarryBit").gameObject);
			m_carryNum.transform.localScale = new Vector3(1,1,1);
			// Hidden until ShowErrorNum, so it appears only after the lines are drawn.
			m_carryNum.SetActive(false);

            // The input boxes are hidden so the flying numbers land on the typed digits.
            m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputBoxCarryOne").gameObject.SetActive(false);

			// Both compose buttons are hidden, so no bundling can start during the error display.
			m_composeTen.SetActive(false);
			m_composeHundred.SetActive(false);
			drawBundleLines(tempf,m_carryNum);
		}
		else if(m_clickNum == 2)
		{
            m_ten.transform.Find("Up").GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.5f);
            m_ten.transform.Find("Down").GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.5f);
			m_ten.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.5f);

			if(m_clickFlowerArray.Count > 0)
			{
                m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x,
                                                        m_ten.transform.Find("Up").position.y - (m_oY / 2) + 0.5f,
                                                        0f);
			}
			else
			{
                m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x,
                                                        m_ten.transform.Find("Down").position.y,
                                                        0f);
			}

            // The tens sum box is hidden for the same reason as the ones boxes above.
            m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(false);

			// The CarryNumOne object is copied again for the tens carry, only as a text template.
			// Its position is set just below.
			m_carryNum = Instantiate(m_whiteBox.transform.Find("CarryNumOne").gameObject);
			m_carryNum.name = "CarryNum";
			m_carryNum.GetComponent<TextMesh>().text = (m_addendHundredArray.Count - m_addendHundred[m_currentTest]).ToString();
			m_carryNum.GetComponent<TextMesh>().color = Color.blue;
			// The tens carry number sits near the right edge of the hundreds column, level with
			// its CarryBit marker.
			m_carryNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x + m_hX / 2 - 0.35f,m_hundred.transform.Find("CarryBit").position.y,0f);
			tempf.Add(m_hundred.transform.Find("CarryBit").gameObject);
			m_carryNum.transform.localScale = new Vector3(1,1,1);
			m_carryNum.SetActive(false);

            m_whiteBox.transform.Find("InputBoxCarryTen").gameObject.SetActive(false);
			drawBundleLines(tempf,m_carryNum);
		}
		else
		{
            m_hundred.transform.Find("Up").GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.5f);
            m_hundred.transform.Find("Down").GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.5f);
			m_hundred.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.5f);

			if(m_clickFlowerArray.Count > 0)
			{
                m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x,
                                                        m_hundred.transform.Find("Up").position.y - (m_oY / 2) + 0.5f,
                                                        0f);
			}
			else
			{
                m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x,
                                                        m_hundred.transform.Find("Down").position.y,
                                                        0f);
			}

            // The hundreds column has no carry, so only the sum number is prepared.
            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);
		}

        // user put Flower
        tempFlower = m_clickFlowerArray;
		m_sumNum.SetActive(false);
		drawBundleLines(tempFlower,m_sumNum);

        // A 0.25 s timer leads to ShowErrorNum.
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.25, "oncomplete", "ShowErrorNum","onCompleteTarget",this.gameObject));
    }

	/// <summary>
	/// The level-0 operand step: the true count of the column in question is shown and linked by
	/// lines to its items.
	/// </summary>
	private void AnotherMoveErrorNum()
	{
		/////////////make sure that the men is wrong & and to be removed things
		m_currentTestIsCorrect = false;
		List<GameObject> tempFlower = new List<GameObject>();


		/////////////get the NUM ready
		m_sumNum = Instantiate(m_whiteBox.transform.Find("SumOneNum").gameObject);
		m_sumNum.name = "SumNum";
		m_sumNum.GetComponent<TextMesh>().color = Color.blue;
		m_sumNum.transform.localScale = new Vector3(1,1,1);
		if(m_TempNum == 1)
		{
			// An empty column has no items to point at, so the number is placed further from the
			// box.
			if(m_addendOneArray.Count != 0)
			{
                // For the addend row the number sits just above the upper frame, or higher when
                // the column has no items for lines to start from.
                m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x,
                                                            m_one.transform.Find("Up").position.y + 0.3f,
                                                            0f);
			}
			else
			{
                m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x,
                                                            m_one.transform.Find("Up").position.y + 1.5f,
                                                            0f);
			}
            m_sumNum.GetComponent<TextMesh>().text = m_addendOneArray.Count.ToString();
            tempFlower = m_addendOneArray;
		}
		else if(m_TempNum == 2)
		{
			if(m_addendTenArray.Count != 0)
			{
                m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x,
                                                            m_ten.transform.Find("Up").position.y + 0.3f,
                                                            0f);
			}
			else
			{
                m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x,
                                                            m_ten.transform.Find("Up").position.y + 1.5f,
                                                            0f);
			}
            m_sumNum.GetComponent<TextMesh>().text = m_addendTenArray.Count.ToString();
            tempFlower = m_addendTenArray;
		}
		else if(m_TempNum == 3)
		{
			if(m_addendHundredArray.Count != 0)
			{
                m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x,
                                                            m_hundred.transform.Find("Up").position.y + 0.3f,
                                                            0f);
			}
			else
			{
                m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x,
                                                            m_hundred.transform.Find("Up").position.y + 1.5f,
                                                            0f);
			}
            m_sumNum.GetComponent<TextMesh>().text = m_addendHundredArray.Count.ToString();
            tempFlower = m_addendHundredArray;
		}
		else if(m_TempNum == 4)
		{
			if(m_augendOneArray.Count != 0)
			{
                // For the augend row the number sits below the upper frame, 2.5 below it with
                // items and 1.5 below it without.
                m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x,
                                                            m_one.transform.Find("Up").position.y - 2.5f,
                                                            0f);
			}
			else
			{
                m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x,
                                                            m_one.transform.Find("Up").position.y - 1.5f,
                                                            0f);
			}
            m_sumNum.GetComponent<TextMesh>().text = m_augendOneArray.Count.ToString();
            tempFlower = m_augendOneArray;
		}
		else if(m_TempNum == 5)
		{
			if(m_augendTenArray.Count != 0)
			{
                m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x,
                                                            m_ten.transform.Find("Up").position.y - 2.5f,
                                                            0f);
			}
			else
			{
                m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x,
                                                            m_ten.transform.Find("Up").position.y - 1.5f,
                                                            0f);
			}
            m_sumNum.GetComponent<TextMesh>().text = m_augendTenArray.Count.ToString();
            tempFlower = m_augendTenArray;
		}
		else if(m_TempNum == 6)
		{
			if(m_augendHundredArray.Count != 0)
			{
                m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x,
                                                            m_hundred.transform.Find("Up").position.y - 2.5f,
                                                            0f);
			}
			else
			{
                m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x,
                                                            m_hundred.transform.Find("Up").position.y - 1.5f,
                                                            0f);
			}
			m_sumNum.GetComponent<TextMesh>().text = m_augendHundredArray.Count.ToString();
			tempFlower = m_augendHundredArray;
		}
        // The number is hidden until ShowErrorNum, after its lines are drawn.
        m_sumNum.SetActive(false);
        drawBundleLines(tempFlower,m_sumNum);

	    iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.25, "oncomplete", "ShowErrorNum","onCompleteTarget",this.gameObject));
	}

    /// <summary>
    /// Each number is shown only when its lines are drawn, and put under the task parent so it
    /// moves with the task and is destroyed with it.
    /// </summary>
    private void ShowErrorNum()
    {
        // The number is parented to m_removeParent so it is destroyed with the task's items.
        m_sumNum.SetActive(true);
        m_sumNum.transform.SetParent(m_removeParent.transform);

        // Only SetErrorNum for the ones and tens columns makes a carry number, so the check skips
        // it in the other cases.
        if(m_carryNum)
        {
            m_carryNum.SetActive(true);
            m_carryNum.transform.SetParent(m_removeParent.transform);
        }

        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "MoveErrorNum","onCompleteTarget",this.gameObject));
    }

    /// <summary>
    /// Flies each number next to the digit the child typed, offset by 0.5 to the left. The level-0
    /// operand steps use the operand boxes instead.
    /// </summary>
    private void MoveErrorNum()
    {
		// At the level-0 operand steps the number flies 0.5 left of the typed operand digit.
		// m_clickNum is still 0 then, so the block below does nothing.
		if(m_currentLevel == 0)
		{

			if(m_TempNum == 1)
			{
				iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("AddendOneNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("AddendOneNum").position.y, "easeType", "linear", "time", 0.5));
			}
			else if(m_TempNum == 2)
			{
				iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("AddendTenNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("AddendTenNum").position.y, "easeType", "linear", "time", 0.5));
			}
			else if(m_TempNum == 3)
			{
				iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("AddendHundredNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("AddendHundredNum").position.y, "easeType", "linear", "time", 0.5));
			}
			else if(m_TempNum == 4)
			{
				iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("AugendOneNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("AugendOneNum").position.y, "easeType", "linear", "time", 0.5));
			}
			else if(m_TempNum == 5)
			{
				iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("AugendTenNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("AugendTenNum").position.y, "easeType", "linear", "time", 0.5));
			}
			else if(m_TempNum == 6)
			{
				iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("AugendHundredNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("AugendHundredNum").position.y, "easeType", "linear", "time", 0.5));
			}
		}

        if(m_clickNum == 1)
        {
            // In the sum stage each number flies 0.5 left of the child's digit, so both can be
            // read side by side.
            iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumOneNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("SumOneNum").position.y, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(m_carryNum, iTween.Hash("x", m_whiteBox.transform.Find("CarryNumOne").position.x - 0.5f, "y", m_whiteBox.transform.Find("CarryNumOne").position.y, "easeType", "linear", "time", 0.5));
        }
        else if(m_clickNum == 2)
        {
            iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumTenNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("SumTenNum").position.y, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(m_carryNum, iTween.Hash("x", m_whiteBox.transform.Find("CarryNumTen").position.x - 0.5f, "y", m_whiteBox.transform.Find("CarryNumTen").position.y, "easeType", "linear", "time", 0.5));
        }
        else if(m_clickNum == 3)
        {
            iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumHundredNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("SumHundredNum").position.y, "easeType", "linear", "time", 0.5));
        }
       
        // The lines go before the numbers move away, so no line is left pointing at an empty spot.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        
        // A 0.5 s timer leads to CompareNum.
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "CompareNum","onCompleteTarget",this.gameObject));
    }

    /// <summary>
    /// Green means the child's digit equals the true count and the number slides onto it. Red marks
    /// a mismatch and adds the number to the error objects.
    /// </summary>
    private void CompareNum()
    {
        if(m_clickNum == 1)
        {

            // The true count and the typed digit are compared as text.
            if(m_sumNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text)
            {
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumOneNum").position.x, "y", m_whiteBox.transform.Find("SumOneNum").position.y, "easeType", "linear", "time", 0.25));
                // On a match the number slides onto the digit and turns dark green.
                m_sumNum.GetComponent<TextMesh>().color = new Color(0f,0.5f,0f,1f);
            }
            else
            {
                m_sumNum.GetComponent<TextMesh>().color = Color.red;
                // On a mismatch the number turns red and joins the error objects that drop to the
                // path.
                m_errorFlowerArray.Add(m_sumNum);
            }

            if(m_carryNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("CarryNumOne").GetComponent<TextMesh>().text)
            {
                iTween.MoveTo(m_carryNum, iTween.Hash("x", m_whiteBox.transform.Find("CarryNumOne").position.x, "y", m_whiteBox.transform.Find("CarryNumOne").position.y, "easeType", "linear", "time", 0.25));
                m_carryNum.GetComponent<TextMesh>().color = new Color(0f,0.5f,0f,1f);
            }
            else
            {
                m_carryNum.GetComponent<TextMesh>().color = Color.red;
                m_errorFlowerArray.Add(m_carryNum);
            }

        }
        else if(m_clickNum == 2)
        {
			if(m_sumNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text)
            {
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumTenNum").position.x, "y", m_whiteBox.transform.Find("SumTenNum").position.y, "easeType", "linear", "time", 0.25));
                m_sumNum.GetComponent<TextMesh>().color = new Color(0f,0.5f,0f,1f);
            }
            else
            {
                m_sumNum.GetComponent<TextMesh>().color = Color.red;
                m_errorFlowerArray.Add(m_sumNum);
            }

            if(m_carryNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("CarryNumTen").GetComponent<TextMesh>().text)
            {
                // A matching tens carry stops 0.4 left of the carry digit, over 0.5 s.
                iTween.MoveTo(m_carryNum, iTween.Hash("x", m_whiteBox.transform.Find("CarryNumTen").position.x - 0.4f, "y", m_whiteBox.transform.Find("CarryNumTen").position.y, "easeType", "linear", "time", 0.5));
                m_carryNum.GetComponent<TextMesh>().color = new Color(0f,0.5f,0f,1f);
            }
            else
            {
                m_carryNum.GetComponent<TextMesh>().color = Color.red;
                m_errorFlowerArray.Add(m_carryNum);
            }
        }
        else 
        {
	        // At the level-0 operand steps m_clickNum is 0, so this branch runs. BuildSectionUI
	        // set the hundreds sum text to empty, and a count is never empty, so the number always
	        // turns red.
	        if(m_sumNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text)
            {
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumHundredNum").position.x, "y", m_whiteBox.transform.Find("SumHundredNum").position.y, "easeType", "linear", "time", 0.25));
                m_sumNum.GetComponent<TextMesh>().color = new Color(0f,0.5f,0f,1f);
            }
            else
            {
                m_sumNum.GetComponent<TextMesh>().color = Color.red;
                m_errorFlowerArray.Add(m_sumNum);
            }
        }

        // A 0.75 s timer leads to MoveErrorObject, which leads to Finish.
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.75, "oncomplete", "MoveErrorObject","onCompleteTarget",this.gameObject));
    }
	
	/// <summary>
	/// A correct column: the next column is unlocked. After the hundreds column the task rises out
	/// of view and Finish runs.
	/// </summary>
	private void ShowFlowerButton()
	{
		m_currentTestIsCorrect = true;
		m_clickComposeButton = false;

        // Both lists are emptied before the next column, which also drops the clones that
        // ShowNumButton destroyed.
        m_moveFlowerArray.Clear();
        m_clickFlowerArray.Clear();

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
			// The m_clickNum 0 branch puts the whole layout back in its starting state, with only
			// the ones column open and the parent recentered.
			m_fixedParent.transform.position = new Vector3(-m_tX / 2 - m_oX / 2, 0f, 0f);
            // The ten-compose button is shown, and both hundred and thousand buttons are
            // re-enabled but left hidden.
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
			m_controlRodo = false;
			m_duringAnimation = false;
            
            m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(false);
            // The yellow marker moves under the tens digit.
            m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x,m_whiteBox.transform.Find("YellowBox").position.y,0f);
            if(m_addendTenArray.Count > m_addendTen[m_currentTest])
            {
                // The new ten's color layer is turned on if a ten was bundled.
                m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
            // Hundreds bundling is offered only when the addend has fewer tens than the augend.
            if(m_addendTenArray.Count < m_augendTenArray.Count)
            {
                m_composeHundred.SetActive(true);
            }
            // The ten-compose button is switched off so the ones column cannot be bundled again.
            m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
            m_composeTen.GetComponent<OnMouseAction>().enabled = false;
			// The ones frames close and the tens frames, Zero and slots open.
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
			m_controlRodo = false;
			m_duringAnimation = false;

            if(m_addendHundredArray.Count > m_addendHundred[m_currentTest])
            {
                m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
            // The ten made in the ones step has been counted again in the tens column, so it is
            // destroyed before the hundreds step.
            if(m_addendTenArray.Count > m_addendTen[m_currentTest])
            {
                Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
            }
            m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(false);
            m_ten.transform.Find("WhiteBox").gameObject.SetActive(false);
			m_ten.transform.Find("Up").gameObject.SetActive(false);
			m_ten.transform.Find("Down").gameObject.SetActive(false);
            // The yellow marker moves under the hundreds digit.
            m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.Find("AddendHundredNum").position.x,m_whiteBox.transform.Find("YellowBox").position.y,0f);
            // The hundred-compose button is switched off once the tens column passes.
            m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
            m_composeHundred.GetComponent<OnMouseAction>().enabled = false;
			// The hundreds frames, Zero and slots open for the last column.
			m_hundred.transform.Find("Up").gameObject.SetActive(true);
			m_hundred.transform.Find("Down").gameObject.SetActive(true);
			m_hundred.transform.Find("Zero").gameObject.SetActive(true);
			m_hundred.transform.Find("Flower").gameObject.SetActive(true);
		}
		else
		{
			// The task is done, so input stays locked while the layout rises and Finish runs.
			m_controlRodo = true;
			m_hundred.transform.Find("Up").gameObject.SetActive(false);
			m_hundred.transform.Find("Down").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);
            m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
			m_hundred.transform.Find("WhiteBox").gameObject.SetActive(false);

			iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
			iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
			// The path's move carries the oncomplete, so Finish runs once it ends after 0.5 s.
			iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5, "oncomplete", "Finish","onCompleteTarget",this.gameObject));
		}
	}

	/// <summary>
	/// Holds the line most recently drawn. Every line is also kept in ListLines for removal.
	/// </summary>
	VectorLine line;
    /// <summary>
    /// Draws one blue Vectrosity line from each start object to the end label. The label offset
    /// depends on the level and the column, so lines stop short of the text.
    /// </summary>
    private void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd)
    {
		float tempX = 0f;
		float tempY = 0f;
        if(tempEnd.name == "CarryNum")
		{
			tempX = -0.35f;
			tempY = 0f;
		}
		// At level 0 before any column is committed, lines end 0.5 above the label. Otherwise they
		// end 0.4 below it.
		if(m_currentLevel == 0)
		{
			if(m_clickNum == 0)
			{
			    tempX = 0f;
			    tempY = 0.5f;
			}
			else
			{
				tempX = 0f;
				tempY = -0.4f;
			}
		}
		else
		{
		    tempX = 0f;
		    tempY = -0.4f;
		}

        // One line is drawn per start object, all ending at the same point near the label.
        for(int i = 0; i < tempStart.Count; i ++)
        {
	        // Petals in the ones column have a "Pos" child that marks where lines should start,
	        // instead of the sprite's pivot.
	        if(tempEnd.name == "SumNum" && m_clickNum == 1)
	        {
		        linePoints[0] = new Vector2(tempStart[i].transform.Find("Pos").position.x, tempStart[i].transform.Find("Pos").position.y);
	        }
	        else
	        {
		        linePoints[0] = new Vector2(tempStart[i].transform.position.x, tempStart[i].transform.position.y);
	        }

            // The end point is the label's position plus the offsets chosen above.
            linePoints[1] = new Vector2(tempEnd.transform.position.x + tempX, tempEnd.transform.position.y + tempY);
            // Each line gets a null material and a width of 0.05.
            line = new VectorLine("Line", linePoints, (Material)null, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            // Each line is stored so MoveErrorNum can destroy them all at once.
            ListLines.Add(line);
        }
		
		// The Vectrosity canvas is switched to world space and sorting order 9 so the lines draw
		// over the flowers. The check against 7 means this is done only once.
		if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 7)
		{
			GameObject temp = GameObject.Find("VectorCanvas");
			temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			temp.GetComponent<Canvas>().sortingOrder = 9;
		}
    }
}
