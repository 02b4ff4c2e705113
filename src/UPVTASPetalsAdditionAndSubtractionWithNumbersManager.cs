/*
 * Runs a column-by-column exercise of seven problems that add or subtract two numbers of up to
 * three digits. The ones column holds Petal items, the tens column Flower items and the hundreds
 * column FlowerBind items. InitGameVariables draws all seven problems at the start. BuildSectionUI
 * lays out the three columns, the operand items and their digit labels for m_currentTest, and
 * NewTest tears these down and rebuilds them. MouseActions turns hover, press and tablet-confirm
 * events into a highlighted count; on commit it advances m_clickNum and starts a chain:
 * MoveAddendNum, then MoveAugendNum, then a Click…Judge or Move…Petals step. The chain ends in
 * ShowFlowerButton, which opens the next column, or in MoveErrorObject and Finish, which score the
 * test. The steps are linked by iTween oncomplete callbacks named by string, and they share the
 * clicked-slot, moving-copy and error lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Overrides the SectionManager hooks LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest, and uses the base class's p_ objects (player, beacon, buttons, asset
/// bundle) together with its success and failure reporting.
/// </summary>
public class UPVTASPetalsAdditionAndSubtractionWithNumbersManager : SectionManager 
{
	/// <summary>
	/// Created once and never parented to either per-test parent, so NewTest does not destroy it.
	/// Each rebuild only resets it to y -7.5, and MoveErrorObject and ShowFlowerButton raise it to
	/// y -5.6 when a test ends.
	/// </summary>
	private GameObject m_walkingPath;
	
	/// <summary>
	/// Column objects for the current test. The code looks up these children by name:
	/// TransparentUp, TransparentDown, Up, Down, Zero and Flower, plus FlowerBg under the ten
	/// column and Nursery2 under the hundred column. Renaming a child in the prefab breaks these
	/// Find calls at run time.
	/// </summary>
	private GameObject m_hundred;
    private GameObject m_ten;
    private GameObject m_one;
	
	private GameObject m_line;
	
	private GameObject m_addSign;
    private GameObject m_subSign;
	
	/// <summary>
	/// Shows the count that is currently highlighted. It is repositioned in MouseActions to the
	/// top-left corner of the active column's TransparentDown area.
	/// </summary>
	private GameObject m_tips;
	
	/// <summary>
	/// m_fixedParent owns the columns, line, sign and tips; m_removeParent owns operand items,
	/// digit labels and flying copies. NewTest destroys both, which removes all per-test objects in
	/// one step, and the end-of-test animations lift both together to y 2.5.
	/// </summary>
	private GameObject m_fixedParent;
	private GameObject m_removeParent;
	
	private GameObject m_OneFlowerToZero;
	
	/// <summary>
	/// The addend labels and lists belong to the top operand, whose labels start at y 3.29. The
	/// augend labels and lists belong to the bottom operand, whose labels start at y 0.43. A label
	/// exists only when its digit is at least 1, because it is created inside the item loop.
	/// </summary>
	private GameObject m_addendOneNum;
	private GameObject m_augendOneNum;
	
	private GameObject m_addendTenNum;
	private GameObject m_augendTenNum;
	
	private GameObject m_addendHundredNum;
	private GameObject m_augendHundredNum;
 		
 	private GameObject m_bgForMenu;
    
	/// <summary>
	/// Operand items per column, in creation order. Normally the count equals the digit. For tens
	/// and hundreds the judge code treats one element beyond the digit as an extra item worth ten
	/// of the column below (the Count minus digit term).
	/// </summary>
	private List<GameObject> m_addendOneArray = new List<GameObject>();
	private List<GameObject> m_augendOneArray = new List<GameObject>();
	
	private List<GameObject> m_addendTenArray = new List<GameObject>();
	private List<GameObject> m_augendTenArray = new List<GameObject>();
	
	private List<GameObject> m_addendHundredArray = new List<GameObject>();
	private List<GameObject> m_augendHundredArray = new List<GameObject>();
	
	/// <summary>
	/// m_clickFlowerArray holds the committed answer slots in button order 1..n. m_moveFlowerArray
	/// holds clones of operand items that fly into those slots. m_errorFlowerArray collects
	/// whatever is left over on a mistake, so that MoveErrorObject can drop it onto the path.
	/// </summary>
	private List<GameObject> m_clickFlowerArray = new List<GameObject>();
	private List<GameObject> m_moveFlowerArray = new List<GameObject>();
	private List<GameObject> m_errorFlowerArray = new List<GameObject>();
	
	/// <summary>
	/// Endpoints for the guide lines that Update redraws while m_isDrawLine is set. There is one
	/// line per start object, all ending at the digit label in m_endPos.
	/// </summary>
	private List<GameObject> m_startPos = new List<GameObject>();
	private GameObject m_endPos;
	
	private GameObject m_OneFlowerToZeroPrefab;
	
	/// <summary>
	/// Pending selection on tablets: the flower button or Zero that was touched last. It is
	/// committed only when p_iOSConfirmButton is pressed, and cleared on commit.
	/// </summary>
	private GameObject m_clickObj;
	
	/// <summary>
	/// Number of problems per session. It sizes every per-test array in InitGameVariables and is
	/// the divisor for progress in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentTest;
	/// <summary>
	/// Result of the current test. The judge steps set it, ShowFlowerButton and MoveErrorObject
	/// confirm it, and Finish reads it to pick success or failure.
	/// </summary>
	private bool m_currentTestIsCorrect;
	
	private int m_currentLevel;
	
	/// <summary>
	/// Set by MoveErrorObject so MouseActions ignores all input while the failure animation runs;
	/// only NewTest clears it.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Set when a column's answer is committed. While true, redo and the return, info and gold
	/// buttons are ignored; ShowFlowerButton (after the ones or tens column) or NewTest clears it.
	/// </summary>
	private bool m_controlRodo = false;
	
	private GameObject m_iosObj;
	
	private int[] m_randomPetal;
	
	/// <summary>
	/// World-space width and height of each column's TransparentUp renderer. They are measured
	/// right after instantiation and used for every layout formula; the later parent shift moves
	/// objects only along x, so the sizes stay valid.
	/// </summary>
	private float m_hY;
	private float m_hX;
	private float m_tY;
	private float m_tX;
	private float m_oY;
	private float m_oX;
	
	/// <summary>
	/// Digit of each operand per column, indexed by test number 0..6. It fixes how many items
	/// BuildSectionUI creates and which number each label shows.
	/// </summary>
	private int[] m_addendOne;
	private int[] m_addendTen;
	private int[] m_addendHundred;
	
	private int[] m_augendOne;
	private int[] m_augendTen;
	private int[] m_augendHundred;
	
	/// <summary>
	/// Random value 0..9 per test. Its parity picks addition or subtraction on levels 2 and 3, and
	/// the same parity test is repeated at every branch in this class.
	/// </summary>
	private int[] m_tempRandom;
	
	/// <summary>
	/// Colour name per test. It selects the child of the same name that is switched on in every
	/// petal, flower and slot, so each prefab needs children with all five names.
	/// </summary>
	private string[] m_color;
	
	/// <summary>
	/// Column stage. It is 0 while the ones answer is open; each commit increments it, so 1, 2 and
	/// 3 mean the ones, tens and hundreds answers have been given. Many branches key on it, so the
	/// order of columns must stay ones, tens, hundreds.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// Compose mode. When true, highlight and commit loops start at button 11 instead of 1, and the
	/// tips show the count modulo 10, with 0 shown as 10.
	/// </summary>
	private bool m_clickComposeButton;
	/// <summary>
	/// Enables per-frame line drawing in Update. MoveAddendNum and MoveAugendNum turn it on after
	/// filling m_startPos and m_endPos, and every judge step turns it off before destroying the
	/// lines.
	/// </summary>
	private bool m_isDrawLine;
	
	//Prefabs
	private GameObject m_walkingPathPrefab;
	private GameObject m_hundredPrefab;
	private GameObject m_tenPrefab;
	private GameObject m_onePrefab;
	private GameObject m_flowerBindPrefab;
	private GameObject m_flowerPrefab;
	private GameObject m_petalPrefab;
	private GameObject m_subPetalPrefab;
	private GameObject m_linePrefab;
	private GameObject m_addPrefab;
	private GameObject m_composeTenPrefab;
	private GameObject m_composeHundredPrefab;
	private GameObject m_tipsPrefab;
	private GameObject m_subPrefab;
	private GameObject m_subHundredPrefab;
	private GameObject m_subTenPrefab;
	private GameObject m_subOnePrefab;
	private GameObject m_textPrefab;
	private GameObject m_bgForMenuPrefab;
	private Sprite m_BGPrefab;
	
	/// <summary>
	/// Vectrosity lines built by drawBundleLines. ListLines keeps them so they can be destroyed
	/// before the next frame's rebuild, and linePoints is reused as the two-point buffer for each
	/// line.
	/// </summary>
	VectorLine line;
	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
	
	/// <summary>
	/// The asset bundle must be loaded first: LoadFont edits the Tips and Text prefabs,
	/// InitGameVariables instantiates BgForMenu, and BuildSectionUI reads the digit arrays and
	/// m_tempRandom, so these calls only work in this order.
	/// </summary>
	void Start () 
	{
		BuildCommonUI();
		
		LoadAssetBundle();
		
		LoadFont();
		
		InitGameVariables();
				
		m_currentTest = 0;
		
		BuildSectionUI();
	}
	
	/// <summary>
	/// Lines are rebuilt every frame because their endpoints sit on items and labels that iTween is
	/// still moving. While p_blocked is set, drawing pauses and the last lines stay in place.
	/// </summary>
	void Update () 
	{
		if ( !p_blocked && m_isDrawLine )
		{
			drawBundleLines(m_startPos,m_endPos);
		}
	}
	
	/// <summary>
	/// Each string must match an asset name in p_assetBundle exactly; a missing name leaves the
	/// field null, which only fails later at Instantiate or GetComponent. The Sub… variants are
	/// used for subtraction problems.
	/// </summary>
	protected override void LoadAssetBundle()
	{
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
        m_subPetalPrefab = p_assetBundle.LoadAsset<GameObject>("SubPetal");
		
		m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeHundred");
		m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject>("Composeten");
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Tips");
		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Text");
		
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG");

		m_OneFlowerToZeroPrefab = p_assetBundle.LoadAsset<GameObject>("TenCircleAnimation");
	}
	
	/// <summary>
	/// Changes the loaded prefab assets themselves, so every later Instantiate of Tips and Text
	/// already carries the font. The MeshRenderer material is swapped together with the font so
	/// that the TextMesh draws from that font's glyph texture.
	/// </summary>
	protected void LoadFont()
	{
		Font tempFont = ResourceManager.Instance.defaultChineseFont;
		
		m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = tempFont;
		m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = tempFont.material;
		
		m_textPrefab.GetComponent<TextMesh>().font = tempFont;
		m_textPrefab.GetComponent<MeshRenderer>().material = tempFont.material;
	}
	
	/// <summary>
	/// Generates all seven problems before the first one is shown. A problem that breaks the rules
	/// at the end of the loop is regenerated by stepping i back, so the loop runs until every slot
	/// holds an acceptable problem.
	/// </summary>
	protected override void InitGameVariables()
	{		
		// Instantiated here, once per scene, rather than in BuildSectionUI; it is not under either
		// per-test parent, so it survives NewTest.
		m_bgForMenu = Instantiate(m_bgForMenuPrefab);
		
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_addendOne = new int[m_maxTest];
		m_addendTen = new int[m_maxTest];
		m_addendHundred = new int[m_maxTest];

		m_augendOne = new int[m_maxTest];
		m_augendTen = new int[m_maxTest];
		m_augendHundred = new int[m_maxTest];
		
		m_tempRandom = new int[m_maxTest];
		
		m_color = new string[m_maxTest];
		
		for(int i = 0;i < m_maxTest; i++)
		{
			// Random.Range with int arguments excludes the upper bound, so this yields 0..4 and
			// picks one of the five listed colours.
			switch (UnityEngine.Random.Range(0, 5))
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
			
			m_tempRandom[i] = UnityEngine.Random.Range(0,10);
			// && binds tighter than ||: level 0 is always addition, level 2 is addition on an even
			// roll and level 3 on an odd roll. Level 1 and the opposite parities fall to the
			// subtraction branch below.
			if(m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom[i] % 2 == 0 || m_currentLevel == 3 && m_tempRandom[i] % 2 != 0)
			{
				// Addition digits: the top digit is 1..5, and the bottom digit is 0..5, or 0..4
				// when the top digit is 5. Every column sum is therefore at most 9; for example
				// 4+5 = 9 and 5+4 = 9.
				m_addendOne[i] = UnityEngine.Random.Range(1,6);
				if(m_addendOne[i] == 5)
				{
					m_augendOne[i] = UnityEngine.Random.Range(0,m_addendOne[i]);
				}
				else
				{
					m_augendOne[i] = UnityEngine.Random.Range(0,6);
				}
				
				m_addendTen[i] = UnityEngine.Random.Range(1,6);
				if(m_addendTen[i] == 5)
				{
					m_augendTen[i] = UnityEngine.Random.Range(0,m_addendTen[i]);
				}
				else
				{
					m_augendTen[i] = UnityEngine.Random.Range(0,6);
				}
				
				m_addendHundred[i] = UnityEngine.Random.Range(1,6);
				if(m_addendHundred[i] == 5)
				{
					m_augendHundred[i] = UnityEngine.Random.Range(0,m_addendHundred[i]);
				}
				else
				{
					m_augendHundred[i] = UnityEngine.Random.Range(0,6);
				}
				
				// Redraws the bottom digits (with the same limits) until at least one is non-zero,
				// so the bottom operand is never 0.
				while(m_augendOne[i] == 0 && m_augendTen[i] == 0 && m_augendHundred[i] == 0)
				{
					if(m_addendOne[i] == 5)
					{
						m_augendOne[i] = UnityEngine.Random.Range(0,m_addendOne[i]);
					}
					else
					{
						m_augendOne[i] = UnityEngine.Random.Range(0,6);
					}
					
					if(m_addendTen[i] == 5)
					{
						m_augendTen[i] = UnityEngine.Random.Range(0,m_addendTen[i]);
					}
					else
					{
						m_augendTen[i] = UnityEngine.Random.Range(0,6);
					}
					
					if(m_addendHundred[i] == 5)
					{
						m_augendHundred[i] = UnityEngine.Random.Range(0,m_addendHundred[i]);
					}
					else
					{
						m_augendHundred[i] = UnityEngine.Random.Range(0,6);
					}
				}
			}
			else if(m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom[i] % 2 != 0 || m_currentLevel == 3 && m_tempRandom[i] % 2 == 0)
			{
				// Subtraction digits: the top digit is 2..5 and the bottom digit 0..top inclusive,
				// so each column difference is 0..5 and no borrowing is ever needed.
				m_addendOne[i] = UnityEngine.Random.Range(2,6);
				m_addendTen[i] = UnityEngine.Random.Range(2,6);
				m_addendHundred[i] = UnityEngine.Random.Range(2,6);

				m_augendOne[i] = UnityEngine.Random.Range(0,m_addendOne[i]+1);
				m_augendTen[i] = UnityEngine.Random.Range(0,m_addendTen[i]+1);
				m_augendHundred[i] = UnityEngine.Random.Range(0,m_addendHundred[i]+1);
				
				// Redraws the bottom digits while they copy the top number exactly (a zero result)
				// or are all zero. For example, 345-345 and 345-000 are both rejected.
				while(m_addendOne[i] == m_augendOne[i] && m_addendTen[i] == m_augendTen[i] && m_addendHundred[i] == m_augendHundred[i] || m_augendOne[i] == 0 && m_augendTen[i] == 0 && m_augendHundred[i] == 0)
				{
					m_augendOne[i] = UnityEngine.Random.Range(0,m_addendOne[i]+1);
					m_augendTen[i] = UnityEngine.Random.Range(0,m_addendTen[i]+1);
					m_augendHundred[i] = UnityEngine.Random.Range(0,m_addendHundred[i]+1);
				}
			}
			
			// Rejects a problem whose ones and tens digits equal those of the previous problem
			// (hundreds are not compared), or whose top number is below the bottom number. For
			// example, addition 123 and 245 gives 123-245 < 0, so it is redrawn, colour included.
			// In subtraction the per-column limits already keep the difference non-negative.
			if(i != 0 && m_augendOne[i] == m_augendOne[i-1] && m_addendOne[i] == m_addendOne[i-1] && m_augendTen[i] == m_augendTen[i-1] && m_addendTen[i] == m_addendTen[i-1] || m_addendOne[i] + m_addendTen[i] * 10 + m_addendHundred[i] * 100 - (m_augendOne[i] + m_augendTen[i] * 10 + m_augendHundred[i] * 100) < 0 )
			{
				i--;
			}
		}
	}
	
	/// <summary>
	/// Builds the scene for problem m_currentTest and resets the column stage to the ones column.
	/// It is called from Start and again by NewTest after the previous problem's parents are
	/// destroyed.
	/// </summary>
	protected override void BuildSectionUI()
	{
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

		// The path is kept between problems; only its y is reset, because the end-of-test
		// animations raised it.
		if(!m_walkingPath)
		{
			m_walkingPath = Instantiate(m_walkingPathPrefab);
		}
		else
		{
			m_walkingPath.transform.position = new Vector3(0f, -7.5f, 0f);
		}
		m_fixedParent = new GameObject("Parent");
		
		// Picks the addition or subtraction prefab set for the columns with the same level and
		// parity rule used when the problem was generated.
		if(m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 != 0)
		{
			m_hundred = Instantiate(m_hundredPrefab);
			m_ten = Instantiate(m_tenPrefab);
			m_one = Instantiate(m_onePrefab);
		}
		else if(m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 == 0)
		{
			m_hundred = Instantiate(m_subHundredPrefab);
			m_ten = Instantiate(m_subTenPrefab);
			m_one = Instantiate(m_subOnePrefab);
		}
		
		// Opens the ones column for input. The ten and hundred columns keep these children in
		// their prefab state until ShowFlowerButton opens them.
		m_one.transform.Find("Up").gameObject.SetActive(true);
		m_one.transform.Find("Down").gameObject.SetActive(true);
		m_one.transform.Find("Zero").gameObject.SetActive(true);
		m_one.transform.Find("Flower").gameObject.SetActive(true);
		
		m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

		m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

		m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

		// Places the columns edge to edge from the hundred column at x 0. For example, with all
		// widths 2 the ten column lands at x 2 and the one column at x 4.
		m_hundred.transform.position = new Vector3(0f, -0.85f, 0f);
		m_ten.transform.position = new Vector3(m_hundred.transform.position.x + m_hX / 2f + m_tX / 2f, -0.85f, 0f);
		m_one.transform.position = new Vector3(m_ten.transform.position.x + m_tX / 2f + m_oX / 2f, -0.85f, 0f);

		m_hundred.transform.SetParent(m_fixedParent.transform);
		m_ten.transform.SetParent(m_fixedParent.transform);
		m_one.transform.SetParent(m_fixedParent.transform);

		m_line = Instantiate(m_linePrefab);
		
		if(m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 != 0)
		{
			m_addSign = Instantiate(m_addPrefab);
		}
		else if(m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 == 0)
		{
			m_subSign = Instantiate(m_subPrefab);
		}

		// Midpoint of the gap between the bottom of the ones TransparentUp and the top of its
		// TransparentDown. The rule line sits there and the operation sign 1 unit above it.
		float tempY = m_one.transform.Find("TransparentUp").position.y - m_oY / 2f - (m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y- m_oY/2f - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y/2f)/2f;
		// Shifts everything left by half the ten and one widths. This puts the ten column at x =
		// hX/2 - oX/2, which is 0 when the hundred and one columns are equally wide.
		m_fixedParent.transform.position = new Vector3(- m_tX/2f - m_oX/2f, 0f, 0f);
		m_line.transform.localScale = new Vector3(2.4f,1f,1f);
		if(m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 != 0)
		{
			// Placed after the parent shift, so the hundred column's x already includes the
			// offset; the sign sits 0.5 to the left of the hundred column's left edge.
			m_addSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX/2f - 0.5f, tempY + 1f, 0f);
		}
		else if(m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 == 0)
		{
			m_subSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX/2f - 0.5f, tempY + 1f, 0f);
		}

		// The rule line is anchored at the right edge of the ones column and stretched 2.4 times
		// along x.
		m_line.transform.position = new Vector3(m_one.transform.position.x+m_oX/2f,tempY,0f);
		
		m_line.transform.SetParent(m_fixedParent.transform);
		if(m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 != 0)
		{
			m_addSign.transform.SetParent(m_fixedParent.transform);
		}
		else if(m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 == 0)
		{
			m_subSign.transform.SetParent(m_fixedParent.transform);
		}

		// Hidden until the player hovers or selects a count, and parented so that NewTest destroys
		// it with the columns.
		m_tips = Instantiate(m_tipsPrefab);
		m_tips.transform.SetParent(m_fixedParent.transform);
		m_tips.SetActive(false);

		// Per-test container for operand items and labels, recreated for each problem and
		// destroyed by NewTest.
		m_removeParent = new GameObject("RemoveObj");
		
		GameObject FlowerPrefab = null;
		
		// All top-operand ones items start stacked at one point in the ones column; MoveAddendNum
		// later spreads them into a grid after the ones answer is committed.
		for(int i = 0;i < m_addendOne[m_currentTest]; i++)
		{
			if(m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 != 0)
			{
				FlowerPrefab = Instantiate(m_petalPrefab);
			}
			else if(m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 == 0)
			{
				FlowerPrefab = Instantiate(m_subPetalPrefab);
			}
			
			// Top of the ones TransparentUp, minus one eighth of its height (oY/8), minus half the
			// item height, so the stack hangs just below the top edge.
			float Y = m_one.transform.Find("TransparentUp").position.y + m_oY / 2f - (m_oY / 2f / 2f / 2f) - FlowerPrefab.GetComponent<Renderer>().bounds.size.y/2f;
			float X = m_one.transform.Find("TransparentUp").position.x;
			FlowerPrefab.transform.position = new Vector3(X,Y,0f);
			
			// The prefab's colour children start inactive; only the child named by this problem's
			// colour is shown.
			FlowerPrefab.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			
			m_addendOneArray.Add(FlowerPrefab);
			
			FlowerPrefab.transform.SetParent(m_removeParent.transform);
			
			// The label is created once per operand digit, on the first item, and placed relative
			// to that item; a digit of 0 creates no label.
			if(i == 0)
			{
				m_addendOneNum = Instantiate(m_textPrefab);
				m_addendOneNum.transform.SetParent(m_removeParent.transform);
				m_addendOneNum.GetComponent<TextMesh>().text = m_addendOne[m_currentTest].ToString();
				m_addendOneNum.transform.position = new Vector3(FlowerPrefab.transform.position.x - FlowerPrefab.GetComponent<Renderer>().bounds.size.x*1.2f + 0.3f,3.29f,0f);
			}
		}
		
		for(int i = 0;i < m_augendOne[m_currentTest]; i++)
		{
			if(m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 != 0)
			{
				FlowerPrefab = Instantiate(m_petalPrefab);
			}
			else if(m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 == 0)
			{
				FlowerPrefab = Instantiate(m_subPetalPrefab);
			}
			
			// Bottom-operand ones items start at the centre of TransparentUp instead of its top,
			// oY/8 lower, below the top operand's stack.
			float Y = m_one.transform.Find("TransparentUp").position.y - (m_oY / 2f / 2f / 2f) - FlowerPrefab.GetComponent<Renderer>().bounds.size.y/2f;
			float X = m_one.transform.Find("TransparentUp").position.x;
			
			FlowerPrefab.transform.position = new Vector3(X,Y,0f);
			
			FlowerPrefab.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			
			m_augendOneArray.Add(FlowerPrefab);
			
			FlowerPrefab.transform.SetParent(m_removeParent.transform);
			
			if(i == 0)
			{
				m_augendOneNum = Instantiate(m_textPrefab);
				m_augendOneNum.transform.SetParent(m_removeParent.transform);
				m_augendOneNum.GetComponent<TextMesh>().text = m_augendOne[m_currentTest].ToString();
				m_augendOneNum.transform.position = new Vector3(FlowerPrefab.transform.position.x - FlowerPrefab.GetComponent<Renderer>().bounds.size.x*1.2f + 0.3f,0.43f,0f);
			}
		}
		
		// Tens use the Flower prefab in both modes. They start 0.25 right of the column centre and
		// tY/12 + 0.15 below the top of TransparentUp.
		for(int i = 0;i < m_addendTen[m_currentTest]; i++)
		{	
			FlowerPrefab = Instantiate(m_flowerPrefab);
			
			float Y = (m_ten.transform.Find("TransparentUp").position.y + m_tY / 2f) - (m_tY / 2f / 3f / 2f + 0.15f);
			float X = (m_ten.transform.Find("TransparentUp").position.x) + 0.25f;
			
			FlowerPrefab.transform.position = new Vector3(X,Y,0f);
			
			FlowerPrefab.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			
			m_addendTenArray.Add(FlowerPrefab);
			
			FlowerPrefab.transform.SetParent(m_removeParent.transform);
			
			if(i == 0)
			{
				m_addendTenNum = Instantiate(m_textPrefab);
				m_addendTenNum.transform.SetParent(m_removeParent.transform);
				m_addendTenNum.GetComponent<TextMesh>().text = m_addendTen[m_currentTest].ToString();
				m_addendTenNum.transform.position = new Vector3(FlowerPrefab.transform.position.x - FlowerPrefab.GetComponent<Renderer>().bounds.size.x/1.65f,3.29f,0f);
			}
		}
		
		for(int i = 0;i < m_augendTen[m_currentTest]; i++)
		{	
			FlowerPrefab = Instantiate(m_flowerPrefab);
			
			float Y = m_ten.transform.Find("TransparentUp").position.y - ((m_tY / 2f / 3f / 2f) + 0.15f);
			float X = m_ten.transform.Find("TransparentUp").position.x + 0.25f;
			
			FlowerPrefab.transform.position = new Vector3(X,Y,0f);
			
			FlowerPrefab.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			
			m_augendTenArray.Add(FlowerPrefab);
			
			FlowerPrefab.transform.SetParent(m_removeParent.transform);
			
			if(i == 0)
			{
				m_augendTenNum = Instantiate(m_textPrefab);
				m_augendTenNum.transform.SetParent(m_removeParent.transform);
				m_augendTenNum.GetComponent<TextMesh>().text = m_augendTen[m_currentTest].ToString();
				m_augendTenNum.transform.position = new Vector3(FlowerPrefab.transform.position.x - FlowerPrefab.GetComponent<Renderer>().bounds.size.x/1.65f,0.43f,0f);
			}
		}
		
		// Hundreds use the FlowerBind prefab and start hY/12 + 0.15 + 0.25 below the top, then 0.2
		// higher when placed.
		for(int i = 0;i < m_addendHundred[m_currentTest]; i++)
		{	
			FlowerPrefab = Instantiate(m_flowerBindPrefab);
			
			float Y = (m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2f) - ((m_hY / 2f / 3f / 2f + 0.15f))- 0.25f;
			float X = m_hundred.transform.Find("TransparentUp").position.x;
			
			FlowerPrefab.transform.position = new Vector3(X,Y + 0.2f,0f);
			
			FlowerPrefab.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			
			m_addendHundredArray.Add(FlowerPrefab);
			
			FlowerPrefab.transform.SetParent(m_removeParent.transform);
			
			if(i == 0)
			{
				m_addendHundredNum = Instantiate(m_textPrefab);
				m_addendHundredNum.transform.SetParent(m_removeParent.transform);
				m_addendHundredNum.GetComponent<TextMesh>().text = m_addendHundred[m_currentTest].ToString();
				m_addendHundredNum.transform.position = new Vector3(FlowerPrefab.transform.position.x - FlowerPrefab.GetComponent<Renderer>().bounds.size.x/1.25f,3.29f,0f);
			}
		}
		
		for(int i = 0;i < m_augendHundred[m_currentTest]; i++)
		{	
			FlowerPrefab = Instantiate(m_flowerBindPrefab);
			
			float Y = m_hundred.transform.Find("TransparentUp").position.y - ((m_hY / 2f / 3f / 2f + 0.15f))- 0.25f;
			float X = m_hundred.transform.Find("TransparentUp").position.x;
			
			FlowerPrefab.transform.position = new Vector3(X,Y + 0.2f,0f);

			FlowerPrefab.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			
			m_augendHundredArray.Add(FlowerPrefab);
			
			FlowerPrefab.transform.SetParent(m_removeParent.transform);
			
			if(i == 0)
			{
				m_augendHundredNum = Instantiate(m_textPrefab);
				m_augendHundredNum.transform.SetParent(m_removeParent.transform);
				m_augendHundredNum.GetComponent<TextMesh>().text = m_augendHundred[m_currentTest].ToString();
				m_augendHundredNum.transform.position = new Vector3(FlowerPrefab.transform.position.x - FlowerPrefab.GetComponent<Renderer>().bounds.size.x/1.25f,0.43f,0f);
			}
		}
		
		// Each problem starts at the ones column with compose mode off.
		m_clickNum = 0;
		m_clickComposeButton = false;
		
		//Player
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		// Stands the player on top of the walking path: path y plus the path renderer's height.
		p_player.transform.position = new Vector3(p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0f);

        ChangeiOSConfirmButton(false);
	}
	
	/// <summary>
	/// Input handler for the column answer. Hover ("enter") highlights flowers 1..n on the active
	/// column, "exit" clears them, and "down" commits. On tablets, "enter"/"down" on a button only
	/// selects it, and p_iOSConfirmButton commits. A commit collects the chosen slots and starts
	/// MoveAddendNum.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// While a failure animation runs, every event is dropped, including those the base class
		// would handle.
		if(m_duringAnimation)
		{
			return;	
		}
		else if(m_controlRodo)
		{
			// After a commit, the navigation buttons are swallowed before the base handler sees
			// them, so the player cannot leave mid-animation.
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}
		
		base.MouseActions(sender, eventString);
		
		if(p_blocked)
		{
			return;	
		}
		
		// Redo rebuilds the same problem, but only before a column is committed.
		if(sender == p_redo && eventString == "down" && !m_controlRodo)
		{
            RedoCurrentTest();
		}
		
		// Keeps the tips box in the top-left corner of the active column's TransparentDown: for
		// example, stage 0 uses the ones column and stage 1 the tens column.
		if(m_clickNum == 0)
		{
			m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2f + m_tips.GetComponent<Renderer>().bounds.size.x/2f,m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2f - m_tips.GetComponent<Renderer>().bounds.size.y/2f);
		}
		if(m_clickNum == 1)
		{
			m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2f + m_tips.GetComponent<Renderer>().bounds.size.x/2f,m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2f - m_tips.GetComponent<Renderer>().bounds.size.y/2f);
		}
		if(m_clickNum == 2)
		{
			m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2f + m_tips.GetComponent<Renderer>().bounds.size.x/2f,m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2f - m_tips.GetComponent<Renderer>().bounds.size.y/2f);
		}

		// Handles the Zero button, which answers 0 for the active column, and the tablet confirm
		// button.
		if(sender.name == "Zero" || sender == p_iOSConfirmButton)
		{
			if(eventString == "enter" && sender != p_iOSConfirmButton)
			{
				// On tablets, a previous number selection is still lit. Its flowers are switched
				// back off, from button count to n, with the same per-stage rules as the exit
				// handler below.
				if(m_clickObj && m_clickObj.name != "Zero")
				{
					int count = 1;
					
					if(m_clickComposeButton)
					{
						count = 11;
					}
					
					// Stage 0 toggles petal colours; stage 1 also hides the first ten flowers and
					// their FlowerBg once past 10; stage 2 restores the plain FlowerBind sprite
					// and hides the Nursery objects.
					for (int i = count; i <= int.Parse(m_clickObj.name); i++) 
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
								for(int j = 1; j <11; j++)
								{
									m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
									m_clickObj.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
								}
								m_ten.transform.Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
						}
						else
						{
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							
							if(i < 10)
							{
								if(m_clickObj.transform.parent.parent.Find("Nursery1"))
								{
									m_clickObj.transform.parent.parent.Find("Nursery1").gameObject.SetActive(false);
								}
							}
							
							if(i < 20)
							{
								if(m_hundred.transform.Find("Nursery2").gameObject.activeSelf)
								{
									m_hundred.transform.Find("Nursery2").gameObject.SetActive(false);
								}
							}
						}
					}
					m_tips.SetActive(false);
				}
				
				// Lights Zero and shows 0 in the tips; on tablets Zero becomes the pending
				// selection that confirm will commit.
				sender.transform.Find("Enter").gameObject.SetActive(true);
				m_tips.SetActive(true);
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "0";

                if(ResourceManager.Instance.isTablet)
                {
                	ChangeiOSConfirmButton(true);
                	m_clickObj = sender;
                }
			}
			if(eventString == "exit" && !ResourceManager.Instance.isTablet)
			{				
				sender.transform.Find("Enter").gameObject.SetActive(false);
			}
			// Commits Zero on a mouse press, or on tablet confirm when Zero is the pending
			// selection.
			if(!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj.name == "Zero")
			{
				m_controlRodo = true;
				m_tips.SetActive(false);
				
				// On tablets the confirm button is the sender, so the pending selection takes its
				// place and is cleared.
				if(ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(false);
					sender = m_clickObj;
					m_clickObj = null;
				}
				
				// Reached only when the committing sender is not Zero; that object is hidden and
				// compose mode turns on, so the next highlights count from 11.
				if(sender.name != "Zero")
				{
					sender.transform.Find("Enter").gameObject.SetActive(false);
					
					sender.SetActive(false);
					
					m_clickComposeButton = true;
				}
				else if(sender.name == "Zero")
				{
					// Answering 0 advances the stage with an empty m_clickFlowerArray. The
					// collider and mouse-action components are removed so this Zero cannot fire
					// again.
					m_clickNum++;
					Destroy(sender.GetComponent<BoxCollider2D>());
					Destroy(sender.GetComponent<OnMouseAction>());
					
					// Hides the answered column's flowers and Zero. At this point stage 1 means
					// the ones column was just answered.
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
					
					StartCoroutine(MoveAddendNum());
				}
			}
		}
		
		// Past this point only the flower buttons named "1".."20" (or the tablet confirm)
		// continue; any other sender, including Zero on desktop, returns here.
		if(!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
		{
			bool isFlowerButton = false;
			
			for(int i = 1;i <= 20; i++)
			{
				if(i.ToString() == sender.name)
				{
					isFlowerButton = true;
				}
			}
			
			if(!isFlowerButton)
			{
				return;
			}
		}
		
		// Highlights flowers 1..n on hover; on tablets a press on a flower does the same and makes
		// it the pending selection.
		if(eventString == "enter" && (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton) || eventString == "down" && ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton)
		{
			int count = 1;
			
			if(m_clickComposeButton)
			{
				count = 11;
			}
			
			// On tablets the previous pending selection is undone first, so switching from 7 to 4
			// does not leave 5..7 lit.
			if(m_clickObj)
			{
				if(m_clickObj.name == "Zero")
				{
					m_clickObj.transform.Find("Enter").gameObject.SetActive(false);
					m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "0";
				}
				else
				{
					for (int i = count; i <= int.Parse(m_clickObj.name); i++) 
					{
						if(m_clickNum == 0)
						{
							sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else if(m_clickNum == 1)
						{
							sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							if(i > 10)
							{
								for(int j = 1; j <11; j++)
								{
									m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
									sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
								}
								m_ten.transform.Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
						}
						else
						{
							sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							
							if(i < 10)
							{
								if(sender.transform.parent.parent.Find("Nursery1"))
								{
									sender.transform.parent.parent.Find("Nursery1").gameObject.SetActive(false);
								}
							}
							
							if(i < 20)
							{
								if(sender.transform.parent.parent.Find("Nursery2"))
								{
									sender.transform.parent.parent.Find("Nursery2").gameObject.SetActive(false);
								}
							}
						}
					}
				}
			}
			
			// In compose mode the range starts at 11, so hovering 13 lights 11..13 on top of the
			// earlier ten.
			for (int i = count; i <= int.Parse(sender.name); i++) 
			{
				if(m_clickNum == 0)
				{
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
				}
				else if(m_clickNum == 1)
				{
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					// Past ten in the tens column, the first ten flowers are hidden (sorting order
					// -1), and FlowerBg in the problem colour appears in their place.
					if(i > 10)
					{
						for(int j = 1; j <11; j++)
						{
							m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = -1;
							sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						m_ten.transform.Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(true);
					}
				}
				else
				{
					// Hundreds show the coloured FlowerBind sprite. Nursery1 appears when the
					// range reaches 10 and Nursery2 when it reaches 20.
					sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
					
					if(i == 10)
					{
						if(sender.transform.parent.parent.Find("Nursery1"))
						{
							sender.transform.parent.parent.Find("Nursery1").gameObject.SetActive(true);
						}
					}
					
					if(i == 20)
					{
						if(sender.transform.parent.parent.Find("Nursery2"))
						{
							sender.transform.parent.parent.Find("Nursery2").gameObject.SetActive(true);
						}
					}
				}
			}
			
			m_tips.SetActive(true);
			// In compose mode the tips show the count within the second ten: 13 shows 3, and 20
			// shows 10 rather than 0.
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


			if(ResourceManager.Instance.isTablet)
			{
				m_clickObj = sender;
				ChangeiOSConfirmButton(true);
			}
		}
		// Desktop only: leaving a button undoes exactly the range the enter branch lit.
		if(eventString == "exit" && !ResourceManager.Instance.isTablet)
		{
			int count = 1;
			
			if(m_clickComposeButton)
			{
				count = 11;
			}
			
			for (int i = count; i <= int.Parse(sender.name); i++) 
			{
				if(m_clickNum == 0)
				{
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
				}
				else if(m_clickNum == 1)
				{
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
					if(i > 10)
					{
						for(int j = 1; j <11; j++)
						{
							m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
							sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						m_ten.transform.Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
					}
				}
				else
				{
					sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
					
					if(i < 10)
					{
						if(sender.transform.parent.parent.Find("Nursery1"))
						{
							sender.transform.parent.parent.Find("Nursery1").gameObject.SetActive(false);
						}
					}
					
					if(i < 20)
					{
						if(sender.transform.parent.Find("Nursery2"))
						{
							sender.transform.parent.parent.Find("Nursery2").gameObject.SetActive(false);
						}
					}
				}
			}
			
			m_tips.SetActive(false);
		}

		// Commits a flower answer on a desktop press, or on tablet confirm when the pending
		// selection is a number.
		if(eventString == "down" && !ResourceManager.Instance.isTablet || eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj && m_clickObj.name != "Zero")
		{
			m_controlRodo = true;
			
			if(ResourceManager.Instance.isTablet)
			{
				sender = m_clickObj;
				m_clickObj = null;
				ChangeiOSConfirmButton(false);
			}
			
			m_tips.SetActive(false);
			
			m_clickNum++;
			
			// The column's Zero button is hidden once a number is committed.
			sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);
			
			// Addition keeps buttons 1..n (or 11..n in compose mode) as answer slots and destroys
			// the rest. Unity defers Destroy to the end of the frame, so the later Find calls in
			// this method still see those objects.
			if(m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 != 0)
			{
				if(m_clickComposeButton)
				{
					for(int i = 11; i <= 20; i++)
					{
						if(i > int.Parse(sender.name))
						{
							Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
						}
						else
						{
							// The kept slots lose their input components so they no longer react,
							// but stay as targets for the flying copies.
							Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
							
							if(!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
							{
								Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
							}
							else
							{
								Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
							}
							
							// Slots are appended in button order; the judge steps pair the k-th
							// flying copy with the k-th slot.
							m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
						}
					}
				}
				else
				{
					for(int i = 1; i <= 20; i++)
					{
						if(i > int.Parse(sender.name))
						{
							Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
						}
						else
						{
							Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
							
							if(!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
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
			}
			else if(m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 == 0)
			{
				// Subtraction offers only buttons 1..9, because every column difference from the
				// generator is at most 5.
				for(int i = 1; i < 10; i++)
				{
					if(i > int.Parse(sender.name))
					{
						Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
					}
					else
					{
						Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
						
						if(!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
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
			
			// Empties the kept slots so the animation can fill them: stages 1–2 hide the colour
			// child, and stage 3 (hundreds) restores the plain sprite.
			for(int i = 0; i < m_clickFlowerArray.Count; i++)
			{
				if(m_clickNum <= 2)
				{
					m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
				}
				else
				{
					m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
				}
			}
			
			// A tens answer above 10 hides the first ten flowers and FlowerBg again after the
			// highlight loop showed them.
			if(m_clickFlowerArray.Count > 10 && m_clickNum == 2)
			{
				for(int i = 1; i <11; i++)
				{
					m_ten.transform.Find("Flower").Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
				}
				m_ten.transform.Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
			}
			
			StartCoroutine(MoveAddendNum());
		}
	}

    /// <summary>
    /// Clears the result flag before rebuilding, so a redo never carries an earlier correct result.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;

        NewTest();
    }
	
	/// <summary>
	/// Rebuilds the current problem without advancing m_currentTest; Finish is what moves to the
	/// next index. Destroying both parents removes every per-test object, and the lists are cleared
	/// so they hold no destroyed references.
	/// </summary>
	protected override void NewTest()
	{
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
		
		m_controlRodo = false;
		
		BuildSectionUI();
		
		// Input is unblocked only after the new scene exists, so a click cannot reach half-built
		// objects.
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Moves the middle beacon horizontally to an error item before the base failure handling. It
	/// starts at the first item's x and takes a later item's x whenever that item lies left of the
	/// item just before it in the list.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		Vector3 tempPlayerPosition = p_beaconMiddle.transform.position;
		
		for(int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			if(i == 0)
			{
				tempPlayerPosition.x = m_errorFlowerArray[i].transform.position.x;
			}
			else
			{
				if(m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i-1].transform.position.x)
				{
					tempPlayerPosition.x = m_errorFlowerArray[i].transform.position.x;
				}
			}
		}
		
		p_beaconMiddle.transform.position = tempPlayerPosition;
		
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Ends a problem. On success m_currentTest advances and the progress passed on is
	/// m_currentTest/7; for example, after the first correct problem it is 1/7 ≈ 0.143, and after
	/// the seventh it is 1.
	/// </summary>
	private void Finish()
	{
		p_player.transform.position = new Vector3(-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0f);
		
		if(m_currentTestIsCorrect)
		{
			++m_currentTest;
			
			float progressToAdd = (float)m_currentTest/(float)m_maxTest;
			
			base.UpdatePlayerOnSuccess();
			
			base.UpdateStatusBarOnSuccess(progressToAdd);
		}
		else
		{
			UpdatePlayerOnFailure();
			
			base.UpdateStatusBarOnFailure();
		}	
	}
	
	/// <summary>
	/// Checks the ones answer after both ones operands have been shown. In addition, clones of all
	/// ones items fly into the clicked slots and the counts decide the outcome; in subtraction, the
	/// sign animation leads to MoveOnePetals.
	/// </summary>
	private void ClickOneJudge()
	{
		m_isDrawLine = false;
		
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		
		if(m_augendOneNum)
		{
			Destroy(m_augendOneNum);
		}
		
		if(m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 != 0)
		{
			// The originals stay as faded placeholders (alpha 0.4, own sprite hidden) while clones
			// do the moving; the clones are parented to m_removeParent so NewTest removes them.
			for(int i = 0; i < m_addendOneArray.Count; i++)
			{
				m_addendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
				m_moveFlowerArray.Add(Instantiate(m_addendOneArray[i]));
				m_addendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.4f);
				
				m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
			}
			
			for(int i = 0; i < m_augendOneArray.Count; i++)
			{
				m_augendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
				m_moveFlowerArray.Add(Instantiate(m_augendOneArray[i]));
				m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.4f);
				
				m_moveFlowerArray[m_moveFlowerArray.Count-1].transform.SetParent(m_removeParent.transform);
			}
			
			// Expected value = 10 per extra item in the tens list beyond its digit, plus the slots
			// clicked. With no extra item and 7 clicked against 3+4 = 7 clones, no branch below
			// fires a mistake; with 6 clicked, this too-few branch runs.
			if((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
			{
				m_currentTestIsCorrect = false;
				// Fills the clicked slots in order and sends the clones with no slot to the error
				// list; for example, 7 clones and 6 slots leave clone 6 as the error.
				for(int i = 0; i < m_moveFlowerArray.Count; i++)
				{
					if(i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count)
					{
						// With one extra tens item, the first ten clones fly onto that item; the
						// rest fill the clicked slots from index i - 10.
						if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1 && i < 10)
						{
							iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f));
							iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y",m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
							
							iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
						}
						else if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
						{
							if(i < m_clickFlowerArray.Count)
							{
								iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,"y",m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
								iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,"y",m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
								
								iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
							}
							else
							{
								m_errorFlowerArray.Add(m_moveFlowerArray[i]);
							}
						}
						else
						{
							iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y",m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
							iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,"y",m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
							
							iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
						}
					}
					else
					{
						m_errorFlowerArray.Add(m_moveFlowerArray[i]);
					}
				}
				
				// iTween with only a time acts as a timer: no target coordinates are given, so
				// MoveErrorObject is called by name after 1 second. Renaming that method breaks
				// the call without a compile error.
				iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
						
			}
			else if((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
			{
				// Too many slots clicked: clones fill as many slots as there are clones, and the
				// empty clicked slots become errors.
				m_currentTestIsCorrect = false;
				for(int i = 0; i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count; i++)
				{
					if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
					{
						
						// With an extra tens item but fewer than ten clones, the extra tens item
						// itself is the first error, since the ones never reached ten.
						if(m_moveFlowerArray.Count < 10)
						{
							if(i == 0)
							{
								m_errorFlowerArray.Add(m_addendTenArray[m_addendTenArray.Count - 1]);
							}
							
							if(i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
							{
								iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y",m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
								iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,"y",m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
								
								iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
							}
							else if(i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
							{
								iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f));
								iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y",m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
								
								iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
								
								m_errorFlowerArray.Add(m_moveFlowerArray[i]);
							}
							else if(i < m_clickFlowerArray.Count)
							{
								m_errorFlowerArray.Add(m_clickFlowerArray[i]);
							}
						}
						else
						{
							if(i < m_moveFlowerArray.Count)
							{
								if(i < 10)
								{
									iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f));
									iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y",m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
									
									iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
								}
								else
								{
									iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,"y",m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
									iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,"y",m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
									
									iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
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
						if(i < m_moveFlowerArray.Count)
						{
							iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y",m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
							iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,"y",m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
							
							iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
						}
						else
						{
							m_errorFlowerArray.Add(m_clickFlowerArray[i]);
						}
					}
				}
				iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}
			else
			{
				// Counts match. Each clone takes the position, scale and rotation of its slot.
				m_currentTestIsCorrect = true;
				for(int i = 0; i < m_moveFlowerArray.Count; i++)
				{
					// With a carry, the first ten clones gather on the extra tens item at scale
					// 0.35, turned i × -36 degrees, so ten petals span a full 360-degree ring.
					if(i < 10 && m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
					{
						iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", 0.35f,"y",0.35f, "easeType", "linear", "time", 0.5f));
						
						iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", i * (-36), "easeType", "linear", "time", 0.5f));
					}
					else if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
					{
						iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,"y",m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,"y",m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
						
						iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
					}
					else
					{
						iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y",m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,"y",m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
						
						iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
					}
				}

				// The next column opens only through this scheduled ShowFlowerButton call, and it
				// is scheduled only when fewer than ten slots were clicked.
				if(m_clickFlowerArray.Count < 10)
				{
					iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
				}
			}
		}
		else if(m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 == 0)
		{
			// Subtraction slides the sign's BlueSub child onto the ones column; MoveOnePetals runs
			// when it arrives.
			iTween.MoveTo(m_subSign.transform.Find("BlueSub").gameObject,iTween.Hash("x", m_one.transform.Find("TransparentUp").position.x ,"y",m_one.transform.Find("TransparentUp").position.y/2f,"easeType", "linear", "time", 0.5f, "oncomplete", "MoveOnePetals", "onCompleteTarget", gameObject));
		}
	}
	
	/// <summary>
	/// Same check as ClickOneJudge, one column up. Tens clones fill the clicked slots, and with one
	/// extra hundreds item the first ten clones fly to its named pos1..pos10 children.
	/// </summary>
	private void ClickTenJudge()
	{
		m_isDrawLine = false;
		
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		
		if(m_augendTenNum)
		{
			Destroy(m_augendTenNum);
		}
		 
		if(m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 != 0)
		{
			for(int i = 0; i < m_addendTenArray.Count; i++)
			{
				m_addendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
				m_moveFlowerArray.Add(Instantiate(m_addendTenArray[i]));
				m_addendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.4f);
				
				m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
			}
			
			for(int i = 0; i < m_augendTenArray.Count; i++)
			{
				m_augendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
				m_moveFlowerArray.Add(Instantiate(m_augendTenArray[i]));
				m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.4f);
				
				m_moveFlowerArray[m_moveFlowerArray.Count-1].transform.SetParent(m_removeParent.transform);
			}
			
			// Expected value = 10 per extra hundreds item beyond its digit, plus the tens slots
			// clicked; for example, 1 extra and 3 clicked against 13 clones is a match.
			if((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
			{
				m_currentTestIsCorrect = false;
				for(int i = 0; i < m_moveFlowerArray.Count; i++)
				{
					if(i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count)
					{
						if(m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1 && i < 10)
						{
							// Each of the first ten clones goes to its own child pos(i+1) on the
							// extra hundreds item and shrinks to 0.15, so that item needs children
							// pos1 through pos10.
							iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
							iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", 0.15f,"y",0.15f, "easeType", "linear", "time", 0.5f));
							
							// Clones turn to 90 degrees minus the slot's local z, which lines the
							// Flower items up with the slot orientation.
							iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", 90f - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
						}
						else if(m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
						{
							iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,"y",m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
							iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,"y",m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
							
							iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", 90f - m_clickFlowerArray[i - 10].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
						}
						else
						{
							iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y",m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
							iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,"y",m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
							
							iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", 90f - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
						}
					}
					else
					{
						m_errorFlowerArray.Add(m_moveFlowerArray[i]);
					}
				}
				iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
						
			}
			else if((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
			{
				// Too many tens slots clicked: the surplus slots, or the extra hundreds item when
				// fewer than ten clones exist, become errors.
				m_currentTestIsCorrect = false;
				for(int i = 0; i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count; i++)
				{
					if(m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
					{
						
						if(m_moveFlowerArray.Count < 10)
						{
							if(i == 0)
							{
								m_errorFlowerArray.Add(m_addendHundredArray[m_addendHundredArray.Count - 1]);
							}
							
							if(i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
							{
								iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y",m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
								iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,"y",m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
								
								iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", 90f - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
							}
							else if(i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
							{
								iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
								iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", 0.15f,"y",0.15f, "easeType", "linear", "time", 0.5f));
								
								iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", 90f - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
								
								m_errorFlowerArray.Add(m_moveFlowerArray[i]);
							}
							else if(i < m_clickFlowerArray.Count)
							{
								m_errorFlowerArray.Add(m_clickFlowerArray[i]);
							}
						}
						else
						{
							if(i < m_moveFlowerArray.Count)
							{
								if(i < 10)
								{
									iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
									iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", 0.15f,"y",0.15f, "easeType", "linear", "time", 0.5f));
									
									iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", 90f - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
								}
								else
								{
									iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,"y",m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
									iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,"y",m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
									
									iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", 90f - m_clickFlowerArray[i - 10].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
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
						if(i < m_moveFlowerArray.Count)
						{
							iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y",m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
							iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,"y",m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
							
							iTween.RotateTo(m_moveFlowerArray[i],iTween.Hash("z", 90f - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
						}
						else
						{
							m_errorFlowerArray.Add(m_clickFlowerArray[i]);
						}
					}
				}
				iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}
			else
			{
				// Counts match. The first ten clones fill the pos children of the extra hundreds
				// item if there is one; the others fill the slots.
				m_currentTestIsCorrect = true;
				for(int i = 0; i < m_moveFlowerArray.Count; i++)
				{
					if(i < 10 && m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
					{
						iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", 0.15f,"y",0.15f, "easeType", "linear", "time", 0.5f));
					}
					else if(m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
					{
						iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,"y",m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,"y",m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
					}
					else
					{
						iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y",m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,"y",m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
					}
				}
				if(m_clickFlowerArray.Count < 10)
				{
					iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
				}
			}
		}
		else if(m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 == 0)
		{
			// Subtraction slides BlueTenSub onto the tens column, then runs MoveTenPetals.
			iTween.MoveTo(m_subSign.transform.Find("BlueTenSub").gameObject,iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x,"y",m_ten.transform.Find("TransparentUp").position.y/2f,"easeType", "linear", "time", 0.5f, "oncomplete", "MoveTenPetals", "onCompleteTarget", gameObject));
		}
	}
	
	/// <summary>
	/// Checks the hundreds answer; there is no carry out of this column, so the clone count is
	/// compared directly with the number of clicked slots.
	/// </summary>
	private void ClickHundredJudge()
	{
		m_isDrawLine = false;
		
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		
		if(m_augendHundredNum)
		{
			Destroy(m_augendHundredNum);
		}
		
		if(m_currentLevel == 0 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 == 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 != 0)
		{
			for(int i = 0; i < m_addendHundredArray.Count; i++)
			{
				m_addendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
				m_moveFlowerArray.Add(Instantiate(m_addendHundredArray[i]));
				m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.4f);
				
				m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
			}
			
			for(int i = 0; i < m_augendHundredArray.Count; i++)
			{
				m_augendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
				m_moveFlowerArray.Add(Instantiate(m_augendHundredArray[i]));
				m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.4f);
				
				m_moveFlowerArray[m_moveFlowerArray.Count-1].transform.SetParent(m_removeParent.transform);
			}
			
			// Too few slots: filled slots and their clones are tidied by MoveMoreClick, and the
			// unplaced clones stay in the error list.
			if(m_clickFlowerArray.Count < m_moveFlowerArray.Count)
			{
				m_currentTestIsCorrect = false;
				for(int i = 0; i < m_moveFlowerArray.Count; i++)
				{
					if(i < m_clickFlowerArray.Count)
					{
						iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y",m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,"y",m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
					}
					else
					{
						m_errorFlowerArray.Add(m_moveFlowerArray[i]);
					}
				}
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveMoreClick", "onCompleteTarget", gameObject));
						
			}
			else if(m_clickFlowerArray.Count > m_moveFlowerArray.Count)
			{
				// Too many slots: MoveLessClick clears the used slots, and the empty clicked slots
				// stay as errors.
				m_currentTestIsCorrect = false;
				for(int i = 0; i < m_clickFlowerArray.Count; i++)
				{
					if(i < m_moveFlowerArray.Count)
					{
						iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y",m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,"y",m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
					}
					else
					{
						m_errorFlowerArray.Add(m_clickFlowerArray[i]);
					}
				}
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveLessClick", "onCompleteTarget", gameObject));
			}
			else
			{
				// Counts match: every clone lands on its slot. With fewer than ten slots
				// ShowFlowerButton then ends the problem through its stage-3 branch.
				m_currentTestIsCorrect = true;
				for(int i = 0; i < m_moveFlowerArray.Count; i++)
				{
					iTween.MoveTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y",m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_moveFlowerArray[i],iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,"y",m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
				}
				if(m_clickFlowerArray.Count < 10)
				{
					iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
				}
			}
		}
		else if(m_currentLevel == 1 || m_currentLevel == 2 && m_tempRandom[m_currentTest] % 2 != 0 || m_currentLevel == 3 && m_tempRandom[m_currentTest] % 2 == 0)
		{
			// Subtraction slides BlueHundredSub onto the hundreds column, then runs
			// MoveHundredPetals.
			iTween.MoveTo(m_subSign.transform.Find("BlueHundredSub").gameObject,iTween.Hash("x", m_hundred.transform.Find("TransparentUp").position.x,"y",m_hundred.transform.Find("TransparentUp").position.y/2f,"easeType", "linear", "time", 0.5f, "oncomplete", "MoveHundredPetals", "onCompleteTarget", gameObject));
		}
	}
	
	/// <summary>
	/// Coroutine started on each commit. It moves the top operand's label above the column just
	/// answered, spreads that column's items into a grid with guide lines to the label, and after
	/// 0.75 s calls MoveAugendNum. Without items for the stage, it goes straight on.
	/// </summary>
	private IEnumerator MoveAddendNum()
	{
		m_startPos.Clear();
		
		// Stage 1 means the ones answer was just committed, so the ones operands are shown now.
		if(m_clickNum == 1 && m_addendOneArray.Count > 0)
		{
			if(m_addendOne[m_currentTest] != 0)
			{
				m_addendOneNum.GetComponent<TextMesh>().color = Color.blue;
				iTween.MoveTo(m_addendOneNum,iTween.Hash("x", m_one.transform.position.x + 0.5f,"y",m_one.transform.Find("TransparentUp").position.y + m_oY / 2f + 0.5f,"easeType", "linear", "time", 0.5f));
				
				yield return new WaitForSeconds(0.5f);

				// Grid of five per row: row i/5, column i%5, stepping oX/6 across and oY/8 down.
				// For example, item 7 lands in row 1, column 2.
				for(int i = 0; i < m_addendOneArray.Count;i++)
				{
					float pY = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY/2f - (m_oY/2f/2f/2f) - (m_oY/2f/2f/2f) * (i/5) - m_addendOneArray[i].GetComponent<Renderer>().bounds.size.y/2f;
					float pX = m_one.transform.Find("TransparentUp").position.x - m_oX/2f + (m_oX/2f/2f/1.5f) * (i%5) + m_addendOneArray[i].GetComponent<Renderer>().bounds.size.x/2f;
					
					iTween.MoveTo(m_addendOneArray[i],iTween.Hash("x", pX,"y", pY, "easeType", "linear", "time", 0.5f));
					
					m_startPos.Add(m_addendOneArray[i]);
				}
				
				// From here Update draws a line from each item to the label while they move.
				m_endPos = m_addendOneNum;
				
				m_isDrawLine = true;
				
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
			}
			else
			{
				// A 0.05 s timer keeps the step asynchronous, like the other path.
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.05f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
			}
		}
		else if(m_clickNum == 2 && m_addendTenArray.Count > 0)
		{
			// Stage 2: the tens operands.
			if(m_addendTen[m_currentTest] != 0)
			{
				if(int.Parse(m_addendTenNum.GetComponent<TextMesh>().text) > 0)
				{
					m_addendTenNum.GetComponent<TextMesh>().color = Color.blue;
					iTween.MoveTo(m_addendTenNum,iTween.Hash("x", m_ten.transform.position.x + 0.5f ,"y",m_ten.transform.Find("TransparentUp").position.y + m_tY / 2f + 0.5f,"easeType", "linear", "time", 0.5f));
					
					// When the list holds more items than the label shows, the last one is the
					// extra tens item; it is destroyed and dropped before the grid is laid out.
					// For example, label 3 and 4 items leaves 3.
					if(m_addendTenArray.Count > int.Parse(m_addendTenNum.GetComponent<TextMesh>().text))
					{
						Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
						m_addendTenArray.Remove(m_addendTenArray[m_addendTenArray.Count - 1]);
					}
					
					yield return new WaitForSeconds(0.5f);
					
					for(int i = 0; i < m_addendTenArray.Count; i++)
					{
						float pY = 0;
						float pX = 0;


						// Grid width follows the item count: fewer than 10 gives 3 per row, up to
						// 16 gives 4, and more gives 5. For example, 12 items form three rows of
						// four.
						if(m_addendTenArray.Count < 10)
						{
							pY = (m_ten.transform.Find("TransparentUp").position.y + m_tY / 2f) - (m_tY/2f/3/2f + 0.15f) - (m_tY/2f/3 - 0.15f) * (i/3);
							pX = (m_ten.transform.Find("TransparentUp").position.x - m_tX/2f) + (m_tX/3/2f + 0.15f) + (m_tX/3 - 0.15f) * (i%3);
						}
						else if(m_addendTenArray.Count <= 16)
						{
							pY = (m_ten.transform.Find("TransparentUp").position.y + m_tY / 2f) - (m_tY/2f/4/2f + 0.15f) - (m_tY/2f/4 - 0.15f) * (i/4);
							pX = (m_ten.transform.Find("TransparentUp").position.x - m_tX/2f) + (m_tX/4/2f + 0.15f) + (m_tX/4 - 0.15f) * (i%4);
						}
						else
						{
							pY = (m_ten.transform.Find("TransparentUp").position.y + m_tY / 2f) - (m_tY/2f/5/2f + 0.15f) - (m_tY/2f/5 - 0.15f) * (i/5);
							pX = (m_ten.transform.Find("TransparentUp").position.x - m_tX/2f) + (m_tX/5/2f + 0.15f) + (m_tX/5 - 0.15f) * (i%5);
						}

						iTween.MoveTo(m_addendTenArray[i],iTween.Hash("x", pX,"y",pY, "easeType", "linear", "time", 0.5f));
						
						m_startPos.Add(m_addendTenArray[i]);
					}
					
					m_endPos = m_addendTenNum;
					
					m_isDrawLine = true;
					
					iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
				}
				else
				{
					// A label reading 0 plays the circle animation instead of spreading items: its
					// children 0..5 appear 0.1 s apart, and the label fades out.
					m_addendTenNum.GetComponent<TextMesh>().color = Color.blue;
					iTween.MoveTo(m_addendTenNum,iTween.Hash("x", m_ten.transform.position.x + 0.2f ,"y",m_ten.transform.Find("TransparentUp").position.y + m_tY / 2f + 0.5f,"easeType", "linear", "time", 0.5f));
					
					yield return new WaitForSeconds(0.5f);
					
					m_OneFlowerToZero = Instantiate(m_OneFlowerToZeroPrefab);
					m_OneFlowerToZero.transform.position = new Vector3(m_ten.transform.position.x,m_ten.transform.Find("TransparentUp").position.y + m_tY / 2f - 0.5f,0f);
					
					for(int i = 0;i < 6; i++)
					{
						m_OneFlowerToZero.transform.Find(i.ToString()).gameObject.SetActive(true);
						yield return new WaitForSeconds(0.1f);
					}
					
					// MoveAugendNum here is triggered by the label fade finishing, not by a timer.
					iTween.ColorTo(m_addendTenNum,iTween.Hash("a",0, "time", 0.5f, "easeType", "linear","oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
					
					yield return new WaitForSeconds(0.3f);
					
					Destroy(m_OneFlowerToZero);
					
					// The only remaining item is removed and the list emptied, so later stages see
					// no tens items.
					Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
					
					m_addendTenArray.Clear();
				}
			}
			else
			{
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.05f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
			}
		}
		else if(m_clickNum == 3 && m_addendHundredArray.Count > 0)
		{
			// Stage 3: hundreds use a fixed three-per-row grid, lifted 0.2 like their start
			// position.
			if(int.Parse(m_addendHundredNum.GetComponent<TextMesh>().text) > 0)
			{
				m_addendHundredNum.GetComponent<TextMesh>().color = Color.blue;
				iTween.MoveTo(m_addendHundredNum,iTween.Hash("x", m_hundred.transform.position.x + 0.5f ,"y",m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2f + 0.5f,"easeType", "linear", "time", 0.5f));

				yield return new WaitForSeconds(0.5f);
				
				for(int i = 0; i < m_addendHundredArray.Count; i++)
				{
					float pY = (m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2f) - (m_hY/2f/3/2f + 0.15f) - (m_hY/2f/3 - 0.15f) * (i/3);
					float pX = (m_hundred.transform.Find("TransparentUp").position.x - m_hX/2f) + (m_hX/3/2f + 0.15f) + (m_hX/3 - 0.15f) * (i%3);
					
					iTween.MoveTo(m_addendHundredArray[i],iTween.Hash("x", pX,"y",pY + 0.2f, "easeType", "linear", "time", 0.5f));
					
					m_startPos.Add(m_addendHundredArray[i]);
				}

				m_endPos = m_addendHundredNum;
				
				m_isDrawLine = true;
				
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
			}
			else
			{
				// Same zero-label path for hundreds; it is positioned with the tens height m_tY.
				m_addendHundredNum.GetComponent<TextMesh>().color = Color.blue;
				iTween.MoveTo(m_addendHundredNum,iTween.Hash("x", m_hundred.transform.position.x + 0.2f ,"y",m_hundred.transform.Find("TransparentUp").position.y + m_tY / 2f + 0.5f,"easeType", "linear", "time", 0.5f));
				
				yield return new WaitForSeconds(0.5f);
				
				m_OneFlowerToZero = Instantiate(m_OneFlowerToZeroPrefab);
				m_OneFlowerToZero.transform.position = new Vector3(m_hundred.transform.position.x,m_hundred.transform.Find("TransparentUp").position.y + m_tY / 2f - 0.5f,0f);
				
				for(int i = 0;i < 6; i++)
				{
					m_OneFlowerToZero.transform.Find(i.ToString()).gameObject.SetActive(true);
					yield return new WaitForSeconds(0.1f);
				}

				iTween.ColorTo(m_addendHundredNum,iTween.Hash("a",0, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));

				yield return new WaitForSeconds(0.3f);
				
				Destroy(m_OneFlowerToZero);
				
				Destroy(m_addendHundredArray[m_addendHundredArray.Count - 1]);
				
				m_addendHundredArray.Clear();
			}
		}
		else
		{
			// No items for this stage; the bottom operand step runs directly.
			StartCoroutine(MoveAugendNum());
		}
	}
	
	/// <summary>
	/// Coroutine that removes the top label for the current stage, shrinks a crowded tens grid, and
	/// then spreads the bottom operand's items for that stage with guide lines to its label. After
	/// 0.75 s it calls the matching Click…Judge, or calls it at once when the bottom digit is 0.
	/// </summary>
	private IEnumerator MoveAugendNum()
	{
		// Lines from the top operand are destroyed before new start points are collected.
		m_isDrawLine = false;
		
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		
		m_startPos.Clear();
		
		if(m_clickNum == 1 && m_addendOneNum)
		{
			Destroy(m_addendOneNum);
		}
		if(m_clickNum == 2 && m_addendTenNum)
		{
			Destroy(m_addendTenNum);
		}
		if(m_clickNum == 3 && m_addendHundredNum)
		{
			Destroy(m_addendHundredNum);
		}
		
		// Shrinks the tens items so a four- or five-per-row grid fits: 0.25 for 10..16 items
		// during the tens stage, and 0.2 above 16, which is checked at any stage.
		if(m_addendTenArray.Count >= 10 && m_addendTenArray.Count <= 16 && m_clickNum == 2)
		{
			for(int j = 0; j < m_addendTenArray.Count; j++)
			{
				m_addendTenArray[j].transform.localScale = new Vector3(0.25f,0.25f,0f);
			}
			
			yield return new WaitForSeconds(0.5f);
		}
		else if(m_addendTenArray.Count > 16)
		{
			for(int j = 0; j < m_addendTenArray.Count; j++)
			{
				m_addendTenArray[j].transform.localScale = new Vector3(0.2f,0.2f,0f);
			}
			
			yield return new WaitForSeconds(0.5f);
		}
		
		// Bottom ones start at the centre of TransparentUp rather than its top, so they form a
		// second grid under the first.
		if(m_clickNum == 1 && m_augendOneArray.Count > 0)
		{
			m_augendOneNum.GetComponent<TextMesh>().color = Color.blue;
			iTween.MoveTo(m_augendOneNum,iTween.Hash("x", m_one.transform.position.x + 0.5f,"y",m_one.transform.Find("TransparentUp").position.y + 0.5f,"easeType", "linear", "time", 0.5f));
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_augendOneArray.Count; i++)
			{
				float pY = m_one.transform.Find("TransparentUp").position.y + 0.3f - (m_oY/2f/2f/2f) - (m_oY/2f/2f/2f) * (i/5) - m_augendOneArray[i].GetComponent<Renderer>().bounds.size.y/2f;
				float pX = m_one.transform.Find("TransparentUp").position.x - m_oX/2f + (m_oX/2f/2f/1.5f) * (i%5) + m_augendOneArray[i].GetComponent<Renderer>().bounds.size.x/2f;

				iTween.MoveTo(m_augendOneArray[i],iTween.Hash("x", pX,"y",pY, "easeType", "linear", "time", 0.5f));
				
				m_startPos.Add(m_augendOneArray[i]);
			}

			m_endPos = m_augendOneNum;
			
			m_isDrawLine = true;
			
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "ClickOneJudge", "onCompleteTarget", gameObject));
		}
		else if(m_clickNum == 2 && m_augendTenArray.Count > 0)
		{

			m_augendTenNum.GetComponent<TextMesh>().color = Color.blue;
			iTween.MoveTo(m_augendTenNum,iTween.Hash("x", m_ten.transform.position.x + 0.5f,"y",m_ten.transform.Find("TransparentUp").position.y + 0.5f,"easeType", "linear", "time", 0.5f));
			
			yield return new WaitForSeconds(0.5f);
	
			for(int i = 0; i < m_augendTenArray.Count; i++)
			{
				float pY = 0f;
				float pX = 0f;

				// The bottom tens use the same columns per row as the top tens, chosen by the top
				// count, so both grids line up; on level 4 exactly 9 top items already switch to
				// four per row.
				if(m_addendTenArray.Count <= 9 && m_currentLevel < 4 || m_addendTenArray.Count < 9 && m_currentLevel == 4)
				{
					pY = (m_ten.transform.Find("TransparentUp").position.y) - (m_tY/2f/3/2f + 0.15f) - (m_tY/2f/3 - 0.15f) * (i/3);
					pX = (m_ten.transform.Find("TransparentUp").position.x - m_tX/2f) + (m_tX/3/2f + 0.15f) + (m_tX/3 - 0.15f) * (i%3);
				}
				else if(m_addendTenArray.Count <= 16)
				{
					pY = (m_ten.transform.Find("TransparentUp").position.y) - (m_tY/2f/4/2f + 0.15f) - (m_tY/2f/4 - 0.15f) * (i/4);
					pX = (m_ten.transform.Find("TransparentUp").position.x - m_tX/2f) + (m_tX/4/2f + 0.15f) + (m_tX/4 - 0.15f) * (i%4);
				}
				else
				{
					pY = (m_ten.transform.Find("TransparentUp").position.y) - (m_tY/2f/5/2f + 0.15f) - (m_tY/2f/5 - 0.15f) * (i/5);
					pX = (m_ten.transform.Find("TransparentUp").position.x - m_tX/2f) + (m_tX/5/2f + 0.15f) + (m_tX/5 - 0.15f) * (i%5);
				}
				
				iTween.MoveTo(m_augendTenArray[i],iTween.Hash("x", pX,"y",pY, "easeType", "linear", "time", 0.5f));
				
				m_startPos.Add(m_augendTenArray[i]);
			}
	
			m_endPos = m_augendTenNum;
			
			m_isDrawLine = true;
			
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "ClickTenJudge", "onCompleteTarget", gameObject));
		}
		else if(m_clickNum == 3 && m_augendHundredArray.Count > 0)
		{
			m_augendHundredNum.GetComponent<TextMesh>().color = Color.blue;
			iTween.MoveTo(m_augendHundredNum,iTween.Hash("x", m_hundred.transform.position.x + 0.5f,"y",m_hundred.transform.Find("TransparentUp").position.y + 0.5f,"easeType", "linear", "time", 0.5f));
			
			yield return new WaitForSeconds(0.5f);
	
			for(int i = 0; i < m_augendHundredArray.Count; i++)
			{
				// Bottom hundreds: three per row, starting at the column centre, 0.2 higher.
				float pY = (m_hundred.transform.Find("TransparentUp").position.y) - (m_hY/2f/3/2f + 0.15f) - (m_hY/2f/3 - 0.15f) * (i/3);
				float pX = (m_hundred.transform.Find("TransparentUp").position.x - m_hX/2f) + (m_hX/3/2f + 0.15f) + (m_hX/3 - 0.15f) * (i%3);
				
				iTween.MoveTo(m_augendHundredArray[i],iTween.Hash("x", pX,"y",pY + 0.2f, "easeType", "linear", "time", 0.5f));
				
				m_startPos.Add(m_augendHundredArray[i]);
			}
	
			m_endPos = m_augendHundredNum;
			
			m_isDrawLine = true;
			
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "ClickHundredJudge", "onCompleteTarget", gameObject));
		}
		else
		{
			// With no bottom items for this stage, the judge runs immediately, with no line step.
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
	
	/// <summary>
	/// Failure animation. It blocks input, lifts both parents to y 2.5, drops every error item to
	/// just above the walking path, raises the path to y -5.6, and calls Finish after 1 second.
	/// </summary>
	private void MoveErrorObject()
	{
		m_currentTestIsCorrect = false;
		
		// Stays set until NewTest, so no input can reach objects that are moving away.
		m_duringAnimation = true;
		
		iTween.MoveTo(m_fixedParent,iTween.Hash("y",2.5f,"easeType", "linear", "time", 0.5f));
		iTween.MoveTo(m_removeParent,iTween.Hash("y",2.5f,"easeType", "linear", "time", 0.5f));

		for(int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			// In the ones stage with fewer than two… three errors, error items named 1, 2, 11 or
			// 12 (clicked slots) land half their height higher, less 0.5; other items use the
			// plain path height.
			if(m_errorFlowerArray.Count < 3 && m_clickNum == 1)
			{
				if(m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")
				{
					iTween.MoveTo(m_errorFlowerArray[i],iTween.Hash("y",-6.5f + m_errorFlowerArray[i].GetComponent<Renderer>().bounds.size.y/2f + m_walkingPath.GetComponent<Renderer>().bounds.size.y - 0.5f,"easeType", "linear", "time", 0.5f));
				}
				else
				{
					if(m_addendTenArray.Count != 0)
					{
						iTween.MoveTo(m_errorFlowerArray[i],iTween.Hash("y",-6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y,"easeType", "linear", "time", 0.5f));
					}
					else
					{
						iTween.MoveTo(m_errorFlowerArray[i],iTween.Hash("y",-6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y + 0.5f,"easeType", "linear", "time", 0.5f));
					}
				}
			}
			else
			{
				// When the tens list is empty, error items land 0.5 higher than when it still
				// holds items.
				if(m_addendTenArray.Count != 0)
				{
					iTween.MoveTo(m_errorFlowerArray[i],iTween.Hash("y",-6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y,"easeType", "linear", "time", 0.5f));
				}
				else
				{
					iTween.MoveTo(m_errorFlowerArray[i],iTween.Hash("y",-6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y + 0.5f,"easeType", "linear", "time", 0.5f));
				}
			}
		}
		
		iTween.MoveTo(m_walkingPath,iTween.Hash("y",-5.6f,"easeType", "linear", "time", 0.5f));
		
		iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Too-few outcome for hundreds: it removes the clones that reached a slot (one per slot),
	/// shows the coloured sprite on those slots, then schedules the failure animation. Unplaced
	/// clones remain in m_errorFlowerArray.
	/// </summary>
	private void MoveMoreClick()
	{
		for(int i = 0; i < m_clickFlowerArray.Count; i++)
		{
			Destroy(m_moveFlowerArray[i]);
		}
		
		for(int i = 0; i < m_clickFlowerArray.Count; i++)
		{
			m_clickFlowerArray[i].GetComponent<SpriteRenderer> ().sprite =  m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sprite;
		}
		
		// Both lists are cleared so NewTest does not see stale entries; the error list keeps its
		// items for MoveErrorObject.
		m_moveFlowerArray.Clear();
		m_clickFlowerArray.Clear();
		
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Too-many outcome for hundreds: it removes every clone and colours one slot per clone, so the
	/// uncoloured surplus slots already queued as errors stand out.
	/// </summary>
	private void MoveLessClick()
	{
		for(int i = 0; i < m_moveFlowerArray.Count; i++)
		{
			Destroy(m_moveFlowerArray[i]);
		}
		
		for(int i = 0; i < m_moveFlowerArray.Count; i++)
		{
			m_clickFlowerArray[i].GetComponent<SpriteRenderer> ().sprite =  m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sprite;
		}
		
		m_moveFlowerArray.Clear();
		m_clickFlowerArray.Clear();
		
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Success for the current column. It turns the filled slots back to the problem colour,
	/// discards the clones and opens the next column; after the hundreds column it ends the
	/// problem. Compose mode is switched off so the next column counts from 1.
	/// </summary>
	private void ShowFlowerButton()
	{
		m_currentTestIsCorrect = true;
		
		m_clickComposeButton = false;
		
		for(int i = 0; i < m_moveFlowerArray.Count; i++)
		{
			Destroy(m_moveFlowerArray[i]);
		}
		
		for(int i = 0; i < m_clickFlowerArray.Count; i++)
		{
			// Stages 1–2 show the colour child again; stage 3 shows the coloured FlowerBind
			// sprite.
			if(m_clickNum <= 2)
			{
				m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}
			else
			{
				m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
			}
		}
		
		m_moveFlowerArray.Clear();
		m_clickFlowerArray.Clear();
		
		if(m_clickNum == 1)
		{
			// The ones answer is done: redo and navigation work again, and the tens column gets
			// its Up, Down, Zero and Flower children.
			m_controlRodo = false;
			
			// An extra tens item beyond the digit is made visible in colour, as it now holds the
			// carried ten.
			if(m_addendTenArray.Count > m_addendTen[m_currentTest])
			{
        m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
      }
			
			m_one.transform.Find("Up").gameObject.SetActive(false);
			m_one.transform.Find("Down").gameObject.SetActive(false);
			
			m_ten.transform.Find("Up").gameObject.SetActive(true);
			m_ten.transform.Find("Down").gameObject.SetActive(true);

			m_ten.transform.Find("Zero").gameObject.SetActive(true);
			m_ten.transform.Find("Flower").gameObject.SetActive(true);
		}
		else if(m_clickNum == 2)
		{
			// The tens answer is done: the carried hundreds item is shown, an extra tens item is
			// removed, and input moves to the hundreds column.
			m_controlRodo = false;
			
			if(m_addendHundredArray.Count > m_addendHundred[m_currentTest])
			{
        m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
      }
			
			if(m_addendTenArray.Count > m_addendTen[m_currentTest])
			{
				Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
			}
			
			m_ten.transform.Find("Up").gameObject.SetActive(false);
			m_ten.transform.Find("Down").gameObject.SetActive(false);
			
			m_ten.transform.Find("Up").gameObject.SetActive(false);
			m_ten.transform.Find("Down").gameObject.SetActive(false);

			m_hundred.transform.Find("Up").gameObject.SetActive(true);
			m_hundred.transform.Find("Down").gameObject.SetActive(true);
			
			m_hundred.transform.Find("Zero").gameObject.SetActive(true);
			m_hundred.transform.Find("Flower").gameObject.SetActive(true);
		}
		else
		{
			//hundred
			m_hundred.transform.Find("Up").gameObject.SetActive(false);
			m_hundred.transform.Find("Down").gameObject.SetActive(false);
			
			// After the hundreds column, the scene lifts away and Finish runs when the path's move
			// completes; m_currentTestIsCorrect is already true here.
			iTween.MoveTo(m_fixedParent,iTween.Hash("y",2.5f,"easeType", "linear", "time", 0.5f));
			iTween.MoveTo(m_removeParent,iTween.Hash("y",2.5f,"easeType", "linear", "time", 0.5f));
			iTween.MoveTo(m_walkingPath,iTween.Hash("y",-5.6f,"easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
		} 
	}
	
	/// <summary>
	/// Subtraction for ones. The bottom petals get a red overlay, which moves onto the last
	/// matching top petals; balloons pop up and carry it away, fading those top petals. The
	/// remaining top petals are compared with the clicked slots and fly into them, and any surplus
	/// becomes an error.
	/// </summary>
	private IEnumerator MoveOnePetals()
	{
		m_subSign.transform.Find("BlueSub").gameObject.SetActive(false);
		
		// Bottom petals fade to half alpha and show their RedMesh before any movement.
		if(m_augendOneArray.Count != 0)
		{
			for(int i = 0; i < m_augendOneArray.Count; i++)
			{
				iTween.ColorTo(m_augendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}

		// The generator keeps each bottom digit at or below the top digit, so this is the path
		// normally taken.
		if(m_addendOneArray.Count >= m_augendOneArray.Count)
		{
			if(m_augendOneArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);

				for(int i = 0; i < m_augendOneArray.Count; i++)
				{
					// Pairs each bottom petal with the last top petals; with 5 top and 2 bottom
					// petals, i = 0 and 1 go to top indices 3 and 4.
					iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x",m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + 1 + i].transform.Find("RedMesh").position.x,"y",m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + 1 + i].transform.Find("RedMesh").position.y, "easeType", "linear", "time",0.5f));
				}
				
				yield return new WaitForSeconds(0.5f);

				for(int i = 0; i < m_augendOneArray.Count; i++)
				{
					m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					// Each balloon sorts above its petal colour plus i + 1, so later balloons
					// overlap earlier ones.
					m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",2f,"y",2f,"time",0.5f,"easeType","linear"));
				}

				yield return new WaitForSeconds(0.5f);

				for(int i = 0; i < m_augendOneArray.Count; i++)
				{
					// The overlay rises 4 units while the covered top petal fades to half alpha.
					iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y",m_augendOneArray[i].transform.Find("RedMesh").position.y + 4f, "time",0.5f,"easeType","linear"));
					iTween.ColorTo(m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + 1 + i], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				}

				yield return new WaitForSeconds(0.5f);

				for(int i = 0; i < m_augendOneArray.Count; i++)
				{
					m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}

			// Remaining = top minus bottom petals. For example, 5 - 2 = 3 with 3 slots clicked is
			// correct, and ShowFlowerButton follows.
			if(m_addendOneArray.Count - m_augendOneArray.Count == m_clickFlowerArray.Count)
			{
				for(int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
				{
					// Only the nested colour child (colour/colour) flies to the slot; the outer
					// colour child fades to half alpha and stays as a placeholder.
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject ,iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y", m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));
				}
				
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
			}
			else if(m_addendOneArray.Count - m_augendOneArray.Count > m_clickFlowerArray.Count)
			{
				// Fewer slots than remaining petals: with 4 left and 3 clicked, tempNum is 1,
				// three petals fly, and top petal 3 becomes the error.
				int tempNum = (m_addendOneArray.Count - m_augendOneArray.Count) - m_clickFlowerArray.Count;
				
				for(int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count - tempNum; i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject ,iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y", m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));
				}
				
				for(int i = m_addendOneArray.Count - m_augendOneArray.Count - tempNum; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendOneArray[i]);
				}
					
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}
			else
			{
				// More slots than remaining petals: every remaining petal flies, and clicked slots
				// from that index onward become errors.
				for(int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject ,iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y", m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));
				}
				
				for(int i = m_addendOneArray.Count - m_augendOneArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
					
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}
		}
		else
		{
			// More bottom than top petals: only as many pairs as there are top petals are struck
			// out, and the bottom petals left over are errors.
			int tempNum = m_augendOneArray.Count - m_addendOneArray.Count;
			
			yield return new WaitForSeconds(0.2f);
			for(int i = 0; i < m_augendOneArray.Count - tempNum; i++)
			{
				iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x",m_addendOneArray[i].transform.Find("RedMesh").position.x,"y",m_addendOneArray[i].transform.Find("RedMesh").position.y, "easeType", "linear", "time",0.5f));
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_augendOneArray.Count - tempNum; i++)
			{
				m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
				iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",2,"y",2,"time",0.5f,"easeType","linear"));
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_augendOneArray.Count - tempNum; i++)
			{
				iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y",m_augendOneArray[i].transform.Find("RedMesh").position.y + 4f, "time",0.5f,"easeType","linear"));
				iTween.ColorTo(m_addendOneArray[i], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_augendOneArray.Count - tempNum; i++)
			{
				m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}
			
			for(int i = m_augendOneArray.Count - tempNum; i < m_augendOneArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendOneArray[i]);
			}
				
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
		}
	}
	
	/// <summary>
	/// Subtraction for tens, with the same steps as MoveOnePetals, balloons scaled 3. Flying
	/// flowers take their slot's scale plus 0.38, with y flipped negative from slot 5 on; after a
	/// mistake the used slots are hidden 0.5 s later.
	/// </summary>
	private IEnumerator MoveTenPetals()
	{
		m_subSign.transform.Find("BlueTenSub").gameObject.SetActive(false);
		
		if(m_augendTenArray.Count != 0)
		{
			for(int i = 0; i < m_augendTenArray.Count; i++)
			{
				iTween.ColorTo(m_augendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		
		if(m_addendTenArray.Count >= m_augendTenArray.Count)
		{
			if(m_augendTenArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);

				for(int i = 0; i < m_augendTenArray.Count; i++)
				{
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x",m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + 1 + i].transform.Find("RedMesh").position.x,"y",m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + 1 + i].transform.Find("RedMesh").position.y, "easeType", "linear", "time",0.5f));
				}
				
				yield return new WaitForSeconds(0.5f);

				for(int i = 0; i < m_augendTenArray.Count; i++)
				{
					m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					iTween.ScaleTo(m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",3f,"y",3f,"time",0.5f,"easeType","linear"));
				}

				yield return new WaitForSeconds(0.5f);

				for(int i = 0; i < m_augendTenArray.Count; i++)
				{
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y",m_augendTenArray[i].transform.Find("RedMesh").position.y + 4f, "time",0.5f,"easeType","linear"));
					iTween.ColorTo(m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + 1 + i], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				}

				yield return new WaitForSeconds(0.5f);

				for(int i = 0; i < m_augendTenArray.Count; i++)
				{
					m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}
			
			if(m_addendTenArray.Count - m_augendTenArray.Count == m_clickFlowerArray.Count)
			{
				for(int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject ,iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y", m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					
					// The slot-based size is used when the top and bottom counts are equal, the
					// bottom is 0, or fewer than 9 top items exist; otherwise a fixed 0.8 size is
					// used, flipped the same way for slots 5 and above.
					if(m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if(i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,0.38f,0f), "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,-0.38f,0f), "time", 0.5f, "easeType", "linear"));
						}
					}
					else
					{
						if(i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.8f, "y", -0.8f, "time", 0.5f, "easeType", "linear"));
						}
					}
					
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));
				}
				
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
			}
			else if(m_addendTenArray.Count - m_augendTenArray.Count > m_clickFlowerArray.Count)
			{
				int tempNum = (m_addendTenArray.Count - m_augendTenArray.Count) - m_clickFlowerArray.Count;
				
				for(int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count - tempNum; i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject ,iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y", m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					
					if(m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if(i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,0.38f,0f), "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,-0.38f,0f), "time", 0.5f, "easeType", "linear"));
						}
					}
					else
					{
						iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easeType", "linear"));
					}
					
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));
				}
				
				for(int i = m_addendTenArray.Count - m_augendTenArray.Count - tempNum; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendTenArray[i]);
				}
					
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));

				// Waits for the error timer before hiding the clicked slots that flowers were sent
				// toward.
				yield return new WaitForSeconds(0.5f);
				
				for(int i = 0; i < m_clickFlowerArray.Count; i++)
				{
					m_clickFlowerArray[i].SetActive(false);
				}
			}
			else
			{
				for(int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject ,iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y", m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					
					if(m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if(i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,0.38f,0f), "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,-0.38f,0f), "time", 0.5f, "easeType", "linear"));
						}
					}
					else
					{
						if(i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easeType", "linear"));
						}
						else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.8f, "y", -0.8f, "time", 0.5f, "easeType", "linear"));
						}
					}
					
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));
				}
				
				for(int i = m_addendTenArray.Count - m_augendTenArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
					
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));

				yield return new WaitForSeconds(0.5f);
				
				for(int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_clickFlowerArray[i].SetActive(false);
				}
			}
		}
		else
		{
			// Bottom exceeds top: scales the top flowers toward their slot sizes, pops the paired
			// overlays, and queues the surplus bottom flowers as errors.
			int tempNum = m_augendTenArray.Count - m_addendTenArray.Count;
			
			yield return new WaitForSeconds(0.2f);
			for(int i = 0; i < m_augendTenArray.Count - tempNum; i++)
			{
				iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x",m_addendTenArray[i].transform.Find("RedMesh").position.x,"y",m_addendTenArray[i].transform.Find("RedMesh").position.y, "easeType", "linear", "time",0.5f));
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_augendTenArray.Count - tempNum; i++)
			{
				m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;

				if(i < 5)
				{
					iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,0.38f,0f), "time", 0.5f, "easeType", "linear"));
				}
				else
				{
					iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,-0.38f,0f), "time", 0.5f, "easeType", "linear"));
				}
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_augendTenArray.Count - tempNum; i++)
			{
				iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y",m_augendTenArray[i].transform.Find("RedMesh").position.y + 4f, "time",0.5f,"easeType","linear"));
				iTween.ColorTo(m_addendTenArray[i], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_augendTenArray.Count - tempNum; i++)
			{
				m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}
			
			for(int i = m_augendTenArray.Count - tempNum; i < m_augendTenArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendTenArray[i]);
			}
				
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
		}
	}
	
	/// <summary>
	/// Subtraction for hundreds: the same overlay and balloon steps, balloons scaled 2.5. Remaining
	/// items fly to the slots at scale 0.6; outcomes are compared with the clicked slots as in the
	/// ones column, with a 1 s error timer.
	/// </summary>
	private IEnumerator MoveHundredPetals()
	{
		m_subSign.transform.Find("BlueHundredSub").gameObject.SetActive(false);
		
		if(m_augendHundredArray.Count != 0)
		{
			for(int i = 0; i < m_augendHundredArray.Count; i++)
			{
				iTween.ColorTo(m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}

		if(m_addendHundredArray.Count >= m_augendHundredArray.Count)
		{
			if(m_augendHundredArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);

				for(int i = 0; i < m_augendHundredArray.Count; i++)
				{
					iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x",m_addendHundredArray[m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + 1 + i].transform.Find("RedMesh").position.x,"y",m_addendHundredArray[m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + 1 + i].transform.Find("RedMesh").position.y, "easeType", "linear", "time",0.5f));
				}
				
				yield return new WaitForSeconds(0.5f);

				for(int i = 0; i < m_augendHundredArray.Count; i++)
				{
					m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					iTween.ScaleTo(m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",2.5f,"y",2.5f,"time",0.5f,"easeType","linear"));
				}

				yield return new WaitForSeconds(0.5f);

				for(int i = 0; i < m_augendHundredArray.Count; i++)
				{
					iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y",m_augendHundredArray[i].transform.Find("RedMesh").position.y + 4f, "time",0.5f,"easeType","linear"));
					iTween.ColorTo(m_addendHundredArray[m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + 1 + i], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
				}

				yield return new WaitForSeconds(0.5f);

				for(int i = 0; i < m_augendHundredArray.Count; i++)
				{
					m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}
			
			if(m_addendHundredArray.Count - m_augendHundredArray.Count == m_clickFlowerArray.Count)
			{
				for(int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject ,iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y", m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));
				}
				
				iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
			}
			else if(m_addendHundredArray.Count - m_augendHundredArray.Count > m_clickFlowerArray.Count)
			{
				int tempNum = (m_addendHundredArray.Count - m_augendHundredArray.Count) - m_clickFlowerArray.Count;
				
				for(int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count - tempNum; i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject ,iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y", m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));
				}
				
				for(int i = m_addendHundredArray.Count - m_augendHundredArray.Count - tempNum; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendHundredArray[i]);
				}
					
				iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}
			else
			{
				for(int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject ,iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,"y", m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));
				}
				
				for(int i = m_addendHundredArray.Count - m_augendHundredArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
					
				iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
			}
		}
		else
		{
			int tempNum = m_augendHundredArray.Count - m_addendHundredArray.Count; 
			
			yield return new WaitForSeconds(0.2f);
			for(int i = 0; i < m_augendHundredArray.Count - tempNum; i++)
			{
				iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x",m_addendHundredArray[i].transform.Find("RedMesh").position.x,"y",m_addendHundredArray[i].transform.Find("RedMesh").position.y, "easeType", "linear", "time",0.5f));
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_augendHundredArray.Count - tempNum; i++)
			{
				m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
				iTween.ScaleTo(m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",2.5f,"y",2.5f,"time",0.5f,"easeType","linear"));
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_augendHundredArray.Count - tempNum; i++)
			{
				iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y",m_augendHundredArray[i].transform.Find("RedMesh").position.y + 4f, "time",0.5f,"easeType","linear"));
				iTween.ColorTo(m_addendHundredArray[i], iTween.Hash("a", 0.5f, "time", 0.1f, "easeType", "linear"));
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_augendHundredArray.Count - tempNum; i++)
			{
				m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}
			
			for(int i = m_augendHundredArray.Count - tempNum; i < m_augendHundredArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendHundredArray[i]);
			}
				
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
		}
	}
	
	
	/// <summary>
	/// Rebuilds the guide lines from scratch: the previous set is destroyed, then one 0.05-wide
	/// line in colour (7, 120, 229) runs from each start object to the label. Called every frame
	/// from Update while m_isDrawLine is set.
	/// </summary>
	private void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd)
	{
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		
		float tempX = 0f;
		float tempY = 0f;
		
		// In the ones stage, start points move right by 0.45 less a quarter of the colour child's
		// width, and up by its height less 0.15; other stages start at the object's pivot.
		if(m_clickNum == 1)
		{
			tempX = -tempStart[0].transform.Find(m_color[m_currentTest]).GetComponent<Renderer>().bounds.size.x/2f/2f+0.45f;
			tempY = tempStart[0].transform.Find(m_color[m_currentTest]).GetComponent<Renderer>().bounds.size.y - 0.15f;

		}
		
		for(int i = 0; 	i < tempStart.Count; i++)
		{		
			linePoints[0] = new Vector2(tempStart[i].transform.position.x + tempX, tempStart[i].transform.position.y + tempY);

			// The label end point moves left 0.25, or 0.35 when both the ones and tens lists hold
			// ten or more items outside stage 3, and down 0.3.
			if(m_addendOneArray.Count < 10 || m_addendTenArray.Count < 10 || m_clickNum == 3)
			{
				linePoints[1] = new Vector2(tempEnd.transform.position.x - 0.25f,tempEnd.transform.position.y - 0.3f);
			}
			else
			{
				linePoints[1] = new Vector2(tempEnd.transform.position.x - 0.35f,tempEnd.transform.position.y - 0.3f);
			}

			line = new VectorLine("Line", linePoints, null, 0.05f);
        	line.SetColor(new Color32(7, 120, 229, 255));
        	line.Draw();
        	ListLines.Add(line);
		}
		
		// Vectrosity draws on a canvas named VectorCanvas. It is switched once to world space with
		// sorting order 7 so the lines draw above sprites of lower order; the check skips it on
		// later frames.
		if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 7)
		{
			GameObject tempVectorLines = GameObject.Find("VectorCanvas");
			tempVectorLines.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			tempVectorLines.GetComponent<Canvas>().sortingOrder = 7;
		}
	}
}
