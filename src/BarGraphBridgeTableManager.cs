/*
 * Runs a bar-graph exercise. Each test shows animal counts, and the player builds one bar per
 * column by picking a cell in a 20-cell grid; squares numbering four times each count are then
 * dropped into the bar and compared with the pick. Start loads the prefabs, sets their fonts,
 * draws random counts for all seven tests and builds the first scene. MouseActions turns hovers,
 * clicks or tablet confirms into bordered selections column by column, and ChangeCollider hands
 * input to the next column. After the last column, AnimalAnimation0, 1 and 2 check the columns in
 * turn; each starts the next only on an exact match, and Finish reports success or failure.
 * Whether a test has two columns or three is re-derived everywhere from m_currentLevel and the
 * parity of m_randomNum for the current test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Derives from SectionManager, which supplies the p_ members used here (asset bundle, player,
/// buttons, beacon, blocked flag) and the status-bar and player update calls.
/// </summary>
public class BarGraphBridgeTableManager : SectionManager
{	
	//Self
	private GameObject m_coordinateAxis;
	/// <summary>
	/// Root of the clickable columns Animal0, Animal1 and, in three-column tests, Animal2, each
	/// with 20 cells named 0 to 19 plus a Cursor child.
	/// </summary>
	private GameObject m_choiceSquare;
	/// <summary>
	/// Holds either an AnimalAndNum or an ElephantAndNum instance, so which NumN children exist
	/// depends on the mode of the current test.
	/// </summary>
	private GameObject m_animalAndNum;
    /// <summary>
    /// Last square instantiated by an animation; its renderer height sets the spacing of the
    /// spawned and dropped stacks.
    /// </summary>
    private GameObject m_square;
	
	//Data
	private Sprite m_BGPrefab;
	/// <summary>
	/// Prefabs filled by LoadAssetBundle; m_choiceSquarePrefab0 and m_elephantAndNumPrefab serve
	/// three-column tests, while m_choiceSquarePrefab and m_animalAndNumPrefab serve two-column
	/// tests.
	/// </summary>
	private GameObject m_coordinateAxisPrefab;
	private GameObject m_choiceSquarePrefab;
	private GameObject m_animalAndNumPrefab;
	private GameObject m_squarePrefab;
    private GameObject m_choiceSquarePrefab0;
    private GameObject m_elephantAndNumPrefab;

	/// <summary>
	/// Cell objects of columns Animal0 to Animal2, with the list index matching the cell name;
	/// m_animalList2 stays empty in two-column tests.
	/// </summary>
	private List<GameObject> m_animalList0 = new List<GameObject>();
	private List<GameObject> m_animalList1 = new List<GameObject>();
	private List<GameObject> m_animalList2 = new List<GameObject>();
	/// <summary>
	/// Border children the player committed, cells 0 through the picked index, so Count equals
	/// picked index plus one.
	/// </summary>
	private List<GameObject> m_squareList0 = new List<GameObject>();
	private List<GameObject> m_squareList1 = new List<GameObject>();
	private List<GameObject> m_squareList2 = new List<GameObject>();
	/// <summary>
	/// Squares spawned by the animations, one per unit of count times four, which are compared by
	/// count with the matching m_squareList.
	/// </summary>
	private List<GameObject> m_pinkSquareList0 = new List<GameObject>();
	private List<GameObject> m_pinkSquareList1 = new List<GameObject>();
	private List<GameObject> m_pinkSquareList2 = new List<GameObject>();	

	/// <summary>
	/// Index into the per-test arrays. Only Finish advances it, and only on success, so a redo
	/// rebuilds from the same test's numbers.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Number of tests; it sizes every per-test array and is the divisor of the progress fraction
	/// in Finish.
	/// </summary>
	private int m_maxTest = 7;
    /// <summary>
    /// While true, MouseActions returns before doing anything, including the base class handling.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// For two-column tests, m_elephantNum and m_dogNum hold the counts; for three-column tests,
    /// m_elephantNumList holds three distinct counts. Only the set matching a test's mode is filled
    /// for that index.
    /// </summary>
    private int[] m_elephantNum;
    private int[] m_dogNum;
    private List<int>[] m_elephantNumList;

    /// <summary>
    /// Number of columns committed in the current test; ChangeCollider reads 1 or 2 to know which
    /// column to unlock.
    /// </summary>
    private int m_clickIndex;
    /// <summary>
    /// Set together with m_duringAnimation on each commit. While set, the return, info and gold
    /// buttons and redo are ignored.
    /// </summary>
    private bool m_controlRodo;

    /// <summary>
    /// Tablet only: the cell tapped last, kept highlighted until the confirm button commits it.
    /// </summary>
    private GameObject m_iosClick;
    /// <summary>
    /// Per-test draw in 0 to 9; on level 2, even values give a two-column test and odd values a
    /// three-column test.
    /// </summary>
    private int[] m_randomNum;

	/// <summary>
	/// Order matters here: LoadFont edits prefabs that LoadAssetBundle loads, and BuildSectionUI
	/// reads m_randomNum and the counts at m_currentTest, so InitGameVariables and the reset to 0
	/// must come first.
	/// </summary>
	void Start () 
	{
		BuildCommonUI();
		LoadAssetBundle();
        LoadFont();
		InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	//Update is called once per frame
	void Update () 
	{	
	}
	
	/// <summary>
	/// Child lookups elsewhere go by name on these prefabs, so every asset name and child name used
	/// later must exist in the bundle or the Find chains return null.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section1");
		m_coordinateAxisPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_CoordinateAxis");
        m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ChoiceSquare");
        m_animalAndNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_AnimalAndNum");
        m_squarePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Square");
        m_choiceSquarePrefab0 = p_assetBundle.LoadAsset<GameObject>("Section2_ChoiceSquare0");
        m_elephantAndNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ElephantAndNum");
	}

    /// <summary>
    /// Sets both the TextMesh font and its renderer material on the prefabs before any Instantiate,
    /// so every clone inherits them. The TextMesh draws its glyphs with the renderer's material,
    /// which is why the material is replaced as well.
    /// </summary>
    protected void LoadFont()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;
        m_coordinateAxisPrefab.transform.Find("Ytext").GetComponent<TextMesh>().font = font;
        m_coordinateAxisPrefab.transform.Find("Ytext").GetComponent<MeshRenderer>().material = font.material;
        m_coordinateAxisPrefab.transform.Find("Xtext").GetComponent<TextMesh>().font = font;
        m_coordinateAxisPrefab.transform.Find("Xtext").GetComponent<MeshRenderer>().material = font.material;
        for (int i = 0; i < 11; i++)
        {
            // Axis number labels are children of Num named 0, 2, 4 up to 20, hence the 2 * i
            // lookup for i from 0 to 10.
            m_coordinateAxisPrefab.transform.Find("Num").Find((2 * i).ToString()).GetComponent<TextMesh>().font = font;
            m_coordinateAxisPrefab.transform.Find("Num").Find((2 * i).ToString()).GetComponent<MeshRenderer>().material = font.material;
        }
        for (int i = 0; i < 2; i++)
        {
            // The two Animal labels serve two-column tests; the three Elephant labels below serve
            // three-column tests and receive the counts in BuildSectionUI.
            m_coordinateAxisPrefab.transform.Find("Animal").Find(i.ToString()).GetComponent<TextMesh>().font = font;
            m_coordinateAxisPrefab.transform.Find("Animal").Find(i.ToString()).GetComponent<MeshRenderer>().material = font.material;
        }
        for (int i = 0; i < 3; i++)
        {
            m_coordinateAxisPrefab.transform.Find("Elephant").Find(i.ToString()).GetComponent<TextMesh>().font = font;
            m_coordinateAxisPrefab.transform.Find("Elephant").Find(i.ToString()).GetComponent<MeshRenderer>().material = font.material;
        }
        for (int i = 0; i < 2; i++)
        {
            m_elephantAndNumPrefab.transform.Find("Text" + i.ToString()).GetComponent<TextMesh>().font = font;
            m_elephantAndNumPrefab.transform.Find("Text" + i.ToString()).GetComponent<MeshRenderer>().material = font.material;
        }
        for (int i = 0; i < 6; i++)
        {
            m_elephantAndNumPrefab.transform.Find("Num" + i.ToString()).GetComponent<TextMesh>().font = font;
            m_elephantAndNumPrefab.transform.Find("Num" + i.ToString()).GetComponent<MeshRenderer>().material = font.material;
        }
        for (int i = 3; i < 6; i++)
        {
            // Num3 to Num5 of the elephant prefab each carry a Blue child that the animations copy
            // the product into and slide across.
            m_elephantAndNumPrefab.transform.Find("Num" + i.ToString()).Find("Blue").GetComponent<TextMesh>().font = font;
            m_elephantAndNumPrefab.transform.Find("Num" + i.ToString()).Find("Blue").GetComponent<MeshRenderer>().material = font.material;
        }
        m_elephantAndNumPrefab.transform.Find("Description").GetComponent<TextMesh>().font = font;
        m_elephantAndNumPrefab.transform.Find("Description").GetComponent<MeshRenderer>().material = font.material;
        for (int i = 0; i < 5; i++)
        {
            m_animalAndNumPrefab.transform.Find("Text" + i.ToString()).GetComponent<TextMesh>().font = font;
            m_animalAndNumPrefab.transform.Find("Text" + i.ToString()).GetComponent<MeshRenderer>().material = font.material;
        }
        for (int i = 0; i < 4; i++)
        {
            m_animalAndNumPrefab.transform.Find("Num" + i.ToString()).GetComponent<TextMesh>().font = font;
            m_animalAndNumPrefab.transform.Find("Num" + i.ToString()).GetComponent<MeshRenderer>().material = font.material;
        }
        for (int i = 2; i < 4; i++)
        {
            // In the animal prefab only Num2 and Num3 carry the Blue child, matching the two
            // products shown in two-column tests.
            m_animalAndNumPrefab.transform.Find("Num" + i.ToString()).Find("Blue").GetComponent<TextMesh>().font = font;
            m_animalAndNumPrefab.transform.Find("Num" + i.ToString()).Find("Blue").GetComponent<MeshRenderer>().material = font.material;
        }
        for (int i = 0; i < 2; i++)
        {
            m_animalAndNumPrefab.transform.Find("Description" + i.ToString()).GetComponent<TextMesh>().font = font;
            m_animalAndNumPrefab.transform.Find("Description" + i.ToString()).GetComponent<MeshRenderer>().material = font.material;
        }
    }

	protected override void InitGameVariables()
	{
        // The level is read once, and all seven tests are drawn up front, so redoing a test
        // repeats its numbers.
        m_currentLevel = GameController.Instance.currentLevel;
        m_elephantNum = new int[m_maxTest];
        m_dogNum = new int[m_maxTest];
        m_elephantNumList = new List<int>[m_maxTest];
        m_randomNum = new int[m_maxTest];
        int num = 0;
        for (int i = 0; i < m_maxTest; i++)
        {
            // Random.Range with int arguments excludes the upper bound, so this gives 0 to 9.
            m_randomNum[i] = Random.Range(0, 10);
            // Level 0 always uses two columns, and level 2 uses two columns for even draws; a
            // level other than 0, 1 or 2 fills neither set.
            if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomNum[i] % 2 == 0))
            {
                // Counts run from 1 to 5, so count times four runs from 4 to 20 and never exceeds
                // the 20 cells a column has.
                m_elephantNum[i] = Random.Range(1, 6);
                m_dogNum[i] = Random.Range(1, 6);
            }
            else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomNum[i] % 2 != 0))
            {
                m_elephantNumList[i] = new List<int>();
                // Draws three distinct values from 1 to 5 by redrawing any repeat; for example,
                // draws 2, 2, 4, 1 give the list 2, 4, 1.
                for (int j = 0; j < 3; j++)
                {
                    num = Random.Range(1, 6);
                    while (m_elephantNumList[i].Contains(num))
                    {
                        num = Random.Range(1, 6);
                    }
                    m_elephantNumList[i].Add(num);
                }
            }
        }
	}
	
	protected override void BuildSectionUI()
	{
        // Calls ChangeiOSConfirmButton with false, the same call made after each confirm, before a
        // fresh selection starts.
        ChangeiOSConfirmButton(false);

        // Swaps in the section background sprite and lowers the player, then clones the axis.
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		//player position
        p_player.transform.position = new Vector3(p_player.transform.position.x, -4.3f, 0);
		//instantiate coordinate axis
		m_coordinateAxis = Instantiate(m_coordinateAxisPrefab);
		m_coordinateAxis.name = "CoordinatexAxis";

        // Three-column tests relabel the X axis, hide the Animal labels and show the Elephant
        // labels with the three counts of this test.
        if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 != 0))
        {
            m_coordinateAxis.transform.Find("Xtext").GetComponent<TextMesh>().text = "大象数量";
            m_coordinateAxis.transform.Find("Animal").gameObject.SetActive(false);
            m_coordinateAxis.transform.Find("Elephant").gameObject.SetActive(true);
            for (int i = 0; i < 3; i ++)
            {
                m_coordinateAxis.transform.Find("Elephant").Find(i.ToString()).GetComponent<TextMesh>().text = m_elephantNumList[m_currentTest][i].ToString();
            }
        }

        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 == 0))
        {
            //instantiate choice square
            m_choiceSquare = Instantiate(m_choiceSquarePrefab);
            m_choiceSquare.name = "ChoiceSquare";
            // All 20 cells of each column are collected, but only Animal0 keeps its collider and
            // OnMouseAction enabled, so input starts in the first column and ChangeCollider opens
            // the others one at a time.
            for (int i = 0; i < 20; i++)
            {
                m_animalList0.Add(m_choiceSquare.transform.Find("Animal0").Find(i.ToString()).gameObject);
                m_animalList1.Add(m_choiceSquare.transform.Find("Animal1").Find(i.ToString()).gameObject);
                m_choiceSquare.transform.Find("Animal1").Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
                m_choiceSquare.transform.Find("Animal1").Find(i.ToString()).GetComponent<OnMouseAction>().enabled = false;
            }
        }
        else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 != 0))
        {
            // The alternative prefab has a third column, Animal2, which is locked the same way.
            m_choiceSquare = Instantiate(m_choiceSquarePrefab0);
            m_choiceSquare.name = "ChoiceSquare";
            for (int i = 0; i < 20; i++)
            {
                m_animalList0.Add(m_choiceSquare.transform.Find("Animal0").Find(i.ToString()).gameObject);
                m_animalList1.Add(m_choiceSquare.transform.Find("Animal1").Find(i.ToString()).gameObject);
                m_animalList2.Add(m_choiceSquare.transform.Find("Animal2").Find(i.ToString()).gameObject);

                m_choiceSquare.transform.Find("Animal1").Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
                m_choiceSquare.transform.Find("Animal1").Find(i.ToString()).GetComponent<OnMouseAction>().enabled = false;

                m_choiceSquare.transform.Find("Animal2").Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
                m_choiceSquare.transform.Find("Animal2").Find(i.ToString()).GetComponent<OnMouseAction>().enabled = false;
            }
        }

		//instantiate animal and num
        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 == 0))
        {
            // Num0 and Num1 show the elephant and dog counts; Num2 and Num3 stay for the
            // animations to fill with each count times four.
            m_animalAndNum = Instantiate(m_animalAndNumPrefab);
            m_animalAndNum.name = "AnimalAndNum";
            m_animalAndNum.transform.Find("Text3").GetComponent<TextMesh>().text = "数量";
            m_animalAndNum.transform.Find("Num0").GetComponent<TextMesh>().text = m_elephantNum[m_currentTest].ToString();
            m_animalAndNum.transform.Find("Num1").GetComponent<TextMesh>().text = m_dogNum[m_currentTest].ToString();
        }
        else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 != 0))
        {
            // Num0 to Num2 show the three counts; Num3 to Num5 are filled later by the three
            // animations.
            m_animalAndNum = Instantiate(m_elephantAndNumPrefab);
            m_animalAndNum.name = "ElephantAndNum";
            for (int i = 0; i < 3; i++)
            {
                m_animalAndNum.transform.Find("Num" + i.ToString()).GetComponent<TextMesh>().text = m_elephantNumList[m_currentTest][i].ToString();
            }
        }
	}

    /// <summary>
    /// Handles the enter, exit and down events from cells and buttons. Each column block previews
    /// on enter, clears on exit (desktop only) and commits on down or, on tablets, on the confirm
    /// button. A commit locks input, records the bordered cells and either opens the next column or
    /// starts the checking animations.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Ignores every event while a column handoff or the checking animation runs.
        if (m_duringAnimation)
            return;

        // Blocks leaving to levels, info and gold once a column has been committed in this test.
        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
                return;
        }

		// Base handling runs first, and p_blocked, which the base can set, stops the rest.
		base.MouseActions(sender, eventString);
		if (p_blocked)
			return;

        if (sender == p_redo && eventString == "down" && !m_controlRodo)
            RedoCurrentTest();

        //fill square0
        if (sender != p_iOSConfirmButton && sender.transform.parent.name == "Animal0")
        {
            // Cells are named 0 to 19, so entering cell n previews cells 0 through n; for example,
            // cell 7 borders 8 cells.
            int index = int.Parse(sender.name);
            if (eventString == "enter")
            {
                // On tablets, a previous pending tap may still be highlighted, so its cells are
                // cleared first, using this column's list with the pending index.
                if (m_iosClick)
                {
                    for (int i = 0; i <= int.Parse(m_iosClick.name); i++)
                    {
                        m_animalList0[i].transform.Find("Border").gameObject.SetActive(false);
                    }
                }
                for (int i = 0; i <= index; i++)
                {
                    m_animalList0[i].transform.Find("Border").gameObject.SetActive(true);
                }

                // On tablets, enter acts as the tap: the cell becomes pending and the confirm
                // button is turned on instead of committing.
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }
            // On tablets, the highlight stays after exit so the player can see what the confirm
            // button will commit.
            if (eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                for (int i = 0; i <= index; i++)
                {
                    m_animalList0[i].transform.Find("Border").gameObject.SetActive(false);
                }
            }
            if (eventString == "down" && !ResourceManager.Instance.isTablet)
            {
                // First commit: input locks, m_clickIndex becomes 1, the cursor moves to Animal1,
                // and the chosen borders are recorded for the later comparison.
                m_duringAnimation = true;
                m_controlRodo = true;

                m_clickIndex++;
                //change collider
                m_choiceSquare.transform.Find("Animal0").Find("Cursor").gameObject.SetActive(false);
                m_choiceSquare.transform.Find("Animal1").Find("Cursor").gameObject.SetActive(true);
                for (int i = 0; i <= index; i++)
                {
                    m_squareList0.Add(m_animalList0[i].transform.Find("Border").gameObject);
                }

                // Unlocks Animal1 and releases the input flags after its short wait.
                StartCoroutine(ChangeCollider());
            }
        }
        else if (sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet && eventString == "down" && m_iosClick.transform.parent.name == "Animal0")
        {
            // Confirm applies only when the pending cell belongs to Animal0; it repeats the
            // desktop commit for that cell.
            m_duringAnimation = true;
            m_controlRodo = true;

            ChangeiOSConfirmButton(false);
            // Replacing sender with the pending cell and nulling m_iosClick means the later
            // confirm branches, which test sender against the confirm button first, do not fire
            // again for this same press.
            sender = m_iosClick;
            m_iosClick = null;

            m_clickIndex++;
            //change collider
            m_choiceSquare.transform.Find("Animal0").Find("Cursor").gameObject.SetActive(false);
            m_choiceSquare.transform.Find("Animal1").Find("Cursor").gameObject.SetActive(true);
            for (int i = 0; i <= int.Parse(sender.name); i++)
            {
                m_squareList0.Add(m_animalList0[i].transform.Find("Border").gameObject);
            }

            StartCoroutine(ChangeCollider());
        }

        //fill square1
        if (sender != p_iOSConfirmButton && sender.transform.parent.name == "Animal1")
        {
            // Same preview and commit pattern as Animal0, applied to the second column.
            int index = int.Parse(sender.name);
            if (eventString == "enter")
            {
                if (m_iosClick)
                {
                    for (int i = 0; i <= int.Parse(m_iosClick.name); i++)
                    {
                        m_animalList1[i].transform.Find("Border").gameObject.SetActive(false);
                    }
                }
                for (int i = 0; i <= index; i++)
                {
                    m_animalList1[i].transform.Find("Border").gameObject.SetActive(true);
                }

                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }
            if (eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                for (int i = 0; i <= index; i++)
                {
                    m_animalList1[i].transform.Find("Border").gameObject.SetActive(false);
                }
            }
            if (eventString == "down" && !ResourceManager.Instance.isTablet)
            {
                m_duringAnimation = true;
                m_controlRodo = true;

                // Second commit; m_clickIndex becomes 2, which ChangeCollider reads if a third
                // column follows.
                m_clickIndex++;
                //change collider

                if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 == 0))
                {
                    // In two-column tests Animal1 is the last column, so its cells are locked, the
                    // axis Bg is hidden and checking starts. The loop bound uses
                    // m_animalList0.Count, which is 20, the same as Animal1.
                    m_choiceSquare.transform.Find("Animal1").Find("Cursor").gameObject.SetActive(false);
                    m_coordinateAxis.transform.Find("Bg").gameObject.SetActive(false);
                    //disable resource collider
                    for (int i = 0; i < m_animalList0.Count; i++)
                    {
                        m_animalList1[i].GetComponent<BoxCollider2D>().enabled = false;
                        m_animalList1[i].GetComponent<OnMouseAction>().enabled = false;
                    }
                    for (int i = 0; i <= index; i++)
                    {
                        m_squareList1.Add(m_animalList1[i].transform.Find("Border").gameObject);
                    }

                    StartCoroutine(AnimalAnimation0());
                }
                else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 != 0))
                {
                    // In three-column tests the cursor moves on and ChangeCollider opens Animal2.
                    m_choiceSquare.transform.Find("Animal1").Find("Cursor").gameObject.SetActive(false);
                    m_choiceSquare.transform.Find("Animal2").Find("Cursor").gameObject.SetActive(true);
                    for (int i = 0; i <= index; i++)
                    {
                        m_squareList1.Add(m_animalList1[i].transform.Find("Border").gameObject);
                    }

                    StartCoroutine(ChangeCollider());
                }
            }
        }
        else if (sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet && eventString == "down" && m_iosClick.transform.parent.name == "Animal1")
        {
            // Tablet confirm for a pending Animal1 cell, following the same two-column or
            // three-column split as the desktop commit.
            m_duringAnimation = true;
            m_controlRodo = true;

            m_clickIndex++;

            ChangeiOSConfirmButton(false);
            sender = m_iosClick;
            m_iosClick = null;

            if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 == 0))
            {
                m_choiceSquare.transform.Find("Animal1").Find("Cursor").gameObject.SetActive(false);
                m_coordinateAxis.transform.Find("Bg").gameObject.SetActive(false);
                //disable resource collider
                for (int i = 0; i < m_animalList0.Count; i++)
                {
                    m_animalList1[i].GetComponent<BoxCollider2D>().enabled = false;
                    m_animalList1[i].GetComponent<OnMouseAction>().enabled = false;
                }
                for (int i = 0; i <= int.Parse(sender.name); i++)
                {
                    m_squareList1.Add(m_animalList1[i].transform.Find("Border").gameObject);
                }

                StartCoroutine(AnimalAnimation0());
            }
            else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 != 0))
            {
                m_choiceSquare.transform.Find("Animal1").Find("Cursor").gameObject.SetActive(false);
                m_choiceSquare.transform.Find("Animal2").Find("Cursor").gameObject.SetActive(true);
                for (int i = 0; i <= int.Parse(sender.name); i++)
                {
                    m_squareList1.Add(m_animalList1[i].transform.Find("Border").gameObject);
                }

                StartCoroutine(ChangeCollider());
            }
        }

        //fill square2
        if (sender != p_iOSConfirmButton && (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 != 0)) && sender.transform.parent.name == "Animal2")
        {
            // Only reached in three-column tests; Animal2 is the last column, so its commit always
            // ends in AnimalAnimation0.
            int index = int.Parse(sender.name);
            if (eventString == "enter")
            {
                if (m_iosClick)
                {
                    for (int i = 0; i <= int.Parse(m_iosClick.name); i++)
                    {
                        m_animalList2[i].transform.Find("Border").gameObject.SetActive(false);
                    }
                }
                for (int i = 0; i <= index; i++)
                {
                    m_animalList2[i].transform.Find("Border").gameObject.SetActive(true);
                }

                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_iosClick = sender;
                }
            }
            if (eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                for (int i = 0; i <= index; i++)
                {
                    m_animalList2[i].transform.Find("Border").gameObject.SetActive(false);
                }
            }
            if (eventString == "down" && !ResourceManager.Instance.isTablet)
            {
                // Final commit: m_clickIndex is not raised because no column follows; the flags
                // stay set until NewTest clears them.
                m_duringAnimation = true;
                m_controlRodo = true;

                m_choiceSquare.transform.Find("Animal2").Find("Cursor").gameObject.SetActive(false);
                //disable resource collider
                for (int i = 0; i < m_animalList2.Count; i++)
                {
                    m_animalList2[i].GetComponent<BoxCollider2D>().enabled = false;
                    m_animalList2[i].GetComponent<OnMouseAction>().enabled = false;
                }
                m_coordinateAxis.transform.Find("Bg").gameObject.SetActive(false);
                for (int i = 0; i <= index; i++)
                {
                    // The third column's borders, compared later in AnimalAnimation2.
                    m_squareList2.Add(m_animalList2[i].transform.Find("Border").gameObject);
                }

                StartCoroutine(AnimalAnimation0());
            }
        }
        else if (sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet && eventString == "down" && m_iosClick.transform.parent.name == "Animal2")
        {
            // Tablet confirm for a pending Animal2 cell; it mirrors the desktop commit above.
            m_duringAnimation = true;
            m_controlRodo = true;

            ChangeiOSConfirmButton(false);
            sender = m_iosClick;
            m_iosClick = null;

            m_choiceSquare.transform.Find("Animal2").Find("Cursor").gameObject.SetActive(false);
            //disable resource collider
            for (int i = 0; i < m_animalList2.Count; i++)
            {
                m_animalList2[i].GetComponent<BoxCollider2D>().enabled = false;
                m_animalList2[i].GetComponent<OnMouseAction>().enabled = false;
            }
            m_coordinateAxis.transform.Find("Bg").gameObject.SetActive(false);
            for (int i = 0; i <= int.Parse(sender.name); i++)
            {
                m_squareList2.Add(m_animalList2[i].transform.Find("Border").gameObject);
            }

            StartCoroutine(AnimalAnimation0());
        }
	}
	
	/// <summary>
	/// Hands input from one column to the next, based on m_clickIndex: at 1 it locks Animal0 and
	/// opens Animal1, at 2 it locks Animal1 and opens Animal2. The input flags are released only
	/// after a 0.1 second wait.
	/// </summary>
	protected IEnumerator ChangeCollider()
	{
        for (int i = 0; i < m_animalList0.Count; i ++)
        {
            if (m_clickIndex == 1)
            {
                m_animalList0[i].GetComponent<BoxCollider2D>().enabled = false;
                m_animalList0[i].GetComponent<OnMouseAction>().enabled = false;
                m_animalList1[i].GetComponent<BoxCollider2D>().enabled = true;
                m_animalList1[i].GetComponent<OnMouseAction>().enabled = true;
            }
            else if (m_clickIndex == 2)
            {
                m_animalList1[i].GetComponent<BoxCollider2D>().enabled = false;
                m_animalList1[i].GetComponent<OnMouseAction>().enabled = false;
                m_animalList2[i].GetComponent<BoxCollider2D>().enabled = true;
                m_animalList2[i].GetComponent<OnMouseAction>().enabled = true;
            }
        }
        yield return new WaitForSeconds(0.1f);
        m_duringAnimation = false;
        m_controlRodo = false;
	}

	/// <summary>
	/// Marks the test as not correct and rebuilds it; m_currentTest is unchanged, so the same
	/// numbers return.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Tears down the scene and rebuilds it for m_currentTest. Spawned squares were parented under
	/// the axis, so destroying the axis removes them too. The lists are cleared so no reference to
	/// a destroyed object is reused, and m_clickIndex returns to 0 so ChangeCollider starts again
	/// from the first handoff.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_coordinateAxis);
		Destroy(m_choiceSquare);
		Destroy(m_animalAndNum);

		m_animalList0.Clear();
		m_animalList1.Clear();
		m_animalList2.Clear();
		m_pinkSquareList0.Clear();
		m_pinkSquareList1.Clear();
		m_pinkSquareList2.Clear();
		m_squareList0.Clear();
		m_squareList1.Clear();
		m_squareList2.Clear();

        m_clickIndex = 0;
		BuildSectionUI();

        // Input is released only after the new scene exists.
        m_duringAnimation = false;
        m_controlRodo = false;
	}
	
	private void UpdatePlayerOnFailure()
	{	
		// Defers entirely to the base implementation.
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// On success it advances the test and reports progress as completed tests over seven; for
	/// example, the third success gives 3 / 7, about 0.43, and the seventh gives 1.0. On failure
	/// m_currentTest stays put.
	/// </summary>
	private void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			float percentage = (float)m_currentTest / m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	private IEnumerator WaitOnFailure()
	{
		// Waits one second before calling OnTestFinished.
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}

    /// <summary>
    /// Checks the first column: it shows count times four, spawns that many squares, flies them
    /// into the column's cells and compares their number with the committed cells. A mismatch shows
    /// the difference and ends the test as failed; a match chains to AnimalAnimation1.
    /// </summary>
    private IEnumerator AnimalAnimation0()
    {
        int temp = 0;
        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 == 0))
        {
            // Two-column tests use Num2 for the elephant product; for example, 3 elephants show
            // 12.
            m_animalAndNum.transform.Find("Num2").Find("Bg").gameObject.SetActive(true);
            m_animalAndNum.transform.Find("Num2").GetComponent<TextMesh>().text = (m_elephantNum[m_currentTest] * 4).ToString();
            yield return new WaitForSeconds(0.3f);
            m_animalAndNum.transform.Find("Num2").Find("Blue").GetComponent<TextMesh>().text = m_animalAndNum.transform.Find("Num2").GetComponent<TextMesh>().text;
            m_animalAndNum.transform.Find("Num2").Find("Blue").gameObject.SetActive(true);
            // A Blue copy of the product slides to x = -2.25, the x at which the squares are
            // spawned; the 0.55 second wait outlasts the 0.5 second tween.
            iTween.MoveTo(m_animalAndNum.transform.Find("Num2").Find("Blue").gameObject, iTween.Hash("x", -2.25f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.55f);
            m_animalAndNum.transform.Find("Num2").Find("Blue").gameObject.SetActive(false);

            // The spawn count is parsed back from the displayed text, so it always equals the
            // number the player saw.
            temp = int.Parse(m_animalAndNum.transform.Find("Num2").GetComponent<TextMesh>().text);
        }
        else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 != 0))
        {
            // Three-column tests use Num3 with the first of the three counts.
            m_animalAndNum.transform.Find("Num3").Find("Bg").gameObject.SetActive(true);
            m_animalAndNum.transform.Find("Num3").GetComponent<TextMesh>().text = (m_elephantNumList[m_currentTest][0] * 4).ToString();
            yield return new WaitForSeconds(0.3f);
            m_animalAndNum.transform.Find("Num3").Find("Blue").GetComponent<TextMesh>().text = m_animalAndNum.transform.Find("Num3").GetComponent<TextMesh>().text;
            m_animalAndNum.transform.Find("Num3").Find("Blue").gameObject.SetActive(true);
            iTween.MoveTo(m_animalAndNum.transform.Find("Num3").Find("Blue").gameObject, iTween.Hash("x", -2.25f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.55f);
            m_animalAndNum.transform.Find("Num3").Find("Blue").gameObject.SetActive(false);

            temp = int.Parse(m_animalAndNum.transform.Find("Num3").GetComponent<TextMesh>().text);
        }
       

		//instantiate the first animation
		for (int i = 0; i < temp; i++)
        {
            // Squares stack downward from y = 2, each one its own height below the previous, and
            // are named by index.
            m_square = Instantiate (m_squarePrefab);
            m_square.name = i.ToString();
            m_square.transform.position = new Vector3(-2.25f, (2f - i * m_square.GetComponent<Renderer>().bounds.size.y), 0);
			m_pinkSquareList0.Add(m_square);
		}        
        yield return new WaitForSeconds(0.3f);
        //move
        for (int i = 0; i < m_pinkSquareList0.Count; i++)
        {
            // The order is reversed, so square temp-1-i lands in cell i and the lowest spawned
            // square fills cell 0. With at most 20 squares, every index exists in the 20-cell
            // list.
            iTween.MoveTo(m_pinkSquareList0[m_pinkSquareList0.Count - 1 - i], iTween.Hash("position", m_animalList0[i].transform.position, "time", 0.8f, "EaseType", "linear"));        
        }

        yield return new WaitForSeconds(0.85f);
        //change parent
		for (int i = 0; i < m_pinkSquareList0.Count; i ++) 
		{
			// Parenting under the axis ties the squares to the scene that NewTest destroys.
			m_pinkSquareList0[i].transform.SetParent(m_coordinateAxis.transform);
		}

        // Too few cells were picked. Squares 0 through diff-1 sit in the cells above the pick; for
        // example, with 12 squares and 10 picked cells, squares 0 and 1 in cells 11 and 10 are the
        // extras.
        if (m_pinkSquareList0.Count > m_squareList0.Count)
        {
            // Five passes 0.3 seconds apart toggle the extras on, off, on, off, on, so they end
            // visible after 1.5 seconds.
            for (int j = 0; j < 5; j ++)
            {
                if (j%2 == 0)
                {
                    for (int i = 0; i < (m_pinkSquareList0.Count - m_squareList0.Count); i ++)
                    {
                        m_pinkSquareList0[i].SetActive(true);
                    }
                }
                else
                {
                    for (int i = 0; i < (m_pinkSquareList0.Count - m_squareList0.Count); i ++)
                    {
                        m_pinkSquareList0[i].SetActive(false);
                    }
                }
                yield return new WaitForSeconds(0.3f);
            }
            for (int i = 0; i < (m_pinkSquareList0.Count - m_squareList0.Count); i ++)
            {
                // Swaps drawing order between the square and its Bg child for the drop.
                m_pinkSquareList0[i].GetComponent<SpriteRenderer>().sortingOrder = 6;
                m_pinkSquareList0[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 7;
                // Drops the extras into a stack rising from y = -5.3; square i goes to -5.3 +
                // (diff-1-i) heights. With diff 2, square 0 lands one height above square 1.
                iTween.MoveTo(m_pinkSquareList0[i], iTween.Hash("y", (-5.3f + (m_pinkSquareList0.Count - m_squareList0.Count - 1 - i) * m_square.GetComponent<Renderer>().bounds.size.y), "time", 0.8f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.8f);

			m_currentTestIsCorrect = false;
			// Places the beacon 0.25 to the right of the first extra, at y = 0, then finishes as
			// failed.
			p_beaconMiddle.transform.position = new Vector3(m_pinkSquareList0[0].transform.position.x + 0.25f, 0, 0);
			Finish();
        }
        else if (m_pinkSquareList0.Count < m_squareList0.Count)
        {
            // Too many cells were picked. The borders from index temp up to the pick are the
            // surplus; for example, 12 squares against 14 picked cells flash borders 12 and 13.
            for (int j = 0; j < 5; j ++)
            {
                if (j%2 == 0)
                {
                    for (int i = m_pinkSquareList0.Count; i < m_squareList0.Count; i ++)
                    {
                        m_squareList0[i].SetActive(true);
                    }
                }
                else
                {
                    for (int i = m_pinkSquareList0.Count; i < m_squareList0.Count; i ++)
                    {
                        m_squareList0[i].SetActive(false);
                    }
                }
                yield return new WaitForSeconds(0.3f);
            }
            for (int i = m_pinkSquareList0.Count; i < m_squareList0.Count; i ++)
            {
                // Opposite order swap to the spawned-square case, this time on the surplus border.
                m_squareList0[i].GetComponent<SpriteRenderer>().sortingOrder = 7;
                m_squareList0[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 6;
                // Surplus borders stack from y = -5.3 upward in index order, so border temp goes
                // lowest.
                iTween.MoveTo(m_squareList0[i], iTween.Hash("y", (-5.3f + (i - m_pinkSquareList0.Count) * m_squareList0[0].GetComponent<Renderer>().bounds.size.y), "time", 0.8f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.8f);

			m_currentTestIsCorrect = false;
			// The beacon goes beside the first selected border, not the surplus, then the test
			// finishes as failed.
			p_beaconMiddle.transform.position = new Vector3(m_squareList0[0].transform.position.x + 0.25f, 0, 0);
			Finish();

        }
        else
        {
            // Exact match: the second column is checked next.
            StartCoroutine(AnimalAnimation1());
        }
    }

	
	/// <summary>
	/// Checks the second column with the same spawn, fly-in and compare steps as AnimalAnimation0,
	/// using m_pinkSquareList1, m_animalList1 and m_squareList1. On a match it ends a two-column
	/// test as correct or chains to AnimalAnimation2 in a three-column test.
	/// </summary>
	private IEnumerator AnimalAnimation1()
	{
        int temp = 0;
        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 == 0))
        {
            // Moves the highlight from the previous product to this one; two-column tests show the
            // dog count times four in Num3.
            m_animalAndNum.transform.Find("Num2").Find("Bg").gameObject.SetActive(false);
            m_animalAndNum.transform.Find("Num3").Find("Bg").gameObject.SetActive(true);
            m_animalAndNum.transform.Find("Num3").GetComponent<TextMesh>().text = (m_dogNum[m_currentTest] * 4).ToString();
            yield return new WaitForSeconds(0.3f);
            m_animalAndNum.transform.Find("Num3").Find("Blue").GetComponent<TextMesh>().text = m_animalAndNum.transform.Find("Num3").GetComponent<TextMesh>().text;
            m_animalAndNum.transform.Find("Num3").Find("Blue").gameObject.SetActive(true);
            iTween.MoveTo(m_animalAndNum.transform.Find("Num3").Find("Blue").gameObject, iTween.Hash("x", -2.25f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.55f);
            m_animalAndNum.transform.Find("Num3").Find("Blue").gameObject.SetActive(false);

            temp = int.Parse(m_animalAndNum.transform.Find("Num3").GetComponent<TextMesh>().text);
        }
        else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 != 0))
        {
            // Three-column tests show the second count times four in Num4.
            m_animalAndNum.transform.Find("Num3").Find("Bg").gameObject.SetActive(false);
            m_animalAndNum.transform.Find("Num4").Find("Bg").gameObject.SetActive(true);
            m_animalAndNum.transform.Find("Num4").GetComponent<TextMesh>().text = (m_elephantNumList[m_currentTest][1] * 4).ToString();
            yield return new WaitForSeconds(0.3f);
            m_animalAndNum.transform.Find("Num4").Find("Blue").GetComponent<TextMesh>().text = m_animalAndNum.transform.Find("Num4").GetComponent<TextMesh>().text;
            m_animalAndNum.transform.Find("Num4").Find("Blue").gameObject.SetActive(true);
            iTween.MoveTo(m_animalAndNum.transform.Find("Num4").Find("Blue").gameObject, iTween.Hash("x", -2.25f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.55f);
            m_animalAndNum.transform.Find("Num4").Find("Blue").gameObject.SetActive(false);

            temp = int.Parse(m_animalAndNum.transform.Find("Num4").GetComponent<TextMesh>().text);
        }
           
		// Spawns one square per unit of the parsed product, in the same stacked layout as the
		// first column.
		for (int i = 0; i < temp; i++)
		{
            m_square = Instantiate(m_squarePrefab);
            m_square.name = i.ToString();
            m_square.transform.position = new Vector3(-2.25f, (2f - i * m_square.GetComponent<Renderer>().bounds.size.y), 0);
            m_pinkSquareList1.Add(m_square);
		}
		
		yield return new WaitForSeconds(0.3f);
		//move
		for (int i = 0; i < m_pinkSquareList1.Count; i++)
		{
			// Reversed as in the first column: square Count-1-i flies into cell i of Animal1.
			iTween.MoveTo(m_pinkSquareList1[m_pinkSquareList1.Count - 1 - i], iTween.Hash ("position", m_animalList1 [i].transform.position, "time", 0.8f, "EaseType", "linear"));
		}

		yield return new WaitForSeconds(0.85f);
		for (int i = 0; i < m_pinkSquareList1.Count; i ++) 
		{
			m_pinkSquareList1[i].transform.SetParent(m_coordinateAxis.transform);
		}

		// Over and under cases follow the first column: extras or surplus borders flash five
		// times, drop into a stack from y = -5.3, and the test fails with the beacon beside them.
		if (m_pinkSquareList1.Count > m_squareList1.Count)
		{
			for (int j = 0; j < 5; j ++)
			{
				if (j%2 == 0)
				{
					for (int i = 0; i < (m_pinkSquareList1.Count - m_squareList1.Count); i ++)
					{
						m_pinkSquareList1[i].SetActive(true);
					}
				}
				else
				{
					for (int i = 0; i < (m_pinkSquareList1.Count - m_squareList1.Count); i ++)
					{
						m_pinkSquareList1[i].SetActive(false);
					}
				}
				yield return new WaitForSeconds(0.3f);
			}
			for (int i = 0; i < (m_pinkSquareList1.Count - m_squareList1.Count); i ++)
			{
                m_pinkSquareList1[i].GetComponent<SpriteRenderer>().sortingOrder = 6;
                m_pinkSquareList1[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 7;
                // With diff extras, square i lands diff-1-i heights above y = -5.3.
                iTween.MoveTo(m_pinkSquareList1[i], iTween.Hash("y", (-5.3f + (m_pinkSquareList1.Count - m_squareList1.Count - 1 - i) * m_square.GetComponent<Renderer>().bounds.size.y), "time", 0.8f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds(0.8f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(m_pinkSquareList1[0].transform.position.x + 0.25f, 0, 0);
			Finish();
		}
		else if (m_pinkSquareList1.Count < m_squareList1.Count)
		{
			for (int j = 0; j < 5; j ++)
			{
				if (j%2 == 0)
				{
					for (int i = m_pinkSquareList1.Count; i < m_squareList1.Count; i ++)
					{
						m_squareList1[i].SetActive(true);
					}
				}
				else
				{
					for (int i = m_pinkSquareList1.Count; i < m_squareList1.Count; i ++)
					{
						m_squareList1[i].SetActive(false);
					}
				}
				yield return new WaitForSeconds(0.3f);
			}
			for (int i = m_pinkSquareList1.Count; i < m_squareList1.Count; i ++)
			{
                m_squareList1[i].GetComponent<SpriteRenderer>().sortingOrder = 7;
                m_squareList1[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 6;
                // Surplus border i lands i - Count heights above y = -5.3, where Count is the
                // number of spawned squares.
                iTween.MoveTo(m_squareList1[i], iTween.Hash("y", (-5.3f + (i - m_pinkSquareList1.Count) * m_squareList1[0].GetComponent<Renderer>().bounds.size.y), "time", 0.8f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds(0.8f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(m_squareList1[0].transform.position.x + 0.25f, 0, 0);
			Finish();
			
		}
		else
		{
            // In two-column tests both columns now match: the last highlight is hidden, the axis
            // alpha fades to 0.5 over 0.3 seconds, and the test finishes as correct.
            if (m_currentLevel == 0 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 == 0))
            {
                m_animalAndNum.transform.Find("Num3").Find("Bg").gameObject.SetActive(false);
                iTween.ColorTo(m_coordinateAxis, iTween.Hash("a", 0.5f, "time", 0.3f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.3f);
                m_currentTestIsCorrect = true;
                Finish();            
            }
            else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_randomNum[m_currentTest] % 2 != 0))
            {
                // Three-column tests still have the third column to check.
                StartCoroutine(AnimalAnimation2());
            }
		}
	}

    /// <summary>
    /// Checks the third column of a three-column test using Num5, the third count and the Animal2
    /// lists. It is the last check, so a match ends the test as correct and a mismatch ends it as
    /// failed.
    /// </summary>
    private IEnumerator AnimalAnimation2()
    {        
        int temp = 0;
        m_animalAndNum.transform.Find("Num4").Find("Bg").gameObject.SetActive(false);
        m_animalAndNum.transform.Find("Num5").Find("Bg").gameObject.SetActive(true);
        // For example, a third count of 5 shows 20, which fills all 20 cells of Animal2.
        m_animalAndNum.transform.Find("Num5").GetComponent<TextMesh>().text = (m_elephantNumList[m_currentTest][2] * 4).ToString();
        yield return new WaitForSeconds(0.3f);
        m_animalAndNum.transform.Find("Num5").Find("Blue").GetComponent<TextMesh>().text = m_animalAndNum.transform.Find("Num5").GetComponent<TextMesh>().text;
        m_animalAndNum.transform.Find("Num5").Find("Blue").gameObject.SetActive(true);
        iTween.MoveTo(m_animalAndNum.transform.Find("Num5").Find("Blue").gameObject, iTween.Hash("x", -2.25f, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.55f);
        m_animalAndNum.transform.Find("Num5").Find("Blue").gameObject.SetActive(false);

        temp = int.Parse(m_animalAndNum.transform.Find("Num5").GetComponent<TextMesh>().text);

        // Same stacked spawn as the other columns, spaced by each new square's own height.
        for (int i = 0; i < temp; i++)
        {
            m_square = Instantiate(m_squarePrefab);
            m_square.name = i.ToString();
            m_square.transform.position = new Vector3(-2.25f, (2f - i * m_square.GetComponent<Renderer>().bounds.size.y), 0);
            m_pinkSquareList2.Add(m_square);
        }

        yield return new WaitForSeconds(0.3f);
        //move
        for (int i = 0; i < m_pinkSquareList2.Count; i++)
        {
            // Square Count-1-i flies into cell i of Animal2.
            iTween.MoveTo(m_pinkSquareList2[m_pinkSquareList2.Count - 1 - i], iTween.Hash("position", m_animalList2[i].transform.position, "time", 0.8f, "EaseType", "linear"));
        }

        yield return new WaitForSeconds(0.85f);

        for (int i = 0; i < m_pinkSquareList2.Count; i++)
        {
            m_pinkSquareList2[i].transform.SetParent(m_coordinateAxis.transform);
        }

        // Picked fewer cells than the product: the extras at the top flash and drop, then the test
        // fails.
        if (m_pinkSquareList2.Count > m_squareList2.Count)
        {
            for (int j = 0; j < 5; j++)
            {
                if (j % 2 == 0)
                {
                    for (int i = 0; i < (m_pinkSquareList2.Count - m_squareList2.Count); i++)
                    {
                        m_pinkSquareList2[i].SetActive(true);
                    }
                }
                else
                {
                    for (int i = 0; i < (m_pinkSquareList2.Count - m_squareList2.Count); i++)
                    {
                        m_pinkSquareList2[i].SetActive(false);
                    }
                }
                yield return new WaitForSeconds(0.3f);
            }
            for (int i = 0; i < (m_pinkSquareList2.Count - m_squareList2.Count); i++)
            {
                m_pinkSquareList2[i].GetComponent<SpriteRenderer>().sortingOrder = 6;
                m_pinkSquareList2[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 7;
                // Drop height for extra i is -5.3 + (diff-1-i) heights, so the first extra tops
                // the stack.
                iTween.MoveTo(m_pinkSquareList2[i], iTween.Hash("y", (-5.3f + (m_pinkSquareList2.Count - m_squareList2.Count - 1 - i) * m_square.GetComponent<Renderer>().bounds.size.y), "time", 0.8f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.8f);

            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_pinkSquareList2[0].transform.position.x + 0.25f, 0, 0);
            Finish();
        }
        else if (m_pinkSquareList2.Count < m_squareList2.Count)
        {
            // Picked more cells than the product: surplus borders from index Count upward flash
            // and drop, then the test fails.
            for (int j = 0; j < 5; j++)
            {
                if (j % 2 == 0)
                {
                    for (int i = m_pinkSquareList2.Count; i < m_squareList2.Count; i++)
                    {
                        m_squareList2[i].SetActive(true);
                    }
                }
                else
                {
                    for (int i = m_pinkSquareList2.Count; i < m_squareList2.Count; i++)
                    {
                        m_squareList2[i].SetActive(false);
                    }
                }
                yield return new WaitForSeconds(0.3f);
            }
            for (int i = m_pinkSquareList2.Count; i < m_squareList2.Count; i++)
            {
                m_squareList2[i].GetComponent<SpriteRenderer>().sortingOrder = 7;
                m_squareList2[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 6;
                iTween.MoveTo(m_squareList2[i], iTween.Hash("y", (-5.3f + (i - m_pinkSquareList2.Count) * m_squareList2[0].GetComponent<Renderer>().bounds.size.y), "time", 0.8f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.8f);
            m_currentTestIsCorrect = false;
            // The beacon sits beside the first selected border of this column.
            p_beaconMiddle.transform.position = new Vector3(m_squareList2[0].transform.position.x + 0.25f, 0, 0);
            Finish();

        }
        else
        {
            // All three columns match: the last highlight is hidden, the axis fades to half alpha,
            // and the test finishes as correct.
            m_animalAndNum.transform.Find("Num5").Find("Bg").gameObject.SetActive(false);
            iTween.ColorTo(m_coordinateAxis, iTween.Hash("a", 0.5f, "time", 0.3f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.3f);
            m_currentTestIsCorrect = true;
            Finish();
        }
    }
}
