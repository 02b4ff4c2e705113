/*
 * Runs a place-value addition exercise. Each of seven generated problems shows addend and augend
 * pieces in a ones column, a tens column and, from level 1, a hundreds column, and the player
 * picks a count in each column from right to left. Start loads the prefabs, generates every
 * problem, then BuildSectionUI lays out the current one; NewTest destroys the two parent objects
 * and builds again. A pick goes from MouseActions to MouseDown, which keeps the chosen numbered
 * items, optionally animates the digit labels with lines, and ends in a per-column judge. The
 * judges chain through iTween oncomplete method names into ShowFlowerButton, OnIsClick, or
 * MoveErrorObject and Finish, and share state through m_clickNum, m_duringAnimation and the piece
 * lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Most methods below are reached as iTween oncomplete callbacks looked up by method name, so they
/// run in chains rather than from a single caller, and renaming any of them breaks the chain
/// silently.
/// </summary>
public class RegroupingWithMultiplersAdditionManager : SectionManager 
{
	/// <summary>
	/// Created once and kept across NewTest. BuildSectionUI only moves it back to y = -7.5, because
	/// the end-of-test animations slide it up to -5.6.
	/// </summary>
	GameObject m_walkingPath; 

	/// <summary>
	/// Column objects for hundreds, tens and ones. Later code finds their children by name
	/// (TransparentUp, TransparentDown, Up, Down, Zero, Flower, and pos on the ones column).
	/// </summary>
	GameObject m_hundred;

	GameObject m_ten;
	
	GameObject m_one;
	
	GameObject m_line;
	
	GameObject m_addSign;
	
	GameObject m_tips;
	
	/// <summary>
	/// Parent of the columns, line, plus sign, tips box and compose buttons. Destroying it in
	/// NewTest removes all of them at once.
	/// </summary>
	GameObject m_fixedParent;
	
	/// <summary>
	/// Parent of every generated piece, digit label and carried bundle, so NewTest can destroy them
	/// together.
	/// </summary>
	GameObject m_removeParent; 
	
	/// <summary>
	/// Compose buttons carry ten pieces into the next column. The mouse handlers recognise them by
	/// reference and by the names given in BuildSectionUI.
	/// </summary>
	GameObject m_composeThousand;
	
	GameObject m_composeTen;
	
	GameObject m_composeHundred;
	
	/// <summary>
	/// Digit labels placed left of the first piece of each group. They are only created when the
	/// level is not 1, and MoveAugendNum and the judges destroy them once used.
	/// </summary>
	GameObject m_addendOneNum;
	
	GameObject m_augendOneNum;
	
	GameObject m_addendTenNum;
	
	GameObject m_augendTenNum;
	
	GameObject m_addendHundredNum;
	
	GameObject m_augendHundredNum;
	
	/// <summary>
	/// Pieces for each column and operand. The addend tens and hundreds lists also receive the
	/// carried object that a compose press appends, so Count minus the generated digit gives the
	/// carry (0 or 1).
	/// </summary>
	List<GameObject> m_addendOneArray = new List<GameObject>();
	
	List<GameObject> m_augendOneArray = new List<GameObject>();
	
	List<GameObject> m_addendTenArray = new List<GameObject>();
	
	List<GameObject> m_augendTenArray = new List<GameObject>();
	
	List<GameObject> m_addendHundredArray = new List<GameObject>();
	
	List<GameObject> m_augendHundredArray = new List<GameObject>();
	
	/// <summary>
	/// Numbered column items the player kept with the last pick. The judges fly copies onto them,
	/// and a compose press drops the first ten.
	/// </summary>
	List<GameObject> m_clickFlowerArray = new List<GameObject>();
	
	/// <summary>
	/// Copies of the operand pieces made by a judge, with the addend pieces first and then the
	/// augend pieces.
	/// </summary>
	List<GameObject> m_moveFlowerArray = new List<GameObject>();
	
	/// <summary>
	/// Objects left without a partner after a failed comparison. MoveErrorObject drops them onto
	/// the path and UpdatePlayerOnFailure reads their x positions.
	/// </summary>
	List<GameObject> m_errorFlowerArray = new List<GameObject>();
	
	/// <summary>
	/// Objects the label lines start from. m_endPos is the label that every line runs to.
	/// </summary>
	List<GameObject> m_startPos = new List<GameObject>();
	
	GameObject m_endPos;
	
	/// <summary>
	/// Tablet only: the item highlighted and waiting for the confirm button. m_clickObj1 is a
	/// compose button held down until it is released.
	/// </summary>
	GameObject m_clickObj;
	
	GameObject m_clickObj1;
	
	/// <summary>
	/// Problems per section. It sizes every digit array and is the denominator of the progress
	/// value in Finish.
	/// </summary>
	int m_maxTest = 7;
	
	int m_currentTest;
	
	/// <summary>
	/// Each judge sets this. Finish reads the value left by the last judge.
	/// </summary>
	bool m_currentTestIsCorrect;
	
	/// <summary>
	/// While true, MouseActions drops every event before even the base handler sees it.
	/// </summary>
	bool m_duringAnimation;
	
	int m_currentLevel;
	
	int[] m_randomPetal;
	
	/// <summary>
	/// World-space sizes of each column's TransparentUp renderer. BuildSectionUI measures them, and
	/// every placement formula uses them.
	/// </summary>
	float m_hY;
	
	float m_hX;
	
	float m_tY;
	
	float m_tX;
	
	float m_oY;
	
	float m_oX;
	
	/// <summary>
	/// Generated digits, one entry per test, filled once in InitGameVariables.
	/// </summary>
	int[] m_addendOne;
	
	int[] m_addendTen;
	
	int[] m_addendHundred;
	
	int[] m_augendOne;
	
	int[] m_augendTen;
	
	int[] m_augendHundred;
	
	/// <summary>
	/// Name of the child object to activate on each piece of a test, so every piece prefab needs
	/// children with these names.
	/// </summary>
	string[] m_color;
	
	/// <summary>
	/// Number of columns answered in this test: 0 before any pick, 1 after ones, 2 after tens, 3
	/// after hundreds. It selects the column for tips, colouring, judging and the next step.
	/// </summary>
	int m_clickNum;

	/// <summary>
	/// True from a compose press until the next ShowFlowerButton. While it is set, hover and pick
	/// only consider items 11 to 20, and the tips box shows the count without the carried ten.
	/// </summary>
	bool m_clickComposeButton;

	/// <summary>
	/// Lines currently on screen. Every redraw and every stop destroys them first.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine> ();
	
	/// <summary>
	/// Tells Update to redraw the label lines each frame while pieces and labels are moving.
	/// </summary>
	bool m_isDrawLine;

	/// <summary>
	/// Reused two-point buffer passed to each new VectorLine.
	/// </summary>
	Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
	
	GameObject m_walkingPathPrefab;
	
	GameObject m_hundredPrefab;
	
	GameObject m_tenPrefab;
	
	GameObject m_onePrefab;
	
	GameObject m_flowerBindPrefab;
	
	GameObject m_flowerPrefab;
	
	GameObject m_petalPrefab;
	
	GameObject m_linePrefab;
	
	GameObject m_addPrefab;
	
	GameObject m_composeThousandPrefab;
	
	GameObject m_composeTenPrefab;
	
	GameObject m_composeHundredPrefab;
	
	GameObject m_tipsPrefab;
	
	GameObject m_textPrefab;
	
	GameObject m_BK;
	
	GameObject m_BK1;
	
	VectorLine line;
	
	/// <summary>
	/// Order matters here. The bundle must be loaded before InitGameVariables reads the background
	/// prefabs, and the problems must exist before BuildSectionUI reads the digits of
	/// m_currentTest.
	/// </summary>
	void Start () 
	{
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest =  0;
		BuildSectionUI ();
	}
	
	void Update()
	{
		// Lines are rebuilt every frame because their end points follow objects that iTween is
		// moving. Nothing is drawn while the base class reports input as blocked.
		if(!p_blocked && m_isDrawLine)
		{
			drawBundleLines(m_startPos, m_endPos);
		}
	}
	
	/// <summary>
	/// Caches prefabs by their asset names. The tips and plain text prefabs get their font set on
	/// the prefab itself, so every later instance inherits it.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Font myfont = ResourceManager.Instance.defaultChineseFont;
		
		m_walkingPathPrefab = p_assetBundle.LoadAsset < GameObject > ("WalkingPath");
		
		m_hundredPrefab = p_assetBundle.LoadAsset < GameObject > ("Hundred");
		
		m_tenPrefab = p_assetBundle.LoadAsset < GameObject > ("Ten");
		
		m_onePrefab = p_assetBundle.LoadAsset < GameObject > ("One");
		
		m_linePrefab = p_assetBundle.LoadAsset < GameObject > ("Line");
		
		m_addPrefab = p_assetBundle.LoadAsset < GameObject > ("Add");
		
		m_flowerBindPrefab = p_assetBundle.LoadAsset < GameObject > ("FlowerBind");
		
		m_flowerPrefab = p_assetBundle.LoadAsset < GameObject > ("Flower");
		
		m_petalPrefab = p_assetBundle.LoadAsset < GameObject > ("Petal");

		m_composeThousandPrefab = p_assetBundle.LoadAsset < GameObject > ("ComposeThousand");
		
		m_composeHundredPrefab = p_assetBundle.LoadAsset < GameObject > ("ComposeHundred");
		
		m_composeTenPrefab = p_assetBundle.LoadAsset < GameObject > ("Composeten");
		
		m_tipsPrefab = p_assetBundle.LoadAsset < GameObject > ("Tips");

		// A TextMesh needs its MeshRenderer to use the font's material as well as the font,
		// otherwise the glyphs render with the wrong texture.
		m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = myfont;

		m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = myfont.material;

		m_textPrefab = p_assetBundle.LoadAsset < GameObject > ("Text");
		
		m_textPrefab.GetComponent<TextMesh>().font = myfont;

		m_textPrefab.GetComponent<MeshRenderer>().material = myfont.material;
		
		m_BK = p_assetBundle.LoadAsset < GameObject > ("BG");
		
		m_BK1 = p_assetBundle.LoadAsset < GameObject > ("BG1");
	}
	
	/// <summary>
	/// Generates every problem up front. Integer UnityEngine.Random.Range excludes the upper bound,
	/// so Range(1, 10) gives 1 to 9 and Range(1, 9) gives 1 to 8.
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
		
		int hundred = 0;
		
		for(int i = 0 ; i < m_maxTest ; i++)
		{
			// From level 1 upward the ones digits and the addend tens are free choices from 1 to
			// 9, so a carry can happen but is not forced.
			if(m_currentLevel > 0)
			{
				m_augendOne[i] = UnityEngine.Random.Range(1, 10);
				
				m_addendOne[i] = UnityEngine.Random.Range(1, 10);	
				
				m_addendTen[i] = UnityEngine.Random.Range(1, 10);
				
				// At level 1 the augend has no tens and no hundreds, so the hundreds column only
				// holds the addend digit plus any carry.
				if(m_currentLevel == 1)
				{
					m_augendTen[i] = 0;
					
					hundred = UnityEngine.Random.Range(1, 9);
					
					m_addendHundred[i] = hundred;
					
					m_augendHundred[i] = 0;
				}
				else if(m_currentLevel == 2)
				{
					m_augendTen[i] = UnityEngine.Random.Range(1, 10);
					
					hundred = UnityEngine.Random.Range(1, 9);
					
					m_addendHundred[i] = hundred;
					
					m_augendHundred[i] = 0;
				}
				else
				{
					m_augendTen[i] = UnityEngine.Random.Range(1, 10);
					
					hundred = UnityEngine.Random.Range(1, 9);
					
					m_addendHundred[i] = UnityEngine.Random.Range(1, hundred);
					
					m_augendHundred[i] = hundred - m_addendHundred[i];
				}
				
				// A test identical to the one before it is drawn again by stepping i back. Only
				// neighbouring tests are compared.
				if(i > 0 && m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1] && m_augendTen[i] == m_augendTen[i - 1]
				   && m_addendTen[i] == m_addendTen[i - 1] && m_augendHundred[i] == m_augendHundred[i - 1] && m_addendHundred[i] == m_addendHundred[i - 1])
				{
					i--;
				}
			}
			else
			{
				// The branch for levels below 1, where only the ones and tens columns are used.
				m_augendOne[i] = UnityEngine.Random.Range(1, 10);
				
				m_addendOne[i] = UnityEngine.Random.Range(1, 10);
				
				// Forces a carry in the ones. For example 3 and 4 (sum 7) become 7 and 6 (sum 13).
				// Because (10 - a) + (10 - b) = 20 - (a + b), any sum below 10 becomes one above
				// 10.
				if(m_augendOne[i] + m_addendOne[i] < 10)
				{
					m_augendOne[i] = 10 - m_augendOne[i];
					
					m_addendOne[i] = 10 - m_addendOne[i];
				}
				
				hundred = UnityEngine.Random.Range(1, 9);
				
				// At level 0 the tens hold only an addend digit from 1 to 8, so tens plus a carry
				// stay at 9 or less.
				if(m_currentLevel == 0)
				{
					m_addendTen[i] = hundred;
					
					m_augendTen[i] = 0;
				}
				
				if(i > 0 && m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1] && m_augendTen[i] == m_augendTen[i - 1]
				   && m_addendTen[i] == m_addendTen[i - 1])
				{
					i--;
				}
			}
			
			// Range(0, 5) yields 0 to 4, so one of the five named colours is picked and the Red
			// default is not reached.
			switch(UnityEngine.Random.Range(0, 5))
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
		
		// Swaps the scene's Background sprite for the bundle's sprite and adds the second
		// background near the top of the view.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		
		GameObject o = Instantiate(m_BK1);
		
		o.transform.position = new Vector3(0, 5.6f, 0);
	}
	
	/// <summary>
	/// Builds the layout for m_currentTest from scratch, except the walking path, which is reused.
	/// Every position depends on renderer sizes read right after instantiation, so the columns are
	/// created and measured before anything is placed.
	/// </summary>
	protected override void BuildSectionUI()
	{
		if(!m_walkingPath)
		{
			m_walkingPath = Instantiate(m_walkingPathPrefab);
		}
		else
		{
			m_walkingPath.transform.position = new Vector3(0, -7.5f, 0);
		}
		
		m_fixedParent = new GameObject("Parent");

		m_hundred = Instantiate(m_hundredPrefab);

		// The hundreds column's nursery sprites stay hidden until hovering reaches 10 or 20 in
		// that column.
		m_hundred.transform.Find("Flower").Find("Nursery1").gameObject.SetActive(false);

		m_hundred.transform.Find("Flower").Find("Nursery2").gameObject.SetActive(false);
		
		m_ten = Instantiate(m_tenPrefab);

		m_one = Instantiate(m_onePrefab);
		
		// The ones column starts as the active column, with its markers, Zero and numbered items
		// shown.
		m_one.transform.Find("Up").gameObject.SetActive(true);
		
		m_one.transform.Find("Down").gameObject.SetActive(true);
		
		m_one.transform.Find("Zero").gameObject.SetActive(true);
		
		m_one.transform.Find("Flower").gameObject.SetActive(true);
		
		// Only sizes are read here, so it does not matter that the columns have not been moved
		// yet.
		m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		
		m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		
		m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		
		m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		
		m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
		
		m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
		
		// Columns sit edge to edge from left to right. The ten's centre is hX/2 + tX/2 to the
		// right of the hundred's, and the one's centre is a further tX/2 + oX/2.
		m_hundred.transform.position = new Vector3(0, -0.35f, 0);
		
		m_ten.transform.position = new Vector3(m_hundred.transform.position.x + m_hX / 2 + m_tX / 2, -0.35f, 0);
		
		m_one.transform.position = new Vector3(m_ten.transform.position.x + m_tX / 2 + m_oX / 2, -0.35f, 0);
		
		m_hundred.transform.SetParent(m_fixedParent.transform);
		
		m_ten.transform.SetParent(m_fixedParent.transform);
		
		m_one.transform.SetParent(m_fixedParent.transform);
		
		m_line = Instantiate(m_linePrefab);
		
		m_addSign = Instantiate(m_addPrefab);
		
		// addY is the midpoint of the gap between the bottom of the ones' TransparentUp and the
		// top of its TransparentDown. It expands to ((upY - oY/2) + (downY + downHeight/2)) / 2.
		// The line sits at this height and the plus sign one unit above it.
		float addY = m_one.transform.Find("TransparentUp").position.y - m_oY / 2 - (m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y - m_oY / 2 - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2) / 2;
		
		// Below level 1 the hundreds column is hidden and the parent is shifted to centre the tens
		// and ones on x = 0. Their span runs from hX/2 to hX/2 + tX + oX, so its centre is hX/2 +
		// tX/2 + oX/2.
		if(m_currentLevel < 1)
		{
			m_hundred.SetActive(false);
			
			m_fixedParent.transform.position = new Vector3(-m_hX / 2 - m_tX / 2 - m_oX / 2, 0, 0);
			
			m_line.transform.localScale = new Vector3(1.6f, 1, 1);
			
			m_addSign.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2 - 0.5f, addY + 1, 0);
		}
		else
		{
			// All three columns span from -hX/2 to hX/2 + tX + oX, centred at tX/2 + oX/2, and
			// this shift moves that centre to 0. The line is scaled wider to cover three columns.
			m_fixedParent.transform.position = new Vector3(-m_tX / 2 - m_oX / 2, 0, 0);
			
			m_line.transform.localScale = new Vector3(2.35f, 1, 1);
			
			m_addSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2 - 0.5f, addY + 1, 0);
		}
		
		// The line is anchored at the right edge of the ones column.
		m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX / 2, addY, 0);
		
		m_line.transform.SetParent(m_fixedParent.transform);
		
		m_addSign.transform.SetParent(m_fixedParent.transform);
		
		m_tips = Instantiate(m_tipsPrefab);
		
		m_tips.transform.SetParent(m_fixedParent.transform);
		
		m_tips.SetActive(false);
		
		// The ten compose button gets its collider and OnMouseAction straight away, so it can be
		// pressed before the ones pick as well as after it. It sits above the ones column's left
		// edge, 0.1 clear of TransparentUp.
		m_composeTen = Instantiate(m_composeTenPrefab);
		
		// MouseDown and MoveComposeFloaer compare against the names assigned here.
		m_composeTen.name = "ComposeTen";
		
		m_composeTen.AddComponent<BoxCollider2D>();
		
		m_composeTen.AddComponent<OnMouseAction>();
		
		m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX / 2, m_one.transform.Find("TransparentUp").position.y + m_oY / 2  + m_composeTen.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
		
		m_composeTen.transform.SetParent(m_fixedParent.transform);
		
		m_composeHundred = Instantiate(m_composeHundredPrefab);
		
		m_composeHundred.name = "ComposeHundred";
		
		// Below level 1 there is no hundreds column, so this button gets no collider or
		// OnMouseAction.
		if(m_currentLevel > 0)
		{
			m_composeHundred.AddComponent<BoxCollider2D>();
			
			m_composeHundred.AddComponent<OnMouseAction>();
		}
		
		m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2, m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + m_composeHundred.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
		
		m_composeHundred.transform.SetParent(m_fixedParent.transform);
		
		// The hundred and thousand compose buttons start hidden. ShowFlowerButton reveals the
		// hundred button once the ones column is done.
		m_composeHundred.SetActive(false);
		
		m_composeThousand = Instantiate(m_composeThousandPrefab);
		
		m_composeThousand.name = "ComposeThousand";
		
		m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2, m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 + m_composeThousand.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
		
		m_composeThousand.transform.SetParent(m_fixedParent.transform);
		
		m_composeThousand.SetActive(false);
		
		// Only y changes here, so the x centring chosen above is kept.
		m_fixedParent.transform.position = new Vector3(m_fixedParent.transform.position.x, -0.5f, 0);
		
		m_removeParent = new GameObject("RemoveObj");
		
		// Addend petals start one eighth of a column height below the top of TransparentUp. At
		// level 1 they are laid out in rows of five, stepping oX/6 (oX/2/2/1.5) across and oY/8
		// down, so i = 7 lands in row 1, column 2. Other levels stack the petals at the column
		// centre until MoveAddendNum spreads them out.
		for(int i = 0 ; i < m_addendOne[m_currentTest] ; i++)
		{
			GameObject tempObj = Instantiate(m_petalPrefab);
			
			float tempY = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 - m_oY / 2 / 2 / 2 - tempObj.GetComponent<Renderer>().bounds.size.y / 2;
			
			float tempX = m_one.transform.Find("TransparentUp").position.x;
			
			if(m_currentLevel == 1)
			{
				tempY = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - tempObj.GetComponent<Renderer>().bounds.size.y / 2;
				
				tempX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + tempObj.GetComponent<Renderer>().bounds.size.x / 2;
			}
			
			tempObj.transform.position = new Vector3(tempX, tempY, 0);
			
			// Only the child matching this test's colour is activated, and the piece's own sprite
			// stays as the uncoloured base.
			tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			
			m_addendOneArray.Add(tempObj);
			
			tempObj.transform.SetParent(m_removeParent.transform);
			
			// The label is created on the first piece so it sits to that piece's left, and it
			// shows the whole digit.
			if(i == 0 && m_currentLevel != 1)
			{
				m_addendOneNum = Instantiate(m_textPrefab);
				
				m_addendOneNum.transform.SetParent(m_removeParent.transform);
				
				m_addendOneNum.GetComponent<TextMesh>().text = m_addendOne[m_currentTest].ToString();
				
				m_addendOneNum.transform.position = new Vector3(tempObj.transform.position.x - tempObj.GetComponent<Renderer>().bounds.size.x, tempObj.transform.position.y + tempObj.GetComponent<Renderer>().bounds.size.y / 2, 0);
			}
			
		}
		
		// Augend petals use the same scheme but start just below the middle of TransparentUp,
		// leaving the upper half to the addend.
		for(int i = 0 ; i < m_augendOne[m_currentTest] ; i++)
		{
			GameObject tempObj = Instantiate(m_petalPrefab);
			
			float tempY = m_one.transform.Find("TransparentUp").position.y - m_oY / 2 / 2 / 2 - tempObj.GetComponent<Renderer>().bounds.size.y / 2;
			
			float tempX = m_one.transform.Find("TransparentUp").position.x;
			
			if(m_currentLevel == 1)
			{
				tempY = m_one.transform.Find("TransparentUp").position.y - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - tempObj.GetComponent<Renderer>().bounds.size.y / 2;
				
				tempX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + tempObj.GetComponent<Renderer>().bounds.size.x / 2;
			}
			
			tempObj.transform.position = new Vector3(tempX, tempY, 0);
			
			tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			
			m_augendOneArray.Add(tempObj);
			
			tempObj.transform.SetParent(m_removeParent.transform);
			
			if(i == 0 && m_currentLevel != 1)
			{
				m_augendOneNum = Instantiate(m_textPrefab);
				
				m_augendOneNum.transform.SetParent(m_removeParent.transform);
				
				m_augendOneNum.GetComponent<TextMesh>().text = m_augendOne[m_currentTest].ToString();
				
				m_augendOneNum.transform.position = new Vector3(tempObj.transform.position.x - tempObj.GetComponent<Renderer>().bounds.size.x, tempObj.transform.position.y + tempObj.GetComponent<Renderer>().bounds.size.y / 2, 0);
			}
		}
		
		// Tens flowers use a three-wide grid: the first column is tX/6 + 0.15 from the left edge,
		// each further column is tX/3 - 0.15 along, and rows step tY/6 - 0.15 down. The addend
		// grid starts near the top and the augend grid near the middle.
		for(int i = 0 ; i < m_addendTen[m_currentTest] ; i++)
		{
			GameObject tempObj = Instantiate(m_flowerPrefab);
			
			float tempY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f);
			
			float tempX = m_ten.transform.Find("TransparentUp").position.x;
			
			if(m_currentLevel == 1)
			{
				tempY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
				
				tempX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
			}
			
			tempObj.transform.position = new Vector3(tempX, tempY, 0);
			
			tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			
			m_addendTenArray.Add(tempObj);
			
			tempObj.transform.SetParent(m_removeParent.transform);	
			
			if(i == 0 && m_currentLevel != 1)
			{
				m_addendTenNum = Instantiate(m_textPrefab);
				
				m_addendTenNum.transform.SetParent(m_removeParent.transform);
				
				m_addendTenNum.GetComponent<TextMesh>().text = m_addendTen[m_currentTest].ToString();
				
				m_addendTenNum.transform.position = new Vector3(tempObj.transform.position.x - tempObj.GetComponent<Renderer>().bounds.size.x / 1.5f, tempObj.transform.position.y, 0);
			}
		}
		
		for(int i = 0 ; i < m_augendTen[m_currentTest] ; i++)
		{
			GameObject tempObj = Instantiate(m_flowerPrefab);
			
			float tempY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 3 / 2 + 0.15f);
			
			float tempX = m_ten.transform.Find("TransparentUp").position.x;
			
			if(m_currentLevel == 1)
			{
				tempY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
				
				tempX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
			}
			
			tempObj.transform.position = new Vector3(tempX, tempY, 0);
			
			tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			
			m_augendTenArray.Add(tempObj);
			
			tempObj.transform.SetParent(m_removeParent.transform);	
			
			if(i == 0 && m_currentLevel != 1)
			{
				m_augendTenNum = Instantiate(m_textPrefab);
				
				m_augendTenNum.transform.SetParent(m_removeParent.transform);
				
				m_augendTenNum.GetComponent<TextMesh>().text = m_augendTen[m_currentTest].ToString();
				
				m_augendTenNum.transform.position = new Vector3(tempObj.transform.position.x - tempObj.GetComponent<Renderer>().bounds.size.x / 1.5f, tempObj.transform.position.y, 0);
			}
		}
		
		// Hundreds bundles exist only from level 1. They use the tens grid scaled to the hundreds
		// column and are lifted 0.2, and MoveAddendNum and MoveAugendNum repeat the same offset.
		if(m_currentLevel > 0)
		{
			for(int i = 0 ; i < m_addendHundred[m_currentTest] ; i++)
			{
				GameObject tempObj = Instantiate(m_flowerBindPrefab);
				
				float tempY = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f);
				
				float tempX = m_hundred.transform.Find("TransparentUp").position.x;
				
				if(m_currentLevel == 1)
				{
					tempY = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
					
					tempX = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
				}
				
				tempObj.transform.position = new Vector3(tempX, tempY + 0.2f, 0);
				
				tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				
				m_addendHundredArray.Add(tempObj);
				
				tempObj.transform.SetParent(m_removeParent.transform);	
				
				if(i == 0 && m_currentLevel != 1)
				{
					m_addendHundredNum = Instantiate(m_textPrefab);
					
					m_addendHundredNum.transform.SetParent(m_removeParent.transform);
					
					m_addendHundredNum.GetComponent<TextMesh>().text = m_addendHundred[m_currentTest].ToString();
					
					m_addendHundredNum.transform.position = new Vector3(tempObj.transform.position.x - tempObj.GetComponent<Renderer>().bounds.size.x / 1.1f, tempObj.transform.position.y - tempObj.GetComponent<Renderer>().bounds.size.y / 2, 0);
				}
			}
			
			for(int i = 0 ; i < m_augendHundred[m_currentTest] ; i++)
			{
				GameObject tempObj = Instantiate(m_flowerBindPrefab);
				
				float tempY = m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2 / 3 / 2 + 0.15f);
				
				float tempX = m_hundred.transform.Find("TransparentUp").position.x;
				
				if(m_currentLevel == 1)
				{
					tempY = m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
					
					tempX = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
				}
				
				tempObj.transform.position = new Vector3(tempX, tempY + 0.2f, 0);
				
				tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				
				m_augendHundredArray.Add(tempObj);
				
				tempObj.transform.SetParent(m_removeParent.transform);	
				
				if(i == 0 && m_currentLevel != 1)
				{
					m_augendHundredNum = Instantiate(m_textPrefab);
					
					m_augendHundredNum.transform.SetParent(m_removeParent.transform);
					
					m_augendHundredNum.GetComponent<TextMesh>().text = m_augendHundred[m_currentTest].ToString();
					
					m_augendHundredNum.transform.position = new Vector3(tempObj.transform.position.x - tempObj.GetComponent<Renderer>().bounds.size.x / 1.1f, tempObj.transform.position.y - tempObj.GetComponent<Renderer>().bounds.size.y / 2, 0);
				}
			}
		}
		
		// Resets the per-test pick state so the next pick applies to the ones column.
		m_clickNum = 0;
		
		m_clickComposeButton = false;
		
		// On tablets the confirm button stays hidden until an item is highlighted.
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
		
		p_player.transform.position = new Vector3(-9, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y,0);
	}
	
	/// <summary>
	/// Filters and routes raw mouse or touch events. During animations everything is dropped before
	/// the base handler runs. After the base handler, a blocked state also stops processing. Redo
	/// acts on press, and objects on the status bar go no further.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if(m_duringAnimation)
		{
			return;
		}
		
		base.MouseActions(sender, eventString);
		
		if(p_blocked)
		{
			return;
		}
		
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		// On tablets a pick takes two touches: the first highlights an item and shows the confirm
		// button, and the confirm press runs MouseDown on it. Compose buttons skip confirmation:
		// they highlight on down and act on up, unless the touch left the button first.
		if(ResourceManager.Instance.isTablet)
		{
			if(sender != p_iOSConfirmButton)
			{
				if(sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand)
				{
					if(eventString == "down")
					{
						// Only one compose button stays highlighted, so the previous one is
						// cleared first.
						if(m_clickObj1)
						{
							MouseExit(m_clickObj1);
						}
						
						m_clickObj1 = sender;
						
						MouseEnter(sender);
					}
					
					if(eventString == "exit" && m_clickObj1 && sender == m_clickObj1)
					{
						MouseExit(m_clickObj1);
						
						m_clickObj1 = null;
					}
					
					if(eventString == "up" && m_clickObj1)
					{
						MouseDown(m_clickObj1);
						
						m_clickObj1 = null;
					}
				}
				else if(eventString == "enter" || eventString == "down")
				{
					if(m_clickObj)
					{
						MouseExit(m_clickObj);
					}
					
					m_clickObj = sender;
					
					MouseEnter(m_clickObj);
					
					ChangeiOSConfirmButton(true);
				}
			}

			if(eventString == "down" && sender == p_iOSConfirmButton)
			{
				if(m_clickObj)
				{
					MouseDown(m_clickObj);

					m_clickObj = null;
					
					ChangeiOSConfirmButton(false);
				}
			}
		}
		else
		{
			if(eventString == "enter")
			{
				MouseEnter(sender);
			}
			
			if(eventString == "exit")
			{
				MouseExit(sender);
			}	
			
			if(eventString == "down")
			{
				MouseDown(sender);
			}	
		}
	}
	
	/// <summary>
	/// Hover preview. Compose buttons show their Enter child. For Zero and for numbered items, the
	/// tips box moves to the top-left corner of the active column's TransparentDown. For a numbered
	/// item, every item from min up to the hovered number is also coloured, so hovering 7 lights
	/// items 1 to 7.
	/// </summary>
	void MouseEnter(GameObject sender)
	{
		if(sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand)
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
		else
		{
			m_tips.SetActive(true);
			
			// m_clickNum picks the column: 0 for ones, 1 for tens, 2 for hundreds.
			if(m_clickNum == 0)
			{
				m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
			}
			
			if(m_clickNum == 1)
			{
				m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
			}
			
			if(m_clickNum == 2)
			{
				m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
			}
			
			if(sender.name == "Zero")
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
				
				m_tips.SetActive(true);
				
				m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "0";
			}
			else
			{				
				// After a compose press the first ten items are already spent on the carried ten,
				// so the preview starts at 11.
				int min = 1;
				
				if(m_clickComposeButton)
				{
					min = 11;
				}

				for(int i = min ; i <= int.Parse(sender.name) ; i++)
				{
					// Ones and tens items have a hidden colour child. Hundreds items instead have
					// their own sprite swapped for the coloured bundle sprite from the prefab.
					if(m_clickNum < 2)
					{
						sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
					}
					else
					{
						sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
						
						if(i == 10 && sender.transform.parent.Find("Nursery1"))
						{
							sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
						}
						
						if(i == 20 && sender.transform.parent.Find("Nursery2"))
						{
							sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
						}
					}
				}
				
				m_tips.SetActive(true);
				
				// While a compose press is pending, the tip leaves out the carried ten. Hovering
				// 13 shows 3, and a multiple of ten would give 0, so it shows 10 instead.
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
			}
		}
	}
	
	/// <summary>
	/// Undoes MouseEnter over the same range of items. Hundreds items get back the prefab's
	/// uncoloured bundle sprite. Nursery1 is hidden when the range starts below 10, and Nursery2
	/// when it includes any number below 20.
	/// </summary>
	void MouseExit(GameObject sender)
	{
		if(sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand || sender.name == "Zero")
		{
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
		else
		{
			int min = 1;
			
			if(m_clickComposeButton)
			{
				min = 11;
			}
			
			for(int i = min ; i <= int.Parse(sender.name) ; i++)
			{
				if(m_clickNum < 2)
				{
					sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
				}
				else
				{
					sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
					
					if(i < 10 && sender.transform.parent.Find("Nursery1"))
					{
						sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
					}
					
					if(i < 20 && sender.transform.parent.Find("Nursery2"))
					{
						sender.transform.parent.Find("Nursery2").gameObject.SetActive(false);
					}
				}
			}
			
			m_tips.SetActive(false);
		}
	}

	/// <summary>
	/// Carries out a pick or a compose press. The animation flag is set first, so no further input
	/// arrives until a callback clears it.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		m_duringAnimation = true;
		
		if(sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand || sender.name == "Zero")
		{
			// Any compose press hides its button, marks the compose as pending and closes the tips
			// box.
			if(sender.name != "Zero")
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				
				sender.SetActive(false);
				
				m_clickComposeButton = true;
				
				m_tips.SetActive(false);
			}
			
			// Hides ones items 1 to 10 and appends a new flower to m_addendTenArray at the ones
			// column's pos point. That flower is the carry, which the judges detect through the
			// list's Count. It floats up to the button before MoveComposeFloaer slides it over the
			// tens column.
			if(sender.name == "ComposeTen")
			{
				ChangeiOSConfirmButton(false);
				
				for(int i = 1 ; i <= 10 ; i++)
				{		
					m_one.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
				}
				
				m_addendTenArray.Add(Instantiate(m_flowerPrefab));
				
				m_addendTenArray[m_addendTenArray.Count - 1].transform.position = m_one.transform.Find("pos").position;
				
				m_addendTenArray[m_addendTenArray.Count - 1].transform.localScale = new Vector3(0.4f, 0.4f, 0);
				
				m_addendTenArray[m_addendTenArray.Count - 1].transform.SetParent(m_removeParent.transform);
				
				// The carried flower is coloured now only if the ones column has already been
				// judged. Otherwise ShowFlowerButton colours it after the judge.
				if(m_clickNum == 1)
				{
					m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				}
				
				// If a pick of ten or more was already judged correct, its first ten items are the
				// ones now carried. They leave the list, and only the remainder is coloured again
				// later, so a pick of 13 leaves 3.
				if(m_clickFlowerArray.Count >= 10)
				{
					for(int i = 0 ; i < 10 ; i++)
					{
						m_clickFlowerArray.Remove(m_clickFlowerArray[0]);
					}
				}

				// The oncomplete method is found by name, and the sender's name is passed so
				// MoveComposeFloaer knows which button was pressed.
				iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash("y", sender.transform.position.y, "easeType", "linear", "time", 0.5, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
			}
			
			// Same carry step one column up: tens items 1 to 10 are hidden and a new bundle starts
			// at the tens column's Down point at scale 0.6.
			if(sender.name == "ComposeHundred")
			{
				ChangeiOSConfirmButton(false);
				
				for(int i = 1 ; i <= 10 ; i++)
				{			
					m_ten.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
				}
				
				m_addendHundredArray.Add(Instantiate(m_flowerBindPrefab));
				
				m_addendHundredArray[m_addendHundredArray.Count - 1].transform.position = m_ten.transform.Find("Down").position;
				
				m_addendHundredArray[m_addendHundredArray.Count - 1].transform.localScale = new Vector3(0.6f, 0.6f, 0);
				
				m_addendHundredArray[m_addendHundredArray.Count - 1].transform.SetParent(m_removeParent.transform);
				
				if(m_clickNum == 2)
				{
					m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
				}
				
				if(m_clickFlowerArray.Count >= 10)
				{
					for(int i = 0 ; i < 10 ; i++)
					{
						m_clickFlowerArray.Remove(m_clickFlowerArray[0]);
					}
				}
				
				iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("y", sender.transform.position.y, "easeType", "linear", "time", 0.5, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));	
			}
			
			// Choosing zero moves on to the next column with nothing kept. Zero loses its collider
			// and OnMouseAction so it cannot be picked twice, and the column's whole Flower group
			// is hidden.
			if(sender.name == "Zero")
			{
				m_tips.SetActive(false);
				
				m_clickNum++;
				
				Destroy(sender.GetComponent<BoxCollider2D>());
				Destroy(sender.GetComponent<OnMouseAction>());
				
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

				// Outside level 1 the labelled animation runs first and ends in the judge. At
				// level 1 the judge runs at once.
				if(m_currentLevel != 1)
				{
					MoveAddendNum();
				}
				else
				{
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
		else
		{
			// For a numbered pick, the number is the object's name. Items above it are destroyed.
			// Items up to it lose OnMouseAction and their collider (a BoxCollider2D if present,
			// otherwise a PolygonCollider2D) and are collected, so picking 13 keeps 1 to 13 and
			// destroys 14 to 20.
			m_tips.SetActive(false);
			
			m_clickNum++;
			
			// Zero is a sibling of the Flower group, two levels above the item, and is hidden once
			// a number has been chosen.
			sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);

			// After a compose press only items 11 to 20 are considered, because items 1 to 10 were
			// hidden by the carry. Picking 13 then keeps 11, 12 and 13.
			if(m_clickComposeButton)
			{
				for(int i = 11 ; i <= 20 ; i++)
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
							Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>());
						}
						
						m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
					}
				}
			}
			else
			{
				for(int i = 1 ; i <= 20 ; i++)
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
							Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>());
						}
						
						m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
					}
				}
			}
			// The kept items are blanked so the judge's flying copies visibly fill them.
			// m_clickNum has already been incremented at this point, so <= 2 covers the ones and
			// tens columns.
			for(int i = 0 ; i < m_clickFlowerArray.Count ; i++)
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
			
			if(m_currentLevel != 1)
			{
				MoveAddendNum();
			}
			else
			{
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
	/// Rebuilds the same problem. The test stays marked not correct until a judge sets the flag
	/// again.
	/// </summary>
	void RedoCurrentTest()
	{
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		
		m_currentTestIsCorrect = false;
		
		NewTest();
	}
	
	/// <summary>
	/// Destroying the two parents removes every column, piece, label and carried object. The lists
	/// are cleared so they do not keep references to destroyed objects. m_currentTest is not
	/// changed here; Finish is what advances it.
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
		
		BuildSectionUI();
		
		// Input is re-enabled only after the new layout exists.
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Moves the middle beacon's x to one of the error objects before the base failure handling. It
	/// takes the first object's x, then the x of any later object that lies left of the object just
	/// before it. With no error objects the beacon keeps its position.
	/// </summary>
	void UpdatePlayerOnFailure()
	{
		Vector3 tempV3 = p_beaconMiddle.transform.position;
		
		for(int i = 0 ; i < m_errorFlowerArray.Count ; i++)
		{
			if(i == 0)
			{
				tempV3.x = m_errorFlowerArray[i].transform.position.x;
			}
			else
			{
				if(m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i - 1].transform.position.x)
				{
					tempV3.x = m_errorFlowerArray[i].transform.position.x; 
				}
			}
		}
		
		p_beaconMiddle.transform.position = tempV3;
		
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Reached by name once the slide-up animations end. The player returns to x = -9 on top of the
	/// walking path. On success the test index advances and progress is the fraction done, for
	/// example 3 / 7 ≈ 0.43 after the third correct test.
	/// </summary>
	void Finish()
	{
		m_duringAnimation = true;
		
		p_player.transform.position = new Vector3(-9, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);
		
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			
			float progress = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			
			UpdateStatusBarOnFailure();
		}	
	}
	
	/// <summary>
	/// Second half of the compose animation. It clears the animation flag and slides the carried
	/// object over its destination column in 0.1 s, and the hundred bundle also shrinks to 0.3.
	/// </summary>
	void MoveComposeFloaer(string str)
	{
		m_duringAnimation = false;
		
		if(str == m_composeTen.name)
		{
			iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash("x", m_ten.transform.position.x, "easeType", "linear", "time", 0.1));
			
			// If the ones column was already judged, the flow continues to ShowFlowerButton. If
			// compose came first, control returns to the player, who now picks among items 11 to
			// 20.
			if(m_clickNum == 1)
			{
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.1, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));	
			}
		}
		else if(str == m_composeHundred.name)
		{
			iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", m_hundred.transform.position.x, "easeType", "linear", "time", 0.1));
			
			iTween.ScaleTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", 0.3f, "y", 0.3f, "easeType", "linear", "time", 0.1));
			
			if(m_clickNum == 2)
			{
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.1, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}
		}
	}
	
	/// <summary>
	/// Compares pieces with the pick in the ones column. Each petal is hidden, copied and faded to
	/// 40% alpha. The expected count is 10 × carry plus the kept items, where carry is
	/// m_addendTenArray.Count minus the tens digit. Example: 7 + 6, compose first, then pick 13
	/// (items 11 to 13): expected 10 + 3 equals 13 copies, so copies 0 to 9 fill the carried
	/// flower's Pos1 to Pos10 and copies 10 to 12 land on the kept items.
	/// </summary>
	void ClickOneJudge()
	{
		// Outside level 1 this stops the label lines and removes the augend label left by
		// MoveAugendNum.
		if(m_currentLevel != 1)
		{
			m_isDrawLine = false;
			
			VectorLine.Destroy(ListLines);
			
			ListLines.Clear();
			
			if(m_augendOneNum)
			{
				Destroy(m_augendOneNum);
			}
		}
		
		for(int i = 0 ; i < m_addendOneArray.Count ; i++)
		{
			m_addendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
			
			m_moveFlowerArray.Add(Instantiate(m_addendOneArray[i]));
			
			m_addendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			
			// Indexing by i is valid because m_moveFlowerArray is empty on entry; ShowFlowerButton
			// clears it between columns.
			m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
		}
		
		for(int i = 0 ; i < m_augendOneArray.Count ; i++)
		{
			m_augendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
			
			m_moveFlowerArray.Add(Instantiate(m_augendOneArray[i]));
			
			m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			
			m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
		}
		
		// More pieces than the pick allows. Copies past the expected count have no slot and become
		// error objects, the test is marked wrong, and MoveErrorObject runs after 1 s.
		if((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
		{
			m_currentTestIsCorrect = false;
			
			m_duringAnimation = true;
			
			for(int i = 0 ; i < m_moveFlowerArray.Count ; i++)
			{
				if(i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count)
				{
					// With a carry, the first ten copies fill the carried flower's Pos slots at
					// scale 0.24 and later copies use kept item i - 10. Without a carry, copy i
					// goes to kept item i.
					if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1 && i < 10)
					{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, 
						                                                "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, 
						                                                "easeType", "linear", "time", 0.5));
						
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.24f, "y", 0.24f, "easeType", "linear", "time", 0.5));
						
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
					}
					else if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
					{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, 
						                                                "y", m_clickFlowerArray[i - 10].transform.position.y, 
						                                                "easeType", "linear", "time", 0.5));
						
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
						
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
					}
					else
					{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, 
						                                                "y", m_clickFlowerArray[i].transform.position.y, 
						                                                "easeType", "linear", "time", 0.5));
						
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
						
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
					}
				}
				else
				{
					m_errorFlowerArray.Add(m_moveFlowerArray[i]);
				}
			}
			
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
		else if((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
		{
			m_currentTestIsCorrect = false;
			
			m_duringAnimation = true;
			
			for(int i = 0 ; i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count ; i++)
			{
				if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
				{
					// With a carry but fewer than ten copies, the carried flower cannot be filled,
					// so it is marked as an error on the first pass. Copies fill kept items first,
					// leftover copies go into the carried flower and are marked as well, and kept
					// items with no copy are marked.
					if(m_moveFlowerArray.Count < 10)
					{
						if(i == 0)
						{
							m_errorFlowerArray.Add(m_addendTenArray[m_addendTenArray.Count - 1]);
						}
						
						if(i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
						{
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, 
							                                                "y", m_clickFlowerArray[i].transform.position.y, 
							                                                "easeType", "linear", "time", 0.5));
							
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
							
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
						}
						else if(i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
						{
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, 
							                                                "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, 
							                                                "easeType", "linear", "time", 0.5));
							
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.24f, "y", 0.24f, "easeType", "linear", "time", 0.5));
							
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
							
							m_errorFlowerArray.Add(m_moveFlowerArray[i]);
						}
						else if(i < m_clickFlowerArray.Count)
						{
							m_errorFlowerArray.Add(m_clickFlowerArray[i]);
						}
					}
					else if(i < m_moveFlowerArray.Count)
					{
						if(i < 10)
						{
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, 
							                                                "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, 
							                                                "easeType", "linear", "time", 0.5));
							
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.24f, "y", 0.24f, "easeType", "linear", "time", 0.5));
							
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
						}
						else
						{
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, 
							                                                "y", m_clickFlowerArray[i - 10].transform.position.y, 
							                                                "easeType", "linear", "time", 0.5));
							
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
							
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
						}
					}
					else
					{
						m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
					}
				}
				else
				{
					if(i < m_moveFlowerArray.Count)
					{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, 
						                                                "y", m_clickFlowerArray[i].transform.position.y, 
						                                                "easeType", "linear", "time", 0.5));
						
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
						
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
					}
					else
					{
						m_errorFlowerArray.Add(m_clickFlowerArray[i]);
					}
				}
			}
			
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
		else
		{
			// The counts match. Ten or more kept items means a carry is still due, so the judge
			// ends in OnIsClick and waits for a compose press. Fewer ends in ShowFlowerButton,
			// which moves to the next column.
			m_currentTestIsCorrect = true;
			
			for(int i = 0 ; i < m_moveFlowerArray.Count ; i++)
			{
				if(i < 10 && m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, 
					                                                "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
					
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.24f, "y", 0.24f, "easeType", "linear", "time", 0.5));
					
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
				}
				else if(m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, 
					                                                "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5));
					
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
					
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
				}
				else
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, 
					                                                "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5));
					
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
					
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
				}
			}
			
			if(m_clickFlowerArray.Count < 10)
			{
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}
			else
			{
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "OnIsClick", "onCompleteTarget", this.gameObject));
			}
		}
	}
	
	/// <summary>
	/// The same comparison one column up. Tens flowers, including any carried ten (the last entry
	/// in m_addendTenArray), are copied and compared with 10 × the hundreds carry plus the kept
	/// tens items. Copies going into the carried bundle use its Pos slots at scale 0.15.
	/// </summary>
	void ClickTenJudge()
	{
		if(m_currentLevel != 1)
		{
			m_isDrawLine = false;
			
			VectorLine.Destroy(ListLines);
			
			ListLines.Clear();
			
			if(m_augendTenNum)
			{
				Destroy(m_augendTenNum);
			}
		}
		
		for(int i = 0 ; i < m_addendTenArray.Count ; i++)
		{
			m_addendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
			
			m_moveFlowerArray.Add(Instantiate(m_addendTenArray[i]));
			
			m_addendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			
			m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
		}
		
		for(int i = 0 ; i < m_augendTenArray.Count ; i++)
		{
			m_augendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
			
			m_moveFlowerArray.Add(Instantiate(m_augendTenArray[i]));
			
			m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			
			m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
		}
		
		if((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
		{
			m_currentTestIsCorrect = false;
			
			m_duringAnimation = true;
			
			for(int i = 0 ; i < m_moveFlowerArray.Count ; i++)
			{
				if(i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count)
				{
					if(m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1 && i < 10)
					{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, 
						                                                "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, 
						                                                "easeType", "linear", "time", 0.5));
						
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5));
						
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).eulerAngles.z, "easeType", "linear", "time", 0.5));
					}
					else if(m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
					{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, 
						                                                "y", m_clickFlowerArray[i - 10].transform.position.y, 
						                                                "easeType", "linear", "time", 0.5));
						
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
						
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
					}
					else
					{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, 
						                                                "y", m_clickFlowerArray[i].transform.position.y, 
						                                                "easeType", "linear", "time", 0.5));
						
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
						
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
					}
				}
				else
				{
					m_errorFlowerArray.Add(m_moveFlowerArray[i]);
				}
			}
			
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
		else if((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
		{
			m_currentTestIsCorrect = false;
			
			m_duringAnimation = true;
			
			for(int i = 0 ; i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count ; i++)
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
							                                                "y", m_clickFlowerArray[i].transform.position.y, 
							                                                "easeType", "linear", "time", 0.5));
							
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
							
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
						}
						else if(i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
						{
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, 
							                                                "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, 
							                                                "easeType", "linear", "time", 0.5));
							
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5));
							
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
							
							m_errorFlowerArray.Add(m_moveFlowerArray[i]);
						}
						else if(i < m_clickFlowerArray.Count)
						{
							m_errorFlowerArray.Add(m_clickFlowerArray[i]);
						}
					}
					else if(i < m_moveFlowerArray.Count)
					{
						if(i < 10)
						{
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, 
							                                                "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, 
							                                                "easeType", "linear", "time", 0.5));
							
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5));
							
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
						}
						else
						{
							iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, 
							                                                "y", m_clickFlowerArray[i - 10].transform.position.y, 
							                                                "easeType", "linear", "time", 0.5));
							
							iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
							
							iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
						}
					}
					else
					{
						m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
					}
				}
				else
				{
					if(i < m_moveFlowerArray.Count)
					{
						iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, 
						                                                "y", m_clickFlowerArray[i].transform.position.y, 
						                                                "easeType", "linear", "time", 0.5));
						
						iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
						
						iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
					}
					else
					{
						m_errorFlowerArray.Add(m_clickFlowerArray[i]);
					}
				}
			}
			
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
		}
		else
		{
			m_currentTestIsCorrect = true;
			
			for(int i = 0 ; i < m_moveFlowerArray.Count ; i++)
			{
				if(i < 10 && m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, 
					                                                "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
					
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5));
					
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
				}
				else if(m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, 
					                                                "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5));
					
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
					
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
				}
				else
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, 
					                                                "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5));
					
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
					
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
				}
			}
			
			if(m_clickFlowerArray.Count < 10)
			{
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}
			else
			{
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "OnIsClick", "onCompleteTarget", this.gameObject));
			}
		}
	}
	
	void ClickHundredJudge()
	{
		if(m_currentLevel != 1)
		{
			m_isDrawLine = false;
			
			VectorLine.Destroy(ListLines);
			
			ListLines.Clear();
			
			if(m_augendHundredNum)
			{
				Destroy(m_augendHundredNum);
			}
		}
		
		for(int i = 0 ; i < m_addendHundredArray.Count ; i++)
		{
			m_addendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
			
			m_moveFlowerArray.Add(Instantiate(m_addendHundredArray[i]));
			
			m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			
			m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
		}
		
		for(int i = 0 ; i < m_augendHundredArray.Count ; i++)
		{
			m_augendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
			
			m_moveFlowerArray.Add(Instantiate(m_augendHundredArray[i]));
			
			m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
			
			m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
		}
		
		// In the last column no carry is counted, so bundle copies are matched one to one with the
		// kept items. Too many bundles leads to MoveMoreClick and too many kept items to
		// MoveLessClick, and both end in MoveErrorObject.
		if(m_clickFlowerArray.Count < m_moveFlowerArray.Count)
		{
			m_currentTestIsCorrect = false;
			
			m_duringAnimation = true;
			
			for(int i = 0 ; i < m_moveFlowerArray.Count ; i++)
			{
				if(i < m_clickFlowerArray.Count)
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, 
					                                                "y", m_clickFlowerArray[i].transform.position.y, 
					                                                "easeType", "linear", "time", 0.5));
					
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
					
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
				}
				else
				{
					m_errorFlowerArray.Add(m_moveFlowerArray[i]);
				}
			}
			
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveMoreClick", "onCompleteTarget", this.gameObject));
		}
		else if(m_clickFlowerArray.Count > m_moveFlowerArray.Count)
		{
			m_currentTestIsCorrect = false;
			
			m_duringAnimation = true;
			
			for(int i = 0 ; i < m_clickFlowerArray.Count ; i++)
			{
				if(i < m_moveFlowerArray.Count)
				{
					iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, 
					                                                "y", m_clickFlowerArray[i].transform.position.y, 
					                                                "easeType", "linear", "time", 0.5));
					
					iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
					
					iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
				}
				else
				{
					m_errorFlowerArray.Add(m_clickFlowerArray[i]);
				}
			}
			
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveLessClick", "onCompleteTarget", this.gameObject));
		}
		else
		{
			m_currentTestIsCorrect = true;
			
			for(int i = 0 ; i < m_moveFlowerArray.Count ; i++)
			{
				iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, 
				                                                "y", m_clickFlowerArray[i].transform.position.y, 
				                                                "easeType", "linear", "time", 0.5));
				
				iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
				
				iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
			}
			
			if(m_clickFlowerArray.Count < 10)
			{
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
			}
			else
			{
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5, "oncomplete", "OnIsClick", "onCompleteTarget", this.gameObject));
			}
		}
	}
	
	/// <summary>
	/// Ends a correct judge that still needs a compose press. Only input is re-enabled, and the
	/// copies stay on the kept items until ShowFlowerButton destroys them.
	/// </summary>
	void OnIsClick()
	{
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Destroys the copies that reached kept items (the first m_clickFlowerArray.Count of them) and
	/// shows those items as coloured bundles. The surplus copies are already in m_errorFlowerArray
	/// and stay for MoveErrorObject. Both loops read the lists before they are cleared below.
	/// </summary>
	void MoveMoreClick()
	{
		for(int i = 0 ; i < m_clickFlowerArray.Count ; i++)
		{
			Destroy(m_moveFlowerArray[i]);
		}
		
		for(int i = 0 ; i < m_clickFlowerArray.Count ; i++)
		{
			m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
		}
		
		m_moveFlowerArray.Clear();
		
		m_clickFlowerArray.Clear();
		
		iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
	}
	
	/// <summary>
	/// Destroys every copy and colours the kept items that received one. The kept items left over
	/// are the error objects.
	/// </summary>
	void MoveLessClick()
	{
		for(int i = 0 ; i < m_moveFlowerArray.Count ; i++)
		{
			Destroy(m_moveFlowerArray[i]);
		}
		
		for(int i = 0 ; i < m_moveFlowerArray.Count ; i++)
		{
			m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
		}
		
		m_moveFlowerArray.Clear();
		
		m_clickFlowerArray.Clear();
		
		iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
	}
	
	/// <summary>
	/// Outside level 1, shows where the addend digit comes from. The label turns blue and rises
	/// above the active column, the pieces move into the grid, and Update draws a line from each
	/// piece to the label. After 0.75 s (the 0.5 s moves plus a pause) MoveAugendNum runs. A column
	/// with no addend pieces goes straight on.
	/// </summary>
	void MoveAddendNum()
	{
		// Starts a fresh set of line origins for this column.
		m_startPos.Clear();

		if(m_clickNum == 1 && m_addendOneArray.Count > 0)
		{
			m_addendOneNum.GetComponent<TextMesh>().color = Color.blue;
			
			iTween.MoveTo(m_addendOneNum, iTween.Hash("x", m_one.transform.position.x, "y", m_one.transform.Find("TransparentUp").position.y + m_oY / 2 + 0.5f, "easeType", "linear", "time", 0.5));
			
			for(int i = 0 ; i < m_addendOneArray.Count ; i++)
			{
				float tempY = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_addendOneArray[i].GetComponent<Renderer>().bounds.size.y / 2;
				
				float tempX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_addendOneArray[i].GetComponent<Renderer>().bounds.size.x / 2;
				
				iTween.MoveTo(m_addendOneArray[i], iTween.Hash("x", tempX, "y", tempY, "easeType", "linear", "time", 0.5));
				
				m_startPos.Add(m_addendOneArray[i]);
			}
			
			m_endPos = m_addendOneNum;
			
			m_isDrawLine = true;
			
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.75, "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
		}
		else if(m_clickNum == 2 && m_addendTenArray.Count > 0)
		{
			m_addendTenNum.GetComponent<TextMesh>().color = Color.blue;
			
			iTween.MoveTo(m_addendTenNum, iTween.Hash("x", m_ten.transform.position.x, "y", m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5));
			
			// The bound equals the generated tens digit, so a carried flower appended by
			// ComposeTen is left out. With 3 tens and a carry, Count is 4 and the loop runs 3
			// times.
			for(int i = 0 ; i < m_addendTenArray.Count - (m_addendTenArray.Count - m_addendTen[m_currentTest]) ; i++)
			{
				float tempY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
				
				float tempX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
				
				iTween.MoveTo(m_addendTenArray[i], iTween.Hash("x", tempX, "y", tempY, "easeType", "linear", "time", 0.5));
				
				m_startPos.Add(m_addendTenArray[i]);
			}
			
			m_endPos = m_addendTenNum;
			
			m_isDrawLine = true;
			
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.75, "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
		}
		else if(m_clickNum == 3 && m_addendHundredArray.Count > 0)
		{
			m_addendHundredNum.GetComponent<TextMesh>().color = Color.blue;
			
			iTween.MoveTo(m_addendHundredNum, iTween.Hash("x", m_hundred.transform.position.x, "y", m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 + 0.5f, "easeType", "linear", "time", 0.5));
			
			for(int i = 0 ; i < m_addendHundredArray.Count - (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) ; i++)
			{
				float tempY = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
				
				float tempX = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
				
				iTween.MoveTo(m_addendHundredArray[i], iTween.Hash("x", tempX, "y", tempY + 0.2f, "easeType", "linear", "time", 0.5));
				
				m_startPos.Add(m_addendHundredArray[i]);
			}
			
			m_endPos = m_addendHundredNum;
			
			m_isDrawLine = true;
			
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.75, "oncomplete", "MoveAugendNum", "onCompleteTarget", this.gameObject));
		}
		else
		{
			MoveAugendNum();
		}
	}
	
	/// <summary>
	/// Stops the addend lines, removes the addend label, then repeats the display for the augend
	/// group with its label 0.5 above the column's middle, ending in that column's judge. With no
	/// augend pieces the judge is called directly. m_clickNum chooses the column, so it must not
	/// change between the pick and this call.
	/// </summary>
	void MoveAugendNum()
	{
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
		
		if(m_clickNum == 1 && m_augendOneArray.Count > 0)
		{
			m_augendOneNum.GetComponent<TextMesh>().color = Color.blue;
			
			iTween.MoveTo(m_augendOneNum, iTween.Hash("x", m_one.transform.position.x, "y", m_one.transform.Find("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5));
			
			for(int i = 0 ; i < m_augendOneArray.Count ; i++)
			{
				float tempY = m_one.transform.Find("TransparentUp").position.y - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_augendOneArray[i].GetComponent<Renderer>().bounds.size.y / 2;
				
				float tempX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_augendOneArray[i].GetComponent<Renderer>().bounds.size.x / 2;
				
				iTween.MoveTo(m_augendOneArray[i], iTween.Hash("x", tempX, "y", tempY, "easeType", "linear", "time", 0.5));
				
				m_startPos.Add(m_augendOneArray[i]);
			}
			
			m_endPos = m_augendOneNum;
			
			m_isDrawLine = true;
			
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.75, "oncomplete", "ClickOneJudge", "onCompleteTarget", this.gameObject));
		}
		else if(m_clickNum == 2 && m_augendTenArray.Count > 0)
		{
			m_augendTenNum.GetComponent<TextMesh>().color = Color.blue;
			
			iTween.MoveTo(m_augendTenNum, iTween.Hash("x", m_ten.transform.position.x, "y", m_ten.transform.Find("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5));
			
			for(int i = 0 ; i < m_augendTenArray.Count ; i++)
			{
				float tempY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
				
				float tempX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
				
				iTween.MoveTo(m_augendTenArray[i], iTween.Hash("x", tempX, "y", tempY, "easeType", "linear", "time", 0.5));
				
				m_startPos.Add(m_augendTenArray[i]);
			}
			
			m_endPos = m_augendTenNum;
			
			m_isDrawLine = true;
			
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.75, "oncomplete", "ClickTenJudge", "onCompleteTarget", this.gameObject));
		}
		else if(m_clickNum == 3 && m_augendHundredArray.Count > 0)
		{
			m_augendHundredNum.GetComponent<TextMesh>().color = Color.blue;
			
			iTween.MoveTo(m_augendHundredNum, iTween.Hash("x", m_hundred.transform.position.x, "y", m_hundred.transform.Find("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5));
			
			for(int i = 0 ; i < m_augendHundredArray.Count ; i++)
			{
				float tempY = m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
				
				float tempX = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
				
				iTween.MoveTo(m_augendHundredArray[i], iTween.Hash("x", tempX, "y", tempY + 0.2f, "easeType", "linear", "time", 0.5));
				
				m_startPos.Add(m_augendHundredArray[i]);
			}
			
			m_endPos = m_augendHundredNum;
			
			m_isDrawLine = true;
			
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.75, "oncomplete", "ClickHundredJudge", "onCompleteTarget", this.gameObject));
		}
		else if(m_clickNum == 1)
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
	
	/// <summary>
	/// Failure display. The columns rise to y = 3.5 and the pieces to 4 over 0.5 s, while each
	/// error object drops to -6.5 plus the walking path's height and the path rises to -5.6. Finish
	/// follows after 1 s.
	/// </summary>
	void MoveErrorObject()
	{
		m_duringAnimation = true;
		
		iTween.MoveTo(m_fixedParent, iTween.Hash("y", 3.5f, "easeType", "linear", "time", 0.5));
		
		iTween.MoveTo(m_removeParent, iTween.Hash("y", 4f, "easeType", "linear", "time", 0.5));
		
		for(int i = 0 ; i < m_errorFlowerArray.Count ; i++)
		{
			// In the ones column with fewer than three error objects, items named 1, 2, 11 or 12
			// get their centre raised by half their height, so their bottom edge rests at that
			// level instead.
			if(m_errorFlowerArray.Count < 3 && m_clickNum == 1)
			{
				if(m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")
				{
					iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_errorFlowerArray[i].GetComponent<Renderer>().bounds.size.y / 2 + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5));
				
					continue;
				}
			}
			
			iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5));
		}
		
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		
		iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5));
		
		iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
	}
	
	/// <summary>
	/// Ends a correct column. It clears the animation and compose flags, destroys the copies,
	/// recolours the kept items and empties both lists, then sets up the next step according to
	/// m_clickNum.
	/// </summary>
	void ShowFlowerButton()
	{
		m_duringAnimation = false;
		
		m_clickComposeButton = false;
		
		for(int i = 0 ; i < m_moveFlowerArray.Count ; i++)
		{
			Destroy(m_moveFlowerArray[i]);
		}
		
		for(int i = 0 ; i < m_clickFlowerArray.Count ; i++)
		{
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
		
		// Restores the starting state: the ones column is active, tens and hundreds are hidden,
		// every compose button is enabled, and only the ten button is shown.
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
			
			if(m_currentLevel < 2)
			{
				m_fixedParent.transform.position = new Vector3(-m_hX / 2 - m_tX / 2 - m_oX / 2, 0, 0);
			}
			else
			{
				m_fixedParent.transform.position = new Vector3(-m_tX / 2 - m_oX / 2, 0, 0);
			}
			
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
			if(m_addendTenArray.Count > m_addendTen[m_currentTest])
			{
				m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
			}
			
			m_composeHundred.SetActive(true);
			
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
			
			// Below level 1 there is no hundreds column, so the test ends here with the same
			// slide-up as a failure but no error objects. Finish then reads the flag the tens
			// judge set to true.
			if(m_currentLevel < 1)
			{
				m_duringAnimation = true;
				
				if(ResourceManager.Instance.isTablet)
				{
					ChangeiOSConfirmButton(false);
				}
				
				iTween.MoveTo(m_fixedParent, iTween.Hash("y", 3.5f, "easeType", "linear", "time", 0.5));
				
				iTween.MoveTo(m_removeParent, iTween.Hash("y", 4f, "easeType", "linear", "time", 0.5));
				
				iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5));
				
				iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
			}
			else
			{
				m_ten.transform.Find("Up").gameObject.SetActive(false);
				
				m_ten.transform.Find("Down").gameObject.SetActive(false);
				
				m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
				
				m_composeHundred.GetComponent<OnMouseAction>().enabled = false;
				
				m_hundred.transform.Find("Up").gameObject.SetActive(true);
				
				m_hundred.transform.Find("Down").gameObject.SetActive(true);
				
				m_hundred.transform.Find("Zero").gameObject.SetActive(true);
				
				m_hundred.transform.Find("Flower").gameObject.SetActive(true);
			}
		}
		else
		{
			m_duringAnimation = true;
			
			if(ResourceManager.Instance.isTablet)
			{
				ChangeiOSConfirmButton(false);
			}
			
			iTween.MoveTo(m_fixedParent, iTween.Hash("y", 3.5f, "easeType", "linear", "time", 0.5));
			
			iTween.MoveTo(m_removeParent, iTween.Hash("y", 4f, "easeType", "linear", "time", 0.5));
			
			iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5));
			
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
		}
	}
	
	/// <summary>
	/// Rebuilds one blue line from each start object to a point 0.3 below the label's centre. In
	/// the ones column each start point is moved by half the petal's coloured sprite size, to its
	/// upper-right corner, which reads element 0, so the list must not be empty there. Other
	/// columns start at the object's position.
	/// </summary>
	void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd)
	{
		VectorLine.Destroy(ListLines);
		
		ListLines.Clear();
		
		float offsetX = 0, offsetY = 0;
		
		if(m_clickNum == 1)
		{
			offsetX = tempStart[0].transform.Find(m_color[m_currentTest]).GetComponent<Renderer>().bounds.size.x / 2;
			
			offsetY = tempStart[0].transform.Find(m_color[m_currentTest]).GetComponent<Renderer>().bounds.size.y / 2;
		}
		
		for (int i = 0; i < tempStart.Count; i++) 
		{
			linePoints[0] = new Vector2(tempStart[i].transform.position.x + offsetX, tempStart[i].transform.position.y + offsetY);
			
			linePoints[1] = new Vector2(tempEnd.transform.position.x, tempEnd.transform.position.y - 0.3f);
			
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			
			line.SetColor(Color.blue);
			
			line.Draw();
			
			ListLines.Add(line);
		}
		
		// The first time the vector canvas is found below sorting order 7 it is switched to world
		// space with order 7, and later calls leave it unchanged.
		if(GameObject.Find("VectorCanvas"))
		{
			if(GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 7)
			{
				GameObject TempObj = GameObject.Find("VectorCanvas");
				
				TempObj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
				
				TempObj.GetComponent<Canvas>().sortingOrder = 7;
			}
		}
	}
}
