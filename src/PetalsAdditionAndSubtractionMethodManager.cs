/*
 * Sets up one section of a place-value arithmetic exercise built from flower prefabs. Start builds
 * the common UI, loads prefabs from the asset bundle, applies the default Chinese font to text
 * meshes inside the tips and white-box prefabs, generates the question data, and only then builds
 * the section UI. InitGameVariables fills parallel per-question arrays indexed by question number:
 * ones, tens and hundreds digits for two operands, plus a color name. The rules for those digits
 * are chosen by the current level.
 */
using System.Collections.Generic;
using Vectrosity;
using UnityEngine;

public partial class PetalsAdditionAndSubtractionMethodManager : SectionManager
{
	private GameObject m_walkingPath, m_hundred, m_ten, m_one, m_line, m_subSign, m_addSign, m_tips;
	private GameObject m_fixedParent, m_removeParent;
	private GameObject m_composeThousand, m_composeTen, m_composeHundred;
	private GameObject m_sumNum, m_flowerIsZero, m_hundredFlowerIsZero, m_OneFlowerToZero, m_bgForMenu;
	private List<GameObject> m_addendOneArray = new List<GameObject> (), m_augendOneArray = new List<GameObject> ();
	private List<GameObject> m_addendTenArray = new List<GameObject> (), m_augendTenArray = new List<GameObject> ();
	private List<GameObject> m_addendHundredArray = new List<GameObject> (), m_augendHundredArray = new List<GameObject> ();
	private List<GameObject> m_clickFlowerArray = new List<GameObject> ();
	private List<GameObject> m_moveFlowerArray = new List<GameObject> ();
	private List<GameObject> m_errorFlowerArray = new List<GameObject> ();
	/// <summary>
	/// m_maxTest fixes the number of questions: InitGameVariables sizes every per-question array
	/// with it, so valid question indices are 0 to 6.
	/// </summary>
	private int m_maxTest = 7, m_TempNum;
	private GameObject m_addendOneNum, m_augendOneNum;
	private GameObject m_addendTenNum, m_augendTenNum;
	private GameObject m_addendHundredNum, m_augendHundredNum;
	private GameObject m_sumOne, m_sumTen, m_sumhundred;
	private GameObject m_clickObj, m_whiteBox;
	private List<VectorLine> ListLines = new List<VectorLine> ();
	private Vector2[] linePoints = new []{ Vector2.zero, Vector2.zero };
	private int m_currentTest;
	private bool m_currentTestIsCorrect, m_duringAnimation;
	private int m_currentLevel;
	private int[] m_randomPetal;
	private float m_hY, m_hX, m_tY, m_tX, m_oY, m_oX, m_YellowBoxSizeX;
	/// <summary>
	/// Digit arrays for the first operand; index i is question i. On levels 0 and 1 nothing writes
	/// m_addendHundred or m_augendHundred, so those entries stay at the array default of 0 and drop
	/// out of the value check at the end of InitGameVariables.
	/// </summary>
	private int[] m_addendOne, m_addendTen, m_addendHundred;
	private int[] m_augendOne, m_augendTen, m_augendHundred;
	private string[] m_color;
	private int m_clickNum;
	private bool m_clickComposeButton;

	private GameObject m_walkingPathPrefab, m_hundredPrefab, m_tenPrefab, m_onePrefab, m_flowerBindPrefab;
	private GameObject m_flowerPrefab, m_petalPrefab, m_linePrefab, m_addPrefab, m_subPrefab;
	private GameObject m_composeThousandPrefab, m_composeTenPrefab, m_composeHundredPrefab;
	private GameObject m_tipsPrefab, m_whiteBoxPrefab, m_flowerIsZeroPrefab, m_hundredFlowerIsZeroPrefab;
	private GameObject m_subHundredPrefab, m_subTenPrefab, m_subOnePrefab, m_subPetalPrefab;
	private Sprite m_BGPrefab;
	private GameObject m_bgForMenuPrefab;
	bool m_controlRodo = false;
	private GameObject m_iosObj;
	private VectorLine line;

	// Use this for initialization
	void Start ()
	{
		// The order is required: LoadFont edits prefabs that LoadAssetBundle must already have
		// assigned, and the question arrays must be filled before BuildSectionUI runs.
		BuildCommonUI ();
		LoadAssetBundle ();
		LoadFont ();

		InitGameVariables ();

		// Questions are played from index 0 upward.
		m_currentTest = 0;

		BuildSectionUI ();

	}

	// Update is called once per frame
	void Update ()
	{
	}

