/*
 * Runs a column-subtraction exercise. InitGameVariables pre-generates seven problems, each an
 * upper number (addend fields) minus a lower one (augend fields), and BuildSectionUI lays one out
 * as columns of petals, flowers and flower bundles. Through MouseActions the player may break an
 * upper flower into ten smaller ones, then picks an answer digit per column: ones, then tens, then
 * hundreds, counted by m_clickNum. Each pick runs a tween chain: a Click...Judge method, then a
 * Move...Petals coroutine that pops lower items against upper ones and compares the rest with the
 * pick, then ShowFlowerButton or MoveErrorObject, leading to the next column or to Finish.
 * m_duringAnimation and m_controlRodo lock input meanwhile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Subclass of SectionManager that fills in its asset, variable, UI, input and test hooks;
/// p_assetBundle, p_player, the status-bar buttons and the success and failure updates called from
/// Finish are inherited.
/// </summary>
public class IntroToRegroupingSubtractionManager : SectionManager 
{
	//widgets
	private GameObject m_backGround;
	private GameObject m_walkingPath;
	private GameObject m_hundred;
	private GameObject m_ten;
	private GameObject m_one;
	private GameObject m_line;
	private GameObject m_subSign;
	private GameObject m_tips;
	/// <summary>
	/// Root for the columns, the line, the minus sign, the tips label and the compose buttons.
	/// Children are attached while it sits at the origin and the parent is shifted afterwards, so
	/// the whole sum moves as one block; NewTest destroys it with everything under it.
	/// </summary>
	private GameObject m_fixedParent;
	/// <summary>
	/// Root for every petal, flower and bundle made for the current problem, kept apart from
	/// m_fixedParent so both can be lifted together in MoveErrorObject and ShowFlowerButton and
	/// torn down together by NewTest.
	/// </summary>
	private GameObject m_removeParent;
	private GameObject m_composeThousand;
	private GameObject m_composeTen;
	private GameObject m_composeHundred;
	private GameObject m_flowerIsZero;
	private GameObject m_hundredFlowerIsZero;
	private GameObject m_bgForMenu;
	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// When isTablet is set, the digit or Zero button the player has selected but not yet confirmed
	/// with p_iOSConfirmButton; null when nothing is pending. Its preview is cleared whenever
	/// another choice replaces it.
	/// </summary>
	private GameObject m_clickObj;
	/// <summary>
	/// When isTablet is set, the compose button pressed down and waiting for its "up" event; an
	/// "exit" on that button clears it, which cancels the press.
	/// </summary>
	private GameObject m_iosObj;
	
	/// <summary>
	/// Upper-row items per column, in creation order. They change during play: composing a ten
	/// appends ten petals to the ones list and removes the last tens flower, and composing a
	/// hundred does the same between hundreds and tens. The Move...Petals coroutines compare their
	/// counts and pop the last entries, so order matters.
	/// </summary>
	private List<GameObject> m_addendOneArray = new List<GameObject>();
	/// <summary>
	/// Lower-row items, the amount taken away in each column; their counts stay as BuildSectionUI
	/// built them.
	/// </summary>
	private List<GameObject> m_augendOneArray = new List<GameObject>();
	private List<GameObject> m_addendTenArray = new List<GameObject>();
	private List<GameObject> m_augendTenArray = new List<GameObject>();
	private List<GameObject> m_addendHundredArray = new List<GameObject>();
	private List<GameObject> m_augendHundredArray = new List<GameObject>();
	/// <summary>
	/// Digit buttons kept after the player commits an answer for the current column; its Count is
	/// the answer compared with upper minus lower. Cleared in ShowFlowerButton and NewTest.
	/// </summary>
	private List<GameObject> m_clickFlowerArray = new List<GameObject>();
	private List<GameObject> m_moveFlowerArray = new List<GameObject>();
	/// <summary>
	/// Items shown as mistakes; MoveErrorObject drops them onto the path and UpdatePlayerOnFailure
	/// aims the beacon at them.
	/// </summary>
	private List<GameObject> m_errorFlowerArray = new List<GameObject>();
	
	//Test Values
	private int m_currentTest;
	/// <summary>
	/// Problems per level; also the divisor for the progress fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Set true by ShowFlowerButton after each matched column and false by MoveErrorObject or
	/// RedoCurrentTest; Finish reads it to choose success or failure.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Input lock: while true, MouseActions ignores every event. Set when a compose tween, a digit
	/// answer check or the failure drop starts; cleared by ControlRodo, by MoveOnePetals, by
	/// MoveTenPetals from level 2, and by NewTest.
	/// </summary>
	private bool m_duringAnimation;
	
	private int m_currentLevel;
	/// <summary>
	/// Second lock, blocking the redo, return-to-levels, info and gold buttons but not the columns.
	/// Set on any compose or answer; cleared by ControlRodo, NewTest, and ShowFlowerButton when it
	/// opens another column.
	/// </summary>
	private bool m_controlRodo;
	
	private int[] m_randomPetal;
	/// <summary>
	/// World width and height of each column's TransparentUp sprite, measured in BuildSectionUI and
	/// used for all column spacing and item grid math.
	/// </summary>
	private float m_hY;
	private float m_hX;
	private float m_tY;
	private float m_tX;
	private float m_oY;
	private float m_oX;
	
	/// <summary>
	/// Digits per problem, indexed by m_currentTest: addend arrays hold the upper number, augend
	/// arrays the lower one taken from it. InitGameVariables fills all m_maxTest entries.
	/// </summary>
	private int[] m_addendOne;
	private int[] m_addendTen;
	private int[] m_addendHundred;
	private int[] m_augendOne;
	private int[] m_augendTen;
	private int[] m_augendHundred;
	/// <summary>
	/// Colour child name shown on every item of a problem; each item prefab carries one child per
	/// colour name.
	/// </summary>
	private string[] m_color;
	
	/// <summary>
	/// Columns answered so far in this problem: 0 while ones is open, 1 for tens, 2 for hundreds.
	/// It picks where the tips label goes, whether previews toggle a colour child or swap a sprite,
	/// and which judge method runs.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// True after a compose button is used and until ShowFlowerButton; it makes the tip show the
	/// digit mod 10 and starts the Zero-hover clearing loop at unit 11.
	/// </summary>
	private bool m_clickComposeButton;
	
	//Prefabs
	private GameObject m_backGroundPrefab;
	private GameObject m_walkingPathPrefab;
	private GameObject m_hundredPrefab;
	private GameObject m_tenPrefab;
	private GameObject m_onePrefab;
	private GameObject m_flowerBindPrefab;
	private GameObject m_flowerPrefab;
	private GameObject m_petalPrefab;
	private GameObject m_linePrefab;
	private GameObject m_subPrefab;
	private GameObject m_composeThousandPrefab;
	private GameObject m_composeTenPrefab;
	private GameObject m_composeHundredPrefab;
	private GameObject m_tipsPrefab;
	private GameObject m_flowerIsZeroPrefab;
	private GameObject m_hundredFlowerIsZeroPrefab;
	
	//========================
	// Unity Built-in Methods
	//========================
	
	private void Start()
	{
		// Order matters: the bundle must be loaded before LoadFont touches the tips prefab, and
		// the problems must exist before BuildSectionUI reads m_addendOne[m_currentTest] and the
		// other digits.
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		
		InitGameVariables();

		m_currentTest = 0;
		
		BuildSectionUI();
	}

	//========================
	// Variables Setup Methods
	//========================
	
	protected override void LoadAssetBundle()
	{
		// Load backGround
		m_backGroundPrefab = (GameObject)p_assetBundle.LoadAsset("BG");
		// Each prefab is looked up by name; a name the bundle lacks leaves the field null, which
		// only shows up later when BuildSectionUI instantiates it.
		m_walkingPathPrefab = p_assetBundle.LoadAsset("WalkingPath") as GameObject;
		
		// Load hundred,ten,one,line,sub
		m_hundredPrefab = (GameObject)p_assetBundle.LoadAsset("Hundred");
		m_tenPrefab = (GameObject)p_assetBundle.LoadAsset("Ten");
		m_onePrefab = (GameObject)p_assetBundle.LoadAsset("One");
		m_linePrefab = (GameObject)p_assetBundle.LoadAsset("Line");
		m_subPrefab = (GameObject)p_assetBundle.LoadAsset("Sub");
		
		// Load flower
		m_flowerBindPrefab = (GameObject)p_assetBundle.LoadAsset("FlowerBind");
		m_flowerPrefab = p_assetBundle.LoadAsset("Flower") as GameObject;
		m_petalPrefab = p_assetBundle.LoadAsset("Petal") as GameObject;
		
		m_composeThousandPrefab = p_assetBundle.LoadAsset("ComposeThousand") as GameObject;
		m_composeHundredPrefab = p_assetBundle.LoadAsset("ComposeHundred") as GameObject;
		m_composeTenPrefab = p_assetBundle.LoadAsset("Composeten") as GameObject;
		
		m_tipsPrefab = p_assetBundle.LoadAsset("Tips") as GameObject;
		m_flowerIsZeroPrefab = p_assetBundle.LoadAsset("FlowerIsZeroBg") as GameObject;
		m_hundredFlowerIsZeroPrefab = p_assetBundle.LoadAsset("HundredFlowerIsZeroBg") as GameObject;
	}
	
	/// <summary>
	/// Changes the tips prefab itself, so every copy instantiated later uses the default Chinese
	/// font. The material swap is needed because a TextMesh draws its glyphs through the renderer's
	/// material, and font.material holds that font's glyph texture.
	/// </summary>
	protected void LoadFont()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
		m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = font; 
		m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = font.material; 
    }
	/// <summary>
	/// Pre-generates all m_maxTest problems for the current level. Levels 0 and 1 give two-digit
	/// problems with no lower tens; level 2 and up add a hundreds digit. A drawn problem is
	/// redrawn, by stepping i back, when its ones and tens repeat the previous problem or, from
	/// level 2, when upper minus lower is below zero.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_addendOne = new int[m_maxTest];
		m_addendTen = new int[m_maxTest];
		m_addendHundred = new int[m_maxTest];
		m_augendOne = new int[m_maxTest];
		m_augendTen = new int[m_maxTest];
		m_augendHundred = new int[m_maxTest];
		m_color = new string[m_maxTest];

		int tempNum = 0;
		// Because the counter is stepped back for a rejected draw, the loop can run more than
		// m_maxTest times; the colour is redrawn along with the digits.
		for (int i=0; i < m_maxTest; i++)
		{
			// Random.Range with ints excludes its upper bound, so this yields 0 to 4.
			switch (Random.Range(0,5))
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
			// With the exclusive bounds, level 2 gives both ones 1-9, upper tens 1-4, lower tens
			// 0, upper hundreds 1-4 and lower hundreds 0; level 3 widens lower tens to 1-9; level
			// 4 keeps lower tens at 1-5 and draws lower hundreds below the upper one.
			if (m_currentLevel > 1)
			{
				if (m_currentLevel == 2)
				{
					m_augendOne[i] = Random.Range(1,10);
					m_addendOne[i] = Random.Range(1,10); 
					m_addendTen[i] = Random.Range(1,5); 
					m_augendTen[i] = 0;
					tempNum = Random.Range(1,5);
					m_addendHundred[i] = tempNum;
					m_augendHundred[i] = 0;
				}else if(m_currentLevel == 3)
				{
					m_augendOne[i] = Random.Range(1,10);
					m_addendOne[i] = Random.Range(1,10); 
					m_addendTen[i] = Random.Range(1,5); 
					m_augendTen[i] = Random.Range(1,10);
					tempNum = Random.Range(1,5);
					m_addendHundred[i] = tempNum;
					m_augendHundred[i] = 0;
				}else if(m_currentLevel == 4)
				{
					m_augendOne[i] = Random.Range(1,10);
					m_addendOne[i] = Random.Range(1,10); 
					m_addendTen[i] = Random.Range(1,5); 
					m_augendTen[i] = Random.Range(1,6);
					tempNum = Random.Range(1,5);
					m_addendHundred[i] = tempNum;
					// Random.Range(0, tempNum) stays strictly under the upper hundreds digit, e.g.
					// tempNum 3 gives 0, 1 or 2, so the hundreds column alone is never negative.
					m_augendHundred[i] = Random.Range(0,tempNum);
				}else 
				{
					m_augendOne[i] = Random.Range(1,10);
					// Beyond level 4 the upper ones and tens digits may also be 0, which can leave
					// a column with no upper items at all.
					m_addendOne[i] = Random.Range(0,10); 
					m_addendTen[i] = Random.Range(0,5); 
					m_augendTen[i] = Random.Range(1,6);
					tempNum = Random.Range(1,5);
					m_addendHundred[i] = tempNum;
					m_augendHundred[i] = Random.Range(0,tempNum);
				}		
				// Worked check: upper 2,3,4 (234) against lower 0,7,8 (78) gives 156, which is
				// kept unless the ones and tens repeat the previous problem. The i != 0 guard
				// keeps the first problem from reading index -1.
				if ((i!=0 && m_augendOne[i] == m_augendOne[i-1] && m_addendOne[i] == m_addendOne[i-1]
					&& m_augendTen[i] == m_augendTen[i-1] && m_addendTen[i] == m_addendTen[i-1]) || 
						(m_addendOne[i] + m_addendTen[i] * 10 + m_addendHundred[i] * 100 - (m_augendOne[i] + m_augendTen[i] * 10 + m_augendHundred[i] * 100) < 0))
				{
					i--;
				}
			}else
			{
				m_augendOne[i] = Random.Range(1,10);
				m_addendOne[i] = Random.Range(1,10); 
				// Pushes level 0/1 ones pairs to a sum of at least 10 by replacing each digit with
				// its complement to 10; e.g. lower 3 and upper 4 (sum 7) become 7 and 6 (sum 13).
				// A sum s below 10 always becomes 20 - s, which is above 10, so the body runs at
				// most once.
				while (m_augendOne[i] + m_addendOne[i] < 10)
				{
					m_augendOne[i] = 10 - m_augendOne[i];
					m_addendOne[i] = 10 - m_addendOne[i];
				}
				// Level 0 draws upper tens 1-4 and level 1 draws 4-9; the lower number has no tens
				// at these levels.
				if (m_currentLevel == 0)
				{
					m_addendTen[i] = Random.Range(1,5); 
					m_augendTen[i] = 0;
				}else
				{
					m_addendTen[i] = Random.Range(4,10); 
					m_augendTen[i] = 0;
				}
				// Only the repeat check applies here: with lower tens 0 and upper tens at least 1,
				// the upper number is at least 11 and the lower at most 9.
				if (i>0 && m_augendOne[i] == m_augendOne[i-1] && m_addendOne[i] == m_addendOne[i-1]
					&& m_augendTen[i] == m_augendTen[i-1] && m_addendTen[i] == m_addendTen[i-1])
				{
					i--;
				}	
			}
			
		}
	}
	
	/// <summary>
	/// Builds the scene for problem m_currentTest: fixed columns, line, sign, tips and compose
	/// buttons under m_fixedParent, then one item per unit under m_removeParent. Called from Start
	/// and NewTest, so it recreates everything NewTest destroyed while reusing the walking path.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// The walking path survives NewTest; on rebuild it is moved back down because
		// MoveErrorObject and ShowFlowerButton raise it to -5.6.
		if(!m_walkingPath)
		{
			m_walkingPath = GameObject.Instantiate(m_walkingPathPrefab);
		}
		else
		{
			m_walkingPath.transform.position = new Vector3(0, -7.5f, 0);
		}
		
		ChangeiOSConfirmButton(false);
		
		m_backGround = GameObject.Instantiate(m_backGroundPrefab);
		m_backGround.name = "BackGround";
		
		
		m_fixedParent = new GameObject("Parent");

		m_hundred = GameObject.Instantiate(m_hundredPrefab);
		m_ten = GameObject.Instantiate(m_tenPrefab);
		m_one = GameObject.Instantiate(m_onePrefab);

		// All four ones-column children are switched on so ones is the open column; tens and
		// hundreds children are opened later by ShowFlowerButton.
		m_one.transform.Find("Up").gameObject.SetActive(true);
		m_one.transform.Find("Down").gameObject.SetActive(true);
		m_one.transform.Find("Zero").gameObject.SetActive(true);
		m_one.transform.Find("Flower").gameObject.SetActive(true);


		// Sizes come from renderer bounds, so they are in world units and include the prefab
		// scale; later moves of the parent do not change them.
		m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		
		// Columns are placed edge to edge from x = 0: the tens centre sits half a hundreds width
		// plus half a tens width to the right, and the ones column follows it the same way.
		m_hundred.transform.position = new Vector3(0,-0.85f,0);
		m_ten.transform.position = new Vector3(m_hundred.transform.position.x + m_hX / 2 + m_tX / 2,-0.85f,0);
		m_one.transform.position  = new Vector3(m_ten.transform.position.x + m_tX / 2 + m_oX / 2,-0.85f,0);
		
		// SetParent keeps world positions by default, so shifting m_fixedParent afterwards moves
		// all three columns together.
		m_hundred.transform.SetParent(m_fixedParent.transform);
		m_ten.transform.SetParent(m_fixedParent.transform);
		m_one.transform.SetParent(m_fixedParent.transform);
		
		m_line = GameObject.Instantiate(m_linePrefab);
		m_subSign = GameObject.Instantiate(m_subPrefab);
		
		// Midpoint of the gap between the bottom of the ones TransparentUp and the top of its
		// TransparentDown: start at the upper box's bottom edge and subtract half the distance
		// between the two edges. The line sits there and the minus sign 0.5 above it.
		float tempPositionY = m_one.transform.Find("TransparentUp").transform.position.y - m_oY / 2 - (m_one.transform.Find("TransparentUp").transform.position.y - m_one.transform.Find("TransparentDown").transform.position.y - m_oY / 2 - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2) /2;
		
		// Centres the visible columns on x = 0. Below level 2 the hundreds column is hidden and
		// the parent shifts by -(hX/2 + tX/2 + oX/2), putting the tens centre at -oX/2 and the
		// ones centre at tX/2, so the pair spans -(tX+oX)/2 to (tX+oX)/2. From level 2 the shift
		// is -(tX/2 + oX/2), which centres all three. The line is stretched to match and the sign
		// is set 0.5 left of the leftmost visible column.
		if (m_currentLevel < 2)
		{
			m_hundred.SetActive(false);
			m_fixedParent.transform.position = new Vector3(-m_hX / 2 - m_tX / 2 - m_oX / 2,0,0);
			m_line.transform.localScale = new Vector3(1.4f,1,1);	
			m_subSign.transform.position  = new Vector3(m_ten.transform.position.x-m_tX / 2 - 0.5f,tempPositionY+1-0.5f,0);	
		}else
		{
			m_fixedParent.transform.position = new Vector3(-m_tX / 2 - m_oX / 2,0,0);
			m_line.transform.localScale = new Vector3(2.4f,1,1);		
			m_subSign.transform.position  = new Vector3(m_hundred.transform.position.x-m_hX / 2 - 0.5f,tempPositionY+1-0.5f,0);		
		}
		
		// The line is anchored at the right edge of the ones column, read after the parent shift
		// so it lines up with the moved columns.
		m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX / 2,tempPositionY,0);
		m_line.transform.SetParent(m_fixedParent.transform);
		m_subSign.transform.SetParent(m_fixedParent.transform);
		
		// One tips label per problem, hidden until a digit or Zero button is previewed;
		// MouseActions moves it over the open column's lower box.
		m_tips = GameObject.Instantiate(m_tipsPrefab);
		m_tips.transform.SetParent(m_fixedParent.transform);
		m_tips.SetActive(false);
		
		// ComposeTen sits 0.1 above the ones box at the ones column's left edge, the boundary with
		// tens. It gets a BoxCollider2D and OnMouseAction here; ComposeHundred, placed the same
		// way over the tens column, gets them only from level 2.
		m_composeTen = GameObject.Instantiate(m_composeTenPrefab);		
		m_composeTen.name = "ComposeTen";
		m_composeTen.AddComponent<BoxCollider2D>();
		m_composeTen.AddComponent<OnMouseAction>();
		m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX / 2,m_one.transform.Find("TransparentUp").transform.position.y + m_oY / 2 + m_composeTen.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f,0);
		m_composeTen.transform.SetParent(m_fixedParent.transform);
		
		m_composeHundred = GameObject.Instantiate(m_composeHundredPrefab);
		m_composeHundred.name = "ComposeHundred";
		if(m_currentLevel > 1)
		{
			m_composeHundred.AddComponent<BoxCollider2D>();
			m_composeHundred.AddComponent<OnMouseAction>();
		}
		m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2 , m_ten.transform.Find("TransparentUp").transform.position.y + m_tY / 2 + m_composeHundred.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f,0);
		m_composeHundred.transform.SetParent(m_fixedParent.transform);
		m_composeHundred.SetActive(false);
		
		// ComposeThousand is placed over the hundreds column but stays inactive and gets no
		// collider or OnMouseAction.
		m_composeThousand = GameObject.Instantiate(m_composeThousandPrefab);
		m_composeThousand.name = "ComposeThousand";
		m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2 , m_hundred.transform.Find("TransparentUp").transform.position.y + m_hY / 2 + m_composeThousand.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f,0);
		m_composeThousand.transform.SetParent(m_fixedParent.transform);
		m_composeThousand.SetActive(false);
		
		// Every item created for the problem goes under this parent so NewTest can remove them
		// with one Destroy.
		m_removeParent = new GameObject("RemoveObj");
		
		GameObject flowerTemp;
		// Upper ones: one petal per unit in a grid of five per row, column i % 5 and row i / 5,
		// rows oY/8 apart starting near the top of the ones TransparentUp. E.g. the eighth petal
		// (i = 7) lands in row 1, column 2.
		for (int i = 0; i < m_addendOne[m_currentTest]; i++)
		{
			flowerTemp = GameObject.Instantiate(m_petalPrefab);
			
			float posY = m_one.transform.Find("TransparentUp").transform.position.y + 0.3f + m_oY / 2 - m_oY / 2/ 2 / 2 - m_oY / 2/ 2 / 2 * (i / 5) - flowerTemp.GetComponent<Renderer>().bounds.size.y / 2;
			float posX = m_one.transform.Find("TransparentUp").transform.position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + flowerTemp.GetComponent<Renderer>().bounds.size.x * 1.7f -0.68f;
			
			flowerTemp.transform.position = new Vector3(posX,posY,0);
			flowerTemp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendOneArray.Add(flowerTemp);
			flowerTemp.transform.SetParent(m_removeParent.transform);
		}
		// Lower ones use the same grid without the + oY/2 term, so they start half a box height
		// lower.
		for (int i = 0; i < m_augendOne[m_currentTest]; i++)
		{
			flowerTemp = GameObject.Instantiate(m_petalPrefab);
			
			float posY = m_one.transform.Find("TransparentUp").transform.position.y + 0.3f - m_oY / 2/ 2 / 2 - m_oY / 2/ 2 / 2 * (i / 5) - flowerTemp.GetComponent<Renderer>().bounds.size.y / 2;
			float posX = m_one.transform.Find("TransparentUp").transform.position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + flowerTemp.GetComponent<Renderer>().bounds.size.x * 1.7f -0.68f;
			
			flowerTemp.transform.position = new Vector3(posX,posY,0);
			flowerTemp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendOneArray.Add(flowerTemp);
			flowerTemp.transform.SetParent(m_removeParent.transform);
		}

		// Tens use a three-per-row grid of flowers, column spacing tX/3 - 0.15 and row spacing
		// tY/6 - 0.15; e.g. the fourth flower (i = 3) starts row 1. The lower tens drop the + tY/2
		// term like the ones rows.
		for (int i = 0; i < m_addendTen[m_currentTest]; i++)
		{
			flowerTemp = GameObject.Instantiate(m_flowerPrefab);
			
			float posY = m_ten.transform.Find("TransparentUp").transform.position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
			float posX = m_ten.transform.Find("TransparentUp").transform.position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3- 0.15f) * (i % 3);
			
			flowerTemp.transform.position = new Vector3(posX,posY,0);
			flowerTemp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendTenArray.Add(flowerTemp);
			flowerTemp.transform.SetParent(m_removeParent.transform);
		}
		for (int i = 0; i < m_augendTen[m_currentTest]; i++)
		{
			flowerTemp = GameObject.Instantiate(m_flowerPrefab);
			
			float posY = m_ten.transform.Find("TransparentUp").transform.position.y  - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
			float posX = m_ten.transform.Find("TransparentUp").transform.position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3- 0.15f) * (i % 3);
			
			flowerTemp.transform.position = new Vector3(posX,posY,0);
			flowerTemp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendTenArray.Add(flowerTemp);
			flowerTemp.transform.SetParent(m_removeParent.transform);
		}
		
		// Hundreds bundles exist only from level 2, in the same three-per-row layout nudged 0.2
		// up; ComposeHundred is made visible only then.
		if (m_currentLevel > 1)
		{
			for (int i = 0; i < m_addendHundred[m_currentTest]; i++)
			{
				flowerTemp = GameObject.Instantiate(m_flowerBindPrefab);

				float posY = m_hundred.transform.Find("TransparentUp").transform.position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3) -0.05f;
				float posX = m_hundred.transform.Find("TransparentUp").transform.position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3- 0.15f) * (i % 3);
				
				flowerTemp.transform.position = new Vector3(posX,posY + 0.2f,0);
				flowerTemp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				m_addendHundredArray.Add(flowerTemp);
				flowerTemp.transform.SetParent(m_removeParent.transform);
			}
			for (int i = 0; i < m_augendHundred[m_currentTest]; i++)
			{
				flowerTemp = GameObject.Instantiate(m_flowerBindPrefab);
				
				float posY = m_hundred.transform.Find("TransparentUp").transform.position.y - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3) -0.05f;
				float posX = m_hundred.transform.Find("TransparentUp").transform.position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3- 0.15f) * (i % 3);
				
				flowerTemp.transform.position = new Vector3(posX,posY + 0.2f,0);
				flowerTemp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				m_augendHundredArray.Add(flowerTemp);	
				flowerTemp.transform.SetParent(m_removeParent.transform);
			}
			
			m_composeHundred.SetActive(true);
		}
		
		// Resets the per-problem answer state so the ones column is the open one.
		m_clickNum = 0;
		m_clickComposeButton = false;
		
		
		// The player is set to 0.7 scale and stood on top of the walking path: path y plus the
		// path's full rendered height.
		p_player.transform.localScale = new Vector3(0.7f,0.7f,1);
		p_player.transform.position = new Vector3(p_player.transform.position.x,m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y,0);
		
	}
	
	//======================
	// Widget Action Methods
	//======================
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Receives pointer events with eventString "enter", "exit", "down" or "up". When isTablet
		// is false a digit is previewed on enter, cleared on exit and committed on down; when it
		// is true, down previews and p_iOSConfirmButton commits, with the pending choice held in
		// m_clickObj. Nothing is handled while an animation runs.
		if(m_duringAnimation == true)
		{
			return;
		}
		// While a column is being answered or composed, the return, info and gold buttons are
		// dropped before the base handler sees them.
		if (m_controlRodo == true)
		{
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}
		
		// p_blocked is read after the base handler has run; when set, nothing below happens.
		base.MouseActions(sender, eventString);
		
		if (p_blocked)
		{
			return;
		}

 		// Deal with redo_button
		if (sender == p_redo && eventString == "down" && !m_controlRodo)
			RedoCurrentTest();
		
		// Redo is handled just above, only on "down" and only while m_controlRodo is clear, and
		// rebuilds the same problem. Any other status-bar child stops here so none of the checks
		// below can match it.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		//========sender:ComposeHundred,Composeten,Composethousand
		if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand)
		{
			// Compose buttons get a hover highlight through their Enter child only when isTablet
			// is false.
			if (eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);		
			}
			if (eventString == "exit")
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				// Leaving the pressed button drops m_iosObj, so the later "up" no longer composes.
				if (ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}
			// A tablet press on a compose button first undoes any pending digit or Zero preview in
			// the open column, hides the tip, the three Zero highlights and the confirm button,
			// then highlights this button and remembers it.
			if (ResourceManager.Instance.isTablet && eventString == "down")
			{
				if (m_clickObj)
				{
					// A pending Zero has no units to clear, so its count is 0.
					int tempNum = 0;
					if (m_clickObj.name == "Zero")
					{
						tempNum = 0;
					}else
					{
						tempNum = int.Parse(m_clickObj.name);					
					}		
				
					// Un-previews units 1..n of the pending choice: for ones and tens the colour
					// child is hidden; for hundreds the sprite goes back to the plain bundle
					// sprite and any Nursery1 or Nursery2 overlay is turned off.
					for (int i = 1;i <= tempNum;i++)
					{
						if (m_clickNum < 2)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}else
						{
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
							{
								m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
							}
							if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
							{
								m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
							}
						}			
					}		
					m_tips.SetActive(false);
					m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
					ChangeiOSConfirmButton(false);
				}
				// The tablet press only highlights; the compose itself waits for the matching
				// "up".
				sender.transform.Find("Enter").gameObject.SetActive(true);		
				m_iosObj = sender;
			}
			// Since && binds tighter than ||, this fires on a non-tablet "down", or on a tablet
			// "up" while m_iosObj is still set.
			if (!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)
			{
				if (ResourceManager.Instance.isTablet)
				{
					m_iosObj = null;
				}
				
				// The button hides itself once used, and m_clickComposeButton records the compose
				// for the tip text.
				sender.transform.Find("Enter").gameObject.SetActive(false);		
				sender.SetActive(false);
				m_clickComposeButton = true;
				// ComposeTen locks input, then flies the last upper tens flower to above the ones
				// column (same x, twice its y) while shrinking it to 0.8; MoveComposeFloaer
				// finishes the split, told by the button name which one it is.
				if (sender.name == "ComposeTen")
				{
					m_controlRodo = true;
					m_duringAnimation = true;
					if (m_addendTenArray.Count != 0)
					{
						iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1],iTween.Hash("x",m_one.transform.Find("TransparentUp").transform.position.x,"y",m_one.transform.Find("TransparentUp").transform.position.y * 2,"easeType","linear","time",0.5f,"oncomplete","MoveComposeFloaer","onCompleteTarget", this.gameObject,"oncompleteparams",sender.name));
						iTween.ScaleTo(m_addendTenArray[m_addendTenArray.Count - 1],iTween.Hash("x",0.8f,"y",0.8f,"easeType","linear","time",0.5f));
					}else
					{
						// No upper tens to split: both compose buttons are shown again with their
						// colliders disabled, and a FlowerIsZero graphic slides 0.5 into place
						// above the tens column; TenFlowerIsZero then counts this as a mistake.
						m_composeTen.SetActive(true);
						m_composeHundred.SetActive(true);
						m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
						m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
						m_flowerIsZero = GameObject.Instantiate(m_flowerIsZeroPrefab);
						m_flowerIsZero.transform.position = new Vector3(m_ten.transform.Find("TransparentUp").transform.position.x,m_ten.transform.Find("TransparentUp").transform.position.y * 2 - 0.5f,0);
						m_flowerIsZero.transform.Find("FlowerIsZero").transform.position = new Vector3(m_ten.transform.Find("TransparentUp").transform.position.x + 0.5f,m_ten.transform.Find("TransparentUp").transform.position.y * 2,0);
						iTween.MoveTo(m_flowerIsZero.transform.Find("FlowerIsZero").gameObject,iTween.Hash("x",m_ten.transform.Find("TransparentUp").transform.position.x,"y",m_ten.transform.Find("TransparentUp").transform.position.y * 2 - 0.5f,"easeType","linear","time",0.5f,"oncomplete","TenFlowerIsZero","onCompleteTarget", this.gameObject));
					}
				}else if (sender.name == "ComposeHundred")
				{
					m_controlRodo = true;
					m_duringAnimation = true;
					if (m_addendHundredArray.Count != 0)
					{
						// ComposeHundred works one column further left: the last hundreds bundle
						// flies above the tens column, without scaling.
						iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1],iTween.Hash("x",m_ten.transform.Find("TransparentUp").transform.position.x,"y",m_ten.transform.Find("TransparentUp").transform.position.y * 2,"easeType","linear","time",0.5f,"oncomplete","MoveComposeFloaer","onCompleteTarget", this.gameObject,"oncompleteparams",sender.name));
					}else
					{
						// No upper hundreds to split: a HundredFlowerIsZero graphic slides in over
						// the hundreds column and HundredFlowerIsZero records the failure.
						m_composeHundred.SetActive(true);
						m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
						m_hundredFlowerIsZero = GameObject.Instantiate(m_hundredFlowerIsZeroPrefab);
						m_hundredFlowerIsZero.transform.position = new Vector3(m_hundred.transform.Find("TransparentUp").transform.position.x,m_hundred.transform.Find("TransparentUp").transform.position.y * 2,0);
						m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").transform.position = new Vector3(m_hundred.transform.Find("TransparentUp").transform.position.x + 0.5f,m_hundred.transform.Find("TransparentUp").transform.position.y * 2 + 0.5f,0);
						iTween.MoveTo(m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").gameObject,iTween.Hash("x",m_hundred.transform.Find("TransparentUp").transform.position.x,"y",m_hundred.transform.Find("TransparentUp").transform.position.y * 2,"easeType","linear","time",0.5f,"oncomplete","HundredFlowerIsZero","onCompleteTarget", this.gameObject));
					}		
				}
			}
		}
		
		// Zero is the answer 0 for the open column; on tablets the confirm button is also routed
		// through here.
		if (sender.name == "Zero" || sender == p_iOSConfirmButton)
		{
			if (eventString == "enter" && sender != p_iOSConfirmButton)
			{
				// Hovering Zero while a digit is pending clears that preview first; after a
				// compose the clearing loop starts at unit 11 instead of 1.
				if (m_clickObj && m_clickObj.name != "Zero")
				{
					int startNum = 1;
					if(m_clickComposeButton)
					{
						startNum = 11;
					}
					for (int i = startNum; i <= int.Parse(m_clickObj.name); i++)
					{
						if (m_clickNum < 2)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}else
						{
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
							{
								m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
							}
							if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
							{
								m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
							}
						}			
					}		
					m_tips.SetActive(false);
				}
				// Zero preview: highlight it and show the tip reading 0 over the open column's
				// lower box; on tablets Zero becomes the pending choice and the confirm button is
				// shown.
				sender.transform.Find("Enter").gameObject.SetActive(true);
				m_tips.SetActive(true);
				// The tip's top-left corner is aligned with the top-left corner of that column's
				// TransparentDown box: x is the box's left edge plus half the tip width, y its top
				// edge minus half the tip height.
				if (m_clickNum == 0)
				{
					m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").transform.position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,m_one.transform.Find("TransparentDown").transform.position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
				}
				if (m_clickNum == 1)
				{
					m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").transform.position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,m_ten.transform.Find("TransparentDown").transform.position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
				}
				if (m_clickNum == 2)
				{
					m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").transform.position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,m_hundred.transform.Find("TransparentDown").transform.position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
				}
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "0";
				if (ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(true);
					m_clickObj = sender;		
				}
			}
			// When isTablet is false, leaving Zero removes its highlight and the tip; on tablets
			// the preview stays until confirmed or replaced.
			if (eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				m_tips.SetActive(false);
			}
			// Commit a zero answer: a non-tablet "down" on Zero, or the tablet confirm while Zero
			// is pending. The tablet path swaps sender for the stored Zero button and nulls
			// m_clickObj, so the digit commit further down cannot also fire.
			if (!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj.name == "Zero")
			{
				m_tips.SetActive(false);
				if (ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(false);
					sender = m_clickObj;
					m_clickObj = null;
				}
				// Counts this column as answered, removes Zero's BoxCollider2D and OnMouseAction,
				// hides both compose buttons and resets the tip text.
				m_controlRodo = true;
				m_clickNum++;
				Destroy(sender.GetComponent<BoxCollider2D>()); 
				Destroy(sender.GetComponent<OnMouseAction>());
				m_composeTen.SetActive(false);
				m_composeHundred.SetActive(false);
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "0";
				
				// m_clickNum is already incremented, so 1 means ones was just answered; that
				// column's Flower and Zero children are hidden and its judge runs with
				// m_clickFlowerArray empty, an answer of 0.
				if (m_clickNum == 1)
				{
					m_one.transform.Find("Flower").gameObject.SetActive(false);
					m_one.transform.Find("Zero").gameObject.SetActive(false);
				}else if(m_clickNum == 2)
				{
					m_ten.transform.Find("Flower").gameObject.SetActive(false);
					m_ten.transform.Find("Zero").gameObject.SetActive(false);
				}else
				{
					m_hundred.transform.Find("Flower").gameObject.SetActive(false);
					m_hundred.transform.Find("Zero").gameObject.SetActive(false);
				}
				if (m_clickNum == 1)
				{
					ClickOneJudge();
				}else if(m_clickNum == 2)
				{
					ClickTenJudge();
				}else
				{
					ClickHundredJudge();
				}
			}
		}
		
		// Past this point only buttons named "1" to "9" are handled, except that a tablet confirm
		// press falls through to its commit branch. Zero events handled above also return here
		// because "Zero" is not a digit name.
		if(!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
		{
			bool hasNumber = false;
			for (int i=1;i<10;i++)
			{
				if (i.ToString() == sender.name)
				{
					hasNumber = true;
				}
			}
			if (!hasNumber)
			{
				return;
			}
			// Re-places the tip over the open column's lower box, as for Zero.
			if (m_clickNum == 0)
			{
				m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").transform.position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,m_one.transform.Find("TransparentDown").transform.position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
			}
			if (m_clickNum == 1)
			{
				m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").transform.position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,m_ten.transform.Find("TransparentDown").transform.position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
			}
			if (m_clickNum == 2)
			{
				m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").transform.position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,m_hundred.transform.Find("TransparentDown").transform.position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
			}
		}
		// Hover on digit n: clear any tablet-pending preview, then light units 1..n among the
		// button's siblings, which are named "1" to "9". Ones and tens turn on their colour child;
		// hundreds swap to the coloured bundle sprite, and units 10 and 20 also show Nursery1 and
		// Nursery2 when present.
		if (eventString == "enter" && sender != p_iOSConfirmButton)
		{
			int startNum = 1;
			if (m_clickObj)
			{
				int tempNum = 0;
				if (m_clickObj.name == "Zero")
				{
					tempNum = 0;
				}else
				{
					tempNum = int.Parse(m_clickObj.name);					
				}
				for (int i = startNum;i <= tempNum;i++)
				{
					if (m_clickNum < 2)
					{
						m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
					}else
					{
						m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
						if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
						{
							m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
						}
						if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
						{
							m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
						}
					}			
				}		
				m_tips.SetActive(false);
			}
			for (int i = 1;i <= int.Parse(sender.name);i++)
			{
				if (m_clickNum < 2)
				{
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
				}else
				{
					sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
					if (i == 10 && sender.transform.parent.Find("Nursery1"))
					{
						sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
					}
					if (i == 20 && sender.transform.parent.Find("Nursery2"))
					{
						sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
					}
				}	
			}	
			m_tips.SetActive(true);
			// After a compose the tip shows the digit mod 10, with a remainder of 0 shown as 10;
			// otherwise it shows the button name, e.g. hovering "7" shows 7.
			if (m_clickComposeButton)
			{
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
				if (int.Parse(sender.name) % 10 == 0)
				{
					m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10";
				}
			}else
			{
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
			}
			if (ResourceManager.Instance.isTablet)
			{
				ChangeiOSConfirmButton(true);
				m_clickObj = sender;		
			}
		}
		// Leaving digit n turns units 1..n back off and hides the tip, when isTablet is false.
		if (eventString == "exit" && !ResourceManager.Instance.isTablet)
		{
			int startNum = 1;
			for (int i = startNum;i <= int.Parse(sender.name);i++)
			{
				if (m_clickNum < 2)
				{
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
				}else
				{
					sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
					if (i < 10 && sender.transform.parent.Find("Nursery1"))
					{
						sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
					}
					if (i < 20 && sender.transform.parent.Find("Nursery2"))
					{
						sender.transform.parent.Find("Nursery2").gameObject.SetActive(false);
					}
				}			
			}
			m_tips.SetActive(false);
		}
		// Tablet tap on digit n: the same preview as a hover, then the button becomes the pending
		// m_clickObj and the confirm button is shown.
		if (eventString == "down" && ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton)
		{
			int startNum = 1;
			if (m_clickObj)
			{
				int tempNum = 0;
				if (m_clickObj.name == "Zero")
				{
					tempNum = 0;
				}else
				{
					tempNum = int.Parse(m_clickObj.name);					
				}
				for (int i = startNum;i <= tempNum;i++)
				{
					if (m_clickNum < 2)
					{
						m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
					}else
					{
						m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;;
						if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
						{
							m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
						}
						if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
						{
							m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
						}
					}			
				}		
				m_tips.SetActive(false);
			}
			for (int i = 1;i <= int.Parse(sender.name);i++)
			{
				if (m_clickNum < 2)
				{
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
				}else
				{
					sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
					if (i == 10 && sender.transform.parent.Find("Nursery1"))
					{
						sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
					}
					if (i == 20 && sender.transform.parent.Find("Nursery2"))
					{
						sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
					}
				}			
			}			
			m_tips.SetActive(true);
			if (m_clickComposeButton)
			{
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
				if (int.Parse(sender.name) % 10 == 0)
				{
					m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10";
				}
			}else
			{
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
			}
			if (ResourceManager.Instance.isTablet)
			{
				ChangeiOSConfirmButton(true);
				m_clickObj = sender;	
			}	
		}
		// Commit digit n: a non-tablet "down" on it, or the tablet confirm while a digit is
		// pending; a pending Zero was consumed and nulled above.
		if (!ResourceManager.Instance.isTablet && eventString == "down" || eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj)
		{
			if (ResourceManager.Instance.isTablet)
			{
				ChangeiOSConfirmButton(false);
				sender = m_clickObj;
				m_clickObj = null;
			}
			m_tips.SetActive(false);
			m_composeTen.SetActive(false);
			m_composeHundred.SetActive(false);
			// Both locks are set before the tweens begin.
			m_duringAnimation = true;
			m_controlRodo = true;
			m_clickNum++;
			// The digit buttons' grandparent holds the column's Zero option, hidden once an answer
			// is committed.
			sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);
			// Units above n are destroyed, and units 1..n lose their input components and are kept
			// in m_clickFlowerArray, so its Count becomes the answer. E.g. choosing "3" keeps "1"
			// to "3" and destroys "4" to "9".
			for (int i = 1; i < 10; i++)
			{
				if (i > int.Parse(sender.name))
				{
					Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
				}else
				{
					Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
					if (!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
					{
						Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
					}else
					{
						Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
					}
					m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
				}
			}
			
			// The kept units return to their uncoloured look until the judge animation moves
			// coloured items onto them; m_clickNum is now 1 or 2 for ones and tens, 3 for
			// hundreds.
			for (int i = 0; i < m_clickFlowerArray.Count; i++)
			{
				if (m_clickNum <= 2)
				{
					m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
				}else
				{
					 m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
				}
			}
			
			// Starts the check for the column just answered.
			if (m_clickNum == 1)
			{
				m_composeHundred.SetActive(false);
				ClickOneJudge();
			}else if(m_clickNum == 2)
			{
				ClickTenJudge();
			}else
			{
				ClickHundredJudge();
			}
		}
	}

	/// <summary>
	/// Tears down the current problem and rebuilds m_currentTest: destroying the two parents
	/// removes the columns and every item, and the lists are cleared so no destroyed object is
	/// reached through them. m_duringAnimation is cleared only after the rebuild.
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
		m_duringAnimation = false;
	}
	
	//==============================
	// Game Judgement Related Methods
	//==============================
	
	private void RedoCurrentTest()
	{
		// Redo rebuilds the same problem, since m_currentTest is unchanged, and marks it not
		// correct.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Moves p_beaconMiddle before the base failure handling: its x becomes an error item's x plus
	/// 0.3, taking the first item and then any item left of the one just before it. E.g. x values
	/// 1, 3, 2 give 1.3, then 2.3. With no error items the beacon stays where it was.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		Vector3 tempVectorMiddle = p_beaconMiddle.transform.position;
		for(int i=0;i<m_errorFlowerArray.Count;i++)
		{
			if (i == 0)
			{
				tempVectorMiddle.x = m_errorFlowerArray[i].transform.position.x + 0.3f;
			}else if(m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i-1].transform.position.x)
			{
				tempVectorMiddle.x = m_errorFlowerArray[i].transform.position.x + 0.3f;		
			}
		}
		
		p_beaconMiddle.transform.position = tempVectorMiddle;
		
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Ends a problem: puts the player back at x = -8.5 on top of the path, then on success
	/// advances m_currentTest and reports progress, e.g. after the third correct problem 3/7 ≈
	/// 0.43. On failure m_currentTest stays the same.
	/// </summary>
	private void Finish()
	{
		
		p_player.transform.position = new Vector3(-8.5f,m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y,0);
		
		if(m_currentTestIsCorrect == true)
		{

			m_currentTest++;
			float percentComplete = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();

			UpdateStatusBarOnSuccess(percentComplete);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Releases both locks 0.55 s after the compose tweens start, just past their 0.5 s duration,
	/// so input resumes once the items have settled.
	/// </summary>
	private IEnumerator ControlRodo()
	{
		yield return new WaitForSeconds(0.55f);
		
		m_controlRodo = false;
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Completion of the no-tens animation: removes the graphic, lists ComposeTen as the error
	/// item, and calls MoveErrorObject after a 0.5 s delay.
	/// </summary>
	private void TenFlowerIsZero()
	{
		Destroy(m_flowerIsZero);
		m_errorFlowerArray.Add(m_composeTen);
		// MoveTo with only a time names no target position, so nothing moves and the tween serves
		// as a timer for oncomplete.
		iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveErrorObject","onCompleteTarget", this.gameObject));
	}
	
	private void HundredFlowerIsZero()
	{
		Destroy(m_hundredFlowerIsZero);
		m_errorFlowerArray.Add(m_composeHundred);
		iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveErrorObject","onCompleteTarget", this.gameObject));
	}
	
	/// <summary>
	/// Completion of a compose flight; str is the button name. For ComposeTen the flown tens flower
	/// is replaced by ten petals, appended to the upper ones list, and the whole list is re-laid in
	/// the five-per-row grid. For ComposeHundred the bundle becomes ten tens flowers and both tens
	/// rows are re-laid. ControlRodo then releases input.
	/// </summary>
	private void MoveComposeFloaer(string str)
	{
		// The ones box size is re-read from its renderer bounds before the petals are laid out
		// again.
		m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

		if (str == m_composeTen.name)
		{
			for (int i = 0; i < 10; i++)
			{
				GameObject petal = GameObject.Instantiate(m_petalPrefab);
				petal.name = (i).ToString();
				// The Pos1..Pos10 children of the flown tens flower give each new petal its
				// position, angle and scale.
				petal.transform.position = m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position;
				petal.transform.eulerAngles = m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles;
				petal.transform.localScale = m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale;
				petal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				m_addendOneArray.Add(petal);
				petal.transform.SetParent(m_removeParent.transform);
			}	
			// The flown flower is hidden and dropped from the tens list, so the tens count falls
			// by one as the ones count rises by ten.
			m_addendTenArray[m_addendTenArray.Count - 1].SetActive(false);
			m_addendTenArray.Remove(m_addendTenArray[m_addendTenArray.Count - 1]);
			for (int i=0;i<m_addendOneArray.Count;i++)
			{
				float posY = 0;
				float posX = 0;
				// With exactly ten petals, which means the upper ones were 0, the layout is
				// shifted 0.05 left and the first petal takes a fixed x.
				if (m_addendOneArray.Count == 10)
				{
					posY = m_one.transform.Find("TransparentUp").transform.position.y + 0.3f + m_oY / 2 - m_oY / 2/ 2 / 2 - m_oY / 2/ 2 / 2 * (i / 5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2;
					if (i == 0)
					{
						posX = 2.392158f;
					}else
					{
						posX = m_one.transform.Find("TransparentUp").transform.position.x - 0.05f - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f -0.68f;
					}
						
				}else
				{
					posY = m_one.transform.Find("TransparentUp").transform.position.y + 0.3f + m_oY / 2 - m_oY / 2/ 2 / 2 - m_oY / 2/ 2 / 2 * (i / 5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2;
					posX = m_one.transform.Find("TransparentUp").transform.position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f -0.68f;
				}
				iTween.MoveTo(m_addendOneArray[i],iTween.Hash("x",posX,"y",posY,"time",0.5f,"easeType","linear"));
				// Every ones petal is set to -30 degrees at once rather than tweened.
				m_addendOneArray[i].transform.eulerAngles = new Vector3(0,0,-30);
			}
			StartCoroutine(ControlRodo());
		}else if(str == m_composeHundred.name)
		{
			for (int i = 0; i < 10; i++)
			{
				GameObject petal = GameObject.Instantiate(m_flowerPrefab);
				petal.transform.position = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position;
				petal.transform.localScale = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale;
				petal.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				m_addendTenArray.Add(petal);
				petal.transform.SetParent(m_removeParent.transform);
			}
			m_addendHundredArray[m_addendHundredArray.Count - 1].SetActive(false);
			m_addendHundredArray.Remove(m_addendHundredArray[m_addendHundredArray.Count - 1]);
			float posY,posX;
			
			// Upper tens are re-laid in a denser grid: more than 16 flowers use five per row at
			// 0.2 scale, otherwise four per row at 0.25. E.g. 14 flowers fill rows 0-3 of four; 17
			// fill rows 0-3 of five.
			for (int i = 0; i < m_addendTenArray.Count; i++)
			{
				if (m_addendTenArray.Count > 16)
				{
					posY = m_ten.transform.Find("TransparentUp").transform.position.y + m_tY / 2 - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.1f) * (i / 5);
					posX = m_ten.transform.Find("TransparentUp").transform.position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5- 0.1f) * (i % 5);
				}else
				{
					posY = m_ten.transform.Find("TransparentUp").transform.position.y + m_tY / 2 - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
					posX = m_ten.transform.Find("TransparentUp").transform.position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4- 0.15f) * (i % 4);				
				}
				iTween.MoveTo(m_addendTenArray[i],iTween.Hash("x",posX,"y",posY,"time",0.5f,"easeType","linear"));
				if (m_addendTenArray.Count <= 16)
				{
					iTween.ScaleTo(m_addendTenArray[i],iTween.Hash("x",0.25f,"y",0.25f,"time",0.5f,"easeType","linear"));
				}else
				{
					iTween.ScaleTo(m_addendTenArray[i],iTween.Hash("x",0.2f,"y",0.2f,"time",0.5f,"easeType","linear"));					
				}
			}
			
			// Lower tens follow the same grid choice, keyed on the upper count, starting from the
			// middle of the tens box.
			for (int i = 0; i < m_augendTenArray.Count; i++)
			{
				if (m_addendTenArray.Count > 16)
				{
					posY = m_ten.transform.Find("TransparentUp").transform.position.y  - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.1f) * (i / 5);
					posX = m_ten.transform.Find("TransparentUp").transform.position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5- 0.1f) * (i % 5);
				}else
				{
					posY = m_ten.transform.Find("TransparentUp").transform.position.y  - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.1f) * (i / 4);
					posX = m_ten.transform.Find("TransparentUp").transform.position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4- 0.1f) * (i % 4);
				}
				iTween.MoveTo(m_augendTenArray[i],iTween.Hash("x",posX,"y",posY,"time",0.5f,"easeType","linear"));
				if (m_augendTenArray.Count != 0)
				{
					if (m_addendTenArray.Count <= 16)
					{
						iTween.ScaleTo(m_augendTenArray[i],iTween.Hash("x",0.25f,"y",0.25f,"time",0.5f,"easeType","linear"));
					}else
					{
						iTween.ScaleTo(m_augendTenArray[i],iTween.Hash("x",0.2f,"y",0.2f,"time",0.5f,"easeType","linear"));							
					}
				}
			}
			StartCoroutine(ControlRodo());
		}
	}
	
	/// <summary>
	/// Checks the ones answer. Lower petals fade to half alpha and show a RedMesh; with at least as
	/// many upper petals, each RedMesh flies onto one of the last upper petals, pops a growing
	/// RedBalloon and floats up as that upper petal fades. The leftover upper petals are then
	/// matched with m_clickFlowerArray. With fewer upper than lower petals, the leftover lower
	/// petals become the errors.
	/// </summary>
	private IEnumerator MoveOnePetals()
	{
		m_subSign.transform.Find("BlueSub").gameObject.SetActive(false);
		if(m_augendOneArray.Count != 0)
		{
			for (int i=0;i<m_augendOneArray.Count;i++)
			{
				// The fade lasts 0.1 s; the RedMesh child marks each lower petal as one being
				// taken away.
				iTween.ColorTo(m_augendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));
				m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		// Worked case: 5 upper and 3 lower; the lower petals pair with upper indices 2, 3 and 4 (5
		// - 3 + i for i = 0..2), leaving indices 0 and 1 as the difference.
		if (m_addendOneArray.Count >= m_augendOneArray.Count)
		{
			if (m_augendOneArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
			
				for (int i=0;i<m_augendOneArray.Count;i++)
				{
					iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("x",m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find("RedMesh").transform.position.x,
						"y",m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find("RedMesh").transform.position.y,"easeType","linear","time",0.5f));
				}	
				yield return new WaitForSeconds(0.5f);	
				for (int i=0;i<m_augendOneArray.Count;i++)
				{
					m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					// Each balloon's sortingOrder is the petal colour's order plus i + 1, so later
					// balloons draw over earlier ones.
					m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",2,"y",2,"time",0.5f,"easeType","linear"));
				}
				yield return new WaitForSeconds(0.5f);

				for (int i=0;i<m_augendOneArray.Count;i++)
				{
					// Each RedMesh rises 4 units from where it landed while the upper petal it
					// popped fades to half alpha.
					iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("y",m_augendOneArray[i].transform.Find("RedMesh").transform.position.y + 4,"time",0.5f,"easeType","linear"));
					iTween.ColorTo(m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1],iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));
				}	

				yield return new WaitForSeconds(0.5f);
				
				for (int i=0;i<m_augendOneArray.Count;i++)
				{
					m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}

			// Difference equals the answer, e.g. 5 - 3 = 2 with "2" chosen: each leftover upper
			// petal's inner colour copy flies onto the matching kept digit and takes its rotation,
			// then ShowFlowerButton passes the column.
			if (m_addendOneArray.Count - m_augendOneArray.Count == m_clickFlowerArray.Count)
			{
				for (int i=0;i<m_addendOneArray.Count - m_augendOneArray.Count;i++)
				{
					// Upper petals hold a nested child with the same colour name; that inner copy
					// flies to the digit while the outer copy stays in place and fades to half
					// alpha.
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
						"y",m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
						"time",0.5f,"easeType","linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",1,
						"y",1,"time",0.5f,"easeType","linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));		
					// The 0-second ColorTo holds the inner copy at full alpha while its parent
					// fades to 0.5.
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));		
				}
				iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5,"oncomplete","ShowFlowerButton","onCompleteTarget", this.gameObject));
			}else if (m_addendOneArray.Count - m_augendOneArray.Count > m_clickFlowerArray.Count)
			{
				// Answer too small, e.g. difference 4 and answer 2 give m_tempNum 2: the first two
				// leftovers fly as usual and upper indices 2 and 3 become the errors.
				int m_tempNum = (m_addendOneArray.Count - m_augendOneArray.Count) - m_clickFlowerArray.Count;
				for (int i=0;i<m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum;i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
						"y",m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
						"time",0.5f,"easeType","linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",1,
						"y",1,"time",0.5f,"easeType","linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));		
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));	
				}
					
				for (int i = m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendOneArray[i]);				
				}
				iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveErrorObject","onCompleteTarget", this.gameObject));		
			}else
			{
				// Answer too large: every leftover flies, and the chosen digits past the
				// difference are the errors; e.g. difference 2 and answer 4 mark the kept digits
				// at indices 2 and 3.
				for (int i=0;i<m_addendOneArray.Count - m_augendOneArray.Count;i++)
				{
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
						"y",m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
						"time",0.5f,"easeType","linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",1,
						"y",1,"time",0.5f,"easeType","linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));		
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));		
				}
				for (int i = m_addendOneArray.Count - m_augendOneArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);				
				}
				
				iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveErrorObject","onCompleteTarget", this.gameObject));		
			}
		}else
		{
			// Too few upper petals, e.g. 3 upper against 7 lower gives m_tempNum 4: the first
			// three lower petals pop upper petals 0-2 and lower petals 3-6 become the errors,
			// whatever answer was chosen.
			int m_tempNum = m_augendOneArray.Count - m_addendOneArray.Count;
			yield return new WaitForSeconds(0.2f);
			
			for (int i=0;i<m_augendOneArray.Count - m_tempNum;i++)
			{
				iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("x",m_addendOneArray[i].transform.Find("RedMesh").transform.position.x,
					"y",m_addendOneArray[i].transform.Find("RedMesh").transform.position.y,"easeType","linear","time",0.5f));
			}	
			yield return new WaitForSeconds(0.5f);	
			for (int i=0;i<m_augendOneArray.Count - m_tempNum;i++)
			{
				m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
				iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",2,"y",2,"time",0.5f,"easeType","linear"));
			}
			yield return new WaitForSeconds(0.5f);
			
			for (int i=0;i<m_augendOneArray.Count - m_tempNum;i++)
			{
				iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("y",m_augendOneArray[i].transform.Find("RedMesh").transform.position.y + 4,"time",0.5f,"easeType","linear"));			
				iTween.ColorTo(m_addendOneArray[i],iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));
			}	

			yield return new WaitForSeconds(0.5f);
			for (int i=0;i<m_augendOneArray.Count - m_tempNum;i++)
			{
				m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}
			
			for (int i = m_augendOneArray.Count - m_tempNum; i < m_augendOneArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendOneArray[i]);				
			}
			
			iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveErrorObject","onCompleteTarget", this.gameObject));		
		}
		// Reached when the coroutine ends, after the success or error callback has been queued;
		// MoveErrorObject sets the lock again when it runs.
		m_duringAnimation = false;
	}

	/// <summary>
	/// Tens version of MoveOnePetals on the tens lists, with larger balloons and extra rules for
	/// how flowers are scaled as they land on the digits.
	/// </summary>
	private IEnumerator MoveTenPetals()
	{
		m_subSign.transform.Find("BlueTenSub").gameObject.SetActive(false);
		if(m_augendTenArray.Count != 0)
		{
			for (int i=0;i<m_augendTenArray.Count;i++)
			{
				iTween.ColorTo(m_augendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));
				m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		if (m_addendTenArray.Count >= m_augendTenArray.Count)
		{
			if (m_augendTenArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				
				for (int i=0;i<m_augendTenArray.Count;i++)
				{
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("x",m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find("RedMesh").transform.position.x
						,"y",m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find("RedMesh").transform.position.y,"easeType","linear","time",0.5f));
				}		
				yield return new WaitForSeconds(0.5f);
				
				for (int i=0;i<m_augendTenArray.Count;i++)
				{
					m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					// Balloon scale is 3 here, against 2 for ones and 2.5 for hundreds.
					iTween.ScaleTo(m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",3,"y",3,"time",0.5f,"easeType","linear"));
				}
				yield return new WaitForSeconds(0.5f);


				for (int i=0;i<m_augendTenArray.Count;i++)
				{
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("y",m_augendTenArray[i].transform.Find("RedMesh").transform.position.y + 4,"time",0.5f,"easeType","linear"));
					iTween.ColorTo(m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1],iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));
				}	

				yield return new WaitForSeconds(0.5f);
				
				for (int i=0;i<m_augendTenArray.Count;i++)
				{
					m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}				
			}

			if (m_addendTenArray.Count - m_augendTenArray.Count == m_clickFlowerArray.Count)
			{
				for (int i=0;i<m_addendTenArray.Count - m_augendTenArray.Count;i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
						"y",m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
						"time",0.5f,"easeType","linear"));
					// Scale target: when upper equals lower, there is no lower, or there are fewer
					// than 9 upper, the flower takes the digit's own scale plus (0.38, 0.38), or
					// plus (0.38, -0.38) from index 5 on; otherwise a fixed 0.8, with y at -0.8
					// from index 5 on.
					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if (i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,0.38f,0),
								"time",0.5f,"easeType","linear"));
						}else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,-0.38f,0),
								"time",0.5f,"easeType","linear"));
						}
					}else
					{
						if (i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",0.8f,"y",0.8f,
								"time",0.5f,"easeType","linear"));
						}else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",0.8f,"y",-0.8f,
								"time",0.5f,"easeType","linear"));
						}							
					}

					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));		
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));		
				}
				iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5,"oncomplete","ShowFlowerButton","onCompleteTarget", this.gameObject));
			}else if(m_addendTenArray.Count - m_augendTenArray.Count > m_clickFlowerArray.Count)
			{
				int m_tempNum = (m_addendTenArray.Count - m_augendTenArray.Count) - m_clickFlowerArray.Count;
				for (int i=0;i<m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum;i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
						"y",m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
						"time",0.5f,"easeType","linear"));
					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if (i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,0.38f,0),
								"time",0.5f,"easeType","linear"));
						}else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,-0.38f,0),
								"time",0.5f,"easeType","linear"));
						}
					}else
					{		
						// In the answer-too-small branch the fallback scale is a plain 1.
						iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",1f,"y",1f,
							"time",0.5f,"easeType","linear"));
					}
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));		
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));	
				}
				
				for (int i = m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendTenArray[i]);				
				}
				iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveErrorObject","onCompleteTarget", this.gameObject));		
				// In the two mismatch branches the kept digits are hidden 0.5 s after the error
				// timer starts: all of them here, only the first (upper - lower) in the other
				// branch.
				yield return new WaitForSeconds(0.5f);
				for (int i=0;i<m_clickFlowerArray.Count;i++)
				{
					m_clickFlowerArray[i].SetActive(false);
				}
			}else
			{
				for (int i=0;i<m_addendTenArray.Count - m_augendTenArray.Count;i++)
				{
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
						"y",m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
						"time",0.5f,"easeType","linear"));
					if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
					{
						if (i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,0.38f,0),
								"time",0.5f,"easeType","linear"));
						}else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,-0.38f,0),
								"time",0.5f,"easeType","linear"));
						}
					}else
					{
						if (i < 5)
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",0.8f,"y",0.8f,
								"time",0.5f,"easeType","linear"));
						}else
						{
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",0.8f,"y",-0.8f,
								"time",0.5f,"easeType","linear"));
						}							
					}
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));		
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));		
				}
				for (int i = m_addendTenArray.Count - m_augendTenArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);				
				}
				
				iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveErrorObject","onCompleteTarget", this.gameObject));
				yield return new WaitForSeconds(0.5f);
				for (int i=0;i<m_addendTenArray.Count - m_augendTenArray.Count;i++)
				{
					m_clickFlowerArray[i].SetActive(false);
				}
			}
		}else
		{
			int m_tempNum = m_augendTenArray.Count - m_addendTenArray.Count;
			yield return new WaitForSeconds(0.2f);
			
			for (int i=0;i<m_augendTenArray.Count - m_tempNum;i++)
			{
				iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("x",m_addendTenArray[i].transform.Find("RedMesh").transform.position.x,
					"y",m_addendTenArray[i].transform.Find("RedMesh").transform.position.y,"easeType","linear","time",0.5f));
			}	
			yield return new WaitForSeconds(0.5f);	
			for (int i=0;i<m_augendTenArray.Count - m_tempNum;i++)
			{
				m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
				iTween.ScaleTo(m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",3,"y",3,"time",0.5f,"easeType","linear"));
			}
			yield return new WaitForSeconds(0.5f);
			
			for (int i=0;i<m_augendTenArray.Count - m_tempNum;i++)
			{
				iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("y",m_augendTenArray[i].transform.Find("RedMesh").transform.position.y + 4,"time",0.5f,"easeType","linear"));			
				iTween.ColorTo(m_addendTenArray[i],iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));
			}	

			yield return new WaitForSeconds(0.5f);
			for (int i=0;i<m_augendTenArray.Count - m_tempNum;i++)
			{
				m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}
			
			for (int i = m_augendTenArray.Count - m_tempNum; i < m_augendTenArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendTenArray[i]);				
			}
			
			iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveErrorObject","onCompleteTarget", this.gameObject));		
			
		}		
		
		// From level 2 input is released here; below that the lock stays set, since tens is the
		// last column and Finish follows.
		if (m_currentLevel >= 2)
		{
			m_duringAnimation = false;
		}
	}
	
	/// <summary>
	/// Hundreds version of the same check, with 2.5x balloons, flowers shrinking to 0.6 onto the
	/// digits, and a 1 s wait before MoveErrorObject in the mismatch branches. It does not clear
	/// m_duringAnimation.
	/// </summary>
	private IEnumerator MoveHundredPetals()
	{
		m_subSign.transform.Find("BlueHundredSub").gameObject.SetActive(false);
		if(m_augendHundredArray.Count != 0)
		{
			for (int i=0;i<m_augendHundredArray.Count;i++)
			{
				iTween.ColorTo(m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));
				m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		if (m_addendHundredArray.Count >= m_augendHundredArray.Count)
		{
			if (m_augendHundredArray.Count != 0)
			{
				yield return new WaitForSeconds(0.2f);
				
				for (int i=0;i<m_augendHundredArray.Count;i++)
				{
					iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("x",m_addendHundredArray[m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find("RedMesh").transform.position.x
						,"y",m_addendHundredArray[m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find("RedMesh").transform.position.y,"easeType","linear","time",0.5f));
				}				
				yield return new WaitForSeconds(0.5f);			
				for (int i=0;i<m_augendHundredArray.Count;i++)
				{
					m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
					iTween.ScaleTo(m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",2.5f,"y",2.5f,"time",0.5f,"easeType","linear"));
				}
				yield return new WaitForSeconds(0.5f);
				
				for (int i=0;i<m_augendHundredArray.Count;i++)
				{
					iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("y",m_augendHundredArray[i].transform.Find("RedMesh").transform.position.y + 4,"time",0.5f,"easeType","linear"));
					iTween.ColorTo(m_addendHundredArray[m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1],iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));
				}	
				yield return new WaitForSeconds(0.5f);	
				for (int i=0;i<m_augendHundredArray.Count;i++)
				{
					m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
				}
			}
					
			if (m_addendHundredArray.Count - m_augendHundredArray.Count == m_clickFlowerArray.Count)
			{
				for (int i=0;i<m_addendHundredArray.Count - m_augendHundredArray.Count;i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
						"y",m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
						"time",0.5f,"easeType","linear"));
					// Hundreds items shrink to 0.6 as they land on the digits.
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",0.6f,
						"y",0.6f,"time",0.5f,"easeType","linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));		
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));
				}
				iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5,"oncomplete","ShowFlowerButton","onCompleteTarget", this.gameObject));	
			}else if (m_addendHundredArray.Count - m_augendHundredArray.Count > m_clickFlowerArray.Count)
			{
				int m_tempNum = (m_addendHundredArray.Count - m_augendHundredArray.Count) - m_clickFlowerArray.Count;
				for (int i=0;i<m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum;i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
						"y",m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
						"time",0.5f,"easeType","linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",0.6f,
						"y",0.6f,"time",0.5f,"easeType","linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));		
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));	
				}

				for (int i = m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_addendHundredArray[i]);				
				}
				// The error callback waits 1 s here, against 0.5 s in the ones and tens versions.
				iTween.MoveTo(this.gameObject,iTween.Hash("time",1,"oncomplete","MoveErrorObject","onCompleteTarget", this.gameObject));	
			}else
			{
				for (int i=0;i<m_addendHundredArray.Count - m_augendHundredArray.Count;i++)
				{
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
						"y",m_clickFlowerArray[i].transform.position.y,"time",0.5f,"easeType","linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
						"time",0.5f,"easeType","linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("x",0.6f,
						"y",0.6f,"time",0.5f,"easeType","linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));		
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time",0,"easeType","linear"));		
				}
				for (int i = m_addendHundredArray.Count - m_augendHundredArray.Count; i < m_clickFlowerArray.Count; i++)
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);				
				}
				iTween.MoveTo(this.gameObject,iTween.Hash("time",1,"oncomplete","MoveErrorObject","onCompleteTarget", this.gameObject));	
			}
		}else
		{
			int m_tempNum = m_augendHundredArray.Count - m_addendHundredArray.Count;
			yield return new WaitForSeconds(0.2f);
			
			for (int i=0;i<m_augendHundredArray.Count - m_tempNum;i++)
			{
				iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("x",m_addendHundredArray[i].transform.Find("RedMesh").transform.position.x,
					"y",m_addendHundredArray[i].transform.Find("RedMesh").transform.position.y,"easeType","linear","time",0.5f));
			}				
			yield return new WaitForSeconds(0.5f);			
			for (int i=0;i<m_augendHundredArray.Count - m_tempNum;i++)
			{
				m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;
				iTween.ScaleTo(m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",2.5f,"y",2.5f,"time",0.5f,"easeType","linear"));
			}
			yield return new WaitForSeconds(0.5f);
			
			for (int i=0;i<m_augendHundredArray.Count - m_tempNum;i++)
			{
				iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("y",m_augendHundredArray[i].transform.Find("RedMesh").transform.position.y + 4,"time",0.5f,"easeType","linear"));
				iTween.ColorTo(m_addendHundredArray[i],iTween.Hash("a",0.5f,"time",0.1f,"easeType","linear"));
			}	
			yield return new WaitForSeconds(0.5f);	
			for (int i=0;i<m_augendHundredArray.Count - m_tempNum;i++)
			{
				m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
			}
			
			for (int i = m_augendHundredArray.Count - m_tempNum; i < m_augendHundredArray.Count; i++)
			{
				m_errorFlowerArray.Add(m_augendHundredArray[i]);				
			}			
			iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveErrorObject","onCompleteTarget", this.gameObject));	
		}
	}
	
	/// <summary>
	/// Each judge slides its column's blue sign child to the column's x and half its TransparentUp
	/// y over 0.5 s, then starts the matching Move...Petals through oncomplete.
	/// </summary>
	private void ClickOneJudge()
	{
		iTween.MoveTo(m_subSign.transform.Find("BlueSub").gameObject,iTween.Hash("x",m_one.transform.Find("TransparentUp").transform.position.x,"y",m_one.transform.Find("TransparentUp").transform.position.y / 2,"easeType","linear","time",0.5f,"oncomplete","MoveOnePetals","onCompleteTarget", this.gameObject));
	}
	
	private void ClickTenJudge()
	{
		iTween.MoveTo(m_subSign.transform.Find("BlueTenSub").gameObject,iTween.Hash("x",m_ten.transform.Find("TransparentUp").transform.position.x,"y",m_ten.transform.Find("TransparentUp").transform.position.y / 2,"easeType","linear","time",0.5f,"oncomplete","MoveTenPetals","onCompleteTarget", this.gameObject));					
	}

	private void ClickHundredJudge()
	{
		iTween.MoveTo(m_subSign.transform.Find("BlueHundredSub").gameObject,iTween.Hash("x",m_hundred.transform.Find("TransparentUp").transform.position.x,"y",m_hundred.transform.Find("TransparentUp").transform.position.y / 2,"easeType","linear","time",0.5f,"oncomplete","MoveHundredPetals","onCompleteTarget", this.gameObject));					
	}
	
	/// <summary>
	/// Failure ending for the problem: marks it incorrect, lifts both parents to y 2.5, drops each
	/// error item to the path's height, raises the path to -5.6, and calls Finish after a 1 s timer
	/// tween.
	/// </summary>
	private void MoveErrorObject()
	{
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		// Both parents rise together so the columns and items keep their relative places.
		iTween.MoveTo(m_fixedParent,iTween.Hash("y",2.5f,"easeType","linear","time",0.5));
		iTween.MoveTo(m_removeParent,iTween.Hash("y",2.5f,"easeType","linear","time",0.5));
		for (int i = 0;i < m_errorFlowerArray.Count;i++)
		{
			// On the ones step with one or two errors, items named "1", "2", "11" or "12" land 0.5
			// lower, offset by half their own height.
			if (m_errorFlowerArray.Count < 3 && m_clickNum == 1)
			{
				if (m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")
				{
					iTween.MoveTo(m_errorFlowerArray[i],iTween.Hash("y",-6.5f + m_errorFlowerArray[i].GetComponent<Renderer>().bounds.size.y / 2 + m_walkingPath.GetComponent<Renderer>().bounds.size.y - 0.5f,"easeType","linear","time",0.5));
					continue;
				}
			}
			
			// Other items land at -6.5 plus the path height, or 0.5 higher when the upper tens
			// list is empty.
			if (m_addendTenArray.Count != 0)
			{
				iTween.MoveTo(m_errorFlowerArray[i],iTween.Hash("y",-6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y,"easeType","linear","time",0.5));
			}else
			{
				iTween.MoveTo(m_errorFlowerArray[i],iTween.Hash("y",-6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y + 0.5f,"easeType","linear","time",0.5));				
			}
		}
		iTween.MoveTo(m_walkingPath,iTween.Hash("y",-5.6f,"easeType","linear","time",0.5));
		// The final callback waits 1 s, covering the 0.5 s drop tweens.
		iTween.MoveTo(this.gameObject,iTween.Hash("time",1,"oncomplete","Finish","onCompleteTarget", this.gameObject));
	}
	
	/// <summary>
	/// Success ending for the answered column. After hiding the kept digits it either opens the
	/// next column or, after the last one (tens below level 2, hundreds from level 2), lifts the
	/// scene and calls Finish when the path tween ends.
	/// </summary>
	private void ShowFlowerButton()
	{
		// Set per column; a later column's MoveErrorObject turns it back to false.
		m_currentTestIsCorrect = true;
		m_clickComposeButton = false;
		for (int i=0;i<m_clickFlowerArray.Count;i++)
		{
			m_clickFlowerArray[i].SetActive(false);
		}
		for(int i=0;i<m_moveFlowerArray.Count;i++)
		{
			Destroy(m_moveFlowerArray[i]);
		}
		m_moveFlowerArray.Clear();
		// m_clickNum 1: redo is allowed again, ComposeTen is switched off, and the ones column's
		// Up and Down children are hidden while all four tens-column children are shown.
		if (m_clickNum == 1)
		{
			m_controlRodo = false;
			// The tens list can only grow past the generated digit through a composed hundred; in
			// that case the last flower's colour child is shown again.
			if (m_addendTenArray.Count > m_addendTen[m_currentTest])
			{
				m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}
			if (m_currentLevel > 1)
			{
				m_composeHundred.SetActive(true);
			}
			// Both the collider and the OnMouseAction of ComposeTen are disabled, so it stays
			// inert even if shown again.
			m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
			m_composeTen.GetComponent<OnMouseAction>().enabled = false;
			m_one.transform.Find("Up").gameObject.SetActive(false);
			m_one.transform.Find("Down").gameObject.SetActive(false);
			m_ten.transform.Find("Up").gameObject.SetActive(true);
			m_ten.transform.Find("Down").gameObject.SetActive(true);
			m_ten.transform.Find("Zero").gameObject.SetActive(true);
			m_ten.transform.Find("Flower").gameObject.SetActive(true);
		}else if(m_clickNum == 2)
		{
			if (m_addendHundredArray.Count > m_addendHundred[m_currentTest])
			{
				m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}
			// Below level 2 tens is the last column, so the tens boxes close and the scene lifts.
			if (m_currentLevel < 2)
			{
				m_ten.transform.Find("Up").gameObject.SetActive(false);
				m_ten.transform.Find("Down").gameObject.SetActive(false);
				iTween.MoveTo(m_fixedParent,iTween.Hash("y",2.5f,"easeType","linear","time",0.5));
				iTween.MoveTo(m_removeParent,iTween.Hash("y",2.5f,"easeType","linear","time",0.5));
				// Finish is the path tween's oncomplete, so it runs when the 0.5 s lift ends.
				iTween.MoveTo(m_walkingPath,iTween.Hash("y",-5.6f,"easeType","linear","time",0.5,"oncomplete","Finish","onCompleteTarget", this.gameObject));
			}else
			{
				// Otherwise the hundreds column opens and ComposeHundred is switched off.
				m_controlRodo = false;
				m_ten.transform.Find("Up").gameObject.SetActive(false);
				m_ten.transform.Find("Down").gameObject.SetActive(false);
				m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
				m_composeHundred.GetComponent<OnMouseAction>().enabled = false;
				m_hundred.transform.Find("Up").gameObject.SetActive(true);
				m_hundred.transform.Find("Down").gameObject.SetActive(true);
				m_hundred.transform.Find("Zero").gameObject.SetActive(true);
				m_hundred.transform.Find("Flower").gameObject.SetActive(true);
			}
		}else
		{
			// Third answer: the hundreds boxes close and the problem finishes the same way.
			if (m_currentLevel > 1)
			{
				m_hundred.transform.Find("Up").gameObject.SetActive(false);
				m_hundred.transform.Find("Down").gameObject.SetActive(false);
			}
			iTween.MoveTo(m_fixedParent,iTween.Hash("y",2.5f,"easeType","linear","time",0.5));
			iTween.MoveTo(m_removeParent,iTween.Hash("y",2.5f,"easeType","linear","time",0.5));
			iTween.MoveTo(m_walkingPath,iTween.Hash("y",-5.6f,"easeType","linear","time",0.5,"oncomplete","Finish","onCompleteTarget", this.gameObject));
		}
		// Cleared last so the next column starts with no kept digits.
		m_clickFlowerArray.Clear();
	}
    
}
