using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class RCIAWRegroupingDualModeManager : SectionManager
{	
	/// <summary>
	/// The six operand lists hold one object per unit of each digit, all parented to
	/// m_removeParent. A compose step appends its new flower or bundle to the addend ten or hundred
	/// list, so Count minus the drawn digit is the number composed: with 4 tens drawn and one ten
	/// composed from the ones, 5 − 4 = 1. The judges multiply that by 10, and JudgeInputNun expects
	/// it as the carry digit.
	/// </summary>
	List<GameObject> m_addendOneArray = new List<GameObject>();
	List<GameObject> m_augendOneArray = new List<GameObject>();
	List<GameObject> m_addendTenArray = new List<GameObject>();
	List<GameObject> m_augendTenArray = new List<GameObject>();
	List<GameObject> m_addendHundredArray = new List<GameObject>();
	List<GameObject> m_augendHundredArray = new List<GameObject>();
	/// <summary>
	/// Flowers the learner kept when confirming a count for the current column, stripped of their
	/// input. The judges compare their Count, plus ten per composed group, with the clones in
	/// m_moveFlowerArray, and ShowFlowerButton empties the list before the next column.
	/// </summary>
	List<GameObject> m_clickFlowerArray = new List<GameObject>();
	/// <summary>
	/// Clones of the current column's operand objects, which glide onto the kept flowers to show
	/// the right amount. Each judge indexes it from 0, so it must be empty when a judge starts.
	/// </summary>
	List<GameObject> m_moveFlowerArray = new List<GameObject>();
	/// <summary>
	/// Objects that MoveErrorObject drops onto the walking path: surplus clones, unmatched kept
	/// flowers, a wrongly composed flower or red answer digits. UpdatePlayerOnFailure also reads
	/// their x positions to place the beacon.
	/// </summary>
	List<GameObject> m_errorFlowerArray = new List<GameObject>();
	/// <summary>
	/// Tests per level. It sizes each per-test array in InitGameVariables and is the denominator of
	/// the progress fraction in Finish.
	/// </summary>
	int m_maxTest = 7;
	GameObject m_walkingPath, m_hundred, m_ten, m_one, m_line, m_addSign, m_tips;
	/// <summary>
	/// Every per-test object hangs under one of these two, so NewTest can remove a whole test by
	/// destroying both. m_fixedParent holds the columns, panel, line, sign, tips and compose
	/// buttons, and m_removeParent holds the flowers, clones and shown answer digits.
	/// </summary>
	GameObject m_fixedParent, m_removeParent;
	/// <summary>
	/// Positions of tens flowers 1 to 10, saved in order when a hover past ten hides them and read
	/// back by index k − 1 when the hover ends or the count is confirmed.
	/// </summary>
	List<Vector3> m_saveTempPos = new List<Vector3>();
	/// <summary>
	/// Compose buttons placed above the ones, tens and hundreds columns, made again for each test
	/// by BuildSectionUI.
	/// </summary>
	GameObject m_composeThousand, m_composeTen, m_composeHundred;
	/// <summary>
	/// The correct carry and sum shown after a wrong entry, cloned from the panel's texts by
	/// SetErrorNum or AnotherMoveErrorNum and later parented to m_removeParent.
	/// </summary>
	GameObject m_carryNum, m_sumNum;
	GameObject m_flowerIsZero, m_hundredFlowerIsZero, m_OneFlowerToZero,m_bgForMenu;
	/// <summary>
	/// Tablet selection: the flower or Zero button last touched, held until the confirm button is
	/// pressed. Its name also tells the next selection which flowers to uncolour.
	/// </summary>
	GameObject m_clickObj;
	/// <summary>
	/// m_TempNum counts level 1 operand entries from 1 to 6 and is set to 7 by each pad press on
	/// other levels; NewTest resets it to 0. m_currentTest indexes every per-test array and only
	/// rises in Finish after a correct test.
	/// </summary>
	int m_TempNum = 0,m_currentTest;
	GameObject m_addendOneNum, m_augendOneNum, m_addendTenNum, m_augendTenNum, m_addendHundredNum, m_augendHundredNum, m_sumOne, m_sumTen, m_sumhundred;
	/// <summary>
	/// The written-sum panel, instantiated per test, holding operand and sum texts, input boxes,
	/// guides and both digit pads. Every part is found by child name, so the prefab's child names
	/// must match these strings.
	/// </summary>
	GameObject m_whiteBox;
	/// <summary>
	/// m_currentTestIsCorrect is read by Finish to advance or fail the test. While
	/// m_duringAnimation is true, MouseActions drops every event.
	/// </summary>
	bool m_currentTestIsCorrect, m_duringAnimation;
	int m_currentLevel;
	int[] m_randomPetal;
	/// <summary>
	/// Column sizes measured from each column's TransparentUp bounds, used to lay out flowers and
	/// column positions, plus the width of one written digit box, which spaces the panel's columns.
	/// </summary>
	float m_hY, m_hX, m_tY, m_tX, m_oY, m_oX, m_YellowBoxSizeX;
	/// <summary>
	/// Digits of each test by test index, filled for all tests at once by InitGameVariables.
	/// </summary>
	int[] m_addendOne,m_addendTen,m_addendHundred,m_augendOne,m_augendTen,m_augendHundred;
	/// <summary>
	/// Name of the colour child switched on for each test's flowers. A child of that name must
	/// exist under every petal, flower and bundle.
	/// </summary>
	string[] m_color;
	/// <summary>
	/// Columns counted so far in this test, 0 to 3. MouseActions raises it when a count is
	/// confirmed, so in the judges, pads and error methods 1 means ones, 2 tens and 3 hundreds.
	/// </summary>
	int m_clickNum;
	/// <summary>
	/// True once a compose button has been used in the current column. It makes hover, clear and
	/// confirm treat flowers 11 to 20 as the count, and ShowFlowerButton resets it.
	/// </summary>
	bool m_clickComposeButton;
	/// <summary>
	/// Prefabs from the asset bundle. LoadFont edits the tips and white box prefabs in place before
	/// any copy is made, so every copy inherits the font.
	/// </summary>
	GameObject m_walkingPathPrefab, m_hundredPrefab, m_tenPrefab, m_onePrefab,
	m_flowerBindPrefab, m_flowerPrefab, m_petalPrefab, m_linePrefab, m_addPrefab;
	GameObject m_composeThousandPrefab, m_composeTenPrefab, m_composeHundredPrefab;
	GameObject m_tipsPrefab, m_whiteBoxPrefab;
	GameObject m_flowerIsZeroPrefab, m_hundredFlowerIsZeroPrefab, m_bgForMenuPrefab;
	/// <summary>
	/// While true, MouseActions ignores the redo, return, info and gold buttons. Pad presses,
	/// compose steps and confirms set it, and a correct entry, ShowNumButton or ControlRodo clears
	/// it.
	/// </summary>
	bool m_controlRodo;
	Sprite m_bgPrefab;
	
	/// <summary>
	/// Start and end points, rewritten before each line drawBundleLines creates.
	/// </summary>
	Vector2[] linePoints= new Vector2[]{Vector2.zero,Vector2.zero};
	VectorLine line;
	/// <summary>
	/// Every bundle line drawn for the current error display, kept so MoveErrorNum can destroy them
	/// together.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Tablet press target for pad and compose buttons. A press stores it, exit clears it, and the
	/// release acts only if it is still set.
	/// </summary>
	GameObject m_iosObj;

	/// <summary>
	/// The order matters. Prefabs must load before LoadFont changes them. InitGameVariables needs
	/// the background sprite and builds the tests, and BuildSectionUI reads test m_currentTest.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle ();
		LoadFont();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	void Update()
	{
		
	}
	
	protected override void LoadAssetBundle()
	{
		// Each prefab is looked up by its asset name in the bundle. LoadAsset yields null for a
		// name the bundle lacks, and the Find and Instantiate calls made later on that prefab
		// would then fail.
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
		m_hundredPrefab = p_assetBundle.LoadAsset<GameObject>("Hundred");
		m_tenPrefab = p_assetBundle.LoadAsset<GameObject>("Ten");
		m_onePrefab = p_assetBundle.LoadAsset<GameObject>("One");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Line");
		m_addPrefab = p_assetBundle.LoadAsset<GameObject>("Add");
		m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
		m_composeThousandPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeThousand");
		m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeHundredAdd");
		m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject>("ComposetenAdd");
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Tips");
		m_whiteBoxPrefab = p_assetBundle.LoadAsset<GameObject>("WhiteBox");
		m_flowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerIsZeroBg");
		m_hundredFlowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject>("HundredFlowerIsZeroBg");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
		// The background is loaded as a Sprite, not a GameObject, because InitGameVariables
		// assigns it to the scene's existing Background renderer instead of instantiating it.
		m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("Bg");
	}

	/// <summary>
	/// This sets the font on the prefabs themselves, so every copy made in BuildSectionUI inherits
	/// it. The digit buttons are named "0" to "9".
	/// </summary>
	protected void LoadFont()
	{
		// Each text needs both steps: the TextMesh takes the font, and its MeshRenderer takes the
		// font's material, which holds the glyph texture the mesh is drawn with.
		Font m_defaultFont = ResourceManager.Instance.defaultChineseFont;

		( m_tipsPrefab.transform.Find("Text") ).GetComponent<TextMesh> ().font = m_defaultFont;
		( m_tipsPrefab.transform.Find("Text") ).GetComponent<MeshRenderer> ().material = m_defaultFont.material;

		// Both pads hold ten buttons named by their digit, and each button's Text child gets the
		// font.
		for (int i=0; i<10; i++) 
		{
			( m_whiteBoxPrefab.transform.Find("ButtonBoxUp").Find(i.ToString()).Find("Text")).GetComponent<TextMesh> ().font = m_defaultFont;
			( m_whiteBoxPrefab.transform.Find("ButtonBoxUp").Find(i.ToString()).Find("Text")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
			( m_whiteBoxPrefab.transform.Find("ButtonBoxDown").Find(i.ToString()).Find("Text")).GetComponent<TextMesh> ().font = m_defaultFont;
			( m_whiteBoxPrefab.transform.Find("ButtonBoxDown").Find(i.ToString()).Find("Text")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
		}

		(m_whiteBoxPrefab.transform.Find("AddendOneNum")).GetComponent<TextMesh> ().font = m_defaultFont;
		(m_whiteBoxPrefab.transform.Find("AddendOneNum")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
		(m_whiteBoxPrefab.transform.Find("AddendOneNum").Find("MoveText")).GetComponent<TextMesh> ().font = m_defaultFont;
		(m_whiteBoxPrefab.transform.Find("AddendOneNum").Find("MoveText")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
		(m_whiteBoxPrefab.transform.Find("AddendTenNum")).GetComponent<TextMesh> ().font = m_defaultFont;
		(m_whiteBoxPrefab.transform.Find("AddendTenNum")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
		(m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("MoveText")).GetComponent<TextMesh> ().font = m_defaultFont;
		(m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("MoveText")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
		(m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("Remainder")).GetComponent<TextMesh> ().font = m_defaultFont;
		(m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("Remainder")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
		(m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("ShowMoveText")).GetComponent<TextMesh> ().font = m_defaultFont;
		(m_whiteBoxPrefab.transform.Find("AddendTenNum").Find("ShowMoveText")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
		(m_whiteBoxPrefab.transform.Find("AddendHundredNum")).GetComponent<TextMesh> ().font = m_defaultFont;
		(m_whiteBoxPrefab.transform.Find("AddendHundredNum")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
		(m_whiteBoxPrefab.transform.Find("AddendHundredNum").Find("MoveText")).GetComponent<TextMesh> ().font = m_defaultFont;
		(m_whiteBoxPrefab.transform.Find("AddendHundredNum").Find("MoveText")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
		(m_whiteBoxPrefab.transform.Find("AddendHundredNum").Find("Remainder")).GetComponent<TextMesh> ().font = m_defaultFont;
		(m_whiteBoxPrefab.transform.Find("AddendHundredNum").Find("Remainder")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
		(m_whiteBoxPrefab.transform.Find("AugendOneNum")).GetComponent<TextMesh> ().font = m_defaultFont;
		(m_whiteBoxPrefab.transform.Find("AugendOneNum")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
		(m_whiteBoxPrefab.transform.Find("AugendTenNum")).GetComponent<TextMesh> ().font = m_defaultFont;
		(m_whiteBoxPrefab.transform.Find("AugendTenNum")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
		(m_whiteBoxPrefab.transform.Find("AugendHundredNum")).GetComponent<TextMesh> ().font = m_defaultFont;
		(m_whiteBoxPrefab.transform.Find("AugendHundredNum")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
		(m_whiteBoxPrefab.transform.Find("SumOneNum")).GetComponent<TextMesh> ().font = m_defaultFont;
		(m_whiteBoxPrefab.transform.Find("SumOneNum")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
		(m_whiteBoxPrefab.transform.Find("SumTenNum")).GetComponent<TextMesh> ().font = m_defaultFont;
		(m_whiteBoxPrefab.transform.Find("SumTenNum")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
		(m_whiteBoxPrefab.transform.Find("SumHundredNum")).GetComponent<TextMesh> ().font = m_defaultFont;
		(m_whiteBoxPrefab.transform.Find("SumHundredNum")).GetComponent<MeshRenderer> ().material = m_defaultFont.material;
	}

	protected override void InitGameVariables()
	{
		// The scene's Background object is found by name and given the bundle's sprite.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;
		// This menu backdrop is not parented to either per-test parent, so NewTest leaves it in
		// place for the whole section.
		m_bgForMenu = Instantiate(m_bgForMenuPrefab);

		// Any level index other than 0, 1 or 2 uses the level 4 rules below.
		m_currentLevel = GameController.Instance.currentLevel;
		// The arrays are sized once to m_maxTest and indexed by test number.
		m_addendOne = new int[m_maxTest];
		m_addendTen = new int[m_maxTest];
		m_addendHundred = new int[m_maxTest];
		m_augendOne = new int[m_maxTest];
		m_augendTen = new int[m_maxTest];
		m_augendHundred = new int[m_maxTest];
		m_color = new string[m_maxTest];
		m_TempNum = 0;

		// Holds the addend hundreds so that levels 3 and 4 can draw the augend hundreds strictly
		// below them.
		int m_tempRandom = 0;
		// Random.Range with int arguments never returns its upper bound, so Range(1, 5) gives 1 to
		// 4 and Range(0, 10) gives 0 to 9. Each level builds m_maxTest tests up front, and
		// m_currentTest picks one.
		for (int i=0; i<m_maxTest; i++) 
		{
			// level 1
			if( m_currentLevel == 0 )
			{
				// Level 1 keeps both ones digits at 1 to 4, so the ones sum is at most 8 and never
				// carries. The loop below forces the tens to carry, for example 7 + 5 = 12 tens.
				// The augend has no hundreds.
				m_augendOne[i] = Random.Range(1, 5);
				m_addendOne[i] = Random.Range(1, 5);
				m_addendTen[i] = Random.Range(1, 10);
				m_augendTen[i] = Random.Range(1, 10);
				while( m_addendTen[i] + m_augendTen[i] < 10 )
				{
					m_addendTen[i] = Random.Range(1, 10);
					m_augendTen[i] = Random.Range(1, 10);
				}
				// Addend hundreds are 1 to 4 on level 1 and the augend has none, so with the tens
				// carry the hundreds digit of the sum is at most 4 + 1 = 5.
				m_tempRandom = Random.Range(1, 5);
				m_addendHundred[i] = m_tempRandom;
				m_augendHundred[i] = 0;
			}
			// level 2
			else if( m_currentLevel == 1 )
			{
				// Unlike level 1, the ones here range over 1 to 9 and 0 to 9, so they may carry
				// too, for example 9 + 8 = 17.
				m_augendOne[i] = Random.Range(1, 10);
				m_addendOne[i] = Random.Range(0, 10);
				m_addendTen[i] = Random.Range(0, 10);
				m_augendTen[i] = Random.Range(1, 10);
				// At least one of the addend's tens and ones must be non-zero. The following loop
				// then draws the tens again from 1 to 9 until they carry, so after it the addend
				// tens are never 0.
				while( m_addendTen[i] + m_addendOne[i] == 0 )
				{
					m_addendOne[i] = Random.Range(0, 10);
					m_addendTen[i] = Random.Range(0, 10);
				}
				while( m_addendTen[i] + m_augendTen[i] < 10 )
				{
					m_addendTen[i] = Random.Range(1, 10);
					m_augendTen[i] = Random.Range(1, 10);
				}
				// Addend hundreds 1 to 8 with no augend hundreds give a hundreds sum of at most 8
				// before the carry.
				m_tempRandom = Random.Range(1, 9);
				m_addendHundred[i] = m_tempRandom;
				m_augendHundred[i] = 0;
			}
			// level 3
			else if( m_currentLevel == 2 )
			{
				m_augendOne[i] = Random.Range(1, 10);
				m_addendOne[i] = Random.Range(0, 10);
				m_addendTen[i] = Random.Range(0, 10);
				m_augendTen[i] = Random.Range(1, 10);
				while( m_addendTen[i] + m_addendOne[i] == 0 )
				{
					m_addendOne[i] = Random.Range(0, 10);
					m_addendTen[i] = Random.Range(0, 10);
				}
				while( m_addendTen[i] + m_augendTen[i] < 10 )
				{
					m_addendTen[i] = Random.Range(1, 10);
					m_augendTen[i] = Random.Range(1, 10);
				}
				// The augend hundreds are drawn below the addend hundreds, so for 2 to 5 the
				// hundreds sum is at most 5 + 4 = 9. The rejection rule below handles the case
				// where that sum is 9.
				m_tempRandom = Random.Range(2, 6);
				m_addendHundred[i] = m_tempRandom;
				// Range(1, m_tempRandom) gives 1 up to one below the addend hundreds, for example
				// 1 to 3 when the addend hundreds are 4.
				m_augendHundred[i] = Random.Range(1, m_tempRandom);
			}
			// level 4
			else
			{
				m_augendOne[i] = Random.Range(1, 10);
				m_addendOne[i] = Random.Range(0, 10);
				// Level 4 never has addend tens, so its tens are the augend tens alone (1 to 5).
				// They only go past 9 when a ten is composed from the ones.
				m_addendTen[i] = 0;
				m_augendTen[i] = Random.Range(1, 6);
				// Addend hundreds are 2 to 4 and the augend hundreds lower, so the hundreds sum is
				// at most 4 + 3 = 7, and the sum rules below never reject a level 4 test.
				m_tempRandom = Random.Range(2, 5);
				m_addendHundred[i] = m_tempRandom;
				m_augendHundred[i] = Random.Range(1, m_tempRandom);
			}

			// 舍棄 與之前題目有重複、價位和與價位和大於9或=9數值大於100的題目
			if(i > 0 && m_augendOne[i] == m_augendOne[i - 1] &&
			      m_addendOne[i] == m_addendOne[i - 1] &&
			      m_augendTen[i] == m_augendTen[i - 1] &&
			      m_addendTen[i] == m_addendTen[i - 1] &&
			      m_augendHundred[i] == m_augendHundred[i - 1] &&
			      m_addendHundred[i] == m_addendHundred[i - 1] ||    // 有重複
			      m_addendHundred[i] + m_augendHundred[i] > 9 || // 價位和大於9
			      (m_addendHundred[i] + m_augendHundred[i] == 9 && (m_addendTen[i] + m_augendTen[i]) * 10 + m_addendOne[i] + m_augendOne[i] >= 100)) // 價位和等於9，數值大於100
			{
				// Stepping i back makes the for loop build this index again. Only the test
				// just before is checked for a duplicate. Because && binds tighter than ||,
				// the six equality tests form one clause, and each sum rule alone also rejects
				// the test. The colour drawn below for a rejected test is overwritten on the
				// retry. Test 0 has no test before it, so it is built again at once.
				i--;
				// At index 0 the step back leaves −1. Continue skips the colour line, which cannot
				// take index −1, and the loop's i++ returns to 0. On level 3 the tens always
				// carry, so a hundreds sum of 9 always meets the last rule: tens 6 + 4 and ones 1
				// + 0 already give 10 × 10 + 1 = 101, and the test is drawn again.
				if(i < 0) continue;
			}

			// The range 0 to 4 always hits one of the first five cases. The chosen name must match
			// a child object of the petal and flower prefabs, because Find(m_color[...]) is used
			// on them.
			switch( Random.Range(0, 5) )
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
	
	protected override void BuildSectionUI()
	{
		// The tablet confirm button is switched off at the start of each test. MouseActions
		// switches it on only while a flower or Zero is selected.
		ChangeiOSConfirmButton(false);
		// The path object lives across tests and is only moved back, because MoveErrorObject and
		// ShowFlowerButton raise it.
		if( m_walkingPath == null )
		{
			// The path is made once and kept outside the per-test parents, so it survives NewTest.
			m_walkingPath = Instantiate(m_walkingPathPrefab);
		}
		else
		{
			// −7.5 is 1.9 below the −5.6 height that those tweens leave it at.
			m_walkingPath.transform.position = new Vector3(0, -7.5f, 0);
		}

		// A fresh parent each test. NewTest destroys it with everything attached.
		m_fixedParent = new GameObject("Parent");
		m_whiteBox = Instantiate(m_whiteBoxPrefab);
		// Width of one written digit box. Every panel x position below is an offset of whole or
		// half widths from the yellow box.
		m_YellowBoxSizeX = m_whiteBox.transform.Find("YellowBox").GetComponent<Renderer>().bounds.size.x;
		// The yellow highlight starts over the ones column, one and a half box widths right of the
		// white box's centre. The ten and hundred columns are placed one and two box widths to its
		// left.
		m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.position.x + m_YellowBoxSizeX / 2 + m_YellowBoxSizeX, m_whiteBox.transform.Find("YellowBox").position.y, 0);
		// The answer line starts half a box right of the ones box, at its right edge. Its x scale
		// is the ratio of one box width to the line's current width, times four.
		m_whiteBox.transform.Find("Line").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x + m_YellowBoxSizeX / 2, -1.5f, 0);
		m_whiteBox.transform.Find("Line").localScale = new Vector3(m_YellowBoxSizeX / m_whiteBox.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * 4, m_whiteBox.transform.Find("Line").localScale.y, 1);

		// Both carry boxes stay hidden until ShowNumButton opens the column that uses them.
		m_whiteBox.transform.Find("InputBoxCarryOne").gameObject.SetActive(false);
		m_whiteBox.transform.Find("InputBoxCarryTen").gameObject.SetActive(false);

		// Level 1 starts by having the learner enter the operands, so the yellow box is replaced
		// by the cross box and the digit pad.
		if( m_currentLevel == 0 )
		{
			m_whiteBox.transform.Find("CarryNumTen").gameObject.SetActive(false);
			m_whiteBox.transform.Find("CarryNumOne").gameObject.SetActive(false);
			m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
			m_whiteBox.transform.Find("CrossYellowBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);

			GameObject m_crossYellowBox = m_whiteBox.transform.Find("CrossYellowBox").gameObject;
			m_crossYellowBox.transform.position = new Vector3(m_whiteBox.transform.position.x + 0.55f, m_whiteBox.transform.position.y + 1.2f, 0);
			m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.position.x + 0.1f, m_crossYellowBox.transform.position.y + 1.8f, 0);
			// The up guide is pushed 1.6 right onto the first box. After each correct operand
			// digit JudgeInputNun moves it 1.15 left, except after the third digit, when it moves
			// 2.3 right, back to the ones box of the augend row.
			GameObject m_guideUp = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").gameObject;
			m_guideUp.transform.position = new Vector3(m_guideUp.transform.position.x + 1.6f, m_guideUp.transform.position.y, 0);
		}

		// The sum texts start blank because JudgeInputNun judges a column only once both its carry
		// text and its sum text are non-empty.
		m_whiteBox.transform.Find("SumOneNum").localPosition = new Vector3(m_whiteBox.transform.Find("YellowBox").localPosition.x, -2.45f, 0);
		m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text = string.Empty;

		if( m_currentLevel == 0 )
		{
			// Operand rows are spaced in box widths from the sum row at −2.45: the addend 3.6
			// widths up and the augend 1.8.
			m_whiteBox.transform.Find("AddendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 3.6f, 0);
			m_whiteBox.transform.Find("AugendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 1.8f, 0);
			// On level 1 the printed digits stay hidden and the Input placeholders stand in their
			// place. Level 1 never fills these texts from the arrays; JudgeInputNun writes each
			// typed digit into them and shows it.
			m_whiteBox.transform.Find("AddendOneNum").gameObject.SetActive(false);
			m_whiteBox.transform.Find("AugendOneNum").gameObject.SetActive(false);
			m_whiteBox.transform.Find("InputSubOne").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputMinuOne").gameObject.SetActive(true);
			
			m_whiteBox.transform.Find("InputSubOne").position = m_whiteBox.transform.Find("AddendOneNum").position;
			m_whiteBox.transform.Find("InputMinuOne").position = m_whiteBox.transform.Find("AugendOneNum").position;
			// Only the addend ones placeholder is marked active now, drawn behind the digit at
			// order −1 with its dotted outline. Each correct digit activates the next placeholder.
			m_whiteBox.transform.Find("InputSubOne").GetComponent<SpriteRenderer>().sortingOrder = -1;
			m_whiteBox.transform.Find("InputSubOne").transform.Find("DottedLine").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputSubOne").transform.Find("TextBox").gameObject.SetActive(true);
			
			m_whiteBox.transform.Find("AddendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AddendOneNum").position.y, 0);
			m_whiteBox.transform.Find("AugendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendOneNum").position.y, 0);
			m_whiteBox.transform.Find("AddendTenNum").gameObject.SetActive(false);
			m_whiteBox.transform.Find("AugendTenNum").gameObject.SetActive(false);
			m_whiteBox.transform.Find("InputSubTen").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputMinuTen").gameObject.SetActive(true);
			
			m_whiteBox.transform.Find("InputSubTen").position = m_whiteBox.transform.Find("AddendTenNum").position;
			m_whiteBox.transform.Find("InputMinuTen").position = m_whiteBox.transform.Find("AugendTenNum").position;
			
			m_whiteBox.transform.Find("SumTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("SumOneNum").position.y, 0);
			m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = string.Empty;

			// A leading zero in the tens is left blank only when the hundreds are zero as well.
			if (m_addendHundred[m_currentTest] == 0 && m_addendTen[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = string.Empty;
			}
			if (m_augendHundred[m_currentTest] == 0 && m_augendTen[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = string.Empty;
			}
			
			m_whiteBox.transform.Find("AddendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AddendTenNum").position.y, 0);
			m_whiteBox.transform.Find("AugendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AugendTenNum").position.y, 0);
			m_whiteBox.transform.Find("AddendHundredNum").gameObject.SetActive(false);
			m_whiteBox.transform.Find("AugendHundredNum").gameObject.SetActive(false);
			m_whiteBox.transform.Find("InputSubHundred").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputMinuHundred").gameObject.SetActive(true);
			
			m_whiteBox.transform.Find("InputSubHundred").position = m_whiteBox.transform.Find("AddendHundredNum").position;
			m_whiteBox.transform.Find("InputMinuHundred").position = m_whiteBox.transform.Find("AugendHundredNum").position;
			
			m_whiteBox.transform.Find("SumHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("SumTenNum").position.y, 0);
			m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = string.Empty;

			if(m_addendHundred[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = string.Empty;
			}
			// The level 1 augend hundreds are always 0, so this blank is the usual case there
			// until the learner types that digit.
			if(m_augendHundred[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = string.Empty;
			}
			
		}
		else
		{
			m_whiteBox.transform.Find("AddendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 3.6f, 0);
			// On levels 2 to 4 the operand digits are printed from the arrays straight away.
			m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text = m_addendOne[m_currentTest].ToString();
			m_whiteBox.transform.Find("AugendOneNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 1.8f, 0);
			m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text = m_augendOne[m_currentTest].ToString();
			
			m_whiteBox.transform.Find("AddendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AddendOneNum").position.y, 0);
			m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = m_addendTen[m_currentTest].ToString();
			m_whiteBox.transform.Find("AugendTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendOneNum").position.y, 0);
			m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = m_augendTen[m_currentTest].ToString();
			
			m_whiteBox.transform.Find("SumTenNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("SumOneNum").position.y, 0);
			m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = string.Empty;

			if (m_addendHundred[m_currentTest] == 0 && m_addendTen[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = string.Empty;
			}
			if (m_augendHundred[m_currentTest] == 0 && m_augendTen[m_currentTest] == 0)
			{
				m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = string.Empty;
			}
			
			m_whiteBox.transform.Find("AddendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AddendTenNum").position.y, 0);
			m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = m_addendHundred[m_currentTest].ToString();
			m_whiteBox.transform.Find("AugendHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AugendTenNum").position.y, 0);
			m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = m_augendHundred[m_currentTest].ToString();
			
			m_whiteBox.transform.Find("SumHundredNum").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("SumTenNum").position.y, 0);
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
		
		// Each sum input box sits exactly on the sum digit it fills.
		m_whiteBox.transform.Find("InputBoxOne").position = m_whiteBox.transform.Find("SumOneNum").position;
		m_whiteBox.transform.Find("InputBoxTen").position = m_whiteBox.transform.Find("SumTenNum").position;
		m_whiteBox.transform.Find("InputBoxHundred").position = m_whiteBox.transform.Find("SumHundredNum").position;
		// The plus sign goes one box left of the augend hundreds digit.
		m_whiteBox.transform.Find("Sign").position = new Vector3(m_whiteBox.transform.Find("AugendHundredNum").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendHundredNum").position.y, 0);
		// The lower pad is parked at −3.95 under the panel and stays hidden until ShowNumButton
		// shows it.
		m_whiteBox.transform.Find("ButtonBoxDown").localPosition = new Vector3(0, -3.95f, 0);
		m_whiteBox.transform.Find("ButtonBoxDown").gameObject.SetActive(false);

		// The column objects are new each test. The ones column's four parts are switched on here,
		// and level 1 switches some of them off again below.
		m_hundred = Instantiate(m_hundredPrefab);
		m_ten = Instantiate(m_tenPrefab);
		m_one = Instantiate(m_onePrefab);
		m_one.transform.Find("Up").gameObject.SetActive(true);
		m_one.transform.Find("Down").gameObject.SetActive(true);
		m_one.transform.Find("Zero").gameObject.SetActive(true);
		m_one.transform.Find("Flower").gameObject.SetActive(true);
		// Column sizes are measured once, from the first build, and kept across NewTest, since
		// m_oX is never reset.
		if(m_oX == 0)
		{
			m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
			m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
			m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
			m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
			m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
			m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		}
		// The columns are laid edge to edge from the panel's left half width: for example, the
		// tens centre is the hundreds centre plus hX/2 + tX/2.
		m_hundred.transform.position = new Vector3(0 - m_whiteBox.GetComponent<Renderer>().bounds.size.x / 2, -0.85f, 0);
		m_ten.transform.position = new Vector3(m_hundred.transform.position.x + m_hX / 2 + m_tX / 2, -0.85f, 0);
		m_one.transform.position = new Vector3(m_ten.transform.position.x + m_tX / 2 + m_oX / 2, -0.85f, 0);
		
		// Parenting lets the whole group be shifted below and raised together later.
		m_hundred.transform.parent = m_fixedParent.transform;
		m_ten.transform.parent = m_fixedParent.transform;
		m_one.transform.parent = m_fixedParent.transform;

		m_line = Instantiate(m_linePrefab);
		m_addSign = Instantiate(m_addPrefab);

		// The answer line sits between the addend's half and the augend's half of the ones column,
		// at the gap beneath the upper area.
		float m_tempPosOY = m_one.transform.Find("TransparentUp").position.y - (m_oY / 2) - 
			((m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y - (m_oY / 2)) - 
			 m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2) / 2;
		// The group is shifted left so that the ten column sits at the centre of the screen.
		m_fixedParent.transform.position = new Vector3(0 - m_tX / 2 - m_oX / 2, 0.0f, 0);
		m_line.transform.localScale = new Vector3(2.3f, 1, 1);
		// These are placed after the group shift, from the columns' new world positions, and only
		// then parented. The sign sits 0.3 left of the hundreds column and 1 above the answer
		// line, and the line starts at the right edge of the ones column.
		m_addSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX/2 - 0.3f, m_tempPosOY + 1, 0);
		m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX / 2, m_tempPosOY, 0);
		m_line.transform.parent = m_fixedParent.transform;
		m_addSign.transform.parent = m_fixedParent.transform;

		// The tips bubble shows the count while a flower or Zero is hovered or selected. It starts
		// hidden.
		m_tips = Instantiate(m_tipsPrefab);
		m_tips.transform.parent = m_fixedParent.transform;
		m_tips.SetActive(false);

		// ComposeTen gets a collider and OnMouseAction at runtime so its clicks reach
		// MouseActions. Its name is set because MouseActions, MoveComposeFloaer and MoveNum
		// compare strings against it.
		m_composeTen = Instantiate(m_composeTenPrefab);
		m_composeTen.name = "ComposeTen";
		m_composeTen.AddComponent<BoxCollider2D>();
		m_composeTen.AddComponent<OnMouseAction>();
		// It sits above the left edge of the ones column's upper area, with a 0.1 gap.
		// ComposeHundred is placed the same way above the tens column.
		m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX / 2, 
		                                              m_one.transform.Find("TransparentUp").position.y + m_oY / 2 + m_composeTen.GetComponent<Renderer>().bounds.size.y /2 + 0.1f, 0);
		m_composeTen.transform.parent = m_fixedParent.transform;
		m_composeHundred = Instantiate(m_composeHundredPrefab);
		m_composeHundred.name = "ComposeHundred";
		m_composeHundred.AddComponent<BoxCollider2D>();
		m_composeHundred.AddComponent<OnMouseAction>();
		m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2, 
		                                                  m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + m_composeHundred.GetComponent<Renderer>().bounds.size.y /2 + 0.1f, 0);
		m_composeHundred.transform.parent = m_fixedParent.transform;
		m_composeHundred.SetActive(false);
		// ComposeThousand is placed above the hundreds column and kept hidden. Its branch in
		// MouseActions does nothing.
		m_composeThousand = Instantiate(m_composeThousandPrefab);
		m_composeThousand.name = "ComposeThousand";
		m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2, 
		                                                   m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 + m_composeThousand.GetComponent<Renderer>().bounds.size.y /2 + 0.1f, 0);
		m_composeThousand.transform.parent = m_fixedParent.transform;
		m_composeThousand.SetActive(false);

		if(m_currentLevel == 0)
		{
			m_composeHundred.SetActive(false);
			m_composeTen.SetActive(false);
			// Level 1 hides the ones column's Up and Down areas and shows the Top markers for the
			// addend row being typed. Step 6 of JudgeInputNun restores them.
			m_one.transform.Find("Up").gameObject.SetActive(false);
			m_one.transform.Find("Down").gameObject.SetActive(false);
			m_one.transform.Find("OneTop").gameObject.SetActive(true);
			m_one.transform.Find("OneTop").Find("Bg").gameObject.SetActive(true);
			m_ten.transform.Find("TenTop").gameObject.SetActive(true);
			m_hundred.transform.Find("HundredTop").gameObject.SetActive(true);
		}

		// A fresh holder for this test's flowers and clones, destroyed by NewTest.
		m_removeParent = new GameObject("RemoveObj");
		// draw petal in one
		m_petalPrefab.GetComponent<SpriteRenderer>().enabled = true;
		GameObject m_mouse;
		// Petals are laid in rows of five (i % 5 columns, i / 5 rows). The addend's petals fill
		// the upper half and the augend's the lower.
		for(int i = 0; i < m_addendOne[m_currentTest]; i++)
		{
			// Example: petal 7 is in column 7 % 5 = 2 and row 7 / 5 = 1, so it sits 2 × oX/6 right
			// of petal 0 and oY/8 lower. Here oX/2/2/1.5 is oX/6 and oY/2/2/2 is oY/8.
			m_mouse = Instantiate(m_petalPrefab);
			float tempY = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 -
							m_oY / 2 / 2 / 2 -
							m_oY / 2 / 2 / 2 * (i / 5) - 
							m_mouse.GetComponent<Renderer>().bounds.size.y / 2+ 0.3f;
			float tempX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2+
							m_oX / 2/ 2/1.5f * (i % 5)+
							m_mouse.GetComponent<Renderer>().bounds.size.x / 2;
			m_mouse.transform.position = new Vector3(tempX, tempY, 0);
			m_mouse.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendOneArray.Add(m_mouse);
			m_mouse.transform.parent = m_removeParent.transform;
		}

		// Augend petals start from the centre of the upper area rather than its top, oY/2 lower
		// than the addend's first row.
		for(int i = 0; i < m_augendOne[m_currentTest]; i++)
		{
			m_mouse = Instantiate(m_petalPrefab);
			float tempY = m_one.transform.Find("TransparentUp").position.y - m_oY / 2/ 2/ 2 -
							m_oY / 2 / 2 / 2 * (i / 5)- 
							m_mouse.GetComponent<Renderer>().bounds.size.y / 2+ 0.3f;
			float tempX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2+
							m_oX / 2/ 2/1.5f * (i % 5)+
							m_mouse.GetComponent<Renderer>().bounds.size.x / 2;
			m_mouse.transform.position = new Vector3(tempX, tempY, 0);
			m_mouse.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendOneArray.Add(m_mouse);
			m_mouse.transform.parent = m_removeParent.transform;
		}

		// draw flower in ten
		m_flowerPrefab.GetComponent<SpriteRenderer>().enabled = true;
		// Ten flowers and hundred bundles are laid in rows of three.
		for(int i = 0; i < m_addendTen[m_currentTest]; i++)
		{
			// Tens flowers go three to a row, tX/3 − 0.15 apart across and tY/6 − 0.15 apart down.
			// For example, flower 4 is in row 1, column 1.
			m_mouse = Instantiate(m_flowerPrefab);
			float tempY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 -                            
							(m_tY / 2 / 3 / 2 + 0.15f) - 
							(m_tY / 2 / 3 - 0.15f) * (i / 3);
			float tempX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2+
							(m_tX / 3 / 2 + 0.15f) +
							(m_tX / 3 - 0.15f) * (i % 3);
			m_mouse.transform.position = new Vector3(tempX, tempY, 0);
			m_mouse.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendTenArray.Add(m_mouse);
			m_mouse.transform.parent = m_removeParent.transform;
		}

		// Augend tens start from the centre of the ten column's upper area, half its height below
		// the addend's.
		for(int i = 0; i < m_augendTen[m_currentTest]; i++)
		{
			m_mouse = Instantiate(m_flowerPrefab);
			float tempY = m_ten.transform.Find("TransparentUp").position.y - 
							(m_tY / 2 / 3 / 2 + 0.15f) - 
							(m_tY / 2 / 3 - 0.15f) * (i / 3);
			float tempX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2+
							(m_tX / 3 / 2 + 0.15f) +
							(m_tX / 3 - 0.15f) * (i % 3);
			m_mouse.transform.position = new Vector3(tempX, tempY, 0);
			m_mouse.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendTenArray.Add(m_mouse);
			m_mouse.transform.parent = m_removeParent.transform;
		}

		// draw bind flower in hundred
		m_flowerBindPrefab.GetComponent<SpriteRenderer>().enabled = true;
		// Hundred bundles use the same three-per-row layout with the hundreds column's size.
		for(int i = 0; i < m_addendHundred[m_currentTest]; i++)
		{
			m_mouse = Instantiate(m_flowerBindPrefab);
			float tempY = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 -                            
				(m_hY / 2 / 3 / 2 + 0.15f) - 
				(m_hY / 2 / 3 - 0.15f) * (i / 3);
			float tempX = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2+
				(m_hX / 3 / 2 + 0.15f) +
				(m_hX / 3 - 0.15f) * (i % 3);
			m_mouse.transform.position = new Vector3(tempX, tempY, 0);
			m_mouse.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendHundredArray.Add(m_mouse);
			m_mouse.transform.parent = m_removeParent.transform;
		}

		for(int i = 0; i < m_augendHundred[m_currentTest]; i++)
		{
			m_mouse = Instantiate(m_flowerBindPrefab);
			float tempY = m_hundred.transform.Find("TransparentUp").position.y - 
				(m_hY / 2 / 3 / 2 + 0.15f) - 
				(m_hY / 2 / 3 - 0.15f) * (i / 3);
			float tempX = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2+
				(m_hX / 3 / 2 + 0.15f) +
				(m_hX / 3 - 0.15f) * (i % 3);
			m_mouse.transform.position = new Vector3(tempX, tempY, 0);
			m_mouse.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendHundredArray.Add(m_mouse);
			m_mouse.transform.parent = m_removeParent.transform;
		}

		// On level 1 the ones flowers and the zero button stay off and unclickable until all six
		// operand digits are right. The check for digit 6 turns them back on.
		if( m_currentLevel == 0 )
		{
			m_one.transform.Find("Zero").gameObject.SetActive(false);
			m_one.transform.Find("Zero").GetComponent<BoxCollider2D>().enabled = false;
			m_one.transform.Find("Flower").gameObject.SetActive(false);
			
			// Only flower children 1 to 9 lose their click collider here. Step 6 of JudgeInputNun
			// enables the same nine.
			for(int i = 1; i < 10; i++)
			{
				m_one.transform.Find("Flower").Find(i.ToString()).GetComponent<PolygonCollider2D>().enabled = false;
			}
		}
		
		// The panel is parented last so it rises with the group in MoveErrorObject and
		// ShowFlowerButton.
		m_whiteBox.transform.parent = m_fixedParent.transform;
		// The column counter and the compose flag start fresh for each test.
		m_clickNum = 0;
		m_clickComposeButton = false;
		// The player is scaled and stood on top of the path at the start of every test.
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
		p_player.transform.position = new Vector3(p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);
	}

	/// <summary>
	/// Receives the enter, exit, down and up events for this section. After the locks and the base
	/// handler, one branch runs by sender: digit pad buttons, compose buttons, Zero buttons, or
	/// numbered flowers. On a tablet, selection happens on one event and action on the release or
	/// the confirm button; on other devices the down event acts.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{		
		// All input is dropped while an animation runs. Otherwise a second click could start a
		// judge or compose step on half-moved objects.
		if(m_duringAnimation == true)
		{
			return;
		}	

		// While m_controlRodo is set, the return, info and gold buttons are ignored, and redo
		// below is skipped as well.
		if(m_controlRodo)
		{
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
				return;
		}

		// The base class may set p_blocked, which ends handling here.
		base.MouseActions(sender, eventString);
		if(p_blocked)
		{
			return;
		}

		// restart
		if(sender == p_redo && eventString == "down" && m_controlRodo == false)
		{
			// Redo rebuilds through NewTest. m_currentTest is unchanged, so the same numbers come
			// back.
			RedoCurrentTest();
		}
		// 數字選單
		if(sender != p_iOSConfirmButton && (sender.transform.parent.name == "ButtonBoxDown" || sender.transform.parent.name == "ButtonBoxUp"))
		{
			// mouse enter
			if(eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				// Non-tablet hover lights the button's Enter child; tablets show it on press
				// instead.
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}
			
			// mouse exit
			if(eventString == "exit")
			{
				// Exit turns the highlight off and, on a tablet, forgets a press that slid off
				// this button.
				sender.transform.Find("Enter").gameObject.SetActive(false);
				if(ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}
			
			// On a tablet a press only highlights the item and remembers it in m_iosObj. The
			// release then acts, and only if the finger has not left the item, because exit clears
			// m_iosObj.
			if(ResourceManager.Instance.isTablet && eventString == "down")
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
				m_iosObj = sender;
			}
			
			// mouse down
			if((!ResourceManager.Instance.isTablet && eventString == "down") ||
			   (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj != null))
			{
				// Locks redo from the press until JudgeInputNun clears m_controlRodo on a correct
				// or still-pending entry.
				m_controlRodo = true;
				sender.transform.Find("Enter").gameObject.SetActive(false);
				if( m_currentLevel == 0 )
				{
					// On level 1 each digit pressed moves to the next of the six operand boxes (1
					// to 6). Other levels jump straight to 7, so the "> 6" checks in JudgeInputNun
					// treat the press as a carry or sum entry.
					m_TempNum++;
				}
				else
				{
					m_TempNum = 7;
				}
				// JudgeInputNun uses m_TempNum and m_clickNum to decide which box the pressed
				// digit fills.
				JudgeInputNun(sender);
			}
		}
		// compose buttons
		else if(sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand)
		{
			if(eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}
			
			if(eventString == "exit")
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				if(ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}
			
			if(ResourceManager.Instance.isTablet && eventString == "down")
			{
				if(m_clickObj != null)
				{
					// Changing selection on a tablet first clears the colour from the flowers lit
					// by the earlier selection, starting at 11 after a compose step, as on hover.
					int m_TempCount = 1;
					if(m_clickComposeButton == true)
					{
						m_TempCount = 11;
					}
					
					int m_TempName = 0;
					if(m_clickObj.name == "Zero")
					{
						m_TempName = 0;
					}
					else 
					{
						// Flower names are "1" to "20", so the name parses to the last flower of
						// the previous selection. Zero counts as 0, and the loop below then clears
						// nothing.
						m_TempName = int.Parse(m_clickObj.name);
					}
					
					for(int j = m_TempCount; j <= m_TempName; j++)
					{
						// 第幾題
						if(m_clickNum == 0)
						{
							// In the ones column only the colour child is switched off.
							m_clickObj.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else if(m_clickNum == 1)
						{
							m_clickObj.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							if(j > 10)
							{
								for(int k = 1; k < 11; k++)
								{
									m_ten.transform.Find("Flower").Find(k.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
									m_ten.transform.Find("Flower").Find(k.ToString()).position = m_saveTempPos[k - 1];
									m_clickObj.transform.parent.Find(k.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
								}
								m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
						}
						else
						{
							// In the hundreds column the bundle's sprite is set back to the
							// uncoloured bind prefab sprite.
							m_clickObj.transform.parent.Find(j.ToString()).
								GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							
							// Whenever the loop starts at 1 its first pass has i below 10, so both
							// Nursery markers are hidden. After a compose step it starts at 11,
							// which hides only Nursery2.
							if(j < 10 && m_clickObj.transform.parent.Find("Nursery1") != null)
							{
								m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
							}
							if(j < 20 && m_clickObj.transform.parent.Find("Nursery2") != null)
							{
								m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
							}
						}
					}
					
					m_tips.SetActive(false);
					
					// The Zero highlights of all three columns are cleared, whichever column the
					// old selection was in.
					m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
					ChangeiOSConfirmButton(false);
				}
				// The compose button itself is highlighted and stored as the pending tablet press.
				sender.transform.Find("Enter").gameObject.SetActive(true);
				m_iosObj = sender;
			}
			
			if((!ResourceManager.Instance.isTablet && eventString == "down") ||
			   (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj != null))
			{
				// Locked until MoveComposeFloaer starts ControlRodo, which clears the flag 0.2 s
				// later.
				m_duringAnimation = true;
				if(ResourceManager.Instance.isTablet)
				{
					// The tablet press is used up, so a second release does nothing.
					m_iosObj = null;
				}
				sender.transform.Find("Enter").gameObject.SetActive(false);
				// The button is hidden after one use, so each column can compose once.
				sender.SetActive(false);
				// From here flowers 11 to 20 count for this column.
				m_clickComposeButton = true;
				if(sender.name == "ComposeTen")
				{
					m_controlRodo = true;
					for(int i = 1; i <= 10; i++)
					{
						m_one.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
						// The ten ones flowers become one ten flower: they are hidden and dropped
						// from the click list, and the new flower goes into m_addendTenArray. This
						// is how the carry count is derived later.
						m_clickFlowerArray.Remove(m_one.transform.Find("Flower").Find(i.ToString()).gameObject);
					}
					// The new ten flower is spawned at the ones column's pos marker at 0.45 scale
					// and parented with the other flowers. It rises to the button, then
					// MoveComposeFloaer slides it into the tens column.
					m_addendTenArray.Add(Instantiate(m_flowerPrefab));
					m_addendTenArray[m_addendTenArray.Count - 1].transform.position = m_one.transform.Find("pos").position;
					m_addendTenArray[m_addendTenArray.Count - 1].transform.localScale = new Vector3(0.45f, 0.45f, 0);
					m_addendTenArray[m_addendTenArray.Count - 1].transform.parent = m_removeParent.transform;
					// The new flower only gets its colour now if the ones column is already
					// answered (m_clickNum == 1). Otherwise ShowNumButton or ShowFlowerButton
					// colours it later.
					if(m_clickNum == 1)
					{
						m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
					}
					
					// 移動花
					iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1],
					              iTween.Hash("y", sender.transform.position.y,
					            "easeType", "linear",
					            "time", 0.5f,
					            "oncomplete", "MoveComposeFloaer",
					            "onCompleteTarget", this.gameObject,
					            "oncompleteparams", sender.name));
					
				}
				else if(sender.name == "ComposeHundred")
				{
					// As for tens: the tens flowers 1 to 10 are hidden and dropped from the click
					// list, and a new bundle at 0.6 scale starts at the ten column's Down marker.
					m_controlRodo = true;
					for(int i = 1; i <= 10; i++)
					{
						m_ten.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
						m_clickFlowerArray.Remove(m_ten.transform.Find("Flower").Find(i.ToString()).gameObject);
					}
					m_addendHundredArray.Add(Instantiate(m_flowerBindPrefab));
					m_addendHundredArray[m_addendHundredArray.Count - 1].transform.position = m_ten.transform.Find("Down").position;
					m_addendHundredArray[m_addendHundredArray.Count - 1].transform.localScale = new Vector3(0.6f, 0.6f, 0);
					m_addendHundredArray[m_addendHundredArray.Count - 1].transform.parent = m_removeParent.transform;
					// The bundle is coloured now only if the tens column has already been counted.
					if(m_clickNum == 2)
					{
						m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
					}
					// 移動花
					iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1],
					              iTween.Hash("y", sender.transform.position.y+0.15f,
					            "easeType", "linear",
					            "time", 0.5f,
					            "oncomplete", "MoveComposeFloaer",
					            "onCompleteTarget", this.gameObject,
					            "oncompleteparams", sender.name));
					
				}
				else if(sender.name == "ComposeThousand")
				{
				}
			}
		}
		// 個位數點擊事件
		else if(sender.name == "Zero" || (sender == p_iOSConfirmButton && m_clickObj != null && m_clickObj.name == "Zero" ))
		{
			if(eventString == "enter" && sender != p_iOSConfirmButton)
			{
				// 第一個點擊的話不用初始化清空其他數字
				if(m_clickObj != null)
				{
					int m_TempCount = 1;
					if(m_clickComposeButton == true)
					{
						m_TempCount = 11;
					}
					
					int m_TempName = 0;
					if(m_clickObj.name == "Zero")
					{
						m_TempName = 0;
					}
					else 
					{
						m_TempName = int.Parse(m_clickObj.name);
					}
					
					for(int i = m_TempCount; i <= m_TempName; i++)
					{
						// 第幾題
						if(m_clickNum == 0)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else if(m_clickNum == 1)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							if(i > 10)
							{
								for(int k = 1; k < 11; k++)
								{
									m_ten.transform.Find("Flower").Find(k.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
									m_ten.transform.Find("Flower").Find(k.ToString()).position = m_saveTempPos[k - 1];
									m_clickObj.transform.parent.Find(k.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
								}
								m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
						}
						else
						{
							m_clickObj.transform.parent.Find(i.ToString()).
								GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							
							if(i < 10 && m_clickObj.transform.parent.Find("Nursery1") != null)
							{
								m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
							}
							if(i < 20 && m_clickObj.transform.parent.Find("Nursery2") != null)
							{
								m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
							}
						}
					}
					m_tips.SetActive(false);
				}
				// The Zero button's Enter child shows that it is hovered or selected.
				sender.transform.Find("Enter").gameObject.SetActive(true);
				
				// 如果為第一列則
				if(m_clickNum == 0)
				{
					// The bubble goes into the top-left corner of the current column's lower area:
					// the area's left edge plus half the bubble's width, and its top edge minus
					// half the bubble's height.
					m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - 
					                                        m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x/2,
					                                        m_one.transform.Find("TransparentDown").position.y + 
					                                        m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y /2, 0);
				}
				
				if(m_clickNum == 1)
				{
					m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - 
					                                        m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x/2,
					                                        m_ten.transform.Find("TransparentDown").position.y + 
					                                        m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y /2, 0);
				}
				
				if(m_clickNum == 2)
				{
					m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - 
					                                        m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x/2,
					                                        m_hundred.transform.Find("TransparentDown").position.y + 
					                                        m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y /2, 0);
				}
				
				
				m_tips.SetActive(true);
				// Zero shows 0 in the bubble.
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 0.ToString();

				// ipad下確認時會用到
				if(ResourceManager.Instance.isTablet)
				{
					// On a tablet Zero is only selected here. The confirm button then reaches the
					// down branch below.
					ChangeiOSConfirmButton(true);
					m_clickObj = sender;
				}
			}
			if (eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				m_tips.SetActive(false);
			}
			if((!ResourceManager.Instance.isTablet && eventString == "down") ||
			   (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj != null))
			{
				// Picking zero still moves to the next column. m_clickNum counts the columns done:
				// 1 means ones, 2 tens, 3 hundreds.
				m_clickNum ++ ;

				// On a tablet the event came from the confirm button, so sender is swapped for the
				// stored Zero and the stored selection is cleared.
				if(ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(false);
					sender = m_clickObj;
					m_clickObj = null;
					
				}

				// Zero loses its collider and input script, so it cannot be picked again this
				// test.
				Destroy(sender.GetComponent<BoxCollider2D>());
				Destroy(sender.GetComponent<OnMouseAction>());
				m_tips.SetActive(false);
				sender.SetActive(false);
				m_controlRodo = true;
				
				// The column's whole flower group is hidden. m_clickFlowerArray stays empty, so
				// the judge counts only composed groups: with one ten composed, the learner's
				// value is 1 × 10 + 0 = 10.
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
				
				if(m_clickNum == 1)
				{
					// The judge for the column just finished runs at once.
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
			// On a tablet the confirm button also reaches this branch. It skips the name check and
			// the bubble placement and goes on to the down handling.
			if(!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
			{
			 	bool isFlower = false;
				// Only objects named "1" to "20" are flowers. Any other sender reaching this
				// branch is ignored.
				for(int i = 1; i <= 20; i++)
				{
					// Names are compared as strings with "1" to "20".
					if(i.ToString() == sender.name)
					{
						isFlower = true;
					}
				}
				if(!isFlower)
				{
					return;
				}
				// The bubble is placed in the current column before any hover or press shows it.
				if(m_clickNum == 0)
				{
					m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - 
					                                        m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x/2,
					                                        m_one.transform.Find("TransparentDown").position.y + 
					                                        m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y /2, 0);
				}
				
				if(m_clickNum == 1)
				{
					m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - 
					                                        m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x/2,
					                                        m_ten.transform.Find("TransparentDown").position.y + 
					                                        m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y /2, 0);
				}
				
				if(m_clickNum == 2)
				{
					m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - 
					                                        m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x/2,
					                                        m_hundred.transform.Find("TransparentDown").position.y + 
					                                        m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y /2, 0);
				}
			}
			
			// mouse enter
			if(eventString == "enter" && sender != p_iOSConfirmButton)
			{
				// 第一個點擊的話不用初始化清空其他數字
				if(m_clickObj != null)
				{
					int m_TempCount = 1;
					if(m_clickComposeButton == true)
					{
						m_TempCount = 11;
					}
					
					int m_TempName = 0;
					if(m_clickObj.name == "Zero")
					{
						m_TempName = 0;
					}
					else 
					{
						m_TempName = int.Parse(m_clickObj.name);
					}
					
					for(int i = m_TempCount; i <= m_TempName; i++)
					{
						// 第幾題
						if(m_clickNum == 0)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else if(m_clickNum == 1)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							// The restore here also needs ComposeHundred to be showing, the same
							// condition under which hovering saved the positions.
							if(i > 10 && m_composeHundred.activeSelf)
							{
								for(int k = 1; k < 11; k++)
								{
									m_ten.transform.Find("Flower").Find(k.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
									m_ten.transform.Find("Flower").Find(k.ToString()).position = m_saveTempPos[k - 1];
									m_clickObj.transform.parent.Find(k.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
								}
								m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
						}
						else
						{
							m_clickObj.transform.parent.Find(i.ToString()).
								GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							
							if(i < 10 && m_clickObj.transform.parent.Find("Nursery1") != null)
							{
								m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
							}
							if(i < 20 && m_clickObj.transform.parent.Find("Nursery2") != null)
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
				
				int m_TempName2 = 1;
				if(m_clickComposeButton == true)
				{
					m_TempName2 = 11;
				}
				
				// Hovering a flower lights every flower from the first up to it, so the count
				// shown equals the flower's name. After a compose step the first ten are already
				// used, so counting starts at 11.
				for(int i = m_TempName2; i <= int.Parse(sender.name); i++)
				{
					// 第幾題
					if(m_clickNum == 0)
					{
						sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					}
					else if(m_clickNum == 1)
					{
						sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
						// Going past ten in the tens column while ComposeHundred is showing hides
						// flowers 1 to 10 behind the background. Their positions are saved in
						// m_saveTempPos by index k − 1 so that exit or down can restore them. Exit
						// clears the list, so the saves never stack up.
						if(i > 10 && m_composeHundred.activeSelf)
						{
							for(int k = 1; k < 11; k++)
							{
								m_ten.transform.Find("Flower").Find(k.ToString()).GetComponent<SpriteRenderer>().sortingOrder = -1;
								m_saveTempPos.Add(m_ten.transform.Find("Flower").Find(k.ToString()).position);
								sender.transform.parent.Find(k.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
							m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(true);
						}
					}
					else
					{
						// In the hundreds column a bundle is coloured by taking the sprite of the
						// bind prefab's colour child.
						sender.transform.parent.Find(i.ToString()).
							GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
						
						// Nursery1 appears when the count reaches flower 10 and Nursery2 at flower
						// 20.
						if(i == 10 && sender.transform.parent.Find("Nursery1") != null)
						{
							sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
						}
						if(i == 20 && sender.transform.parent.Find("Nursery2") != null)
						{
							sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
						}
					}
				}
				m_tips.SetActive(true);
				if(m_clickComposeButton)
				{
					// After a compose step flowers 11 to 20 stand for 1 to 10. For example "13"
					// shows 3, and "20" gives 0 from the remainder, which is shown as 10.
					m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
					if(int.Parse(sender.name) % 10 == 0)
					{
						m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 10.ToString();
					}
				}
				else 
				{
					// Without a compose step the flower's name is the count itself.
					m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
				}
				

				// On a tablet the flower becomes the pending selection and the confirm button
				// appears.
				if(ResourceManager.Instance.isTablet)
				{
					m_clickObj = sender;
					ChangeiOSConfirmButton(true);
				}
			}
			// mouse exit
			if(eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				int m_TempName2 = 1;
				if(m_clickComposeButton == true)
				{
					m_TempName2 = 11;
				}
				
				// The exit loop undoes the hover colouring over the same flowers, from 1 or 11 up
				// to this one.
				for(int i = m_TempName2; i <= int.Parse(sender.name); i++)
				{
					// 第幾題
					if(m_clickNum == 0)
					{
						sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
					}
					else if(m_clickNum == 1)
					{
						sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						if(i > 10 && m_composeHundred.activeSelf)
						{
							for(int k = 1; k < 11; k++)
							{
								m_ten.transform.Find("Flower").Find(k.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
								m_ten.transform.Find("Flower").Find(k.ToString()).position = m_saveTempPos[k - 1];
								sender.transform.parent.Find(k.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
							m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
					}
					else
					{
						sender.transform.parent.Find(i.ToString()).
							GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
						
						if(i < 10 && sender.transform.parent.Find("Nursery1") != null)
						{
							sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
						}
						if(i < 20 && sender.transform.parent.Find("Nursery2") != null)
						{
							sender.transform.parent.Find("Nursery2").gameObject.SetActive(false);
						}
					}
				}
				
				m_tips.SetActive(false);	
				m_saveTempPos.Clear();
			}
			
			// mouse down
			if((!ResourceManager.Instance.isTablet && eventString == "down") ||
			   (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj != null))
			{
				if(ResourceManager.Instance.isTablet)
				{
					// Tablet: the stored flower replaces the confirm button as sender.
					sender = m_clickObj;
					m_clickObj = null;
					ChangeiOSConfirmButton(false);
				}

				m_tips.SetActive(false);
				// Raised before the judges run, so inside them m_clickNum already names the column
				// just confirmed.
				m_clickNum = m_clickNum + 1;

				// The Zero button sits beside the flower group, one level up. Hiding it stops a
				// second answer for this column.
				sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);
				// Confirming a count destroys every flower above the chosen one. It strips the
				// input scripts and colliders from the kept ones and collects them in
				// m_clickFlowerArray, which the judge methods compare with the answer.
				if(m_clickComposeButton == true)
				{
					// Example after a compose step: confirming "13" keeps 11, 12 and 13 and
					// destroys 14 to 20, so three flowers are listed.
					for(int i = 11; i <= 20; i++)
					{
						if(i > int.Parse(sender.name))
						{
							Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
						}
						else 
						{
							// A flower with no BoxCollider2D loses its PolygonCollider2D. One with
							// a box collider keeps it and only loses the input script.
							Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
							if(sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>() == null)
							{
								Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
							}
							else 
							{
								Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
							}
							m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
						}
					}
				}
				else 
				{
					// Without a compose step, confirming "7" keeps flowers 1 to 7 and destroys 8
					// to 20.
					for(int i = 1; i <= 20; i++)
					{
						if(i > int.Parse(sender.name))
						{
							Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
						}
						else 
						{
							Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
							if(sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>() == null)
							{
								Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
							}
							else 
							{
								Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
							}
							m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
						}
					}
				}
				// The kept flowers are shown uncoloured while they are judged. ShowNumButton
				// colours them again after a correct count.
				for(int i = 0; i < m_clickFlowerArray.Count; i++)
				{
					if(m_clickNum == 1)
					{
						m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
					}
					else if(m_clickNum == 2)
					{
						m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
						// In the tens column with more than ten kept, flowers 1 to 10 get sorting
						// order 6 and their saved positions back from m_saveTempPos, as on exit.
						if(m_clickFlowerArray.Count > 10)
						{
							for(int k = 1; k < 11; k++)
							{
								m_ten.transform.Find("Flower").Find(k.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
								m_ten.transform.Find("Flower").Find(k.ToString()).position = m_saveTempPos[k - 1];
								sender.transform.parent.Find(k.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
							m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
					}
					else
					{
						// Bundles go back to the plain bind sprite.
						m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
					}
				}
				// Both locks stay on through the judge's animations, and later steps in the
				// judge's chain clear them.
				m_controlRodo = true;
				m_duringAnimation = true;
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
	
	private void RedoCurrentTest()
	{
		// The flag is cleared before rebuilding. Because NewTest keeps m_currentTest, the learner
		// retries the same numbers.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// The two parents own every object of a test, so destroying them clears the scene. The lists
	/// are emptied because they still point at those destroyed objects.
	/// </summary>
	protected override void NewTest()
	{
		// Unity destroys objects at the end of the frame, so for the rest of this call the old
		// test's objects still exist beside the new ones.
		Destroy(m_fixedParent);
		Destroy(m_removeParent);
		m_addendOneArray.Clear();
		m_addendTenArray.Clear();
		m_addendHundredArray.Clear();
		m_augendOneArray.Clear();
		m_augendTenArray.Clear();
		m_augendHundredArray.Clear();
		m_clickFlowerArray.Clear();
		m_moveFlowerArray.Clear();
		m_errorFlowerArray.Clear();
		// BuildSectionUI is called before the flags are cleared, so input stays locked until the
		// new test is built.
		BuildSectionUI();
		m_duringAnimation = false;
		m_TempNum  = 0;
		m_controlRodo = false;
	}
	
	/// <summary>
	/// Before the base failure handling, the beacon's x is set from the error objects, comparing
	/// each with the one before it. With no errors the beacon keeps its place.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		Vector3 m_tempPos = p_beaconMiddle.transform.position;
		for(int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			if(i == 0)
			{
				m_tempPos.x = m_errorFlowerArray[i].transform.position.x;
			}
			else 
			{
				// Each later object replaces the x only when it lies left of the object just
				// before it. For x values 1, 3 and 2 the result is 1, then still 1, then 2, since
				// 2 < 3.
				if(m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i - 1].transform.position.x)
				{
					m_tempPos.x = m_errorFlowerArray[i].transform.position.x;
				}
			}
		}
		p_beaconMiddle.transform.position = m_tempPos;
		// The base failure handling runs after the beacon has been moved.
		base.UpdatePlayerOnFailure();
	}
	
	private void Finish()
	{
		// The player is reset to the left of the path before progress moves it.
		p_player.transform.position = new Vector3(-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);
		
		// Only a correct test advances m_currentTest. The fraction done is m_currentTest /
		// m_maxTest, for example 3 / 7 ≈ 0.43.
		if(m_currentTestIsCorrect == true)
		{
			m_currentTest ++;
			// The cast makes this a float division; with two ints, 3 / 7 would give 0.
			float m_TempPercentage = (float)m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(m_TempPercentage);
		}
		else
		{
			// A failed test leaves m_currentTest unchanged.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// This short wait after a compose animation keeps the next click from landing before the
	/// flower settles.
	/// </summary>
	IEnumerator ControlRodo()
	{
		yield return new WaitForSeconds(0.2f);
		m_controlRodo = false;
		m_duringAnimation = false;
	}

	IEnumerator MoveNum(string str)
	{
		// Builds the remainder text: when ShowMoveText is "1", ten is added and one taken away,
		// for example 3 becomes 12. Otherwise one is only taken away.
		if(str == m_composeTen.name || str == m_whiteBox.transform.Find("TenToOneBorrowBg").gameObject.name)
		{
			// The Remainder text is placed 1 above the addend tens digit.
			m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x, 
			                                                                                             m_whiteBox.transform.Find("AddendTenNum").position.y + 1, 0);
			if(int.Parse(m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").GetComponent<TextMesh>().text) == 1)
			{
				m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().text = 
					(int.Parse(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text) + 10 - 1).ToString();
			}
			else 
			{
				m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().text = 
					(int.Parse(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text) - 1).ToString();
			}

			// MoveText slides 1 right in 0.5 s, and the Remainder appears 0.05 s in. After 0.5 s
			// more, the text rises 0.5 and is hidden 0.45 s later, just before that tween ends.
			iTween.MoveTo(m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject, 
			              iTween.Hash("x", m_whiteBox.transform.Find("AddendTenNum").position.x + 1, 
			              "time",0.5f,
			              "easeType","linear"));
			yield return new WaitForSeconds(0.05f);
			m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject, 
			              iTween.Hash("y",m_whiteBox.transform.Find("AddendTenNum").position.y + 0.5f, 
			            				"time",0.5f,
			            				"easeType","linear"));
			yield return new WaitForSeconds(0.45f);
			m_whiteBox.transform.Find("AddendTenNum").Find("MoveText").gameObject.SetActive(false);
			// The ones MoveText then appears 0.3 left of and 0.5 above the addend ones digit.
			m_whiteBox.transform.Find("AddendOneNum").Find("MoveText").position = 
			new Vector3(
				m_whiteBox.transform.Find("AddendOneNum").position.x - 0.3f, 
				m_whiteBox.transform.Find("AddendOneNum").position.y + 0.5f, 
				0
				);
			m_whiteBox.transform.Find("AddendOneNum").Find("MoveText").gameObject.SetActive(true);
		}
		else if(str == m_composeHundred.name || str == m_whiteBox.transform.Find("HundredToTenBorrowBg").gameObject.name)
		{
			m_whiteBox.transform.Find("AddendHundredNum").Find("Remainder").position = new Vector3(m_whiteBox.transform.Find("AddendHundredNum").position.x, 
			                                                                                                 m_whiteBox.transform.Find("AddendHundredNum").position.y + 1, 0);
			// Example: addend hundreds "4" gives the remainder "3".
			m_whiteBox.transform.Find("AddendHundredNum").Find("Remainder").GetComponent<TextMesh>().text = 
				(int.Parse(m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text) - 1).ToString();
			iTween.MoveTo(m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject, 
						  iTween.Hash("x", m_whiteBox.transform.Find("AddendHundredNum").position.x + 1, 
									"time",0.5f,
									"easeType","linear"));
			yield return new WaitForSeconds(0.05f);
			m_whiteBox.transform.Find("AddendHundredNum").Find("Remainder").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject, 
						  iTween.Hash("y",m_whiteBox.transform.Find("AddendHundredNum").position.y + 0.5f, 
									"time",0.5f,
									"easeType","linear"));
			yield return new WaitForSeconds(0.45f);
			m_whiteBox.transform.Find("AddendHundredNum").Find("MoveText").gameObject.SetActive(false);

			// ShowMoveText then appears by the addend tens digit, and the tens remainder becomes
			// that digit plus 10 minus 1, so "2" becomes "11".
			m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").position = 
				new Vector3(
					m_whiteBox.transform.Find("AddendTenNum").position.x - 0.3f, 
					m_whiteBox.transform.Find("AddendTenNum").position.y + 0.5f, 
					0
				);
			m_whiteBox.transform.Find("AddendTenNum").Find("ShowMoveText").gameObject.SetActive(true);
			m_whiteBox.transform.Find("AddendTenNum").Find("Remainder").GetComponent<TextMesh>().text = 
				(int.Parse(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text) + 10 - 1).ToString();
		}
	}

	/// <summary>
	/// The method name (spelling included) is passed as a string to iTween's oncomplete and must
	/// match exactly.
	/// </summary>
	void MoveComposeFloaer(string str)
	{
		if(str == m_composeTen.name)
		{
			// The ten flower has risen to the button's height. Now it slides to the tens column's
			// x in 0.1 s.
			iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1],
			              iTween.Hash("x", m_ten.transform.position.x,
			            "easeType", "linear",
			            "time", 0.1f));
			// With the ones column already counted, ShowNumButton runs again, so the new ten gets
			// its colour (its Count check now holds) and the pads reopen.
			if(m_clickNum == 1)
			{
				// Tweening this object with only a time is a timer whose oncomplete calls
				// ShowNumButton. The same pattern appears throughout for chaining steps.
				iTween.MoveTo(this.gameObject, 
				              iTween.Hash(
				              "time", 0.1f,
				              "oncomplete", "ShowNumButton",
				              "onCompleteTarget", this.gameObject));
			}
			// ControlRodo frees input 0.2 s from now.
			StartCoroutine(ControlRodo());
		}
		else if(str == m_composeHundred.name)
		{
			iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1],
			              iTween.Hash("x", m_hundred.transform.position.x,
			            "easeType", "linear",
			            "time", 0.1f));
			// The bundle shrinks to 0.3 while it slides. ShowNumButton reruns in the same way when
			// the tens column has already been counted.
			iTween.ScaleTo(m_addendHundredArray[m_addendHundredArray.Count - 1],
			               iTween.Hash("x", 0.3f,
			             "y", 0.3f,
			             "easeType", "linear",
			             "time", 0.1f));
			if(m_clickNum == 2)
			{
				iTween.MoveTo(this.gameObject, 
				              iTween.Hash(
				"time", 0.1f,
				"oncomplete", "ShowNumButton",
				"onCompleteTarget", this.gameObject));
			}
			StartCoroutine(ControlRodo());
		}
	}
	
	/// <summary>
	/// Judges the ones count. It clones the petals, compares the learner's value with the clone
	/// count, and in each of the three branches animates clones onto the kept flowers or into the
	/// composed ten. The chain then leads to MoveErrorObject or ShowNumButton.
	/// </summary>
	private void ClickOneJudge()
	{
		// 複製圖片調整位置，代表目的值
		for(int i = 0; i < m_addendOneArray.Count; i++)
		{
			// Each petal is cloned into m_moveFlowerArray as the correct amount. The original's
			// own renderer is switched off and its colour child faded to 40% alpha, leaving a
			// faint trace while the clone moves.
			m_addendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
			m_moveFlowerArray.Add(Instantiate(m_addendOneArray[i]));
			m_addendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			// Indexing by i works because m_moveFlowerArray is empty here; the augend loop below
			// uses the last index instead.
			m_moveFlowerArray[i].transform.parent = m_removeParent.transform;
		}
		
		for(int i = 0; i < m_augendOneArray.Count; i++)
		{
			m_augendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
			m_moveFlowerArray.Add(Instantiate(m_augendOneArray[i]));
			m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.parent = m_removeParent.transform;
		}
		
		// 使用者輸入比正確解多
		if((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
		{
			// The learner's value is the composed tens times 10 plus the kept flowers, and the
			// right value is the clone count, the addend plus the augend petals. This branch is
			// for a value below the clone count: for example 6 + 7 = 13 clones against one ten and
			// 1 kept, which is 11.
			m_currentTestIsCorrect = false;
			
			for(int i = 0; i < m_moveFlowerArray.Count; i ++)
			{
				// Clones up to the learner's value get a target, and the rest become errors.
				if(i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count)
				{
					
					// 只有加法 & 被減式個位數==0(綠色小花for迴圈比較習需要扣10) 則播放被加數放大放旋轉動畫
					if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1 && i < 10)
					{
						// With one ten composed, the first ten clones fly into the ten flower's
						// Pos1 to Pos10 slots, turned 30° past each slot, and are parented to it
						// so they move with it.
						iTween.MoveTo(m_moveFlowerArray[i],
						              iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
						            "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
						            "easeType", "linear",
						            "time", 0.5f));
						
						iTween.ScaleTo(m_moveFlowerArray[i],
						               iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
						             "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y,
						             "easeType", "linear",
						             "time", 0.5f));
						
						iTween.RotateTo(m_moveFlowerArray[i],
						                iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30,
						              "easeType", "linear",
						              "time", 0.5f));
						
						m_moveFlowerArray[i].transform.parent = m_addendTenArray[m_addendTenArray.Count - 1].transform;
					}
					// 被加數節為 1 => 綠色
					else if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
					{
						// From the eleventh clone on, the target is kept flower i − 10, since ten
						// clones went into the composed ten. Clone 12 lands on kept flower 2.
						iTween.MoveTo(m_moveFlowerArray[i],
						              iTween.Hash("x", m_clickFlowerArray[i-10].transform.position.x,
						            "y", m_clickFlowerArray[i-10].transform.position.y,
						            "easeType", "linear",
						            "time", 0.5f));
						
						iTween.ScaleTo(m_moveFlowerArray[i],
						               iTween.Hash("x", m_clickFlowerArray[i-10].transform.localScale.x,
						             "y", m_clickFlowerArray[i-10].transform.localScale.y,
						             "easeType", "linear",
						             "time", 0.5f));
						
						iTween.RotateTo(m_moveFlowerArray[i],
						                iTween.Hash("z", m_clickFlowerArray[i-10].transform.eulerAngles.z,
						              "easeType", "linear",
						              "time", 0.5f));
					}
					// 被減式節不為 1
					else
					{
						// With no ten composed, clone i lands on kept flower i and takes its
						// position, scale and angle.
						iTween.MoveTo(m_moveFlowerArray[i],
						              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
						            "y", m_clickFlowerArray[i].transform.position.y,
						            "easeType", "linear",
						            "time", 0.5f));
						
						iTween.ScaleTo(m_moveFlowerArray[i],
						               iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
						             "y", m_clickFlowerArray[i].transform.localScale.y,
						             "easeType", "linear",
						             "time", 0.5f));
						
						iTween.RotateTo(m_moveFlowerArray[i],
						                iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
						              "easeType", "linear",
						              "time", 0.5f));
					}
				}
				else 
				{
					m_errorFlowerArray.Add(m_moveFlowerArray[i]);
				}
			}
			
			// After 1 s, MoveErrorObject drops the errors onto the path.
			iTween.MoveTo(this.gameObject, 
			              iTween.Hash(
			              "time", 1,
			              "oncomplete", "MoveErrorObject",
			              "onCompleteTarget", this.gameObject));
		}
		// 使用者輸入比正確解少
		else if((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
		{
			// Here the learner's value exceeds the clone count, so the loop runs to the learner's
			// value and the leftover kept flowers become errors.
			m_currentTestIsCorrect = false;
			
			for(int i = 0; i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count; i ++)
			{
				
				// 只有加法 & 被減式個位數==0(綠色小花for迴圈比較習需要扣10) 則播放被加數放大放旋轉動畫
				if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
				{
					// 判斷是否有綠色小花
					if(m_moveFlowerArray.Count < 10) 
					{
						if(i == 0)
						{
							// Fewer than ten clones cannot fill a ten, so the composed ten flower
							// itself is an error, added once. Example: 4 + 3 = 7 clones against
							// one ten and 2 kept, which is 12. Clones 0 and 1 go onto the kept
							// flowers, and clones 2 to 6 go into slots Pos3 to Pos7.
							m_errorFlowerArray.Add(m_addendTenArray[m_addendTenArray.Count - 1]);
						}
						if(i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
						{
							// 複製粉紅色
							iTween.MoveTo(m_moveFlowerArray[i],
							              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
							            "y", m_clickFlowerArray[i].transform.position.y,
							            "easeType", "linear",
							            "time", 0.5f));
							
							iTween.ScaleTo(m_moveFlowerArray[i],
							               iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
							             "y", m_clickFlowerArray[i].transform.localScale.y,
							             "easeType", "linear",
							             "time", 0.5f));
							
							iTween.RotateTo(m_moveFlowerArray[i],
							                iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
							              "easeType", "linear",
							              "time", 0.5f));
						}
						else if(i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
						{
							// 複製綠色小花
							iTween.MoveTo(m_moveFlowerArray[i],
							              iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
							            "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
							            "easeType", "linear",
							            "time", 0.5f));
							
							iTween.ScaleTo(m_moveFlowerArray[i],
							               iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
							             "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y,
							             "easeType", "linear",
							             "time", 0.5f));
							
							iTween.RotateTo(m_moveFlowerArray[i],
							                iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30,
							              "easeType", "linear",
							              "time", 0.5f));
							
							m_moveFlowerArray[i].transform.parent = m_addendTenArray[m_addendTenArray.Count - 1].transform;
						}
						else if(i < m_clickFlowerArray.Count)
						{
							// A kept flower with no clone to match is an error.
							m_errorFlowerArray.Add(m_clickFlowerArray[i]);
						}
					}
					// 判斷是否沒有綠色小花
					else if(i < m_moveFlowerArray.Count)
					{
						// 小於10為綠色小花正確位置
						if(i < 10)
						{
							// With ten or more clones, the first ten fill the composed ten and the
							// rest match kept flowers from index 0.
							iTween.MoveTo(m_moveFlowerArray[i],
							              iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
							            "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
							            "easeType", "linear",
							            "time", 0.5f));
							
							iTween.ScaleTo(m_moveFlowerArray[i],
							               iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
							             "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y,
							             "easeType", "linear",
							             "time", 0.5f));
							
							iTween.RotateTo(m_moveFlowerArray[i],
							                iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30,
							              "easeType", "linear",
							              "time", 0.5f));
							
							m_moveFlowerArray[i].transform.parent = m_addendTenArray[m_addendTenArray.Count - 1].transform;
						}
						// 大於10為粉紅色小花
						else
						{
							iTween.MoveTo(m_moveFlowerArray[i],
							              iTween.Hash("x", m_clickFlowerArray[i-10].transform.position.x,
							            "y", m_clickFlowerArray[i-10].transform.position.y,
							            "easeType", "linear",
							            "time", 0.5f));
							
							iTween.ScaleTo(m_moveFlowerArray[i],
							               iTween.Hash("x", m_clickFlowerArray[i-10].transform.localScale.x,
							             "y", m_clickFlowerArray[i-10].transform.localScale.y,
							             "easeType", "linear",
							             "time", 0.5f));
							
							iTween.RotateTo(m_moveFlowerArray[i],
							                iTween.Hash("z", m_clickFlowerArray[i-10].transform.eulerAngles.z,
							              "easeType", "linear",
							              "time", 0.5f));
						}
					}
					// 沒有綠色小花
					else
					{
						// Here i runs past the copies. The clicked flower that has no copy, i −
						// 10, is marked as an error.
						m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
					}
				}
				// 被減式個位數不為 1
				else if(i < m_moveFlowerArray.Count) 
				{
					// 動畫播放之標準解
					iTween.MoveTo(m_moveFlowerArray[i],
					              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
					            "y", m_clickFlowerArray[i].transform.position.y,
					            "easeType", "linear",
					            "time", 0.5f));
					
					iTween.ScaleTo(m_moveFlowerArray[i],
					               iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
					             "y", m_clickFlowerArray[i].transform.localScale.y,
					             "easeType", "linear",
					             "time", 0.5f));
					
					iTween.RotateTo(m_moveFlowerArray[i],
					                iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
					              "easeType", "linear",
					              "time", 0.5f));
				}
				else
				{
					// Kept flowers past the clone count are errors.
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
			}

			iTween.MoveTo(this.gameObject, 
			              iTween.Hash(
			              "time", 1,
			              "oncomplete", "MoveErrorObject",
			              "onCompleteTarget", this.gameObject));
		}
		// 使用者輸入與正確解相等
		else
		{
			// Equal values: the test stays marked correct for now, and the clones go to the same
			// places as in the branches above.
			m_currentTestIsCorrect = true;
			for(int i = 0; i < m_moveFlowerArray.Count; i ++)
			{
				// 只有加法 & 被減式個位數==0(綠色小花for迴圈比較習需要扣10) 則播放被加數放大放旋轉動畫
				if(i < 10 && m_addendTenArray.Count - m_addendTen[m_currentTest] == 1) 
				{
					iTween.MoveTo(m_moveFlowerArray[i],
					              iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
					            "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
					            "easeType", "linear",
					            "time", 0.5f));
					
					// Here the slot scale is multiplied by 0.45, the scale MouseActions gave the
					// composed ten flower.
					iTween.ScaleTo(m_moveFlowerArray[i],
					               iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x * 0.45f,
					             "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y * 0.45f,
					             "easeType", "linear",
					             "time", 0.5f));
					
					iTween.RotateTo(m_moveFlowerArray[i],
					                iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30,
					              "easeType", "linear",
					              "time", 0.5f));
				}
				// 被加數節為 1 => 綠色
				else if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
				{
					iTween.MoveTo(m_moveFlowerArray[i],
					              iTween.Hash("x", m_clickFlowerArray[i-10].transform.position.x,
					            "y", m_clickFlowerArray[i-10].transform.position.y,
					            "easeType", "linear",
					            "time", 0.5f));
					
					iTween.ScaleTo(m_moveFlowerArray[i],
					               iTween.Hash("x", m_clickFlowerArray[i-10].transform.localScale.x,
					             "y", m_clickFlowerArray[i-10].transform.localScale.y,
					             "easeType", "linear",
					             "time", 0.5f));
					
					iTween.RotateTo(m_moveFlowerArray[i],
					                iTween.Hash("z", m_clickFlowerArray[i-10].transform.eulerAngles.z,
					              "easeType", "linear",
					              "time", 0.5f));
				}
				// 被減式節不為 1
				else
				{
					iTween.MoveTo(m_moveFlowerArray[i],
					              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
					            "y", m_clickFlowerArray[i].transform.position.y,
					            "easeType", "linear",
					            "time", 0.5f));
					
					iTween.ScaleTo(m_moveFlowerArray[i],
					               iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
					             "y", m_clickFlowerArray[i].transform.localScale.y,
					             "easeType", "linear",
					             "time", 0.5f));
					
					iTween.RotateTo(m_moveFlowerArray[i],
					                iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
					              "easeType", "linear",
					              "time", 0.5f));
				}
			}
			// DD動畫過场 如果=10回數時-1->1.11->2是舊版所以無DD動畫
			if(m_clickFlowerArray.Count < 10)
			{
				iTween.MoveTo(this.gameObject, 
				              iTween.Hash(
				"time", 0.5f,
				"oncomplete", "ShowNumButton",
				"onCompleteTarget", this.gameObject));
			}
			else 
			{
				// With ten or more kept flowers only the locks are released. ShowNumButton is not
				// called, so no pads open.
				m_duringAnimation = false;
				m_controlRodo = false;
			}
		}
	}
	
	/// <summary>
	/// Judges the tens count in the same three branches as the ones judge, one column up: ten
	/// flowers are cloned, and composed hundreds stand in for composed tens.
	/// </summary>
	private void ClickTenJudge()
	{
		// 複製圖片調整位置，代表目的值
		for(int i = 0; i < m_addendTenArray.Count; i++)
		{
			// m_addendTenArray still holds the ten composed from the ones, so the carry is cloned
			// with the others: tens 7 + 5 plus a carried ten give 13 clones.
			m_addendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
			m_moveFlowerArray.Add(Instantiate(m_addendTenArray[i]));
			m_addendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			m_moveFlowerArray[i].transform.parent = m_removeParent.transform;
		}
		
		for(int i = 0; i < m_augendTenArray.Count; i++)
		{
			m_augendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
			m_moveFlowerArray.Add(Instantiate(m_augendTenArray[i]));
			m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.parent = m_removeParent.transform;
		}
		
		// 使用者輸入比正確解多
		if((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
		{
			// The learner's value is the hundreds composed times 10 plus the ten flowers kept. The
			// 13 clones of the example above match one hundred composed and 3 kept.
			m_currentTestIsCorrect = false;
			
			for(int i = 0; i < m_moveFlowerArray.Count; i ++)
			{
				if(i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count)
				{
					
					// 只有加法 & 被減式個位數==0(綠色小花for迴圈比較習需要扣10) 則播放被加數放大放旋轉動畫
					if(m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1 && i < 10)
					{
						iTween.MoveTo(m_moveFlowerArray[i],
						              iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
						            "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
						            "easeType", "linear",
						            "time", 0.5f));
						
						iTween.ScaleTo(m_moveFlowerArray[i],
						               iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
						             "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y,
						             "easeType", "linear",
						             "time", 0.5f));
						
						// The hundred bundle lays its slots out at an angle, so each rotation
						// target is 90 minus the slot's angle rather than the angle itself.
						iTween.RotateTo(m_moveFlowerArray[i],
						                iTween.Hash("z", 90 - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z,
						              "easeType", "linear",
						              "time", 0.5f));

						m_moveFlowerArray[i].transform.parent = m_addendHundredArray[m_addendHundredArray.Count - 1].transform;
					}
					// 被加數節為 1 => 綠色
					else if(m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
					{
						// This branch tweens only position and scale, so these clones keep their
						// own angle.
						iTween.MoveTo(m_moveFlowerArray[i],
						              iTween.Hash("x", m_clickFlowerArray[i-10].transform.position.x,
						            "y", m_clickFlowerArray[i-10].transform.position.y,
						            "easeType", "linear",
						            "time", 0.5f));
						
						iTween.ScaleTo(m_moveFlowerArray[i],
						               iTween.Hash("x", m_clickFlowerArray[i-10].transform.localScale.x,
						             "y", m_clickFlowerArray[i-10].transform.localScale.y,
						             "easeType", "linear",
						             "time", 0.5f));
					}
					// 被減式節不為 1
					else
					{
						iTween.MoveTo(m_moveFlowerArray[i],
						              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
						            "y", m_clickFlowerArray[i].transform.position.y,
						            "easeType", "linear",
						            "time", 0.5f));
						
						iTween.ScaleTo(m_moveFlowerArray[i],
						               iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
						             "y", m_clickFlowerArray[i].transform.localScale.y,
						             "easeType", "linear",
						             "time", 0.5f));
						
						// 粉末色圖為 90度反轉
						iTween.RotateTo(m_moveFlowerArray[i],
						                iTween.Hash("z", 90 - m_clickFlowerArray[i].transform.localEulerAngles.z,
						              "easeType", "linear",
						              "time", 0.5f));
					}
				}
				else 
				{
					m_errorFlowerArray.Add(m_moveFlowerArray[i]);
				}
			}
			
			iTween.MoveTo(this.gameObject, 
			              iTween.Hash(
				"time", 1,
				"oncomplete", "MoveErrorObject",
				"onCompleteTarget", this.gameObject));
		}
		// 使用者輸入比正確解少
		else if((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
		{
			m_currentTestIsCorrect = false;
			
			for(int i = 0; i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count; i ++)
			{
				
				// 只有加法 & 被減式個位數==0(綠色小花for迴圈比較習需要扣10) 則播放被加數放大放旋轉動畫
				if(m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
				{
					// 判斷是否有綠色小花
					if(m_moveFlowerArray.Count < 10) 
					{
						if(i == 0)
						{
							// As in the ones judge, with fewer than ten clones the composed bundle
							// itself is an error, added once.
							m_errorFlowerArray.Add(m_addendHundredArray[m_addendHundredArray.Count - 1]);
						}
						if(i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
						{
							// 複製粉紅色
							iTween.MoveTo(m_moveFlowerArray[i],
							              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
							            "y", m_clickFlowerArray[i].transform.position.y,
							            "easeType", "linear",
							            "time", 0.5f));
							
							iTween.ScaleTo(m_moveFlowerArray[i],
							               iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
							             "y", m_clickFlowerArray[i].transform.localScale.y,
							             "easeType", "linear",
							             "time", 0.5f));
							
							iTween.RotateTo(m_moveFlowerArray[i],
							                iTween.Hash("z", 90 - m_clickFlowerArray[i].transform.localEulerAngles.z,
							              "easeType", "linear",
							              "time", 0.5f));
						}
						else if(i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
						{
							// 複製綠色小花
							iTween.MoveTo(m_moveFlowerArray[i],
							              iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
							            "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
							            "easeType", "linear",
							            "time", 0.5f));
							
							iTween.ScaleTo(m_moveFlowerArray[i],
							               iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
							             "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y,
							             "easeType", "linear",
							             "time", 0.5f));
							
							iTween.RotateTo(m_moveFlowerArray[i],
							                iTween.Hash("z", 90 - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z,
							              "easeType", "linear",
							              "time", 0.5f));
							
							m_moveFlowerArray[i].transform.parent = m_addendHundredArray[m_addendHundredArray.Count - 1].transform;
						}
						else if(i < m_clickFlowerArray.Count)
						{
							m_errorFlowerArray.Add(m_clickFlowerArray[i]);
						}
					}
					// 判斷是否沒有綠色小花
					else if(i < m_moveFlowerArray.Count)
					{
						// 小於10為綠色小花正確位置
						if(i < 10)
						{
							iTween.MoveTo(m_moveFlowerArray[i],
							              iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
							            "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
							            "easeType", "linear",
							            "time", 0.5f));
							
							iTween.ScaleTo(m_moveFlowerArray[i],
							               iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
							             "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y,
							             "easeType", "linear",
							             "time", 0.5f));
							
							iTween.RotateTo(m_moveFlowerArray[i],
							                iTween.Hash("z", 90 - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z,
							              "easeType", "linear",
							              "time", 0.5f));
							
							m_moveFlowerArray[i].transform.parent = m_addendHundredArray[m_addendHundredArray.Count - 1].transform;
						}
						// 大於10為粉紅色小花
						else
						{
							iTween.MoveTo(m_moveFlowerArray[i],
							              iTween.Hash("x", m_clickFlowerArray[i-10].transform.position.x,
							            "y", m_clickFlowerArray[i-10].transform.position.y,
							            "easeType", "linear",
							            "time", 0.5f));
							
							iTween.ScaleTo(m_moveFlowerArray[i],
							               iTween.Hash("x", m_clickFlowerArray[i-10].transform.localScale.x,
							             "y", m_clickFlowerArray[i-10].transform.localScale.y,
							             "easeType", "linear",
							             "time", 0.5f));
							
							iTween.RotateTo(m_moveFlowerArray[i],
							                iTween.Hash("z", 90 - m_clickFlowerArray[i-10].transform.localEulerAngles.z,
							              "easeType", "linear",
							              "time", 0.5f));
						}
					}
					// 沒有綠色小花
					else
					{
						m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
					}
				}
				// 被減式個位數不為 1
				else if(i < m_moveFlowerArray.Count) 
				{
					// 動畫播放之標準解
					iTween.MoveTo(m_moveFlowerArray[i],
					              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
					            "y", m_clickFlowerArray[i].transform.position.y,
					            "easeType", "linear",
					            "time", 0.5f));
					
					iTween.ScaleTo(m_moveFlowerArray[i],
					               iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
					             "y", m_clickFlowerArray[i].transform.localScale.y,
					             "easeType", "linear",
					             "time", 0.5f));
					
					iTween.RotateTo(m_moveFlowerArray[i],
					                iTween.Hash("z", 90 - m_clickFlowerArray[i].transform.localEulerAngles.z,
					              "easeType", "linear",
					              "time", 0.5f));
				}
				else
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
			}
			iTween.MoveTo(this.gameObject, 
			              iTween.Hash(
				"time", 1,
				"oncomplete", "MoveErrorObject",
				"onCompleteTarget", this.gameObject));
		}
		// 使用者輸入與正確解相等
		else
		{
			m_currentTestIsCorrect = true;
			
			// The carried ten flower is hidden once the tens column is right, because its ten
			// flowers now belong to the hundreds.
			if(m_addendTenArray.Count > 0)
			{
				m_addendTenArray[m_addendTenArray.Count - 1].gameObject.SetActive(false);
			}
			
			for(int i = 0; i < m_moveFlowerArray.Count; i ++)
			{
				// 只有加法 & 被減式個位數==0(綠色小花for迴圈比較習需要扣10) 則播放被加數放大放旋轉動畫
				if(i < 10 && m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1) 
				{
					iTween.MoveTo(m_moveFlowerArray[i],
					              iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
					            "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y,
					            "easeType", "linear",
					            "time", 0.5f));
					
					// The slot scale is multiplied by 0.3, the scale MoveComposeFloaer shrinks the
					// composed bundle to.
					iTween.ScaleTo(m_moveFlowerArray[i],
					               iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x * 0.3f,
					             "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y * 0.3f,
					             "easeType", "linear",
					             "time", 0.5f));
					
					iTween.RotateTo(m_moveFlowerArray[i],
					                iTween.Hash("z", 90 - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z,
					              "easeType", "linear",
					              "time", 0.5f));
				}
				// 被加數節為 1 => 綠色
				else if(m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
				{
					iTween.MoveTo(m_moveFlowerArray[i],
					              iTween.Hash("x", m_clickFlowerArray[i-10].transform.position.x,
					            "y", m_clickFlowerArray[i-10].transform.position.y,
					            "easeType", "linear",
					            "time", 0.5f));
					
					iTween.ScaleTo(m_moveFlowerArray[i],
					               iTween.Hash("x", m_clickFlowerArray[i-10].transform.localScale.x,
					             "y", m_clickFlowerArray[i-10].transform.localScale.y,
					             "easeType", "linear",
					             "time", 0.5f));
					
					iTween.RotateTo(m_moveFlowerArray[i],
					                iTween.Hash("z", 90 - m_clickFlowerArray[i-10].transform.localEulerAngles.z,
					              "easeType", "linear",
					              "time", 0.5f));
				}
				// 被減式節不為 1
				else
				{
					iTween.MoveTo(m_moveFlowerArray[i],
					              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
					            "y", m_clickFlowerArray[i].transform.position.y,
					            "easeType", "linear",
					            "time", 0.5f));
					
					iTween.ScaleTo(m_moveFlowerArray[i],
					               iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
					             "y", m_clickFlowerArray[i].transform.localScale.y,
					             "easeType", "linear",
					             "time", 0.5f));
					
					iTween.RotateTo(m_moveFlowerArray[i],
					                iTween.Hash("z", 90 - m_clickFlowerArray[i].transform.localEulerAngles.z,
					              "easeType", "linear",
					              "time", 0.5f));
				}
			}
			// DD動畫過场 如果=10回數時-1->1.11->2是舊版所以無DD動畫
			if(m_clickFlowerArray.Count < 10)
			{
				iTween.MoveTo(this.gameObject, 
				              iTween.Hash(
				"time", 0.5f,
				"oncomplete", "ShowNumButton",
				"onCompleteTarget", this.gameObject));
			}
			else 
			{
				// As in the ones judge, ten or more kept flowers only release the locks.
				m_duringAnimation = false;
				m_controlRodo = false;
			}
			
		}
	}
	
	/// <summary>
	/// Judges the hundreds count. Nothing can be composed from the hundreds, so the kept bundles
	/// are compared with the clones directly, and the wrong branches go through MoveMoreClick or
	/// MoveLessClick before MoveErrorObject.
	/// </summary>
	private void ClickHundredJudge()
	{
		// 複製圖片調整位置，代表目的值
		for(int i = 0; i < m_addendHundredArray.Count; i++)
		{
			m_addendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
			m_moveFlowerArray.Add(Instantiate(m_addendHundredArray[i]));
			m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			// m_addendHundredArray still holds any bundle composed from the tens, so it is cloned
			// too: 4 + 3 hundreds plus one composed give 8 clones.
			m_moveFlowerArray[i].transform.parent = m_removeParent.transform;
		}
		
		for(int i = 0; i < m_augendHundredArray.Count; i++)
		{
			m_augendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
			m_moveFlowerArray.Add(Instantiate(m_augendHundredArray[i]));
			m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.parent = m_removeParent.transform;
		}
		
		// 使用者輸入比正確解多
		if(m_clickFlowerArray.Count < m_moveFlowerArray.Count)
		{
			// The learner's value is just the number of bundles kept. This branch is for fewer
			// kept than clones.
			m_currentTestIsCorrect = false;
			
			for(int i = 0; i < m_moveFlowerArray.Count; i ++)
			{
				if(i < m_clickFlowerArray.Count)
				{
					// Hundreds clones tween position and scale only.
					iTween.MoveTo(m_moveFlowerArray[i],
					              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
					            "y", m_clickFlowerArray[i].transform.position.y,
					            "easeType", "linear",
					            "time", 0.5f));
					
					iTween.ScaleTo(m_moveFlowerArray[i],
					               iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
					             "y", m_clickFlowerArray[i].transform.localScale.y,
					             "easeType", "linear",
					             "time", 0.5f));
				}
				else 
				{
					m_errorFlowerArray.Add(m_moveFlowerArray[i]);
				}
			}
			
			// MoveMoreClick removes the clones that found a match before the errors drop.
			iTween.MoveTo(this.gameObject, 
			              iTween.Hash(
				"time", 1,
				"oncomplete", "MoveMoreClick",
				"onCompleteTarget", this.gameObject));
		}
		// 使用者輸入比正確解少
		else if(m_clickFlowerArray.Count > m_moveFlowerArray.Count)
		{
			m_currentTestIsCorrect = false;
			
			for(int i = 0; i < m_clickFlowerArray.Count; i ++)
			{
				if(i < m_moveFlowerArray.Count)
				{
					iTween.MoveTo(m_moveFlowerArray[i],
					              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
					            "y", m_clickFlowerArray[i].transform.position.y,
					            "easeType", "linear",
					            "time", 0.5f));
					
					iTween.ScaleTo(m_moveFlowerArray[i],
					               iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
					             "y", m_clickFlowerArray[i].transform.localScale.y,
					             "easeType", "linear",
					             "time", 0.5f));
				}
				else
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
			}
			
			// Kept bundles past the clone count are already errors, and MoveLessClick tidies up
			// next.
			iTween.MoveTo(this.gameObject, 
			              iTween.Hash(
				"time", 1,
				"oncomplete", "MoveLessClick",
				"onCompleteTarget", this.gameObject));
		}
		// 使用者輸入與正確解相等
		else
		{
			m_currentTestIsCorrect = true;
			
			// The last bundle in m_addendHundredArray is hidden. After a compose step it is the
			// one made from ten tens.
			if(m_addendHundredArray.Count > 0)
			{
				m_addendHundredArray[m_addendHundredArray.Count - 1].gameObject.SetActive(false);
			}
			
			for(int i = 0; i < m_moveFlowerArray.Count; i ++)
			{
				iTween.MoveTo(m_moveFlowerArray[i],
				              iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
				            "y", m_clickFlowerArray[i].transform.position.y,
				            "easeType", "linear",
				            "time", 0.5f));
				
				iTween.ScaleTo(m_moveFlowerArray[i],
				               iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
				             "y", m_clickFlowerArray[i].transform.localScale.y,
				             "easeType", "linear",
				             "time", 0.5f));
			}
			// DD動畫過场 如果=10回數時-1->1.11->2是舊版所以無DD動畫
			if(m_clickFlowerArray.Count < 10)
			{
				// Fewer than ten kept opens the hundreds pad through ShowNumButton.
				iTween.MoveTo(this.gameObject, 
				              iTween.Hash(
					"time", 0.5f,
					"oncomplete", "ShowNumButton",
					"onCompleteTarget", this.gameObject));
			}
			else 
			{
				m_duringAnimation = false;
				m_controlRodo = false;
			}
		}
	}
	
	private void MoveMoreClick()
	{
		// The learner clicked fewer than the copies in this branch, so these indices exist in both
		// lists. The extra copies are already in m_errorFlowerArray and stay there.
		for(int i = 0; i < m_clickFlowerArray.Count; i++)
		{
			// Clone i is destroyed for each kept bundle i.
			Destroy(m_moveFlowerArray[i]);
		}
		for(int i = 0; i < m_clickFlowerArray.Count; i++)
		{
			// The kept bundles get the coloured sprite back, so the matched ones show their colour
			// while the errors drop.
			m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
		}
		// Both lists are emptied; the surplus clones stay in m_errorFlowerArray for
		// MoveErrorObject.
		m_moveFlowerArray.Clear();
		m_clickFlowerArray.Clear();
		
		iTween.MoveTo(this.gameObject, 
		              iTween.Hash(
			"time", 0.5f,
			"oncomplete", "MoveErrorObject",
			"onCompleteTarget", this.gameObject));
	}
	
	private void MoveLessClick()
	{
		for(int i = 0; i < m_moveFlowerArray.Count; i++)
		{
			// Every clone is destroyed here.
			Destroy(m_moveFlowerArray[i]);
		}
		// This loop runs to the copy count. That count is smaller than the clicked count here, so
		// only clicked flowers that have a copy get the coloured sprite.
		for(int i = 0; i < m_moveFlowerArray.Count; i++)
		{
			m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
		}
		m_moveFlowerArray.Clear();
		m_clickFlowerArray.Clear();
		
		iTween.MoveTo(this.gameObject, 
		              iTween.Hash(
			"time", 0.5f,
			"oncomplete", "MoveErrorObject",
			"onCompleteTarget", this.gameObject));
	}

	private void ShowNumButton()
	{	
		// Runs from an iTween timer after a correct count. It frees redo, recolours the kept
		// flowers, removes the clones and opens the pads for the column in m_clickNum.
		m_controlRodo = false;
		for(int i = 0; i < m_clickFlowerArray.Count; i++)
		{
			// Ones and tens flowers switch their colour child on; hundreds bundles swap to the
			// coloured sprite.
			if(m_clickNum <= 2)
			{
				m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}
			else 
			{
				m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite; 
			}
		}
		// This turns on the colour of the composed ten only when the ones column is being answered
		// and a ten was in fact composed.
		if(m_addendTenArray.Count > m_addendTen[m_currentTest] && m_clickNum == 1)
		{
			m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
		}
		if(m_addendHundredArray.Count > m_addendHundred[m_currentTest] && m_clickNum == 2)
		{
			m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
		}
		
		// The clones are destroyed but stay listed until ShowFlowerButton clears
		// m_moveFlowerArray.
		for(int i = 0; i < m_moveFlowerArray.Count; i++)
		{
			Destroy(m_moveFlowerArray[i]);
		}
		
		// The carry pad (ButtonBoxUp) is only needed for the ones and tens columns. The hundreds
		// column has no carry.
		if(m_clickNum < 3)
		{
			m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
			// The carry pad goes 0.5 left of and 2.5 above the addend tens digit.
			m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x - 0.5f, 
			                                                                     m_whiteBox.transform.Find("AddendTenNum").position.y + 2.5f, 0);
		}
		
		// The sum pad opens for every column.
		m_whiteBox.transform.Find("ButtonBoxDown").gameObject.SetActive(true);
		if(m_clickNum == 1)
		{
			m_duringAnimation = false;
			// ComposeTen is hidden while the ones digits are typed.
			m_composeTen.SetActive(false);
			m_ten.transform.Find("CarryBit").gameObject.SetActive(true);
			m_one.transform.Find("WhiteBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxCarryOne").gameObject.SetActive(true);
			// The carry box sits one unit above the addend tens digit, where a carried 1 is
			// written.
			m_whiteBox.transform.Find("InputBoxCarryOne").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x, m_whiteBox.transform.Find("AddendTenNum").position.y + 1, 0);
			// The box sprite and its Box child are off and the dotted outline and text box are on.
			// JudgeInputNun turns Box on once the digit is typed.
			m_whiteBox.transform.Find("InputBoxCarryOne").GetComponent<SpriteRenderer>().enabled = false;
			m_whiteBox.transform.Find("InputBoxCarryOne").Find("DottedLine").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxCarryOne").Find("TextBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxCarryOne").Find("Box").gameObject.SetActive(false);
			// Each guide is moved over the box it points to and keeps its own height.
			m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").position = new Vector3(m_whiteBox.transform.Find("InputBoxCarryOne").position.x,
			                                                                                          m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").position.y, 0);
			m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxOne").GetComponent<SpriteRenderer>().enabled = false;
			m_whiteBox.transform.Find("InputBoxOne").Find("DottedLine").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxOne").Find("TextBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxOne").Find("Box").gameObject.SetActive(false);
			m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxOne").position.x,
			                                                                                              m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y, 0);
		}
		else if(m_clickNum == 2)
		{
			m_duringAnimation = false;
			m_composeHundred.SetActive(false);
			m_ten.transform.Find("WhiteBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxCarryTen").gameObject.SetActive(true);
			// The tens carry box sits one unit above the addend hundreds digit.
			m_whiteBox.transform.Find("InputBoxCarryTen").position = new Vector3(m_whiteBox.transform.Find("AddendHundredNum").position.x, m_whiteBox.transform.Find("AddendHundredNum").position.y + 1, 0);
			m_whiteBox.transform.Find("InputBoxCarryTen").GetComponent<SpriteRenderer>().enabled = false;
			m_whiteBox.transform.Find("InputBoxCarryTen").Find("DottedLine").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxCarryTen").Find("TextBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxCarryTen").Find("Box").gameObject.SetActive(false);
			m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").position = new Vector3(m_whiteBox.transform.Find("InputBoxCarryTen").position.x,
			                                                                m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").position.y, 0);
			// The hundreds column's CarryBit appears for this carry, and JudgeInputNun hides it
			// when the carry is typed.
			m_hundred.transform.Find("CarryBit").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxTen").GetComponent<SpriteRenderer>().enabled = false;
			m_whiteBox.transform.Find("InputBoxTen").Find("DottedLine").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxTen").Find("TextBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxTen").Find("Box").gameObject.SetActive(false);
			m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxTen").position.x,
			                                                                                            m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y, 0);
		}
		else
		{
			m_duringAnimation = false;
			// The hundreds column has only a sum box, no carry.
			m_hundred.transform.Find("WhiteBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxHundred").GetComponent<SpriteRenderer>().enabled = false;
			m_whiteBox.transform.Find("InputBoxHundred").Find("DottedLine").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxHundred").Find("TextBox").gameObject.SetActive(true);
			m_whiteBox.transform.Find("InputBoxHundred").Find("Box").gameObject.SetActive(false);
			m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxHundred").position.x,
			                                                                                              m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y, 0);
		}
	}
	// 數字選單
	private void JudgeInputNun(GameObject buttonName)
	{
		// The pad pressed is hidden at once. The code paths that need it again turn it back on.
		buttonName.transform.parent.gameObject.SetActive(false);
		
		// 選單第幾層 1 為第一格，2 為第二格，3 為第三格
		if(m_TempNum == 1)
		{
			// On level 1 the typed digit replaces the addend ones placeholder, and the column's
			// Top background goes out.
			if(buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0)
			{
				m_whiteBox.transform.Find("InputSubOne").gameObject.SetActive(false);
				m_whiteBox.transform.Find("AddendOneNum").gameObject.SetActive(true);

				m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text = buttonName.name;
				
				m_one.transform.Find("OneTop").Find("Bg").gameObject.SetActive(false);
			}
			
			// The digit entered is compared as text with the flower count for that operand, for
			// example "4" against 4 petals.
			if(m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text != string.Empty)
			{
				if(m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text == 
				   m_addendOneArray.Count.ToString())
				{
					// A correct digit frees redo, lights the tens background and opens the addend
					// tens box. The pad, hidden at the top of this method, is shown again.
					m_controlRodo = false;
					m_ten.transform.Find("TenTop").Find("Bg").gameObject.SetActive(true);
					
					m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
					m_whiteBox.transform.Find("InputSubTen").GetComponent<SpriteRenderer>().sortingOrder = -1;
					m_whiteBox.transform.Find("InputSubTen").transform.Find("DottedLine").gameObject.SetActive(true);
					m_whiteBox.transform.Find("InputSubTen").transform.Find("TextBox").gameObject.SetActive(true);
					Transform m_guideUp = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp");
					// The guide moves one box, 1.15, left to the next digit.
					m_guideUp.position = new Vector3(m_guideUp.position.x - 1.15f, m_guideUp.position.y, 0);
				}
				else 
				{
					// A wrong digit goes to AnotherMoveErrorNum, which shows the right count, and
					// the test ends through MoveErrorObject.
					AnotherMoveErrorNum();
				}
			}
		}
		else if(m_TempNum == 2)
		{
			if(buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0)
			{
				m_ten.transform.Find("TenTop").Find("Bg").gameObject.SetActive(false);

				m_whiteBox.transform.Find("InputSubTen").gameObject.SetActive(false);
				m_whiteBox.transform.Find("AddendTenNum").gameObject.SetActive(true);
				m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = buttonName.name;
			}
			
			if(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text != string.Empty)
			{
				// ComposeTen is still hidden on level 1 at this stage, so the list holds only the
				// drawn flowers and its Count is the addend tens digit.
				if(m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text == 
				   m_addendTenArray.Count.ToString())
				{
					m_controlRodo = false;
					m_hundred.transform.Find("HundredTop").Find("Bg").gameObject.SetActive(true);

					m_whiteBox.transform.Find("InputSubHundred").GetComponent<SpriteRenderer>().sortingOrder = -1;
					m_whiteBox.transform.Find("InputSubHundred").transform.Find("DottedLine").gameObject.SetActive(true);
					m_whiteBox.transform.Find("InputSubHundred").transform.Find("TextBox").gameObject.SetActive(true);
					m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
					
					Transform m_guideUp = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp");
					m_guideUp.position = new Vector3(m_guideUp.position.x - 1.15f, m_guideUp.position.y, 0);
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
				if(m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text == m_addendHundredArray.Count.ToString())
				{
					m_controlRodo = false;
					// After the addend row, the Top markers give way to the Middle ones for the
					// augend row, starting with the ones.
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
					
					// CrossYellowBox往中間靠一點
					Transform m_crossYellowBox = m_whiteBox.transform.Find("CrossYellowBox");
					// The cross box moves from 1.2 above to 0.8 below the panel's position, 2
					// down, and the pad moves 2 down with it.
					m_crossYellowBox.position = new Vector3(m_whiteBox.transform.position.x + 0.55f, m_whiteBox.transform.position.y - 0.8f, 0);
					m_whiteBox.transform.Find("ButtonBoxUp").position = new Vector3(m_whiteBox.transform.Find("ButtonBoxUp").position.x,
					                                                                     m_whiteBox.transform.Find("ButtonBoxUp").position.y - 2, 0);
					
					
					Transform m_guideUp = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp");
					// The guide moves 2.3 right, two box steps, back to the ones box.
					m_guideUp.position = new Vector3(m_guideUp.position.x + 2.3f, m_guideUp.position.y, 0);
					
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
				if(m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text == 
				   m_augendOneArray.Count.ToString())
				{
					m_controlRodo = false;
					m_ten.transform.Find("TenMiddle").Find("Bg").gameObject.SetActive(true);

					m_whiteBox.transform.Find("InputMinuTen").GetComponent<SpriteRenderer>().sortingOrder = -1;
					m_whiteBox.transform.Find("InputMinuTen").transform.Find("DottedLine").gameObject.SetActive(true);
					m_whiteBox.transform.Find("InputMinuTen").transform.Find("TextBox").gameObject.SetActive(true);
					m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
					Transform m_guideUp = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp");
					m_guideUp.position = new Vector3(m_guideUp.position.x - 1.15f, m_guideUp.position.y, 0);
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
				if(m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text == 
				   m_augendTenArray.Count.ToString())
				{
					m_controlRodo = false;
					m_hundred.transform.Find("HundredMiddle").Find("Bg").gameObject.SetActive(true);
					
					m_whiteBox.transform.Find("InputMinuHundred").GetComponent<SpriteRenderer>().sortingOrder = -1;
					m_whiteBox.transform.Find("InputMinuHundred").transform.Find("DottedLine").gameObject.SetActive(true);
					m_whiteBox.transform.Find("InputMinuHundred").transform.Find("TextBox").gameObject.SetActive(true);
					m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
					Transform m_guideUp = m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp");
					m_guideUp.position = new Vector3(m_guideUp.position.x - 1.15f, m_guideUp.position.y, 0);
				}
				else 
				{
					AnotherMoveErrorNum();
				}
			}
		}
		else if(m_TempNum == 6)
		{
			if (buttonName.transform.parent.name == "ButtonBoxUp" && m_currentLevel == 0)
			{
				m_whiteBox.transform.Find("InputMinuHundred").gameObject.SetActive(false);
				m_whiteBox.transform.Find("AugendHundredNum").gameObject.SetActive(true);
				
				m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = buttonName.name;
				m_hundred.transform.Find("HundredMiddle").Find("Bg").gameObject.SetActive(false);
			}
			
			if(m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text != string.Empty)
			{
				if(m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text == 
				   m_augendHundredArray.Count.ToString())
				{
					m_controlRodo = false;
					// All six digits are right: the pad, cross box and Middle markers go, and the
					// ones column's areas, Zero button and flower colliders 1 to 9 come back for
					// counting.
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
					for(int i = 1; i < 10; i++)
					{
						m_one.transform.Find("Flower").Find(i.ToString()).GetComponent<PolygonCollider2D>().enabled = true;
					}
					// Both compose buttons stay hidden, and the yellow box returns over the ones
					// column.
					m_composeTen.SetActive(false);
					m_composeHundred.SetActive(false);
					m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(true);
				}
				else 
				{
					AnotherMoveErrorNum();
				}
			}
		}
		
		// 個位題
		if(m_clickNum == 1)
		{
			// A carry entry with m_TempNum above 6 means level 1 has finished its six operand
			// digits, or this is another level.
			if(buttonName.transform.parent.name == "ButtonBoxUp" && m_TempNum > 6)
			{
				m_controlRodo = false;
				m_whiteBox.transform.Find("InputBoxCarryOne").gameObject.SetActive(false);
				m_whiteBox.transform.Find("CarryNumOne").gameObject.SetActive(true);
				m_whiteBox.transform.Find("CarryNumOne").position = m_whiteBox.transform.Find("InputBoxCarryOne").position;
				m_whiteBox.transform.Find("CarryNumOne").GetComponent<TextMesh>().text = buttonName.name;
			}
			else if(buttonName.transform.parent.name == "ButtonBoxDown")
			{
				// The sum digit fills SumOneNum, and its input box switches to the solid Box.
				m_controlRodo = false;
				m_whiteBox.transform.Find("InputBoxOne").Find("DottedLine").gameObject.SetActive(false);
				m_whiteBox.transform.Find("InputBoxOne").Find("TextBox").gameObject.SetActive(false);
				m_whiteBox.transform.Find("InputBoxOne").Find("Box").gameObject.SetActive(true);
				m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text = buttonName.name;
			}
			
			// Judging waits until both the carry and the sum digit are filled in, in either order.
			if(m_whiteBox.transform.Find("CarryNumOne").GetComponent<TextMesh>().text != string.Empty &&
			   m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text != string.Empty)
			{	
				// Once both digits are in, ComposeTen is shown again on level 1 and ComposeHundred
				// on every level, before the check.
				if(m_currentLevel == 0)
				{
					m_composeTen.SetActive(true);
				}
				
				m_composeHundred.SetActive(true);
				
				m_ten.transform.Find("CarryBit").gameObject.SetActive(false);
				
				if(m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString())
				{
					// The carry expected is the number of composed tens (0 or 1 here), and the sum
					// digit expected is the number of flowers clicked.
					if(m_whiteBox.transform.Find("CarryNumOne").GetComponent<TextMesh>().text == 
					   (m_addendTenArray.Count - m_addendTen[m_currentTest]).ToString())
					{
						// Both digits are right. For example, 8 + 5 petals with one ten composed
						// and 3 kept expect sum "3" and carry "1".
						ShowFlowerButton();
					}
					else 
					{
						// A wrong digit keeps redo locked and shows the right digits through
						// SetErrorNum.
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
		// 十位題
		else if(m_clickNum == 2)
		{
			if(buttonName.transform.parent.name == "ButtonBoxUp" && m_TempNum > 6)
			{
				m_controlRodo = false;
				m_whiteBox.transform.Find("InputBoxCarryTen").gameObject.SetActive(false);
				m_whiteBox.transform.Find("CarryNumTen").gameObject.SetActive(true);
				
				m_whiteBox.transform.Find("CarryNumTen").position = m_whiteBox.transform.Find("InputBoxCarryTen").position;
				m_whiteBox.transform.Find("CarryNumTen").GetComponent<TextMesh>().text = buttonName.name;
				// The hundreds CarryBit hides once the tens carry is typed.
				m_hundred.transform.Find("CarryBit").gameObject.SetActive(false);
			}
			else if(buttonName.transform.parent.name == "ButtonBoxDown")
			{
				m_controlRodo = false;
				m_whiteBox.transform.Find("InputBoxTen").Find("DottedLine").gameObject.SetActive(false);
				m_whiteBox.transform.Find("InputBoxTen").Find("TextBox").gameObject.SetActive(false);
				m_whiteBox.transform.Find("InputBoxTen").Find("Box").gameObject.SetActive(true);
				m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = buttonName.name;
			}
			
			if(m_whiteBox.transform.Find("CarryNumTen").GetComponent<TextMesh>().text != string.Empty &&
			   m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text != string.Empty)
			{	
				m_composeTen.SetActive(false);
				// The same rule one column up: one hundred composed and 3 ten flowers kept expect
				// sum "3" and carry "1".
				if(m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString())
				{
					if(m_whiteBox.transform.Find("CarryNumTen").GetComponent<TextMesh>().text == 
					   (m_addendHundredArray.Count - m_addendHundred[m_currentTest]).ToString())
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
		// 百位題
		else if(m_clickNum == 3)
		{
			// The hundreds have no carry, so the single typed digit is judged at once.
			m_controlRodo = false;
			m_whiteBox.transform.Find("InputBoxHundred").Find("DottedLine").gameObject.SetActive(false);
			m_whiteBox.transform.Find("InputBoxHundred").Find("Box").gameObject.SetActive(true);
			m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = buttonName.name;
			// The hundreds column has no carry, so only the sum digit is checked.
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
	/// Ends a failed test: it raises the columns, drops every error object onto the path, lifts the
	/// path into view and then calls Finish.
	/// </summary>
	private void MoveErrorObject()
	{
		m_currentTestIsCorrect = false;
		
		// Both parents rise to y 2.5, which clears the lower screen for the path and the dropped
		// errors.
		iTween.MoveTo(m_fixedParent, 
		              iTween.Hash("y", 2.5f,
		            "easeType", "linear",
		            "time", 0.5f));
		
		iTween.MoveTo(m_removeParent, 
		              iTween.Hash("y", 2.5f,
		            "easeType", "linear",
		            "time", 0.5f));
		
		for(int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			// With at most two wrong flowers in the ones column, the small flowers named 1, 2, 11
			// or 12 drop half their height higher, so they sit on the path rather than in it.
			if(m_errorFlowerArray.Count < 3 && m_clickNum == 1 && 
			   (m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2"
			 || m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12"))
			{
				iTween.MoveTo(m_errorFlowerArray[i],
				              iTween.Hash("y", -6.5f + m_errorFlowerArray[0].GetComponent<Renderer>().bounds.size.y / 2 + 
				            			m_walkingPath.GetComponent<Renderer>().bounds.size.y,
				            "easeType", "linear",
				            "time", 0.5f));
			}
			else
			{
				// Other errors drop to −6.5 plus the path's height.
				iTween.MoveTo(m_errorFlowerArray[i],
				              iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y,
				            "easeType", "linear",
				            "time", 0.5f));
			}
		}
		
		// The path rises into view here. BuildSectionUI puts it back at y = −7.5 on the next test.
		iTween.MoveTo(m_walkingPath, 
		              iTween.Hash("y", -5.6f,
		            "easeType", "linear",
		            "time", 0.5f));
		
		// Finish runs 1 s later, after the 0.5 s drops.
		iTween.MoveTo(this.gameObject, 
		              iTween.Hash(
		              "time", 1,
		              "oncomplete", "Finish",
		              "onCompleteTarget", this.gameObject));
	}
	
	/// <summary>
	/// Shows the right sum, and for ones and tens the right carry, as blue numbers with lines drawn
	/// from the counted objects, then chains to ShowErrorNum.
	/// </summary>
	private void SetErrorNum()
	{
		m_currentTestIsCorrect = false;
		Debug.Log("false  ::Error");
		List<GameObject> m_tempStartObj = new List<GameObject>();
		List<GameObject> m_tempCarryObj = new List<GameObject>();
		// The correct sum is made by cloning the sum text so that it keeps the same font and size.
		// It starts hidden while the bundle lines draw and is shown by ShowErrorNum.
		m_sumNum = Instantiate(m_whiteBox.transform.Find("SumOneNum").gameObject);
		m_sumNum.name = "SumNum";
		m_sumNum.GetComponent<TextMesh>().text = m_clickFlowerArray.Count.ToString();
		m_sumNum.GetComponent<TextMesh>().color = Color.blue;
		m_sumNum.transform.localScale = new Vector3(1, 1, 1);
		if(m_clickNum == 1)
		{
			// The column's areas fade to half alpha so the blue lines and numbers stand out.
			m_one.transform.Find("Up").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_one.transform.Find("Down").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_one.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			
			// The correct sum is placed from the Up area when flowers were kept, or at the Down
			// area's height when none were.
			if(m_clickFlowerArray.Count > 0)
			{
				m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x, m_one.transform.Find("Up").position.y - m_oY / 2 + 0.5f, 0);
				
			}
			else 
			{
				m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x, m_one.transform.Find("Down").position.y, 0);
			}
			m_carryNum = Instantiate(m_whiteBox.transform.Find("CarryNumOne").gameObject);
			m_carryNum.name = "CarryNum";
			// The correct carry is the number of tens composed.
			m_carryNum.GetComponent<TextMesh>().text = (m_addendTenArray.Count - m_addendTen[m_currentTest]).ToString();
			m_carryNum.GetComponent<TextMesh>().color = Color.blue;
			// It sits tX/2 − 0.35 right of the tens Up area, at the CarryBit's height, and its
			// line starts from the CarryBit.
			m_carryNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x + m_tX / 2 - 0.35f, m_ten.transform.Find("CarryBit").position.y, 0);
			
			m_tempCarryObj.Add(m_ten.transform.Find("CarryBit").gameObject);
			m_carryNum.transform.localScale = new Vector3(1, 1, 1);
			m_carryNum.SetActive(false);
			
			m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(false);
			m_whiteBox.transform.Find("InputBoxCarryOne").gameObject.SetActive(false);
			m_composeTen.SetActive(false);
			m_composeHundred.SetActive(false);
			// The carry line is drawn first, then the sum lines below.
			drawBundleLines(m_tempCarryObj, m_carryNum);
		}
		else if(m_clickNum == 2)
		{
			m_ten.transform.Find("Up").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_ten.transform.Find("Down").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_ten.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			if(m_clickFlowerArray.Count > 0)
			{
				m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x, m_ten.transform.Find("Up").position.y - m_oY / 2 + 0.5f, 0);
			}
			else 
			{
				m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x, m_ten.transform.Find("Down").position.y, 0);
			}

			m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(false);
			m_carryNum = Instantiate(m_whiteBox.transform.Find("CarryNumOne").gameObject);
			m_carryNum.name = "CarryNum";
			// In the tens column the correct carry is the number of hundreds composed.
			m_carryNum.GetComponent<TextMesh>().text = (m_addendHundredArray.Count - m_addendHundred[m_currentTest]).ToString();
			m_carryNum.GetComponent<TextMesh>().color = Color.blue;
			m_carryNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x + m_hX / 2 - 0.35f, m_hundred.transform.Find("CarryBit").position.y, 0);
			m_tempCarryObj.Add(m_hundred.transform.Find("CarryBit").gameObject);
			m_carryNum.transform.localScale = new Vector3(1, 1, 1);
			m_carryNum.SetActive(false);
			m_whiteBox.transform.Find("InputBoxCarryTen").gameObject.SetActive(false);
			drawBundleLines(m_tempCarryObj, m_carryNum);
		}
		else
		{
			m_hundred.transform.Find("Up").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_hundred.transform.Find("Down").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			m_hundred.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
			if(m_clickFlowerArray.Count > 0)
			{
				m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x, m_hundred.transform.Find("Up").position.y - m_oY / 2 + 0.5f, 0);
			}
			else 
			{
				m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x, m_hundred.transform.Find("Down").position.y, 0);
			}
			// Only the sum is shown for the hundreds; this branch does not set m_carryNum.
			m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);
		}
		// This holds the same list object, not a copy, so lines are drawn from the flowers the
		// learner clicked.
		m_tempStartObj = m_clickFlowerArray;
		m_sumNum.SetActive(false);
		drawBundleLines(m_tempStartObj, m_sumNum);
		
		// ShowErrorNum reveals the numbers after 0.25 s.
		iTween.MoveTo(this.gameObject, 
		              iTween.Hash(
		              "time", 0.25f,
		              "oncomplete", "ShowErrorNum",
		              "onCompleteTarget", this.gameObject));
	}
	
	/// <summary>
	/// Level 1 counterpart of SetErrorNum for a wrong operand digit: it shows the right count for
	/// the box given by m_TempNum, with lines from that operand's objects.
	/// </summary>
	private void AnotherMoveErrorNum()
	{
		m_currentTestIsCorrect = false;
		List<GameObject> m_tempStartObj = new List<GameObject>();
		// Cloned from the sum text to keep its font and size. It stays blue until CompareNum
		// recolours it.
		m_sumNum = Instantiate(m_whiteBox.transform.Find("SumOneNum").gameObject);
		m_sumNum.name = "SumNum";
		m_sumNum.GetComponent<TextMesh>().color = Color.blue;
		m_sumNum.transform.localScale = new Vector3(1, 1, 1);
		// m_TempNum tells which operand box was wrong on level 1: 1 to 3 are the addend ones, tens
		// and hundreds, and 4 to 6 the augend.
		if(m_TempNum == 1)
		{
			if(m_addendOneArray.Count != 0)
			{
				// The number goes above the addend's column: 0.3 above Up when the column has
				// objects, 1.5 when it is empty. Augend numbers go 2.5 or 1.5 below Up.
				m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x, m_one.transform.Find("Up").position.y + 0.3f, 0);
			}
			else 
			{
				m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x, m_one.transform.Find("Up").position.y + 1.5f, 0);
			}
			m_sumNum.GetComponent<TextMesh>().text = m_addendOneArray.Count.ToString();
			// The lines start from the operand's own objects.
			m_tempStartObj = m_addendOneArray;
		}
		else if(m_TempNum == 2)
		{
			if(m_addendTenArray.Count != 0)
			{
				m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x, m_ten.transform.Find("Up").position.y + 0.3f, 0);
			}
			else 
			{
				m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x, m_ten.transform.Find("Up").position.y + 1.5f, 0);
			}
			m_sumNum.GetComponent<TextMesh>().text = m_addendTenArray.Count.ToString();
			m_tempStartObj = m_addendTenArray;
		}
		else if(m_TempNum == 3)
		{
			if(m_addendHundredArray.Count != 0)
			{
				m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x, m_hundred.transform.Find("Up").position.y + 0.3f, 0);
			}
			else 
			{
				m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x, m_hundred.transform.Find("Up").position.y + 1.5f, 0);
			}
			m_sumNum.GetComponent<TextMesh>().text = m_addendHundredArray.Count.ToString();
			m_tempStartObj = m_addendHundredArray;
		}
		else if(m_TempNum == 4)
		{
			if(m_augendOneArray.Count != 0)
			{
				m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x, m_one.transform.Find("Up").position.y - 2.5f, 0);
			}
			else 
			{
				m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x, m_one.transform.Find("Up").position.y - 1.5f, 0);
			}
			m_sumNum.GetComponent<TextMesh>().text = m_augendOneArray.Count.ToString();
			m_tempStartObj = m_augendOneArray;
		}
		else if(m_TempNum == 5)
		{
			if(m_augendTenArray.Count != 0)
			{
				m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x, m_ten.transform.Find("Up").position.y - 2.5f, 0);
			}
			else 
			{
				m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x, m_ten.transform.Find("Up").position.y - 1.5f, 0);
			}
			m_sumNum.GetComponent<TextMesh>().text = m_augendTenArray.Count.ToString();
			m_tempStartObj = m_augendTenArray;
		}
		else if(m_TempNum == 6)
		{
			if(m_augendHundredArray.Count != 0)
			{
				m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x, m_hundred.transform.Find("Up").position.y - 2.5f, 0);
			}
			else 
			{
				m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x, m_hundred.transform.Find("Up").position.y - 1.5f, 0);
			}
			m_sumNum.GetComponent<TextMesh>().text = m_augendHundredArray.Count.ToString();
			m_tempStartObj = m_augendHundredArray;
		}
		m_sumNum.SetActive(false);
		drawBundleLines(m_tempStartObj, m_sumNum);
		
		iTween.MoveTo(this.gameObject, 
		              iTween.Hash(
		              "time", 0.25f,
		              "oncomplete", "ShowErrorNum",
		              "onCompleteTarget", this.gameObject));
	}
	
	private void ShowErrorNum()
	{
		// Shown and parented to m_removeParent so that NewTest destroys it with the test.
		m_sumNum.SetActive(true);
		m_sumNum.transform.parent = m_removeParent.transform;
		
		// m_carryNum is only set by SetErrorNum. It is never cleared, so on later tests it may
		// still hold the earlier object.
		if(m_carryNum != null)
		{
			m_carryNum.SetActive(true);
			m_carryNum.transform.parent = m_removeParent.transform;
		}
		// MoveErrorNum starts 0.5 s later.
		iTween.MoveTo(this.gameObject, 
		              iTween.Hash(
		              "time", 0.5f,
		              "oncomplete", "MoveErrorNum",
		              "onCompleteTarget", this.gameObject));
	}
	
	private void MoveErrorNum()
	{
		// During level 1 operand entry (m_TempNum 1 to 6), the number glides to 0.5 left of the
		// box that was typed wrong.
		if(m_currentLevel == 0)
		{
			if(m_TempNum == 1)
			{
				iTween.MoveTo(m_sumNum,
				              iTween.Hash("x", m_whiteBox.transform.Find("AddendOneNum").position.x - 0.5f,
				            "y", m_whiteBox.transform.Find("AddendOneNum").position.y,
				            "easeType", "linear",
				            "time", 0.5f));
			}
			else if(m_TempNum == 2)
			{
				iTween.MoveTo(m_sumNum,
				              iTween.Hash("x", m_whiteBox.transform.Find("AddendTenNum").position.x - 0.5f,
				            "y", m_whiteBox.transform.Find("AddendTenNum").position.y,
				            "easeType", "linear",
				            "time", 0.5f));
			}
			else if(m_TempNum == 3)
			{
				iTween.MoveTo(m_sumNum,
				              iTween.Hash("x", m_whiteBox.transform.Find("AddendHundredNum").position.x - 0.5f,
				            "y", m_whiteBox.transform.Find("AddendHundredNum").position.y,
				            "easeType", "linear",
				            "time", 0.5f));
			}
			else if(m_TempNum == 4)
			{
				iTween.MoveTo(m_sumNum,
				              iTween.Hash("x", m_whiteBox.transform.Find("AugendOneNum").position.x - 0.5f,
				            "y", m_whiteBox.transform.Find("AugendOneNum").position.y,
				            "easeType", "linear",
				            "time", 0.5f));
			}
			else if(m_TempNum == 5)
			{
				iTween.MoveTo(m_sumNum,
				              iTween.Hash("x", m_whiteBox.transform.Find("AugendTenNum").position.x - 0.5f,
				            "y", m_whiteBox.transform.Find("AugendTenNum").position.y,
				            "easeType", "linear",
				            "time", 0.5f));
			}
			else if (m_TempNum == 6)
			{
				iTween.MoveTo(m_sumNum,
				              iTween.Hash("x", m_whiteBox.transform.Find("AugendHundredNum").position.x - 0.5f,
				            "y", m_whiteBox.transform.Find("AugendHundredNum").position.y,
				            "easeType", "linear",
				            "time", 0.5f));
			}
		}
		
		if(m_clickNum == 1)
		{	
			// Both numbers stop 0.5 left of the learner's digits, so the two can be compared side
			// by side.
			iTween.MoveTo(m_sumNum,
			              iTween.Hash("x", m_whiteBox.transform.Find("SumOneNum").position.x - 0.5f,
			            "y", m_whiteBox.transform.Find("SumOneNum").position.y,
			            "easeType", "linear",
			            "time", 0.5f));
			
			iTween.MoveTo(m_carryNum,
			              iTween.Hash("x", m_whiteBox.transform.Find("CarryNumOne").position.x - 0.5f,
			            "y", m_whiteBox.transform.Find("CarryNumOne").position.y,
			            "easeType", "linear",
			            "time", 0.5f));
		}
		else if(m_clickNum == 2)
		{	
			iTween.MoveTo(m_sumNum,
			              iTween.Hash("x", m_whiteBox.transform.Find("SumTenNum").position.x - 0.5f,
			            "y", m_whiteBox.transform.Find("SumTenNum").position.y,
			            "easeType", "linear",
			            "time", 0.5f));
			
			iTween.MoveTo(m_carryNum,
			              iTween.Hash("x", m_whiteBox.transform.Find("CarryNumTen").position.x - 0.5f,
			            "y", m_whiteBox.transform.Find("CarryNumTen").position.y,
			            "easeType", "linear",
			            "time", 0.5f));
		}
		else if(m_clickNum == 3)
		{	
			iTween.MoveTo(m_sumNum,
			              iTween.Hash("x", m_whiteBox.transform.Find("SumHundredNum").position.x - 0.5f,
			            "y", m_whiteBox.transform.Find("SumHundredNum").position.y,
			            "easeType", "linear",
			            "time", 0.5f));
		}		
		// The blue bundle lines are removed once the numbers start to move.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		// CompareNum runs after the 0.5 s glide.
		iTween.MoveTo(this.gameObject,
		              iTween.Hash(
			"time", 0.5f,
			"oncomplete", "CompareNum",
			"onCompleteTarget", this.gameObject));
	}
	
	/// <summary>
	/// Colours each shown number green when its text matches the learner's digit, or red when it
	/// does not, and adds red numbers to the errors before MoveErrorObject.
	/// </summary>
	private void CompareNum()
	{
		if(m_clickNum == 1)
		{
			// Text compare: the correct number glides into place and turns green if it matches
			// what the learner entered. Otherwise it turns red and joins the errors, which
			// MoveErrorObject drops onto the path.
			if(m_sumNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_sumNum,
				              iTween.Hash("x", m_whiteBox.transform.Find("SumOneNum").position.x,
				            "y", m_whiteBox.transform.Find("SumOneNum").position.y,
				            "easeType", "linear",
				            "time", 0.25f));
				
				m_sumNum.GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
			}
			else 
			{
				m_sumNum.GetComponent<TextMesh>().color = Color.red;
				m_errorFlowerArray.Add(m_sumNum);
			}
			
			// The carry is compared the same way, and a match slides onto the typed carry.
			if(m_carryNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("CarryNumOne").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_carryNum,
				              iTween.Hash("x", m_whiteBox.transform.Find("CarryNumOne").position.x,
				            "y", m_whiteBox.transform.Find("CarryNumOne").position.y,
				            "easeType", "linear",
				            "time", 0.25f));
				
				m_carryNum.GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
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
				iTween.MoveTo(m_sumNum,
				              iTween.Hash("x", m_whiteBox.transform.Find("SumTenNum").position.x,
				            "y", m_whiteBox.transform.Find("SumTenNum").position.y,
				            "easeType", "linear",
				            "time", 0.25f));
				
				m_sumNum.GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
			}
			else 
			{
				m_sumNum.GetComponent<TextMesh>().color = Color.red;
				m_errorFlowerArray.Add(m_sumNum);
			}
			
			if(m_carryNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("CarryNumTen").GetComponent<TextMesh>().text)
			{
				// Here a matching tens carry stops 0.4 left of the typed carry rather than on it.
				iTween.MoveTo(m_carryNum,
				              iTween.Hash("x", m_whiteBox.transform.Find("CarryNumTen").position.x - 0.4f,
				            "y", m_whiteBox.transform.Find("CarryNumTen").position.y,
				            "easeType", "linear",
				            "time", 0.5f));
				
				m_carryNum.GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
			}
			else 
			{
				m_carryNum.GetComponent<TextMesh>().color = Color.red;
				m_errorFlowerArray.Add(m_carryNum);
			}
		}
		else
		{
			if(m_sumNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text)
			{
				iTween.MoveTo(m_sumNum,
				              iTween.Hash("x", m_whiteBox.transform.Find("SumHundredNum").position.x,
				            "y", m_whiteBox.transform.Find("SumHundredNum").position.y,
				            "easeType", "linear",
				            "time", 0.25f));
				
				m_sumNum.GetComponent<TextMesh>().color = new Color(0, 0.5f, 0, 1);
			}
			else 
			{
				m_sumNum.GetComponent<TextMesh>().color = Color.red;
				m_errorFlowerArray.Add(m_sumNum);
			}
		}
		
		// MoveErrorObject runs 0.75 s later.
		iTween.MoveTo(this.gameObject, 
		              iTween.Hash(
		              "time", 0.75f,
		              "oncomplete", "MoveErrorObject",
		              "onCompleteTarget", this.gameObject));
	}
	
	private void ShowFlowerButton()
	{
		// Reaching this means the column was right. The lists are cleared so that the next column
		// starts with no clicked flowers.
		m_currentTestIsCorrect = true;
		m_clickComposeButton = false;
		m_moveFlowerArray.Clear();
		m_clickFlowerArray.Clear();
		
		if(m_clickNum == 0)
		{
			// At m_clickNum 0 only the ones column is live. The group is re-centred as in
			// BuildSectionUI, ComposeTen is offered, and the other compose buttons are re-armed
			// but hidden.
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
			
			m_fixedParent.transform.position = new Vector3(0 - m_tX / 2 - m_oX / 2, 0.0f, 0);
			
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
			// Ones done: input is freed and the yellow box moves over the tens digit.
			m_controlRodo = false;
			m_duringAnimation = false;
			
			m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(false);
			m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x, 
			                                                                   m_whiteBox.transform.Find("YellowBox").position.y, 0);
			
			// The composed ten, if there is one, gets its colour.
			if(m_addendTenArray.Count > m_addendTen[m_currentTest])
			{
				m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}
			
			// ComposeHundred is only offered when the augend has more ten flowers than the addend.
			if(m_addendTenArray.Count < m_augendTenArray.Count)
			{
				m_composeHundred.SetActive(true);
			}
			
			
			// ComposeTen's input is switched off once the ones column is settled.
			m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
			m_composeTen.GetComponent<OnMouseAction>().enabled = false;
			m_one.transform.Find("Up").gameObject.SetActive(false);
			m_one.transform.Find("Down").gameObject.SetActive(false);
			m_one.transform.Find("WhiteBox").gameObject.SetActive(false);
			
			// The tens column's areas, Zero and flowers open for counting.
			m_ten.transform.Find("Up").gameObject.SetActive(true);
			m_ten.transform.Find("Down").gameObject.SetActive(true);
			m_ten.transform.Find("Zero").gameObject.SetActive(true);
			m_ten.transform.Find("Flower").gameObject.SetActive(true);
		}
		else if(m_clickNum == 2)
		{
			m_controlRodo = false;
			m_duringAnimation = false;
			
			// Tens done: the composed hundred, if there is one, is coloured.
			if(m_addendHundredArray.Count > m_addendHundred[m_currentTest])
			{
				m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}
			if(m_addendTenArray.Count > m_addendTen[m_currentTest])
			{
				// The carried ten flower is no longer needed once the tens column is confirmed.
				Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
			}
			
			m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(false);
			m_ten.transform.Find("WhiteBox").gameObject.SetActive(false);
			m_ten.transform.Find("Up").gameObject.SetActive(false);
			m_ten.transform.Find("Down").gameObject.SetActive(false);
			m_whiteBox.transform.Find("YellowBox").position = 
				new Vector3(m_whiteBox.transform.Find("AddendHundredNum").position.x, m_whiteBox.transform.Find("YellowBox").position.y, 0);
			
			// ComposeHundred's input is switched off, and the hundreds column opens.
			m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
			m_composeHundred.GetComponent<OnMouseAction>().enabled = false;
			m_hundred.transform.Find("Up").gameObject.SetActive(true);
			m_hundred.transform.Find("Down").gameObject.SetActive(true);
			m_hundred.transform.Find("Zero").gameObject.SetActive(true);
			m_hundred.transform.Find("Flower").gameObject.SetActive(true);
		}
		else
		{
			// The last column is done: input stays locked, and Finish runs when the path has
			// risen.
			m_controlRodo = true;
			m_hundred.transform.Find("Up").gameObject.SetActive(false);
			m_hundred.transform.Find("Down").gameObject.SetActive(false);
			m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);
			m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
			
			m_hundred.transform.Find("WhiteBox").gameObject.SetActive(false);
			
			// Both parents rise to 2.5 and the path to −5.6, the same moves as in MoveErrorObject.
			// Finish runs when the path tween completes.
			iTween.MoveTo(m_fixedParent, 
			              iTween.Hash("y", 2.5f,
			            "easeType", "linear",
			            "time", 0.5f));
			
			iTween.MoveTo(m_removeParent, 
			              iTween.Hash("y", 2.5f,
			            "easeType", "linear",
			            "time", 0.5f));
			
			iTween.MoveTo(m_walkingPath, 
			              iTween.Hash("y", -5.6f, 
			            "easeType", "linear", 
			            "time", 0.5f,
			            "oncomplete", "Finish",
			            "onCompleteTarget", this.gameObject));
		}
	}
	
	/// <summary>
	/// Draws one blue line from each object in tempStart to tempEnd and keeps the lines in
	/// ListLines so that MoveErrorNum can destroy them.
	/// </summary>
	private void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd)
	{
		// Offsets from the target number to where each line ends.
		float tempAdjMaxPosX = 0, tempAdjMaxPosY = 0; 
		
		if(tempEnd.name == "CarryNum")
		{
			tempAdjMaxPosX = -0.35f;
			tempAdjMaxPosY = 0;
		}
		
		// On level 1, lines for operand errors (m_clickNum 0) end 0.5 above the number; all other
		// lines end 0.4 below it.
		if(m_currentLevel == 0)
		{
			if(m_clickNum == 0)
			{
				tempAdjMaxPosX = 0;
				tempAdjMaxPosY =0.5f;
			}
			else 
			{
				tempAdjMaxPosX = 0;
				tempAdjMaxPosY = -0.4f;
			}
		}
		else 
		{
			tempAdjMaxPosX = 0;
			tempAdjMaxPosY = -0.4f;
		}
		
		for(int i = 0; i < tempStart.Count; i++)
		{	
			// 修正最後兩條線會停在拖把變數旁邊而不是個位/十位點上
			if(tempEnd.name == "SumNum" && m_clickNum == 1)
			{
				// Ones-column sum lines start from each flower's Pos child rather than its centre.
				linePoints[0] = new Vector2(tempStart[i].transform.Find("Pos").position.x,
				                                 tempStart[i].transform.Find("Pos").position.y);
			}
			else 
			{
				linePoints[0] = new Vector2(	tempStart[i].transform.position.x,
				                                            tempStart[i].transform.position.y);
			}

			// The end point is the target number's position plus the offsets.
			linePoints[1] = new Vector2(	tempEnd.transform.position.x + tempAdjMaxPosX,
			                            	tempEnd.transform.position.y + tempAdjMaxPosY);
			
			// Each line is a new VectorLine, 0.05 wide with no material, drawn in blue and kept in
			// ListLines.
			line = new VectorLine("Line",linePoints,(Material)null,0.05f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}
		
		// The vector canvas is put in world space and raised to order 9 so that the lines draw
		// above the sprites. The check on order below 7 means this is done only once.
		if(GameObject.Find("VectorCanvas") != null && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 7)
        {
            GameObject canvas = GameObject.Find("VectorCanvas");
            canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			canvas.GetComponent<Canvas>().sortingOrder = 9;
        }

	}
}