	protected override void LoadAssetBundle ()
	{
		// Each prefab is fetched from p_assetBundle by asset name. If a name does not match,
		// LoadAsset returns null, and LoadFont then fails as soon as it dereferences m_tipsPrefab
		// or m_whiteBoxPrefab.
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject> ("WalkingPath"); 
		m_hundredPrefab = p_assetBundle.LoadAsset<GameObject> ("Hundred");
		m_subHundredPrefab = p_assetBundle.LoadAsset<GameObject> ("SubHundred");
		m_tenPrefab = p_assetBundle.LoadAsset<GameObject> ("Ten");
		m_subTenPrefab = p_assetBundle.LoadAsset<GameObject> ("SubTen");
		m_onePrefab = p_assetBundle.LoadAsset<GameObject> ("One");
		m_subOnePrefab = p_assetBundle.LoadAsset<GameObject> ("SubOne");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject> ("Line");
		m_addPrefab = p_assetBundle.LoadAsset<GameObject> ("Add");
		m_subPrefab = p_assetBundle.LoadAsset<GameObject> ("Sub");
		m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject> ("FlowerBind");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject> ("Flower");
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject> ("Petal");
		m_composeThousandPrefab = p_assetBundle.LoadAsset<GameObject> ("ComposeThousand");
		m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject> ("ComposeHundred");
		m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject> ("Composeten");
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject> ("Tips");
		m_whiteBoxPrefab = p_assetBundle.LoadAsset<GameObject> ("WhiteBox"); 
		m_flowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject> ("FlowerIsZeroBg");
		m_hundredFlowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject> ("HundredFlowerIsZeroBg");
		m_subPetalPrefab = p_assetBundle.LoadAsset<GameObject> ("SubPetal");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject> ("BgForMenu");
		// Unlike the other assets, the background is loaded as a Sprite rather than a GameObject.
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ("BG");
	}

	protected void LoadFont ()
	{
		// The font is applied to the prefabs, not to instances, so every object later instantiated
		// from them inherits it. Each TextMesh also gets the font's material on its MeshRenderer,
		// because a TextMesh draws its glyphs through that renderer's material.
		Font tempFont = ResourceManager.Instance.defaultChineseFont;

		//	上提示
		m_tipsPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = tempFont;
		m_tipsPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = tempFont.material;

		//	白箱子按钮上的字
		for (int i = 0; i < 10; i++) {
			m_whiteBoxPrefab.transform.Find ("ButtonBoxUp").Find (i.ToString ()).Find ("Text").GetComponent<TextMesh> ().font = tempFont;
			m_whiteBoxPrefab.transform.Find ("ButtonBoxUp").Find (i.ToString ()).Find ("Text").GetComponent<MeshRenderer> ().material = tempFont.material;
			

			m_whiteBoxPrefab.transform.Find ("ButtonBoxDown").Find (i.ToString ()).Find ("Text").GetComponent<TextMesh> ().font = tempFont;
			m_whiteBoxPrefab.transform.Find ("ButtonBoxDown").Find (i.ToString ()).Find ("Text").GetComponent<MeshRenderer> ().material = tempFont.material;
		}
			
		//	白箱子上的字
		m_whiteBoxPrefab.transform.Find ("AddendOneNum").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("AddendOneNum").GetComponent<MeshRenderer> ().material = tempFont.material;

		// Besides its own TextMesh, each place-value label can hold child text meshes such as
		// MoveText, Remainder and ShowMoveText, and each of these needs the font set separately.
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

		//被减掉的个位上数量
		m_whiteBoxPrefab.transform.Find ("AugendOneNum").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("AugendOneNum").GetComponent<MeshRenderer> ().material = tempFont.material;

		//被减掉的十位上数量
		m_whiteBoxPrefab.transform.Find ("AugendTenNum").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("AugendTenNum").GetComponent<MeshRenderer> ().material = tempFont.material;

		//被减掉的百位上数量
		m_whiteBoxPrefab.transform.Find ("AugendHundredNum").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("AugendHundredNum").GetComponent<MeshRenderer> ().material = tempFont.material;

		//和个位上数量
		m_whiteBoxPrefab.transform.Find ("SumOneNum").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("SumOneNum").GetComponent<MeshRenderer> ().material = tempFont.material;

		//和十位上数量
		m_whiteBoxPrefab.transform.Find ("SumTenNum").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("SumTenNum").GetComponent<MeshRenderer> ().material = tempFont.material;

		//和百位上数量
		m_whiteBoxPrefab.transform.Find ("SumHundredNum").GetComponent<TextMesh> ().font = tempFont;
		m_whiteBoxPrefab.transform.Find ("SumHundredNum").GetComponent<MeshRenderer> ().material = tempFont.material;
	}

