/*
 * Runs a prime-factorization exercise. A number is shown, the player marks it Prime or Composite,
 * and each composite number is split by picking two factors until only primes remain. Start loads
 * prefabs from the asset bundle, applies the font, draws m_maxTest random numbers for the current
 * level and shows the first one. MouseActions drives every step: a Prime pick starts
 * ParentIsPrime, CompositeNotPrime or PrimeMoveBack, while a second factor pick builds a grid and
 * chains MoveNumToPos into BuildColorSquare. BuildColorSquare either fails the pick or turns the
 * factors into new nodes held in m_childList and m_childtempList. ShowExpression writes the final
 * product, each pass or fail ends in Finish, and m_controlRodo blocks redo and leaving while a
 * step resolves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Takes from SectionManager the asset bundle, player, status bar, redo and info buttons, beacon
/// and the success/failure hooks used below; the p_ members are not declared here.
/// </summary>
public class PrimeFactorizationFilliInManager : SectionManager
{
	/// <summary>
	/// Most recently instantiated number node. It first holds the test's root number and is
	/// reassigned each time child nodes are created.
	/// </summary>
	GameObject							m_number;
	GameObject							m_choiceSquare;
	/// <summary>
	/// Container for the current factor grid, rotated as one piece in BuildColorSquare.
	/// </summary>
	GameObject							m_parent;
	/// <summary>
	/// Container for the red squares that stand for the number's value.
	/// </summary>
	GameObject							m_yellowParent;
	/// <summary>
	/// Label holding the first factor pick, which gives the grid's column count.
	/// </summary>
	GameObject							m_bottomNum;
	/// <summary>
	/// Label holding the second factor pick, which gives the grid's row count.
	/// </summary>
	GameObject							m_rightNum;
	GameObject							m_yellowSquare;
	GameObject							m_line;
	GameObject							m_equalSign;
	GameObject							m_multSign;
	GameObject							m_expression;
	/// <summary>
	/// Root of the whole factor tree. BuildSectionUI creates it, NewTest destroys it, and
	/// ShowExpression finds the root number under it by name.
	/// </summary>
	GameObject							m_parentNumber;
	GameObject							m_tempNumber;
	GameObject							m_tempParent;
	GameObject							m_choiceNum;
	GameObject							m_numButton;
	GameObject							m_buttonParent;
	GameObject							m_point;
	/// <summary>
	/// On tablets, the button pressed down and waiting for its matching "up"; leaving the button
	/// clears it.
	/// </summary>
	GameObject							m_iosObj;
	Sprite								m_BGPrefab;
	GameObject							m_numberPrefab;
	GameObject							m_choiceSquarePrefab;
	GameObject							m_bandrNumPrefab;
	GameObject							m_yellowSquarePrefab;
	GameObject							m_linePrefab;
	GameObject							m_equalSignPrefab;
	GameObject							m_multSignPrefab;
	GameObject							m_smallBgPrefab;
	GameObject							m_choiceNumPrefab;
	GameObject							m_numButtonPrefab;
	GameObject							m_pointPrefab;
	/// <summary>
	/// Grid cells of the current split, in column-major order.
	/// </summary>
	List<GameObject>					m_squareList = new List<GameObject>();
	/// <summary>
	/// Red squares, one per unit of the number being split, in the same order as the grid cells.
	/// </summary>
	List<GameObject>					m_yellowSquareList = new List<GameObject>();
	/// <summary>
	/// Text copies that are animated into the final expression.
	/// </summary>
	List<GameObject>					m_tempList = new List<GameObject>();
	/// <summary>
	/// Number nodes of the current level, classified one after another through m_index and
	/// m_primeIndex.
	/// </summary>
	List<GameObject>					m_childList = new List<GameObject>();
	/// <summary>
	/// Children created while the current level is walked; they become m_childList once the level
	/// is done.
	/// </summary>
	List<GameObject>					m_childtempList = new List<GameObject>();
	List<GameObject>					m_lineList = new List<GameObject>();
	/// <summary>
	/// Nodes confirmed prime, in order of confirmation; ShowExpression prints them.
	/// </summary>
	List<GameObject>					m_primeList = new List<GameObject>();
	List<GameObject>					m_numButtonList = new List<GameObject>();
	/// <summary>
	/// Values offered as factor buttons.
	/// </summary>
	List<int>							m_numList = new List<int>();
	/// <summary>
	/// Copy of the last promoted level, scanned in BuildColorSquare for composite middle nodes.
	/// </summary>
	List<GameObject>					m_childtempList1 = new List<GameObject>();
	/// <summary>
	/// Number of tests per section. It sizes m_randomNum and is the divisor for progress.
	/// </summary>
	int 								m_maxTest = 7;
	/// <summary>
	/// Cleared when a Prime pick finds a divisor; only NewTest sets it back.
	/// </summary>
	bool								m_isPrime = true;
	int 								m_currentTest;
	bool								m_currentTestIsCorrect;
	bool								m_duringAnimation;
	int 								m_currentLevel;
	/// <summary>
	/// Cell width after the prefab is scaled; every grid and stack position is a multiple of it.
	/// </summary>
	float 								m_squareWidth;
	int 								m_squareX;
	int 								m_squareY;
	/// <summary>
	/// 1-based position in m_childList. Composite picks advance it; it is reset to 1 when a level
	/// is promoted.
	/// </summary>
	int 								m_index;
	/// <summary>
	/// 1-based position in m_childList advanced by Prime and Composite picks. PrimeMoveBack
	/// compares it with the list size to find the end of a level.
	/// </summary>
	int 								m_primeIndex;
	/// <summary>
	/// Set in BuildColorSquare when a non-root node is split; PrimeMoveBack reads it to know that
	/// the level produced children.
	/// </summary>
	bool								tempBool;
	bool								tempBool1;
	bool								m_bool;
	bool								m_bool1;
	bool								m_bool2;
	bool								m_bool3;
	/// <summary>
	/// Counts Prime/Composite decisions in a test; the value 1 means the root number is being
	/// decided.
	/// </summary>
	int 								m_mouseIndex;
	/// <summary>
	/// 1 after the first factor pick; reset to 0 after the second.
	/// </summary>
	int 								m_buttonIndex;
	int[]								m_randomNum;
	/// <summary>
	/// While true, redo, return-to-levels, info and gold presses are ignored.
	/// </summary>
	bool								m_controlRodo;
	/// <summary>
	/// Incremented each time the last node of a level is split; NewTest resets it to 0.
	/// </summary>
	int 								m_col;
	bool								m_bool4;
	bool								m_bool5;
	/// <summary>
	/// Order matters. LoadFont edits prefabs fetched by LoadAssetBundle, and BuildSectionUI reads
	/// m_randomNum[m_currentTest], so the numbers must be drawn and the index reset first.
	/// </summary>
	private void Start ()
	{
		
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		
		InitGameVariables();
		
		m_currentTest = 0;
		
		BuildSectionUI();
		
	}
	
	private void Update ()
	{
		
	}
	
	#region augment
	
	/// <summary>
	/// Fetches the background sprite and all prefabs by asset name. Later code instantiates them
	/// and also edits the loaded prefabs directly (scale and the Red child), so those edits carry
	/// into every later instance.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_5");
		m_numberPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_Number");
		m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_Square");
		m_bandrNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_BandRNum");
		m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_YellowSquare");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_Line");
		m_equalSignPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_1_Equal");
		m_multSignPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_1_MultSign");
		m_smallBgPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_SmallBg");
		m_choiceNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_ChoiceNum");
		m_numButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_Button");
		m_pointPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_Point");
		
	}
	
	/// <summary>
	/// Assigns the default Chinese font to the three prefabs that show digits. The MeshRenderer
	/// material is set to the font's material because a TextMesh draws its glyphs from that
	/// texture. Doing this on the prefabs covers every later instance.
	/// </summary>
	protected void LoadFont()
	{
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
		m_numberPrefab.transform.Find("Num").GetComponent<TextMesh>().font = chineseFont;
		m_numberPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_bandrNumPrefab.GetComponent<TextMesh>().font = chineseFont;
		m_bandrNumPrefab.GetComponent<MeshRenderer>().material = chineseFont.material;
		m_numButtonPrefab.transform.Find("Num").GetComponent<TextMesh>().font = chineseFont;
		m_numButtonPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = chineseFont.material;
	}
	
	/// <summary>
	/// Draws m_maxTest numbers for the current level into m_randomNum, redrawing a slot by stepping
	/// i back.
	/// </summary>
	protected override void InitGameVariables()
	{
		
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_randomNum = new int[m_maxTest];
		
		// a counts divisors and tempBool2 records that one was found. Both are reset only when a
		// draw is rejected, so otherwise the count keeps growing across draws.
		int a = 0;
		
		bool tempBool2 = false;
		
		for(int i=0;i<m_maxTest;i++){
			// Integer Random.Range excludes its upper bound, so level 0 yields 2–9 and level 1
			// yields 10–29.
			if(m_currentLevel == 0)
				m_randomNum[i] = Random.Range(2, 10);
			else if(m_currentLevel == 1)
				m_randomNum[i] = Random.Range(10, 30);
			else if(m_currentLevel == 2){
				// Products of two digits 1–9 are redrawn until they fall within 30–60, so only
				// such products appear (e.g. 42 = 6×7). Level 3 keeps products of at least 60,
				// which tops out at 81.
				m_randomNum[i] = Random.Range(1, 10)*Random.Range(1, 10);
				while((m_randomNum[i]<30 || m_randomNum[i]>60))
					m_randomNum[i] = Random.Range(1, 10)*Random.Range(1, 10);
			}
			else if(m_currentLevel == 3){
				m_randomNum[i] = Random.Range(1, 10)*Random.Range(1, 10);
				while(m_randomNum[i]<60)
					m_randomNum[i] = Random.Range(1, 10)*Random.Range(1, 10);
			}
			
			// Counts every divisor from 2 to n−1 by trial division.
			for(int j=2;j<m_randomNum[i];j++){
				if(m_randomNum[i]%j==0){
					a++;
					tempBool2 = true;
				}
			}
			
			// A draw above 20 with a count of exactly 1 is rejected. For example, with a fresh
			// count 49 has only the divisor 7. After i-- the loop's i++ retries the same slot.
			if(m_randomNum[i]>20 && a==1 && tempBool2){
				i--;
				a=0;
				tempBool2 = false;
			}
			else{
				// Otherwise a draw equal to the previous one is redrawn, so two consecutive tests
				// never repeat a number; non-adjacent repeats can still occur.
				if(i!=0 && m_randomNum[i] == m_randomNum[i-1])
					i--;
			}
		}
		
	}
	
	/// <summary>
	/// Shows the number for m_currentTest. Called from Start and from NewTest, after the previous
	/// test's objects have been destroyed.
	/// </summary>
	protected override void BuildSectionUI()
	{
		
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		
		// Places the player near the bottom edge. Half the renderer's width plus 0.3 is added to y
		// = −5.5 as the offset.
		p_player.transform.position = new Vector3(p_player.transform.position.x, -5.5f+p_player.GetComponent<Renderer>().bounds.size.x*0.5f+0.3f, 0);
		
		// The names ParentNumber and NumberParent matter, because ShowExpression finds the root
		// text through them.
		m_parentNumber = new GameObject("ParentNumber");
		
		m_number = Instantiate(m_numberPrefab);
		m_number.name = "NumberParent";
		m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_randomNum[m_currentTest].ToString();
		
		// Numbers below 10 get the smaller background sprite; every node created later repeats
		// this rule.
		if(m_randomNum[m_currentTest]<10)
			m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
		
		m_number.transform.SetParent(m_parentNumber.transform);
		
	}
	
	/// <summary>
	/// Single entry for pointer events. It handles redo, Prime/Composite picks on number nodes, and
	/// factor-button picks, whose second press builds the factor grid.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		
		// All input is ignored while m_duringAnimation is set.
		if(m_duringAnimation)
			return;
		
		// While a decision is resolving, these status buttons are filtered out before the base
		// handler sees them.
		if(m_controlRodo){
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
				return;
		}
		
		base.MouseActions(sender, eventString);
		
		// p_blocked is checked only after the base handler has run.
		if(p_blocked)
			return;
		
		// Redo acts on press and only while m_controlRodo is clear. It restarts the test without
		// recording a failure.
		if(sender == p_redo && eventString == "down" && !m_controlRodo)
			RedoCurrentTest();
		
		if(sender.transform.parent == p_statusBar.transform)
			return;
		
		// Prime and Composite are children of a number node, so sender.transform.parent is the
		// node being classified.
		if(sender.name == "Prime" || sender.name == "Composite"){
			
			// Hover highlight on desktop only; tablets show it on press instead.
			if(eventString == "enter" && !ResourceManager.Instance.isTablet)
				sender.transform.Find("Bg").gameObject.SetActive(true);
			
			if(eventString == "exit"){
				sender.transform.Find("Bg").gameObject.SetActive(false);
				if(ResourceManager.Instance.isTablet && sender == m_iosObj)
					m_iosObj = null;
			}
			
			if(ResourceManager.Instance.isTablet && eventString == "down"){
				sender.transform.Find("Bg").gameObject.SetActive(true);
				m_iosObj = sender;
			}
			
			// && binds tighter than ||. On desktop a press acts at once; on tablets the release
			// acts only if the press was recorded in m_iosObj and not cancelled by an exit.
			if(!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj){
				
				// Blocks redo and leaving until the coroutine started below clears the flag again.
				m_controlRodo = true;
				
				// The first decision of a test is always about the root number.
				m_mouseIndex ++;
				
				if(sender.name == "Prime"){
					
					// The node's buttons and background are hidden and PrimeBg is shown;
					// PrimeMoveBack counts active PrimeBg markers to tell whether a level is done.
					sender.SetActive(false);
					sender.transform.parent.Find("Composite").gameObject.SetActive(false);
					sender.transform.parent.GetComponent<SpriteRenderer>().enabled = false;
					
					sender.transform.parent.Find("PrimeBg").gameObject.SetActive(true);
					
					// The value is read back from the displayed text, and trial division over
					// 2..n−1 clears m_isPrime on any divisor. For example, 9 is caught by 3, while
					// 2 and 3 have no candidate divisor and stay prime.
					int tempNum = int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text);
					
					for(int i=2;i<tempNum;i++){
						if(tempNum%i == 0 && tempNum!=2)
							m_isPrime = false;
					}
					
					// For the root, a correct Prime ends the test with N = N × 1; a composite root
					// marked prime fails it.
					if(m_mouseIndex == 1){
						if(m_isPrime)
							StartCoroutine(ParentIsPrime());
						else
							StartCoroutine(CompositeNotPrime(sender));
					}
					else{
						// Below the root, the node joins m_primeList before the check, and both
						// counters move to the next node of the level.
						m_primeList.Add(sender.transform.parent.gameObject);
						if(m_isPrime){
							m_primeIndex ++;
							m_index++;
							StartCoroutine(PrimeMoveBack());
						}
						else{
							StartCoroutine(CompositeNotPrime(sender));
						}
					}
				}

				if(sender.name == "Composite"){
					
					// Redo stays available while the player chooses factors.
					m_controlRodo = false;
					
					// The Red child is switched off on the prefab itself, so grid cells
					// instantiated from it come without it; BuildColorSquare switches it on later
					// to copy it.
					m_choiceSquarePrefab.transform.Find("Red").gameObject.SetActive(false);
					m_index++;
					m_primeIndex ++;
					sender.SetActive(false);
					sender.transform.parent.Find("Prime").gameObject.SetActive(false);
					
					// Offered factors are 2–9, followed by each quotient n/i above 9 for i from 9
					// down to 2. For 60 this appends 10, 12, 15, 20, 30 in rising order, and each
					// i gives a different quotient, so there are no duplicates.
					m_numList.Clear();
					
					for(int i=2;i<10;i++){
						m_numList.Add(i);
					}
					
					for(int i=9;i>=2;i--)
						if(int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text)%i == 0 
						   && int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text)/i > 9){
							m_numList.Add(int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text)/i);
						}
					
					// Larger numbers need more cells, so the prefab is shrunk before any cell is
					// made: 50 and up gives 0.4, 30–49 gives 0.6, and below 30 gives full size.
					// m_squareWidth is then measured from the scaled prefab.
					if(int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text)>=50)
						m_choiceSquarePrefab.transform.localScale = new Vector3(0.4f, 0.4f, 1);
					else if(int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text)>=30)
						m_choiceSquarePrefab.transform.localScale = new Vector3(0.6f, 0.6f, 1);
					else
						m_choiceSquarePrefab.transform.localScale = new Vector3(1, 1, 1);
					
					m_squareWidth = m_choiceSquarePrefab.GetComponent<SpriteRenderer>().bounds.size.x;
					
					m_choiceNum = Instantiate(m_choiceNumPrefab);
					m_choiceNum.name = "ChoiceNum";
					// The choice panel sits 0.8 below the node being split.
					m_choiceNum.transform.position = sender.transform.parent.position - new Vector3(0, 0.8f, 0);
					
					m_buttonParent = new GameObject("ButtonParent");

					for(int i=0;i<m_numList.Count;i++){
						
						m_numButton = Instantiate(m_numButtonPrefab);
						
						m_numButton.name = m_numList[i].ToString();
						
						m_numButton.transform.Find("Num").GetComponent<TextMesh>().text = m_numList[i].ToString();
						
						m_numButton.AddComponent<BoxCollider2D>();
						
						m_numButton.AddComponent<OnMouseAction>();
						
						// Buttons start at x = 0 in steps of button width plus 0.15, 1.8 below the
						// node; the row is centred afterwards through its parent.
						m_numButton.transform.position = new Vector3(i*(m_numButton.GetComponent<Renderer>().bounds.size.x+0.15f), sender.transform.parent.position.y - 1.8f, 0);
						
						// Border piece "0" caps the left end, "2" the right end and "1" the
						// middle. The list always has at least eight entries, so both ends exist.
						if(i == 0)
							m_numButton.transform.Find("Border").Find("0").gameObject.SetActive(true);
						else if(i == m_numList.Count-1)
							m_numButton.transform.Find("Border").Find("2").gameObject.SetActive(true);
						else
							m_numButton.transform.Find("Border").Find("1").gameObject.SetActive(true);
						
						// Parenting to ButtonParent is how the branch below recognises a factor
						// button.
						m_numButton.transform.SetParent(m_buttonParent.transform);
						
						m_numButtonList.Add(m_numButton);
						
					}
					
					// Moves the row so its centre lands under the Left slot. With 8 buttons and
					// step s the centres span 0..7s, so the parent goes to Left.x − 3.5s; only x
					// is set, and the buttons keep their own y.
					m_buttonParent.transform.position = new Vector3(m_choiceNum.transform.Find("Left").position.x - (m_numButtonList.Count-1)*0.5f*(m_numButton.GetComponent<Renderer>().bounds.size.x+0.15f), 0, 0);
					
					// Point marks the slot, Left and then Right, that the next pick fills.
					m_point = Instantiate(m_pointPrefab);
					m_point.name = "Point";
					m_point.transform.position = new Vector3(m_choiceNum.transform.Find("Left").position.x, m_choiceNum.transform.position.y-0.5f, 0);
					
					// Remembers the node being split; MoveNumToPos and BuildColorSquare lay
					// everything out relative to it.
					m_tempNumber = sender.transform.parent.gameObject;
					
					
				}
				
			}
		}
		
		// A factor button is recognised by its parent, and its name is the value it offers.
		if(sender.name != "Prime" && sender.name != "Composite" && sender.transform.parent == m_buttonParent.transform){
			
			if(eventString == "enter" && !ResourceManager.Instance.isTablet)
				sender.transform.Find("Bg").gameObject.SetActive(true);
			
			if(eventString == "exit"){
				sender.transform.Find("Bg").gameObject.SetActive(false);
				if(ResourceManager.Instance.isTablet && sender == m_iosObj)
					m_iosObj = null;
			}
			
			if(eventString == "down" && ResourceManager.Instance.isTablet){
				sender.transform.Find("Bg").gameObject.SetActive(true);
				m_iosObj = sender;
			}
			
			if(!ResourceManager.Instance.isTablet && eventString == "down" || ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj){
				
				// A tablet release consumes the recorded press so it cannot fire twice.
				if(ResourceManager.Instance.isTablet)
					m_iosObj = null;
				
				m_controlRodo = false;
				
				m_buttonIndex ++;
				
				// The first pick is the bottom factor, giving the column count; the second is the
				// right factor, giving the row count.
				if(m_buttonIndex == 1){
					
					// The Left slot is replaced by the picked number, and the button row and Point
					// move under the Right slot using the same centring.
					m_choiceNum.transform.Find("Left").gameObject.SetActive(false);
					m_choiceNum.transform.Find("Right").Find("0").gameObject.SetActive(true);
					
					m_bottomNum = Instantiate(m_bandrNumPrefab);
					m_bottomNum.name = "BottomNum";
					
					m_bottomNum.GetComponent<TextMesh>().text = sender.name;
					m_bottomNum.transform.position = m_choiceNum.transform.Find("Left").position;
					m_bottomNum.transform.SetParent(m_choiceNum.transform);
					
					m_buttonParent.transform.position = new Vector3(m_choiceNum.transform.Find("Right").position.x - (m_numButtonList.Count-1)*0.5f*(m_numButton.GetComponent<Renderer>().bounds.size.x+0.15f), 0, 0);
					m_point.transform.position = new Vector3(m_choiceNum.transform.Find("Right").position.x, m_point.transform.position.y, 0);
				}
				else if(m_buttonIndex == 2){
					
					// Redo and leaving stay blocked from here until the split resolves.
					m_controlRodo = true;
					
					m_choiceNum.transform.Find("Right").gameObject.SetActive(false);
					
					m_rightNum = Instantiate(m_bandrNumPrefab);
					m_rightNum.name = "RightNum";
					
					m_rightNum.GetComponent<TextMesh>().text = sender.name;
					m_rightNum.transform.position = m_choiceNum.transform.Find("Right").position;
					m_rightNum.transform.SetParent(m_choiceNum.transform);
					
					m_buttonParent.SetActive(false);
					m_point.SetActive(false);
					
					// Parent is a copy of the cell prefab with its sprite off and its four borders
					// removed; it only serves to rotate the grid as one piece.
					m_parent= Instantiate(m_choiceSquarePrefab);
					m_parent.name = "Parent";
					m_parent.GetComponent<SpriteRenderer>().enabled = false;
					Destroy(m_parent.transform.Find("Top").gameObject);
					Destroy(m_parent.transform.Find("Bottom").gameObject);
					Destroy(m_parent.transform.Find("Left").gameObject);
					Destroy(m_parent.transform.Find("Right").gameObject);
					
					// Factor values are read back from the labels, which carry the button names.
					int m_number1 = int.Parse(m_bottomNum.GetComponent<TextMesh>().text);
					int m_number2 = int.Parse(m_rightNum.GetComponent<TextMesh>().text);
					
					m_parent.transform.position = new Vector3(m_tempNumber.transform.position.x, m_tempNumber.transform.position.y - 0.5f, 0);
					
					// Cells are placed column by column: column i / n2 steps right and row i % n2
					// steps down from 0.5 below the node, giving n1 columns by n2 rows. In a 3×2
					// grid, cell 4 is column 2, row 0.
					for(int i=0;i<m_number1*m_number2;i++){
						
						m_choiceSquare = Instantiate(m_choiceSquarePrefab);
						m_choiceSquare.name = i.ToString();
						
						m_choiceSquare.transform.position = new Vector3(m_tempNumber.transform.position.x + i/m_number2*m_squareWidth, m_tempNumber.transform.position.y - 0.5f - i%m_number2*m_squareWidth, 0);
						m_choiceSquare.transform.SetParent(m_parent.transform);
						m_choiceSquare.GetComponent<SpriteRenderer>().enabled = false;
						// Cells stay hidden until MoveNumToPos has moved the labels into place.
						m_choiceSquare.SetActive(false);
						
						m_squareList.Add(m_choiceSquare);
						
						// Only outer edges get a border: first column Left, first row Top, last
						// column Right, last row Bottom. Cell 4 of a 3×2 grid gets Top and Right.
						if(i/m_number2 == 0)
							m_choiceSquare.transform.Find("Left").gameObject.SetActive(true);
						if(i%m_number2 == 0)
							m_choiceSquare.transform.Find("Top").gameObject.SetActive(true);
						if(i/m_number2 == m_number1-1)
							m_choiceSquare.transform.Find("Right").gameObject.SetActive(true);
						if(i%m_number2 == m_number2-1)
							m_choiceSquare.transform.Find("Bottom").gameObject.SetActive(true);
						
					}
					
					// The coroutine runs up to its first wait right here, so the label tweens
					// start before the labels are reparented below; SetParent keeps their world
					// positions.
					StartCoroutine(MoveNumToPos(m_number1, m_number2));
					
					// The labels become children of Parent so they turn with the grid in
					// BuildColorSquare.
					m_bottomNum.transform.SetParent(m_parent.transform);
					m_rightNum.transform.SetParent(m_parent.transform);
					
					// The button row and marker are no longer needed; the counters are reset for
					// the next split.
					Destroy(m_buttonParent);
					Destroy(m_point);
					
					m_buttonIndex = 0;
					m_numButtonList.Clear();
					
					
					
				}
				
				
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the current test without going through Finish, so neither the status bar nor
	/// m_currentTest changes.
	/// </summary>
	private void RedoCurrentTest ()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Tears down the previous test's objects, clears all lists and flags listed here, and rebuilds
	/// the number for m_currentTest. Finish advances m_currentTest only on success, so after a
	/// failure the same index is shown again.
	/// </summary>
	protected override void NewTest()
	{
		
		Destroy(m_parent);
		Destroy(m_expression);
		Destroy(m_yellowParent);
		Destroy(m_line);
		Destroy(m_number);
		Destroy(m_parentNumber);
		Destroy(m_buttonParent);
		Destroy(m_choiceNum);
		Destroy(m_point);
		
		m_squareList.Clear();
		m_tempList.Clear();
		m_yellowSquareList.Clear();
		m_childList.Clear();
		m_childtempList.Clear();
		m_childtempList1.Clear();
		m_primeList.Clear();
		m_lineList.Clear();
		m_numButtonList.Clear();
		m_numList.Clear();
		
		m_controlRodo = false;
		
		// BuildSectionUI reads none of the flags reset below, so calling it before them is
		// harmless.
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
		m_buttonIndex = 0;
		
		// BuildColorSquare leaves Red switched on in the prefab, so it is turned off again here.
		m_choiceSquarePrefab.transform.Find("Red").gameObject.SetActive(false);
		
		m_bool = false;
		m_bool1 = false;
		m_bool2 = false;
		m_bool3 = false;
		m_bool5 = false;
		m_col = 0;
	}
	
	/// <summary>
	/// Only forwards to the base version; Finish calls it on failure.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		
		base.UpdatePlayerOnFailure();
		
		
	}
	
	/// <summary>
	/// Reports the current test's outcome. On success m_currentTest advances first, so progress
	/// counts finished tests: after the third success it is 3/7 ≈ 0.43.
	/// </summary>
	private void Finish()
	{
		
		if(m_currentTestIsCorrect){
			
			m_currentTest++;
			
			float progress = (float)m_currentTest / (float)m_maxTest;

			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(progress);

		}
		else{
			
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
		
	}
	
	/// <summary>
	/// Waits one second, then hands over to the base class's end-of-test handling.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		
		yield return new WaitForSeconds(1.0f);
		
		base.OnTestFinished();
		
	}

	/// <summary>
	/// m_posX is the column count (bottom factor) and m_posY the row count (right factor).
	/// </summary>
	private IEnumerator MoveNumToPos(int m_posX, int m_posY)
	{
		
		// Hides the node's background and the panel's middle piece, so only the grid and labels
		// remain visible.
		m_tempNumber.GetComponent<SpriteRenderer>().enabled = false;
		m_choiceNum.transform.Find("Middle").gameObject.SetActive(false);
		
		// The bottom label goes to the grid's horizontal middle, 0.3 below its last row; the right
		// label goes 0.3 past its last column at mid height. For 3 columns, 2 rows and width w,
		// bottom goes to x + 1.5w, y − 0.5 − 2w − 0.3.
		iTween.MoveTo(m_bottomNum, iTween.Hash("x", m_tempNumber.transform.position.x+m_posX*m_squareWidth*0.5f, "y", m_tempNumber.transform.position.y - 0.5f-m_posY*m_squareWidth-0.3f, "time", 0.5f, "EaseType", "linear"));
		iTween.MoveTo(m_rightNum, iTween.Hash("x", m_tempNumber.transform.position.x+m_posX*m_squareWidth+0.3f, "y", m_tempNumber.transform.position.y - 0.5f-m_posY*m_squareWidth*0.5f, "time", 0.5f, "EaseType", "linear"));
		
		// Waits out the 0.5 s tweens, then reveals the cells and continues with BuildColorSquare.
		yield return new WaitForSeconds(0.5f);
		
		for(int i=0;i<m_squareList.Count;i++)
			m_squareList[i].SetActive(true);
		
		StartCoroutine(BuildColorSquare(m_posX, m_posY));
		
	}
	
	/// <summary>
	/// Success path for a prime root: shows N = N × 1 and scores the test.
	/// </summary>
	private IEnumerator ParentIsPrime()
	{
		
		m_expression = new GameObject("Expression");
		
		// Two black copies of the root's text start at the root itself, drawn above it with
		// sorting order 4.
		for(int i=0;i<2;i++){
			GameObject tempObject = Instantiate(m_number.transform.Find("Num").gameObject);
			tempObject.GetComponent<TextMesh>().color = Color.black;
			tempObject.transform.SetParent(m_number.transform);
			tempObject.transform.localPosition = Vector3.zero;
			tempObject.transform.localScale = new Vector3(1.25f, 1.25f, 1);
			tempObject.GetComponent<SetSortingOrder>().sortingOrder = 4;
			m_tempList.Add(tempObject);
		}
		
		m_multSign = Instantiate(m_multSignPrefab);
		m_multSign.name = "Mult";
		m_multSign.transform.position = new Vector3(1, m_number.transform.position.y - 2, 0);
		m_multSign.transform.SetParent(m_expression.transform);
		
		m_equalSign = Instantiate(m_equalSignPrefab);
		m_equalSign.name = "Equal";
		m_equalSign.transform.position = new Vector3(-1, m_number.transform.position.y - 2, 0);
		m_equalSign.transform.SetParent(m_expression.transform);
		
		GameObject tempObject1 = Instantiate(m_number.transform.Find("Num").gameObject);
		tempObject1.name = 1.ToString();
		tempObject1.GetComponent<TextMesh>().text = 1.ToString();
		tempObject1.transform.position = new Vector3(2, m_number.transform.position.y - 2, 0);
		tempObject1.transform.SetParent(m_expression.transform);
		tempObject1.transform.localScale = new Vector3(1, 1, 1);
		
		// The copies go to x = −2 and 0, with = at −1, × at 1 and 1 at 2, all 2 below the root,
		// reading N = N × 1 from left to right.
		for(int i=0;i<2;i++){
			iTween.MoveTo(m_tempList[i], iTween.Hash("x", -2+i*2, "y", m_number.transform.position.y - 2, "time", 0.8f, "EaseType", "linear"));	
		}
		// Waiting 0.85 s covers the 0.8 s tween before Finish scores a success.
		yield return new WaitForSeconds(0.85f);
		
		m_currentTestIsCorrect = true;
		
		Finish();
		
	}
	
	/// <summary>
	/// Runs after a non-root node is confirmed prime. It either ends the level, promoting
	/// m_childtempList and possibly starting ShowExpression, or reveals the next node of the level,
	/// optionally spreading the tree's lines first.
	/// </summary>
	private IEnumerator PrimeMoveBack()
	{
		
		// m_primeIndex was already advanced, so m_primeIndex − 1 equal to the list size means the
		// confirmed node was the last of its level. With two nodes, confirming the second gives 3
		// − 1 = 2.
		if(m_primeIndex-1 == m_childList.Count){
			
			// tempBool means some node of this level was split, so there are children to promote.
			if(tempBool){
				tempBool = false;
				
				m_bool2 = false;
				
				// Any composite node strictly between the level's first and last clears m_bool5;
				// with m_bool3 this decides whether the lines are spread.
				for(int i=1;i<m_childList.Count-1;i++){
					for(int j=2;j<int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text);j++){
						if(int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text) != 2 && int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text)%j == 0){
							m_bool5 = false;
							break;
						}
					}
				}
				
				if(!m_bool3 && !m_bool5){
					
					// Without m_bool, the lines under this node's parent are spread, and the
					// root's lines follow after 0.5 s if m_bool1 is set. With m_bool, only the
					// root's lines are spread. Each spread shifts the two nodes by ±1 or ±0.55 and
					// rescales and rotates both segments.
					if(!m_bool){
						
						iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x+1f, "time", 0.5f, "EaseType", "linear"));
						iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x-1f, "time", 0.5f, "EaseType", "linear"));
						iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 2f, "time", 0.5f, "EaseType", "linear"));
						iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 2f, "time", 0.5f, "EaseType", "linear"));
						iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -45f, "time", 0.5f, "EaseType", "linear"));
						iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -135f, "time", 0.5f, "EaseType", "linear"));
						
						if(m_bool1){
							yield return new WaitForSeconds(0.5f);
							m_bool1 = false;
							iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x+1f, "time", 0.5f, "EaseType", "linear"));
							iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x-1f, "time", 0.5f, "EaseType", "linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 3f, "time", 0.5f, "EaseType", "linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 3f, "time", 0.5f, "EaseType", "linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
						}
						
					}
					else{
						m_bool = false;
						iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x+0.55f, "time", 0.5f, "EaseType", "linear"));
						iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x-0.55f, "time", 0.5f, "EaseType", "linear"));
						iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
						iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
						iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
						iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
					}
					
					yield return new WaitForSeconds(0.55f);
					
				}

				// Starts the next level: indices go back to 1, redo is allowed, m_childtempList
				// becomes m_childList, and the first new node gets its buttons and background
				// back.
				m_primeIndex = 1;
				m_index = 1;
				m_duringAnimation = false;
				
				m_controlRodo = false;
				
				m_childList.Clear();
				for(int i=0;i<m_childtempList.Count;i++)
					m_childList.Add(m_childtempList[i]);
				
				m_childtempList.Clear();
				
				
				if(m_childList.Count>0){
				
					m_childList[m_primeIndex-1].GetComponent<SpriteRenderer>().enabled = true;
					m_childList[m_primeIndex-1].transform.Find("Prime").gameObject.SetActive(true);
					m_childList[m_primeIndex-1].transform.Find("Composite").gameObject.SetActive(true);
					m_childList[m_primeIndex-1].GetComponent<SpriteRenderer>().enabled = true;
					
				}
				
			}
			
			// m_lastBool is set if any node in the level is composite, by trial division.
			bool m_lastBool = false;
			
			for(int i=0;i<m_childList.Count;i++){
				for(int j=2;j<int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text);j++){
					if(int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text)%j == 0){
						m_lastBool = true;
						break;
					}
				}
				if(m_lastBool)
					break;
			}		
			
			// m_lastBool1 becomes true once the running count of shown PrimeBg markers equals the
			// list size minus one. With three nodes, that happens as soon as two markers have been
			// counted.
			int m_temp = 0;		
			bool m_lastBool1 = false;
			for(int i=0;i<m_childList.Count;i++){
				if(m_childList[i].transform.Find("PrimeBg").gameObject.activeSelf)
					m_temp++;
				if(m_temp == m_childList.Count-1){
					m_lastBool1 = true;
				}
			}
			
			// The expression is shown when no composite remains and that count was reached, or
			// when no nodes are left; otherwise redo is re-enabled and the player goes on.
			if(!m_lastBool && m_lastBool1)
				StartCoroutine(ShowExpression());
			else if(m_childList.Count == 0)
				StartCoroutine(ShowExpression());
			else
				m_controlRodo = false;
			
		}
		else{
			
			// Not the last node of the level: the lines may be widened, then the next node is
			// revealed.
			if(!m_bool4){
				
				// m_bool2 with m_col > 0 comes from BuildColorSquare. Here it spreads this
				// parent's lines and then the root's, and sets m_bool3, which holds back the
				// end-of-level spread.
				if(m_bool2 && m_col>0){
					m_bool2 = false;
					
					
					m_bool3 = true;
					
					iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x+1f, "time", 0.5f, "EaseType", "linear"));
					iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x-1f, "time", 0.5f, "EaseType", "linear"));
					iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 2f, "time", 0.5f, "EaseType", "linear"));
					iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 2f, "time", 0.5f, "EaseType", "linear"));
					iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -45f, "time", 0.5f, "EaseType", "linear"));
					iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -135f, "time", 0.5f, "EaseType", "linear"));
					
					yield return new WaitForSeconds(0.5f);
					
					iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x+0.8f, "time", 0.5f, "EaseType", "linear"));
					iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x-0.8f, "time", 0.5f, "EaseType", "linear"));
					iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
					iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
					iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
					iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
					
					yield return new WaitForSeconds(0.55f);
					
				}
				else
					m_bool5 = true;
				
			}
			else{
				// m_bool4, set in BuildColorSquare, triggers one extra widening of the root's
				// lines and is consumed here.
				m_bool4 = false;
				iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x+0.55f, "time", 0.5f, "EaseType", "linear"));
				iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x-0.55f, "time", 0.5f, "EaseType", "linear"));
				iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
				iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
				iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
				iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(0.55f);
			}
			
			// m_primeIndex − 1 now indexes the next node; with two nodes, confirming the first
			// reveals index 1.
			m_childList[m_primeIndex-1].GetComponent<SpriteRenderer>().enabled = true;
			m_childList[m_primeIndex-1].transform.Find("Prime").gameObject.SetActive(true);
			m_childList[m_primeIndex-1].transform.Find("Composite").gameObject.SetActive(true);
			m_childList[m_primeIndex-1].GetComponent<SpriteRenderer>().enabled = true;
			
			m_controlRodo = false;
			
		}
		
	}

	/// <summary>
	/// Builds N = p1 × p2 × … from m_primeList and scores the test as a success.
	/// </summary>
	private IEnumerator ShowExpression()
	{
		
		m_expression = new GameObject("Expression");
		
		// Each prime gets a black copy of its text starting at its own node, so the digits appear
		// to fly into the line.
		for(int i=0;i<m_primeList.Count;i++){
			GameObject tempObject = Instantiate(m_number.transform.Find("Num").gameObject);
			tempObject.transform.localScale = new Vector3(1.25f, 1.25f, 1);
			tempObject.GetComponent<TextMesh>().color = Color.black;
			tempObject.transform.position = m_primeList[i].transform.position;
			tempObject.GetComponent<TextMesh>().text = m_primeList[i].transform.Find("Num").GetComponent<TextMesh>().text;
			tempObject.GetComponent<SetSortingOrder>().sortingOrder = 4;
			m_tempList.Add(tempObject);
		}
		
		// n primes need n − 1 signs, placed at x = 3, 5, … and 3 below the node last split.
		if(m_primeList.Count>1){
			for(int i=0;i<m_primeList.Count-1;i++){
				m_multSign = Instantiate(m_multSignPrefab);
				m_multSign.name = "Mult";
				m_multSign.transform.position = new Vector3(3+2*i, m_tempNumber.transform.position.y-3, 0);
				m_multSign.transform.SetParent(m_expression.transform);
			}
		}

		// The equal sign sits at x = 1 before the whole line is shifted.
		m_equalSign = Instantiate(m_equalSignPrefab);
		m_equalSign.name = "Equal";
		m_equalSign.transform.position = new Vector3(1, m_tempNumber.transform.position.y-3, 0);
		m_equalSign.transform.SetParent(m_expression.transform);
	
		// The copy of the root number is added last, so it is the final entry of m_tempList.
		GameObject tempObject1 = Instantiate(m_number.transform.Find("Num").gameObject);
		tempObject1.name = "Sum";
		tempObject1.transform.localScale = new Vector3(1.25f, 1.25f, 1);
		tempObject1.GetComponent<TextMesh>().text = m_parentNumber.transform.Find("NumberParent").Find("Num").GetComponent<TextMesh>().text;
		tempObject1.transform.position = m_parentNumber.transform.Find("NumberParent").position;
		m_tempList.Add(tempObject1);
			
		// Shifts the line left by the prime count. With three primes the layout 0…6 (N, =, p1, ×,
		// p2, ×, p3) moves to −3…3 and is centred.
		m_expression.transform.position = new Vector3(-(2*m_primeList.Count)*0.5f, m_expression.transform.position.y, 0);
		
		// Copies are parented only after the shift, so they still start from their own nodes;
		// their targets come from the already moved equal sign.
		for(int i = 0; i<m_tempList.Count; i++){
			m_tempList[i].transform.SetParent(m_expression.transform);
		}
		
		// The root copy goes one step left of the equal sign, and prime i goes 1 + 2i to its
		// right, landing between the × signs.
		iTween.MoveTo(m_tempList[m_tempList.Count-1], iTween.Hash("x", m_equalSign.transform.position.x-1, "y", m_equalSign.transform.position.y, "time", 0.8f, "EaseType", "linear"));
		for(int i=0;i<m_tempList.Count-1;i++){
			iTween.MoveTo(m_tempList[i], iTween.Hash("x", m_equalSign.transform.position.x+1+2*i, "y", m_equalSign.transform.position.y, "time", 0.8f, "EaseType", "linear"));	
		}
		yield return new WaitForSeconds(0.85f);
		
		m_currentTestIsCorrect = true;
		
		Finish();
		
	}
	

	/// <summary>
	/// Failure path for a composite marked prime: the digits blink five times at 0.3 s, ending red,
	/// then fall to y = −5.5, and the beacon is set just right of where they land.
	/// </summary>
	private IEnumerator CompositeNotPrime(GameObject m_sender)
	{
		
		for(int i=0;i<5;i++){
			if(i%2 == 0)
				m_sender.transform.parent.Find("Num").GetComponent<TextMesh>().color = Color.red;
			else
				m_sender.transform.parent.Find("Num").GetComponent<TextMesh>().color = Color.black;
			yield return new WaitForSeconds(0.3f);
		}
		
		iTween.MoveTo(m_sender.transform.parent.Find("Num").gameObject, iTween.Hash("y", -5.5f, "time", 0.8f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.8f);
		
		m_currentTestIsCorrect = false;
		p_beaconMiddle.transform.position = new Vector3(m_sender.transform.parent.Find("Num").position.x+0.5f, 0, 0);
		
		Finish();
		
	}
	
	/// <summary>
	/// Checks a factor pick by laying one red square per unit of the number over the grid. A
	/// mismatch drops the squares and fails the test; an exact fit merges the grid into branch
	/// lines and turns the factors into child nodes, steering the line-spreading flags.
	/// </summary>
	private IEnumerator BuildColorSquare(int m_posX, int m_posY)
	{
		
		// Kept in fields for the stacking and line sizing below.
		m_squareX = m_posX;
		m_squareY = m_posY;

		// A blue copy of the number moves to the grid's centre before the squares appear.
		GameObject tempObject = Instantiate(m_tempNumber.transform.Find("Num").gameObject);
		tempObject.GetComponent<TextMesh>().color = Color.blue;
		tempObject.transform.SetParent(m_tempNumber.transform);
		tempObject.transform.localPosition = Vector3.zero;
		tempObject.transform.localScale = new Vector3(1.25f, 1.25f, 1);
		tempObject.GetComponent<SetSortingOrder>().sortingOrder = 3;
		
		iTween.MoveTo(tempObject, iTween.Hash("x", m_tempNumber.transform.position.x+m_posX*m_squareWidth*0.5f, "y", m_tempNumber.transform.position.y - 0.5f-m_posY*m_squareWidth*0.5f, "time", 0.5f, "EaseType", "linear"));
		
		yield return new WaitForSeconds(0.55f);
		
		m_yellowParent = new GameObject("YellowParent");

		// The node's value is the number of red squares to create.
		int temp = int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text);
		
		// Enables Red on the prefab and scales it with the grid's thresholds so the red squares
		// match the cells; NewTest and the next Composite pick switch it off again.
		m_choiceSquarePrefab.transform.Find("Red").gameObject.SetActive(true);
		
		Destroy(tempObject);
		
		if(int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text)>=50)
			m_choiceSquarePrefab.transform.Find("Red").localScale = new Vector3(0.4f, 0.4f, 1);
		else if(int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text)>=30)
			m_choiceSquarePrefab.transform.Find("Red").localScale = new Vector3(0.6f, 0.6f, 1);
		else
			m_choiceSquarePrefab.transform.Find("Red").localScale = new Vector3(1, 1, 1);
		
		// Red squares use the same column-major placement with m_posY rows, so they cover the grid
		// exactly when the value equals columns × rows. For example, 12 on a 4×3 grid fills all 12
		// cells.
		for(int i=0;i<temp;i++){
			m_yellowSquare = Instantiate(m_choiceSquarePrefab.transform.Find("Red").gameObject);
			m_yellowSquare.name = i.ToString();
			
			m_yellowSquare.transform.position = new Vector3(m_tempNumber.transform.position.x + i/m_posY*m_squareWidth, m_tempNumber.transform.position.y - 0.5f - i%m_posY*m_squareWidth, 0);
			m_yellowSquare.transform.SetParent(m_yellowParent.transform);
			
			m_yellowSquareList.Add(m_yellowSquare);
			
		}
		
		// From the second level on, a composite BottomNum sibling under the split node's parent
		// sets m_bool2 and m_bool3.
		if(m_col>0){
			for(int j=2;j<int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text);j++){
				if(int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text) != 2 && int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text)%j == 0){
					m_bool2 = true;
				
					m_bool3 = true;
					break;
				}
			}
		}
		
		// Fewer squares than cells means the product exceeds the number; the squares drop to a
		// stack resting on y = −5.2.
		if(m_yellowSquareList.Count<m_squareList.Count){
			
			yield return new WaitForSeconds(0.3f);
			
			// Fewer squares than one column: they fall as a single column with square 0 on top.
			if(m_yellowSquareList.Count<m_squareY){
				for(int i=0;i<m_yellowSquareList.Count;i++){
					iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.2f+(m_yellowSquareList.Count-1-i)*m_squareWidth, "time", 0.8f, "EaseType", "linear"));	
				}
			}
			else{
				// Full columns keep their row order, and the partial last column is lowered by its
				// missing cells. With 3 rows and 7 squares, square 6 lands at −5.2 + 2w − 2w =
				// −5.2.
				for(int i=0;i<m_yellowSquareList.Count-m_yellowSquareList.Count%m_squareY;i++){
					iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.2f+(m_squareY-1-i%m_squareY)*m_squareWidth, "time", 0.8f, "EaseType", "linear"));	
				}
				for(int i=m_yellowSquareList.Count-m_yellowSquareList.Count%m_squareY;i<m_yellowSquareList.Count;i++){
					iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.2f+(m_squareY-1-i%m_squareY)*m_squareWidth-(m_squareY-m_yellowSquareList.Count%m_squareY)*m_squareWidth, "time", 0.8f, "EaseType", "linear"));	
				}
			}
			
			yield return new WaitForSeconds(0.85f);
			
			// Failure, with the beacon placed just right of the node.
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(m_tempNumber.transform.position.x+0.5f, 0, 0);
			
			Finish();
			
		}
		else if(m_yellowSquareList.Count>m_squareList.Count){
			
			yield return new WaitForSeconds(0.3f);
			
			if(m_yellowSquareList.Count<m_squareY){
				for(int i=m_squareList.Count;i<m_yellowSquareList.Count;i++){
					iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.2f+(m_yellowSquareList.Count-1-i)*m_squareWidth, "time", 0.8f, "EaseType", "linear"));	
				}
			}
			else{
				for(int i=m_squareList.Count;i<m_yellowSquareList.Count-m_yellowSquareList.Count%m_squareY;i++){
					iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.2f+(m_squareY-1-i%m_squareY)*m_squareWidth, "time", 0.8f, "EaseType", "linear"));	
				}
				// If the surplus reaches into full columns, those squares fall per column and the
				// whole partial column drops with its offset; otherwise every surplus square lies
				// in the partial column and falls with that offset.
				if(m_yellowSquareList.Count-m_squareList.Count>m_yellowSquareList.Count%m_squareY){
					for(int i=m_yellowSquareList.Count-m_yellowSquareList.Count%m_squareY;i<m_yellowSquareList.Count;i++){
						iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.2f+(m_squareY-1-i%m_squareY)*m_squareWidth-(m_squareY-m_yellowSquareList.Count%m_squareY)*m_squareWidth, "time", 0.8f, "EaseType", "linear"));	
					}
				}
				else{
					for(int i=m_squareList.Count;i<m_yellowSquareList.Count;i++){
						iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.2f+(m_squareY-1-i%m_squareY)*m_squareWidth-(m_squareY-m_yellowSquareList.Count%m_squareY)*m_squareWidth, "time", 0.8f, "EaseType", "linear"));	
					}
				}
			}
			
			yield return new WaitForSeconds(0.85f);
			
			m_currentTestIsCorrect = false;
			
			// The beacon marks the first surplus square.
			p_beaconMiddle.transform.position = new Vector3(m_yellowSquareList[m_squareList.Count].transform.position.x+0.25f, 0, 0);
			
			Finish();
			
			
		}
		else{
			
			// Exact fit: draws the branch lines, merges the grid, rotates and fades it, then
			// creates the child nodes.
			m_line = Instantiate(m_linePrefab);
			m_line.name = "Line";
			
			float m_tempWidth = m_line.transform.Find("0").GetComponent<Renderer>().bounds.size.x;
			// Segments "0" and "1" are rescaled so their lengths match the grid's width (columns ×
			// w) and height (rows × w), dividing by each segment's measured width.
			m_line.transform.Find("0").localScale = new Vector3(m_squareX*m_squareWidth/m_tempWidth, 2, 1);
			m_line.transform.Find("1").localScale = new Vector3(m_squareY*m_squareWidth/m_tempWidth, 2, 1);	
			
			m_line.transform.position = new Vector3(m_tempNumber.transform.position.x, m_tempNumber.transform.position.y-0.5f, 0);
			
			// At the root the line hangs under ParentNumber; deeper down it hangs under the split
			// node, which is where later code finds it as Line under a child's parent.
			if(m_index == 1)
				m_line.transform.SetParent(m_parentNumber.transform);
			else
				m_line.transform.SetParent(m_tempNumber.transform);
				
			// Red squares join Parent so they rotate with the grid.
			for(int i=0;i<m_yellowSquareList.Count;i++){
				m_yellowSquareList[i].transform.SetParent(m_parent.transform);
			}
				
			yield return new WaitForSeconds(0.6f);
			
			// Grid and line turn to −45° while the labels turn back to 0, keeping the digits
			// upright.
			iTween.RotateTo(m_parent, iTween.Hash("z", -45, "time", 0.8f, "EaseType", "linear"));			
			iTween.RotateTo(m_parent.transform.Find("BottomNum").gameObject, iTween.Hash("z", 0, "time", 0.8f, "EaseType", "linear"));
			iTween.RotateTo(m_parent.transform.Find("RightNum").gameObject, iTween.Hash("z", 0, "time", 0.8f, "EaseType", "linear"));
			iTween.RotateTo(m_line, iTween.Hash("z", -45, "time", 0.8f, "EaseType", "linear"));
			
			
			yield return new WaitForSeconds(0.85f);
			
			// Cells are destroyed while the red squares fade out; both lists have the same length
			// in this branch.
			for(int i=0;i<m_yellowSquareList.Count;i++){
				Destroy(m_squareList[i]);
				iTween.ColorTo(m_yellowSquareList[i], iTween.Hash("a", 0, "time", 0.8f, "EaseType", "linear"));
			}
			
			yield return new WaitForSeconds(0.85f);
			
			// The labels move to YellowParent, are set upright, and settle 0.45 on either side and
			// 1.3 below the node, where the child nodes will appear.
			m_bottomNum.transform.SetParent(m_yellowParent.transform);
			m_rightNum.transform.SetParent(m_yellowParent.transform);
			
			m_bottomNum.transform.localEulerAngles = Vector3.zero;
			m_rightNum.transform.localEulerAngles = Vector3.zero;
			
			iTween.ScaleTo(m_line.transform.Find("0").gameObject, iTween.Hash("x", 2f, "time", 0.5f, "EaseType", "linear"));
			iTween.ScaleTo(m_line.transform.Find("1").gameObject, iTween.Hash("x", 2f, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo(m_bottomNum, iTween.Hash("x", m_tempNumber.transform.position.x-0.45f, "y", m_tempNumber.transform.position.y-1.3f, "time", 0.5f, "EaseType", "linear"));
			iTween.MoveTo(m_rightNum, iTween.Hash("x", m_tempNumber.transform.position.x+0.45f, "y", m_tempNumber.transform.position.y-1.3f, "time", 0.5f, "EaseType", "linear"));
			
			yield return new WaitForSeconds(0.55f);
			
			// m_index 1 means the root was just split.
			if(m_index == 1){
				ChangeBottomAndRightToNumber();
			}
			else if(m_index-1 == m_childList.Count){
				m_col++;
				int tempNum = int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text);
				for(int i=2;i<tempNum;i++){
					if(tempNum%i == 0){
						tempBool1 = true;
					}
				}
				if(tempBool1){
					// Destroy takes effect at the end of the frame, so the labels under
					// YellowParent can still be read below.
					Destroy(m_parent);
					Destroy(m_yellowParent);
					m_yellowSquareList.Clear();
					m_squareList.Clear();
					m_number = Instantiate(m_numberPrefab);
					m_number.name = "BottomNum";
					m_number.transform.position = m_bottomNum.transform.position;
					m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_bottomNum.GetComponent<TextMesh>().text;
					
					if(int.Parse(m_bottomNum.GetComponent<TextMesh>().text)<10)
						m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
					
					// Children start hidden and without buttons; they are revealed one at a time
					// as the level is walked.
					m_number.GetComponent<SpriteRenderer>().enabled = false;
					m_number.transform.Find("Prime").gameObject.SetActive(false);
					m_number.transform.Find("Composite").gameObject.SetActive(false);
					m_number.transform.SetParent(m_tempNumber.transform);
					m_childtempList.Add(m_number);
					
					m_number = Instantiate(m_numberPrefab);
					m_number.name = "RightNum";
					m_number.transform.position = m_rightNum.transform.position;
					m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_rightNum.GetComponent<TextMesh>().text;
					
					if(int.Parse(m_rightNum.GetComponent<TextMesh>().text)<10)
						m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
					
					m_number.GetComponent<SpriteRenderer>().enabled = false;
					m_number.transform.Find("Prime").gameObject.SetActive(false);
					m_number.transform.Find("Composite").gameObject.SetActive(false);
					m_number.transform.SetParent(m_tempNumber.transform);
					m_childtempList.Add(m_number);
				}
				
				// A composite split node clears m_bool3 and m_bool2; a composite middle node from
				// the previously promoted level clears m_bool5.
				for(int j=2;j<int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text);j++){
					if(int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text) != 2 && int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text)%j == 0){
						m_bool3 = false;
						m_bool2 = false;
						break;
					}
				}
				
				for(int i=1;i<m_childtempList1.Count-1;i++){
					for(int j=2;j<int.Parse(m_childtempList1[i].transform.Find("Num").GetComponent<TextMesh>().text);j++){
						if(int.Parse(m_childtempList1[i].transform.Find("Num").GetComponent<TextMesh>().text) != 2 && int.Parse(m_childtempList1[i].transform.Find("Num").GetComponent<TextMesh>().text)%j == 0){
							m_bool5 = false;
							break;
						}
					}
				}
				
				// The lines are spread only if this level had a split and neither flag holds it
				// back, with the same m_bool/m_bool1 choice as in PrimeMoveBack but smaller steps.
				if(tempBool && !m_bool3 && !m_bool5){
					tempBool = false;
					m_bool3 = false;
					if(!m_bool){
						
						iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x+0.55f, "time", 0.5f, "EaseType", "linear"));
						iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x-0.55f, "time", 0.5f, "EaseType", "linear"));
						iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 2.8f, "time", 0.5f, "EaseType", "linear"));
						iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 2.8f, "time", 0.5f, "EaseType", "linear"));
						iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -25, "time", 0.5f, "EaseType", "linear"));
						iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -155, "time", 0.5f, "EaseType", "linear"));
						if(m_bool1){
							yield return new WaitForSeconds(0.5f);
							m_bool1 = false;
							iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x+0.3f, "time", 0.5f, "EaseType", "linear"));
							iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x-0.3f, "time", 0.5f, "EaseType", "linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
						}
						
					}
					else{
						m_bool = false;
						iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x+0.55f, "time", 0.5f, "EaseType", "linear"));
						iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x-0.55f, "time", 0.5f, "EaseType", "linear"));
						iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
						iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
						iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
						iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
					}
					
					yield return new WaitForSeconds(0.55f);
					
				}

				// Promotes m_childtempList to the next level and keeps a copy in m_childtempList1
				// for the scan above on the next pass; the first new node is revealed.
				m_index = 1;
				m_primeIndex = 1;
				m_duringAnimation = false;
				
				m_controlRodo = false;
					
				m_childList.Clear();
				m_childtempList1.Clear();
				for(int i=0;i<m_childtempList.Count;i++){
					m_childList.Add(m_childtempList[i]);
					m_childtempList1.Add(m_childtempList[i]);
				}
				
				m_childtempList.Clear();
				
				m_childList[m_index-1].GetComponent<SpriteRenderer>().enabled = true;
				m_childList[m_index-1].transform.Find("Prime").gameObject.SetActive(true);
				m_childList[m_index-1].transform.Find("Composite").gameObject.SetActive(true);
				m_childList[m_index-1].GetComponent<SpriteRenderer>().enabled = true;
			
				m_controlRodo = false;
			}
			else{
				
				// Split in the middle of a level.
				if(m_col>0){
					int tempNum1 = int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text); 
					int tempNum2 = int.Parse(m_tempNumber.transform.parent.Find("RightNum").Find("Num").GetComponent<TextMesh>().text);
					
					bool m_temp1 = false;
					bool m_temp2 = false;
					
					for(int i=2;i<tempNum1;i++){
						if(tempNum1%i == 0 && tempNum1!=2){
							m_temp1 = true;
							break;
						}
					}
					for(int i=2;i<tempNum2;i++){
						if(tempNum2%i == 0 && tempNum2!=2){
							m_temp2 = true;
							break;
						}
					}
					
					// m_bool4 is set when both BottomNum and RightNum under the parent are
					// composite and tempBool is already set from an earlier split; PrimeMoveBack
					// consumes it.
					if(m_temp1 && m_temp2 && tempBool)
						m_bool4 = true;
					else
						m_bool4 = false;
				}
				
				// tempBool is set if the split node has any divisor.
				int tempNum = int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text); 
				for(int i=2;i<tempNum;i++){
					if(tempNum%i == 0){
						tempBool = true;
					}
				}
				
				// Children are created as in the branch above, but the level is not promoted; they
				// wait in m_childtempList.
				if(tempBool){
					m_duringAnimation = false;
					m_controlRodo = false;
					Destroy(m_parent);
					Destroy(m_yellowParent);
					m_yellowSquareList.Clear();
					m_squareList.Clear();
					m_number = Instantiate(m_numberPrefab);
					m_number.name = "BottomNum";
					m_number.transform.position = m_bottomNum.transform.position;
					m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_bottomNum.GetComponent<TextMesh>().text;
					
					if(int.Parse(m_bottomNum.GetComponent<TextMesh>().text)<10)
						m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
					
					m_number.GetComponent<SpriteRenderer>().enabled = false;
					m_number.transform.Find("Prime").gameObject.SetActive(false);
					m_number.transform.Find("Composite").gameObject.SetActive(false);
					m_number.transform.SetParent(m_tempNumber.transform);
					m_childtempList.Add(m_number);
					
					m_number = Instantiate(m_numberPrefab);
					m_number.name = "RightNum";
					m_number.transform.position = m_rightNum.transform.position;
					m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_rightNum.GetComponent<TextMesh>().text;
					
					if(int.Parse(m_rightNum.GetComponent<TextMesh>().text)<10)
						m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
					
					m_number.GetComponent<SpriteRenderer>().enabled = false;
					m_number.transform.Find("Prime").gameObject.SetActive(false);
					m_number.transform.Find("Composite").gameObject.SetActive(false);
					m_number.transform.SetParent(m_tempNumber.transform);
					m_childtempList.Add(m_number);
					
					
					if(!m_bool4){
						// m_bool, set on an earlier split, first widens the root's lines. It then
						// sets m_bool1 if the parent of the level's first node is composite.
						if(m_bool){
							
							m_bool = false;
							iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x+0.55f, "time", 0.5f, "EaseType", "linear"));
							iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x-0.55f, "time", 0.5f, "EaseType", "linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
							
							yield return new WaitForSeconds(0.55f);
							
							for(int i=2;i<int.Parse(m_childList[0].transform.parent.Find("Num").GetComponent<TextMesh>().text);i++){
								if(int.Parse(m_childList[0].transform.parent.Find("Num").GetComponent<TextMesh>().text)%i == 0){
									
									m_bool1 = true;
								}
							}
							
						}
						
						// If the next node shares this node's parent, the root's and this parent's
						// lines both spread when m_bool1 or m_bool2 calls for it, otherwise only
						// the parent's. If it hangs under another parent, m_bool is set and only
						// the root's lines widen.
						if(m_tempNumber.transform.parent == this.m_childList[m_index-1].transform.parent){
							
							if(m_bool1 || m_bool2 && m_col>0){
								
								if(m_bool1){
									m_bool2 = false;
									m_bool3 = false;
								}
								
								if(m_bool2 && m_col>0){
									m_bool1 = true;
									
									
									m_bool3 = false;
								}
								
								iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x-1f, "time", 0.5f, "EaseType", "linear"));
								iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x+1f, "time", 0.5f, "EaseType", "linear"));
								iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
								iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
								iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -10, "time", 0.5f, "EaseType", "linear"));
								iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -170, "time", 0.5f, "EaseType", "linear"));
								
								yield return new WaitForSeconds(0.55f);
								
								iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x-1f, "time", 0.5f, "EaseType", "linear"));
								iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x+1f, "time", 0.5f, "EaseType", "linear"));
								iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
								iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
								iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
								iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
							}
							else{
								
								iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x-1f, "time", 0.5f, "EaseType", "linear"));
								iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x+1f, "time", 0.5f, "EaseType", "linear"));
								iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
								iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 4f, "time", 0.5f, "EaseType", "linear"));
								iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
								iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
							}
						}
						else{
							
							m_bool = true;
							iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x-1f, "time", 0.5f, "EaseType", "linear"));
							iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x+1f, "time", 0.5f, "EaseType", "linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
							iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 5f, "time", 0.5f, "EaseType", "linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -10, "time", 0.5f, "EaseType", "linear"));
							iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -170, "time", 0.5f, "EaseType", "linear"));
						}
						
						yield return new WaitForSeconds(0.55f);
					}
					else{
						// With m_bool4, only this parent's lines are spread by a smaller step.
						m_bool4 = true;
						iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x+0.55f, "time", 0.5f, "EaseType", "linear"));
						iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x-0.55f, "time", 0.5f, "EaseType", "linear"));
						iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 3f, "time", 0.5f, "EaseType", "linear"));
						iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 3f, "time", 0.5f, "EaseType", "linear"));
						iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -30, "time", 0.5f, "EaseType", "linear"));
						iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -150, "time", 0.5f, "EaseType", "linear"));
						
						yield return new WaitForSeconds(0.55f);
					}
					
					// m_index − 1 is the next node in the level; it gets its buttons back and redo
					// is allowed.
					m_childList[m_index-1].GetComponent<SpriteRenderer>().enabled = true;
					m_childList[m_index-1].transform.Find("Prime").gameObject.SetActive(true);
					m_childList[m_index-1].transform.Find("Composite").gameObject.SetActive(true);
					m_childList[m_index-1].GetComponent<SpriteRenderer>().enabled = true;
				
					m_controlRodo = false;
				}
				else{
					
					// Otherwise the split node is recorded in m_primeList.
					m_primeList.Add(m_tempNumber);
				}
			}
		}
	}
	
	/// <summary>
	/// Replaces the root's grid and labels with the first level of nodes under ParentNumber.
	/// </summary>
	private void ChangeBottomAndRightToNumber()
	{
		
		m_duringAnimation = false;
		
		m_tempNumber.GetComponent<SpriteRenderer>().enabled = false;
		
		// Destroy is deferred to the end of the frame, so the labels can still be read while their
		// replacements are made.
		Destroy(m_parent);
		Destroy(m_yellowParent);
		m_yellowSquareList.Clear();
		m_squareList.Clear();
		m_number = Instantiate(m_numberPrefab);
		m_number.name = "BottomNum";
		m_number.transform.position = m_bottomNum.transform.position;
		m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_bottomNum.GetComponent<TextMesh>().text;
		
		if(int.Parse(m_bottomNum.GetComponent<TextMesh>().text)<10)
			m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
		
		// BottomNum keeps its background and buttons, so it is classified first; RightNum starts
		// hidden until PrimeMoveBack reveals it.
		m_number.transform.SetParent(m_parentNumber.transform);
		m_childList.Add(m_number);
		
		
		m_number = Instantiate(m_numberPrefab);
		m_number.name = "RightNum";
		m_number.transform.position = m_rightNum.transform.position;
		m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_rightNum.GetComponent<TextMesh>().text;
		
		if(int.Parse(m_rightNum.GetComponent<TextMesh>().text)<10)
			m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
		
		m_number.GetComponent<SpriteRenderer>().enabled = false;
		m_number.transform.Find("Prime").gameObject.SetActive(false);
		m_number.transform.Find("Composite").gameObject.SetActive(false);
		m_number.transform.SetParent(m_parentNumber.transform);
		m_childList.Add(m_number);
		
		// Redo is allowed again once the first level is in place.
		m_controlRodo = false;
		
	}
	
	#endregion
	
}
