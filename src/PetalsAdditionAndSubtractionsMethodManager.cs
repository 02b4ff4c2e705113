/*
 * Generates and presents a set of place-value addition and subtraction problems drawn with flowers
 * and petals. Start runs the setup in a fixed order: common UI, then prefab loading from the asset
 * bundle, then font assignment, then problem generation, then the section UI. LoadFont changes the
 * Tips and WhiteBox prefabs that LoadAssetBundle has just fetched, so it must run second.
 * InitGameVariables fills parallel digit arrays, one slot per test, for the ones, tens and
 * hundreds columns, and picks a random colour name for each test.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

public partial class PetalsAdditionAndSubtractionsMethodManager : SectionManager
{
	//  Prefabs
	GameObject m_walkingPath;
	GameObject m_hundred, m_ten, m_one, m_line;
	GameObject m_subSign, m_addSign;
	GameObject m_tips;
	GameObject m_fixedParent, m_removeParent;
	GameObject m_composeThousand;
	GameObject m_composeTen, m_composeHundred;
	GameObject m_sumNum;
	GameObject m_flowerIsZero;
	GameObject m_hundredFlowerIsZero, m_OneFlowerToZero;
	GameObject m_bgForMenu;

	int m_TempNum;

	List<GameObject> m_addendOneArray = new List<GameObject> ();
	List<GameObject> m_augendOneArray = new List<GameObject> ();
	List<GameObject> m_addendTenArray = new List<GameObject> ();
	List<GameObject> m_augendTenArray = new List<GameObject> ();
	List<GameObject> m_addendHundredArray = new List<GameObject> ();
	List<GameObject> m_augendHundredArray = new List<GameObject> ();

	GameObject m_addendOneNum, m_augendOneNum;
	GameObject m_addendTenNum, m_augendTenNum;
	GameObject m_addendHundredNum, m_augendHundredNum;

	GameObject m_sumOne, m_sumTen, m_sumhundred;

	GameObject m_clickObj, m_iosObj;
	List<GameObject> m_clickFlowerArray = new List<GameObject> ();
	List<GameObject> m_moveFlowerArray = new List<GameObject> ();
	List<GameObject> m_errorFlowerArray = new List<GameObject> ();

	bool m_clickFlag;

	GameObject m_whiteBox;

	int m_currentTest;
	/// <summary>
	/// Number of problems per session; InitGameVariables sizes every digit array and the colour
	/// array with it.
	/// </summary>
	int m_maxTest = 7;
	bool m_currentTestIsCorrect;
	bool m_duringAnimation;
	int m_currentLevel;
	bool m_controlRodo;

	List<VectorLine> ListLines = new List<VectorLine> ();
	VectorLine line;
	/// <summary>
	/// Two-point buffer for a Vectrosity line, starting at the origin.
	/// </summary>
	Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };

	int[] m_randomPetal;

	float m_hY, m_hX, m_tY, m_tX, m_oY, m_oX;
	float m_YellowBoxSizeX;

	//  Prefab references
	GameObject m_walkingPathPrefab, m_hundredPrefab, m_tenPrefab, m_onePrefab;
	GameObject m_flowerBindPrefab, m_flowerPrefab, m_petalPrefab;
	GameObject m_linePrefab, m_addPrefab, m_subPrefab;
	GameObject m_composeThousandPrefab, m_composeTenPrefab, m_composeHundredPrefab;
	GameObject m_tipsPrefab;
	GameObject m_whiteBoxPrefab;
	GameObject m_flowerIsZeroPrefab;
	GameObject m_hundredFlowerIsZeroPrefab, m_subHundredPrefab, m_subTenPrefab, m_subOnePrefab;
	GameObject m_subPetalPrefab;
	Sprite m_BGPrefab;
	GameObject m_bgForMenuPrefab;
	int[] m_addendOne, m_addendTen, m_addendHundred;
	int[] m_augendOne, m_augendTen, m_augendHundred;
	string[] m_color;
	int m_clickNum;
	bool m_clickComposeButton;

	private void Start ()
	{
		BuildCommonUI ();

		// Required for loading
		LoadAssetBundle ();
		// Must follow LoadAssetBundle, because it edits m_tipsPrefab and m_whiteBoxPrefab and
		// would throw on null references otherwise.
		LoadFont ();

		// Required for all games
		InitGameVariables ();

		// Reset to the first problem before BuildSectionUI, so the UI starts at index 0 of the
		// generated arrays.
		m_currentTest = 0;
		BuildSectionUI ();
	}

	private void Update ()
	{
	}

	protected override void LoadAssetBundle ()
	{
        // Each lookup is by asset name in p_assetBundle; a name missing from the bundle leaves its
        // field null until something uses it.
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
        m_hundredPrefab = p_assetBundle.LoadAsset<GameObject>("Hundred");
        m_subHundredPrefab = p_assetBundle.LoadAsset<GameObject>("SubHundred");
        m_tenPrefab = p_assetBundle.LoadAsset<GameObject>("Ten");
        m_subTenPrefab = p_assetBundle.LoadAsset<GameObject>("SubTen");
        m_onePrefab = p_assetBundle.LoadAsset<GameObject>("One");
        m_subOnePrefab = p_assetBundle.LoadAsset<GameObject>("SubOne");
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Line");
        m_addPrefab = p_assetBundle.LoadAsset<GameObject>("Add");
        m_subPrefab = p_assetBundle.LoadAsset<GameObject>("Sub");
		m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
        m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
		m_composeThousandPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeThousand");
		m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeHundred");
		m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject>("Composeten");
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject> ("Tips");
		m_whiteBoxPrefab = p_assetBundle.LoadAsset<GameObject>("WhiteBox");
		m_flowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject> ("FlowerIsZeroBg");
		m_hundredFlowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject>("HundredFlowerIsZeroBg");
        m_subPetalPrefab = p_assetBundle.LoadAsset<GameObject>("SubPetal");
        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ("BG");
	}

	//  Loads fonts from the asset bundle for the Tips
	protected void LoadFont ()
	{
		// Edits the loaded prefab assets themselves rather than instances, so every object later
		// instantiated from them already uses this font.
		Font tempFont = ResourceManager.Instance.defaultChineseFont;

		// Tips
		m_tipsPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = tempFont;
		// A TextMesh draws its glyphs with the MeshRenderer's material, so the font's material is
		// set along with the font; otherwise the text would sample the wrong texture.
		m_tipsPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = tempFont.material;

		// Covers the children named "0" to "9" under both ButtonBoxUp and ButtonBoxDown, ten digit
		// buttons per row.
		for (int i = 0; i < 10; i++)
		{
			m_whiteBoxPrefab.transform.Find ("ButtonBoxUp").Find (i.ToString ()).Find ("Text").GetComponent<TextMesh> ().font = tempFont;
			m_whiteBoxPrefab.transform.Find ("ButtonBoxUp").Find (i.ToString ()).Find ("Text").GetComponent<MeshRenderer> ().material = tempFont.material;

			m_whiteBoxPrefab.transform.Find ("ButtonBoxDown").Find (i.ToString ()).Find ("Text").GetComponent<TextMesh> ().font = tempFont;
			m_whiteBoxPrefab.transform.Find ("ButtonBoxDown").Find (i.ToString ()).Find ("Text").GetComponent<MeshRenderer> ().material = tempFont.material;
		}
			
		// Transform.Find returns null for an absent child, so a renamed child in the WhiteBox
		// prefab makes the following GetComponent call throw.
		m_whiteBoxPrefab.transform.Find ("AddendOneNum").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("AddendOneNum").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find ("AddendOneNum").Find ("MoveText").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("AddendOneNum").Find ("MoveText").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").Find ("MoveText").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").Find ("MoveText").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").Find ("Remainder").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").Find ("Remainder").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").Find ("ShowMoveText").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("AddendTenNum").Find ("ShowMoveText").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find ("AddendHundredNum").Find ("MoveText").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("AddendHundredNum").Find ("MoveText").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find ("AddendHundredNum").Find ("Remainder").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("AddendHundredNum").Find ("Remainder").GetComponent<MeshRenderer> ().material = tempFont.material;

		m_whiteBoxPrefab.transform.Find ("AugendOneNum").GetComponent<TextMesh> ().font = tempFont;
        m_whiteBoxPrefab.transform.Find("AugendOneNum").GetComponent<MeshRenderer>().material = tempFont.material;
        m_whiteBoxPrefab.transform.Find("AugendTenNum").GetComponent<TextMesh>().font = tempFont;
        m_whiteBoxPrefab.transform.Find("AugendTenNum").GetComponent<MeshRenderer>().material = tempFont.material;
        m_whiteBoxPrefab.transform.Find("AugendHundredNum").GetComponent<TextMesh>().font = tempFont;
        m_whiteBoxPrefab.transform.Find("AugendHundredNum").GetComponent<MeshRenderer>().material = tempFont.material;

		m_whiteBoxPrefab.transform.Find ("SumOneNum").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("SumOneNum").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find ("SumTenNum").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("SumTenNum").GetComponent<MeshRenderer> ().material = tempFont.material;
		m_whiteBoxPrefab.transform.Find ("SumHundredNum").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("SumHundredNum").GetComponent<MeshRenderer> ().material = tempFont.material;
	}

	protected override void InitGameVariables ()
	{
		m_bgForMenu = Instantiate (m_bgForMenuPrefab);
		// The level picks which generation rule below fills the digit arrays.
		m_currentLevel = GameController.Instance.currentLevel;
		// New int arrays start at zero, so at levels 0 and 1, which never write the hundreds
		// arrays, every hundreds digit stays 0.
		m_addendOne = new int[m_maxTest];
		m_addendTen = new int[m_maxTest];
		m_addendHundred = new int[m_maxTest];
		m_augendOne = new int[m_maxTest];
		m_augendTen = new int[m_maxTest];
		m_augendHundred = new int[m_maxTest];
		m_color = new string[m_maxTest];
		// Reset here so each session starts from zero.
		m_TempNum = 0;
		int tempNum = 0;
		for (int i = 0; i < m_maxTest; i++) 
		{
        	// Level 0: two-digit problems with no carry. Addend digits are 1 to 9 and augend
        	// digits 0 to 9 (the int Random.Range upper bound is exclusive), and all four digits
        	// are redrawn until each column sums below 10. For example, 34 and 52 pass, while 38
        	// and 25 are redrawn because 8 + 5 = 13.
        	if (m_currentLevel == 0) 
			{
                m_addendOne[i] = Random.Range(1, 10);
                m_addendTen[i] = Random.Range(1, 10);
                m_augendOne[i] = Random.Range(0, 10);
				m_augendTen[i] = Random.Range(0, 10);
				while (m_addendOne[i] + m_augendOne[i] >= 10 || m_addendTen[i] + m_augendTen[i] >= 10)
				{
					m_addendOne[i] = Random.Range(1, 10);
					m_addendTen[i] = Random.Range(1, 10);
					m_augendOne[i] = Random.Range(0, 10);
					m_augendTen[i] = Random.Range(0, 10);
				}
			} 
			else if (m_currentLevel == 1) 
			{
				// Level 1: each augend digit is drawn from 0 up to the matching addend digit
				// inclusive, so no column of augend exceeds addend. With addend 57, the augend
				// ones digit falls in 0–7 and its tens digit in 0–5.
				m_addendOne[i] = Random.Range(1, 10);
				m_addendTen[i] = Random.Range(1, 10);
				m_augendOne[i] = Random.Range(0, (m_addendOne[i] + 1));
				m_augendTen[i] = Random.Range(0, (m_addendTen[i] + 1));
                // Only the augend is redrawn. It is rejected when both digits equal the addend's
                // (a zero result) or both are zero; since the addend digits are at least 1, a
                // valid draw always exists.
                while ((m_addendOne[i] == m_augendOne[i] && m_addendTen[i] == m_augendTen[i]) || (m_augendOne[i] == 0 && m_augendTen[i] == 0))
				{
					m_augendOne[i] = Random.Range(0, (m_addendOne[i] + 1));
					m_augendTen[i] = Random.Range(0, (m_addendTen[i] + 1));
				}
			} 
			else if (m_currentLevel == 2) 
			{
				// Level 2 extends the level 0 rule to three digits: all six digits are redrawn
				// together until no column sums to 10 or more.
				m_addendOne[i] = Random.Range(1, 10);
				m_addendTen[i] = Random.Range(1, 10);
				m_augendOne[i] = Random.Range(0, 10);
				m_augendTen[i] = Random.Range(0, 10);
				m_addendHundred[i] = Random.Range(1, 10);
				m_augendHundred[i] = Random.Range(0, 10);
				while (m_addendOne[i] + m_augendOne[i] >= 10 || m_addendTen[i] + m_augendTen[i] >= 10 || m_addendHundred[i] + m_augendHundred[i] >= 10)
				{
					m_addendOne[i] = Random.Range(1, 10);
					m_addendTen[i] = Random.Range(1, 10);
					m_augendOne[i] = Random.Range(0, 10);
					m_augendTen[i] = Random.Range(0, 10);
					m_addendHundred[i] = Random.Range(1, 10);
					m_augendHundred[i] = Random.Range(0, 10);
				}
			} 
			else 
			{
				// Any other level draws once with no redraw loop. Ones digits are 1–9 each and may
				// sum past 9. The addend tens digit is 1–4 and the augend tens digit 1–5. The
				// hundreds digits follow the rule below.
				m_augendOne[i] = Random.Range(1,10);
				m_addendOne[i] = Random.Range(1,10);
				m_addendTen[i] = Random.Range(1,5);
				m_augendTen[i] = Random.Range(1,6);
				// The hundreds augend is drawn from 1 up to one below the addend's hundreds digit.
				// For example, tempNum 4 gives an augend hundreds digit of 1 to 3. The lower bound
				// of 2 keeps that range non-empty.
				tempNum = Random.Range (2,6);
				m_addendHundred[i] = tempNum;
				m_augendHundred[i] = Random.Range(1,tempNum);
			}

			if (i > 0) 
			{
				// Only the previous problem is compared, so an identical pair further apart can
				// still occur. The hundreds arrays compare equal at zero for levels 0 and 1.
				if (m_augendOne [i] == m_augendOne [(i - 1)] && m_addendOne [i] == m_addendOne [(i - 1)] && m_augendTen [i] == m_augendTen [(i - 1)] && m_addendTen [i] == m_addendTen [(i - 1)] && m_augendHundred [i] == m_augendHundred [(i - 1)] && m_addendHundred [i] == m_addendHundred [(i - 1)]) 
				{
					// Stepping back means the colour below is written into the previous slot, and
					// the loop's i++ then regenerates the current index from scratch.
					i -= 1;
				}
			}

			// The int overload excludes 5, so the result is 0 to 4, one of the five named colours.
			switch (Random.Range (0, 5)) 
			{
			case 0:
				m_color [i] = "Blue";
				break;
			case 1:
				m_color [i] = "Yellow";
				break;
			case 2:
				m_color[i] = "Pink";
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
		}
	}
}
