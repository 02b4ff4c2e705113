/*
 * Runs a seven-problem exercise in column addition with regrouping. It is laid out as a
 * hundreds/tens/ones board where petals count ones, flowers count tens and bound flowers count
 * hundreds. InitGameVariables draws every problem's digits up front by level, and BuildSectionUI
 * builds the board for m_currentTest. MouseActions then lets the player pick a count for each
 * column in turn, ones first: m_clickNum tracks how many columns are committed, and the compose
 * buttons carry a ten or a hundred into the next column. Each commit runs a judge that compares
 * the pick with the column's true total and animates copies of the pieces into place. iTween
 * callbacks then chain either to ShowFlowerButton, which opens the next column, or to
 * MoveErrorObject; both end in Finish, which reports to SectionManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Inherits from SectionManager the player, beacon, redo, info, gold and tablet confirm members
/// used below; the overrides plug this section's board into the base class's input and scoring
/// flow.
/// </summary>
public class RCIAWIntroToRegroupingManager : SectionManager
{
	//Game objects and variables, alter these as you see fit
	private GameObject m_walkingPath = null;
	/// <summary>
	/// The three place-value columns. The sizes of their TransparentUp children drive the layout of
	/// every piece, button and label.
	/// </summary>
	private GameObject m_hundred = null;
	private GameObject m_ten = null;
	private GameObject m_one = null;
	private GameObject m_line = null;
	private GameObject m_addSign = null;
	/// <summary>
	/// Label showing the count currently highlighted. It is repositioned over whichever column
	/// m_clickNum selects and hidden whenever a pick is cleared or committed.
	/// </summary>
	private GameObject m_tips = null;
	/// <summary>
	/// Holds the board: columns, result line, plus sign, tips and compose buttons. NewTest destroys
	/// it and BuildSectionUI recreates it, and the end-of-test animations lift it as one piece.
	/// </summary>
	private GameObject m_fixedParent = null;
	/// <summary>
	/// Holds the pieces spawned for the problem, the carried pieces and the animated copies, so
	/// NewTest can remove them all with one Destroy.
	/// </summary>
	private GameObject m_removeParent = null;
	/// <summary>
	/// m_composeTen is clickable from the start except at level 0. m_composeHundred and
	/// m_composeThousand stay hidden until ShowFlowerButton reveals them after the column below is
	/// done.
	/// </summary>
	private GameObject m_composeThousand = null;
	private GameObject m_composeTen = null;
	private GameObject m_composeHundred = null;
	private GameObject m_bgForMenu = null;
	/// <summary>
	/// Tablet only. It holds the number or Zero child chosen by the last tap, pending
	/// p_iOSConfirmButton; its name is parsed to undo that highlight when another child or a
	/// compose button is tapped.
	/// </summary>
	private GameObject m_clickObj = null;
	/// <summary>
	/// Tablet only. It holds the compose button that got a down event; the carry fires on the
	/// following up only if this is still set, and an exit from that button clears it.
	/// </summary>
	private GameObject m_iosObj = null;

	/// <summary>
	/// Pieces spawned per column for the current problem. The addend lists also receive the piece
	/// carried in by a compose button, so Count minus the problem's addend digit gives the number
	/// of carries, 0 or 1.
	/// </summary>
	private List<GameObject> m_addendOneArray = new List<GameObject>();
	private List<GameObject> m_augendOneArray = new List<GameObject>();
	private List<GameObject> m_addendTenArray = new List<GameObject>();
	private List<GameObject> m_augendTenArray = new List<GameObject>();
	private List<GameObject> m_addendHundredArray = new List<GameObject>();
	private List<GameObject> m_augendHundredArray = new List<GameObject>();
	/// <summary>
	/// Board children the player committed for the column being judged. Its Count is the picked
	/// value, and the judges use their transforms as animation targets.
	/// </summary>
	private List<GameObject> m_clickFlowerArray = new List<GameObject>();
	/// <summary>
	/// Full-colour copies of the column's pieces that the judges fly onto the picked slots.
	/// ShowFlowerButton destroys them and clears the list, and NewTest clears it with the rest.
	/// </summary>
	private List<GameObject> m_moveFlowerArray = new List<GameObject>();
	/// <summary>
	/// Pieces left over on either side of a mismatch. MoveErrorObject drops them onto the path, and
	/// UpdatePlayerOnFailure aims the beacon at the leftmost one.
	/// </summary>
	private List<GameObject> m_errorFlowerArray = new List<GameObject>();
	/// <summary>
	/// World positions of the tens column's children 1 to 10, recorded when a pick above ten pushes
	/// them behind. Entries 0 to 9 are read back to restore them.
	/// </summary>
	private List<Vector3> m_saveTempPos = new List<Vector3>();

	/// <summary>
	/// Number of problems. It sizes every per-problem array in InitGameVariables and is the
	/// denominator of the progress fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentTest = 0;								//Keep track of which test user is currently on
	private bool m_currentTestIsCorrect = false;				//Keep track of if user has got the current test correct

	/// <summary>
	/// While true, MouseActions ignores all input. It is set when a commit or carry starts and
	/// cleared by ShowFlowerButton, ControlRodo, a correct judge that waits for a carry, or
	/// NewTest.
	/// </summary>
	private bool m_duringAnimation = false;

	/// <summary>
	/// Read from GameController in InitGameVariables. 0 gives problems without carries and hides
	/// compose-ten; 1 to 3 and higher widen the digit ranges and allow the hundred and thousand
	/// buttons.
	/// </summary>
	private int m_currentLevel;
	private int[] m_randomPetal;

	/// <summary>
	/// m_hX/m_hY, m_tX/m_tY and m_oX/m_oY are the width and height of the TransparentUp child of
	/// m_hundred, m_ten and m_one, measured in BuildSectionUI after instantiation.
	/// </summary>
	private float m_hY;
	private float m_hX;
	private float m_tY;
	private float m_tX;

	private float m_oY;
	private float m_oX;

	/// <summary>
	/// One digit per problem, indexed by m_currentTest. The addend's pieces start at the top edge
	/// of each column's TransparentUp, and the augend's pieces start at its centre.
	/// </summary>
	private int[] m_addendOne;
	private int[] m_addendTen;
	private int[] m_addendHundred;

	private int[] m_augendOne;
	private int[] m_augendTen;
	private int[] m_augendHundred;

	/// <summary>
	/// Colour name per problem. Pieces and board children each have a child of that name, and
	/// switching it on shows the colour; Find on that name fails if a prefab lacks it.
	/// </summary>
	private string[] m_color;

	/// <summary>
	/// Columns committed so far: 0 while picking ones, 1 for tens, 2 for hundreds, 3 when done. It
	/// is incremented before the judge runs, so inside the judges and ShowFlowerButton the value 1
	/// means the ones were just answered.
	/// </summary>
	private int m_clickNum;

	/// <summary>
	/// True once a compose button was used for the column being picked. Numbering then starts at
	/// 11, because children 1 to 10 are hidden and the carried piece stands for them;
	/// ShowFlowerButton resets it.
	/// </summary>
	private bool m_clickComposeButton;

    //Prefabs
    GameObject m_walkingPathPrefab = null;
	/// <summary>
	/// Filled by LoadAssetBundle. A few of these are modified in place (the tips font, the flower
	/// renderers), so every later Instantiate inherits the change.
	/// </summary>
	GameObject m_hundredPrefab = null;
	GameObject m_tenPrefab = null;
	GameObject m_onePrefab = null;
	GameObject m_flowerBindPrefab = null;
	GameObject m_flowerPrefab = null;
	GameObject m_petalPrefab = null;
	GameObject m_linePrefab = null;
	GameObject m_addPrefab = null;
	GameObject m_composeThousandPrefab = null;
	GameObject m_composeTenPrefab = null;
	GameObject m_composeHundredPrefab = null;
	GameObject m_tipsPrefab = null;
	Sprite m_bgPrefab = null;
	GameObject m_bgForMenuPrefab = null;

	/// <summary>
	/// While true, the return, info and gold buttons and redo are ignored. Redo would call NewTest
	/// and destroy objects that iTween is still moving. ControlRodo, ShowFlowerButton and NewTest
	/// clear it.
	/// </summary>
	private bool m_controlRodo = false;

	/// <summary>
	/// Order matters here. LoadAssetBundle must fill the prefabs before InitGameVariables uses
	/// m_bgPrefab and m_bgForMenuPrefab, and BuildSectionUI reads the digits and colour that
	/// InitGameVariables generated for m_currentTest 0.
	/// </summary>
	void Start ()
	{
		//Create common UI elements and load the prefabs from the asset bundle
		base.BuildCommonUI();
		LoadAssetBundle();

		//Initialize game objects and variables
		InitGameVariables();
		
		//Set current test and build UI
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	//Load any asset bundles attached to this prefab
	protected override void LoadAssetBundle()
	{
        Font defaultFont = ResourceManager.Instance.defaultChineseFont;
        // Each asset is looked up by name in p_assetBundle. A name missing from the bundle leaves
        // its field null, and the first use of that field fails.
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
		// These two lines change the loaded Tips prefab itself, so every tips board instantiated
		// later uses the default Chinese font. The renderer material is set to the font's material
		// so the text draws from that font's texture.
		m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = defaultFont;
		m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = defaultFont.material;
		m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("BG");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
    }
	
	//Initialize variables and game objects
	protected override void InitGameVariables()
	{
		// Swaps the scene's Background sprite and adds the menu backdrop. NewTest only calls
		// BuildSectionUI, so this runs once per section.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;
		m_bgForMenu = Instantiate(m_bgForMenuPrefab);
		m_currentLevel = GameController.Instance.currentLevel;
		// All m_maxTest problems are generated in this one pass, so redo and later tests read the
		// same stored digits.
		m_addendOne = new int[m_maxTest];
		m_addendTen = new int[m_maxTest];
		m_addendHundred = new int[m_maxTest];
		m_augendOne = new int[m_maxTest];
		m_augendTen = new int[m_maxTest];
		m_augendHundred = new int[m_maxTest];
		m_color = new string[m_maxTest];
		int m_hundredSalt = 0;

		// Random.Range with ints excludes its upper bound, so Range(1, 10) gives 1 to 9 and
		// Range(1, 9) gives 1 to 8.
		for (int i = 0; i < m_maxTest; i++)
		{
			if(m_currentLevel > 0)
			{
				// Levels 1 to 3 keep the augend's hundreds at 0 and the addend's hundreds at 1 to
				// 8. Level 1 also keeps the augend's tens at 0, level 2 lets them be 0 to 9, and
				// level 3 additionally lets the addend's ones be 0.
				if(m_currentLevel == 1)
				{
					m_augendOne[i] = Random.Range(1, 10);
					m_addendOne[i] = Random.Range(1, 10);
					m_addendTen[i] = Random.Range(1, 10);
					m_augendTen[i] = 0;
					m_hundredSalt = Random.Range(1, 9);
					m_addendHundred[i] = m_hundredSalt;
					m_augendHundred[i] = 0;
				}
				else if(m_currentLevel == 2)
				{
					m_augendOne[i] = Random.Range(1, 10);
					m_addendOne[i] = Random.Range(1, 10);
					m_addendTen[i] = Random.Range(1, 10);
					m_augendTen[i] = Random.Range(0, 10);
					m_hundredSalt = Random.Range(1, 9);
					m_addendHundred[i] = m_hundredSalt;
					m_augendHundred[i] = 0;
				}
				else if(m_currentLevel == 3)
				{
					m_augendOne[i] = Random.Range(1, 10);
					m_addendOne[i] = Random.Range(0, 10);
					m_addendTen[i] = Random.Range(1, 10);
					m_augendTen[i] = Random.Range(0, 10);
					m_hundredSalt = Random.Range(1, 9);
					m_addendHundred[i] = m_hundredSalt;
					m_augendHundred[i] = 0;
				}
				else
				{
					m_augendOne[i] = Random.Range(1, 10);
					m_addendOne[i] = Random.Range(0, 10);
					m_addendTen[i] = Random.Range(1, 10);
					m_augendTen[i] = Random.Range(1, 10);
					m_hundredSalt = Random.Range(1, 9);
					m_addendHundred[i] = Random.Range(1, m_hundredSalt);
					m_augendHundred[i] = m_hundredSalt - m_addendHundred[i];
				}
				
				// Redraw the same index (i-- undoes the loop's increment) in three cases: the
				// problem repeats the previous one digit for digit, the hundreds exceed 9, or the
				// hundreds are exactly 9 and the lower columns carry. && binds tighter than ||, so
				// the six equality tests form one clause. Example: hundreds 5+4 with tens 6+3 and
				// ones 8+5 gives 90+13 = 103 ≥ 100, so the problem is redrawn. Index 0 is never
				// checked.
				if(i > 0)
				{
					if(m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1] && 
					   m_augendTen[i] == m_augendTen[i - 1] && m_addendTen[i] == m_addendTen[i - 1] && 
					   m_augendHundred[i] == m_augendHundred[i - 1] && m_addendHundred[i] == m_addendHundred[i - 1] || 
				  	   m_addendHundred[i] + m_augendHundred[i] > 9 || (m_addendHundred[i] + m_augendHundred[i] == 9 && 
				       (m_addendTen[i] + m_augendTen[i]) * 10 + m_addendOne[i] + m_augendOne[i] >= 100))
					{
						i--;
					}
				}
			}
			else
			{
				m_augendOne[i] = Random.Range(1, 9);
				m_addendOne[i] = Random.Range(1, 9 - m_augendOne[i]);
				m_augendTen[i] = Random.Range(1, 6);
				m_addendTen[i] = Random.Range(1, 6 - m_augendTen[i]);
				m_hundredSalt = Random.Range(2, 5);										// m_hundredSalt 万一没有赋值 不能计算
				m_addendHundred[i] = m_hundredSalt;
				m_augendHundred[i] = Random.Range(1, m_hundredSalt);
					
				// Only ones and tens are compared with the previous problem here, and i-- again
				// redraws the same slot.
				if(i > 0 && m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1] && 
				   m_augendTen[i] == m_augendTen[i - 1] && m_addendTen[i] == m_addendTen[i - 1])
				{
					i--;
				}
			}

			// Range(0, 5) yields 0 to 4, picking one of the five named colours. On a redraw the
			// colour is picked again along with the digits.
			switch(Random.Range(0, 5))
			{
				case 0: m_color[i] = "Blue";
					break;
				case 1: m_color[i] = "Yellow";
					break;
				case 2:	m_color[i] = "Pink";
					break;
				case 3:	m_color[i] = "Orange";
					break;
				case 4:	m_color[i] = "Purple";
					break;
				default: m_color[i] = "Red";
					break;
			}
		}
    }

    //Set up your section for the current test
    protected override void BuildSectionUI()
	{
		// Each build starts with the tablet confirm button hidden. It is shown again only when a
		// number or Zero is tapped.
		ChangeiOSConfirmButton (false);
		//Make action objects
		if(!m_walkingPath)
		{
			m_walkingPath = Instantiate(m_walkingPathPrefab);
		}
		else
		{
			m_walkingPath.transform.position = new Vector3(0.0f, -7.5f, 0.0f);
		}
		
		// Everything parented to m_fixedParent goes when NewTest destroys it. Positions below are
		// set in world space before SetParent, which keeps world positions.
		m_fixedParent = new GameObject("Parent");
		//数位板
		m_hundred = Instantiate(m_hundredPrefab);
		m_ten = Instantiate(m_tenPrefab);
		m_one = Instantiate(m_onePrefab);
		// Only the ones column starts with its pick controls active. ShowFlowerButton hands Up,
		// Down, Zero and Flower over to the tens and then the hundreds.
		m_one.transform.Find("Up").gameObject.SetActive(true);
		m_one.transform.Find("Down").gameObject.SetActive(true);
		m_one.transform.Find("Zero").gameObject.SetActive(true);
		m_one.transform.Find("Flower").gameObject.SetActive(true);

		// Sizes are measured from the instantiated columns, so the layout follows the prefabs'
		// actual bounds rather than fixed numbers.
		m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

		m_hundred.transform.position = new Vector3(0.0f, -0.85f, 0.0f);
		// The columns sit edge to edge: each centre is the previous centre plus half of both
		// widths.
		m_ten.transform.position = new Vector3(m_hundred.transform.position.x + (m_hX / 2) + (m_tX / 2), -0.85f, 0.0f);
		m_one.transform.position = new Vector3(m_ten.transform.position.x + (m_tX / 2) + (m_oX / 2), -0.85f, 0.0f);
		m_hundred.transform.SetParent(m_fixedParent.transform);
		m_ten.transform.SetParent(m_fixedParent.transform);
		m_one.transform.SetParent(m_fixedParent.transform);

		m_line = Instantiate(m_linePrefab);
		m_addSign = Instantiate(m_addPrefab);
		
		// Midpoint of the gap between the bottom of the ones TransparentUp and the top of its
		// TransparentDown: the bottom edge minus half that gap. The result line is drawn at this
		// height and the plus sign 1 unit above it.
		float m_saltY = m_one.transform.Find("TransparentUp").position.y - (m_oY / 2) - (m_one.transform.Find("TransparentUp").position.y - 
			m_one.transform.Find("TransparentDown").position.y - (m_oY / 2) - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2) / 2;
		
		// Shifting the parent by -(tX/2 + oX/2) centres the whole board on x 0. The hundreds' left
		// edge lands at -(hX+tX+oX)/2 and the ones' right edge at +(hX+tX+oX)/2. With widths 3, 2
		// and 2, the edges are -3.5 and 3.5.
		m_fixedParent.transform.position = new Vector3(-(m_tX / 2) - (m_oX / 2), 0.0f, 0.0f);
		m_line.transform.localScale = new Vector3(2.4f, 1.0f, 1.0f);
		// Set after the parent shift, so both follow the shifted columns. The sign sits half a
		// unit left of the hundreds' left edge, and the line starts at the ones' right edge.
		m_addSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2 - 0.5f, m_saltY + 1.0f, 0.0f);
		m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX / 2, m_saltY, 0.0f);

		m_line.transform.SetParent(m_fixedParent.transform);
		m_addSign.transform.SetParent(m_fixedParent.transform);

		//提示板
		m_tips = Instantiate(m_tipsPrefab);
		m_tips.transform.SetParent(m_fixedParent.transform);
		m_tips.SetActive(false);

		//十凑百 按钮
		m_composeTen = Instantiate(m_composeTenPrefab);
		m_composeTen.name = "ComposeTen";
		m_composeTen.AddComponent<BoxCollider2D>();
		m_composeTen.AddComponent<OnMouseAction>();
		// Placed just above the top of the ones TransparentUp, with its centre on the column's
		// left edge.
		m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX / 2, m_one.transform.Find("TransparentUp").position.y +
		                                               m_oY / 2 + m_composeTen.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0.0f);
		m_composeTen.transform.SetParent (m_fixedParent.transform);
		//百凑千  按钮
		m_composeHundred = Instantiate (m_composeHundredPrefab);
		m_composeHundred.name = "ComposeHundred";
		m_composeHundred.AddComponent<BoxCollider2D> ();
		m_composeHundred.AddComponent<OnMouseAction> ();
		m_composeHundred.transform.position = new Vector3 (m_ten.transform.position.x - m_tX / 2, m_ten.transform.Find("TransparentUp").position.y +
		                                                  m_tY / 2 + m_composeHundred.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0.0f);
		m_composeHundred.transform.SetParent (m_fixedParent.transform);
		m_composeHundred.SetActive (false);

		//三级科目 千
		m_composeThousand = Instantiate(m_composeThousandPrefab);
		m_composeThousand.name = "ComposeThousand";
		m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2, m_hundred.transform.Find("TransparentUp").position.y +
		                                                 m_hY / 2 + m_composeThousand.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0.0f);
		m_composeThousand.transform.SetParent(m_fixedParent.transform);
		m_composeThousand.SetActive(false);

		//操作区
		m_removeParent = new GameObject("RemoveObj");
		GameObject m_temp;
		// Ones petals are laid out five per row. Column i % 5 steps oX/6 right, and row i / 5
		// steps oY/8 down from the top edge of TransparentUp. For example, the seventh petal (i =
		// 6) sits in row 1, column 1.
		for(int i = 0; i < m_addendOne[m_currentTest]; i++)
		{
			m_temp = Instantiate(m_petalPrefab);
			float m_tempFloaerY = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 - (m_oY / 2 / 2 / 2) - (m_oY / 2 / 2 / 2) * (i / 5) - 
				m_temp.GetComponent<Renderer>().bounds.size.y / 2 + 0.3f;
			float m_tempFloaerX = m_one.transform.Find("TransparentUp").position.x - (m_oX / 2) + (m_oX / 2 / 2 / 1.5f) * (i % 5) + 
				m_temp.GetComponent<Renderer>().bounds.size.x / 2;
			m_temp.transform.position = new Vector3(m_tempFloaerX, m_tempFloaerY, 0.0f);
			m_temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendOneArray.Add(m_temp);
			m_temp.transform.SetParent(m_removeParent.transform);
		}
		
		// The augend's petals use the same grid but start from the centre of TransparentUp, so
		// they fill the lower half under the addend's.
		for(int i = 0; i < m_augendOne[m_currentTest]; i++)
		{
			m_temp = Instantiate(m_petalPrefab);
			float m_tempFloaerY = m_one.transform.Find("TransparentUp").position.y - (m_oY / 2 / 2 / 2) - (m_oY / 2 / 2 / 2) * (i / 5) - 
				m_temp.GetComponent<Renderer>().bounds.size.y / 2 + 0.3f;
			float m_tempFloaerX = m_one.transform.Find("TransparentUp").position.x - (m_oX / 2) + (m_oX / 2 / 2 / 1.5f) * (i % 5) + 
				m_temp.GetComponent<Renderer>().bounds.size.x / 2;
			m_temp.transform.position = new Vector3(m_tempFloaerX, m_tempFloaerY, 0.0f);
			m_temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendOneArray.Add(m_temp);
			m_temp.transform.SetParent(m_removeParent.transform);
		}
		
		// The prefab's own renderer is switched on before cloning, so every flower spawned below
		// starts with its base sprite visible. The judges later switch it off on the instances.
		m_flowerPrefab.GetComponent<SpriteRenderer>().enabled = true;
		// Tens flowers are laid out three per row, in cells tX/3 - 0.15 wide and tY/6 - 0.15 high.
		// For example, the fifth flower (i = 4) is in row 1, column 1.
		for(int i = 0; i < m_addendTen[m_currentTest]; i++)
		{
			m_temp = Instantiate(m_flowerPrefab);
			float m_tempFloaerY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 -
				(m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
			float m_tempFloaerX = m_ten.transform.Find("TransparentUp").position.x - (m_tX / 2) + (m_tX / 3 / 2 + 0.15f) + 
				(m_tX / 3 - 0.15f) * (i % 3);
			m_temp.transform.position = new Vector3(m_tempFloaerX, m_tempFloaerY, 0.0f);
			// Shows this problem's colour by activating the matching child; every piece built
			// below does the same.
			m_temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendTenArray.Add(m_temp);
			m_temp.transform.SetParent(m_removeParent.transform);
		}
		
		for(int i = 0; i < m_augendTen[m_currentTest]; i++)
		{
			m_temp = Instantiate(m_flowerPrefab);
			float m_tempFloaerY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
			float m_tempFloaerX = m_ten.transform.Find("TransparentUp").position.x - (m_tX / 2) + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
			m_temp.transform.position = new Vector3(m_tempFloaerX, m_tempFloaerY, 0.0f);
			m_temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendTenArray.Add(m_temp);
			m_temp.transform.SetParent(m_removeParent.transform);
		}

		m_flowerBindPrefab.GetComponent<SpriteRenderer>().enabled = true;
		// Hundreds use the same three-per-row grid sized from the hundreds column, lifted a
		// further 0.1.
		for(int i = 0; i < m_addendHundred[m_currentTest]; i++)
		{
			m_temp = Instantiate(m_flowerBindPrefab);
			float m_tempFloaerY = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 -
				(m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
			float m_tempFloaerX = m_hundred.transform.Find("TransparentUp").position.x - (m_hX / 2) + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
			m_temp.transform.position = new Vector3(m_tempFloaerX, m_tempFloaerY + 0.1f, 0.0f);
			m_temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_addendHundredArray.Add(m_temp);
			m_temp.transform.SetParent(m_removeParent.transform);
		}
		
		for(int i = 0; i < m_augendHundred[m_currentTest]; i++)
		{
			m_temp = Instantiate(m_flowerBindPrefab);
			float m_tempFloaerY = m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
			float m_tempFloaerX = m_hundred.transform.Find("TransparentUp").position.x - (m_hX / 2) + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
			m_temp.transform.position = new Vector3(m_tempFloaerX, m_tempFloaerY + 0.1f, 0.0f);
			m_temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_augendHundredArray.Add(m_temp);
			m_temp.transform.SetParent(m_removeParent.transform);
		}

		// Per-test pick state starts over: no column committed and no carry pending for the ones.
		m_clickNum = 0;
		m_clickComposeButton = false;

		//不能进行给小的数字，凑整的时候
		if(m_currentLevel < 1)
		{
			m_composeTen.SetActive(false);
		}

		if (ResourceManager.Instance.isTablet) 
		{
			ChangeiOSConfirmButton(false);
		}
		
		// Shrinks the player and stands it on the top edge of the walking path.
		p_player.transform.localScale = new Vector3 (0.7f, 0.7f, 1.0f);
        p_player.transform.position = new Vector3(p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0.0f);
	}

	//Override the default MouseActions method in SectionManager
	protected override void MouseActions(GameObject sender, string eventString)
	{
        // Input is dropped entirely while pieces animate. m_controlRodo additionally filters the
        // return, info and gold buttons before the base class can act on them.
        if (m_duringAnimation) return;
        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold) return;
        }

		//Call the parent method if you want to use the default input actions
		base.MouseActions(sender, eventString);
		
		//Return if the scene is blocked or the input is from an unwanted source
		if (p_blocked) return;

		// Redo reacts only to down and only when no carry or judge animation holds m_controlRodo.
		if (sender == p_redo && eventString == "down" && !m_controlRodo)
		{
			RedoCurrentTest();
        }

		// Compose buttons: on desktop, hovering shows the Enter highlight and a down triggers the
		// carry. On tablets, a down selects the button through m_iosObj and the matching up
		// triggers it.
		if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand) 
		{
			if(eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
			}
			if(eventString == "exit")				//鼠标不触摸凑10按钮的时候判定
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				if(ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}

			// A tap on a compose button first undoes any number picked but not yet confirmed. That
			// way the carry starts from an unhighlighted column and the confirm button is hidden.
			if(ResourceManager.Instance.isTablet && eventString == "down")
			{
				//选中转化按钮后判定是否按过数字
				if(m_clickObj)
				{
					// m_clickObj is only assigned on tablets. Undoing walks from 1, or from 11
					// after a carry, up to the pending number, with the same per-column rules as
					// the desktop exit branch. A pending Zero parses as 0, so the loop does
					// nothing.
					int m_clickBeginNum = 1;
					if(m_clickComposeButton)
					{
						m_clickBeginNum = 11;
					}
					
					int m_cNum = 0;
					
					if(m_clickObj.name == "Zero")
					{
						m_cNum = 0;
					}
					else
					{
						m_cNum = int.Parse(m_clickObj.name);
					}
					
					for(int i = m_clickBeginNum; i <= m_cNum; i++)
					{
						if(m_clickNum == 0)
						{
							m_clickObj.transform.parent.transform.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else if(m_clickNum == 1)
						{
							m_clickObj.transform.parent.transform.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							// A tens pick above ten had pushed children 1 to 10 behind, so their
							// sorting order 6, saved position and FlowerBg state are restored
							// here.
							if(i > 10)
							{
								for(int j = 1; j < 11; j++)
								{
									m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
									m_ten.transform.Find("Flower").Find(j.ToString()).position = m_saveTempPos[j - 1];
									m_clickObj.transform.parent.transform.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
								}
								m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
						}
						else
						{
							m_clickObj.transform.parent.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							if(i < 10 && m_clickObj.transform.parent.transform.Find("Nursery1"))
							{
								m_clickObj.transform.parent.transform.Find("Nursery1").gameObject.SetActive(false);
							}
							if(i < 20 && m_clickObj.transform.parent.transform.Find("Nursery2"))
							{
								m_clickObj.transform.parent.transform.Find("Nursery2").gameObject.SetActive(false);
							}
						}
					}
					m_tips.SetActive(false);
					m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
					ChangeiOSConfirmButton(false);
				}
				
				sender.transform.Find("Enter").gameObject.SetActive(true);
				m_iosObj = sender;
			}
			
			// Desktop triggers on down; tablets trigger on an up that follows a down which left
			// m_iosObj set. The button then hides, and m_clickComposeButton makes further picks in
			// this column number from 11.
			if((eventString == "down" && !ResourceManager.Instance.isTablet) || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
			{
				m_duringAnimation = true;
				if(ResourceManager.Instance.isTablet)
				{
					m_iosObj = null;
				}
				sender.transform.Find("Enter").gameObject.SetActive(false);
				sender.SetActive(false);
				
				m_clickComposeButton = true;
				
				// Hides ones children 1 to 10, which the carried ten replaces, and spawns a flower
				// at the ones column's pos marker as one more tens addend. It rises to the
				// button's height over 0.5 s, then MoveComposeFloaer slides it to the tens column.
				if(sender.name == "ComposeTen")
				{
					m_controlRodo = true;

					for(int i = 1; i <= 10; i++)
					{
						m_one.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
					}

					m_addendTenArray.Add(Instantiate(m_flowerPrefab));
					m_addendTenArray[m_addendTenArray.Count - 1].transform.position = m_one.transform.Find("pos").position;
					m_addendTenArray[m_addendTenArray.Count - 1].transform.localScale = new Vector3(0.45f, 0.45f, 0.0f);
					m_addendTenArray[m_addendTenArray.Count - 1].transform.SetParent(m_removeParent.transform);
					// If the ones were already committed, the carried flower is coloured at once.
					// Otherwise it stays plain until ShowFlowerButton colours it after the ones
					// are judged.
					if(m_clickNum == 1)
					{
						m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
					}

					iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash("y", sender.transform.position.y, "easeType", "linear", "time", 0.5f,
					                                                        "oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
				}
				else if(sender.name == "ComposeHundred")
				{
					m_controlRodo = true;

					for(int i = 1; i <= 10; i++)
					{
						m_ten.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
					}

					m_addendHundredArray.Add (Instantiate(m_flowerBindPrefab));
					m_addendHundredArray[m_addendHundredArray.Count - 1].transform.position = m_ten.transform.Find ("Down").position;
					m_addendHundredArray[m_addendHundredArray.Count -1].transform.localScale = new Vector3(0.6f, 0.6f, 0.0f);

					m_addendHundredArray[m_addendHundredArray.Count - 1].transform.SetParent (m_removeParent.transform);
					if(m_clickNum == 2)
					{
						m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
					}
					iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("y", sender.transform.position.y, "easeType", "linear", "time", 0.5f,
						                                                        "oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
				}
			}
		} 

		// Zero is a pick of nothing for the current column. On tablets the confirm button stands
		// in for it when the pending selection is Zero.
		if(sender.name == "Zero" || (sender == p_iOSConfirmButton && m_clickObj && m_clickObj.name == "Zero"))
		{
			// Hovering or tapping Zero first undoes any pending tablet pick. It then shows the
			// tips reading 0 over the column that m_clickNum selects.
			if(eventString == "enter" && sender != p_iOSConfirmButton)
			{
				if(m_clickObj)
				{
					int m_clickBeginNum = 1;
					if(m_clickComposeButton)
					{
						m_clickBeginNum = 11;
					}
					
					int m_cNum = 0;
					
					if(m_clickObj.name == "Zero")
					{
						m_cNum = 0;
					}
					else
					{
						m_cNum = int.Parse(m_clickObj.name);
					}
					
					for(int i = m_clickBeginNum; i <= m_cNum; i++)
					{
						if(m_clickNum == 0)
						{
							m_clickObj.transform.parent.transform.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						else if(m_clickNum == 1)
						{
							m_clickObj.transform.parent.transform.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							if(i > 10)
							{
								for(int j = 1; j < 11; j++)
								{
									m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
									m_ten.transform.Find("Flower").Find(j.ToString()).position = m_saveTempPos[j - 1];
									m_clickObj.transform.parent.transform.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
								}
								m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
						}
						else
						{
							m_clickObj.transform.parent.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							if(i < 10 && m_clickObj.transform.parent.transform.Find("Nursery1"))
							{
								m_clickObj.transform.parent.transform.Find("Nursery1").gameObject.SetActive(false);
							}
							if(i < 20 && m_clickObj.transform.parent.transform.Find("Nursery2"))
							{
								m_clickObj.transform.parent.transform.Find("Nursery2").gameObject.SetActive(false);
							}
						}
					}
					m_tips.SetActive(false);
				}
				
				sender.transform.Find("Enter").gameObject.SetActive(true);
				// Each placement aligns the tips board's left and top edges with those of the
				// column's TransparentDown.
				if(m_clickNum == 0)
				{
					m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - 
					m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
					m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 -
					m_tips.GetComponent<Renderer>().bounds.size.y / 2);
				}
				if(m_clickNum == 1)
				{
					m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - 
					                                        m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
					                                        m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 -
					                                        m_tips.GetComponent<Renderer>().bounds.size.y / 2);
				}
				if(m_clickNum == 2)
				{
					m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - 
					                                        m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
					                                        m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 -
					                                        m_tips.GetComponent<Renderer>().bounds.size.y / 2);
				}
				m_tips.SetActive(true);
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 0.ToString();

				// On tablets Zero becomes the pending pick and waits for the confirm button.
				if(ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(true);
					m_clickObj = sender;
				}
			}
			
			if(eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				m_tips.SetActive(false);
			}
			
			// Committing Zero: m_clickNum advances, and the Zero child loses its collider and
			// handler and hides. That column's Flower group hides, and the judge runs with an
			// empty m_clickFlowerArray, so only 10 per carry counts.
			if((eventString == "down" && !ResourceManager.Instance.isTablet) || (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj))
			{
				m_clickNum++;
				// On tablets the confirm button is the sender, so the pending Zero replaces it and
				// the selection clears. After this, the name check below returns, because Zero is
				// not a number.
				if(ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(false);
					sender = m_clickObj;
					m_clickObj = null;
				}
				Destroy(sender.GetComponent<BoxCollider2D>());
				Destroy(sender.GetComponent<OnMouseAction>());
				m_tips.SetActive(false);
				sender.SetActive(false);
				
				m_controlRodo = true;

				m_duringAnimation = true;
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

		// From here on, only children named 1 to 20 are handled; any other sender, such as Zero or
		// a compose button, returns here. The tablet confirm button skips the check because its
		// pending pick is a number.
		if(!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
		{
			bool m_isNum = false;
			for(int i = 1; i <= 20; i++)
			{
				if(i.ToString() == sender.name)
				{
					m_isNum = true;
				}
			}
			if(!m_isNum)
			{
				return;
			}
			
			// Parks the tips over the column being answered, as the Zero branch does.
			if(m_clickNum == 0)
			{
				m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - 
				                                        m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
				                                        m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 -
				                                        m_tips.GetComponent<Renderer>().bounds.size.y / 2);
			}
			if(m_clickNum == 1)
			{
				m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - 
				                                        m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
				                                        m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 -
				                                        m_tips.GetComponent<Renderer>().bounds.size.y / 2);
			}
			if(m_clickNum == 2)
			{
				m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - 
				                                        m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
				                                        m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 -
				                                        m_tips.GetComponent<Renderer>().bounds.size.y / 2);
			}
		}

		// Highlighting a pick follows the pointer on desktop. On tablets each tap replaces the
		// previous pending pick, which is first undone here along with the three Zero highlights.
		if(eventString == "enter" && sender != p_iOSConfirmButton)
		{
			if(m_clickObj)
			{
				int m_clickBeginNum = 1;
				if(m_clickComposeButton)
				{
					m_clickBeginNum = 11;
				}
				
				int m_cNum = 0;
				
				if(m_clickObj.name == "Zero")
				{
					m_cNum = 0;
				}
				else
				{
					m_cNum = int.Parse(m_clickObj.name);
				}
				
				for(int i = m_clickBeginNum; i <= m_cNum; i++)
				{
					if(m_clickNum == 0)
					{
						m_clickObj.transform.parent.transform.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
					}
					else if(m_clickNum == 1)
					{
						m_clickObj.transform.parent.transform.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						if(i > 10)
						{
							for(int j = 1; j < 11; j++)
							{
								m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
								m_ten.transform.Find("Flower").Find(j.ToString()).position = m_saveTempPos[j - 1];
								m_clickObj.transform.parent.transform.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
							m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
					}
					else
					{
						m_clickObj.transform.parent.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
						if(i < 10 && m_clickObj.transform.parent.transform.Find("Nursery1"))
						{
							m_clickObj.transform.parent.transform.Find("Nursery1").gameObject.SetActive(false);
						}
						if(i < 20 && m_clickObj.transform.parent.transform.Find("Nursery2"))
						{
							m_clickObj.transform.parent.transform.Find("Nursery2").gameObject.SetActive(false);
						}
					}
				}
				m_tips.SetActive(false);
				m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
				m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
				m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
			}
			
			// After a carry, the numbers 11 to 20 cover what is left in the column, so the tips
			// show the value modulo 10, with 20 shown as 10. For example, hovering 13 shows 3.
			int m_beginNum = 1;
			if(m_clickComposeButton)
			{
				m_beginNum = 11;
			}

			if(m_clickComposeButton)
			{
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
				if(int.Parse(sender.name) % 10 == 0)
				{
					m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 10.ToString();
				}
			}
			else
			{
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
			}

			// Lights every child from the start number up to the hovered one. Ones and tens switch
			// on the colour child; hundreds swap in the coloured bound sprite and show Nursery1 at
			// 10 and Nursery2 at 20.
			for(int i = m_beginNum; i <= int.Parse(sender.name); i++)
			{
				if(m_clickNum == 0)
				{
					sender.transform.parent.transform.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
				}
				else if(m_clickNum == 1)
				{
					sender.transform.parent.transform.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					if(i > 10)	//i大于10的时候，为了有分割下面的10个都变成透明
					{
						for(int j = 1; j < 11; j++)
						{
							// A tens pick above ten sends children 1 to 10 behind and records
							// their positions for the undo paths. FlowerBg appears only when the
							// tips value exceeds 10, which after a carry it cannot, since the tips
							// then show at most 10.
							m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = -1;
							m_saveTempPos.Add(m_ten.transform.Find("Flower").Find(j.ToString()).position);
							sender.transform.parent.transform.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						if(int.Parse(m_tips.transform.Find("Text").GetComponent<TextMesh>().text) > 10)
						{
							m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(true);
						}
					}
				}
				else
				{
					sender.transform.parent.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
					if(i == 10 && sender.transform.parent.transform.Find("Nursery1"))
					{
						sender.transform.parent.transform.Find("Nursery1").gameObject.SetActive(true);
					}
					if(i == 20 && sender.transform.parent.transform.Find("Nursery2"))
					{
						sender.transform.parent.transform.Find("Nursery2").gameObject.SetActive(true);
					}
				}
			}

			m_tips.SetActive(true);
			// On tablets the hovered number becomes the pending pick, and the confirm button
			// appears.
			if(ResourceManager.Instance.isTablet)
			{
				m_clickObj = sender;
				ChangeiOSConfirmButton(true);
			}
		}
		
		// Leaving a number on desktop undoes what enter lit: the colours, the tens order and
		// positions, the hundreds sprites and the nurseries. It also hides the tips.
		if(eventString == "exit" && !ResourceManager.Instance.isTablet)
		{
			int m_beginNum = 1;
			if(m_clickComposeButton)
			{
				m_beginNum = 11;
			}

			for(int i = m_beginNum; i <= int.Parse(sender.name); i++)
			{
				if(m_clickNum == 0)
				{
					sender.transform.parent.transform.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
				}
				else if(m_clickNum == 1)
				{
					sender.transform.parent.transform.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
					if(i > 10)
					{
						for(int j = 1; j < 11; j++)
						{
							m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
							m_ten.transform.Find("Flower").Find(j.ToString()).position = m_saveTempPos[j - 1];
							sender.transform.parent.transform.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
					}
				}
				else
				{
					sender.transform.parent.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
					if(i < 10 && sender.transform.parent.transform.Find("Nursery1"))
					{
						sender.transform.parent.transform.Find("Nursery1").gameObject.SetActive(false);
					}
					if(i < 20 && sender.transform.parent.transform.Find("Nursery2"))
					{
						sender.transform.parent.transform.Find("Nursery2").gameObject.SetActive(false);
					}
				}
			}
			m_tips.SetActive(false);
		}
		
		// Committing a number happens on down on desktop. On tablets it happens when confirm is
		// pressed with a pending pick, which then takes the place of sender.
		if((eventString == "down" && !ResourceManager.Instance.isTablet) || (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj))
		{
			if(ResourceManager.Instance.isTablet)
			{
				sender = m_clickObj;
				m_clickObj = null;
				ChangeiOSConfirmButton(false);
			}
			
			m_tips.SetActive(false);
			m_clickNum++;
			// The column's Zero is a sibling of the numbers' parent and is hidden so it can't be
			// picked after a number.
			sender.transform.parent.parent.transform.Find("Zero").gameObject.SetActive(false);
			
			// Children above the pick are destroyed, and the picked ones lose their input
			// components and go into m_clickFlowerArray, so its Count is the picked value. After a
			// carry only 11 to 20 are visited; for example, a pick of 14 keeps 11 to 14, four
			// items.
			if(m_clickComposeButton)
			{
				for(int i = 11; i <= 20; i++)
				{
					if(i > int.Parse(sender.name))
					{
						Destroy(sender.transform.parent.transform.Find(i.ToString()).gameObject);
					}
					else
					{
						Destroy(sender.transform.parent.transform.Find(i.ToString()).GetComponent<OnMouseAction>());
						if(!sender.transform.parent.transform.Find(i.ToString()).GetComponent<BoxCollider2D>())
						{
							Destroy(sender.transform.parent.transform.Find(i.ToString()).GetComponent<PolygonCollider2D>());
						}
						else
						{
							Destroy(sender.transform.parent.transform.Find(i.ToString()).GetComponent<OnMouseAction>());
						}
						m_clickFlowerArray.Add(sender.transform.parent.transform.Find(i.ToString()).gameObject);
					}
				}
			}
			else
			{
				for(int i = 1; i <= 20; i++)
				{
					if(i > int.Parse(sender.name))
					{
						Destroy(sender.transform.parent.transform.Find(i.ToString()).gameObject);
					}
					else
					{
						Destroy(sender.transform.parent.transform.Find(i.ToString()).GetComponent<OnMouseAction>());
						if(!sender.transform.parent.transform.Find(i.ToString()).GetComponent<BoxCollider2D>())
						{
							Destroy(sender.transform.parent.transform.Find(i.ToString()).GetComponent<PolygonCollider2D>());
						}
						else
						{
							Destroy(sender.transform.parent.transform.Find(i.ToString()).GetComponent<OnMouseAction>());
						}
						m_clickFlowerArray.Add(sender.transform.parent.transform.Find(i.ToString()).gameObject);
					}
				}
			}

			// The picked children drop their highlight while the copies fly in, and
			// ShowFlowerButton turns the colour back on if the column is right. For the hundreds
			// (m_clickNum 3) the sprite goes back to the plain bound flower.
			for(int i = 0; i < m_clickFlowerArray.Count; i++)
			{
				if(m_clickNum == 1)
				{
					m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
				}
				else if(m_clickNum == 2)
				{
					m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
					if(m_clickFlowerArray.Count > 10)
					{
						for(int j = 1; j < 11; j++)
						{
							m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
							m_ten.transform.Find("Flower").Find(j.ToString()).position = m_saveTempPos[j - 1];
							sender.transform.parent.transform.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}
						m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
					}
				}
				else
				{
					m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
				}
			}

			// Both locks stay set until the judge's animation chain clears them.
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
	
	//Redos the current test without changing which test the user is currently on
	private void RedoCurrentTest()
	{
		// Rebuilds the same problem: m_currentTest is not touched, so the digits and colour
		// repeat.
		m_currentTestIsCorrect = false;
		
		NewTest();
	}

	//Sets up a new test and destroys any old objects. Should be called whenever you need to build up a new test
	protected override void NewTest()
	{
		// Destroying the two parents removes every board child and spawned piece. The lists are
		// cleared so they don't keep destroyed objects. The locks are reset after BuildSectionUI,
		// so input resumes only on the fresh board.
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
		BuildSectionUI();
		m_duringAnimation = false;
		m_controlRodo = false;
	}
	
	//Possibly update the player if last test was a failure
	private void UpdatePlayerOnFailure()
	{
		// Moves the beacon's x to the leftmost error piece and keeps its y and z. With no error
		// pieces the beacon stays put. Example: pieces at x 1.2, -0.4 and 0.8 put it at -0.4.
		Vector3 m_tempVector = p_beaconMiddle.transform.position;
		for(int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			if(i == 0)
			{
				m_tempVector.x = m_errorFlowerArray[i].transform.position.x;
			}
			else
			{
				if(m_errorFlowerArray[i].transform.position.x < m_tempVector.x)
				{
					m_tempVector.x = m_errorFlowerArray[i].transform.position.x;
				}
			}
		}
		p_beaconMiddle.transform.position = m_tempVector;
		base.UpdatePlayerOnFailure();
	}
	
	//Call this function when the user has finished the section. This function should update the score bar, the player, and build a new test if needed
	private void Finish()
	{
		// Reached only through iTween oncomplete callbacks that name it as a string, so renaming
		// it breaks those chains. The player is reset to x -8.5 on the path before the base
		// update.
		p_player.transform.position = new Vector3(-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0.0f);
		
		if(m_currentTestIsCorrect)	//Test was correct, build a new test as long as we are not on the last test
		{
			m_currentTest++;							//Increment to the next test
			// After the third correct test, for example, 3 / 7 ≈ 0.43 is reported.
			float m_currentProgressPercent = (float)m_currentTest / (float)m_maxTest;		//Calculate progress where 0.0f is 0% and 1.0f is 100%
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(m_currentProgressPercent);
		}
		else	//Test was a failure
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Second leg of a carry, called by name from the iTween that MouseActions started, with the
	/// button's name as parameter. The carried piece slides for 0.1 s to the next column's centre
	/// x; a hundred also shrinks to 0.3.
	/// </summary>
	private void MoveComposeFloaer(string str)
	{
		if(str == m_composeTen.name)
		{
			iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash("x", 
			                                m_ten.transform.position.x, "easeType", "linear", "time", 0.1f));
			// If the ones were already committed, a 0.1 s iTween with only a time and an
			// oncomplete acts as a delay before ShowFlowerButton. Otherwise ControlRodo just
			// reopens input so the player can pick from 11.
			if(m_clickNum == 1)
			{
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.1f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}
			StartCoroutine(ControlRodo());
		}
		else if(str == m_composeHundred.name)
		{
			iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", 
			                      m_hundred.transform.position.x, "easeType", "linear", "time", 0.1f));
			iTween.ScaleTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", 0.3f, "y", 0.3f, "easeType", "linear", "time", 0.1f));
			if(m_clickNum == 2)
			{
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.1f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}
			StartCoroutine(ControlRodo());
		}
	}

	/// <summary>
	/// Clears both input locks 0.2 s after starting, after the 0.1 s slide has ended.
	/// </summary>
	private IEnumerator ControlRodo()
	{
		yield return new WaitForSeconds(0.2f);
		m_controlRodo = false;
		m_duringAnimation = false;
	}

	//第一个数位判定
	private void ClickOneJudge()
	{
		// Each petal gets a copy before the original's colour child fades to 40% alpha, so the
		// copy keeps full colour; like the original, its base renderer is off. Setting the parent
		// by index i relies on m_moveFlowerArray being empty on entry, and NewTest and
		// ShowFlowerButton clear it.
		for(int i = 0; i < m_addendOneArray.Count; i++)
		{
			m_addendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
			m_moveFlowerArray.Add(Instantiate(m_addendOneArray[i]));
			m_addendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
		}

		for(int i = 0; i < m_augendOneArray.Count; i++)
		{
			m_augendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
			m_moveFlowerArray.Add(Instantiate(m_augendOneArray[i]));
			m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
		}

		// The expected count is 10 × carries (addend list size minus the addend digit) plus the
		// picked count, compared with the real number of petals. Example 7 + 5: carrying and then
		// picking 12 gives 10 + 2 = 12, which is correct; picking 2 without a carry gives 2 < 12,
		// so 10 petals become errors.
		if((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
		{
			m_currentTestIsCorrect = false;
			// Copies up to the expected count fly to targets, and the rest become errors. With a
			// carry, the first ten go to the carried flower's Pos1 to Pos10 slots and are
			// reparented onto it, and later ones go to picked child i - 10. Without a carry, copy
			// i goes to picked child i.
			for(int i = 0; i < m_moveFlowerArray.Count; i++)
			{
				if(i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count)
				{
					if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1 && i < 10)
					{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
																"y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
		    				                                                           "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5f));
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30.0f, "easeType", "linear", "time", 0.5f));
						m_moveFlowerArray[i].transform.SetParent(m_addendTenArray[m_addendTenArray.Count - 1].transform);
					}
					else if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
					{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,
						                                                "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,
						                                                 "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
					}
					else
					{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
						                                                "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
						                                                 "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
					}
				}
				else
				{
					m_errorFlowerArray.Add(m_moveFlowerArray[i]);
				}
			}
			// After the 0.5 s flights and some margin, MoveErrorObject shows the mismatch and ends
			// the test.
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
		else if((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
		{
			m_currentTestIsCorrect = false;
			for(int i = 0; i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count; i++)
			{
				if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
				{
					if(m_moveFlowerArray.Count < 10)
					{
						if(i == 0)
						{
							m_errorFlowerArray.Add(m_addendTenArray[m_addendTenArray.Count - 1]);
						}

						if(i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
						{
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
							                                                "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
							                                                 "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
						}
						else if(i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
						{
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
							                                                "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
							                                                 "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5f));
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30.0f, "easeType", "linear", "time", 0.5f));
							m_moveFlowerArray[i].transform.SetParent(m_addendTenArray[m_addendTenArray.Count - 1].transform);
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
								iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
								                                                "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
								iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
								                                                 "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5f));
								iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30.0f, "easeType", "linear", "time", 0.5f));
								m_moveFlowerArray[i].transform.SetParent(m_addendTenArray[m_addendTenArray.Count - 1].transform);
							}
							else
							{
								iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,
							                                               		            "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
								iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,
							                                                		             "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
								iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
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
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
						                                                "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
						                                                 "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
					}
					else
					{
						m_errorFlowerArray.Add(m_clickFlowerArray[i]);
					}
				}
			}
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
		else
		{
			// Correct: the copies fly to their slots, shrunk to 0.45 of the slot scale on the
			// carried flower. Fewer than 10 picks means the column is done, and ShowFlowerButton
			// follows after 0.5 s. With 10 or more, input reopens so the player can press
			// compose-ten, whose callback then calls ShowFlowerButton.
			m_currentTestIsCorrect = true;
			for(int i = 0; i < m_moveFlowerArray.Count; i++)
			{
				if(i < 10 && m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
					                                                       "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x * 0.45f,
					                                                 "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y * 0.45f, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30.0f, "easeType", "linear", "time", 0.5f));
				}
				else if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,
					                                                      		"y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,
					                                                        	 "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
				}
				else
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
					                                                "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
					                                                 "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
				}
			}
			if(m_clickFlowerArray.Count < 10)
			{
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}
			else
			{
				m_duringAnimation = false;
				m_controlRodo = false;
			}
		}
	}

	//第二个数位
	private void ClickTenJudge()
	{
		// Same scheme one column up. Copies of every tens flower, including a ten carried from the
		// ones, are compared with 10 × carried hundreds plus the picked count. Example 46 + 38 at
		// level 2: 4 + 3 + 1 carried gives 8 flowers, so picking 8 with no hundred carried
		// matches.
		for(int i = 0; i < m_addendTenArray.Count; i++)
		{
			m_addendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
			m_moveFlowerArray.Add(Instantiate(m_addendTenArray[i]));
			m_addendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
		}
		
		for(int i = 0; i < m_augendTenArray.Count; i++)
		{
			m_augendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
			m_moveFlowerArray.Add(Instantiate(m_augendTenArray[i]));
			m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
		}
		
		if((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
		{
			m_currentTestIsCorrect = false;
			for(int i = 0; i < m_moveFlowerArray.Count; i++)
			{
				if(i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count)
				{
					if(m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1 && i < 10)
					{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
						                                                "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
						                                                 "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5f));
						// Flowers turn to 90 minus the slot's angle, where petals use the slot's
						// angle plus 30.
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90.0f - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z, "easeType", "linear", "time", 0.5f));
						m_moveFlowerArray[i].transform.SetParent(m_addendHundredArray[m_addendHundredArray.Count - 1].transform);
					}
					else if(m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
					{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,
						                                                "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,
						                                                 "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
					}
					else
					{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
						                                                "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
						                                                 "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90.0f - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
					}
				}
				else
				{
					m_errorFlowerArray.Add(m_moveFlowerArray[i]);		//Add to error objects
				}
			}
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
		else if((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
		{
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
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
							                                                "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
							                                                 "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90.0f - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
						}
						else if(i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
						{
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
							                                                "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
							                                                 "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5f));
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90.0f - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z, "easeType", "linear", "time", 0.5f));
							m_moveFlowerArray[i].transform.SetParent(m_addendHundredArray[m_addendHundredArray.Count - 1].transform);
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
								iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
								                                                "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
								iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x,
								                                                 "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5f));
								iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90.0f - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z, "easeType", "linear", "time", 0.5f));
								m_moveFlowerArray[i].transform.SetParent(m_addendHundredArray[m_addendHundredArray.Count - 1].transform);
							}
							else
							{
								iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,
					                                               		            "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
								iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,
					                                                		             "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
								iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90.0f - m_clickFlowerArray[i - 10].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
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
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
						                                                "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
						                                                 "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90.0f - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
					}
					else
					{
						m_errorFlowerArray.Add(m_clickFlowerArray[i]);
					}
				}
			}
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
		else
		{
			// Correct: as for the ones, except that copies shrink to 0.3 of the slot scale on the
			// carried bound flower.
			m_currentTestIsCorrect = true;

			if(m_addendTenArray.Count > m_addendTen[m_currentTest] + m_augendTen[m_currentTest])
			{
				m_addendTenArray[m_addendTenArray.Count - 1].gameObject.SetActive(false);
			}
			for(int i = 0; i < m_moveFlowerArray.Count; i++)
			{
				if(i < 10 && m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
					                                                       "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x * 0.3f,
					                                                 "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y * 0.3f, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90.0f - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z, "easeType", "linear", "time", 0.5f));
				}
				else if(m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,
					                                                      		"y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,
					                                                        	 "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90.0f - m_clickFlowerArray[i - 10].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
				}
				else
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
					                                                "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
					                                                 "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90.0f - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
				}
			}
			// Ten or more picks again leave the column waiting for compose-hundred instead of
			// advancing.
			if(m_clickFlowerArray.Count < 10)
			{
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}
			else
			{
				m_duringAnimation = false;
				m_controlRodo = false;
			}
		}
	}

	//第三个数位
	private void ClickHundredJudge()
	{
		// The hundreds have no carry term. Copies of all bound flowers, including one carried from
		// the tens, are compared with m_clickFlowerArray.Count alone.
		for(int i = 0; i < m_addendHundredArray.Count; i++)
		{
			m_addendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
			m_moveFlowerArray.Add(Instantiate(m_addendHundredArray[i]));
			m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
		}

		for(int i = 0; i < m_augendHundredArray.Count; i++)
		{
			m_augendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
			m_moveFlowerArray.Add(Instantiate(m_augendHundredArray[i]));
			m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
		}
		
		// Both error branches shrink the copies to 0.75 of the target's scale. The remainder on
		// the larger side becomes the errors.
		if(m_clickFlowerArray.Count < m_moveFlowerArray.Count)
		{
			m_currentTestIsCorrect = false;
			for(int i = 0; i < m_moveFlowerArray.Count; i++)
			{
				if(i < m_clickFlowerArray.Count)
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
					                                                "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x * 0.75f,
					                                                 "y", m_clickFlowerArray[i].transform.localScale.y * 0.75f, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
				}
				else
				{
					m_errorFlowerArray.Add(m_moveFlowerArray[i]);					//Add to error objects
				}
			}
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
		else if(m_clickFlowerArray.Count > m_moveFlowerArray.Count)
		{
			m_currentTestIsCorrect = false;
			for(int i = 0; i < m_clickFlowerArray.Count; i++)
			{
				if(i < m_moveFlowerArray.Count)
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
					                                                "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x * 0.75f,
					                                                 "y", m_clickFlowerArray[i].transform.localScale.y * 0.75f, "easeType", "linear", "time", 0.5f));
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
				}
				else
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);					//Add to error objects
				}
			}
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
		else
		{
			m_currentTestIsCorrect = true;

			m_addendHundredArray[m_addendHundredArray.Count - 1].gameObject.SetActive(false);
			for(int i = 0; i < m_moveFlowerArray.Count; i++)
			{
				iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
					                                                                "y", m_clickFlowerArray[i].transform.position.y, 
					                                                                "easeType", "linear", "time", 0.5f));
				iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
					                                                                 "y", m_clickFlowerArray[i].transform.localScale.y, 
					                                                                 "easeType", "linear", "time", 0.5f));
			}
			// As in the lower columns, 10 or more picks leave input open instead of finishing.
			if(m_clickFlowerArray.Count < 10)
			{
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}
			else
			{
				m_duringAnimation = false;
				m_controlRodo = false;
			}
		}
	}

	private void MoveErrorObject()
	{
		// Failure display: the board and pieces rise to y 2.5 while each error piece drops to just
		// above the walking path, which itself rises to -5.6. Finish runs 1 s later and reports
		// the failure.
		m_currentTestIsCorrect = false;
		iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
		iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
		for(int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			// When the ones column produced at most two error pieces, pieces named 1, 2, 11 or 12
			// land lower by 0.5 and higher by half their own height. continue then skips the
			// generic drop for them.
			if(m_errorFlowerArray.Count < 3 && m_clickNum == 1)		//第一回的误差
			{
				if(m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" ||
				   m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")
				{	
					iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_errorFlowerArray[i].GetComponent<Renderer>().bounds.size.y / 2 + 
					m_walkingPath.GetComponent<Renderer>().bounds.size.y - 0.5f, "easeType", "linear", "time", 0.5f));
					continue;
				}
			}
			
			// Other pieces land at -6.5 plus the path's height, or half a unit higher when
			// m_addendTenArray is empty.
			if(m_addendTenArray.Count != 0)
			{
				iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + 
				                                                 m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5f));
			}
			else
			{
				iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + 
				                                                 m_walkingPath.GetComponent<Renderer>().bounds.size.y + 0.5f, "easeType", "linear", "time", 0.5f));
			}
		}
		iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f));
		iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.0f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Runs after a column is judged correct and complete. The copies are destroyed, and the picked
	/// children show the colour instead, so each column keeps one set of pieces. Control then
	/// passes to the next column; after the hundreds, the board lifts and Finish runs.
	/// </summary>
	private void ShowFlowerButton()
	{
		m_clickComposeButton = false;
		for(int i = 0; i < m_moveFlowerArray.Count; i++)
		{
			Destroy(m_moveFlowerArray[i]);
		}
		
		for(int i = 0; i < m_clickFlowerArray.Count; i++)
		{
			// Ones and tens picks show their colour child again; hundreds picks swap to the
			// coloured bound sprite.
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

		// After the ones: colour any carried ten and offer compose-hundred above level 0.
		// Compose-ten stays visible but its collider and handler are disabled, and Up, Down, Zero
		// and Flower move to the tens.
		if(m_clickNum == 1)
		{
			m_controlRodo = false;
			m_duringAnimation = false;
			if(m_addendTenArray.Count > m_addendTen[m_currentTest])
			{
				m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}

			if(m_currentLevel > 0)
			{
				m_composeHundred.SetActive(true);
			}
			
			m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
			m_composeTen.GetComponent<OnMouseAction>().enabled = false;
			m_one.transform.Find("Up").gameObject.SetActive(false);
			m_one.transform.Find("Down").gameObject.SetActive(false);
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
			if(m_addendTenArray.Count > m_addendTen[m_currentTest])
			{
				Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
			}
			m_ten.transform.Find("Up").gameObject.SetActive(false);
			m_ten.transform.Find("Down").gameObject.SetActive(false);

			if(m_currentLevel > 0)
			{
				m_composeThousand.SetActive(true);
			}
			
			m_ten.transform.Find("Up").gameObject.SetActive(false);
			m_ten.transform.Find("Down").gameObject.SetActive(false);
			m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
			m_composeHundred.GetComponent<OnMouseAction>().enabled = false;
			m_hundred.transform.Find("Up").gameObject.SetActive(true);
			m_hundred.transform.Find("Down").gameObject.SetActive(true);
			m_hundred.transform.Find("Zero").gameObject.SetActive(true);
			m_hundred.transform.Find("Flower").gameObject.SetActive(true);
		}
		else
		{
			// All three columns were judged correct, so m_currentTestIsCorrect is still true when
			// the walking path's tween calls Finish.
			if (ResourceManager.Instance.isTablet) 
			{
				ChangeiOSConfirmButton(false);
			}
			m_hundred.transform.Find("Up").gameObject.SetActive(false);
			m_hundred.transform.Find("Down").gameObject.SetActive(false);
			iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
		}
	}
}
