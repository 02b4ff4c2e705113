/*
 * Runs a factor-tree exercise: the learner calls a number prime or composite, splits each
 * composite into two factors, and ends with the number written as a product of primes. Start loads
 * the prefabs, draws the round's seven numbers for the current level and shows the first one.
 * MouseActions routes each tap. A Prime call is checked by trial division and goes on to
 * ParentIsPrime, PrimeMoveBack or CompositeNotPrime. A Composite call offers factor buttons, and
 * two picks build a grid that MoveNumToPos and BuildColorSquare test by laying one red square per
 * unit over it. An exact fit turns the factors into new nodes: m_childList holds the row being
 * judged and m_childtempList the next row, and once the tree is resolved ShowExpression writes the
 * product and Finish reports the result. The counters and flags shared by these coroutines decide
 * which node comes next and how far branch lines spread, and NewTest resets them for each test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Vectrosity;

/// <summary>
/// The asset bundle, player, status-bar buttons, beacon and the success and failure hooks used
/// below are not declared here, so they come from SectionManager or its own bases.
/// </summary>
public class PrimeFactorizationBubbleManager : SectionManager {

	//prefabs
	private GameObject m_number, m_choiceSquare, m_parent, m_yellowParent, m_bottomNum, m_rightNum, m_yellowSquare, m_line, m_equalSign, m_multSign, m_expression, m_parentNumber;
	/// <summary>
	/// m_tempNumber is the node being split, set on each Composite tap. The grid, the labels and
	/// the tree logic all take their positions and values from it.
	/// </summary>
	private GameObject m_tempNumber, m_tempParent;
	/// <summary>
	/// m_choiceNum is the slot display with Left, Middle and Right children shown 0.8 below the
	/// node. m_buttonParent groups the factor buttons, and m_point marks the slot the next pick
	/// fills.
	/// </summary>
	private GameObject m_choiceNum, m_numButton, m_buttonParent, m_point;
	/// <summary>
	/// On tablets, the button that was pressed and not yet left; a release counts only while this
	/// still holds it.
	/// </summary>
	private GameObject m_iosObj;

	/// <summary>
	/// Prefab references filled by LoadAssetBundle. They are cloned with Instantiate whenever a
	/// piece is needed, and some of them are also edited in place so later clones inherit the
	/// change.
	/// </summary>
	private Sprite m_BGPrefab;
	/// <summary>
	/// m_bandrNumPrefab is the plain text label used for the bottom and right factor while a split
	/// is shown.
	/// </summary>
	private GameObject m_numberPrefab, m_choiceSquarePrefab, m_bandrNumPrefab, m_yellowSquarePrefab, m_linePrefab;
	private GameObject m_equalSignPrefab, m_multSignPrefab, m_smallBgPrefab, m_choiceNumPrefab, m_numButtonPrefab, m_pointPrefab;

	//test control
	private int m_currentTest;
	/// <summary>
	/// Set by a coroutine just before it calls Finish, which reads it to choose success or failure.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// MouseActions returns at once while this is true.
	/// </summary>
	private bool m_duringAnimation;

    //other variables
    private int m_currentLevel;
	/// <summary>
	/// Size of m_randomNum and the denominator of the progress value in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Width of one grid cell after the square prefab has been scaled for the current number.
	/// Cells, red squares, label slides and floor drops are all spaced in multiples of it.
	/// </summary>
	private float m_squareWidth;
	/// <summary>
	/// Column and row counts of the current grid, kept for the drop arithmetic in BuildColorSquare.
	/// </summary>
	private int m_squareX, m_squareY;

    //list control
    private int m_index;
    /// <summary>
    /// 1-based position in the current row. m_index - 1 is the number of row nodes already judged,
    /// so m_childList[m_index - 1] is the next node to reveal, and m_index - 1 equal to
    /// m_childList.Count means the row is finished. Both counters return to 1 when a row is
    /// promoted.
    /// </summary>
    private int m_primeIndex;
    /// <summary>
    /// Grid cells of the current split; the count is bottom factor times right factor.
    /// </summary>
    private List<GameObject> m_squareList = new List<GameObject>();
    /// <summary>
    /// Red squares, one per unit of the number being split; comparing this count with
    /// m_squareList.Count decides the split.
    /// </summary>
    private List<GameObject> m_yellowSquareList = new List<GameObject>();
    /// <summary>
    /// Number copies that fly into the final expression. ShowExpression appends the whole number
    /// last, and the tweens rely on that order.
    /// </summary>
    private List<GameObject> m_tempList = new List<GameObject>();
    /// <summary>
    /// Nodes of the row now being judged, left to right.
    /// </summary>
    private List<GameObject> m_childList = new List<GameObject>();
    /// <summary>
    /// Factor nodes collected for the next row until the current row closes.
    /// </summary>
    private List<GameObject> m_childtempList = new List<GameObject>();
    /// <summary>
    /// tempBool is raised when a node inside a row proves composite and gets children, and is
    /// cleared when the row is promoted. tempBool1 is raised when the node that closes a row is
    /// composite.
    /// </summary>
    private bool tempBool, tempBool1;
    private List<GameObject> m_lineList = new List<GameObject>();

    /// <summary>
    /// Starts true for each test. Any Prime tap on a number with a divisor clears it, and only
    /// NewTest sets it back.
    /// </summary>
    private bool m_isPrime = true;
    /// <summary>
    /// Flags that record which branch lines have been widened, so a later step can narrow them
    /// again or skip a spread. The use sites below explain each case.
    /// </summary>
    private bool m_bool, m_bool1, m_bool2, m_bool3;

    /// <summary>
    /// Nodes that end as prime leaves. ShowExpression lists their values in this order.
    /// </summary>
    private List<GameObject> m_primeList = new List<GameObject>();

    /// <summary>
    /// Factor buttons now shown; the count centres the row under a slot.
    /// </summary>
    private List<GameObject> m_numButtonList = new List<GameObject>();

    /// <summary>
    /// m_mouseIndex counts Prime and Composite taps in this test, and 1 marks the root.
    /// m_buttonIndex is 1 after the bottom pick and 2 after the right pick of a split.
    /// </summary>
    private int m_mouseIndex, m_buttonIndex;

    /// <summary>
    /// The round's numbers, indexed by m_currentTest.
    /// </summary>
    private int[] m_randomNum;

    /// <summary>
    /// Factor values offered as buttons for the current split.
    /// </summary>
    private List<int> m_numList = new List<int>();

    /// <summary>
    /// Raised while a judgement or split is being resolved; it blocks redo and the return, info and
    /// gold buttons.
    /// </summary>
    private bool m_controlRodo;

    /// <summary>
    /// Copy of the most recently promoted row, kept so the next row-closing split can check its
    /// middle nodes.
    /// </summary>
    private List<GameObject> m_childtempList1 = new List<GameObject>();

    /// <summary>
    /// Number of rows closed so far; 0 means the learner is still in the first row under the root.
    /// </summary>
    private int m_col;

    /// <summary>
    /// m_bool4 marks that both factors under one parent are composite. m_bool5 is raised by
    /// PrimeMoveBack when a mid-row prime needs no spread, and is cleared when a middle node of a
    /// row is composite.
    /// </summary>
    private bool m_bool4, m_bool5;

    // Use this for initialization
    void Start () {
		
		// The order matters: LoadFont edits prefabs that LoadAssetBundle has just loaded, and
		// BuildSectionUI reads the numbers drawn by InitGameVariables.
		BuildCommonUI();
		
		LoadAssetBundle();
		LoadFont();

		InitGameVariables();
		
		// Test 0 selects the first drawn number for the opening display.
		m_currentTest = 0;
		BuildSectionUI();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /*
	 *	Load the asset bundle and assign references.
	 */
    protected override void LoadAssetBundle()
    {
        // Each asset is fetched by name and cast with as, so an asset that is missing or of
        // another type leaves its field null, and the failure appears only when the field is first
        // used.
        m_BGPrefab = p_assetBundle.LoadAsset("BG_section1_5") as Sprite;

        m_numberPrefab = p_assetBundle.LoadAsset("Section1_5_Number") as GameObject;
        m_choiceSquarePrefab = p_assetBundle.LoadAsset("Section1_5_Square") as GameObject;
        m_bandrNumPrefab = p_assetBundle.LoadAsset("Section1_5_BandRNum") as GameObject;
        m_yellowSquarePrefab = p_assetBundle.LoadAsset("Section1_5_YellowSquare") as GameObject;
        m_linePrefab = p_assetBundle.LoadAsset("Section1_5_Line") as GameObject;
        m_equalSignPrefab = p_assetBundle.LoadAsset("Section1_5_1_Equal") as GameObject;
        m_multSignPrefab = p_assetBundle.LoadAsset("Section1_5_1_MultSign") as GameObject;
        m_smallBgPrefab = p_assetBundle.LoadAsset("Section1_5_SmallBg") as GameObject;
        m_choiceNumPrefab = p_assetBundle.LoadAsset("Section1_5_ChoiceNum") as GameObject;
        m_numButtonPrefab = p_assetBundle.LoadAsset("Section1_5_Button") as GameObject;
        m_pointPrefab = p_assetBundle.LoadAsset("Section1_5_Point") as GameObject;
    }

    /// <summary>
    /// The font is set on the prefabs themselves, so every clone made afterwards already carries
    /// it. A TextMesh draws with its renderer's material, so the font and the material are replaced
    /// together.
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
    /// Picks the seven numbers for this round. Random.Range with ints excludes its max, so level 0
    /// gives 2–9 and level 1 gives 10–29. Level 2 gives a product of two digits from 1–9 within
    /// 30–60, and level 3 such a product of 60 or more (at most 81).
    /// </summary>
    protected override void InitGameVariables() {

		// The level chosen in the shared controller selects one of the four number ranges below.
		m_currentLevel = GameController.Instance.currentLevel;

        //add the random number
        m_randomNum = new int[m_maxTest];
        int m_temp = 0;
        bool m_flag = false;
        // Each slot is drawn, checked for divisors and possibly drawn again by stepping i back, so
        // the loop runs until all seven slots hold accepted numbers.
        for (int i = 0; i < m_maxTest; ++i)
        {
            if (m_currentLevel == 0)
            {
                m_randomNum[i] = Random.Range(2, 10);
            }
            else if (m_currentLevel == 1)
            {
                m_randomNum[i] = Random.Range(10, 30);
            }
            else if (m_currentLevel == 2)
            {
                // Products of two digits from 1 to 9 are redrawn until they fall in 30–60.
                // Example: 5 × 7 = 35 is kept, and 3 × 7 = 21 is drawn again.
                m_randomNum[i] = Random.Range(1, 10) * Random.Range(1, 10);
                while (m_randomNum[i] < 30 || m_randomNum[i] > 60)
                {
                    m_randomNum[i] = Random.Range(1, 10) * Random.Range(1, 10);
                }
            }
            else if (m_currentLevel == 3)
            {
                m_randomNum[i] = Random.Range(1, 10) * Random.Range(1, 10);
                // The only products of two digits from 1 to 9 that reach 60 are 63, 64, 72 and 81,
                // so level 3 draws from those four.
                while (m_randomNum[i] < 60)
                {
                    m_randomNum[i] = Random.Range(1, 10) * Random.Range(1, 10);
                }
            }

            // Counts divisors strictly between 1 and the number; a prime contributes none.
            for (int j = 2; j < m_randomNum[i]; ++j)
            {
                if (m_randomNum[i] % j == 0)
                {
                    ++m_temp;
                    m_flag = true;
                }
            }
            // A number over 20 with a divisor count of exactly one is drawn again in the same
            // slot, since --i cancels the loop's ++i. Example: 49 has only 7.
            if (m_randomNum[i] > 20 && m_temp == 1 && m_flag == true)
            {
                --i;
                m_temp = 0;
                m_flag = false;
            }
            else if (i != 0 && m_randomNum[i] == m_randomNum[i - 1])
            {
                --i;
            }
        }
    }

	//set some position for different section needs
	protected override void BuildSectionUI() {

		// The scene object named Background receives the section's background sprite.
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

		//set the player's vertical position
        p_player.transform.position = new Vector3(p_player.transform.position.x, -5.5f + p_player.GetComponent<Renderer>().bounds.size.x * 0.5f + 0.3f, 0.0f);

        // Root container for the tree. The root node, its children and the first branch lines hang
        // under it, and deeper nodes hang under their parents, so destroying it in NewTest removes
        // the whole tree.
        m_parentNumber = new GameObject("ParentNumber");

        m_number = Instantiate(m_numberPrefab);
        m_number.name = "NumberParent";
        // Later code reads every node's value back from this label with int.Parse, so the text
        // must stay a plain integer.
        m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_randomNum[m_currentTest].ToString();
        // Single-digit numbers get the narrower background sprite; every node made later repeats
        // this check.
        if (m_randomNum[m_currentTest] < 10)
        {
            m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
        }
        m_number.transform.SetParent(m_parentNumber.transform);
    }

	/// <summary>
	/// Receives every input event with a string such as enter, exit, down or up. The checks run in
	/// order: busy guards, the base handler and redo, then the Prime and Composite buttons, then
	/// the factor buttons.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		//check if during the animation
		if(m_duringAnimation)
			return;

        // While a judgement or split is running (m_controlRodo), leaving, info and gold taps are
        // ignored. Redo is blocked as well further down.
        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }

        // The base handler runs first and may set p_blocked, and in that case this section ignores
        // the event.
        base.MouseActions(sender, eventString);
		if(p_blocked)
		{
			return;
		}

		// Restart testing
		if(sender == p_redo && eventString == "down")
		{
			// Redo during a running judgement is dropped, so a coroutine is not left working on
			// objects NewTest has just destroyed.
			if (m_controlRodo == false)
			{
				RedoCurrentTest();
			}
		}

		// Status-bar buttons stop here so they are never treated as game pieces.
		if(sender.transform.parent == p_statusBar.transform)
			return;

        // Prime and Composite are children of a number node, so sender.transform.parent is the
        // node being judged.
        if (sender.name == "Prime" || sender.name == "Composite")
        {
            // Hover highlighting appears only on non-tablet devices, where enter events come from
            // a pointer.
            if (eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Bg").gameObject.SetActive(true);
            }

            if (eventString == "exit")
            {
                sender.transform.Find("Bg").gameObject.SetActive(false);

                if (ResourceManager.Instance.isTablet)
                {
                    if (sender == m_iosObj)
                    {
                        m_iosObj = null;
                    }
                }
            }

            // On tablets a press only highlights the button. The choice is taken on release, and
            // only if the finger never left it, because exit clears m_iosObj.
            if (ResourceManager.Instance.isTablet && eventString == "down")
            {
                sender.transform.Find("Bg").gameObject.SetActive(true);
                m_iosObj = sender;
            }

            // Desktop acts on press; tablet acts on release of the same button it was pressed on.
            if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
            {
                // Raised before any coroutine starts, so the status-bar guard above already holds
                // during the first animation frame.
                m_controlRodo = true;

                // m_mouseIndex 1 means this is the first judgement, the one for the whole number.
                // Later judgements belong to tree nodes.
                ++m_mouseIndex;
                if (sender.name == "Prime")
                {
                    // Both buttons and the node's sprite are hidden and PrimeBg is shown.
                    // PrimeMoveBack later counts PrimeBg to tell how much of a row is marked.
                    sender.SetActive(false);
                    sender.transform.parent.Find("Composite").gameObject.SetActive(false);
                    sender.transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                    sender.transform.parent.Find("PrimeBg").gameObject.SetActive(true);

                    // The node's value is read back from its label, as elsewhere in the file.
                    int m_tempPrime = int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text);

                    // Trial division. Any divisor found in 2..n-1 marks the number composite for
                    // the rest of this test, since m_isPrime is reset only in NewTest.
                    for (int i = 2; i < m_tempPrime; ++i)
                    {
                        if (m_tempPrime % i == 0 && m_tempPrime != 2)
                        {
                            m_isPrime = false;
                        }
                    }

                    // Calling the root number prime either finishes with "n = n × 1" or, when
                    // wrong, flashes and fails.
                    if (m_mouseIndex == 1)
                    {
                        if (m_isPrime)
                        {
                            StartCoroutine(ParentIsPrime());
                        }
                        else
                        {
                            StartCoroutine(CompositeNotPrime(sender));
                        }
                    }
                    else
                    {
                        // Every node judged prime is recorded, right or wrong. The final
                        // expression multiplies the entries of m_primeList.
                        m_primeList.Add(sender.transform.parent.gameObject);
                        // A correct prime counts as a judgement, so both row counters move to the
                        // next node before PrimeMoveBack decides what to show.
                        if (m_isPrime)
                        {
                            ++m_primeIndex;
                            ++m_index;
                            StartCoroutine(PrimeMoveBack());
                        }
                        else
                        {
                            StartCoroutine(CompositeNotPrime(sender));
                        }
                    }
                }
                if (sender.name == "Composite")
                {
                    // Input stays open while the learner picks factors; the second pick raises
                    // m_controlRodo again.
                    m_controlRodo = false;

                    // The grid cells below are clones of this prefab, and BuildColorSquare turns
                    // its Red child on, so it is switched off here to keep new cells blank.
                    m_choiceSquarePrefab.transform.Find("Red").gameObject.SetActive(false);
                    // A composite call counts as a judgement of this node, so the row counters
                    // advance exactly as for a correct prime.
                    ++m_index;
                    ++m_primeIndex;
                    sender.SetActive(false);
                    sender.transform.parent.Find("Prime").gameObject.SetActive(false);

                    // Factor choices are 2–9, plus each cofactor above 9 found from 9 down.
                    // Example: 36 adds 36/3 = 12 and then 36/2 = 18.
                    m_numList.Clear();
                    // The digits 2 to 9 are offered for every number; a number below 20 gets
                    // nothing more, since n / 2 > 9 needs n ≥ 20.
                    for (int i = 2; i < 10; ++i)
                    {
                        m_numList.Add(i);
                    }

                    for (int i = 9; i >= 2; --i)
                    {
                        if (int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text) % i == 0 && int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text) / i > 9)
                        {
                            m_numList.Add(int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text) / i);
                        }
                    }

                    // Bigger numbers make bigger grids, so the squares shrink: 0.4 from 50, 0.6
                    // from 30, otherwise 1.0.
                    if (int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text) >= 50)
                    {
                        m_choiceSquarePrefab.transform.localScale = new Vector3(0.4f, 0.4f, 1.0f);
                    }
                    else if (int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text) >= 30)
                    {
                        m_choiceSquarePrefab.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);
                    }
                    else
                    {
                        m_choiceSquarePrefab.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    }


                    // Measured after scaling, so the width matches the squares that will be
                    // cloned.
                    m_squareWidth = m_choiceSquarePrefab.GetComponent<SpriteRenderer>().bounds.size.x;

                    // The slot display sits 0.8 below the node, and its Left slot is the first to
                    // be filled.
                    m_choiceNum = Instantiate(m_choiceNumPrefab);
                    m_choiceNum.name = "ChoiceNum";
                    m_choiceNum.transform.position = sender.transform.parent.position - new Vector3(0.0f, 0.8f, 0.0f);

                    // Buttons are laid out from x 0 inside this parent, 1.8 below the node, and
                    // the parent is shifted afterwards to centre the row.
                    m_buttonParent = new GameObject("ButtonParent");
                    for (int i = 0; i < m_numList.Count; ++i)
                    {
                        // Each button is named after its value, so a pick is read straight from
                        // sender.name.
                        m_numButton = Instantiate(m_numButtonPrefab);
                        m_numButton.name = m_numList[i].ToString();
                        m_numButton.transform.Find("Num").GetComponent<TextMesh>().text = m_numList[i].ToString();
                        m_numButton.AddComponent<BoxCollider2D>();
                        m_numButton.AddComponent<OnMouseAction>();
                        // Buttons are spaced one width plus 0.15 apart. The parent is then moved
                        // left by half the row so the row is centred on the slot being filled.
                        m_numButton.transform.position = new Vector3(i * (m_numButton.GetComponent<Renderer>().bounds.size.x + 0.15f), sender.transform.parent.position.y - 1.8f, 0.0f);

                        // The first and last buttons get end caps (borders 0 and 2); all others
                        // get the middle border 1.
                        if (i == 0)
                        {
                            m_numButton.transform.Find("Border").Find("0").gameObject.SetActive(true);
                        }
                        else if(i == m_numList.Count - 1)
                        {
                            m_numButton.transform.Find("Border").Find("2").gameObject.SetActive(true);
                        }
                        else
                        {
                            m_numButton.transform.Find("Border").Find("1").gameObject.SetActive(true);
                        }

                        m_numButton.transform.SetParent(m_buttonParent.transform);
                        m_numButtonList.Add(m_numButton);
                    }

                    // The shift is half the row's span to the left of the Left slot. With 8
                    // buttons 0.6 wide the step is 0.75, and the row moves 7 × 0.5 × 0.75 = 2.625
                    // left. The last button's width stands for all of them, since they share one
                    // prefab.
                    m_buttonParent.transform.position = new Vector3(m_choiceNum.transform.Find("Left").position.x - (m_numButtonList.Count - 1) * 0.5f * (m_numButton.GetComponent<Renderer>().bounds.size.x + 0.15f), 0.0f, 0.0f);

                    // The marker sits 0.5 below the slot display, under the slot the next pick
                    // will fill.
                    m_point = Instantiate(m_pointPrefab);
                    m_point.name = "Point";
                    m_point.transform.position = new Vector3(m_choiceNum.transform.Find("Left").position.x, m_choiceNum.transform.position.y - 0.5f, 0.0f);

                    // Stores the node being split for the grid, the labels and the tree logic that
                    // follow.
                    m_tempNumber = sender.transform.parent.gameObject;
                }
            }
        }

		// Factor buttons are recognised by being children of m_buttonParent. They get the same
		// hover and tablet press handling as Prime and Composite.
		if(sender.name != "Prime" && sender.name != "Composite" && sender.transform.parent == m_buttonParent.transform)
		{
			if (eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Bg").gameObject.SetActive(true);
			}
			
			if (eventString == "exit")
			{
				sender.transform.Find("Bg").gameObject.SetActive(false);

				if (ResourceManager.Instance.isTablet)
				{
					if (sender == m_iosObj)
					{
						m_iosObj = null;
					}
				}
			}

			if (eventString == "down" && ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Bg").gameObject.SetActive(true);
				m_iosObj = sender;
			}

			if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
			{
                // Clearing the pressed button means the next release needs a fresh press.
                if (ResourceManager.Instance.isTablet)
				{
					m_iosObj = null;
				}
				
				// After the first pick the guard is down, so redo stays available while the second
				// factor is chosen.
				m_controlRodo = false;

				// The first tap fills the bottom factor and moves the choices to the right slot.
				// The second fills the right factor and builds the grid.
				++m_buttonIndex;
				if (m_buttonIndex == 1)
				{
					// Hiding Left and lighting the Right slot's marker shows that the next pick
					// goes to the right factor.
					m_choiceNum.transform.Find("Left").gameObject.SetActive(false);
					m_choiceNum.transform.Find("Right").Find("0").gameObject.SetActive(true);

					m_bottomNum = Instantiate(m_bandrNumPrefab);
					m_bottomNum.name = "BottomNum";
					// The label takes the button's name, which is its value.
					m_bottomNum.GetComponent<TextMesh>().text = sender.name;
					m_bottomNum.transform.position = m_choiceNum.transform.Find("Left").position;

					m_bottomNum.transform.SetParent(m_choiceNum.transform);

					// The same centring as before, now under the Right slot, and the marker
					// follows it.
					m_buttonParent.transform.position = new Vector3(m_choiceNum.transform.Find("Right").position.x - (m_numButtonList.Count - 1) * 0.5f * (m_numButton.GetComponent<Renderer>().bounds.size.x + 0.15f), 0.0f, 0.0f);
					m_point.transform.position = new Vector3(m_choiceNum.transform.Find("Right").position.x, m_point.transform.position.y, 0.0f);
				}
				else if (m_buttonIndex == 2)
				{
					// After the second pick the split runs without interruption until the tree
					// logic releases input.
					m_controlRodo = true;

					m_choiceNum.transform.Find("Right").gameObject.SetActive(false);

					m_rightNum = Instantiate(m_bandrNumPrefab);
					m_rightNum.name = "RightNum";
					m_rightNum.GetComponent<TextMesh>().text = sender.name;
					m_rightNum.transform.position = m_choiceNum.transform.Find("Right").position;

					m_rightNum.transform.SetParent(m_choiceNum.transform);

					// The buttons and marker are hidden at once and destroyed further down once
					// the grid is built.
					m_buttonParent.SetActive(false);
					m_point.SetActive(false);

					// The clone keeps its Red child but loses the sprite and borders, so it serves
					// only as a container for the grid cells.
					m_parent = Instantiate(m_choiceSquarePrefab);
					m_parent.name = "Parent";

					m_parent.GetComponent<SpriteRenderer>().enabled = false;
					Destroy(m_parent.transform.Find("Top").gameObject);
					Destroy(m_parent.transform.Find("Bottom").gameObject);
					Destroy(m_parent.transform.Find("Left").gameObject);
					Destroy(m_parent.transform.Find("Right").gameObject);

					// The bottom factor gives the number of columns and the right factor the
					// number of rows.
					int m_posX = int.Parse(m_bottomNum.GetComponent<TextMesh>().text);
					int m_posY = int.Parse(m_rightNum.GetComponent<TextMesh>().text);

					// The container sits where the first cell goes, 0.5 below the node, so
					// rotating it in BuildColorSquare pivots the grid about its top-left corner.
					m_parent.transform.position = new Vector3(m_tempNumber.transform.position.x, m_tempNumber.transform.position.y - 0.5f, 0.0f);

					// The grid has posX columns and posY rows. Outer edges get borders: Left for
					// column 0, Top for row 0, Right for the last column, Bottom for the last row.
					for (int i = 0; i < m_posX * m_posY; ++i)
					{
						m_choiceSquare = Instantiate(m_choiceSquarePrefab);
						m_choiceSquare.name = i.ToString();
						// Cells are filled column by column, starting 0.5 below the node and going
						// down. With 2 rows, cell 3 sits in column 1, row 1.
						m_choiceSquare.transform.position = new Vector3(m_tempNumber.transform.position.x + (i / m_posY) * m_squareWidth, m_tempNumber.transform.position.y - 0.5f - (i % m_posY) * m_squareWidth, 0.0f);
						m_choiceSquare.transform.SetParent(m_parent.transform);
						
						// The cell sprite is switched off, so once the cells are activated only
						// the outer border pieces enabled below are seen, drawing the rectangle's
						// outline.
						m_choiceSquare.GetComponent<SpriteRenderer>().enabled = false;
						m_choiceSquare.SetActive(false);
						
						m_squareList.Add(m_choiceSquare);

						if (i / m_posY == 0)
						{
							m_choiceSquare.transform.Find("Left").gameObject.SetActive(true);
						}
						
						if (i % m_posY == 0)
						{
							m_choiceSquare.transform.Find("Top").gameObject.SetActive(true);
						}
						
						if (i / m_posY == m_posX - 1)
						{
							m_choiceSquare.transform.Find("Right").gameObject.SetActive(true);
						}
						
						if (i % m_posY == m_posY - 1)
						{
							m_choiceSquare.transform.Find("Bottom").gameObject.SetActive(true);
						}
					}

					// The labels start sliding to the rectangle's edges now; the cells appear when
					// that move ends.
					StartCoroutine(MoveNumToPos(m_posX, m_posY));

					// The labels move under the container so they rotate with it in
					// BuildColorSquare.
					m_bottomNum.transform.SetParent(m_parent.transform);
					m_rightNum.transform.SetParent(m_parent.transform);

					// The choice buttons are gone after both picks. Counters and lists reset so
					// the next composite starts from the first slot.
					Destroy(m_buttonParent);
					Destroy(m_point);
					m_buttonIndex = 0;
					m_numButtonList.Clear();
				}
			}
		}
	}

	/// <summary>
	/// m_currentTest is not advanced, so NewTest rebuilds the same number.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Clears the scene objects and every list and flag of the current tree, then rebuilds the
	/// starting number for m_currentTest.
	/// </summary>
	protected override void NewTest() {
		//prepare the new numbers
        Destroy(m_parent);
        Destroy(m_expression);
        Destroy(m_yellowParent);
        Destroy(m_line);
        Destroy(m_number);
        Destroy(m_parentNumber);
        Destroy(m_buttonParent);
        Destroy(m_choiceNum);
        Destroy(m_point);

        // All tree bookkeeping is per test; a list left filled would place old nodes into the next
        // tree or expression.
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

		// BuildSectionUI shows m_randomNum[m_currentTest], so after a correct test has advanced
		// the index the next number appears, and after redo the same one comes back.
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

        // The Red child on the shared prefab may have been left on by BuildColorSquare, so it is
        // switched off before the next grid is cloned.
        m_choiceSquarePrefab.transform.Find("Red").gameObject.SetActive(false);

        m_bool = false;
        m_bool1 = false;
        m_bool2 = false;
        m_bool3 = false;
        m_bool5 = false;


		// Back to the first row, so the next split is again handled as a root or first-row split.
		m_col = 0;
	}

    /// <summary>
    /// Passes straight to the base implementation.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// A correct answer advances the round and reports progress as tests done over seven; after
    /// test 3, that is 3/7 ≈ 0.43.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;   
            // Float division gives a fraction of the round completed; after the seventh correct
            // test it reaches 1.
            float progress = (float)m_currentTest / (float)m_maxTest;
        
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);           
        }
        else
        {
            // A wrong answer does not advance m_currentTest.
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second and then hands over to the base class's OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        base.OnTestFinished();
    }

    /// <summary>
    /// Slides the two chosen factors to the rectangle's edges: the bottom one is centred under the
    /// columns and the right one beside the rows. Once the 0.5 s move ends, it shows the grid and
    /// builds the coloured squares.
    /// </summary>
    private IEnumerator MoveNumToPos(int m_posX, int m_posY)
    {
        // The node's background and the slot display's Middle piece are hidden, so only the number
        // and the moving labels remain.
        m_tempNumber.GetComponent<SpriteRenderer>().enabled = false;
        m_choiceNum.transform.Find("Middle").gameObject.SetActive(false);

        // Centre example: with 3 columns of width 0.6, the bottom label goes to 0.9 right of the
        // number.
        iTween.MoveTo(m_bottomNum, iTween.Hash("x", m_tempNumber.transform.position.x + m_posX * m_squareWidth * 0.5f, "y", m_tempNumber.transform.position.y - 0.5f - m_posY * m_squareWidth - 0.3f, "time", 0.5f, "EaseType", "linear"));
        // The right label goes 0.3 beyond the last column, halfway down the rows. With 4 rows of
        // width 0.6 that is 1.2 below the grid's top edge.
        iTween.MoveTo(m_rightNum, iTween.Hash("x", m_tempNumber.transform.position.x + m_posX * m_squareWidth + 0.3f, "y", m_tempNumber.transform.position.y - 0.5f - m_posY * m_squareWidth * 0.5f, "time", 0.5f, "EaseType", "linear"));

        // Matches the 0.5 s tweens, so the outline appears just as the labels arrive.
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < m_squareList.Count; ++i)
        { 
            m_squareList[i].SetActive(true);
        }

        StartCoroutine(BuildColorSquare(m_posX, m_posY));
    }

    /// <summary>
    /// The root was correctly called prime. Two black copies of the number fly out to form "n = n ×
    /// 1": one to x -2 and one to x 0, with "=" at -1, "×" at 1 and "1" at 2.
    /// </summary>
    private IEnumerator ParentIsPrime()
    {
        // A fresh container for the expression; NewTest destroys it with the rest.
        m_expression = new GameObject("Expression");

        for (int i = 0; i < 2; ++i)
        {
            // Each copy starts at the number's centre, drawn black at 1.25 scale, with sorting
            // order 4 so it shows above the tree.
            GameObject m_tempObject = Instantiate(m_number.transform.Find("Num").gameObject);
            m_tempObject.GetComponent<TextMesh>().color = Color.black;
            m_tempObject.transform.SetParent(m_number.transform);
            m_tempObject.transform.localPosition = Vector3.zero;
            m_tempObject.transform.localScale = new Vector3(1.25f, 1.25f, 1.0f);
            m_tempObject.GetComponent<SetSortingOrder>().sortingOrder = 4;

            m_tempList.Add(m_tempObject);
        }

        m_multSign = Instantiate(m_multSignPrefab);
        m_multSign.name = "Mult";
        // The signs sit at fixed world x positions 2 below the number, so the layout assumes the
        // number is shown near x 0.
        m_multSign.transform.position = new Vector3(1.0f, m_number.transform.position.y - 2.0f, 0.0f);
        m_multSign.transform.SetParent(m_expression.transform);

        m_equalSign = Instantiate(m_equalSignPrefab);
        m_equalSign.name = "Equal";
        m_equalSign.transform.position = new Vector3(-1.0f, m_number.transform.position.y - 2.0f, 0.0f);
        m_equalSign.transform.SetParent(m_expression.transform);

        GameObject m_tempObject1 = Instantiate(m_number.transform.Find("Num").gameObject);
        m_tempObject1.name = 1.ToString();
        m_tempObject1.GetComponent<TextMesh>().text = 1.ToString();
        m_tempObject1.transform.position = new Vector3(2.0f, m_number.transform.position.y - 2.0f, 0.0f);
        m_tempObject1.transform.SetParent(m_expression.transform);
        // The 1 keeps a scale of 1, unlike the copies of the number, which are scaled to 1.25.
        m_tempObject1.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        for (int i = 0; i < 2; ++i)
        {
            // Copy 0 goes to x -2 and copy 1 to x 0, between the "=" at -1 and the "×" at 1.
            iTween.MoveTo(m_tempList[i], iTween.Hash("x", -2 + i * 2, "y", m_number.transform.position.y - 2.0f, "time", 0.8f, "EaseType", "linear"));
        }

        // Slightly longer than the 0.8 s move so the expression is in place before Finish.
        yield return new WaitForSeconds(0.85f);

        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// Called after a correct prime on a tree node. When it was the last node of the row, it
    /// promotes the collected children to the next row. The expression is shown once no composite
    /// is left and the primes are all marked; otherwise the next node of the row is shown.
    /// </summary>
    private IEnumerator PrimeMoveBack()
    {
        // m_primeIndex - 1 equal to the row size means every node in the row has been judged.
        if (m_primeIndex - 1 == m_childList.Count)
        {
            // tempBool means an earlier node of this row was composite and produced factors, so
            // the row is promoted here; otherwise m_childList stays as it is.
            if (tempBool)
            {
                tempBool = false;

                m_bool2 = false;

                // Middle nodes of the row, skipping the first and last, are tested, and any
                // composite one clears m_bool5.
                for (int i = 1; i < m_childList.Count - 1; ++i)
                {
                    for (int j = 2; j < int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text); ++j)
                    {
                        if (int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text) != 2 && int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text) % j == 0)
                        {
                            m_bool5 = false;
                            break;
                        }
                    }
                }

                // When m_bool3 or m_bool5 is set the spread step is skipped, and the row is
                // promoted without moving any lines.
                if (m_bool3 || m_bool5)
                {

                }
                else
                {
                    if (m_bool == false)
                    {
                        // m_tempNumber still points to the last node that was split, not to the
                        // node just judged prime. Its two siblings under the same parent move 1
                        // unit toward each other, and their lines return to length 2 at -45 and
                        // -135 degrees.
                        iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x + 1.0f, "time", 0.5f, "EaseType", "linear"));
                        iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x - 1.0f, "time", 0.5f, "EaseType", "linear"));

                        iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 2.0f, "time", 0.5f, "EaseType", "linear"));
                        iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 2.0f, "time", 0.5f, "EaseType", "linear"));

                        iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -45.0f, "time", 0.5f, "EaseType", "linear"));
                        iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -135.0f, "time", 0.5f, "EaseType", "linear"));

                        // When m_bool1 is set, after 0.5 s the root's own pair is also drawn in by
                        // 1 unit, with lines of length 3 at -20 and -160.
                        if (m_bool1)
                        {
                            yield return new WaitForSeconds(0.5f);
                            m_bool1 = false;

                            iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x + 1.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x - 1.0f, "time", 0.5f, "EaseType", "linear"));

                            iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 3.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 3.0f, "time", 0.5f, "EaseType", "linear"));

                            iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
                            iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
                        }
                    } 
                    else
                    {
                        // m_bool means an earlier step widened the root pair in a way that must be
                        // undone, so the pair moves 0.55 back toward each other, with lines of
                        // length 4 at -20 and -160.
                        m_bool = false;

                        iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x + 0.55f, "time", 0.5f, "EaseType", "linear"));
                        iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x - 0.55f, "time", 0.5f, "EaseType", "linear"));

                        iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));
                        iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));

                        iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
                        iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
                    }

                    yield return new WaitForSeconds(0.55f);
                }

                // The promoted row starts again at its first node.
                m_primeIndex = 1;
                m_index = 1;

                // Busy flags are cleared before the first node of the new row is revealed.
                m_duringAnimation = false;

                m_controlRodo = false;

                // The collected next-row factors become the current row, and the collector is
                // emptied for the row after.
                m_childList.Clear();
                for (int i = 0; i < m_childtempList.Count; ++i)
                {
                    m_childList.Add(m_childtempList[i]);
                }
                
                m_childtempList.Clear();

                // An empty promoted row shows nothing, and the checks below then treat the tree as
                // resolved.
                if (m_childList.Count > 0)
                {
                    m_childList[m_primeIndex - 1].GetComponent<SpriteRenderer>().enabled = true;
                    m_childList[m_primeIndex - 1].transform.Find("Prime").gameObject.SetActive(true);
                    m_childList[m_primeIndex - 1].transform.Find("Composite").gameObject.SetActive(true);
                    m_childList[m_primeIndex - 1].GetComponent<SpriteRenderer>().enabled = true;
                }
            }

            // m_lastBool is raised when any node in the current row has a divisor, and m_lastBool1
            // when the PrimeBg count reaches all but one.
            bool m_lastBool = false;
            bool m_lastBool1 = false;
            for (int i = 0; i < m_childList.Count; ++i)
            {
                for (int j = 2; j < int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text); ++j)
                {
                    if (int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text) % j == 0)
                    {
                        m_lastBool = true;
                        break;
                    }
                }
                
                if (m_lastBool)
                {
                    break;
                }
            }

            // Counts nodes already marked with PrimeBg. The row counts as done when all but the
            // one just judged are marked.
            for (int i = 0, j = 0; i < m_childList.Count; ++i)
            {
                if (m_childList[i].transform.Find("PrimeBg").gameObject.activeSelf)
                {
                    ++j;
                }

                if (j == m_childList.Count - 1)
                {
                    m_lastBool1 = true;
                }
            }

            // The expression appears when the row holds no composite and all but one of its nodes
            // are marked prime, or when there is no row left.
            if (!m_lastBool && m_lastBool1)
            {
                StartCoroutine(ShowExpression());
            }
            else if (m_childList.Count == 0)
            {
                StartCoroutine(ShowExpression());
            }
            else
            {
                // Otherwise input is released and the learner judges the next node.
                m_controlRodo = false;
            }
        }
        else
        {
            // Not the last node: it adjusts the branch spread if needed, then reveals the next
            // node's buttons.
            if (m_bool4 == false)
            {
                // m_bool2 with m_col > 0 means the bottom sibling of an inner split was composite.
                // This pair is drawn in like the row-closing case, and then the root pair moves
                // 0.8 inward with lines of length 4 at -20 and -160.
                if (m_bool2 == true && m_col > 0)
                {
                    m_bool2 = false;
                    // m_bool3 makes the row-closing step skip its own spread, since it has been
                    // done here.
                    m_bool3 = true;

                    iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x + 1.0f, "time", 0.5f, "EaseType", "linear"));
                    iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x - 1.0f, "time", 0.5f, "EaseType", "linear"));

                    iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 2.0f, "time", 0.5f, "EaseType", "linear"));
                    iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 2.0f, "time", 0.5f, "EaseType", "linear"));

                    iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -45.0f, "time", 0.5f, "EaseType", "linear"));
                    iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -135.0f, "time", 0.5f, "EaseType", "linear"));

                    yield return new WaitForSeconds(0.5f);

                    iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x + 0.8f, "time", 0.5f, "EaseType", "linear"));
                    iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x - 0.8f, "time", 0.5f, "EaseType", "linear"));

                    iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));
                    iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));

                    iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
                    iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));

                    yield return new WaitForSeconds(0.55f);
                }
                else
                {
                    // No spread here; m_bool5 makes the row-closing step skip its spread unless a
                    // composite middle node clears the flag.
                    m_bool5 = true;
                }
            }
            else
            {
                // m_bool4 is used once: the root pair moves 0.55 inward, with lines of length 4 at
                // -20 and -160.
                m_bool4 = false;

                iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x + 0.55f, "time", 0.5f, "EaseType", "linear"));
                iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x - 0.55f, "time", 0.5f, "EaseType", "linear"));

                iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));
                iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));

                iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
                iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));

                yield return new WaitForSeconds(0.55f);
            }

            // Reveals the next node of the row with its sprite and both buttons.
            m_childList[m_primeIndex - 1].GetComponent<SpriteRenderer>().enabled = true;
            m_childList[m_primeIndex - 1].transform.Find("Prime").gameObject.SetActive(true);
            m_childList[m_primeIndex - 1].transform.Find("Composite").gameObject.SetActive(true);
            m_childList[m_primeIndex - 1].GetComponent<SpriteRenderer>().enabled = true;

            m_controlRodo = false;
        }
    }

    /// <summary>
    /// Builds "n = p1 × p2 × …": the whole number goes just left of the "=" at x 1, the primes at
    /// 2, 4, 6, … and the "×" signs at 3, 5, …. The group is then shifted left by the prime count
    /// to centre it.
    /// </summary>
    private IEnumerator ShowExpression()
    {
        m_expression = new GameObject("Expression");

        // Each prime copy starts at its node's position in the tree, so the expression visibly
        // gathers from the branches.
        for (int i = 0; i < m_primeList.Count; ++i)
        {
            GameObject m_tempObject = Instantiate(m_number.transform.Find("Num").gameObject);
            m_tempObject.transform.localScale = new Vector3(1.25f, 1.25f, 1.0f);
            m_tempObject.GetComponent<TextMesh>().color = Color.black;
            m_tempObject.transform.position = m_primeList[i].transform.position;
            m_tempObject.GetComponent<TextMesh>().text = m_primeList[i].transform.Find("Num").GetComponent<TextMesh>().text;
            m_tempObject.GetComponent<SetSortingOrder>().sortingOrder = 4;
            m_tempList.Add(m_tempObject);
        }

        if (m_primeList.Count > 1)
        {
            for (int i = 0; i < m_primeList.Count - 1; ++i)
            {
                m_multSign = Instantiate(m_multSignPrefab);
                m_multSign.name = "Mult";
                // The "×" signs sit 3 below the last split node, at x 3, 5, … before the group is
                // shifted.
                m_multSign.transform.position = new Vector3(3 + 2 * i, m_tempNumber.transform.position.y - 3.0f, 0.0f);
                m_multSign.transform.SetParent(m_expression.transform);
            }
        }

        m_equalSign = Instantiate(m_equalSignPrefab);
        m_equalSign.name = "Equal";
        m_equalSign.transform.position = new Vector3(1.0f, m_tempNumber.transform.position.y - 3.0f, 0.0f);
        m_equalSign.transform.SetParent(m_expression.transform);

        GameObject m_tempObject1 = Instantiate(m_number.transform.Find("Num").gameObject);
        m_tempObject1.name = "Sum";
        m_tempObject1.transform.localScale = new Vector3(1.25f, 1.25f, 1.0f);
        // m_number may by now point to a tree node, so the root value is found by name under
        // m_parentNumber. m_number's Num child serves only as a template whose text is
        // overwritten.
        m_tempObject1.GetComponent<TextMesh>().text = m_parentNumber.transform.Find("NumberParent").Find("Num").GetComponent<TextMesh>().text;
        m_tempObject1.transform.position = m_parentNumber.transform.Find("NumberParent").position;
        m_tempList.Add(m_tempObject1);

        // Example with three primes: shift -3, so "=" ends at -2 and the primes at -1, 1, 3.
        m_expression.transform.position = new Vector3(- (2 * m_primeList.Count) * 0.5f, m_expression.transform.position.y, 0.0f);

        for (int i = 0; i < m_tempList.Count; ++i)
        {
            m_tempList[i].transform.SetParent(m_expression.transform);
        }

        // The last entry of m_tempList is the whole number, which goes one unit left of "=".
        iTween.MoveTo(m_tempList[m_tempList.Count - 1], iTween.Hash("x", m_equalSign.transform.position.x - 1.0f, "y", m_equalSign.transform.position.y, "time", 0.8f, "EaseType", "linear"));

        for (int i = 0; i < m_tempList.Count - 1; ++i)
        {
            // Primes go to "=" + 1 + 2i, between the "×" signs at "=" + 2 + 2i. With three primes
            // and "=" at -2, they land at -1, 1 and 3.
            iTween.MoveTo(m_tempList[i], iTween.Hash("x", m_equalSign.transform.position.x + 1.0f + 2 * i, "y", m_equalSign.transform.position.y, "time", 0.8f, "EaseType", "linear"));
        }

        // Waits just past the 0.8 s move before reporting success.
        yield return new WaitForSeconds(0.85f);

        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// A wrong prime call: the number flashes red five times at 0.3 s, falls to the floor, and the
    /// test fails with the beacon on it.
    /// </summary>
    private IEnumerator CompositeNotPrime(GameObject m_sender)
    {
        for (int i = 0; i < 5; ++i)
        {
            // Even steps are red and odd steps black, so with five steps the number is red at 0,
            // 0.6 and 1.2 s and ends red.
            if (i % 2 == 0)
            {
                m_sender.transform.parent.Find("Num").GetComponent<TextMesh>().color = Color.red;
            }
            else
            {
                m_sender.transform.parent.Find("Num").GetComponent<TextMesh>().color = Color.black;
            }

            yield return new WaitForSeconds(0.3f);
        }

        // After 1.5 s of flashing, the label falls to the floor at y -5.5.
        iTween.MoveTo(m_sender.transform.parent.Find("Num").gameObject, iTween.Hash("y", -5.5f, "time", 0.8f, "EaseType", "linear"));

        yield return new WaitForSeconds(0.8f);

        m_currentTestIsCorrect = false;
		// The beacon is placed 0.5 to the right of the fallen label before Finish reports the
		// failure.
		p_beaconMiddle.transform.position = new Vector3(m_sender.transform.parent.Find("Num").position.x + 0.5f, 0.0f, 0.0f);
        Finish();
    }
    
    /// <summary>
    /// Checks the chosen split. It lays one red square per unit of the number over the posX × posY
    /// grid, column by column. Too few or too many squares fails the test; an exact fit draws the
    /// branch lines and turns the two factors into new tree nodes.
    /// </summary>
    private IEnumerator BuildColorSquare(int m_posX, int m_posY)
    {
        // The grid size is stored in fields for the drop arithmetic in the failure branches.
        m_squareX = m_posX;
        m_squareY = m_posY;

        // A blue copy of the number, drawn at sorting order 3, moves to the rectangle's centre.
        // With 3 columns and 4 rows of 0.6 it goes 0.9 right and 0.5 + 1.2 down from the node.
        GameObject m_tempObject = Instantiate(m_tempNumber.transform.Find("Num").gameObject);
        m_tempObject.GetComponent<TextMesh>().color = Color.blue;
        m_tempObject.transform.SetParent(m_tempNumber.transform);
        m_tempObject.transform.localPosition = Vector3.zero;
        m_tempObject.transform.localScale = new Vector3(1.25f, 1.25f, 1.0f);
        m_tempObject.GetComponent<SetSortingOrder>().sortingOrder = 3;

        iTween.MoveTo(m_tempObject, iTween.Hash("x", m_tempNumber.transform.position.x + m_posX * m_squareWidth * 0.5f, "y", m_tempNumber.transform.position.y - 0.5f - m_posY * m_squareWidth * 0.5f, "time", 0.5f, "EaseType", "linear"));

        // Waits just past the 0.5 s move before the red squares replace the copy.
        yield return new WaitForSeconds(0.55f);

        // Container for the red squares; ChangeBottomAndRightToNumber and the row branches destroy
        // it after a correct split.
        m_yellowParent = new GameObject("YellowParent");

        // The number being split, read back from its label. Its square count is compared with the
        // grid size posX × posY.
        int temp = int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text);

        // The Red child is switched on in the prefab before it is cloned, so every copy starts
        // visible. NewTest and each Composite choice switch it off again.
        m_choiceSquarePrefab.transform.Find("Red").gameObject.SetActive(true);
        // The blue copy is removed once the red squares are about to appear.
        Destroy(m_tempObject);

        // Same size bands as the grid squares (50 and up, 30 and up, smaller), so red squares line
        // up with the grid cells.
        if (int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text) >= 50)
        {
            m_choiceSquarePrefab.transform.Find("Red").localScale = new Vector3(0.4f, 0.4f, 1.0f);
        }
        else if (int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text) >= 30)
        {
            m_choiceSquarePrefab.transform.Find("Red").localScale = new Vector3(0.6f, 0.6f, 1.0f);
        }
        else
        {
            m_choiceSquarePrefab.transform.Find("Red").localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        // temp squares are laid out in the same order as the grid cells, so an exact fit covers
        // every cell once.
        for (int i = 0; i < temp; ++i)
        {
            m_yellowSquare = Instantiate(m_choiceSquarePrefab.transform.Find("Red").gameObject);
            m_yellowSquare.name = i.ToString();
            // Same layout as the grid: i / posY is the column and i % posY the row. Example with
            // posY 4: square 5 sits in column 1, row 1.
            m_yellowSquare.transform.position = new Vector3(m_tempNumber.transform.position.x + (i / m_posY) * m_squareWidth, m_tempNumber.transform.position.y - 0.5f - (i % m_posY) * m_squareWidth, 0.0f);
            m_yellowSquare.transform.SetParent(m_yellowParent.transform);

            m_yellowSquareList.Add(m_yellowSquare);
        }

        // After the first row of splits, this flags whether the left branch's number is composite.
        // Those flags decide how far the upper branch lines are later spread.
        if (m_col > 0)
        {
            // The bottom sibling is found by name under the split node's parent, which after the
            // first row is the node that was split before.
            for (int i = 2; i < int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text); ++i)
            {
                if (int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text) != 2 && int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text) % i == 0)
                {
                    m_bool2 = true;
                    m_bool3 = true;
                    break;
                }
            }
        }

        // Fewer squares than cells: the number doesn't fill the rectangle, so the squares drop
        // toward the floor and the test fails.
        if (m_yellowSquareList.Count < m_squareList.Count)
        {
            // A short pause lets the red squares show over the grid before they fall.
            yield return new WaitForSeconds(0.3f);

            // A single partial column stacks from the floor up: the last square sits lowest at
            // -5.2.
            if (m_yellowSquareList.Count < m_squareY)
            {
                for (int i = 0; i < m_yellowSquareList.Count; ++i)
                {
                    // With 3 squares, square 0 lands at -5.2 + 2 widths and square 2 at -5.2, so
                    // the column rests on the floor in its original order.
                    iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.2f + (m_yellowSquareList.Count - 1 - i) * m_squareWidth, "time", 0.8f, "EaseType", "linear"));
                }
            }
            else
            {
                // Full columns keep their row order. The leftover squares of the last partial
                // column are lowered by the number of rows they lack.
                for (int i = 0; i < m_yellowSquareList.Count - m_yellowSquareList.Count % m_squareY; ++i)
                {
                    // Example with 7 squares and 3 rows: squares 0–5 fill two full columns, and
                    // their top row lands at -5.2 + 2 widths.
                    iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.2f + (m_squareY - 1 - i % m_squareY) * m_squareWidth, "time", 0.8f, "EaseType", "linear"));
                }

                for (int i = m_yellowSquareList.Count - m_yellowSquareList.Count % m_squareY; i < m_yellowSquareList.Count; ++i)
                {
                    // Continuing the example, square 6 is in row 0, so it is lowered by 3 - 1 = 2
                    // widths and lands on the floor at -5.2.
                    iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.2f + (m_squareY - 1 - i % m_squareY) * m_squareWidth - (m_squareY - m_yellowSquareList.Count % m_squareY) * m_squareWidth, "time", 0.8f, "EaseType", "linear"));
                }
            }

            yield return new WaitForSeconds(0.85f);

            m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(m_tempNumber.transform.position.x + 0.5f, 0.0f, 0.0f);
            Finish();
        }
        else if (m_yellowSquareList.Count > m_squareList.Count)
        {
            // On overflow only the squares beyond the grid fall; those that fit stay over their
            // cells.
            yield return new WaitForSeconds(0.3f);

            if (m_yellowSquareList.Count < m_squareY)
            {
                for (int i = m_squareList.Count; i < m_yellowSquareList.Count; ++i)
                {
                    iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.2f + (m_yellowSquareList.Count - 1 - i) * m_squareWidth, "time", 0.8f, "EaseType", "linear"));
                }
            }
            else
            {
                // Overflow squares in full columns drop with the same row-ordered offsets as in
                // the shortfall case.
                for (int i = m_squareList.Count; i < m_yellowSquareList.Count - m_yellowSquareList.Count % m_squareY; ++i)
                {
                    iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.2f + (m_squareY - 1 - i % m_squareY) * m_squareWidth, "time", 0.8f, "EaseType", "linear"));
                }
                // If the overflow is larger than the last partial column, that whole column is
                // overflow and falls from its first square. Otherwise the overflow starts inside
                // the partial column, at index squareList.Count. Example: 2 × 3 grid, 7 squares,
                // so square 6 alone falls, to -5.2.
                if (m_yellowSquareList.Count - m_squareList.Count > m_yellowSquareList.Count % m_squareY)
                {
                    for (int i = m_yellowSquareList.Count - m_yellowSquareList.Count % m_squareY; i < m_yellowSquareList.Count; ++i)
                    {
                        iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.2f + (m_squareY - 1 - i % m_squareY) * m_squareWidth - (m_squareY - m_yellowSquareList.Count % m_squareY) * m_squareWidth, "time", 0.8f, "EaseType", "linear"));
                    }
                }
                else
                {
                    for (int i = m_squareList.Count; i < m_yellowSquareList.Count; ++i)
                    {
                        iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.2f + (m_squareY - 1 - i % m_squareY) * m_squareWidth - (m_squareY - m_yellowSquareList.Count % m_squareY) * m_squareWidth, "time", 0.8f, "EaseType", "linear"));
                    }
                }
            }

            yield return new WaitForSeconds(0.85f);

            m_currentTestIsCorrect = false;
			// The first overflow square is the one just past the grid, at index squareList.Count.
			p_beaconMiddle.transform.position = new Vector3(m_yellowSquareList[m_squareList.Count].transform.position.x + 0.25f, 0.0f, 0.0f);
            Finish();
        }
        else
        {
            // An exact fit: two arms are drawn along the rectangle's top and left edges, starting
            // 0.5 below the node.
            m_line = Instantiate(m_linePrefab);
            m_line.name = "Line";

            float m_tempWidth = m_line.transform.Find("0").GetComponent<Renderer>().bounds.size.x;

            // Each arm's scale is set to the grid's length divided by the arm's measured width, so
            // arm 0 spans the columns and arm 1 the rows, at a thickness of 2.
            m_line.transform.Find("0").localScale = new Vector3(m_squareX * m_squareWidth / m_tempWidth, 2.0f, 1.0f);
            m_line.transform.Find("1").localScale = new Vector3(m_squareY * m_squareWidth / m_tempWidth , 2.0f, 1.0f);
            m_line.transform.position = new Vector3(m_tempNumber.transform.position.x, m_tempNumber.transform.position.y - 0.5f, 0.0f);

            // m_index 1 means the root was split, so its lines belong to the root container.
            // Deeper lines hang under the number being split.
            if (m_index == 1)
            {
                // At this point only the root split has m_index 1, so its lines hang under the
                // root container.
                m_line.transform.SetParent(m_parentNumber.transform);
            }
            else
            {
                m_line.transform.SetParent(m_tempNumber.transform);
            }

            // The red squares join the grid container so they rotate with it.
            for (int i = 0; i < m_yellowSquareList.Count; ++i)
            {
                m_yellowSquareList[i].transform.SetParent(m_parent.transform);
            }

            yield return new WaitForSeconds(0.6f);

            // Rotating the rectangle to -45 turns its two edges into the tree's branches. The
            // factor labels are rotated back to 0 so they stay upright.
            iTween.RotateTo(m_parent, iTween.Hash("z", -45, "time", 0.8f, "EaseType", "linear"));
            iTween.RotateTo(m_parent.transform.Find("BottomNum").gameObject, iTween.Hash("z", 0, "time", 0.8f, "EaseType", "linear"));
            iTween.RotateTo(m_parent.transform.Find("RightNum").gameObject, iTween.Hash("z", 0, "time", 0.8f, "EaseType", "linear"));
            iTween.RotateTo(m_line, iTween.Hash("z", -45, "time", 0.8f, "EaseType", "linear"));            
            
            yield return new WaitForSeconds(0.85f);

            // The fit was exact, so both lists have the same count and index i is valid in each.
            // The cells are destroyed while the squares fade out.
            for (int i = 0; i < m_yellowSquareList.Count; ++i)
            {
                Destroy(m_squareList[i]);
                iTween.ColorTo(m_yellowSquareList[i], iTween.Hash("a", 0.0f, "time", 0.8f, "EaseType", "linear"));
            }

            yield return new WaitForSeconds(0.85f);

            // The labels leave the rotated container for the unrotated m_yellowParent, and their
            // local angle is zeroed so they stand upright.
            m_bottomNum.transform.SetParent(m_yellowParent.transform);
            m_rightNum.transform.SetParent(m_yellowParent.transform);

            m_bottomNum.transform.localEulerAngles = Vector3.zero;
            m_rightNum.transform.localEulerAngles = Vector3.zero;

            // The arms shrink to scale 2 to become the two short branches under the node.
            iTween.ScaleTo(m_line.transform.Find("0").gameObject, iTween.Hash("x", 2.0f, "time", 0.5f, "EaseType", "linear"));
            iTween.ScaleTo(m_line.transform.Find("1").gameObject, iTween.Hash("x", 2.0f, "time", 0.5f, "EaseType", "linear"));

            // The factors settle 0.45 to each side of the node and 1.3 below it, at the ends of
            // the branches.
            iTween.MoveTo(m_bottomNum, iTween.Hash("x", m_tempNumber.transform.position.x - 0.45f, "y", m_tempNumber.transform.position.y - 1.3f, "time", 0.5f, "EaseType", "linear"));
            iTween.MoveTo(m_rightNum, iTween.Hash("x", m_tempNumber.transform.position.x + 0.45f, "y", m_tempNumber.transform.position.y - 1.3f, "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.55f);

            // Three cases follow: the root split, the last pending node of the current row, or a
            // node inside the row.
            if (m_index == 1)
            {
                ChangeBottomAndRightToNumber();
            }
            else if(m_index - 1 == m_childList.Count)
            {
                // Closing a row: if this node is composite its factors become the next row.
                // m_childtempList collects them until the row is promoted into m_childList below.
                ++m_col;

                // The node that closes the row is checked for a divisor; when it has one, its
                // factors become the first entries of the next row.
                int tempNum = int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text);

                for (int i = 2; i < tempNum; ++i)
                {
                    if (tempNum % i == 0)
                    {
                        tempBool1 = true; 
                    }
                }

                // The grid and red squares are destroyed, taking the labels in m_yellowParent with
                // them. Hidden factor nodes take the labels' positions and values and are parented
                // to the split node.
                if (tempBool1)
                {
                    Destroy(m_parent);
                    Destroy(m_yellowParent);
                    m_yellowSquareList.Clear();
                    m_squareList.Clear();

                    m_number = Instantiate(m_numberPrefab);
                    m_number.name = "BottomNum";
                    m_number.transform.position = m_bottomNum.transform.position;
                    m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_bottomNum.GetComponent<TextMesh>().text;
                    if(int.Parse(m_bottomNum.GetComponent<TextMesh>().text) < 10)
                    {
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
                    if (int.Parse(m_rightNum.GetComponent<TextMesh>().text) < 10)
                    {
                        m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
                    }
                    m_number.GetComponent<SpriteRenderer>().enabled = false;
                    m_number.transform.Find("Prime").gameObject.SetActive(false);
                    m_number.transform.Find("Composite").gameObject.SetActive(false);

                    m_number.transform.SetParent(m_tempNumber.transform);

                    m_childtempList.Add(m_number);
                }

                // A split node with a divisor clears m_bool3 and m_bool2.
                for (int i = 2; i < int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text); ++i)
                {
                    if (int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text) != 2 && int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text) % i == 0)
                    {
                        m_bool3 = false;
                        m_bool2 = false;
                        break;
                    }
                }                

                // Middle nodes of the previously promoted row are checked, and any composite one
                // clears m_bool5.
                for (int i = 1; i < m_childtempList1.Count - 1; ++i)
                {
                    for (int j = 2; j < int.Parse(m_childtempList1[i].transform.Find("Num").GetComponent<TextMesh>().text); ++j)
                    {
                        if (int.Parse(m_childtempList1[i].transform.Find("Num").GetComponent<TextMesh>().text) != 2 && int.Parse(m_childtempList1[i].transform.Find("Num").GetComponent<TextMesh>().text) % j == 0)
                        {
                            m_bool5 = false;
                            break;
                        }
                    }
                }

                // The branch spread is widened only when no unresolved composite flags remain.
                if (tempBool && m_bool3 == false && m_bool5 == false)
                {
                    tempBool = false;
                    m_bool3 = false;
                    if (m_bool == false)
                    {
                        iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x + 0.55f, "time", 0.5f, "EaseType", "linear"));
                        iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x - 0.55f, "time", 0.5f, "EaseType", "linear"));

                        iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 2.8f, "time", 0.5f, "EaseType", "linear"));
                        iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 2.8f, "time", 0.5f, "EaseType", "linear"));

                        iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -25.0f, "time", 0.5f, "EaseType", "linear"));
                        iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -155.0f, "time", 0.5f, "EaseType", "linear"));

                        // With m_bool1 the root pair follows after 0.5 s, moving 0.3 inward with
                        // lines of length 4 at -20 and -160.
                        if (m_bool1)
                        {
                            yield return new WaitForSeconds(0.5f);
                            m_bool1 = false;

                            iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x + 0.3f, "time", 0.5f, "EaseType", "linear"));
                            iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x - 0.3f, "time", 0.5f, "EaseType", "linear"));

                            iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));

                            iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
                            iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
                        }
                    }
                    else
                    {
                        // m_bool marks an earlier root widening to be undone: the root pair moves
                        // 0.55 inward, with lines of length 4 at -20 and -160.
                        m_bool = false;

                        iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x + 0.55f, "time", 0.5f, "EaseType", "linear"));
                        iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x - 0.55f, "time", 0.5f, "EaseType", "linear"));

                        iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));
                        iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));

                        iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
                        iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
                    }

                    yield return new WaitForSeconds(0.55f);
                }

                // The next row starts at its first node.
                m_index = 1;
                m_primeIndex = 1;

                m_duringAnimation = false;

                m_controlRodo = false;

                // The collected factors become the current row and are also copied to
                // m_childtempList1 for the next row-closing check.
                m_childList.Clear();
                m_childtempList1.Clear();
                for (int i = 0; i < m_childtempList.Count; ++i)
                {
                    m_childList.Add(m_childtempList[i]);
                    m_childtempList1.Add(m_childtempList[i]);
                }
                m_childtempList.Clear();

                // The first node of the new row is shown with its Prime/Composite buttons so the
                // learner carries on from the left.
                m_childList[m_index - 1].GetComponent<SpriteRenderer>().enabled = true;
                m_childList[m_index - 1].transform.Find("Prime").gameObject.SetActive(true);
                m_childList[m_index - 1].transform.Find("Composite").gameObject.SetActive(true);
                m_childList[m_index - 1].GetComponent<SpriteRenderer>().enabled = true;

                // Input is released once the new row's first node is visible.
                m_controlRodo = false;
            }
            else
            {
                // Inside a row: m_bool4 records that both sibling factors under the same parent
                // are composite, so they need extra room.
                if (m_col > 0)
                {
                    int tempNum1 = int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text);
                    int tempNum2 = int.Parse(m_tempNumber.transform.parent.Find("RightNum").Find("Num").GetComponent<TextMesh>().text);

                    bool m_temp1 = false;
                    bool m_temp2 = false;

                    for (int i = 2; i < tempNum1; ++i)
                    {
                        if (tempNum1 % i == 0 && tempNum1 != 2)
                        {
                            m_temp1 = true;
                            break;
                        }
                    }
                    for (int i = 2; i < tempNum2; ++i)
                    {
                        if (tempNum2 % i == 0 && tempNum2 != 2)
                        {
                            m_temp2 = true;
                            break;
                        }
                    }

                    if (m_temp1 && m_temp2 && tempBool)
                    {
                        m_bool4 = true;
                    }
                    else
                    {
                        m_bool4 = false;
                    }
                }

                // A divisor makes tempBool true, and it stays true until the row closes, so the
                // row-closing step knows this row produced children.
                int tempNum = int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text);

                for (int i = 2; i < tempNum; ++i)
                {
                    if (tempNum % i == 0)
                    {
                        tempBool = true;
                    }
                }
                

                // The node was split correctly, so input is freed and its factors are created as
                // hidden nodes for the next row.
                if (tempBool)
                {
                    m_duringAnimation = false;

                    m_controlRodo = false;

                    // The grid and red squares go, taking the labels in m_yellowParent with them;
                    // the new nodes keep the labels' positions.
                    Destroy(m_parent);
                    Destroy(m_yellowParent);
                    m_yellowSquareList.Clear();
                    m_squareList.Clear();

                    m_number = Instantiate(m_numberPrefab);
                    m_number.name = "BottomNum";
                    m_number.transform.position = m_bottomNum.transform.position;
                    m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_bottomNum.GetComponent<TextMesh>().text;
                    if (int.Parse(m_bottomNum.GetComponent<TextMesh>().text) < 10)
                    {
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
                    if (int.Parse(m_rightNum.GetComponent<TextMesh>().text) < 10)
                    {
                        m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
                    }
                    m_number.GetComponent<SpriteRenderer>().enabled = false;
                    m_number.transform.Find("Prime").gameObject.SetActive(false);
                    m_number.transform.Find("Composite").gameObject.SetActive(false);

                    m_number.transform.SetParent(m_tempNumber.transform);

                    m_childtempList.Add(m_number);

                    // Without m_bool4 the branches are widened so the new factors have room; with
                    // it, a tighter layout is used.
                    if (m_bool4 == false)
                    {
                        // An earlier widening of the root pair is undone first: 0.55 inward with
                        // lines of length 4. After the move, m_bool1 is raised if the first node's
                        // parent has a divisor.
                        if (m_bool == true)
                        {
                            m_bool = false;

                            iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x + 0.55f, "time", 0.5f, "EaseType", "linear"));
                            iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x - 0.55f, "time", 0.5f, "EaseType", "linear"));

                            iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));

                            iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
                            iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));

                            yield return new WaitForSeconds(0.55f);

                            for (int i = 2; i < int.Parse(m_childList[0].transform.parent.Find("Num").GetComponent<TextMesh>().text); ++i)
                            {
                                if (int.Parse(m_childList[0].transform.parent.Find("Num").GetComponent<TextMesh>().text) % i == 0)
                                {
                                    m_bool1 = true;
                                }
                            }
                        }

                        // The node split here shares a parent with the next node to be revealed,
                        // so the widening applies to that shared parent.
                        if (m_tempNumber.transform.parent == m_childList[m_index - 1].transform.parent)
                        {
                            // When m_bool1 is set, or a composite bottom sibling was seen after
                            // the first row, the root pair widens first: 1 unit outward, with
                            // lines of length 5 at -10 and -170.
                            if (m_bool1 || (m_bool2 == true && m_col > 0))
                            {
                                if (m_bool1)
                                {
                                    m_bool2 = false;
                                    m_bool3 = false;
                                }
                                if (m_bool2 == true && m_col > 0)
                                {
                                    m_bool1 = true;
                                    m_bool3 = false;
                                }

                                iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x - 1.0f, "time", 0.5f, "EaseType", "linear"));
                                iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x + 1.0f, "time", 0.5f, "EaseType", "linear"));

                                iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 5.0f, "time", 0.5f, "EaseType", "linear"));
                                iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 5.0f, "time", 0.5f, "EaseType", "linear"));

                                iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -10, "time", 0.5f, "EaseType", "linear"));
                                iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -170, "time", 0.5f, "EaseType", "linear"));

                                yield return new WaitForSeconds(0.55f);
                            }
                            

                            // This node's parent pair widens 1 unit outward, with lines of length
                            // 4 at -20 and -160.
                            iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x - 1.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x + 1.0f, "time", 0.5f, "EaseType", "linear"));

                            iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));

                            iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
                            iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
                            
                        }
                        else
                        {
                            // The next node belongs to another parent, so only the root pair is
                            // widened. m_bool records this so a later step can draw it back in by
                            // 0.55.
                            m_bool = true;

                            iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x - 1.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x + 1.0f, "time", 0.5f, "EaseType", "linear"));

                            iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 5.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 5.0f, "time", 0.5f, "EaseType", "linear"));

                            iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -10, "time", 0.5f, "EaseType", "linear"));
                            iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -170, "time", 0.5f, "EaseType", "linear"));
                        }
                        yield return new WaitForSeconds(0.55f);
                    }
                    else
                    {
                        // Both siblings are composite: their pair moves 0.55 inward, with lines of
                        // length 3 at -30 and -150.
                        m_bool4 = true;

                        iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x + 0.55f, "time", 0.5f, "EaseType", "linear"));
                        iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x - 0.55f, "time", 0.5f, "EaseType", "linear"));

                        iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 3.0f, "time", 0.5f, "EaseType", "linear"));
                        iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 3.0f, "time", 0.5f, "EaseType", "linear"));

                        iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -30, "time", 0.5f, "EaseType", "linear"));
                        iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -150, "time", 0.5f, "EaseType", "linear"));

                        yield return new WaitForSeconds(0.55f);
                    }


                    // Reveals the next node of the row with its sprite and buttons.
                    m_childList[m_index - 1].GetComponent<SpriteRenderer>().enabled = true;
                    m_childList[m_index - 1].transform.Find("Prime").gameObject.SetActive(true);
                    m_childList[m_index - 1].transform.Find("Composite").gameObject.SetActive(true);
                    m_childList[m_index - 1].GetComponent<SpriteRenderer>().enabled = true;

                    m_controlRodo = false;
                }
                else
                {
                    // A prime node here has no children and is kept as a leaf for the final
                    // product.
                    m_primeList.Add(m_tempNumber);
                }
            }
        }   
    }
    
    /// <summary>
    /// Turns the root's two factors into tappable nodes under the root container. Only the bottom
    /// factor is shown with its buttons right away; the right one stays hidden until the left is
    /// resolved.
    /// </summary>
    private void ChangeBottomAndRightToNumber()
    {
        // Only runs after the root's exact fit. The root's background is hidden so its two
        // children become the focus.
        m_duringAnimation = false;
        m_tempNumber.GetComponent<SpriteRenderer>().enabled = false;


        
        // Destroying m_yellowParent also removes the two factor labels parented to it; the new
        // nodes below take over their positions and values.
        Destroy(m_parent);
        Destroy(m_yellowParent);
        m_yellowSquareList.Clear();
        m_squareList.Clear();

        // The bottom node keeps the prefab's sprite and Prime and Composite buttons, so it can be
        // judged at once.
        m_number = Instantiate(m_numberPrefab);
        m_number.name = "BottomNum";
        m_number.transform.position = m_bottomNum.transform.position;
        m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_bottomNum.GetComponent<TextMesh>().text;
        if (int.Parse(m_bottomNum.GetComponent<TextMesh>().text) < 10)
        {
            m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
        }
        // Both nodes hang under the root container, which NewTest destroys as a whole.
        m_number.transform.SetParent(m_parentNumber.transform);

        // The bottom factor is added first and the right factor second, so the row runs left to
        // right and m_childList[m_index - 1] later reveals the right node.
        m_childList.Add(m_number);



        m_number = Instantiate(m_numberPrefab);
        m_number.name = "RightNum";
        m_number.transform.position = m_rightNum.transform.position;
        m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_rightNum.GetComponent<TextMesh>().text;
        if (int.Parse(m_rightNum.GetComponent<TextMesh>().text) < 10)
        {
            m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
        }
        // The right node is hidden, with both buttons off, until PrimeMoveBack or BuildColorSquare
        // reveals it.
        m_number.GetComponent<SpriteRenderer>().enabled = false;
        m_number.transform.Find("Prime").gameObject.SetActive(false);
        m_number.transform.Find("Composite").gameObject.SetActive(false);

        m_number.transform.SetParent(m_parentNumber.transform);

        m_childList.Add(m_number);

        // Input is released so the learner can judge the bottom factor.
        m_controlRodo = false;
    }
}
