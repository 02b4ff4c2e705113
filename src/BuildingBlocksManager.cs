/*
 * Runs a building-blocks round in which a random two-digit number is shown as brown bars for the
 * tens and brown squares for the ones, and the player adds yellow bars and squares to fill the
 * hundred square on a balloon. Start loads the prefabs, rolls seven numbers and builds the scene.
 * MouseActions then takes input in steps: the player either hovers and clicks preview blocks or
 * picks two digits. Each choice starts a chain of coroutines that move the chosen yellow blocks
 * into place. Every chain ends in LastMove, which stacks all blocks in the balloon and calls
 * Finish with success only when there are 9 bars and 10 squares in total. m_duringAnimation and
 * m_controlRodo lock input while a chain runs, and NewTest destroys the scene and rebuilds it for
 * m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// m_currentLevel, read from GameController, picks the variant. Levels 0 and 2 offer miniature
/// preview squares and bars plus a zero button. Levels 1 and 3 use the TenAndOne digit picker, and
/// level 4 uses the Show picker. At levels 2, 3 and 4 the brown blocks start hidden and are
/// revealed from the AddNum label before the final stacking.
/// </summary>
public class BuildingBlocksManager : SectionManager
{
	// Prefab Object
	private Sprite m_bgPrefab;
	/// <summary>
	/// Filled by LoadAssetBundle. The choice square and choice bar prefabs also supply the block
	/// sizes in InitGameVariables, and LastMove instantiates them again as the red placeholders it
	/// shows on a wrong answer.
	/// </summary>
	private GameObject m_rightBalloonPrefab, m_bgForMenuPrefab, m_sepLinePrefab, m_plusPrefab, m_brownSquarePrefab, m_brownBarPrefab, m_yellowSquarePrefab, m_yellowBarPrefab, m_zeroButtonPrefab, m_showNumPrefab, m_choiceNumPrefab, m_tenAndOnePrefab, m_addNumPrefab, m_showPrefab, m_choiceSquarePrefab, m_choiceBarPrefab;

	// UI Object
	private GameObject m_rightBalloon, m_bgForMenu, m_sepLine, m_plus, m_zeroButton, m_parent, // GameObject
	                    m_showNum, m_choiceNum, m_tenAndOne, m_addNum, m_show, m_iosObj,
						m_brownSquare, m_brownBar, m_yellowSquare, m_yellowBar, m_choiceSquare, m_choiceBar, m_errorObj, m_iosClick; // Number Block

	/// <summary>
	/// Every brown, yellow, preview and placeholder block is parented to m_parent when it is
	/// created, so NewTest removes them by destroying that one object and then only clears these
	/// lists. m_tempList carries the chosen yellow blocks from the click handler or the digit
	/// coroutines into MoveYellowSquare and MoveYellowBar. drawBundleLines reads m_lineStartPos and
	/// m_lineEndPos every frame while m_isDrawLine is set.
	/// </summary>
	private List<GameObject> m_brownBarList = new List<GameObject>(), m_brownSquareList = new List<GameObject>(), // Brown Sprite
							m_choiceBarList = new List<GameObject>(), m_choiceSquareList = new List<GameObject>(), // Choice Bar
						    m_yellowBarList = new List<GameObject>(), m_yellowSquareList = new List<GameObject>(), // Yellow Sprite
						    m_tempList = new List<GameObject>(), m_errorList = new List<GameObject>(), // Temp and Error Sprite
						    m_numList = new List<GameObject>(), // Choice Num UI
						    m_lineStartPos = new List<GameObject>(), m_lineEndPos = new List<GameObject>(); // Line Point

	/// <summary>
	/// m_maxTest sizes the number arrays and is the divisor of the progress value. m_index counts
	/// committed steps of the preview variant: 0 while choosing squares, 1 while choosing bars, 2
	/// after both. m_numIndex counts digit picks in the picker variants, and m_para holds the first
	/// picked digit, the ones count, until the second pick supplies the tens.
	/// </summary>
	private int m_maxTest = 7, m_currentTest, m_index, m_numIndex, m_para, m_currentLevel;
	/// <summary>
	/// m_duringAnimation makes MouseActions drop every event, while m_controlRodo only blocks the
	/// redo, return, info and gold buttons. m_isDrawLine makes Update redraw the bundle lines each
	/// frame, and m_flag tells drawBundleLines to aim at the left end of a bar instead of the top
	/// of a square.
	/// </summary>
	private bool m_currentTestIsCorrect, m_duringAnimation, m_isDrawLine, m_flag, m_controlRodo;

	/// <summary>
	/// Tens count of each test's number, one entry per test, each drawn from 1 to 9 in
	/// InitGameVariables.
	/// </summary>
	private int[] m_brownBarNum;
	/// <summary>
	/// Ones count for the same tests, also 1 to 9, so every test has at least one brown square.
	/// </summary>
	private int[] m_brownSquareNum;

	/// <summary>
	/// Grid pitch for the placement formulas. Rows of squares mostly step by m_squareWidth - 0.005,
	/// so neighbours overlap slightly, and bar rows step by m_barHeight.
	/// </summary>
	private float m_squareWidth, m_barHeight, m_barWidth;

	/// <summary>
	/// Lines for the current frame only; drawBundleLines destroys them and builds new ones on every
	/// call.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	private VectorLine line;
	/// <summary>
	/// Two-point buffer that drawBundleLines refills for each line it builds.
	/// </summary>
	private Vector2[] linePoints = new Vector2[2]{ Vector2.zero, Vector2.zero };

	// ===================== Template Methods ===================== //
	void Start()
	{
		BuildCommonUI ();

		LoadAssetBundle ();

		// Must follow LoadAssetBundle, because it reads sizes from the prefabs, and must come
		// before BuildSectionUI, which uses the rolled counts.
		InitGameVariables ();

		// The first of m_maxTest tests; Finish advances this index only on success.
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update()
	{
		// Lines are neither drawn nor cleaned up while p_blocked is set.
		if(!p_blocked)
		{
			// Redrawn every frame because the line ends are blocks that iTween is moving, so the
			// fan follows them until the coroutine clears m_isDrawLine.
			if(m_isDrawLine)
				drawBundleLines(m_lineStartPos, m_lineEndPos);
			else
			{
				// Once drawing stops, the VectorCanvas object that holds the lines is destroyed so
				// no stale lines stay on screen. The lookup by name runs every frame.
				if(GameObject.Find("VectorCanvas") )
				{
					Destroy(GameObject.Find("VectorCanvas"));
				}
			}

		}
	}

	/// <summary>
	/// Only looks the prefabs up by name; nothing is instantiated until BuildSectionUI.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		// Object SDK
		{
			m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section3" );
			m_rightBalloonPrefab = p_assetBundle.LoadAsset<GameObject> ("Section7_RightBalloon");
			m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
			m_sepLinePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_SepLine");
			m_plusPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_Plus");
			// Model SDK
			m_brownBarPrefab = p_assetBundle.LoadAsset<GameObject> ("Section7_BrownBar");
			m_brownSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_BrownSquare");
			m_choiceBarPrefab = p_assetBundle.LoadAsset<GameObject> ("Section7_ChoiceBar");
			m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_ChoiceSquare");
			m_yellowBarPrefab = p_assetBundle.LoadAsset<GameObject> ("Section7_YellowBar");
			m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_YellowSquare");
			m_zeroButtonPrefab = p_assetBundle.LoadAsset<GameObject> ("ZeroButton");
			m_showNumPrefab = p_assetBundle.LoadAsset<GameObject> ("Section7_ShowNum");
			m_choiceNumPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_ChoiceNum");
			m_tenAndOnePrefab = p_assetBundle.LoadAsset<GameObject> ("Section7_TenAndOne");
			m_addNumPrefab = p_assetBundle.LoadAsset<GameObject> ("AddNum");
			m_showPrefab = p_assetBundle.LoadAsset<GameObject> ("Section7_Show");
		}
	}

	protected override void InitGameVariables()
	{
		// Read once at start; NewTest rebuilds with the same level.
		m_currentLevel = GameController.Instance.currentLevel;
		// Sizes are the prefab renderer bounds less 0.13. The bar height is taken from the
		// square's height, so a row of squares and a bar share one vertical pitch.
		m_squareWidth = m_choiceSquarePrefab.GetComponent<Renderer> ().bounds.size.x - 0.13f;
		m_barHeight = m_choiceSquarePrefab.GetComponent<Renderer> ().bounds.size.y - 0.13f;
		m_barWidth =m_choiceBarPrefab.GetComponent<Renderer> ().bounds.size.x- 0.13f;
		m_brownBarNum = new int[m_maxTest];
		m_brownSquareNum = new int[m_maxTest];
		for(int i = 0; i < m_maxTest; i++)
		{
			// Random.Range with int arguments excludes the upper bound, so both counts lie in 1 to
			// 9. Later code relies on index 0 and Count - 1 of the brown lists existing.
			m_brownBarNum[i] = Random.Range(1,10);
			m_brownSquareNum[i] = Random.Range(1,10);
		}
	}


	/// <summary>
	/// Builds the whole scene for m_currentTest from the loaded prefabs. Start and NewTest call it,
	/// and it expects the block lists to be empty, because it appends to them.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// Confirm Button
		base.ChangeiOSConfirmButton (false);
		// Background
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;
		// Player
		p_player.transform.position = new Vector3 (p_player.transform.position.x,-3.4f,0);

		m_rightBalloon = Instantiate (m_rightBalloonPrefab);
		m_rightBalloon.name = "RightBalloon";
		m_rightBalloon.transform.Find ("Line/2").GetComponent<SpriteRenderer> ().sortingOrder = 30;
		m_bgForMenu = Instantiate (m_bgForMenuPrefab);
		m_bgForMenu.name = "BgForMenu";
		m_sepLine = Instantiate (m_sepLinePrefab);
		m_sepLine.name = "SepLine";
		m_plus = Instantiate (m_plusPrefab);
		m_plus.name = "Plus";
		m_plus.transform.position = new Vector3 (-6, 0, 0);
		// The plus sign moves down at levels 2 and 3, and also right at level 4, where the AddNum
		// label sits further right.
		if (m_currentLevel == 2 || m_currentLevel == 3) 
			m_plus.transform.position = new Vector3 (-6, -0.5f, 0);
		else if (m_currentLevel == 4) 
			m_plus.transform.position = new Vector3 (-4, -0.5f, 0);
		m_zeroButton = Instantiate (m_zeroButtonPrefab);
		m_zeroButton.name = "ZeroButton";
		// Starts fully transparent, so MoveChoiceSquare can fade it in once the preview squares
		// are in place.
		m_zeroButton.GetComponent<SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
		// Only the preview variants, levels 0 and 2, use the zero button.
		if (m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4)
			m_zeroButton.SetActive (false);
		// Container for every block; destroying it in NewTest removes them all in one call.
		m_parent = new GameObject ("Parent");
		// Instantiate Brown Bar
		for(int i = 0; i < m_brownBarNum[m_currentTest];i++)
		{
			m_brownBar = Instantiate (m_brownBarPrefab);
			m_brownBar.name = "BrownBar"+i;
			// Bars stack upward from y = -4.5, one m_barHeight apart. Their sorting orders rise,
			// so each upper bar draws over the one below.
			m_brownBar.transform.position =new Vector3 (-4, i * m_barHeight -4.5f,0);
			m_brownBar.GetComponent<SpriteRenderer> ().sortingOrder = i + 1;
			m_brownBar.AddComponent<PolygonCollider2D> ();
			m_brownBar.AddComponent<OnMouseAction> ();
			m_brownBar.transform.SetParent (m_parent.transform);
			m_brownBarList.Add (m_brownBar);
			// At levels 2 to 4 the bars stay hidden until BuildBrownSquareAndBar animates the tens
			// value onto them.
			if(m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
				m_brownBar.SetActive (false);
		}
		// Instantiate Brown Square
		for(int i = 0;i < m_brownSquareNum[m_currentTest];i++)
		{
			m_brownSquare = Instantiate (m_brownSquarePrefab);
			m_brownSquare.name = "BrownSquare"+i;
			// The square row sits just above the top bar. x starts at the bar's left edge plus
			// half a square and steps by m_squareWidth - 0.005. With a bar width of 3 and a square
			// width of 0.3, the first square is at -4 - 1.5 + 0.15 = -5.35 and the second at
			// -5.055.
			m_brownSquare.transform.position = new Vector3 (-4 - 0.5f * m_barWidth + 0.5f * m_squareWidth + i * (m_squareWidth-0.005f), m_barHeight * m_brownBarList.Count -4.5f,0);
			// Orders continue above the top bar. m_brownBarList is never empty here because the
			// bar count is at least 1.
			m_brownSquare.GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList [m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + 1 + i;
			m_brownSquare.AddComponent<BoxCollider2D> ();
			m_brownSquare.AddComponent<OnMouseAction> ();
			m_brownSquare.transform.SetParent (m_parent.transform);
			m_brownSquareList.Add (m_brownSquare);
			if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
				m_brownSquare.SetActive (false);
		}
		// AddNum shows the brown number as separate Ten and One digits, followed by Equal and a
		// Last part reading 100. Num's own text renderer is turned off, so only the two digit
		// children show.
		if(m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4)
		{
			m_addNum = Instantiate (m_addNumPrefab);
			m_addNum.name = "AddNum";
			m_addNum.transform.Find ("Num").GetComponent<MeshRenderer> ().enabled = false;
			m_addNum.transform.Find ("Num").position = new Vector3 (-5, 0, 0);
			m_addNum.transform.Find ("Num").GetComponent<TextMesh> ().fontSize = 100;
			m_addNum.transform.Find ("Equal").position = new Vector3 (-4, 0, 0);
			m_addNum.transform.Find ("Last").position = new Vector3 (-3, 0, 0);
			m_addNum.transform.Find ("Last").GetComponent<TextMesh> ().fontSize = 100;
			m_addNum.transform.Find ("Last").GetComponent<TextMesh> ().text = "100";
			m_addNum.transform.Find ("Num").Find ("Ten").gameObject.SetActive (true);
			m_addNum.transform.Find ("Num").Find ("One").gameObject.SetActive (true);
			m_addNum.transform.Find ("Num").Find ("Ten").GetComponent<TextMesh> ().text = m_brownBarNum [m_currentTest].ToString ();
			m_addNum.transform.Find ("Num").Find ("One").GetComponent<TextMesh> ().text = m_brownSquareNum [m_currentTest].ToString ();
			// Level 4 moves the equation two units right, clearing space for the Show picker at x
			// = -5.
			if (m_currentLevel == 4) 
			{
				m_addNum.transform.Find ("Num").position = new Vector3 (-3, 0, 0);
				m_addNum.transform.Find ("Equal").position = new Vector3 (-2, 0, 0);
				m_addNum.transform.Find ("Last").position = new Vector3 (-1, 0, 0);
			}
			m_addNum.transform.position = new Vector3 (0, -0.5f, 0);
		}
		m_showNum = Instantiate (m_showNumPrefab);
		m_showNum.name = "ShowNum";
		// Placed right of the bars at half the stack height. MouseActions shows it only while a
		// brown block is hovered, or pressed on a tablet.
		m_showNum.transform.position =new Vector3 (-1.45f, m_brownBarList.Count * m_barHeight * 0.5f - 4.5f , 0);
		m_showNum.transform.Find ("TenNum").GetComponent<TextMesh>().text = m_brownBarNum [m_currentTest].ToString ();
		m_showNum.transform.Find ("OneNum").GetComponent<TextMesh> ().text = m_brownSquareNum [m_currentTest].ToString ();
		m_showNum.SetActive (false);
		// Instantiate Yellow
		for(int i = 0;i < 10;i ++)
		{
			// A pool of ten yellow bars and ten yellow squares is built hidden at every level; a
			// choice later uses only the first n of each list.
			m_yellowBar = Instantiate (m_yellowBarPrefab);
			m_yellowBar.name = "YellowBar" + i;
			m_yellowBar.transform.position = new Vector3 (-4,i * m_barHeight + 1.5f,0);
			// Order i*2+2 puts yellow block i one step above preview block i, which gets i*2+1, so
			// a highlighted yellow block draws over its preview.
			m_yellowBar.GetComponent<SpriteRenderer> ().sortingOrder = i * 2 + 1 + 1;
			m_yellowBar.SetActive (false);
			m_yellowBar.transform.SetParent (m_parent.transform);
			m_yellowBarList.Add (m_yellowBar);
			// At level 4 the yellow bars sit one row higher, starting at m_barHeight + 1, where
			// NumBuildSquareAndBar reveals them.
			if (m_currentLevel == 4) 
				m_yellowBar.transform.position  =new Vector3 (-4, (1 + i) * m_barHeight + 1f, 0);
			// Instantiate Yellow Square
			m_yellowSquare = Instantiate (m_yellowSquarePrefab);
			m_yellowSquare.name = "YellowSquare" + i;
			m_yellowSquare.transform.position = new Vector3 (i * m_squareWidth - 5.5f, 2, 0);
			m_yellowSquare.GetComponent<SpriteRenderer> ().sortingOrder = i * 2 + 1 + 1;
			m_yellowSquare.SetActive (false);
			m_yellowSquare.transform.SetParent (m_parent.transform);
			m_yellowSquareList.Add (m_yellowSquare);
			// At level 4 the yellow squares continue the brown row to the right at y = 1, with the
			// same step as the brown squares.
			if (m_currentLevel == 4)
				m_yellowSquare.transform.position = new Vector3 (-4 - 0.5f * m_barWidth + 0.5f * m_squareWidth + i * (m_squareWidth - 0.005f) + m_brownSquareList.Count*(m_squareWidth - 0.005f), 1, 0);
			
		}
		// Instantiate Choice 0-10
		if(m_currentLevel == 0 || m_currentLevel == 2)
		{
			// Ten miniature previews at quarter scale in the top-left corner. Their colliders and
			// OnMouseAction stay off until MoveChoiceSquare or MoveYellowSquare enlarges them over
			// the matching yellow blocks.
			for(int i = 0;i < 10;i ++)
			{
				m_choiceBar = Instantiate (m_choiceBarPrefab);
				m_choiceBar.name = "ChoiceBar"+ i;
				m_choiceBar.transform.localScale = new Vector3 (0.25f, 0.25f, 1);
				m_choiceBar.transform.position = new Vector3 ((m_squareWidth-0.005f)*0.25f*9*0.5f -7.5f,4 + i * m_barHeight*0.25f,0);
				m_choiceBar.GetComponent<SpriteRenderer> ().sortingOrder = i * 2 + 1;
				m_choiceBar.GetComponent<PolygonCollider2D> ().enabled = false;
				m_choiceBar.GetComponent<OnMouseAction> ().enabled = false;
				m_choiceBar.transform.SetParent (m_parent.transform);
				m_choiceBarList.Add (m_choiceBar);
				// Instantiate Choice Square
				m_choiceSquare = Instantiate (m_choiceSquarePrefab);
				m_choiceSquare.name = "ChoiceSquare" + i;
				m_choiceSquare.transform.localScale = new Vector3 (0.25f, 0.25f, 1);
				m_choiceSquare.transform.position = new Vector3 (i*(m_squareWidth-0.005f) * 0.25f -7.5f,5,0);
				// Each preview square sorts above its preview bar; MoveChoiceSquare resets these
				// orders after enlarging.
				m_choiceSquare.GetComponent<SpriteRenderer> ().sortingOrder = m_choiceBar.GetComponent<SpriteRenderer> ().sortingOrder + 1 + i;
				m_choiceSquare.GetComponent<BoxCollider2D> ().enabled = false;
				m_choiceSquare.GetComponent<OnMouseAction> ().enabled = false;
				m_choiceSquare.transform.SetParent (m_parent.transform);
				m_choiceSquareList.Add (m_choiceSquare);
			}
			// Square previews are enlarged first; bar previews wait until MoveYellowSquare has
			// finished the ones step.
			StartCoroutine (MoveChoiceSquare ());
		} 
		else if(m_currentLevel == 1 || m_currentLevel == 3)
		{
			// Levels 1 and 3: the digit picker starts over the One slot, because the ones digit is
			// picked first.
			m_tenAndOne = Instantiate (m_tenAndOnePrefab);
			m_tenAndOne.name = "TenAndOne";
			m_tenAndOne.transform.position = new Vector3 (-4, 1.5f, 0);
			m_choiceNum = Instantiate (m_choiceNumPrefab);
			m_choiceNum.name = "ChoiceNum";
			m_choiceNum.transform.position = m_tenAndOne.transform.Find ("One").position;;
			m_choiceNum.transform.Find ("Bottom").gameObject.SetActive (false);
			m_choiceNum.transform.Find ("Top").gameObject.SetActive (true);
			m_choiceNum.transform.Find ("Bg").gameObject.SetActive (false);
			m_choiceNum.transform.Find ("Num").gameObject.SetActive (false);
			// Child i of Top/Num is stored at index i, and MouseActions uses that index as the
			// picked digit.
			for(int i = 0;i < m_choiceNum.transform.Find ("Top").Find ("Num").childCount;i ++)
				m_numList.Add (m_choiceNum.transform.Find ("Top").Find ("Num").GetChild (i).gameObject);

		}
		else
		{
			// Level 4: the picker sits on the Show label, and its pointer is moved over Show's One
			// slot.
			m_show = Instantiate (m_showPrefab);
			m_show.name = "Show";
			m_show.transform.position =new Vector3(-5,-0.5f,0);
			m_choiceNum = Instantiate (m_choiceNumPrefab);
			m_choiceNum.name = "ChoiceNum";
			m_choiceNum.transform.position = m_show.transform.position;
			m_choiceNum.transform.Find ("Bottom").gameObject.SetActive (false);
			m_choiceNum.transform.Find ("Top").gameObject.SetActive (true);
			m_choiceNum.transform.Find ("Bg").gameObject.SetActive (false);
			m_choiceNum.transform.Find ("Num").gameObject.SetActive (false);
			m_choiceNum.transform.Find ("Top/Point").position =  new Vector3 (m_show.transform.Find ("One").position.x, m_choiceNum.transform.Find ("Top/Point").position.y , 0);
			for(int i = 0;i < m_choiceNum.transform.Find ("Top").Find ("Num").childCount;i ++)
				m_numList.Add (m_choiceNum.transform.Find ("Top").Find ("Num").GetChild (i).gameObject);
		}
	}

	/// <summary>
	/// Routes every pointer event. On desktop a choice commits on down. On a tablet a tap first
	/// previews and stores the target in m_iosClick or m_iosObj, and the commit comes from the
	/// confirm button or the next up event. The redo, preview, zero, brown hover, digit and return
	/// handlers all run in order within one call. A handler that commits therefore rewrites sender,
	/// so later handlers don't see the confirm press again.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// While a coroutine chain runs, every event is dropped, including base handling.
		if (m_duringAnimation) 
			return;
		// During a committed step the return, info and gold buttons are swallowed before the base
		// class sees them.
		if(m_controlRodo)
		{
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
				return;
		}
		// p_blocked is checked only after the base class has handled the event.
		base.MouseActions (sender, eventString);

		if (p_blocked) 
			return;

		// Click on the Redo button...
		if (sender == p_redo && eventString == "down" && m_controlRodo==false)
			RedoCurrentTest ();
		// Enter/Exit/Down Square
		for(int i = 0; i < m_choiceSquareList.Count;i++)
		{
			// Hovering preview square i, or tapping it on a tablet, shows yellow squares 0 to i
			// and labels square i with the count i + 1.
			if(sender == m_choiceSquareList[i] && eventString == "enter")
			{
				// A tablet preview is still pending from an earlier tap, so all yellow squares and
				// the zero-button highlight are cleared before the new preview shows.
				if(m_iosClick)
				{
					for(int j = 0;j < m_yellowSquareList.Count;j ++)
					{
						m_yellowSquareList [j].SetActive(false);
						m_yellowSquareList [j].transform.Find ("ShowNumBg").gameObject.SetActive (false);
					}
					m_zeroButton.transform.Find ("Button").gameObject.SetActive (false);
					m_zeroButton.transform.Find ("ShowNum").gameObject.SetActive (false);
				}
				for(int j = 0;j <= i;j ++)
					m_yellowSquareList [j].SetActive (true);
				m_yellowSquareList [i].transform.Find ("ShowNumBg").gameObject.SetActive(true);
				m_yellowSquareList [i].transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = (i + 1).ToString();
				// On a tablet the tap only previews; the choice waits in m_iosClick for the
				// confirm button.
				if(ResourceManager.Instance.isTablet)
				{
					m_iosClick = sender;
					base.ChangeiOSConfirmButton (true);
				}
			}
			// Desktop only: leaving the preview hides it again. A tablet keeps the preview until
			// another choice or the confirm.
			if(sender == m_choiceSquareList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				for(int j = 0;j <= i;j ++)
					m_yellowSquareList [j].SetActive (false);
				m_yellowSquareList [i].transform.Find ("ShowNumBg").gameObject.SetActive(false);
			}
			// Commit: a desktop click on square i, or the tablet confirm while square i is the
			// pending choice.
			if((!ResourceManager.Instance.isTablet && sender == m_choiceSquareList [i] && eventString == "down")||
				(ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" &&m_iosClick == m_choiceSquareList[i]))
			{
				if(ResourceManager.Instance.isTablet)
				{
					base.ChangeiOSConfirmButton (false);
					// Replacing sender and clearing m_iosClick keeps the zero-button handler below
					// from treating this confirm press as its own.
					sender = m_iosClick;
					m_iosClick = null;
				}
				// m_index moves from 0 to 1: the ones step is done and the bar step begins.
				m_index ++;
				// Down Down Down Down
				m_duringAnimation = true;
				// Both locks stay on until MoveYellowSquare finishes and clears them.
				m_controlRodo = true;
				// Other Square disappear
				m_yellowSquareList [i].transform.Find ("ShowNumBg").gameObject.SetActive(false);
				// All previews are hidden, and yellow squares 0 to i go into m_tempList for
				// MoveYellowSquare to move.
				for(int j = 0;j < m_choiceSquareList.Count;j ++)
				m_choiceSquareList [j].SetActive (false);
				// Ten Stairs appear
				for(int j = 0;j <= i;j ++)
					m_tempList.Add (m_yellowSquareList [j]);
				// Zero Button Hide
				m_zeroButton.SetActive (false);
				// Animation
				StartCoroutine (MoveYellowSquare ());
			}
		}
		// Enter/Exit/Down Bar
		for(int i = 0; i < m_choiceBarList.Count;i++)
		{
			// Same preview logic for bars, except that the label shows (i + 1) * 10 in a smaller
			// font, so bar index 2 reads 30.
			if(sender == m_choiceBarList[i] && eventString == "enter")
			{
				if(m_iosClick)
				{
					for(int j = 0;j < m_yellowBarList.Count;j ++)
					{
						m_yellowBarList [j].SetActive(false);
						m_yellowBarList [j].transform.Find ("ShowNumBg").gameObject.SetActive (false);
					}
					m_zeroButton.transform.Find ("Button").gameObject.SetActive (false);
					m_zeroButton.transform.Find ("ShowNum").gameObject.SetActive (false);
				}
				for(int j = 0;j <= i;j ++)
					m_yellowBarList [j].SetActive (true);
				m_yellowBarList [i].transform.Find ("ShowNumBg").gameObject.SetActive(true);
					m_yellowBarList [i].transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().text = ((i+1) * 10).ToString();
				m_yellowBarList [i].transform.Find ("ShowNumBg").Find ("Num").GetComponent<TextMesh> ().fontSize = 60;
				if(ResourceManager.Instance.isTablet)
				{
					m_iosClick = sender;
					base.ChangeiOSConfirmButton (true);
				}
			}
			if(sender == m_choiceBarList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				for(int j = 0;j <= i;j ++)
					m_yellowBarList [j].SetActive (false);
				m_yellowBarList [i].transform.Find ("ShowNumBg").gameObject.SetActive(false);
			}
			// Commit for bars: moves m_index from 1 to 2 and hands bars 0 to i to MoveYellowBar
			// through m_tempList.
			if((!ResourceManager.Instance.isTablet && sender == m_choiceBarList [i] && eventString == "down")||
				(ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down" &&m_iosClick == m_choiceBarList[i]))
			{
				if(ResourceManager.Instance.isTablet)
				{
					base.ChangeiOSConfirmButton (false);
					sender = m_iosClick;
					m_iosClick = null;
				}
				m_index ++;
				m_duringAnimation = true;
				// Down Down Down Down
				m_controlRodo = true;
				// Other Square disappear
				m_yellowBarList [i].transform.Find ("ShowNumBg").gameObject.SetActive(false);
				for(int j = 0;j < m_choiceBarList.Count;j ++)
					m_choiceBarList [j].SetActive (false);
				// Ten Stairs appear
				for(int j = 0;j <= i;j ++)
					m_tempList.Add (m_yellowBarList [j]);
				// Zero Button Hide
				m_zeroButton.SetActive (false);
				// Animation
				StartCoroutine (MoveYellowBar ());
			}
		}
		// Exit/Down Zero Button
		if(sender == m_zeroButton || sender == p_iOSConfirmButton)
		{
			// Hovering the zero button, or tapping it on a tablet, shows its Button and ShowNum
			// parts. The confirm button itself never triggers this preview.
			if(eventString == "enter" && sender !=p_iOSConfirmButton)
			{
				if(m_iosClick)
				{
					// A pending tablet preview is cleared from the list the current step uses:
					// squares while m_index is 0, bars while it is 1.
					if(m_index == 0)
					{
						for(int i = 0;i < m_yellowSquareList.Count;i ++)
						{
							m_yellowSquareList [i].SetActive(false);
							m_yellowSquareList [i].transform.Find ("ShowNumBg").gameObject.SetActive (false);
						}
					}
					else if(m_index == 1)
					{
						for(int i = 0;i < m_yellowBarList.Count;i ++)
						{
							m_yellowBarList [i].SetActive(false);
							m_yellowBarList [i].transform.Find ("ShowNumBg").gameObject.SetActive (false);
						}
					}
					m_zeroButton.transform.Find ("Button").gameObject.SetActive (false);
					m_zeroButton.transform.Find ("ShowNum").gameObject.SetActive (false);
				}
				sender.transform.Find ("Button").gameObject.SetActive (true);
				sender.transform.Find ("ShowNum").gameObject.SetActive (true);
				if(ResourceManager.Instance.isTablet)
				{
					base.ChangeiOSConfirmButton (true);
					m_iosClick  = sender;
				}
			}
			if(eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find ("Button").gameObject.SetActive (false);
				sender.transform.Find ("ShowNum").gameObject.SetActive (false);
			}
			// Commit of zero: a desktop press, or the tablet confirm while the zero button is the
			// pending choice. m_tempList is left empty, so the animation that follows moves no
			// yellow blocks.
			if((!ResourceManager.Instance.isTablet && eventString == "down")||
				(ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton&& m_iosClick == m_zeroButton))
			{
				// Down Down Down Down
				m_index ++;
				// The zero button hides itself; MoveYellowSquare shows it again for the bar step.
				m_zeroButton.SetActive (false);
				// Zero Button Hide
				m_zeroButton.transform.Find ("Button").gameObject.SetActive (false);
				m_zeroButton.transform.Find ("ShowNum").gameObject.SetActive (false);
				if(ResourceManager.Instance.isTablet)
				{
					base.ChangeiOSConfirmButton (false);
					sender = m_iosClick;
					m_iosClick = null;
				}
				// m_index 1 means zero squares were chosen and the bar step follows; m_index 2
				// means zero bars, which ends the choosing.
				if (m_index == 1) 
				{
					// Square Choice Hide
					for (int i = 0; i < m_choiceSquareList.Count; i++)
						m_choiceSquareList [i].SetActive (false);
					// Animation
					StartCoroutine (MoveYellowSquare ());
				}
				else if(m_index == 2)
				{
					// Down Down Down Down
					m_controlRodo = true;
					// Bar Choice Hide
					for (int i = 0; i < m_choiceBarList.Count; i++)
						m_choiceBarList [i].SetActive (false);
					// Animation
					StartCoroutine (MoveYellowBar());
				}
			}
		}
		// Enter/Exit/Down Brown Square/Bar
		for(int i = 0; i < m_brownSquareList.Count; i++)
		{
			// Hovering any brown block, or holding it on a tablet, shows the brown number beside
			// the stack.
			if(sender == m_brownSquareList [i]  && (eventString == "enter" || (ResourceManager.Instance.isTablet &&  eventString == "down")))
				m_showNum.SetActive (true);
			if(sender == m_brownSquareList [i] && (eventString == "exit" ||(ResourceManager.Instance.isTablet &&  eventString == "up")))
				m_showNum.SetActive (false);
		}
		for(int i = 0; i < m_brownBarList.Count; i++)
		{
			if(sender == m_brownBarList [i] && (eventString == "enter"||(ResourceManager.Instance.isTablet &&  eventString == "down")))
				m_showNum.SetActive (true);
			if(sender == m_brownBarList [i] && (eventString == "exit"||(ResourceManager.Instance.isTablet &&  eventString == "up")))
				m_showNum.SetActive (false);
		}
		// Enter/Exit/Down Choice Num
		for(int i = 0; i < m_numList.Count; i++)
		{
			// Digit buttons: on desktop they highlight on hover and commit on down. On a tablet
			// they highlight on down, store the button in m_iosObj and commit on the next up;
			// leaving the button drops that pending press.
			if(sender == m_numList [i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
				sender.transform.Find ("Enter").gameObject.SetActive (true);
			if(sender == m_numList [i] && eventString == "exit")
			{
				sender.transform.Find ("Enter").gameObject.SetActive (false);
				if(ResourceManager.Instance.isTablet &&m_iosObj == sender)
					m_iosObj = null;
			}
			if(sender == m_numList [i] && eventString == "down" && ResourceManager.Instance.isTablet)
			{
				sender.transform.Find ("Enter").gameObject.SetActive (true);
				m_iosObj = sender;
			}
			// Commit of digit i.
			if((!ResourceManager.Instance.isTablet && sender == m_numList [i] && eventString == "down") ||
				(ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj==m_numList[i]))
			{
				if(ResourceManager.Instance.isTablet)
				{
					m_iosObj = null;
					sender.transform.Find ("Enter").gameObject.SetActive (false);
				}
				m_numIndex++;
				// The first digit is the ones count. The picker moves to the tens slot, and the
				// digit is shown in the ones slot and kept in m_para.
				if(m_numIndex== 1) 
				{
					if(m_currentLevel == 1 || m_currentLevel == 3)
					{
						m_choiceNum.transform.position = m_tenAndOne.transform.Find ("Ten").position;

						m_tenAndOne.transform.Find ("One").Find ("Bg").gameObject.SetActive (true);
						m_tenAndOne.transform.Find ("One").GetComponent<SpriteRenderer> ().enabled = false;
						// i is the button's index in m_numList, which is the digit itself.
						m_tenAndOne.transform.Find ("One").Find ("Num").GetComponent<TextMesh> ().text = i.ToString ();
						m_para = i;
					}
					else if(m_currentLevel == 4)
					{
						m_choiceNum.transform.Find ("Top/Point").position =  new Vector3 (m_show.transform.Find ("Ten").position.x, m_choiceNum.transform.Find ("Top/Point").position.y , 0);
						m_show.transform.Find ("One").gameObject.SetActive (false);
						m_show.transform.Find ("OneNum").GetComponent<TextMesh> ().text = i.ToString ();
						m_para = i;
					}
				}
				else if(m_numIndex == 2)
				{
					// The second digit is the tens count. Input locks, and the animation gets
					// m_para as ones and i as tens, so picks of 3 then 6 give 3 yellow squares and
					// 6 yellow bars.
					m_duringAnimation = true;
					m_controlRodo = true;
					m_choiceNum.SetActive (false);
					if(m_currentLevel == 1 || m_currentLevel == 3)
					{
						m_tenAndOne.transform.Find ("One").Find ("Bg").gameObject.SetActive (false);
						m_tenAndOne.transform.Find ("One").Find ("One").gameObject.SetActive (false);
						m_tenAndOne.transform.Find ("Ten").Find ("Ten").gameObject.SetActive (false);
						m_tenAndOne.transform.Find ("Ten").GetComponent<SpriteRenderer> ().enabled = false;
						m_tenAndOne.transform.Find ("Ten").Find ("Num").GetComponent<TextMesh> ().text = i.ToString ();
						StartCoroutine (BuildSquareAndBar (m_para, i));
					}
					else if(m_currentLevel == 4)
					{
						m_show.transform.Find ("Ten").gameObject.SetActive (false);
						m_show.transform.Find ("TenNum").GetComponent<TextMesh> ().text = i.ToString ();
						m_show.transform.Find ("Bg").gameObject.SetActive (false);
						StartCoroutine (NumBuildSquareAndBar (m_para,i));
					}
				}
			}
		}
		// Click on the sprites
		if(m_currentLevel == 1 || m_currentLevel == 3)
		{
			// Levels 1 and 3: pressing the ones slot's background after the first pick undoes it
			// and sends the picker back to the ones slot.
			if(sender == m_tenAndOne.transform.Find ("One").Find("Bg").gameObject && eventString == "down")
			{
				m_numIndex = 0;
				m_choiceNum.transform.position = m_tenAndOne.transform.Find ("One").position;;
				m_tenAndOne.transform.Find ("One").Find ("Bg").gameObject.SetActive (false);
				m_tenAndOne.transform.Find ("One").GetComponent<SpriteRenderer> ().enabled = true;
			}
		}
		if(m_currentLevel == 4)
		{
			// Level 4: the picker's Return button undoes the first pick. It uses the same hover,
			// tablet press and commit rules as the digit buttons and does nothing before a digit
			// has been picked.
			if(sender == m_choiceNum.transform.Find ("Top/Return").gameObject )
			{
				if(eventString == "enter" && !ResourceManager.Instance.isTablet)
					sender.transform.Find ("Enter").gameObject.SetActive (true);
				if(eventString == "exit")
				{
					sender.transform.Find ("Enter").gameObject.SetActive (false);
					if(ResourceManager.Instance.isTablet && m_iosObj == sender)
						m_iosObj = null;
				}
				if(ResourceManager.Instance.isTablet && eventString == "down" && m_numIndex > 0)
				{
					sender.transform.Find ("Enter").gameObject.SetActive (true);
					m_iosObj = sender;
				}
				if((!ResourceManager.Instance.isTablet &&eventString == "down" && m_numIndex > 0) || 
					(ResourceManager.Instance.isTablet &&eventString == "up" &&  m_iosObj!= null && m_numIndex > 0))
				{
					if(ResourceManager.Instance.isTablet)
					{
						m_iosObj = null;
						sender.transform.Find ("Enter").gameObject.SetActive (false);
					}
					// The pointer goes back over the One slot, and the next pick is the ones digit
					// again.
					m_numIndex = 0;
					m_show.transform.Find ("One").gameObject.SetActive (true);
					m_choiceNum.transform.Find ("Top/Point").position =  new Vector3 (m_show.transform.Find ("One").position.x, m_choiceNum.transform.Find ("Top/Point").position.y , 0);
				}
			}
		}
	}

	// =================== Sections AuxLogics ==================== //
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		// Stops a step still animating, so it cannot reach into the rebuilt test.
		StopAllCoroutines ();
		NewTest ();
	}

	/// <summary>
	/// Destroys every object of the current test and rebuilds the scene for whatever m_currentTest
	/// holds at that moment.
	/// </summary>
	protected override void NewTest()
	{
		Destroy (m_rightBalloon);
		Destroy (m_bgForMenu);
		Destroy (m_sepLine);
		Destroy (m_plus);
		Destroy (m_zeroButton);
		// Destroying m_parent removes all brown, yellow, preview and placeholder blocks still
		// parented to it.
		Destroy (m_parent);
		// Show Num
		Destroy (m_showNum);
		Destroy (m_choiceNum);
		Destroy (m_tenAndOne);
		Destroy (m_show);
		Destroy (m_addNum);

		// The lists are cleared because the objects they referenced are gone.
		m_brownBarList.Clear ();
		m_brownSquareList.Clear ();
		m_choiceBarList.Clear ();
		m_choiceSquareList.Clear ();
		m_errorList.Clear ();
		m_tempList.Clear ();
		m_yellowBarList.Clear ();
		m_yellowSquareList.Clear ();
		m_numList.Clear ();
		// Both step counters return to the first step of their variant.
		m_index = 0;
		m_numIndex = 0;

		BuildSectionUI ();

		// Input unlocks only after the new scene exists.
		m_duringAnimation = false;
		m_controlRodo = false;
	}

	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure ();
	}

	void Finish()
	{
		// Keeps the player at sorting order 1 or higher.
		if(p_player.GetComponent<SpriteRenderer>().sortingOrder <= 0)
			p_player.GetComponent<SpriteRenderer>().sortingOrder = 1;
		if(m_currentTestIsCorrect) 
		{

			m_currentTest++;
			// Progress is the share of tests passed; after the third success it is 3 / 7, about
			// 0.43.
			float percent = (float) m_currentTest/(float) m_maxTest;

			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess (percent);
		}
		else {
			UpdatePlayerOnFailure ();
			base.UpdateStatusBarOnFailure ();
		}
	}

	IEnumerator WaitOnFailure()
	{
		// Waits one second, then reports the test as finished to the base class.
		yield return new WaitForSeconds (1f);
		base.OnTestFinished ();
	}


	/// <summary>
	/// Level 4 animation, with first as the ones digit and second as the tens digit. It keeps only
	/// the chosen yellow squares and bars and sorts them above the brown blocks. It then flies each
	/// value off the Show label onto its blocks and hands over to BuildBrownSquareAndBar.
	/// </summary>
	IEnumerator NumBuildSquareAndBar(int m_firstPara, int m_secondPara)
	{
		m_addNum.transform.Find ("Equal").gameObject.SetActive (false);
		m_addNum.transform.Find ("Last").gameObject.SetActive (false);
		// Save First Para and Destroy yellowSquareList
		for(int i = 0;i < m_firstPara;i ++)
			m_tempList.Add (m_yellowSquareList [i]);
		// The squares list is rebuilt to hold only the chosen squares, so later steps count
		// exactly the yellow squares picked.
		m_yellowSquareList.Clear ();

		for(int i = 0;i < m_tempList.Count;i ++)
		{
			// Orders continue above the last brown square.
			m_tempList [i].GetComponent<SpriteRenderer> ().sortingOrder =m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
			m_yellowSquareList.Add (m_tempList [i]);
		}
		m_tempList.Clear ();

		for(int i = 0;i < m_secondPara;i ++)
			m_tempList.Add (m_yellowBarList [i]);
		m_yellowBarList.Clear ();
		for(int i = 0;i < m_tempList.Count;i ++)
		{
			// Bars sort above the last chosen yellow square, or above the last brown square when
			// no yellow square was picked.
			if(m_yellowSquareList.Count > 0)
				m_tempList [i].GetComponent<SpriteRenderer> ().sortingOrder =m_yellowSquareList[m_yellowSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
			else
				m_tempList [i].GetComponent<SpriteRenderer> ().sortingOrder =m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
			m_yellowBarList.Add (m_tempList [i]);
		}

		yield return new WaitForSeconds (0.3f);


		// The tens label shows its value, so 6 becomes 60, while the TenNum digit is dimmed to
		// half-transparent black.
		m_show.transform.Find ("TenNum/Ten").GetComponent<TextMesh> ().text =  (m_secondPara * 10).ToString();
		m_show.transform.Find ("TenNum").GetComponent<TextMesh> ().color = new Vector4 (0, 0, 0, 0.5f);
		// The value first rises 0.5 above the label.
		iTween.MoveTo (m_show.transform.Find ("TenNum/Ten").gameObject, iTween.Hash ("y",m_show.transform.Find ("TenNum/Ten").position.y  + 0.5f,
			"time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.5f);
		// It then flies to the middle of the yellow bar stack. Level 4 bars sit at (1 + i) * h +
		// 1, whose centre for n bars is (n + 1) * h * 0.5 + 1; with n = 3 and h = 1 that is 3.
		iTween.MoveTo (m_show.transform.Find ("TenNum/Ten").gameObject, iTween.Hash ("x" , -4f,
			"y", (m_yellowBarList.Count + 1) * m_barHeight * 0.5f + 1,
			"time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.5f);
		// The label disappears as the bars it stands for appear.
		m_show.transform.Find ("TenNum/Ten").gameObject.SetActive (false);
		for(int i = 0 ;i < m_yellowBarList.Count ;i ++)
		{
			m_yellowBarList [i].SetActive (true);
		}


		m_show.transform.Find ("OneNum/One").GetComponent<TextMesh> ().text = m_firstPara.ToString();
		m_show.transform.Find ("OneNum").GetComponent<TextMesh> ().color = new Vector4 (0, 0, 0, 0.5f);
		iTween.MoveTo (m_show.transform.Find ("OneNum/One").gameObject, iTween.Hash ("y", m_show.transform.Find ("OneNum/One").position.y + 0.5f,
			"time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.5f);
		// Flies to about the centre of the chosen squares, which continue the brown row at y = 1.
		iTween.MoveTo (m_show.transform.Find ("OneNum/One").gameObject, iTween.Hash ("x",-4 - 0.5f * m_barWidth + m_firstPara * (m_squareWidth - 0.005f) * 0.5f + m_brownSquareList.Count*(m_squareWidth - 0.005f),"y", 1,
			"time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.5f);
		m_show.transform.Find ("OneNum/One").gameObject.SetActive (false);

		for(int i = 0 ;i < m_yellowSquareList.Count ;i ++)
		{
			m_yellowSquareList [i].SetActive (true);
		}
		yield return new WaitForSeconds (0.3f);
		// The whole Show label goes before the brown blocks are revealed.
		m_show.SetActive (false);

		// Build Brown Square and Brown Bar
		StartCoroutine (BuildBrownSquareAndBar());
	}

	/// <summary>
	/// Animation for levels 1 and 3, with first as the ones digit and second as the tens digit.
	/// Each digit slot of TenAndOne drops, and a fan of blue lines from the slot spreads the
	/// matching yellow blocks out. The squares then slide into the brown row, and the bars go on to
	/// MoveYellowBar.
	/// </summary>
	IEnumerator BuildSquareAndBar(int m_firstPara, int m_secondPara)
	{
		// The ones slot drops to y = 1, and the next step starts just after its 0.5 s move.
		iTween.MoveTo (m_tenAndOne.transform.Find ("One").gameObject, iTween.Hash ("y", 1,
			"time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.51f);
		// Save First Para and Destroy yellowSquareList
		for(int i = 0;i < m_firstPara;i ++)
			m_tempList.Add (m_yellowSquareList [i]);
		m_yellowSquareList.Clear ();

		for(int i = 0;i < m_tempList.Count;i ++)
		{
			m_yellowSquareList.Add (m_tempList [i]);
			m_tempList[i].SetActive (true);
			// All chosen squares appear stacked at the slot's x on y = 0, where the fan starts.
			m_tempList[i].transform.position = new Vector3 (m_tenAndOne.transform.Find ("One").position.x,0,0);
		}

		m_tempList.Clear ();
		// The start markers are empty GameObjects placed just under the slot; drawBundleLines
		// draws every line from the first one. They are destroyed once the fan ends.
		for(int i = 0;i < m_firstPara;i ++)
		{
			GameObject m_temp = new GameObject (i.ToString ());
			m_temp.transform.position = new Vector3 (m_tenAndOne.transform.Find ("One").position.x,m_tenAndOne.transform.Find ("One").position.y - 0.25f,0);
			m_lineStartPos.Add (m_temp);
		}
		for(int i = 0;i < m_firstPara;i ++)
			m_lineEndPos.Add (m_yellowSquareList [i]);
		// From here Update redraws the lines every frame while the squares spread.
		m_isDrawLine = true;

		Vector3[] m_movePos = new Vector3[m_firstPara];
		for(int i = 0;i < m_firstPara;i ++)
		{
			// Targets are centred on the slot: for first = 3, a square width of 1 and a slot x of
			// 0, they are -1, 0 and 1.
			m_movePos [i] = new Vector3 (m_tenAndOne.transform.Find ("One").position.x + i * m_squareWidth - 0.5f * m_firstPara * m_squareWidth + 0.5f * m_squareWidth,0,0);
		}
		for(int i = 0;i < m_lineEndPos.Count;i ++)
		{
			iTween.MoveTo (m_lineEndPos [i], iTween.Hash ("position", m_movePos [i],
				"time", 0.5f, "EaseType", "linear"));
		}
		// Waits slightly longer than the 0.5 s tween, so the squares have arrived before the lines
		// stop.
		yield return new WaitForSeconds (0.55f);
		m_isDrawLine = false;
		m_tenAndOne.transform.Find ("One").gameObject.SetActive (false);
		for(int i = 0;i < m_lineStartPos.Count;i ++)
			Destroy (m_lineStartPos [i]);
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		for(int i = 0;i < m_yellowSquareList.Count;i ++)
		{
			// The squares then slide to continue the brown row, using the brown squares' x formula
			// offset by the brown count.
			iTween.MoveTo (m_yellowSquareList [i], iTween.Hash ("x",-4 - 0.5f * m_barWidth + 0.5f * m_squareWidth + i * (m_squareWidth - 0.005f) + m_brownSquareList.Count*(m_squareWidth - 0.005f),
				"time", 0.5f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds (0.55f);
		// Move Second Para from Top to Bottom
		iTween.MoveTo (m_tenAndOne.transform.Find ("Ten").gameObject, iTween.Hash ("x", -6.5f,"y", 3,
			"time",0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.55f);

		// Save Second Para and m_brownBarList
		for(int i = 0;i < m_secondPara;i ++)
			m_tempList.Add (m_yellowBarList [i]);
		// The chosen bars stay in m_tempList as well as in m_yellowBarList. MoveYellowBar reads
		// them from m_tempList at the end, so that list is not cleared here.
		m_yellowBarList.Clear ();
		for(int i = 0;i < m_tempList.Count;i ++)
		{
			m_yellowBarList.Add (m_tempList [i]);
			m_tempList[i].SetActive (true);
			// The bars appear at the tens slot's height, at x = -4.
			m_tempList[i].transform.position = new Vector3 (-4,m_tenAndOne.transform.Find ("Ten").position.y,0);
		}
		for(int i = 0;i < m_secondPara;i ++)
		{
			GameObject m_temp = new GameObject (i.ToString ());
			// The markers sit 0.25 right of the tens slot.
			m_temp.transform.position = new Vector3 (m_tenAndOne.transform.Find ("Ten").position.x + 0.25f,m_tenAndOne.transform.Find ("Ten").position.y,0);
			m_lineStartPos.Add (m_temp);
		}
		for(int i = 0;i < m_secondPara;i ++)
			m_lineEndPos.Add (m_yellowBarList [i]);
		m_isDrawLine = true;
		// m_flag makes the lines end at the left edge of each bar rather than above a square.
		m_flag = true;
		Vector3[] m_movePos0 = new Vector3[m_secondPara];
		for(int i = 0;i < m_secondPara;i ++)
		{
			// Bar targets are centred on the slot's height, one m_barHeight apart, mirroring the
			// square spread.
			m_movePos0 [i] = new Vector3 (-4,m_tenAndOne.transform.Find ("Ten").position.y + i * m_barHeight - 0.5f * m_secondPara * m_barHeight + 0.5f * m_barHeight,0);
		}
		for(int i = 0;i < m_lineEndPos.Count;i ++)
		{
			iTween.MoveTo (m_lineEndPos [i], iTween.Hash ("position", m_movePos0 [i],
				"time", 0.5f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds (0.51f);
		m_isDrawLine = false;
		m_flag = false;
		m_tenAndOne.transform.Find ("Ten").gameObject.SetActive (false);
		for(int i = 0;i < m_lineStartPos.Count;i ++)
			Destroy (m_lineStartPos [i]);
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();

		// Yellow Bar From Top to Bottom
		StartCoroutine (MoveYellowBar());
	}

	/// <summary>
	/// Waits half a second, then grows the ten preview squares to full size along the yellow
	/// squares' row at (i * m_squareWidth - 5.5, 2). Each preview then lines up with the yellow
	/// square it reveals.
	/// </summary>
	IEnumerator MoveChoiceSquare()
	{
		yield return new WaitForSeconds (0.5f);
		for(int i = 0;i < m_choiceSquareList.Count;i ++)
		{
			iTween.MoveTo (m_choiceSquareList [i], iTween.Hash ("x", i * m_squareWidth  - 5.5f, "y", 2f,
				"time", 0.5f, "EaseType", "linear"));
			iTween.ScaleTo (m_choiceSquareList [i], iTween.Hash ("x", 1, "y", 1,
				"time", 0.5f, "EaseType", "linear"));
		}
		// The wait is skipped if there are no previews.
		if(m_choiceSquareList.Count > 0)
			yield return new WaitForSeconds (0.5f);
		for(int i = 0;i < m_choiceSquareList.Count;i ++)
		{
			// Order i*2+1 keeps each preview just under yellow square i, whose order is i*2+2.
			m_choiceSquareList [i].GetComponent<SpriteRenderer> ().sortingOrder = i * 2 + 1;
			// The previews become clickable only now.
			m_choiceSquareList [i].GetComponent<BoxCollider2D> ().enabled = true;
			m_choiceSquareList [i].GetComponent<OnMouseAction> ().enabled = true;
		}
		// The zero button goes 0.8 left of the first preview and fades in from the alpha 0 set in
		// BuildSectionUI.
		m_zeroButton.transform.position = new Vector3 (m_choiceSquareList[0].transform.position.x - 0.8f ,m_choiceSquareList[0].transform.position.y,0);
		iTween.ColorTo (m_zeroButton, iTween.Hash ("a", 1,
			"time", 0.5f, "EaseType", "linear"));
	}

	/// <summary>
	/// Ones step of the preview variant. m_tempList holds the chosen yellow squares, or nothing
	/// after the zero button.
	/// </summary>
	IEnumerator MoveYellowSquare()
	{
		yield return new WaitForSeconds (0.5f);
		// The squares list is replaced by just the chosen squares, which LastMove later counts.
		m_yellowSquareList.Clear ();
		for(int i = 0;i < m_tempList.Count;i ++)
		{
			m_yellowSquareList.Add (m_tempList [i]);
			m_tempList [i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
			// Each square slides along to continue the brown row at its current height; the next
			// loop then drops them all to y = 0.
			iTween.MoveTo (m_tempList [i], iTween.Hash ("x", -4 - 0.5f * m_barWidth + 0.5f * m_squareWidth + i * (m_squareWidth - 0.005f) + m_brownSquareList.Count*(m_squareWidth - 0.005f),
				"time", 0.5f, "EaseType", "linear"));
		}
		if(m_tempList.Count > 0)
			yield return new WaitForSeconds (0.55f);
		// Move Down
		for(int i = 0;i < m_tempList.Count;i ++)
		{
			iTween.MoveTo (m_tempList [i], iTween.Hash ("y", 0,
				"time", 0.5f, "EaseType", "linear"));
		}
		if(m_tempList.Count > 0)
			yield return new WaitForSeconds (0.55f);
		// Input unlocks between the two steps, so the bar choice can be made.
		m_duringAnimation = false;
		m_controlRodo = false;
		// Cleared so the bar choice starts with an empty list.
		m_tempList.Clear ();
		for(int i = 0;i < m_choiceBarList.Count;i ++)
		{
			// The bar previews grow into the yellow bars' start positions, x = -4 and y = i *
			// m_barHeight + 1.5.
			iTween.MoveTo (m_choiceBarList [i], iTween.Hash ("x", -4, "y", i * m_barHeight + 1.5f,
				"time", 0.5f, "EaseType", "linear"));
			iTween.ScaleTo (m_choiceBarList [i], iTween.Hash ("x", 1, "y", 1,
				"time", 0.5f, "EaseType", "linear"));
		}
		if(m_choiceBarList.Count > 0)
			yield return new WaitForSeconds (0.5f);
		for(int i = 0;i < m_choiceBarList.Count;i ++)
		{
			// Same orders and input as for the squares: each preview sits just under yellow bar i,
			// then becomes clickable.
			m_choiceBarList [i].GetComponent<SpriteRenderer> ().sortingOrder = i * 2 + 1;
			m_choiceBarList [i].GetComponent<PolygonCollider2D> ().enabled= true;
			m_choiceBarList [i].GetComponent<OnMouseAction> ().enabled = true;
		}
		// Zero Button Show
		m_zeroButton.SetActive (true);
		// Reset to transparent, placed 0.8 below the first bar preview and faded in for the bar
		// step.
		m_zeroButton.GetComponent<SpriteRenderer> ().material.color = new Vector4 (1, 1, 1, 0);
		m_zeroButton.transform.position = new Vector3 (m_choiceBarList [0].transform.position.x,m_choiceBarList[0].transform.position.y - 0.8f,0);
		iTween.ColorTo (m_zeroButton, iTween.Hash ("a", 1,
			"time", 0.5f, "EaseType", "linear"));

	}

	/// <summary>
	/// Moves the chosen bars from m_tempList into a column starting at y = m_barHeight. It then
	/// either runs the fade that leads to LastMove (levels 0 and 1) or first reveals the brown
	/// number (levels 2 to 4).
	/// </summary>
	IEnumerator MoveYellowBar()
	{
		yield return new WaitForSeconds (0.5f);
		m_yellowBarList.Clear ();
		for(int i = 0;i < m_tempList.Count;i ++)
		{
			m_yellowBarList.Add (m_tempList [i]);
			// Bars sort above the last yellow square when there is one; otherwise they keep their
			// orders from BuildSectionUI.
			if(m_yellowSquareList.Count > 0)
				m_yellowBarList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowSquareList[m_yellowSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
			iTween.MoveTo (m_tempList [i], iTween.Hash ("y",0f + (1+i) * m_barHeight,
				"time", 0.5f, "EaseType", "linear"));
		}
		if(m_tempList.Count > 0)
			yield return new WaitForSeconds (0.51f);
		// Fading the plus names LastMove as the method iTween calls on this object when the fade
		// ends; the separator line fades alongside.
		if(m_currentLevel==0 || m_currentLevel==1)
		{
			iTween.ColorTo (m_plus, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "LastMove", "oncompletetarget", this.gameObject));
			iTween.ColorTo (m_sepLine, iTween.Hash ("a", 0, "time", 0.5f));
		}
		else if(m_currentLevel==2 || m_currentLevel==3 || m_currentLevel==4)
		{
			StartCoroutine (BuildBrownSquareAndBar ());
		}
	}

	/// <summary>
	/// Reveals the hidden brown number. The AddNum tens digit becomes its value and flies to the
	/// middle of the brown bars, then the ones digit flies to the middle of the brown squares. Each
	/// set appears as its label vanishes.
	/// </summary>
	IEnumerator BuildBrownSquareAndBar()
	{
		// Hide Equal and Last
		if(m_currentLevel==2 || m_currentLevel == 3)
		{
			// Level 4 already hid these parts in NumBuildSquareAndBar.
			m_addNum.transform.Find ("Equal").gameObject.SetActive (false);
			m_addNum.transform.Find ("Last").gameObject.SetActive (false);
			yield return new WaitForSeconds (0.3f);
		}
		// The tens digit shows its value, so 4 becomes 40, while the Ten digit is dimmed to half
		// alpha.
		m_addNum.transform.Find ("Num/Ten/Ten").GetComponent<TextMesh> ().text = (m_brownBarNum [m_currentTest] * 10).ToString();
		m_addNum.transform.Find ("Num/Ten").GetComponent<TextMesh> ().color = new Vector4 (0, 0, 0, 0.5f);
		iTween.MoveTo (m_addNum.transform.Find ("Num/Ten/Ten").gameObject, iTween.Hash ("y", m_addNum.transform.Find ("Num/Ten/Ten").position.y  - 0.5f,
			"time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.5f);
		// Target y is the middle of the bar stack. The bottom bar is at -4.5, so the middle is
		// (top - bottom) * 0.5 - 4.5; for four bars of height 1 that is 1.5 - 4.5 = -3.
		iTween.MoveTo (m_addNum.transform.Find ("Num/Ten/Ten").gameObject, iTween.Hash ("x" , m_brownBarList[0].transform.position.x,
			"y", (m_brownBarList [m_brownBarList.Count - 1].transform.position.y  -  m_brownBarList [0].transform.position.y)* 0.5f - 4.5f,
			"time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.5f);
		m_addNum.transform.Find ("Num/Ten/Ten").gameObject.SetActive (false);
		for(int i = 0 ;i < m_brownBarList.Count ;i ++)
		{
			m_brownBarList [i].SetActive (true);
		}

		m_addNum.transform.Find ("Num/One/One").GetComponent<TextMesh> ().text = m_brownSquareNum [m_currentTest].ToString();
		m_addNum.transform.Find ("Num/One").GetComponent<TextMesh> ().color = new Vector4 (0, 0, 0, 0.5f);
		iTween.MoveTo (m_addNum.transform.Find ("Num/One/One").gameObject, iTween.Hash ("y", m_addNum.transform.Find ("Num/One/One").position.y - 0.5f,
			"time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.5f);
		// x is the midpoint between the first and last brown square, and y is their row.
		iTween.MoveTo (m_addNum.transform.Find ("Num/One/One").gameObject, iTween.Hash ("x",(m_brownSquareList[m_brownSquareList.Count - 1].transform.position.x - m_brownSquareList[0].transform.position.x)* 0.5f + m_brownSquareList[0].transform.position.x,"y",m_brownSquareList[0].transform.position.y,
			"time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds (0.5f);
		m_addNum.transform.Find ("Num/One/One").gameObject.SetActive (false);
		for(int i = 0 ;i < m_brownSquareList.Count ;i ++)
		{
			m_brownSquareList [i].SetActive (true);
		}
		yield return new WaitForSeconds (0.3f);
		// The equation is hidden, then the plus fade calls LastMove.
		m_addNum.SetActive (false);
		iTween.ColorTo (m_plus, iTween.Hash ("a", 0, "time", 0.5f, "oncomplete", "LastMove", "oncompletetarget", this.gameObject));
		iTween.ColorTo (m_sepLine, iTween.Hash ("a", 0, "time", 0.5f));
	}

	/// <summary>
	/// Stacks all blocks into the balloon's HundredSquare, starting from its Pos point, and judges
	/// the answer. The bar total decides the first branch: exactly 9, more than 9, or fewer. Only 9
	/// bars with exactly 10 squares is a success, after which the blocks ride up with the balloon.
	/// Every other case shows the surplus falling away or red placeholders in the gaps, and
	/// finishes as a failure.
	/// </summary>
	IEnumerator LastMove()
	{
		// HundredSquare is drawn at order 25, and the balloon's number is hidden before the blocks
		// arrive.
		m_rightBalloon.transform.Find ("HundredSquare").GetComponent<SpriteRenderer> ().sortingOrder = 25;
		m_rightBalloon.transform.Find ("Num").gameObject.SetActive (false);
		for(int i = 0;i < m_brownBarList.Count;i ++)
		{
			// Brown bars stack upward from Pos, one m_barHeight each.
			iTween.MoveTo (m_brownBarList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.x, "y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + i * m_barHeight,
				"time", 1f, "EaseType", "linear"));
		}
		if(m_brownBarList.Count > 0)
			yield return new WaitForSeconds (1.05f);
		// Nine bars leave the tenth row free for the squares.
		if(m_brownBarList.Count + m_yellowBarList.Count == 9)
		{
			for(int i = 0;i < m_yellowBarList.Count;i ++)
			{
				// Yellow bars continue the stack above the brown ones and sort above the top brown
				// bar.
				m_yellowBarList [i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
				iTween.MoveTo (m_yellowBarList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.x, "y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + ( i + m_brownBarList.Count) * m_barHeight,
					"time", 1f, "EaseType", "linear"));
			}
			if(m_yellowBarList.Count > 0)
				yield return new WaitForSeconds (1.05f);
			if(m_yellowSquareList.Count + m_brownSquareList.Count == 10)
			{
				// All yellow squares first drop to the brown row's height, brownCount *
				// m_barHeight - 4.5, so both rows move up together.
				for(int i = 0;i < m_yellowSquareList.Count;i ++)
					iTween.MoveTo (m_yellowSquareList [i], iTween.Hash ("y", m_brownBarList.Count * m_barHeight-4.5f,
						"time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.55f);
				for(int i = 0;i < m_brownSquareList.Count;i ++)
				{
					if(m_yellowBarList.Count > 0)
						m_brownSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_brownBarList.Count > 0)
						m_brownSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					// Brown squares fill the square row from the left edge of the bar stack; the
					// row sits on top of all the bars.
					iTween.MoveTo (m_brownSquareList [i], iTween.Hash ("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth +  i * (m_squareWidth - 0.005f) ,"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight,
						"time", 1f, "EaseType", "linear"));
				}
				for(int i = 0;i < m_yellowSquareList.Count;i ++)
				{
					if(m_brownSquareList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_yellowBarList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_brownBarList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					// Yellow squares follow the brown ones in the same row.
					iTween.MoveTo (m_yellowSquareList [i], iTween.Hash ("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth +  i * (m_squareWidth - 0.005f) + m_brownSquareList.Count*(m_squareWidth - 0.005f) ,"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count+m_yellowBarList.Count) * m_barHeight,
						"time", 1f, "EaseType", "linear"));
				}
				yield return new WaitForSeconds (1.05f);
				// Attach the blocks to the balloon
				for(int i = 0;i < m_brownBarList.Count;i ++)
					m_brownBarList [i].transform.SetParent (m_rightBalloon.transform);
				for(int i = 0;i < m_yellowBarList.Count;i ++)
					m_yellowBarList [i].transform.SetParent (m_rightBalloon.transform);
				for(int i = 0;i < m_brownSquareList.Count;i ++)
					m_brownSquareList [i].transform.SetParent (m_rightBalloon.transform);
				for(int i = 0;i < m_yellowSquareList.Count;i ++)
					m_yellowSquareList [i].transform.SetParent (m_rightBalloon.transform);
				// The balloon carries the parented blocks up to y = 15 over 2 s; the result is
				// reported after 0.5 s, while it is still rising.
				iTween.MoveTo (m_rightBalloon, iTween.Hash ("y",15, "time" ,2f ,"EaseType", "linear"));
				yield return new WaitForSeconds (0.5f);
				m_currentTestIsCorrect = true;
				Finish ();
			}
			else if(m_yellowSquareList.Count + m_brownSquareList.Count >10)
			{
				// Too many squares: the first (total - 10) brown squares are left out.
				for(int i = 0;i < m_yellowSquareList.Count;i ++)
					iTween.MoveTo (m_yellowSquareList [i], iTween.Hash ("y", m_brownBarList.Count * m_barHeight-4.5f,
						"time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.55f);
				// With 7 brown and 5 yellow squares the surplus is 2. Brown squares 2 to 6 take
				// slots 0 to 4, the yellow ones take slots 5 to 9, and brown squares 0 and 1 then
				// drop to y = -4.75.
				for(int i = m_yellowSquareList.Count + m_brownSquareList.Count - 10;i < m_brownSquareList.Count;i ++)
				{
					if(m_yellowBarList.Count > 0)
						m_brownSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_brownBarList.Count > 0)
						m_brownSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					iTween.MoveTo (m_brownSquareList [i], iTween.Hash ("x",m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + (i - (m_yellowSquareList.Count + m_brownSquareList.Count - 10))* (m_squareWidth - 0.005f) ,"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight,
						"time", 1f, "EaseType", "linear"));
				}
				for(int i = 0;i < m_yellowSquareList.Count;i ++)
				{
					if(m_brownSquareList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_yellowBarList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_brownBarList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					// Yellow squares are right-aligned, starting at slot 10 - yellowCount.
					iTween.MoveTo (m_yellowSquareList [i], iTween.Hash ("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth +  i * (m_squareWidth - 0.005f) + (10- m_yellowSquareList.Count)*m_squareWidth ,"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count+m_yellowBarList.Count) * m_barHeight,
						"time", 1f, "EaseType", "linear"));
				}
				yield return new WaitForSeconds (1.05f);
				for(int i = 0;i < m_yellowSquareList.Count + m_brownSquareList.Count - 10;i ++)
					iTween.MoveTo (m_brownSquareList [i], iTween.Hash ("y", -4.75f,
						"time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.55f);
				m_currentTestIsCorrect = false; 
				// The middle beacon moves to the first brown square's x.
				p_beaconMiddle.transform.position = new Vector3 (m_brownSquareList[0].transform.position.x,0,0);
				Finish ();
			}
			else
			{
				// Too few squares: all squares go in, then the empty slots are filled.
				for(int i = 0;i < m_yellowSquareList.Count;i ++)
					iTween.MoveTo (m_yellowSquareList [i], iTween.Hash ("y", m_brownBarList.Count * m_barHeight-4.5f,
						"time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.55f);
				for(int i = 0;i < m_brownSquareList.Count;i ++)
				{
					if(m_yellowBarList.Count > 0)
						m_brownSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_brownBarList.Count > 0)
						m_brownSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					iTween.MoveTo (m_brownSquareList [i], iTween.Hash ("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + i * (m_squareWidth - 0.005f) ,"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight,
						"time", 1f, "EaseType", "linear"));
				}
				for(int i = 0;i < m_yellowSquareList.Count;i ++)
				{
					if(m_brownSquareList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_yellowBarList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_brownBarList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					iTween.MoveTo (m_yellowSquareList [i], iTween.Hash ("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth +  i * (m_squareWidth - 0.005f) + m_brownSquareList.Count*(m_squareWidth - 0.005f) ,"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count+m_yellowBarList.Count) * m_barHeight,
						"time", 1f, "EaseType", "linear"));
				}
				yield return new WaitForSeconds (1.05f);
				// One placeholder per empty slot, after the last yellow square; 3 brown and 4
				// yellow squares leave slots 7, 8 and 9.
				for(int i = 0;i< 10 -(m_brownSquareList.Count + m_yellowSquareList.Count);i ++)
				{
					m_errorObj = Instantiate (m_choiceSquarePrefab);
					m_errorObj.name = i.ToString();
					m_errorObj.transform.position = new Vector3 (m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + i * (m_squareWidth - 0.005f)+ (m_brownSquareList.Count + m_yellowSquareList.Count)*(m_squareWidth - 0.005f),m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight,0);
					// Placeholders sort above the last yellow square when there are both yellow
					// bars and yellow squares, and otherwise above the last brown square.
					if(m_yellowBarList.Count > 0 && m_yellowSquareList.Count > 0)
						m_errorObj.GetComponent<SpriteRenderer> ().sortingOrder = m_yellowSquareList[m_yellowSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_brownBarList.Count > 0)
						m_errorObj.GetComponent<SpriteRenderer> ().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					m_errorObj.transform.SetParent (m_parent.transform);
					m_errorList.Add (m_errorObj);
				}
				yield return new WaitForSeconds (0.3f);
				// The placeholders flash red, white, red at 0.3 s intervals and stay red.
				for(int i = 0;i< m_errorList.Count;i ++)
					m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.red;
				yield return new WaitForSeconds (0.3f);
				for(int i = 0;i< m_errorList.Count;i ++)
					m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.white;
				yield return new WaitForSeconds (0.3f);
				for(int i = 0;i< m_errorList.Count;i ++)
					m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.red;
				m_currentTestIsCorrect = false; 
				// The beacon goes to the first square slot of the row.
				p_beaconMiddle.transform.position = new Vector3 (m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth,0,0);
				Finish ();
			}
		}
		else if(m_brownBarList.Count + m_yellowBarList.Count > 9)
		{
			// Too many bars: the first (total - 10) yellow bars are left out, and the rest fill
			// the stack to ten rows. With 6 brown and 5 yellow bars the surplus is 1, and yellow
			// bars 1 to 4 take rows 6 to 9.
			for(int i = m_yellowBarList.Count + m_brownBarList.Count - 10;i < m_yellowBarList.Count;i ++)
			{
				m_yellowBarList [i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
				iTween.MoveTo (m_yellowBarList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.x, "y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + ( i - (m_yellowBarList.Count + m_brownBarList.Count - 10) + m_brownBarList.Count) * m_barHeight,
					"time", 1f, "EaseType", "linear"));
			}
			if(m_yellowBarList.Count > 0)
				yield return new WaitForSeconds (1.05f);
			// With all ten rows filled by bars, every square, brown and yellow, drops to y =
			// -4.75.
			for(int i = 0;i < m_brownSquareList.Count;i ++)
				iTween.MoveTo (m_brownSquareList [i], iTween.Hash ("y", -4.75f,
					"time", 0.5f, "EaseType", "linear"));
			for(int i = 0;i < m_yellowSquareList.Count;i ++)
				iTween.MoveTo (m_yellowSquareList [i], iTween.Hash ("y", -4.75f,
					"time", 0.5f, "EaseType", "linear"));
			// The left-out yellow bars drop into a small stack starting one row above -4.75.
			for(int i = 0;i < m_yellowBarList.Count + m_brownBarList.Count - 10;i ++)
				iTween.MoveTo (m_yellowBarList [i], iTween.Hash ("y", -4.75f + (i+1) * m_barHeight,
					"time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds (0.55f);
			m_currentTestIsCorrect = false; 
			// This branch fails whatever the square count.
			p_beaconMiddle.transform.position = new Vector3 (m_brownSquareList[0].transform.position.x,0,0);
			Finish ();
		}
		else
		{
			// Fewer than 9 bars: all yellow bars go in, leaving more than one row free above them.
			for(int i = 0;i < m_yellowBarList.Count;i ++)
			{
				m_yellowBarList [i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
				iTween.MoveTo (m_yellowBarList [i], iTween.Hash ("x", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.x, "y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (i + m_brownBarList.Count) * m_barHeight,
					"time", 1f, "EaseType", "linear"));
			}
			if(m_yellowBarList.Count > 0)
				yield return new WaitForSeconds (1.05f);
			// The square row is complete, but the bars are short.
			if(m_yellowSquareList.Count + m_brownSquareList.Count == 10)
			{
				for(int i = 0;i < m_yellowSquareList.Count;i ++)
					iTween.MoveTo (m_yellowSquareList [i], iTween.Hash ("y", m_brownBarList.Count * m_barHeight-4.5f,
						"time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.55f);
				for(int i = 0;i < m_brownSquareList.Count;i ++)
				{
					if(m_yellowBarList.Count > 0)
						m_brownSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_brownBarList.Count > 0)
						m_brownSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					iTween.MoveTo (m_brownSquareList [i], iTween.Hash ("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + i * (m_squareWidth - 0.005f) ,"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight,
						"time", 1f, "EaseType", "linear"));
				}
				for(int i = 0;i < m_yellowSquareList.Count;i ++)
				{
					if(m_brownSquareList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_yellowBarList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_brownBarList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					iTween.MoveTo (m_yellowSquareList [i], iTween.Hash ("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + i * (m_squareWidth - 0.005f) + m_brownSquareList.Count*(m_squareWidth - 0.005f) ,"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count +m_yellowBarList.Count)* m_barHeight,
						"time", 1f, "EaseType", "linear"));
				}
				yield return new WaitForSeconds (1.05f);
				// Red bar placeholders fill the rows above the square row. With 7 bars the square
				// row is row 7, and 10 - (7 + 1) = 2 placeholder bars fill rows 8 and 9.
				for(int i = 0;i< 10 -(m_brownBarList.Count + m_yellowBarList.Count + 1);i ++)
				{
					m_errorObj = Instantiate (m_choiceBarPrefab);
					m_errorObj.name = "Error" + i.ToString();
					// Each placeholder bar sorts above the last yellow square.
					m_errorObj.GetComponent<SpriteRenderer> ().sortingOrder = m_yellowSquareList[m_yellowSquareList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 1  + i;
					m_errorObj.transform.position = new Vector3 (m_brownBarList[0].transform.position.x,m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count + 1 + i) * m_barHeight,0);
					m_errorObj.transform.SetParent (m_parent.transform);
					m_errorList.Add (m_errorObj);
				}
				yield return new WaitForSeconds (0.3f);
				for(int i = 0;i< m_errorList.Count;i ++)
					m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.red;
				yield return new WaitForSeconds (0.3f);
				for(int i = 0;i< m_errorList.Count;i ++)
					m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.white;
				yield return new WaitForSeconds (0.3f);
				for(int i = 0;i< m_errorList.Count;i ++)
					m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.red;
				m_currentTestIsCorrect = false; 
				// The player is raised to order 30 when placeholders are shown.
				p_player.GetComponent<SpriteRenderer> ().sortingOrder = 30;
				p_beaconMiddle.transform.position = new Vector3 (m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth,0,0);
				Finish ();
			}

			else if(m_yellowSquareList.Count + m_brownSquareList.Count > 10)
			{
				for(int i = 0;i < m_yellowSquareList.Count;i ++)
					iTween.MoveTo (m_yellowSquareList [i], iTween.Hash ("y", m_brownBarList.Count * m_barHeight-4.5f,
						"time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.55f);
				// Same surplus handling as in the nine-bar case, followed by the missing bars.
				for(int i = m_yellowSquareList.Count + m_brownSquareList.Count - 10;i < m_brownSquareList.Count;i ++)
				{
					if(m_yellowBarList.Count > 0)
						m_brownSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_brownBarList.Count > 0)
						m_brownSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					iTween.MoveTo (m_brownSquareList [i], iTween.Hash ("x",m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + (i - (m_yellowSquareList.Count + m_brownSquareList.Count - 10))* (m_squareWidth - 0.005f) ,"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight,
						"time", 1f, "EaseType", "linear"));
				}
				for(int i = 0;i < m_yellowSquareList.Count;i ++)
				{
					if(m_brownSquareList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_yellowBarList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_brownBarList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					iTween.MoveTo (m_yellowSquareList [i], iTween.Hash ("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + i * (m_squareWidth - 0.005f) + (10 - m_yellowSquareList.Count)*m_squareWidth ,"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count+m_yellowBarList.Count) * m_barHeight,
						"time", 1f, "EaseType", "linear"));
				}
				yield return new WaitForSeconds (1.05f);
				for(int i = 0;i < m_yellowSquareList.Count + m_brownSquareList.Count - 10;i ++)
					iTween.MoveTo (m_brownSquareList [i], iTween.Hash ("y", -4.75f,
						"time", 0.5f, "EaseType", "linear"));
				// Placeholder bars go above the square row, as in the complete-row case.
				for(int i = 0;i< 10 - (m_brownBarList.Count + m_yellowBarList.Count + 1);i ++)
				{
					m_errorObj = Instantiate (m_choiceBarPrefab);
					m_errorObj.name = "Error" + i.ToString();
					m_errorObj.GetComponent<SpriteRenderer> ().sortingOrder = m_yellowSquareList[m_yellowSquareList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 1  + i;
					m_errorObj.transform.position = new Vector3 (m_brownBarList[0].transform.position.x,m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count + 1 + i) * m_barHeight,0);
					m_errorObj.transform.SetParent (m_parent.transform);
					m_errorList.Add (m_errorObj);
				}
				yield return new WaitForSeconds (0.3f);
				for(int i = 0;i< m_errorList.Count;i ++)
					m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.red;
				yield return new WaitForSeconds (0.3f);
				for(int i = 0;i< m_errorList.Count;i ++)
					m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.white;
				yield return new WaitForSeconds (0.3f);
				for(int i = 0;i< m_errorList.Count;i ++)
					m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.red;
				// An extra pause after the flash before finishing.
				yield return new WaitForSeconds (0.55f);
				m_currentTestIsCorrect = false; 
				p_player.GetComponent<SpriteRenderer> ().sortingOrder = 30;
				p_beaconMiddle.transform.position = new Vector3 (m_brownSquareList[0].transform.position.x,0,0);
				Finish ();
			}
			else
			{
				for(int i = 0;i < m_yellowSquareList.Count;i ++)
					iTween.MoveTo (m_yellowSquareList [i], iTween.Hash ("y", m_brownBarList.Count * m_barHeight-4.5f,
						"time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds (0.55f);
				for(int i = 0;i < m_brownSquareList.Count;i ++)
				{
					if(m_yellowBarList.Count > 0)
						m_brownSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_brownBarList.Count > 0)
						m_brownSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					iTween.MoveTo (m_brownSquareList [i], iTween.Hash ("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + i * (m_squareWidth - 0.005f) ,"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight,
						"time", 1f, "EaseType", "linear"));
				}
				for(int i = 0;i < m_yellowSquareList.Count;i ++)
				{
					if(m_brownSquareList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_yellowBarList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_yellowBarList[m_yellowBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_brownBarList.Count > 0)
						m_yellowSquareList[i].GetComponent<SpriteRenderer> ().sortingOrder = m_brownBarList[m_brownBarList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					iTween.MoveTo (m_yellowSquareList [i], iTween.Hash ("x", m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + i * (m_squareWidth - 0.005f) + m_brownSquareList.Count*(m_squareWidth - 0.005f) ,"y", m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count+m_yellowBarList.Count) * m_barHeight,
						"time", 1f, "EaseType", "linear"));
				}
				yield return new WaitForSeconds (1.05f);
				// Both gaps: placeholder squares fill the rest of the row, then placeholder bars
				// fill the rows above.
				for(int i = 0;i< 10 -(m_brownSquareList.Count + m_yellowSquareList.Count);i ++)
				{
					m_errorObj = Instantiate (m_choiceSquarePrefab);
					m_errorObj.name = i.ToString();
					m_errorObj.transform.position = new Vector3 (m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth + i * (m_squareWidth - 0.005f)+ (m_brownSquareList.Count + m_yellowSquareList.Count)*(m_squareWidth - 0.005f),m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count) * m_barHeight,0);
					if(m_yellowBarList.Count > 0 && m_yellowSquareList.Count > 0)
						m_errorObj.GetComponent<SpriteRenderer> ().sortingOrder = m_yellowSquareList[m_yellowSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					else if(m_brownBarList.Count > 0)
						m_errorObj.GetComponent<SpriteRenderer> ().sortingOrder = m_brownSquareList[m_brownSquareList.Count - 1].GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
					m_errorObj.transform.SetParent (m_parent.transform);
					m_errorList.Add (m_errorObj);
				}
				for(int i = 0;i< 10 -(m_brownBarList.Count + m_yellowBarList.Count + 1);i ++)
				{
					m_errorObj = Instantiate (m_choiceBarPrefab);
					m_errorObj.name = "Error" + i.ToString();
					// Each placeholder bar sorts one above the previous placeholder, starting from
					// the last placeholder square. At least one placeholder square exists, because
					// the square total is under 10.
					m_errorObj.GetComponent<SpriteRenderer> ().sortingOrder = m_errorList[m_errorList.Count-1].GetComponent<SpriteRenderer> ().sortingOrder + 1;
					m_errorObj.transform.position = new Vector3 (m_brownBarList[0].transform.position.x,m_rightBalloon.transform.Find ("HundredSquare").Find ("Pos").position.y + (m_brownBarList.Count + m_yellowBarList.Count + 1 + i) * m_barHeight,0);
					m_errorObj.transform.SetParent (m_parent.transform);
					m_errorList.Add (m_errorObj);
				}
				yield return new WaitForSeconds (0.3f);
				for(int i = 0;i< m_errorList.Count;i ++)
					m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.red;
				yield return new WaitForSeconds (0.3f);
				for(int i = 0;i< m_errorList.Count;i ++)
					m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.white;
				yield return new WaitForSeconds (0.3f);
				for(int i = 0;i< m_errorList.Count;i ++)
					m_errorList [i].GetComponent<SpriteRenderer> ().color = Color.red;
				m_currentTestIsCorrect = false; 
				p_player.GetComponent<SpriteRenderer> ().sortingOrder = 30;
				p_beaconMiddle.transform.position = new Vector3 (m_brownBarList[0].transform.position.x - 0.5f * m_barWidth + 0.5f * m_squareWidth,0,0);
				Finish ();
			}
		}
	}

	// ========================  Draw Bundle Lines ======================== //
	private void drawBundleLines (List<GameObject> tempStart, List<GameObject> tempEnd)
	{
		// The previous frame's lines are destroyed and rebuilt, so the fan tracks blocks still
		// moving under iTween.
		Vectrosity.VectorLine.Destroy(this.ListLines);
		this.ListLines.Clear ();
		for (int i= 0; i < tempEnd.Count; i++)
		{
			// Every line starts at the first start marker; BuildSquareAndBar places all markers at
			// one position.
			this.linePoints[0] = new Vector2 (tempStart[0].transform.position.x,tempStart[0].transform.position.y);
			// A bar line ends at the middle of the bar's left edge, half a yellow bar's width left
			// of its centre. A square line ends half of m_barHeight above the square's centre.
			if(m_flag)
				this.linePoints[1] = new Vector2 (tempEnd[i].transform.position.x - 0.5f * m_yellowBarPrefab.GetComponent<Renderer>().bounds.size.x, tempEnd[i].transform.position.y);
			else
				this.linePoints[1] = new Vector2 (tempEnd[i].transform.position.x, tempEnd[i].transform.position.y + 0.5f * m_barHeight);
			// Each line is 0.05 wide, has no material and is coloured blue.
			this.line = new VectorLine ("Line", linePoints, (Material)null, 0.05f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(this.line);
		}
		// The VectorCanvas is switched to world space at sorting order 20. Once its order is 20
		// the check fails, so this runs once per canvas; Update deletes the canvas when drawing
		// stops.
		if(GameObject.Find ("VectorCanvas") && GameObject.Find ("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
		{ 
			var m_tempCanvas = GameObject.Find ("VectorCanvas");
			m_tempCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			m_tempCanvas.GetComponent<Canvas> ().sortingOrder = 20;
		}
	}

}
