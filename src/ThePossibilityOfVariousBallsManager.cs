/*
 * Runs a ball-counting quiz in which a row of yellow and blue balls is shown and the player drags
 * one of several number or fraction answer cards onto a slot in a prompt. Start loads the prefabs,
 * sets fonts on them, rolls one set of ball counts and a shuffled card layout for every test, then
 * builds the first test. NewTest tears the scene down and rebuilds it for m_currentTest, so the
 * ball counts stay the same for the whole session. MouseActions starts a drag on "down", Update
 * moves the card each frame, and "up" checks the card's value and where it landed. A correct drop
 * locks the cards and calls Finish, which advances m_currentTest and reports progress to the base
 * SectionManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ThePossibilityOfVariousBallsManager : SectionManager
{
	/// <summary>
	/// Scene instances for the current test; all of them are destroyed and rebuilt by NewTest.
	/// </summary>
	private GameObject m_top;
	/// <summary>
	/// The answer card being dragged, set on "down" and moved by Update while m_controlUpdate is
	/// true.
	/// </summary>
	private GameObject m_clickObject;
	/// <summary>
	/// m_yellow and m_blue only hold the ball most recently instantiated; the full row lives under
	/// m_parent.
	/// </summary>
	private GameObject m_yellow;
	private GameObject m_blue;
	/// <summary>
	/// Container for the whole ball row, moved after the balls are placed so the row is centred on
	/// x = 0.
	/// </summary>
	private GameObject m_parent;
	private GameObject m_choice;
	private GameObject m_description;
	/// <summary>
	/// Assets loaded from p_assetBundle; LoadFont writes fonts into the choice and description
	/// prefabs, so every instance made from them inherits those fonts.
	/// </summary>
	private Sprite m_BGPrefab;
	private GameObject m_topPrefab;
	private GameObject m_yellowPrefab;
	private GameObject m_bluePrefab;
	private GameObject m_choicePrefab;
	private GameObject m_descriptionPrefab;	
	/// <summary>
	/// Card slots of the current test, in child-name order "0", "1", ..., not in the shuffled
	/// on-screen order.
	/// </summary>
	private List<GameObject> m_choiceList = new List<GameObject>();
	/// <summary>
	/// Only its Count is read, to place the blue balls after the yellow ones.
	/// </summary>
	private List<GameObject> m_yellowList = new List<GameObject>();
	/// <summary>
	/// Index of the test within the level; it also picks the description child and the answer rule
	/// used in MouseActions.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores every event; set on a tablet tap and cleared by Sleep or
	/// NewTest.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Replaced in InitGameVariables for levels 0, 1 and 2; 7 is kept only for any other level.
	/// </summary>
	private int m_maxTest = 7;
    private int m_currentLevel; 
    /// <summary>
    /// Set after a correct drop; blocks redo and the return, info and gold buttons until NewTest
    /// clears it.
    /// </summary>
    private bool m_controlRedo;
    /// <summary>
    /// True while a card is being dragged; Update only moves m_clickObject while it is set.
    /// </summary>
    private bool m_controlUpdate;
    /// <summary>
    /// Distance from the card centre to the pointer at grab time, so the card keeps the same grab
    /// point while dragged.
    /// </summary>
    private float m_offSetX;
    private float m_offSetY;
    /// <summary>
    /// Total number of balls (yellow plus blue); LoadFont also uses this field as a temporary loop
    /// bound before InitGameVariables sets it.
    /// </summary>
    private float m_sum;
    private float m_yellowNum;
    private float m_blueNum;
    /// <summary>
    /// Width of the yellow ball prefab; balls are spaced m_width + 0.5 apart.
    /// </summary>
    private float m_width;
    /// <summary>
    /// Where the dragged card started, so a wrong drop can put it back.
    /// </summary>
    private Vector3 m_choicePos;
    /// <summary>
    /// One shuffled list of card slot positions per test, built once in InitGameVariables.
    /// </summary>
    private List<Vector3>[] m_pos;

	/// <summary>
	/// The order matters: LoadFont and InitGameVariables read prefabs loaded by LoadAssetBundle,
	/// and InitGameVariables must follow LoadFont because LoadFont overwrites m_sum.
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

    void Update()
    {
        if(!p_blocked)
        {
            if (m_controlUpdate)
            {
                // The z component -camera.z maps the pointer onto the world plane z = 0, where the
                // cards lie, when the camera sits on the negative z side.
                Vector3 m_mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
                float m_x = m_clickObject.GetComponent<Renderer>().bounds.size.x;
                float m_y = m_clickObject.GetComponent<Renderer>().bounds.size.y;
                // The test boxes the card's size around the pointer, not around the card's new
                // centre, inside x (-8, 8) and y (-6, 5.2). With a card 2 wide the pointer must
                // stay between x = -7 and 7; outside that the card stays where it was this frame.
                if (m_mousePos.x - m_x * 0.5f > -8f && m_mousePos.x + m_x * 0.5f < 8f && m_mousePos.y - m_y * 0.5f > -6f && m_mousePos.y + m_y * 0.5f < 5.2f)
                {
                    m_clickObject.transform.position = m_mousePos - new Vector3(m_offSetX, m_offSetY, 0);
                }
            }
        }
    }

	protected override void LoadAssetBundle()
	{
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section1");
		m_topPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Top");
		m_yellowPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Yellow");
		m_bluePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Blue");
		m_choicePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Choice");
		m_descriptionPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Description");
    }

    /// <summary>
    /// Sets the shared default font and its material on every TextMesh in the choice and
    /// description prefabs, looking children up by their numeric names.
    /// </summary>
    protected void LoadFont()
	{
		Font m_font = ResourceManager.Instance.defaultChineseFont;
        // Each choice child "i" has a "Num" text whose own numbered children are the three parts
        // of a fraction.
        for (int i = 0; i < m_choicePrefab.transform.childCount; i++)
        {
            m_choicePrefab.transform.Find(i + "/Num").GetComponent<TextMesh>().font = m_font;
            m_choicePrefab.transform.Find(i + "/Num").GetComponent<MeshRenderer>().material = m_font.material;
            for (int j = 0; j < m_choicePrefab.transform.Find(i + "/Num").childCount; j++)
            {
                m_choicePrefab.transform.Find(i + "/Num/" + j).GetComponent<TextMesh>().font = m_font;
                m_choicePrefab.transform.Find(i + "/Num/" + j).GetComponent<MeshRenderer>().material = m_font.material;
            }
        }

        // Description child "0" has only numbered children; every other child also carries its own
        // text and a "Sum" child, which is why its loop bound is childCount - 1.
        for (int i = 0; i < m_descriptionPrefab.transform.childCount; i++)
        {
            m_sum = m_descriptionPrefab.transform.Find(i + "").childCount;
            if (i != 0)
            {
                m_descriptionPrefab.transform.Find(i + "").GetComponent<TextMesh>().font = m_font;
                m_descriptionPrefab.transform.Find(i + "").GetComponent<MeshRenderer>().material = m_font.material;
                m_descriptionPrefab.transform.Find(i + "/Sum").GetComponent<TextMesh>().font = m_font;
                m_descriptionPrefab.transform.Find(i + "/Sum").GetComponent<MeshRenderer>().material = m_font.material;
                m_sum = m_descriptionPrefab.transform.Find(i + "").childCount - 1;
            }
            // Each numbered prompt child j has "Unit" and "Num" texts, and Num has its own
            // numbered parts.
            for (int j = 0; j < m_sum; j++)
            {
                m_descriptionPrefab.transform.Find(i + "/" + j).GetComponent<TextMesh>().font = m_font;
                m_descriptionPrefab.transform.Find(i + "/" + j).GetComponent<MeshRenderer>().material = m_font.material;
                m_descriptionPrefab.transform.Find(i + "/" + j + "/Unit").GetComponent<TextMesh>().font = m_font;
                m_descriptionPrefab.transform.Find(i + "/" + j + "/Unit").GetComponent<MeshRenderer>().material = m_font.material;
                m_descriptionPrefab.transform.Find(i + "/" + j + "/Num").GetComponent<TextMesh>().font = m_font;
                m_descriptionPrefab.transform.Find(i + "/" + j + "/Num").GetComponent<MeshRenderer>().material = m_font.material;
                for (int k = 0; k < m_descriptionPrefab.transform.Find(i + "/" + j + "/Num").childCount; k++)
                {
                    m_descriptionPrefab.transform.Find(i + "/" + j + "/Num/" + k).GetComponent<TextMesh>().font = m_font;
                    m_descriptionPrefab.transform.Find(i + "/" + j + "/Num/" + k).GetComponent<MeshRenderer>().material = m_font.material;
                }
            }
        }
        
	}

	/// <summary>
	/// Picks the test count and number of answer cards for the level, rolls the ball counts, and
	/// pre-shuffles card positions for every test.
	/// </summary>
	protected override void InitGameVariables()
	{
        m_currentLevel = GameController.Instance.currentLevel; 
        // Read from the prefab, so it is the width at the prefab's own scale.
        m_width = m_yellowPrefab.GetComponent<Renderer>().bounds.size.x;
        int m_pram = 0;
        // Level 0 has 8 tests with 3 cards, level 1 has 4 tests with 4 cards, level 2 has 6 tests
        // with 3 cards. Any other level keeps m_maxTest at 7 with m_pram at 0, so every position
        // list ends up empty.
        if (m_currentLevel == 0)
        {
            m_maxTest = 8;
            m_pram = 3;
        }
        if (m_currentLevel == 1)
        {
            m_maxTest = 4;
            m_pram = 4;
        }
        if (m_currentLevel == 2)
        {
            m_maxTest = 6;
            m_pram = 3;
        }

        // The int overload of Random.Range excludes the maximum, so the total is 5 to 10 and each
        // colour 1 to 9.
        m_sum = Random.Range(5, 11);
        m_yellowNum = Random.Range(1, 10);
        m_blueNum = Random.Range(1, 10);
        // Re-rolls both colours until they add up to the total and differ, e.g. a total of 6 can
        // end as 2 yellow and 4 blue. Every total from 5 to 10 has such a pair, so the loop can
        // end.
        while (m_yellowNum + m_blueNum != m_sum || m_yellowNum == m_blueNum)
        {
            m_yellowNum = Random.Range(1, 10);
            m_blueNum = Random.Range(1, 10);
        }

        int m_ran = 0;
        m_pos = new List<Vector3>[m_maxTest];
        // For each test, draws slot indices at random and rejects ones already used, building a
        // random ordering of the prefab's card slot positions. The slot positions in the prefab
        // must all be distinct, or the inner loop can never finish.
        for (int i = 0; i < m_maxTest; i++)
        {
            m_pos[i] = new List<Vector3>();
            for (int j = 0; j < m_pram; j++)
            {
                m_ran = Random.Range(0, m_pram);
                while (m_pos[i].Contains(m_choicePrefab.transform.Find(m_ran + "").position))
                {
                    m_ran = Random.Range(0, m_pram);
                }
                m_pos[i].Add(m_choicePrefab.transform.Find(m_ran + "").position);
            }
        }
	}

	/// <summary>
	/// Builds one test from the current counts and m_currentTest: background, ball row, answer
	/// cards, and the prompt.
	/// </summary>
	protected override void BuildSectionUI()
	{
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer> ().sprite = this.m_BGPrefab;
		p_player.transform.position = new Vector3 (p_player.transform.position.x, -3.85f, 0);
		m_top = Instantiate(m_topPrefab);
		m_top.name = "Top";
        m_parent = new GameObject("Parent");
        // Balls are placed in world space while the parent is still at the origin, yellow first,
        // then blue continuing the same row.
        for (int i = 0; i < m_yellowNum; i++)
		{
			m_yellow = Instantiate(m_yellowPrefab);
			m_yellow.name = "Yellow" + i;
            m_yellow.transform.position = new Vector3 (i * (m_width + 0.5f), m_top.transform.position.y, 0);
			m_yellowList.Add (m_yellow);
            m_yellow.transform.SetParent(m_parent.transform);
        }
        for (int i = 0; i < m_blueNum; i++)
		{
			m_blue = Instantiate(m_bluePrefab);
			m_blue.name = "Blue" + i;
            m_blue.transform.position = new Vector3 ((i + m_yellowList.Count) * (m_width + 0.5f), m_top.transform.position.y, 0);
            m_blue.transform.SetParent(m_parent.transform);
        }
        // Centres the row: with 6 balls and m_width 1 the spacing is 1.5, children sit at x 0 to
        // 7.5, and the parent moves to -5 * 1.5 * 0.5 = -3.75, so the row spans -3.75 to 3.75.
        m_parent.transform.position = new Vector3(-(m_parent.transform.childCount - 1) * (m_width + 0.5f) * 0.5f, 0, 0);

        m_choice = Instantiate(m_choicePrefab);
        m_choice.name = "Choice";
        // Card "i" is moved to the i-th shuffled position for this test, so the correct card is
        // not always in the same place.
        for (int i = 0;i<m_pos[m_currentTest].Count;i++)
        {
            m_choice.transform.Find(i + "").transform.position = m_pos[m_currentTest][i]; 
            m_choiceList.Add(m_choice.transform.Find(i + "").gameObject);
        }
        // Level 0 cycles by test % 3: tests 0, 3 and 6 offer sum, sum-1 and sum+1; tests 1 and 4
        // offer yellow, blue and sum; tests 2, 5 and 7 offer the fractions yellow/sum and blue/sum
        // plus "1".
        if (m_currentLevel == 0)
        {
            if (m_currentTest % 3 == 0) 
            {
                m_choice.transform.Find("0/Num").GetComponent<TextMesh>().text = m_sum + "";
                m_choice.transform.Find("1/Num").GetComponent<TextMesh>().text = (m_sum - 1) + "";
                m_choice.transform.Find("2/Num").GetComponent<TextMesh>().text = (m_sum + 1) + "";
            }
            else if (m_currentTest % 3 == 1)
            {
                if (m_currentTest < 7)
                {
                    m_choice.transform.Find("0/Num").GetComponent<TextMesh>().text = m_yellowNum + "";
                    m_choice.transform.Find("1/Num").GetComponent<TextMesh>().text = m_blueNum + "";
                    m_choice.transform.Find("2/Num").GetComponent<TextMesh>().text = m_sum + "";
                }
                else
                {
                    // A fraction card hides the single Num text and shows its three parts; part 0
                    // gets the numerator and part 2 the denominator, while part 1 keeps the text
                    // it has in the prefab.
                    m_choice.transform.Find("0/Num").GetComponent<MeshRenderer>().enabled = false;
                    m_choice.transform.Find("0/Num/0").gameObject.SetActive(true);
                    m_choice.transform.Find("0/Num/1").gameObject.SetActive(true);
                    m_choice.transform.Find("0/Num/2").gameObject.SetActive(true);
                    m_choice.transform.Find("0/Num/0").GetComponent<TextMesh>().text = m_yellowNum + "";
                    m_choice.transform.Find("0/Num/2").GetComponent<TextMesh>().text = m_sum + "";

                    m_choice.transform.Find("1/Num").GetComponent<MeshRenderer>().enabled = false;
                    m_choice.transform.Find("1/Num/0").gameObject.SetActive(true);
                    m_choice.transform.Find("1/Num/1").gameObject.SetActive(true);
                    m_choice.transform.Find("1/Num/2").gameObject.SetActive(true);
                    m_choice.transform.Find("1/Num/0").GetComponent<TextMesh>().text = m_blueNum + "";
                    m_choice.transform.Find("1/Num/2").GetComponent<TextMesh>().text = m_sum + "";

                    m_choice.transform.Find("2/Num").GetComponent<TextMesh>().text = "1";
                }
            }
            else
            {
                m_choice.transform.Find("0/Num").GetComponent<MeshRenderer>().enabled = false;
                m_choice.transform.Find("0/Num/0").gameObject.SetActive(true);
                m_choice.transform.Find("0/Num/1").gameObject.SetActive(true);
                m_choice.transform.Find("0/Num/2").gameObject.SetActive(true);
                m_choice.transform.Find("0/Num/0").GetComponent<TextMesh>().text = m_yellowNum + "";
                m_choice.transform.Find("0/Num/2").GetComponent<TextMesh>().text = m_sum + "";

                m_choice.transform.Find("1/Num").GetComponent<MeshRenderer>().enabled = false;
                m_choice.transform.Find("1/Num/0").gameObject.SetActive(true);
                m_choice.transform.Find("1/Num/1").gameObject.SetActive(true);
                m_choice.transform.Find("1/Num/2").gameObject.SetActive(true);
                m_choice.transform.Find("1/Num/0").GetComponent<TextMesh>().text = m_blueNum + "";
                m_choice.transform.Find("1/Num/2").GetComponent<TextMesh>().text = m_sum + "";

                m_choice.transform.Find("2/Num").GetComponent<TextMesh>().text = "1";
            }
        }
        else if (m_currentLevel == 1)
        {
            // Level 1 uses the fourth card "3", and the whole card set moves left after the slots
            // were placed, so every card shifts by the same amount.
            m_choice.transform.position = new Vector3(-4.5f, 0, 0);
            m_choice.transform.Find("3").gameObject.SetActive(true); 
            // Tests 0 and 1 offer blue, yellow, sum and sum+1; tests 2 and 3 offer yellow/sum,
            // blue/sum, sum/(sum+1) and "1".
            if (m_currentTest < 2)
            {
                m_choice.transform.Find("0/Num").GetComponent<TextMesh>().text = m_blueNum + "";
                m_choice.transform.Find("1/Num").GetComponent<TextMesh>().text = m_yellowNum + "";
                m_choice.transform.Find("2/Num").GetComponent<TextMesh>().text = m_sum + "";
                m_choice.transform.Find("3/Num").GetComponent<TextMesh>().text = (m_sum + 1) + "";
            }
            else
            {
                m_choice.transform.Find("0/Num").GetComponent<MeshRenderer>().enabled = false;
                m_choice.transform.Find("0/Num/0").gameObject.SetActive(true);
                m_choice.transform.Find("0/Num/1").gameObject.SetActive(true);
                m_choice.transform.Find("0/Num/2").gameObject.SetActive(true);
                m_choice.transform.Find("0/Num/0").GetComponent<TextMesh>().text = m_yellowNum + "";
                m_choice.transform.Find("0/Num/2").GetComponent<TextMesh>().text = m_sum + "";

                m_choice.transform.Find("1/Num").GetComponent<MeshRenderer>().enabled = false;
                m_choice.transform.Find("1/Num/0").gameObject.SetActive(true);
                m_choice.transform.Find("1/Num/1").gameObject.SetActive(true);
                m_choice.transform.Find("1/Num/2").gameObject.SetActive(true);
                m_choice.transform.Find("1/Num/0").GetComponent<TextMesh>().text = m_blueNum + "";
                m_choice.transform.Find("1/Num/2").GetComponent<TextMesh>().text = m_sum + "";

                m_choice.transform.Find("2/Num").GetComponent<MeshRenderer>().enabled = false;
                m_choice.transform.Find("2/Num/0").gameObject.SetActive(true);
                m_choice.transform.Find("2/Num/1").gameObject.SetActive(true);
                m_choice.transform.Find("2/Num/2").gameObject.SetActive(true);
                m_choice.transform.Find("2/Num/0").GetComponent<TextMesh>().text = m_sum + "";
                m_choice.transform.Find("2/Num/2").GetComponent<TextMesh>().text = (m_sum + 1) + "";

                m_choice.transform.Find("3/Num").GetComponent<TextMesh>().text = "1";
            }
        }
        else if (m_currentLevel == 2)
        {
            // Level 2 offers yellow, blue and sum on tests 0 and 3, and the two fractions plus "1"
            // on every other test.
            if(m_currentTest % 3 == 0)
            {
                m_choice.transform.Find("0/Num").GetComponent<TextMesh>().text = m_yellowNum + "";
                m_choice.transform.Find("1/Num").GetComponent<TextMesh>().text = m_blueNum + "";
                m_choice.transform.Find("2/Num").GetComponent<TextMesh>().text = m_sum + "";
            }
            else
            {
                m_choice.transform.Find("0/Num").GetComponent<MeshRenderer>().enabled = false;
                m_choice.transform.Find("0/Num/0").gameObject.SetActive(true);
                m_choice.transform.Find("0/Num/1").gameObject.SetActive(true);
                m_choice.transform.Find("0/Num/2").gameObject.SetActive(true);
                m_choice.transform.Find("0/Num/0").GetComponent<TextMesh>().text = m_yellowNum + "";
                m_choice.transform.Find("0/Num/2").GetComponent<TextMesh>().text = m_sum + "";

                m_choice.transform.Find("1/Num").GetComponent<MeshRenderer>().enabled = false;
                m_choice.transform.Find("1/Num/0").gameObject.SetActive(true);
                m_choice.transform.Find("1/Num/1").gameObject.SetActive(true);
                m_choice.transform.Find("1/Num/2").gameObject.SetActive(true);
                m_choice.transform.Find("1/Num/0").GetComponent<TextMesh>().text = m_blueNum + "";
                m_choice.transform.Find("1/Num/2").GetComponent<TextMesh>().text = m_sum + "";

                m_choice.transform.Find("2/Num").GetComponent<TextMesh>().text = "1";
            }
        }

        m_description = Instantiate(m_descriptionPrefab);
        m_description.name = "Description";
        // The prompt for this test is child "level/test" of the description; its "Num" child is
        // the drop target checked in MouseActions.
        m_description.transform.Find(m_currentLevel + "/" + m_currentTest).gameObject.SetActive(true);
        // Levels 1 and 2 also show the level's own heading text and fill its "Sum" child with the
        // ball total.
        if (m_currentLevel == 1 || m_currentLevel == 2)
        {
            m_description.transform.Find(m_currentLevel + "").GetComponent<MeshRenderer>().enabled = true;
            m_description.transform.Find(m_currentLevel + "/Sum").gameObject.SetActive(true);
            m_description.transform.Find(m_currentLevel + "/Sum").GetComponent<TextMesh>().text = m_sum + "";
        }
	}

	/// <summary>
	/// Handles button and card events: hover highlight, drag start on "down", and drop checking on
	/// "up".
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
    {
        if(m_duringAnimation)
        {
            return;
        }
        // After a correct answer, these three buttons are swallowed before the base class sees
        // them.
        if (m_controlRedo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }
        base.MouseActions(sender, eventString);
        
        if (p_blocked)
        {
            return;
        }
        // Redo is only allowed before the current test has been answered correctly.
        if(sender == p_redo && eventString == "down" && !m_controlRedo)
        {
			RedoCurrentTest();
        }

        for (int i = 0; i < m_choiceList.Count; i++)
        {
            if (sender == m_choiceList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
            }

            if (sender == m_choiceList[i] && eventString == "exit")
            {
                m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);
            }
            // On a tablet there is no hover, so a tap shows the highlight and blocks all events
            // until Sleep clears the flag; the same "down" still goes on to start the drag below.
            if(ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "down")
            {
                m_duringAnimation = true;
                m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
                StartCoroutine(Sleep());
            }
            if (sender == m_choiceList[i] && eventString == "down")
            {
                m_choicePos = m_choiceList[i].transform.position;
                m_clickObject = m_choiceList[i];
                // Turns off the collider and mouse handler on every card so no other card can be
                // picked up during the drag.
                for(int j = 0; j<m_choiceList.Count;j++)
                {
                    m_choiceList[j].GetComponent<BoxCollider2D>().enabled = false;
                    m_choiceList[j].GetComponent<OnMouseAction>().enabled = false;
                }
                // Lifts the dragged card above the others: sprite 5, highlight 6, and text 7, by
                // replacing the SetSortingOrder component on Num and its three fraction parts.
                m_choiceList[i].GetComponent<SpriteRenderer>().sortingOrder = 5;
                m_choiceList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 6;
                Destroy(m_choiceList[i].transform.Find("Num").GetComponent<SetSortingOrder>());
                Destroy(m_choiceList[i].transform.Find("Num/0").GetComponent<SetSortingOrder>());
                Destroy(m_choiceList[i].transform.Find("Num/1").GetComponent<SetSortingOrder>());
                Destroy(m_choiceList[i].transform.Find("Num/2").GetComponent<SetSortingOrder>());            
                m_choiceList[i].transform.Find("Num").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 7;
                m_choiceList[i].transform.Find("Num/0").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 7;
                m_choiceList[i].transform.Find("Num/1").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 7;
                m_choiceList[i].transform.Find("Num/2").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 7;
                Vector3 m_mouseposition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
                m_offSetX = m_mouseposition.x - m_clickObject.transform.position.x;
                m_offSetY = m_mouseposition.y - m_clickObject.transform.position.y;
                m_controlUpdate = true;
            }

            // Ends the drag, reads the card's value, and accepts it only if the value is right for
            // this test and the card was dropped on the prompt's slot.
            if (sender == m_choiceList[i] && eventString == "up")
            {
                m_controlUpdate = false;
                if (ResourceManager.Instance.isTablet)
                {
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);
                }
                // This local m_pos hides the field of the same name; it is the world position of
                // the prompt's drop slot.
                Vector3 m_pos = m_description.transform.Find(m_currentLevel + "/" + m_currentTest + "/Num").position;
                Vector3 m_mpos = m_choiceList[i].transform.position;
                float m_num = 0;
                bool m_outputNum = false;
                bool m_result = false;
                // A visible Num text means a whole number; otherwise the value is numerator /
                // denominator, e.g. "2" over "6" gives 0.333...
                if (m_choiceList[i].transform.Find("Num").GetComponent<MeshRenderer>().enabled)
                {
                    m_outputNum = true;
                    m_num = float.Parse(m_choiceList[i].transform.Find("Num").GetComponent<TextMesh>().text);
                }
                else
                {
                    m_num = float.Parse(m_choiceList[i].transform.Find("Num/0").GetComponent<TextMesh>().text) / float.Parse(m_choiceList[i].transform.Find("Num/2").GetComponent<TextMesh>().text);
                }

                // Fractions are compared as two-decimal strings, so with 2 yellow of 6 both sides
                // give "0.33". Level 0 expects the sum on tests 0, 3 and 6, yellow on 1,
                // yellow/sum on 2, blue on 4, blue/sum on 5, and 1 on 7.
                if (m_currentLevel == 0)
                {
                    if ((m_currentTest % 3 == 0 && m_num == m_sum) || (m_currentTest == 1 && m_num == m_yellowNum) || (m_currentTest == 2 && (m_num).ToString("F2") == (m_yellowNum * 1.0f / m_sum).ToString("F2"))
                        || (m_currentTest == 4 && m_num == m_blueNum) || (m_currentTest == 5 && (m_num).ToString("F2") == (m_blueNum * 1.0f / m_sum).ToString("F2")) || (m_currentTest == 7 && m_num == 1))
                    {
                        m_result = true;
                    }
                }
                else if (m_currentLevel == 1)
                {
                    // Level 1 expects yellow, blue, yellow/sum and blue/sum on tests 0 to 3 in
                    // that order.
                    if ((m_currentTest == 0 && m_num == m_yellowNum) || (m_currentTest == 1 && m_num == m_blueNum) || (m_currentTest == 2 && m_num.ToString("F2") == (m_yellowNum * 1.0f / m_sum).ToString("F2"))
                        || (m_currentTest == 3 && m_num.ToString("F2") == (m_blueNum * 1.0f / m_sum).ToString("F2")))
                    {
                        m_result = true;
                    }
                }
                else if (m_currentLevel == 2)
                {
                    // Level 2 expects yellow on test 0, yellow/sum on 1 and 2, blue on 3, and
                    // blue/sum on 4 and 5.
                    if ((m_currentTest == 0 && m_num == m_yellowNum) || (m_currentTest == 1 && m_num.ToString("F2") == (m_yellowNum * 1.0f / m_sum).ToString("F2"))
                        || (m_currentTest == 2 && m_num.ToString("F2") == (m_yellowNum * 1.0f / m_sum).ToString("F2")) || (m_currentTest == 3 && m_num == m_blueNum)
                        || (m_currentTest == 4 && m_num.ToString("F2") == (m_blueNum * 1.0f / m_sum).ToString("F2")) || (m_currentTest == 5 && m_num.ToString("F2") == (m_blueNum * 1.0f / m_sum).ToString("F2")))
                    {
                        m_result = true;
                    }
                }
                // The drop zone is asymmetric: within 0.5 either side in x, and from 0.2 below to
                // 0.5 above in y.
                if (m_mpos.x < m_pos.x + 0.5f && m_mpos.x > m_pos.x - 0.5f && m_mpos.y < m_pos.y + 0.5f && m_mpos.y > m_pos.y - 0.2f && m_result == true)
                {
                    // On success the cards stay disabled, the card's frame is hidden, and its
                    // number (or each fraction part) snaps onto the matching prompt slot.
                    m_controlRedo = true;
                    m_choiceList[i].GetComponent<SpriteRenderer>().enabled = false;
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);
                    if (m_outputNum)
                    {
                        m_choiceList[i].transform.position = m_pos;
                    }
                    else
                    {
                        m_choiceList[i].transform.Find("Num/0").position = m_description.transform.Find(m_currentLevel + "/" + m_currentTest + "/Num/0").position;
                        m_choiceList[i].transform.Find("Num/1").position = m_description.transform.Find(m_currentLevel + "/" + m_currentTest + "/Num/1").position;
                        m_choiceList[i].transform.Find("Num/2").position = m_description.transform.Find(m_currentLevel + "/" + m_currentTest + "/Num/2").position;
                    }
                    for (int j = 0; j < m_choiceList.Count; j++)
                    {
                        if (i != j)
                        {
                            m_choiceList[j].SetActive(false);
                        }
                    }
                    // Finish is only called from here, after a correct drop.
                    m_currentTestIsCorrect = true;
                    Finish();
                }
                else
                {
                    // A wrong value or a miss only returns the card to its start and re-enables
                    // every card; no failure is recorded.
                    m_controlRedo = false;
                    m_choiceList[i].transform.position = m_choicePos;
                    for (int j = 0;j<m_choiceList.Count;j++)
                    {
                        m_choiceList[j].GetComponent<BoxCollider2D>().enabled = true;
                        m_choiceList[j].GetComponent<OnMouseAction>().enabled = true;
                    }
                    // Restores the resting sorting orders: sprite 1, highlight 2, text 4.
                    m_choiceList[i].GetComponent<SpriteRenderer>().sortingOrder = 1;
                    m_choiceList[i].transform.Find("Enter").GetComponent<SpriteRenderer>().sortingOrder = 2;
                    Destroy(m_choiceList[i].transform.Find("Num").GetComponent<SetSortingOrder>());
                    Destroy(m_choiceList[i].transform.Find("Num/0").GetComponent<SetSortingOrder>());
                    Destroy(m_choiceList[i].transform.Find("Num/1").GetComponent<SetSortingOrder>());
                    Destroy(m_choiceList[i].transform.Find("Num/2").GetComponent<SetSortingOrder>());            
                    m_choiceList[i].transform.Find("Num").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 4;
                    m_choiceList[i].transform.Find("Num/0").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 4;
                    m_choiceList[i].transform.Find("Num/1").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 4;
                    m_choiceList[i].transform.Find("Num/2").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 4;
                }
            }
        }
    }

	/// <summary>
	/// Rebuilds the same test from scratch; ball counts and card positions are reused, since they
	/// were fixed in InitGameVariables.
	/// </summary>
	private void RedoCurrentTest()
    {
		m_currentTestIsCorrect = false;
		NewTest ();
    }

	/// <summary>
	/// Destroys the current test's objects and rebuilds for m_currentTest, which Finish may already
	/// have advanced.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_top);
		Destroy (m_description);
		Destroy (m_choice);
		Destroy (m_parent);
		// The lists hold references to the objects just destroyed, so they must be emptied before
		// BuildSectionUI fills them again.
		m_choiceList.Clear();
		m_yellowList.Clear();
		BuildSectionUI();

        // Cleared after rebuilding so input and redo work again on the new test.
        m_duringAnimation = false;
        m_controlRedo = false;
	}

	/// <summary>
	/// Forwards to the base class's failure handling.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure ();
	}

	/// <summary>
	/// On a correct answer the test index moves on before progress is computed, e.g. finishing test
	/// 2 of 8 in level 0 reports 3 / 8 = 0.375.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect) 
		{
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess(progress);
		}
		else 
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second before handing over to the base class's test-finished handling.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		
		base.OnTestFinished();
	}

    /// <summary>
    /// Lifts the input block set by a tablet tap after a very short wait.
    /// </summary>
    private IEnumerator Sleep()
    {
        yield return new WaitForSeconds(0.005f);
        m_duringAnimation = false;
    }
}
