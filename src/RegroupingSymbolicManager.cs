/*
 * Runs a column-by-column subtraction exercise with regrouping. InitGameVariables draws random
 * digits for seven tests according to the level, and BuildSectionUI lays out the written problem.
 * MouseActions turns clicks into either a borrow (TenToOne or HundredToTen, finished by MoveNum)
 * or a digit answer for the current column, which starts OneAnimation, TenAnimation or
 * HundredAnimation in turn. Each animation counts the minuend and subtrahend out as pieces,
 * cancels them in pairs and compares the remainder with the picked digit, while Update draws
 * connecting lines from the shared point lists. A wrong step ends in MoveErrorObject and a correct
 * hundreds answer in a timed call to Finish; NewTest tears down and rebuilds the scene for the
 * same test.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Vectrosity;

/// <summary>
/// Uses p_assetBundle, p_player, p_blocked, the menu buttons and the beacon through SectionManager,
/// and overrides its load, build, input and new-test hooks.
/// </summary>
public class RegroupingSymbolicManager : SectionManager
{
	// common
	private GameObject		m_walkingPath;
	private GameObject		m_backGround;
	private GameObject		m_SymbolicNum;
	private GameObject		m_hollowNum;
	private GameObject		m_longSepLine;
	private GameObject 		m_petal;
	private GameObject		m_flower;
	private GameObject		m_moreFlowers;
	private GameObject		m_oneParent;
	private GameObject		m_tenParent;
	private GameObject		m_hundredParent;
	private GameObject		m_answer;
	private GameObject		m_bgForMenu;
	private GameObject		m_walkingPathPrefab;
	private GameObject		m_backGroundPrefab;
	private GameObject		m_SymbolicNumPrefab;
	private GameObject		m_longSepLinePrefab;
	private GameObject 		m_petalPrefab;
	private GameObject		m_flowerPrefab;
	private GameObject		m_moreFlowersPrefab;
	private GameObject		m_answerPrefab;
	private GameObject		m_bgForMenuPrefab;
	private Sprite			m_bgPrefab;
	/// <summary>
	/// Objects kept as evidence of a wrong step: a red answer digit, leftover subtrahend pieces or
	/// the TenToOne button. MoveErrorObject drops them onto the path, UpdatePlayerOnFailure places
	/// the beacon by their x, and NewTest destroys and clears them.
	/// </summary>
	private List<GameObject>	m_errorFlowerArray = new List<GameObject>();

	/// <summary>
	/// Ones-column pieces. m_petalList holds the minuend petals and m_petalSubList the subtrahend
	/// petals, matched by index when pieces cancel, so m_petalSubList[i] lands on m_petalList[i].
	/// </summary>
	private List<GameObject>	m_petalList = new List<GameObject>();
	private List<GameObject>	m_petalSubList = new List<GameObject>();
	/// <summary>
	/// Tens-column pieces, paired by index the same way as the petal lists.
	/// </summary>
	private List<GameObject>	m_flowerList = new List<GameObject>();
	private List<GameObject>	m_flowerSubList = new List<GameObject>();
	/// <summary>
	/// Hundreds-column bundles, paired by index the same way as the petal lists.
	/// </summary>
	private List<GameObject>	m_moreFlowersList = new List<GameObject>();
	private List<GameObject>	m_moreFlowersSubList = new List<GameObject>();
	/// <summary>
	/// Parallel lists. Entry i of m_lineStartPos is a temporary "Point" object, and entry i of
	/// m_lineEndPos is the object its line ends at. drawBundleLines reads both by the start list's
	/// index, so each phase adds one end per start and clears both lists together.
	/// </summary>
	private List<GameObject>	m_lineStartPos = new List<GameObject>();
	private List<GameObject>	m_lineEndPos = new List<GameObject>();

	/// <summary>
	/// Index into every per-test array. Only Finish advances it, after a correct result;
	/// RedoCurrentTest and NewTest rebuild the scene with the same index.
	/// </summary>
	private int 			m_currentTest;
	/// <summary>
	/// Set true only at the end of HundredAnimation's correct path. MoveErrorObject and
	/// RedoCurrentTest set it false, and Finish reads it to pick success or failure.
	/// </summary>
	private bool			m_currentTestIsCorrect;
	/// <summary>
	/// While set, MouseActions drops every event. A regroup button sets it; MoveNum's success paths
	/// and NewTest clear it.
	/// </summary>
	private bool			m_duringAnimation;
	/// <summary>
	/// Length of every per-test array and the denominator of the progress fraction in Finish.
	/// </summary>
	private int				m_maxTest = 7;
	/// <summary>
	/// Copied from GameController in InitGameVariables and used only there to choose digit ranges.
	/// </summary>
	private int				m_currentLevel;

	/// <summary>
	/// Per-test digits indexed by m_currentTest. The problem is the hundreds, tens and ones minuend
	/// read as one number, minus the number built the same way from the subtrahend arrays.
	/// </summary>
	private	int[]			m_oneSubtrahend;
	private	int[]			m_oneMinuend;
	private	int[]			m_tenSubtrahend;
	private	int[]			m_tenMinuend;
	private	int[]			m_hundredSubtrahend;
	private	int[]			m_hundredMinuend;
	/// <summary>
	/// Per-test colour name. Every piece prefab has a child with this name that is switched on to
	/// colour it.
	/// </summary>
	private string[]		m_color;
	/// <summary>
	/// Polled by Update every frame: true redraws the lines between the point lists, false removes
	/// the VectorCanvas object.
	/// </summary>
	private bool 			m_isDrawLine;
	/// <summary>
	/// Which column the next ShowNum pick answers: 0 for ones, 1 for tens, 2 for hundreds.
	/// MouseActions advances it after ones and tens, and NewTest resets it to 0.
	/// </summary>
	private int				index;
	/// <summary>
	/// While set, the redo, return, info and gold buttons are ignored. It is set when a borrow or a
	/// digit answer starts. It is cleared when that step completes correctly, or by NewTest.
	/// </summary>
	private bool			m_controlRodo;
	/// <summary>
	/// On tablets, holds the button last pressed with "down". An "up" on a regroup or digit button
	/// only activates while this is set, and an "exit" from that button clears it, so a touch that
	/// slides off does nothing.
	/// </summary>
	private GameObject 		m_iosObj;

	/// <summary>
	/// Lines drawn on the previous frame; drawBundleLines destroys and rebuilds the whole set on
	/// each call.
	/// </summary>
	private List<VectorLine>	ListLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer refilled with a start and an end before each VectorLine is built.
	/// </summary>
	private Vector2[]			linePoints = new Vector2[2]{Vector2.zero, Vector2.zero};
	private VectorLine 			line;

	// Use this for initialization
	private void Start()
	{
		// Order matters. LoadFont edits the SymbolicNum prefab that LoadAssetBundle loads, and
		// BuildSectionUI reads the digit arrays that InitGameVariables fills for m_currentTest 0.
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}
        
	void Update()
	{
		// While the base class blocks the section, line drawing and canvas cleanup also pause.
		if (p_blocked)
			return;

		// Lines are rebuilt every frame so they follow the point objects while iTween moves them.
		if(m_isDrawLine)
		{
			drawBundleLines (m_lineStartPos, m_lineEndPos);
		}
		else if(GameObject.Find ("VectorCanvas"))
		{
			Destroy(GameObject.Find ("VectorCanvas"));
		}
	}

	// load objects from asset bundle
	protected override void LoadAssetBundle()
	{
		// Every later Instantiate uses these prefabs. "Line" is the separator, and "SubPetal",
		// "Flower" and "FlowerBind" are the ones, tens and hundreds pieces.
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
		m_backGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BackGround");
		m_SymbolicNumPrefab = p_assetBundle.LoadAsset<GameObject>("SymbolicNum");
		m_longSepLinePrefab = p_assetBundle.LoadAsset<GameObject>("Line");

		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("SubPetal");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
		m_moreFlowersPrefab = p_assetBundle.LoadAsset<GameObject> ("FlowerBind");

		m_answerPrefab	= p_assetBundle.LoadAsset<GameObject>("AnswerNum");
		// Loaded as a Sprite rather than a GameObject; InitGameVariables assigns it to the scene's
		// Background renderer.
		m_bgPrefab 		= p_assetBundle.LoadAsset<Sprite>("BG");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
	}

	// font
	protected void	LoadFont()
	{
		// The font is set on the prefab asset, not on an instance, so every SymbolicNum that
		// BuildSectionUI later instantiates inherits it.
		Font 	lTMPFontType = ResourceManager.Instance.defaultChineseFont;

		// The first six children of the prefab carry TextMesh components, and so do their own
		// children except those named RedLine. Each gets the font, and its renderer gets the
		// font's material so the glyphs render.
		for(int i=0; i<6; i++)
		{
			m_SymbolicNumPrefab.transform.GetChild(i).GetComponent<TextMesh>().font = lTMPFontType;
			m_SymbolicNumPrefab.transform.GetChild(i).GetComponent<MeshRenderer> ().material = lTMPFontType.material;

			for(int j=0; j<m_SymbolicNumPrefab.transform.GetChild(i).childCount; j++)
			{
				if(m_SymbolicNumPrefab.transform.GetChild(i).GetChild(j).name != "RedLine")
				{
					m_SymbolicNumPrefab.transform.GetChild(i).GetChild(j).GetComponent<TextMesh> ().font = lTMPFontType;
					m_SymbolicNumPrefab.transform.GetChild(i).GetChild(j).GetComponent<MeshRenderer> ().material = lTMPFontType.material;
				}
			}
		}

		// ShowNum holds ten buttons named 0 to 9, each with a Num text child. MouseActions later
		// parses these names as the picked digit.
		for(int i=0; i<10; i++)
		{
			m_SymbolicNumPrefab.transform.Find("ShowNum/"+i.ToString()+"/Num").GetComponent<TextMesh>().font = lTMPFontType;
			m_SymbolicNumPrefab.transform.Find("ShowNum/"+i.ToString()+"/Num").GetComponent<MeshRenderer> ().material = lTMPFontType.material;

		}
	}

	// initialize game variables
	protected override void InitGameVariables()
	{
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;

		// Instantiated once per Start, unlike the scene objects that NewTest rebuilds.
		m_bgForMenu = Instantiate(m_bgForMenuPrefab);

		m_currentLevel = GameController.Instance.currentLevel;

		m_oneSubtrahend = new int[m_maxTest];
		m_oneMinuend = new int[m_maxTest];
		m_tenSubtrahend = new int[m_maxTest];
		m_tenMinuend = new int[m_maxTest];
		m_hundredSubtrahend = new int[m_maxTest];
		m_hundredMinuend = new int[m_maxTest];

		m_color = new string[m_maxTest];

		for(int i=0; i<m_maxTest; i++)
		{
			// Random.Range with int arguments excludes the upper bound, so this draws 0 to 4.
			switch(Random.Range(0,5))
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

			// Levels other than 0 to 3 leave all six digits at zero. In level 0 only the ones
			// column has a subtrahend, e.g. 325 − 7. The ones digits are drawn independently, so a
			// borrow from tens is needed whenever the subtrahend digit is larger.
			if(m_currentLevel == 0)
			{
				m_oneMinuend[i] = Random.Range(1,10);
				m_oneSubtrahend[i] = Random.Range(1,10);

				m_tenMinuend[i] = Random.Range(1,5);
				m_tenSubtrahend[i] = 0;

				m_hundredMinuend[i] = Random.Range(2,5);
				m_hundredSubtrahend[i] = 0;
			}
			else if(m_currentLevel == 1)
			{
				// Level 1 adds a tens subtrahend of 1 to 5 against a tens minuend of 1 to 5, so
				// the tens column can also need a borrow from hundreds.
				m_oneMinuend[i] = Random.Range(1,10);
				m_oneSubtrahend[i] = Random.Range(1,10);

				m_tenMinuend[i] = Random.Range(1,6);
				m_tenSubtrahend[i] = Random.Range(1,6);

				m_hundredMinuend[i] = Random.Range(2,5);
				m_hundredSubtrahend[i] = 0;
			}
			else if(m_currentLevel == 2)
			{
				// Level 2 also subtracts hundreds. The hundreds subtrahend runs from 1 to minuend
				// − 1, e.g. minuend 4 allows 1 to 3, so the hundreds column never needs a borrow.
				m_oneMinuend[i] = Random.Range(1,10);
				m_oneSubtrahend[i] = Random.Range(1,10);

				m_tenMinuend[i] = Random.Range(1,6);
				m_tenSubtrahend[i] = Random.Range(1,6);

				m_hundredMinuend[i] = Random.Range(2,6);
				m_hundredSubtrahend[i] = Random.Range(1, m_hundredMinuend[i]);
			}
			else if(m_currentLevel == 3)
			{
				// Level 3 keeps the tens minuend at 0, so lending tens to ones only succeeds after
				// hundreds has lent to tens. Tests 5 and 6 also get a ones minuend of 0.
				m_oneSubtrahend[i] = Random.Range(1,10);
				if(i<5)
					m_oneMinuend[i] = Random.Range(1,10);
				else
					m_oneMinuend[i] = 0;

				m_tenMinuend[i] = 0;
				m_tenSubtrahend[i] = Random.Range(1,6);

				m_hundredMinuend[i] = Random.Range(2,6);
				m_hundredSubtrahend[i] = Random.Range(1, m_hundredMinuend[i]);
			}
		}
	}

	// construct section UI
	protected override void BuildSectionUI()
	{
		// The path is instantiated on the first build only; later builds reset its position
		// instead.
		if(!m_walkingPath)
		{
			m_walkingPath = Instantiate(m_walkingPathPrefab);
		}
		else
		{
			m_walkingPath.transform.position = new Vector3(0, -7.5f, 0);
		}

		p_player.transform.localScale = new Vector3(0.7f,0.7f,1);
		// The player keeps its x and stands on the path: y is the path's y plus its renderer
		// height.
		p_player.transform.position = new Vector3(p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);

		m_backGround = Instantiate(m_backGroundPrefab);
		m_backGround.name = "BackGround";

		m_SymbolicNum = Instantiate(m_SymbolicNumPrefab);
		m_SymbolicNum.name = "SymbolicNum";
		// The problem is lowered 0.8 units from the prefab's position.
		m_SymbolicNum.transform.position = new Vector3(m_SymbolicNum.transform.position.x, m_SymbolicNum.transform.position.y - 0.8f, 0);

		// Leading zeros are shown as blanks. The ones subtrahend is blank only when the ones
		// subtrahend, tens subtrahend and hundreds minuend are all zero. Every level draws a ones
		// subtrahend of at least 1, so this digit is always shown.
		if(m_oneSubtrahend[m_currentTest] == 0 && m_tenSubtrahend[m_currentTest] == 0 && m_hundredMinuend[m_currentTest] == 0)
			m_SymbolicNum.transform.Find("OneSubtrahend").GetComponent<TextMesh>().text = string.Empty;
		else
			m_SymbolicNum.transform.Find("OneSubtrahend").GetComponent<TextMesh>().text = m_oneSubtrahend[m_currentTest].ToString();
		m_SymbolicNum.transform.Find("OneMinuend").GetComponent<TextMesh>().text = m_oneMinuend[m_currentTest].ToString();

		// The tens subtrahend is blank when it and the hundreds subtrahend are both zero. In level
		// 0 both are zero, so 325 − 7 shows only the 7 under the ones.
		if(m_tenSubtrahend[m_currentTest] == 0 && m_hundredSubtrahend[m_currentTest] == 0)
			m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().text = string.Empty;
		else
			m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().text = m_tenSubtrahend[m_currentTest].ToString();
		// The tens minuend is blank only when the hundreds minuend is also zero. Every level draws
		// hundreds of at least 2, so level 3's tens 0 is printed.
		if(m_tenMinuend[m_currentTest] == 0 && m_hundredMinuend[m_currentTest] == 0)
			m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().text = string.Empty;
		else
			m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().text = m_tenMinuend[m_currentTest].ToString();

		// The hundreds subtrahend is blank when zero. TenAnimation and HundredAnimation write a
		// temporary "0" into such blanks so the text can be parsed.
		if(m_hundredSubtrahend[m_currentTest] == 0)
			m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().text = string.Empty;
		else
			m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().text = m_hundredSubtrahend[m_currentTest].ToString();
		if(m_hundredMinuend[m_currentTest] != 0)
			m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().text = m_hundredMinuend[m_currentTest].ToString();
		else
			m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().text = string.Empty;

		// Separator under the problem. HundredAnimation places leftover bundles just below its y.
		m_longSepLine = Instantiate(m_longSepLinePrefab);
		m_longSepLine.name = "Line";
		m_longSepLine.transform.localScale = new Vector3(2.4f, 1, 1);
		m_longSepLine.transform.position = new Vector3(2.85f, -2.3f, 0);
	}

	// handles mouse events
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Every event, menu buttons included, is dropped while a regroup animation runs.
		if(m_duringAnimation)
			return;

		// While a column step is in progress, the return, info and gold buttons are filtered out
		// before the base handler sees them.
		if(m_controlRodo)
		{
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
			return;
		}

		// p_blocked is checked only after the base handler, so the base still runs for blocked
		// sections.
		base.MouseActions(sender, eventString);

		if(p_blocked)
			return;

		// Redo rebuilds the current test, but only when no step is in progress.
		if(sender == p_redo && eventString == "down" && !m_controlRodo)
		{
			RedoCurrentTest();
		}

		// The two regroup buttons. TenToOne lends one ten to the ones, and HundredToTen lends one
		// hundred to the tens.
		if(sender == m_SymbolicNum.transform.Find("TenToOne").gameObject ||
			sender == m_SymbolicNum.transform.Find("HundredToTen").gameObject)
		{
			// Hover highlight is only used without touch; on tablets the highlight follows presses
			// instead.
			if(eventString == "enter" && !ResourceManager.Instance.isTablet)
				sender.transform.Find ("bg").gameObject.SetActive (true);

			if(eventString == "exit")
			{
				sender.transform.Find ("bg").gameObject.SetActive (false);
				if(ResourceManager.Instance.isTablet && sender == m_iosObj)
					m_iosObj = null;
			}
			
			// A tablet press highlights the button and remembers it until "up" or "exit".
			if(ResourceManager.Instance.isTablet && eventString == "down")
			{
				sender.transform.Find ("bg").gameObject.SetActive (true);
				m_iosObj = sender;
			}

			// && binds tighter than ||, so this reads as a mouse "down", or a tablet "up" while a
			// press is remembered.
			if (!ResourceManager.Instance.isTablet && eventString == "down" ||
			    (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
			{
				// Both locks are set before the tween so no other click or redo starts during the
				// borrow. MoveNum releases them on success.
				m_duringAnimation = true;
				m_controlRodo = true;

				if (ResourceManager.Instance.isTablet)
					m_iosObj = null;

				// Striking the tens digit: the button hides, a red line crosses the digit, and the
				// MoveText marker appears to carry one ten away.
				if(sender == m_SymbolicNum.transform.Find("TenToOne").gameObject)
				{
					m_SymbolicNum.transform.Find("TenToOne").gameObject.SetActive(false);
					m_SymbolicNum.transform.Find("TenMinuend/RedLine").gameObject.SetActive(true);
					m_SymbolicNum.transform.Find("TenMinuend/MoveText").gameObject.SetActive(true);

					// Tens is zero and has not received a hundred, so it has nothing to lend.
					// MoveText is shown as a red 0, the button stays visible with its collider
					// off, and ShowNum and HundredToTen hide. MoveNum then takes its error branch.
					if(m_tenMinuend[m_currentTest] == 0 && !m_SymbolicNum.transform.Find("TenMinuend/ShowMoveText").gameObject.activeSelf)
					{
						m_SymbolicNum.transform.Find("TenToOne").gameObject.SetActive(true);
						m_SymbolicNum.transform.Find("HundredToTen").gameObject.SetActive(false);
						m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(false);
						m_SymbolicNum.transform.Find("TenToOne").GetComponent<BoxCollider2D>().enabled = false;

						m_SymbolicNum.transform.Find("TenMinuend/MoveText").GetComponent<TextMesh>().color = Color.red;
						m_SymbolicNum.transform.Find("TenMinuend/MoveText").GetComponent<TextMesh>().text = 0.ToString();
					}

					// MoveText rises one unit in 0.5 s. On completion iTween calls MoveNum on this
					// object with the button's name, and MoveNum decides success or error.
					iTween.MoveTo(m_SymbolicNum.transform.Find("TenMinuend/MoveText").gameObject,
						iTween.Hash("y", m_SymbolicNum.transform.Find("TenMinuend").position.y + 1,
						"time", 0.5f,
						"easeType", "linear",
						"oncomplete", "MoveNum",
						"onCompleteTarget", gameObject,
						"oncompleteparams", sender.name));
				}

				// Same sequence for the hundreds digit.
				if(sender == m_SymbolicNum.transform.Find("HundredToTen").gameObject)
				{
					m_SymbolicNum.transform.Find("HundredToTen").gameObject.SetActive(false);
					m_SymbolicNum.transform.Find("HundredMinuend/RedLine").gameObject.SetActive(true);
					m_SymbolicNum.transform.Find("HundredMinuend/MoveText").gameObject.SetActive(true);

					// A zero hundreds minuend sets up the same red 0 display. Every level draws
					// hundreds of at least 2, so this branch needs other digit data.
					if(m_hundredMinuend[m_currentTest] == 0)
					{
						m_SymbolicNum.transform.Find("HundredToTen").gameObject.SetActive(true);
						m_SymbolicNum.transform.Find("TenToOne").gameObject.SetActive(false);
						m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(false);
						m_SymbolicNum.transform.Find("HundredToTen").GetComponent<BoxCollider2D>().enabled = false;

						m_SymbolicNum.transform.Find("HundredMinuend/MoveText").GetComponent<TextMesh>().color = Color.red;
						m_SymbolicNum.transform.Find("HundredMinuend/MoveText").GetComponent<TextMesh>().text = 0.ToString();
					}

					// As with TenToOne, MoveNum finishes the borrow when the 0.5 s rise completes.
					iTween.MoveTo(m_SymbolicNum.transform.Find("HundredMinuend/MoveText").gameObject,
						          iTween.Hash("y", m_SymbolicNum.transform.Find("HundredMinuend").position.y + 1,
						          "time", 0.5f,
						          "easeType", "linear",
						          "oncomplete", "MoveNum",
						          "onCompleteTarget", gameObject,
						          "oncompleteparams", sender.name));
				}
			}
		}

		// Digit answer buttons are the children of ShowNum, and the child's name is the picked
		// digit, so it must parse as an int.
		if(sender.transform.parent == m_SymbolicNum.transform.Find("ShowNum"))
		{
			int m_temp = int.Parse(sender.name);

			if(eventString == "enter" && !ResourceManager.Instance.isTablet)
				sender.transform.Find ("bg").gameObject.SetActive (true);

			if(eventString == "exit")
			{
				sender.transform.Find ("bg").gameObject.SetActive (false);
				if(ResourceManager.Instance.isTablet && m_iosObj == sender)
					m_iosObj = null;
			}
			
			if(ResourceManager.Instance.isTablet && eventString == "down")
			{
				sender.transform.Find ("bg").gameObject.SetActive (true);
				m_iosObj = sender;
			}

			// Same activation rule as the regroup buttons: a mouse "down", or a tablet "up" after
			// a remembered press.
			if (!ResourceManager.Instance.isTablet && eventString == "down" ||
			    (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
			{
				if (ResourceManager.Instance.isTablet)
							m_iosObj = null;

				// The highlight is cleared before ShowNum hides, so it is not still showing when
				// ShowNum returns for the next column.
				sender.transform.Find ("bg").gameObject.SetActive (false);

				// Menu and redo stay locked until the column animation finishes correctly. A wrong
				// answer leaves them locked until NewTest.
				m_controlRodo = true;

				// Ones column: ShowNum, the blue highlight and its line hide, and the hollow digit
				// for the pick appears inside OneBlueBg. Both regroup buttons hide while the
				// column is checked; on a correct result OneAnimation shows HundredToTen again,
				// but TenToOne stays hidden.
				if(index == 0)
				{
					m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(false);
					m_SymbolicNum.transform.Find("OneBlueBg").GetComponent<SpriteRenderer>().enabled = false;
					m_SymbolicNum.transform.Find("OneBlueBg/line").gameObject.SetActive(false);
					m_SymbolicNum.transform.Find("OneBlueBg/HollowNum/LessTen/"+m_temp.ToString()).gameObject.SetActive(true);

					if(m_SymbolicNum.transform.Find("TenToOne").gameObject.activeSelf)
						m_SymbolicNum.transform.Find("TenToOne").gameObject.SetActive(false);
					if(m_SymbolicNum.transform.Find("HundredToTen").gameObject.activeSelf)
						m_SymbolicNum.transform.Find("HundredToTen").gameObject.SetActive(false);

					StartCoroutine(OneAnimation(m_temp));
					index++;
				}
				else if(index == 1)
				{
					// Tens column: the hollow digit appears in TenBlueBg, and HundredToTen hides
					// for good since no later step shows it.
					m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(false);
					m_SymbolicNum.transform.Find("Ten/TenBlueBg").GetComponent<SpriteRenderer>().enabled = false;
					m_SymbolicNum.transform.Find("Ten/TenBlueBg/line").gameObject.SetActive(false);
					m_SymbolicNum.transform.Find("Ten/TenBlueBg/HollowNum/LessTen/"+m_temp.ToString()).gameObject.SetActive(true);

					if(m_SymbolicNum.transform.Find("HundredToTen").gameObject.activeSelf)
						m_SymbolicNum.transform.Find("HundredToTen").gameObject.SetActive(false);

					StartCoroutine(TenAnimation(m_temp));
					index++;
				}
				else if(index == 2)
				{
					// Hundreds column: the last answer, so index is not advanced; HundredAnimation
					// either finishes the test or reports an error.
					m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(false);
					m_SymbolicNum.transform.Find("Hundred/HundredBlueBg").GetComponent<SpriteRenderer>().enabled = false;
					m_SymbolicNum.transform.Find("Hundred/HundredBlueBg/line").gameObject.SetActive(false);
					m_SymbolicNum.transform.Find("Hundred/HundredBlueBg/HollowNum/LessTen/"+m_temp.ToString()).gameObject.SetActive(true);

					StartCoroutine(HundredAnimation(m_temp));
				}
			}
		}
	}

	// redo current test
	private void RedoCurrentTest()
	{
		// Marks the attempt failed, then rebuilds the same test; m_currentTest is unchanged.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	// construct a new test
	protected override void NewTest()
	{
		// floor is destroyed and rebuilt
		Destroy(m_backGround);

		// current test data are destroyed and rebuilt
		Destroy(m_SymbolicNum);

		// signals are destroyed and rebuilt
		Destroy(m_longSepLine);

		// Parents and the answer are destroyed, but m_walkingPath is kept, and BuildSectionUI only
		// moves it back.
		Destroy(m_oneParent);
		Destroy(m_tenParent);
		Destroy(m_hundredParent);
		Destroy(m_answer);

		// Every piece and error object is destroyed before the lists are cleared. Then the next
		// test's pieces start again at index 0, which the index pairing between minuend and
		// subtrahend lists depends on.
		for(int i=0; i<m_errorFlowerArray.Count; i++)
		{
			Destroy(m_errorFlowerArray[i]);
		}

		for(int i=0;i<m_petalList.Count;i++)
		{
			Destroy(m_petalList[i]);
		}

		for(int i=0;i<m_petalSubList.Count;i++)
		{
			Destroy(m_petalSubList[i]);
		}

		for(int i=0;i<m_flowerList.Count;i++)
		{
			Destroy(m_flowerList[i]);
		}

		for(int i=0;i<m_flowerSubList.Count;i++)
		{
			Destroy(m_flowerSubList[i]);
		}
		for(int i=0;i<m_moreFlowersList.Count;i++)
		{
			Destroy(m_moreFlowersList[i]);
		}

		for(int i=0;i<m_moreFlowersSubList.Count;i++)
		{
			Destroy(m_moreFlowersSubList[i]);
		}

		m_errorFlowerArray.Clear ();
		m_petalList.Clear ();
		m_petalSubList.Clear ();
		m_flowerList.Clear ();
		m_flowerSubList.Clear ();
		m_moreFlowersList.Clear ();
		m_moreFlowersSubList.Clear ();

		// The rebuild reads the digit arrays at the unchanged m_currentTest.
		BuildSectionUI();

		// Locks and the column index are reset only after the rebuild, so input resumes on a fresh
		// ones column.
		m_duringAnimation = false;
		index = 0;
		m_controlRodo = false;
	}

	// update player on test failure
	private new void UpdatePlayerOnFailure()
	{
		// Hides the base method and is called from Finish. It moves the middle beacon's x to one
		// of the error objects, then lets the base handle the rest of the failure.
		Vector3		pos = p_beaconMiddle.transform.position;
		for (int i = 0; i < m_errorFlowerArray.Count; i++) 
		{
			// The first object's x is taken, then replaced by any object that lies left of the one
			// just before it. E.g. x values 1, 3, 2 end at 2. With no error objects the beacon
			// keeps its x.
			if (i == 0) {
				pos.x = m_errorFlowerArray [i].transform.position.x;
			} else if(m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i-1].transform.position.x) {
				pos.x = m_errorFlowerArray [i].transform.position.x;
			}
		}
		// Only x changes; y and z stay as the beacon had them.
		p_beaconMiddle.transform.position = pos;

		base.UpdatePlayerOnFailure();
	}

	// called when current test is finished
	private void Finish()
	{
		// Runs as the completion of the one-second tween that MoveErrorObject or HundredAnimation
		// starts on this object. It first puts the player back at x −8.5 on top of the path.
		p_player.transform.position = new Vector3(-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);

		// if correct, update statusbar and player on success. otherwise, do the same for failure.
		if (m_currentTestIsCorrect)
		{
			// The counter advances before the fraction is taken. E.g. after the third correct test
			// progression is 3/7 ≈ 0.43; the float cast avoids integer division giving 0.
			m_currentTest++;
			// stars on statusbar are updated in terms of progression on the current set
			float	progression = (float) m_currentTest / m_maxTest;
			
			// player and statusbar's updating functions are called
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progression);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	// animation for 1 digital
	private IEnumerator OneAnimation(int m_temp)
	{
		// Checks the ones column against m_temp, the digit the player picked. It counts the ones
		// minuend (plus 10 after a borrow) as petals in a top block and the subtrahend as petals
		// in a row below. Pairs cancel and fly away, and the leftover count becomes the answer
		// digit. It is green and unlocks the tens column if it equals m_temp, and red and sent to
		// MoveErrorObject if not.
		yield return new WaitForSeconds (0.5f);

		// move background and symbolic number
		iTween.ScaleTo(m_backGround, iTween.Hash("x", 1,
			"time", 1,
			"easeType", "linear"));

		// The background shrinks to x scale 1 and the problem slides right to x 5.85, clearing the
		// left side for the pieces. The correct path restores both to 3.27 and 0.
		iTween.MoveTo(m_SymbolicNum, iTween.Hash("x", 5.85f,
			"time", 1,
			"easeType", "linear"));

		yield return new WaitForSeconds (1);

		// separate the minuend
		m_SymbolicNum.transform.Find("OneMinuend").GetComponent<TextMesh>().color = Color.blue;
		// The minuend flashes blue, then grey 0.2 s later. BlueText copies the digit as the label
		// that flies to the pieces.
		m_SymbolicNum.transform.Find ("OneMinuend/BlueText").GetComponent<TextMesh> ().text = m_SymbolicNum.transform.Find("OneMinuend").GetComponent<TextMesh>().text;

		if (m_SymbolicNum.transform.Find ("OneMinuend/MoveText").gameObject.activeSelf) 
		{
			m_SymbolicNum.transform.Find ("OneMinuend/MoveText").GetComponent<TextMesh> ().color = Color.blue;
			// When the MoveText marker from a tens borrow is showing, the count is the digit plus
			// 10, e.g. 3 becomes 13.
			m_SymbolicNum.transform.Find ("OneMinuend/BlueText").GetComponent<TextMesh> ().text = (int.Parse (m_SymbolicNum.transform.Find ("OneMinuend").GetComponent<TextMesh> ().text) + 10).ToString ();
		}
		yield return new WaitForSeconds (0.2f);

		// The grey pass computes the same BlueText value as the blue pass.
		m_SymbolicNum.transform.Find("OneMinuend").GetComponent<TextMesh>().color = Color.gray;
		m_SymbolicNum.transform.Find ("OneMinuend/BlueText").GetComponent<TextMesh> ().text = m_SymbolicNum.transform.Find ("OneMinuend").GetComponent<TextMesh>().text;

		if (m_SymbolicNum.transform.Find ("OneMinuend/MoveText").gameObject.activeSelf) 
		{
			m_SymbolicNum.transform.Find ("OneMinuend/MoveText").GetComponent<TextMesh> ().color = Color.gray;
			m_SymbolicNum.transform.Find ("OneMinuend/BlueText").GetComponent<TextMesh> ().text = (int.Parse (m_SymbolicNum.transform.Find ("OneMinuend").GetComponent<TextMesh> ().text) + 10).ToString ();
		}

		m_SymbolicNum.transform.Find("OneMinuend/BlueText").gameObject.SetActive(true);

		// The label flies to (−3, 4.7), beside the minuend rows.
		iTween.MoveTo(m_SymbolicNum.transform.Find("OneMinuend/BlueText").gameObject, iTween.Hash("x", -3f,
			"y", 4.7f,
			"time", 0.5f,
			"easeType", "linear"));

		// Scale and rotation are written to the prefab itself, so every petal made afterwards, the
		// subtrahend row included, copies them. The width is read after scaling.
		m_petalPrefab.transform.localScale = new Vector3(0.7f, 0.7f, 1);
		m_petalPrefab.transform.localEulerAngles = new Vector3(0, 0, -35.21f);
		float 	m_petalWidth = m_petalPrefab.GetComponent<Renderer>().bounds.size.x;

		m_oneParent = new GameObject("OnePetal");

		// The number of minuend petals to create, taken from the label just computed.
		int temp = int.Parse(m_SymbolicNum.transform.Find("OneMinuend/BlueText").GetComponent<TextMesh>().text);

		// A zero count creates no minuend petals, draws no lines and has no wait.
		if(int.Parse(m_SymbolicNum.transform.Find("OneMinuend/BlueText").GetComponent<TextMesh>().text) != 0)
		{
			for(int i=0; i<temp; i++)
			{
				// Each petal starts hidden and only shows once the lines reach it; the child named
				// after the test's colour is switched on.
				m_petal = Instantiate(m_petalPrefab);
				m_petal.SetActive(false);
				m_petal.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);

				// Ten petals per row: indices 0–9 at y 2.7, 10 and up at y 1.2, both from x −7.
				// Spacing shrinks 0.02 per unit of the ones minuend, so 13 petals fill the top row
				// and put three below.
				if(i < 10)
					m_petal.transform.position = new Vector3(-7f + i*(m_petalWidth-0.02f*m_oneMinuend[m_currentTest]), 2.7f, 0);
				else
					m_petal.transform.position = new Vector3(-7f + (i-10)*(m_petalWidth-0.02f*m_oneMinuend[m_currentTest]), 1.2f, 0);

				m_petal.transform.SetParent (m_oneParent.transform);

				m_petalList.Add (m_petal);
			}

			yield return new WaitForSeconds(0.6f);

			for(int i=0; i<temp; i++)
			{
				// One point per petal, each starting just under the label. Each is paired with the
				// label as its end, so each line runs from the label to a moving point.
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicNum.transform.Find("OneMinuend/BlueText").position.x, m_SymbolicNum.transform.Find("OneMinuend/BlueText").position.y - 0.5f, 0);

				m_lineStartPos.Add (m_tempObj);
			}
			
			for(int i=0; i<m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add (m_SymbolicNum.transform.Find("OneMinuend/BlueText").gameObject);
			}

			// Turning the flag on makes Update draw the lines while the points tween to each
			// petal's position offset by (+0.65, +0.95).
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;

				for(int i=0; i<m_lineStartPos.Count; i++)
				{
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash(
						"x", m_petalList[i].transform.position.x + 0.65f,
						"y", m_petalList[i].transform.position.y + 0.95f,
						"time", 0.5f,
						"easeType", "linear"));
				}
			}
			yield return new WaitForSeconds(0.5f);

			for(int i=0; i<m_petalList.Count; i++)
			{
				// Petals appear only after the 0.5 s line travel.
				m_petalList[i].SetActive(true);
			}

			yield return new WaitForSeconds(0.1f);

			// Drawing stops and the points are destroyed. Both lists are cleared so the next phase
			// again pairs index i with piece i.
			m_isDrawLine = false;

			for(int i=0; i<m_lineStartPos.Count; i++)
			{
				Destroy (m_lineStartPos [i]);
			}

			m_lineStartPos.Clear ();
			m_lineEndPos.Clear ();
		}
		// The label hides whether or not petals were made.
		m_SymbolicNum.transform.Find("OneMinuend/BlueText").gameObject.SetActive(false);

		// second digital, substrahend
		m_SymbolicNum.transform.Find("OneSubtrahend").GetComponent<TextMesh>().color = Color.gray;
		// The subtrahend keeps its own grey colour. Its label copies the digit and flies to (−3,
		// 0.7), beside the subtrahend row.
		m_SymbolicNum.transform.Find("OneSubtrahend/BlueText").GetComponent<TextMesh>().text = m_SymbolicNum.transform.Find("OneSubtrahend").GetComponent<TextMesh>().text;
		m_SymbolicNum.transform.Find("OneSubtrahend/BlueText").gameObject.SetActive(true);

		iTween.MoveTo(m_SymbolicNum.transform.Find("OneSubtrahend/BlueText").gameObject, iTween.Hash("x", -3f,
			"y", 0.7f,
			"time", 0.5f,
			"easeType", "linear"));

		// The ones subtrahend text is never blank (see BuildSectionUI), so it parses here.
		if(int.Parse(m_SymbolicNum.transform.Find("OneSubtrahend/BlueText").GetComponent<TextMesh>().text) != 0)
		{
			temp = int.Parse(m_SymbolicNum.transform.Find("OneSubtrahend/BlueText").GetComponent<TextMesh>().text);
			for(int i=0; i<temp; i++)
			{
				m_petal = Instantiate(m_petalPrefab);
				m_petal.SetActive(false);
				m_petal.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				// One row at y −1.3. It uses the minuend spacing formula, so subtrahend petal i
				// has the same x as minuend petal i, and the flyover below moves straight up.
				m_petal.transform.position = new Vector3(-7f + (i)*(m_petalWidth-0.02f*m_oneMinuend[m_currentTest]), -1.3f, 0);
				
				m_petal.transform.SetParent (m_oneParent.transform);
				
				m_petalSubList.Add (m_petal);
			}

			yield return new WaitForSeconds(0.6f);

			for(int i=0; i<temp; i++)
			{
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicNum.transform.Find("OneSubtrahend/BlueText").position.x, m_SymbolicNum.transform.Find("OneSubtrahend/BlueText").position.y - 0.5f, 0);
				
				m_lineStartPos.Add (m_tempObj);
			}
			
			for(int i=0; i<m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add (m_SymbolicNum.transform.Find("OneSubtrahend/BlueText").gameObject);
			}
			
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				
				for(int i=0; i<m_lineStartPos.Count; i++)
				{
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash(
						"x", m_petalSubList[i].transform.position.x + 0.65f,
						"y", m_petalSubList[i].transform.position.y + 0.95f,
						"time", 0.5f,
						"easeType", "linear"));
				}
			}
			yield return new WaitForSeconds(0.5f);
			
			for(int i=0; i<m_petalSubList.Count; i++)
			{
				m_petalSubList[i].SetActive(true);
			}
			
			yield return new WaitForSeconds(0.1f);
			
			m_isDrawLine = false;
			
			for(int i=0; i<m_lineStartPos.Count; i++)
			{
				Destroy (m_lineStartPos [i]);
			}
			
			m_lineStartPos.Clear ();
			m_lineEndPos.Clear ();
		}
		else
			yield return new WaitForSeconds (0.5f);

		// When no subtrahend petals are made, the else wait of 0.5 s keeps the timing close to the
		// other path.
		m_SymbolicNum.transform.Find("OneSubtrahend/BlueText").gameObject.SetActive(false);

		// sub flag animation
		if(int.Parse(m_SymbolicNum.transform.Find("OneSubtrahend/BlueText").GetComponent<TextMesh>().text) != 0)
		{
			// The BlueSub flag walks from the last subtrahend petal back to the first, turning
			// each to its RedMesh child. The first hop takes 0.5 s and each later hop 0.1 s, so 7
			// petals take 1.1 s.
			m_SymbolicNum.transform.Find("SubFlag/BlueSub").gameObject.SetActive(true);
			
			for(int i=0; i<m_petalSubList.Count; i++)
			{
				if(i == 0)
				{
					iTween.MoveTo(m_SymbolicNum.transform.Find("SubFlag/BlueSub").gameObject, iTween.Hash("x", m_petalSubList[m_petalSubList.Count-1-i].transform.position.x + 0.25f,
						"y", m_petalSubList[m_petalSubList.Count-1-i].transform.position.y + 0.5f,
						"time", 0.5f,
						"easeType", "linear"));
				
					yield return new WaitForSeconds(0.5f);
				}
				else
				{
					iTween.MoveTo(m_SymbolicNum.transform.Find("SubFlag/BlueSub").gameObject, iTween.Hash("x", m_petalSubList[m_petalSubList.Count-1-i].transform.position.x + 0.25f,
						"y", m_petalSubList[m_petalSubList.Count-1-i].transform.position.y + 0.5f,
						"time", 0.1f,
						"easeType", "linear"));
				
					yield return new WaitForSeconds(0.1f);
				}

				// The colour child is swapped for RedMesh, marking the petal as one being taken
				// away.
				m_petalSubList[m_petalSubList.Count-1-i].transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(false);
				m_petalSubList[m_petalSubList.Count-1-i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}

		// The flag hides after the walk, or immediately when there was nothing to mark.
		m_SymbolicNum.transform.Find("SubFlag/BlueSub").gameObject.SetActive(false);

		yield return new WaitForSeconds(0.2f);

		// the rest petals and red minus
		if(m_petalList.Count >= m_petalSubList.Count)
		{
			// Enough minuend petals: each subtrahend petal i flies onto minuend petal i. The
			// minuend petals from index m_petalSubList.Count onward are the remainder, e.g. 13 − 7
			// leaves indices 7–12, six petals.
			for(int i=0; i<m_petalSubList.Count; i++)
			{
				iTween.MoveTo (m_petalSubList[i], iTween.Hash("x", m_petalList[i].transform.position.x,
					"y", m_petalList[i].transform.position.y,
					"time", 0.5f,
					"easeType", "linear"));
			}
			yield return new WaitForSeconds(0.5f);

			for(int i=0; i<m_petalSubList.Count; i++)
			{
				// Each balloon gets local z rotation 35, and its world z is reset to 0 while x and
				// y are kept.
				m_petalSubList[i].transform.Find("RedMesh/RedBalloon").localEulerAngles = new Vector3(0, 0, 35);
				m_petalSubList[i].transform.Find("RedMesh/RedBalloon").position = new Vector3(m_petalSubList[i].transform.Find("RedMesh/RedBalloon").position.x,
					m_petalSubList[i].transform.Find("RedMesh/RedBalloon").position.y, 0);
				m_petalSubList[i].transform.Find("RedMesh/RedBalloon").gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);

			for(int i=0; i<m_petalSubList.Count; i++)
			{
				// Each cancelled pair rises to y 7.2 together over one second.
				iTween.MoveTo (m_petalSubList[i], iTween.Hash("y", 7.2f,
					"time", 1,
					"easeType", "linear"));
				iTween.MoveTo (m_petalList[i], iTween.Hash("y", 7.2f,
					"time", 1,
					"easeType", "linear"));
			}
			yield return new WaitForSeconds(1f);

			// Leftover petals regroup into one row at y −3.8 from x −7, spaced 0.25 tighter than
			// the petal width.
			if(m_petalList.Count - m_petalSubList.Count != 0)
			{
				for(int i=m_petalSubList.Count; i<m_petalList.Count; i++)
				{
					iTween.MoveTo (m_petalList[i], iTween.Hash("x", -7f + (i-m_petalSubList.Count)*(m_petalWidth-0.25f),
						"y", -3.8f,
						"time", 0.5f,
						"easeType", "linear"));
				}
			}

			// The answer digit starts at (−3, −5.3), below the leftover row.
			m_answer = Instantiate(m_answerPrefab);
			m_answer.name = "Answer1";
			m_answer.transform.position = new Vector3(-3, -5.3f, 0);

			// With a remainder, a line runs from each leftover petal to the answer. Point i starts
			// on petal sub + i, which is also its end, and then tweens to just above the answer.
			if(m_petalList.Count - m_petalSubList.Count != 0)
			{
				yield return new WaitForSeconds(0.6f);

				for(int i=m_petalSubList.Count; i<m_petalList.Count; i++)
				{
					GameObject m_tempObj = new GameObject("Point");
					m_tempObj.transform.position = new Vector3(m_petalList[i].transform.position.x, m_petalList[i].transform.position.y, 0);
					
					m_lineStartPos.Add (m_tempObj);
				}
				
				for(int i=0; i<m_lineStartPos.Count; i++)
				{
					m_lineEndPos.Add (m_petalList[i+m_petalSubList.Count]);
				}
				
				if(m_lineStartPos.Count > 0)
				{
					m_isDrawLine = true;
					
					for(int i=0; i<m_lineStartPos.Count; i++)
					{
						iTween.MoveTo (m_lineStartPos [i], iTween.Hash("x", m_answer.transform.position.x,
							"y", m_answer.transform.position.y + 0.5f,
							"time", 0.5f,
							"easeType", "linear"));
					}
				}

				yield return new WaitForSeconds(0.5f);
				// A remainder under 10 shows LessTen/n. Ten or more shows the "10/1" digit plus
				// its child for n % 10, e.g. 11 shows 10/1 and 10/1/1.
				if(m_petalList.Count - m_petalSubList.Count < 10)
					m_answer.transform.Find("LessTen/"+(m_petalList.Count - m_petalSubList.Count).ToString()).gameObject.SetActive(true);
				else
				{
					m_answer.transform.Find("10/1").gameObject.SetActive(true);
					m_answer.transform.Find("10/1/"+((m_petalList.Count - m_petalSubList.Count) % 10).ToString()).gameObject.SetActive(true);
				}

				yield return new WaitForSeconds(0.2f);

				for(int i=m_petalSubList.Count; i<m_petalList.Count; i++)
				{
					// The leftover petals hide once the answer digit appears, as if absorbed into
					// it.
					m_petalList[i].SetActive(false);
				}

				m_isDrawLine = false;
				
				for(int i=0; i<m_lineStartPos.Count; i++)
				{
					Destroy (m_lineStartPos [i]);
				}
				
				m_lineStartPos.Clear ();
				m_lineEndPos.Clear ();
			}
			else
			{
				// A zero remainder has no pieces to draw lines from, so LessTen/0 is shown
				// directly.
				if(m_petalList.Count - m_petalSubList.Count < 10)
					m_answer.transform.Find("LessTen/"+(m_petalList.Count - m_petalSubList.Count).ToString()).gameObject.SetActive(true);
				else
				{
					m_answer.transform.Find("10/1").gameObject.SetActive(true);
					m_answer.transform.Find("10/1/"+((m_petalList.Count - m_petalSubList.Count) % 10).ToString()).gameObject.SetActive(true);
				}
			}

			// The counted remainder is compared with the digit the player picked.
			if(m_petalList.Count - m_petalSubList.Count == m_temp)
			{
				// m_temp is a single digit, so this branch only meets remainders below 10, and the
				// LessTen child always exists. The answer flies onto OneBlueBg.
				iTween.MoveTo(m_answer, iTween.Hash("x", m_SymbolicNum.transform.Find("OneBlueBg").position.x,
					"y", m_SymbolicNum.transform.Find("OneBlueBg").position.y,
					"time", 1,
					"easeType", "linear"));

				yield return new WaitForSeconds(1);

				// The answer turns green and is reparented under OneBlueBg so it moves with the
				// problem from now on.
				m_answer.transform.Find("LessTen/"+(m_petalList.Count - m_petalSubList.Count).ToString()).GetComponent<SpriteRenderer>().color = Color.green;
				m_answer.transform.SetParent(m_SymbolicNum.transform.Find("OneBlueBg"));

				iTween.ScaleTo(m_backGround, iTween.Hash("x", 3.27f,
					"time", 1,
					"easeType", "linear"));

				// The problem slides back to x 0 as the background returns to 3.27, undoing the
				// opening move.
				iTween.MoveTo(m_SymbolicNum, iTween.Hash("x", 0,
					"time", 1,
					"easeType", "linear"));

				// ShowNum returns 1.28 units further left, ready for the tens column.
				m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(true);
				m_SymbolicNum.transform.Find("ShowNum").position = new Vector3(m_SymbolicNum.transform.Find("ShowNum").position.x - 1.28f, m_SymbolicNum.transform.Find("ShowNum").position.y, 0);

				// The highlight moves to the tens: the plain Ten sprite hides, TenBlueBg shows,
				// and the yellow line moves under the tens minuend. BlueSub is parked at (2.3, 0,
				// 0).
				m_SymbolicNum.transform.Find("Ten").GetComponent<SpriteRenderer>().enabled = false;
				m_SymbolicNum.transform.Find("Ten/TenBlueBg").gameObject.SetActive(true);
				m_SymbolicNum.transform.Find("YellowLine").position = new Vector3(m_SymbolicNum.transform.Find("TenMinuend").position.x, m_SymbolicNum.transform.Find("YellowLine").position.y, 0);
				m_SymbolicNum.transform.Find("SubFlag/BlueSub").position = new Vector3(2.3f, 0, 0);

				// HundredToTen returns only if the hundreds digit has not been struck yet.
				if(!m_SymbolicNum.transform.Find("HundredMinuend/RedLine").gameObject.activeSelf)
					m_SymbolicNum.transform.Find("HundredToTen").gameObject.SetActive(true);

				// The unlock waits for the one-second layout tweens to finish.
				yield return new WaitForSeconds(1.05f);

				m_controlRodo = false;
			}
			else
			{
				// A wrong answer stops left of OneBlueBg: 0.5 units for one digit, 1 unit for two,
				// so it does not cover the slot.
				if(m_petalList.Count - m_petalSubList.Count < 10)
				{
					iTween.MoveTo(m_answer, iTween.Hash("x", m_SymbolicNum.transform.Find("OneBlueBg").position.x - 0.5f,
						"y", m_SymbolicNum.transform.Find("OneBlueBg").position.y,
						"time", 1,
						"easeType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_answer, iTween.Hash("x", m_SymbolicNum.transform.Find("OneBlueBg").position.x - 1,
						"y", m_SymbolicNum.transform.Find("OneBlueBg").position.y,
						"time", 1,
						"easeType", "linear"));
				}

				yield return new WaitForSeconds(1);

				if(m_petalList.Count - m_petalSubList.Count < 10)
					m_answer.transform.Find("LessTen/"+(m_petalList.Count - m_petalSubList.Count).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
				else
				{
					m_answer.transform.Find("10/1").GetComponent<SpriteRenderer>().color = Color.red;
					m_answer.transform.Find("10/1/"+((m_petalList.Count - m_petalSubList.Count) % 10).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
				}

				// The red answer becomes the error object, and MoveErrorObject ends the test as
				// failed.
				m_errorFlowerArray.Add(m_answer);
				MoveErrorObject();
			}
		}
		else
		{
			// More subtrahend than minuend: only the first m_petalList.Count pairs cancel. E.g. 3
			// − 7 cancels pairs 0–2. Here the balloon is also nudged 0.15 left.
			for(int i=0; i<m_petalList.Count; i++)
			{
				iTween.MoveTo (m_petalSubList[i], iTween.Hash("x", m_petalList[i].transform.position.x,
					"y", m_petalList[i].transform.position.y,
					"time", 0.5f,
					"easeType", "linear"));
			}
			yield return new WaitForSeconds(0.5f);


			for(int i=0; i<m_petalList.Count; i++)
			{
				m_petalSubList[i].transform.Find("RedMesh/RedBalloon").localEulerAngles = new Vector3(0, 0, 35);
				m_petalSubList[i].transform.Find("RedMesh/RedBalloon").position = new Vector3(m_petalSubList[i].transform.Find("RedMesh/RedBalloon").position.x - 0.15f,
					m_petalSubList[i].transform.Find("RedMesh/RedBalloon").position.y, 0);
				m_petalSubList[i].transform.Find("RedMesh/RedBalloon").gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);

			for(int i=0; i<m_petalList.Count; i++)
			{
				iTween.MoveTo (m_petalSubList[i], iTween.Hash("y", 8,
					"time", 1,
					"easeType", "linear"));
				iTween.MoveTo (m_petalList[i], iTween.Hash("y", 8,
					"time", 1,
					"easeType", "linear"));
			}
			yield return new WaitForSeconds(1f);

			// The subtrahend petals left over (indices 3–6 in the 3 − 7 example) become the error
			// objects.
			for(int i=m_petalList.Count;i<m_petalSubList.Count;i++)
			{
				m_errorFlowerArray.Add (m_petalSubList[i]);
			}
			MoveErrorObject();
		}
	}

	/// <summary>
	/// Checks the tens column with flowers, in the same phase order as OneAnimation. The minuend
	/// count depends on which borrows struck the tens and hundreds digits. On a correct answer the
	/// highlight moves to the hundreds column and input unlocks.
	/// </summary>
	private IEnumerator TenAnimation(int m_temp)
	{
		yield return new WaitForSeconds (0.5f);
		
		// move background and symbolic number
		iTween.ScaleTo(m_backGround, iTween.Hash("x", 1,
			"time", 1,
			"easeType", "linear"));
		
		iTween.MoveTo(m_SymbolicNum, iTween.Hash("x", 5.85f,
			"time", 1,
			"easeType", "linear"));
		
		yield return new WaitForSeconds (1);
		
		// separate the minuend
		if(m_SymbolicNum.transform.Find("TenMinuend/RedLine").gameObject.activeSelf && 
		   m_SymbolicNum.transform.Find("HundredMinuend/RedLine").gameObject.activeSelf)
		{
			// Both digits struck: MoveNum has already written tens + 10 − 1 into Remainder, e.g. 2
			// becomes 11.
			m_SymbolicNum.transform.Find("TenMinuend/Remainder").GetComponent<TextMesh>().color = Color.blue;
			m_SymbolicNum.transform.Find("TenMinuend/BlueText").GetComponent<TextMesh>().text = int.Parse(m_SymbolicNum.transform.Find("TenMinuend/Remainder").GetComponent<TextMesh>().text).ToString();
		}
		else if(m_SymbolicNum.transform.Find("TenMinuend/RedLine").gameObject.activeSelf && 
		        !m_SymbolicNum.transform.Find("HundredMinuend/RedLine").gameObject.activeSelf)
		{
			// Only the tens was struck, lending to the ones: Remainder holds tens − 1, e.g. 2
			// becomes 1.
			m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().color = Color.blue;
			m_SymbolicNum.transform.Find("TenMinuend/BlueText").GetComponent<TextMesh>().text = int.Parse(m_SymbolicNum.transform.Find("TenMinuend/Remainder").GetComponent<TextMesh>().text).ToString();
		}
		else if(!m_SymbolicNum.transform.Find("TenMinuend/RedLine").gameObject.activeSelf && 
		        m_SymbolicNum.transform.Find("HundredMinuend/RedLine").gameObject.activeSelf)
		{
			// Only the hundreds was struck: the tens received 10 and lent nothing, so the count is
			// the digit plus 10, e.g. 0 becomes 10.
			m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().color = Color.blue;
			m_SymbolicNum.transform.Find("TenMinuend/BlueText").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().text) + 10).ToString();
		}
		else
		{
			// No borrow: the tens minuend digit is the count.
			m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().color = Color.blue;
			m_SymbolicNum.transform.Find("TenMinuend/BlueText").GetComponent<TextMesh>().text = int.Parse(m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().text).ToString();
		}
		
		yield return new WaitForSeconds(0.2f);
		
		m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().color = Color.gray;
		m_SymbolicNum.transform.Find("TenMinuend/Remainder").GetComponent<TextMesh>().color = Color.gray;

		// The carried-in "1" marker greys with the digits when it is showing.
		if(m_SymbolicNum.transform.Find("TenMinuend/ShowMoveText").gameObject.activeSelf)
			m_SymbolicNum.transform.Find("TenMinuend/ShowMoveText").GetComponent<TextMesh>().color = Color.gray;

		// When the MoveText marker is still showing, the count is replaced by the digit plus 10.
		if(m_SymbolicNum.transform.Find ("TenMinuend/MoveText").gameObject.activeSelf)
		{
			m_SymbolicNum.transform.Find ("TenMinuend/MoveText").GetComponent<TextMesh>().color = Color.gray;
			m_SymbolicNum.transform.Find ("TenMinuend/BlueText").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find ("TenMinuend").GetComponent<TextMesh>().text) + 10).ToString();
		}
		
		m_SymbolicNum.transform.Find("TenMinuend/BlueText").gameObject.SetActive(true);
		
		iTween.MoveTo(m_SymbolicNum.transform.Find("TenMinuend/BlueText").gameObject, iTween.Hash("x", -3f,
			"y", 4.7f,
			"time", 0.5f,
			"easeType", "linear"));
		
		// Flower spacing is the prefab width minus 0.1, then ×0.85 and minus 0.005 per unit of the
		// tens minuend. There are ten per row, at y 3.2 and 1.7.
		float 	m_petalWidth = m_flowerPrefab.GetComponent<Renderer>().bounds.size.x - 0.1f;
		
		// Parent for the tens minuend flowers; NewTest destroys it.
		m_tenParent = new GameObject("TenPetal");
		
		int temp = int.Parse(m_SymbolicNum.transform.Find("TenMinuend/BlueText").GetComponent<TextMesh>().text);
		if(int.Parse(m_SymbolicNum.transform.Find("TenMinuend/BlueText").GetComponent<TextMesh>().text) != 0)
		{
			for(int i=0; i<temp; i++)
			{
				m_flower = Instantiate(m_flowerPrefab);
				m_flower.SetActive(false);
				m_flower.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				
				if(i < 10)
					m_flower.transform.position = new Vector3(-7f + i*(m_petalWidth*0.85f-0.005f*m_tenMinuend[m_currentTest]), 3.2f, 0);
				else
					m_flower.transform.position = new Vector3(-7f + (i-10)*(m_petalWidth*0.85f-0.005f*m_tenMinuend[m_currentTest]), 1.7f, 0);

				m_flower.transform.SetParent (m_tenParent.transform);
				
				m_flowerList.Add (m_flower);
			}

			yield return new WaitForSeconds(0.6f);
			
			for(int i=0; i<temp; i++)
			{
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicNum.transform.Find("TenMinuend/BlueText").position.x, m_SymbolicNum.transform.Find("TenMinuend/BlueText").position.y - 0.5f, 0);
				
				m_lineStartPos.Add (m_tempObj);
			}
			
			for(int i=0; i<m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add (m_SymbolicNum.transform.Find("TenMinuend/BlueText").gameObject);
			}
			
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				
				for(int i=0; i<m_lineStartPos.Count; i++)
				{
					// Unlike the petals, the points tween exactly onto each flower's position.
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash(
						"x", m_flowerList[i].transform.position.x,
						"y", m_flowerList[i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"));
				}
			}
			yield return new WaitForSeconds(0.5f);
			
			for(int i=0; i<m_flowerList.Count; i++)
			{
				m_flowerList[i].SetActive(true);
			}
			
			yield return new WaitForSeconds(0.1f);
			
			m_isDrawLine = false;
			
			for(int i=0; i<m_lineStartPos.Count; i++)
			{
				Destroy (m_lineStartPos [i]);
			}
			
			m_lineStartPos.Clear ();
			m_lineEndPos.Clear ();
		}
		m_SymbolicNum.transform.Find("TenMinuend/BlueText").gameObject.SetActive(false);
		
		// second digital, substrahend
		m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().color = Color.gray;
		// A blank tens subtrahend is replaced by "0" so int.Parse, which rejects an empty string,
		// can read it. The blank is restored once the value is copied.
		if (m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().text == string.Empty)
			m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().text = 0.ToString ();
		m_SymbolicNum.transform.Find("TenSubtrahend/BlueText").GetComponent<TextMesh>().text = m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().text;
		m_SymbolicNum.transform.Find("TenSubtrahend/BlueText").gameObject.SetActive(true);
		
		iTween.MoveTo(m_SymbolicNum.transform.Find("TenSubtrahend/BlueText").gameObject, iTween.Hash("x", -3f,
			"y", 0.7f,
			"time", 0.5f,
			"easeType", "linear"));
		
		// temp now holds the tens subtrahend count for the loops below.
		temp = int.Parse(m_SymbolicNum.transform.Find("TenSubtrahend/BlueText").GetComponent<TextMesh>().text);
		if (int.Parse(m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().text) == 0)
			m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().text = string.Empty;
		
		if(int.Parse(m_SymbolicNum.transform.Find("TenSubtrahend/BlueText").GetComponent<TextMesh>().text) != 0)
		{
			for(int i=0; i<temp; i++)
			{
				m_flower = Instantiate(m_flowerPrefab);
				m_flower.SetActive(false);
				m_flower.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				// The tens subtrahend row sits at y −0.8, using the minuend spacing so subtrahend
				// flower i lines up under minuend flower i.
				m_flower.transform.position = new Vector3(-7f + i*(m_petalWidth*0.85f-0.005f*m_tenMinuend[m_currentTest]), -0.8f, 0);
				
				m_flower.transform.SetParent (m_oneParent.transform);
				
				m_flowerSubList.Add (m_flower);
			}

			yield return new WaitForSeconds(0.6f);
			
			for(int i=0; i<temp; i++)
			{
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicNum.transform.Find("TenSubtrahend/BlueText").position.x, m_SymbolicNum.transform.Find("TenSubtrahend/BlueText").position.y - 0.5f, 0);
				
				m_lineStartPos.Add (m_tempObj);
			}
			
			for(int i=0; i<m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add (m_SymbolicNum.transform.Find("TenSubtrahend/BlueText").gameObject);
			}
			
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				
				for(int i=0; i<m_lineStartPos.Count; i++)
				{
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash(
						"x", m_flowerSubList[i].transform.position.x,
						"y", m_flowerSubList[i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"));
				}
			}
			yield return new WaitForSeconds(0.5f);
			
			for(int i=0; i<m_flowerSubList.Count; i++)
			{
				m_flowerSubList[i].SetActive(true);
			}
			
			yield return new WaitForSeconds(0.1f);
			
			m_isDrawLine = false;
			
			for(int i=0; i<m_lineStartPos.Count; i++)
			{
				Destroy (m_lineStartPos [i]);
			}
			
			m_lineStartPos.Clear ();
			m_lineEndPos.Clear ();
			m_SymbolicNum.transform.Find("TenSubtrahend/BlueText").gameObject.SetActive(false);
		}
		else
		{
			// With no subtrahend flowers, the else branch waits 0.6 s and hides the label.
			yield return new WaitForSeconds (0.6f);
			m_SymbolicNum.transform.Find("TenSubtrahend/BlueText").gameObject.SetActive(false);
		}
		
		// sub flag animation
		if(int.Parse(m_SymbolicNum.transform.Find("TenSubtrahend/BlueText").GetComponent<TextMesh>().text) != 0)
		{
			// The flag walks the subtrahend flowers from last to first as in the ones column, but
			// at each flower's own y with no upward offset.
			m_SymbolicNum.transform.Find("SubFlag/BlueSub").gameObject.SetActive(true);
			
			for(int i=0; i<m_flowerSubList.Count; i++)
			{
				if(i == 0)
				{
					iTween.MoveTo(m_SymbolicNum.transform.Find("SubFlag/BlueSub").gameObject, iTween.Hash("x", m_flowerSubList[m_flowerSubList.Count-1-i].transform.position.x + 0.25f,
						"y", m_flowerSubList[m_flowerSubList.Count-1-i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"));
					
					yield return new WaitForSeconds(0.5f);
				}
				else
				{
					iTween.MoveTo(m_SymbolicNum.transform.Find("SubFlag/BlueSub").gameObject, iTween.Hash("x", m_flowerSubList[m_flowerSubList.Count-1-i].transform.position.x + 0.25f,
						"y", m_flowerSubList[m_flowerSubList.Count-1-i].transform.position.y,
						"time", 0.1f,
						"easeType", "linear"));
					
					yield return new WaitForSeconds(0.1f);
				}

				m_flowerSubList[m_flowerSubList.Count-1-i].transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(false);
				m_flowerSubList[m_flowerSubList.Count-1-i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
			
			m_SymbolicNum.transform.Find("SubFlag/BlueSub").gameObject.SetActive(false);
		}
		
		yield return new WaitForSeconds(0.2f);
		
		// the rest petals and red minus
		if(m_flowerList.Count >= m_flowerSubList.Count)
		{
			// Pairs cancel only if there are subtrahend flowers. A zero subtrahend skips the
			// flyover and its waits.
			if(m_flowerSubList.Count != 0)
			{
				for(int i=0; i<m_flowerSubList.Count; i++)
				{
					iTween.MoveTo (m_flowerSubList[i], iTween.Hash("x", m_flowerList[i].transform.position.x,
						"y", m_flowerList[i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"));
				}
				yield return new WaitForSeconds(0.5f);
				
				for(int i=0; i<m_flowerSubList.Count; i++)
				{
					m_flowerSubList[i].transform.Find("RedMesh/RedBalloon").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				
				for(int i=0; i<m_flowerSubList.Count; i++)
				{
					iTween.MoveTo (m_flowerSubList[i], iTween.Hash("y", 7f,
						"time", 1,
						"easeType", "linear"));
					iTween.MoveTo (m_flowerList[i], iTween.Hash("y", 7f,
						"time", 1,
						"easeType", "linear"));
				}
				yield return new WaitForSeconds(1f);
			}
			
			if(m_flowerList.Count - m_flowerSubList.Count != 0)
			{
				for(int i=m_flowerSubList.Count; i<m_flowerList.Count; i++)
				{
					// Leftover flowers move to a row at y −3 and shrink to scale 0.4 as they go.
					iTween.MoveTo (m_flowerList[i], iTween.Hash("x", -7f + (i-m_flowerSubList.Count)*(m_petalWidth*0.85f-0.25f),
						"y", -3f,
						"time", 0.5f,
						"easeType", "linear"));
					iTween.ScaleTo(m_flowerList[i],iTween.Hash("x", 0.4f,
						"y", 0.4f,
					   "time", 0.5f,
						"easeType", "linear"));
				}
			}
			
			// A fresh answer object is created for this column. The ones answer was reparented
			// under OneBlueBg on success, so it is not replaced.
			m_answer = Instantiate(m_answerPrefab);
			m_answer.name = "Answer2";
			m_answer.transform.position = new Vector3(-3, -5.3f, 0);
			
			if(m_flowerList.Count - m_flowerSubList.Count != 0)
			{
				yield return new WaitForSeconds(0.6f);
				
				for(int i=m_flowerSubList.Count; i<m_flowerList.Count; i++)
				{
					GameObject m_tempObj = new GameObject("Point");
					m_tempObj.transform.position = new Vector3(m_flowerList[i].transform.position.x, m_flowerList[i].transform.position.y, 0);
					
					m_lineStartPos.Add (m_tempObj);
				}
				
				for(int i=0; i<m_lineStartPos.Count; i++)
				{
					m_lineEndPos.Add (m_flowerList[i+m_flowerSubList.Count]);
				}
				
				if(m_lineStartPos.Count > 0)
				{
					m_isDrawLine = true;
					
					for(int i=0; i<m_lineStartPos.Count; i++)
					{
						iTween.MoveTo (m_lineStartPos [i], iTween.Hash("x", m_answer.transform.position.x,
							"y", m_answer.transform.position.y + 0.5f,
							"time", 0.5f,
							"easeType", "linear"));
					}
				}
				
				yield return new WaitForSeconds(0.5f);
				
				// Here m_lineStartPos holds one point per leftover flower, so its count equals the
				// remainder. Ten or more uses the 10/1 digits.
				if(m_lineStartPos.Count < 10)
					m_answer.transform.Find("LessTen/"+(m_flowerList.Count - m_flowerSubList.Count).ToString()).gameObject.SetActive(true);
				else
				{
					m_answer.transform.Find("10/1").gameObject.SetActive(true);
					m_answer.transform.Find("10/1/"+((m_flowerList.Count - m_flowerSubList.Count) % 10).ToString()).gameObject.SetActive(true);
				}
	
				yield return new WaitForSeconds(0.2f);
				
				for(int i=m_flowerSubList.Count; i<m_flowerList.Count; i++)
				{
					m_flowerList[i].SetActive(false);
				}
				
				m_isDrawLine = false;
				
				for(int i=0; i<m_lineStartPos.Count; i++)
				{
					Destroy (m_lineStartPos [i]);
				}
				
				m_lineStartPos.Clear ();
				m_lineEndPos.Clear ();
			}
			else
			{
				// The earlier phases cleared the point list, so its count is 0 here and LessTen/0
				// is shown.
				if(m_lineStartPos.Count < 10)
					m_answer.transform.Find("LessTen/"+(m_flowerList.Count - m_flowerSubList.Count).ToString()).gameObject.SetActive(true);
				else
				{
					m_answer.transform.Find("10/1").gameObject.SetActive(true);
					m_answer.transform.Find("10/1/"+((m_flowerList.Count - m_flowerSubList.Count) % 10).ToString()).gameObject.SetActive(true);
				}
			}
			
			// A match works as in the ones column. The answer settles into TenBlueBg in green,
			// ShowNum moves another 1.28 left, the hundreds get the blue highlight, and the yellow
			// line moves under the hundreds minuend.
			if(m_flowerList.Count - m_flowerSubList.Count == m_temp)
			{
				iTween.MoveTo(m_answer, iTween.Hash("x", m_SymbolicNum.transform.Find("Ten/TenBlueBg").position.x,
					"y", m_SymbolicNum.transform.Find("Ten/TenBlueBg").position.y,
					"time", 1,
					"easeType", "linear"));

				yield return new WaitForSeconds(1);

				m_answer.transform.Find("LessTen/"+(m_flowerList.Count - m_flowerSubList.Count).ToString()).GetComponent<SpriteRenderer>().color = Color.green;
				m_answer.transform.SetParent(m_SymbolicNum.transform.Find("Ten/TenBlueBg"));

				iTween.ScaleTo(m_backGround, iTween.Hash("x", 3.27f,
					"time", 1,
					"easeType", "linear"));
				
				iTween.MoveTo(m_SymbolicNum, iTween.Hash("x", 0,
					"time", 1,
					"easeType", "linear"));
				
				m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(true);
				m_SymbolicNum.transform.Find("ShowNum").position = new Vector3(m_SymbolicNum.transform.Find("ShowNum").position.x - 1.28f, m_SymbolicNum.transform.Find("ShowNum").position.y, 0);

				m_SymbolicNum.transform.Find("Hundred").GetComponent<SpriteRenderer>().enabled = false;
				m_SymbolicNum.transform.Find("Hundred/HundredBlueBg").gameObject.SetActive(true);
				m_SymbolicNum.transform.Find("YellowLine").position = new Vector3(m_SymbolicNum.transform.Find("HundredMinuend").position.x, m_SymbolicNum.transform.Find("YellowLine").position.y, 0);
				m_SymbolicNum.transform.Find("SubFlag/BlueSub").position = new Vector3(2.3f, 0, 0);

				yield return new WaitForSeconds(1.05f);
				
				// Input unlocks for the hundreds pick after the layout tweens finish.
				m_controlRodo = false;
			}
			else
			{
				// A wrong tens answer stops 1 unit left of its slot for any digit count.
				iTween.MoveTo(m_answer, iTween.Hash("x", m_SymbolicNum.transform.Find("Ten/TenBlueBg").position.x - 1,
					"y", m_SymbolicNum.transform.Find("Ten/TenBlueBg").position.y,
					"time", 1,
					"easeType", "linear"));

				yield return new WaitForSeconds(1);

				if(m_flowerList.Count - m_flowerSubList.Count < 10)
					m_answer.transform.Find("LessTen/"+(m_flowerList.Count - m_flowerSubList.Count).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
				else
				{
					m_answer.transform.Find("10/1").GetComponent<SpriteRenderer>().color = Color.red;
					m_answer.transform.Find("10/1/"+((m_flowerList.Count - m_flowerSubList.Count) % 10).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
				}

				m_errorFlowerArray.Add(m_answer);
				MoveErrorObject();
			}
		}
		else
		{
			// As in the ones column, extra subtrahend flowers beyond the minuend count become
			// error objects.
			for(int i=0; i<m_flowerList.Count; i++)
			{
				iTween.MoveTo (m_flowerSubList[i], iTween.Hash("x", m_flowerList[i].transform.position.x,
					"y", m_flowerList[i].transform.position.y,
					"time", 0.5f,
					"easeType", "linear"));
			}
			yield return new WaitForSeconds(0.5f);
			
			for(int i=0; i<m_flowerList.Count; i++)
			{
				m_flowerSubList[i].transform.Find("RedMesh/RedBalloon").gameObject.SetActive(true);
			}			
			yield return new WaitForSeconds(0.2f);
			
			for(int i=0; i<m_flowerList.Count; i++)
			{
				iTween.MoveTo (m_flowerSubList[i], iTween.Hash("y", 7f,
					"time", 1,
					"easeType", "linear"));
				iTween.MoveTo (m_flowerList[i], iTween.Hash("y", 7f,
					"time", 1,
					"easeType", "linear"));
			}
			yield return new WaitForSeconds(1f);
			
			for(int i=m_flowerList.Count;i<m_flowerSubList.Count;i++)
			{
				m_errorFlowerArray.Add (m_flowerSubList[i]);
			}
			MoveErrorObject();
		}
	}

	/// <summary>
	/// Checks the hundreds column with flower bundles, in the same phase order. A match ends the
	/// test: the layout slides up, m_currentTestIsCorrect is set, and Finish runs one second later.
	/// A mismatch goes to MoveErrorObject.
	/// </summary>
	private IEnumerator HundredAnimation(int m_temp)
	{
		yield return new WaitForSeconds (0.5f);
		
		// move background and symbolic number
		iTween.ScaleTo(m_backGround, iTween.Hash("x", 1,
			"time", 1,
			"easeType", "linear"));
		
		iTween.MoveTo(m_SymbolicNum, iTween.Hash("x", 5.85f,
			"time", 1,
			"easeType", "linear"));
		
		yield return new WaitForSeconds (1);
		
		// separate the minuend
		if(m_SymbolicNum.transform.Find("HundredMinuend/RedLine").gameObject.activeSelf)
		{
			// A struck hundreds digit has lent one to the tens, so the count is the digit minus 1,
			// e.g. 4 becomes 3.
			m_SymbolicNum.transform.Find("HundredMinuend/Remainder").GetComponent<TextMesh>().color = Color.blue;
			m_SymbolicNum.transform.Find("HundredMinuend/BlueText").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().text) - 1).ToString();
		}
		else 
		{
			m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().color = Color.blue;
			m_SymbolicNum.transform.Find("HundredMinuend/BlueText").GetComponent<TextMesh>().text = m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().text;
		}
		
		// When the MoveText marker is showing, the count becomes the digit plus 10.
		if(m_SymbolicNum.transform.Find ("HundredMinuend/MoveText").gameObject.activeSelf)
		{
			m_SymbolicNum.transform.Find ("HundredMinuend/MoveText").GetComponent<TextMesh>().color = Color.blue;
			m_SymbolicNum.transform.Find ("HundredMinuend/BlueText").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find ("HundredMinuend").GetComponent<TextMesh>().text) + 10).ToString();
		}
		yield return new WaitForSeconds(0.2f);
		
		m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().color = Color.gray;
		m_SymbolicNum.transform.Find("HundredMinuend/Remainder").GetComponent<TextMesh>().color = Color.gray;

		if(m_SymbolicNum.transform.Find ("HundredMinuend/MoveText").gameObject.activeSelf)
		{
			m_SymbolicNum.transform.Find ("HundredMinuend/MoveText").GetComponent<TextMesh>().color = Color.gray;
			m_SymbolicNum.transform.Find ("HundredMinuend/BlueText").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find ("HundredMinuend").GetComponent<TextMesh>().text) + 10).ToString();
		}

		
		m_SymbolicNum.transform.Find("HundredMinuend/BlueText").gameObject.SetActive(true);
		
		iTween.MoveTo(m_SymbolicNum.transform.Find("HundredMinuend/BlueText").gameObject, iTween.Hash("x", -3f,
			"y", 4.7f,
			"time", 0.5f,
			"easeType", "linear"));
		
		// Bundle spacing is the prefab width plus 0.5, minus 0.02 per unit of the ones minuend.
		// Rows sit at y 3.2 and 1.7.
		float 	m_petalWidth = m_moreFlowersPrefab.GetComponent<Renderer>().bounds.size.x + 0.5f;
		
		// The "HundredPetal" parent is stored in m_tenParent, the field NewTest destroys.
		m_tenParent = new GameObject("HundredPetal");
		
		int temp = int.Parse(m_SymbolicNum.transform.Find("HundredMinuend/BlueText").GetComponent<TextMesh>().text);
		if(int.Parse(m_SymbolicNum.transform.Find("HundredMinuend/BlueText").GetComponent<TextMesh>().text) != 0)
		{
			for(int i=0; i<temp; i++)
			{
				m_moreFlowers = Instantiate(m_moreFlowersPrefab);
				m_moreFlowers.SetActive(false);
				m_moreFlowers.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				
				if(i < 10)
					m_moreFlowers.transform.position = new Vector3(-7f + i*(m_petalWidth-0.02f*m_oneMinuend[m_currentTest]), 3.2f, 0);
				else
					m_moreFlowers.transform.position = new Vector3(-7f + (i-10)*(m_petalWidth-0.02f*m_oneMinuend[m_currentTest]), 1.7f, 0);

				m_moreFlowers.transform.SetParent (m_tenParent.transform);
				
				m_moreFlowersList.Add (m_moreFlowers);
			}

			yield return new WaitForSeconds(0.6f);
			
			for(int i=0; i<temp; i++)
			{
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicNum.transform.Find("HundredMinuend/BlueText").position.x, m_SymbolicNum.transform.Find("HundredMinuend/BlueText").position.y - 0.5f, 0);
				
				m_lineStartPos.Add (m_tempObj);
			}
			
			for(int i=0; i<m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add (m_SymbolicNum.transform.Find("HundredMinuend/BlueText").gameObject);
			}
			
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				
				for(int i=0; i<m_lineStartPos.Count; i++)
				{
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash(
						"x", m_moreFlowersList[i].transform.position.x,
						"y", m_moreFlowersList[i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"));
				}
			}
			yield return new WaitForSeconds(0.5f);
			
			for(int i=0; i<m_moreFlowersList.Count; i++)
			{
				m_moreFlowersList[i].SetActive(true);
			}
			
			yield return new WaitForSeconds(0.1f);
			
			m_isDrawLine = false;
			
			for(int i=0; i<m_lineStartPos.Count; i++)
			{
				Destroy (m_lineStartPos [i]);
			}
			
			m_lineStartPos.Clear ();
			m_lineEndPos.Clear ();
		}
		else
			yield return new WaitForSeconds (0.5f);

		m_SymbolicNum.transform.Find("HundredMinuend/BlueText").gameObject.SetActive(false);
		
		// second digital, substrahend
		m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().color = Color.gray;
		// As in the tens column, a blank hundreds subtrahend becomes "0" until its value is
		// copied.
		if (m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().text == string.Empty)
			m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().text = 0.ToString ();
		m_SymbolicNum.transform.Find("HundredSubtrahend/BlueText").GetComponent<TextMesh>().text = m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().text;
		m_SymbolicNum.transform.Find("HundredSubtrahend/BlueText").gameObject.SetActive(true);
		
		iTween.MoveTo(m_SymbolicNum.transform.Find("HundredSubtrahend/BlueText").gameObject, iTween.Hash("x", -3f,
			"y", 0.7f,
			"time", 0.5f,
			"easeType", "linear"));
		
		temp = int.Parse(m_SymbolicNum.transform.Find("HundredSubtrahend/BlueText").GetComponent<TextMesh>().text);
		if (int.Parse(m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().text) == 0)
			m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().text = string.Empty;
		
		// Subtrahend bundles are guarded by the minuend count, while the loop runs the subtrahend
		// count. A zero subtrahend creates none but still spends the 0.6 s and 0.5 s waits.
		if(int.Parse(m_SymbolicNum.transform.Find("HundredMinuend/BlueText").GetComponent<TextMesh>().text) != 0)
		{
			for(int i=0; i<temp; i++)
			{
				m_moreFlowers = Instantiate(m_moreFlowersPrefab);
				m_moreFlowers.SetActive(false);
				m_moreFlowers.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				// The subtrahend row at y −0.8 uses the minuend spacing so pairs line up by index.
				m_moreFlowers.transform.position = new Vector3(-7f + i*(m_petalWidth-0.02f*m_oneMinuend[m_currentTest]), -0.8f, 0);
				
				m_moreFlowers.transform.SetParent (m_oneParent.transform);
				
				m_moreFlowersSubList.Add (m_moreFlowers);
			}

			yield return new WaitForSeconds(0.6f);
			
			for(int i=0; i<temp; i++)
			{
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicNum.transform.Find("HundredSubtrahend/BlueText").position.x, m_SymbolicNum.transform.Find("HundredSubtrahend/BlueText").position.y - 0.5f, 0);
				
				m_lineStartPos.Add (m_tempObj);
			}
			
			for(int i=0; i<m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add (m_SymbolicNum.transform.Find("HundredSubtrahend/BlueText").gameObject);
			}
			
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				
				for(int i=0; i<m_lineStartPos.Count; i++)
				{
					iTween.MoveTo (m_lineStartPos [i], iTween.Hash(
						"x", m_moreFlowersSubList[i].transform.position.x,
						"y", m_moreFlowersSubList[i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"));
				}
			}
			yield return new WaitForSeconds(0.5f);
			
			for(int i=0; i<m_moreFlowersSubList.Count; i++)
			{
				m_moreFlowersSubList[i].SetActive(true);
			}
			
			yield return new WaitForSeconds(0.1f);
			
			m_isDrawLine = false;
			
			for(int i=0; i<m_lineStartPos.Count; i++)
			{
				Destroy (m_lineStartPos [i]);
			}
			
			m_lineStartPos.Clear ();
			m_lineEndPos.Clear ();
		}
		else
			yield return new WaitForSeconds (0.5f);
		
		m_SymbolicNum.transform.Find("HundredSubtrahend/BlueText").gameObject.SetActive(false);
		
		// sub flag animation
		if(int.Parse(m_SymbolicNum.transform.Find("HundredMinuend/BlueText").GetComponent<TextMesh>().text) != 0)
		{
			// Also guarded by the minuend count, so with no subtrahend bundles the flag just
			// shows, hides and waits 0.2 s.
			m_SymbolicNum.transform.Find("SubFlag/BlueSub").gameObject.SetActive(true);
			
			for(int i=0; i<m_moreFlowersSubList.Count; i++)
			{
				if(i == 0)
				{
					iTween.MoveTo(m_SymbolicNum.transform.Find("SubFlag/BlueSub").gameObject, iTween.Hash("x", m_moreFlowersSubList[m_moreFlowersSubList.Count-1-i].transform.position.x + 0.25f,
						"y", m_moreFlowersSubList[m_moreFlowersSubList.Count-1-i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"));
					
					yield return new WaitForSeconds(0.5f);
				}
				else
				{
					iTween.MoveTo(m_SymbolicNum.transform.Find("SubFlag/BlueSub").gameObject, iTween.Hash("x", m_moreFlowersSubList[m_moreFlowersSubList.Count-1-i].transform.position.x + 0.25f,
						"y", m_moreFlowersSubList[m_moreFlowersSubList.Count-1-i].transform.position.y,
						"time", 0.1f,
						"easeType", "linear"));
					
					yield return new WaitForSeconds(0.1f);
				}

				m_moreFlowersSubList[m_moreFlowersSubList.Count-1-i].transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(false);
				m_moreFlowersSubList[m_moreFlowersSubList.Count-1-i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
			
			m_SymbolicNum.transform.Find("SubFlag/BlueSub").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.2f);
		}
		// the rest petals and red minus
		if(m_moreFlowersList.Count >= m_moreFlowersSubList.Count)
		{
			if(m_moreFlowersSubList.Count != 0)
			{
				for(int i=0; i<m_moreFlowersSubList.Count; i++)
				{
					iTween.MoveTo (m_moreFlowersSubList[i], iTween.Hash("x", m_moreFlowersList[i].transform.position.x,
						"y", m_moreFlowersList[i].transform.position.y,
						"time", 0.5f,
						"easeType", "linear"));
				}
				yield return new WaitForSeconds(0.5f);
				
				for(int i=0; i<m_moreFlowersSubList.Count; i++)
				{
					m_moreFlowersSubList[i].transform.Find("RedMesh/RedBalloon").gameObject.SetActive(true);
					// The balloon is enlarged to 2.5 to suit the larger bundles.
					m_moreFlowersSubList[i].transform.Find("RedMesh/RedBalloon").localScale = new Vector3(2.5f,2.5f,1);
				}
				yield return new WaitForSeconds(0.2f);
				
				for(int i=0; i<m_moreFlowersSubList.Count; i++)
				{
					iTween.MoveTo (m_moreFlowersSubList[i], iTween.Hash("y", 7.2f,
						"time", 1,
						"easeType", "linear"));
					iTween.MoveTo (m_moreFlowersList[i], iTween.Hash("y", 7.2f,
						"time", 1,
						"easeType", "linear"));
				}

				// The one-second wait for the flyover happens only when some bundles remain; when
				// all cancel, the answer appears straight away.
				if(m_moreFlowersList.Count > m_moreFlowersSubList.Count)
				{
					yield return new WaitForSeconds(1f);
				}
			}
			if(m_moreFlowersList.Count - m_moreFlowersSubList.Count != 0)
			{
				for(int i=m_moreFlowersSubList.Count; i<m_moreFlowersList.Count; i++)
				{
					// Leftover bundles gather just under the separator line (its y − 0.5) and
					// shrink to scale 0.2.
					iTween.MoveTo (m_moreFlowersList[i], iTween.Hash("x", -7f + (i-m_moreFlowersSubList.Count)*(m_petalWidth-0.25f),
						"y", m_longSepLine.transform.position.y - 0.5f,
						"time", 0.5f,
						"easeType", "linear"));
					iTween.ScaleTo(m_moreFlowersList[i],iTween.Hash("x", 0.2f,
						"y", 0.2f,
						"time", 0.5f,
						"easeType", "linear"));
				}
			}
			
			m_answer = Instantiate(m_answerPrefab);
			m_answer.name = "Answer2";
			m_answer.transform.position = new Vector3(-3, -5.3f, 0);
			
			// This checks the minuend list, not the remainder. With bundles present but a zero
			// remainder, the loops add no points and only the waits run.
			if(m_moreFlowersList.Count != 0)
			{
				yield return new WaitForSeconds(0.6f);
				
				for(int i=m_moreFlowersSubList.Count; i<m_moreFlowersList.Count; i++)
				{
					GameObject m_tempObj = new GameObject("Point");
					m_tempObj.transform.position = new Vector3(m_moreFlowersList[i].transform.position.x, m_moreFlowersList[i].transform.position.y, 0);
					
					m_lineStartPos.Add (m_tempObj);
				}
				
				for(int i=0; i<m_lineStartPos.Count; i++)
				{
					m_lineEndPos.Add (m_moreFlowersList[i+m_moreFlowersSubList.Count]);
				}
				
				if(m_lineStartPos.Count > 0)
				{
					m_isDrawLine = true;
					
					for(int i=0; i<m_lineStartPos.Count; i++)
					{
						iTween.MoveTo (m_lineStartPos [i], iTween.Hash("x", m_answer.transform.position.x,
							"y", m_answer.transform.position.y + 0.5f,
							"time", 0.5f,
							"easeType", "linear"));
					}
				}
				
				yield return new WaitForSeconds(0.5f);
				// Only the LessTen digits are used for this column's answer.
				m_answer.transform.Find("LessTen/"+(m_moreFlowersList.Count - m_moreFlowersSubList.Count).ToString()).gameObject.SetActive(true);
				
				yield return new WaitForSeconds(0.2f);
				
				for(int i=m_moreFlowersSubList.Count; i<m_moreFlowersList.Count; i++)
				{
					m_moreFlowersList[i].SetActive(false);
				}
				
				m_isDrawLine = false;
				
				for(int i=0; i<m_lineStartPos.Count; i++)
				{
					Destroy (m_lineStartPos [i]);
				}
				
				m_lineStartPos.Clear ();
				m_lineEndPos.Clear ();
			}
			else
				m_answer.transform.Find("LessTen/"+(m_moreFlowersList.Count - m_moreFlowersSubList.Count).ToString()).gameObject.SetActive(true);
			
			// A correct hundreds answer finishes the problem.
			if(m_moreFlowersList.Count - m_moreFlowersSubList.Count == m_temp)
			{
				iTween.MoveTo(m_answer, iTween.Hash("x", m_SymbolicNum.transform.Find("Hundred/HundredBlueBg").position.x,
					"y", m_SymbolicNum.transform.Find("Hundred/HundredBlueBg").position.y,
					"time", 1,
					"easeType", "linear"));
				
				yield return new WaitForSeconds(1);

				// The green answer is parented under HundredBlueBg so it moves with the problem.
				m_answer.transform.Find("LessTen/"+(m_moreFlowersList.Count - m_moreFlowersSubList.Count).ToString()).GetComponent<SpriteRenderer>().color = Color.green;
				m_answer.transform.SetParent(m_SymbolicNum.transform.Find("Hundred/HundredBlueBg"));
				
				iTween.ScaleTo(m_backGround, iTween.Hash("x", 3.27f,
					"time", 1,
					"easeType", "linear"));
				
				iTween.MoveTo(m_SymbolicNum, iTween.Hash("x", 0,
					"time", 1,
					"easeType", "linear"));

				// No column is left, so ShowNum and the yellow line hide instead of moving on.
				m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(false);
				m_SymbolicNum.transform.Find("YellowLine").gameObject.SetActive(false);
				
				yield return new WaitForSeconds(1f);

				// One second later the problem and background rise to y 2.5, the separator to y 1
				// and the path to −5.6, the same layout MoveErrorObject uses.
				iTween.MoveTo(m_backGround, iTween.Hash("y", 2.5f,
					"easeType", "linear",
					"time", 0.5));
				
				iTween.MoveTo(m_SymbolicNum, iTween.Hash("y", 2.5f,
					"easeType", "linear",
					"time", 0.5));
				
				iTween.MoveTo(m_longSepLine, iTween.Hash("y", 1f,
					"easeType", "linear",
					"time", 0.5));
				
				iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f,
					"easeType", "linear",
					"time", 0.5));

				m_currentTestIsCorrect = true;
				// The hash has no target coordinates; the tween acts as a one-second timer whose
				// completion calls Finish with the test marked correct.
				iTween.MoveTo(gameObject, iTween.Hash("time", 1,
					"oncomplete", "Finish",
					"onCompleteTarget", gameObject));
			}
			else
			{
				// A wrong hundreds answer stops 0.5 left of its slot, turns red and goes to
				// MoveErrorObject.
				iTween.MoveTo(m_answer, iTween.Hash("x", m_SymbolicNum.transform.Find("Hundred/HundredBlueBg").position.x - 0.5f,
					"y", m_SymbolicNum.transform.Find("Hundred/HundredBlueBg").position.y,
					"time", 1,
					"easeType", "linear"));
				
				yield return new WaitForSeconds(1);
				
				m_answer.transform.Find("LessTen/"+(m_moreFlowersList.Count - m_moreFlowersSubList.Count).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
				
				m_errorFlowerArray.Add(m_answer);
				MoveErrorObject();
			}
		}
		else
		{
			// As in the other columns, extra subtrahend bundles become the error objects.
			for(int i=0; i<m_moreFlowersList.Count; i++)
			{
				iTween.MoveTo (m_moreFlowersSubList[i], iTween.Hash("x", m_moreFlowersList[i].transform.position.x,
					"y", m_moreFlowersList[i].transform.position.y,
					"time", 0.5f,
					"easeType", "linear"));
			}
			yield return new WaitForSeconds(0.5f);
			
			for(int i=0; i<m_moreFlowersList.Count; i++)
			{
				m_moreFlowersSubList[i].transform.Find("RedMesh/RedBalloon").gameObject.SetActive(true);
			}			
			yield return new WaitForSeconds(0.2f);
			
			for(int i=0; i<m_moreFlowersList.Count; i++)
			{
				iTween.MoveTo (m_moreFlowersSubList[i], iTween.Hash("y", 7.2f,
					"time", 1,
					"easeType", "linear"));
				iTween.MoveTo (m_moreFlowersList[i], iTween.Hash("y", 7.2f,
					"time", 1,
					"easeType", "linear"));
			}
			yield return new WaitForSeconds(1f);
			
			for(int i=m_moreFlowersList.Count;i<m_moreFlowersSubList.Count;i++)
			{
				m_errorFlowerArray.Add (m_moreFlowersSubList[i]);
			}
			MoveErrorObject();
		}
	}

	/// <summary>
	/// Completion handler of the regroup tweens in MouseActions, given the pressed button's name.
	/// It writes the lending digit's new value into a Remainder text and animates MoveText into the
	/// receiving column. It leaves a marker there that the column animations read as "+10", or
	/// sends TenToOne to MoveErrorObject when the tens has nothing to lend.
	/// </summary>
	private IEnumerator MoveNum(string str)
	{
		if(str == m_SymbolicNum.transform.Find("TenToOne").gameObject.name)
		{
			// The tens can lend when its digit is nonzero or it has already received one from the
			// hundreds (ShowMoveText showing).
			if(m_tenMinuend[m_currentTest] != 0 || (m_tenMinuend[m_currentTest] == 0 && m_SymbolicNum.transform.Find("TenMinuend/ShowMoveText").gameObject.activeSelf))
			{
				// The new tens value is shown one unit above the struck digit.
				m_SymbolicNum.transform.Find("TenMinuend/Remainder").position = new Vector3(m_SymbolicNum.transform.Find("TenMinuend").position.x, m_SymbolicNum.transform.Find("TenMinuend").position.y + 1, 0);

				// After a hundreds borrow the tens value is digit + 10 − 1, e.g. 0 becomes 9;
				// otherwise it is digit − 1, e.g. 4 becomes 3. ShowMoveText's text must parse as
				// an int.
				if(int.Parse(m_SymbolicNum.transform.Find("TenMinuend/ShowMoveText").GetComponent<TextMesh>().text) == 1)
					m_SymbolicNum.transform.Find("TenMinuend/Remainder").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().text) + 10 - 1).ToString();
				else
					m_SymbolicNum.transform.Find("TenMinuend/Remainder").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().text) - 1).ToString();

				// The marker moves right over the ones column, drops to half a unit above it, and
				// hides.
				iTween.MoveTo(m_SymbolicNum.transform.Find("TenMinuend/MoveText").gameObject, iTween.Hash("x", m_SymbolicNum.transform.Find("TenMinuend").position.x + 1.2f,
					"time", 0.5f,
					"easeType", "linear"));

				yield return new WaitForSeconds(0.05f);

				m_SymbolicNum.transform.Find("TenMinuend/Remainder").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);

				iTween.MoveTo(m_SymbolicNum.transform.Find("TenMinuend/MoveText").gameObject, iTween.Hash("y", m_SymbolicNum.transform.Find("TenMinuend").position.y + 0.5f,
					"time", 0.5f,
					"easeType", "linear"));
				
				yield return new WaitForSeconds(0.45f);

				m_SymbolicNum.transform.Find("TenMinuend/MoveText").gameObject.SetActive(false);
				// The ones MoveText marker then appears beside the ones digit; OneAnimation reads
				// it as "add 10".
				m_SymbolicNum.transform.Find("OneMinuend/MoveText").position = new Vector3(m_SymbolicNum.transform.Find("OneMinuend").position.x - 0.35f, m_SymbolicNum.transform.Find("OneMinuend").position.y + 0.5f, 0);
				m_SymbolicNum.transform.Find ("OneMinuend/MoveText").gameObject.SetActive (true);

				// Both locks release only on this success path.
				m_controlRodo = false;
				m_duringAnimation = false;
			}
			else
			{
				// Error path: the red 0 slides over and hides, and the TenToOne button becomes the
				// error object. Both locks stay set, so input stays blocked until NewTest clears
				// them.
				iTween.MoveTo(m_SymbolicNum.transform.Find("TenMinuend/MoveText").gameObject, iTween.Hash("x", m_SymbolicNum.transform.Find("TenMinuend").position.x + 1f,
					"time", 0.5f,
					"easeType", "linear"));

				yield return new WaitForSeconds(0.5f);

				iTween.MoveTo(m_SymbolicNum.transform.Find("TenMinuend/MoveText").gameObject, iTween.Hash("y", m_SymbolicNum.transform.Find("TenMinuend").position.y + 0.5f,
					"time", 0.5f,
					"easeType", "linear"));
				
				yield return new WaitForSeconds(0.5f);

				m_SymbolicNum.transform.Find("TenMinuend/MoveText").gameObject.SetActive(false);
				m_errorFlowerArray.Add(m_SymbolicNum.transform.Find("TenToOne").gameObject);
				MoveErrorObject();
			}
		}
		else if(str == m_SymbolicNum.transform.Find("HundredToTen").gameObject.name)
		{
			// The tens has already lent to the ones (its Remainder is showing), so the hundreds
			// lends into a tens that already shows a remainder.
			if(m_SymbolicNum.transform.Find("TenMinuend/Remainder").gameObject.activeSelf)
			{
				// The hundreds remainder is digit − 1, placed one unit above the hundreds digit,
				// e.g. 4 becomes 3.
				m_SymbolicNum.transform.Find("HundredMinuend/Remainder").position = new Vector3(m_SymbolicNum.transform.Find("HundredMinuend").position.x, m_SymbolicNum.transform.Find("HundredMinuend").position.y + 1, 0);
				m_SymbolicNum.transform.Find("HundredMinuend/Remainder").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().text) - 1).ToString();

				// The marker goes up, right over the tens, then down to the remainder height.
				iTween.MoveTo(m_SymbolicNum.transform.Find("HundredMinuend/MoveText").gameObject, iTween.Hash("y", m_SymbolicNum.transform.Find("HundredMinuend/Remainder").position.y + 1,
					"time", 0.5f,
					"easeType", "linear"));
				
				yield return new WaitForSeconds(0.05f);
				
				m_SymbolicNum.transform.Find("HundredMinuend/Remainder").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				
				iTween.MoveTo(m_SymbolicNum.transform.Find("HundredMinuend/MoveText").gameObject, iTween.Hash("x", m_SymbolicNum.transform.Find("HundredMinuend").position.x + 1.2f,
					"time", 0.5f,
					"easeType", "linear"));
				
				yield return new WaitForSeconds(0.5f);
				
				iTween.MoveTo(m_SymbolicNum.transform.Find("HundredMinuend/MoveText").gameObject, iTween.Hash("y", m_SymbolicNum.transform.Find("HundredMinuend/Remainder").position.y,
					"time", 0.5f,
					"easeType", "linear"));
				
				yield return new WaitForSeconds(0.45f);

				m_SymbolicNum.transform.Find("HundredMinuend/MoveText").gameObject.SetActive(false);

				// The tens remainder is rewritten as digit + 10 − 1, e.g. tens 2 showed 1 and now
				// shows 11. TenAnimation's both-struck case reads this value.
				m_SymbolicNum.transform.Find("TenMinuend/Remainder").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().text) + 10 - 1).ToString();
			}
			else
			{
				// The tens has not lent yet: the hundreds remainder is digit − 1, and the marker
				// goes right and down as in TenToOne.
				m_SymbolicNum.transform.Find("HundredMinuend/Remainder").position = new Vector3(m_SymbolicNum.transform.Find("HundredMinuend").position.x, m_SymbolicNum.transform.Find("HundredMinuend").position.y + 1, 0);
				m_SymbolicNum.transform.Find("HundredMinuend/Remainder").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().text) - 1).ToString();

				iTween.MoveTo(m_SymbolicNum.transform.Find("HundredMinuend/MoveText").gameObject, iTween.Hash("x", m_SymbolicNum.transform.Find("HundredMinuend").position.x + 1.2f,
					"time", 0.5f,
					"easeType", "linear"));

				yield return new WaitForSeconds(0.05f);

				m_SymbolicNum.transform.Find("HundredMinuend/Remainder").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);

				iTween.MoveTo(m_SymbolicNum.transform.Find("HundredMinuend/MoveText").gameObject, iTween.Hash("y", m_SymbolicNum.transform.Find("HundredMinuend").position.y + 0.5f,
					"time", 0.5f,
					"easeType", "linear"));

				yield return new WaitForSeconds(0.45f);
				m_SymbolicNum.transform.Find("HundredMinuend/MoveText").gameObject.SetActive(false);
				
				// A "1" appears left of the tens digit. TenToOne's check and its +10 − 1 remainder
				// depend on this marker.
				m_SymbolicNum.transform.Find("TenMinuend/ShowMoveText").position = new Vector3(m_SymbolicNum.transform.Find("TenMinuend").position.x - 0.35f, m_SymbolicNum.transform.Find("TenMinuend").position.y + 0.5f, 0);
				m_SymbolicNum.transform.Find ("TenMinuend/ShowMoveText").gameObject.SetActive (true);
				m_SymbolicNum.transform.Find ("TenMinuend/ShowMoveText").GetComponent<TextMesh> ().text = 1.ToString ();
			}
			// Both hundreds branches release the locks; this borrow has no error branch.
			m_controlRodo = false;
			m_duringAnimation = false;
		}
	}

	/// <summary>
	/// Ends a test as failed. The problem slides up, every error object drops onto the path, and a
	/// one-second timer calls Finish, which takes the failure branch.
	/// </summary>
	private void MoveErrorObject()
	{
		m_currentTestIsCorrect = false;


		// Background and problem rise to y 2.5 and the separator to y 1, clearing the lower screen
		// for the error objects.
		iTween.MoveTo(m_backGround, iTween.Hash("y", 2.5f,
			"easeType", "linear",
			"time", 0.5));
		
		iTween.MoveTo(m_SymbolicNum, iTween.Hash("y", 2.5f,
			"easeType", "linear",
			"time", 0.5));
		
		iTween.MoveTo(m_longSepLine, iTween.Hash("y", 1f,
			"easeType", "linear",
			"time", 0.5));

		for (int i = 0; i < m_errorFlowerArray.Count; i++) 
		{

			// With fewer than three error objects, those named "1", "2", "11" or "12" land higher:
			// at −6.5 plus half the first error object's height plus the path height. All others
			// land at −6.5 plus the path height.
			if((m_errorFlowerArray.Count < 3) && ((m_errorFlowerArray[i].name == "1") || (m_errorFlowerArray[i].name == "2") || 
				(m_errorFlowerArray[i].name == "11") || (m_errorFlowerArray[i].name == "12")))
			{
				iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", (-6.5f + (m_errorFlowerArray[0].GetComponent<Renderer> ().bounds.size.y) / 2  + m_walkingPath.GetComponent<Renderer> ().bounds.size.y),
					"easeType", "linear",
					"time", 0.5));
			}
			else
			{
				iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", (-6.5f + m_walkingPath.GetComponent<Renderer> ().bounds.size.y),
					"easeType", "linear",
					"time", 0.5));
			}
		}

		// The path rises to −5.6 in the same 0.5 s.
		iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f,
			"easeType", "linear",
			"time", 0.5));

		// The hash has no target coordinates; the tween works as a one-second timer whose
		// completion calls Finish.
		iTween.MoveTo(gameObject, iTween.Hash("time", 1,
			"oncomplete", "Finish",
			"onCompleteTarget", gameObject));
	}


	/// <summary>
	/// Called from Update on every frame while m_isDrawLine is set. tempEnd must hold at least as
	/// many entries as tempStart, since both are read at the same index.
	/// </summary>
	private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
	{
		// The previous frame's lines are destroyed before the new set is built, so lines never
		// pile up.
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();

		// Start offsets are both zero, so each line begins exactly at its point.
		float y1 = 0;
		float x1 = 0;

		for (int i = 0; i < tempStart.Count; i++)
		{
			// Ends below y 0, such as pieces in the lower rows, are hit exactly. Ends at or above
			// 0, such as the labels, stop 0.5 below, where the points started.
			if (tempEnd[i].transform.position.y < 0)
			{
				linePoints[0] = new Vector2 (tempStart[i].transform.position.x + x1, tempStart[i].transform.position.y + y1);
				linePoints[1] = new Vector2 (tempEnd[i].transform.position.x, tempEnd[i].transform.position.y);
			}
			else
			{
				linePoints[0] = new Vector2 (tempStart[i].transform.position.x + x1, tempStart[i].transform.position.y + y1);
				linePoints[1] = new Vector2 (tempEnd[i].transform.position.x, tempEnd[i].transform.position.y - 0.5f);
			}
				// Lines are 0.05 wide and coloured RGB 7, 120, 229, fully opaque.
				line = new VectorLine("Line", linePoints, null, 0.05f);
				line.SetColor(new Color32(7,120,229, 255));
				line.Draw();
				ListLines.Add(line);
		}

		// Update destroys VectorCanvas whenever drawing stops, so each new drawing phase gets a
		// canvas that must be set to world space and sorting order 15. The check below 15 applies
		// this once and skips it on later frames.
		if (GameObject.Find ("VectorCanvas") && GameObject.Find ("VectorCanvas").GetComponent<Canvas> ().sortingOrder < 15)
		{
			GameObject canvas = GameObject.Find("VectorCanvas");
			canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			canvas.GetComponent<Canvas>().sortingOrder = 15;
		}
	}
}
