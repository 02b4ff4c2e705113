/*
 * Runs a place-value addition and subtraction exercise: two three-digit numbers are drawn as
 * petals for ones, flowers for tens and bound flowers for hundreds, and the player answers one
 * column at a time, ones first, by choosing how many answer slots to keep. Start loads the
 * prefabs, pre-generates seven problems and builds the first. MouseActions turns hover, click or
 * the tablet confirm button into a chosen count and calls the judge for that column. The judge
 * animates pieces via iTween callbacks, chained by method name, into ShowFlowerButton or
 * MoveErrorObject and then Finish. NewTest and BuildSectionUI reset the shared lists and counters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * Manager for the Petals Addition And Subtraction section
 */ 

public class PetalsAdditionAndSubtractionManager : SectionManager {
	
	
	/*******************************
	 * VARIABLES
	*******************************/

	//GameObjects
	private GameObject m_walkingPath;
	/// <summary>
	/// The three column containers (hundreds, tens, ones) are recreated for every test in
	/// BuildSectionUI from either the addition or the subtraction prefab set. The rest of the class
	/// reaches into them by child name (TransparentUp, TransparentDown, Up, Down, Zero, Flower,
	/// FlowerBg, Nursery1, Nursery2), so each prefab must carry those children.
	/// </summary>
	private GameObject m_hundred;
	private GameObject m_ten;
	private GameObject m_one;
	private GameObject m_line;
	private GameObject m_addSign;
	private GameObject m_subSign;
	private GameObject m_tips;
	/// <summary>
	/// Owns the columns, line, sign and tips of the current test; NewTest destroys it, which
	/// removes all of them in one call, and MoveErrorObject and ShowFlowerButton lift it to y 2.5
	/// at the end of a test.
	/// </summary>
	private GameObject m_fixedParent;
	/// <summary>
	/// Owns every spawned petal, flower and clone of the current test, so NewTest can remove them
	/// with one Destroy and the end-of-test animations can lift them together with m_fixedParent.
	/// </summary>
	private GameObject m_removeParent;
	private GameObject m_bgForMenu;

	//test management
	private int m_maxTest = 7;
	/// <summary>
	/// Zero-based index into the per-test arrays; Finish advances it only after a correct answer,
	/// so after a failure it still points at the same problem.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Set by the judge methods and their callbacks; Finish reads it to choose between the success
	/// and failure updates, and RedoCurrentTest clears it.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions returns before doing anything, including the base handler; NewTest
	/// sets it back to false after rebuilding.
	/// </summary>
	private bool m_duringAnimation;

	//to manage level of difficulty
	private int m_currentLevel;
	private int[] m_randomPetal;

	//variables
	private float m_hY, m_hX, m_tY, m_tX, m_oY, m_oX;
	/// <summary>
	/// Per-test digits indexed by m_currentTest. The addend arrays hold the upper number and the
	/// augend arrays the lower one, each split into ones, tens and hundreds. m_tempRandom holds a
	/// value from 0 to 9 whose parity picks addition or subtraction on the mixed levels.
	/// </summary>
	private int[] m_addendOne, m_addendTen, m_addendHundred, m_augendOne, m_augendTen, m_augendHundred, m_tempRandom;
	/// <summary>
	/// Name of the colour child switched on in every piece of a test; each name must exist as a
	/// child of the petal, flower and bound-flower prefabs and of their nested colour children.
	/// </summary>
	private string[] m_color;

	/*******************************
	 * GAMEOBJECTS' PARENT AND CHILD
	*******************************/
	private List<GameObject> m_addendOneArray = new List<GameObject>();
	private List<GameObject> m_augendOneArray = new List<GameObject>();
	private List<GameObject> m_addendTenArray = new List<GameObject>();
	private List<GameObject> m_augendTenArray = new List<GameObject>();
	private List<GameObject> m_addendHundredArray = new List<GameObject>();
	private List<GameObject> m_augendHundredArray = new List<GameObject>();
	/// <summary>
	/// Counts finished columns: 0 while the ones column is open, then 1, 2 and 3 after the ones,
	/// tens and hundreds answers are committed. MouseActions increments it before calling a judge,
	/// so the ones judge sees 1 and the tips placement (which runs before the increment) sees 0.
	/// </summary>
	private int m_clickNum = 0;//judge Click one,ten or hundred flower
	/// <summary>
	/// Filled in order from startNum up to the chosen number when a count is committed, so slot i
	/// lines up with clone i in m_moveFlowerArray and with upper piece i in the subtraction
	/// coroutines.
	/// </summary>
	private List<GameObject> m_clickFlowerArray = new List<GameObject>();//this list preserve every petals number you click
	/// <summary>
	/// Clones of the column's upper and lower pieces made by the addition judges. It must be empty
	/// when a judge starts, because the first copy loop sets the parent through index i; NewTest,
	/// ShowFlowerButton, MoveMoreClick and MoveLessClick all clear it.
	/// </summary>
	private List<GameObject> m_moveFlowerArray = new List<GameObject>();
	/// <summary>
	/// Pieces or slots that did not match the answer; MoveErrorObject drops them onto the walking
	/// path and UpdatePlayerOnFailure places the beacon from their x positions.
	/// </summary>
	private List<GameObject> m_errorFlowerArray = new List<GameObject>();
	/// <summary>
	/// True once the 11 to 20 range is in use: highlighting and collecting then start at 11 and the
	/// tips show the count within that second group. BuildSectionUI and ShowFlowerButton set it
	/// back to false.
	/// </summary>
	private bool m_clickComposeButton = false;//judge click composeButton
	/// <summary>
	/// The last hovered or tapped choice, either Zero or a numbered slot. Only tablet paths assign
	/// it in this class, so on tablets the confirm button acts on it and a new choice can undo the
	/// previous highlight.
	/// </summary>
	private GameObject m_clickObj = null;

	/*******************************
	 * RESOURCES
	*******************************/
	//prefab
	private GameObject m_walkingPathPrefab;
	private GameObject m_hundredPrefab;
	private GameObject m_tenPrefab;
	private GameObject m_onePrefab;
	/// <summary>
	/// Besides being spawned for hundreds, its root SpriteRenderer sprite serves as the plain
	/// bound-flower image and its colour children's sprites as the coloured ones; the hundreds
	/// column swaps slot sprites between the two instead of toggling children.
	/// </summary>
	private GameObject m_flowerBindPrefab;
	private GameObject m_flowerPrefab;
	private GameObject m_petalPrefab;
	/// <summary>
	/// Subtraction counterpart of the ones petal, chosen together with the Sub column prefabs; its
	/// grid sits 0.1 higher than the addition petals.
	/// </summary>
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
	private GameObject m_bgForMenuPrefab;
	//textures
	private Sprite m_BGPrefab;
	/// <summary>
	/// Set while a column answer is judged; blocks redo and the return, info and gold buttons.
	/// ShowFlowerButton clears it after the ones and tens columns and NewTest clears it for a new
	/// test, but after the hundreds column it stays set until the test is rebuilt.
	/// </summary>
	private bool m_controlRodo;

	/*******************************
	 * SECTION METHODS
	*******************************/

