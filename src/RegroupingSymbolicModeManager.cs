/*
 * Runs a column-addition exercise. Each round shows a sum of a three-digit number and a two- or
 * three-digit number. The player picks the result digit and the carry digit for the ones column,
 * then for the tens, then the result digit for the hundreds. Each completed set of picks starts a
 * coroutine that lays out one petal or flower per unit of each operand, counts them and checks the
 * picks. Start loads prefabs, rolls seven sums for the current level and builds the scene.
 * MouseActions turns keypad clicks into the m_indexDown/m_indexUp counts that choose which column
 * coroutine runs. Those coroutines share the Point and line lists that Update redraws every frame
 * while m_isDrawLine is set. A fully right column reopens the keypads for the next column; a wrong
 * digit goes to MoveErrorObject, and both that path and a right hundreds column end in Finish,
 * which reports to the SectionManager base.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Draws on members of the SectionManager base (p_assetBundle, p_player, p_redo, p_blocked,
/// p_beaconMiddle and others) rather than declaring its own; Start runs base.BuildCommonUI before
/// anything else touches them.
/// </summary>
public class RegroupingSymbolicModeManager : SectionManager {

	/// <summary>
	/// Live scene objects for the current round. BuildSectionUI creates the background, the
	/// equation and the separator; the column coroutines create the three parent groups and the
	/// answer; NewTest destroys all of these, while the walking path and the menu background are
	/// created once and kept.
	/// </summary>
	private GameObject m_walkingPath;
	private GameObject m_backGround;
	private GameObject m_hollowNum;
	private GameObject m_SymbolicAdd;
	private GameObject m_longSepLine;
	/// <summary>
	/// m_petal, m_flower and m_moreFlowers only hold the most recent instance while a loop places
	/// it; the lists below keep every instance.
	/// </summary>
	private GameObject m_petal;
	private GameObject m_flower;
	private GameObject m_moreFlowers;
	private GameObject m_oneParent;
	private GameObject m_tenParent;
	private GameObject m_hundredParent;
	private GameObject m_answer;
	private GameObject m_bgForMenu;
	/// <summary>
	/// Answer digit objects judged wrong in this round. MoveErrorObject drops them onto the path
	/// and UpdatePlayerOnFailure reads their x positions; only NewTest clears the list.
	/// </summary>
	private List<GameObject> m_errorFlowerArray = new List<GameObject>();
	/// <summary>
	/// Pairs of lists for the ones, tens and hundreds animations: the plain list holds the
	/// addend-side objects and the Aug list the augend-side ones. Each coroutine fills its pair,
	/// uses the two counts as the column total, then destroys the objects and clears both lists.
	/// </summary>
	private List<GameObject> m_petalList = new List<GameObject>();
	private List<GameObject> m_petalAugList = new List<GameObject>();
	private List<GameObject> m_flowerList = new List<GameObject>();
	private List<GameObject> m_flowerAugList = new List<GameObject>();
	private List<GameObject> m_moreFlowersList = new List<GameObject>();
	private List<GameObject> m_moreFlowersAugList = new List<GameObject>();
	/// <summary>
	/// Parallel lists for the guide lines: entry i of m_lineStartPos is joined to entry i of
	/// m_lineEndPos by drawBundleLines every frame while m_isDrawLine is true. Start entries are
	/// throwaway Point objects that the coroutines create, tween and destroy; end entries are scene
	/// objects that stay when the lists are cleared.
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject>();
	private List<GameObject> m_lineEndPos = new List<GameObject>();

	/// <summary>
	/// Prefab templates looked up in LoadAssetBundle. The coroutines change the petal and flower
	/// prefabs' scale (and the petal's rotation) on the template itself before instantiating
	/// copies.
	/// </summary>
	private GameObject m_walkingPathPrefab;
	private GameObject m_backGroundPrefab;
	private GameObject m_SymbolicAddPrefab;
	private GameObject m_longSepLinePrefab;
	private GameObject m_petalPrefab;
	private GameObject m_flowerPrefab;
	private GameObject m_moreFlowersPrefab;
	private GameObject m_answerPrefab;
	private GameObject m_bgForMenuPrefab;
	private Sprite m_bgPrefab;

	/// <summary>
	/// Number of sums per section; it sizes every per-test array and is the denominator of the
	/// progress value in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Index into the per-test arrays; Start sets it to 0 and only a correct Finish advances it.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Set true only when the hundreds column is right; MoveErrorObject and RedoCurrentTest set it
	/// false, and Finish branches on it.
	/// </summary>
	private bool m_currentTestIsCorrect = false;
	/// <summary>
	/// Checked first in MouseActions to drop all input; NewTest sets it back to false.
	/// </summary>
	private bool m_duringAnimation = false;

	private int m_currentLevel;
	/// <summary>
	/// Per-test digits, one entry per sum, filled by InitGameVariables: the ones, tens and hundreds
	/// digit of each of the two numbers.
	/// </summary>
	private int[] m_oneAugend;
	private int[] m_oneAddend;
	private int[] m_tenAugend;
	private int[] m_tenAddend;
	private int[] m_hundredAugend;
	private int[] m_hundredAddend;
	/// <summary>
	/// Colour name per test. It is used as the name of the child switched on in every petal and
	/// flower instance.
	/// </summary>
	private string[] m_color;
	/// <summary>
	/// VectorLine objects drawn on the latest call of drawBundleLines, which destroys and rebuilds
	/// them each time.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer that is refilled for each line before being handed to the VectorLine
	/// constructor.
	/// </summary>
	private Vector2[] linePoints = { Vector2.zero, Vector2.zero };
	/// <summary>
	/// While true, Update calls drawBundleLines every frame; while false, Update removes the
	/// VectorCanvas object.
	/// </summary>
	private bool m_isDrawLine = false;
	/// <summary>
	/// How many digits this round has committed from the result keypad (ShowNumDown) and from the
	/// carry keypad (ShowNumUp). Matching counts choose which column animation starts.
	/// </summary>
	private int m_indexDown = 0;
	private int m_indexUp = 0;
	/// <summary>
	/// The latest digit picked on each keypad; passed to the column coroutines as the expected ones
	/// digit and tens digit of the column total.
	/// </summary>
	private int m_answerDown;
	private int m_answerUp;
	/// <summary>
	/// Carry digits the player entered into the tens and hundreds carry boxes; the next column adds
	/// this many extra flowers to its addend row.
	/// </summary>
	private int m_oneCarryNum;
	private int m_tenCarryNum;
	/// <summary>
	/// Set while a column animation runs, to block redo and the return-to-levels, info and gold
	/// buttons. A fully right ones or tens column clears it, and so does NewTest.
	/// </summary>
	private bool m_controlRodo = false;
	/// <summary>
	/// Tablet only: the keypad button last pressed, so that the pick is committed when it is
	/// released.
	/// </summary>
	private GameObject m_iosObj;
	/// <summary>
	/// Last VectorLine built in drawBundleLines.
	/// </summary>
	VectorLine line;

	// Use this for initialization
	void Start () 
	{
		// Order matters here. Prefabs must be loaded before InitGameVariables instantiates the
		// menu background, and BuildSectionUI needs both the digit arrays and m_currentTest.
		base.BuildCommonUI ();

		LoadAssetBundle ();
		LoadFont ();
		InitGameVariables ();

		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Lines are only managed while the section is not blocked. Redrawing every frame lets each
		// line follow its Point while iTween moves it, so the line seems to grow from a number
		// towards its petal.
		if (!p_blocked)
		{
			if(m_isDrawLine){
				drawBundleLines(m_lineStartPos, m_lineEndPos);
			}else{
				// With drawing off, the VectorCanvas object is searched by name and destroyed on
				// any frame where it exists, which clears leftover lines.
				if(GameObject.Find("VectorCanvas")){
					Destroy(GameObject.Find("VectorCanvas"));
				}
			}
		}
	}

	/// <summary>
	/// Looks up each prefab and the background sprite by asset name; a name missing from the bundle
	/// leaves its field null.
	/// </summary>
	protected override void LoadAssetBundle ()
	{
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject> ("WalkingPath");
		m_backGroundPrefab = p_assetBundle.LoadAsset<GameObject> ("BackGround");
		m_SymbolicAddPrefab = p_assetBundle.LoadAsset<GameObject> ("SymbolicNumAdd");
		m_longSepLinePrefab = p_assetBundle.LoadAsset<GameObject> ("Line");
		m_petalPrefab = p_assetBundle.LoadAsset<GameObject> ("SubPetal");
		m_flowerPrefab = p_assetBundle.LoadAsset<GameObject> ("Flower");
		m_moreFlowersPrefab = p_assetBundle.LoadAsset<GameObject> ("FlowerBind");
		m_answerPrefab = p_assetBundle.LoadAsset<GameObject> ("AddAnswerNum");
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject> ("BgForMenu");

		m_bgPrefab = p_assetBundle.LoadAsset<Sprite> ("BG");
	}

	protected void LoadFont()
	{
		Font fontPrefab= ResourceManager.Instance.defaultChineseFont;
	}

	/// <summary>
	/// Sets the scene background, then rolls every sum in advance, so all seven rounds of a section
	/// are fixed once the section starts.
	/// </summary>
	protected override void InitGameVariables()
	{
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_bgPrefab;
		m_bgForMenu = Instantiate (m_bgForMenuPrefab);

		// The level chooses the digit ranges. Random.Range with int arguments excludes its upper
		// bound, so Range(1, 10) gives 1 to 9 and Range(1, 5) gives 1 to 4.
		m_currentLevel = GameController.Instance.currentLevel;
		m_oneAugend = new int[m_maxTest];
		m_oneAddend = new int[m_maxTest];
		m_tenAugend = new int[m_maxTest];
		m_tenAddend = new int[m_maxTest];
		m_hundredAugend = new int[m_maxTest];
		m_hundredAddend = new int[m_maxTest];
		m_color = new string[m_maxTest];

		for (int i = 0; i < m_maxTest; i++)
		{
			// Level 0: every digit except the hundreds augend is at least 1, the ones and tens
			// augend digits stay in 1 to 4, and the hundreds augend is 0, so the augend reads as a
			// two-digit number.
			if (m_currentLevel == 0)
			{
				m_oneAddend [i] = Random.Range (1, 10);
				m_oneAugend [i] = Random.Range (1, 5);
				m_tenAddend [i] = Random.Range (1, 10);
				m_tenAugend [i] = Random.Range (1, 5);
				m_hundredAddend [i] = Random.Range (1, 5);
				m_hundredAugend [i] = 0;
			}
			else if (m_currentLevel == 1)
			{
				// Level 1 keeps the hundreds augend at 0 but lets the ones and tens addend digits
				// be 0 and widens the augend digits to 1 to 9.
				m_oneAddend [i] = Random.Range (0, 10);
				m_oneAugend [i] = Random.Range (1, 10);
				m_tenAddend [i] = Random.Range (0, 10);
				m_tenAugend [i] = Random.Range (1, 10);
				// The ones and tens addend digits may each be 0 but not both at once. The pair is
				// rerolled until their sum is nonzero, with the tens digit drawn from 0 to 5 on
				// retries; for example 0 and 0 rerolls, 0 and 3 stops.
				while (m_oneAddend[i] + m_tenAddend[i] == 0)
				{
					m_oneAddend [i] = Random.Range (0, 10);
					m_tenAddend [i] = Random.Range (0, 6);
				}
				m_hundredAddend [i] = Random.Range (1, 5);
				m_hundredAugend [i] = 0;
			}
			else
			{
				// Any other level also gives the augend a hundreds digit of 1 to 4, so both
				// numbers have three digits.
				m_oneAddend [i] = Random.Range (0, 10);
				m_oneAugend [i] = Random.Range (1, 10);
				m_tenAddend [i] = Random.Range (0, 10);
				m_tenAugend [i] = Random.Range (1, 10);
				while (m_oneAddend[i] + m_tenAddend[i] == 0)
				{
					m_oneAddend [i] = Random.Range (0, 10);
					m_tenAddend [i] = Random.Range (0, 6);
				}
				m_hundredAddend [i] = Random.Range (1, 5);
				m_hundredAugend [i] = Random.Range (1, 5);
			}
			// Random.Range(0, 5) yields 0 to 4, picking one of the five named colours; each string
			// has to match a child name in the petal and flower prefabs.
			switch (Random.Range(0, 5))
			{
			case 0:
				m_color [i] = "Blue";
				break;
			case 1:
				m_color [i] = "Yellow";
				break;
			case 2:
				m_color [i] = "Pink";
				break;
			case 3:
				m_color [i] = "Orange";
				break;
			case 4:
				m_color [i] = "Purple";
				break;
			default:
				m_color [i] = "Red";
				break;
			}
		}

	}

	/// <summary>
	/// Builds the scene for m_currentTest. The walking path survives between rounds, so on later
	/// calls it is only moved back to y -7.5 after MoveErrorObject or a right hundreds column
	/// lowered it to -5.6.
	/// </summary>
	protected override void BuildSectionUI()
	{
		if(!m_walkingPath)
		{
			m_walkingPath = UnityEngine.Object.Instantiate(m_walkingPathPrefab);
		}
		else
		{
			m_walkingPath.transform.position = new Vector3 (0f, -7.5f, 0f);
		}
		// The player stands on the path: its y is the path's y plus the path's rendered height.
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		p_player.transform.position = new Vector3 (p_player.transform.position.x, (m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer> ().bounds.size.y), 0f);

		m_backGround = Instantiate (m_backGroundPrefab);
		m_backGround.name = "BackGround";
		m_SymbolicAdd = Instantiate (m_SymbolicAddPrefab);
		m_SymbolicAdd.name = "SymbolicAdd";
		// Labels are found by child name in the equation prefab; each one shows one digit of the
		// current sum.
		m_SymbolicAdd.transform.Find ("OneAugend").GetComponent<TextMesh> ().text = m_oneAugend[m_currentTest].ToString();
		m_SymbolicAdd.transform.Find ("OneAddend").GetComponent<TextMesh> ().text = m_oneAddend[m_currentTest].ToString();
		m_SymbolicAdd.transform.Find ("TenAugend").GetComponent<TextMesh> ().text = m_tenAugend[m_currentTest].ToString();
		m_SymbolicAdd.transform.Find ("TenAddend").GetComponent<TextMesh> ().text = m_tenAddend[m_currentTest].ToString();
		m_SymbolicAdd.transform.Find ("HundredAugend").GetComponent<TextMesh> ().text = m_hundredAugend[m_currentTest].ToString();
		m_SymbolicAdd.transform.Find ("HundredAddend").GetComponent<TextMesh> ().text = m_hundredAddend[m_currentTest].ToString();
		// A zero hundreds augend is blanked so the augend reads as two digits. The tens augend is
		// blanked only when both the hundreds and tens augend digits are zero. The tens and
		// hundreds coroutines read a blank label back as 0.
		if(m_hundredAugend[m_currentTest] == 0)
		{
			m_SymbolicAdd.transform.Find ("HundredAugend").GetComponent<TextMesh> ().text = string.Empty;
		}
		if(m_hundredAugend[m_currentTest] == 0 && m_tenAugend[m_currentTest] == 0)
		{
			m_SymbolicAdd.transform.Find ("TenAugend").GetComponent<TextMesh> ().text = string.Empty;
		}
		// Moves the equation 0.8 down from where the prefab places it.
		m_SymbolicAdd.transform.position = new Vector3(m_SymbolicAdd.transform.position.x, m_SymbolicAdd.transform.position.y - 0.8f, 0f);

		// Separator under the sum, stretched to 2.4 times its width; the coroutines place the
		// gathered petals relative to its y.
		m_longSepLine = Instantiate (m_longSepLinePrefab);
		m_longSepLine.name = "Line";
		m_longSepLine.transform.localScale = new Vector3(2.4f, 1f, 1f);
		m_longSepLine.transform.position = new Vector3 (2.85f, -2.3f, 0f);

	}

	/// <summary>
	/// Handles every pointer event, in this order: animation lock, menu lock, base handling,
	/// blocked check, redo, then keypad picks.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) 
	{
		if(m_duringAnimation)
			return;

		// During a column animation the menu buttons are swallowed before base.MouseActions sees
		// them.
		if(m_controlRodo){
			if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
				return;
		}

		base.MouseActions(sender, eventString);

		if (p_blocked)
			return;

		// Redo acts on press and is refused while a column animation holds m_controlRodo.
		if(sender == p_redo && eventString == "down" && !m_controlRodo)
		{
			RedoCurrentTest();
		}

		// Only children of the two keypads are digit buttons. The button's name is parsed as its
		// digit, so int.Parse throws for any keypad child whose name is not a number.
		if( sender.transform.parent == m_SymbolicAdd.transform.Find ("ShowNumDown") || sender.transform.parent == m_SymbolicAdd.transform.Find ("ShowNumUp"))
		{
			int temp = int.Parse (sender.name);
			// On desktop, hovering shows the button's bg highlight and leaving hides it. A tablet
			// has no hover: a press lights the button and remembers it in m_iosObj, and leaving
			// the button forgets it.
			if(eventString == "enter" && !ResourceManager.Instance.isTablet){
				sender.transform.Find ("bg").gameObject.SetActive (true);
			}
			if(eventString == "exit"){
				sender.transform.Find ("bg").gameObject.SetActive (false);
				if(ResourceManager.Instance.isTablet && sender == m_iosObj){
					m_iosObj = null;
				}
			}
			if(ResourceManager.Instance.isTablet && eventString == "down")
			{
				sender.transform.Find ("bg").gameObject.SetActive (true);
				m_iosObj = sender;
			}
			// A pick is committed on press on desktop, or on release on a tablet while a
			// remembered button exists; the highlight is hidden in both cases.
			if((!ResourceManager.Instance.isTablet && eventString == "down") 
				|| (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)){
				sender.transform.Find ("bg").gameObject.SetActive (false);
				// Result keypad: the n-th pick fills column n (1 ones, 2 tens, 3 hundreds). The
				// keypad hides itself after each pick and comes back only from a fully right
				// column animation. The chosen digit appears by enabling the child with that
				// digit's name under HollowNum/LessTen.
				if( sender.transform.parent == m_SymbolicAdd.transform.Find ("ShowNumDown"))
				{
					m_indexDown++;
					m_answerDown = temp;
					if(m_indexDown == 1)
					{
						m_SymbolicAdd.transform.Find ("ShowNumDown").gameObject.SetActive (false);
						m_SymbolicAdd.transform.Find ("OneBlueBg").GetComponent<SpriteRenderer> ().enabled = false;
						m_SymbolicAdd.transform.Find ("OneBlueBg").Find ("line").gameObject.SetActive (false);
						m_SymbolicAdd.transform.Find ("OneBlueBg").Find ("SolidLine").gameObject.SetActive (true);
						m_SymbolicAdd.transform.Find ("OneBlueBg").Find ("HollowNum").Find ("LessTen").Find (temp.ToString ()).gameObject.SetActive (true);
					}
					else if(m_indexDown == 2)
					{
						m_SymbolicAdd.transform.Find ("ShowNumDown").gameObject.SetActive (false);
						m_SymbolicAdd.transform.Find ("Ten").Find ("TenBlueBg").GetComponent<SpriteRenderer> ().enabled = false;
						m_SymbolicAdd.transform.Find ("Ten").Find ("TenBlueBg").Find ("line").gameObject.SetActive (false);
						m_SymbolicAdd.transform.Find ("Ten").Find ("TenBlueBg").Find ("SolidLine").gameObject.SetActive (true);
						m_SymbolicAdd.transform.Find ("Ten").Find ("TenBlueBg").Find ("HollowNum").Find ("LessTen").Find (temp.ToString ()).gameObject.SetActive (true);
					}
					else if(m_indexDown == 3)
					{
						m_SymbolicAdd.transform.Find ("ShowNumDown").gameObject.SetActive (false);
						m_SymbolicAdd.transform.Find ("Hundred").Find ("HundredBlueBg").GetComponent<SpriteRenderer> ().enabled = false;
						m_SymbolicAdd.transform.Find ("Hundred").Find ("HundredBlueBg").Find ("line").gameObject.SetActive (false);
						m_SymbolicAdd.transform.Find ("Hundred").Find ("HundredBlueBg").Find ("HollowNum").Find ("LessTen").Find (temp.ToString ()).gameObject.SetActive (true);
					}
				}
				// Carry keypad: the first pick fills the carry box above the tens and is kept in
				// m_oneCarryNum; the second fills the box above the hundreds and goes to
				// m_tenCarryNum.
				if( sender.transform.parent == m_SymbolicAdd.transform.Find ("ShowNumUp"))
				{
					m_indexUp++;
					m_answerUp = temp;
					if(m_indexUp == 1)
					{
						m_SymbolicAdd.transform.Find ("ShowNumUp").gameObject.SetActive (false);
						m_SymbolicAdd.transform.Find ("InputBoxCarryOne").Find ("DottedLine").gameObject.SetActive (false);
						m_SymbolicAdd.transform.Find ("InputBoxCarryOne").Find ("TextBox").gameObject.SetActive (false);
						m_SymbolicAdd.transform.Find ("InputBoxCarryOne").Find ("Box").gameObject.SetActive (true);
						m_SymbolicAdd.transform.Find ("InputBoxCarryOne").Find ("HollowNum").Find ("LessTen").Find (temp.ToString ()).gameObject.SetActive (true);
						m_oneCarryNum = temp;
					}
					else if(m_indexUp == 2)
					{
						m_SymbolicAdd.transform.Find ("ShowNumUp").gameObject.SetActive (false);
						m_SymbolicAdd.transform.Find ("InputBoxCarryTen").Find ("DottedLine").gameObject.SetActive (false);
						m_SymbolicAdd.transform.Find ("InputBoxCarryTen").Find ("TextBox").gameObject.SetActive (false);
						m_SymbolicAdd.transform.Find ("InputBoxCarryTen").Find ("Box").gameObject.SetActive (true);
						m_SymbolicAdd.transform.Find ("InputBoxCarryTen").Find ("HollowNum").Find ("LessTen").Find (temp.ToString ()).gameObject.SetActive (true);
						m_tenCarryNum = temp;
					}
				}
				// A column animation starts only once both of its digits are in, in either order:
				// counts 1 and 1 start the ones column, 2 and 2 the tens. The hundreds column
				// takes no carry, so the third result pick alone starts it. Example: for 8 + 4,
				// picking 2 and carry 1 starts OneAnimation(2, 1).
				if(m_indexDown == 1 && m_indexUp == 1)
				{
					m_controlRodo = true;
					StartCoroutine(OneAnimation(m_answerDown, m_answerUp));
				}
				else if(m_indexDown == 2 && m_indexUp == 2)
				{
					m_controlRodo = true;
					StartCoroutine(TenAnimation(m_answerDown, m_answerUp));
				}
				else if(m_indexDown == 3)
				{
					m_controlRodo = true;
					StartCoroutine(HundredAnimation(m_answerDown, m_answerUp));
				}
			}
		}
	}

	/// <summary>
	/// Drops the current round's progress and rebuilds the same sum, because m_currentTest is left
	/// unchanged.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	/// <summary>
	/// Destroying m_SymbolicAdd also removes earlier answers, which the coroutines reparent under
	/// its column boxes; only the latest m_answer is destroyed directly. BuildSectionUI then
	/// rebuilds the same m_currentTest, and the pick counters and locks are reset so the ones
	/// column is expected first again.
	/// </summary>
	protected override void NewTest()
	{
		Destroy (m_backGround);
		Destroy (m_SymbolicAdd);
		Destroy (m_longSepLine);
		Destroy (m_oneParent);
		Destroy (m_tenParent);
		Destroy (m_hundredParent);
		Destroy (m_answer);
		m_errorFlowerArray.Clear();
		BuildSectionUI ();
		m_duringAnimation = false;
		m_controlRodo = false;
		m_indexDown = 0;
		m_indexUp = 0;
	}

	/// <summary>
	/// Moves the beacon to an error digit's x before the base failure handling runs. It takes the
	/// first entry's x, then replaces it with any entry lying left of the entry before it; with Ten
	/// at x 1.2 followed by One at x 0.7 it ends at 0.7. An empty list leaves the beacon's x as it
	/// was.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		Vector3 tempPos = p_beaconMiddle.transform.position;
		for(int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			if(i == 0)
			{
				tempPos.x = m_errorFlowerArray [i].transform.position.x;
			}
			else
			{
				if(m_errorFlowerArray [i].transform.position.x < m_errorFlowerArray [i - 1].transform.position.x)
				{
					tempPos.x = m_errorFlowerArray [i].transform.position.x;
				}
			}
		}
		p_beaconMiddle.transform.position = tempPos;
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Reached through iTween's oncomplete callback, which calls it by method name about one second
	/// after MoveErrorObject or a right hundreds column, so renaming it breaks that link. The
	/// player goes back to x -8.5 on top of the path.
	/// </summary>
	private void Finish()
	{
		p_player.transform.position = new Vector3 (-8.5f, (m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer> ().bounds.size.y), 0f);
		if(m_currentTestIsCorrect)
		{
			// Progress counts finished sums: after the third right sum m_currentTest is 3 and the
			// progress is 3/7, about 0.43.
			m_currentTest++;
			float progressToNextCarrot = (float)m_currentTest / (float)m_maxTest;

			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(progressToNextCarrot);
		}
		else
		{
			// The failure path uses this class's UpdatePlayerOnFailure, which places the beacon
			// first and then calls the base version.
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Ones column: lays out the addend's ones digit as petals and the augend's as a second group,
	/// gathers both under the separator and counts them into a two-digit total, then compares total
	/// % 10 with the result pick and total / 10 with the carry pick. The parameters hide the fields
	/// of the same names, so the values compared are the ones passed in when the coroutine started.
	/// </summary>
	private IEnumerator OneAnimation(int m_answerDown, int m_answerUp)
	{
		m_SymbolicAdd.transform.Find ("OneBlueBg").Find ("SolidLine").gameObject.SetActive (false);
		m_SymbolicAdd.transform.Find ("InputBoxCarryOne").Find("Box").gameObject.SetActive (false);
		// Shrinking the background and sliding the equation to x 5.85 clears the left side of the
		// screen for the petals.
		yield return new WaitForSeconds (0.5f);
		iTween.ScaleTo(m_backGround, iTween.Hash("x" , 1, "time", 1f, "easeType", "linear"));
		iTween.MoveTo(m_SymbolicAdd, iTween.Hash("x", 5.85f, "time", 1f, "easeType", "linear"));
		yield return new WaitForSeconds (1f);
		// The digit flashes blue, then its BlueText copy flies to (-3, 4.7) to label the addend
		// row while the original label turns grey.
		m_SymbolicAdd.transform.Find ("OneAddend").GetComponent<TextMesh> ().color = Color.blue;
		m_SymbolicAdd.transform.Find ("OneAddend").Find ("BlueText").GetComponent<TextMesh> ().text = m_SymbolicAdd.transform.Find ("OneAddend").GetComponent<TextMesh> ().text;
		yield return new WaitForSeconds (0.2f);
		m_SymbolicAdd.transform.Find ("OneAddend").GetComponent<TextMesh> ().color = Color.gray;
		m_SymbolicAdd.transform.Find ("OneAddend").Find ("BlueText").gameObject.SetActive (true);
		iTween.MoveTo(m_SymbolicAdd.transform.Find ("OneAddend").Find ("BlueText").gameObject, iTween.Hash("x", -3f, "y", 4.7f, "time", 0.5f, "easeType", "linear"));
		// Scale and rotation are set on the prefab before any Instantiate so every petal copies
		// them, and petalWidth is read after that change.
		m_petalPrefab.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		m_petalPrefab.transform.localEulerAngles = new Vector3 (0f, 0f, -35.21f);
		float petalWidth = m_petalPrefab.GetComponent<Renderer> ().bounds.size.x;
		m_oneParent = new GameObject ("OnePetal");
		// The count comes from the label text, which BuildSectionUI filled from m_oneAddend.
		int temp = int.Parse (m_SymbolicAdd.transform.Find ("OneAddend").Find ("BlueText").GetComponent<TextMesh> ().text);
		if (temp != 0)
		{
			for (int i = 0; i < temp; i++) 
			{
				m_petal = Instantiate (m_petalPrefab);
				m_petal.SetActive(false);
				m_petal.transform.Find (m_color[m_currentTest].ToString()).gameObject.SetActive (true);
				// Petals go in rows of five from x -6: indices 0 to 4 on y 2.7, 5 and above on y
				// 1.2. The step is 1.5 times petalWidth minus 0.02 per unit of the ones addend;
				// with a width of 1 and addend 8 the step is 1.5 - 0.16 = 1.34, and petal i = 5
				// starts the second row at x -6.
				if (i < 5)
				{
					m_petal.transform.position = new Vector3 (-6f + i * (petalWidth * 1.5f - 0.02f * m_oneAddend [m_currentTest]), 2.7f, 0f);
				}
				else
				{
					m_petal.transform.position = new Vector3 (-6f + (i - 5) * (petalWidth * 1.5f - 0.02f * m_oneAddend [m_currentTest]), 1.2f, 0f);
				}
				m_petal.transform.SetParent (m_oneParent.transform);
				m_petalList.Add (m_petal);
			}
			// The petals stay hidden while one Point per petal starts just below the flying label.
			// Each Point tweens towards its petal while drawBundleLines draws a line from it back
			// to the label; then the petals appear and the Points are destroyed.
			yield return new WaitForSeconds (0.6f);
			for (int i = 0; i < temp; i++) 
			{
				GameObject tempObj = new GameObject ("Point");
				tempObj.transform.position = new Vector3 (m_SymbolicAdd.transform.Find ("OneAddend").Find ("BlueText").position.x, m_SymbolicAdd.transform.Find ("OneAddend").Find ("BlueText").position.y - 0.5f, 0f);
				m_lineStartPos.Add (tempObj);
			}
			for (int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add (m_SymbolicAdd.transform.Find ("OneAddend").Find ("BlueText").gameObject);
			}
			if(m_lineStartPos.Count>0)
			{
				m_isDrawLine = true;
				for (int i = 0; i < m_lineStartPos.Count; i++)
				{
					// Points aim 0.65 right of and 0.95 above each petal's pivot.
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_petalList[i].transform.position.x + 0.65f, "y", m_petalList[i].transform.position.y+0.95f, "time", 0.5f, "easeType", "linear"));
				}
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_petalList.Count; i++)
			{
				m_petalList[i].SetActive(true);
			}
			yield return new WaitForSeconds (0.3f);
			// Drawing stops and both line lists are emptied, so the augend group starts with no
			// leftover lines.
			m_isDrawLine = false;
			for (int i = 0; i < m_lineStartPos.Count; i++)
			{
				Destroy (m_lineStartPos [i]);
			}
			m_lineStartPos.Clear ();
			m_lineEndPos.Clear ();
		}
		else
		{
			// A zero digit makes no petals and only pauses briefly.
			yield return new WaitForSeconds (0.5f);
		}

		// The addend label is hidden before the augend's BlueText copy goes through the same
		// flash-and-fly step.
		m_SymbolicAdd.transform.Find ("OneAddend").Find ("BlueText").gameObject.SetActive (false);
		m_SymbolicAdd.transform.Find ("OneAugend").GetComponent<TextMesh> ().color = Color.blue;
		m_SymbolicAdd.transform.Find ("OneAugend").Find ("BlueText").GetComponent<TextMesh> ().text = m_SymbolicAdd.transform.Find ("OneAugend").GetComponent<TextMesh> ().text;
		yield return new WaitForSeconds (0.2f);
		m_SymbolicAdd.transform.Find ("OneAugend").GetComponent<TextMesh> ().color = Color.gray;
		m_SymbolicAdd.transform.Find ("OneAugend").Find ("BlueText").gameObject.SetActive (true);
		temp = int.Parse (m_SymbolicAdd.transform.Find ("OneAugend").Find ("BlueText").GetComponent<TextMesh> ().text);
		// More than five augend petals need two rows (y -0.3 and -1.8), and the label rises to y
		// 1.7; up to five fit in one row at y -1.3 with the label at 0.7.
		if(temp>5)
		{
			iTween.MoveTo(m_SymbolicAdd.transform.Find ("OneAugend").Find ("BlueText").gameObject, iTween.Hash("x", -3f, "y", 1.7f, "time", 0.5f, "easeType", "linear"));
		}
		else
		{
			iTween.MoveTo(m_SymbolicAdd.transform.Find ("OneAugend").Find ("BlueText").gameObject, iTween.Hash("x", -3f, "y", 0.7f, "time", 0.5f, "easeType", "linear"));
		}
		if (temp != 0)
		{
			for (int i = 0; i < temp; i++) 
			{
				m_petal = Instantiate (m_petalPrefab);
				m_petal.SetActive(false);
				m_petal.transform.Find (m_color[m_currentTest].ToString()).gameObject.SetActive (true);
				if(temp>5)
				{
					if (i < 5)
					{
						m_petal.transform.position = new Vector3 (-6f + i * (petalWidth * 1.5f - 0.02f * m_oneAddend [m_currentTest]), -0.3f, 0f);
					}
					else
					{
						m_petal.transform.position = new Vector3 (-6f + (i - 5) * (petalWidth * 1.5f - 0.02f * m_oneAddend [m_currentTest]), -1.8f, 0f);
					}
				}
				else
				{
					m_petal.transform.position = new Vector3 (-6f + i * (petalWidth * 1.5f - 0.02f * m_oneAddend [m_currentTest]), -1.3f, 0f);
				}
				m_petal.transform.SetParent (m_oneParent.transform);
				m_petalAugList.Add (m_petal);
			}
			yield return new WaitForSeconds (0.6f);
			for (int i = 0; i < temp; i++) 
			{
				GameObject tempObj = new GameObject ("Point");
				tempObj.transform.position = new Vector3 (m_SymbolicAdd.transform.Find ("OneAugend").Find ("BlueText").position.x, m_SymbolicAdd.transform.Find ("OneAugend").Find ("BlueText").position.y - 0.5f, 0f);
				m_lineStartPos.Add (tempObj);
			}
			for (int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add (m_SymbolicAdd.transform.Find ("OneAugend").Find ("BlueText").gameObject);
			}
			if(m_lineStartPos.Count>0)
			{
				m_isDrawLine = true;
				for (int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_petalAugList[i].transform.position.x + 0.65f, "y", m_petalAugList[i].transform.position.y+0.95f, "time", 0.5f, "easeType", "linear"));
				}
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_petalAugList.Count; i++)
			{
				m_petalAugList[i].SetActive(true);
			}
			yield return new WaitForSeconds (0.3f);
			m_isDrawLine = false;
			for (int i = 0; i < m_lineStartPos.Count; i++)
			{
				Destroy (m_lineStartPos [i]);
			}
			m_lineStartPos.Clear ();
			m_lineEndPos.Clear ();
		}
		else
		{
			yield return new WaitForSeconds (0.5f);
		}

		m_SymbolicAdd.transform.Find ("OneAugend").Find ("BlueText").gameObject.SetActive (false);
		// The blue plus sign slides to x -7 and then drops 3 units, while both groups gather into
		// single rows under the separator: addend petals 1 below its y, augend petals 2 below,
		// each spaced petalWidth - 0.25 from the group's first petal and scaled to 0.5.
		m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").gameObject.SetActive (true);
		iTween.MoveTo(m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").gameObject, iTween.Hash("x", -7f, "time", 1f, "easeType", "linear"));
		yield return new WaitForSeconds (1.2f);
		iTween.MoveTo(m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").gameObject, iTween.Hash("y", m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").position.y - 3f, "time", 0.5f, "easeType", "linear"));
		for (int i = 0; i < m_petalList.Count; i++)
		{
			iTween.MoveTo(m_petalList[i], iTween.Hash("x", m_petalList [0].transform.position.x + i * (petalWidth - 0.25f), "y", m_longSepLine.transform.position.y-1f, "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo(m_petalList[i], iTween.Hash("x", 0.5f,"y",0.5f, "time", 0.5f, "easeType", "linear"));
		}
		for (int i = 0; i < m_petalAugList.Count; i++)
		{
			iTween.MoveTo(m_petalAugList[i], iTween.Hash("x", m_petalAugList [0].transform.position.x + i * (petalWidth - 0.25f), "y", m_longSepLine.transform.position.y-2f, "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo(m_petalAugList[i], iTween.Hash("x", 0.5f,"y",0.5f, "time", 0.5f, "easeType", "linear"));
		}
		yield return new WaitForSeconds (0.6f);
		// The answer object sits at (-3, -5.3). One Point starts at each petal and tweens to 0.5
		// above the answer while its line stays joined to that petal, so every petal seems to feed
		// the total.
		m_answer = Instantiate (m_answerPrefab);
		m_answer.name = "Answer";
		m_answer.transform.position = new Vector3 (-3f, -5.3f, 0f);
		for (int i = 0; i < m_petalList.Count; i++) 
		{
			GameObject tempObj = new GameObject ("Point");
			tempObj.transform.position = new Vector3 (m_petalList [i].transform.position.x, m_petalList [i].transform.position.y, 0f);
			m_lineStartPos.Add (tempObj);
		}
		for (int i = 0; i < m_petalAugList.Count; i++) 
		{
			GameObject tempObj = new GameObject ("Point");
			tempObj.transform.position = new Vector3 (m_petalAugList [i].transform.position.x, m_petalAugList [i].transform.position.y, 0f);
			m_lineStartPos.Add (tempObj);
		}
		for (int i = 0; i < m_petalList.Count; i++)
		{
			m_lineEndPos.Add (m_petalList[i]);
		}
		for (int i = 0; i < m_petalAugList.Count; i++)
		{
			m_lineEndPos.Add (m_petalAugList[i]);
		}

		if(m_lineStartPos.Count>0)
		{
			m_isDrawLine = true;
			for (int i = 0; i < m_petalList.Count; i++)
			{
				iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_answer.transform.position.x, "y", m_answer.transform.position.y+0.5f, "time", 0.5f, "easeType", "linear"));
			}
			// The first loop moves the addend Points (indices below m_petalList.Count), this one
			// the augend Points after them; both loops send their Points to the same spot.
			for (int i = m_petalList.Count; i < m_lineStartPos.Count; i++)
			{
				iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_answer.transform.position.x, "y", m_answer.transform.position.y+0.5f, "time", 0.5f, "easeType", "linear"));
			}
		}
		yield return new WaitForSeconds (0.6f);
		// The answer shows its digits by enabling children named after them under One and Ten; a
		// total of 8 + 4 = 12 enables One/2 and Ten/1.
		m_answer.transform.Find ("One").Find (((m_petalList.Count+m_petalAugList.Count) % 10).ToString ()).gameObject.SetActive (true);
		m_answer.transform.Find ("Ten").Find (((m_petalList.Count+m_petalAugList.Count) / 10).ToString ()).gameObject.SetActive (true);
		// The total is the sum of the two petal counts, which are the two ones digits as read from
		// the labels.
		int m_answerNum = m_petalList.Count + m_petalAugList.Count;
		yield return new WaitForSeconds (0.3f);
		m_isDrawLine = false;
		for (int i = 0; i < m_lineStartPos.Count; i++)
		{
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		// The plus sign is sent behind with sorting order -1 and moved back to the origin for the
		// next column; the petals are destroyed because only their count is kept.
		m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").GetComponent<SpriteRenderer> ().sortingOrder = -1;
		m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").position = Vector3.zero;
		for (int i = 0; i < m_petalList.Count; i++)
		{
			Destroy (m_petalList [i]);
		}
		for (int i = 0; i < m_petalAugList.Count; i++)
		{
			Destroy (m_petalAugList [i]);
		}
		m_petalList.Clear ();
		m_petalAugList.Clear ();
		// Both picks right: the digits fly into the ones box and the tens carry box and turn
		// green, and the whole answer is reparented under OneBlueBg so it moves with the equation.
		// Then the layout slides back and the keypads reopen for the tens.
		if(m_answerNum % 10 == m_answerDown && m_answerNum / 10 == m_answerUp)
		{
			iTween.MoveTo (m_answer.transform.Find ("One").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("OneBlueBg").position.x, "y", m_SymbolicAdd.transform.Find ("OneBlueBg").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("InputBoxCarryOne").position.x, "y", m_SymbolicAdd.transform.Find ("InputBoxCarryOne").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", 0.5f,"y",0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.5f);
			m_answer.transform.Find ("One").Find ((m_answerNum % 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.green;
			m_answer.transform.Find ("Ten").Find ((m_answerNum / 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.green;
			m_answer.transform.SetParent (m_SymbolicAdd.transform.Find ("OneBlueBg"));

			iTween.ScaleTo (m_backGround, iTween.Hash ("x", 3.27f, "time", 1f, "easeType", "linear"));
			iTween.MoveTo (m_SymbolicAdd, iTween.Hash ("x", 0, "time", 1f, "easeType", "linear"));

			yield return new WaitForSeconds (1f);

			// ShowNumDown moves 1.28 left to sit under the tens column, ShowNumUp lines up with
			// the hundreds carry box, and the yellow marker moves to the tens addend. Clearing
			// m_controlRodo enables redo and the menu buttons again while the next picks are made.
			m_SymbolicAdd.transform.Find ("ShowNumDown").gameObject.SetActive (true);
			m_SymbolicAdd.transform.Find ("ShowNumDown").position = new Vector3 (m_SymbolicAdd.transform.Find ("ShowNumDown").position.x - 1.28f, m_SymbolicAdd.transform.Find ("ShowNumDown").position.y, 0f);
			m_SymbolicAdd.transform.Find ("Ten").GetComponent<SpriteRenderer> ().enabled = false;
			m_SymbolicAdd.transform.Find ("Ten").Find ("TenBlueBg").gameObject.SetActive (true);
			m_SymbolicAdd.transform.Find ("ShowNumUp").gameObject.SetActive (true);
			m_SymbolicAdd.transform.Find ("ShowNumUp").position = new Vector3 (m_SymbolicAdd.transform.Find ("InputBoxCarryTen").position.x, m_SymbolicAdd.transform.Find ("ShowNumUp").position.y, 0f);
			m_SymbolicAdd.transform.Find ("InputBoxCarryTen").Find ("DottedLine").gameObject.SetActive (true);
			m_SymbolicAdd.transform.Find ("InputBoxCarryTen").Find ("TextBox").gameObject.SetActive (true);
			m_SymbolicAdd.transform.Find ("YellowLine").position = new Vector3 (m_SymbolicAdd.transform.Find ("TenAddend").position.x, m_SymbolicAdd.transform.Find ("YellowLine").position.y, 0f);
			m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").position = new Vector3 (-2.3f, 0f, 0f);
			m_controlRodo = false;
		}
		else if(m_answerNum % 10 == m_answerDown && m_answerNum / 10 != m_answerUp)
		{
			iTween.MoveTo (m_answer.transform.Find ("One").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("OneBlueBg").position.x, "y", m_SymbolicAdd.transform.Find ("OneBlueBg").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("InputBoxCarryOne").position.x - 0.3f, "y", m_SymbolicAdd.transform.Find ("InputBoxCarryOne").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", 0.5f,"y",0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.65f);
			m_answer.transform.Find ("One").Find ((m_answerNum % 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.green;
			m_answer.transform.Find ("Ten").Find ((m_answerNum / 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.red;
			m_answer.transform.Find ("One").SetParent (m_SymbolicAdd.transform.Find ("OneBlueBg"));
			m_errorFlowerArray.Add (m_answer.transform.Find ("Ten").gameObject);
			MoveErrorObject ();
		}
		else if(m_answerNum % 10 != m_answerDown && m_answerNum / 10 == m_answerUp)
		{
			iTween.MoveTo (m_answer.transform.Find ("One").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("OneBlueBg").position.x - 0.5f, "y", m_SymbolicAdd.transform.Find ("OneBlueBg").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("InputBoxCarryOne").position.x, "y", m_SymbolicAdd.transform.Find ("InputBoxCarryOne").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", 0.5f,"y",0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.65f);
			m_answer.transform.Find ("One").Find ((m_answerNum % 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.red;
			m_answer.transform.Find ("Ten").Find ((m_answerNum / 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.green;
			m_answer.transform.Find ("Ten").SetParent (m_SymbolicAdd.transform.Find ("OneBlueBg"));
			m_errorFlowerArray.Add (m_answer.transform.Find ("One").gameObject);
			MoveErrorObject ();
		}
		else
		{
			iTween.MoveTo (m_answer.transform.Find ("One").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("OneBlueBg").position.x - 0.5f, "y", m_SymbolicAdd.transform.Find ("OneBlueBg").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("InputBoxCarryOne").position.x - 0.3f, "y", m_SymbolicAdd.transform.Find ("InputBoxCarryOne").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", 0.5f,"y",0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.65f);
			m_answer.transform.Find ("One").Find ((m_answerNum % 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.red;
			m_answer.transform.Find ("Ten").Find ((m_answerNum / 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.red;
			m_errorFlowerArray.Add (m_answer.transform.Find ("One").gameObject);
			m_errorFlowerArray.Add (m_answer.transform.Find ("Ten").gameObject);
			MoveErrorObject ();
		}
	}

	/// <summary>
	/// Tens column: the same sequence as OneAnimation, with flowers. The addend row also gets one
	/// extra flower per unit of the carry entered in the ones column, so the total is tens addend +
	/// carry + tens augend. Example: 3 + 1 + 4 = 8 must match result pick 8 and carry pick 0.
	/// </summary>
	private IEnumerator TenAnimation(int m_answerDown, int m_answerUp)
	{
		m_SymbolicAdd.transform.Find("Ten").Find ("TenBlueBg").Find("SolidLine").gameObject.SetActive (false);
		m_SymbolicAdd.transform.Find ("InputBoxCarryTen").Find("Box").gameObject.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		iTween.ScaleTo(m_backGround, iTween.Hash("x" , 1, "time", 1f, "easeType", "linear"));
		iTween.MoveTo(m_SymbolicAdd, iTween.Hash("x", 5.85f, "time", 1f, "easeType", "linear"));
		yield return new WaitForSeconds (1f);
		m_SymbolicAdd.transform.Find ("TenAddend").GetComponent<TextMesh> ().color = Color.blue;
		m_SymbolicAdd.transform.Find ("TenAddend").Find ("BlueText").GetComponent<TextMesh> ().text = m_SymbolicAdd.transform.Find ("TenAddend").GetComponent<TextMesh> ().text;
		yield return new WaitForSeconds (0.2f);
		m_SymbolicAdd.transform.Find ("TenAddend").GetComponent<TextMesh> ().color = Color.gray;
		m_SymbolicAdd.transform.Find ("TenAddend").Find ("BlueText").gameObject.SetActive (true);
		iTween.MoveTo(m_SymbolicAdd.transform.Find ("TenAddend").Find ("BlueText").gameObject, iTween.Hash("x", -3f, "y", 4.7f, "time", 0.5f, "easeType", "linear"));
		// The flower prefab is rescaled before it is measured and instantiated. The step is 1.05
		// times the width minus 0.02 per unit of the ones addend, in rows of five at y 3.2 and
		// 1.7.
		m_flowerPrefab.transform.localScale = new Vector3(0.45f, 0.45f, 0f);
		float petalWidth = m_flowerPrefab.GetComponent<Renderer> ().bounds.size.x;
		m_tenParent = new GameObject ("TenPetal");
		int temp = int.Parse (m_SymbolicAdd.transform.Find ("TenAddend").Find ("BlueText").GetComponent<TextMesh> ().text);
		if (temp != 0)
		{
			// Flowers with an index below the tens addend get their colour now; the carry flowers
			// after them stay uncoloured until the carry step. With addend 3 and carry 1, flowers
			// 0 to 2 are coloured and flower 3 waits.
			for (int i = 0; i < temp + m_oneCarryNum; i++) 
			{
				m_flower = Instantiate (m_flowerPrefab);
				m_flower.SetActive(false);
				if (i < temp)
				{
					m_flower.transform.Find (m_color[m_currentTest].ToString()).gameObject.SetActive (true);
				}
				if (i < 5)
				{
					m_flower.transform.position = new Vector3 (-6f + i * (petalWidth * 1.05f - 0.02f * m_oneAddend [m_currentTest]), 3.2f, 0f);
				}
				else
				{
					m_flower.transform.position = new Vector3 (-6f + (i - 5) * (petalWidth * 1.05f - 0.02f * m_oneAddend [m_currentTest]), 1.7f, 0f);
				}
				m_flower.transform.SetParent (m_tenParent.transform);
				m_flowerList.Add (m_flower);
			}
			yield return new WaitForSeconds (0.6f);
			// Guide lines only reach the first temp flowers, one per addend unit, but the reveal
			// below activates every flower, including the uncoloured carry slots.
			for (int i = 0; i < temp; i++) 
			{
				GameObject tempObj = new GameObject ("Point");
				tempObj.transform.position = new Vector3 (m_SymbolicAdd.transform.Find ("TenAddend").Find ("BlueText").position.x, m_SymbolicAdd.transform.Find ("TenAddend").Find ("BlueText").position.y - 0.5f, 0f);
				m_lineStartPos.Add (tempObj);
			}
			for (int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add (m_SymbolicAdd.transform.Find ("TenAddend").Find ("BlueText").gameObject);
			}
			if(m_lineStartPos.Count>0)
			{
				m_isDrawLine = true;
				for (int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_flowerList[i].transform.position.x, "y", m_flowerList[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
				}
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_flowerList.Count; i++)
			{
				m_flowerList[i].SetActive(true);
			}
			yield return new WaitForSeconds (0.3f);
			m_isDrawLine = false;
			for (int i = 0; i < m_lineStartPos.Count; i++)
			{
				Destroy (m_lineStartPos [i]);
			}
			m_lineStartPos.Clear ();
			m_lineEndPos.Clear ();
		}
		else
		{
			// Zero tens addend: only the carry slots are built (0 + carry), no lines are drawn and
			// nothing is activated here; the carry step below shows them.
			for (int i = 0; i < temp + m_oneCarryNum; i++) 
			{
				m_flower = Instantiate (m_flowerPrefab);
				m_flower.SetActive(false);
				if (i < temp)
				{
					m_flower.transform.Find (m_color[m_currentTest].ToString()).gameObject.SetActive (true);
				}
				if (i < 5)
				{
					m_flower.transform.position = new Vector3 (-6f + i * (petalWidth * 1.05f - 0.02f * m_oneAddend [m_currentTest]), 3.2f, 0f);
				}
				else
				{
					m_flower.transform.position = new Vector3 (-6f + (i - 5) * (petalWidth * 1.05f - 0.02f * m_oneAddend [m_currentTest]), 1.7f, 0f);
				}
				m_flower.transform.SetParent (m_tenParent.transform);
				m_flowerList.Add (m_flower);
			}
			yield return new WaitForSeconds (0.6f);
		}

		m_SymbolicAdd.transform.Find ("TenAddend").Find ("BlueText").gameObject.SetActive (false);
		// Carry step: a BlueText copy of the carry digit flies from the carry box to the last
		// flower, then every flower from index temp onwards is activated and coloured, so the
		// carry becomes extra flowers. A carry of 0 skips this step.
		if(m_oneCarryNum!=0){
			m_SymbolicAdd.transform.Find ("InputBoxCarryOne").Find ("BlueText").gameObject.SetActive (true);
			m_SymbolicAdd.transform.Find ("InputBoxCarryOne").Find ("BlueText").GetComponent<TextMesh> ().text = m_oneCarryNum.ToString();
			iTween.MoveTo (m_SymbolicAdd.transform.Find ("InputBoxCarryOne").Find ("BlueText").gameObject, iTween.Hash ("x", m_flowerList[m_flowerList.Count - 1].transform.position.x, "y", m_flowerList[m_flowerList.Count - 1].transform.position.y, "time", 0.7f, "easeType", "linear"));
			yield return new WaitForSeconds (0.7f);
			for(int i = temp; i < m_flowerList.Count; i++)
			{
				m_flowerList [i].gameObject.SetActive (true);
				m_flowerList [i].transform.Find (m_color[m_currentTest].ToString()).gameObject.SetActive (true);
			}
			m_SymbolicAdd.transform.Find ("InputBoxCarryOne").Find ("BlueText").gameObject.SetActive (false);
		}

		m_SymbolicAdd.transform.Find ("TenAugend").GetComponent<TextMesh> ().color = Color.blue;
		m_SymbolicAdd.transform.Find ("TenAugend").Find ("BlueText").GetComponent<TextMesh> ().text = m_SymbolicAdd.transform.Find ("TenAugend").GetComponent<TextMesh> ().text;
		yield return new WaitForSeconds (0.2f);
		m_SymbolicAdd.transform.Find ("TenAugend").GetComponent<TextMesh> ().color = Color.gray;
		m_SymbolicAdd.transform.Find ("TenAugend").Find ("BlueText").gameObject.SetActive (true);
		// BuildSectionUI may blank the tens augend label, and int.Parse throws on an empty string,
		// so a blank label is read as 0.
		if(m_SymbolicAdd.transform.Find ("TenAugend").Find ("BlueText").GetComponent<TextMesh> ().text == string.Empty)
		{
			m_SymbolicAdd.transform.Find ("TenAugend").Find ("BlueText").GetComponent<TextMesh> ().text = 0.ToString();
		}
		temp = int.Parse (m_SymbolicAdd.transform.Find ("TenAugend").Find ("BlueText").GetComponent<TextMesh> ().text);
		// Augend layout as in OneAnimation: more than five flowers take rows at y 0.2 and -1.3
		// with the label at 1.2; otherwise one row at -0.8 with the label at 0.7.
		if(temp>5)
		{
			iTween.MoveTo(m_SymbolicAdd.transform.Find ("TenAugend").Find ("BlueText").gameObject, iTween.Hash("x", -3f, "y", 1.2f, "time", 0.5f, "easeType", "linear"));
		}
		else
		{
			iTween.MoveTo(m_SymbolicAdd.transform.Find ("TenAugend").Find ("BlueText").gameObject, iTween.Hash("x", -3f, "y", 0.7f, "time", 0.5f, "easeType", "linear"));
		}
		if (temp != 0)
		{
			for (int i = 0; i < temp; i++) 
			{
				m_flower = Instantiate (m_flowerPrefab);
				m_flower.SetActive(false);
				m_flower.transform.Find (m_color[m_currentTest].ToString()).gameObject.SetActive (true);
				if(temp>5)
				{
					if (i < 5)
					{
						m_flower.transform.position = new Vector3 (-6f + i * (petalWidth * 1.05f - 0.02f * m_oneAddend [m_currentTest]), 0.2f, 0f);
					}
					else
					{
						m_flower.transform.position = new Vector3 (-6f + (i - 5) * (petalWidth * 1.05f - 0.02f * m_oneAddend [m_currentTest]), -1.3f, 0f);
					}
				}
				else
				{
					m_flower.transform.position = new Vector3 (-6f + i * (petalWidth * 1.05f - 0.02f * m_oneAddend [m_currentTest]), -0.8f, 0f);
				}
				m_flower.transform.SetParent (m_tenParent.transform);
				m_flowerAugList.Add (m_flower);
			}
			yield return new WaitForSeconds (0.6f);
			for (int i = 0; i < temp; i++) 
			{
				GameObject tempObj = new GameObject ("Point");
				tempObj.transform.position = new Vector3 (m_SymbolicAdd.transform.Find ("TenAugend").Find ("BlueText").position.x, m_SymbolicAdd.transform.Find ("TenAugend").Find ("BlueText").position.y - 0.5f, 0f);
				m_lineStartPos.Add (tempObj);
			}
			for (int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add (m_SymbolicAdd.transform.Find ("TenAugend").Find ("BlueText").gameObject);
			}
			if(m_lineStartPos.Count>0)
			{
				m_isDrawLine = true;
				for (int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_flowerAugList[i].transform.position.x, "y", m_flowerAugList[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
				}
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_flowerAugList.Count; i++)
			{
				m_flowerAugList[i].SetActive(true);
			}
			yield return new WaitForSeconds (0.3f);
			m_isDrawLine = false;
			for (int i = 0; i < m_lineStartPos.Count; i++)
			{
				Destroy (m_lineStartPos [i]);
			}
			m_lineStartPos.Clear ();
			m_lineEndPos.Clear ();
		}
		else
		{
			yield return new WaitForSeconds (0.5f);
		}

		m_SymbolicAdd.transform.Find ("TenAugend").Find ("BlueText").gameObject.SetActive (false);
		// Sorting order 8 brings the plus sign forward before it moves; after counting it is set
		// back to -1.
		m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").GetComponent<SpriteRenderer> ().sortingOrder = 8;
		iTween.MoveTo(m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").gameObject, iTween.Hash("x", -7f, "time", 1f, "easeType", "linear"));
		yield return new WaitForSeconds (1.2f);
		iTween.MoveTo(m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").gameObject, iTween.Hash("y", m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").position.y - 3f, "time", 0.5f, "easeType", "linear"));
		// The gathered rows sit 0.8 and 1.8 below the separator, spaced width - 0.5 apart and
		// scaled to 0.4.
		for (int i = 0; i < m_flowerList.Count; i++)
		{
			iTween.MoveTo(m_flowerList[i], iTween.Hash("x", m_flowerList [0].transform.position.x + i * (petalWidth - 0.5f), "y", m_longSepLine.transform.position.y-0.8f, "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo(m_flowerList[i], iTween.Hash("x", 0.4f,"y",0.4f, "time", 0.5f, "easeType", "linear"));
		}
		for (int i = 0; i < m_flowerAugList.Count; i++)
		{
			iTween.MoveTo(m_flowerAugList[i], iTween.Hash("x", m_flowerAugList [0].transform.position.x + i * (petalWidth - 0.5f), "y", m_longSepLine.transform.position.y-1.8f, "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo(m_flowerAugList[i], iTween.Hash("x", 0.4f,"y",0.4f, "time", 0.5f, "easeType", "linear"));
		}
		yield return new WaitForSeconds (0.6f);
		// A second answer object; the ones column's answer is still in the scene, parented under
		// OneBlueBg.
		m_answer = Instantiate (m_answerPrefab);
		m_answer.name = "Answer1";
		m_answer.transform.position = new Vector3 (-3f, -5.3f, 0f);
		for (int i = 0; i < m_flowerList.Count; i++) 
		{
			GameObject tempObj = new GameObject ("Point");
			tempObj.transform.position = new Vector3 (m_flowerList [i].transform.position.x, m_flowerList [i].transform.position.y, 0f);
			m_lineStartPos.Add (tempObj);
		}
		for (int i = 0; i < m_flowerAugList.Count; i++) 
		{
			GameObject tempObj = new GameObject ("Point");
			tempObj.transform.position = new Vector3 (m_flowerAugList [i].transform.position.x, m_flowerAugList [i].transform.position.y, 0f);
			m_lineStartPos.Add (tempObj);
		}
		for (int i = 0; i < m_flowerList.Count; i++)
		{
			m_lineEndPos.Add (m_flowerList[i]);
		}
		for (int i = 0; i < m_flowerAugList.Count; i++)
		{
			m_lineEndPos.Add (m_flowerAugList[i]);
		}

		if(m_lineStartPos.Count>0)
		{
			m_isDrawLine = true;
			for (int i = 0; i < m_flowerList.Count; i++)
			{
				iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_answer.transform.position.x, "y", m_answer.transform.position.y+0.5f, "time", 0.5f, "easeType", "linear"));
			}
			for (int i = m_flowerList.Count; i < m_lineStartPos.Count; i++)
			{
				iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_answer.transform.position.x, "y", m_answer.transform.position.y+0.5f, "time", 0.5f, "easeType", "linear"));
			}
		}
		yield return new WaitForSeconds (0.6f);
		// The largest right tens total, 9 + 1 + 9 = 19, would enable One/9 and Ten/1.
		m_answer.transform.Find ("One").Find (((m_flowerList.Count+m_flowerAugList.Count) % 10).ToString ()).gameObject.SetActive (true);
		m_answer.transform.Find ("Ten").Find (((m_flowerList.Count+m_flowerAugList.Count) / 10).ToString ()).gameObject.SetActive (true);
		int m_answerNum = m_flowerList.Count + m_flowerAugList.Count;
		yield return new WaitForSeconds (0.3f);
		m_isDrawLine = false;
		for (int i = 0; i < m_lineStartPos.Count; i++)
		{
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").GetComponent<SpriteRenderer> ().sortingOrder = -1;
		m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").position = Vector3.zero;
		for (int i = 0; i < m_flowerList.Count; i++)
		{
			Destroy (m_flowerList [i]);
		}
		for (int i = 0; i < m_flowerAugList.Count; i++)
		{
			Destroy (m_flowerAugList [i]);
		}
		m_flowerList.Clear ();
		m_flowerAugList.Clear ();
		// Right tens: the digits fly to the tens column and the hundreds carry box and the answer
		// is parented under TenBlueBg. The result keypad moves another 1.28 left to the hundreds,
		// but the carry keypad stays hidden because the hundreds column takes no carry.
		if(m_answerNum % 10 == m_answerDown && m_answerNum / 10 == m_answerUp)
		{
			iTween.MoveTo (m_answer.transform.Find ("One").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("Ten").position.x, "y", m_SymbolicAdd.transform.Find ("Ten").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("InputBoxCarryTen").position.x, "y", m_SymbolicAdd.transform.Find ("InputBoxCarryTen").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", 0.5f,"y",0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.5f);
			m_answer.transform.Find ("One").Find ((m_answerNum % 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.green;
			m_answer.transform.Find ("Ten").Find ((m_answerNum / 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.green;
			m_answer.transform.SetParent (m_SymbolicAdd.transform.Find ("Ten").Find ("TenBlueBg"));

			iTween.ScaleTo (m_backGround, iTween.Hash ("x", 3.27f, "time", 1f, "easeType", "linear"));
			iTween.MoveTo (m_SymbolicAdd, iTween.Hash ("x", 0, "time", 1f, "easeType", "linear"));

			yield return new WaitForSeconds (1f);

			m_SymbolicAdd.transform.Find ("ShowNumDown").gameObject.SetActive (true);
			m_SymbolicAdd.transform.Find ("ShowNumDown").position = new Vector3 (m_SymbolicAdd.transform.Find ("ShowNumDown").position.x - 1.28f, m_SymbolicAdd.transform.Find ("ShowNumDown").position.y, 0f);
			m_SymbolicAdd.transform.Find ("Hundred").GetComponent<SpriteRenderer> ().enabled = false;
			m_SymbolicAdd.transform.Find ("Hundred").Find ("HundredBlueBg").gameObject.SetActive (true);
			m_SymbolicAdd.transform.Find ("YellowLine").position = new Vector3 (m_SymbolicAdd.transform.Find ("HundredAddend").position.x, m_SymbolicAdd.transform.Find ("YellowLine").position.y, 0f);
			m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").position = new Vector3 (-2.3f, 0f, 0f);
			m_controlRodo = false;
		}
		else if(m_answerNum % 10 == m_answerDown && m_answerNum / 10 != m_answerUp)
		{
			iTween.MoveTo (m_answer.transform.Find ("One").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("Ten").position.x, "y", m_SymbolicAdd.transform.Find ("Ten").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("InputBoxCarryTen").position.x - 0.3f, "y", m_SymbolicAdd.transform.Find ("InputBoxCarryTen").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", 0.5f,"y",0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.65f);
			m_answer.transform.Find ("One").Find ((m_answerNum % 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.green;
			m_answer.transform.Find ("Ten").Find ((m_answerNum / 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.red;
			m_answer.transform.Find ("One").SetParent (m_SymbolicAdd.transform.Find ("Ten").Find ("TenBlueBg"));
			m_errorFlowerArray.Add (m_answer.transform.Find ("Ten").gameObject);
			MoveErrorObject ();
		}
		else if(m_answerNum % 10 != m_answerDown && m_answerNum / 10 == m_answerUp)
		{
			iTween.MoveTo (m_answer.transform.Find ("One").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("Ten").position.x - 0.5f, "y", m_SymbolicAdd.transform.Find ("Ten").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("InputBoxCarryTen").position.x, "y", m_SymbolicAdd.transform.Find ("InputBoxCarryTen").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", 0.5f,"y",0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.65f);
			m_answer.transform.Find ("One").Find ((m_answerNum % 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.red;
			m_answer.transform.Find ("Ten").Find ((m_answerNum / 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.green;
			m_answer.transform.Find ("Ten").SetParent (m_SymbolicAdd.transform.Find ("Ten").Find ("TenBlueBg"));
			m_errorFlowerArray.Add (m_answer.transform.Find ("One").gameObject);
			MoveErrorObject ();
		}
		else
		{
			iTween.MoveTo (m_answer.transform.Find ("One").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("Ten").position.x - 0.5f, "y", m_SymbolicAdd.transform.Find ("Ten").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("InputBoxCarryTen").position.x - 0.3f, "y", m_SymbolicAdd.transform.Find ("InputBoxCarryTen").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", 0.5f,"y",0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.65f);
			m_answer.transform.Find ("One").Find ((m_answerNum % 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.red;
			m_answer.transform.Find ("Ten").Find ((m_answerNum / 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.red;
			m_errorFlowerArray.Add (m_answer.transform.Find ("One").gameObject);
			m_errorFlowerArray.Add (m_answer.transform.Find ("Ten").gameObject);
			MoveErrorObject ();
		}
	}

	/// <summary>
	/// Hundreds column: the hundreds addend plus the carry entered for the tens, then the hundreds
	/// augend, laid out as flower bundles. Only the third result pick is checked, against the whole
	/// total. The tens keypads reopen only after a right tens column, so the carry here is that
	/// right carry, at most 1, and with generated digits the total is at most 4 + 1 + 4 = 9.
	/// </summary>
	private IEnumerator HundredAnimation(int m_answerDown, int m_answerUp)
	{
		yield return new WaitForSeconds (0.5f);
		iTween.ScaleTo(m_backGround, iTween.Hash("x" , 1, "time", 1f, "easeType", "linear"));
		iTween.MoveTo(m_SymbolicAdd, iTween.Hash("x", 5.85f, "time", 1f, "easeType", "linear"));
		yield return new WaitForSeconds (1f);
		m_SymbolicAdd.transform.Find ("HundredAddend").GetComponent<TextMesh> ().color = Color.blue;
		m_SymbolicAdd.transform.Find ("HundredAddend").Find ("BlueText").GetComponent<TextMesh> ().text = m_SymbolicAdd.transform.Find ("HundredAddend").GetComponent<TextMesh> ().text;
		yield return new WaitForSeconds (0.2f);
		m_SymbolicAdd.transform.Find ("HundredAddend").GetComponent<TextMesh> ().color = Color.gray;
		m_SymbolicAdd.transform.Find ("HundredAddend").Find ("BlueText").gameObject.SetActive (true);
		iTween.MoveTo(m_SymbolicAdd.transform.Find ("HundredAddend").Find ("BlueText").gameObject, iTween.Hash("x", -3f, "y", 4.7f, "time", 0.5f, "easeType", "linear"));
		// Width of the bundle prefab as loaded; it is not rescaled here.
		float petalWidth = m_moreFlowersPrefab.GetComponent<Renderer> ().bounds.size.x;
		m_hundredParent = new GameObject ("HundredPetal");
		int temp = int.Parse (m_SymbolicAdd.transform.Find ("HundredAddend").Find ("BlueText").GetComponent<TextMesh> ().text);
		if (temp != 0)
		{
			// Same carry-slot scheme as the tens column: indices below the addend are coloured
			// now, the carry slots later.
			for (int i = 0; i < temp + m_tenCarryNum; i++) 
			{
				m_moreFlowers = Instantiate (m_moreFlowersPrefab);
				m_moreFlowers.SetActive(false);
				if (i < temp)
				{
					m_moreFlowers.transform.Find (m_color[m_currentTest].ToString()).gameObject.SetActive (true);
				}
				if (i < 5)
				{
					m_moreFlowers.transform.position = new Vector3 (-6f + i * (petalWidth * 1.05f - 0.02f * m_oneAddend [m_currentTest]), 3.2f, 0f);
				}
				else
				{
					m_moreFlowers.transform.position = new Vector3 (-6f + (i - 5) * (petalWidth * 1.05f - 0.02f * m_oneAddend [m_currentTest]), 1.7f, 0f);
				}
				m_moreFlowers.transform.SetParent (m_hundredParent.transform);
				m_moreFlowersList.Add (m_moreFlowers);
			}
			yield return new WaitForSeconds (0.6f);
			for (int i = 0; i < temp; i++) 
			{
				GameObject tempObj = new GameObject ("Point");
				tempObj.transform.position = new Vector3 (m_SymbolicAdd.transform.Find ("HundredAddend").Find ("BlueText").position.x, m_SymbolicAdd.transform.Find ("HundredAddend").Find ("BlueText").position.y - 0.5f, 0f);
				m_lineStartPos.Add (tempObj);
			}
			for (int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add (m_SymbolicAdd.transform.Find ("HundredAddend").Find ("BlueText").gameObject);
			}
			if(m_lineStartPos.Count>0)
			{
				m_isDrawLine = true;
				for (int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_moreFlowersList[i].transform.position.x, "y", m_moreFlowersList[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
				}
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_moreFlowersList.Count; i++)
			{
				m_moreFlowersList[i].SetActive(true);
			}
			yield return new WaitForSeconds (0.3f);
			m_isDrawLine = false;
			for (int i = 0; i < m_lineStartPos.Count; i++)
			{
				Destroy (m_lineStartPos [i]);
			}
			m_lineStartPos.Clear ();
			m_lineEndPos.Clear ();
		}
		else
		{
			yield return new WaitForSeconds (0.6f);
		}

		m_SymbolicAdd.transform.Find ("HundredAddend").Find ("BlueText").gameObject.SetActive (false);
		// Carry step: once the carry digit reaches the last bundle, the carry slots from index
		// temp onwards are coloured.
		if(m_tenCarryNum!=0){
			m_SymbolicAdd.transform.Find ("InputBoxCarryTen").Find ("BlueText").gameObject.SetActive (true);
			m_SymbolicAdd.transform.Find ("InputBoxCarryTen").Find ("BlueText").GetComponent<TextMesh> ().text = m_tenCarryNum.ToString();
			iTween.MoveTo (m_SymbolicAdd.transform.Find ("InputBoxCarryTen").Find ("BlueText").gameObject, iTween.Hash ("x", m_moreFlowersList[m_moreFlowersList.Count - 1].transform.position.x, "y", m_moreFlowersList[m_moreFlowersList.Count - 1].transform.position.y, "time", 0.7f, "easeType", "linear"));
			yield return new WaitForSeconds (0.7f);
			for(int i = temp; i < m_moreFlowersList.Count; i++)
			{
				m_moreFlowersList [i].transform.Find (m_color[m_currentTest].ToString()).gameObject.SetActive (true);
			}
			m_SymbolicAdd.transform.Find ("InputBoxCarryTen").Find ("BlueText").gameObject.SetActive (false);
		}

		m_SymbolicAdd.transform.Find ("HundredAugend").GetComponent<TextMesh> ().color = Color.blue;
		m_SymbolicAdd.transform.Find ("HundredAugend").Find ("BlueText").GetComponent<TextMesh> ().text = m_SymbolicAdd.transform.Find ("HundredAugend").GetComponent<TextMesh> ().text;
		yield return new WaitForSeconds (0.2f);
		m_SymbolicAdd.transform.Find ("HundredAugend").GetComponent<TextMesh> ().color = Color.gray;
		m_SymbolicAdd.transform.Find ("HundredAugend").Find ("BlueText").gameObject.SetActive (true);
		iTween.MoveTo(m_SymbolicAdd.transform.Find ("HundredAugend").Find ("BlueText").gameObject, iTween.Hash("x", -3f, "y", 0.7f, "time", 0.5f, "easeType", "linear"));
		// Levels 0 and 1 roll a hundreds augend of 0, which BuildSectionUI blanks; it is read back
		// as 0 and no augend bundles are made.
		if(m_SymbolicAdd.transform.Find ("HundredAugend").Find ("BlueText").GetComponent<TextMesh> ().text == string.Empty)
		{
			m_SymbolicAdd.transform.Find ("HundredAugend").Find ("BlueText").GetComponent<TextMesh> ().text = 0.ToString();
		}
		temp = int.Parse (m_SymbolicAdd.transform.Find ("HundredAugend").Find ("BlueText").GetComponent<TextMesh> ().text);
		if (temp != 0)
		{
			for (int i = 0; i < temp; i++) 
			{
				m_moreFlowers = Instantiate (m_moreFlowersPrefab);
				m_moreFlowers.SetActive(false);
				m_moreFlowers.transform.Find (m_color[m_currentTest].ToString()).gameObject.SetActive (true);
				// Augend bundles use a single row at y -0.8; the hundreds augend is rolled in 1 to
				// 4, so five slots are never exceeded.
				m_moreFlowers.transform.position = new Vector3 (-6f + i * (petalWidth * 1.05f - 0.02f * m_oneAddend [m_currentTest]), -0.8f, 0f);
				m_moreFlowers.transform.SetParent (m_tenParent.transform);
				m_moreFlowersAugList.Add (m_moreFlowers);
			}
			yield return new WaitForSeconds (0.6f);
			for (int i = 0; i < temp; i++) 
			{
				GameObject tempObj = new GameObject ("Point");
				tempObj.transform.position = new Vector3 (m_SymbolicAdd.transform.Find ("HundredAugend").Find ("BlueText").position.x, m_SymbolicAdd.transform.Find ("HundredAugend").Find ("BlueText").position.y - 0.5f, 0f);
				m_lineStartPos.Add (tempObj);
			}
			for (int i = 0; i < m_lineStartPos.Count; i++)
			{
				m_lineEndPos.Add (m_SymbolicAdd.transform.Find ("HundredAugend").Find ("BlueText").gameObject);
			}
			if(m_lineStartPos.Count>0)
			{
				m_isDrawLine = true;
				for (int i = 0; i < m_lineStartPos.Count; i++)
				{
					iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_moreFlowersAugList[i].transform.position.x, "y", m_moreFlowersAugList[i].transform.position.y, "time", 0.5f, "easeType", "linear"));
				}
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < m_moreFlowersAugList.Count; i++)
			{
				m_moreFlowersAugList[i].SetActive(true);
			}
			yield return new WaitForSeconds (0.3f);
			m_isDrawLine = false;
			for (int i = 0; i < m_lineStartPos.Count; i++)
			{
				Destroy (m_lineStartPos [i]);
			}
			m_lineStartPos.Clear ();
			m_lineEndPos.Clear ();
		}
		else
		{
			yield return new WaitForSeconds (0.6f);
		}

		m_SymbolicAdd.transform.Find ("HundredAugend").Find ("BlueText").gameObject.SetActive (false);
		m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").GetComponent<SpriteRenderer> ().sortingOrder = 8;
		iTween.MoveTo(m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").gameObject, iTween.Hash("x", -7f, "time", 1f, "easeType", "linear"));
		yield return new WaitForSeconds (1.2f);
		iTween.MoveTo(m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").gameObject, iTween.Hash("y", m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").position.y - 3f, "time", 0.5f, "easeType", "linear"));
		for (int i = 0; i < m_moreFlowersList.Count; i++)
		{
			// The rows gather 0.5 and 1.5 below the separator at scale 0.2.
			iTween.MoveTo(m_moreFlowersList[i], iTween.Hash("x", m_moreFlowersList [0].transform.position.x + i * (petalWidth - 0.25f), "y", m_longSepLine.transform.position.y-0.5f, "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo(m_moreFlowersList[i], iTween.Hash("x", 0.2f,"y",0.2f, "time", 0.5f, "easeType", "linear"));
		}
		for (int i = 0; i < m_moreFlowersAugList.Count; i++)
		{
			iTween.MoveTo(m_moreFlowersAugList[i], iTween.Hash("x", m_moreFlowersAugList [0].transform.position.x + i * (petalWidth - 0.25f), "y", m_longSepLine.transform.position.y-1.5f, "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo(m_moreFlowersAugList[i], iTween.Hash("x", 0.2f,"y",0.2f, "time", 0.5f, "easeType", "linear"));
		}
		yield return new WaitForSeconds (0.6f);
		m_answer = Instantiate (m_answerPrefab);
		m_answer.name = "Answer2";
		// Only the One digit is used for the hundreds: Ten is hidden, and One is moved to the
		// world origin before the answer is placed at (-3, -4.5).
		m_answer.transform.Find ("Ten").gameObject.SetActive (false);
		m_answer.transform.Find ("One").position = Vector3.zero;
		m_answer.transform.position = new Vector3 (-3f, -4.5f, 0f);
		for (int i = 0; i < m_moreFlowersList.Count; i++) 
		{
			GameObject tempObj = new GameObject ("Point");
			tempObj.transform.position = new Vector3 (m_moreFlowersList [i].transform.position.x, m_moreFlowersList [i].transform.position.y, 0f);
			m_lineStartPos.Add (tempObj);
		}
		for (int i = 0; i < m_moreFlowersAugList.Count; i++) 
		{
			GameObject tempObj = new GameObject ("Point");
			tempObj.transform.position = new Vector3 (m_moreFlowersAugList [i].transform.position.x, m_moreFlowersAugList [i].transform.position.y, 0f);
			m_lineStartPos.Add (tempObj);
		}
		for (int i = 0; i < m_moreFlowersList.Count; i++)
		{
			m_lineEndPos.Add (m_moreFlowersList[i]);
		}
		for (int i = 0; i < m_moreFlowersAugList.Count; i++)
		{
			m_lineEndPos.Add (m_moreFlowersAugList[i]);
		}

		if(m_lineStartPos.Count>0)
		{
			m_isDrawLine = true;
			for (int i = 0; i < m_moreFlowersList.Count; i++)
			{
				iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_answer.transform.position.x, "y", m_answer.transform.position.y+0.5f, "time", 0.5f, "easeType", "linear"));
			}
			for (int i = m_moreFlowersList.Count; i < m_lineStartPos.Count; i++)
			{
				iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_answer.transform.position.x, "y", m_answer.transform.position.y+0.5f, "time", 0.5f, "easeType", "linear"));
			}
		}
		yield return new WaitForSeconds (0.6f);
		m_answer.transform.Find ("One").Find (((m_moreFlowersList.Count+m_moreFlowersAugList.Count) % 10).ToString ()).gameObject.SetActive (true);
		m_answer.transform.Find ("Ten").Find (((m_moreFlowersList.Count+m_moreFlowersAugList.Count) / 10).ToString ()).gameObject.SetActive (true);
		int m_answerNum = m_moreFlowersList.Count + m_moreFlowersAugList.Count;
		yield return new WaitForSeconds (0.3f);
		m_isDrawLine = false;
		for (int i = 0; i < m_lineStartPos.Count; i++)
		{
			Destroy (m_lineStartPos [i]);
		}
		m_lineStartPos.Clear ();
		m_lineEndPos.Clear ();
		m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").GetComponent<SpriteRenderer> ().sortingOrder = -1;
		m_SymbolicAdd.transform.Find ("AddFlag").Find ("BlueAdd").position = Vector3.zero;
		for (int i = 0; i < m_moreFlowersList.Count; i++)
		{
			Destroy (m_moreFlowersList [i]);
		}
		for (int i = 0; i < m_moreFlowersAugList.Count; i++)
		{
			Destroy (m_moreFlowersAugList [i]);
		}
		m_moreFlowersList.Clear ();
		m_moreFlowersAugList.Clear ();
		// Right when the bundle total equals the third result pick; the digit flies to the
		// hundreds column, turns green and the answer is parented under HundredBlueBg.
		if(m_answerNum == m_answerDown)
		{
			iTween.MoveTo (m_answer.transform.Find ("One").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("Hundred").position.x, "y", m_SymbolicAdd.transform.Find ("Hundred").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.MoveTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("InputBoxCarryTen").position.x, "y", m_SymbolicAdd.transform.Find ("InputBoxCarryTen").position.y, "time", 0.5f, "easeType", "linear"));
			iTween.ScaleTo (m_answer.transform.Find ("Ten").gameObject, iTween.Hash ("x", 0.5f,"y",0.5f, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.5f);
			m_answer.transform.Find ("One").Find ((m_answerNum % 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.green;
			m_answer.transform.Find ("Ten").Find ((m_answerNum / 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.green;
			m_answer.transform.SetParent (m_SymbolicAdd.transform.Find ("Hundred").Find ("HundredBlueBg"));

			iTween.ScaleTo (m_backGround, iTween.Hash ("x", 3.27f, "time", 1f, "easeType", "linear"));
			iTween.MoveTo (m_SymbolicAdd, iTween.Hash ("x", 0, "time", 1f, "easeType", "linear"));

			yield return new WaitForSeconds (1f);

			// The sum is complete: the yellow marker hides, the equation, background and separator
			// rise to y 2.5 and the path to -5.6, and m_currentTestIsCorrect is set. An iTween on
			// this object carrying only a time acts as a one-second timer whose oncomplete calls
			// Finish.
			m_SymbolicAdd.transform.Find ("YellowLine").gameObject.SetActive (false);
			iTween.MoveTo(m_backGround, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.65f));
			iTween.MoveTo(m_SymbolicAdd, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.65f));
			iTween.MoveTo(m_longSepLine, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.65f));
			iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.65f));
			m_currentTestIsCorrect = true;
			iTween.MoveTo (gameObject, iTween.Hash ("time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
		}
		else
		{
			// Wrong hundreds digit: it lands 0.5 left of the column in red and goes to
			// MoveErrorObject.
			iTween.MoveTo (m_answer.transform.Find ("One").gameObject, iTween.Hash ("x", m_SymbolicAdd.transform.Find ("Hundred").position.x - 0.5f, "y", m_SymbolicAdd.transform.Find ("Hundred").position.y, "time", 0.5f, "easeType", "linear"));
			yield return new WaitForSeconds (0.65f);
			m_answer.transform.Find ("One").Find ((m_answerNum % 10).ToString ()).GetComponent<SpriteRenderer> ().color = Color.red;
			m_errorFlowerArray.Add (m_answer.transform.Find ("One").gameObject);
			MoveErrorObject ();
		}
	}

	/// <summary>
	/// Ends a round on a wrong digit. It marks the round as failed, lifts the equation and
	/// background to y 2.5 and the separator to 1, drops each error digit onto the path and lowers
	/// the path to -5.6, then schedules Finish after one second with the same timer tween as a
	/// right hundreds column.
	/// </summary>
	private void MoveErrorObject()
	{
		m_currentTestIsCorrect = false;
		iTween.MoveTo(m_backGround, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.65f));
		iTween.MoveTo(m_SymbolicAdd, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.65f));
		iTween.MoveTo(m_longSepLine, iTween.Hash("y", 1f, "easeType", "linear", "time", 0.65f));
		for(int i = 0; i < m_errorFlowerArray.Count; i++)
		{
			// Target y is -6.5 plus the path's height. With fewer than three errors, an entry
			// named 11, 12, 1 or 2 is raised by half the height of the first entry in the list,
			// not its own.
			if(m_errorFlowerArray.Count < 3){
				if(m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12" || m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2"){
					iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", (-6.5f + m_errorFlowerArray [0].GetComponent<Renderer> ().bounds.size.y / 2+m_walkingPath.GetComponent<Renderer> ().bounds.size.y), "easeType", "linear", "time", 0.65f));
				}
				else
				{
					iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", (-6.5f + m_walkingPath.GetComponent<Renderer> ().bounds.size.y), "easeType", "linear", "time", 0.65f));
				}
			}
			else
			{
				iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", (-6.5f + m_walkingPath.GetComponent<Renderer> ().bounds.size.y), "easeType", "linear", "time", 0.65f));
			}
		}
		iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.65f));
		iTween.MoveTo (gameObject, iTween.Hash ("time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Rebuilds every guide line from scratch on each call: the previous lines are destroyed, then
	/// one line per start entry joins it to the end entry with the same index, so tempEnd must hold
	/// at least as many entries as tempStart.
	/// </summary>
	private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd){
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		float startNum = 0;
		float endNum = 0;
		for(int i = 0; i < tempStart.Count; i++)
		{
			// End objects below y 0 are joined at their pivot; end objects at or above 0, such as
			// the flying labels, are joined 0.5 below it.
			if(tempEnd[i].transform.position.y < 0)
			{
				linePoints[0] = new Vector2(tempStart[i].transform.position.x + startNum, tempStart[i].transform.position.y + endNum);
				linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y);
			}
			else
			{
				linePoints[0] = new Vector2(tempStart[i].transform.position.x + startNum, tempStart[i].transform.position.y + endNum);
				linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y - 0.5f);
			}
			// Each line is 0.05 wide, uses a fixed colour and is drawn at once, then kept so the
			// next call can destroy it.
			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor(new Color32(0x07, 0x78, 0xE5, 0xFF));
			line.Draw ();
			ListLines.Add(line);
		}
		// The canvas that holds the lines is switched to world space with sorting order 15; once
		// it has that order the check fails and the canvas is left alone. Update destroys this
		// canvas when drawing stops, and any canvas found later with a lower order is switched the
		// same way.
		if(GameObject.Find("VectorCanvas") && GameObject.Find ("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
		{
			GameObject temp = GameObject.Find("VectorCanvas");
			temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			temp.GetComponent<Canvas>().sortingOrder = 15;
		}
	}
}
