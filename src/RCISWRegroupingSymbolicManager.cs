/*
 * Runs a subtraction-with-regrouping exercise of seven random problems, shaped by the current
 * level and shown as a column subtraction. The player borrows with the TenToOne and HundredToTen
 * buttons, then picks a ShowNum digit for the ones, tens and hundreds columns in turn.
 * MouseActions routes borrow clicks through an iTween callback into MoveNum. Digit picks start
 * OneAnimation, TenAnimation or HundredAnimation, which act the column out with petals, flowers or
 * bundles and compare the remainder with the pick. A correct hundreds column, or any error through
 * MoveErrorObject, ends in Finish. NewTest tears down and rebuilds the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// The p_ members used throughout (asset bundle, player, beacon, menu buttons, blocked flag) are
/// inherited from SectionManager, as are the overridden hooks LoadAssetBundle, InitGameVariables,
/// BuildSectionUI, MouseActions and NewTest.
/// </summary>
public class RCISWRegroupingSymbolicManager : SectionManager
{
	#region Variables
	
	// Objects
	private GameObject m_walkingPath,
						m_backGround,
						m_SymbolicNum,
						m_hollowNum,
						m_longSepLine,
						m_petal,
						m_flower,
						m_moreFlowers,
						m_oneParent,
						m_tenParent,
						m_hundredParent,
						m_answer,
						m_bgForMenu;

	// Prefabs
	private GameObject m_walkingPathPrefab,
						m_backGroundPrefab,
						m_SymbolicNumPrefab,
						m_longSepLinePrefab,
						m_petalPrefab,
						m_flowerPrefab,
						m_moreFlowersPrefab,
						m_answerPrefab,
						m_bgForMenuPrefab;
	
	// Sprites
	private Sprite m_bgPrefab;

	// Numbers
	private int m_maxTest = 7,
				m_currentTest,
				m_currentLevel;
	
	// Booleans
	private bool m_currentTestIsCorrect,
				m_duringAnimation;
	
	// Arrays
	private List<GameObject> m_errorFlowerArray = new List<GameObject> { };
	/// <summary>
	/// Minuend petals of the ones column in creation order; entry i is paired with
	/// m_petalSubList[i] when pairs float away, and entries from m_petalSubList.Count onward are
	/// the remainder that becomes the answer.
	/// </summary>
	private List<GameObject> m_petalList = new List<GameObject> { };
	/// <summary>
	/// Subtrahend petals of the ones column; the BlueSub flag crosses them out from the last entry
	/// back to the first.
	/// </summary>
	private List<GameObject> m_petalSubList = new List<GameObject> { };
	private List<GameObject> m_flowerList = new List<GameObject> { };
	/// <summary>
	/// Subtrahend flowers of the tens column, playing the same role as m_petalSubList; they are
	/// parented under m_oneParent rather than m_tenParent.
	/// </summary>
	private List<GameObject> m_flowerSubList = new List<GameObject> { };
	/// <summary>
	/// Minuend bundles of the hundreds column, with the same pairing and remainder rules as
	/// m_petalList.
	/// </summary>
	private List<GameObject> m_moreFlowersList = new List<GameObject> { };
	private List<GameObject> m_moreFlowersSubList = new List<GameObject> { };
	/// <summary>
	/// Temporary "Point" objects that iTween moves; drawBundleLines draws from each one to the
	/// object at the same index in m_lineEndPos, so both lists must have equal length whenever
	/// m_isDrawLine is true, and both are cleared together after each drawing phase.
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject> { };
	/// <summary>
	/// Line end targets, one per start point; a single target (a BlueText digit) is often repeated
	/// so that many lines fan out from it.
	/// </summary>
	private List<GameObject> m_lineEndPos = new List<GameObject> { };

	/// <summary>
	/// Per-test digits for each column, indexed by m_currentTest and sized m_maxTest in
	/// InitGameVariables; a 0 here usually means the digit is shown blank by BuildSectionUI.
	/// </summary>
	private int[] m_oneSubtrahend, m_oneMinuend, m_tenSubtrahend, m_tenMinuend, m_hundredSubtrahend, m_hundredMinuend;

	/// <summary>
	/// While true, Update calls drawBundleLines every frame; while false, Update destroys the line
	/// canvas so no stale lines stay on screen.
	/// </summary>
	private bool m_isDrawLine;
	/// <summary>
	/// Column that the next ShowNum pick answers: 0 is ones, 1 is tens, 2 is hundreds. It advances
	/// only after picks 0 and 1 and is reset to 0 by NewTest.
	/// </summary>
	private int index = 0;
	/// <summary>
	/// Set when a column pick or a borrow click starts its animation; while set, MouseActions
	/// ignores redo and the return, info and gold buttons. Success paths clear it after their slide
	/// ends, but error paths leave it set until NewTest runs.
	/// </summary>
	private bool m_controlRodo = false;

	/// <summary>
	/// VectorLines built in the previous drawBundleLines call; they are destroyed and rebuilt on
	/// every call.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();

	/// <summary>
	/// Shared two-point buffer that drawBundleLines overwrites for each line before building it.
	/// </summary>
	private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
	
	/// <summary>
	/// Colour name per test; each petal, flower and bundle prefab has a child of that name, which
	/// is switched on to tint the item and later switched off when it is crossed out.
	/// </summary>
	private string[] m_color;

	/// <summary>
	/// On tablets, the button that received the last "down"; an "up" only fires an action while
	/// this is set, and "exit" from that same button clears it, so dragging off cancels the press.
	/// </summary>
	private GameObject m_iosObj;
	
	#endregion

	#region Essential

	/// <summary>
	/// Order matters: prefabs must load before LoadFont patches them, InitGameVariables must fill
	/// the digit arrays and colours before BuildSectionUI reads index m_currentTest, and
	/// BuildSectionUI instantiates the already patched prefab.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	/// <summary>
	/// Line drawing runs only while input is not blocked, so neither drawing nor canvas cleanup
	/// happens in blocked frames.
	/// </summary>
	void Update()
	{
		if(!p_blocked) {
			if(m_isDrawLine) {
				// Lines are rebuilt every frame so they follow the Point objects while iTween
				// moves them toward petals, flowers or the answer.
				drawBundleLines(m_lineStartPos, m_lineEndPos);
			}
			else {
				// With no drawing phase active, the canvas named "VectorCanvas" is destroyed if
				// present; drawBundleLines looks the canvas up by the same name when it next
				// draws.
				if(GameObject.Find("VectorCanvas")) {
					Destroy(GameObject.Find("VectorCanvas"));
				}
			}
		}
	}

	/// <summary>
	/// Last VectorLine built by drawBundleLines; ListLines holds every line of the current frame
	/// for destruction on the next call.
	/// </summary>
	VectorLine line;

	/// <summary>
	/// Resolves every prefab this section instantiates by its asset name in p_assetBundle; "Line"
	/// is the long separator bar, "SubPetal" the ones-column petal and "FlowerBind" the
	/// hundreds-column bundle.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
		m_backGroundPrefab = p_assetBundle.LoadAsset<GameObject>("BackGround");
		m_SymbolicNumPrefab = p_assetBundle.LoadAsset<GameObject>("SymbolicNum");
		m_longSepLinePrefab = p_assetBundle.LoadAsset<GameObject>("Line");
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("SubPetal");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
		m_moreFlowersPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
		m_answerPrefab = p_assetBundle.LoadAsset<GameObject>("AnswerNum");
		// "BG" is loaded as a Sprite rather than a GameObject, because InitGameVariables assigns
		// it straight to the scene's Background SpriteRenderer.
		m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("BG");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
	}

	/// <summary>
	/// Applies ResourceManager's defaultChineseFont and its material to the TextMesh objects inside
	/// the SymbolicNum prefab itself, so every instance BuildSectionUI creates later already
	/// carries the font. The first six children and each of their children except those named
	/// RedLine must have a TextMesh and a MeshRenderer.
	/// </summary>
	protected void LoadFont()
	{		
		Font f = ResourceManager.Instance.defaultChineseFont;
		for (int i = 0; i < 6; i++)
		{
			m_SymbolicNumPrefab.transform.GetChild(i).GetComponent<TextMesh>().font = f;
			m_SymbolicNumPrefab.transform.GetChild(i).GetComponent<MeshRenderer>().material = f.material;
			for(int j = 0; j < m_SymbolicNumPrefab.transform.GetChild(i).childCount; j++)
			{
				// Children named RedLine are left untouched; every other grandchild gets the font
				// and its material.
				if(m_SymbolicNumPrefab.transform.GetChild(i).GetChild(j).name != "RedLine")
				{
					m_SymbolicNumPrefab.transform.GetChild(i).GetChild(j).GetComponent<TextMesh>().font = f;
					m_SymbolicNumPrefab.transform.GetChild(i).GetChild(j).GetComponent<MeshRenderer>().material = f.material;
				}
			}
		}

		// The ten digit choices live at ShowNum/0 through ShowNum/9, each with a "Num" text child;
		// MouseActions later parses these child names as the picked digit.
		for(int i = 0; i < 10; i++)
		{
			m_SymbolicNumPrefab.transform.Find("ShowNum/" + i + "/Num").GetComponent<TextMesh>().font = f;
			m_SymbolicNumPrefab.transform.Find("ShowNum/" + i + "/Num").GetComponent<MeshRenderer>().material = f.material;
		}
	}
	
	/// <summary>
	/// Generates all seven problems at once from the current level, so a redo replays the same
	/// numbers and only a new session draws new ones.
	/// </summary>
	protected override void InitGameVariables()
	{	
		// Swaps the sprite of the scene object named "Background", which must already exist, and
		// creates the menu backdrop once for the whole section.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;
		m_bgForMenu = Instantiate(m_bgForMenuPrefab);
		m_currentLevel = GameController.Instance.currentLevel;
		m_oneSubtrahend = new int[m_maxTest];
		m_oneMinuend = new int[m_maxTest];
		m_tenSubtrahend = new int[m_maxTest];
		m_tenMinuend = new int[m_maxTest];
		m_hundredSubtrahend = new int[m_maxTest];
		m_hundredMinuend = new int[m_maxTest];
		m_color = new string[m_maxTest];

		// Each iteration fills one test: a colour and six digits, with ranges chosen by
		// m_currentLevel; any other level value leaves the digits at 0.
		for(int i = 0; i < m_maxTest; i++)
		{
			// Unity's integer Random.Range excludes its upper bound, so this draws 0 to 4 and
			// picks one of five colour names.
			switch(Random.Range(0, 5))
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

			// Level 0: ones digits 1 to 9 each, tens minuend 1 to 4, hundreds minuend 2 to 4, no
			// tens or hundreds subtrahend. A ones borrow is needed only when the drawn subtrahend
			// beats the minuend, e.g. ones 3 and 7 with tens 2 and hundreds 4 gives 423 minus 7.
			if(m_currentLevel == 0)
			{
				m_oneMinuend[i] = Random.Range(1, 10);
				m_oneSubtrahend[i] = Random.Range(1, 10);
				m_tenMinuend[i] = Random.Range(1, 5);
				m_tenSubtrahend[i] = 0;
				m_hundredMinuend[i] = Random.Range(2, 5);
				m_hundredSubtrahend[i] = 0;
			}
			else if(m_currentLevel == 1)
			{
				// Level 1 adds a tens subtrahend of 1 to 5 against a tens minuend of 1 to 5, so
				// the tens column can need a borrow from the hundreds as well.
				m_oneMinuend[i] = Random.Range(1, 10);
				m_oneSubtrahend[i] = Random.Range(1, 10);
				m_tenMinuend[i] = Random.Range(1, 6);
				m_tenSubtrahend[i] = Random.Range(1, 6);
				m_hundredMinuend[i] = Random.Range(2, 5);
				m_hundredSubtrahend[i] = 0;
			}
			else if(m_currentLevel == 2)
			{
				// Level 2 also draws a hundreds subtrahend from 1 up to one less than the hundreds
				// minuend; e.g. a minuend of 3 allows only 1 or 2, because the upper bound is
				// excluded.
				m_oneMinuend[i] = Random.Range(1, 10);
				m_oneSubtrahend[i] = Random.Range(1, 10);
				m_tenMinuend[i] = Random.Range(1, 6);
				m_tenSubtrahend[i] = Random.Range(1, 6);
				m_hundredMinuend[i] = Random.Range(2, 6);
				m_hundredSubtrahend[i] = Random.Range(1, m_hundredMinuend[i]);
			}
			else if(m_currentLevel == 3)
			{
				// Level 3 fixes the tens minuend at 0 with a tens subtrahend of 1 to 5, so the
				// tens column needs a borrow from the hundreds; the last two tests (indexes 5 and
				// 6) also get a ones minuend of 0.
				m_oneSubtrahend[i] = Random.Range(1, 10);
				if(i < 5)
				{
					m_oneMinuend[i] = Random.Range(1, 10);
				}
				else
				{
					m_oneMinuend[i] = 0;
				}
				m_tenMinuend[i] = 0;
				m_tenSubtrahend[i] = Random.Range(1, 6);
				m_hundredMinuend[i] = Random.Range(2, 6);
				m_hundredSubtrahend[i] = Random.Range(1, m_hundredMinuend[i]);
			}
		}
	}
	
	/// <summary>
	/// Builds the problem display for m_currentTest; NewTest calls it again after destroying the
	/// previous display, so everything created here except the walking path is recreated each time.
	/// </summary>
	protected override void BuildSectionUI()
	{
		// The walking path survives between tests; later tests only move it back to y -7.5, since
		// MoveErrorObject and the correct hundreds path raise it to -5.6.
		if(!m_walkingPath)
		{
			m_walkingPath = Instantiate(m_walkingPathPrefab);
		}
		else
		{
			m_walkingPath.transform.position = new Vector3(0, -7.5f, 0);
		}
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
		// Stands the player on the path: y is the path's position plus its rendered height, e.g. a
		// path at -7.5 that is 1.5 tall puts the player at y -6.
		p_player.transform.position = new Vector3(p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);

		m_backGround = Instantiate(m_backGroundPrefab);
		m_backGround.name = "BackGround";
		// Instantiated from the font-patched prefab and lowered 0.8 units; all digit, borrow and
		// ShowNum objects are found by name under this instance.
		m_SymbolicNum = Instantiate(m_SymbolicNumPrefab);
		m_SymbolicNum.name = "SymbolicNum";
		m_SymbolicNum.transform.position = new Vector3(m_SymbolicNum.transform.position.x, m_SymbolicNum.transform.position.y - 0.8f, 0f);

		// The ones subtrahend is blanked only when the ones subtrahend, tens subtrahend and
		// hundreds minuend are all zero; the ones minuend below is shown even when it is 0, as in
		// level 3's last two tests.
		if(m_oneSubtrahend[m_currentTest] == 0 && m_tenSubtrahend[m_currentTest] == 0 && m_hundredMinuend[m_currentTest] == 0)
		{
			m_SymbolicNum.transform.Find("OneSubtrahend").GetComponent<TextMesh>().text = string.Empty;
		}
		else
		{
			m_SymbolicNum.transform.Find("OneSubtrahend").GetComponent<TextMesh>().text = m_oneSubtrahend[m_currentTest].ToString();
		}

		m_SymbolicNum.transform.Find("OneMinuend").GetComponent<TextMesh>().text = m_oneMinuend[m_currentTest].ToString();

		// The tens subtrahend is blank when both the tens and the hundreds subtrahend are 0, so
		// level 0 shows e.g. 423 minus 7 with nothing in the tens slot; TenAnimation later turns a
		// blank into 0 for parsing.
		if(m_tenSubtrahend[m_currentTest] == 0 && m_hundredSubtrahend[m_currentTest] == 0)
		{
			m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().text = string.Empty;
		}
		else
		{
			m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().text = m_tenSubtrahend[m_currentTest].ToString();
		}
		
		// The tens minuend stays visible as "0" when a hundreds digit follows, as in level 3,
		// where that 0 is what forces a borrow from the hundreds.
		if(m_tenMinuend[m_currentTest] == 0 && m_hundredMinuend[m_currentTest] == 0)
		{
			m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().text = string.Empty;
		}
		else
		{
			m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().text = m_tenMinuend[m_currentTest].ToString();
		}
		
		// A zero hundreds subtrahend shows as blank, which is every test in levels 0 and 1.
		if(m_hundredSubtrahend[m_currentTest] == 0)
		{
			m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().text = string.Empty;
		}
		else
		{
			m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().text = m_hundredSubtrahend[m_currentTest].ToString();
		}
		
		// A nonzero hundreds minuend is written out; a zero one is left blank.
		if(m_hundredMinuend[m_currentTest] != 0)
		{
			m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().text = m_hundredMinuend[m_currentTest].ToString();
		}
		else
		{
			m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().text = string.Empty;
		}

		// The separator bar sits at a fixed place and width; HundredAnimation lines remainder
		// bundles up 0.5 below its y, and the end-of-test slides move it to y 1.
		m_longSepLine = Instantiate(m_longSepLinePrefab);
		m_longSepLine.name = "Line";
		m_longSepLine.transform.localScale = new Vector3(2.4f, 1f, 1f);
		m_longSepLine.transform.position = new Vector3(2.85f, -2.3f, 0f);
	}
	

	/// <summary>
	/// Handles every pointer event for this section: borrow buttons, digit choices and redo.
	/// Desktop fires on "down" with hover highlight on "enter"; tablets highlight on "down" and
	/// fire on the following "up".
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Every event is dropped while a borrow animation runs; MoveNum clears this flag when the
		// borrow finishes.
		if(m_duringAnimation)
		{
			return;
		}

		// During any column or borrow animation the menu buttons are swallowed before the base
		// class sees them, so the player cannot leave mid-animation.
		if(m_controlRodo)
		{
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}

		// p_blocked is tested only after the base handler has run, so the base handling above
		// still happens for blocked input.
		base.MouseActions(sender, eventString);
		if(p_blocked)
		{
			return;
		}

		// Redo is refused while m_controlRodo is set, so the scene is never torn down under a
		// running coroutine that still references its objects.
		if(sender == p_redo && eventString == "down" && !m_controlRodo)
		{
			RedoCurrentTest();
		}

		// Borrow buttons: TenToOne moves ten from the tens into the ones, HundredToTen moves a
		// hundred into the tens.
		if(sender == m_SymbolicNum.transform.Find("TenToOne").gameObject || sender == m_SymbolicNum.transform.Find("HundredToTen").gameObject)
		{
			// Hover highlight is desktop only; tablets have no hover, so their highlight comes
			// from "down" instead.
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

			// On tablets, "down" only highlights and remembers the button; the borrow itself fires
			// on the next "up".
			if(ResourceManager.Instance.isTablet && eventString == "down")
			{
				sender.transform.Find("bg").gameObject.SetActive(true);
				m_iosObj = sender;
			}

			// The fire condition is reached on desktop "down" or on tablet "up" after a recorded
			// press; both borrow flags are then set before any animation starts.
			if((!ResourceManager.Instance.isTablet && eventString == "down")
				|| (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj != null))
			{
				m_duringAnimation = true;
				m_controlRodo = true;
				if(ResourceManager.Instance.isTablet)
				{
					m_iosObj = null;
				}
				if(sender == m_SymbolicNum.transform.Find("TenToOne").gameObject)
				{
					m_SymbolicNum.transform.Find("TenToOne").gameObject.SetActive(false);
					m_SymbolicNum.transform.Find("TenMinuend").Find("RedLine").gameObject.SetActive(true);
					m_SymbolicNum.transform.Find("TenMinuend").Find("MoveText").gameObject.SetActive(true);
					
					// A tens digit of 0 with no borrowed "1" showing above it (ShowMoveText
					// inactive) leaves nothing to lend. The button is shown again with its
					// collider disabled, the other choices are hidden, and MoveText shows a red
					// "0"; MoveNum then takes its error branch.
					if(m_tenMinuend[m_currentTest] == 0 && !m_SymbolicNum.transform.Find("TenMinuend/ShowMoveText").gameObject.activeSelf)
					{
						m_SymbolicNum.transform.Find("TenToOne").gameObject.SetActive(true);
						m_SymbolicNum.transform.Find("HundredToTen").gameObject.SetActive(false);
						m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(false);
						m_SymbolicNum.transform.Find("TenToOne").GetComponent<BoxCollider2D>().enabled = false;
						m_SymbolicNum.transform.Find("TenMinuend").Find("MoveText").GetComponent<TextMesh>().color = Color.red;
						m_SymbolicNum.transform.Find("TenMinuend").Find("MoveText").GetComponent<TextMesh>().text = 0.ToString();
					}

					// MoveText rises one unit in 0.5 s; its oncomplete names MoveNum on this
					// object and passes the button's name, which decides which MoveNum branch
					// runs.
					iTween.MoveTo(m_SymbolicNum.transform.Find("TenMinuend").Find("MoveText").gameObject, iTween.Hash("y", m_SymbolicNum.transform.Find("TenMinuend").position.y + 1, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveNum", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
				}
				if(sender == m_SymbolicNum.transform.Find("HundredToTen").gameObject)
				{
					m_SymbolicNum.transform.Find("HundredToTen").gameObject.SetActive(false);
					m_SymbolicNum.transform.Find("HundredMinuend").Find("RedLine").gameObject.SetActive(true);
					m_SymbolicNum.transform.Find("HundredMinuend").Find("MoveText").gameObject.SetActive(true);
					
					// A hundreds digit of 0 gets the same treatment: red "0", disabled button and
					// hidden choices.
					if(m_hundredMinuend[m_currentTest] == 0)
					{
						m_SymbolicNum.transform.Find("HundredToTen").gameObject.SetActive(true);
						m_SymbolicNum.transform.Find("TenToOne").gameObject.SetActive(false);
						m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(false);
						m_SymbolicNum.transform.Find("HundredToTen").GetComponent<BoxCollider2D>().enabled = false;
						m_SymbolicNum.transform.Find("HundredMinuend").Find("MoveText").GetComponent<TextMesh>().color = Color.red;
						m_SymbolicNum.transform.Find("HundredMinuend").Find("MoveText").GetComponent<TextMesh>().text = 0.ToString();
					}
					
					iTween.MoveTo(m_SymbolicNum.transform.Find("HundredMinuend").Find("MoveText").gameObject, iTween.Hash("y", m_SymbolicNum.transform.Find("HundredMinuend").position.y + 1, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveNum", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
				}
			}
		}

		// Digit choices are the children of ShowNum; the child's name is parsed as the picked
		// digit, so those names must be numeric.
		if(sender.transform.parent == m_SymbolicNum.transform.Find("ShowNum"))
		{
			int temp = int.Parse(sender.name);
			if(eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("bg").gameObject.SetActive(true);
			}
			
			if(eventString == "exit")
			{
				sender.transform.Find("bg").gameObject.SetActive(false);
				if(ResourceManager.Instance.isTablet && m_iosObj == sender)
				{
					m_iosObj = null;
				}
			}
			
			if(ResourceManager.Instance.isTablet && eventString == "down")
			{
				sender.transform.Find("bg").gameObject.SetActive(true);
				m_iosObj = sender;
			}
			
			// A pick fires on desktop "down" or on tablet "up" after a recorded press; it sets
			// m_controlRodo, which the column coroutine clears on success.
			if((!ResourceManager.Instance.isTablet && eventString == "down")
			   || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj != null))
			{
				if(ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
				sender.transform.Find("bg").gameObject.SetActive(false);
				m_controlRodo = true;
				// First pick answers the ones column: choices are hidden, the chosen digit appears
				// hollow in the OneBlueBg slot, and both borrow buttons are hidden so no borrowing
				// can happen during or after the ones animation.
				if( index == 0)
				{
					m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(false);
					m_SymbolicNum.transform.Find("OneBlueBg").GetComponent<SpriteRenderer>().enabled = false;
					m_SymbolicNum.transform.Find("OneBlueBg").Find("line").gameObject.SetActive(false);
					m_SymbolicNum.transform.Find("OneBlueBg").Find("HollowNum").Find("LessTen").Find(temp.ToString()).gameObject.SetActive(true);
					if(m_SymbolicNum.transform.Find("TenToOne").gameObject.activeSelf)
					{
						m_SymbolicNum.transform.Find("TenToOne").gameObject.SetActive(false);
					}
					if(m_SymbolicNum.transform.Find("HundredToTen").gameObject.activeSelf)
					{
						m_SymbolicNum.transform.Find("HundredToTen").gameObject.SetActive(false);
					}
					StartCoroutine(OneAnimation(temp));
					index++;
				}
				else if(index == 1)
				{
					// Second pick answers the tens column; only HundredToTen can still be showing
					// here, because TenToOne was hidden at the ones pick.
					m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(false);

					m_SymbolicNum.transform.Find("Ten").Find("TenBlueBg").GetComponent<SpriteRenderer>().enabled = false;
					m_SymbolicNum.transform.Find("Ten").Find("TenBlueBg").Find("line").gameObject.SetActive(false);
					m_SymbolicNum.transform.Find("Ten").Find("TenBlueBg").Find("HollowNum").Find("LessTen").Find(temp.ToString()).gameObject.SetActive(true);
					if(m_SymbolicNum.transform.Find("HundredToTen").gameObject.activeSelf)
					{
						m_SymbolicNum.transform.Find("HundredToTen").gameObject.SetActive(false);
					}
					StartCoroutine(TenAnimation(temp));
					index++;
				}
				else if(index == 2)
				{
					// Third pick answers the hundreds column; index is not advanced again, so
					// later events stay on this branch until NewTest resets it.
					m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(false);
					m_SymbolicNum.transform.Find("Hundred").Find("HundredBlueBg").GetComponent<SpriteRenderer>().enabled = false;
					m_SymbolicNum.transform.Find("Hundred").Find("HundredBlueBg").Find("line").gameObject.SetActive(false);
					m_SymbolicNum.transform.Find("Hundred").Find("HundredBlueBg").Find("HollowNum").Find("LessTen").Find(temp.ToString()).gameObject.SetActive(true);
					StartCoroutine(HundredAnimation(temp));
				}
			}
		}
	}

	/// <summary>
	/// Redo replays the same problem: the correct flag is cleared and m_currentTest is left
	/// unchanged.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Destroys every object of the running test, empties the item lists and rebuilds the display
	/// for m_currentTest. Unity's Destroy is deferred to the end of the frame, so destroying both
	/// the parents and their children in the loops below does no harm.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_backGround);
		Destroy(m_SymbolicNum);
		Destroy(m_longSepLine);
		Destroy(m_oneParent);
		Destroy(m_tenParent);
		Destroy(m_hundredParent);
		Destroy(m_answer);
		for(int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			Destroy(m_errorFlowerArray[i]);
		}
		for(int i = 0; i < m_petalList.Count; i++)
		{
			Destroy(m_petalList[i]);
		}
		for(int i = 0; i < m_petalSubList.Count; i++)
		{
			Destroy(m_petalSubList[i]);
		}
		for(int i = 0; i < m_flowerList.Count; i++)
		{
			Destroy(m_flowerList[i]);
		}
		for(int i = 0; i < m_flowerSubList.Count; i++)
		{
			Destroy(m_flowerSubList[i]);
		}
		for(int i = 0; i < m_moreFlowersList.Count; i++)
		{
			Destroy(m_moreFlowersList[i]);
		}
		for(int i = 0; i < m_moreFlowersSubList.Count; i++)
		{
			Destroy(m_moreFlowersSubList[i]);
		}
		m_errorFlowerArray.Clear();
		m_petalList.Clear();
		m_petalSubList.Clear();
		m_flowerList.Clear();
		m_flowerSubList.Clear();
		m_moreFlowersList.Clear();
		m_moreFlowersSubList.Clear();
		// Rebuild happens before the flags are reset, so input stays locked until the new display
		// exists.
		BuildSectionUI();
		m_duringAnimation = false;
		index = 0;
		m_controlRodo = false;
	}

	/// <summary>
	/// Moves the middle beacon's x to an error object before the base failure handling runs. The
	/// first object's x is taken, and any later object lying left of the one listed just before it
	/// replaces it; e.g. x values -2, -4 end at -4.
	/// </summary>
	void UpdatePlayerOnFailure()
	{
		Vector3 l_newBeaconPos = p_beaconMiddle.transform.position;
		for(int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			if(i == 0)
				l_newBeaconPos.x = m_errorFlowerArray[i].transform.position.x;
			else
			{
				if(m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i-1].transform.position.x)
				{
					l_newBeaconPos.x = m_errorFlowerArray[i].transform.position.x;
				}
			}
		}
		p_beaconMiddle.transform.position = l_newBeaconPos;

		// The base failure handling runs with the beacon already repositioned.
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Reached as an iTween oncomplete once the one-second timer tween from MoveErrorObject or the
	/// correct hundreds path ends; it resets the player to x -8.5 on top of the path.
	/// </summary>
	void Finish()
	{
		p_player.transform.position = new Vector3(-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0f);
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Float casts avoid integer division; e.g. after the third correct test 3 / 7 gives
			// about 0.43 rather than 0.
			float l_progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(l_progress);
		}
		else
		{
			// A failed test does not advance m_currentTest, so the next build repeats the same
			// problem.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Animates the ones column and checks m_temp, the picked digit, against the remainder of
	/// minuend petals minus subtrahend petals.
	/// </summary>
	IEnumerator OneAnimation(int m_temp)
	{
		yield return new WaitForSeconds(0.5f);
		// The backdrop narrows to x scale 1 and the number panel slides to x 5.85 over one second,
		// freeing the left side of the screen for petals.
		iTween.ScaleTo(m_backGround, iTween.Hash("x", 1, "time", 1f, "easeType", "linear"));
		iTween.MoveTo(m_SymbolicNum, iTween.Hash("x", 5.85f, "time", 1f, "easeType", "linear"));
		yield return new WaitForSeconds(1f);
		// BlueText copies the ones digit, or the digit plus 10 when the borrowed marker
		// (OneMinuend's MoveText) is visible; e.g. 3 becomes 13. The same value is set again in
		// gray after 0.2 s.
		m_SymbolicNum.transform.Find("OneMinuend").GetComponent<TextMesh>().color = Color.blue;
		m_SymbolicNum.transform.Find("OneMinuend").Find("BlueText").GetComponent<TextMesh>().text = m_SymbolicNum.transform.Find("OneMinuend").GetComponent<TextMesh>().text;
		if(m_SymbolicNum.transform.Find("OneMinuend").Find("MoveText").gameObject.activeSelf)
		{
			m_SymbolicNum.transform.Find("OneMinuend").Find("MoveText").GetComponent<TextMesh>().color = Color.blue;
			m_SymbolicNum.transform.Find("OneMinuend").Find("BlueText").GetComponent<TextMesh>().text = (int.Parse(
				m_SymbolicNum.transform.Find("OneMinuend").GetComponent<TextMesh>().text) + 10).ToString();
		}
		yield return new WaitForSeconds(0.2f);
		m_SymbolicNum.transform.Find("OneMinuend").GetComponent<TextMesh>().color = Color.gray;
		m_SymbolicNum.transform.Find("OneMinuend").Find("BlueText").GetComponent<TextMesh>().text = m_SymbolicNum.transform.Find("OneMinuend").GetComponent<TextMesh>().text;
		if(m_SymbolicNum.transform.Find("OneMinuend").Find("MoveText").gameObject.activeSelf)
		{
			m_SymbolicNum.transform.Find("OneMinuend").Find("MoveText").GetComponent<TextMesh>().color = Color.gray;
			m_SymbolicNum.transform.Find("OneMinuend").Find("BlueText").GetComponent<TextMesh>().text = (int.Parse(
				m_SymbolicNum.transform.Find("OneMinuend").GetComponent<TextMesh>().text) + 10).ToString();
		}
		m_SymbolicNum.transform.Find("OneMinuend").Find("BlueText").gameObject.SetActive(true);
		// BlueText flies to (-3, 4.7), where it becomes the fixed end of the lines drawn to each
		// minuend petal.
		iTween.MoveTo(m_SymbolicNum.transform.Find("OneMinuend").Find("BlueText").gameObject, iTween.Hash("x", -3f, "y", 4.7f, "time", 0.5f, "easeType", "linear"));
		
		// Scale and tilt are written onto the prefab asset, so every petal instantiated after
		// this, in this and later tests, inherits them; the width is measured after the change.
		m_petalPrefab.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		m_petalPrefab.transform.localEulerAngles = new Vector3(0, 0, -35.21f);
		float m_petalWidth = m_petalPrefab.GetComponent<Renderer>().bounds.size.x;
		
		m_oneParent = new GameObject("OnePetal");
		// The petal count comes from BlueText, so a borrowed 13 creates 13 petals.
		int m_tempMinuend = int.Parse(m_SymbolicNum.transform.Find("OneMinuend").Find("BlueText").GetComponent<TextMesh>().text);
		
		if(int.Parse(m_SymbolicNum.transform.Find("OneMinuend").Find("BlueText").GetComponent<TextMesh>().text) != 0)
		{
			for(int i = 0; i < m_tempMinuend; i++)
			{
				m_petal = Instantiate(m_petalPrefab);
				m_petal.SetActive(false);
				m_petal.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				// The first ten petals go on the row at y 2.7 and the rest at y 1.2; the step
				// shrinks by 0.02 per unit of the ones minuend digit, e.g. a width of 0.8 and a
				// digit of 3 give a 0.74 step.
				if(i < 10)
				{
					m_petal.transform.position = new Vector3(-7f + (i * (m_petalWidth - 0.02f * m_oneMinuend[m_currentTest])), 2.7f, 0f);
				}
				else
				{
					m_petal.transform.position = new Vector3(-7f + ((i - 10) * (m_petalWidth - 0.02f * m_oneMinuend[m_currentTest])), 1.2f, 0f);
				}
				m_petal.transform.SetParent(m_oneParent.transform);
				m_petalList.Add(m_petal);
			}
			// Waits for the BlueText flight to end before placing the line start points under it.
			yield return new WaitForSeconds(0.6f);
			for(int i = 0; i < m_tempMinuend; i++)
			{
				// One Point per petal starts 0.5 below BlueText, and each end entry is BlueText
				// itself; the Points then move to the petals' upper right (+0.65, +0.95), so
				// Update draws lines fanning out from the digit.
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicNum.transform.Find("OneMinuend").Find("BlueText").position.x, m_SymbolicNum.transform.Find("OneMinuend").Find("BlueText").position.y - 0.5f, 0f);
				m_lineStartPos.Add(m_tempObj);
			}
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add(m_SymbolicNum.transform.Find("OneMinuend").Find("BlueText").gameObject);
			}
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				for(int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_petalList[i].transform.position.x + 0.65f, "y", m_petalList[i].transform.position.y + 0.95f, "time", 0.5f, "easeType", "linear"));
				}
			}
			//////////////draw////////////
			yield return new WaitForSeconds(0.5f);
			// Petals appear once the lines have reached them; drawing then stops and the Points
			// are destroyed, and both line lists are emptied for the next phase.
			for(int i = 0; i < m_petalList.Count; i++)
			{
				m_petalList[i].SetActive(true);
			}
			yield return new WaitForSeconds(0.1f);
			m_isDrawLine = false;
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				Destroy(m_lineStartPos[i]);
			}
			m_lineStartPos.Clear();
			m_lineEndPos.Clear();
		}
		m_SymbolicNum.transform.Find("OneMinuend").Find("BlueText").gameObject.SetActive(false);
		
		// The subtrahend repeats the minuend's steps with its own BlueText, landing at (-3, 0.7),
		// and a single row of petals at y -1.3.
		m_SymbolicNum.transform.Find("OneSubtrahend").GetComponent<TextMesh>().color = Color.gray;
		m_SymbolicNum.transform.Find("OneSubtrahend").Find("BlueText").GetComponent<TextMesh>().text = m_SymbolicNum.transform.Find("OneSubtrahend").GetComponent<TextMesh>().text;
		m_SymbolicNum.transform.Find("OneSubtrahend").Find("BlueText").gameObject.SetActive(true);
		iTween.MoveTo(m_SymbolicNum.transform.Find("OneSubtrahend").Find("BlueText").gameObject, iTween.Hash("x", -3f, "y", 0.7f, "time", 0.5f, "easeType", "linear"));
		
		if(int.Parse(m_SymbolicNum.transform.Find("OneSubtrahend").Find("BlueText").GetComponent<TextMesh>().text) != 0)
		{
			m_tempMinuend = int.Parse(m_SymbolicNum.transform.Find("OneSubtrahend").Find("BlueText").GetComponent<TextMesh>().text);
			for(int i = 0; i < m_tempMinuend; i++)
			{
				m_petal = Instantiate(m_petalPrefab);
				m_petal.SetActive(false);
				m_petal.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				m_petal.transform.position = new Vector3(-7f + (i * (m_petalWidth - 0.02f * m_oneMinuend[m_currentTest])), -1.3f, 0f);
				m_petal.transform.SetParent(m_oneParent.transform);
				m_petalSubList.Add(m_petal);
			}
			yield return new WaitForSeconds(0.6f);
			for(int i = 0; i < m_tempMinuend; i++)
			{
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicNum.transform.Find("OneSubtrahend").Find("BlueText").position.x, m_SymbolicNum.transform.Find("OneSubtrahend").Find("BlueText").position.y - 0.5f, 0f);
				m_lineStartPos.Add(m_tempObj);
			}
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add(m_SymbolicNum.transform.Find("OneSubtrahend").Find("BlueText").gameObject);
			}
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				for(int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_petalSubList[i].transform.position.x + 0.65f, "y", m_petalSubList[i].transform.position.y + 0.95f, "time", 0.5f, "easeType", "linear"));
				}
			}
			/////////////////draw//////////////////
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_petalSubList.Count; i++)
			{
				m_petalSubList[i].SetActive(true);
			}
			yield return new WaitForSeconds(0.1f);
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
			// With no subtrahend petals, a 0.5 s pause keeps the pacing similar to the drawing
			// branch.
			yield return new WaitForSeconds(0.5f);
		}
		m_SymbolicNum.transform.Find("OneSubtrahend").Find("BlueText").gameObject.SetActive(false);
		
		// The BlueSub flag visits the subtrahend petals from last to first, turning off each
		// petal's colour child and showing its RedMesh; the first hop takes 0.5 s and each later
		// one 0.1 s, so 7 petals take 1.1 s.
		if(int.Parse(m_SymbolicNum.transform.Find("OneSubtrahend").Find("BlueText").GetComponent<TextMesh>().text) != 0)
		{
			m_SymbolicNum.transform.Find("SubFlag").Find("BlueSub").gameObject.SetActive(true);
			for(int i = 0; i < m_petalSubList.Count; i++)
			{
				if(i == 0)
				{
					iTween.MoveTo(m_SymbolicNum.transform.Find("SubFlag").Find("BlueSub").gameObject, 
						iTween.Hash("x", m_petalSubList[(m_petalSubList.Count - 1) - i].transform.position.x + 0.25f, 
						            "y", m_petalSubList[(m_petalSubList.Count - 1) - i].transform.position.y + 0.5f, 
						            "time", 0.5f, "easeType", "linear"));
					yield return new WaitForSeconds(0.5f);
				}
				else
				{
					iTween.MoveTo(m_SymbolicNum.transform.Find("SubFlag").Find("BlueSub").gameObject, 
						iTween.Hash("x", m_petalSubList[(m_petalSubList.Count - 1) - i].transform.position.x + 0.25f, 
						            "y", m_petalSubList[(m_petalSubList.Count - 1) - i].transform.position.y + 0.5f, 
						            "time", 0.1f, "easeType", "linear"));
					yield return new WaitForSeconds(0.1f);
				}
				m_petalSubList[(m_petalSubList.Count - 1) - i].transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(false);
				m_petalSubList[(m_petalSubList.Count - 1) - i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
		}
		m_SymbolicNum.transform.Find("SubFlag").Find("BlueSub").gameObject.SetActive(false);

		yield return new WaitForSeconds(0.2f);

		// With at least as many minuend as subtrahend petals, each subtrahend petal i moves onto
		// minuend petal i, shows a balloon, and both rise to y 7.2, leaving the minuend petals
		// from index m_petalSubList.Count onward as the remainder.
		if(m_petalList.Count >= m_petalSubList.Count)
		{
			for(int i = 0; i < m_petalSubList.Count; i++)
			{
				iTween.MoveTo(m_petalSubList[i], iTween.Hash("x", m_petalList[i].transform.position.x, "y", m_petalList[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_petalSubList.Count; i++)
			{
				// The balloon is set to 35 degrees local rotation, with its world z flattened to
				// 0, before it is shown.
				m_petalSubList[i].transform.Find("RedMesh").Find("RedBalloon").localEulerAngles = new Vector3(0f, 0f, 35f);
				m_petalSubList[i].transform.Find("RedMesh").Find("RedBalloon").position = new Vector3(m_petalSubList[i].transform.Find("RedMesh").Find("RedBalloon").position.x, m_petalSubList[i].transform.Find("RedMesh").Find("RedBalloon").position.y, 0f);
				m_petalSubList[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);
			for(int i = 0; i < m_petalSubList.Count; i++)
			{
				iTween.MoveTo(m_petalSubList[i], iTween.Hash("y", 7.2f,  "time", 1f, "easeType", "linear"));
				iTween.MoveTo(m_petalList[i], iTween.Hash("y", 7.2f,  "time", 1f, "easeType", "linear"));
			}
			yield return new WaitForSeconds(1f);
			// Remainder petals line up from x -7 on y -3.8, with a step 0.25 narrower than the
			// petal width.
			if(m_petalList.Count - m_petalSubList.Count != 0)
			{
				for(int i = m_petalSubList.Count; i < m_petalList.Count; i++)
				{
					iTween.MoveTo(m_petalList[i], iTween.Hash("x", - 7f + ((i - m_petalSubList.Count) * (m_petalWidth - 0.25f)), "y", -3.8f, "time", 0.5f, "easeType", "linear"));
				}
			}
			// Answer digits start at (-3, -5.3), below the remainder row, and the lines drawn next
			// run from each remainder petal to 0.5 above this point.
			m_answer = Instantiate(m_answerPrefab);
			m_answer.name = "Answer1";
			m_answer.transform.position = new Vector3(-3f, -5.3f, 0f);
			if(m_petalList.Count - m_petalSubList.Count != 0)
			{
				yield return new WaitForSeconds(0.6f);
				for(int i = m_petalSubList.Count; i < m_petalList.Count; i++)
				{
					GameObject m_tempObj = new GameObject("Point");
					m_tempObj.transform.position = new Vector3(m_petalList[i].transform.position.x, m_petalList[i].transform.position.y, 0f);
					m_lineStartPos.Add(m_tempObj);
				}
				for(int i = 0; i < m_lineStartPos.Count; i++)
				{
					m_lineEndPos.Add(m_petalList[i + m_petalSubList.Count]);
				}
				if(m_lineStartPos.Count > 0)
				{
					m_isDrawLine = true;
					for(int i = 0; i < m_lineStartPos.Count; i++)
					{
						iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_answer.transform.position.x, "y", m_answer.transform.position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
					}
				}
				/////////////////draw//////////////////
				yield return new WaitForSeconds(0.5f);
				// A difference below 10 shows LessTen/<d>; otherwise "10/1" plus its child <d mod
				// 10>, e.g. 12 turns on "1" and child "2".
				if(m_petalList.Count - m_petalSubList.Count < 10)
				{
					m_answer.transform.Find("LessTen").Find((m_petalList.Count - m_petalSubList.Count).ToString()).gameObject.SetActive(true);
				}
				else
				{
					m_answer.transform.Find("10").Find("1").gameObject.SetActive(true);
					m_answer.transform.Find("10").Find("1").Find(((m_petalList.Count - m_petalSubList.Count) % 10).ToString()).gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				// Remainder petals are hidden once the answer digits are showing.
				for(int i = m_petalSubList.Count; i < m_petalList.Count; i++)
				{
					m_petalList[i].SetActive(false);
				}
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
				// With an exact zero difference, no lines are drawn and LessTen/0 is shown at
				// once.
				if(m_petalList.Count - m_petalSubList.Count < 10)
				{
					m_answer.transform.Find("LessTen").Find((m_petalList.Count - m_petalSubList.Count).ToString()).gameObject.SetActive(true);
				}
				else
				{
					m_answer.transform.Find("10").Find("1").gameObject.SetActive(true);
					m_answer.transform.Find("10").Find("1").Find(((m_petalList.Count - m_petalSubList.Count) % 10).ToString()).gameObject.SetActive(true);
				}
			}

			// The pick is correct when the remainder count equals it. The pick comes from a
			// ShowNum child name, and LoadFont addresses those children as 0 to 9, so a match uses
			// the LessTen digit that is coloured green below.
			if(m_petalList.Count - m_petalSubList.Count == m_temp)
			{
				// The answer moves into the OneBlueBg slot and is parented there, so it travels
				// with the panel as the panel slides back to x 0.
				iTween.MoveTo(m_answer, iTween.Hash("x", m_SymbolicNum.transform.Find("OneBlueBg").position.x, "y", m_SymbolicNum.transform.Find("OneBlueBg").position.y, "time", 1f, "easeType", "linear"));
				yield return new WaitForSeconds(1f);
				m_answer.transform.Find("LessTen").Find((m_petalList.Count - m_petalSubList.Count).ToString()).GetComponent<SpriteRenderer>().color = Color.green;
				m_answer.transform.SetParent(m_SymbolicNum.transform.Find("OneBlueBg"));
				iTween.ScaleTo(m_backGround, iTween.Hash("x", 3.27f, "time", 1f, "easeType", "linear"));
				iTween.MoveTo(m_SymbolicNum, iTween.Hash("x", 0, "time", 1f, "easeType", "linear"));
				m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(true);
				// ShowNum moves 1.28 left to sit under the tens column, the Ten slot's blue
				// highlight replaces its plain sprite, the YellowLine marker moves to the tens
				// minuend, and the BlueSub flag is reset to (2.3, 0, 0).
				m_SymbolicNum.transform.Find("ShowNum").position = new Vector3(m_SymbolicNum.transform.Find("ShowNum").position.x - 1.28f, m_SymbolicNum.transform.Find("ShowNum").position.y, 0);
				m_SymbolicNum.transform.Find("Ten").GetComponent<SpriteRenderer>().enabled = false;
				m_SymbolicNum.transform.Find("Ten").Find("TenBlueBg").gameObject.SetActive(true);
				m_SymbolicNum.transform.Find("YellowLine").position = new Vector3(m_SymbolicNum.transform.Find("TenMinuend").position.x, m_SymbolicNum.transform.Find("YellowLine").position.y, 0f);
				m_SymbolicNum.transform.Find("SubFlag").Find("BlueSub").position = new Vector3(2.3f, 0f, 0f);
				// HundredToTen is offered again only if the hundreds have not been borrowed yet,
				// i.e. their RedLine is still hidden.
				if(!m_SymbolicNum.transform.Find("HundredMinuend").Find("RedLine").gameObject.activeSelf)
				{
					m_SymbolicNum.transform.Find("HundredToTen").gameObject.SetActive(true);
				}

				// m_controlRodo is cleared only after the panel slide finishes, so the next pick
				// cannot start mid-slide.
				yield return new WaitForSeconds(1.05f);
				m_controlRodo = false;
			}
			else
			{
				// A wrong answer is offset left of the slot (0.5 for one digit, 1 for two),
				// coloured red, and recorded as an error before the failure slide.
				if(m_petalList.Count - m_petalSubList.Count < 10)
				{
					iTween.MoveTo(m_answer, iTween.Hash("x", m_SymbolicNum.transform.Find("OneBlueBg").position.x - 0.5f, "y", m_SymbolicNum.transform.Find("OneBlueBg").position.y, "time", 1f, "easeType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_answer, iTween.Hash("x", m_SymbolicNum.transform.Find("OneBlueBg").position.x - 1f, "y", m_SymbolicNum.transform.Find("OneBlueBg").position.y, "time", 1f, "easeType", "linear"));
				}
				
				yield return new WaitForSeconds(1f);
				
				if(m_petalList.Count - m_petalSubList.Count < 10)
				{
					m_answer.transform.Find("LessTen").Find((m_petalList.Count - m_petalSubList.Count).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
				}
				else
				{
					m_answer.transform.Find("10").Find("1").GetComponent<SpriteRenderer>().color = Color.red;
					m_answer.transform.Find("10").Find("1").Find(((m_petalList.Count - m_petalSubList.Count) % 10).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
				}
				
				m_errorFlowerArray.Add(m_answer);

				MoveErrorObject();
			}
		}
		else
		{
			// Fewer minuend than subtrahend petals (a needed borrow was skipped): only as many
			// pairs as there are minuend petals float to y 8, and the extra subtrahend petals
			// become error objects; e.g. 3 minus 7 leaves 4 red petals.
			for(int i = 0; i < m_petalList.Count; i++)
			{
				iTween.MoveTo(m_petalSubList[i], iTween.Hash("x", m_petalList[i].transform.position.x, "y", m_petalList[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_petalList.Count; i++)
			{
				m_petalSubList[i].transform.Find("RedMesh").Find("RedBalloon").localEulerAngles = new Vector3(0f, 0f, 35f);
				// Balloons here are also nudged 0.15 left before they are shown.
				m_petalSubList[i].transform.Find("RedMesh").Find("RedBalloon").position = new Vector3(m_petalSubList[i].transform.Find("RedMesh").Find("RedBalloon").position.x - 0.15f, m_petalSubList[i].transform.Find("RedMesh").Find("RedBalloon").position.y, 0f);
				m_petalSubList[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);
			for(int i = 0; i < m_petalList.Count; i++)
			{
				iTween.MoveTo(m_petalSubList[i], iTween.Hash("y", 8f,  "time", 1f, "easeType", "linear"));
				iTween.MoveTo(m_petalList[i], iTween.Hash("y", 8f,  "time", 1f, "easeType", "linear"));
			}
			yield return new WaitForSeconds(1f);
			
			for(int i = m_petalList.Count; i < m_petalSubList.Count; i++)
			{
				m_errorFlowerArray.Add(m_petalSubList[i]);
			}

			MoveErrorObject();
		}
	}

	/// <summary>
	/// Animates the tens column with flowers, mirroring OneAnimation but working out the tens
	/// minuend from the borrow markers.
	/// </summary>
	IEnumerator TenAnimation(int m_temp)
	{
		yield return new WaitForSeconds(0.5f);
		iTween.ScaleTo(m_backGround, iTween.Hash("x", 1, "time", 1f, "easeType", "linear"));
		iTween.MoveTo(m_SymbolicNum, iTween.Hash("x", 5.85f, "time", 1f, "easeType", "linear"));
		yield return new WaitForSeconds(1f);

		// Four cases for a tens digit of 2: lent to the ones and topped up from the hundreds gives
		// Remainder 11; lent only gives Remainder 1; topped up only gives 12; no borrowing gives
		// 2. Both Remainder cases take their number from the Remainder text set by MoveNum.
		if(m_SymbolicNum.transform.Find("TenMinuend").Find("RedLine").gameObject.activeSelf && m_SymbolicNum.transform.Find("HundredMinuend").Find("RedLine").gameObject.activeSelf)
		{
			m_SymbolicNum.transform.Find("TenMinuend").Find("Remainder").GetComponent<TextMesh>().color = Color.blue;
			m_SymbolicNum.transform.Find("TenMinuend").Find("BlueText").GetComponent<TextMesh>().text = int.Parse(m_SymbolicNum.transform.Find("TenMinuend").Find("Remainder").GetComponent<TextMesh>().text).ToString();
		}
		else if(m_SymbolicNum.transform.Find("TenMinuend").Find("RedLine").gameObject.activeSelf && !m_SymbolicNum.transform.Find("HundredMinuend").Find("RedLine").gameObject.activeSelf)
		{
			m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().color = Color.blue;
			m_SymbolicNum.transform.Find("TenMinuend").Find("BlueText").GetComponent<TextMesh>().text = int.Parse(m_SymbolicNum.transform.Find("TenMinuend").Find("Remainder").GetComponent<TextMesh>().text).ToString();
		}
		else if(!m_SymbolicNum.transform.Find("TenMinuend").Find("RedLine").gameObject.activeSelf && m_SymbolicNum.transform.Find("HundredMinuend").Find("RedLine").gameObject.activeSelf)
		{
			m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().color = Color.blue;
			m_SymbolicNum.transform.Find("TenMinuend").Find("BlueText").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().text) + 10).ToString();
		}
		else
		{
			m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().color = Color.blue;
			m_SymbolicNum.transform.Find("TenMinuend").Find("BlueText").GetComponent<TextMesh>().text = int.Parse(m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().text).ToString();
		}

		yield return new WaitForSeconds(0.2f);
		m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().color = Color.gray;
		m_SymbolicNum.transform.Find("TenMinuend").Find("Remainder").GetComponent<TextMesh>().color = Color.gray;

		if(m_SymbolicNum.transform.Find("TenMinuend").Find("ShowMoveText").gameObject.activeSelf)
		{
			m_SymbolicNum.transform.Find("TenMinuend").Find("ShowMoveText").GetComponent<TextMesh>().color = Color.gray;
		}

		// If the tens MoveText is still active, BlueText is overwritten with the tens digit plus
		// 10.
		if(m_SymbolicNum.transform.Find("TenMinuend").Find("MoveText").gameObject.activeSelf)
		{
			m_SymbolicNum.transform.Find("TenMinuend").Find("MoveText").GetComponent<TextMesh>().color = Color.gray;
			m_SymbolicNum.transform.Find("TenMinuend").Find("BlueText").GetComponent<TextMesh>().text = (int.Parse(
				m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().text) + 10).ToString();
		}

		m_SymbolicNum.transform.Find("TenMinuend").Find("BlueText").gameObject.SetActive(true);
		iTween.MoveTo(m_SymbolicNum.transform.Find("TenMinuend").Find("BlueText").gameObject, iTween.Hash("x", -3f, "y", 4.7f, "time", 0.5f, "easeType", "linear"));

		// Flower step is 0.85 of (flower width minus 0.1) minus 0.005 per unit of the tens minuend
		// digit; rows sit at y 3.2 and 1.7, with the first ten flowers on top.
		float m_petalWidth = m_flowerPrefab.GetComponent<Renderer>().bounds.size.x - 0.1f;
		m_tenParent = new GameObject("TenPetal");
		int m_tempMinuend = int.Parse(m_SymbolicNum.transform.Find("TenMinuend").Find("BlueText").GetComponent<TextMesh>().text);
		if(int.Parse(m_SymbolicNum.transform.Find("TenMinuend").Find("BlueText").GetComponent<TextMesh>().text) != 0)
		{
			for(int i = 0; i < m_tempMinuend; i++)
			{
				m_flower = Instantiate(m_flowerPrefab);
				m_flower.SetActive(false);
				m_flower.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				if(i < 10)
				{
					m_flower.transform.position = new Vector3(-7f + (i * (m_petalWidth * 0.85f - 0.005f * m_tenMinuend[m_currentTest])), 3.2f, 0f);
				}
				else
				{
					m_flower.transform.position = new Vector3(-7f + ((i - 10) * (m_petalWidth * 0.85f - 0.005f * m_tenMinuend[m_currentTest])), 1.7f, 0f);
				}
				m_flower.transform.SetParent(m_tenParent.transform);
				m_flowerList.Add(m_flower);
			}
			yield return new WaitForSeconds(0.6f);
			for(int i = 0; i < m_tempMinuend; i++)
			{
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicNum.transform.Find("TenMinuend").Find("BlueText").position.x, m_SymbolicNum.transform.Find("TenMinuend").Find("BlueText").position.y - 0.5f, 0f);
				m_lineStartPos.Add(m_tempObj);
			}
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add(m_SymbolicNum.transform.Find("TenMinuend").Find("BlueText").gameObject);
			}
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				for(int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_flowerList[i].transform.position.x, "y", m_flowerList[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
				}
			}
			//////////////draw////////////
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_flowerList.Count; i++)
			{
				m_flowerList[i].SetActive(true);
			}
			yield return new WaitForSeconds(0.1f);
			m_isDrawLine = false;
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				Destroy(m_lineStartPos[i]);
			}
			m_lineStartPos.Clear();
			m_lineEndPos.Clear();
		}

		m_SymbolicNum.transform.Find("TenMinuend").Find("BlueText").gameObject.SetActive(false);
		
		m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().color = Color.gray;
		// A blank tens subtrahend is set to "0" just long enough to copy it into BlueText and
		// parse it, then blanked again, so BlueText always holds a number.
		if(m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().text == string.Empty)
		{
			m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().text = 0.ToString();
		}
		m_SymbolicNum.transform.Find("TenSubtrahend").Find("BlueText").GetComponent<TextMesh>().text = m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().text;
		m_SymbolicNum.transform.Find("TenSubtrahend").Find("BlueText").gameObject.SetActive(true);
		iTween.MoveTo(m_SymbolicNum.transform.Find("TenSubtrahend").Find("BlueText").gameObject, iTween.Hash("x", -3f, "y", 0.7f, "time", 0.5f, "easeType", "linear"));
		
		m_tempMinuend = int.Parse(m_SymbolicNum.transform.Find("TenSubtrahend").Find("BlueText").GetComponent<TextMesh>().text);
		if(int.Parse(m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().text) == 0)
		{
			m_SymbolicNum.transform.Find("TenSubtrahend").GetComponent<TextMesh>().text = string.Empty;
		}
		if(int.Parse(m_SymbolicNum.transform.Find("TenSubtrahend").Find("BlueText").GetComponent<TextMesh>().text) != 0)
		{
			for(int i = 0; i < m_tempMinuend; i++)
			{
				m_flower = Instantiate(m_flowerPrefab);
				m_flower.SetActive(false);
				m_flower.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				// Subtrahend flowers sit in one row at y -0.8 and are parented under m_oneParent,
				// so NewTest's destruction of m_oneParent removes them too.
				m_flower.transform.position = new Vector3(-7f + (i * (m_petalWidth * 0.85f - 0.005f * m_tenMinuend[m_currentTest])), -0.8f, 0f);
				m_flower.transform.SetParent(m_oneParent.transform);
				m_flowerSubList.Add(m_flower);
			}
			yield return new WaitForSeconds(0.6f);
			
			for(int i = 0; i < m_tempMinuend; i++)
			{
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicNum.transform.Find("TenSubtrahend").Find("BlueText").position.x, m_SymbolicNum.transform.Find("TenSubtrahend").Find("BlueText").position.y - 0.5f, 0f);
				m_lineStartPos.Add(m_tempObj);
			}
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add(m_SymbolicNum.transform.Find("TenSubtrahend").Find("BlueText").gameObject);
			}
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				for(int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_flowerSubList[i].transform.position.x, "y", m_flowerSubList[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
				}
			}
			/////////////////draw//////////////////
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_flowerSubList.Count; i++)
			{
				m_flowerSubList[i].SetActive(true);
			}
			yield return new WaitForSeconds(0.1f);
			m_isDrawLine = false;
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				Destroy(m_lineStartPos[i]);
			}
			m_lineStartPos.Clear();
			m_lineEndPos.Clear();
			m_SymbolicNum.transform.Find("TenSubtrahend").Find("BlueText").gameObject.SetActive(false);
		}
		else
		{
			// With a zero tens subtrahend, the pause is 0.6 s and the BlueText copy is hidden
			// straight away.
			yield return new WaitForSeconds(0.6f);
			m_SymbolicNum.transform.Find("TenSubtrahend").Find("BlueText").gameObject.SetActive(false);
		}
		// The cross-out runs only for a nonzero subtrahend, with the same 0.5 s first hop and 0.1
		// s later hops as in the ones column.
		if(int.Parse(m_SymbolicNum.transform.Find("TenSubtrahend").Find("BlueText").GetComponent<TextMesh>().text) != 0)
		{
			m_SymbolicNum.transform.Find("SubFlag").Find("BlueSub").gameObject.SetActive(true);
			for(int i = 0; i < m_flowerSubList.Count; i++)
			{
				if(i == 0)
				{
					iTween.MoveTo(m_SymbolicNum.transform.Find("SubFlag").Find("BlueSub").gameObject, 
						iTween.Hash("x", m_flowerSubList[(m_flowerSubList.Count - 1) - i].transform.position.x + 0.25f, 
						            "y", m_flowerSubList[(m_flowerSubList.Count - 1) - i].transform.position.y, 
						            "time", 0.5f, "easeType", "linear"));
					yield return new WaitForSeconds(0.5f);
				}
				else
				{
					iTween.MoveTo(m_SymbolicNum.transform.Find("SubFlag").Find("BlueSub").gameObject, 
						iTween.Hash("x", m_flowerSubList[(m_flowerSubList.Count - 1) - i].transform.position.x + 0.25f, 
						            "y", m_flowerSubList[(m_flowerSubList.Count - 1) - i].transform.position.y, 
						            "time", 0.1f, "easeType", "linear"));
					yield return new WaitForSeconds(0.1f);
				}
				m_flowerSubList[(m_flowerSubList.Count - 1) - i].transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(false);
				m_flowerSubList[(m_flowerSubList.Count - 1) - i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
			m_SymbolicNum.transform.Find("SubFlag").Find("BlueSub").gameObject.SetActive(false);
		}

		yield return new WaitForSeconds(0.2f);

		// If the subtrahend is empty, the pairing step is skipped and every minuend flower counts
		// as remainder.
		if(m_flowerList.Count >= m_flowerSubList.Count)
		{
			if(m_flowerSubList.Count != 0)
			{
				for(int i = 0; i < m_flowerSubList.Count; i++)
				{
					iTween.MoveTo(m_flowerSubList[i], iTween.Hash("x", m_flowerList[i].transform.position.x, "y", m_flowerList[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i < m_flowerSubList.Count; i++)
				{
					m_flowerSubList[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = 0; i < m_flowerSubList.Count; i++)
				{
					iTween.MoveTo(m_flowerSubList[i], iTween.Hash("y", 7f,  "time", 1f, "easeType", "linear"));
					iTween.MoveTo(m_flowerList[i], iTween.Hash("y", 7f,  "time", 1f, "easeType", "linear"));
				}
				yield return new WaitForSeconds(1f);
			}

			if(m_flowerList.Count - m_flowerSubList.Count != 0)
			{
				for(int i = m_flowerSubList.Count; i < m_flowerList.Count; i++)
				{
					// Remainder flowers shrink to 0.4 scale and line up on y -3, with a step 0.25
					// narrower than the flower step.
					iTween.MoveTo(m_flowerList[i], iTween.Hash("x", - 7f + ((i - m_flowerSubList.Count) * (m_petalWidth * 0.85f - 0.25f)), "y", -3f, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_flowerList[i], iTween.Hash("x", 0.4f, "y", 0.4f, "time", 0.5f, "easeType", "linear"));
				}
			}

			m_answer = Instantiate(m_answerPrefab);
			m_answer.name = "Answer2";
			m_answer.transform.position = new Vector3(-3f, -5.3f, 0f);

			if(m_flowerList.Count - m_flowerSubList.Count != 0)
			{
				yield return new WaitForSeconds(0.6f);
				for(int i = m_flowerSubList.Count; i < m_flowerList.Count; i++)
				{
					GameObject m_tempObj = new GameObject("Point");
					m_tempObj.transform.position = new Vector3(m_flowerList[i].transform.position.x, m_flowerList[i].transform.position.y, 0f);
					m_lineStartPos.Add(m_tempObj);
				}
				for(int i = 0; i < m_lineStartPos.Count; i++)
				{
					m_lineEndPos.Add(m_flowerList[i + m_flowerSubList.Count]);
				}
				if(m_lineStartPos.Count > 0)
				{
					m_isDrawLine = true;
					for(int i = 0; i < m_lineStartPos.Count; i++)
					{
						iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_answer.transform.position.x, "y", m_answer.transform.position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
					}
				}
				/////////////////draw//////////////////
				yield return new WaitForSeconds(0.5f);
				// At this point m_lineStartPos holds one Point per remainder flower, so its count
				// is the difference; in the zero branch below it was emptied by earlier Clear
				// calls, which leads to LessTen/0.
				if(m_lineStartPos.Count < 10)
				{
					m_answer.transform.Find("LessTen").Find((m_flowerList.Count - m_flowerSubList.Count).ToString()).gameObject.SetActive(true);
				}
				else
				{
					m_answer.transform.Find("10").Find("1").gameObject.SetActive(true);
					m_answer.transform.Find("10").Find("1").Find(((m_flowerList.Count - m_flowerSubList.Count) % 10).ToString()).gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = m_flowerSubList.Count; i < m_flowerList.Count; i++)
				{
					m_flowerList[i].SetActive(false);
				}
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
				if(m_lineStartPos.Count < 10)
				{
					m_answer.transform.Find("LessTen").Find((m_flowerList.Count - m_flowerSubList.Count).ToString()).gameObject.SetActive(true);
				}
				else
				{
					m_answer.transform.Find("10").Find("1").gameObject.SetActive(true);
					m_answer.transform.Find("10").Find("1").Find(((m_flowerList.Count - m_flowerSubList.Count) % 10).ToString()).gameObject.SetActive(true);
				}
			}

			// A correct answer is parented into Ten/TenBlueBg, ShowNum moves another 1.28 left
			// under the hundreds column, the Hundred slot is highlighted, and YellowLine moves to
			// the hundreds minuend.
			if(m_flowerList.Count - m_flowerSubList.Count == m_temp)
			{
				iTween.MoveTo(m_answer, iTween.Hash("x", m_SymbolicNum.transform.Find("Ten/TenBlueBg").position.x, "y", m_SymbolicNum.transform.Find("Ten/TenBlueBg").position.y, "time", 1f, "easeType", "linear"));
				yield return new WaitForSeconds(1f);
				m_answer.transform.Find("LessTen").Find((m_flowerList.Count - m_flowerSubList.Count).ToString()).GetComponent<SpriteRenderer>().color = Color.green;
				m_answer.transform.SetParent(m_SymbolicNum.transform.Find("Ten/TenBlueBg"));
				iTween.ScaleTo(m_backGround, iTween.Hash("x", 3.27f, "time", 1f, "easeType", "linear"));
				iTween.MoveTo(m_SymbolicNum, iTween.Hash("x", 0, "time", 1f, "easeType", "linear"));
				m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(true);
				m_SymbolicNum.transform.Find("ShowNum").position = new Vector3(m_SymbolicNum.transform.Find("ShowNum").position.x - 1.28f, m_SymbolicNum.transform.Find("ShowNum").position.y, 0);
				m_SymbolicNum.transform.Find("Hundred").GetComponent<SpriteRenderer>().enabled = false;
				m_SymbolicNum.transform.Find("Hundred").Find("HundredBlueBg").gameObject.SetActive(true);
				m_SymbolicNum.transform.Find("YellowLine").position = new Vector3(m_SymbolicNum.transform.Find("HundredMinuend").position.x, m_SymbolicNum.transform.Find("YellowLine").position.y, 0f);
				m_SymbolicNum.transform.Find("SubFlag").Find("BlueSub").position = new Vector3(2.3f, 0f, 0f);

				yield return new WaitForSeconds(1.05f);
				m_controlRodo = false;
			}
			else
			{
				// A wrong tens answer is always offset one unit left of the slot, whether it has
				// one digit or two.
				iTween.MoveTo(m_answer, iTween.Hash("x", m_SymbolicNum.transform.Find("Ten/TenBlueBg").position.x - 1f, "y", m_SymbolicNum.transform.Find("Ten/TenBlueBg").position.y, "time", 1f, "easeType", "linear"));
			
				yield return new WaitForSeconds(1f);

				if(m_flowerList.Count - m_flowerSubList.Count < 10)
				{
					m_answer.transform.Find("LessTen").Find((m_flowerList.Count - m_flowerSubList.Count).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
				}
				else
				{
					m_answer.transform.Find("10").Find("1").GetComponent<SpriteRenderer>().color = Color.red;
					m_answer.transform.Find("10").Find("1").Find(((m_flowerList.Count - m_flowerSubList.Count) % 10).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
				}

				m_errorFlowerArray.Add(m_answer);
				
				MoveErrorObject();
			}
		}
		else
		{
			// Too few flowers: only as many pairs as minuend flowers leave, and subtrahend flowers
			// from index m_flowerList.Count onward become error objects.
			for(int i = 0; i < m_flowerList.Count; i++)
			{
				iTween.MoveTo(m_flowerSubList[i], iTween.Hash("x", m_flowerList[i].transform.position.x, "y", m_flowerList[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_flowerList.Count; i++)
			{
				m_flowerSubList[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);
			for(int i = 0; i < m_flowerList.Count; i++)
			{
				iTween.MoveTo(m_flowerSubList[i], iTween.Hash("y", 7f,  "time", 1f, "easeType", "linear"));
				iTween.MoveTo(m_flowerList[i], iTween.Hash("y", 7f,  "time", 1f, "easeType", "linear"));
			}
			yield return new WaitForSeconds(1f);

			for(int i = m_flowerList.Count; i < m_flowerSubList.Count; i++)
			{
				m_errorFlowerArray.Add(m_flowerSubList[i]);
			}
			
			MoveErrorObject();
		}
	}

	/// <summary>
	/// Animates the hundreds column with flower bundles; a correct result here completes the whole
	/// problem.
	/// </summary>
	IEnumerator HundredAnimation(int m_temp)
	{
		yield return new WaitForSeconds(0.5f);
		iTween.ScaleTo(m_backGround, iTween.Hash("x", 1, "time", 1f, "easeType", "linear"));
		iTween.MoveTo(m_SymbolicNum, iTween.Hash("x", 5.85f, "time", 1f, "easeType", "linear"));
		yield return new WaitForSeconds(1f);

		// When the hundreds lent to the tens (RedLine shown), BlueText is the hundreds digit minus
		// 1, e.g. 4 becomes 3; otherwise it is the digit itself.
		if(m_SymbolicNum.transform.Find("HundredMinuend").Find("RedLine").gameObject.activeSelf)
		{
			m_SymbolicNum.transform.Find("HundredMinuend").Find("Remainder").GetComponent<TextMesh>().color = Color.blue;
			m_SymbolicNum.transform.Find("HundredMinuend").Find("BlueText").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().text) - 1).ToString();
		}
		else
		{
			m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().color = Color.blue;
			m_SymbolicNum.transform.Find("HundredMinuend").Find("BlueText").GetComponent<TextMesh>().text = m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().text;
		}

		// An active hundreds MoveText replaces BlueText with the hundreds digit plus 10, here and
		// again after the gray step.
		if(m_SymbolicNum.transform.Find("HundredMinuend").Find("MoveText").gameObject.activeSelf)
		{
			m_SymbolicNum.transform.Find("HundredMinuend").Find("MoveText").GetComponent<TextMesh>().color = Color.blue;
			m_SymbolicNum.transform.Find("HundredMinuend").Find("BlueText").GetComponent<TextMesh>().text = (int.Parse(
				m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().text) + 10).ToString();
		}

		yield return new WaitForSeconds(0.2f);
		m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().color = Color.gray;
		m_SymbolicNum.transform.Find("HundredMinuend").Find("Remainder").GetComponent<TextMesh>().color = Color.gray;

		if(m_SymbolicNum.transform.Find("HundredMinuend").Find("MoveText").gameObject.activeSelf)
		{
			m_SymbolicNum.transform.Find("HundredMinuend").Find("MoveText").GetComponent<TextMesh>().color = Color.gray;
			m_SymbolicNum.transform.Find("HundredMinuend").Find("BlueText").GetComponent<TextMesh>().text = (int.Parse(
				m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().text) + 10).ToString();
		}
		m_SymbolicNum.transform.Find("HundredMinuend").Find("BlueText").gameObject.SetActive(true);
		iTween.MoveTo(m_SymbolicNum.transform.Find("HundredMinuend").Find("BlueText").gameObject, iTween.Hash("x", -3f, "y", 4.7f, "time", 0.5f, "easeType", "linear"));

		// Bundle step is bundle width plus 0.5 minus 0.02 per unit of the ones minuend digit; rows
		// sit at y 3.2 and 1.7.
		float m_petalWidth = m_moreFlowersPrefab.GetComponent<Renderer>().bounds.size.x + 0.5f;
		m_tenParent = new GameObject("HundredPetal");
		int m_tempMinuend = int.Parse(m_SymbolicNum.transform.Find("HundredMinuend").Find("BlueText").GetComponent<TextMesh>().text);
		if(int.Parse(m_SymbolicNum.transform.Find("HundredMinuend").Find("BlueText").GetComponent<TextMesh>().text) != 0)
		{
			for(int i = 0; i < m_tempMinuend; i++)
			{
				m_moreFlowers = Instantiate(m_moreFlowersPrefab);
				m_moreFlowers.SetActive(false);
				m_moreFlowers.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				if(i < 10)
				{
					m_moreFlowers.transform.position = new Vector3(-7f + (i * (m_petalWidth - 0.02f * m_oneMinuend[m_currentTest])), 3.2f, 0f);
				}
				else
				{
					m_moreFlowers.transform.position = new Vector3(-7f + ((i - 10) * (m_petalWidth - 0.02f * m_oneMinuend[m_currentTest])), 1.7f, 0f);
				}
				m_moreFlowers.transform.SetParent(m_tenParent.transform);
				m_moreFlowersList.Add(m_moreFlowers);
			}
			yield return new WaitForSeconds(0.6f);
			for(int i = 0; i < m_tempMinuend; i++)
			{
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicNum.transform.Find("HundredMinuend").Find("BlueText").position.x, m_SymbolicNum.transform.Find("HundredMinuend").Find("BlueText").position.y - 0.5f, 0f);
				m_lineStartPos.Add(m_tempObj);
			}
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add(m_SymbolicNum.transform.Find("HundredMinuend").Find("BlueText").gameObject);
			}
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				for(int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_moreFlowersList[i].transform.position.x, "y", m_moreFlowersList[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
				}
			}
			//////////////draw////////////
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_moreFlowersList.Count; i++)
			{
				m_moreFlowersList[i].SetActive(true);
			}
			yield return new WaitForSeconds(0.1f);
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
		m_SymbolicNum.transform.Find("HundredMinuend").Find("BlueText").gameObject.SetActive(false);
		
		m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().color = Color.gray;
		// As in the tens column, a blank hundreds subtrahend becomes "0" for parsing and is
		// blanked again afterwards.
		if(m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().text == string.Empty)
		{
			m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().text = 0.ToString();
		}
		m_SymbolicNum.transform.Find("HundredSubtrahend").Find("BlueText").GetComponent<TextMesh>().text = m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().text;
		m_SymbolicNum.transform.Find("HundredSubtrahend").Find("BlueText").gameObject.SetActive(true);
		iTween.MoveTo(m_SymbolicNum.transform.Find("HundredSubtrahend").Find("BlueText").gameObject, iTween.Hash("x", -3f, "y", 0.7f, "time", 0.5f, "easeType", "linear"));
		
		m_tempMinuend = int.Parse(m_SymbolicNum.transform.Find("HundredSubtrahend").Find("BlueText").GetComponent<TextMesh>().text);
		if(int.Parse(m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().text) == 0)
		{
			m_SymbolicNum.transform.Find("HundredSubtrahend").GetComponent<TextMesh>().text = string.Empty;
		}
		// This block is gated on the hundreds minuend being nonzero, but the loop count is the
		// subtrahend, so a zero subtrahend creates no bundles and the drawing phase has no Points.
		if(int.Parse(m_SymbolicNum.transform.Find("HundredMinuend").Find("BlueText").GetComponent<TextMesh>().text) != 0)
		{
			for(int i = 0; i < m_tempMinuend; i++)
			{
				m_moreFlowers = Instantiate(m_moreFlowersPrefab);
				m_moreFlowers.SetActive(false);
				m_moreFlowers.transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(true);
				m_moreFlowers.transform.position = new Vector3(-7f + (i * (m_petalWidth - 0.02f * m_oneMinuend[m_currentTest])), -0.8f, 0f);
				m_moreFlowers.transform.SetParent(m_oneParent.transform);
				m_moreFlowersSubList.Add(m_moreFlowers);
			}
			yield return new WaitForSeconds(0.6f);
			
			for(int i = 0; i < m_tempMinuend; i++)
			{
				GameObject m_tempObj = new GameObject("Point");
				m_tempObj.transform.position = new Vector3(m_SymbolicNum.transform.Find("HundredSubtrahend").Find("BlueText").position.x, m_SymbolicNum.transform.Find("HundredSubtrahend").Find("BlueText").position.y - 0.5f, 0f);
				m_lineStartPos.Add(m_tempObj);
			}
			for(int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add(m_SymbolicNum.transform.Find("HundredSubtrahend").Find("BlueText").gameObject);
			}
			if(m_lineStartPos.Count > 0)
			{
				m_isDrawLine = true;
				for(int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_moreFlowersSubList[i].transform.position.x, "y", m_moreFlowersSubList[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
				}
			}
			/////////////////draw//////////////////
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_moreFlowersSubList.Count; i++)
			{
				m_moreFlowersSubList[i].SetActive(true);
			}
			yield return new WaitForSeconds(0.1f);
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
		m_SymbolicNum.transform.Find("HundredSubtrahend").Find("BlueText").gameObject.SetActive(false);
		
		// With an empty subtrahend list, the flag is just shown and hidden, followed by the 0.2 s
		// pause.
		if(int.Parse(m_SymbolicNum.transform.Find("HundredMinuend").Find("BlueText").GetComponent<TextMesh>().text) != 0)
		{
			m_SymbolicNum.transform.Find("SubFlag").Find("BlueSub").gameObject.SetActive(true);
			for(int i = 0; i < m_moreFlowersSubList.Count; i++)
			{
				if(i == 0)
				{
					iTween.MoveTo(m_SymbolicNum.transform.Find("SubFlag").Find("BlueSub").gameObject, 
						iTween.Hash("x", m_moreFlowersSubList[(m_moreFlowersSubList.Count - 1) - i].transform.position.x + 0.25f, 
						            "y", m_moreFlowersSubList[(m_moreFlowersSubList.Count - 1) - i].transform.position.y, 
						            "time", 0.5f, "easeType", "linear"));
					yield return new WaitForSeconds(0.5f);
				}
				else
				{
					iTween.MoveTo(m_SymbolicNum.transform.Find("SubFlag").Find("BlueSub").gameObject,
					              iTween.Hash("x", m_moreFlowersSubList[(m_moreFlowersSubList.Count - 1) - i].transform.position.x + 0.25f,
					            "y",m_moreFlowersSubList[(m_moreFlowersSubList.Count - 1) - i].transform.position.y,
					            "time", 0.1f, "easeType", "linear"));
					yield return new WaitForSeconds(0.1f);
				}
				m_moreFlowersSubList[(m_moreFlowersSubList.Count - 1) - i].transform.Find(m_color[m_currentTest].ToString()).gameObject.SetActive(false);
				m_moreFlowersSubList[(m_moreFlowersSubList.Count - 1) - i].transform.Find("RedMesh").gameObject.SetActive(true);
			}
			m_SymbolicNum.transform.Find("SubFlag").Find("BlueSub").gameObject.SetActive(false);
			yield return new WaitForSeconds(0.2f);
		}

		if(m_moreFlowersList.Count >= m_moreFlowersSubList.Count)
		{
			if(m_moreFlowersSubList.Count != 0)
			{
				for(int i = 0; i < m_moreFlowersSubList.Count; i++)
				{
					iTween.MoveTo(m_moreFlowersSubList[i], iTween.Hash("x", m_moreFlowersList[i].transform.position.x, "y", m_moreFlowersList[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
				}
				yield return new WaitForSeconds(0.5f);
				for(int i = 0; i < m_moreFlowersSubList.Count; i++)
				{
					m_moreFlowersSubList[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
					// Balloons on hundreds bundles are enlarged to 2.5 scale to fit the larger
					// items.
					m_moreFlowersSubList[i].transform.Find("RedMesh").Find("RedBalloon").localScale = new Vector3(2.5f, 2.5f, 1f);
				}
				yield return new WaitForSeconds(0.2f);
				for(int i = 0; i < m_moreFlowersSubList.Count; i++)
				{
					iTween.MoveTo(m_moreFlowersSubList[i], iTween.Hash("y", 7.2f,  "time", 1f, "easeType", "linear"));
					iTween.MoveTo(m_moreFlowersList[i], iTween.Hash("y", 7.2f,  "time", 1f, "easeType", "linear"));
				}
				// The extra second is waited only when some bundles remain; if every bundle was
				// paired, the answer step starts while the pairs are still rising.
				if(m_moreFlowersList.Count > m_moreFlowersSubList.Count)
				{
					yield return new WaitForSeconds(1f);
				}
			}

			if(m_moreFlowersList.Count - m_moreFlowersSubList.Count != 0)
			{
				for(int i = m_moreFlowersSubList.Count; i < m_moreFlowersList.Count; i++)
				{
					// Remainder bundles shrink to 0.2 scale and line up 0.5 below the separator
					// bar.
					iTween.MoveTo(m_moreFlowersList[i], iTween.Hash("x", - 7f + ((i - m_moreFlowersSubList.Count) * (m_petalWidth - 0.25f)),
					                                                "y", m_longSepLine.transform.position.y - 0.5f, "time", 0.5f, "easeType", "linear"));
					iTween.ScaleTo(m_moreFlowersList[i], iTween.Hash("x", 0.2f, "y", 0.2f, "time", 0.5f, "easeType", "linear"));
				}
			}

			m_answer = Instantiate(m_answerPrefab);
			m_answer.name = "Answer2";
			m_answer.transform.position = new Vector3(-3f, -5.3f, 0f);

			// The line phase is gated on the minuend list, not the difference; with a zero
			// difference no Points are added, and LessTen/0 appears after the 0.5 s wait.
			if(m_moreFlowersList.Count != 0)
			{
				yield return new WaitForSeconds(0.6f);
				for(int i = m_moreFlowersSubList.Count; i < m_moreFlowersList.Count; i++)
				{
					GameObject m_tempObj = new GameObject("Point");
					m_tempObj.transform.position = new Vector3(m_moreFlowersList[i].transform.position.x, m_moreFlowersList[i].transform.position.y, 0f);
					m_lineStartPos.Add(m_tempObj);
				}
				for(int i = 0; i < m_lineStartPos.Count; i++)
				{
					m_lineEndPos.Add(m_moreFlowersList[i + m_moreFlowersSubList.Count]);
				}
				if(m_lineStartPos.Count > 0)
				{
					m_isDrawLine = true;
					for(int i = 0; i < m_lineStartPos.Count; i++)
					{
						iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_answer.transform.position.x, "y", m_answer.transform.position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
					}
				}
				/////////////////draw//////////////////
				yield return new WaitForSeconds(0.5f);
				m_answer.transform.Find("LessTen").Find((m_moreFlowersList.Count - m_moreFlowersSubList.Count).ToString()).gameObject.SetActive(true);
				yield return new WaitForSeconds(0.2f);
				for(int i = m_moreFlowersSubList.Count; i < m_moreFlowersList.Count; i++)
				{
					m_moreFlowersList[i].SetActive(false);
				}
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
				m_answer.transform.Find("LessTen").Find((m_moreFlowersList.Count - m_moreFlowersSubList.Count).ToString()).gameObject.SetActive(true);
			}

			// A correct hundreds answer finishes the problem: ShowNum and YellowLine are hidden,
			// and after the panel returns everything slides up and the path rises to -5.6.
			if(m_moreFlowersList.Count - m_moreFlowersSubList.Count == m_temp)
			{
				iTween.MoveTo(m_answer, iTween.Hash("x", m_SymbolicNum.transform.Find("Hundred/HundredBlueBg").position.x, "y", m_SymbolicNum.transform.Find("Hundred/HundredBlueBg").position.y, "time", 1f, "easeType", "linear"));
				yield return new WaitForSeconds(1f);
				m_answer.transform.Find("LessTen").Find((m_moreFlowersList.Count - m_moreFlowersSubList.Count).ToString()).GetComponent<SpriteRenderer>().color = Color.green;
				m_answer.transform.SetParent(m_SymbolicNum.transform.Find("Hundred/HundredBlueBg"));
				iTween.ScaleTo(m_backGround, iTween.Hash("x", 3.27f, "time", 1f, "easeType", "linear"));
				iTween.MoveTo(m_SymbolicNum, iTween.Hash("x", 0, "time", 1f, "easeType", "linear"));
				m_SymbolicNum.transform.Find("ShowNum").gameObject.SetActive(false);
				m_SymbolicNum.transform.Find("YellowLine").gameObject.SetActive(false);

				//slide everything to good position
				yield return new WaitForSeconds(1f);
				iTween.MoveTo(m_backGround, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo(m_SymbolicNum, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo(m_longSepLine, iTween.Hash("y", 1f, "easeType", "linear", "time", 0.5));
				iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5));

				// The correct flag is set before the timer, so Finish takes its success branch.
				m_currentTestIsCorrect = true;
				// A MoveTo on this object with only a time acts as a one-second timer whose
				// oncomplete calls Finish.
				iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
			}
			else
			{
				// A wrong hundreds answer goes 0.5 left of the slot in red and joins the error
				// objects.
				iTween.MoveTo(m_answer, iTween.Hash("x", m_SymbolicNum.transform.Find("Hundred/HundredBlueBg").position.x - 0.5f, "y", m_SymbolicNum.transform.Find("Hundred/HundredBlueBg").position.y, "time", 1f, "easeType", "linear"));
				yield return new WaitForSeconds(1f);
				
				m_answer.transform.Find("LessTen").Find((m_moreFlowersList.Count - m_moreFlowersSubList.Count).ToString()).GetComponent<SpriteRenderer>().color = Color.red;
				m_errorFlowerArray.Add(m_answer);
				
				MoveErrorObject();
			}
		}
		else
		{
			// Too few bundles: the unmatched subtrahend bundles, from index
			// m_moreFlowersList.Count on, become error objects.
			for(int i = 0; i < m_moreFlowersList.Count; i++)
			{
				iTween.MoveTo(m_moreFlowersSubList[i], iTween.Hash("x", m_moreFlowersList[i].transform.position.x, "y", m_moreFlowersList[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < m_moreFlowersList.Count; i++)
			{
				m_moreFlowersSubList[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
			}
			yield return new WaitForSeconds(0.2f);
			for(int i = 0; i < m_moreFlowersList.Count; i++)
			{
				iTween.MoveTo(m_moreFlowersSubList[i], iTween.Hash("y", 7.2f,  "time", 1f, "easeType", "linear"));
				iTween.MoveTo(m_moreFlowersList[i], iTween.Hash("y", 7.2f,  "time", 1f, "easeType", "linear"));
			}
			yield return new WaitForSeconds(1f);
			
			for(int i = m_moreFlowersList.Count; i < m_moreFlowersSubList.Count; i++)
			{
				m_errorFlowerArray.Add(m_moreFlowersSubList[i]);
			}
			
			MoveErrorObject();
		}
	}

	/// <summary>
	/// Second half of a borrow, started by the iTween oncomplete in MouseActions; str is the
	/// clicked button's name.
	/// </summary>
	IEnumerator MoveNum(string str)
	{
		if(str == m_SymbolicNum.transform.Find("TenToOne").gameObject.name)
		{
			// A tens borrow is valid when the tens digit is nonzero, or when it is 0 but the
			// hundreds have already lent to the tens (ShowMoveText visible).
			if(m_tenMinuend[m_currentTest] != 0 ||
				(m_tenMinuend[m_currentTest] == 0 && m_SymbolicNum.transform.Find("TenMinuend").Find("ShowMoveText").gameObject.activeSelf))
			{
				m_SymbolicNum.transform.Find("TenMinuend").Find("Remainder").position = new Vector3(m_SymbolicNum.transform.Find("TenMinuend").position.x, 
				                                                                              	m_SymbolicNum.transform.Find("TenMinuend").position.y + 1f, 0);
				// With the borrowed "1" showing, the tens remainder is digit + 10 - 1, e.g. 0
				// becomes 9; otherwise it is digit - 1, e.g. 4 becomes 3. The remainder is placed
				// one unit above the tens digit.
				if(int.Parse(m_SymbolicNum.transform.Find("TenMinuend").Find("ShowMoveText").GetComponent<TextMesh>().text) == 1)
				{
					m_SymbolicNum.transform.Find("TenMinuend").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().text) + 10 - 1).ToString();
				}
				else
				{
					m_SymbolicNum.transform.Find("TenMinuend").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().text) - 1).ToString();
				}
				// MoveText slides 1.2 right, then drops to 0.5 above the tens digit, and is
				// replaced by the ones column's MoveText up and left of the ones digit;
				// OneAnimation reads that marker as +10.
				iTween.MoveTo(m_SymbolicNum.transform.Find("TenMinuend").Find("MoveText").gameObject, iTween.Hash("x", m_SymbolicNum.transform.Find("TenMinuend").position.x + 1.2f, "time", 0.5f, "easeType", "linear"));
				
				yield return new WaitForSeconds(0.05f);
				m_SymbolicNum.transform.Find("TenMinuend").Find("Remainder").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(m_SymbolicNum.transform.Find("TenMinuend").Find("MoveText").gameObject, iTween.Hash("y", m_SymbolicNum.transform.Find("TenMinuend").position.y + 0.5f, "time", 0.5f, "easeType", "linear"));
				
				yield return new WaitForSeconds(0.45f);
				m_SymbolicNum.transform.Find("TenMinuend").Find("MoveText").gameObject.SetActive(false);
				m_SymbolicNum.transform.Find("OneMinuend").Find("MoveText").position = new Vector3(m_SymbolicNum.transform.Find("OneMinuend").position.x - 0.35f,
				                                                                             	 m_SymbolicNum.transform.Find("OneMinuend").position.y + 0.5f, 0);
				m_SymbolicNum.transform.Find("OneMinuend").Find("MoveText").gameObject.SetActive(true);

				// Both lock flags are cleared only when the borrow animation is complete.
				m_controlRodo = false;
				m_duringAnimation = false;
			}
			else
			{
				// Error branch: the red "0" slides and drops, then the TenToOne button itself
				// becomes the error object; both lock flags stay set until NewTest.
				iTween.MoveTo(m_SymbolicNum.transform.Find("TenMinuend").Find("MoveText").gameObject, iTween.Hash("x", m_SymbolicNum.transform.Find("TenMinuend").position.x + 1f, "time", 0.5f, "easeType", "linear"));
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(m_SymbolicNum.transform.Find("TenMinuend").Find("MoveText").gameObject, iTween.Hash("y", m_SymbolicNum.transform.Find("TenMinuend").position.y + 0.5f, "time", 0.5f, "easeType", "linear"));

				yield return new WaitForSeconds(0.5f);
				m_SymbolicNum.transform.Find("TenMinuend").Find("MoveText").gameObject.SetActive(false);
				m_errorFlowerArray.Add(m_SymbolicNum.transform.Find("TenToOne").gameObject);
				MoveErrorObject();
			}
		}
		else if(str == m_SymbolicNum.transform.Find("HundredToTen").gameObject.name)
		{
			// If the tens already lent to the ones (their Remainder is showing), the hundreds
			// remainder is digit - 1, MoveText travels up, right and down over the tens, and the
			// tens remainder becomes digit + 10 - 1, e.g. tens 2 goes from 1 to 11.
			if(m_SymbolicNum.transform.Find("TenMinuend").Find("Remainder").gameObject.activeSelf)
			{
				m_SymbolicNum.transform.Find("HundredMinuend").Find("Remainder").position = new Vector3(m_SymbolicNum.transform.Find("HundredMinuend").position.x,
				                                                                               		m_SymbolicNum.transform.Find("HundredMinuend").position.y + 1f, 0);
				m_SymbolicNum.transform.Find("HundredMinuend").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().text) - 1).ToString();

				iTween.MoveTo(m_SymbolicNum.transform.Find("HundredMinuend").Find("MoveText").gameObject, iTween.Hash("y", m_SymbolicNum.transform.Find("HundredMinuend").Find("Remainder").position.y + 1f, "time", 0.5f, "easeType", "linear"));
				
				yield return new WaitForSeconds(0.05f);
				m_SymbolicNum.transform.Find("HundredMinuend").Find("Remainder").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(m_SymbolicNum.transform.Find("HundredMinuend").Find("MoveText").gameObject, iTween.Hash("x", m_SymbolicNum.transform.Find("HundredMinuend").position.x + 1.2f, "time", 0.5f, "easeType", "linear"));
				
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(m_SymbolicNum.transform.Find("HundredMinuend").Find("MoveText").gameObject, iTween.Hash("y", m_SymbolicNum.transform.Find("HundredMinuend").Find("Remainder").position.y, "time", 0.5f, "easeType", "linear"));

				yield return new WaitForSeconds(0.45f);
				// Only after MoveText is hidden is the tens remainder recomputed to include the
				// borrowed ten.
				m_SymbolicNum.transform.Find("HundredMinuend").Find("MoveText").gameObject.SetActive(false);

				//settings
				m_SymbolicNum.transform.Find("TenMinuend").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find("TenMinuend").GetComponent<TextMesh>().text) + 10 - 1).ToString();
			}
			else
			{
				// Otherwise the hundreds remainder is digit - 1 and MoveText moves right then
				// down, ending as a "1" marker (ShowMoveText) up and left of the tens digit; that
				// marker later lets TenToOne work on a 0 and gives digit + 9.
				m_SymbolicNum.transform.Find("HundredMinuend").Find("Remainder").position = new Vector3(m_SymbolicNum.transform.Find("HundredMinuend").position.x, 
				                                                                                   m_SymbolicNum.transform.Find("HundredMinuend").position.y + 1f, 0);
				m_SymbolicNum.transform.Find("HundredMinuend").Find("Remainder").GetComponent<TextMesh>().text = (int.Parse(m_SymbolicNum.transform.Find("HundredMinuend").GetComponent<TextMesh>().text) - 1).ToString();
				iTween.MoveTo(m_SymbolicNum.transform.Find("HundredMinuend").Find("MoveText").gameObject, iTween.Hash("x", m_SymbolicNum.transform.Find("HundredMinuend").position.x + 1.2f, "time", 0.5f, "easeType", "linear"));
				
				yield return new WaitForSeconds(0.05f);
				m_SymbolicNum.transform.Find("HundredMinuend").Find("Remainder").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(m_SymbolicNum.transform.Find("HundredMinuend").Find("MoveText").gameObject, iTween.Hash("y", m_SymbolicNum.transform.Find("HundredMinuend").position.y + 0.5f, "time", 0.5f, "easeType", "linear"));

				yield return new WaitForSeconds(0.45f);
				m_SymbolicNum.transform.Find("HundredMinuend").Find("MoveText").gameObject.SetActive(false);
				m_SymbolicNum.transform.Find("TenMinuend").Find("ShowMoveText").position = new Vector3(m_SymbolicNum.transform.Find("TenMinuend").position.x - 0.35f,
				                                                                               m_SymbolicNum.transform.Find("TenMinuend").position.y + 0.5f, 0);
				m_SymbolicNum.transform.Find("TenMinuend").Find("ShowMoveText").gameObject.SetActive(true);
				m_SymbolicNum.transform.Find("TenMinuend").Find("ShowMoveText").GetComponent<TextMesh>().text = 1.ToString();
			}
			// Both branches end by unlocking input.
			m_controlRodo = false;
			m_duringAnimation = false;
		}
	}

	/// <summary>
	/// Failure path shared by every column and the invalid borrow: marks the test wrong, slides the
	/// scene up, settles the error objects just above the path, and calls Finish after one second.
	/// </summary>
	void MoveErrorObject()
	{
		m_currentTestIsCorrect = false;

		//slide everything to good position
		iTween.MoveTo(m_backGround, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
		// The panel, backdrop and separator slide up at the same 0.5 s pace as the error objects
		// and the path.
		iTween.MoveTo(m_SymbolicNum, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
		iTween.MoveTo(m_longSepLine, iTween.Hash("y", 1f, "easeType", "linear", "time", 0.5));

		for(int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			// With fewer than three errors, objects named 1, 2, 11 or 12 are lifted by half of the
			// first error object's rendered height above the resting line; all others rest at y
			// -6.5 plus the path height.
			if(m_errorFlowerArray.Count < 3 && (m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || 
				m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12"))
			{
				iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_errorFlowerArray[0].GetComponent<Renderer>().bounds.size.y / 2f +
				                                                 m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5));
			}
			else
			{
				iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5));
			}
		}

		// The path rises to y -5.6, the same height the correct hundreds path uses, before the
		// one-second timer that calls Finish.
		iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5));
		iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}
		
	/// <summary>
	/// Rebuilds one Vectrosity line per start/end pair from current positions; Update calls it
	/// every frame while m_isDrawLine is true.
	/// </summary>
	void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
	{ 
		// All of last frame's lines are destroyed first, so at most one set of lines exists at a
		// time.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for (int i = 0; i < tempStart.Count; i++)
		{
			linePoints[0] = new Vector2(tempStart[i].transform.position.x, tempStart[i].transform.position.y);
			// End points at or above y 0 stop 0.5 lower, just under a BlueText digit, e.g. 4.7
			// ends at 4.2; points below 0, such as the answer's anchor, are used as they are.
			if(tempEnd[i].transform.position.y < 0f)
			{
				linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y);
			}
			else
			{
				linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y - 0.5f);
			}
			
			// Each line is 0.05 wide with a fixed colour, is drawn at once and is kept in
			// ListLines so the next call can destroy it.
			line = new VectorLine("Line", linePoints, null, 0.05f);
			line.SetColor(new Color32((byte)7, (byte)120, (byte)229, (byte)255));					
			line.Draw();
			ListLines.Add(line);
		}
		// The canvas is switched to world space with sorting order 15 the first time it is seen
		// below 15; because Update destroys the canvas between drawing phases, each new canvas
		// gets this again.
		if(GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
		{
			GameObject temCanvas = GameObject.Find("VectorCanvas");
			temCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			temCanvas.GetComponent<Canvas>().sortingOrder = 15;
		}
	}

	#endregion
}