	protected override void InitGameVariables ()
	{
		// The menu background is instantiated here, before any question data is generated.
		m_bgForMenu = GameObject.Instantiate (m_bgForMenuPrefab);
		// The level read from GameController selects which generation rule below applies to every
		// question.
		m_currentLevel = GameController.Instance.currentLevel;
		m_addendOne = new int[m_maxTest];
		m_addendTen = new int[m_maxTest];
		m_addendHundred = new int[m_maxTest];
		m_augendOne = new int[m_maxTest];
		m_augendTen = new int[m_maxTest];
		m_augendHundred = new int[m_maxTest];
		m_color = new string[m_maxTest];
		m_TempNum = 0;
		// Holds the first operand's hundreds digit on levels above 2, so that the second operand's
		// hundreds digit can be drawn strictly below it.
		int addendHundred = 0;
		for (int i = 0; i < m_maxTest; i++) {
			// With int arguments Random.Range excludes its upper bound, so this yields 0 to 4 and
			// picks one of the five named colors.
			switch (Random.Range (0, 5)) {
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

			// Level 0 is two-digit addition without carrying. The first operand's digits are 1 to
			// 9, the second's 0 to 9, and all four are redrawn until each column sums to less than
			// 10. For example, 34 and 25 pass, but 37 and 25 are redrawn because 7 + 5 = 12.
			if (m_currentLevel == 0) {
				m_addendOne [i] = Random.Range (1, 10); 
				m_addendTen [i] = Random.Range (1, 10);
				m_augendOne [i] = Random.Range (0, 10);
				m_augendTen [i] = Random.Range (0, 10);

				while (m_addendOne [i] + m_augendOne [i] >= 10 || m_addendTen [i] + m_augendTen [i] >= 10) {
					m_addendOne [i] = Random.Range (1, 10); 
					m_addendTen [i] = Random.Range (1, 10);
					m_augendOne [i] = Random.Range (0, 10);
					m_augendTen [i] = Random.Range (0, 10);
				}
				
			} else if (m_currentLevel == 1) {
				m_addendOne [i] = Random.Range (1, 10); 
				m_addendTen [i] = Random.Range (1, 10);
				m_augendOne [i] = Random.Range (0, m_addendOne [i] + 1);
				m_augendTen [i] = Random.Range (0, m_addendTen [i] + 1);

				// && binds tighter than ||, so this redraws the second number when it equals the
				// first (a result of 0) or when both of its digits are 0. For 58, that rejects 58
				// and 00 and accepts 23. Only the second number is redrawn; the first stays fixed.
				while (m_addendOne [i] == m_augendOne [i] && m_addendTen [i] == m_augendTen [i] || m_augendOne [i] == 0 && m_augendTen [i] == 0) {
					
					m_augendOne [i] = Random.Range (0, m_addendOne [i] + 1);
					m_augendTen [i] = Random.Range (0, m_addendTen [i] + 1);
				}		  
				
			} else if (m_currentLevel == 2) {

				// Level 2 repeats the no-carry rule of level 0 with a hundreds column added. All
				// six digits are redrawn together until every column sums to less than 10.
				m_addendOne [i] = Random.Range (1, 10); 
				m_addendTen [i] = Random.Range (1, 10);
				m_augendOne [i] = Random.Range (0, 10);
				m_augendTen [i] = Random.Range (0, 10);

				m_addendHundred [i] = Random.Range (1, 10); 
				m_augendHundred [i] = Random.Range (0, 10);

				while (m_addendOne [i] + m_augendOne [i] >= 10 || m_addendTen [i] + m_augendTen [i] >= 10 || m_addendHundred [i] + m_augendHundred [i] >= 10) {
					m_addendOne [i] = Random.Range (1, 10);
					m_addendTen [i] = Random.Range (1, 10);
					m_augendOne [i] = Random.Range (0, 10);
					m_augendTen [i] = Random.Range (0, 10);
					m_addendHundred [i] = Random.Range (1, 10); 
					m_augendHundred [i] = Random.Range (0, 10);
				}
			} else {
				// Levels above 2 give three-digit subtraction in which borrowing can occur. The
				// second number's tens digit (1 to 5) can exceed the first's (1 to 4), and ones
				// digits are unrestricted. The hundreds digits keep the first number larger. For
				// example, 312 and 158 give 312 - 158 = 154, which borrows in both the ones and
				// the tens.
				m_augendOne [i] = Random.Range (1, 10);
				m_addendOne [i] = Random.Range (1, 10); 
				m_addendTen [i] = Random.Range (1, 5);
				m_augendTen [i] = Random.Range (1, 6);
				addendHundred = Random.Range (2, 6);
				m_addendHundred [i] = addendHundred;
				m_augendHundred [i] = Random.Range (1, addendHundred);
			}

			//	如果生成的这个数跟上个数相等 再重新生成
			if (i != 0 && m_augendOne [i] == m_augendOne [i - 1] && m_addendOne [i] == m_addendOne [i - 1] && m_augendTen [i] == m_augendTen [i - 1] && m_addendTen [i] == m_addendTen [i - 1]) {
				i--;
			}
			//	确保是减法	
			else if (m_addendOne [i] + m_addendTen [i] * 10 + m_addendHundred [i] * 100 - (m_augendOne [i] + m_augendTen [i] * 10 + m_augendHundred [i] * 100) < 0 ) {
				i--;
			}
		} 
	}
}
