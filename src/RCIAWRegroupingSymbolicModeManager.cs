/*
 * Runs a seven-problem column-addition exercise: the player types each digit of a sum, and each
 * column is then checked with counted petals, flowers and flower bundles. Start loads the assets,
 * rolls all seven problems for the current level and builds the board for the current one.
 * MouseActions collects pad picks and, once a column has its digit (and its carry, for ones and
 * tens), starts that column's coroutine. Each coroutine shows both operands as objects joined to
 * their numerals by lines, counts them into an answer and compares it with the picks. A right
 * column re-arms the pads for the next one, and a right hundreds column marks the test correct. A
 * wrong digit goes through MoveErrorObject, and both outcomes end in a timed Finish that reports
 * success or failure to the base class.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Relies on SectionManager for p_assetBundle, p_player, the menu buttons, p_blocked, the beacon
/// and the success and failure hooks. Finish is reached only through iTween's oncomplete by its
/// string name, so renaming it silently stops tests from ending.
/// </summary>
public class RCIAWRegroupingSymbolicModeManager : SectionManager
{
	/// <summary>
	/// Shared across tests: created once in BuildSectionUI and only moved afterwards. It slides up
	/// to -5.6 when a test ends and is put back at -7.5 when the board is rebuilt.
	/// </summary>
	GameObject m_walkingPath;
	GameObject m_backGround;
	GameObject m_hollowNum;
	/// <summary>
	/// The sum board for the current test. Every column digit, number pad, carry box, highlight and
	/// blue copy is looked up by child name under it, so renaming children in its prefab breaks
	/// these lookups.
	/// </summary>
	GameObject m_SymbolicAdd;
	GameObject m_longSepLine;
	GameObject m_petal;
	GameObject m_flower;
	GameObject m_moreFlowers;
	/// <summary>
	/// Holders for the ones, tens and hundreds counting objects; each column coroutine creates its
	/// own, and NewTest destroys all three together with anything still under them.
	/// </summary>
	GameObject m_oneParent, m_tenParent, m_hundredParent;
	/// <summary>
	/// Digit display built by each column coroutine. Its One and Ten children hold children named
	/// by digit value, and the one matching the count is switched on to show it.
	/// </summary>
	GameObject m_answer;
	GameObject m_bgForMenu;
	/// <summary>
	/// Wrong answer digits of the current test. MoveErrorObject drops them onto the path and
	/// UpdatePlayerOnFailure moves the beacon to their x. They are children of m_answer, so NewTest
	/// only clears this list after destroying m_answer.
	/// </summary>
	List<GameObject> m_errorFlowerArray = new List<GameObject>();

	/// <summary>
	/// Ones-column petals, addend then augend. OneAnimation empties both at its end and relies on
	/// that, because it pairs m_lineStartPos[i] with m_petalList[i] by index.
	/// </summary>
	List<GameObject> m_petalList = new List<GameObject>();
	List<GameObject> m_petalAugList = new List<GameObject>();
	/// <summary>
	/// Tens-column flowers; the addend list also holds one extra flower per carried unit, placed
	/// after the addend's own.
	/// </summary>
	List<GameObject> m_flowerList = new List<GameObject>();
	List<GameObject> m_flowerAugList = new List<GameObject>();
	/// <summary>
	/// Hundreds-column bundles; like the tens lists, the addend list ends with the carried bundles.
	/// </summary>
	List<GameObject> m_moreFlowersList = new List<GameObject>();
	List<GameObject> m_moreFlowersAugList = new List<GameObject>();

	GameObject m_walkingPathPrefab;
	GameObject m_backGroundPrefab;
	GameObject m_SymbolicAddPrefab;
	GameObject m_longSepLinePrefab;
	GameObject m_petalPrefab;
	GameObject m_flowerPrefab;
	GameObject m_moreFlowersPrefab;
	GameObject m_answerPrefab;
	GameObject m_bgForMenuPrefab;
	Sprite m_bgPrefab;

	/// <summary>
	/// Index of the problem on the board, 0 to m_maxTest - 1; it advances only in Finish after a
	/// correct test and is used to read every per-test array.
	/// </summary>
	int m_currentTest;
	/// <summary>
	/// Number of problems in a session; it sizes every per-test array and is the denominator of the
	/// progress value.
	/// </summary>
	int m_maxTest = 7;
	/// <summary>
	/// Read by Finish to choose the success or failure route. It is set true only when the hundreds
	/// column checks out, and reset by MoveErrorObject and RedoCurrentTest.
	/// </summary>
	bool m_currentTestIsCorrect;
	bool m_duringAnimation;
	int m_currentLevel;
	/// <summary>
	/// Problem digits by test index, filled once by InitGameVariables so a redo shows the same
	/// numbers. A hundreds augend of 0 is shown as a blank by BuildSectionUI.
	/// </summary>
	int[] m_oneAugend ;
	int[] m_oneAddend ;
	int[] m_tenAugend ;
	int[] m_tenAddend ;
	int[] m_hundredAugend ;
	int[] m_hundredAddend ;
	/// <summary>
	/// Colour name per test. It is used as the name of the child to switch on under each petal,
	/// flower and bundle.
	/// </summary>
	string[] m_color;
	/// <summary>
	/// While true, Update redraws one line per index of m_lineStartPos and m_lineEndPos every
	/// frame; while false it removes the line canvas.
	/// </summary>
	bool m_isDrawLine;
	/// <summary>
	/// Number of picks from the lower pad in this test: 1 fills the ones digit, 2 the tens and 3
	/// the hundreds.
	/// </summary>
	int m_indexDown;
	/// <summary>
	/// Number of picks from the upper pad: 1 fills the carry into tens, 2 the carry into hundreds.
	/// </summary>
	int m_indexUp;
	/// <summary>
	/// Latest lower and upper pad picks, passed to the column coroutine as the values to check.
	/// </summary>
	int m_answerDown;
	int m_answerUp;
	/// <summary>
	/// Carry digits picked by the player. In this class the lower pad is shown again only after a
	/// column checks out, so TenAnimation and HundredAnimation read carries that matched the
	/// computed count.
	/// </summary>
	int m_oneCarryNum;
	int m_tenCarryNum;
	/// <summary>
	/// True while a column coroutine runs. It blocks the redo, return, info and gold buttons, and
	/// it is cleared when a column is confirmed or a new test is built.
	/// </summary>
	bool m_controlRodo;
	/// <summary>
	/// On tablets, the pad key pressed down. A pick is committed on release only while this is
	/// still set, and leaving that key clears it.
	/// </summary>
	GameObject m_iosObj;

	/// <summary>
	/// Parallel lists for the connecting lines: entry i of each forms one line, so they must keep
	/// the same count. Start entries are temporary Point objects that the coroutines tween and
	/// later destroy.
	/// </summary>
	List<GameObject> m_lineStartPos = new List<GameObject>();
	List<GameObject> m_lineEndPos = new List<GameObject>();

	/// <summary>
	/// Lines drawn in the previous frame; drawBundleLines destroys and rebuilds them on each call.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Reused two-point buffer for building each line.
	/// </summary>
	Vector2[] linePoints = new Vector2[]{ Vector2.zero,Vector2.zero};
	VectorLine line;

	// Use this for initialization
	void Start ()
	{
		// Order matters: the assets must be loaded before InitGameVariables uses the background
		// and menu prefabs, and the problem arrays must exist before BuildSectionUI reads the
		// digits of test 0.
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	// Update is called once per frame.
	void Update ()
	{
		// While the base class has the section blocked, lines are neither redrawn nor cleared.
		if(!p_blocked)
		{
			if(m_isDrawLine)
			{
				// Rebuilt every frame so each line follows its Point object while iTween moves it.
				drawBundleLines(m_lineStartPos,m_lineEndPos);
			}
			else
			{
				// VectorCanvas holds the drawn lines; removing it once drawing stops clears
				// whatever the last frame left on screen.
				if(GameObject.Find("VectorCanvas"))
				{
					Destroy(GameObject.Find("VectorCanvas"));
				}
			}
		}
	}

	protected override void LoadAssetBundle()
	{
		// Assets are fetched by name from the inherited bundle, so these names must match the
		// bundle's assets exactly.
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
		m_backGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BackGround");
		m_SymbolicAddPrefab = p_assetBundle.LoadAsset<GameObject>("SymbolicNumAdd");
		m_longSepLinePrefab = p_assetBundle.LoadAsset<GameObject>("Line");
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("SubPetal");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
		m_moreFlowersPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
		m_answerPrefab = p_assetBundle.LoadAsset<GameObject>("AddAnswerNum");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
		m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("BG");
	}

	protected void LoadFont()
	{
		Font myFont = ResourceManager.Instance.defaultChineseFont;
	}

	/// <summary>
	/// Rolls all seven problems up front and sets this section's scene backdrop. With int
	/// arguments, Random.Range excludes its upper bound, so Range(1,10) gives 1 to 9 and Range(1,5)
	/// gives 1 to 4.
	/// </summary>
	protected override void InitGameVariables()
	{
		// Puts this section's sprite on the scene object named Background and adds the menu
		// backdrop.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;
		m_bgForMenu = Instantiate(m_bgForMenuPrefab);
		m_currentLevel = GameController.Instance.currentLevel;
		m_oneAugend = new int[m_maxTest] ;
		m_oneAddend = new int[m_maxTest] ;
		m_tenAugend = new int[m_maxTest] ;
		m_tenAddend = new int[m_maxTest] ;
		m_hundredAugend = new int[m_maxTest];
		m_hundredAddend = new int[m_maxTest];
		m_color = new string[m_maxTest];

		for(int i = 0 ; i  < m_maxTest ; i++)
		{
			// Level 0: ones addend 1-9, ones augend 1-4, tens addend 1-9, tens augend 1-4,
			// hundreds addend 1-4 and no hundreds augend.
			if(m_currentLevel == 0)
			{
				m_oneAddend[i] = UnityEngine.Random.Range(1,10);
				m_oneAugend[i] = UnityEngine.Random.Range(1,5);

				m_tenAddend[i] = UnityEngine.Random.Range(1,10);
				m_tenAugend[i] = UnityEngine.Random.Range(1,5);

				m_hundredAddend[i] = UnityEngine.Random.Range(1,5);
				m_hundredAugend[i] = 0;
			}
			else if(m_currentLevel == 1)
			{
				// Level 1: the ones and tens addends may be 0, the augends run 1-9, and the
				// hundreds augend is still 0.
				m_oneAddend[i] = UnityEngine.Random.Range(0,10);
				m_oneAugend[i] = UnityEngine.Random.Range(1,10);

				m_tenAddend[i] = UnityEngine.Random.Range(0,10);
				m_tenAugend[i] = UnityEngine.Random.Range(1,10);

				// Rerolls until the two lower addend digits are not both zero, drawing the tens
				// digit from 0-5 on retries; for example 0 and 0 might become 4 and 2.
				while(m_oneAddend[i] + m_tenAddend[i] ==0)
				{
					m_oneAddend[i] = UnityEngine.Random.Range(0,10);
					m_tenAddend[i] = UnityEngine.Random.Range(0,6);
				}
				m_hundredAddend[i] = UnityEngine.Random.Range(1,5);
				m_hundredAugend[i] = 0;
			}
			else
			{
				// Any other level uses the level 1 ranges and also gives the hundreds augend a
				// digit from 1 to 4.
				m_oneAddend[i] = UnityEngine.Random.Range(0,10);
				m_oneAugend[i] = UnityEngine.Random.Range(1,10);

				m_tenAddend[i] = UnityEngine.Random.Range(0,10);
				m_tenAugend[i] = UnityEngine.Random.Range(1,10);

				while(m_oneAddend[i] + m_tenAddend[i] ==0)
				{
					m_oneAddend[i] = UnityEngine.Random.Range(0,10);
					m_tenAddend[i] = UnityEngine.Random.Range(0,6);
				}

				m_hundredAddend[i] = UnityEngine.Random.Range(1,5);
				m_hundredAugend[i] = UnityEngine.Random.Range(1,5);
			}

			// Range(0,5) returns 0 to 4, choosing one of five colour names for this test.
			switch(UnityEngine.Random.Range(0,5))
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
	}

	/// <summary>
	/// Builds the board for m_currentTest. It runs at Start and from NewTest after the previous
	/// test's objects are gone.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// The path survives between tests; on a rebuild only its height is reset, which undoes the
		// -5.6 move made when a test ended.
		if(!m_walkingPath)
		{
			m_walkingPath = Instantiate(m_walkingPathPrefab);
		}
		else
		{
			m_walkingPath.transform.position = new Vector3(0f, -7.5f, 0f);
		}
		p_player.transform.localScale = new Vector3(0.7f,0.7f,1f);
		// Stands the player on the path: y is the path's position plus its rendered height. For
		// example, a path at -7.5 with height 1.5 gives -6.
		p_player.transform.position = new Vector3(p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y ,0f);

		m_backGround = Instantiate(m_backGroundPrefab);
		m_backGround.name = "BackGround";

		m_SymbolicAdd = Instantiate(m_SymbolicAddPrefab);
		m_SymbolicAdd.name = "SymbolicAdd";

		m_SymbolicAdd.transform.Find("OneAugend").GetComponent<TextMesh>().text = m_oneAugend[m_currentTest].ToString();
		m_SymbolicAdd.transform.Find("OneAddend").GetComponent<TextMesh>().text = m_oneAddend[m_currentTest].ToString();
		m_SymbolicAdd.transform.Find("TenAugend").GetComponent<TextMesh>().text = m_tenAugend[m_currentTest].ToString();
		m_SymbolicAdd.transform.Find("TenAddend").GetComponent<TextMesh>().text = m_tenAddend[m_currentTest].ToString();
		m_SymbolicAdd.transform.Find("HundredAugend").GetComponent<TextMesh>().text = m_hundredAugend[m_currentTest].ToString();
		m_SymbolicAdd.transform.Find("HundredAddend").GetComponent<TextMesh>().text = m_hundredAddend[m_currentTest].ToString();

		// A hundreds augend of 0 is drawn blank. The coroutines turn an empty operand back into 0
		// before parsing it.
		if(m_hundredAugend[m_currentTest] == 0)
		{
			m_SymbolicAdd.transform.Find("HundredAugend").GetComponent<TextMesh>().text = String.Empty;
		}

		// The tens augend is blanked only when both it and the hundreds augend are 0.
		if(m_hundredAugend[m_currentTest] == 0 && m_tenAugend[m_currentTest] == 0)
		{
			m_SymbolicAdd.transform.Find("TenAugend").GetComponent<TextMesh>().text = String.Empty;
		}

		// Each build makes a new instance, so this 0.8 drop applies once to the prefab's placement
		// and does not add up across tests.
		m_SymbolicAdd.transform.position = new Vector3(m_SymbolicAdd.transform.position.x, m_SymbolicAdd.transform.position.y - 0.8f, 0f);

		m_longSepLine = Instantiate(m_longSepLinePrefab);
		m_longSepLine.name = "Line";
		// The separator under the operands is stretched to 2.4 and placed at y -2.3. The counting
		// rows are later lined up at fixed distances below this y.
		m_longSepLine.transform.localScale = new Vector3(2.4f,1f,1f);
		m_longSepLine.transform.position = new Vector3(2.85f,-2.3f,0f);
	}

	/// <summary>
	/// Handles menu buttons and the two number pads. A lower-pad pick fills the next column's digit
	/// and an upper-pad pick fills the next carry. When a column has what it needs, the matching
	/// coroutine starts.
	/// </summary>
	protected override void MouseActions( GameObject sender, String eventString )
	{
		if(m_duringAnimation)
		{
			return;
		}
		// While a column animates, the return, info and gold buttons are dropped before the base
		// class sees them.
		if(m_controlRodo)
		{
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}

		// The base handler runs first and may set p_blocked, in which case nothing below reacts.
		base.MouseActions(sender,eventString);

		if(p_blocked)
		{
			return;
		}
		// Redo acts on press and is ignored during a column animation.
		if(sender == p_redo && eventString == "down" && !m_controlRodo)
		{
			RedoCurrentTest();
		}

		// Pad keys are the children of ShowNumDown (answer digits) and ShowNumUp (carry digits).
		if(sender.transform.parent == m_SymbolicAdd.transform.Find("ShowNumDown")|| sender.transform.parent == m_SymbolicAdd.transform.Find("ShowNumUp"))
		{
			// Each key is named by its digit, so a key named anything other than a number makes
			// int.Parse throw.
			int value = int.Parse(sender.name);

			// With a mouse, hovering lights the key's bg child. Tablets have no hover, so a press
			// lights the key and remembers it in m_iosObj.
			if(eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("bg").gameObject.SetActive(true);
			}

			if(eventString == "exit")
			{
				sender.transform.Find("bg").gameObject.SetActive(false);
				if(ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}

			if(ResourceManager.Instance.isTablet && eventString == "down")
			{
				sender.transform.Find("bg").gameObject.SetActive(true);
				m_iosObj = sender;
			}

			// A pick commits on mouse press, or on tablet release while a pressed key is
			// remembered. For example, a finger that presses 7, slides off and releases commits
			// nothing, because exit cleared m_iosObj.
			if((!ResourceManager.Instance.isTablet && eventString == "down") ||
			   (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
			{
				sender.transform.Find("bg").gameObject.SetActive(false);
				// Lower pad: the pick count chooses the column. The pad hides, the dashed outline
				// is dropped, and the hollow digit named by the value is shown in that column's
				// box.
				if(sender.transform.parent == m_SymbolicAdd.transform.Find("ShowNumDown"))
				{
					m_indexDown++;
					m_answerDown = value;
					if(m_indexDown == 1)
					{
						m_SymbolicAdd.transform.Find("ShowNumDown").gameObject.SetActive(false);
						m_SymbolicAdd.transform.Find("OneBlueBg").GetComponent<SpriteRenderer>().enabled = false;
						m_SymbolicAdd.transform.Find("OneBlueBg").Find("line").gameObject.SetActive(false);
						m_SymbolicAdd.transform.Find("OneBlueBg").Find("SolidLine").gameObject.SetActive(true);
						m_SymbolicAdd.transform.Find("OneBlueBg").Find("HollowNum").Find("LessTen").Find(value.ToString()).gameObject.SetActive(true);
					}
					else if(m_indexDown == 2)
					{
						m_SymbolicAdd.transform.Find("ShowNumDown").gameObject.SetActive(false);
						m_SymbolicAdd.transform.Find("Ten").Find("TenBlueBg").GetComponent<SpriteRenderer>().enabled = false;
						m_SymbolicAdd.transform.Find("Ten").Find("TenBlueBg").Find("line").gameObject.SetActive(false);
						m_SymbolicAdd.transform.Find("Ten").Find("TenBlueBg").Find("SolidLine").gameObject.SetActive(true);
						m_SymbolicAdd.transform.Find("Ten").Find("TenBlueBg").Find("HollowNum").Find("LessTen").Find(value.ToString()).gameObject.SetActive(true);
					}
					else if(m_indexDown == 3)
					{
						m_SymbolicAdd.transform.Find("ShowNumDown").gameObject.SetActive(false);
						m_SymbolicAdd.transform.Find("Hundred").Find("HundredBlueBg").GetComponent<SpriteRenderer>().enabled = false;
						m_SymbolicAdd.transform.Find("Hundred").Find("HundredBlueBg").Find("line").gameObject.SetActive(false);
						// Unlike the ones and tens boxes, the hundreds box turns on no solid
						// outline.
						m_SymbolicAdd.transform.Find("Hundred").Find("HundredBlueBg").Find("HollowNum").Find("LessTen").Find(value.ToString()).gameObject.SetActive(true);
					}
				}

				// Upper pad: the first pick is the carry into tens and the second the carry into
				// hundreds. Each is also kept in a carry field for the next column's coroutine.
				if(sender.transform.parent == m_SymbolicAdd.transform.Find("ShowNumUp"))
				{
					m_indexUp++;
					m_answerUp = value;
					if(m_indexUp == 1)
					{
						m_SymbolicAdd.transform.Find("ShowNumUp").gameObject.SetActive(false);
						m_SymbolicAdd.transform.Find("InputBoxCarryOne").Find("DottedLine").gameObject.SetActive(false);
						m_SymbolicAdd.transform.Find("InputBoxCarryOne").Find("TextBox").gameObject.SetActive(false);
						m_SymbolicAdd.transform.Find("InputBoxCarryOne").Find("Box").gameObject.SetActive(true);
						m_SymbolicAdd.transform.Find("InputBoxCarryOne").Find("HollowNum").Find("LessTen").Find(value.ToString()).gameObject.SetActive(true);
						m_oneCarryNum = value;
					}
					else if(m_indexUp == 2)
					{
						m_SymbolicAdd.transform.Find("ShowNumUp").gameObject.SetActive(false);
						m_SymbolicAdd.transform.Find("InputBoxCarryTen").Find("DottedLine").gameObject.SetActive(false);
						m_SymbolicAdd.transform.Find("InputBoxCarryTen").Find("TextBox").gameObject.SetActive(false);
						m_SymbolicAdd.transform.Find("InputBoxCarryTen").Find("Box").gameObject.SetActive(true);
						m_SymbolicAdd.transform.Find("InputBoxCarryTen").Find("HollowNum").Find("LessTen").Find(value.ToString()).gameObject.SetActive(true);
						m_tenCarryNum = value;
					}
				}

				// A column is checked once it has both its digit and its carry, in either order.
				// For example, the ones column needs one lower and one upper pick. Hundreds needs
				// only the third lower pick because nothing is carried out of it. m_controlRodo is
				// set first so redo and the menu wait for the animation.
				if(m_indexDown == 1 && m_indexUp == 1)
				{
					m_controlRodo = true;		
					StartCoroutine(OneAnimation(m_answerDown,m_answerUp));
				}
				else if(m_indexDown == 2 && m_indexUp == 2)
				{
					m_controlRodo = true;
					StartCoroutine(TenAnimation(m_answerDown,m_answerUp));
				}
				else if(m_indexDown == 3)
				{
					m_controlRodo = true;
					StartCoroutine(HundredAnimation(m_answerDown,m_answerUp));
				}
			}
		}
	}

	/// <summary>
	/// Clears correctness and rebuilds the same test index, so the same numbers come back.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Tears down the per-test objects and rebuilds the board for m_currentTest, keeping the
	/// walking path. It then resets the pick counters and flags so input starts again at the ones
	/// column. The carry fields are not reset here, but a carry pick overwrites each one before a
	/// coroutine reads it.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_backGround);
		Destroy(m_SymbolicAdd);
		Destroy(m_longSepLine);
		Destroy(m_oneParent);
		Destroy(m_tenParent);
		Destroy(m_hundredParent);
		Destroy(m_answer);
		// The listed digits were children of m_answer, destroyed just above.
		m_errorFlowerArray.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
		m_controlRodo = false;
		m_indexDown = 0;
		m_indexUp = 0;
	}

	/// <summary>
	/// Moves the failure beacon to the x of the wrong digits, keeping its y and z, then hands off
	/// to the base class. With no wrong digits the beacon stays where it was.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		Vector3 leftMostPosition = p_beaconMiddle.transform.position;
		// Each entry is compared with the one before it. For the one or two digits a test adds,
		// this keeps the smaller x: errors at -3.5 then -2.0, or -2.0 then -3.5, both give -3.5.
		for(int i = 0; i < m_errorFlowerArray.Count; ++i)
		{
			if(i == 0)
			{
				leftMostPosition.x = m_errorFlowerArray[i].transform.position.x;
			}
			else if(m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i-1].transform.position.x)
			{
				leftMostPosition.x = m_errorFlowerArray[i].transform.position.x;
			}
		}
		p_beaconMiddle.transform.position = leftMostPosition;
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Reached through the one-second iTween timer that HundredAnimation or MoveErrorObject starts.
	/// It puts the player back at x -8.5 on top of the path, then reports success or failure.
	/// </summary>
	void Finish()
	{
		p_player.transform.position = new Vector3(-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0f);
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress counts finished tests: after the third correct test it is 3 / 7, about
			// 0.43, and after the seventh it is 1.
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			// Calls this class's beacon placement, which in turn calls the base version.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Animates and checks the ones column. The addend's petals, then the augend's, are counted
	/// into a two-digit answer that is compared with the picked ones digit (in_m_answerDown) and
	/// carry (in_m_answerUp). A match re-arms the pads for the tens column; a mismatch ends the
	/// test through MoveErrorObject.
	/// </summary>
	IEnumerator OneAnimation(int in_m_answerDown,int in_m_answerUp)
	{
		// Drops the pick outlines, narrows the backdrop and slides the board right to x 5.85 to
		// make room for the counting area on the left.
		m_SymbolicAdd.transform.Find("OneBlueBg").Find("SolidLine").gameObject.SetActive(false);
		m_SymbolicAdd.transform.Find("InputBoxCarryOne").Find("Box").gameObject.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		iTween.ScaleTo(m_backGround,iTween.Hash("x",1,"time",1f,"easeType","linear"));
		iTween.MoveTo(m_SymbolicAdd,iTween.Hash("x",5.85f,"time",1f,"easeType","linear"));
		yield return new WaitForSeconds(1f);
		// Flashes the addend blue and copies its text into the BlueText child, then greys the
		// original. The copy thus seems to lift off and fly to (-3, 4.7).
		m_SymbolicAdd.transform.Find("OneAddend").GetComponent<TextMesh>().color = Color.blue;
		m_SymbolicAdd.transform.Find("OneAddend").Find("BlueText").GetComponent<TextMesh>().text = m_SymbolicAdd.transform.Find("OneAddend").GetComponent<TextMesh>().text;
		yield return new WaitForSeconds(0.2f);
		m_SymbolicAdd.transform.Find("OneAddend").GetComponent<TextMesh>().color = Color.gray;
		m_SymbolicAdd.transform.Find("OneAddend").Find("BlueText").gameObject.SetActive(true);

		iTween.MoveTo(m_SymbolicAdd.transform.Find("OneAddend").Find("BlueText").gameObject,iTween.Hash("x",-3f,"y",4.7f,"time",0.5f,"easeType","linear"));
		// Scale and tilt are set on the loaded prefab itself, so every petal made after this
		// inherits them, and the width below is measured at that size.
		m_petalPrefab.transform.localScale = new Vector3(0.7f,0.7f,1f);
		m_petalPrefab.transform.localEulerAngles = new Vector3(0,0,-35.21f);

		float m_petalWidth = m_petalPrefab.GetComponent<Renderer>().bounds.size.x;
		m_oneParent = new GameObject("OnePetal");
		// The count is read back from the displayed numeral, which BuildSectionUI filled from the
		// ones addend.
		int temp = int.Parse(m_SymbolicAdd.transform.Find("OneAddend").Find("BlueText").GetComponent<TextMesh>().text);
		if(temp != 0)
		{
			for(int i = 0 ; i < temp ; i++)
			{
				m_petal = Instantiate(m_petalPrefab);
				// Petals start hidden and are shown only once the lines have reached them.
				m_petal.SetActive(false);
				m_petal.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				// Five petals fit in a row, and the sixth onward go to a second row. Spacing is
				// 1.5 petal widths less 0.02 per unit of the ones addend: width 0.6 and addend 7
				// give 0.9 - 0.14 = 0.76.
				if(i < 5)
				{
					m_petal.transform.position = new Vector3(-6f+  i*(m_petalWidth*1.5f - 0.02f*m_oneAddend[m_currentTest]),2.7f,0f);
				}
				else
				{
					m_petal.transform.position = new Vector3(-6f+  (i-5)*(m_petalWidth*1.5f - 0.02f*m_oneAddend[m_currentTest]),1.2f,0f);
				}
				m_petal.transform.parent = m_oneParent.transform;
				m_petalList.Add(m_petal);
			}

			yield return new WaitForSeconds(0.6f);

			// calculater start position
			for(int i = 0 ; i < temp ; i++)
			{
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicAdd.transform.Find("OneAddend").Find("BlueText").position.x,m_SymbolicAdd.transform.Find("OneAddend").Find("BlueText").position.y - 0.5f,0);
				m_lineStartPos.Add(m_tempObj);
			}

			// One Point per petal starts just below the flying numeral, and each has the numeral
			// as its end, so every line leaves from the numeral.
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add(m_SymbolicAdd.transform.Find("OneAddend").Find("BlueText").gameObject);
			}

			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				for(int i = 0; i < m_lineStartPos.Count; i++)
				{
					// Sliding Point i to just above and right of petal i makes its line grow from
					// the numeral over 0.5 s. The index pairing holds because both lists were
					// empty when this column began.
					iTween.MoveTo(m_lineStartPos[i],iTween.Hash("x",m_petalList[i].transform.position.x + 0.65f,"y",m_petalList[i].transform.position.y + 0.95f,"time",0.5f,"easeType","linear"));
				}
			}

			yield return new WaitForSeconds(0.5f);

			for(int i = 0; i < m_petalList.Count; i++)
			{
				m_petalList[i].SetActive(true);
			}

			yield return new WaitForSeconds(0.3f);

			// Stops the redraw, after which Update removes the line canvas. The Points are
			// destroyed and both lists emptied so the augend step starts with empty lists.
			m_isDrawLine = false;
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				Destroy(m_lineStartPos[i]);
			}
			m_lineStartPos.Clear();
			m_lineEndPos.Clear();

		}
		else
		{
			// With a zero addend no petals are made, and this pause keeps the timing of the steps
			// that follow.
			yield return new WaitForSeconds(0.5f);
		}

		m_SymbolicAdd.transform.Find("OneAddend").Find("BlueText").gameObject.SetActive(false);

		// The augend gets the same flash, copy and flight as the addend.
		m_SymbolicAdd.transform.Find("OneAugend").GetComponent<TextMesh>().color = Color.blue;
		m_SymbolicAdd.transform.Find("OneAugend").Find("BlueText").GetComponent<TextMesh>().text = m_SymbolicAdd.transform.Find("OneAugend").GetComponent<TextMesh>().text;
		yield return new WaitForSeconds(0.2f);
		m_SymbolicAdd.transform.Find("OneAugend").GetComponent<TextMesh>().color = Color.gray;
		m_SymbolicAdd.transform.Find("OneAugend").Find("BlueText").gameObject.SetActive(true);

		temp = int.Parse(m_SymbolicAdd.transform.Find("OneAugend").Find("BlueText").GetComponent<TextMesh>().text);
		// Layout follows the count: more than five petals use two rows at -0.3 and -1.8, otherwise
		// one row at -1.3, and the numeral's target height changes to match.
		if(temp > 5)
		{
			iTween.MoveTo(m_SymbolicAdd.transform.Find("OneAugend").Find("BlueText").gameObject,iTween.Hash("x",-3f,"y",1.7f,"time",0.5f,"easeType","linear"));
		}
		else
		{
			iTween.MoveTo(m_SymbolicAdd.transform.Find("OneAugend").Find("BlueText").gameObject,iTween.Hash("x",-3f,"y",0.7f,"time",0.5f,"easeType","linear"));
		}
		if(temp != 0)
		{
			for(int i = 0 ; i < temp ; i++)
			{
				m_petal = Instantiate(m_petalPrefab);
				m_petal.SetActive(false);
				m_petal.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				if(temp > 5)
				{
					if(i < 5)
					{
						m_petal.transform.position = new Vector3(-6f+  i*(m_petalWidth*1.5f - 0.02f*m_oneAddend[m_currentTest]),-0.3f,0f);
					}
					else
					{
						m_petal.transform.position = new Vector3(-6f+  (i-5)*(m_petalWidth*1.5f - 0.02f*m_oneAddend[m_currentTest]),-1.8f,0f);
					}
				}
				else
				{
					m_petal.transform.position = new Vector3(-6f+  i*(m_petalWidth*1.5f - 0.02f*m_oneAddend[m_currentTest]),-1.3f,0f);
				}
				m_petal.transform.parent = m_oneParent.transform;
				m_petalAugList.Add(m_petal);
			}

			yield return new WaitForSeconds(0.6f);

			// calculater start position
			for(int i = 0 ; i < temp ; i++)
			{
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicAdd.transform.Find("OneAugend").Find("BlueText").position.x,m_SymbolicAdd.transform.Find("OneAugend").Find("BlueText").position.y - 0.5f,0);
				m_lineStartPos.Add(m_tempObj);
			}

			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add(m_SymbolicAdd.transform.Find("OneAugend").Find("BlueText").gameObject);
			}

			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				for(int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i],iTween.Hash("x",m_petalAugList[i].transform.position.x + 0.65f,"y",m_petalAugList[i].transform.position.y + 0.95f,"time",0.5f,"easeType","linear"));
				}
			}

			yield return new WaitForSeconds(0.5f);

			for(int i = 0; i < m_petalAugList.Count; i++)
			{
				m_petalAugList[i].SetActive(true);
			}

			yield return new WaitForSeconds(0.3f);

			m_isDrawLine = false;
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				Destroy(m_lineStartPos[i]);
			}
			m_lineStartPos.Clear();
			m_lineEndPos.Clear();
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
		}

		m_SymbolicAdd.transform.Find("OneAugend").Find("BlueText").gameObject.SetActive(false);
		// The blue plus sign slides left to x -7 and drops 3 units 1.2 s later, while the petals
		// regroup under the separator.
		m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").gameObject.SetActive(true);
		iTween.MoveTo(m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").gameObject,iTween.Hash("x",-7f,"time",1f,"easeType","linear"));
		yield return new WaitForSeconds(1.2f);
		iTween.MoveTo(m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").gameObject,iTween.Hash("y",m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").position.y - 3f,"time",0.5f,"easeType","linear"));

		// Addend petals line up 1 unit below the separator and augend petals 2 units below, at
		// half scale. Spacing is a petal width less 0.25, starting from each row's first petal.
		for(int i = 0 ; i < m_petalList.Count ; i++)
		{
			iTween.MoveTo(m_petalList[i],iTween.Hash("x",m_petalList[0].transform.position.x + i*(m_petalWidth - 0.25f),"y",m_longSepLine.transform.position.y - 1f,"time",0.5f,"easeType","linear"));
			iTween.ScaleTo(m_petalList[i],iTween.Hash("x",0.5f,"y",0.5f,"time",0.5f,"easeType","linear"));
		}

		for(int i = 0 ; i < m_petalAugList.Count ; i++)
		{
			iTween.MoveTo(m_petalAugList[i],iTween.Hash("x",m_petalAugList[0].transform.position.x + i*(m_petalWidth - 0.25f),"y",m_longSepLine.transform.position.y - 2f,"time",0.5f,"easeType","linear"));
			iTween.ScaleTo(m_petalAugList[i],iTween.Hash("x",0.5f,"y",0.5f,"time",0.5f,"easeType","linear"));
		}

		yield return new WaitForSeconds(0.6f);

		// The answer display appears below the regrouped rows, at (-3, -5.3).
		m_answer = Instantiate(m_answerPrefab);
		m_answer.name = "Answer";
		m_answer.transform.position = new Vector3(-3f,-5.3f,0);

		// Lines now run the other way: each Point starts on a petal, keeps that petal as its end,
		// and is then tweened to just above the answer, so the petals look gathered into it. Start
		// entries list the addend petals before the augend petals, the same order as the end list.
		for(int i = 0 ; i < m_petalList.Count ; i++)
		{
			GameObject m_tempObj = new GameObject ("Point");
			m_tempObj.transform.position = new Vector3(m_petalList[i].transform.position.x , m_petalList[i].transform.position.y,0);
			m_lineStartPos.Add(m_tempObj);
		}

		for(int i = 0 ; i < m_petalAugList.Count ; i++)
		{
			GameObject m_tempObj = new GameObject ("Point");
			m_tempObj.transform.position = new Vector3(m_petalAugList[i].transform.position.x , m_petalAugList[i].transform.position.y,0);
			m_lineStartPos.Add(m_tempObj);
		}

		for(int i = 0 ; i < m_petalList.Count ; i++)
		{
			m_lineEndPos.Add(m_petalList[i]);
		}

		for(int i = 0 ; i < m_petalAugList.Count ; i++)
		{
			m_lineEndPos.Add(m_petalAugList[i]);
		}

		if(m_lineStartPos.Count > 0)
		{
			m_isDrawLine = true;
			for(int i = 0; i < m_petalList.Count; i++)
			{
				iTween.MoveTo(m_lineStartPos[i],iTween.Hash("x",m_answer.transform.position.x,"y",m_answer.transform.position.y + 0.5f,"time",0.5f,"easeType","linear"));
			}
			for(int i = m_petalList.Count; i < m_lineStartPos.Count; i++)
			{
				iTween.MoveTo(m_lineStartPos[i],iTween.Hash("x",m_answer.transform.position.x,"y",m_answer.transform.position.y + 0.5f,"time",0.5f,"easeType","linear"));
			}
		}

		yield return new WaitForSeconds(0.6f);

		// The answer shows the petal total split into digits. For 7 + 5 = 12, child 2 under One
		// and child 1 under Ten turn on; a total under ten shows 0 under Ten. Generated ones
		// totals reach at most 9 + 9 = 18.
		m_answer.transform.Find("One").Find((((m_petalList.Count +m_petalAugList.Count) %10)).ToString()).gameObject.SetActive(true);
		m_answer.transform.Find("Ten").Find((((m_petalList.Count +m_petalAugList.Count) /10)).ToString()).gameObject.SetActive(true);

		int m_answerNum = m_petalList.Count +m_petalAugList.Count;

		yield return new WaitForSeconds(0.3f);

		m_isDrawLine = false;
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			Destroy(m_lineStartPos[i]);
		}
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();

		// Put the result in
		m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").GetComponent<SpriteRenderer>().sortingOrder = -1;
		// The plus sign goes behind the board and back to the origin, and the petals are
		// destroyed. Their holder object stays until NewTest.
		m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").position = Vector3.zero ;
		for(int i = 0 ; i < m_petalList.Count ; i++)
		{
			Destroy(m_petalList[i]);
		}
		for(int i = 0 ; i < m_petalAugList.Count ; i++)
		{
			Destroy(m_petalAugList[i]);
		}
		m_petalList.Clear ();
		m_petalAugList.Clear ();


		// Both picks must match: the ones digit against total % 10 and the carry against total /
		// 10. For 12, picking 2 and 1 passes; picking 2 and 0 goes to the next branch, which marks
		// the carry red.
		if(m_answerNum %10 == in_m_answerDown && m_answerNum /10 == in_m_answerUp)
		{
			// Right answer: the digits fly into the ones box and the carry box (the carry at half
			// size) and turn green. They are then re-parented under the board so they move with
			// it.
			iTween.MoveTo(m_answer.transform.Find("One").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("OneBlueBg").position.x,"y",m_SymbolicAdd.transform.Find("OneBlueBg").position.y
			                , "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("InputBoxCarryOne").position.x,"y",m_SymbolicAdd.transform.Find("InputBoxCarryOne").position.y
			                , "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",0.5f,"y",0.5f,"time",0.5f,"easeType","linear"));

			yield return new WaitForSeconds(0.5f);

			m_answer.transform.Find("One").Find((m_answerNum %10).ToString()).GetComponent<SpriteRenderer>().color = Color.green;
			m_answer.transform.Find("Ten").Find((m_answerNum /10).ToString()).GetComponent<SpriteRenderer>().color = Color.green;

			m_answer.transform.parent = m_SymbolicAdd.transform.Find("OneBlueBg");

			iTween.ScaleTo(m_backGround,iTween.Hash("x",3.27f,"time",1f,"easeType","linear"));
			// The backdrop widens back to 3.27 and the board returns to x 0 before the pads are
			// re-armed.
			iTween.MoveTo(m_SymbolicAdd,iTween.Hash("x",0,"time",1f,"easeType","linear"));

			yield return new WaitForSeconds(1f);
			
			
			// Re-arms the lower pad 1.28 units further left, over the tens column, and shows the
			// tens pick box. The upper pad moves over the tens carry box and the yellow marker to
			// the tens addend. Releasing m_controlRodo lets the next two picks start TenAnimation.
			m_SymbolicAdd.transform.Find("ShowNumDown").gameObject.SetActive(true);
			m_SymbolicAdd.transform.Find("ShowNumDown").position =  new Vector3(m_SymbolicAdd.transform.Find("ShowNumDown").position.x - 1.28f,m_SymbolicAdd.transform.Find("ShowNumDown").position.y,0f);
			
			m_SymbolicAdd.transform.Find("Ten").GetComponent<SpriteRenderer>().enabled = false;
			m_SymbolicAdd.transform.Find("Ten").Find("TenBlueBg").gameObject.SetActive(true);
			m_SymbolicAdd.transform.Find("ShowNumUp").gameObject.SetActive(true);
			m_SymbolicAdd.transform.Find("ShowNumUp").position = new Vector3(m_SymbolicAdd.transform.Find("InputBoxCarryTen").position.x,m_SymbolicAdd.transform.Find("ShowNumUp").position.y,0);
			m_SymbolicAdd.transform.Find("InputBoxCarryTen").Find("DottedLine").gameObject.SetActive(true);
			m_SymbolicAdd.transform.Find("InputBoxCarryTen").Find("TextBox").gameObject.SetActive(true);
			
			m_SymbolicAdd.transform.Find("YellowLine").position = new Vector3(m_SymbolicAdd.transform.Find("TenAddend").position.x,m_SymbolicAdd.transform.Find("YellowLine").position.y,0);
			m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").position = new Vector3(-2.3f,0,0);
			m_controlRodo = false;
		}
		else if(m_answerNum %10 == in_m_answerDown && m_answerNum /10 != in_m_answerUp)
		{
			iTween.MoveTo(m_answer.transform.Find("One").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("OneBlueBg").position.x,"y",m_SymbolicAdd.transform.Find("OneBlueBg").position.y
			                                                    ,"time",0.5f,"easeType","linear"));
			iTween.MoveTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("InputBoxCarryOne").position.x-0.3f,"y",m_SymbolicAdd.transform.Find("InputBoxCarryOne").position.y
			                , "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",0.5f,"y",0.5f,"time",0.5f,"easeType","linear"));
			
			yield return new WaitForSeconds(0.65f);
			
			m_answer.transform.Find("One").Find((m_answerNum %10).ToString()).GetComponent<SpriteRenderer>().color = Color.green;
			m_answer.transform.Find("Ten").Find((m_answerNum /10).ToString()).GetComponent<SpriteRenderer>().color = Color.red;

			m_answer.transform.Find("One").parent = m_SymbolicAdd.transform.Find("OneBlueBg");

			m_errorFlowerArray.Add(m_answer.transform.Find("Ten").gameObject);

			MoveErrorObject();
		}
		else if(m_answerNum %10 != in_m_answerDown && m_answerNum /10 == in_m_answerUp)
		{
			iTween.MoveTo(m_answer.transform.Find("One").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("OneBlueBg").position.x - 0.5f,"y",m_SymbolicAdd.transform.Find("OneBlueBg").position.y
			                                                    , "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("InputBoxCarryOne").position.x,"y",m_SymbolicAdd.transform.Find("InputBoxCarryOne").position.y
			                , "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",0.5f,"y",0.5f,"time",0.5f,"easeType","linear"));
			
			yield return new WaitForSeconds(0.65f);
			
			m_answer.transform.Find("One").Find((m_answerNum %10).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
			m_answer.transform.Find("Ten").Find((m_answerNum /10).ToString()).GetComponent<SpriteRenderer>().color = Color.green;

			m_answer.transform.Find("Ten").parent = m_SymbolicAdd.transform.Find("OneBlueBg");

			m_errorFlowerArray.Add(m_answer.transform.Find("One").gameObject);

			MoveErrorObject();
		}
		else
		{
			iTween.MoveTo(m_answer.transform.Find("One").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("OneBlueBg").position.x - 0.5f,"y",m_SymbolicAdd.transform.Find("OneBlueBg").position.y
			                                                    , "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("InputBoxCarryOne").position.x-0.3f,"y",m_SymbolicAdd.transform.Find("InputBoxCarryOne").position.y
			                , "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",0.5f,"y",0.5f,"time",0.5f,"easeType","linear"));
			
			yield return new WaitForSeconds(0.65f);
			
			m_answer.transform.Find("One").Find((m_answerNum %10).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
			m_answer.transform.Find("Ten").Find((m_answerNum /10).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
			m_errorFlowerArray.Add(m_answer.transform.Find("One").gameObject);
			m_errorFlowerArray.Add(m_answer.transform.Find("Ten").gameObject);
			MoveErrorObject();
		}
	}

	/// <summary>
	/// Checks the tens column the way OneAnimation checks the ones, using flowers plus the carry
	/// from the ones. The addend row gets one extra uncoloured flower per carried unit, and the
	/// carry numeral fills these in. The total is compared with the tens pick and the carry into
	/// hundreds.
	/// </summary>
	IEnumerator TenAnimation(int in_m_answerDown,int in_m_answerUp)
	{
		m_SymbolicAdd.transform.Find("Ten").Find("TenBlueBg").Find("SolidLine").gameObject.SetActive(false);
		m_SymbolicAdd.transform.Find("InputBoxCarryTen").Find("Box").gameObject.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		iTween.ScaleTo(m_backGround,iTween.Hash("x",1,"time",1f,"easeType","linear"));
		iTween.MoveTo(m_SymbolicAdd,iTween.Hash("x",5.85f,"time",1f,"easeType","linear"));
		yield return new WaitForSeconds(1f);
		m_SymbolicAdd.transform.Find("TenAddend").GetComponent<TextMesh>().color = Color.blue;
		m_SymbolicAdd.transform.Find("TenAddend").Find("BlueText").GetComponent<TextMesh>().text = m_SymbolicAdd.transform.Find("TenAddend").GetComponent<TextMesh>().text;
		yield return new WaitForSeconds(0.2f);
		m_SymbolicAdd.transform.Find("TenAddend").GetComponent<TextMesh>().color = Color.gray;
		m_SymbolicAdd.transform.Find("TenAddend").Find("BlueText").gameObject.SetActive(true);
		iTween.MoveTo(m_SymbolicAdd.transform.Find("TenAddend").Find("BlueText").gameObject,iTween.Hash("x",-3f,"y",4.7f,"time",0.5f,"easeType","linear"));
		// Scales the loaded prefab itself, so every flower below is made at 0.45 and the width is
		// measured at that size.
		m_flowerPrefab.transform.localScale = new Vector3(0.45f,0.45f,0f);
		float m_petalWidth = m_flowerPrefab.GetComponent<Renderer>().bounds.size.x;
		m_tenParent = new GameObject("TenPetal");
		int temp = int.Parse(m_SymbolicAdd.transform.Find("TenAddend").Find("BlueText").GetComponent<TextMesh>().text);
		if(temp != 0)
		{
			// Makes addend plus carry flowers: addend 3 with carry 1 gives four, and only the
			// first three get their colour now. Spacing is 1.05 flower widths less 0.02 per unit
			// of the ones addend.
			for( int i = 0 ; i < temp + m_oneCarryNum ; i++)
			{
				m_flower = Instantiate(m_flowerPrefab);
				m_flower.SetActive(false);
				if(i < temp)
				{
					m_flower.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				}
				if(i < 5)
				{
					m_flower.transform.position = new Vector3(-6f+  i*(m_petalWidth*1.05f - 0.02f*m_oneAddend[m_currentTest]),3.2f,0f);
				}
				else
				{
					m_flower.transform.position = new Vector3(-6f+  (i-5)*(m_petalWidth*1.05f - 0.02f*m_oneAddend[m_currentTest]),1.7f,0f);
				}
				m_flower.transform.parent = m_tenParent.transform;
				m_flowerList.Add(m_flower);
			}
			
			yield return new WaitForSeconds(0.6f);

			// calculater start position
			for(int i = 0 ; i < temp ; i++)
			{
				// Points are made only for the addend's own flowers, so the carried flowers get no
				// lines here.
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicAdd.transform.Find("TenAddend").Find("BlueText").position.x,m_SymbolicAdd.transform.Find("TenAddend").Find("BlueText").position.y - 0.5f,0);
				m_lineStartPos.Add(m_tempObj);
			}
			
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add(m_SymbolicAdd.transform.Find("TenAddend").Find("BlueText").gameObject);
			}
			
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				for(int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i],iTween.Hash("x",m_flowerList[i].transform.position.x
					                                            ,"y",m_flowerList[i].transform.position.y
					                                            ,"time",0.5f,"easeType","linear"));
				}
			}
			
			yield return new WaitForSeconds(0.5f);
			
			// Every flower is shown, including the carried ones that are still uncoloured.
			for(int i = 0; i < m_flowerList.Count; i++)
			{
				m_flowerList[i].SetActive(true);
			}
			
			yield return new WaitForSeconds(0.3f);
			
			m_isDrawLine = false;
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				Destroy(m_lineStartPos[i]);
			}
			m_lineStartPos.Clear();
			m_lineEndPos.Clear();
		}
		else
		{
			// With a zero tens addend, the carried flowers are still laid out but stay hidden and
			// get no lines.
			for(int i = 0 ; i < temp + m_oneCarryNum ; i++)
			{
				m_flower = Instantiate(m_flowerPrefab);
				m_flower.SetActive(false);
				if(i < temp)
				{
					m_flower.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				}
				if(i < 5)
				{
					m_flower.transform.position = new Vector3(-6f+  i*(m_petalWidth*1.05f - 0.02f*m_oneAddend[m_currentTest]),3.2f,0f);
				}
				else
				{
					m_flower.transform.position = new Vector3(-6f+  (i-5)*(m_petalWidth*1.05f - 0.02f*m_oneAddend[m_currentTest]),1.7f,0f);
				}
				m_flower.transform.parent = m_tenParent.transform;
				m_flowerList.Add(m_flower);
			}
			
			yield return new WaitForSeconds(0.6f);
		}

		m_SymbolicAdd.transform.Find("TenAddend").Find("BlueText").gameObject.SetActive(false);

		// The carry numeral flies to the last flower, then every flower from index temp on is
		// shown and coloured. The activation matters for a zero addend, where those flowers were
		// never shown.
		if(m_oneCarryNum != 0)
		{
			
			m_SymbolicAdd.transform.Find("InputBoxCarryOne").Find("BlueText").gameObject.SetActive(true);
			m_SymbolicAdd.transform.Find("InputBoxCarryOne").Find("BlueText").GetComponent<TextMesh>().text = m_oneCarryNum.ToString();
			
			iTween.MoveTo(m_SymbolicAdd.transform.Find("InputBoxCarryOne").Find("BlueText").gameObject,
			              iTween.Hash("x",m_flowerList[m_flowerList.Count - 1].transform.position.x,
			            "y",m_flowerList[m_flowerList.Count - 1].transform.position.y,
			            "time",0.7f,"easeType","linear"));

			yield return new WaitForSeconds(0.7f);
			for(int i = temp ; i < m_flowerList.Count ; i++)
			{
				m_flowerList[i].gameObject.SetActive(true);
				m_flowerList[i].transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
			}
			m_SymbolicAdd.transform.Find("InputBoxCarryOne").Find("BlueText").gameObject.SetActive(false);
		}

		m_SymbolicAdd.transform.Find("TenAugend").GetComponent<TextMesh>().color = Color.blue;
		m_SymbolicAdd.transform.Find("TenAugend").Find("BlueText").GetComponent<TextMesh>().text = m_SymbolicAdd.transform.Find("TenAugend").GetComponent<TextMesh>().text;
		yield return new WaitForSeconds(0.2f);
		m_SymbolicAdd.transform.Find("TenAugend").GetComponent<TextMesh>().color = Color.gray;
		m_SymbolicAdd.transform.Find("TenAugend").Find("BlueText").gameObject.SetActive(true);

		// A blank tens augend becomes 0 so int.Parse does not throw on an empty string.
		if(m_SymbolicAdd.transform.Find("TenAugend").Find("BlueText").GetComponent<TextMesh>().text == String.Empty)
		{
			m_SymbolicAdd.transform.Find("TenAugend").Find("BlueText").GetComponent<TextMesh>().text = 0.ToString();
		}

		temp = int.Parse(m_SymbolicAdd.transform.Find("TenAugend").Find("BlueText").GetComponent<TextMesh>().text);

		// More than five augend flowers use two rows at 0.2 and -1.3, otherwise one row at -0.8.
		if(temp > 5)
		{
			iTween.MoveTo(m_SymbolicAdd.transform.Find("TenAugend").Find("BlueText").gameObject,iTween.Hash("x",-3f,"y",1.2f,"time",0.5f,"easeType","linear"));
		}
		else
		{
			iTween.MoveTo(m_SymbolicAdd.transform.Find("TenAugend").Find("BlueText").gameObject,iTween.Hash("x",-3f,"y",0.7f,"time",0.5f,"easeType","linear"));
		}

		if(temp != 0)
		{
			for( int i = 0 ; i < temp  ; i++)
			{
				m_flower = Instantiate(m_flowerPrefab);
				m_flower.SetActive(false);
				m_flower.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				if(temp > 5)
				{
					if(i < 5)
					{
						m_flower.transform.position = new Vector3(-6f+  i*(m_petalWidth*1.05f - 0.02f*m_oneAddend[m_currentTest]),0.2f,0f);
					}
					else
					{
						m_flower.transform.position = new Vector3(-6f+  (i-5)*(m_petalWidth*1.05f - 0.02f*m_oneAddend[m_currentTest]),-1.3f,0f);
					}
				}
				else
				{
					m_flower.transform.position = new Vector3(-6f+  i*(m_petalWidth*1.05f - 0.02f*m_oneAddend[m_currentTest]),-0.8f,0f);
				}
				m_flower.transform.parent = m_tenParent.transform;
				m_flowerAugList.Add(m_flower);
			}

			yield return new WaitForSeconds(0.6f);
			// calculater start position
			for(int i = 0 ; i < temp ; i++)
			{
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicAdd.transform.Find("TenAugend").Find("BlueText").position.x,m_SymbolicAdd.transform.Find("TenAugend").Find("BlueText").position.y - 0.5f,0);
				m_lineStartPos.Add(m_tempObj);
			}
			
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add(m_SymbolicAdd.transform.Find("TenAugend").Find("BlueText").gameObject);
			}
			
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				for(int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i],iTween.Hash("x",m_flowerAugList[i].transform.position.x
					                                            ,"y",m_flowerAugList[i].transform.position.y
					                                            ,"time",0.5f,"easeType","linear"));
				}
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_flowerAugList.Count; i++)
			{
				m_flowerAugList[i].SetActive(true);
			}
			
			yield return new WaitForSeconds(0.3f);
			
			m_isDrawLine = false;
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				Destroy(m_lineStartPos[i]);
			}
			m_lineStartPos.Clear();
			m_lineEndPos.Clear();
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
		}

		m_SymbolicAdd.transform.Find("TenAugend").Find("BlueText").gameObject.SetActive(false);
		// Brings the plus sign back in front, since OneAnimation left it at sorting order -1,
		// before it slides and drops.
		m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").GetComponent<SpriteRenderer>().sortingOrder = 8;
		iTween.MoveTo(m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").gameObject,iTween.Hash("x",-7f,"time",1f,"easeType","linear"));
		yield return new WaitForSeconds(1.2f);
		iTween.MoveTo(m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").gameObject,iTween.Hash("y",m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").position.y - 3f,"time",0.5f,"easeType","linear"));

		// Flowers regroup at 0.4 scale, 0.8 and 1.8 units below the separator, spaced a flower
		// width less 0.5.
		for(int i = 0 ; i < m_flowerList.Count ; i++)
		{
			iTween.MoveTo(m_flowerList[i],iTween.Hash("x",m_flowerList[0].transform.position.x + i*(m_petalWidth - 0.5f),"y",m_longSepLine.transform.position.y - 0.8f,"time",0.5f,"easeType","linear"));
			iTween.ScaleTo(m_flowerList[i],iTween.Hash("x",0.4f,"y",0.4f,"time",0.5f,"easeType","linear"));
		}
		
		for(int i = 0 ; i < m_flowerAugList.Count ; i++)
		{
			iTween.MoveTo(m_flowerAugList[i],iTween.Hash("x",m_flowerAugList[0].transform.position.x + i*(m_petalWidth - 0.5f),"y",m_longSepLine.transform.position.y - 1.8f,"time",0.5f,"easeType","linear"));
			iTween.ScaleTo(m_flowerAugList[i],iTween.Hash("x",0.4f,"y",0.4f,"time",0.5f,"easeType","linear"));
		}
		
		yield return new WaitForSeconds(0.6f);

		m_answer = Instantiate(m_answerPrefab);
		m_answer.name = "Answer1";
		m_answer.transform.position = new Vector3(-3f,-5.3f,0);

		for(int i = 0 ; i < m_flowerList.Count ; i++)
		{
			GameObject m_tempObj = new GameObject ("Point");
			m_tempObj.transform.position = new Vector3(m_flowerList[i].transform.position.x , m_flowerList[i].transform.position.y,0);
			m_lineStartPos.Add(m_tempObj);
		}
		
		for(int i = 0 ; i < m_flowerAugList.Count ; i++)
		{
			GameObject m_tempObj = new GameObject ("Point");
			m_tempObj.transform.position = new Vector3(m_flowerAugList[i].transform.position.x , m_flowerAugList[i].transform.position.y,0);
			m_lineStartPos.Add(m_tempObj);
		}
		
		for(int i = 0 ; i < m_flowerList.Count ; i++)
		{
			m_lineEndPos.Add(m_flowerList[i]);
		}
		
		for(int i = 0 ; i < m_flowerAugList.Count ; i++)
		{
			m_lineEndPos.Add(m_flowerAugList[i]);
		}
		
		if(m_lineStartPos.Count > 0)
		{
			m_isDrawLine = true;
			for(int i = 0; i < m_flowerList.Count; i++)
			{
				iTween.MoveTo(m_lineStartPos[i],iTween.Hash("x",m_answer.transform.position.x,"y",m_answer.transform.position.y + 0.5f,"time",0.5f,"easeType","linear"));
			}
			for(int i = m_flowerList.Count; i < m_lineStartPos.Count; i++)
			{
				iTween.MoveTo(m_lineStartPos[i],iTween.Hash("x",m_answer.transform.position.x,"y",m_answer.transform.position.y + 0.5f,"time",0.5f,"easeType","linear"));
			}
		}
		
		yield return new WaitForSeconds(0.6f);
		
		// The total includes the carried flowers, for example 3 + 1 carry + 8 = 12; with the
		// generated ranges it reaches at most 9 + 1 + 9 = 19.
		m_answer.transform.Find("One").Find((((m_flowerList.Count +m_flowerAugList.Count) %10)).ToString()).gameObject.SetActive(true);
		m_answer.transform.Find("Ten").Find((((m_flowerList.Count +m_flowerAugList.Count) /10)).ToString()).gameObject.SetActive(true);
		
		int m_answerNum = m_flowerList.Count +m_flowerAugList.Count;
		
		yield return new WaitForSeconds(0.3f);
		
		m_isDrawLine = false;
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			Destroy(m_lineStartPos[i]);
		}
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();
		
		// Put the result in
		m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").GetComponent<SpriteRenderer>().sortingOrder = -1;
		m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").position = Vector3.zero ;
		for(int i = 0 ; i < m_flowerList.Count ; i++)
		{
			Destroy(m_flowerList[i]);
		}
		for(int i = 0 ; i < m_flowerAugList.Count ; i++)
		{
			Destroy(m_flowerAugList[i]);
		}
		m_flowerList.Clear ();
		m_flowerAugList.Clear ();
		
		// Checks the tens pick against total % 10 and the carry into hundreds against total / 10,
		// with the same four outcomes as the ones column.
		if(m_answerNum %10 == in_m_answerDown && m_answerNum /10 == in_m_answerUp)
		{
			iTween.MoveTo(m_answer.transform.Find("One").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("Ten").position.x,"y",m_SymbolicAdd.transform.Find("Ten").position.y
			                                                    , "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("InputBoxCarryTen").position.x,"y",m_SymbolicAdd.transform.Find("InputBoxCarryTen").position.y
			                , "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",0.5f,"y",0.5f,"time",0.5f,"easeType","linear"));
			
			yield return new WaitForSeconds(0.5f);
			
			m_answer.transform.Find("One").Find((m_answerNum %10).ToString()).GetComponent<SpriteRenderer>().color = Color.green;
			m_answer.transform.Find("Ten").Find((m_answerNum /10).ToString()).GetComponent<SpriteRenderer>().color = Color.green;
			
			// On success the answer is parented under the tens box. After the board recentres, the
			// lower pad moves another 1.28 left over the hundreds column. The upper pad is not
			// re-armed, because the hundreds check starts on the third lower pick alone.
			m_answer.transform.parent = m_SymbolicAdd.transform.Find("Ten").Find("TenBlueBg");
			
			iTween.ScaleTo(m_backGround,iTween.Hash("x",3.27f,"time",1f,"easeType","linear"));
			iTween.MoveTo(m_SymbolicAdd,iTween.Hash("x",0,"time",1f,"easeType","linear"));
			
			yield return new WaitForSeconds(1f);

			m_SymbolicAdd.transform.Find("ShowNumDown").gameObject.SetActive(true);
			m_SymbolicAdd.transform.Find("ShowNumDown").position =  new Vector3(m_SymbolicAdd.transform.Find("ShowNumDown").position.x - 1.28f,m_SymbolicAdd.transform.Find("ShowNumDown").position.y,0f);

			m_SymbolicAdd.transform.Find("Hundred").GetComponent<SpriteRenderer>().enabled = false;
			m_SymbolicAdd.transform.Find("Hundred").Find("HundredBlueBg").gameObject.SetActive(true);
			
			m_SymbolicAdd.transform.Find("YellowLine").position = new Vector3(m_SymbolicAdd.transform.Find("HundredAddend").position.x,m_SymbolicAdd.transform.Find("YellowLine").position.y,0);
			m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").position = new Vector3(-2.3f,0,0);
			m_controlRodo = false;
		}
		else if(m_answerNum %10 == in_m_answerDown && m_answerNum /10 != in_m_answerUp)
		{
			iTween.MoveTo(m_answer.transform.Find("One").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("Ten").position.x,"y",m_SymbolicAdd.transform.Find("Ten").position.y
			                                                    , "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("InputBoxCarryTen").position.x-0.3f,"y",m_SymbolicAdd.transform.Find("InputBoxCarryTen").position.y
			                , "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",0.5f,"y",0.5f,"time",0.5f,"easeType","linear"));
			
			yield return new WaitForSeconds(0.65f);
			
			m_answer.transform.Find("One").Find((m_answerNum %10).ToString()).GetComponent<SpriteRenderer>().color = Color.green;
			m_answer.transform.Find("Ten").Find((m_answerNum /10).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
			
			m_answer.transform.Find("One").parent = m_SymbolicAdd.transform.Find("Ten").Find("TenBlueBg");

			m_errorFlowerArray.Add(m_answer.transform.Find("Ten").gameObject);

			MoveErrorObject();
		}
		else if(m_answerNum %10 != in_m_answerDown && m_answerNum /10 == in_m_answerUp)
		{
			iTween.MoveTo(m_answer.transform.Find("One").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("Ten").position.x - 0.5f,"y",m_SymbolicAdd.transform.Find("Ten").position.y
			                                                    , "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("InputBoxCarryTen").position.x,"y",m_SymbolicAdd.transform.Find("InputBoxCarryTen").position.y
			                , "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",0.5f,"y",0.5f,"time",0.5f,"easeType","linear"));
			
			yield return new WaitForSeconds(0.65f);
			
			m_answer.transform.Find("One").Find((m_answerNum %10).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
			m_answer.transform.Find("Ten").Find((m_answerNum /10).ToString()).GetComponent<SpriteRenderer>().color = Color.green;
			
			m_answer.transform.Find("Ten").parent = m_SymbolicAdd.transform.Find("Ten").Find("TenBlueBg");

			m_errorFlowerArray.Add(m_answer.transform.Find("One").gameObject);

			MoveErrorObject();
		}
		else
		{
			iTween.MoveTo(m_answer.transform.Find("One").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("Ten").position.x - 0.5f,"y",m_SymbolicAdd.transform.Find("Ten").position.y
			                                                    , "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("InputBoxCarryTen").position.x-0.3f,"y",m_SymbolicAdd.transform.Find("InputBoxCarryTen").position.y
			                , "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",0.5f,"y",0.5f,"time",0.5f,"easeType","linear"));
			
			yield return new WaitForSeconds(0.65f);
			
			m_answer.transform.Find("One").Find((m_answerNum %10).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
			m_answer.transform.Find("Ten").Find((m_answerNum /10).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
			m_errorFlowerArray.Add(m_answer.transform.Find("One").gameObject);
			m_errorFlowerArray.Add(m_answer.transform.Find("Ten").gameObject);
			MoveErrorObject();
		}
	}

	/// <summary>
	/// Checks the hundreds column with flower bundles, adding the carry from the tens. The whole
	/// total is compared with the third lower pick. A match marks the test correct and schedules
	/// Finish; a mismatch goes through MoveErrorObject.
	/// </summary>
	IEnumerator HundredAnimation(int in_m_answerDown,int in_m_answerUp)
	{
		yield return new WaitForSeconds(0.5f);
		iTween.ScaleTo(m_backGround,iTween.Hash("x",1,"time",1f,"easeType","linear"));
		iTween.MoveTo(m_SymbolicAdd,iTween.Hash("x",5.85f,"time",1f,"easeType","linear"));

		yield return new WaitForSeconds(1f);

		m_SymbolicAdd.transform.Find("HundredAddend").GetComponent<TextMesh>().color = Color.blue;
		m_SymbolicAdd.transform.Find("HundredAddend").Find("BlueText").GetComponent<TextMesh>().text = m_SymbolicAdd.transform.Find("HundredAddend").GetComponent<TextMesh>().text;
		yield return new WaitForSeconds(0.2f);
		m_SymbolicAdd.transform.Find("HundredAddend").GetComponent<TextMesh>().color = Color.gray;
		m_SymbolicAdd.transform.Find("HundredAddend").Find("BlueText").gameObject.SetActive(true);

		iTween.MoveTo(m_SymbolicAdd.transform.Find("HundredAddend").Find("BlueText").gameObject,iTween.Hash("x",-3f,"y",4.7f,"time",0.5f,"easeType","linear"));
		// The width comes from the bundle prefab at its stored scale.
		float m_petalWidth = m_moreFlowersPrefab.GetComponent<Renderer>().bounds.size.x;
		m_hundredParent = new GameObject("HundredPetal");
		int temp = int.Parse(m_SymbolicAdd.transform.Find("HundredAddend").Find("BlueText").GetComponent<TextMesh>().text);

		if(temp != 0)
		{
			// Makes addend plus carry bundles, colouring only the addend's own: 2 with carry 1
			// gives three, and the third is coloured when the carry numeral lands.
			for( int i = 0 ; i < temp + m_tenCarryNum ; i++)
			{
				m_moreFlowers = Instantiate(m_moreFlowersPrefab);
				m_moreFlowers.SetActive(false);
				if(i < temp)
				{
					m_moreFlowers.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				}
				if(i < 5)
				{
					m_moreFlowers.transform.position = new Vector3(-6f+  i*(m_petalWidth*1.05f - 0.02f*m_oneAddend[m_currentTest]),3.2f,0f);
				}
				else
				{
					m_moreFlowers.transform.position = new Vector3(-6f+  (i-5)*(m_petalWidth*1.05f - 0.02f*m_oneAddend[m_currentTest]),1.7f,0f);
				}
				m_moreFlowers.transform.parent = m_hundredParent.transform;
				m_moreFlowersList.Add(m_moreFlowers);
			}
			
			yield return new WaitForSeconds(0.6f);
			
			// calculater start position
			for(int i = 0 ; i < temp ; i++)
			{
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicAdd.transform.Find("HundredAddend").Find("BlueText").position.x,m_SymbolicAdd.transform.Find("HundredAddend").Find("BlueText").position.y - 0.5f,0);
				m_lineStartPos.Add(m_tempObj);
			}
			
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add(m_SymbolicAdd.transform.Find("HundredAddend").Find("BlueText").gameObject);
			}
			
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				for(int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i],iTween.Hash("x",m_moreFlowersList[i].transform.position.x
					                                            ,"y",m_moreFlowersList[i].transform.position.y
					                                            ,"time",0.5f,"easeType","linear"));
				}
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_moreFlowersList.Count; i++)
			{
				m_moreFlowersList[i].SetActive(true);
			}
			
			yield return new WaitForSeconds(0.3f);
			
			m_isDrawLine = false;
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				Destroy(m_lineStartPos[i]);
			}
			m_lineStartPos.Clear();
			m_lineEndPos.Clear();
			
		}
		else
		{
			yield return new WaitForSeconds(0.6f);
		}

		m_SymbolicAdd.transform.Find("HundredAddend").Find("BlueText").gameObject.SetActive(false);

		// The carry numeral flies to the last bundle and colours every bundle from index temp on.
		// Those bundles are already visible, because the addend step showed the whole list.
		if(m_tenCarryNum != 0)
		{
			m_SymbolicAdd.transform.Find("InputBoxCarryTen").Find("BlueText").gameObject.SetActive(true);
			m_SymbolicAdd.transform.Find("InputBoxCarryTen").Find("BlueText").GetComponent<TextMesh>().text = m_tenCarryNum.ToString();
			
			iTween.MoveTo(m_SymbolicAdd.transform.Find("InputBoxCarryTen").Find("BlueText").gameObject,
			              iTween.Hash("x",m_moreFlowersList[m_moreFlowersList.Count - 1].transform.position.x,
			            "y",m_moreFlowersList[m_moreFlowersList.Count - 1].transform.position.y,
			            "time",0.7f,"easeType","linear"));
			
			yield return new WaitForSeconds(0.7f);
			for(int i = temp ; i < m_moreFlowersList.Count ; i++)
			{
				m_moreFlowersList[i].transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
			}
			m_SymbolicAdd.transform.Find("InputBoxCarryTen").Find("BlueText").gameObject.SetActive(false);
		}

		m_SymbolicAdd.transform.Find("HundredAugend").GetComponent<TextMesh>().color = Color.blue;
		m_SymbolicAdd.transform.Find("HundredAugend").Find("BlueText").GetComponent<TextMesh>().text = m_SymbolicAdd.transform.Find("HundredAugend").GetComponent<TextMesh>().text;
		yield return new WaitForSeconds(0.2f);
		m_SymbolicAdd.transform.Find("HundredAugend").GetComponent<TextMesh>().color = Color.gray;
		m_SymbolicAdd.transform.Find("HundredAugend").Find("BlueText").gameObject.SetActive(true);
		
		iTween.MoveTo(m_SymbolicAdd.transform.Find("HundredAugend").Find("BlueText").gameObject,iTween.Hash("x",-3f,"y",0.7f,"time",0.5f,"easeType","linear"));

		// Levels 0 and 1 roll a hundreds augend of 0, which is shown blank. It becomes 0 here, and
		// the augend step then makes no bundles.
		if(m_SymbolicAdd.transform.Find("HundredAugend").Find("BlueText").GetComponent<TextMesh>().text == String.Empty)
		{
			m_SymbolicAdd.transform.Find("HundredAugend").Find("BlueText").GetComponent<TextMesh>().text = 0.ToString();
		}

		temp = int.Parse(m_SymbolicAdd.transform.Find("HundredAugend").Find("BlueText").GetComponent<TextMesh>().text);

		if(temp != 0)
		{
			for(int i = 0 ; i < temp ; i++)
			{
				m_moreFlowers = Instantiate(m_moreFlowersPrefab);
				m_moreFlowers.SetActive(false);
				m_moreFlowers.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				// All augend bundles sit in one row at -0.8.
				m_moreFlowers.transform.position = new Vector3(-6f+  i*(m_petalWidth*1.05f - 0.02f*m_oneAddend[m_currentTest]),-0.8f,0f);
				m_moreFlowers.transform.parent = m_tenParent.transform;
				m_moreFlowersAugList.Add(m_moreFlowers);
			}
			
			yield return new WaitForSeconds(0.6f);
			// calculater start position
			for(int i = 0 ; i < temp ; i++)
			{
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicAdd.transform.Find("HundredAugend").Find("BlueText").position.x,m_SymbolicAdd.transform.Find("HundredAugend").Find("BlueText").position.y - 0.5f,0);
				m_lineStartPos.Add(m_tempObj);
			}
			
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add(m_SymbolicAdd.transform.Find("HundredAugend").Find("BlueText").gameObject);
			}
			
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				for(int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i],iTween.Hash("x",m_moreFlowersAugList[i].transform.position.x
					                                            ,"y",m_moreFlowersAugList[i].transform.position.y
					                                            ,"time",0.5f,"easeType","linear"));
				}
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(int i = 0; i < m_moreFlowersAugList.Count; i++)
			{
				m_moreFlowersAugList[i].SetActive(true);
			}
			
			yield return new WaitForSeconds(0.3f);
			
			m_isDrawLine = false;
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				Destroy(m_lineStartPos[i]);
			}
			m_lineStartPos.Clear();
			m_lineEndPos.Clear();
		}
		else
		{
			yield return new WaitForSeconds(0.6f);
		}

		m_SymbolicAdd.transform.Find("HundredAugend").Find("BlueText").gameObject.SetActive(false);
		m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").GetComponent<SpriteRenderer>().sortingOrder = 8;
		iTween.MoveTo(m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").gameObject,iTween.Hash("x",-7f,"time",1f,"easeType","linear"));
		yield return new WaitForSeconds(1.2f);
		iTween.MoveTo(m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").gameObject,iTween.Hash("y",m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").position.y - 3f,"time",0.5f,"easeType","linear"));
		
		for(int i = 0 ; i < m_moreFlowersList.Count ; i++)
		{
			iTween.MoveTo(m_moreFlowersList[i],iTween.Hash("x",m_moreFlowersList[0].transform.position.x + i*(m_petalWidth - 0.25f)
			                                               ,"y",m_longSepLine.transform.position.y - 0.5f
			                                               ,"time",0.5f,"easeType","linear"));
			// Bundles regroup at 0.2 scale, 0.5 and 1.5 units below the separator.
			iTween.ScaleTo(m_moreFlowersList[i],iTween.Hash("x",0.2f,"y",0.2f,"time",0.5f,"easeType","linear"));
		}
		
		for(int i = 0 ; i < m_moreFlowersAugList.Count ; i++)
		{
			iTween.MoveTo(m_moreFlowersAugList[i],iTween.Hash("x",m_moreFlowersAugList[0].transform.position.x + i*(m_petalWidth - 0.25f)
			                                                  ,"y",m_longSepLine.transform.position.y - 1.5f
			                                                  ,"time",0.5f,"easeType","linear"));
			iTween.ScaleTo(m_moreFlowersAugList[i],iTween.Hash("x",0.2f,"y",0.2f,"time",0.5f,"easeType","linear"));
		}
		
		yield return new WaitForSeconds(0.6f);
		
		// This answer shows only its One digit: Ten is hidden, and One is put at the origin before
		// the answer moves to (-3, -4.5).
		m_answer = Instantiate(m_answerPrefab);
		m_answer.name = "Answer2";
		m_answer.transform.Find("Ten").gameObject.SetActive(false);
		m_answer.transform.Find("One").position = Vector3.zero;
		m_answer.transform.position = new Vector3(-3f,-4.5f,0);
		
		for(int i = 0 ; i < m_moreFlowersList.Count ; i++)
		{
			GameObject m_tempObj = new GameObject ("Point");
			m_tempObj.transform.position = new Vector3(m_moreFlowersList[i].transform.position.x , m_moreFlowersList[i].transform.position.y,0);
			m_lineStartPos.Add(m_tempObj);
		}
		
		for(int i = 0 ; i < m_moreFlowersAugList.Count ; i++)
		{
			GameObject m_tempObj = new GameObject ("Point");
			m_tempObj.transform.position = new Vector3(m_moreFlowersAugList[i].transform.position.x , m_moreFlowersAugList[i].transform.position.y,0);
			m_lineStartPos.Add(m_tempObj);
		}
		
		for(int i = 0 ; i < m_moreFlowersList.Count ; i++)
		{
			m_lineEndPos.Add(m_moreFlowersList[i]);
		}
		
		for(int i = 0 ; i < m_moreFlowersAugList.Count ; i++)
		{
			m_lineEndPos.Add(m_moreFlowersAugList[i]);
		}
		
		if(m_lineStartPos.Count > 0)
		{
			m_isDrawLine = true;
			for(int i = 0; i < m_moreFlowersList.Count; i++)
			{
				iTween.MoveTo(m_lineStartPos[i],iTween.Hash("x",m_answer.transform.position.x,"y",m_answer.transform.position.y + 0.5f,"time",0.5f,"easeType","linear"));
			}
			for(int i = m_moreFlowersList.Count; i < m_lineStartPos.Count; i++)
			{
				iTween.MoveTo(m_lineStartPos[i],iTween.Hash("x",m_answer.transform.position.x,"y",m_answer.transform.position.y + 0.5f,"time",0.5f,"easeType","linear"));
			}
		}
		
		yield return new WaitForSeconds(0.6f);
		
		m_answer.transform.Find("One").Find((((m_moreFlowersList.Count +m_moreFlowersAugList.Count) %10)).ToString()).gameObject.SetActive(true);
		m_answer.transform.Find("Ten").Find((((m_moreFlowersList.Count +m_moreFlowersAugList.Count) /10)).ToString()).gameObject.SetActive(true);
		
		// With the generated ranges the total is at most 4 + 1 + 4 = 9 (for example 3 + 1 carry +
		// 2 = 6), so the whole number is compared with the pick.
		int m_answerNum = m_moreFlowersList.Count +m_moreFlowersAugList.Count;
		
		yield return new WaitForSeconds(0.3f);
		
		m_isDrawLine = false;
		for(int i = 0; i < m_lineStartPos.Count; i++)
		{
			Destroy(m_lineStartPos[i]);
		}
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();
		
		// Put the result in
		m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").GetComponent<SpriteRenderer>().sortingOrder = -1;
		m_SymbolicAdd.transform.Find("AddFlag").Find("BlueAdd").position = Vector3.zero ;
		for(int i = 0 ; i < m_moreFlowersList.Count ; i++)
		{
			Destroy(m_moreFlowersList[i]);
		}
		for(int i = 0 ; i < m_moreFlowersAugList.Count ; i++)
		{
			Destroy(m_moreFlowersAugList[i]);
		}
		m_moreFlowersList.Clear ();
		m_moreFlowersAugList.Clear ();
		
		if(m_answerNum == in_m_answerDown)
		{
			// put the other Num
			iTween.MoveTo(m_answer.transform.Find("One").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("Hundred").position.x,"y",m_SymbolicAdd.transform.Find("Hundred").position.y
			                                                    , "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("InputBoxCarryTen").position.x,"y",m_SymbolicAdd.transform.Find("InputBoxCarryTen").position.y
			                , "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo(m_answer.transform.Find("Ten").gameObject,iTween.Hash("x",0.5f,"y",0.5f,"time",0.5f,"easeType","linear"));
			
			yield return new WaitForSeconds(0.5f);
			
			m_answer.transform.Find("One").Find((m_answerNum %10).ToString()).GetComponent<SpriteRenderer>().color = Color.green;
			m_answer.transform.Find("Ten").Find((m_answerNum /10).ToString()).GetComponent<SpriteRenderer>().color = Color.green;
			
			m_answer.transform.parent = m_SymbolicAdd.transform.Find("Hundred").Find("HundredBlueBg");

			iTween.ScaleTo(m_backGround,iTween.Hash("x",3.27f,"time",1f,"easeType","linear"));
			iTween.MoveTo(m_SymbolicAdd,iTween.Hash("x",0,"time",1f,"easeType","linear"));
			
			yield return new WaitForSeconds(1f);

			// Correct end: hides the yellow marker, lifts the board, backdrop and separator to y
			// 2.5 and raises the path to -5.6. It then marks the test correct and starts a
			// one-second iTween on this object whose oncomplete calls Finish by name.
			m_SymbolicAdd.transform.Find("YellowLine").gameObject.SetActive(false);
			iTween.MoveTo(m_backGround,iTween.Hash("y",2.5f,"easeType","linear","time",0.65));
			iTween.MoveTo(m_SymbolicAdd,iTween.Hash("y",2.5f,"easeType","linear","time",0.65));
			iTween.MoveTo(m_longSepLine,iTween.Hash("y",2.5f,"easeType","linear","time",0.65));
			iTween.MoveTo(m_walkingPath,iTween.Hash("y",-5.6f,"easeType","linear","time",0.65));
			
			m_currentTestIsCorrect = true;
			iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
		}
		else
		{
			// Wrong hundreds digit: it lands 0.5 left of the hundreds box, turns red and is listed
			// for MoveErrorObject.
			iTween.MoveTo(m_answer.transform.Find("One").gameObject,iTween.Hash("x",m_SymbolicAdd.transform.Find("Hundred").position.x - 0.5f,"y",m_SymbolicAdd.transform.Find("Hundred").position.y
			                                                    , "time", 0.5f, "easeType", "linear"));
			
			yield return new WaitForSeconds(0.65f);
			
			m_answer.transform.Find("One").Find((m_answerNum %10).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
			m_errorFlowerArray.Add(m_answer.transform.Find("One").gameObject);
			MoveErrorObject();
		}
	}

	/// <summary>
	/// Ends a failed test. It clears correctness first so Finish takes the failure route, lifts the
	/// board and backdrop to y 2.5 and the separator to 1, and drops each wrong digit onto the
	/// path. It then raises the path to -5.6 and schedules Finish after one second.
	/// </summary>
	void MoveErrorObject()
	{
		m_currentTestIsCorrect = false;
		iTween.MoveTo(m_backGround,iTween.Hash("y",2.5f,"easeType","linear","time",0.65f));
		iTween.MoveTo(m_SymbolicAdd,iTween.Hash("y",2.5f,"easeType","linear","time",0.65f));
		iTween.MoveTo(m_longSepLine,iTween.Hash("y",1f,"easeType","linear","time",0.65f));

		for(int i = 0; i < m_errorFlowerArray.Count; ++i)
		{
			// A digit object named 1, 2, 11 or 12 in a list of fewer than three is placed higher
			// by half the first error's rendered height; every other digit goes to y -6.5 plus the
			// path's height.
			if(m_errorFlowerArray.Count < 3)
			{
				if(m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")
				{
					iTween.MoveTo(m_errorFlowerArray[i],iTween.Hash("y",-6.5f+m_errorFlowerArray[0].GetComponent<Renderer>().bounds.size.y /2 + m_walkingPath.GetComponent<Renderer>().bounds.size.y ,
					                                                "easeType","linear",
					                                                "time",0.65f));
					continue;
				}
			}

			iTween.MoveTo(m_errorFlowerArray[i],iTween.Hash("y",-6.5f+m_walkingPath.GetComponent<Renderer>().bounds.size.y,
			                                                "easeType","linear",
			                                                "time",0.65f));
		}


		iTween.MoveTo(m_walkingPath,iTween.Hash("y",-5.6f,"easeType","linear","time",0.65f));
		iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Redraws one straight line per index, from tempStart[i] to tempEnd[i], so tempEnd needs at
	/// least as many entries as tempStart. Update calls it every frame, and it first destroys the
	/// previous frame's lines so they do not pile up.
	/// </summary>
	void drawBundleLines(List<GameObject> tempStart,List<GameObject> tempEnd)
	{
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		float moveStart_x = 0f;
		float moveStart_y = 0f;	


		for(int i = 0; i < tempStart.Count; i++)
		{
			// End objects at or above y 0 get a line that stops 0.5 below them: a numeral at 4.7
			// ends the line at 4.2. Ends below 0, such as regrouped petals, are used as they are.
			// moveStart_x and moveStart_y are 0, so starts are used as they are.
			if(tempEnd[i].transform.position.y < 0f)
			{
				linePoints[0] = new Vector2(tempStart[i].transform.position.x + moveStart_x , tempStart[i].transform.position.y + moveStart_y  );
				linePoints[1] = new Vector2(tempEnd[i].transform.position.x ,tempEnd[i].transform.position.y);
			}
			else
			{
				linePoints[0] = new Vector2(tempStart[i].transform.position.x + moveStart_x , tempStart[i].transform.position.y + moveStart_y );
				linePoints[1] = new Vector2(tempEnd[i].transform.position.x,tempEnd[i].transform.position.y - 0.5f);
			}

			// Each line is 0.05 wide and coloured RGB 7, 120, 229.
			line = new VectorLine("Line", linePoints, null, 0.05f);
			line.SetColor(new Color32(7,120,229,255));
			line.Draw();
			ListLines.Add(line);
		}

		// Vectrosity draws on a canvas named VectorCanvas. It is switched to world space at
		// sorting order 15, and the order check skips this on later frames.
		if(GameObject.Find("VectorCanvas"))
		{
			if(GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
			{
				GameObject temp = GameObject.Find("VectorCanvas");
				temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
				temp.GetComponent<Canvas>().sortingOrder = 15;
			}
		}
	}
	

}
