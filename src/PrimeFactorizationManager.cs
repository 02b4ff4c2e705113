/*
 * Runs a number-splitting exercise: the player is shown a random number and marks it Prime or
 * Composite. A Composite choice opens a rectangle of cells that Update resizes from the pointer.
 * Confirming it runs BuildColorSquare, which lays one yellow square per unit of the number into
 * the cells. If the counts differ the test fails; if they match, the number splits into two child
 * numbers for the rectangle's sides. Children are revealed one at a time, row by row, through
 * m_childList, while the next row collects in m_childtempList. Prime choices go through
 * PrimeMoveBack, and once no composite is left ShowExpression writes the number as a product of
 * the chosen primes. Finish hands the result to SectionManager, and m_duringAnimation and
 * m_controlRodo keep input out while coroutines run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// The p_-prefixed members used below (p_assetBundle, p_player, p_redo, p_blocked, p_beaconMiddle
/// and others) and the overridden methods come from SectionManager.
/// </summary>
public class PrimeFactorizationManager : SectionManager {
	
	#region properties
	
	/// <summary>
	/// Most recently instantiated number object: first the top number from BuildSectionUI, then
	/// each child made in BuildColorSquare or ChangeBottomAndRightToNumber, so its meaning shifts
	/// during a test.
	/// </summary>
	private GameObject m_number;
	private GameObject m_choiceSquare;
	/// <summary>
	/// Invisible container made from the square prefab, with its sprite off and its four border
	/// children destroyed; it holds the grid cells and labels and is rotated -45 degrees when a
	/// split succeeds.
	/// </summary>
	private GameObject m_parent;
	private GameObject m_yellowParent;
	/// <summary>
	/// Label under the grid showing the column count; its text becomes one of the two factors when
	/// the split is accepted.
	/// </summary>
	private GameObject m_bottomNum;
	/// <summary>
	/// Label right of the grid showing the row count; its text becomes the other factor.
	/// </summary>
	private GameObject m_rightNum;
	/// <summary>
	/// Full-area collider, inactive except while a grid is being sized; a desktop press on it
	/// confirms the grid.
	/// </summary>
	private GameObject m_bgCollider;
	private GameObject m_yellowSquare;
	private GameObject m_line;
	private GameObject m_lineParent;
	private GameObject m_equalSign;
	private GameObject m_multSign;
	private GameObject m_expression;
	/// <summary>
	/// Root named "ParentNumber" that holds the top number and, after the first split, its two
	/// children and their line.
	/// </summary>
	private GameObject m_parentNumber;
	/// <summary>
	/// The number object currently being split; the grid is anchored 0.5 below its position and
	/// BuildColorSquare reads its value from the "Num" child.
	/// </summary>
	private GameObject m_tempNumber;
	private GameObject m_tempParent;
	
	/// <summary>
	/// On tablets, the Prime or Composite button last pressed down; a release only counts while
	/// this is set, and leaving the button clears it.
	/// </summary>
	private GameObject m_iosObj;
	
	private Sprite m_BGPrefab;
	private GameObject m_numberPrefab;
	private GameObject m_choiceSquarePrefab;
	private GameObject m_bandrNumPrefab;
	private GameObject m_bgColliderPrefab;
	private GameObject m_yellowSquarePrefab;
	private GameObject m_linePrefab;
	private GameObject m_equalSignPrefab;
	private GameObject m_multSignPrefab;
	private GameObject m_smallBgPrefab;
	
	/// <summary>
	/// Grid cells in column-major order: cell i sits in column i/height and row i%height, so its
	/// count always equals m_squareX * m_squareY.
	/// </summary>
	private List<GameObject> m_squareList = new List<GameObject>();
	/// <summary>
	/// One yellow square per unit of the number being split, built in BuildColorSquare.
	/// </summary>
	private List<GameObject> m_yellowSquareList = new List<GameObject>();
	/// <summary>
	/// Black text copies that animate into the final equation in ParentIsPrime or ShowExpression.
	/// </summary>
	private List<GameObject> m_tempList = new List<GameObject>();
	/// <summary>
	/// The row of child numbers currently being answered, one revealed at a time.
	/// </summary>
	private List<GameObject> m_childList = new List<GameObject>();
	/// <summary>
	/// Children produced while the current row is answered; they become m_childList when the row is
	/// finished.
	/// </summary>
	private List<GameObject> m_childtempList = new List<GameObject>();
	private List<GameObject> m_lineList = new List<GameObject>();
	/// <summary>
	/// Number objects the player marked Prime after the first choice; ShowExpression turns them
	/// into the factors of the equation.
	/// </summary>
	private List<GameObject> m_primeList = new List<GameObject>();
	private List<GameObject> m_childtempList1 = new List<GameObject>();
	

	
	/// <summary>
	/// Number of tests per run; it sizes m_randomNum and is the denominator of the progress shown
	/// in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Index into m_randomNum; only a correct Finish advances it, so a redo rebuilds the same
	/// number.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions returns at once, so no click reaches a running coroutine.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Starts true and is only set back to true by NewTest; a Prime choice turns it false when it
	/// finds a divisor.
	/// </summary>
	private bool m_isPrime = true;
	private int m_currentLevel;
	/// <summary>
	/// While true, Update rebuilds the grid each frame from the pointer position.
	/// </summary>
	private bool m_controlUpdate;
	
	/// <summary>
	/// World width of one grid cell, measured from the square prefab after it is scaled for the
	/// number's size.
	/// </summary>
	private float m_squareWidth;
	/// <summary>
	/// Grid size in cells as last chosen by the pointer; BuildColorSquare uses it to stack squares
	/// and to size the split lines.
	/// </summary>
	private int m_squareX;
	private int m_squareY;
	private bool m_isDrawLine;
	/// <summary>
	/// m_index and m_primeIndex are 1-based positions of the child being answered in m_childList;
	/// both rise on each Composite choice and on each Prime choice after the first.
	/// </summary>
	private int m_index;
	private int m_primeIndex;
	/// <summary>
	/// tempBool through m_bool3 are cleared by NewTest; BuildColorSquare and PrimeMoveBack set and
	/// test them to choose which label and line animations run.
	/// </summary>
	private bool tempBool;
	private bool tempBool1;
	private bool m_bool;
	private bool m_bool1;
	private bool m_bool2;
	private bool m_bool3;
	/// <summary>
	/// Counts Prime/Composite choices in the current test; a value of 1 means the choice was about
	/// the top number.
	/// </summary>
	private int m_mouseIndex;
	
	/// <summary>
	/// The m_maxTest numbers for this run, filled once by InitGameVariables.
	/// </summary>
	private int[] m_randomNum;
	/// <summary>
	/// While true, the redo button is ignored, and so are the return, info and gold buttons before
	/// the base class sees them.
	/// </summary>
	private bool m_controlRodo;
	/// <summary>
	/// Incremented each time the last child of a row is split; checks in BuildColorSquare only run
	/// once it is above zero.
	/// </summary>
	private int m_col;
	
	/// <summary>
	/// Set in BuildColorSquare when both of a parent's children are composite; PrimeMoveBack reads
	/// it and clears it.
	/// </summary>
	private bool m_bool4;
	private bool m_bool5;
	
	/// <summary>
	/// VectorLines drawn in the previous frame; drawBundleLines destroys and rebuilds them every
	/// frame.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Start and end objects paired by index: each yellow square in m_lineStartPos is joined to the
	/// entry at the same index in m_lineEndPos.
	/// </summary>
	List<GameObject> m_lineStartPos = new List<GameObject>();
	List<GameObject> m_lineEndPos = new List<GameObject>();
	/// <summary>
	/// Two-point buffer refilled for each line drawn in drawBundleLines.
	/// </summary>
	private Vector2[] linePoints = new Vector2[]{ Vector2.zero, Vector2.zero };
	VectorLine line;

	#endregion
	
	#region Monobehaviour Functions
	
	/// <summary>
	/// Order matters: LoadFont writes into prefabs that LoadAssetBundle has just loaded, and
	/// BuildSectionUI reads m_randomNum[m_currentTest], so InitGameVariables and the index reset
	/// must come first.
	/// </summary>
	void Start () {
		
		BuildCommonUI();
		
		LoadAssetBundle();
		
		LoadFont();
		
		InitGameVariables();
		
		m_currentTest = 0;
		
		BuildSectionUI();
		
	}
	
	/// <summary>
	/// Each frame, while the section is not blocked, keeps the bundle lines in step with moving
	/// objects and, during grid sizing, rebuilds the grid to match the pointer.
	/// </summary>
	void Update () {
		
		if(!p_blocked) {

			// Lines are redrawn every frame because iTween is moving both their ends; once drawing
			// stops, the VectorCanvas left behind is destroyed.
			if(m_isDrawLine)
				drawBundleLines(m_lineStartPos,m_lineEndPos);
			else if(GameObject.Find("VectorCanvas"))
				Destroy(GameObject.Find("VectorCanvas"));

			if(m_controlUpdate) {

				// Using minus the camera's z as depth maps the pointer onto the z = 0 plane when
				// the camera sits at negative z.
				Vector3 m_mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,-Camera.main.transform.position.z));

				// Columns counted from the number's x: a pointer 2.3 cell widths to the right
				// gives (int)2.3 + 1 = 3; the cast truncates toward zero, so a point just left of
				// the number still counts as 1.
				int m_width = (int)((m_mousePos.x - m_tempNumber.transform.position.x)/m_squareWidth) + 1;
				// Rows are counted downward from 0.5 below the number, the grid's top edge.
				int m_height = (int)((m_tempNumber.transform.position.y - 0.5f - m_mousePos.y)/m_squareWidth) + 1;
				
				// Accepts any size with both sides at least 2 and at least one side above 2, for
				// example 3×2 or 2×5; exactly 2×2 falls through to the last branch.
				if(m_width > 2 && m_height > 1 || m_height > 2 && m_width > 1) {
					
					m_squareX = m_width;
					m_squareY = m_height;
					
					// The old cells and labels are destroyed and the grid is built again every
					// frame the pointer stays in this range.
					for(int i=0;i<m_squareList.Count;i++) {
						Destroy(m_squareList[i]);
					}
					
					Destroy(m_bottomNum);
					Destroy(m_rightNum);
					
					m_squareList.Clear();
					
					for(int i=0;i<m_width*m_height;i++) {
						
						m_choiceSquare = Instantiate(m_choiceSquarePrefab);
						m_choiceSquare.name = i.ToString();
						// Column-major placement: with height 3, cell i = 4 lands in column 1, row
						// 1, at one cell width right of and one cell width below the grid's
						// top-left corner.
						m_choiceSquare.transform.position = new Vector3(m_tempNumber.transform.position.x + i/m_height*m_squareWidth,m_tempNumber.transform.position.y - 0.5f - i%m_height*m_squareWidth,0);
						m_choiceSquare.transform.SetParent(m_parent.transform);
						
						m_squareList.Add(m_choiceSquare);
						
						// Only cells on the outer edge get their border child turned on, so
						// together they draw the rectangle's outline.
						if(i/m_height == 0)
							m_choiceSquare.transform.Find("Left").gameObject.SetActive(true);
						if(i%m_height == 0)
							m_choiceSquare.transform.Find("Top").gameObject.SetActive(true);
						if(i/m_height == m_width - 1)
							m_choiceSquare.transform.Find("Right").gameObject.SetActive(true);
						if(i%m_height == m_height - 1)
							m_choiceSquare.transform.Find("Bottom").gameObject.SetActive(true);
						
					}
					
					m_bottomNum = Instantiate(m_bandrNumPrefab);
					m_bottomNum.name = "BottomNum";
					m_bottomNum.transform.SetParent(m_parent.transform);
					// Bottom label centred under the grid 0.3 below its lower edge; the right
					// label is centred beside it 0.3 past its right edge.
					m_bottomNum.transform.position = new Vector3(m_tempNumber.transform.position.x + m_width*m_squareWidth*0.5f,m_tempNumber.transform.position.y - 0.5f - m_height*m_squareWidth - 0.3f,0);
					m_bottomNum.GetComponent<TextMesh>().text = m_width.ToString();
					
					m_rightNum = Instantiate(m_bandrNumPrefab);
					m_rightNum.name = "RightNum";
					m_rightNum.transform.SetParent(m_parent.transform);
					m_rightNum.transform.position = new Vector3(m_tempNumber.transform.position.x + m_width*m_squareWidth + 0.3f,m_tempNumber.transform.position.y - 0.5f - m_height*m_squareWidth*0.5f,0);
					m_rightNum.GetComponent<TextMesh>().text = m_height.ToString();
					
				}else if(m_width < 2 || m_height < 2) {
					
					m_squareX = int.Parse(m_bottomNum.GetComponent<TextMesh>().text);
					m_squareY = int.Parse(m_rightNum.GetComponent<TextMesh>().text);
					
				}else {
					
					m_squareX = m_width;
					m_squareY = m_height;
					
					for(int i=0;i<m_squareList.Count;i++) {
						Destroy(m_squareList[i]);
					}
					
					Destroy(m_bottomNum);
					Destroy(m_rightNum);
					
					m_squareList.Clear();
					
					for(int i=0;i<4;i++) {
						
						m_choiceSquare = Instantiate(m_choiceSquarePrefab);
						m_choiceSquare.name = i.ToString();
						// The container is moved to the grid's top-left corner on each pass,
						// matching the position set when Composite was chosen.
						m_parent.transform.position = new Vector3(m_tempNumber.transform.position.x,m_tempNumber.transform.position.y - 0.5f,0);
						m_choiceSquare.transform.position = new Vector3(m_tempNumber.transform.position.x + i/2*m_squareWidth,m_tempNumber.transform.position.y - 0.5f - i%2*m_squareWidth,0);
						m_choiceSquare.transform.SetParent(m_parent.transform);
						
						m_squareList.Add(m_choiceSquare);
						
						if(i/2 == 0)
							m_choiceSquare.transform.Find("Left").gameObject.SetActive(true);
						if(i%2 == 0)
							m_choiceSquare.transform.Find("Top").gameObject.SetActive(true);
						if(i/2 == 1)
							m_choiceSquare.transform.Find("Right").gameObject.SetActive(true);
						if(i%2 == 1)
							m_choiceSquare.transform.Find("Bottom").gameObject.SetActive(true);
						
					}
					
					// The labels are placed as in the first branch, but their text is not set
					// here; they keep the text of the instantiated prefab.
					m_bottomNum = Instantiate(m_bandrNumPrefab);
					m_bottomNum.name = "BottomNum";
					m_bottomNum.transform.SetParent(m_parent.transform);
					m_bottomNum.transform.position = new Vector3(m_tempNumber.transform.position.x + 2*m_squareWidth*0.5f,m_tempNumber.transform.position.y - 0.5f - 2*m_squareWidth - 0.3f,0);
					
					m_rightNum = Instantiate(m_bandrNumPrefab);
					m_rightNum.name = "RightNum";
					m_rightNum.transform.SetParent(m_parent.transform);
					m_rightNum.transform.position = new Vector3(m_tempNumber.transform.position.x + 2*m_squareWidth + 0.3f,m_tempNumber.transform.position.y - 0.5f - 2*m_squareWidth*0.5f,0);
					
				}
				
			}
			
		}
		
	}
	#endregion
	
	#region custom functions
	
	/// <summary>
	/// Loads every sprite and prefab by name from the section's asset bundle; the as-casts yield
	/// null if an asset has a different type.
	/// </summary>
	protected override void LoadAssetBundle () {
		
		m_BGPrefab = p_assetBundle.LoadAsset("BG_section1_5") as Sprite;
		m_numberPrefab = p_assetBundle.LoadAsset("Section1_5_Number") as GameObject;
		m_choiceSquarePrefab = p_assetBundle.LoadAsset("Section1_5_Square") as GameObject;
		m_bandrNumPrefab = p_assetBundle.LoadAsset("Section1_5_BandRNum") as GameObject;
		m_bgColliderPrefab = p_assetBundle.LoadAsset("Section1_5_BGCollider") as GameObject;
		m_yellowSquarePrefab = p_assetBundle.LoadAsset("Section1_5_YellowSquare") as GameObject;
		m_linePrefab = p_assetBundle.LoadAsset("Section1_5_Line") as GameObject;
		m_equalSignPrefab = p_assetBundle.LoadAsset("Section1_5_1_Equal") as GameObject;
		m_multSignPrefab = p_assetBundle.LoadAsset("Section1_5_1_MultSign") as GameObject;
		m_smallBgPrefab = p_assetBundle.LoadAsset("Section1_5_SmallBg") as GameObject;
		
	}
	
	/// <summary>
	/// Assigns the shared font to the prefab assets themselves, so every later Instantiate of a
	/// number or label carries it; the material is set with the font because TextMesh renders
	/// through the font's texture.
	/// </summary>
	protected void LoadFont() {
		
		Font m_font = ResourceManager.Instance.defaultChineseFont;
		
		m_numberPrefab.transform.Find("Num").GetComponent<TextMesh>().font = m_font;
		m_numberPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = m_font.material;
		
		m_bandrNumPrefab.GetComponent<TextMesh>().font = m_font;
		m_bandrNumPrefab.GetComponent<MeshRenderer>().material = m_font.material;
		
	}
	
	/// <summary>
	/// Picks the m_maxTest numbers for the run from the player's current level.
	/// </summary>
	protected override void InitGameVariables() {
		
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_randomNum = new int[m_maxTest];
		
		//level1 test2~7
		//level2 test8~15
		//level3 test16~29
		//level4 test30~50
		//level5 test50~81
		for(int i=0;i<m_maxTest;i++) {
			
			// Random.Range on ints excludes its upper bound, so level 0 gives 2–7, level 1 gives
			// 8–15 and level 2 gives 16–29.
			if(m_currentLevel == 0)
				m_randomNum[i] = UnityEngine.Random.Range(2,8);
			else if(m_currentLevel == 1)
				m_randomNum[i] = UnityEngine.Random.Range(8,16);
			else if(m_currentLevel == 2)
				m_randomNum[i] = UnityEngine.Random.Range(16,30);
			else if(m_currentLevel == 3) {
				// Products of two digits 1–9 are rolled until one falls in 30–50; reaching 30
				// needs both digits to be at least 4, so these numbers are never prime.
				m_randomNum[i] = UnityEngine.Random.Range(1,10) * UnityEngine.Random.Range(1,10);
				while(m_randomNum[i] < 30 || m_randomNum[i] > 50)
					m_randomNum[i] = UnityEngine.Random.Range(1,10) * UnityEngine.Random.Range(1,10);
			}else if(m_currentLevel == 4) {
				// Same product method, re-rolled until at least 50; the largest possible value is
				// 81.
				m_randomNum[i] = UnityEngine.Random.Range(1,10) * UnityEngine.Random.Range(1,10);
				while(m_randomNum[i] < 50)
					m_randomNum[i] = UnityEngine.Random.Range(1,10) * UnityEngine.Random.Range(1,10);
			}
			
			// A value equal to the one just before it is rolled again by stepping i back; only
			// neighbours are compared, so a number can still repeat later in the run.
			if(i!=0) {
				if(m_randomNum[i] == m_randomNum[i-1]) {
					i--;
				}
			}
			
		}
		
	}
	
	/// <summary>
	/// Builds the per-test scene for m_randomNum[m_currentTest]; it runs once from Start and again
	/// from every NewTest.
	/// </summary>
	protected override void BuildSectionUI() {
		
		ChangeiOSConfirmButton(false);
		
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		
		// Places the player on the floor at -5.5, offset by half its renderer width plus 0.3.
		p_player.transform.position = new Vector3(p_player.transform.position.x,-5.5f + p_player.GetComponent<Renderer>().bounds.size.x * 0.5f + 0.3f,0);
		
		m_parentNumber = new GameObject("ParentNumber");
		
		m_number = Instantiate(m_numberPrefab);
		m_number.name = "NumberParent";
		m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_randomNum[m_currentTest].ToString();

		// Single-digit numbers get the smaller background sprite.
		if(m_randomNum[m_currentTest] < 10) {
			m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
		}
		
		m_number.transform.SetParent(m_parentNumber.transform);

		m_bgCollider = Instantiate(m_bgColliderPrefab);
		m_bgCollider.name = "BgCollider";
		// The collider covers the 16×11 play area, offset down by 0.45, and stays inactive until a
		// Composite choice.
		m_bgCollider.GetComponent<BoxCollider2D>().size = new Vector2(16,11);
		m_bgCollider.GetComponent<BoxCollider2D>().offset = new Vector2(0,-0.45f);
		m_bgCollider.SetActive(false);

		m_lineParent = new GameObject("Line");
		
	}
	
	/// <summary>
	/// Routes pointer events: guards first, then base handling, then the Prime/Composite buttons
	/// and the two ways of confirming a grid.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		
		if(m_duringAnimation)
			return;
		
		// During a locked stage, return, info and gold presses are dropped before the base class
		// sees them.
		if(m_controlRodo)
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
				return;
		
		base.MouseActions(sender, eventString);
		
		if(p_blocked)
			return;
		
		// Redo only works while no stage is locked.
		if(sender == p_redo && eventString == "down" && !m_controlRodo) {
			
			RedoCurrentTest();
			
		}
		
		// Status-bar objects are handled by the base class alone.
		if(sender.transform.parent == p_statusBar.transform) {
			
			return;
			
		}
		
		if(sender != m_bgCollider) {
			
			if(sender.name == "Prime" || sender.name == "Composite") {
				
				// Hover highlight is desktop only; tablets highlight on press instead.
				if(eventString == "enter" && !ResourceManager.Instance.isTablet)
					sender.transform.Find("Bg").gameObject.SetActive(true);
				
				if(eventString == "exit") {
					
					sender.transform.Find("Bg").gameObject.SetActive(false);
					
					if(ResourceManager.Instance.isTablet)
						if(m_iosObj == sender)
							m_iosObj = null;
					
				}
				
				// On tablets, a press highlights the button and remembers it, so the following
				// release can act.
				if(ResourceManager.Instance.isTablet && eventString == "down") {
					
					sender.transform.Find("Bg").gameObject.SetActive(true);
					
					m_iosObj = sender;
					
				}
				
				// A choice counts on a desktop press, or on a tablet release while m_iosObj is
				// still set.
				if(!ResourceManager.Instance.isTablet && eventString == "down" ||
				   ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj) {
					
					m_mouseIndex++;
					
					//enter prime
					
					if(sender.name == "Prime") {
						
						// Locks redo and the status-bar buttons until the resulting animation
						// ends.
						m_controlRodo = true;
						
						// The button pair and the number's background are hidden and replaced with
						// the PrimeBg marker, so the number stays shown as chosen prime.
						sender.SetActive(false);
						sender.transform.parent.Find("Composite").gameObject.SetActive(false);
						sender.transform.parent.GetComponent<SpriteRenderer>().enabled = false;
						sender.transform.parent.Find("PrimeBg").gameObject.SetActive(true);
						
						// Trial division from 2 to num-1: for 9, i = 3 divides it and m_isPrime
						// turns false; for 2 the loop never runs, so 2 stays prime.
						int num = int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text);
						for(int i=2;i<num;i++){
							if(num%i==0 && num!=2) {
								m_isPrime = false;
							}
						}
						
						// The first choice of a test is always about the top number, because
						// children appear only after a Composite choice.
						if(m_mouseIndex == 1) {
							
							// A correct prime ends the test with n = n × 1; a wrong one flashes
							// the number and fails.
							if(m_isPrime)
								StartCoroutine(ParentIsPrime());
							else
								StartCoroutine(CompositeNotPrime(sender));
							
						}else {
							
							// The child is recorded before the check; a wrong answer ends the test
							// through CompositeNotPrime anyway.
							m_primeList.Add(sender.transform.parent.gameObject);
							
							if(m_isPrime) {
								
								m_primeIndex++;
								
								m_index++;
								
								StartCoroutine(PrimeMoveBack());
								
							}else {
								
								StartCoroutine(CompositeNotPrime(sender));
								
							}
							
						}
						
					}
					
					//enter composite
					
					if(sender.name == "Composite") {
						
						// Moves the row position on, so later code reads m_childList[m_index-1] as
						// the next child to reveal.
						m_index++;
						m_primeIndex++;
						
						sender.SetActive(false);
						sender.transform.parent.Find("Prime").gameObject.SetActive(false);
						
						// Builds an empty container from the square prefab: its sprite is turned
						// off and its border children destroyed, leaving only a transform for the
						// cells and labels.
						m_parent = Instantiate(m_choiceSquarePrefab);
						m_parent.name = "Parent";
						m_parent.GetComponent<SpriteRenderer>().enabled = false;
						Destroy(m_parent.transform.Find("Top").gameObject);
						Destroy(m_parent.transform.Find("Bottom").gameObject);
						Destroy(m_parent.transform.Find("Left").gameObject);
						Destroy(m_parent.transform.Find("Right").gameObject);
						
						// Clears any grid left from an earlier split before the new one is built.
						for(int i=0;i<m_squareList.Count;i++) {
							Destroy(m_squareList[i]);
						}
						
						Destroy(m_bottomNum);
						Destroy(m_rightNum);
						
						m_squareList.Clear();
						
						// Bigger numbers get smaller cells so their yellow squares fit: 50 and up
						// use 0.4, 30–49 use 0.6, and anything smaller uses full size. The
						// prefab's own scale is changed, so the cell width is measured again
						// afterwards.
						if(int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text) >= 50) {
							m_choiceSquarePrefab.transform.localScale = new Vector3(0.4f,0.4f,1);
							m_yellowSquarePrefab.transform.localScale = new Vector3(0.4f,0.4f,1);
						}else if(int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text) >= 30) {
							m_choiceSquarePrefab.transform.localScale = new Vector3(0.6f,0.6f,1);
							m_yellowSquarePrefab.transform.localScale = new Vector3(0.6f,0.6f,1);
						}else {
							m_choiceSquarePrefab.transform.localScale = new Vector3(1,1,1);
							m_yellowSquarePrefab.transform.localScale = new Vector3(1,1,1);
						}
						m_squareWidth = m_choiceSquarePrefab.GetComponent<SpriteRenderer>().bounds.size.x;
						
						// Starts with a 2×2 grid under the chosen number, using the same
						// column-major layout as Update.
						for(int i=0;i<4;i++) {
							
							m_choiceSquare = Instantiate(m_choiceSquarePrefab);
							m_choiceSquare.name = i.ToString();
							m_parent.transform.position = new Vector3(sender.transform.parent.position.x,sender.transform.parent.position.y - 0.5f,0);
							m_choiceSquare.transform.position = new Vector3(sender.transform.parent.position.x + i/2*m_squareWidth,sender.transform.parent.position.y - 0.5f - i%2*m_squareWidth,0);
							m_choiceSquare.transform.SetParent(m_parent.transform);
							
							m_squareList.Add(m_choiceSquare);
							
							if(i/2 == 0)
								m_choiceSquare.transform.Find("Left").gameObject.SetActive(true);
							if(i%2 == 0)
								m_choiceSquare.transform.Find("Top").gameObject.SetActive(true);
							if(i/2 == 1)
								m_choiceSquare.transform.Find("Right").gameObject.SetActive(true);
							if(i%2 == 1)
								m_choiceSquare.transform.Find("Bottom").gameObject.SetActive(true);
							
						}
						
						m_bottomNum = Instantiate(m_bandrNumPrefab);
						m_bottomNum.name = "BottomNum";
						m_bottomNum.transform.SetParent(m_parent.transform);
						m_bottomNum.transform.position = new Vector3(sender.transform.parent.position.x + 2*m_squareWidth*0.5f,sender.transform.parent.position.y - 0.5f - 2*m_squareWidth - 0.3f,0);
						
						m_rightNum = Instantiate(m_bandrNumPrefab);
						m_rightNum.name = "RightNum";
						m_rightNum.transform.SetParent(m_parent.transform);
						m_rightNum.transform.position = new Vector3(sender.transform.parent.position.x + 2*m_squareWidth + 0.3f,sender.transform.parent.position.y - 0.5f - 2*m_squareWidth*0.5f,0);
						
						// Hands control to Update, which resizes the grid around m_tempNumber from
						// the next frame on.
						m_controlUpdate = true;
						
						m_bgCollider.SetActive(true);

						// Update reads this number's position to anchor the grid, and
						// BuildColorSquare reads its value.
						m_tempNumber = sender.transform.parent.gameObject;
						
						if(ResourceManager.Instance.isTablet)
							ChangeiOSConfirmButton(true);
						
					}
					
				}
				
			}
			
		}
		
		// On desktop, pressing the background collider confirms the grid; resizing stops and input
		// locks while BuildColorSquare runs.
		if(sender == m_bgCollider && eventString == "down" && !ResourceManager.Instance.isTablet) {
			
			m_controlUpdate = false;
			m_controlRodo = true;
			m_duringAnimation = true;
			
			StartCoroutine(BuildColorSquare());
			
		}
		
		// On tablets, the confirm button plays the same role and is hidden again once pressed.
		if(sender == p_iOSConfirmButton && eventString == "down" && ResourceManager.Instance.isTablet) {
			
			ChangeiOSConfirmButton(false);
			
			m_controlRodo = true;
			
			m_controlUpdate = false;
			
			m_duringAnimation = true;
			
			StartCoroutine(BuildColorSquare());
			
		}
		
	}
	
	/// <summary>
	/// Because m_currentTest is left unchanged, NewTest rebuilds the same number from scratch.
	/// </summary>
	private void RedoCurrentTest() {
		
		m_currentTestIsCorrect = false;
		
		NewTest();
	}
	
	/// <summary>
	/// Tears down one test's objects and state and builds the scene for m_randomNum[m_currentTest].
	/// </summary>
	protected override void NewTest() {
		
		// Destroying these roots takes their children with them: grids, labels, lines and every
		// child number.
		Destroy(m_parent);
		Destroy(m_expression);
		Destroy(m_yellowParent);
		Destroy(m_line);
		Destroy(m_number);
		Destroy(m_bgCollider);
		Destroy(m_lineParent);
		Destroy(m_parentNumber);
		
		// The lists are cleared because they would otherwise still reference destroyed objects.
		m_squareList.Clear();
		m_tempList.Clear();
		m_yellowSquareList.Clear();
		m_childList.Clear();
		m_childtempList.Clear();
		m_childtempList1.Clear();
		m_primeList.Clear();
		m_lineList.Clear();
		
		// BuildSectionUI runs before the flags below are reset; it reads none of them.
		m_controlRodo = false;
		
		BuildSectionUI();
		
		m_duringAnimation = false;
		
		m_index = 0;
		
		m_primeIndex = 0;
		
		m_mouseIndex = 0;
		
		m_isPrime = true;

		tempBool = false;
		tempBool1 = false;
		m_bool = false;
		m_bool1 = false;
		m_bool2 = false;
		m_bool3 = false;
		m_bool5 = false;
		m_controlUpdate = false;
		m_col = 0;
		
	}
	
	/// <summary>
	/// A private method with the base's name that simply forwards to the base implementation.
	/// </summary>
	private void UpdatePlayerOnFailure() {
		
		base.UpdatePlayerOnFailure();
		
	}
	
	/// <summary>
	/// Reports the test result; a correct answer advances the test index, so the next NewTest shows
	/// the next number.
	/// </summary>
	private void Finish() {
		
		if(m_currentTestIsCorrect) {
			
			m_currentTest++;
			
			// Progress is the share of tests done: after the third correct test, 3 / 7 ≈ 0.43.
			float percent = (float)m_currentTest / (float)m_maxTest;
			
			base.UpdatePlayerOnSuccess();
			
			base.UpdateStatusBarOnSuccess(percent);
			
		}else {
			
			UpdatePlayerOnFailure();
			
			base.UpdateStatusBarOnFailure();
			
		}
		
	}

	#endregion
	
	#region Coroutine Functions
	
	/// <summary>
	/// Waits one second, then tells the base class the test is over.
	/// </summary>
	private IEnumerator WaitOnFailure() {
		
		yield return new WaitForSeconds(1f);

		base.OnTestFinished();
		
	}
	
	/// <summary>
	/// Shown when the top number is marked prime: two black copies of it slide down 2 units to form
	/// "n = n × 1".
	/// </summary>
	private IEnumerator ParentIsPrime() {
		
		m_expression = new GameObject("Expression");
		
		//show parent
		for(int i=0;i<2;i++) {
			
			GameObject m_tempObject = Instantiate(m_number.transform.Find("Num").gameObject);
			m_tempObject.GetComponent<TextMesh>().color = Color.black;
			m_tempObject.transform.SetParent(m_number.transform);
			m_tempObject.transform.localPosition = Vector3.zero;
			m_tempObject.transform.localScale = new Vector3(1.25f,1.25f,1);
			m_tempObject.GetComponent<SetSortingOrder>().sortingOrder = 4;
			
			m_tempList.Add(m_tempObject);
			
		}
		
		m_multSign = Instantiate(m_multSignPrefab);
		m_multSign.name = "Mult";
		// Fixed x positions build the equation left to right: copy at -2, equals at -1, copy at 0,
		// times at 1, and "1" at 2.
		m_multSign.transform.position = new Vector3(1,m_number.transform.position.y - 2f,0);
		m_multSign.transform.SetParent(m_expression.transform);
		
		m_equalSign = Instantiate(m_equalSignPrefab);
		m_equalSign.name = "Equal";
		m_equalSign.transform.position = new Vector3(-1,m_number.transform.position.y - 2f,0);
		m_equalSign.transform.SetParent(m_expression.transform);
		
		GameObject m_tempObject1 = Instantiate(m_number.transform.Find("Num").gameObject);
		m_tempObject1.name = "1";
		m_tempObject1.GetComponent<TextMesh>().text = 1.ToString();
		m_tempObject1.transform.position = new Vector3(2,m_number.transform.position.y - 2f,0);
		m_tempObject1.transform.SetParent(m_expression.transform);
		m_tempObject1.transform.localScale = new Vector3(1,1,1);
		
		for(int i=0;i<2;i++) {
			iTween.MoveTo(m_tempList[i],iTween.Hash("x",-2+i*2,"y",m_number.transform.position.y - 2f,"time",0.8f,"EaseType","linear"));
		}
		
		yield return new WaitForSeconds(0.85f);
		
		// Marked correct only after the 0.85 s wait, so the slide finishes before Finish runs.
		m_currentTestIsCorrect = true;
		
		Finish();
		
	}
	
	/// <summary>
	/// Runs after a correct Prime choice on a child; it either moves on to the next child, promotes
	/// the next row, or ends the test with the full equation.
	/// </summary>
	private IEnumerator PrimeMoveBack() {
		
		// True when the prime just chosen was the last child in the current row.
		if(m_primeIndex-1 == m_childList.Count) {
			
			// tempBool is set when a middle child of the row was split, meaning the next row
			// already holds children in m_childtempList.
			if(tempBool) {
				
				tempBool = false;
				
				print("m_bool"+m_bool);
				print("m_bool1"+m_bool1);
				print("m_bool3"+m_bool3);
				m_bool2 = false;
				
				// Checks only the middle children, skipping the first and last; any composite one
				// clears m_bool5.
				for(int i=1;i<m_childList.Count-1;i++) {
					for(int j=2;j<int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text);j++) {
						if(int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text) != 2 && int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text)%j==0) {
							m_bool5 = false;
							break;
						}
					}
				}
				
				// Moves the labels of m_tempNumber's parent and of ParentNumber and rescales and
				// rotates their two line children, changing how widely the branches spread before
				// the next row appears.
				if(!m_bool3 && !m_bool5) {
				
					if(!m_bool) {
						
						print("111111");
						iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject,iTween.Hash("x",m_tempNumber.transform.parent.Find("BottomNum").position.x + 1,"time",0.5f,"EaseType","linear"));
						iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject,iTween.Hash("x",m_tempNumber.transform.parent.Find("RightNum").position.x - 1,"time",0.5f,"EaseType","linear"));
						iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject,iTween.Hash("x",2,"time",0.5f,"EaseType","linear"));
						iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject,iTween.Hash("x",2,"time",0.5f,"EaseType","linear"));
						iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject,iTween.Hash("z",-45,"time",0.5f,"EaseType","linear"));
						iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject,iTween.Hash("z",-135,"time",0.5f,"EaseType","linear"));
						
						if(m_bool1) {
							yield return new WaitForSeconds(0.5f);
							
							m_bool1 = false;
							
							iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("BottomNum").position.x + 1,"time",0.5f,"EaseType","linear"));
							iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("RightNum").position.x - 1,"time",0.5f,"EaseType","linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("x",3,"time",0.5f,"EaseType","linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("x",3,"time",0.5f,"EaseType","linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("z",-20,"time",0.5f,"EaseType","linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("z",-160,"time",0.5f,"EaseType","linear"));
						}
						
					}else {
						
						print("222222");
						m_bool = false;
						
						iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("BottomNum").position.x + 0.55f,"time",0.5f,"EaseType","linear"));
						iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("RightNum").position.x - 0.55f,"time",0.5f,"EaseType","linear"));
						iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("x",4,"time",0.5f,"EaseType","linear"));
						iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("x",4,"time",0.5f,"EaseType","linear"));
						iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("z",-20,"time",0.5f,"EaseType","linear"));
						iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("z",-160,"time",0.5f,"EaseType","linear"));
						
					}
					
					// Waits for the 0.5 s tweens to finish before the next row is revealed.
					yield return new WaitForSeconds(0.55f);
					
				}
				
				// Starts the new row at position 1 and unlocks input.
				m_primeIndex = 1;
				m_index = 1;
				
				m_duringAnimation = false;
				
				m_controlRodo = false;
				
				m_childList.Clear();
				// The children gathered while answering this row become the row to answer next.
				for(int i=0;i<m_childtempList.Count;i++) {
					m_childList.Add(m_childtempList[i]);
				}
				m_childtempList.Clear();

				if(m_childList.Count > 0) {
					// Only the first child of the new row gets its background and buttons; the
					// rest stay hidden until reached.
					m_childList[m_primeIndex-1].GetComponent<SpriteRenderer>().enabled = true;
					m_childList[m_primeIndex-1].transform.Find("Prime").gameObject.SetActive(true);
					m_childList[m_primeIndex-1].transform.Find("Composite").gameObject.SetActive(true);
					m_childList[m_primeIndex-1].GetComponent<SpriteRenderer>().enabled = true;
				}
				
			}
			
			// Two checks decide whether the factorization is complete.
			bool m_lastBool = false;
			bool m_lastBool1 = false;
			
			// m_lastBool turns true if any child in the row still has a divisor; the inner break
			// only leaves the divisor loop, and the outer check then stops the scan.
			for(int i=0;i<m_childList.Count;i++) {
				for(int j=2;j<int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text);j++) {
					if(int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text)%j==0) {
						m_lastBool = true;
						break;
					}
				}
				
				if(m_lastBool)
					break;
			}
			// m_lastBool1 turns true if, during the scan, the running count of children showing
			// PrimeBg equals the row size minus one.
			for(int i=0,j=0;i<m_childList.Count;i++) {
				if(m_childList[i].transform.Find("PrimeBg").gameObject.activeSelf) {
					j++;
				}
				
				if(j == m_childList.Count-1) {
					m_lastBool1 = true;
				}
			}

			// With no composite left, or no row left at all, the equation is shown.
			if(!m_lastBool && m_lastBool1) {
				
				StartCoroutine(ShowExpression());
				
			}else if(m_childList.Count == 0) {
				
				StartCoroutine(ShowExpression());
				
			}
			
		}else {
			
			// Not the last child: a line animation runs depending on m_bool4 and m_bool2, and then
			// the next child is revealed.
			print(m_bool2);
			print("333333");
			print(m_bool4);
			if(!m_bool4) {
				// m_bool2 is set by BuildColorSquare when the parent's bottom child was composite;
				// the branch spreads the lines of m_tempNumber's parent and of ParentNumber.
				if(m_bool2 && m_col > 0) {
					
					m_bool2 = false;
					
					m_bool3 = true;
					
					iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject,iTween.Hash("x",m_tempNumber.transform.parent.Find("BottomNum").position.x + 1,"time",0.5f,"EaseType","linear"));
					iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject,iTween.Hash("x",m_tempNumber.transform.parent.Find("RightNum").position.x - 1,"time",0.5f,"EaseType","linear"));
					iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject,iTween.Hash("x",2,"time",0.5f,"EaseType","linear"));
					iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject,iTween.Hash("x",2,"time",0.5f,"EaseType","linear"));
					iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject,iTween.Hash("z",-45,"time",0.5f,"EaseType","linear"));
					iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject,iTween.Hash("z",-135,"time",0.5f,"EaseType","linear"));
					
					yield return new WaitForSeconds(0.5f);
					
					iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("BottomNum").position.x + 0.8f,"time",0.5f,"EaseType","linear"));
					iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("RightNum").position.x - 0.8f,"time",0.5f,"EaseType","linear"));
					iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("x",3,"time",0.5f,"EaseType","linear"));
					iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("x",3,"time",0.5f,"EaseType","linear"));
					iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("z",-20,"time",0.5f,"EaseType","linear"));
					iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("z",-160,"time",0.5f,"EaseType","linear"));
					
					yield return new WaitForSeconds(0.55f);
					
				}else {
					
					m_bool5 = true;
					
				}
				
			}else {
				
				// m_bool4 is used once here and cleared.
				m_bool4 = false;
				
				iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("BottomNum").position.x + 0.55f,"time",0.5f,"EaseType","linear"));
				iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("RightNum").position.x - 0.55f,"time",0.5f,"EaseType","linear"));
				iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("x",4,"time",0.5f,"EaseType","linear"));
				iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("x",4,"time",0.5f,"EaseType","linear"));
				iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("z",-20,"time",0.5f,"EaseType","linear"));
				iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("z",-160,"time",0.5f,"EaseType","linear"));
				
				yield return new WaitForSeconds(0.55f);
				
			}
			
			// m_primeIndex was raised by the Prime choice, so this reveals the next child in the
			// row.
			m_childList[m_primeIndex-1].GetComponent<SpriteRenderer>().enabled = true;
			m_childList[m_primeIndex-1].transform.Find("Prime").gameObject.SetActive(true);
			m_childList[m_primeIndex-1].transform.Find("Composite").gameObject.SetActive(true);
			m_childList[m_primeIndex-1].GetComponent<SpriteRenderer>().enabled = true;
			
		}
		
	}
	
	/// <summary>
	/// Builds the final equation: a copy of the top number, an equals sign, then one copy per
	/// chosen prime with times signs between them.
	/// </summary>
	private IEnumerator ShowExpression() {
		
		m_expression = new GameObject("Expression");
		
		// Each prime copy starts at its own number's position and slides into place later.
		for(int i=0;i<m_primeList.Count;i++) {
			
			GameObject m_tempObject = Instantiate(m_number.transform.Find("Num").gameObject);
			m_tempObject.transform.localScale = new Vector3(1.25f,1.25f,1);
			m_tempObject.GetComponent<TextMesh>().color = Color.black;
			m_tempObject.transform.position = m_primeList[i].transform.position;
			m_tempObject.GetComponent<TextMesh>().text = m_primeList[i].transform.Find("Num").GetComponent<TextMesh>().text;
			m_tempObject.GetComponent<SetSortingOrder>().sortingOrder = 4;

			m_tempList.Add(m_tempObject);
			
		}
		
		if(m_primeList.Count > 1) {
			
			for(int i=0;i<m_primeList.Count-1;i++) {
				
				m_multSign = Instantiate(m_multSignPrefab);
				m_multSign.name = "Mult";
				// Times signs are placed at x = 3 + 2i before the root shifts; there is one fewer
				// sign than primes.
				m_multSign.transform.position = new Vector3(3 + 2*i,m_tempNumber.transform.position.y - 3f,0);
				m_multSign.transform.SetParent(m_expression.transform);
				
			}
			
		}
		
		m_equalSign = Instantiate(m_equalSignPrefab);
		m_equalSign.name = "Equal";
		m_equalSign.transform.position = new Vector3(1,m_tempNumber.transform.position.y - 3f,0);
		m_equalSign.transform.SetParent(m_expression.transform);
		
		GameObject m_TempObject = Instantiate(m_number.transform.Find("Num").gameObject);
		m_TempObject.name = "Sum";
		m_TempObject.transform.localScale = new Vector3(1.25f,1.25f,1);
		// The total is a copy of the top number under ParentNumber, added last so it sits at the
		// end of m_tempList.
		m_TempObject.GetComponent<TextMesh>().text = m_parentNumber.transform.Find("NumberParent").Find("Num").GetComponent<TextMesh>().text;
		m_TempObject.transform.position = m_parentNumber.transform.Find("NumberParent").position;
		
		m_tempList.Add(m_TempObject);
		
		// The root is shifted left by the prime count. Signs already under it move with it, so for
		// 3 primes the equals sign ends at -2 and the times signs at 0 and 2.
		m_expression.transform.position = new Vector3(-(2*m_primeList.Count)*0.5f,m_expression.transform.position.y,0);
		
		// The copies are parented after the shift, so they keep their world positions and only
		// later tween into place.
		for(int i=0;i<m_tempList.Count;i++) {
			
			m_tempList[i].transform.SetParent(m_expression.transform);

		}
		
		// The total goes one unit left of the equals sign and each prime goes to equals + 1 + 2i.
		// For 3 primes that gives -3 = -1 × 1 × 3, laid out between the signs.
		iTween.MoveTo(m_tempList[m_tempList.Count-1],iTween.Hash("x",m_equalSign.transform.position.x - 1,"y",m_equalSign.transform.position.y,"time",0.8f,"EaseType","linear"));
		for(int i=0;i<m_tempList.Count-1;i++) {
		  	iTween.MoveTo(m_tempList[i],iTween.Hash("x",m_equalSign.transform.position.x + 1 + 2*i,"y",m_equalSign.transform.position.y,"time",0.8f,"EaseType","linear"));
		}
		
		yield return new WaitForSeconds(0.85f);
		
		m_currentTestIsCorrect = true;
		
		Finish();
		
	}
	
	/// <summary>
	/// Runs when a composite number is marked prime: it blinks the number, drops it, and fails the
	/// test.
	/// </summary>
	private IEnumerator CompositeNotPrime(GameObject m_sender) {
		
		// Five steps of 0.3 s alternate red and black, starting and ending on red, so the blink
		// takes 1.5 s.
		for(int i=0;i<5;i++) {
			if(i%2==0)
				m_sender.transform.parent.Find("Num").GetComponent<TextMesh>().color = Color.red;
			else
				m_sender.transform.parent.Find("Num").GetComponent<TextMesh>().color = Color.black;
			
			yield return new WaitForSeconds(0.3f);
		}
		
		// The number falls to the floor at y = -5.5.
		iTween.MoveTo(m_sender.transform.parent.Find("Num").gameObject,iTween.Hash("y",- 5.5f,"time",0.8f,"EaseType","linear"));
		
		yield return new WaitForSeconds(0.8f);
		
		m_currentTestIsCorrect = false;
		
		// The beacon is placed just right of the fallen number before Finish reports failure.
		p_beaconMiddle.transform.position = new Vector3(m_sender.transform.parent.Find("Num").position.x + 0.5f,0,0);
		
		Finish();
		
	}
	
	/// <summary>
	/// Checks the confirmed grid against the number. A blue copy of the number sends one yellow
	/// square per unit, joined by lines, into columns of 10; the squares are then poured into the
	/// cells. Too few or too many squares drop to the floor and fail the test. An exact fit
	/// collapses the grid into two factor labels and continues the split.
	/// </summary>
	private IEnumerator BuildColorSquare() {
		
		// The blue copy slides right to x = 2.35 while the number's own background is hidden.
		GameObject m_tempObject = Instantiate(m_tempNumber.transform.Find("Num").gameObject);
		m_tempObject.GetComponent<TextMesh>().color = Color.blue;
		m_tempObject.transform.SetParent(m_tempNumber.transform);
		m_tempObject.transform.localScale = new Vector3(1.25f,1.25f,1);
		m_tempObject.transform.localPosition = Vector3.zero;
		m_tempObject.GetComponent<SetSortingOrder>().sortingOrder = 4;
		
		m_tempNumber.GetComponent<SpriteRenderer>().enabled = false;
		
		iTween.MoveTo(m_tempObject,iTween.Hash("x",2.35f,"time",0.8f,"EaseType","linear"));
		
		yield return new WaitForSeconds(0.85f);
		
		m_yellowParent = new GameObject("YellowParent");
		
		int temp;
		// The square count comes from the number's displayed text.
		temp = int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text);
		
		for(int i=0;i<temp;i++) {
			
			m_yellowSquare = Instantiate(m_yellowSquarePrefab);
			m_yellowSquare.name = i.ToString();
			m_yellowSquare.transform.position = new Vector3(3.35f,m_tempNumber.transform.position.y,0);
			m_yellowSquare.transform.SetParent(m_yellowParent.transform);

			m_yellowSquareList.Add(m_yellowSquare);
			
		}
		
		// Each yellow square is paired with the blue copy, so Update draws one line from each
		// square to the copy while they move.
		for(int i=0;i<m_yellowSquareList.Count;i++) {
			m_lineStartPos.Add(m_yellowSquareList[i]);
		}
		for(int i=0;i<m_lineStartPos.Count;i++) {
			m_lineEndPos.Add(m_tempObject);
		}
		m_isDrawLine = true;
		
		for(int i=0;i<m_yellowSquareList.Count;i++) {
			
			
			
			// Columns of 10 with a 0.2 gap: square 13 goes to column 1, row 3, at x = 3.35 + (w +
			// 0.2) and 3(w + 0.2) below the number.
			iTween.MoveTo(m_yellowSquareList[i],iTween.Hash("x",3.35f + i/10*(m_squareWidth+0.2f),"y", m_tempNumber.transform.position.y - (i%10*(m_squareWidth+0.2f)),"time",0.5f,"EaseType","linear"));
			
		}
		// The blue copy moves to the vertical middle of the first column: half the span of the
		// squares when there are fewer than 10, otherwise half of nine gaps.
		if(m_yellowSquareList.Count < 10) {
		    iTween.MoveTo(m_tempObject, iTween.Hash("y",m_tempNumber.transform.position.y - (m_yellowSquareList.Count-1)%10*(m_squareWidth+0.2f)*0.5f,"time",0.5f,"EaseType","linear"));
		}else {
		    iTween.MoveTo(m_tempObject, iTween.Hash("y",m_tempNumber.transform.position.y - (9)*(m_squareWidth+0.2f)*0.5f,"time",0.5f,"EaseType","linear"));
		}
		
		yield return new WaitForSeconds(0.8f);
		// Drawing stops after the squares settle; the pair lists are cleared so the next split
		// starts empty.
		m_isDrawLine = false;
		m_lineEndPos.Clear();
		m_lineStartPos.Clear();		
		Destroy(m_tempObject);
		
		// After a finished row, checks whether the bottom child of m_tempNumber's parent is
		// composite and, if so, sets m_bool2 and m_bool3.
		if(m_col > 0) {
			for(int i=2;i<int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text);i++) {
				if(int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text)!= 2 && int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text)%i==0) {
					m_bool2 = true;
					m_bool3 = true;
					break;
				}
			}
		}
		
		// Fewer squares than cells: the grid cannot be filled, so the test fails.
		if(m_yellowSquareList.Count < m_squareList.Count) {
			
		  	for(int i=0;i<m_yellowSquareList.Count;i++) {
				// Squares are shifted half a cell right and down from each cell's position, so
				// they sit inside the cell.
				iTween.MoveTo(m_yellowSquareList[i],iTween.Hash("position",m_squareList[i].transform.position - new Vector3(-0.5f*m_squareWidth,0.5f*m_squareWidth,0),"time",0.5f,"EaseType","linear"));
			}
			
			yield return new WaitForSeconds(0.7f);
			
			// Fewer squares than one column of the grid: they stack in a single pile on the floor
			// at -5.5, with square 0 on top.
			if(m_yellowSquareList.Count < m_squareY) {
				for(int i=0;i<m_yellowSquareList.Count;i++) {
					iTween.MoveTo(m_yellowSquareList[i],iTween.Hash("y",-5.5f + (m_yellowSquareList.Count-1-i)*m_squareWidth,"time",0.8f,"EaseType","linear"));
				}
			}else {
				
				// Full columns of m_squareY stack on the floor, and the partial last column is
				// lowered to the floor too: with 10 squares and 3 rows, squares 0–8 fill three
				// columns and square 9 gets (2 - 0)w - (3 - 1)w = 0 above -5.5.
				for(int i=0;i<m_yellowSquareList.Count - m_yellowSquareList.Count%m_squareY;i++) {
					iTween.MoveTo(m_yellowSquareList[i],iTween.Hash("y",-5.5f + (m_squareY-1-i%m_squareY)*m_squareWidth,"time",0.8f,"EaseType","linear"));
				}
				
				for(int i=m_yellowSquareList.Count - m_yellowSquareList.Count%m_squareY;i<m_yellowSquareList.Count;i++) {
					iTween.MoveTo(m_yellowSquareList[i],iTween.Hash("y",-5.5f + (m_squareY-1-i%m_squareY)*m_squareWidth-(m_squareY-m_yellowSquareList.Count%m_squareY)*m_squareWidth,"time",0.8f,"EaseType","linear"));
				}
				
			}
			
			yield return new WaitForSeconds(0.85f);
			
			m_currentTestIsCorrect = false;
			
			// The beacon points at the number that was split wrongly.
			p_beaconMiddle.transform.position = new Vector3(m_tempNumber.transform.position.x + 0.5f,0,0);
			
			Finish();
			
		}else if(m_yellowSquareList.Count > m_squareList.Count) {
			
			for(int i=0;i<m_squareList.Count;i++) {
				iTween.MoveTo(m_yellowSquareList[i],iTween.Hash("position",m_squareList[i].transform.position - new Vector3(-0.5f*m_squareWidth,0.5f*m_squareWidth,0),"time",0.5f,"EaseType","linear"));
			}
			
			yield return new WaitForSeconds(0.55f);
			
			if(m_yellowSquareList.Count < 10) {
				
				for(int i=m_squareList.Count;i<m_yellowSquareList.Count;i++) {
					iTween.MoveTo(m_yellowSquareList[i],iTween.Hash("y",-5.5f + (m_yellowSquareList.Count-1-i)*m_squareWidth,"time",0.8f,"EaseType","linear"));
				}
				
			}else {
				
				for(int i=m_squareList.Count;i<m_yellowSquareList.Count - m_yellowSquareList.Count%10;i++) {
					iTween.MoveTo(m_yellowSquareList[i],iTween.Hash("y",-5.5f + (9- i%10)*m_squareWidth,"time",0.8f,"EaseType","linear"));
				}
				
				if(m_yellowSquareList.Count-m_squareList.Count > m_yellowSquareList.Count%10) {
					for(int i=m_yellowSquareList.Count - m_yellowSquareList.Count%10;i<m_yellowSquareList.Count;i++) {
						iTween.MoveTo(m_yellowSquareList[i],iTween.Hash("y",-5.5f + (9- i%10)*m_squareWidth - (10 - m_yellowSquareList.Count%10)*m_squareWidth,"time",0.8f,"EaseType","linear"));
					}
				}else {
					
					for(int i=m_squareList.Count;i<m_yellowSquareList.Count;i++) {
						iTween.MoveTo(m_yellowSquareList[i],iTween.Hash("y",-5.5f + (9- i%10)*m_squareWidth - (10 - m_yellowSquareList.Count%10)*m_squareWidth,"time",0.8f,"EaseType","linear"));
					}
					
				}
				
			}
			
			yield return new WaitForSeconds(0.85f);
			
			m_currentTestIsCorrect = false;
			
			// The beacon points at the first square that did not fit, the one at index
			// m_squareList.Count.
			p_beaconMiddle.transform.position = new Vector3(m_yellowSquareList[m_squareList.Count].transform.position.x + 0.25f,0,0);
			
			Finish();
			
		}else {
			
			m_line = Instantiate(m_linePrefab);
			m_line.name = "Line";
			
			// Each line child is stretched to its grid side in world units: 3 cells of 0.8 with a
			// 0.4-wide line sprite gives an x scale of 6.
			float m_tempWidth = m_line.transform.Find("0").GetComponent<Renderer>().bounds.size.x;
			m_line.transform.Find("0").localScale = new Vector3(m_squareX*m_squareWidth/m_tempWidth,2,1);
			m_line.transform.Find("1").localScale = new Vector3(m_squareY*m_squareWidth/m_tempWidth,2,1);
			m_line.transform.position = new Vector3(m_tempNumber.transform.position.x,m_tempNumber.transform.position.y -0.5f,0);
			
			// The first split's line belongs under ParentNumber; later splits hang their line
			// under the number being split, where later code finds it as the parent's "Line".
			if(m_index == 1) {
				
				m_line.transform.SetParent(m_parentNumber.transform);
				
			}else {
				
				m_line.transform.SetParent(m_tempNumber.transform);
				
			}
			
			for(int i=0;i<m_yellowSquareList.Count;i++) {
				iTween.MoveTo(m_yellowSquareList[i],iTween.Hash("position",m_squareList[i].transform.position - new Vector3(-0.5f*m_squareWidth,0.5f*m_squareWidth,0),"time",0.5f,"EaseType","linear"));
				// Yellow squares are parented to the container, so they rotate together with the
				// cells.
				m_yellowSquareList[i].transform.SetParent(m_parent.transform);
			}
			
			yield return new WaitForSeconds(0.6f);
			
			// The grid and the line turn -45 degrees while the labels are rotated back to 0 to
			// stay upright.
			iTween.RotateTo(m_parent,iTween.Hash("z",-45,"time",0.8f,"EaseType","linear"));
			iTween.RotateTo(m_parent.transform.Find("BottomNum").gameObject,iTween.Hash("z",0,"time",0.8f,"EaseType","linear"));
			iTween.RotateTo(m_parent.transform.Find("RightNum").gameObject,iTween.Hash("z",0,"time",0.8f,"EaseType","linear"));
			iTween.RotateTo(m_line,iTween.Hash("z",-45,"time",0.8f,"EaseType","linear"));
			
			yield return new WaitForSeconds(0.85f);
			
			// Cells are destroyed and the yellow squares fade out, leaving only the labels and
			// lines.
			for(int i=0;i<m_yellowSquareList.Count;i++) {
				Destroy(m_squareList[i]);
				iTween.ColorTo(m_yellowSquareList[i],iTween.Hash("a",0,"time",0.8f,"EaseType","linear"));
			}
			
			yield return new WaitForSeconds(0.85f);
			
			// Labels move to the yellow root so they survive the container being destroyed, and
			// their rotation is reset.
			m_bottomNum.transform.SetParent(m_yellowParent.transform);	
			m_rightNum.transform.SetParent(m_yellowParent.transform);
			
			m_bottomNum.transform.localEulerAngles = Vector3.zero;
			m_rightNum.transform.localEulerAngles = Vector3.zero;
			
			iTween.ScaleTo(m_line.transform.Find("0").gameObject,iTween.Hash("x",2,"time",0.5f,"EaseType","linear"));
			iTween.ScaleTo(m_line.transform.Find("1").gameObject,iTween.Hash("x",2,"time",0.5f,"EaseType","linear"));
			
			// The two factors settle 0.45 left and right of the number and 1.3 below it, at the
			// ends of the shortened lines.
			iTween.MoveTo(m_bottomNum,iTween.Hash("x",m_tempNumber.transform.position.x - 0.45f,"y",m_tempNumber.transform.position.y - 1.3f,"time",0.5f,"EaseType","linear"));
			iTween.MoveTo(m_rightNum,iTween.Hash("x",m_tempNumber.transform.position.x + 0.45f,"y",m_tempNumber.transform.position.y - 1.3f,"time",0.5f,"EaseType","linear"));
			
			yield return new WaitForSeconds(0.55f);
			
			// First split (m_index 1) goes under ParentNumber; splitting the last child of a row
			// finishes that row; any other split is a middle child.
			if(m_index == 1) { 
				
				ChangeBottomAndRightToNumber();
				
			}else if(m_index-1 == m_childList.Count) {
				
				// Counts rows whose last child has been split; later checks in this method and in
				// PrimeMoveBack depend on it.
				m_col++;
				
				print("555555");
				
				// A matching grid has both sides at least 2, so the number here has a divisor and
				// tempBool1 is set.
				int tempNum = int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text);
				
				for(int i=2;i<tempNum;i++) {
					if(tempNum%i==0) {
						tempBool1 = true;
					}
				}

				// The grid is replaced by two hidden child numbers under m_tempNumber, queued in
				// m_childtempList for the next row.
				if(tempBool1) {
					
					Destroy(m_parent);
					Destroy(m_yellowParent);
					
					m_yellowSquareList.Clear();
					m_squareList.Clear();
					
					m_bgCollider.SetActive(false);
					
					m_number = Instantiate(m_numberPrefab);
					m_number.name = "BottomNum";
					m_number.transform.position = m_bottomNum.transform.position;
					m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_bottomNum.GetComponent<TextMesh>().text;
					
					if(int.Parse(m_bottomNum.GetComponent<TextMesh>().text) < 10) {
						m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
					}
					
					m_number.GetComponent<SpriteRenderer>().enabled = false;
					m_number.transform.Find("Prime").gameObject.SetActive(false);
					m_number.transform.Find("Composite").gameObject.SetActive(false);
					m_number.transform.SetParent(m_tempNumber.transform);
					
					m_childtempList.Add(m_number);
				
					m_number = Instantiate(m_numberPrefab);
					m_number.name = "RightNum";
					m_number.transform.position = m_rightNum.transform.position;
					m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_rightNum.GetComponent<TextMesh>().text;
					if(int.Parse(m_rightNum.GetComponent<TextMesh>().text) < 10) {
						m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
					}
					m_number.GetComponent<SpriteRenderer>().enabled = false;
					m_number.transform.Find("Prime").gameObject.SetActive(false);
					m_number.transform.Find("Composite").gameObject.SetActive(false);
					m_number.transform.SetParent(m_tempNumber.transform);
					
					m_childtempList.Add(m_number);
					
				}
				
				print(m_bool3);
				print("test :" + int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text));

				
				// The test uses %2 rather than %i, so the loop clears both flags on its first pass
				// whenever the number is even and above 2.
				for(int i=2;i<int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text);i++) {
					if(int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text)!= 2 && int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text)%2==0) {
						m_bool3 = false;
						m_bool2 = false;
						break;
					}
				}
				
				for(int i=1;i<m_childtempList1.Count-1;i++) {
					for(int j=2;j<int.Parse(m_childtempList1[i].transform.Find("Num").GetComponent<TextMesh>().text);j++) {
						if(int.Parse(m_childtempList1[i].transform.Find("Num").GetComponent<TextMesh>().text) != 2 && int.Parse(m_childtempList1[i].transform.Find("Num").GetComponent<TextMesh>().text)%j==0) {
							m_bool5 = false;
							break;
						}
					}
				}
				
 				
				// Runs only when a middle child of this row was split earlier (tempBool) and
				// neither m_bool3 nor m_bool5 is set; it spreads the parent's and ParentNumber's
				// lines.
				if(tempBool && !m_bool3 && !m_bool5) {
					
					tempBool = false;
					m_bool3 = false;
					if(!m_bool) {
						
						print("666666");
						iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject,iTween.Hash("x",m_tempNumber.transform.parent.Find("BottomNum").position.x + 0.55f,"time",0.5f,"EaseType","linear"));
						iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject,iTween.Hash("x",m_tempNumber.transform.parent.Find("RightNum").position.x - 0.55f,"time",0.5f,"EaseType","linear"));
						iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject,iTween.Hash("x",2.8f,"time",0.5f,"EaseType","linear"));
						iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject,iTween.Hash("x",2.8f,"time",0.5f,"EaseType","linear"));
						iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject,iTween.Hash("z",-25,"time",0.5f,"EaseType","linear"));
						iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject,iTween.Hash("z",-155,"time",0.5f,"EaseType","linear"));
						
						if(m_bool1) {
							
							print("888888");
							yield return new WaitForSeconds(0.5f);
							
							m_bool1 = false;
							
							iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("BottomNum").position.x + 0.3f,"time",0.5f,"EaseType","linear"));
							iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("RightNum").position.x - 0.3f,"time",0.5f,"EaseType","linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("x",4,"time",0.5f,"EaseType","linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("x",4,"time",0.5f,"EaseType","linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("z",-20,"time",0.5f,"EaseType","linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("z",-160,"time",0.5f,"EaseType","linear"));
						}
						
					}else {
						
						m_bool = false;
						
						print("777777");
						iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("BottomNum").position.x + 0.55f,"time",0.5f,"EaseType","linear"));
						iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("RightNum").position.x - 0.55f,"time",0.5f,"EaseType","linear"));
						iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("x",4,"time",0.5f,"EaseType","linear"));
						iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("x",4,"time",0.5f,"EaseType","linear"));
						iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("z",-20,"time",0.5f,"EaseType","linear"));
						iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("z",-160,"time",0.5f,"EaseType","linear"));
						
					}
					
					yield return new WaitForSeconds(0.55f);

				}
				
				// The row is finished: positions reset to 1, input unlocks, and the queued
				// children become the new row.
				m_index = 1;
				m_primeIndex = 1;
				
				m_duringAnimation = false;
				
				m_controlRodo = false;
				
				m_childList.Clear();
				for(int i=0;i<m_childtempList.Count;i++) {
					m_childList.Add(m_childtempList[i]);
				}
				m_childtempList.Clear();
								
				// Only the first child of the new row is revealed.
				m_childList[m_index-1].GetComponent<SpriteRenderer>().enabled = true;
				m_childList[m_index-1].transform.Find("Prime").gameObject.SetActive(true);
				m_childList[m_index-1].transform.Find("Composite").gameObject.SetActive(true);
				m_childList[m_index-1].GetComponent<SpriteRenderer>().enabled = true;
				
			}else {
				
				// A middle child was split. Once a row has been finished, m_bool4 is set when both
				// children of m_tempNumber's parent are composite and a middle split has already
				// happened.
				if(m_col > 0) {
					
					int tempNum1 = int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text);
					int tempNum2 = int.Parse(m_tempNumber.transform.parent.Find("RightNum").Find("Num").GetComponent<TextMesh>().text);
					
					bool m_temp1 = false;
					bool m_temp2 = false;
					
					for(int i=2;i<tempNum1;i++) {
						if(tempNum1%i==0 && tempNum1!=2) {
							m_temp1 = true;
							break;
						}
					}
					
					for(int i=2;i<tempNum2;i++) {
						if(tempNum2%i==0 && tempNum2!=2) {
							m_temp2 = true;
							break;
						}
					}
					
					print("tempNum1:" + tempNum1);
					print("tempNum2:" + tempNum2);
					
					if(m_temp1 && m_temp2 && tempBool) {
						m_bool4 = true;
					}else {
						m_bool4 = false;
					}
					
					print(m_bool4 + "m_bool4");
					
				}
				
				int tempNum = int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text);
				
				// tempBool marks that this row produced children, which PrimeMoveBack and the
				// last-child branch read later.
				for(int i=2;i<tempNum;i++) {
					if(tempNum%i==0) {
						tempBool = true;
					}
				}
				// Unlocks input, removes the grid and replaces it with two hidden child numbers
				// queued for the next row.
				if(tempBool) {

					m_duringAnimation = false;
					
					m_controlRodo = false;
					
					Destroy(m_parent);
					Destroy(m_yellowParent);
					
					m_yellowSquareList.Clear();
					m_squareList.Clear();
					
					m_bgCollider.SetActive(false);
					
					m_number = Instantiate(m_numberPrefab);
					m_number.name = "BottomNum";
					m_number.transform.position = m_bottomNum.transform.position;
					m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_bottomNum.GetComponent<TextMesh>().text;
					if(int.Parse(m_bottomNum.GetComponent<TextMesh>().text) < 10) {
						m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
					}
					m_number.GetComponent<SpriteRenderer>().enabled = false;
					m_number.transform.Find("Prime").gameObject.SetActive(false);
					m_number.transform.Find("Composite").gameObject.SetActive(false);
					m_number.transform.SetParent(m_tempNumber.transform);
				
					m_childtempList.Add(m_number);

                    m_number = Instantiate(m_numberPrefab);
                    m_number.name = "RightNum";
					m_number.transform.position = m_rightNum.transform.position;
					m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_rightNum.GetComponent<TextMesh>().text;
					if(int.Parse(m_rightNum.GetComponent<TextMesh>().text) < 10) {
						m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
					}
					m_number.GetComponent<SpriteRenderer>().enabled = false;
					m_number.transform.Find("Prime").gameObject.SetActive(false);
					m_number.transform.Find("Composite").gameObject.SetActive(false);
					m_number.transform.SetParent(m_tempNumber.transform);
					
					
					m_childtempList.Add(m_number);
					
					if(!m_bool4) {
						
						// When m_bool is set, ParentNumber's lines are narrowed back and m_bool1
						// is recomputed from whether the row's parent number is composite.
						if(m_bool) {
							
							m_bool = false;
							
							iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("BottomNum").position.x + 0.55f,"time",0.5f,"EaseType","linear"));
							iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("RightNum").position.x - 0.55f,"time",0.5f,"EaseType","linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("x",4,"time",0.5f,"EaseType","linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("x",4,"time",0.5f,"EaseType","linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("z",-20,"time",0.5f,"EaseType","linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("z",-160,"time",0.5f,"EaseType","linear"));
							
							yield return new WaitForSeconds(0.55f);
							for(int i=2;i<int.Parse(m_childList[0].transform.parent.Find("Num").GetComponent<TextMesh>().text);i++) {
								if(int.Parse(m_childList[0].transform.parent.Find("Num").GetComponent<TextMesh>().text)%i==0) {
									m_bool1 = true;
								}
							}
						}
						
						// Checks whether the next child to be revealed shares a parent with the
						// number just split, that is, whether it is its sibling.
						if(m_tempNumber.transform.parent == m_childList[m_index-1].transform.parent) {
							// If so, ParentNumber's branches are widened first, then the parent's
							// own branches.
							if(m_bool1 || (m_bool2 && m_col > 0)) {

								if(m_bool1) {
									m_bool2 = false;
									m_bool3 = false;
								}
								
								if(m_bool2 && m_col > 0) {
									m_bool1 = true;
									m_bool3 = false;
								}

								iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("BottomNum").position.x - 1,"time",0.5f,"EaseType","linear"));
								iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("RightNum").position.x + 1,"time",0.5f,"EaseType","linear"));
								iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("x",5,"time",0.5f,"EaseType","linear"));
								iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("x",5,"time",0.5f,"EaseType","linear"));
								iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("z",-10,"time",0.5f,"EaseType","linear"));
								iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("z",-170,"time",0.5f,"EaseType","linear"));
								
								yield return new WaitForSeconds(0.55f);
								
							}
							
							iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject,iTween.Hash("x",m_tempNumber.transform.parent.Find("BottomNum").position.x - 1,"time",0.5f,"EaseType","linear"));
							iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject,iTween.Hash("x",m_tempNumber.transform.parent.Find("RightNum").position.x + 1,"time",0.5f,"EaseType","linear"));
							iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject,iTween.Hash("x",4,"time",0.5f,"EaseType","linear"));
							iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject,iTween.Hash("x",4,"time",0.5f,"EaseType","linear"));
							iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject,iTween.Hash("z",-20,"time",0.5f,"EaseType","linear"));
							iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject,iTween.Hash("z",-160,"time",0.5f,"EaseType","linear"));
							
						}else {
							
							// Otherwise m_bool marks that ParentNumber's lines were widened, so a
							// later pass can narrow them back.
							m_bool = true;
							
							iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("BottomNum").position.x - 1,"time",0.5f,"EaseType","linear"));
							iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject,iTween.Hash("x",m_parentNumber.transform.Find("RightNum").position.x + 1,"time",0.5f,"EaseType","linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("x",5,"time",0.5f,"EaseType","linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("x",5,"time",0.5f,"EaseType","linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject,iTween.Hash("z",-10,"time",0.5f,"EaseType","linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject,iTween.Hash("z",-170,"time",0.5f,"EaseType","linear"));
							
						}
						
						yield return new WaitForSeconds(0.55f);

					}else {
						
						// Both children of the parent are composite: only the parent's own lines
						// are adjusted.
						m_bool4 = true;
						
						iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject,iTween.Hash("x",m_tempNumber.transform.parent.Find("BottomNum").position.x + 0.55f,"time",0.5f,"EaseType","linear"));
						iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject,iTween.Hash("x",m_tempNumber.transform.parent.Find("RightNum").position.x - 0.55f,"time",0.5f,"EaseType","linear"));
						iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject,iTween.Hash("x",3,"time",0.5f,"EaseType","linear"));
						iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject,iTween.Hash("x",3,"time",0.5f,"EaseType","linear"));
						iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject,iTween.Hash("z",-30,"time",0.5f,"EaseType","linear"));
						iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject,iTween.Hash("z",-150,"time",0.5f,"EaseType","linear"));
						
						yield return new WaitForSeconds(0.55f);
						
					}
					
					
					
					// m_index was raised by the Composite choice, so this reveals the next child
					// in the row.
					m_childList[m_index-1].GetComponent<SpriteRenderer>().enabled = true;
					m_childList[m_index-1].transform.Find("Prime").gameObject.SetActive(true);
					m_childList[m_index-1].transform.Find("Composite").gameObject.SetActive(true);
					m_childList[m_index-1].GetComponent<SpriteRenderer>().enabled = true;
					
				}else {

					// Records the number as prime when no divisor was found.
					m_primeList.Add(m_tempNumber);
					
				}
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Finishes the first split: the top number's background is hidden, the grid is removed, and
	/// the two factors become real number objects under ParentNumber forming the first row.
	/// </summary>
	private void ChangeBottomAndRightToNumber() {
		m_duringAnimation = false;
		
		m_controlRodo = false;
		
		m_tempNumber.GetComponent<SpriteRenderer>().enabled = false;
		
		Destroy(m_parent);
		Destroy(m_yellowParent);
		
		m_yellowSquareList.Clear();
		m_squareList.Clear();
		
		m_bgCollider.SetActive(false);
		
		// The bottom factor keeps its background and buttons as instantiated, so it is answered
		// first; the right factor is hidden until its turn.
		m_number = Instantiate(m_numberPrefab);
		m_number.name = "BottomNum";
		m_number.transform.position = m_bottomNum.transform.position;
		m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_bottomNum.GetComponent<TextMesh>().text;
		if(int.Parse(m_bottomNum.GetComponent<TextMesh>().text) < 10) {
			m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
		}
		m_number.transform.SetParent(m_parentNumber.transform);
		
		// m_childList becomes [bottom, right], matching m_index = 1 for the first child.
		m_childList.Add(m_number);
		
		m_number = Instantiate(m_numberPrefab);
		m_number.name = "RightNum";
		
		m_number.transform.position = m_rightNum.transform.position;
		m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_rightNum.GetComponent<TextMesh>().text;
		if(int.Parse(m_rightNum.GetComponent<TextMesh>().text) < 10) {
			m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
		}
		m_number.GetComponent<SpriteRenderer>().enabled = false;
		m_number.transform.Find("Prime").gameObject.SetActive(false);
		m_number.transform.Find("Composite").gameObject.SetActive(false);
		m_number.transform.SetParent(m_parentNumber.transform);
		
		m_childList.Add(m_number);
	}
	#endregion

	private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd) {
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for(int i = 0;i < tempStart.Count; i++) {
			linePoints[0] = new Vector2(tempStart[i].transform.position.x - m_squareWidth*0.5f,tempStart[i].transform.position.y);
			linePoints[1] = new Vector2(tempEnd[i].transform.position.x + 0.3f,tempEnd[i].transform.position.y);
			line = new VectorLine("Line",linePoints , p_defaultMaterial, 0.05f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}
		// Once the VectorCanvas exists, it is switched to world space and raised to sorting order
		// 15 so the lines draw over the sprites; the check skips this after the first time.
		if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15) {
			GameObject VectorCanvas = GameObject.Find("VectorCanvas");
			VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			VectorCanvas.GetComponent<Canvas>().sortingOrder = 15;
		}
	}
}