	//The start method is the first method that is called when the section is loaded
	void Start () {
		
		// LoadAssetBundle must run before LoadFont and InitGameVariables, which read m_tipsPrefab
		// and m_bgForMenuPrefab, and InitGameVariables must fill the per-test arrays before
		// BuildSectionUI indexes them with m_currentTest, which is set to 0 just before.
		BuildCommonUI ();
		LoadAssetBundle ();
		LoadFont ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	//Open the asset bundle for this section
	protected override void LoadAssetBundle ()
	{
		// Each string must name an asset in p_assetBundle of the requested type; otherwise
		// LoadAsset returns null and the later Instantiate or GetComponent on that field throws.
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
		m_hundredPrefab = p_assetBundle.LoadAsset<GameObject>("Hundred");
		m_subHundredPrefab = p_assetBundle.LoadAsset<GameObject>("SubHundred");
		m_tenPrefab = p_assetBundle.LoadAsset<GameObject>("Ten");
		m_subTenPrefab = p_assetBundle.LoadAsset<GameObject>("SubTen");
		m_onePrefab = p_assetBundle.LoadAsset<GameObject>("One");
		m_subOnePrefab = p_assetBundle.LoadAsset<GameObject>("SubOne");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Line");
		m_addPrefab = p_assetBundle.LoadAsset<GameObject>("Add");
		m_subPrefab = p_assetBundle.LoadAsset<GameObject> ("Sub");
		m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
		m_subPetalPrefab = p_assetBundle.LoadAsset<GameObject> ("SubPetal");
		m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeHundred");
		m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject>("Composeten");
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Tips");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject> ("BgForMenu");

		// BuildSectionUI puts this sprite on the scene's Background object for every test.
		m_BGPrefab= p_assetBundle.LoadAsset<Sprite> ("BG");
	}
	
	/// <summary>
	/// Sets the font and its material on the Text child of the tips prefab asset itself, not on an
	/// instance, so every tips object created later in BuildSectionUI already uses it. The prefab
	/// needs a Text child carrying both a TextMesh and a MeshRenderer.
	/// </summary>
	protected void LoadFont(){
		Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
		Transform children = m_tipsPrefab.transform.Find("Text");
		children.GetComponent<TextMesh>().font = defaultChineseFont;
		children.GetComponent<MeshRenderer>().material = defaultChineseFont.material;
	}
	
	//Initialize the game variables
	protected override void InitGameVariables ()
	{
		// Created once per section; nothing in the per-test rebuild touches it.
		m_bgForMenu = Instantiate(m_bgForMenuPrefab);
		// Level 0 is addition only and level 1 subtraction only; levels 2 and 3 mix both per test
		// through the parity of m_tempRandom.
		m_currentLevel = GameController.Instance.currentLevel;
		m_addendOne = new int[m_maxTest];
		m_addendTen = new int[m_maxTest];
		m_addendHundred = new int[m_maxTest];
		m_augendOne = new int[m_maxTest];
		m_augendTen = new int[m_maxTest];
		m_augendHundred = new int[m_maxTest];
		m_tempRandom = new int[m_maxTest];
		m_color = new string[m_maxTest];
		// Fills one test per pass. At the end of a pass the test is redrawn, by decrementing i so
		// the loop's i++ returns to the same index and draws a new colour too, when its ones and
		// tens both equal the previous test's, or when the upper number is smaller than the lower
		// one. Because && binds tighter than ||, i != 0 guards only the first part. Example: upper
		// digits 1,2,3 (321) over lower 4,1,2 (214) give 107 and are kept; 111 over 222 gives -111
		// and is redrawn.
		for (int i = 0; i < m_maxTest; i++) {
			// Random.Range with integer arguments excludes the upper bound, so changeColor is 0 to
			// 4 and picks one of the first five names.
			int changeColor = Random.Range(0, 5);
			switch (changeColor) {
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
			
			// Level 2 treats even values as addition and odd as subtraction; level 3 swaps that.
			// Every later check for the current operation repeats this same three-way condition
			// with m_tempRandom[m_currentTest].
			m_tempRandom[i] = Random.Range(0,10);
			//addition phase
			if(m_currentLevel==0 || (m_currentLevel==2 && m_tempRandom[i]%2==0)||(m_currentLevel==3 && m_tempRandom[i]%2!=0)){
				// Upper digits are 1 to 5; the lower digit is 1 to 5, or 1 to 4 when the upper
				// digit is 5. Each column sum is therefore at most 9 (4+5 or 5+4), so generated
				// additions never carry.
				m_addendOne[i] = Random.Range(1, 6);
				if(m_addendOne[i]==5)
					m_augendOne[i] = Random.Range(1, m_addendOne[i]);
				else
					m_augendOne[i] = Random.Range(1, 6);
				m_addendTen[i] = Random.Range(1, 6);
				if(m_addendTen[i]==5)
					m_augendTen[i] = Random.Range(1, m_addendTen[i]);
				else
					m_augendTen[i] = Random.Range(1, 6);
				m_addendHundred[i] = Random.Range(1, 6);
				if(m_addendHundred[i]==5)
					m_augendHundred[i] = Random.Range(1, m_addendHundred[i]);
				else
					m_augendHundred[i] = Random.Range(1, 6);
			}			
			//minus phase
			else if(m_currentLevel==1 || (m_currentLevel==2 && m_tempRandom[i]%2!=0)||(m_currentLevel==3 && m_tempRandom[i]%2==0)){
				// Upper digits are 2 to 5 and each lower digit is 1 up to the upper digit
				// inclusive, because the +1 widens the exclusive bound. Every column difference is
				// thus 0 to 4 and no borrowing is needed.
				m_addendOne[i] = Random.Range(2, 6);
				m_addendTen[i] = Random.Range(2, 6);
				m_addendHundred[i] = Random.Range(2, 6);
				//balance the disparity of distribution
				m_augendOne[i] = Random.Range(1, m_addendOne[i]+1);
				m_augendTen[i] = Random.Range(1, m_addendTen[i]+1);
				m_augendHundred[i] = Random.Range(1, m_addendHundred[i]+1);
				// Redraws all six digits while every column difference is zero, which would give
				// an answer of 0. Example: 3-3, 2-2, 4-4 is redrawn, while 3-2, 2-2, 4-4 is kept
				// because the ones still differ.
				while(m_addendOne[i] == m_augendOne[i]&&m_addendTen[i] == m_augendTen[i]&&m_addendHundred[i] == m_augendHundred[i]){
					m_addendOne[i] = Random.Range(2, 6);
					m_addendTen[i] = Random.Range(2, 6);
					m_addendHundred[i] = Random.Range(2, 6);
					m_augendOne[i] = Random.Range(1, m_addendOne[i]+1);
					m_augendTen[i] = Random.Range(1, m_addendTen[i]+1);
					m_augendHundred[i] = Random.Range(1, m_addendHundred[i]+1);
				}
			}
			//The last question shouldn't the same as previous require
			if(i!=0 && m_augendOne[i]==m_augendOne[i-1]&&m_addendOne[i]==m_addendOne[i-1]
					&& m_augendTen[i]==m_augendTen[i-1]&&m_addendTen[i]==m_addendTen[i-1] || 
					m_addendOne[i]+m_addendTen[i]*10+m_addendHundred[i]*100-(m_augendOne[i]+m_augendTen[i]*10+m_augendHundred[i]*100) <0)
				i--;//regenerate number
		}
	}
	
	//Build the section-specific UI for the given test
	protected override void BuildSectionUI ()
	{
		ChangeiOSConfirmButton(false);
		// Needs a scene object named Background with a SpriteRenderer; the sprite is reassigned on
		// every rebuild.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BGPrefab;
		// The walking path survives between tests; on reuse it goes back to y -7.5 because
		// MoveErrorObject and ShowFlowerButton raise it to -5.6 at the end of a test.
		if (!m_walkingPath) {
			m_walkingPath = Instantiate(m_walkingPathPrefab);
		} else {
			m_walkingPath.transform.position = new Vector3 (0, -7.5f, 0);
		}
		// A fresh container per test; NewTest has already destroyed the previous one before
		// calling this.
		m_fixedParent = new GameObject ("Parent");
		//generate handred,ten and one objects
		if(m_currentLevel == 0 ||(m_currentLevel==2 && m_tempRandom[m_currentTest] % 2 == 0)||(m_currentLevel ==3 && m_tempRandom[m_currentTest] % 2 != 0)){
			m_hundred = Instantiate (m_hundredPrefab);	
			m_ten = Instantiate (m_tenPrefab);	
			m_one = Instantiate (m_onePrefab);		
		}
		else if(m_currentLevel == 1 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 != 0)||(m_currentLevel ==3 && m_tempRandom[m_currentTest]%2 == 0)){
			m_hundred = Instantiate (m_subHundredPrefab);	
			m_ten = Instantiate (m_subTenPrefab);	
			m_one = Instantiate (m_subOnePrefab);		
		}
		// Answering starts in the ones column, so only its Up, Down, Zero and Flower children are
		// switched on; ShowFlowerButton opens the tens and then the hundreds column in turn.
		m_one.transform.Find ("Up").gameObject.SetActive (true);
		m_one.transform.Find ("Down").gameObject.SetActive (true);	
		m_one.transform.Find ("Zero").gameObject.SetActive (true);	
		m_one.transform.Find ("Flower").gameObject.SetActive (true);	
		//get transparentUp prefab width and height
		m_hY = m_hundred.transform.Find ("TransparentUp").GetComponent<Renderer>().bounds.size.y;	
		m_hX = m_hundred.transform.Find ("TransparentUp").GetComponent<Renderer>().bounds.size.x;	
		m_tY = m_ten.transform.Find ("TransparentUp").GetComponent<Renderer>().bounds.size.y;	
		m_tX = m_ten.transform.Find ("TransparentUp").GetComponent<Renderer>().bounds.size.x;	
		m_oY = m_one.transform.Find ("TransparentUp").GetComponent<Renderer>().bounds.size.y;	
		m_oX = m_one.transform.Find ("TransparentUp").GetComponent<Renderer>().bounds.size.x;		
		//calculate the position or handred,ten and one
		m_hundred.transform.position = new Vector3 (0,-0.85f,0);
		m_ten.transform.position = new Vector3 (m_hundred.transform.position.x +m_hX/2+ m_tX/2,-0.85f,0);
		m_one.transform.position = new Vector3 (m_ten.transform.position.x + m_tX/2+m_oX/2,-0.85f,0);
		//set the fixed position which is than Parent's position
		m_hundred.transform.SetParent (m_fixedParent.transform);
		m_ten.transform.SetParent (m_fixedParent.transform);
		m_one.transform.SetParent (m_fixedParent.transform);
		//generate line and sub signal objects
		m_line = Instantiate (m_linePrefab);		
		if(m_currentLevel == 0 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 == 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest] % 2 != 0)){
			m_addSign = Instantiate(m_addPrefab);
		}
		else if(m_currentLevel == 1 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 != 0)||(m_currentLevel ==3 && m_tempRandom[m_currentTest]%2 == 0)){
			m_subSign = Instantiate(m_subPrefab);
		}
			
		//the position of parent adjust to have the sense of esthetics
		float lineY = m_one.transform.Find ("TransparentUp").position.y - m_oY / 2- (m_one.transform.Find ("TransparentUp").position.y -m_one.transform.Find ("TransparentDown").position.y - m_oY / 2 - 
		                             m_one.transform.Find ("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2)/2;
		// lineY, computed just above from the ones column, is the midpoint of the gap between the
		// bottom of TransparentUp and the top of TransparentDown; this shift only changes x, so it
		// stays valid. The parent moves left by half a tens width plus half a ones width: with
		// widths 3, 2 and 2 the centres become -2, 0.5 and 2.5.
		m_fixedParent.transform.position = new Vector3 (-m_tX/2-m_oX/2, 0, 0);
		m_line.transform.localScale = new Vector3 (2.4f, 1, 1);
		if(m_currentLevel == 0 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 == 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2 != 0)){
			// The sign is placed half a unit left of the hundreds column's left edge and one unit
			// above the line, read from world positions after the parent shift, so it lands in the
			// final layout.
			m_addSign.transform.position = new Vector3 (m_hundred.transform.position.x - m_hX / 2 - 0.5f,lineY+1,0);
		}
		else if(m_currentLevel == 1 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 != 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2 == 0)){
			m_subSign.transform.position = new Vector3 (m_hundred.transform.position.x - m_hX / 2 - 0.5f,lineY+1,0);
		}
		
		// The line starts at the right edge of the ones column, using the x scale of 2.4 set just
		// above, and then joins the fixed container.
		m_line.transform.position = new Vector3 (m_one.transform.position.x + m_oX/2, lineY, 0);
		m_line.transform.SetParent (m_fixedParent.transform);
		if(m_currentLevel == 0 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 == 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2 != 0)){
			m_addSign.transform.SetParent (m_fixedParent.transform);
		}
		else if(m_currentLevel == 1 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 != 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2== 0)){
			m_subSign.transform.SetParent (m_fixedParent.transform);
		}
		//generate tips object in game scene
		m_tips = Instantiate(m_tipsPrefab);
		m_tips.transform.SetParent (m_fixedParent.transform);
		m_tips.SetActive (false);
		//move Using Object when achieving the condition 
		m_removeParent = new GameObject ("RemoveObj");
		GameObject m_tempObj=null;
		// Upper ones petals form rows of five: row i/5 and column i%5, starting one eighth of the
		// area height below the top of TransparentUp, with rows one eighth apart. Example: i = 7
		// sits in row 1, column 2.
		for (int i = 0; i < m_addendOne[m_currentTest]; i++) {
			if(m_currentLevel == 0 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 == 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2 != 0)){
				m_tempObj = Instantiate (m_petalPrefab);
				float verIndex = m_one.transform.Find ("TransparentUp").position.y + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_tempObj.GetComponent<Renderer>().bounds.size.y / 2+0.2f;
				// The column step is the area width divided by 5.6 (oX/2/2/1.4), so a width of 5.6
				// gives a step of 1; the grid starts 1.4 petal widths minus 0.6 right of the
				// area's left edge.
				float horIndex =m_one.transform.Find ("TransparentUp").position.x-m_oX/2+m_oX/2/2/1.4f*(i%5)+m_tempObj.GetComponent<Renderer>().bounds.size.x*1.4f-0.6f;
				m_tempObj.transform.position = new Vector3 (horIndex ,verIndex, 0);				
			}
			else if(m_currentLevel == 1 ||(m_currentLevel==2 &&m_tempRandom[m_currentTest]%2 != 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2 == 0)){
				m_tempObj = Instantiate (m_subPetalPrefab);
				// Subtraction petals use the same grid raised by 0.3 but without the +0.2 of
				// addition petals, so they sit 0.1 higher overall.
				float verIndex =m_one.transform.Find ("TransparentUp").position.y + 0.3f+ m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_tempObj.GetComponent<Renderer>().bounds.size.y / 2;
				float horIndex =m_one.transform.Find ("TransparentUp").position.x-m_oX/2+m_oX/2/2/1.4f*(i%5)+m_tempObj.GetComponent<Renderer>().bounds.size.x*1.4f-0.6f;
				m_tempObj.transform.position = new Vector3 (horIndex ,verIndex, 0);				
			}
			//for different color using color index to decide which kind of the color
			m_tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
			//add you generate petals in addendOneArray
			m_addendOneArray.Add (m_tempObj);
			//let these petals become child of RemoveObj
			m_tempObj.transform.SetParent(m_removeParent.transform);
		}
		// Lower ones petals use the same grid but start from the centre of TransparentUp rather
		// than its top edge, so the two numbers fill the upper and lower halves.
		for (int i = 0; i < m_augendOne[m_currentTest]; i++) {
			if(m_currentLevel == 0 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 == 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2 != 0)){
				m_tempObj = Instantiate (m_petalPrefab);
				float verIndex = m_one.transform.Find ("TransparentUp").position.y - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_tempObj.GetComponent<Renderer>().bounds.size.y / 2+0.2f;
				float horIndex =m_one.transform.Find ("TransparentUp").position.x-m_oX/2+m_oX/2/2/1.4f*(i%5)+m_tempObj.GetComponent<Renderer>().bounds.size.x*1.4f-0.6f;
				m_tempObj.transform.position = new Vector3 (horIndex,verIndex, 0);				
			}
			else if(m_currentLevel == 1 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 != 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2 == 0)){
				m_tempObj = Instantiate (m_subPetalPrefab);
				float verIndex = m_one.transform.Find ("TransparentUp").position.y + 0.3f- m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_tempObj.GetComponent<Renderer>().bounds.size.y / 2 ;
				float horIndex =m_one.transform.Find ("TransparentUp").position.x-m_oX/2+m_oX/2/2/1.4f*(i%5)+m_tempObj.GetComponent<Renderer>().bounds.size.x*1.4f-0.6f;
				m_tempObj.transform.position = new Vector3 (horIndex ,verIndex, 0);				
			}
			
			m_tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
			m_augendOneArray.Add (m_tempObj);
			m_tempObj.transform.SetParent(m_removeParent.transform);
		}
		// Tens flowers form rows of three: columns a third of the width minus 0.15 apart, rows a
		// sixth of the height minus 0.15 apart, starting from the top of TransparentUp for the
		// upper number and from its centre for the lower one.
		for (int i = 0; i < m_addendTen[m_currentTest]; i++) {
			m_tempObj = Instantiate (m_flowerPrefab);
			float verIndex =m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 /3/ 2 + 0.15f)-(m_tY / 2/3 - 0.15f)*(i/3);
			float horIndex =m_ten.transform.Find ("TransparentUp").position.x - m_tX/2+(m_tX / 3/ 2 + 0.15f)+(m_tX / 3 - 0.15f)*(i%3);
			m_tempObj.transform.position = new Vector3 (horIndex, verIndex, 0);
			m_tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
			m_addendTenArray.Add (m_tempObj);
			m_tempObj.transform.SetParent(m_removeParent.transform);
		}
		for (int i = 0; i < m_augendTen[m_currentTest]; i++) {
			m_tempObj = Instantiate (m_flowerPrefab);
			float verIndex =m_ten.transform.Find ("TransparentUp").position.y - (m_tY/2 /3/ 2 +0.15f)-(m_tY / 2/3 - 0.15f)*(i/3);
			float horIndex =m_ten.transform.Find ("TransparentUp").position.x -m_tX/2+(m_tX / 3/ 2 +0.15f)+(m_tX / 3- 0.15f)*(i%3);
			m_tempObj.transform.position = new Vector3 (horIndex, verIndex, 0);
			m_tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
			m_augendTenArray.Add (m_tempObj);
			m_tempObj.transform.SetParent(m_removeParent.transform);
		}
		// Hundreds use the bound-flower prefab on the same three-per-row grid, measured from the
		// hundreds column.
		for (int i = 0; i < m_addendHundred[m_currentTest]; i++) {
			m_tempObj = Instantiate (m_flowerBindPrefab);
			float verIndex = m_hundred.transform.Find ("TransparentUp").position.y  + m_hY / 2 - (m_hY / 2 /3/ 2 + 0.15f)-(m_hY / 2/3 - 0.15f)*(i/3);
			float horIndex = m_hundred.transform.Find ("TransparentUp").position.x-m_hX/2+(m_hX / 3/ 2 + 0.15f)+(m_hX / 3- 0.15f)*(i%3);
			m_tempObj.transform.position = new Vector3 (horIndex, verIndex, 0);
			m_tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
			m_addendHundredArray.Add (m_tempObj);
			m_tempObj.transform.SetParent(m_removeParent.transform);
		}
		
		for (int i = 0; i < m_augendHundred[m_currentTest]; i++) {
			m_tempObj = Instantiate (m_flowerBindPrefab);
			float verIndex = m_hundred.transform.Find ("TransparentUp").position.y   - (m_hY / 2 /3/ 2 +0.15f)-(m_hY / 2/3 - 0.15f)*(i/3);
			float horIndex = m_hundred.transform.Find ("TransparentUp").position.x -m_hX/2+(m_hX / 3/ 2 +0.15f)+(m_hX / 3- 0.15f)*(i%3);
			m_tempObj.transform.position = new Vector3 (horIndex, verIndex, 0);
			m_tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive (true);
			m_augendHundredArray.Add (m_tempObj);
			m_tempObj.transform.SetParent(m_removeParent.transform);
		}
		// Reset per test so MouseActions starts in the ones column with the 1 to 10 range.
		m_clickNum = 0;
		m_clickComposeButton = false;
		//Adjust the player's position
		p_player.transform.localScale = new Vector3(0.7f,0.7f,1f);
		p_player.transform.position = new Vector3(p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);
	}
	
	//The mouse actions method is called when the user performs an action with the mouse
	protected override void MouseActions (GameObject sender, string eventString)
	{
		/*to forbid user to click more than one thing,otherwise it may lead to use's error*/
		if(m_duringAnimation)
			return;
		// While a column is being judged, the return, info and gold buttons are dropped before the
		// base handler sees them.
		if(m_controlRodo){
			if(sender==p_returnToLevels || sender==p_info || sender==p_gold){
				return;
			}	
		}
		// The base handler runs for every event that gets this far; if it sets p_blocked, the
		// section ignores the rest of the event.
		base.MouseActions(sender, eventString);
		if (p_blocked) {
			return;
		}

		// Redo rebuilds the same test through NewTest and is ignored while m_controlRodo is set.
		if (sender == p_redo && eventString == "down" && !m_controlRodo) {
			RedoCurrentTest ();
		}
		
		// Before any branch, the tips box is snapped to the top-left corner of the active column's
		// TransparentDown, chosen by m_clickNum (0 ones, 1 tens, 2 hundreds): half the area size
		// is subtracted from its centre and half the tips size added back, aligning left and top
		// edges.
		if (m_clickNum == 0)
			m_tips.transform.position = new Vector3 (m_one.transform.Find ("TransparentDown").position.x - m_one.transform.Find ("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, 
			                                         m_one.transform.Find ("TransparentDown").position.y + m_one.transform.Find ("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
		if (m_clickNum == 1)
			m_tips.transform.position = new Vector3 (m_ten.transform.Find ("TransparentDown").position.x - m_ten.transform.Find ("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, 
			                                         m_ten.transform.Find ("TransparentDown").position.y + m_ten.transform.Find ("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);	
		if(m_clickNum == 2)
			m_tips.transform.position = new Vector3 (m_hundred.transform.Find ("TransparentDown").position.x - m_hundred.transform.Find ("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, 
			                                         m_hundred.transform.Find ("TransparentDown").position.y + m_hundred.transform.Find ("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
		//handle user click zero or iOS confirm button
		if(sender.name=="Zero"||sender==p_iOSConfirmButton){
			// Entering Zero first undoes the highlight of a previously chosen number range with
			// the same per-column rules as the highlight code further down, then marks Zero and
			// shows 0 in the tips.
			if (eventString == "enter"&&sender!=p_iOSConfirmButton) {
				if(m_clickObj && m_clickObj.name != "Zero"){
					// Ranges run from 1, or from 11 once the second ten is in use, up to the
					// chosen number.
					int startNum = 1;
					if(m_clickComposeButton)
						startNum = 11;
					for(int i = startNum; i<=int.Parse(m_clickObj.name);i++){
						if(m_clickNum == 0){
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);	
						}else if(m_clickNum == 1){
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);	
							// Choosing beyond 10 in the tens column shows FlowerBg and pushes the
							// first ten flowers behind it; undoing restores their sorting order 6,
							// hides their colour and hides FlowerBg again.
							if(i>10){
								for(int j = 1; j<11;j++){							
									m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
									m_clickObj.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);	
								}
								m_ten.transform.Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);	
							}
						}else{
							// Hundreds are coloured by swapping the slot's sprite, so undoing puts
							// back the plain bound-flower sprite and hides Nursery1 for slots
							// below 10.
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							if(i<10 && m_clickObj.transform.parent.parent.Find("Nursery1"))
								m_clickObj.transform.parent.parent.Find("Nursery1").gameObject.SetActive(false);

						}
					}
					m_tips.SetActive(false);
				}
		
				// The Enter child is Zero's highlighted state; the tips show 0 right after.
				sender.transform.Find ("Enter").gameObject.SetActive (true);

				m_tips.SetActive(true);
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "0";
				// On tablets the choice takes effect only when the confirm button is pressed, so
				// Zero is remembered in m_clickObj and the button is shown.
				if(ResourceManager.Instance.isTablet){
					ChangeiOSConfirmButton(true);
					m_clickObj = sender;
				}
			}
			// On desktop, leaving Zero removes its highlight; on tablets the highlight stays until
			// another choice or a confirm.
			if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
				sender.transform.Find ("Enter").gameObject.SetActive (false);
			}
			
			//use enter to judge platform
			//        PC,Mac                       Android             iOS confirm button
			if (!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "down"&& sender == p_iOSConfirmButton && m_clickObj.name == "Zero") {
				// Committing Zero: on desktop a press on the sender, on tablets a confirm press
				// while Zero is the remembered choice. The column is locked and the tips hidden.
				m_controlRodo = true;
				m_tips.SetActive(false);	
				if(ResourceManager.Instance.isTablet){
					ChangeiOSConfirmButton(false);
					// On tablets the remembered choice replaces the confirm button as the sender,
					// and m_clickObj is cleared so a later confirm cannot reuse it.
					sender = m_clickObj;
					m_clickObj = null;
				}	
                // Any sender other than Zero that gets here is hidden and switches counting to the
                // 11 to 20 range.
                if (sender.name != "Zero") {
                    sender.transform.Find ("Enter").gameObject.SetActive (false);
                    sender.SetActive (false);
                    m_clickComposeButton = true;
                }else if (sender.name == "Zero"){
					// Zero counts as a finished column: m_clickNum advances, Zero loses its
					// BoxCollider2D and OnMouseAction so it cannot fire again, and that column's
					// Flower and Zero are hidden. With no kept slots the judge compares the pieces
					// against zero.
					m_clickNum++;
					Destroy(sender.GetComponent<BoxCollider2D>());
					Destroy (sender.GetComponent<OnMouseAction> ());
					if(m_clickNum ==1){
						m_one.transform.Find("Flower").gameObject.SetActive(false);
						m_one.transform.Find("Zero").gameObject.SetActive(false);
					}
					else if(m_clickNum==2){
						m_ten.transform.Find("Flower").gameObject.SetActive(false);
						m_ten.transform.Find("Zero").gameObject.SetActive(false);
					}
					else{
						m_hundred.transform.Find("Flower").gameObject.SetActive(false);
						m_hundred.transform.Find("Zero").gameObject.SetActive(false);
					}
					if (m_clickNum == 1) {
						ClickOneJudge();
					} else if (m_clickNum == 2) {
						ClickTenJudge();
					} else {
						ClickHundredJudge();					
					}			
                }

			}
		}
		// From here on only slots named "1" to "20", plus the confirm button on tablets, are
		// handled; Zero events that reach this point after their own block stop here too.
		if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton) {
			bool numGreaterThanTen = false;
			for (int i = 1; i <= 20; i++) {
				if (i.ToString () == sender.name) {
					numGreaterThanTen = true;
				}
			}
			if (!numGreaterThanTen)
					return;
		}
		//PC,Mac   Android        iOS confirmbutton to show color
		if (eventString == "enter" && (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton) || eventString == "down"&&ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton) {
			int startNum = 1;
			if(m_clickComposeButton)
				startNum = 11;

			//use m_clickObj to cancel the color when user changed the number
			if(m_clickObj){
				if(m_clickObj.name == "Zero"){
					m_clickObj.transform.Find("Enter").gameObject.SetActive(false);
					m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "0";
				}else{
					for(int i = startNum; i<=int.Parse(m_clickObj.name);i++){
						if(m_clickNum == 0){
							sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);	
						}else if(m_clickNum == 1){
							sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);	
							if(i>10){
								for(int j = 1; j<11;j++){							   
							        m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder  = 6;
									sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);	
								}
								m_ten.transform.Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);	
							}	
						}else{
							sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							if(i<10 && sender.transform.parent.parent.Find("Nursery1"))
								sender.transform.parent.parent.Find("Nursery1").gameObject.SetActive(false);
							if(i<20 && sender.transform.parent.parent.Find("Nursery2"))
								sender.transform.parent.parent.Find("Nursery2").gameObject.SetActive(false);

						}
					}		
				}				
			}
			
			// Light slots from startNum to the chosen number. Ones and tens show the colour child;
			// tens beyond 10 also show FlowerBg and send the first ten flowers to sorting order -1
			// with their colour hidden; hundreds swap to the coloured bound-flower sprite and show
			// Nursery1 at 10 and Nursery2 at 20.
			for (int i = startNum; i <= int.Parse(sender.name); i++) {
				if(m_clickNum == 0){
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
				}else if(m_clickNum == 1){
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);	
					if(i>10){
						for(int j = 1; j<11;j++){
							m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder  = -1;
							sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);	
						}
						m_ten.transform.Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(true);	
					}	
				}else{
					sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
					if(i==10 && sender.transform.parent.parent.Find("Nursery1"))
						sender.transform.parent.parent.Find("Nursery1").gameObject.SetActive(true);
					if(i==20 && sender.transform.parent.parent.Find("Nursery2"))
						sender.transform.parent.parent.Find("Nursery2").gameObject.SetActive(true);
				}
			}	
			m_tips.SetActive(true);
			// In the 11 to 20 range the tips show the count within the second group: 17 shows 7,
			// and 20 gives 0, which is replaced by 10.
			if(m_clickComposeButton){
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
				if (int.Parse(sender.name) % 10 == 0)
					m_tips.transform.Find ("Text").GetComponent<TextMesh>().text = "10";
			}else{
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
			}	
			if(ResourceManager.Instance.isTablet){
				// On tablets the tapped number becomes m_clickObj and the confirm button appears;
				// the later confirm press commits it through the block below.
				m_clickObj = sender;
				ChangeiOSConfirmButton(true);
			}		
		}
		// Leaving a number on desktop clears the same range it lit and hides the tips; for
		// hundreds, Nursery2 is looked up under m_hundred rather than the sender's grandparent.
		if (eventString == "exit" && !ResourceManager.Instance.isTablet ) {
			int startNum = 1;
			if(m_clickComposeButton)
				startNum = 11;
			for (int i = startNum; i <= int.Parse(sender.name); i++) {
				if(m_clickNum == 0){
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
				}else if(m_clickNum == 1){
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);	
					if(i>10){
						for(int j = 1; j<11;j++){							
							m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder  = 6;
							sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);	
						}
						m_ten.transform.Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);	
					}	
				}else{
					sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
					if(i<10 && sender.transform.parent.parent.Find("Nursery1"))
						sender.transform.parent.parent.Find("Nursery1").gameObject.SetActive(false);
					if(i<20 && m_hundred.transform.Find("Nursery2").gameObject.activeSelf)
						m_hundred.transform.Find("Nursery2").gameObject.SetActive(false);
				}
			}
			m_tips.SetActive(false);
		}
		//PC, Mac    Android   iOS confirmbutton to move petals
		if (eventString == "down" && !ResourceManager.Instance.isTablet || eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj && m_clickObj.name!= "Zero") {
			// Committing a number: a desktop press, or a tablet confirm while a number is
			// remembered. The column is locked, m_clickNum advances, and the column's Zero, a
			// sibling of the slots' parent, is hidden.
			m_controlRodo = true;
			if(ResourceManager.Instance.isTablet){
				sender = m_clickObj;
				m_clickObj = null;
				ChangeiOSConfirmButton(false);
			}
			m_tips.SetActive(false);
			m_clickNum++;
			sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);			
			//from index 0 to undefine
			if (m_currentLevel == 0 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 == 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2 != 0)) {
				//the rest of them let them disappear and be in the m_RemoveParent
				if(m_clickComposeButton){
					// Addition keeps slots from startNum to the chosen number and destroys the
					// higher ones up to 20; kept slots lose OnMouseAction, and their
					// PolygonCollider2D when no BoxCollider2D is present, and are appended to
					// m_clickFlowerArray in order. Example: choosing 7 keeps 1 to 7 and destroys 8
					// to 20. Every name in the loop range must exist as a sibling.
					for(int i = 11; i <= 20;i++){
						if(i>int.Parse(sender.name)){
							Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
						}else{
							Destroy (sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction> ());
							if(!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>()){
								//delete polygonCollider in iOS build, or your client can not click screen which has polygonCollider function
								Destroy (sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
							}else{
								Destroy (sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction> ());
							}			
							m_clickFlowerArray.Add (sender.transform.parent.Find(i.ToString()).gameObject);
						}		
					}
				}else{
					for(int i = 1; i <= 20;i++){
						if(i>int.Parse(sender.name)){
							Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
						}else{
							Destroy (sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction> ());
							if(!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>()){
								//delete polygonCollider in iOS build, or your client can not click screen which has polygonCollider function
								Destroy (sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
							}else{
								Destroy (sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction> ());
							}			
							m_clickFlowerArray.Add (sender.transform.parent.Find(i.ToString()).gameObject);
						}		
					}
				}
			}else if (m_currentLevel == 1 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 != 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2 == 0)) {
				// Subtraction columns only go up to 9, so the loop covers slots 1 to 9.
				for(int i = 1; i < 10 ;i++){
					if(i>int.Parse(sender.name)){
						Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
					}else{
						Destroy (sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction> ());
						if(!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>()){
							//delete polygonCollider in iOS build, or your client can not click screen which has polygonCollider function
							Destroy (sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
						}else{
							Destroy (sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction> ());
						}	
						
						m_clickFlowerArray.Add (sender.transform.parent.Find(i.ToString()).gameObject);
					}
				}
			}
			// Kept slots are emptied, by hiding the colour child for ones and tens or restoring
			// the plain sprite for hundreds, so the animated pieces can fill them; m_clickNum has
			// already advanced, so 3 here means hundreds.
			for(int i = 0; i<m_clickFlowerArray.Count;i++){
				if(m_clickNum<=2){
					m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
				}else{
					m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
				}
			}
			// More than ten kept slots in the tens column means FlowerBg was showing; it is hidden
			// and the first ten flowers return to sorting order 6 with their colour hidden.
			if(m_clickFlowerArray.Count > 10 && m_clickNum==2){
				for(int j = 1; j<11;j++){
					m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder  = 6;
					sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);	
				}
				m_ten.transform.Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);	
			}
 
			// m_clickNum is now 1, 2 or 3, selecting the ones, tens or hundreds judge.
			if (m_clickNum == 1) {
				ClickOneJudge();
			} else if (m_clickNum == 2) {
				ClickTenJudge();
			} else {
				ClickHundredJudge();					
			}			
		}
	}
	
	//Redo the current test
	private void RedoCurrentTest ()
	{
		// Clears the correct flag and rebuilds the current problem; m_currentTest does not change.
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	//To prepare a new test
	protected override void NewTest ()
	{			
		// Destroying the two containers removes every object BuildSectionUI spawned for the old
		// test, and the lists are cleared so they stop referring to those objects. Destroy takes
		// effect at the end of the frame, after BuildSectionUI has already made the new
		// containers.
		Destroy (m_fixedParent);
		Destroy (m_removeParent);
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
		BuildSectionUI ();	
		// Cleared after the rebuild so input resumes on the new layout.
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Moves p_beaconMiddle's x onto an error piece before the base failure update, keeping its y
	/// and z. A piece replaces the x only when it lies left of the piece just before it in the
	/// list: x values 3, 1, 2 give 3, then 1, then stay at 1. With no error pieces the beacon stays
	/// put.
	/// </summary>
	private void UpdatePlayerOnFailure(){
		Vector3 newPos = p_beaconMiddle.transform.position;
		for(int i = 0; i< m_errorFlowerArray.Count;i++){
			if(i==0)
				newPos.x = m_errorFlowerArray[i].transform.position.x;
			else
				if(m_errorFlowerArray[i].transform.position.x<m_errorFlowerArray[i-1].transform.position.x)
					newPos.x = m_errorFlowerArray[i].transform.position.x;
		}
		p_beaconMiddle.transform.position = newPos;
		base.UpdatePlayerOnFailure ();
	}
	
	/// <summary>
	/// Last step of each test's callback chain. The player returns to x -8.5 on the walking path;
	/// on success m_currentTest advances and progress is finished tests over m_maxTest, so after
	/// the third correct test it is 3/7, about 0.43.
	/// </summary>
	private void Finish(){
		p_player.transform.position = new Vector3(-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);
		if (m_currentTestIsCorrect) {
			//moment to change after a test
			m_currentTest ++;
			
			//get percentage of test accomplished
			float percentage = (float)m_currentTest / (float)m_maxTest ;
			
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (percentage);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	//judge click one button
	private void ClickOneJudge(){
		/************
		//implement addition,subtraction
		****************/ 
		
		if (m_currentLevel == 0 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 == 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2 != 0)) {			
			//move petals to compare with author's premier one
			for(int i = 0; i < m_addendOneArray.Count;i++){
				// Each ones piece hides its own sprite and is cloned; the fade to alpha 0.4 comes
				// after Instantiate, so the clone keeps full colour while the original stays as a
				// faint ghost. Index i is the clone just added only because the list starts empty.
				m_addendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
				m_moveFlowerArray.Add(Instantiate(m_addendOneArray[i]));
				m_addendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, 0.4f);
				// Parenting under m_removeParent lets NewTest remove the clones with everything
				// else.
				m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
			
			}
			// Lower clones are appended after the upper ones, so 3 upper and 4 lower petals fill
			// indices 0 to 2 and 3 to 6, matched to slots in that order.
			for(int i=0; i<m_augendOneArray.Count; i++){
				m_augendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
				m_moveFlowerArray.Add(Instantiate(m_augendOneArray[i]));
				m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, 0.4f);
				m_moveFlowerArray[m_moveFlowerArray.Count-1].transform.SetParent(m_removeParent.transform);
			}

			//compare my num with author's num
			if((m_addendTenArray.Count-m_addendTen[m_currentTest])*10+m_clickFlowerArray.Count < m_moveFlowerArray.Count){
			  	// The player's count is the kept slots plus ten for each ten flower beyond the
			  	// tens digit; this branch is when it is below the number of pieces. Example: 3 + 4
			  	// gives 7 pieces, and choosing 5 sends the first five to the slots and marks the
			  	// last two as errors.
			  	m_currentTestIsCorrect = false;
				for(int i = 0; i<m_moveFlowerArray.Count;i++){
					if(i < (m_addendTenArray.Count-m_addendTen[m_currentTest])*10+m_clickFlowerArray.Count){
						// With one extra ten flower, the first ten pieces fly onto that flower and
						// the rest fill slots from index i-10.
						if(m_addendTenArray.Count-m_addendTen[m_currentTest]==1  && i <10){
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count-1].transform.position.x,
							                                                "y", m_addendTenArray[m_addendTenArray.Count-1].transform.position.y,
							                                                "easeType", "linear", "time", 0.5));
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
							                                                 "y", m_clickFlowerArray[i].transform.position.y,
							                                                 "easeType", "linear", "time", 0.5));
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
							                                                  "easeType", "linear", "time", 0.5));
						}else if(m_addendTenArray.Count-m_addendTen[m_currentTest]==1){
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i-10].transform.position.x,
							                                                "y", m_clickFlowerArray[i-10].transform.position.y,
							                                                "easeType", "linear", "time", 0.5));
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i-10].transform.localScale.x,
							                                                 "y", m_clickFlowerArray[i-10].transform.localScale.y,
							                                                 "easeType", "linear", "time", 0.5));
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i-10].transform.eulerAngles.z,
							                                                  "easeType", "linear", "time", 0.5));
					
						}else{
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
							                                                "y",m_clickFlowerArray[i].transform.position.y,
							                                                "easeType", "linear", "time", 0.5));
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
							                                                 "y", m_clickFlowerArray[i].transform.localScale.y,
							                                                 "easeType", "linear", "time", 0.5));
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
							                                                  "easeType", "linear", "time", 0.5));
						}
					}else{
						m_errorFlowerArray.Add(m_moveFlowerArray[i]);
					}
				}
				// An iTween MoveTo on this object with only a time is used for its oncomplete:
				// iTween calls the named method on onCompleteTarget, here MoveErrorObject after
				// one second.
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
				
			}else if((m_addendTenArray.Count-m_addendTen[m_currentTest])*10+m_clickFlowerArray.Count > m_moveFlowerArray.Count){
				// Count above the pieces: pieces fill the first slots and the unfilled slots
				// become errors. Example: 7 pieces with 9 kept slots fill slots 0 to 6 and mark
				// slots 7 and 8.
				m_currentTestIsCorrect = false;
				for(int i = 0; i<(m_addendTenArray.Count-m_addendTen[m_currentTest])*10+m_clickFlowerArray.Count;i++){
					// With an extra ten flower and fewer than ten pieces, that flower itself is
					// marked once, pieces go to matching slots, and pieces beyond the slots also
					// fly to the flower and are marked.
					if(m_addendTenArray.Count-m_addendTen[m_currentTest]==1){
						if(m_moveFlowerArray.Count<10){
							if(i==0)
								m_errorFlowerArray.Add(m_addendTenArray[m_addendTenArray.Count-1]);
							if(i< m_clickFlowerArray.Count && i<m_moveFlowerArray.Count){
								iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
								                                                "y", m_clickFlowerArray[i].transform.position.y,
								                                                "easeType", "linear", "time", 0.5));
								iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
								                                                 "y", m_clickFlowerArray[i].transform.localScale.y,
								                                                 "easeType", "linear", "time", 0.5));
								iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
								                                                  "easeType", "linear", "time", 0.5));
							}else if(i>= m_clickFlowerArray.Count && i<m_moveFlowerArray.Count){
								iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count-1].transform.position.x,
								                                                "y", m_addendTenArray[m_addendTenArray.Count-1].transform.position.y,
								                                                "easeType", "linear", "time", 0.5));
								iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
								                                                 "y", m_clickFlowerArray[i].transform.position.y,
								                                                 "easeType", "linear", "time", 0.5));
								iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
								                                                  "easeType", "linear", "time", 0.5));
								m_errorFlowerArray.Add(m_moveFlowerArray[i]);
							}else if(i< m_clickFlowerArray.Count){
								m_errorFlowerArray.Add(m_clickFlowerArray[i]);
							}
						}else if(i<m_moveFlowerArray.Count){
							if(i<10){
								iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count-1].transform.position.x,
								                                                "y", m_addendTenArray[m_addendTenArray.Count-1].transform.position.y,
								                                                "easeType", "linear", "time", 0.5));
								iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
								                                                 "y", m_clickFlowerArray[i].transform.position.y,
								                                                 "easeType", "linear", "time", 0.5));
								iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
								                                                  "easeType", "linear", "time", 0.5));
							}else{
								iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i-10].transform.position.x,
								                                                "y", m_clickFlowerArray[i-10].transform.position.y,
								                                                "easeType", "linear", "time", 0.5));
								iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i-10].transform.localScale.x,
								                                                 "y", m_clickFlowerArray[i-10].transform.localScale.y,
								                                                 "easeType", "linear", "time", 0.5));
								iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i-10].transform.eulerAngles.z,
								                                                  "easeType", "linear", "time", 0.5));
							}
						}else{
							// Slot index i-10 is used because the first ten indices were taken by
							// the ten flower.
							m_errorFlowerArray.Add(m_clickFlowerArray[i-10]);
						}
						
					}else if(i<m_moveFlowerArray.Count){
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
						                                                "y",m_clickFlowerArray[i].transform.position.y,
						                                                "easeType", "linear", "time", 0.5));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
						                                                 "y", m_clickFlowerArray[i].transform.localScale.y,
						                                                 "easeType", "linear", "time", 0.5));
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
						                                                  "easeType", "linear", "time", 0.5));
					}else{
						m_errorFlowerArray.Add(m_clickFlowerArray[i]);
					}
				}

				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
				
			}else{
				// Equal counts mean the column is correct. With an extra ten flower the first ten
				// pieces gather on it at scale 0.35, each turned i times -36 degrees so ten of
				// them cover the full 360; the rest fill the slots.
				m_currentTestIsCorrect = true;
				for(int i = 0; i<m_moveFlowerArray.Count;i++){
					if(i<10 && m_addendTenArray.Count-m_addendTen[m_currentTest]==1){
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count-1].transform.position.x,
						                                                "y", m_addendTenArray[m_addendTenArray.Count-1].transform.position.y,
						                                                "easeType", "linear", "time", 0.5));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.35f,
						                                                 "y", 0.35f,
						                                                 "easeType", "linear", "time", 0.5));
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", (i)*-36,
						                                                  "easeType", "linear", "time", 0.5));
					}else if(m_addendTenArray.Count-m_addendTen[m_currentTest]==1){
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i-10].transform.position.x,
						                                                "y", m_clickFlowerArray[i-10].transform.position.y,
						                                                "easeType", "linear", "time", 0.5));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i-10].transform.localScale.x,
						                                                 "y", m_clickFlowerArray[i-10].transform.localScale.y,
						                                                 "easeType", "linear", "time", 0.5));
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i-10].transform.eulerAngles.z,
						                                                  "easeType", "linear", "time", 0.5));
						
					}else{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
						                                                "y", m_clickFlowerArray[i].transform.position.y,
						                                                "easeType", "linear", "time", 0.5));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
						                                                 "y", m_clickFlowerArray[i].transform.localScale.y,
						                                                 "easeType", "linear", "time", 0.5));
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
						                                                  "easeType", "linear", "time", 0.5));
						
					}
				}
				// ShowFlowerButton follows after 0.5 seconds only when fewer than ten slots were
				// kept.
				if (m_clickFlowerArray.Count<10)
						iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));			
			}
		} else if (m_currentLevel == 1 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 != 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2 == 0)) {			
			// Subtraction does not compare counts here: the BlueSub part of the minus sign glides
			// to the ones column's x at half its y, and MoveOnePetals runs on completion.
			iTween.MoveTo (m_subSign.transform.Find ("BlueSub").gameObject, iTween.Hash ("x", m_one.transform.Find ("TransparentUp").position.x,
			                                                                             "y", m_one.transform.Find ("TransparentUp").position.y / 2,
			                                                                             "easeType", "linear", "time", 0.5f,
			                                                                             "oncomplete", "MoveOnePetals", "onCompleteTarget", this.gameObject));
		}
	}

	//judge click ten button
	private void ClickTenJudge(){
		/************
		//implement addition,subtraction
		****************/ 
		
		if (m_currentLevel == 0 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 == 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2 != 0)) {			
			//move petals to compare with author's premier one
			for(int i = 0; i < m_addendTenArray.Count;i++){
				// Same cloning as for ones, applied to the tens flowers; ShowFlowerButton cleared
				// m_moveFlowerArray after the ones column, so index i again is the clone just
				// added.
				m_addendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
				m_moveFlowerArray.Add(Instantiate(m_addendTenArray[i]));
				m_addendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, 0.4f);
				m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
			}
			for(int i=0; i<m_augendTenArray.Count; i++){
				m_augendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
				m_moveFlowerArray.Add(Instantiate(m_augendTenArray[i]));
				m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, 0.4f);
				m_moveFlowerArray[m_moveFlowerArray.Count-1].transform.SetParent(m_removeParent.transform);
			}
			
			//compare my num with author's num
			if((m_addendHundredArray.Count-m_addendHundred[m_currentTest])*10+m_clickFlowerArray.Count < m_moveFlowerArray.Count){
				// Same comparison as for ones, one place higher: ten per extra bound flower beyond
				// the hundreds digit plus the kept slots, against the tens pieces.
				m_currentTestIsCorrect = false;
				for(int i = 0; i<m_moveFlowerArray.Count;i++){
					if(i < (m_addendHundredArray.Count-m_addendHundred[m_currentTest])*10+m_clickFlowerArray.Count){
						// Carried pieces go to the pos1 to pos10 children of the last bound flower
						// at scale 0.15, so that prefab must provide those ten children.
						if(m_addendHundredArray.Count-m_addendHundred[m_currentTest]==1 &&  i <10){
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count-1].transform.Find("pos"+(i+1).ToString()).position.x,
							                                                "y",m_addendHundredArray[m_addendHundredArray.Count-1].transform.Find("pos"+(i+1).ToString()).position.y,
							                                                "easeType", "linear", "time", 0.5));
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f,
							                                                 "y", 0.15f,
							                                                 "easeType", "linear", "time", 0.5));
						}else if(m_addendHundredArray.Count-m_addendHundred[m_currentTest]==1){
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i-10].transform.position.x,
							                                                "y", m_clickFlowerArray[i-10].transform.position.y,
							                                                "easeType", "linear", "time",0.5));
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i-10].transform.localScale.x,
							                                                 "y", m_clickFlowerArray[i-10].transform.localScale.y,
							                                                 "easeType", "linear", "time", 0.5));
						}else{
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
							                                                "y",m_clickFlowerArray[i].transform.position.y,
							                                                "easeType", "linear", "time", 0.5));
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
							                                                 "y", m_clickFlowerArray[i].transform.localScale.y,
							                                                 "easeType", "linear", "time", 0.5));
							// Tens pieces end with a z rotation of 90 minus the slot's local z
							// angle rather than the slot's own angle.
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90-m_clickFlowerArray[i].transform.localEulerAngles.z,
							                                                  "easeType", "linear", "time", 0.5));	
						}
					}else{
						m_errorFlowerArray.Add(m_moveFlowerArray[i]);						
					}
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
				
			}else if((m_addendHundredArray.Count-m_addendHundred[m_currentTest])*10+m_clickFlowerArray.Count > m_moveFlowerArray.Count){
				m_currentTestIsCorrect = false;
				for(int i = 0; i<(m_addendHundredArray.Count-m_addendHundred[m_currentTest])*10+m_clickFlowerArray.Count;i++){
					if(m_addendHundredArray.Count-m_addendHundred[m_currentTest]==1){
						if(m_moveFlowerArray.Count<10){
							if(i==0)
								m_errorFlowerArray.Add(m_addendHundredArray[m_addendHundredArray.Count-1]);
							if(i<m_clickFlowerArray.Count && i<m_moveFlowerArray.Count){
								iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
								                                                "y", m_clickFlowerArray[i].transform.position.y,
								                                                "easeType", "linear", "time", 0.5));
								iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
								                                                 "y", m_clickFlowerArray[i].transform.localScale.y,
								                                                 "easeType", "linear", "time", 0.5));
								iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90-m_clickFlowerArray[i].transform.localEulerAngles.z,
								                                                  "easeType", "linear", "time", 0.5));
							}else if(i>=m_clickFlowerArray.Count && i<m_moveFlowerArray.Count){
								iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count-1].transform.Find("pos"+(i+1).ToString()).position.x,
								                                                "y", m_addendHundredArray[m_addendHundredArray.Count-1].transform.Find("pos"+(i+1).ToString()).position.y,
								                                                "easeType", "linear", "time", 0.5));
								iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f,
								                                                 "y", 0.15f,
								                                                 "easeType", "linear", "time", 0.5));
								iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90-m_clickFlowerArray[i].transform.localEulerAngles.z,
								                                                  "easeType", "linear", "time", 0.5));
								m_errorFlowerArray.Add(m_moveFlowerArray[i]);
							}else if(i<m_clickFlowerArray.Count){
								m_errorFlowerArray.Add(m_clickFlowerArray[i]);
							}
						}else if(i<m_moveFlowerArray.Count){
							if(i<10){
								iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count-1].transform.Find("pos"+(i+1).ToString()).position.x,
								                                                "y", m_addendHundredArray[m_addendHundredArray.Count-1].transform.Find("pos"+(i+1).ToString()).position.y,
								                                                "easeType", "linear", "time", 0.5));
								iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f,
								                                                 "y", 0.15f,
								                                                 "easeType", "linear", "time", 0.5));
								iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90-m_clickFlowerArray[i].transform.localEulerAngles.z,
								                                                  "easeType", "linear", "time", 0.5));
							}else{
								iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i-10].transform.position.x,
								                                                "y", m_clickFlowerArray[i-10].transform.position.y,
								                                                "easeType", "linear", "time", 0.5));
								iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i-10].transform.localScale.x,
								                                                 "y", m_clickFlowerArray[i-10].transform.localScale.y,
								                                                 "easeType", "linear", "time", 0.5));
								iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90-m_clickFlowerArray[i].transform.localEulerAngles.z,
								                                                  "easeType", "linear", "time", 0.5));
							}
						}else{
							m_errorFlowerArray.Add(m_clickFlowerArray[i-10]);
						}
					}else if(i<m_moveFlowerArray.Count){
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
						                                                "y",m_clickFlowerArray[i].transform.position.y,
						                                                "easeType", "linear", "time", 0.5));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
						                                                 "y", m_clickFlowerArray[i].transform.localScale.y,
						                                                 "easeType", "linear", "time", 0.5));
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90-m_clickFlowerArray[i].transform.localEulerAngles.z,
						                                                  "easeType", "linear", "time", 0.5));
					}else{
						m_errorFlowerArray.Add(m_clickFlowerArray[i]);
					}
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
				
			}else{
				// Equal counts are correct; the carry case again stacks the first ten pieces on
				// pos1 to pos10 of the last bound flower.
				m_currentTestIsCorrect = true;
				for(int i = 0; i<m_moveFlowerArray.Count;i++){
					if(i<10&&m_addendHundredArray.Count-m_addendHundred[m_currentTest]==1){
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count-1].transform.Find("pos"+(i+1).ToString()).position.x,
						                                                "y", m_addendHundredArray[m_addendHundredArray.Count-1].transform.Find("pos"+(i+1).ToString()).position.y,
						                                                "easeType", "linear", "time", 0.5));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f,
						                                                 "y", 0.15f,
						                                                 "easeType", "linear", "time", 0.5));
					}else if(m_addendHundredArray.Count-m_addendHundred[m_currentTest]==1){
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i-10].transform.position.x,
						                                                "y", m_clickFlowerArray[i-10].transform.position.y,
						                                                "easeType", "linear", "time", 0.5));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i-10].transform.localScale.x,
						                                                 "y", m_clickFlowerArray[i-10].transform.localScale.y,
						                                                 "easeType", "linear", "time", 0.5));
						
					}else{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
						                                                "y", m_clickFlowerArray[i].transform.position.y,
						                                                "easeType", "linear", "time", 0.5));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
						                                                 "y", m_clickFlowerArray[i].transform.localScale.y,
						                                                 "easeType", "linear", "time", 0.5));
					}
					
				}
				if(m_clickFlowerArray.Count<10)
						iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}
		} else if (m_currentLevel == 1 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 != 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2 == 0)) {			
			// Subtraction hands off to MoveTenPetals once the BlueTenSub part of the sign reaches
			// the tens column.
			iTween.MoveTo (m_subSign.transform.Find ("BlueTenSub").gameObject, iTween.Hash ("x", m_ten.transform.Find ("TransparentUp").position.x,
			                                                                              "y", m_ten.transform.Find ("TransparentUp").position.y / 2,
			                                                                              "easeType", "linear", "time", 0.5f,
			                                                                              "oncomplete", "MoveTenPetals", "onCompleteTarget", this.gameObject));
		}
	}

	//judge click hundred button
	private void ClickHundredJudge(){
		/************
		//implement addition,subtraction
		****************/ 
		
		if (m_currentLevel == 0 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 == 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2 != 0)) {			
			//move petals to compare with author's premier one
			for(int i = 0; i < m_addendHundredArray.Count;i++){
				// Hundreds have no carry, so only the kept slots are compared with the pieces.
				m_addendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
				m_moveFlowerArray.Add(Instantiate(m_addendHundredArray[i]));
				m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, 0.4f);
				m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
			}
			for(int i=0; i<m_augendHundredArray.Count; i++){
				m_augendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
				m_moveFlowerArray.Add(Instantiate(m_augendHundredArray[i]));
				m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, 0.4f);
				m_moveFlowerArray[m_moveFlowerArray.Count-1].transform.SetParent(m_removeParent.transform);
			}
			
			//compare my num with author's num
			if(m_clickFlowerArray.Count < m_moveFlowerArray.Count){
				// Too few slots: pieces fill all slots, the leftover clones become errors, and
				// MoveMoreClick tidies up after 0.5 seconds.
				m_currentTestIsCorrect = false;
				for(int i = 0; i<m_moveFlowerArray.Count;i++){
					if(i < m_clickFlowerArray.Count){
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
						                                                "y", m_clickFlowerArray[i].transform.position.y,
						                                                "easeType", "linear", "time", 0.5));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
						                                                 "y", m_clickFlowerArray[i].transform.localScale.y,
						                                                 "easeType", "linear", "time", 0.5));
					}else{
						m_errorFlowerArray.Add(m_moveFlowerArray[i]);
					}
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveMoreClick", "onCompleteTarget", this.gameObject));
				
			}else if(m_clickFlowerArray.Count > m_moveFlowerArray.Count){
				// Too many slots: every piece finds a slot, the extra slots become errors, and
				// MoveLessClick runs next.
				m_currentTestIsCorrect = false;
				for(int i = 0; i<m_clickFlowerArray.Count;i++){
					if(i < m_moveFlowerArray.Count){
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
						                                                "y",m_clickFlowerArray[i].transform.position.y,
						                                                "easeType", "linear", "time", 0.5));
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
						                                                 "y", m_clickFlowerArray[i].transform.localScale.y,
						                                                 "easeType", "linear", "time", 0.5));
					}else{
						m_errorFlowerArray.Add(m_clickFlowerArray[i]);
					}
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveLessClick", "onCompleteTarget", this.gameObject));
			}else{
				// Exact match. With the generated digits limited so each column sum is at most 9,
				// the kept slots here number under ten and ShowFlowerButton is scheduled.
				m_currentTestIsCorrect = true;
				for(int i = 0; i<m_moveFlowerArray.Count;i++){
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
					                                                "y", m_clickFlowerArray[i].transform.position.y,
					                                                "easeType", "linear", "time", 0.5));
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
					                                                 "y", m_clickFlowerArray[i].transform.localScale.y,
					                                                 "easeType", "linear", "time", 0.5));
				}
				if(m_clickFlowerArray.Count<10)
						iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}
		} else if (m_currentLevel == 1 ||(m_currentLevel==2 && m_tempRandom[m_currentTest]%2 != 0)||(m_currentLevel ==3 &&m_tempRandom[m_currentTest]%2 == 0)) {			
			// Subtraction hands off to MoveHundredPetals once BlueHundredSub reaches the hundreds
			// column.
			iTween.MoveTo (m_subSign.transform.Find ("BlueHundredSub").gameObject, iTween.Hash ("x", m_hundred.transform.Find ("TransparentUp").position.x,
			                                                                                    "y", m_hundred.transform.Find ("TransparentUp").position.y / 2,
			                                                                                    "easeType", "linear", "time", 0.5f,
			                                                                                    "oncomplete", "MoveHundredPetals", "onCompleteTarget", this.gameObject));
		}
	}

	//function for move error item 
	private void MoveErrorObject(){
		// Marks the test wrong, lifts both containers to y 2.5 while the error pieces fall onto
		// the raised walking path, then calls Finish one second later.
		m_currentTestIsCorrect = false;
		iTween.MoveTo(m_fixedParent,iTween.Hash("y",2.5f,"easeType","linear","time", 0.5));
		iTween.MoveTo(m_removeParent,iTween.Hash("y",2.5f,"easeType","linear","time", 0.5));
		
		for(int i = 0;i<m_errorFlowerArray.Count;i++){		
			// With fewer than three errors in the ones column, pieces named 1, 2, 11 or 12 land
			// half their own height above the path line minus 0.5. Other pieces land on the line
			// itself, 0.5 higher when the tens list is empty. The line is -6.5 plus the path's
			// renderer height.
			if(m_errorFlowerArray.Count < 3 && m_clickNum == 1){
				if(m_errorFlowerArray[i].name=="1" || m_errorFlowerArray[i]. name=="2"||m_errorFlowerArray[i]. name=="11"||m_errorFlowerArray[i]. name=="12"){
				iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_errorFlowerArray[i].GetComponent<Renderer>().bounds.size.y / 2 + m_walkingPath.GetComponent<Renderer>().bounds.size.y - 0.5f,
				                                                 "easeType", "linear", "time", 0.5));
				}else{
					if(m_addendTenArray.Count!=0){
						iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f+m_walkingPath.GetComponent<Renderer>().bounds.size.y,
						                                                 "easeType", "linear", "time", 0.5));
					}else{
						iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f+m_walkingPath.GetComponent<Renderer>().bounds.size.y + 0.5f,
						                                                 "easeType", "linear", "time", 0.5));
					}
					
				}
			}else{
				if(m_addendTenArray.Count!=0){
					iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f+m_walkingPath.GetComponent<Renderer>().bounds.size.y,
					                                                 "easeType", "linear", "time", 0.5));
				}else{
					iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f+m_walkingPath.GetComponent<Renderer>().bounds.size.y + 0.5f,
					                                                 "easeType", "linear", "time", 0.5));
				}
			}
		}		
		// The path rises from -7.5 to -5.6; BuildSectionUI puts it back for the next test.
		iTween.MoveTo(m_walkingPath,iTween.Hash("y",-5.6f,"easeType","linear","time", 0.5));
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, "oncomplete", "Finish", "onCompleteTarget",this.gameObject));
	}

	//judge Click to move some petals when it less than author's number
	private void MoveMoreClick(){
		// One clone per slot is destroyed and the slot takes the coloured bound-flower sprite in
		// its place; the remaining clones stay alive in m_errorFlowerArray for MoveErrorObject.
		// Example: 6 pieces and 4 slots destroy clones 0 to 3 and leave clones 4 and 5 to fall.
		for(int i = 0; i<m_clickFlowerArray.Count;i++){
			Destroy(m_moveFlowerArray[i]);
		}
		for(int i = 0; i<m_clickFlowerArray.Count;i++){
			m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
		}
		m_moveFlowerArray.Clear();
		m_clickFlowerArray.Clear();
		iTween.MoveTo (this.gameObject, iTween.Hash("time",0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget",this.gameObject));
	}

	/// <summary>
	/// Every clone had a slot, so all are destroyed and as many slots are coloured; Destroy does
	/// not shrink the list, so the second loop still sees the original count. The extra slots,
	/// already in m_errorFlowerArray, stay plain.
	/// </summary>
	private void MoveLessClick(){
		for(int i = 0; i<m_moveFlowerArray.Count;i++){
			Destroy(m_moveFlowerArray[i]);
		}
		for(int i = 0; i<m_moveFlowerArray.Count;i++){
			m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
		}
		m_moveFlowerArray.Clear();
		m_clickFlowerArray.Clear();
		iTween.MoveTo (this.gameObject, iTween.Hash("time",0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget",this.gameObject));
	}

	//show right flower button
	private void ShowFlowerButton(){
		// Runs after a correct column: clones are destroyed because the kept slots themselves now
		// take the colour, then the next column opens according to m_clickNum.
		m_currentTestIsCorrect = true;
		m_clickComposeButton = false;
		for(int i = 0; i<m_moveFlowerArray.Count;i++){
			Destroy(m_moveFlowerArray[i]);
		}
		for(int i = 0; i<m_clickFlowerArray.Count;i++){
			if(m_clickNum<=2){
				m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}else{
				m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
			}
		}
		m_moveFlowerArray.Clear();
		m_clickFlowerArray.Clear();
		// After the ones column, the ones Up and Down are hidden and the tens Up, Down, Zero and
		// Flower shown; an extra ten flower beyond the tens digit gets its colour shown.
		if (m_clickNum == 1) {
			//Use parameter m_controlRodo to forbid user to break rules in playing this game
			m_controlRodo = false;
			if(m_addendTenArray.Count > m_addendTen[m_currentTest])
				m_addendTenArray[m_addendTenArray.Count-1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			m_one.transform.Find ("Up").gameObject.SetActive (false);	
			m_one.transform.Find ("Down").gameObject.SetActive (false);	
			m_ten.transform.Find ("Up").gameObject.SetActive (true);	
			m_ten.transform.Find ("Down").gameObject.SetActive (true);	
			m_ten.transform.Find ("Zero").gameObject.SetActive (true);
			m_ten.transform.Find ("Flower").gameObject.SetActive (true);
		}else if(m_clickNum == 2){
			//Use parameter m_controlRodo to forbid user to break rules in playing this game
			m_controlRodo = false;
			// After the tens column, an extra bound flower is coloured and the extra ten flower
			// destroyed, and the hundreds column opens.
			if(m_addendHundredArray.Count > m_addendHundred[m_currentTest])
				m_addendHundredArray[m_addendHundredArray.Count-1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			if(m_addendTenArray.Count > m_addendTen[m_currentTest])
				Destroy(m_addendTenArray[m_addendTenArray.Count-1]);
			m_ten.transform.Find("Up").gameObject.SetActive(false);
			m_ten.transform.Find("Down").gameObject.SetActive(false);
			m_ten.transform.Find ("Up").gameObject.SetActive (false);	
			m_ten.transform.Find ("Down").gameObject.SetActive (false);
			m_hundred.transform.Find ("Up").gameObject.SetActive (true);	
			m_hundred.transform.Find ("Down").gameObject.SetActive (true);	
			m_hundred.transform.Find ("Zero").gameObject.SetActive (true);	
			m_hundred.transform.Find ("Flower").gameObject.SetActive (true);	
		}else{
			// After the hundreds column the layout rises and the walking path's completion calls
			// Finish; m_controlRodo stays set until NewTest.
			m_hundred.transform.Find("Up").gameObject.SetActive(false);
			m_hundred.transform.Find("Down").gameObject.SetActive(false);
			iTween.MoveTo(m_fixedParent,iTween.Hash("y",2.5f,"easeType","linear","time", 0.5));
			iTween.MoveTo(m_removeParent,iTween.Hash("y",2.5f,"easeType","linear","time", 0.5));
			iTween.MoveTo(m_walkingPath,iTween.Hash("y",-5.6f,"easeType","linear","time", 0.5,"oncomplete","Finish","onCompleteTarget",this.gameObject));
		}
	}

	//move subtraction one petals
	IEnumerator MoveOnePetals(){
		// The yields below pace the balloon steps at 0.2 and 0.5 seconds. First, the lower
		// number's petals fade to alpha 0.5 and show their RedMesh.
		m_subSign.transform.Find ("BlueSub").gameObject.SetActive (false);
		//generate red balloon to lead backwards petals
		if(m_augendOneArray.Count!=0){
			for(int i = 0; i< m_augendOneArray.Count;i++){
				iTween.ColorTo(m_augendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
				m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		// Taking away no more than there is: each lower petal's RedMesh flies to one of the last
		// upper petals, at index upper count minus lower count plus i. Example: 5 upper and 2
		// lower petals pair lower 0 and 1 with upper 3 and 4.
		if(m_addendOneArray.Count >= m_augendOneArray.Count){
			//when user has subtraction on this digit
			if(m_augendOneArray.Count!=0){
				yield return new WaitForSeconds(0.2f);
				for(int i = 0;i<m_augendOneArray.Count;i++){
					iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("x",m_addendOneArray[m_addendOneArray.Count-1-m_augendOneArray.Count+i+1].transform.Find("RedMesh").position.x,
					                                                                                 "y",m_addendOneArray[m_addendOneArray.Count-1-m_augendOneArray.Count+i+1].transform.Find("RedMesh").position.y,
					                                                                                 "easeType","linear","time",0.5f));
				}				
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i< m_augendOneArray.Count;i++){					
					// Balloons are drawn above the petal colour, each one order higher than the
					// one before (colour order + i + 1), grow to scale 2, then rise four units
					// while the paired upper petals fade.
					m_augendOneArray[i].transform. Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendOneArray[i].transform. Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder+i+1;
					iTween.ScaleTo(m_augendOneArray[i].transform. Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",2f,
					                                               										"y",2f,
					                                               										"time", 0.5f,
					          																	"easeType","linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0;i<m_augendOneArray.Count;i++){
					iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("y",m_augendOneArray[i].transform.Find("RedMesh").position.y+4,
					                                                                                   "time",0.5f,
					                                                                                   "easeType","linear"));
					iTween.ColorTo(m_addendOneArray[m_addendOneArray.Count-1-m_augendOneArray.Count+i+1],iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i<m_augendOneArray.Count;i++){
					m_augendOneArray[i].transform.Find ("RedMesh").gameObject.SetActive(false);	
				}			
			}
			//after the last yield return statement can make animation nicer	
			if(m_addendOneArray.Count - m_augendOneArray.Count == m_clickFlowerArray.Count){
				for(int i=0;i<m_addendOneArray.Count-m_augendOneArray.Count;i++){
					// The nested child named after the colour is the part that travels; the outer
					// colour child stays behind dimmed to 0.5, while the nested one is set to
					// alpha 1 at once (time 0).
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
					                          "y",m_clickFlowerArray[i].transform.position.y,
					                          "time",0.5f,
					                          "easeType","linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
					                            "time",0.5f,
					                            "easeType","linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               iTween.Hash("x",1,
					                           "y",1,
					                           "time",0.5f,
					                           "easeType","linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time", 0,"easeType","linear"));
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}else if(m_addendOneArray.Count - m_augendOneArray.Count > m_clickFlowerArray.Count){
				// Difference above the slots: m_tempNum is the shortfall; the first petals fill
				// the slots and those from the slot count up to the difference become errors.
				// Example: difference 3 with 1 slot moves petal 0 and marks petals 1 and 2.
				int m_tempNum = m_addendOneArray.Count - m_augendOneArray.Count - m_clickFlowerArray.Count;
				for(int i=0;i<m_addendOneArray.Count-m_augendOneArray.Count-m_tempNum;i++){
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
					                          "y",m_clickFlowerArray[i].transform.position.y,
					                          "time",0.5f,
					                          "easeType","linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
					                            "time",0.5f,
					                            "easeType","linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               iTween.Hash("x",1,
					                           "y",1,
					                           "time",0.5f,
					                           "easeType","linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time", 0,"easeType","linear"));
				}
				for(int i=m_addendOneArray.Count-m_augendOneArray.Count-m_tempNum;i<m_addendOneArray.Count-m_augendOneArray.Count;i++){
					m_errorFlowerArray.Add(m_addendOneArray[i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}else{//when user can't use exact subtraction to generate what he want but that's may be one premier solution
				// Difference below the slots: all remaining petals move, and slots from the
				// difference up to the slot count become errors.
				for(int i=0;i<m_addendOneArray.Count-m_augendOneArray.Count;i++){
					m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
					                          "y",m_clickFlowerArray[i].transform.position.y,
					                          "time",0.5f,
					                          "easeType","linear"));
					iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
					                            "time",0.5f,
					                            "easeType","linear"));
					iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               iTween.Hash("x",1,
					                           "y",1,
					                           "time",0.5f,
					                           "easeType","linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
					iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time", 0,"easeType","linear"));
				}
				for(int i=m_addendOneArray.Count-m_augendOneArray.Count;i<m_clickFlowerArray.Count;i++){
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}

		}else{//when user can't exact generate what he want
			// More lower petals than upper ones: only as many pairs as there are upper petals get
			// balloons, index for index, and the m_tempNum extra lower petals become errors.
			int m_tempNum = m_augendOneArray.Count - m_addendOneArray.Count;
			//to discern the color after user clicked we need a IEnumorator function to implement this function
			yield return new WaitForSeconds(0.2f);
			for(int i = 0;i<m_augendOneArray.Count- m_tempNum;i++){
				iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("x",m_addendOneArray[i].transform.Find("RedMesh").position.x,
				                                                                                   "y",m_addendOneArray[i].transform.Find("RedMesh").position.y,
				                                                                                   "easeType","linear","time",0.5f));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i< m_augendOneArray.Count - m_tempNum;i++){
				m_augendOneArray[i].transform. Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendOneArray[i].transform. Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder+i+1;
				iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",2,
				                                               																"y",2,
				                                               																"time", 0.5f,
				          																										"easeType","linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i<m_augendOneArray.Count - m_tempNum;i++){
				iTween.MoveTo(m_augendOneArray[i].transform. Find("RedMesh").gameObject,iTween.Hash("y", m_augendOneArray[i].transform.Find("RedMesh").position.y+4,
				                                                                                    "time", 0.5f,
				                                                                                    "easeType","linear"));			
				// Upper petal i fades as its paired balloon rises.
				iTween.ColorTo(m_addendOneArray[i],iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0;i<m_augendOneArray.Count - m_tempNum;i++){
				m_augendOneArray[i].transform.Find ("RedMesh").gameObject.SetActive(false);	
			}		
			for(int i = m_augendOneArray.Count - m_tempNum;i<m_augendOneArray.Count;i++){
				m_errorFlowerArray.Add(m_augendOneArray[i]);
			}	
			iTween.MoveTo (this.gameObject, iTween.Hash ("time",0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget",this.gameObject));
		}
	}

	//subtraction petals movement
	IEnumerator MoveTenPetals(){
		//same reason as above 
		m_subSign.transform.Find ("BlueTenSub").gameObject.SetActive (false);
		// Same balloon sequence as MoveOnePetals for tens flowers, with balloons grown to scale 3.
		if(m_augendTenArray.Count!=0){
			for(int i = 0; i< m_augendTenArray.Count;i++){
				iTween.ColorTo(m_augendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
				m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		if(m_addendTenArray.Count >= m_augendTenArray.Count){
			if(m_augendTenArray.Count!=0){
				yield return new WaitForSeconds(0.2f);
				for(int i = 0;i<m_augendTenArray.Count;i++){
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("x",m_addendTenArray[m_addendTenArray.Count-1-m_augendTenArray.Count+i+1].transform.Find("RedMesh").position.x,
					                                                                                 "y",m_addendTenArray[m_addendTenArray.Count-1-m_augendTenArray.Count+i+1].transform.Find("RedMesh").position.y,
					                                                                                 "easeType","linear","time",0.5f));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i< m_augendTenArray.Count;i++){
					m_augendTenArray[i].transform. Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendTenArray[i].transform. Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform. Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder+i+1;
					iTween.ScaleTo(m_augendTenArray[i].transform. Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",3f,
					                                               																"y",3f,
					                                               																"time", 0.5f,
					          																										"easeType","linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0;i<m_augendTenArray.Count;i++){
					iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("y",m_augendTenArray[i].transform.Find("RedMesh").position.y+4,
					                                                                                   "time",0.5f,
					                                                                                   "easeType","linear"));
					iTween.ColorTo(m_addendTenArray[m_addendTenArray.Count-1-m_augendTenArray.Count+i+1],iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i<m_augendTenArray.Count;i++){
					m_augendTenArray[i].transform.Find ("RedMesh").gameObject.SetActive(false);	
				}			
			}
			if(m_addendTenArray.Count - m_augendTenArray.Count == m_clickFlowerArray.Count){
				for(int i=0;i<m_addendTenArray.Count-m_augendTenArray.Count;i++){
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
					                          "y",m_clickFlowerArray[i].transform.position.y,
					                          "time",0.5f,
					                          "easeType","linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
					                            "time",0.5f,
					                            "easeType","linear"));
					// In the listed cases the travelling child becomes the slot's scale plus 0.38
					// on x and y for the first five, and plus 0.38 on x and minus 0.38 on y from
					// the sixth on, which grows a slot with negative y scale equally: (0.5, -0.5)
					// becomes (0.88, -0.88). Otherwise it goes to 0.8 or (0.8, -0.8).
					if(m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9){
						if(i<5)
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               		iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,0.38f,0),
					                           "time",0.5f,
					                           "easeType","linear"));
						else
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               		iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,-0.38f,0),
					                           "time",0.5f,
					                           "easeType","linear"));
					}else{
						if(i<5)
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               		iTween.Hash("x",0.8f,
					                          		"y",0.8f,
					                          		"time",0.5f,
					                           		"easeType","linear"));
						else
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               		iTween.Hash("x",0.8f,
					                           		"y",-0.8f,
					                           		"time",0.5f,
					                           		"easeType","linear"));

					}
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time", 0,"easeType","linear"));
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}else if(m_addendTenArray.Count - m_augendTenArray.Count > m_clickFlowerArray.Count){
				int m_tempNum = m_addendTenArray.Count - m_augendTenArray.Count - m_clickFlowerArray.Count;
				for(int i=0;i<m_addendTenArray.Count-m_augendTenArray.Count-m_tempNum;i++){
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
					                          "y",m_clickFlowerArray[i].transform.position.y,
					                          "time",0.5f,
					                          "easeType","linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
					                            "time",0.5f,
					                            "easeType","linear"));
					// Same scaling rule, except that the fallback here is a plain scale of 1.
					if(m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9){
						if(i<5)
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               		iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,0.38f,0),
					                           "time",0.5f,
					                           "easeType","linear"));
						else
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               		iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,-0.38f,0),
					                           "time",0.5f,
					                           "easeType","linear"));
					}else{
						iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               iTween.Hash("x",1f,
					                           "y",1f,
					                           "time",0.5f,
					                           "easeType","linear"));
					}
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time", 0,"easeType","linear"));
				}
				for(int i=m_addendTenArray.Count-m_augendTenArray.Count-m_tempNum;i<m_addendTenArray.Count-m_augendTenArray.Count;i++){
					m_errorFlowerArray.Add(m_addendTenArray[i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
				// After handing MoveErrorObject to iTween, the method waits 0.5 seconds and hides
				// all kept slots.
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i<m_clickFlowerArray.Count;i++){
					m_clickFlowerArray[i].SetActive(false);
				}
			}else{
				for(int i=0;i<m_addendTenArray.Count-m_augendTenArray.Count;i++){
					m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
					                          "y",m_clickFlowerArray[i].transform.position.y,
					                          "time",0.5f,
					                          "easeType","linear"));
					iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
					                            "time",0.5f,
					                            "easeType","linear"));

					if(m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9){
						if(i<5)
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               		iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,0.38f,0),
					                           "time",0.5f,
					                           "easeType","linear"));
						else
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               		iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,-0.38f,0),
					                           "time",0.5f,
					                           "easeType","linear"));
					}else{
						if(i<5)
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               		iTween.Hash("x",0.8f,
					                          		"y",0.8f,
					                          		"time",0.5f,
					                           		"easeType","linear"));
						else
							iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               		iTween.Hash("x",0.8f,
					                           		"y",-0.8f,
					                           		"time",0.5f,
					                           		"easeType","linear"));

					}

					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
					iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time", 0,"easeType","linear"));
				}
				for(int i=m_addendTenArray.Count-m_augendTenArray.Count;i<m_clickFlowerArray.Count;i++){
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
				// Here only the slots that received a flower are hidden; the extra slots stay
				// visible as errors.
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i<m_addendTenArray.Count - m_augendTenArray.Count;i++){
					m_clickFlowerArray[i].SetActive(false);
				}
			}
		}else{
			// More lower flowers than upper ones: pairs are matched index for index, and in this
			// step the balloons are shown while the scale tween applies the slot-based rule to the
			// upper flowers' colour children.
			int m_tempNum = m_augendTenArray.Count - m_addendTenArray.Count;
			yield return new WaitForSeconds(0.2f);
			for(int i = 0;i<m_augendTenArray.Count - m_tempNum;i++){
				iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("x",m_addendTenArray[i].transform.Find("RedMesh").position.x,
				                                                                                   "y",m_addendTenArray[i].transform.Find("RedMesh").position.y,
				                                                                                   "easeType","linear","time",0.5f));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i< m_augendTenArray.Count - m_tempNum;i++){
				m_augendTenArray[i].transform. Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendTenArray[i].transform. Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder+i+1;
				if(i<5)
					iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               		iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,0.38f,0),
					                           "time",0.5f,
					                           "easeType","linear"));
				else
					iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               		iTween.Hash("scale",m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f,-0.38f,0),
					                           "time",0.5f,
					                           "easeType","linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i<m_augendTenArray.Count - m_tempNum;i++){
				iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("y",m_augendTenArray[i].transform.Find("RedMesh").position.y+4,
				                                                                                   "time",0.5f,
				                                                                                   "easeType","linear"));			
				iTween.ColorTo(m_addendTenArray[i],iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i<m_augendTenArray.Count - m_tempNum;i++){
				m_augendTenArray[i].transform. Find("RedMesh").gameObject.SetActive(false);	
			}
			for(int i = m_augendTenArray.Count - m_tempNum;i<m_augendTenArray.Count;i++){
				m_errorFlowerArray.Add(m_augendTenArray[i]);
			}
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
	}

	//subtraction petals movement
	IEnumerator MoveHundredPetals(){
		//same reason as above 
		m_subSign.transform.Find ("BlueHundredSub").gameObject.SetActive (false);
		// Hundreds version of the balloon sequence: balloons grow to 2.5, travelling children
		// settle at scale 0.6, and MoveErrorObject follows after one second instead of 0.5.
		if(m_augendHundredArray.Count!=0){
			for(int i = 0; i< m_augendHundredArray.Count;i++){
				iTween.ColorTo(m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
				m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		if(m_addendHundredArray.Count >= m_augendHundredArray.Count){
			if(m_augendHundredArray.Count!=0){
				yield return new WaitForSeconds(0.2f);
				for(int i = 0;i<m_augendHundredArray.Count;i++){
					iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("x",m_addendHundredArray[m_addendHundredArray.Count-1-m_augendHundredArray.Count+i+1].transform.Find("RedMesh").position.x,
					                                                                                 "y",m_addendHundredArray[m_addendHundredArray.Count-1-m_augendHundredArray.Count+i+1].transform.Find("RedMesh").position.y,
					                                                                                 "easeType","linear","time",0.5f));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i< m_augendHundredArray.Count;i++){
					m_augendHundredArray[i].transform. Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					m_augendHundredArray[i].transform. Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform. Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder+i+1;
					iTween.ScaleTo(m_augendHundredArray[i].transform. Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",2.5f,
					                                               																"y" ,2.5f,
					                                               																"time", 0.5f,
					          																										"easeType","linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0;i<m_augendHundredArray.Count;i++){
					iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("y",m_augendHundredArray[i].transform.Find("RedMesh").position.y+4,
					                                                                                   "time",0.5f,
					                                                                                   "easeType","linear"));
					iTween.ColorTo(m_addendHundredArray[m_addendHundredArray.Count-1-m_augendHundredArray.Count+i+1],iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i<m_augendHundredArray.Count;i++){
					m_augendHundredArray[i].transform.Find ("RedMesh").gameObject.SetActive(false);	
				}			
			}
			// Equal difference and slots is the correct case; ShowFlowerButton then ends the test,
			// since this is the last column.
			if(m_addendHundredArray.Count - m_augendHundredArray.Count == m_clickFlowerArray.Count){
				for(int i=0;i<m_addendHundredArray.Count-m_augendHundredArray.Count;i++){
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
					                          "y",m_clickFlowerArray[i].transform.position.y,
					                          "time",0.5f,
					                          "easeType","linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
					                            "time",0.5f,
					                            "easeType","linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               iTween.Hash("x",0.6f,
					                           "y",0.6f,
					                           "time",0.5f,
					                           "easeType","linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time", 0,"easeType","linear"));
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));

			}else if(m_addendHundredArray.Count - m_augendHundredArray.Count > m_clickFlowerArray.Count){
				int m_tempNum = m_addendHundredArray.Count - m_augendHundredArray.Count - m_clickFlowerArray.Count;
				for(int i=0;i<m_addendHundredArray.Count-m_augendHundredArray.Count-m_tempNum;i++){
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
					                          "y",m_clickFlowerArray[i].transform.position.y,
					                          "time",0.5f,
					                          "easeType","linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
					                            "time",0.5f,
					                            "easeType","linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               iTween.Hash("x",0.6f,
					                           "y",0.6f,
					                           "time",0.5f,
					                           "easeType","linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time", 0,"easeType","linear"));
				}
				for(int i=m_addendHundredArray.Count-m_augendHundredArray.Count-m_tempNum;i<m_addendHundredArray.Count-m_augendHundredArray.Count;i++){
					m_errorFlowerArray.Add(m_addendHundredArray[i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}else{
				for(int i=0;i<m_addendHundredArray.Count-m_augendHundredArray.Count;i++){
					m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					              iTween.Hash("x",m_clickFlowerArray[i].transform.position.x,
					                          "y",m_clickFlowerArray[i].transform.position.y,
					                          "time",0.5f,
					                          "easeType","linear"));
					iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					                iTween.Hash("z",m_clickFlowerArray[i].transform.eulerAngles.z,
					                            "time",0.5f,
					                            "easeType","linear"));
					iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,
					               iTween.Hash("x",0.6f,
					                           "y",0.6f,
					                           "time",0.5f,
					                           "easeType","linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
					iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject,iTween.Hash("a",1,"time", 0,"easeType","linear"));
				}
				for(int i=m_addendHundredArray.Count-m_augendHundredArray.Count;i<m_clickFlowerArray.Count;i++){
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
				iTween.MoveTo (this.gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
			}
		}else{
			// Extra lower bound flowers beyond the upper ones become errors after the paired
			// balloons lift.
			int m_tempNum = m_augendHundredArray.Count - m_addendHundredArray.Count;
			yield return new WaitForSeconds(0.2f);
			for(int i = 0;i<m_augendHundredArray.Count - m_tempNum;i++){
				iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("x",m_addendHundredArray[i].transform.Find("RedMesh").position.x,
				                                                                                   "y",m_addendHundredArray[i].transform.Find("RedMesh").position.y,
				                                                                                   "easeType","linear","time",0.5f));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i< m_augendHundredArray.Count- m_tempNum;i++){
				m_augendHundredArray[i].transform. Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				m_augendHundredArray[i].transform. Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform. Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder+i+1;
				iTween.ScaleTo(m_augendHundredArray[i].transform. Find("RedMesh").Find("RedBalloon").gameObject,iTween.Hash("x",2.5f,
				                                                       																"y",2.5f,
				                                               																	"time", 0.5f,
				          																								"easeType","linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i<m_augendHundredArray.Count - m_tempNum;i++){
				iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject,iTween.Hash("y",m_augendHundredArray[i].transform.Find("RedMesh").position.y+4,
				                                                                                   "time",0.5f,
				                                                                                   "easeType","linear"));
				iTween.ColorTo(m_addendHundredArray[i],iTween.Hash("a",0.5f,"time", 0.1f,"easeType","linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0;i<m_augendHundredArray.Count - m_tempNum;i++){
				m_augendHundredArray[i].transform.Find ("RedMesh").gameObject.SetActive(false);					
			}
			for(int i = m_augendHundredArray.Count - m_tempNum;i<m_augendHundredArray.Count;i++){
				m_errorFlowerArray.Add(m_augendHundredArray[i]);
			}
			iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
	}

}
